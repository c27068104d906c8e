/*
 * Backs the settings panel for one module slot. It copies the selected channel's values from the
 * shared device structure into bindable properties, and sends edits back either as M99 commands or
 * by writing the channel model directly. Choosing a channel stores the new index, reloads every
 * bound property through ChangeDisplayCh and recomputes enabled states through UpdateEnabled. Each
 * SendCmd method subscribes a response handler before sending; once that handler accepts a
 * response, it reverts the bound value on NAK and unsubscribes itself. Events from the main view
 * model, the communicator and the channels are run on the UI dispatcher, and jog-dial handlers are
 * attached only while the sheet or graph field has focus.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;

using Unity;
using Prism.Events;
using Prism.Windows.Mvvm;

using Omniace.Models;
using Omniace.Modules;
using static Omniace.Models.ComRACentral;
using Omniace.UserControls;

namespace Omniace.ViewModels
{
    /// <summary>
    /// slotNo and RA3100 are fixed at construction. SelectedChNo picks which of the slot module's
    /// channels every model read and write below targets.
    /// </summary>
    public class UctlChSettingRA30_240ViewModel : ViewModelBase
    {
        // ビューモデル間
        #region UctlChSettingRA30_240ViewModel間

        /// <summary>
        /// RA30_240 チャンネル
        /// </summary>
        public enum SelectedCh
        {
            /// <summary>
            /// Cast to int, these index Module.Channels, so Ch1 to Ch4 map to indexes 0 to 3. The
            /// M99 commands add 1 to send a 1-based channel number.
            /// </summary>
            Ch1, Ch2, Ch3, Ch4
        }
        /// <summary>
        /// Starts at Ch1, the enum's zero value. The constructor depends on this default.
        /// </summary>
        SelectedCh _SelectedChNo;
        public SelectedCh SelectedChNo
        {
            get { return _SelectedChNo; }
            set
            {
                if (value == _SelectedChNo) return;
                // The field is stored before ChangeDisplayCh runs, so the ChannelColor and SheetNo
                // setters it calls write back to the newly selected channel rather than the
                // previous one.
                _SelectedChNo = value;
                RaisePropertyChanged("SelectedChNo");
                ChangeDisplayCh();
                (mainVM.SideMenuChSelectedChannel)[slotNo] = (int)value;
                // Enabled state depends on the selected channel's Active flag, so it must be
                // recomputed after the switch.
                UpdateEnabled();
            }
        }

        /// <summary>
        /// 有効設定
        /// </summary>
        public enum Active
        {
            [Description("OFF_")]
            OFF,
            [Description("ON_")]
            ON
        }
        bool _ActiveSwitch;
        public bool ActiveSwitch
        {
            get { return _ActiveSwitch; }
            set
            {
                // ActiveText is assigned before the equality check, so the display text is
                // re-synced with the switch even when the switch value itself has not changed.
                // True maps to ON and false to OFF.
                if (value)
                    ActiveText = Active.ON;
                else
                    ActiveText = Active.OFF;
                if (value == _ActiveSwitch) return;
                _ActiveSwitch = value;
                RaisePropertyChanged("ActiveSwitch");
            }
        }
        /// <summary>
        /// Display counterpart of ActiveSwitch. Within this class it is written only by the
        /// ActiveSwitch setter.
        /// </summary>
        Active _ActiveText;
        public Active ActiveText
        {
            get { return _ActiveText; }
            set
            {
                if (value == _ActiveText) return;
                _ActiveText = value;
                RaisePropertyChanged("ActiveText");
            }
        }

        /// <summary>
        /// 波形種類
        /// </summary>
        public enum WaveType
        {
            [Description("DC")]
            DC,
            [Description("Saw")]
            Saw
        }
        bool _WaveTypeSwitch;
        public bool WaveTypeSwitch
        {
            get { return _WaveTypeSwitch; }
            set
            {
                // True means DC and false means Saw. SendCmdWaveTypeChange relies on the same
                // mapping. As with ActiveSwitch, the text is refreshed before the early return.
                if (value)
                    WaveTypeText = WaveType.DC;
                else
                    WaveTypeText = WaveType.Saw;
                if (value == _WaveTypeSwitch) return;
                _WaveTypeSwitch = value;
                RaisePropertyChanged("WaveTypeSwitch");
            }
        }
        WaveType _WaveTypeText;
        public WaveType WaveTypeText
        {
            get { return _WaveTypeText; }
            set
            {
                if (value == _WaveTypeText) return;
                _WaveTypeText = value;
                RaisePropertyChanged("WaveTypeText");
            }
        }

        /// <summary>
        /// 初期値(V)
        /// </summary>
        int _DCValue;
        /// <summary>
        /// Edited through the binding, sent by SendCmdDCValueChange, and reset to preDCValue if the
        /// device answers NAK.
        /// </summary>
        public int DCValue
        {
            get { return _DCValue; }
            set
            {
                if (value == _DCValue) return;
                _DCValue = value;
                RaisePropertyChanged("DCValue");
            }
        }

        /// <summary>
        /// 傾き(V/s)
        /// </summary>
        int _Step;
        /// <summary>
        /// Same pattern as DCValue: sent by SendCmdStepChange and restored from preStep on NAK.
        /// </summary>
        public int Step
        {
            get { return _Step; }
            set
            {
                if (value == _Step) return;
                _Step = value;
                RaisePropertyChanged("Step");
            }
        }

        /// <summary>
        /// 振幅(V)
        /// </summary>
        int _Amp;
        /// <summary>
        /// Sent by SendCmdAmpChange and restored from preAmp on NAK.
        /// </summary>
        public int Amp
        {
            get { return _Amp; }
            set
            {
                if (value == _Amp) return;
                _Amp = value;
                RaisePropertyChanged("Amp");
            }
        }

        /// <summary>
        /// 上限(V)
        /// </summary>
        int _Max;
        /// <summary>
        /// Sent by SendCmdMaxChange and restored from preMax on NAK.
        /// </summary>
        public int Max
        {
            get { return _Max; }
            set
            {
                if (value == _Max) return;
                _Max = value;
                RaisePropertyChanged("Max");
            }
        }

        /// <summary>
        /// 下限(V)
        /// </summary>
        int _Min;
        /// <summary>
        /// Sent by SendCmdMinChange and restored from preMin on NAK.
        /// </summary>
        public int Min
        {
            get { return _Min; }
            set
            {
                if (value == _Min) return;
                _Min = value;
                RaisePropertyChanged("Min");
            }
        }
        
        /// <summary>
        /// 比率(%)
        /// </summary>
        float _ViewRange;
        /// <summary>
        /// Held as a percentage while the channel model stores a fraction. ChangeDisplayCh
        /// multiplies by 100 and UpdateViewRange divides by 100, so 0.5 in the model shows as 50
        /// here.
        /// </summary>
        public float ViewRange
        {
            get { return _ViewRange; }
            set
            {
                if (value == _ViewRange) return;
                _ViewRange = value;
                RaisePropertyChanged("ViewRange");
            }
        }
        
        /// <summary>
        /// 位置(%)
        /// </summary>
        float _ViewPosition;
        /// <summary>
        /// Percentage form of the model's ViewPosition. A model value of 0.25 appears as 25, and
        /// UpdateViewPosition turns it back into 0.25.
        /// </summary>
        public float ViewPosition
        {
            get { return _ViewPosition; }
            set
            {
                if (value == _ViewPosition) return;
                _ViewPosition = value;
                RaisePropertyChanged("ViewPosition");
            }
        }
        
        /// <summary>
        /// 上限(V)
        /// </summary>
        int _ViewMax;
        /// <summary>
        /// Whole-number copy of the channel's ViewMax. ChangeDisplayCh truncates the model value
        /// with an int cast, so 4.9 shows as 4. UpdateViewMax writes it back.
        /// </summary>
        public int ViewMax
        {
            get { return _ViewMax; }
            set
            {
                if (value == _ViewMax) return;
                _ViewMax = value;
                RaisePropertyChanged("ViewMax");
            }
        }
        
        /// <summary>
        /// 下限(V)
        /// </summary>
        int _ViewMin;
        /// <summary>
        /// Whole-number copy of the channel's ViewMin, truncated the same way as ViewMax and
        /// written back by UpdateViewMin.
        /// </summary>
        public int ViewMin
        {
            get { return _ViewMin; }
            set
            {
                if (value == _ViewMin) return;
                _ViewMin = value;
                RaisePropertyChanged("ViewMin");
            }
        }

        /// <summary>
        /// 波形色
        /// </summary>
        int _ChannelColor;
        public int ChannelColor
        {
            get { return _ChannelColor; }
            set
            {
                // The model's colour index is written before the equality check. Every assignment
                // therefore pushes the value to the currently selected channel, including the
                // reload in ChangeDisplayCh, which writes the same index back.
                RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].ChannelColorIndex = value;
                if (value == _ChannelColor) return;
                _ChannelColor = value;
                RaisePropertyChanged("ChannelColor");
            }
        }
        
        /// <summary>
        /// シート
        /// </summary>
        MainPageViewModel.SheetEnum _SheetNo;
        public MainPageViewModel.SheetEnum SheetNo
        {
            get { return _SheetNo; }
            set
            {
                // SetProperty raises the change notification. The model write that follows runs on
                // every assignment, so the reload in ChangeDisplayCh writes the same sheet number
                // back to the channel.
                SetProperty(ref _SheetNo, value);
                RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].SheetNo = (int)value;
            }
        }
        
        /// <summary>
        /// グラフ
        /// </summary>
        int _GraphNo = 1;
        /// <summary>
        /// A 1-based graph number that defaults to 1. Graph_RightTapped converts it to a zero-based
        /// index for the selection panel and back again.
        /// </summary>
        public int GraphNo
        {
            get { return _GraphNo; }
            set
            {
                SetProperty(ref _GraphNo, value);
            }
        }
        
        /// <summary>
        /// 波形表示
        /// </summary>
        bool _WaveformDisplay;
        public bool WaveformDisplay
        {
            get { return _WaveformDisplay; }
            set
            {
                SetProperty(ref _WaveformDisplay, value);
            }
        }

        /// <summary>
        /// 有効
        /// </summary>
        bool _Enabled;
        /// <summary>
        /// True only while the main GUI state is Monitor. It is set by UpdateEnabled.
        /// </summary>
        public bool Enabled
        {
            get { return _Enabled; }
            set
            {
                SetProperty(ref _Enabled, value);
            }
        }

        /// <summary>
        /// SheetNo有効
        /// </summary>
        bool _SheetNoEnabled;
        /// <summary>
        /// Mirrors the selected channel's Active flag. It also selects the sheet text colours in
        /// UpdateEnabled.
        /// </summary>
        public bool SheetNoEnabled
        {
            get { return _SheetNoEnabled; }
            set
            {
                SetProperty(ref _SheetNoEnabled, value);
            }
        }

        /// <summary>
        /// 波形表示操作可否
        /// </summary>
        bool _WaveformDisplayIsHitTest;
        /// <summary>
        /// True only when the selected channel is active and the GUI state is not Record.
        /// </summary>
        public bool WaveformDisplayIsHitTest
        {
            get { return _WaveformDisplayIsHitTest; }
            set
            {
                SetProperty(ref _WaveformDisplayIsHitTest, value);
            }
        }

        /// <summary>
        /// シートボーダーカラー
        /// </summary>
        SolidColorBrush _SheetBorderBrush = Constant.UnForcusBorderColorBrush;
        /// <summary>
        /// Starts unfocused. Sheet_Click switches it to the focus colour and Sheet_LostFocus
        /// switches it back.
        /// </summary>
        public SolidColorBrush SheetBorderBrush
        {
            get { return _SheetBorderBrush; }
            set
            {
                SetProperty(ref _SheetBorderBrush, value);
            }
        }

        /// <summary>
        /// シートNoタイトルサブ項目文字色
        /// </summary>
        SolidColorBrush _SheetNoTitleForeground = Constant.ActiveTitleTextColor;
        public SolidColorBrush SheetNoTitleForeground
        {
            get { return _SheetNoTitleForeground; }
            set
            {
                SetProperty(ref _SheetNoTitleForeground, value);
            }
        }

        /// <summary>
        /// シートNo文字色
        /// </summary>
        SolidColorBrush _SheetNoForeground = Constant.ActiveTextColor;
        public SolidColorBrush SheetNoForeground
        {
            get { return _SheetNoForeground; }
            set
            {
                SetProperty(ref _SheetNoForeground, value);
            }
        }

        /// <summary>
        /// グラフボーダーカラー
        /// </summary>
        SolidColorBrush _GraphBorderBrush = Constant.UnForcusBorderColorBrush;
        /// <summary>
        /// Has three states: focused (Graph_Click), pointer-over (Graph_PointerEntered while
        /// unfocused) and unfocused.
        /// </summary>
        public SolidColorBrush GraphBorderBrush
        {
            get { return _GraphBorderBrush; }
            set
            {
                SetProperty(ref _GraphBorderBrush, value);
            }
        }

        /// <summary>
        /// 設定可否
        /// </summary>
        bool _SettingEnable;
        /// <summary>
        /// Set in the constructor from the slot status. Nothing else in this class changes it.
        /// </summary>
        public bool SettingEnable
        {
            get { return _SettingEnable; }
            set
            {
                SetProperty(ref _SettingEnable, value);
            }
        }

        /// <summary>
        /// 「<機能名>では利用できません。」文言
        /// </summary>
        string _NotSupportedText = "";
        /// <summary>
        /// Stays empty while the slot is in an inserted state. Otherwise the constructor loads a
        /// resource string chosen by the slot's FPGA status.
        /// </summary>
        public string NotSupportedText
        {
            get { return _NotSupportedText; }
            set
            {
                SetProperty(ref _NotSupportedText, value);
            }
        }

        //Dispatcherプロパティ
        public CoreDispatcher Dispatcher
        {
            // Supplied by the constructor. Every event handler runs its bound-property updates
            // through it.
            get;
            set;
        }

        /// <summary>
        /// MainPageViewModel
        /// </summary>
        private MainPageViewModel mainVM;

        /// <summary>
        /// 機器構造
        /// </summary>
        private RA3100Structure RA3100;

        /// <summary>
        /// スロット番号
        /// </summary>
        private int slotNo;

        /// <summary>
        /// 初期値変更前の値
        /// </summary>
        private int preDCValue = 0;

        /// <summary>
        /// 傾き変更前の値
        /// </summary>
        private int preStep = 0;

        /// <summary>
        /// 振幅変更前の値
        /// </summary>
        private int preAmp = 0;

        /// <summary>
        /// 上限変更前の値
        /// </summary>
        private int preMax = 0;

        /// <summary>
        /// 下限変更前の値
        /// </summary>
        private int preMin = 0;

        /// <summary>
        /// M99送信電文ID
        /// </summary>
        int cmdWaveTypeID;
        /// <summary>
        /// IDs returned by SendCmd for the DC and step commands. Their response handlers ignore M99
        /// responses whose ID differs.
        /// </summary>
        int cmdDCValueID, cmdStepID;
        
        /// <summary>
        /// 選択可能シートリスト
        /// </summary>
        List<int> SelectableSheets = null;

        #endregion
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mainPageViewModel">MainPageViewModelのインスタンス</param>
        /// <param name="slotNo">スロット番号</param>
        public UctlChSettingRA30_240ViewModel(
            MainPageViewModel mainPageViewModel,
            int slotNo,
            CoreDispatcher dispatcher
            )
        {
            //MainPageviewModelのインスタンス。
            mainVM = mainPageViewModel;
            // GUIDisplayState changes alter what UpdateEnabled allows, so the main view model is
            // observed from the start.
            mainVM.PropertyChanged += MainVM_PropertyChanged;
            this.Dispatcher = dispatcher;
            //機器構造への参照の取得
            if (mainVM.SaiseiBtnChecked)
            {
                // In replay mode the panel reads the replay copy of the device structure and does
                // not subscribe to ModuleParamChanged. Only live data is refreshed by parameter
                // updates from the communicator.
                RA3100 = mainVM.MainControl.RA3100ForSaisei;
            }
            else
            {
                RA3100 = mainVM.MainControl.RA3100;
                mainVM.MainControl.ComRACentral.ModuleParamChanged += ComRACentral_ModuleParamChanged;
            }

            this.slotNo = slotNo;
            // A slot counts as usable only when its status is Inserted or NewInserted. Any other
            // status disables the settings and shows a message chosen by whether the FPGA is
            // reported as a major or minor version too old.
            if (RA3100.Slot[slotNo].Status == Slot.SlotStatus.Inserted || RA3100.Slot[slotNo].Status == Slot.SlotStatus.NewInserted)
                SettingEnable = true;
            else
            {
                if (RA3100.Slot[slotNo].FPGAStatus == Slot.FPGASupportStatus.MajorVerOld ||
                   RA3100.Slot[slotNo].FPGAStatus == Slot.FPGASupportStatus.MinorVerOld)
                {
                    NotSupportedText = ResourceLoader.GetForViewIndependentUse().GetString("NeedsModuleUpdate");
                }
                else
                {
                    NotSupportedText = ResourceLoader.GetForViewIndependentUse().GetString("NeedsUpdate");
                }
                SettingEnable = false;
            }
            
            // Ch1 equals the field's default, so this setter returns at its equality check without
            // reloading. That is why ChangeDisplayCh and UpdateEnabled are called explicitly
            // below.
            SelectedChNo = SelectedCh.Ch1;
            //各Chへイベントハンドラを登録
            foreach (Channel c in RA3100.Slot[slotNo].Module.Channels)//Ch数分登録
            {
                // Every channel of the module is watched, not only the selected one. A change on
                // any channel reloads the selected channel's view.
                c.PropertyChanged += Channel_PropertyChanged;
            }
            //画面反映
            ChangeDisplayCh();
            UpdateEnabled();
        }
        #endregion

        #region イベントハンドラ
        /// <summary>
        /// Detaches the handlers attached in the constructor. Until this runs, the subscriptions
        /// keep this instance reachable from mainVM, the communicator and each channel, which go on
        /// calling its handlers.
        /// </summary>
        public void Dispose()
        {
            if (mainVM != null)
                mainVM.PropertyChanged -= MainVM_PropertyChanged;
            // Each link in the chain is checked before unsubscribing, so Dispose does not throw if
            // they are null.
            if (mainVM != null && mainVM.MainControl != null && mainVM.MainControl.ComRACentral != null)
                mainVM.MainControl.ComRACentral.ModuleParamChanged -= ComRACentral_ModuleParamChanged;
            // Uses the RA3100 and slotNo captured at construction, so the same channel objects
            // that were subscribed are unsubscribed.
            foreach (Channel c in RA3100.Slot[slotNo].Module.Channels)
                c.PropertyChanged -= Channel_PropertyChanged;
        }

        private async void MainVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "GUIDisplayState"://表示状態が変わったとき
                    // UpdateEnabled sets bound properties, so it runs on the UI dispatcher rather
                    // than on the thread that raised the event.
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                        new DispatchedHandler(() =>
                        {
                            UpdateEnabled();
                        })
                    );
                    break;
            }
        }

        /// <summary>
        /// Reloads the selected channel after module parameters change on the device. It is
        /// subscribed only when the live structure is in use.
        /// </summary>
        private async void ComRACentral_ModuleParamChanged(object sender, EventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => { ChangeDisplayCh(); });
        }

        /// <summary>
        /// 各Chのプロパティ値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Channel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // An Active change only affects enabled state and colours, not displayed values,
                // so only UpdateEnabled runs.
                case "Active":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                        new DispatchedHandler(() =>
                        {
                            UpdateEnabled();
                        }));
                    break;
                // All three of these values are shown on the panel, so the whole selected-channel
                // view is reloaded.
                case "SheetNo":
                case "AssignedAreaName":
                case "ChannelVisibility":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                        new DispatchedHandler(() =>
                        {
                            ChangeDisplayCh();
                        }));
                    break;
            }
        }
        #endregion
        #region UI反映
        private void ChangeDisplayCh()
        {
            bool bTrue = true;
            // Both casts use as. The slot's module must be a ModuleRA30_240 and the channel a
            // ModuleRA30_240Channel, otherwise the member access that follows throws
            // NullReferenceException.
            ModuleRA30_240Channel ModuleRA30_240Channel = (RA3100.Slot[slotNo].Module as ModuleRA30_240).Channels[(int)SelectedChNo] as ModuleRA30_240Channel;
            //有効設定
            bool Active = ModuleRA30_240Channel.Active;
            // Assigning ActiveSwitch also refreshes ActiveText through its setter.
            if (Active)
            {
                if (Active == bTrue)
                {
                    ActiveSwitch = true;
                }
            }
            else
            {
                ActiveSwitch = false;
            }

            //波形種類
            switch (ModuleRA30_240Channel.WaveType)
            {
                // Any wave type other than DC, including Saw, leaves the switch off.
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

            //初期値(V)
            DCValue = ModuleRA30_240Channel.DcValue;
            // Each pre field records the loaded value as the baseline that the matching M99
            // response handler restores on NAK, so a reload also resets the baselines.
            preDCValue = DCValue;

            //傾き(V/s)
            Step = ModuleRA30_240Channel.Step;
            preStep = Step;

            //振幅(V)
            Amp = ModuleRA30_240Channel.Amp;
            preAmp = Amp;

            //上限(V)
            Max = ModuleRA30_240Channel.Max;
            preMax = Max;

            //下限(V)
            Min = ModuleRA30_240Channel.Min;
            preMin = Min;

            //上限(V)
            ViewMax = (int)ModuleRA30_240Channel.ViewMax;
            //下限(V)
            ViewMin = (int)ModuleRA30_240Channel.ViewMin;
            //位置(%)
            ViewPosition = ModuleRA30_240Channel.ViewPosition * 100;
            //比率(%)
            ViewRange = ModuleRA30_240Channel.ViewRange * 100;

            //波形色
            ChannelColor = ModuleRA30_240Channel.ChannelColorIndex;

            //シート
            SheetNo = (MainPageViewModel.SheetEnum)ModuleRA30_240Channel.SheetNo;

            //グラフ
            GraphNo = int.Parse(ModuleRA30_240Channel.AssignedAreaName.ToString().Substring(1));

            //波形表示
            WaveformDisplay = ModuleRA30_240Channel.ChannelVisibility;
        }
        #endregion
        #region ModuleRA30_240専用送信コマンド
        /// <summary>
        /// 波形種類変更
        /// </summary>
        public async void SendCmdWaveTypeChange()
        {
            // Switch on (DC) sends 0 and switch off (Saw) sends 1.
            int WaveType;
            if (WaveTypeSwitch)
            {
                WaveType = 0;
            }
            else
            {
                WaveType = 1;
            }

            // Subscribed before sending so the response is seen. The handler removes itself once
            // it accepts the response carrying cmdWaveTypeID.
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99WaveTypeRecieved;
            // The fields after the literal 240 are positional and only the second one is filled.
            // For example, slot 0, Ch2 and DC give 1,2,240,,0,,,,,,.
            cmdWaveTypeID = await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99, (slotNo + 1) + "," + ((int)SelectedChNo + 1) + ",240,," + WaveType + ",,,,,,");
        }
        /// <summary>
        /// All M99 responses arrive through this one event, so the ID check filters out the others.
        /// The handler stays subscribed until its own response arrives, and on NAK it flips the
        /// switch back.
        /// </summary>
        private void ComRACentral_ComResM99WaveTypeRecieved(object sender, RecieveCmdResponseEventArgs e)
        {
            //受信した応答電文が自分が発行したコマンドの応答電文でないなら
            if (cmdWaveTypeID != e.ID)
                return;

            //NAKを受け取ったら元の値に戻す
            if (e.Ret == RecieveCmdResponseEventArgs.Result.NAK)
                WaveTypeSwitch = !WaveTypeSwitch;

            // Unsubscribed after handling, so each send pairs with one handled response.
            mainVM.MainControl.ComRACentral.ComResM99Recieved -= ComRACentral_ComResM99WaveTypeRecieved;
        }

        /// <summary>
        /// 有効設定変更
        /// </summary>
        public async void SendCmdActiveChange()
        {
            int Active;
            // Enabling first asks mainVM for the sheet number to place the channel on. That number
            // is stored on the live structure's channel before the command is sent.
            if (ActiveSwitch)
            {
                //追加するシート番号を取得
                mainVM.MainControl.RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].SheetNo = mainVM.GetAddingSheetNumber(240, true);
                Active = 1;
            }
            else
            {
                Active = 0;
            }
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99ActiveRecieved;
            // Only the first field after 240 is filled. For example, slot 2, Ch1 and on give
            // 3,1,240,1,,,,,,,.
            await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99, (slotNo + 1) + "," + ((int)SelectedChNo + 1) + ",240," + Active + ",,,,,,,");
        }
        /// <summary>
        /// No command ID is kept here, so the handler acts on the next M99 response raised while it
        /// is subscribed. On NAK it toggles the switch back.
        /// </summary>
        private void ComRACentral_ComResM99ActiveRecieved(object sender, RecieveCmdResponseEventArgs e)
        {
            //NAKを受け取ったら元の値に戻す
            if (e.Ret == RecieveCmdResponseEventArgs.Result.NAK)
                ActiveSwitch = !ActiveSwitch;

            mainVM.MainControl.ComRACentral.ComResM99Recieved -= ComRACentral_ComResM99ActiveRecieved;
        }

        /// <summary>
        /// 初期値変更
        /// </summary>
        public async void SendCmdDCValueChange()
        {
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99DCValueRecieved;
            // The third field after 240 carries the DC value. For example, slot 0, Ch1 and 5 give
            // 1,1,240,,,5,,,,,.
            cmdDCValueID = await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99, (slotNo + 1) + "," + ((int)SelectedChNo + 1) + ",240,,," + DCValue + ",,,,,");
        }
        /// <summary>
        /// On NAK the last confirmed value is restored. On any other result the current value
        /// becomes the new baseline, so a later NAK returns to it.
        /// </summary>
        private void ComRACentral_ComResM99DCValueRecieved(object sender, RecieveCmdResponseEventArgs e)
        {
            if (cmdDCValueID != e.ID)
                return;
            //NAKを受け取ったら元の値に戻す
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
        /// 傾き変更
        /// </summary>
        public async void SendCmdStepChange()
        {
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99StepRecieved;
            // The fourth field after 240 carries the step. For example, slot 0, Ch1 and 10 give
            // 1,1,240,,,,10,,,,.
            cmdStepID = await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99, (slotNo + 1) + "," + ((int)SelectedChNo + 1) + ",240,,,," + Step + ",,,,");
        }
        /// <summary>
        /// Same baseline handling as the DC handler, keyed on cmdStepID.
        /// </summary>
        private void ComRACentral_ComResM99StepRecieved(object sender, RecieveCmdResponseEventArgs e)
        {
            if (cmdStepID != e.ID)
                return;
            //NAKを受け取ったら元の値に戻す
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
        /// 振幅変更
        /// </summary>
        public async void SendCmdAmpChange()
        {
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99AmpRecieved;
            // The fifth field after 240 carries the amplitude. No ID is stored for this command.
            await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99, (slotNo + 1) + "," + ((int)SelectedChNo + 1) + ",240,,,,," + Amp + ",,,");
        }
        /// <summary>
        /// Accepts the next M99 response while subscribed. It restores preAmp on NAK and otherwise
        /// records the current value.
        /// </summary>
        private void ComRACentral_ComResM99AmpRecieved(object sender, RecieveCmdResponseEventArgs e)
        {
            //NAKを受け取ったら元の値に戻す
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

        /// <summary>
        /// 上限変更
        /// </summary>
        public async void SendCmdMaxChange()
        {
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99MaxRecieved;
            // The sixth field after 240 carries the upper limit.
            await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99, (slotNo + 1) + "," + ((int)SelectedChNo + 1) + ",240,,,,,," + Max + ",,");
        }
        /// <summary>
        /// Accepts the next M99 response while subscribed. It restores preMax on NAK and otherwise
        /// updates it.
        /// </summary>
        private void ComRACentral_ComResM99MaxRecieved(object sender, RecieveCmdResponseEventArgs e)
        {
            //NAKを受け取ったら元の値に戻す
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

        /// <summary>
        /// 下限変更
        /// </summary>
        public async void SendCmdMinChange()
        {
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99MinRecieved;
            // The seventh field after 240 carries the lower limit, leaving one empty field at the
            // end. For example, slot 0, Ch4 and -3 give 1,4,240,,,,,,,-3,.
            await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99, (slotNo + 1) + "," + ((int)SelectedChNo + 1) + ",240,,,,,,," + Min + ",");
        }
        /// <summary>
        /// Accepts the next M99 response while subscribed. It restores preMin on NAK and otherwise
        /// updates it.
        /// </summary>
        private void ComRACentral_ComResM99MinRecieved(object sender, RecieveCmdResponseEventArgs e)
        {
            //NAKを受け取ったら元の値に戻す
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
        /// グラフスケールと波形位置を初期値に戻す。
        /// </summary>
        public void UpdateChartScaleZeropos()
        {
            // Sets the channel's ViewScale and ViewZeropos to 0.5 each on the model. No bound
            // property of this view model changes here.
            ModuleRA30_240Channel ModuleRA30_240Channel = (RA3100.Slot[slotNo].Module as ModuleRA30_240).Channels[(int)SelectedChNo] as ModuleRA30_240Channel;
            ModuleRA30_240Channel.ViewScale = 0.5f;
            ModuleRA30_240Channel.ViewZeropos = 0.5f;
        }
        #endregion

        /// <summary>
        /// 波形位置変更時の処理
        /// </summary>
        public void UpdateViewPosition()
        {
            // Turns the percentage back into the model's fraction, so 25 becomes 0.25, then sets
            // the communicator's UpdateModulesParameterFlg.
            RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].ViewPosition = ViewPosition / 100;
            mainVM.MainControl.ComRACentral.UpdateModulesParameterFlg = true;
        }

        /// <summary>
        /// 波形比率変更時の処理
        /// </summary>
        public void UpdateViewRange()
        {
            // Same conversion as UpdateViewPosition: 50 becomes 0.5 before the flag is set.
            RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].ViewRange = (ViewRange / 100);
            mainVM.MainControl.ComRACentral.UpdateModulesParameterFlg = true;
        }

        /// <summary>
        /// ViewMaxの値変更時の処理
        /// </summary>
        public void UpdateViewMax()
        {
            // ViewMax and ViewMin are written straight to the model with no command sent. Like
            // position and range, they only set UpdateModulesParameterFlg.
            RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].ViewMax = ViewMax;
            mainVM.MainControl.ComRACentral.UpdateModulesParameterFlg = true;
        }

        /// <summary>
        /// ViewMinの値変更時の処理
        /// </summary>
        public void UpdateViewMin()
        {
            RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].ViewMin = ViewMin;
            mainVM.MainControl.ComRACentral.UpdateModulesParameterFlg = true;
        }

        #region Sheet
        /// <summary>
        /// シート枠クリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Sheet_Click(object sender, RoutedEventArgs e)
        {
            // Record state offers no sheet change, and the jog dial is not attached.
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                return;

            //各シートの最大波形数を取得
            int wavecount1, wavecount2, wavecount3;
            // Replay state counts waves from the replay sheet settings. Other states use the live
            // ones.
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)//再生モード時
            {
                wavecount1 = mainVM.SheetSettingArrayReplay[0].WaveCount;
                wavecount2 = mainVM.SheetSettingArrayReplay[1].WaveCount;
                wavecount3 = mainVM.SheetSettingArrayReplay[2].WaveCount;
            }
            else
            {
                wavecount1 = mainVM.SheetSettingArray[0].WaveCount;
                wavecount2 = mainVM.SheetSettingArray[1].WaveCount;
                wavecount3 = mainVM.SheetSettingArray[2].WaveCount;
            }
            //選択可能なシート
            SelectableSheets = new List<int>();
            //シート１選択可能？
            if (wavecount1 + 1 <= Constant.YTChartWaveNum || SheetNo == MainPageViewModel.SheetEnum.Sheet1)
            {
                // A sheet is selectable if one more wave still fits within
                // Constant.YTChartWaveNum, or if the channel is already on it. The current sheet
                // therefore stays in the list even when full.
                SelectableSheets.Add(1);
            }
            //シート2選択可能？
            if (wavecount2 + 1 <= Constant.YTChartWaveNum || SheetNo == MainPageViewModel.SheetEnum.Sheet2)
            {
                SelectableSheets.Add(2);
            }
            //シート3選択可能？
            if (wavecount3 + 1 <= Constant.YTChartWaveNum || SheetNo == MainPageViewModel.SheetEnum.Sheet3)
            {
                SelectableSheets.Add(3);
            }
            // The jog dial moves through SelectableSheets only while this field has focus.
            // Sheet_LostFocus detaches the handler again.
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Sheet_JogdialRotationChanged);//JOGダイアルのイベント設定
            SheetBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>  
        /// シート枠フォーカス消失時の処理  
        /// </summary>  
        public void Sheet_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Sheet_JogdialRotationChanged);//JOGダイアルのイベント削除
            SheetBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// ジョグダイアル回転時の処理
        /// </summary>
        private async void Sheet_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)//記録モード時は何もしない。
                return;

            //UI反映
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                new DispatchedHandler(() =>
                {
                    // Steps through the list built in Sheet_Click and clamps at both ends. With
                    // sheets 1 and 3 selectable and sheet 3 current, a delta of -1 gives index 0
                    // and sheet 1, while +2 gives index 3, clamped to 1, which stays at sheet 3.
                    int index = SelectableSheets.IndexOf((int)SheetNo);
                    index += e.Delta;
                    if (index < 0)
                    {
                        index = 0;
                    }
                    else if (index >= SelectableSheets.Count)
                    {
                        index = SelectableSheets.Count - 1;
                    }
                    // The SheetNo setter writes the chosen sheet to the channel model.
                    SheetNo = (MainPageViewModel.SheetEnum)SelectableSheets[index];
                }));
        }
        #endregion

        #region Graph
        /// <summary>
        /// グラフ情報更新
        /// </summary>
        public void UpdateGraph()
        {
            // In Record state the graph assignment is left unchanged.
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)//記録モード時は何もしない。
                return;

            //割り当て先設定
            Omniace.Models.GraphSetting.AreaName areaName = GraphSetting.GetAreaName(GraphSetting.AreaType.G, GraphNo);
            // The graph number becomes an area name of type G. The channel applies it through
            // SetAssignedAreaName together with mainVM.GraphSetting.
            RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].SetAssignedAreaName(areaName, mainVM.GraphSetting);
        }

        /// <summary>
        /// グラフクリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Graph_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)//記録モード時は何もしない。
                return;

            // Attaches the jog dial for graph stepping until Graph_LostFocus removes it.
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Graph_JogdialRotationChanged); ;//JOGダイアルのイベント設定
            GraphBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Graph_RightTapped
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void Graph_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)//記録モード時は何もしない。
                return;

            //初期化
            UctlChSettingSelectItem.MaxItemCount = 18;

            //グラフ選択パネル表示
            using (UctlChSettingSelectItem selectItemPanel = new UctlChSettingSelectItem(mainVM))
            {
                // The static UctlChSettingSelectItem.MaxItemCount is set to 18 before the panel is
                // built. The panel takes and returns a zero-based index, hence GraphNo - 1 here
                // and + 1 on OK. Any other result leaves GraphNo and the channel unchanged.
                UctlChSettingSelectItem.Result dialogResult = await selectItemPanel.ShowSelectItemPanelAsync(
                                                ResourceLoader.GetForViewIndependentUse().GetString("Graph__")
                                                ,typeof(GraphSetting.GraphName)
                                                ,GraphNo - 1
                                                );
                if (dialogResult.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    GraphNo = dialogResult.SelectIndex + 1;
                    UpdateGraph();
                }
            }
        }

        /// <summary>  
        /// グラフフォーカス消失時の処理  
        /// </summary>  
        public void Graph_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Graph_JogdialRotationChanged);//JOGダイアルのイベント削除
            GraphBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void Graph_PointerEntered(object sender, RoutedEventArgs e)
        {
            // The hover highlight applies only while the field is not focused, so the focus colour
            // from Graph_Click survives pointer movement. The brushes compared are the shared
            // Constant instances.
            if (GraphBorderBrush != Constant.ForcusBorderColorBrush)
                GraphBorderBrush = Constant.PointerOverBorderColorBrush;
        }

        public void Graph_PointerExited(object sender, RoutedEventArgs e)
        {
            // Restores the unfocused colour on exit unless the field has focus.
            if (GraphBorderBrush != Constant.ForcusBorderColorBrush)
                GraphBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// JOGダイアルイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Graph_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)//記録モード時は何もしない。
                return;

            //UI反映
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                new DispatchedHandler(() =>
                {
                    // The upper bound is the current graph division count in Monitor or Replay
                    // state. In any other state it stays 1, which pins the graph number to 1.
                    int divitionNumber = 1;
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor)//計測モード時
                    {
                        divitionNumber = mainVM.GraphSetting_Monitor.DivisionNumberMax;//現在のグラフ分割数Max
                    }
                    else if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)//再生モード時
                    {
                        divitionNumber = mainVM.GraphSetting_Saisei.DivisionNumberMax;//現在のグラフ分割数Max
                    }

                    int index = GraphNo;
                    index += e.Delta;
                    // Clamped to the range 1 to divitionNumber. For example, GraphNo 2, a delta of
                    // +3 and 4 divisions give 5, clamped to 4, which UpdateGraph then applies.
                    if (index < 1)
                    {
                        index = 1;
                    }
                    else if (index >= divitionNumber)
                    {
                        index = divitionNumber;
                    }
                    GraphNo = index;
                    UpdateGraph();
                }));
        }
        #endregion

        #region WaveformDisplay
        /// <summary>
        /// 波形表示クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void WaveformDisplay_Click(object sender, RoutedEventArgs e)
        {
            // Pushes the toggled visibility to the channel. If the channel then raises
            // ChannelVisibility, Channel_PropertyChanged reloads the panel from the model.
            RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].ChannelVisibility = WaveformDisplay;
        }
        #endregion

        #region Enable
        /// <summary>
        /// 有効表示切替
        /// </summary>
        private void UpdateEnabled()
        {
            // Recomputed on channel switch, GUI state change and a channel's Active change.
            Enabled = (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor);
            SheetNoEnabled = RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].Active;
            // The sheet title and value switch to the disabled colours whenever the selected
            // channel is inactive.
            SheetNoTitleForeground = (SheetNoEnabled == true) ? Constant.ActiveTitleTextColor : Constant.DisabledTitleTextColor;
            SheetNoForeground = (SheetNoEnabled == true) ? Constant.ActiveTextColor : Constant.DisabledTextColor;
            //波形表示はSheetNoEnabledがTrueかつ、記録モードの時以外は有効
            WaveformDisplayIsHitTest = RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].Active &&
                                                    (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record);
        }
        #endregion
    }
}
