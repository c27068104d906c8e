/*
 * Shows a numeric value between a prefix text and a unit, and lets the user change it in three
 * ways: typing and then pressing Enter or leaving the box, turning a jog dial whose rotation
 * arrives through RA3100Event, or right-tapping to open a UctlInputValuePanel. The value and its
 * limits are held as object in dependency properties and converted on each read to the numeric
 * type chosen by InputValueType. Property-changed callbacks copy new values into public backing
 * fields and into the named text elements. Setup must supply a MainPageViewModel before any
 * jog-dial path does anything. UpdateColor recomputes border and text brushes from the enabled,
 * error, jog and pointer state.
 */
using Omniace.Models;
using Omniace.ViewModels;
using System;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using static Omniace.Models.Constant;

// ユーザー コントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/p/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlInputValueBox : UserControl
    {
        // 入力値の数値型
        public enum InputValueTypeEnum
        {
            /// <summary>
            /// Chooses the type that the InputValue, InputValueMax and InputValueMin getters
            /// return. Main_RightTapped casts it to UctlInputValuePanel.InputValueTypeEnum, and an
            /// enum cast goes by numeric value, so reordering these members changes which panel
            /// type is picked.
            /// </summary>
            Double,
            Float,
            Int32,
            UInt32,
            Long,
            ULong
        }
        // ジョグダイアルの設定
        public enum JogdialMode
        {
            /// <summary>
            /// Click lets Main_Click attach the dial and Main_LostFocus detach it. Method lets only
            /// EnableJogdial and DisableJogdial do so. Both allows all four, and None allows none
            /// of them, so the dial is never attached.
            /// </summary>
            Click, // クリックのみジョグ操作可能
            Method, // ジョグ操作のみ操作可能
            Both, // 両方可能設定
            None, // 無効
        }

        /// <summary>
        /// The two handler delegates are built once and kept in fields, and the same instances are
        /// later passed to both add and remove. InputValuePanelAfterProc is a public field, so an
        /// owner can replace this default after construction.
        /// </summary>
        public UctlInputValueBox()
        {
            this.InitializeComponent();
            JogdialRotationChangedHandler = new RA3100Event.JogdialRotationChangedHandler(JogdialRotationChanged);
            InputValuePanelAfterProc = new InputValuePanelAfterProcHandler(InputValuePanel_AfterProc);
            // Repaints when IsEnabled toggles, so the disabled text brush is applied and then
            // removed again.
            IsEnabledChanged += UctlInputValueBox_IsEnabledChanged;
        }

        /// <summary>
        /// Public mirror of InputValueTypeProperty, kept up to date by
        /// OnInputValueTypePropertyChanged. The InputValueType getter reads this field rather than
        /// the dependency property. Its default of Double matches the property default.
        /// </summary>
        public InputValueTypeEnum _InputValueType = InputValueTypeEnum.Double;

        /// <summary>
        /// 入力値管理区別
        /// </summary>
        public static readonly DependencyProperty InputValueProperty = DependencyProperty.Register("InputValue", typeof(object), typeof(UctlInputValueBox), new PropertyMetadata(string.Empty, (sender, e) => (sender as UctlInputValueBox).OnInputValuePropertyChanged(sender, e)));

        /// <summary>
        /// The stored object is converted on every read. For example, a stored double 2.5 read as
        /// Int32 goes through Convert.ToInt32 on the object and gives 2 (round-half-to-even). Read
        /// as Long, it goes through the string "2.5" and throws FormatException. A stored 3.0 gives
        /// "3" and converts cleanly for every integer type.
        /// </summary>
        public object InputValue
        {
            get
            {
                if (InputValueType == InputValueTypeEnum.Double)
                {
                    return Convert.ToDouble(GetValue(InputValueProperty).ToString());
                }
                else if (InputValueType == InputValueTypeEnum.Float)
                {
                    return Convert.ToSingle(GetValue(InputValueProperty).ToString());
                }
                else if (InputValueType == InputValueTypeEnum.Int32)
                {
                    return Convert.ToInt32(GetValue(InputValueProperty));
                }
                else if (InputValueType == InputValueTypeEnum.UInt32)
                {
                    return Convert.ToUInt32(GetValue(InputValueProperty).ToString());
                }
                else if (InputValueType == InputValueTypeEnum.Long)
                {
                    return Convert.ToInt64(GetValue(InputValueProperty).ToString());
                }
                else
                {
                    return Convert.ToUInt64(GetValue(InputValueProperty).ToString());
                }                
            }
            // Stores whatever object is given without normalising its type.
            // OnInputValuePropertyChanged then refreshes the displayed text.
            set
            {
                SetValue(InputValueProperty, value);
            }
        }
        /// <summary>
        /// Doubles and floats are formatted with Format through Utility.GetDisplayNumText, other
        /// non-null values use ToString, and null leaves the text as it was. Writing
        /// _InputValueText raises ValueAndUnitChanged only when the text actually changes.
        /// </summary>
        private void OnInputValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is double)
            {
                _InputValueText = Utility.GetDisplayNumText((double)(e.NewValue), Format);
            }
            else if (e.NewValue is float)
            {
                _InputValueText = Utility.GetDisplayNumText((float)(e.NewValue), Format);
            }
            else if (e.NewValue != null)
            {
                _InputValueText = (e.NewValue).ToString();
            }
        }
        /// <summary>
        /// 入力値管理区別
        /// </summary>
        public static readonly DependencyProperty InputValueTypeProperty = DependencyProperty.Register("InputValueType", typeof(InputValueTypeEnum), typeof(UctlInputValueBox), new PropertyMetadata(InputValueTypeEnum.Double, (sender, e) => (sender as UctlInputValueBox).OnInputValueTypePropertyChanged(sender, e)));

        /// <summary>
        /// The getter returns the mirrored field, while the setter goes through the dependency
        /// property so that the change callback updates that field.
        /// </summary>
        public InputValueTypeEnum InputValueType
        {
            get
            {
                return _InputValueType;
            }
            set
            {
                SetValue(InputValueTypeProperty, value);
            }
        }
        private void OnInputValueTypePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is InputValueTypeEnum)
            {
                _InputValueType = (InputValueTypeEnum)e.NewValue;
            }
        }
        /// <summary>
        /// 入力値最大値
        /// </summary>
        public static readonly DependencyProperty InputValueMaxProperty = DependencyProperty.Register("InputValueMax", typeof(object), typeof(UctlInputValueBox), new PropertyMetadata(0.0));

        /// <summary>
        /// Parses the string form of the stored limit as the current type. With the default 0.0,
        /// "0" parses for every type. A stored 10.5 read as Int32 throws, because int.Parse rejects
        /// "10.5".
        /// </summary>
        public object InputValueMax
        {
            get
            {
                if (InputValueType == InputValueTypeEnum.Double)
                {
                    return double.Parse(GetValue(InputValueMaxProperty).ToString());
                }
                else if (InputValueType == InputValueTypeEnum.Float)
                {
                    return float.Parse(GetValue(InputValueMaxProperty).ToString());
                }
                else if (InputValueType == InputValueTypeEnum.Int32)
                {
                    return int.Parse(GetValue(InputValueMaxProperty).ToString());
                }
                else if (InputValueType == InputValueTypeEnum.UInt32)
                {
                    return uint.Parse(GetValue(InputValueMaxProperty).ToString());
                }
                else if (InputValueType == InputValueTypeEnum.Long)
                {
                    return long.Parse(GetValue(InputValueMaxProperty).ToString());
                }
                else
                {
                    return ulong.Parse(GetValue(InputValueMaxProperty).ToString());
                }                    
            }
            set
            {
                SetValue(InputValueMaxProperty, value);
            }
        }
        /// <summary>
        /// 入力値最小値
        /// </summary>
        public static readonly DependencyProperty InputValueMinProperty = DependencyProperty.Register("InputValueMin", typeof(object), typeof(UctlInputValueBox), new PropertyMetadata(0.0));

        /// <summary>
        /// Read the same way as InputValueMax. If both limits are left at their 0.0 defaults,
        /// CheckRangeInputValue turns every clamped value into 0.
        /// </summary>
        public object InputValueMin
        {
            get
            {
                if (InputValueType == InputValueTypeEnum.Double)
                {
                    return double.Parse(GetValue(InputValueMinProperty).ToString());
                }
                else if (InputValueType == InputValueTypeEnum.Float)
                {
                    return float.Parse(GetValue(InputValueMinProperty).ToString());
                }
                else if (InputValueType == InputValueTypeEnum.Int32)
                {
                    return int.Parse(GetValue(InputValueMinProperty).ToString());
                }
                else if (InputValueType == InputValueTypeEnum.UInt32)
                {
                    return uint.Parse(GetValue(InputValueMinProperty).ToString());
                }
                else if (InputValueType == InputValueTypeEnum.Long)
                {
                    return long.Parse(GetValue(InputValueMinProperty).ToString());
                }
                else
                {
                    return ulong.Parse(GetValue(InputValueMinProperty).ToString());
                }
            }
            set
            {
                SetValue(InputValueMinProperty, value);
            }
        }
        /// <summary>
        /// 大まかな値調整あたりの入力値増減
        /// </summary>
        public static readonly DependencyProperty CoarseAdjustValueProperty = DependencyProperty.Register("CoarseAdjustValue", typeof(double), typeof(UctlInputValueBox), new PropertyMetadata(0.0));

        /// <summary>
        /// Step for each dial unit in coarse mode, multiplied by the event's Delta. For example,
        /// Delta 3 with a step of 0.5 adds 1.5.
        /// </summary>
        public double CoarseAdjustValue
        {
            get
            {
                return (double)GetValue(CoarseAdjustValueProperty);
            }
            set
            {
                SetValue(CoarseAdjustValueProperty, value);
            }
        }
        /// <summary>
        /// 細かな値調整あたりの入力値増減
        /// </summary>
        public static readonly DependencyProperty FineAdjustValueProperty = DependencyProperty.Register("FineAdjustValue", typeof(double), typeof(UctlInputValueBox), new PropertyMetadata(0.0));

        /// <summary>
        /// Step for each dial unit whenever the event's mode is anything other than
        /// CoarseAdjustment.
        /// </summary>
        public double FineAdjustValue
        {
            get
            {
                return (double)GetValue(FineAdjustValueProperty);
            }
            set
            {
                SetValue(FineAdjustValueProperty, value);
            }
        }
        /// <summary>
        /// 入力値の前に表示する文字列
        /// </summary>
        public static readonly DependencyProperty PrependTextProperty = DependencyProperty.Register("PrependText", typeof(string), typeof(UctlInputValueBox), new PropertyMetadata(string.Empty, (sender, e) => (sender as UctlInputValueBox).OnPrependTextPropertyChanged(sender, e)));
        /// <summary>
        /// Public mirror read by the PrependText getter and filled only by
        /// OnPrependTextPropertyChanged.
        /// </summary>
        public string _PrependText;

        public string PrependText
        {
            get
            {
                return _PrependText;
            }
            set
            {
                SetValue(PrependTextProperty, value);
            }
        }
        /// <summary>
        /// Copies the text into the field and into the PrependTextText element. Unlike a unit
        /// change, this raises no ValueAndUnitChanged.
        /// </summary>
        private void OnPrependTextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is string)
            {
                _PrependText = (string)e.NewValue;
                _PrependTextText = (string)e.NewValue;
            }
        }
        /// <summary>
        /// 入力値の後に表示する文字列
        /// </summary>
        public static readonly DependencyProperty UnitProperty = DependencyProperty.Register("Unit", typeof(string), typeof(UctlInputValueBox), new PropertyMetadata(string.Empty, (sender, e) => (sender as UctlInputValueBox).OnUnitPropertyChanged(sender, e)));
        /// <summary>
        /// Public mirror read by the Unit getter and filled only by OnUnitPropertyChanged.
        /// </summary>
        public string _Unit;

        public string Unit
        {
            get
            {
                return _Unit;
            }
            set
            {
                SetValue(UnitProperty, value);
            }
        }
        /// <summary>
        /// Writing _UnitText raises ValueAndUnitChanged when the unit text actually changes.
        /// </summary>
        private void OnUnitPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is string)
            {
                _Unit = (string)e.NewValue;
                _UnitText = (string)e.NewValue;
            }
        }
        /// <summary>
        /// 表示フォーマット
        /// </summary>
        public static readonly DependencyProperty FormatProperty = DependencyProperty.Register("Format", typeof(string), typeof(UctlInputValueBox), new PropertyMetadata(string.Empty, (sender, e) => (sender as UctlInputValueBox).OnFormatPropertyChanged(sender, e)));
        public string _Format;

        public string Format
        {
            get
            {
                return _Format;
            }
            set
            {

                SetValue(FormatProperty, value);
            }
        }
        /// <summary>
        /// Assigning _FormatText reformats the current value through UpdateInputValueText, but only
        /// when the format string differs from the previous one.
        /// </summary>
        private void OnFormatPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is string)
            {
                _Format = (string)e.NewValue;
                _FormatText = (string)e.NewValue;
            }
        }
        /// <summary>
        /// 小数点位置
        /// </summary>
        public static readonly DependencyProperty DecimalPlaceProperty = DependencyProperty.Register("DecimalPlace", typeof(int), typeof(UctlInputValueBox), new PropertyMetadata(0));
        /// <summary>
        /// Used only to configure the panel opened by Main_RightTapped; the inline text is
        /// formatted by Format instead.
        /// </summary>
        public int DecimalPlace
        {
            get
            {
                return (int)GetValue(DecimalPlaceProperty);
            }
            set
            {
                SetValue(DecimalPlaceProperty, value);
            } 
        }
        /// <summary>
        /// SI接頭語使用設定
        /// </summary>
        public static readonly DependencyProperty SIPrefixesProperty = DependencyProperty.Register("SIPrefixes", typeof(UctlInputValuePanel.SIPrefixesEnum), typeof(UctlInputValueBox), new PropertyMetadata(UctlInputValuePanel.SIPrefixesEnum.Non));
        /// <summary>
        /// Forwarded only to the panel opened by Main_RightTapped.
        /// </summary>
        public UctlInputValuePanel.SIPrefixesEnum SIPrefixes
        {
            get
            {
                return (UctlInputValuePanel.SIPrefixesEnum)GetValue(SIPrefixesProperty);
            }
            set
            {
                SetValue(SIPrefixesProperty, value);
            }
        }

        /// <summary>
        /// 入力値文字前景色
        /// </summary>
        public static readonly DependencyProperty ForegroundProperty = DependencyProperty.Register("Foreground", typeof(SolidColorBrush), typeof(UctlInputValueBox), new PropertyMetadata(new SolidColorBrush(Color.FromArgb(255, 214, 214, 214)), (sender, e) => (sender as UctlInputValueBox).OnForegroundPropertyChanged(sender, e)));
        /// <summary>
        /// Brush used by UpdateColor for the value text when the control is enabled and not in
        /// error.
        /// </summary>
        public SolidColorBrush _Foreground;

        public SolidColorBrush Foreground
        {
            get
            {
                return _Foreground;
            }
            set
            {
                SetValue(ForegroundProperty, value);
            }
        }
        /// <summary>
        /// Stores the brush and repaints immediately, so a new colour shows without waiting for a
        /// state change.
        /// </summary>
        private void OnForegroundPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is SolidColorBrush)
            {
                _Foreground = (SolidColorBrush)e.NewValue;
                UpdateColor();
            }
        }

        /// <summary>
        /// 説明クラス
        /// </summary>
        public class JodgialStatusChangedEventArgs : EventArgs
        {
            /// <summary>
            /// The new jog-dial state that JogdialStatus is being set to.
            /// </summary>
            public bool Status { get; }

            public JodgialStatusChangedEventArgs(bool status)
            {
                this.Status = status;
            }
        }

        /// <summary>
        /// Raised from the JogdialStatus setter before the backing field changes, so a handler that
        /// reads JogdialStatus still sees the old state.
        /// </summary>
        public event EventHandler<JodgialStatusChangedEventArgs> JogdialStatusChanged;

        private void OnJogdialStatusChanged(JodgialStatusChangedEventArgs e)
        {
            JogdialStatusChanged?.Invoke(this, e);
        }
        /// <summary>
        /// Raised when the displayed value text or the unit text changes, but not when the prefix
        /// changes.
        /// </summary>
        public event EventHandler ValueAndUnitChanged;

        private void OnValueAndUnitChanged(EventArgs e)
        {
            ValueAndUnitChanged?.Invoke(this, e);
        }
        /// <summary>
        /// Raised only by the jog-dial path and by InputValuePanel_AfterProc. Setting InputValue
        /// from code, pressing Enter and losing focus do not raise it.
        /// </summary>
        public event EventHandler InputValueChangedFromUI;

        private void OnInputValueChangedFromUI(EventArgs e)
        {
            InputValueChangedFromUI?.Invoke(this, e);
        }
        /// <summary>
        /// 入力値最大値の表示用
        /// </summary>
        public string ConstInputValueMax
        {
            get { return _ConstInputValueMax; }
            set
            {
                // Parses the string as double and stores that double in InputValueMax, then keeps
                // the original string for display. For example, "100" stores 100.0. A parse
                // failure rethrows and leaves both unchanged, and null throws from double.Parse.
                try
                {
                    double val = double.Parse(value);
                    InputValueMax = val;
                    _ConstInputValueMax = value;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        private string _ConstInputValueMax = string.Empty;

        /// <summary>
        /// 入力値最小値の表示用
        /// </summary>
        public string ConstInputValueMin
        {
            get { return _ConstInputValueMin; }
            set
            {
                // Same pattern as ConstInputValueMax: the parsed double goes to InputValueMin and
                // the raw string is kept only on success.
                try
                {
                    double val = double.Parse(value);
                    InputValueMin = val;
                    _ConstInputValueMin = value;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        private string _ConstInputValueMin = string.Empty;

        /// <summary>
        /// 大まかな値調整あたりの入力値増減の表示用
        /// </summary>
        public string ConstCoarseAdjustValue
        {
            get { return _ConstCoarseAdjustValue; }
            set
            {
                // The parsed double goes to CoarseAdjustValue, and the string is kept only if
                // parsing succeeded.
                try
                {
                    double val = double.Parse(value);
                    CoarseAdjustValue = val;
                    _ConstCoarseAdjustValue = value;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        private string _ConstCoarseAdjustValue = string.Empty;
        /// <summary>
        /// 細かな値調整あたりの入力値増減の表示用
        /// </summary>
        public string ConstFineAdjustValue
        {
            get { return _ConstFineAdjustValue; }
            set
            {
                // The parsed double goes to FineAdjustValue, and the string is kept only if
                // parsing succeeded.
                try
                {
                    double val = double.Parse(value);
                    FineAdjustValue = val;
                    _ConstFineAdjustValue = value;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        private string _ConstFineAdjustValue = string.Empty;

        /// <summary>
        /// Passed to the panel as its title on right-tap.
        /// </summary>
        private string _Title = string.Empty;
        /// <summary>
        /// 入力画面に表示するタイトル
        /// </summary>
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        /// <summary>
        /// Passed to the panel as its text on right-tap.
        /// </summary>
        private string _Text = string.Empty;
        /// <summary>
        /// 入力画面に表示する文字列
        /// </summary>
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        /// <summary>
        /// Reads and writes the InputValueText element's Text directly. Writing is skipped when the
        /// text is unchanged, which also suppresses ValueAndUnitChanged.
        /// </summary>
        public string _InputValueText
        {
            get { return InputValueText.Text; }
            set
            {
                if (InputValueText.Text != value)
                {
                    InputValueText.Text = value;
                    OnValueAndUnitChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Format string used by UpdateInputValueText; OnFormatPropertyChanged keeps it equal to
        /// _Format.
        /// </summary>
        private string __FormatText = string.Empty;
        public string _FormatText
        {
            get { return __FormatText; }
            set
            {
                if (__FormatText != value)
                {
                    __FormatText = value;
                    UpdateInputValueText();
                }
            }
        }
        /// <summary>
        /// Writes the prefix element only when its text differs, and raises no event.
        /// </summary>
        public string _PrependTextText
        {
            get { return PrependTextText.Text; }
            set
            {
                if (PrependTextText.Text != value)
                {
                    PrependTextText.Text = value;
                }
            }
        }
        public string _UnitText
        {
            get { return UnitText.Text; }
            set
            {
                if (UnitText.Text != value)
                {
                    UnitText.Text = value;
                    OnValueAndUnitChanged(new EventArgs());
                }
            }
        }

        private bool _IsError = false;

        /// <summary>
        /// Repaints only when the flag actually changes.
        /// </summary>
        public bool IsError
        {
            get
            {
                return _IsError;
            }
            set
            {
                if (_IsError != value)
                {
                    _IsError = value;
                    UpdateColor();
                }
            }
        }

        private bool _JogdialStatus = false;

        public bool JogdialStatus
        {
            get
            {
                return _JogdialStatus;
            }
            // The event fires only on a real change, while the field is assigned on every set.
            set
            {
                if (_JogdialStatus != value)
                {
                    this.OnJogdialStatusChanged(new JodgialStatusChangedEventArgs(value));
                }
                _JogdialStatus = value;
            }
        }

        /// <summary>
        /// Stays null until Setup is called. Every jog-dial path checks it, so without Setup the
        /// dial never attaches, although Click still fires.
        /// </summary>
        private MainPageViewModel mainVM = null;

        /// <summary>
        /// Defaults to Click, the zero member, until Setup assigns a mode.
        /// </summary>
        private JogdialMode registMode;

        /// <summary>
        /// Raised at the end of Main_Click in every case, after any jog-dial attachment.
        /// </summary>
        public event ClickEventHandler Click;
        public delegate void ClickEventHandler(object obj, RoutedEventArgs e);

        /// <summary>
        /// Only stores the view model and the mode. Nothing is registered until a click or
        /// EnableJogdial happens.
        /// </summary>
        public void Setup(MainPageViewModel mainVM, JogdialMode mode)
        {
            this.mainVM = mainVM;
            this.registMode = mode;
        }
        /// <summary>
        /// Attaches only in Method or Both mode and only when not already active, so a Click-mode
        /// box ignores this call. The status is set before the handler is added, so
        /// JogdialStatusChanged fires first.
        /// </summary>
        public void EnableJogdial()
        {
            if (mainVM != null)
            {
                if (!this.JogdialStatus)
                {
                    if (this.registMode == JogdialMode.Both || this.registMode == JogdialMode.Method)
                    {
                        this.JogdialStatus = true;
                        mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(this.JogdialRotationChangedHandler);
                        UpdateColor();
                    }
                }
            }
        }
        /// <summary>
        /// Mirrors EnableJogdial. A box in Click mode stays attached until it loses focus.
        /// </summary>
        public void DisableJogdial()
        {
            if (mainVM != null)
            {
                if (this.JogdialStatus)
                {
                    if (this.registMode == JogdialMode.Both || this.registMode == JogdialMode.Method)
                    {
                        this.JogdialStatus = false;
                        mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(this.JogdialRotationChangedHandler);
                        UpdateColor();
                    }
                }
            }
        }

        private void Main_Click(object sender, RoutedEventArgs e)
        {
            // Attaches the dial on tap in Click or Both mode when it is not already active.
            if (mainVM != null)
            {
                if (!this.JogdialStatus)
                {
                    if (this.registMode == JogdialMode.Both || this.registMode == JogdialMode.Click)
                    {
                        this.JogdialStatus = true;
                        mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(this.JogdialRotationChangedHandler);
                        UpdateColor();
                    }
                }
            }
            Click?.Invoke(this, e);
        }

        private void Main_GettingFocus(UIElement sender, Windows.UI.Xaml.Input.GettingFocusEventArgs args)
        {
        }

        /// <summary>
        /// First detaches the dial in Click or Both mode, then commits the typed text by parsing it
        /// as the current type. Only the Enter-key and jog-dial paths clamp to the limits; this
        /// path stores the parsed value as is.
        /// </summary>
        private void Main_LostFocus(object sender, RoutedEventArgs e)
        {
            if (mainVM != null)
            {
                if (this.JogdialStatus)
                {
                    if (this.registMode == JogdialMode.Both || this.registMode == JogdialMode.Click)
                    {
                        this.JogdialStatus = false;
                        mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(this.JogdialRotationChangedHandler);
                        UpdateColor();
                    }
                }
            }
            // Empty text, letters or an out-of-range number (for example "-1" as UInt32) make the
            // parse throw, and the catch below puts the text back.
            try
            {
                if (InputValueType == InputValueTypeEnum.Double)
                {
                    InputValue = double.Parse(InputValueText.Text);
                }
                else if (InputValueType == InputValueTypeEnum.Float)
                {
                    InputValue = float.Parse(InputValueText.Text);
                }
                else if (InputValueType == InputValueTypeEnum.Int32)
                {
                    InputValue = int.Parse(InputValueText.Text);
                }
                else if (InputValueType == InputValueTypeEnum.UInt32)
                {
                    InputValue = uint.Parse(InputValueText.Text);
                }
                else if (InputValueType == InputValueTypeEnum.Long)
                {
                    InputValue = long.Parse(InputValueText.Text);
                }
                else
                {
                    InputValue = ulong.Parse(InputValueText.Text);
                }
            }
            catch (Exception)
            {
                // Restores the text with plain ToString of the current value instead of Format.
                // For example, typing "abc" over 1.5 shows "1.5" again.
                _InputValueText = InputValue.ToString();
            }
        }
        /// <summary>
        /// Hover state read by UpdateColor to choose the pointer-over border.
        /// </summary>
        private bool PointerEntered = false;

        private void Main_PointerEntered(object sender, PointerRoutedEventArgs e)
        {
            PointerEntered = true;
            UpdateColor();
        }

        private void Main_PointerExited(object sender, PointerRoutedEventArgs e)
        {
            PointerEntered = false;
            UpdateColor();
        }

        /// <summary>
        /// Paints the initial brushes before the element first appears.
        /// </summary>
        private void Button_Loading(FrameworkElement sender, object args)
        {
            UpdateColor();
        }
        public RA3100Event.JogdialRotationChangedHandler JogdialRotationChangedHandler;
        /// <summary>
        /// Marshals onto the control's dispatcher thread, where the dependency properties and text
        /// elements are accessed. It adds Delta times the step in decimal, clamps the result and
        /// stores it back.
        /// </summary>
        private async void JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await this.Dispatcher.RunAsync(
            Windows.UI.Core.CoreDispatcherPriority.Normal,
            (Windows.UI.Core.DispatchedHandler)delegate ()
            {
                object prevVal = this.InputValue;
                // Decimal arithmetic keeps repeated steps exact. For example, ten fine steps of
                // 0.1 from 0 end at exactly 1.0.
                decimal ans = Convert.ToDecimal(this.InputValue);
                if (e.Mode == Omniace.Models.JogdialMode.CoarseAdjustment)
                {
                    ans += (decimal)e.Delta * (decimal)this.CoarseAdjustValue;
                }
                else
                {
                    ans += (decimal)e.Delta * (decimal)this.FineAdjustValue;
                }
                // Clamps the result. For example, 10 with Delta -2 and a fine step of 0.1 gives
                // 9.8, and with a minimum of 9.9 it becomes 9.9.
                ans = CheckRangeInputValue(ans);
                // Integer types are stored as double as well, and the InputValue getter converts
                // them back on read.
                if (InputValueType == InputValueTypeEnum.Float)
                {
                    InputValue = (float)ans;
                }
                else
                {
                    InputValue = (double)ans;
                }
                
                // Both values come from the getter as the same type, so Equals compares by value.
                // Turning the dial further while already at a limit therefore raises no event.
                if (!Equals(prevVal, this.InputValue))
                {
                    OnInputValueChangedFromUI(new EventArgs());
                }
            });
        }
        /// <summary>
        /// Step run after the right-tap panel closes. It receives the panel result and the box to
        /// update.
        /// </summary>
        public delegate void InputValuePanelAfterProcHandler(UctlInputValuePanel.Result r, UctlInputValueBox box);
        public InputValuePanelAfterProcHandler InputValuePanelAfterProc;

        private void UctlInputValueBox_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateColor();
        }

        private void InputValueText_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            // Only Enter commits; every other key is ignored here.
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                try
                {
                    // Parses as decimal and clamps. For integer types it then rounds half to even,
                    // so "2.5" becomes 2 and "3.5" becomes 4, and with a maximum of 10 the text
                    // "12.7" becomes 10.
                    decimal v = CheckRangeInputValue(decimal.Parse(InputValueText.Text));
                    if (InputValueType != InputValueTypeEnum.Double && InputValueType != InputValueTypeEnum.Float)
                    {
                        v = Math.Round(v);
                    }
                    // Every type is stored as double, and the getter converts to the configured
                    // type on read.
                    InputValue = (double)v;
                }
                catch (Exception)
                {
                    // Any parse failure puts the current value's text back.
                    _InputValueText = string.Copy(InputValue.ToString());
                }
            }
        }
        /// <summary>
        /// Converts the typed limits to decimal and clamps. For example, with max 5 and min 1, the
        /// value 7 becomes 5, -3 becomes 1 and 3 stays 3. The max check runs first, so when min is
        /// greater than max a high value ends at max.
        /// </summary>
        private decimal CheckRangeInputValue(decimal v)
        {
            decimal ans = v;

            decimal max = Convert.ToDecimal(this.InputValueMax);
            decimal min = Convert.ToDecimal(this.InputValueMin);
            if (ans > max)
            {
                ans = max;
            }
            else if (ans < min)
            {
                ans = min;
            }
            return ans;
        }

        /// <summary>
        /// Reformats only when the stored object is a double. Floats, integers and strings keep
        /// their current text.
        /// </summary>
        private void UpdateInputValueText()
        {            
            if (GetValue(InputValueProperty) is double)
            {
                _InputValueText =  Utility.GetDisplayNumText(Convert.ToDouble(InputValue), _FormatText);
            }
        }

        /// <summary>
        /// The InputValue, InputValueMax and InputValueMin getters are evaluated while the panel
        /// call is built, so a conversion error throws before the panel is shown. The panel is
        /// disposed before InputValuePanelAfterProc runs, which gets only the result.
        /// </summary>
        private async void Main_RightTapped(object sender, RightTappedRoutedEventArgs e)
        {
            UctlInputValuePanel.Result result;
            using (UctlInputValuePanel InputValuePanel = new UctlInputValuePanel(this.mainVM))
            {
                InputValuePanel.DecimalPlace = this.DecimalPlace;
                InputValuePanel.SIPrefixes = this.SIPrefixes;
                InputValuePanel.InputValueType = (UctlInputValuePanel.InputValueTypeEnum)this.InputValueType;
                result = await InputValuePanel.ShowInputValuePanelAsync(this.Title, this.Text, this.InputValue, this.InputValueMax, this.InputValueMin);
            }
            InputValuePanelAfterProc(result, this);
        }
        /// <summary>
        /// Only an Enter result is applied; every other result type is discarded. The event is
        /// raised on this control, even though the value is written to the box that was passed in.
        /// </summary>
        private void InputValuePanel_AfterProc(UctlInputValuePanel.Result r, UctlInputValueBox box)
        {
            if (r.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
            {
                if (box.InputValue != r.InputValue)
                {
                    box.InputValue = r.InputValue;
                    OnInputValueChangedFromUI(new EventArgs());
                }
            }
        }

        /// <summary>
        /// While enabled, an active jog dial shows the focus border even in error, and error text
        /// always uses ErrorColor. The second block sets the hover or unfocused border when there
        /// is no error and no jog. While disabled, only the text changes, to white at alpha 102 of
        /// 255, and the border keeps its last brush.
        /// </summary>
        private void UpdateColor()
        {
            if (IsEnabled)
            {
                if (IsError)
                {
                    if (!JogdialStatus)
                        BorderBrush = ErrorColor;
                    else
                        BorderBrush = ForcusBorderColorBrush;

                    InputValueTextBlock.Foreground = ErrorColor;
                }
                else
                {
                    if (!JogdialStatus)
                        BorderBrush = UnForcusBorderColorBrush;
                    else
                        BorderBrush = ForcusBorderColorBrush;

                    InputValueTextBlock.Foreground = this.Foreground;
                }
                if (!IsError)
                {
                    if (!JogdialStatus)
                    {
                        if (PointerEntered)
                            BorderBrush = PointerOverBorderColorBrush;
                        else
                            BorderBrush = UnForcusBorderColorBrush;
                    }
                }
            }
            else
            {
                InputValueTextBlock.Foreground = new SolidColorBrush(Color.FromArgb(102, 255, 255, 255));
            }
        }
    }
}
