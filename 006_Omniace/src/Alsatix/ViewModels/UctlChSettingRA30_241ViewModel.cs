/*
 * Binds one slot's RA30-241 channel settings to a settings panel. It copies the selected channel's
 * model values into notifying properties. Edits go back either by writing the channel model
 * directly (view position and range, color, sheet, graph, visibility) or by sending an M99 command
 * through ComRACentral. Each command method subscribes a response handler before sending; on NAK
 * that handler restores the previous value or flips the switch back, then unsubscribes itself once
 * it has handled a response. Change notifications from the main view model, the slot's channels
 * and ComRACentral are marshalled through Dispatcher to rerun ChangeDisplayCh or UpdateEnabled.
 * Sheet and graph pickers follow a jog dial whose handler is attached on click and removed on
 * focus loss.
 */
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Omniace.Modules;
using Omniace.UserControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Xaml.Media;

namespace Omniace.ViewModels
{
    /// <summary>
    /// One instance serves one slot; Dispatcher must be set before any subscribed event fires,
    /// because every handler posts its work through it, and Dispose must be called to detach those
    /// subscriptions.
    /// </summary>
    public class UctlChSettingRA30_241ViewModel : Prism.Windows.Mvvm.ViewModelBase
    {
        // 画面が作成された時のdispatcherはランタイムで取得できないので、外からセットしてもらう
        public CoreDispatcher Dispatcher { get; set; }

        /// <summary>
        /// Zero-based channel selector; its integer value indexes Module.Channels, and command
        /// strings send it plus one, so Ch1 goes out as 1.
        /// </summary>
        public enum SelectedCh
        {
            Ch1,
            Ch2,
            Ch3,
            Ch4,
        }

        /// <summary>
        /// Either the live structure or the replay structure, chosen once in the constructor; all
        /// reads and most direct writes in this class go through it.
        /// </summary>
        private RA3100Structure RA3100;
        private SelectedCh _SelectedChNo;
        /// <summary>
        /// Changing the channel reloads every displayed field from the new channel, stores the
        /// choice as an int in the main view model's per-slot array, and then recomputes
        /// enablement, in that order.
        /// </summary>
        public SelectedCh SelectedChNo
        {
            get { return _SelectedChNo; }
            set
            {
                if (value == _SelectedChNo) { return; }
                _SelectedChNo = value;
                this.RaisePropertyChanged("SelectedChNo");

                // Must run before UpdateEnabled so the pre* rollback values and switches already
                // belong to the newly selected channel.
                ChangeDisplayCh();
                this.mainVM.SideMenuChSelectedChannel[slotNo] = (int)value;
                UpdateEnabled();
            }
        }

        public enum Active
        {
            [System.ComponentModel.Description("OFF_")]
            OFF,
            [System.ComponentModel.Description("ON_")]
            ON,
        };
        private bool _ActiveSwitch;
        /// <summary>
        /// True means the channel is active; only SendCmdActiveChange turns a change here into a
        /// device command.
        /// </summary>
        public bool ActiveSwitch
        {
            get { return _ActiveSwitch; }
            set
            {
                // ActiveText is set before the equality check, so the text follows the value even
                // when the switch itself does not change.
                if (value)
                {
                    this.ActiveText = Active.ON;
                }
                else
                {
                    this.ActiveText = Active.OFF;
                }

                if (value == _ActiveSwitch) { return; }
                _ActiveSwitch = value;
                this.RaisePropertyChanged("ActiveSwitch");
            }
        }

        private Active _ActiveText;
        public Active ActiveText
        {
            get { return _ActiveText; }
            set
            {
                if (value == _ActiveText) { return; }
                _ActiveText = value;
                this.RaisePropertyChanged("ActiveText");
            }
        }

        public enum WaveType
        {
            [System.ComponentModel.Description("DC")]
            DC,
            [System.ComponentModel.Description("Saw")]
            Saw,
        };
        private bool _WaveTypeSwitch;
        /// <summary>
        /// True stands for DC and false for Saw; SendCmdWaveTypeChange encodes these as 0 and 1.
        /// </summary>
        public bool WaveTypeSwitch
        {
            get { return _WaveTypeSwitch; }
            set
            {
                // As with ActiveSwitch, the text counterpart is updated before the early return.
                if (value)
                {
                    this.WaveTypeText = WaveType.DC;
                }
                else
                {
                    this.WaveTypeText = WaveType.Saw;
                }

                if (value == _WaveTypeSwitch) { return; }
                _WaveTypeSwitch = value;
                this.RaisePropertyChanged("WaveTypeSwitch");
            }
        }

        private WaveType _WaveTypeText;
        public WaveType WaveTypeText
        {
            get { return _WaveTypeText; }
            set
            {
                if (value == _WaveTypeText) { return; }
                _WaveTypeText = value;
                this.RaisePropertyChanged("WaveTypeText");
            }
        }

        /// <summary>
        /// DCValue, Step, Amp, Max and Min are edited by the view and then sent by the matching
        /// SendCmd method; until a response arrives the old value stays in its pre* field.
        /// </summary>
        private int _DCValue;
        public int DCValue
        {
            get { return _DCValue; }
            set
            {
                if (value == _DCValue) { return; }
                _DCValue = value;
                this.RaisePropertyChanged("DCValue");
            }
        }

        private int _Step;
        public int Step
        {
            get { return _Step; }
            set
            {
                if (value == _Step) { return; }
                _Step = value;
                this.RaisePropertyChanged("Step");
            }
        }

        private int _Amp;
        public int Amp
        {
            get { return _Amp; }
            set
            {
                if (value == _Amp) { return; }
                _Amp = value;
                this.RaisePropertyChanged("Amp");
            }
        }

        private int _Max;
        public int Max
        {
            get { return _Max; }
            set
            {
                if (value == _Max) { return; }
                _Max = value;
                this.RaisePropertyChanged("Max");
            }
        }

        private int _Min;
        public int Min
        {
            get { return _Min; }
            set
            {
                if (value == _Min) { return; }
                _Min = value;
                this.RaisePropertyChanged("Min");
            }
        }

        private float _ViewRange;
        /// <summary>
        /// Displayed as a percentage: ChangeDisplayCh multiplies the model value by 100 and
        /// UpdateViewRange divides by 100 on the way back, so a model range of 0.25 shows as 25.
        /// </summary>
        public float ViewRange
        {
            get { return _ViewRange; }
            set
            {
                if (value == _ViewRange) { return; }
                _ViewRange = value;
                this.RaisePropertyChanged("ViewRange");
            }
        }

        private float _ViewPosition;
        /// <summary>
        /// Same percentage scaling as ViewRange, written back by UpdateViewPosition.
        /// </summary>
        public float ViewPosition
        {
            get { return _ViewPosition; }
            set
            {
                if (value == _ViewPosition) { return; }
                _ViewPosition = value;
                this.RaisePropertyChanged("ViewPosition");
            }
        }

        private float _ViewMax;
        public float ViewMax
        {
            get { return _ViewMax; }
            set
            {
                if (value == _ViewMax) { return; }
                _ViewMax = value;
                this.RaisePropertyChanged("ViewMax");
            }
        }

        private float _ViewMin;
        public float ViewMin
        {
            get { return _ViewMin; }
            set
            {
                if (value == _ViewMin) { return; }
                _ViewMin = value;
                this.RaisePropertyChanged("ViewMin");
            }
        }

        private int _ChannelColor;
        /// <summary>
        /// Backed by the selected channel's ChannelColorIndex.
        /// </summary>
        public int ChannelColor
        {
            get { return _ChannelColor; }
            set
            {
                // The model is written before the equality check, so even an unchanged value is
                // pushed to the channel, including when ChangeDisplayCh reloads it.
                RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].ChannelColorIndex = value;
                if (value == _ChannelColor) { return; }
                _ChannelColor = value;
                this.RaisePropertyChanged("ChannelColor");
            }
        }

        private MainPageViewModel.SheetEnum _SheetNo;
        /// <summary>
        /// Writes the model's SheetNo on every set, not only on change; if the channel then raises
        /// a SheetNo change, Channel_PropertyChanged queues ChangeDisplayCh, which reads the same
        /// value back.
        /// </summary>
        public MainPageViewModel.SheetEnum SheetNo
        {
            get { return _SheetNo; }
            set
            {
                this.SetProperty(ref _SheetNo, value);
                RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].SheetNo = (int)value;
            }
        }

        private int _GraphNo = 1;
        /// <summary>
        /// One-based graph number, as parsed from AssignedAreaName and clamped by the jog dial
        /// handler.
        /// </summary>
        public int GraphNo
        {
            get { return _GraphNo; }
            set
            {
                this.SetProperty(ref _GraphNo, value);
            }
        }

        private bool _WaveformDisplay;
        public bool WaveformDisplay
        {
            get { return _WaveformDisplay; }
            set
            {
                this.SetProperty(ref _WaveformDisplay, value);
            }
        }

        private bool _Enabled;
        /// <summary>
        /// True only in Monitor display state, as computed by UpdateEnabled.
        /// </summary>
        public bool Enabled
        {
            get { return _Enabled; }
            set
            {
                this.SetProperty(ref _Enabled, value);
            }
        }

        private bool _SheetNoEnabled;
        /// <summary>
        /// Follows the selected channel's Active flag; the sheet title and value brushes are
        /// switched with it.
        /// </summary>
        public bool SheetNoEnabled
        {
            get { return _SheetNoEnabled; }
            set
            {
                this.SetProperty(ref _SheetNoEnabled, value);
            }
        }

        private bool _WaveformDisplayIsHitTest;
        /// <summary>
        /// Lets the waveform display toggle be hit only when the channel is active and the screen
        /// is not recording.
        /// </summary>
        public bool WaveformDisplayIsHitTest
        {
            get { return _WaveformDisplayIsHitTest; }
            set
            {
                this.SetProperty(ref _WaveformDisplayIsHitTest, value);
            }
        }

        private SolidColorBrush _SheetBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush SheetBorderBrush
        {
            get { return _SheetBorderBrush; }
            set
            {
                this.SetProperty(ref _SheetBorderBrush, value);
            }
        }

        private SolidColorBrush _SheetNoTitleForeground = Constant.ActiveTitleTextColor;
        public SolidColorBrush SheetNoTitleForeground
        {
            get { return _SheetNoTitleForeground; }
            set
            {
                this.SetProperty(ref _SheetNoTitleForeground, value);
            }
        }

        private SolidColorBrush _SheetNoForeground = Constant.ActiveTextColor;
        public SolidColorBrush SheetNoForeground
        {
            get { return _SheetNoForeground; }
            set
            {
                this.SetProperty(ref _SheetNoForeground, value);
            }
        }

        private SolidColorBrush _GraphBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush GraphBorderBrush
        {
            get { return _GraphBorderBrush; }
            set
            {
                this.SetProperty(ref _GraphBorderBrush, value);
            }
        }

        private bool _SettingEnable;
        /// <summary>
        /// True only when the slot's status is Inserted or NewInserted; otherwise NotSupportedText
        /// holds the reason.
        /// </summary>
        public bool SettingEnable
        {
            get { return _SettingEnable; }
            set
            {
                this.SetProperty(ref _SettingEnable, value);
            }
        }

        private string _NotSupportedText = "";
        public string NotSupportedText
        {
            get { return _NotSupportedText; }
            set
            {
                this.SetProperty(ref _NotSupportedText, value);
            }
        }

        /// <summary>
        /// Rebuilt on each Sheet_Click and read by Sheet_JogdialRotationChanged, which is only
        /// subscribed by that click, so the list exists when the jog handler runs.
        /// </summary>
        private List<int> SelectableSheets;

        private MainPageViewModel mainVM;
        /// <summary>
        /// Zero-based slot index into RA3100.Slot; device commands send it plus one.
        /// </summary>
        private int slotNo;

        // Jobを実行した場合しか戻らない、Jobを実行したがコマンドがタイムアウトする、といったケースでは、
        // もとに戻せないため今まで通りなにもしない

        private int preDCValue, preStep, preAmp, preMax, preMin;

        /// <summary>
        /// IDs returned by SendCmd, compared with the response ID so that responses to other M99
        /// commands are ignored.
        /// </summary>
        private int cmdDCValueID, cmdStepID;

        public UctlChSettingRA30_241ViewModel(MainPageViewModel mainPageViewModel, int slotNo, CoreDispatcher dispatcher)
        {
            mainVM = mainPageViewModel;
            // Subscribed first so GUIDisplayState changes reach UpdateEnabled for the life of this
            // instance.
            mainVM.PropertyChanged += MainVM_PropertyChanged;

            // 計測モードの場合にスロットの抜き差しで再表示されることがあるため、再表示時にRA3100を再取得する
            // 計測モード、最終データ再生の場合は、RA3100ForSaiseiを使用する
            if (mainVM.SaiseiBtnChecked) { RA3100 = mainVM.MainControl.RA3100ForSaisei; }
            else
            {
                RA3100 = mainVM.MainControl.RA3100;
                // Only the live structure listens for module parameter changes; in replay mode
                // this handler is never attached.
                mainVM.MainControl.ComRACentral.ModuleParamChanged += ComRACentral_ModuleParamChanged;
            }

            // slotNo must be set before SelectedChNo, ChangeDisplayCh and UpdateEnabled below,
            // since all of them index RA3100.Slot with it.
            this.slotNo = slotNo;

            if (RA3100.Slot[slotNo].Status == Slot.SlotStatus.Inserted || RA3100.Slot[slotNo].Status == Slot.SlotStatus.NewInserted)
            {
                SettingEnable = true;
            }
            else
            {
                // 対象スロットのモジュールがRA30-241の対応未満の場合（ここで初めて表示した場合）にメッセージをセットする。
                if (RA3100.Slot[slotNo].FPGAStatus == Slot.FPGASupportStatus.MajorVerOld || RA3100.Slot[slotNo].FPGAStatus == Slot.FPGASupportStatus.MinorVerOld)
                {
                    // The resource key depends on whether the FPGA major or minor version is too
                    // old; any other status gets the general message.
                    NotSupportedText = ResourceLoader.GetForViewIndependentUse().GetString("NeedsModuleUpdate");
                }
                else
                {
                    NotSupportedText = ResourceLoader.GetForViewIndependentUse().GetString("NeedsUpdate");
                }
                SettingEnable = false;
            }

            // コンボボックスの選択状態を1chにする
            // 引数で渡されたチャンネルを選択する機能はMainPage.xaml.csのイベントハンドラーで実装する
            this.SelectedChNo = SelectedCh.Ch1;

            // Every channel of the slot is observed, not only the selected one; a change on
            // another channel just makes ChangeDisplayCh reread the selected channel.
            foreach (Channel ch in RA3100.Slot[slotNo].Module.Channels)
            {
                ch.PropertyChanged += Channel_PropertyChanged;
            }

            // _SelectedChNo already defaults to Ch1, so the assignment above returns early without
            // reloading; these two explicit calls do the initial load.
            ChangeDisplayCh();

            UpdateEnabled();
        }

        public void Dispose()
        {
            // Each removal is guarded so Dispose still works when the main view model, its control
            // or the slot's module is missing.
            if (mainVM != null) { mainVM.PropertyChanged -= MainVM_PropertyChanged; }
            if (mainVM != null && mainVM.MainControl != null && mainVM.MainControl.ComRACentral != null) { mainVM.MainControl.ComRACentral.ModuleParamChanged -= ComRACentral_ModuleParamChanged;  }
            if (RA3100 != null && RA3100.Slot[slotNo].Module != null)
            {
                foreach (Channel ch in RA3100.Slot[slotNo].Module.Channels) { ch.PropertyChanged -= Channel_PropertyChanged; }
            }
        }

        /// <summary>
        /// ハンドラ中ではUIスレッドを取得していること以外は一切アクセスしないでください。その他のすべての処理は以下のUI スレッドで実施してください。
        /// 
        /// ハンドラの同期処理で取得したUIスレッドを待機させるとJob実行時のテンプレートボタンの色変えとメッセージボックス表示ができなくなるので、ハンドラ検出時既存の処理を遅延させることを優先させます。
        /// </summary>
        private async void MainVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only GUIDisplayState affects this panel, since UpdateEnabled is the only thing that
            // depends on it.
            switch (e.PropertyName)
            {
                case "GUIDisplayState":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => { this.UpdateEnabled(); });
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// ハンドラ中ではUIスレッドを取得していること以外は一切アクセスしないでください。その他のすべての処理は以下のUI スレッドで実施してください。
        /// 
        /// ハンドラの同期処理で取得したUIスレッドを待機させるとJob実行時のテンプレートボタンの色変えとメッセージボックス表示ができなくなるので、ハンドラ検出時既存の処理を遅延させることを優先させます。
        /// </summary>
        private async void Channel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // An Active change alters sheet and waveform enablement but not the displayed
                // values, so only UpdateEnabled runs.
                case "Active":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => { this.UpdateEnabled(); });
                    break;
                case "ChannelColorIndex":
                // Each of these names maps to a field that ChangeDisplayCh reloads, so the whole
                // display is refreshed instead of the single field.
                case "ViewPosition":
                case "ViewRange":
                case "ViewMax":
                case "ViewMin":
                case "SheetNo":
                case "AssignedAreaName":
                case "ChannelVisibility":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => { this.ChangeDisplayCh(); });
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// ハンドラ中ではUIスレッドを取得していること以外は一切アクセスしないでください。その他のすべての処理は以下のUI スレッドで実施してください。
        /// 
        /// ハンドラの同期処理で取得したUIスレッドを待機させるとJob実行時のテンプレートボタンの色変えとメッセージボックス表示ができなくなるので、ハンドラ検出時既存の処理を遅延させることを優先させます。
        /// </summary>
        private async void ComRACentral_ModuleParamChanged(object sender, EventArgs e)
        {
            // Any module parameter change refreshes the display; the event carries no detail about
            // which value changed.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => { this.ChangeDisplayCh(); });
        }

        private void ChangeDisplayCh()
        {
            // Compared with the channel's Active flag to set ActiveSwitch.
            bool temp = true;

            // 再表示時には対象スロット情報が最新でないことがあるため、ここで再セットする
            ModuleRA30_241Channel CH_RA30_241 = (RA3100.Slot[slotNo].Module as ModuleRA30_241).Channels[(int)SelectedChNo] as ModuleRA30_241Channel;

            if (CH_RA30_241.Active == temp) { ActiveSwitch = true; }
            else { ActiveSwitch = false; }

            // The channel reports its wave type with the RA30-240 enum; any value other than DC or
            // Saw shows as Saw.
            switch (CH_RA30_241.WaveType)
            {
                case ModuleRA30_240Channel.WaveTypeEnum.DC:
                    WaveTypeSwitch = true;
                    break;
                case ModuleRA30_240Channel.WaveTypeEnum.Saw:
                    WaveTypeSwitch = false;
                    break;
                default:
                    WaveTypeSwitch = false;
                    break;
            }

            // Each value is copied together with its pre* baseline, so a later NAK rolls back to
            // what the model held at this refresh.
            DCValue = CH_RA30_241.DcValue;
            preDCValue = DCValue;
            Step = CH_RA30_241.Step;
            preStep = Step;
            Amp = CH_RA30_241.Amp;
            preAmp = Amp;
            Max = CH_RA30_241.Max;
            preMax = Max;
            Min = CH_RA30_241.Min;
            preMin = Min;
            ViewMax = (float)CH_RA30_241.ViewMax;
            ViewMin = (float)CH_RA30_241.ViewMin;
            // Model view position and range are fractions; multiplying by 100 gives the percentage
            // the view edits.
            ViewPosition = CH_RA30_241.ViewPosition * 100;
            ViewRange = CH_RA30_241.ViewRange * 100;
            ChannelColor = CH_RA30_241.ChannelColorIndex;
            SheetNo = (MainPageViewModel.SheetEnum)CH_RA30_241.SheetNo;
            // Drops the first character of the area name's text and parses the rest, so a name
            // rendered as one letter followed by 3 gives GraphNo 3.
            GraphNo = int.Parse(CH_RA30_241.AssignedAreaName.ToString().Substring(1));
            WaveformDisplay = CH_RA30_241.ChannelVisibility;
        }

        private int cmdWaveTypeID;
        /// <summary>
        /// Sends the wave type in the second field after 241; for slot index 0, Ch1 and DC the
        /// payload is 1,1,241,,0,,,,,, with the other fields left empty.
        /// </summary>
        public async void SendCmdWaveTypeChange()
        {
            int waveType;
            if (WaveTypeSwitch) { waveType = 0; }
            else { waveType = 1; }

            // The handler is attached before sending so the response is not missed, and it removes
            // itself after handling the matching ID.
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99WaveTypeRecieved;
            cmdWaveTypeID = await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99, (slotNo + 1).ToString() + "," + ((int)SelectedChNo + 1).ToString() + ",241,," + waveType + ",,,,,,");
        }

        private void ComRACentral_ComResM99WaveTypeRecieved(object sender, RecieveCmdResponseEventArgs e)
        {

            //
            // 自分が送ったM99以外のレスポンスの場合は無視する。
            //
            if (cmdWaveTypeID != e.ID) { return; }

            if (e.Ret == RecieveCmdResponseEventArgs.Result.NAK)
            {
                // The switch is flipped back on NAK; any other result keeps the new value.
                WaveTypeSwitch = !WaveTypeSwitch;
            }

            mainVM.MainControl.ComRACentral.ComResM99Recieved -= ComRACentral_ComResM99WaveTypeRecieved;
        }

        /// <summary>
        /// Turning a channel on first asks the main view model for a sheet number and stores it on
        /// the channel, then sends the active flag in the first field after 241.
        /// </summary>
        public async void SendCmdActiveChange()
        {
            int active;
            if (ActiveSwitch)
            {
                active = 1;
                mainVM.MainControl.RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].SheetNo = mainVM.GetAddingSheetNumber(241, true);
            }
            else
            {
                active = 0;
            }

            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99ActiveRecieved;
            await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99, (slotNo + 1).ToString() + "," + ((int)SelectedChNo + 1).ToString() + ",241," + active + ",,,,,,,");
        }

        private async void ComRACentral_ComResM99ActiveRecieved(object sender, RecieveCmdResponseEventArgs e)
        {
            if (e.Ret == RecieveCmdResponseEventArgs.Result.NAK)
            {
                // The rollback is posted to the UI thread because ActiveSwitch also updates
                // ActiveText and raises binding notifications.
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => { this.ActiveSwitch = !this.ActiveSwitch; });
            }

            mainVM.MainControl.ComRACentral.ComResM99Recieved -= ComRACentral_ComResM99ActiveRecieved;
        }

        /// <summary>
        /// DCValue goes in the third field after 241; slot index 0, Ch2 and 100 give
        /// 1,2,241,,,100,,,,,.
        /// </summary>
        public async void SendCmdDCValueChange()
        {
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99DCValueRecieved;
            cmdDCValueID = await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99, (slotNo + 1).ToString() + "," +
                ((int)SelectedChNo + 1).ToString() + ",241,,,"
                + DCValue.ToString() + ",,,,,");
        }

        private void ComRACentral_ComResM99DCValueRecieved(object sender, RecieveCmdResponseEventArgs e)
        {
            if (cmdDCValueID != e.ID) { return; }

            // On NAK the property returns to the baseline and raises a change so the view shows it
            // again; otherwise the sent value becomes the new baseline.
            if (e.Ret == RecieveCmdResponseEventArgs.Result.NAK)
            {
                DCValue = preDCValue;
            }
            else
            {
                preDCValue = DCValue;
            }

            mainVM.MainControl.ComRACentral.ComResM99Recieved -= ComRACentral_ComResM99DCValueRecieved;
        }

        /// <summary>
        /// Step goes in the fourth field after 241, for example 1,1,241,,,,5,,,, for a step of 5.
        /// </summary>
        public async void SendCmdStepChange()
        {
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99StepRecieved;
            cmdStepID = await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99, (slotNo + 1).ToString() + "," +
                ((int)SelectedChNo + 1).ToString() + ",241,,,,"
                + Step.ToString() + ",,,,");
        }

        private void ComRACentral_ComResM99StepRecieved(object sender, RecieveCmdResponseEventArgs e)
        {
            if (cmdStepID != e.ID) { return; }

            if (e.Ret == RecieveCmdResponseEventArgs.Result.NAK)
            {
                Step = preStep;
            }
            else
            {
                preStep = Step;
            }

            mainVM.MainControl.ComRACentral.ComResM99Recieved -= ComRACentral_ComResM99StepRecieved;
        }

        /// <summary>
        /// Amp, Max and Min use the fifth, sixth and seventh fields after 241 in the same pattern;
        /// the eighth field is always left empty.
        /// </summary>
        public async void SendCmdAmpChange()
        {
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99AmpRecieved;
            await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99, (slotNo + 1).ToString() + "," +
                ((int)SelectedChNo + 1).ToString() + ",241,,,,,"
                + Amp.ToString() + ",,,");
        }

        private void ComRACentral_ComResM99AmpRecieved(object sender, RecieveCmdResponseEventArgs e)
        {
            // Same rollback rule as DCValue: NAK restores preAmp, any other result commits Amp as
            // the new baseline.
            if (e.Ret == RecieveCmdResponseEventArgs.Result.NAK)
            {
                Amp = preAmp;
            }
            else
            {
                preAmp = Amp;
            }

            mainVM.MainControl.ComRACentral.ComResM99Recieved -= ComRACentral_ComResM99AmpRecieved;
        }

        public async void SendCmdMaxChange()
        {
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99MaxRecieved;
            await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99, (slotNo + 1).ToString() + "," +
                ((int)SelectedChNo + 1).ToString() + ",241,,,,,,"
                + Max.ToString() + ",,");
        }

        private void ComRACentral_ComResM99MaxRecieved(object sender, RecieveCmdResponseEventArgs e)
        {
            if (e.Ret == RecieveCmdResponseEventArgs.Result.NAK)
            {
                Max = preMax;
            }
            else
            {
                preMax = Max;
            }

            mainVM.MainControl.ComRACentral.ComResM99Recieved -= ComRACentral_ComResM99MaxRecieved;
        }

        public async void SendCmdMinChange()
        {
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99MinRecieved;
            await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99, (slotNo + 1).ToString() + "," +
                ((int)SelectedChNo + 1).ToString() + ",241,,,,,,,"
                + Min.ToString() + ",");
        }

        private void ComRACentral_ComResM99MinRecieved(object sender, RecieveCmdResponseEventArgs e)
        {
            if (e.Ret == RecieveCmdResponseEventArgs.Result.NAK)
            {
                Min = preMin;
            }
            else
            {
                preMin = Min;
            }

            mainVM.MainControl.ComRACentral.ComResM99Recieved -= ComRACentral_ComResM99MinRecieved;
        }

        /// <summary>
        /// Puts the selected channel's chart scale and zero position both at 0.5 directly on the
        /// model, without a device command.
        /// </summary>
        public void UpdateChartScaleZeropos()
        {
            ModuleRA30_241Channel CH_RA30_241 = (RA3100.Slot[slotNo].Module as ModuleRA30_241).Channels[(int)SelectedChNo] as ModuleRA30_241Channel;
            CH_RA30_241.ViewScale = 0.5f;
            CH_RA30_241.ViewZeropos = 0.5f;
        }

        // ViewPositionはClickやValueChangedと別々のイベントなので、それぞれで同じ記述をする
        public void UpdateViewPosition()
        {
            // Converts the percentage back to a fraction and raises the flag that asks
            // ComRACentral to update module parameters.
            RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].ViewPosition = ViewPosition / 100;
            mainVM.MainControl.ComRACentral.UpdateModulesParameterFlg = true;
        }
        // ViewRangeはClickやValueChangedと別々のイベントなので、それぞれで同じ記述をする
        public void UpdateViewRange()
        {
            // Same conversion as UpdateViewPosition: a ViewRange of 50 stores 0.5 on the channel.
            RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].ViewRange = ViewRange / 100;
            mainVM.MainControl.ComRACentral.UpdateModulesParameterFlg = true;
        }

        public void Sheet_Click(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            // Sheets cannot be changed while recording, so the jog dial is not attached either.
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) { return; }

            int WaveNum1, WaveNum2, WaveNum3;
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                // Replay and other states read wave counts from different sheet arrays; only the
                // first three sheets are considered.
                WaveNum1 = mainVM.SheetSettingArrayReplay[0].WaveCount;
                WaveNum2 = mainVM.SheetSettingArrayReplay[1].WaveCount;
                WaveNum3 = mainVM.SheetSettingArrayReplay[2].WaveCount;
            }
            else
            {
                WaveNum1 = mainVM.SheetSettingArray[0].WaveCount;
                WaveNum2 = mainVM.SheetSettingArray[1].WaveCount;
                WaveNum3 = mainVM.SheetSettingArray[2].WaveCount;
            }

            SelectableSheets = new List<int>();
            // A sheet is offered when one more wave still fits within YTChartWaveNum, or when it
            // is already this channel's sheet, so the current sheet stays in the list even when
            // full.
            if ((WaveNum1 + 1 <= Constant.YTChartWaveNum) || (SheetNo == MainPageViewModel.SheetEnum.Sheet1))
            {
                SelectableSheets.Add(1);
            }
            if ((WaveNum2 + 1 <= Constant.YTChartWaveNum) || (SheetNo == MainPageViewModel.SheetEnum.Sheet2))
            {
                SelectableSheets.Add(2);
            }
            if ((WaveNum3 + 1 <= Constant.YTChartWaveNum) || (SheetNo == MainPageViewModel.SheetEnum.Sheet3))
            {
                SelectableSheets.Add(3);
            }

            // Attached here and removed in Sheet_LostFocus, so the dial only steers the sheet
            // while this field has focus.
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Sheet_JogdialRotationChanged);
            SheetBorderBrush = Omniace.Models.Constant.ForcusBorderColorBrush;
        }

        public void Sheet_LostFocus(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Sheet_JogdialRotationChanged);
            SheetBorderBrush = Omniace.Models.Constant.UnForcusBorderColorBrush;
        }

        private async void Sheet_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) { return; }

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {

                // Moves through the selectable list rather than the sheet numbers and clamps to
                // its ends: with list [1,3], Sheet1 and Delta +2 the index becomes 2, is clamped
                // to 1, and Sheet3 is chosen.
                int index = SelectableSheets.IndexOf((int)SheetNo);
                index = index + e.Delta;
                if (index < 0) { index = 0; }
                else if (index >= SelectableSheets.Count) { index = SelectableSheets.Count - 1; }
                SheetNo = (MainPageViewModel.SheetEnum)SelectableSheets[index];

            });
        }

        public void UpdateGraph()
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) { return; }

            // Builds the area name of type G for the current GraphNo and assigns it to the
            // selected channel together with the main graph settings.
            GraphSetting.AreaName GraphName = GraphSetting.GetAreaName(GraphSetting.AreaType.G, GraphNo);
            RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].SetAssignedAreaName(GraphName, mainVM.GraphSetting);
        }

        public void Graph_Click(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) { return; }

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Graph_JogdialRotationChanged);
            GraphBorderBrush = Omniace.Models.Constant.ForcusBorderColorBrush;
        }

        public async void Graph_RightTapped(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) { return; }

            // The static item limit is set before the panel is created so the picker shows up to
            // 18 graph names.
            UctlChSettingSelectItem.MaxItemCount = 18;
            using (UctlChSettingSelectItem selectItem = new UctlChSettingSelectItem(mainVM))
            {
                // The picker is zero-based, so GraphNo is passed minus one and the result is
                // converted back by adding one.
                var result = await selectItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("Graph__"), typeof(GraphSetting.GraphName), this.GraphNo - 1);
                if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    this.GraphNo = result.SelectIndex + 1;
                    UpdateGraph();
                }
            }
        }

        public void Graph_LostFocus(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Graph_JogdialRotationChanged);
            GraphBorderBrush = Omniace.Models.Constant.UnForcusBorderColorBrush;
        }

        public void Graph_PointerEntered(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            // Hover only changes the border while the field is unfocused, so the focus colour is
            // not overwritten by pointer movement.
            if (GraphBorderBrush != Omniace.Models.Constant.ForcusBorderColorBrush)
            {
                GraphBorderBrush = Omniace.Models.Constant.PointerOverBorderColorBrush;
            }
        }

        public void Graph_PointerExited(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (GraphBorderBrush != Omniace.Models.Constant.ForcusBorderColorBrush)
            {
                GraphBorderBrush = Omniace.Models.Constant.UnForcusBorderColorBrush;
            }
        }

        private async void Graph_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) { return; }

            // Stays 1 in any state other than Monitor or Replay, which pins the graph number to 1.
            int divitionNumber = 1;
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor)
            {
                divitionNumber = mainVM.GraphSetting_Monitor.DivisionNumberMax;
            }
            else if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                divitionNumber = mainVM.GraphSetting_Saisei.DivisionNumberMax;
            }

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {

                // Steps GraphNo by Delta and clamps it to 1 through the division count: from 2
                // with Delta +5 and a maximum of 4 the result is 4, then the new graph is assigned
                // to the channel.
                int index = GraphNo;
                index = index + e.Delta;
                if (index < 1) { index = 1; }
                else if (index >= divitionNumber) { index = divitionNumber; }
                GraphNo = index;
                UpdateGraph();

            });
        }

        public void WaveformDisplay_Click(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            // The view's toggle value is copied to the channel directly, with no device command.
            RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].ChannelVisibility = WaveformDisplay;
        }

        private void UpdateEnabled()
        {
            Enabled = (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor);

            // Reads the selected channel's Active flag from the model, not ActiveSwitch, so it
            // reflects only changes the model has accepted.
            SheetNoEnabled = RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].Active;

            SheetNoTitleForeground = SheetNoEnabled ? Omniace.Models.Constant.ActiveTitleTextColor : Omniace.Models.Constant.DisabledTitleTextColor;

            SheetNoForeground = SheetNoEnabled ? Omniace.Models.Constant.ActiveTextColor : Omniace.Models.Constant.DisabledTextColor;

            WaveformDisplayIsHitTest = (RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].Active && !(mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record));
        }
    }
}
