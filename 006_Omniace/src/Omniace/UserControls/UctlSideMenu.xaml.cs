/*
 * Shows a side menu that keeps the view model's clock texts current and displays the recorder's
 * control mode, adding a connection mark in MFG mode. A DispatcherTimer started in the constructor
 * refreshes the date strings once a second. Initialize must then be called with the
 * MainPageViewModel to hook the control-mode, data-send-status and view-model property events. The
 * mode and status handlers post to the UI dispatcher and rebuild the label through
 * UpdateControlModeText, which reads the view model via DataContext rather than the Initialize
 * argument.
 */
using System;
using System.Threading.Tasks;
using Windows.UI.Xaml.Controls;
using Omniace.Converters;
using Omniace.Models;
using Omniace.ViewModels;
using Windows.UI.Core;
using Windows.UI.Xaml;


// ユーザー コントロールの項目テンプレートについては、http://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlSideMenu
    {
        /// <summary>
        /// MainPageViewModel
        /// </summary>
        public MainPageViewModel ViewModel => DataContext as MainPageViewModel;

        /// <summary>
        /// 現在時刻を更新するタイマー
        /// </summary>
        private readonly DispatcherTimer tm;

        /// <summary>
        /// The timer starts here, before Initialize runs, so each Tick checks for a null ViewModel
        /// until DataContext holds a MainPageViewModel.
        /// </summary>
        public UctlSideMenu()
        {
            // コントロールテンプレートの初期化
            InitializeComponent();

            // タイマー設定
            tm = CreateTimer();
            // タイマー開始
            tm.Start();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize(MainPageViewModel mainViewModel)
        {
            // Subscribes to the recorder status object's PropertyChanged so
            // RA3100Status_PropertyChanged sees RecordStatus changes.
            ObserveRecordMode(mainViewModel);
            // The cursor and search child controls get the same view model, so all three controls
            // share one state.
            CursorControl.Initialize(mainViewModel);
            SearchControl.Initialize(mainViewModel);

            // 測定モードイベント
            mainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent +=
                ControlModeChange;
            // DataSendStatus 変化イベント
            mainViewModel.SampleDataSend.ConnectionStatusChanged += SampleDataSend_ConnectionStatusChanged;
            // ViewModel変化イベント
            mainViewModel.PropertyChanged += MainViewModel_PropertyChanged;

            // Fills the label once so it shows the current mode before any change event fires. It
            // reads ViewModel (DataContext), so DataContext must already be the MainPageViewModel
            // at this point.
            UpdateControlModeText();

            // The expand button receives a new device-select control that is built on the same
            // view model.
            expandBtn.Initialize(mainViewModel, new UctlDeviceSelect(mainViewModel));
        }

        private void MainViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MainPageViewModel.SaiseiBtnChecked):
                    // The mode display is collapsed while SaiseiBtnChecked is true and visible
                    // otherwise. The value is read from the sender, which is the view model that
                    // raised the event.
                    ControlModeDisp.Visibility = (sender as MainPageViewModel).SaiseiBtnChecked ? Visibility.Collapsed : Visibility.Visible;
                    break;
                case nameof(MainPageViewModel.GUIDisplayState):
                    // Entering the Record display state moves keyboard focus to MonitaBtn
                    // programmatically.
                    if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        MonitaBtn.Focus(FocusState.Programmatic);
                    }
                    break;
            }
        }

        /// <summary>
        /// データ送信の状態が変化したときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void SampleDataSend_ConnectionStatusChanged(object sender, int e)
        {
            // Dispatcher が MainViewModel に用意されていない都合上、
            // UI の Dispatcher を取得して実行している。
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                delegate()
                {
                    // The int argument is not used here; the status is re-read from
                    // ViewModel.SampleDataSend.Status inside UpdateControlModeText. RunAsync makes
                    // sure the TextBlock is touched on the UI thread.
                    UpdateControlModeText();
                });
        }

        /// <summary>
        /// レコードの測定モードが変化したときの処理
        /// </summary>
        /// <param name="controlMode"></param>
        /// <returns></returns>
        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            // Dispatcher が MainViewModel に用意されていない都合上、
            // UI の Dispatcher を取得して実行している。
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                delegate()
            {
                // The new mode passed in is ignored; UpdateControlModeText reads ControlMode from
                // the record parameter again.
                UpdateControlModeText();
            });
        }

        /// <summary>
        /// Dispatcherタイマー CreateTimer関数
        /// </summary>
        /// <returns></returns>
        private DispatcherTimer CreateTimer()
        {
            // The interval is one second, but the texts use the minute-resolution "t" format, so
            // the displayed time changes within about a second of each minute boundary.
            var t = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(1000) };
            t.Tick += delegate
            {
                if (ViewModel != null)
                {
                    // "d" and "t" are the culture's short date and short time formats. DateText
                    // puts them on two lines, while SettingDateText joins them with a single
                    // space.
                    ViewModel.DateText =
                        DateTime.Now.ToString("d") +
                        Environment.NewLine +
                        DateTime.Now.ToString("t");
                    ViewModel.SettingDateText =
                        DateTime.Now.ToString("d") +
                        " " +
                        DateTime.Now.ToString("t");
                }
            };
            return t;
        }


        private async void RadioButton_Click(object sender, RoutedEventArgs e)
        {
            // Together with SaiseiBtn_Unchecked, this drives SaiseiBtnChecked, which
            // MainViewModel_PropertyChanged turns into the visibility of the mode display.
            ViewModel.SaiseiBtnChecked = true;
        }

        private void ObserveRecordMode(MainPageViewModel mainViewModel)
        {
            mainViewModel.MainControl.RA3100.RA3100Status.PropertyChanged += RA3100Status_PropertyChanged;
        }

        private async void RA3100Status_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(RA3100Status.RecordStatus):
                    switch ((sender as RA3100Status).RecordStatus)
                    {
                        case RA3100Status.Status.Monitoring:
                            break;
                        case RA3100Status.Status.MonitorClosing:
                            break;
                        case RA3100Status.Status.HeaderPrinting:
                            break;
                        case RA3100Status.Status.RecordTimeWait:
                            break;
                        case RA3100Status.Status.RecortTriggerWait:
                            break;
                        case RA3100Status.Status.RecordStundby:
                            break;
                        case RA3100Status.Status.Record:
                            break;
                    }
                    break;
            }
        }

        private void SaiseiBtn_Unchecked(object sender, RoutedEventArgs e)
        {
            ViewModel.SaiseiBtnChecked = false;
        }

        private void UpdateControlModeText()
        {
            // The label starts as the enum description of the current control mode.
            ControlMode.Text = Enum2TextConverter.GetEnumDescription(ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode);
            // Only MFG mode appends a connection mark; every other mode shows the description
            // alone.
            if (ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.MFG)
            {
                string text = "";
                // Status is an int cast to ConnStatus. A value outside the four cases leaves text
                // empty, so the label only gains a trailing space.
                switch ((SampleDataSend.ConnStatus)ViewModel.SampleDataSend.Status)
                {
                    case SampleDataSend.ConnStatus.ConnFailed:
                        text += Constant.ErrorMark.ToString();
                        break;
                    case SampleDataSend.ConnStatus.WaitingForConn:
                        text += Constant.UnconnectedMark.ToString();
                        break;
                    case SampleDataSend.ConnStatus.Connected:
                        text += Constant.StandbyMark.ToString();
                        break;
                    case SampleDataSend.ConnStatus.Sending:
                        text += Constant.TransferringMark.ToString();
                        break;
                }
                // For example, in MFG mode with status Sending the label becomes the MFG
                // description, a space, then TransferringMark.
                ControlMode.Text += " " + text;
            }
        }
    }
}
