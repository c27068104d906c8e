/*
 * View model for a settings panel that shows the cursor-follow, trig-key-assignment and
 * auto-delete settings and sends changes to the device. Initialize must run first: it stores the
 * dispatcher and the main view model, subscribes to their events, copies the current values and
 * sets visibility from the UI mode. Device updates and control-mode changes are marshalled onto
 * the dispatcher. A new TrigKeyAssignment or AutoDelete value, a control-mode change or a
 * MeasureState change each recompute the button-enabled flags through UpdateEnabled. Button
 * presses reach ChangeOtherUnitSetting as strings, and a failed command publishes the other option
 * on the matching aggregator.
 */
using System;
using Windows.UI.Xaml;
using System.ComponentModel;
using Prism.Windows.Validation;
using Prism.Windows.Navigation;
using Prism.Commands;
using Prism.Events;
using Unity;

using Omniace.Models;
using static Omniace.Models.ComRACentral;
using static Omniace.Models.RA3100System;


namespace Omniace.ViewModels
{
    /// <summary>
    /// Summary description for UctlSettingBodyOtherViewModel
    /// </summary>
    public class UctlSettingBodyOtherViewModel : ValidatableBindableBase
    {
        /// <summary>
        /// Set by Initialize; both device event handlers use it to run their updates on the UI
        /// thread.
        /// </summary>
        public Windows.UI.Core.CoreDispatcher Dispatcher;

        private bool _YTFollowCursorEnable;

        private TrigKeyAssignmentEnum _TrigKeyAssignment;
        private Visibility _TrigKeyAssignmentVisibility;
        /// <summary>
        /// Defaults before Initialize runs: only the Feed button is enabled.
        /// </summary>
        private bool _TrigKeyTrigEnabled = false;
        private bool _TrigKeyFeedEnabled = true;

        private bool _AutoDelete;
        private bool _AutoDeleteKeyOnEnable;
        private bool _AutoDeleteKeyOffEnable;
        private Visibility _AutoDeleteVisibility;

        /// <summary>
        /// Each aggregator is created once in the constructor; it is published to only when a
        /// device command returns a nonzero result.
        /// </summary>
        public EventAggregator SetTrigKeyIsChecked { get; }

        public EventAggregator SetAutoDeleteIsChecked { get; }


        /// <summary>
        /// Constractor
        /// </summary>
        public UctlSettingBodyOtherViewModel()
        {
            SetTrigKeyIsChecked = new EventAggregator();
            SetAutoDeleteIsChecked = new EventAggregator();
        }


        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize(MainPageViewModel viewModel, Windows.UI.Core.CoreDispatcher dispatcher)
        {
            // Assigned before the device events are subscribed, because their handlers call
            // Dispatcher.RunAsync as soon as an event fires.
            Dispatcher = dispatcher;

            // Must be set before TrigKeyAssignment and AutoDelete are assigned below: their
            // setters call UpdateEnabled, which reads ViewModel.MeasureState and would throw a
            // NullReferenceException if ViewModel were still null.
            ViewModel = viewModel;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;

            // システム
            ViewModel.MainControl.RA3100.RA3100System.UpdateEvent += RA3100System_UpdateEvent;
            // 装置状態
            ViewModel.MainControl.RA3100.RA3100Status.ControlModeChangedEvent += RA3100Status_ControlModeChangedEvent;


            // Cursor追尾
            YTFollowCursorEnable = viewModel.YTFollowCursorEnable;

            // TrigKey有効/無効
            TrigKeyAssignment = ViewModel.MainControl.RA3100.RA3100System.TrigKeyAssignment;

            // AutoDelete有効/無効
            AutoDelete = ViewModel.MainControl.RA3100.RA3100System.AutoDelete;

          // Both the trig-key and auto-delete groups are shown only in Standalone mode; every
          // other mode collapses them.
          if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                TrigKeyAssignmentVisibility = Visibility.Visible;
                AutoDeleteVisibility = Visibility.Visible;
            }
            else
            {
                TrigKeyAssignmentVisibility = Visibility.Collapsed;
                AutoDeleteVisibility = Visibility.Collapsed;
            }
        }



        public MainPageViewModel ViewModel { get; set; }

        /// <summary>
        /// Cursor追尾 プロパティ
        /// </summary>
        public bool YTFollowCursorEnable
        {
            get { return _YTFollowCursorEnable; }
            set { SetProperty(ref _YTFollowCursorEnable, value); }
        }

        /// <summary>
        /// TrigKey割り当て プロパティ
        /// </summary>
        /// <remarks>TrigKey割り当て状態</remarks>
        public TrigKeyAssignmentEnum TrigKeyAssignment
        {
            get { return _TrigKeyAssignment; }
            // UpdateEnabled runs even when SetProperty finds the value unchanged, so the enabled
            // flags are recomputed on every assignment.
            set { SetProperty(ref _TrigKeyAssignment, value); UpdateEnabled(); }
        }


        /// <summary>
        /// TrigKey割り当て 表示 プロパティ
        /// </summary>
        /// <remarks>TrigKey割り当て 表示状態</remarks>
        public Visibility TrigKeyAssignmentVisibility
        {
            get { return _TrigKeyAssignmentVisibility; }
            set { SetProperty(ref _TrigKeyAssignmentVisibility, value); }
        }

        /// <summary>
        /// TrigKey割り当て "Trigger" 有効 / 無効 プロパティ
        /// </summary>
        public bool TrigKeyTrigEnabled
        {
            get { return _TrigKeyTrigEnabled; }
            set { SetProperty(ref _TrigKeyTrigEnabled, value); }
        }

        /// <summary>
        /// TrigKey割り当て "Feed" 有効 / 無効 プロパティ 
        /// </summary>
        public bool TrigKeyFeedEnabled
        {
            get { return _TrigKeyFeedEnabled; }
            set { SetProperty(ref _TrigKeyFeedEnabled, value); }
        }

        /// <summary>
        /// AutoDelete プロパティ
        /// </summary>
        /// <remarks>AutoDelete状態</remarks>
        public bool AutoDelete
        {
            get { return _AutoDelete; }
            // Like TrigKeyAssignment, each assignment also recomputes the enabled flags.
            set { SetProperty(ref _AutoDelete, value); UpdateEnabled(); }
        }

        /// <summary>
        /// AutoDelete KeyOn 有効 / 無効 プロパティ 
        /// </summary>
        public bool AutoDeleteKeyOnEnable
        {
            get { return _AutoDeleteKeyOnEnable; }
            set { SetProperty(ref _AutoDeleteKeyOnEnable, value); }
        }

        /// <summary>
        /// AutoDelete KeyOff 有効 / 無効 プロパティ 
        /// </summary>
        public bool AutoDeleteKeyOffEnable
        {
            get { return _AutoDeleteKeyOffEnable; }
            set { SetProperty(ref _AutoDeleteKeyOffEnable, value); }
        }


        /// <summary>
        /// AutoDelete 表示 プロパティ
        /// </summary>
        /// <remarks>AutoDelete 表示状態</remarks>
        public Visibility AutoDeleteVisibility
        {
            get { return _AutoDeleteVisibility; }
            set { SetProperty(ref _AutoDeleteVisibility, value); }
        }

        /// <summary>
        /// M/C変更を検知して、TrigKeyの使用可否と、AutoDeleteの使用可否を更新する
        /// </summary>
        private async void RA3100System_UpdateEvent(object sender, EventArgs e)
        {
            // The sender is cast to RA3100System, so this handler only works for events raised by
            // that object. The property writes run inside RunAsync so that change notifications
            // are raised on the UI thread.
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                TrigKeyAssignment = ((RA3100System)sender).TrigKeyAssignment;
                AutoDelete = ((RA3100System)sender).AutoDelete;
            });
        }

        /// <summary>
        /// Remote/Localの切り替わりを検知して、設定変更系ボタンの有効/無効を更新する
        /// </summary>
        private async void RA3100Status_ControlModeChangedEvent(object sender, EventArgs e)
        {     
            // Remote/local switching changes nothing stored here; it only triggers a recompute of
            // the enabled flags on the UI thread.
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                UpdateEnabled();
            });
        }


        /// <summary>
        /// TrigKeyAssignmentとMeasureStateから、TrigKeyの使用可否とAutoDeleteの使用可否を更新する
        /// </summary>
        private void UpdateEnabled()
        {
            // Only the button for the option not currently assigned is enabled, and only while
            // measuring is in Monitor. For example, Feed assigned in Monitor gives Trig true and
            // Feed false. Outside Monitor, both are false.
            TrigKeyTrigEnabled = ((TrigKeyAssignment == TrigKeyAssignmentEnum.Feed) && (ViewModel.MeasureState == MainPageViewModel.MeasureStateEnum.Monitor));
            TrigKeyFeedEnabled = ((TrigKeyAssignment == TrigKeyAssignmentEnum.Trigger) && (ViewModel.MeasureState == MainPageViewModel.MeasureStateEnum.Monitor));
            // Auto-delete ignores MeasureState: with AutoDelete true only the OFF button is
            // enabled, with false only the ON button.
            AutoDeleteKeyOnEnable = (AutoDelete == false);
            AutoDeleteKeyOffEnable = (AutoDelete == true);
        }



        /// <summary>
        /// ViewModel プロパティ変更
        /// </summary>
        private void ViewModel_PropertyChanged(
          object sender,
            PropertyChangedEventArgs e)
        {
            // Keeps this view model in step with the main one: cursor-follow is copied, and a
            // MeasureState change recomputes the enabled flags.
            switch (e.PropertyName)
            {
                // Cursor追尾
                case "YTFollowCursorEnable":
                    YTFollowCursorEnable = ViewModel.YTFollowCursorEnable;
                    break;
                // Measure状態

                case "MeasureState":         
                    UpdateEnabled();
                    break;

                // Every other property name is ignored.
                default:
                    break;
            }
        }



        /// <summary>
        /// プロパティ変更
        /// </summary>
        private void UctlSettingBodyOtherViewModel_PropertyChanged(
            object sender,
            PropertyChangedEventArgs e)
        {
        }


        /// <summary>
        /// その他関連
        /// </summary>
        private DelegateCommand<string> _ChangeOtherUnitSetting;
        /// <summary>
        /// The command is created on first access and the same instance is returned afterwards.
        /// </summary>
        public DelegateCommand<string> ChangeOtherUnitSetting =>
            _ChangeOtherUnitSetting ?? (_ChangeOtherUnitSetting =
                new DelegateCommand<string>(ExecuteChangeOtherUnitSetting));

        // スタートコマンド
        async void ExecuteChangeOtherUnitSetting(string SettingType)
        {
            // 設定値の分岐処理  
            switch (SettingType)
            {
                // 全測定「TrigKey割り当て」-「Feed」ボタン押下
                case "TrigKeyFunctionFeed":
                    // マシンコントローラの 0:Feed用変数を「1」にする
                    CmdResult returnValue = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.S49, "1");
                    // A nonzero Ret counts as failure. Trigger, the assignment the press was
                    // moving away from, is then published. On success nothing is published.
                    if (returnValue.Ret != 0) SetTrigKeyIsChecked.GetEvent<PubSubEvent<TrigKeyAssignmentEnum>>().Publish(TrigKeyAssignmentEnum.Trigger);
                    break;

                // 全測定「TrigKey割り当て」-「Trigger」ボタン押下
                case "TrigKeyFunctionTrigger":
                    // マシンコントローラの 0:Feed用変数を「0」にする
                    CmdResult returnValue2 = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.S49, "0");
                    // Mirror of the Feed case: the same command code with "0", and on failure Feed
                    // is published.
                    if (returnValue2.Ret != 0) SetTrigKeyIsChecked.GetEvent<PubSubEvent<TrigKeyAssignmentEnum>>().Publish(TrigKeyAssignmentEnum.Feed);
                    break;

                // 全測定「AutoDelete」-「ON」ボタン押下
                case "AutoDeleteON":
                    // オートデリートオンに設定するコマンドを送る
                    CmdResult returnValue3 = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.S53, "1");
                    // On failure false is published, the value the ON press was changing.
                    if (returnValue3.Ret != 0) SetAutoDeleteIsChecked.GetEvent<PubSubEvent<bool>>().Publish(false);
 
                    // 注意ダイアログ
                    await ViewModel.ShowDialogAsyncAutoDeleteActive();
                    break;

                // 全測定「AutoDelete」-「OFF」ボタン押下
                case "AutoDeleteOFF":
                    // オートデリートオフに設定するコマンドを送る
                    CmdResult returnValue4 = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.S53, "0");
                    // On failure true is published. No dialog follows an OFF press.
                    if (returnValue4.Ret != 0) SetAutoDeleteIsChecked.GetEvent<PubSubEvent<bool>>().Publish(true);
                    break;

                // 全測定「Y軸追尾」-「ON」ボタン押下
                case "YTFollowCursorEnableON":
                    // Cursor追尾 有効
                    ViewModel.YTFollowCursorEnable = true;
                    // Cursor-follow is set only on the main view model, with no device command. If
                    // that assignment raises PropertyChanged with this property name,
                    // ViewModel_PropertyChanged copies it back here.
                    break;

                // 全測定「Y軸追尾」-「OFF」ボタン押下
                case "YTFollowCursorEnableOFF":
                    // Cursor追尾 禁止
                    ViewModel.YTFollowCursorEnable = false;
                    break;

                // Unrecognised parameter strings do nothing.
                default:
                    break;
            }
        }
    }
}
