/*
 * Provides a numeric entry panel with an on-screen keypad, an SI-prefix selector and min/max
 * limits; a caller awaits it to get a Result. ShowInputValuePanelAsync fills the panel on the UI
 * thread and registers it with the view model. It then polls closeFlag every 100 ms until the OK
 * or Cancel handler sets it, unregisters the panel and returns the shared result object. Keypad
 * handlers edit the text at the caret and call CheckInputText, which enables OK only while the
 * text parses and lies within Min..Max. Changing the prefix rescales Max, Min and decimal places
 * by powers of 1000, and OK converts the typed number back to the prefix that was active when the
 * panel opened.
 */
using Omniace.Models;
using Omniace.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading.Tasks;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    public sealed partial class UctlInputValuePanel : UserControl, IDisposable
    {
        #region Enum
        /// <summary>
        /// Selects the numeric type that max and min are unboxed as in ShowInputValuePanelAsync and
        /// that the OK handler casts the entered value to.
        /// </summary>
        public enum InputValueTypeEnum
        {
            Double = 0,
            Float = 1,
            Int32 = 2,
            UInt32 = 3,
            Long = 4,
            ULong = 5
        }

        /// <summary>
        /// Values rise one step per factor of 1000, so the difference between two members is the
        /// power of 1000 between them; for example k (4) minus Non (3) is 1, a factor of 1000. Each
        /// value also equals the item's index in SIPrefixesItems, which ShowInputValuePanelAsync
        /// relies on when it sets SelectedIndex.
        /// </summary>
        public enum SIPrefixesEnum
        {
            n = 0,
            [Description("")] Non = 3,
            k = 4,
            M = 5,
            μ = 1,
            m = 2,
            G = 6
        }
        #endregion

        #region Class
        /// <summary>
        /// One combo box entry, pairing a prefix with the symbol shown for it.
        /// </summary>
        public class SIPrefixesItem
        {
            public SIPrefixesEnum SIPrefixes { get; set; }
            public string Text { get; set; }
        }

        /// <summary>
        /// Outcome handed back to the caller; InputValue is boxed as the type chosen by
        /// InputValueType, or 0 on Cancel and Error.
        /// </summary>
        public class Result
        {
            #region Enum
            public enum ResultTypeEnum
            {
                /// <summary>
                /// EnterNoChange means OK was pressed but the value, converted to the starting
                /// prefix, equals the value the panel was shown with.
                /// </summary>
                Enter = 0, Cancel = 1, Error = 2, EnterNoChange=3
            }
            #endregion

            #region Property
            public object InputValue { get; set; }
            public ResultTypeEnum ResultType { get; set; }
            #endregion
        }
        #endregion

        #region Property
        private int _DecimalPlace;
        public InputValueTypeEnum InputValueType { get; set; }
        public SIPrefixesEnum SIPrefixes { get { return this._SIPrefixes; } set { this._SIPrefixes = value; } }
        public int DecimalPlace
        {
            get
            {
                return _DecimalPlace;
            }

            // DecimalPlace itself may go negative, for example after switching to a smaller
            // prefix, but formatting uses the clamped copy; keeping the negative value lets a
            // later switch back restore the exact count.
            set
            {
                _DecimalPlace = value;
                tmpDecimalPlace = _DecimalPlace < 0 ? 0 : _DecimalPlace;
            }
        }
        private double _Max;
        public double Max
        {
            get
            {
                return _Max;
            }

            // The backing field and tmpDecimalPlace must be set before this runs, because the
            // label text is built from them straight away.
            set
            {
                _Max = value;
                if (Max != 0)
                {
                    // Very small or very large nonzero limits use 12 significant digits, so 2e13
                    // shows in exponent form instead of a long grouped number.
                    if (Math.Abs(Max) < 1E-12 || Math.Abs(Max) >= 1E12)
                    {
                        MaxText.Text = Max.ToString("G12");
                        return;
                    }
                }
                // A fractional limit with zero decimal places falls back to "G" so the fraction is
                // not rounded away; for example 1500.25 shows as 1500.25 instead of 1,500.
                if (Max % 1 != 0 && tmpDecimalPlace == 0)
                {
                    MaxText.Text = Max.ToString("G");
                    return;
                }
                // Otherwise the limit uses culture number format with group separators; for
                // example 1500.25 with 2 places gives 1,500.25.
                MaxText.Text = Max.ToString("N" + tmpDecimalPlace);
            }
        }
        private double _Min;
        public double Min
        {
            get
            {
                return _Min;
            }

            // Follows the same formatting rules as Max, writing to MinText.
            set
            {
                _Min = value;
                if (Min != 0)
                {
                    if (Math.Abs(Min) < 1E-12 || Math.Abs(Min) >= 1E12)
                    {
                        MinText.Text = Min.ToString("G12");
                        return;
                    }
                }
                if (Min % 1 != 0 && tmpDecimalPlace == 0)
                {
                    MinText.Text = Min.ToString("G");
                    return;
                }
                MinText.Text = Min.ToString("N" + tmpDecimalPlace);
            }
        }
        public object InputValue { get; set; }
        public string Title { get; set; } = String.Empty;
        public string Text { get; set; } = String.Empty;
        /// <summary>
        /// Listed in the same order as the SIPrefixesEnum values, so a list index and an enum value
        /// can be swapped for each other.
        /// </summary>
        public List<SIPrefixesItem> SIPrefixesItems { get; set; } = new List<SIPrefixesItem>()
        {
            new SIPrefixesItem
            {
                SIPrefixes=SIPrefixesEnum.n,
                Text="n"
            },
            new SIPrefixesItem
            {
                SIPrefixes=SIPrefixesEnum.μ,
                Text="μ"
            },
            new SIPrefixesItem
            {
                SIPrefixes=SIPrefixesEnum.m,
                Text="m"
            },
            new SIPrefixesItem
            {
                SIPrefixes=SIPrefixesEnum.Non,
                Text=""
            },
            new SIPrefixesItem
            {
                SIPrefixes=SIPrefixesEnum.k,
                Text="k"
            },
            new SIPrefixesItem
            {
                SIPrefixes=SIPrefixesEnum.M,
                Text="M"
            },
            new SIPrefixesItem
            {
                SIPrefixes=SIPrefixesEnum.G,
                Text="G"
            }
        };
        private MainPageViewModel ViewModel;
        /// <summary>
        /// A single instance, reused and returned by every call to ShowInputValuePanelAsync, so a
        /// Result kept from an earlier call is overwritten by the next one.
        /// </summary>
        private Result result = new Result();
        /// <summary>
        /// Set by the OK and Cancel handlers and polled by ShowInputValuePanelAsync; cleared on
        /// each show.
        /// </summary>
        private bool closeFlag;
        private bool _disposed;
        private SIPrefixesEnum _SIPrefixes = SIPrefixesEnum.Non;
        /// <summary>
        /// DecimalPlace clamped to zero or more; this is the count used to format the Max and Min
        /// labels.
        /// </summary>
        private int tmpDecimalPlace;
        /// <summary>
        /// Value shown when the panel opened, expressed in baseSIPrefixes units; the OK handler
        /// compares against it to detect no change.
        /// </summary>
        private decimal initValue;
        /// <summary>
        /// Prefix in force when the panel opened; the OK handler scales the typed value back to
        /// this prefix.
        /// </summary>
        private SIPrefixesEnum baseSIPrefixes = SIPrefixesEnum.Non;
        #endregion

        #region Subscribe & Unsubscribe

        /// <summary>
        /// The subscriptions made here stay active until Dispose removes them, including while the
        /// panel is not shown.
        /// </summary>
        public UctlInputValuePanel(MainPageViewModel mainPageViewModel)
        {
            this.InitializeComponent();
            this.ViewModel = mainPageViewModel;
            //订阅事件
            this.ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            this.ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;
            this.SIPrefixesCmb.ItemsSource = this.SIPrefixesItems;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ViewModel.GUIDisplayState):
                    // Entering Record display closes any open input as a cancellation.
                    if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        this.CancelKey_Click(null, null);
                    }
                    break;
                default:
                    break;
            }
        }

        public void Dispose()
        {
            this.Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls detach the handlers only once.
            if (!_disposed)
            {
                if (disposing)
                {
                    if (this.ViewModel != null)
                    {
                        this.ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                        this.ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
                    }
                }
                this._disposed = true;
            }
        }
        #endregion

        #region Method
        /// <summary>
        /// 顯示輸入面板
        /// </summary>
        /// <param name="title">標題</param>
        /// <param name="text">描述</param>
        /// <param name="value">輸入值</param>
        /// <param name="max">最大值</param>
        /// <param name="min">最小值</param>
        public async Task<Result> ShowInputValuePanelAsync(string title, string text, object value, object max, object min)
        {
            if (this.ViewModel != null)
            {
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                 {
                     this.Title = title;
                     this.Text = text;
                     // Remembers the starting prefix, because a later SelectionChanged overwrites
                     // SIPrefixes.
                     this.baseSIPrefixes = this.SIPrefixes;
                     bool changMaxMin = false;
                     // The casts unbox max and min, so each must be boxed as exactly the type
                     // named by InputValueType; otherwise they throw InvalidCastException.
                     switch (this.InputValueType)
                     {
                         case InputValueTypeEnum.Double:
                             changMaxMin = (double)max < (double)min;
                             break;
                         case InputValueTypeEnum.Float:
                             changMaxMin = (float)max < (float)min;
                             break;
                         case InputValueTypeEnum.Int32:
                             changMaxMin = (int)max < (int)min;
                             break;
                         case InputValueTypeEnum.UInt32:
                             changMaxMin = (uint)max < (uint)min;
                             break;
                         case InputValueTypeEnum.Long:
                             changMaxMin = (long)max < (long)min;
                             break;
                         case InputValueTypeEnum.ULong:
                             changMaxMin = (ulong)max < (ulong)min;
                             break;
                         default:
                             break;
                     }
                     // Reversed limits are swapped so Max is never below Min; for example max 0
                     // and min 10 become Max 10 and Min 0.
                     if (changMaxMin)
                     {
                         this.Max = double.Parse(min.ToString());
                         this.Min = double.Parse(max.ToString());
                     }
                     else
                     {
                         this.Max = double.Parse(max.ToString());
                         this.Min = double.Parse(min.ToString());
                     }
                     this.InputTextBox.Text = value.ToString();
                     // The current-culture parse turns the displayed value into a decimal, so that
                     // OKKey_Click can tell an unchanged value by exact comparison.
                     this.initValue= decimal.Parse(this.InputTextBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture);
                     // The enum value doubles as the list index. On the first show this selection
                     // raises SelectionChanged with a step of 0, which only refreshes the labels
                     // and validation.
                     this.SIPrefixesCmb.SelectedIndex = (int)this.SIPrefixes;
                     this.ViewModel.AddControl(this);
                     //焦點
                     this.Focus(FocusState.Programmatic);

                     // Reset inside this dispatcher call, which is awaited, so the flag is false
                     // before polling starts, even if a cancel set it earlier.
                     this.closeFlag = false;
                 });
                //等待關閉旗標
                await Task.Run(async () =>
                {
                    // Polling runs on the thread pool so the UI thread stays free to handle the
                    // keypad and the OK or Cancel that ends the loop.
                    while (!closeFlag)
                    {
                        await Task.Delay(100);
                    }
                });
                // The panel is removed from the view model only after it closes, whatever the
                // result type.
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                 {
                     this.ViewModel.RemoveControl(this);
                 });
            }
            else
            {
                this.result.ResultType = Result.ResultTypeEnum.Error;
                this.result.InputValue = 0;
            }
            // Returns the shared result object filled in by OK, Cancel or the branch above.
            return this.result;
        }
        #endregion

        #region Task
        /// <summary>
        /// Any control mode change closes the panel as a cancellation; the call is sent to the UI
        /// thread before the handler runs.
        /// </summary>
        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
             {
                 this.CancelKey_Click(null, null);
             });
        }
        #endregion

        #region GUIEvent
        private void OKKey_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Number of factor-1000 steps from the starting prefix to the current one; for
                // example base Non (3) and current k (4) give 1.
                int dp = this.SIPrefixes - this.baseSIPrefixes;
                // Converts the typed number into starting-prefix units: "2.5" entered under k with
                // base Non gives 2.5 × 1000 = 2500.
                decimal newInitValue = (decimal)double.Parse(this.InputTextBox.Text)*(decimal)Math.Pow(1000, dp);
                // With base Non, an initial value of 2500 and "2.5" entered under k, the two
                // values are equal, so the result is EnterNoChange.
                if (newInitValue!= initValue)
                {
                    // Decimal-to-integer casts drop the fraction toward zero and throw
                    // OverflowException when out of range, for example a negative value for
                    // UInt32; the catch below turns that into Error.
                    switch (this.InputValueType)
                    {
                        case InputValueTypeEnum.Double: this.result.InputValue = (double)newInitValue; break;
                        case InputValueTypeEnum.Float: this.result.InputValue = (float)newInitValue; break;
                        case InputValueTypeEnum.Int32: this.result.InputValue = (int)newInitValue; break;
                        case InputValueTypeEnum.UInt32: this.result.InputValue = (uint)newInitValue; break;
                        case InputValueTypeEnum.Long: this.result.InputValue = (long)newInitValue; break;
                        case InputValueTypeEnum.ULong: this.result.InputValue = (ulong)newInitValue; break;
                        default:
                            break;
                    }
                    this.result.ResultType = Result.ResultTypeEnum.Enter;
                }
                else
                {
                    // InputValue is left unchanged in this case.
                    this.result.ResultType = Result.ResultTypeEnum.EnterNoChange;
                }                
            }
            catch (Exception)
            {
                // A parse failure or an overflow in the scaling or casting ends here; the finally
                // block still closes the panel.
                this.result.InputValue = 0;
                this.result.ResultType = Result.ResultTypeEnum.Error;
            }
            finally
            {
                this.closeFlag = true;
            }
        }

        private void CancelKey_Click(object sender, RoutedEventArgs e)
        {
            // Shared by the Cancel button, the Record display switch and control mode changes;
            // sets closeFlag, which ends the wait in ShowInputValuePanelAsync.
            this.result.InputValue = 0;
            this.result.ResultType = Result.ResultTypeEnum.Cancel;
            this.closeFlag = true;
        }

        #endregion

        #region KeyEvent
        /// <summary>
        /// 插入的值
        /// </summary>
        /// <param name="s">插入的值</param>
        private void InsertString2InputTextBox(string s)
        {
            // Inserts at the caret position only; any selected text stays in place. The caret then
            // moves past the inserted text.
            int selectionStart = this.InputTextBox.SelectionStart;
            this.InputTextBox.Text = this.InputTextBox.Text.Insert(selectionStart, s);
            this.InputTextBox.Select(selectionStart + s.Length, 0);
            // Returns focus to the text box after a keypad button press, so the caret stays
            // visible for the next key.
            this.InputTextBox.Focus(FocusState.Programmatic);
            this.CheckInputText();
        }

        /// <summary>
        /// Bounds are inclusive: a value equal to Max or Min is accepted. Max and Min are in the
        /// units of the current prefix, so the typed text is compared as it is, without scaling.
        /// </summary>
        private void CheckInputText()
        {
            try
            {
                bool AboveFlag = false;
                bool BelowFlag = false;
                // Text such as "", "-" or "1E" fails to parse, which sends control to the catch
                // block and disables OK.
                double inputvalue = double.Parse(InputTextBox.Text);
                if (inputvalue > Max)
                {
                    AboveFlag = true;
                }
                else if (inputvalue < Min)
                {
                    BelowFlag = true;
                }

                // The limit that was exceeded is shown in red, and OK is disabled and greyed.
                if (AboveFlag)
                {
                    TextBoxBorder.BorderBrush = new SolidColorBrush(Colors.Red);
                    MaxRangeText.Foreground = new SolidColorBrush(Colors.Red);
                    MinRangeText.Foreground = new SolidColorBrush(Colors.White);

                    OKKey.IsEnabled = false;
                    OKTextBlock.Foreground = new SolidColorBrush(Colors.Gray);
                }
                else if (BelowFlag)
                {
                    TextBoxBorder.BorderBrush = new SolidColorBrush(Colors.Red);
                    MaxRangeText.Foreground = new SolidColorBrush(Colors.White);
                    MinRangeText.Foreground = new SolidColorBrush(Colors.Red);

                    OKKey.IsEnabled = false;
                    OKTextBlock.Foreground = new SolidColorBrush(Colors.Gray);
                }
                else
                {
                    TextBoxBorder.BorderBrush = new SolidColorBrush(Colors.Transparent);
                    MaxRangeText.Foreground = new SolidColorBrush(Colors.White);
                    MinRangeText.Foreground = new SolidColorBrush(Colors.White);
                    OKKey.IsEnabled = true;
                    OKTextBlock.Foreground = new SolidColorBrush(Colors.White);
                }
            }
            catch (Exception)
            {
                // Unparsable text shows a red border and disables OK, with neither limit label
                // marked.
                TextBoxBorder.BorderBrush = new SolidColorBrush(Colors.Red);
                MaxRangeText.Foreground = new SolidColorBrush(Colors.White);
                MinRangeText.Foreground = new SolidColorBrush(Colors.White);
                OKKey.IsEnabled = false;
            }
        }

        /// <summary>
        /// Each digit key inserts its character at the caret and revalidates the text.
        /// </summary>
        private void I7_Click(object sender, RoutedEventArgs e)
        {
            this.InsertString2InputTextBox("7");
        }

        private void I8_Click(object sender, RoutedEventArgs e)
        {
            this.InsertString2InputTextBox("8");
        }

        private void I9_Click(object sender, RoutedEventArgs e)
        {
            this.InsertString2InputTextBox("9");
        }

        private void I4_Click(object sender, RoutedEventArgs e)
        {
            this.InsertString2InputTextBox("4");
        }

        private void I5_Click(object sender, RoutedEventArgs e)
        {
            this.InsertString2InputTextBox("5");
        }

        private void I6_Click(object sender, RoutedEventArgs e)
        {
            this.InsertString2InputTextBox("6");
        }

        private void I1_Click(object sender, RoutedEventArgs e)
        {
            this.InsertString2InputTextBox("1");
        }

        private void I2_Click(object sender, RoutedEventArgs e)
        {
            this.InsertString2InputTextBox("2");
        }

        private void I3_Click(object sender, RoutedEventArgs e)
        {
            this.InsertString2InputTextBox("3");
        }

        private void I0_Click(object sender, RoutedEventArgs e)
        {
            this.InsertString2InputTextBox("0");
        }

        private void Idot_Click(object sender, RoutedEventArgs e)
        {
            this.InsertString2InputTextBox(".");
        }

        private void IExp_Click(object sender, RoutedEventArgs e)
        {
            // Adds an exponent marker; the text is invalid until digits follow it, for example
            // "1E3".
            this.InsertString2InputTextBox("E");
        }

        private void PlusKey_Click(object sender, RoutedEventArgs e)
        {
            this.InsertString2InputTextBox("+");
        }

        private void MinusKey_Click(object sender, RoutedEventArgs e)
        {
            this.InsertString2InputTextBox("-");
        }

        private void ClearKey_Click(object sender, RoutedEventArgs e)
        {
            InputTextBox.Text = String.Empty;
            this.InputTextBox.Focus(FocusState.Programmatic);
            this.CheckInputText();
        }

        private void BackSpaceKey_Click(object sender, RoutedEventArgs e)
        {
            // Removes the character before the caret; at position 0 nothing is removed, but the
            // text is still revalidated.
            if (InputTextBox.SelectionStart > 0)
            {
                int selectstart = this.InputTextBox.SelectionStart;
                InputTextBox.Text = InputTextBox.Text.Remove(InputTextBox.SelectionStart - 1, 1);
                this.InputTextBox.Select(selectstart - 1, 0);
            }
            this.InputTextBox.Focus(FocusState.Programmatic);
            this.CheckInputText();
        }

        private void ArrowLeftKey_Click(object sender, RoutedEventArgs e)
        {
            if (InputTextBox.SelectionStart > 0)
            {
                InputTextBox.Select(InputTextBox.SelectionStart - 1, 0);
            }
            this.InputTextBox.Focus(FocusState.Programmatic);
            this.CheckInputText();
        }

        private void ArrowRightKey_Click(object sender, RoutedEventArgs e)
        {
            // Moves the caret one place to the right without checking it against the text length.
            InputTextBox.Select(InputTextBox.SelectionStart + 1, 0);
            this.InputTextBox.Focus(FocusState.Programmatic);
            this.CheckInputText();
        }

        /// <summary>
        /// The text is checked on every key release. Enter submits only if OK is enabled after that
        /// check.
        /// </summary>
        private void InputTextBox_KeyUp(object sender, Windows.UI.Xaml.Input.KeyRoutedEventArgs e)
        {
            this.CheckInputText();
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                if (this.OKKey.IsEnabled)
                    this.OKKey_Click(sender, e);
            }
        }
        #endregion

        #region pagesettingEvent
        private void SIPrefixesCmb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Computed before SIPrefixes is overwritten: the old prefix minus the new one. For
            // example, going from Non (3) to k (4) gives -1.
            int dp = this.SIPrefixes - (SIPrefixesEnum)this.SIPrefixesCmb.SelectedValue;

            this.SIPrefixes = (SIPrefixesEnum)this.SIPrefixesCmb.SelectedValue;

            // The limits are rescaled into the new prefix's units; with a step of -1, Max 5000
            // becomes 5. The typed text keeps its digits and is read in the new prefix.
            double tmpMax = (double)Convert.ChangeType(this.Max, typeof(double)) * Math.Pow(1000d, dp);
            double tmpMin = (double)Convert.ChangeType(this.Min, typeof(double)) * Math.Pow(1000d, dp);

            // This must come before Max and Min are set, because their setters format with the
            // updated count. With a step of -1, 0 places become 3, so Max shows as 5.000.
            this.DecimalPlace -= dp * 3;
            this.Max = tmpMax;
            this.Min = tmpMin;

            // Revalidates the unchanged text against the rescaled limits.
            this.CheckInputText();
        }
        #endregion
    }
}
