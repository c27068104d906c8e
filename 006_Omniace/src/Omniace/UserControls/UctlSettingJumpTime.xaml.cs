/*
 * Shows a jump-time dialog that edits either a time-of-day target or an elapsed-time target. A
 * caller first calls one of the two Initialize methods, then awaits ShowDialogAsync. Each
 * Initialize method wires the input boxes to the main view model, centers the panel, copies the
 * given parameters into the nested view model or pickers and makes the matching section visible.
 * ShowDialogAsync adds the control to the main view model and polls closeFlag until a button sets
 * it, then removes the control. OK writes the edited values into MainViewModel.Jump.Parameters
 * according to Mode, while Cancel writes nothing; both set result and closeFlag.
 */
using static Omniace.Models.Jump.JumpParameters;
using Omniace.ViewModels;
using Prism.Windows.Mvvm;
using System;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
    /// <summary>
    /// ジャンプ時間設定ダイアログを表すクラスです。
    /// </summary>
    public sealed partial class UctlSettingJumpTime : UserControl
    {
        #region Constant

        /// <summary>
        /// Selects which half of the dialog is edited; it is set by the Initialize method that was
        /// called and is read by OKButton_Click.
        /// </summary>
        public enum JumpTimeModeEnum
        {
            TimesOfDay = 0,
            ElapsedTime = 1,
        }
        #endregion

        #region Fields
        /// <summary>
        /// Assigned only by the Initialize methods; ShowDialogAsync and OKButton_Click dereference
        /// it, so calling them first throws a NullReferenceException.
        /// </summary>
        public MainPageViewModel MainViewModel;
        /// <summary>
        /// Holds the values shown in the dialog; the Initialize methods fill it and OKButton_Click
        /// reads it back.
        /// </summary>
        public UctlSettingJumpTimeViewModel ViewModel = new UctlSettingJumpTimeViewModel();
        /// <summary>
        /// Returned by ShowDialogAsync; until a button is clicked it holds the enum's default
        /// value.
        /// </summary>
        private UctlDialogBox.DialogResult result;
        /// <summary>
        /// Defaults to TimesOfDay (0) when neither Initialize method has run.
        /// </summary>
        private JumpTimeModeEnum Mode;
        /// <summary>
        /// Written by the button handlers and read by the polling loop in ShowDialogAsync; it is
        /// reset to false each time the dialog is shown.
        /// </summary>
        private bool closeFlag;
        #endregion
        #region Constructors
        public UctlSettingJumpTime()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Bindable state for the dialog; SetProperty raises a change notification only when the
        /// new value differs from the stored one.
        /// </summary>
        public class UctlSettingJumpTimeViewModel : ViewModelBase
        {
            #region バインディングする公開プロパティ

            public Visibility TimesOfDayVisibility
            {
                get { return _TimesOfDayVisibility; }
                set { SetProperty(ref _TimesOfDayVisibility, value); }
            }
            /// <summary>
            /// Both visibility fields start Collapsed, so neither section appears until an
            /// Initialize method makes one visible.
            /// </summary>
            private Visibility _TimesOfDayVisibility = Visibility.Collapsed;

            public Visibility ElapsedTimeVisibility
            {
                get { return _ElapsedTimeVisibility; }
                set { SetProperty(ref _ElapsedTimeVisibility, value); }
            }
            private Visibility _ElapsedTimeVisibility = Visibility.Collapsed;

            /// <summary>
            /// 時間表示欄 
            /// </summary>
            /// <remarks>
            /// キャプションの切り替えをするため、バインド
            /// </remarks>
            public GridLength Height
            {
                get { return this._Height; }
                set { SetProperty(ref _Height, value); }
            }

            /// <summary>
            /// タイトル
            /// </summary>
            /// <remarks>
            /// タイトルの切り替えをするため、バインド
            /// </remarks>
            public String Title
            {
                get { return this._Title; }
                set { SetProperty(ref _Title, value); }
            }

            ///--------------------------------- 経過時間  ---------------------------------
            /// <summary>
            /// 開始条件利用時間 - 日 
            /// </summary>
            public int Day
            {
                get { return this._Day; }
                set { SetProperty(ref _Day, value); }
            }
            /// <summary>
            /// 開始条件利用時間 - 時 
            /// </summary>
            public int Hour
            {
                get { return this._Hour; }
                set { SetProperty(ref _Hour, value); }
            }
            /// <summary>
            /// 開始条件利用時間　- 分
            /// </summary>
            public int Minute
            {
                get { return this._Minute; }
                set { SetProperty(ref _Minute, value); }
            }
            /// <summary>
            /// 秒
            /// </summary>
            public int Second
            {
                get { return this._Second; }
                set { SetProperty(ref _Second, value); }
            }
            /// <summary>
            /// m秒
            /// </summary>
            public int MilliSec
            {
                get { return this._MilliSec; }
                set { SetProperty(ref _MilliSec, value); }
            }
            /// <summary>
            /// µ秒
            /// </summary>
            public int MicroSec
            {
                get { return this._MicroSec; }
                set { SetProperty(ref _MicroSec, value); }
            }
            /// <summary>
            /// n秒
            /// </summary>
            public int NanoSec
            {
                get { return this._NanoSec; }
                set { SetProperty(ref _NanoSec, value); }
            }

#pragma warning disable 0169
            private GridLength _Height;
            private String _Title;
            private int _Day;
            private int _Hour;
            private int _Minute;
            private int _Second;
            private int _MilliSec;
            private int _MicroSec;
            private int _NanoSec;
#pragma warning restore 0169
            #endregion

        }
        #endregion
        /// <summary>
        /// Time-of-day mode: the date and time pickers are loaded directly, while only seconds and
        /// the sub-second parts go through the view model; Day, Hour and Minute keep whatever they
        /// held.
        /// </summary>
        public void InitializeTimesOfDay(MainPageViewModel viewModel, JumpTimesOfDay timesOfDay)
        {
            MainViewModel = viewModel;
            this.DayTxt.Setup(viewModel, UctlInputValueBox.JogdialMode.Click);
            this.HourTxt.Setup(viewModel, UctlInputValueBox.JogdialMode.Click);
            this.MinuteTxt.Setup(viewModel, UctlInputValueBox.JogdialMode.Click);
            this.SecondTxt.Setup(viewModel, UctlInputValueBox.JogdialMode.Click);
            this.MilliSecTxt.Setup(viewModel, UctlInputValueBox.JogdialMode.Click);
            this.MicroSecTxt.Setup(viewModel, UctlInputValueBox.JogdialMode.Click);
            this.NanoSecTxt.Setup(viewModel, UctlInputValueBox.JogdialMode.Click);
            Mode = JumpTimeModeEnum.TimesOfDay;

            // Centers the panel in a 1024x768 area; for example, a 600-wide panel gets a left
            // margin of 512 - 300 = 212.
            this.Margin = new Thickness(
                        1024 / 2 - this.panel.Width / 2,
                       768 / 2 - this.panel.Height / 2
                       , 0, 0);
            // Takes only the calendar date of the stored value and keeps the picker's current
            // offset.
            this.Date.Date = new DateTimeOffset(timesOfDay.Date.Date, this.Date.Date.Offset);
            this.Time.Time = timesOfDay.Time;
            ViewModel.Second = timesOfDay.Second;
            ViewModel.MilliSec = timesOfDay.MilliSec;
            ViewModel.MicroSec = timesOfDay.MicroSec;
            ViewModel.NanoSec = timesOfDay.NanoSec;
            ViewModel.Title = ResourceLoader.GetForViewIndependentUse().GetString("Jump");
            // A 40-pixel row is shown in this mode, while the elapsed-time mode collapses it to 0.
            ViewModel.Height = new GridLength(40);
            ViewModel.TimesOfDayVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Elapsed-time mode: all seven fields are copied into the view model, and the date and
        /// time pickers are left untouched.
        /// </summary>
        public void InitializeElapsedTime(MainPageViewModel viewModel, JumpElapsedTime elapsedTime)
        {
            MainViewModel = viewModel;
            this.DayTxt.Setup(viewModel, UctlInputValueBox.JogdialMode.Click);
            this.HourTxt.Setup(viewModel, UctlInputValueBox.JogdialMode.Click);
            this.MinuteTxt.Setup(viewModel, UctlInputValueBox.JogdialMode.Click);
            this.SecondTxt.Setup(viewModel, UctlInputValueBox.JogdialMode.Click);
            this.MilliSecTxt.Setup(viewModel, UctlInputValueBox.JogdialMode.Click);
            this.MicroSecTxt.Setup(viewModel, UctlInputValueBox.JogdialMode.Click);
            this.NanoSecTxt.Setup(viewModel, UctlInputValueBox.JogdialMode.Click);
            this.Mode = JumpTimeModeEnum.ElapsedTime;

            this.Margin = new Thickness(
                        1024 / 2 - this.panel.Width / 2,
                       768 / 2 - this.panel.Height / 2
                       , 0, 0);
            ViewModel.Day = elapsedTime.Day;
            ViewModel.Hour = elapsedTime.Hour;
            ViewModel.Minute = elapsedTime.Minute;
            ViewModel.Second = elapsedTime.Second;
            ViewModel.MilliSec = elapsedTime.MilliSec;
            ViewModel.MicroSec = elapsedTime.MicroSec;
            ViewModel.NanoSec = elapsedTime.NanoSec;
            ViewModel.Title = ResourceLoader.GetForViewIndependentUse().GetString("Jump");
            ViewModel.Height = new GridLength(0);
            ViewModel.ElapsedTimeVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Awaits until OK or Cancel is clicked and returns that button's result; there is no
        /// timeout.
        /// </summary>
        public async Task<UctlDialogBox.DialogResult> ShowDialogAsync()
        {
            // Adding the control changes the visual tree, so it runs on the UI dispatcher;
            // closeFlag is cleared there so a true value left from an earlier showing cannot end
            // the wait at once.
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal,
                () =>
            {
                MainViewModel.AddControl(this);
                closeFlag = false;
            });
            // Polls on a thread-pool task every 100 ms, so the dialog can close up to about 100 ms
            // after a click.
            await Task.Run(async () =>
            {
                while (true)
                {
                    if (closeFlag)
                    {
                        break;
                    }
                    await Task.Delay(100);
                }
            });
            // Removal is marshalled back to the UI thread for the same reason as the add.
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal,
                () => MainViewModel.RemoveControl(this));
            return result;
        }

        /// <summary>
        /// Writes the edited values back into the shared jump parameters, so a caller sees the
        /// changes even before reading the returned result.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            if (Mode == JumpTimeModeEnum.TimesOfDay)
            {
                // Rebuilt from the picker's year, month and day at midnight with a zero offset, so
                // any time or offset from the picker is dropped.
                this.MainViewModel.Jump.Parameters.TimesOfDay.Date
                    = new DateTimeOffset(
                        this.Date.Date.Year,
                        this.Date.Date.Month,
                        this.Date.Date.Day,
                        0, 0, 0, new TimeSpan());
                // Keeps only hours and minutes and zeroes the seconds, because seconds are stored
                // separately in Second; a picker showing 14:35 yields 14:35:00.
                this.MainViewModel.Jump.Parameters.TimesOfDay.Time
                    = new TimeSpan(
                        this.Time.Time.Hours,
                        this.Time.Time.Minutes,
                        0);
                this.MainViewModel.Jump.Parameters.TimesOfDay.Second = ViewModel.Second;
                this.MainViewModel.Jump.Parameters.TimesOfDay.MilliSec = ViewModel.MilliSec;
                this.MainViewModel.Jump.Parameters.TimesOfDay.MicroSec = ViewModel.MicroSec;
                this.MainViewModel.Jump.Parameters.TimesOfDay.NanoSec = ViewModel.NanoSec;
            }
            else
            {
                // Elapsed mode copies every field from the view model, from Day down to NanoSec.
                this.MainViewModel.Jump.Parameters.ElapsedTime.Day = ViewModel.Day;
                this.MainViewModel.Jump.Parameters.ElapsedTime.Hour = ViewModel.Hour;
                this.MainViewModel.Jump.Parameters.ElapsedTime.Minute = ViewModel.Minute;
                this.MainViewModel.Jump.Parameters.ElapsedTime.Second = ViewModel.Second;
                this.MainViewModel.Jump.Parameters.ElapsedTime.MilliSec = ViewModel.MilliSec;
                this.MainViewModel.Jump.Parameters.ElapsedTime.MicroSec = ViewModel.MicroSec;
                this.MainViewModel.Jump.Parameters.ElapsedTime.NanoSec = ViewModel.NanoSec;
            }

            // The result is assigned before closeFlag so that it is already in place when the
            // polling loop ends.
            result = UctlDialogBox.DialogResult.OK;
            closeFlag = true;
        }

        /// <summary>
        /// Nothing is written back, so the jump parameters keep their previous values.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            result = UctlDialogBox.DialogResult.Cancel;
            closeFlag = true;
        }
    }
}
