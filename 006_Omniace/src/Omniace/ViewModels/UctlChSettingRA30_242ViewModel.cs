/*
 * Backs a settings panel for one channel of an RA30_242 module in one slot. ChangeDisplayCh copies
 * the selected channel's values from the RA3100 model into bindable properties. It runs on
 * construction, on a channel switch and whenever ComRACentral reports module parameter changes,
 * and it also records each commandable number in a pre field. Each SendCmd method subscribes a
 * response handler to ComResM99Recieved and then sends an M99 command. On NAK the handler restores
 * the switch or the pre value, otherwise it keeps the new value, and either way it unsubscribes
 * itself. Event callbacks run through Dispatcher, which must be assigned before any event arrives,
 * and Dispose detaches the two events the constructor subscribes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;

using Omniace.Models;
using Omniace.Modules;



namespace Omniace.ViewModels
{
    /// <summary>
    /// Viewモデルクラス
    /// </summary>
    public class UctlChSettingRA30_242ViewModel : Prism.Windows.Mvvm.ViewModelBase
    {

        /// <summary>
        /// CoreDispatcher
        /// </summary>
        public Windows.UI.Core.CoreDispatcher Dispatcher { get; set; }

        /// <summary>
        /// Mirrors WaveTypeSwitch: true shows DC and false shows Saw. The M99 command encodes the
        /// same choice as 0 for DC and 1 for Saw.
        /// </summary>
        public enum WaveType
        {
            [System.ComponentModel.Description("DC")]
            DC,
            [System.ComponentModel.Description("Saw")]
            Saw,
        }

        /// <summary>
        /// Mirrors ActiveSwitch: true shows ON and false shows OFF.
        /// </summary>
        public enum Active
        {
            [System.ComponentModel.Description("OFF_")]
            OFF,
            [System.ComponentModel.Description("ON_")]
            ON,
        }

        /// <summary>
        /// The underlying values 0 to 3 index the module's Channels array directly, and adding 1
        /// gives the channel number 1 to 4 that M99 commands carry.
        /// </summary>
        public enum SelectedCh
        {
            Ch1,
            Ch2,
            Ch3,
            Ch4,
        }

        /// <summary>
        /// Owning view model. It supplies the communication object, the GUI display state, the
        /// sheet settings and the per-slot selected channel array.
        /// </summary>
        MainPageViewModel mainVM;
        /// <summary>
        /// Chosen once in the constructor: RA3100ForSaisei when SaiseiBtnChecked is set, otherwise
        /// MainControl.RA3100. All displayed values are read from this instance.
        /// </summary>
        private RA3100Structure RA3100;
        /// <summary>
        /// Zero-based slot index into RA3100.Slot. The commands send slotNo + 1, so slot 0 goes out
        /// as 1.
        /// </summary>
        private int slotNo;
        /// <summary>
        /// Sheet numbers the jog dial may choose from. Sheet_Click rebuilds the list, always in
        /// ascending order 1, 2, 3, and Sheet_JogdialRotationChanged reads it.
        /// </summary>
        private List<int> SelectableSheets;

        private SelectedCh _SelectedChNo;
        /// <summary>
        /// Switching channels reloads every displayed property from the new channel, stores the
        /// choice for this slot in the main view model and refreshes the enabled states.
        /// </summary>
        public SelectedCh SelectedChNo
        {
            get
            {
                return this._SelectedChNo;
            }
            set
            {
                if (value == this._SelectedChNo) { return; }
                this._SelectedChNo = value;
                this.RaisePropertyChanged("SelectedChNo");
                // The backing field must already hold the new channel here, because
                // ChangeDisplayCh and the ChannelColor and SheetNo setters it triggers all index
                // Channels by SelectedChNo.
                this.ChangeDisplayCh();
                // Stored as an int per slot, e.g. choosing Ch3 in slot 2 writes 2 into
                // SideMenuChSelectedChannel[2].
                this.mainVM.SideMenuChSelectedChannel[this.slotNo] = (int)value;
                this.UpdateEnabled();
            }
        }

        private bool _ActiveSwitch;
        /// <summary>
        /// The setter updates ActiveText even when the value is unchanged. A redundant assignment
        /// therefore still resyncs the label, and only the change notification is skipped.
        /// </summary>
        public bool ActiveSwitch
        {
            get
            {
                return this._ActiveSwitch;
            }
            set
            {
                if (value == true)
                {
                    this.ActiveText = UctlChSettingRA30_242ViewModel.Active.ON;
                }
                else
                {
                    this.ActiveText = UctlChSettingRA30_242ViewModel.Active.OFF;
                }

                if (value == this._ActiveSwitch) { return; }
                this._ActiveSwitch = value;
                this.RaisePropertyChanged("ActiveSwitch");
            }
        }

        private Active _ActiveText;
        public Active ActiveText
        {
            get { return this._ActiveText; }
            set
            {
                if (value == this._ActiveText) { return; }
                this._ActiveText = value;
                this.RaisePropertyChanged("ActiveText");
            }
        }

        private bool _WaveTypeSwitch;
        /// <summary>
        /// As with ActiveSwitch, the label is refreshed before the equality check: true selects DC
        /// and false selects Saw.
        /// </summary>
        public bool WaveTypeSwitch
        {
            get
            {
                return this._WaveTypeSwitch;
            }
            set
            {
                if (value == true)
                {
                    this.WaveTypeText = UctlChSettingRA30_242ViewModel.WaveType.DC;
                }
                else
                {
                    this.WaveTypeText = UctlChSettingRA30_242ViewModel.WaveType.Saw;
                }

                if (value == this._WaveTypeSwitch) { return; }
                this._WaveTypeSwitch = value;
                this.RaisePropertyChanged("WaveTypeSwitch");
            }
        }

        /// <summary>
        /// Each pre field holds the last loaded or acknowledged value of its property, so a NAK
        /// response can restore it. The numeric properties DCValue, Step, Amp, Max and Min each
        /// have one.
        /// </summary>
        private int preDCValue;
        private WaveType _WaveTypeText;
        public WaveType WaveTypeText
        {
            get { return this._WaveTypeText; }
            set
            {
                if (value == this._WaveTypeText) { return; }
                this._WaveTypeText = value;
                this.RaisePropertyChanged("WaveTypeText");
            }
        }

        private int _DCValue;
        public int DCValue
        {
            get { return this._DCValue; }
            set
            {
                if (value == this._DCValue) { return; }
                this._DCValue = value;
                this.RaisePropertyChanged("DCValue");
            }
        }

        private int preStep;
        private int _Step;
        public int Step
        {
            get { return this._Step; }
            set
            {
                if (value == this._Step) { return; }
                this._Step = value;
                this.RaisePropertyChanged("Step");
            }
        }

        private int preAmp;
        private int _Amp;
        public int Amp
        {
            get { return this._Amp; }
            set
            {
                if (value == this._Amp) { return; }
                this._Amp = value;
                this.RaisePropertyChanged("Amp");
            }
        }

        private int preMax;
        private int _Max;
        public int Max
        {
            get { return this._Max; }
            set
            {
                if (value == this._Max) { return; }
                this._Max = value;
                this.RaisePropertyChanged("Max");
            }
        }

        private int preMin;
        private int _Min;
        public int Min
        {
            get { return this._Min; }
            set
            {
                if (value == this._Min) { return; }
                this._Min = value;
                this.RaisePropertyChanged("Min");
            }
        }

        private float _ViewRange;
        /// <summary>
        /// Holds the model's ViewRange multiplied by 100, e.g. 0.5 in the model is shown as 50.
        /// UpdateViewRange divides by 100 to store it back.
        /// </summary>
        public float ViewRange
        {
            get { return this._ViewRange; }
            set
            {
                if (value == this._ViewRange) { return; }
                this._ViewRange = value;
                this.RaisePropertyChanged("ViewRange");
            }
        }

        private float _ViewPosition;
        /// <summary>
        /// Holds the model's ViewPosition multiplied by 100. UpdateViewPosition reverses the
        /// scaling when writing it back.
        /// </summary>
        public float ViewPosition
        {
            get { return this._ViewPosition; }
            set
            {
                if (value == this._ViewPosition) { return; }
                this._ViewPosition = value;
                this.RaisePropertyChanged("ViewPosition");
            }
        }

        private float _ViewMax;
        public float ViewMax
        {
            get { return this._ViewMax; }
            set
            {
                if (value == this._ViewMax) { return; }
                this._ViewMax = value;
                this.RaisePropertyChanged("ViewMax");
            }
        }

        private float _ViewMin;
        public float ViewMin
        {
            get { return this._ViewMin; }
            set
            {
                if (value == this._ViewMin) { return; }
                this._ViewMin = value;
                this.RaisePropertyChanged("ViewMin");
            }
        }

        private int _ChannelColor;
        public int ChannelColor
        {
            get
            {
                return this._ChannelColor;
            }
            set
            {
                // Writes ChannelColorIndex of the selected channel before the equality check, so
                // every assignment reaches the model even when the bound value is unchanged.
                this.RA3100.Slot[this.slotNo].Module.Channels[(int)this.SelectedChNo].ChannelColorIndex = value;
                if (value == this._ChannelColor) { return; }
                this._ChannelColor = value;
                this.RaisePropertyChanged("ChannelColor");
            }
        }
        private MainPageViewModel.SheetEnum _SheetNo;
        public MainPageViewModel.SheetEnum SheetNo
        {
            set
            {
                SetProperty(ref this._SheetNo, value);
                // After notifying, this writes the sheet as an int into the selected channel on
                // every set, including the reload done by ChangeDisplayCh.
                RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].SheetNo = (int)value;
            }
            get { return this._SheetNo; }
        }

        private bool _Enabled;
        /// <summary>
        /// True only while the main GUI display state is Monitor; UpdateEnabled recomputes it.
        /// </summary>
        public bool Enabled
        {
            get { return this._Enabled; }
            set { this.SetProperty(ref this._Enabled, value); }
        }

        private bool _SheetNoEnabled;
        public bool SheetNoEnabled
        {
            get { return this._SheetNoEnabled; }
            set { this.SetProperty(ref this._SheetNoEnabled, value); }
        }

        #region 外部シートパラメータ
        private SolidColorBrush _SheetBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush SheetBorderBrush
        {
            get { return _SheetBorderBrush; }
            set { this.SetProperty(ref this._SheetBorderBrush, value); }
        }

        private SolidColorBrush _SheetNoTitleForeground = Constant.ActiveTitleTextColor;
        public SolidColorBrush SheetNoTitleForeground
        {
            get { return _SheetNoTitleForeground; }
            set { this.SetProperty(ref this._SheetNoTitleForeground, value); }
        }

        private SolidColorBrush _SheetNoForeground = Constant.ActiveTextColor;
        public SolidColorBrush SheetNoForeground
        {
            get { return _SheetNoForeground; }
            set { this.SetProperty(ref this._SheetNoForeground, value); }
        }
        #endregion

        private bool _SettingEnable;
        /// <summary>
        /// Set once in the constructor from the slot status and not changed afterwards in this
        /// class.
        /// </summary>
        public bool SettingEnable
        {
            get { return this._SettingEnable; }
            set { this.SetProperty(ref this._SettingEnable, value); }
        }

        private string _NotSupportedText = "";
        public string NotSupportedText
        {
            get { return this._NotSupportedText; }
            set { this.SetProperty(ref this._NotSupportedText, value); }
        }

        /// <summary>
        /// Subscribes to the main view model and to ModuleParamChanged, then picks the model and
        /// decides whether settings are available. It finally loads channel 1.
        /// </summary>
        public UctlChSettingRA30_242ViewModel(MainPageViewModel mainPageViewModel, int slotNo)
        {
            this.mainVM = mainPageViewModel;
            this.mainVM.PropertyChanged += this.MainVM_PropertyChanged;
            this.mainVM.MainControl.ComRACentral.ModuleParamChanged += this.ComRACentral_ModuleParamChanged;
            this.slotNo = slotNo;
            if (this.mainVM.SaiseiBtnChecked) { this.RA3100 = this.mainVM.MainControl.RA3100ForSaisei; }
            else { this.RA3100 = this.mainVM.MainControl.RA3100; }

            // Only an Inserted or NewInserted slot enables settings. For any other status the
            // message depends on FPGAStatus: a major or minor version marked old gives
            // NeedsModuleUpdate, and everything else gives NeedsUpdate.
            if (this.RA3100.Slot[slotNo].Status == Slot.SlotStatus.Inserted || this.RA3100.Slot[slotNo].Status == Slot.SlotStatus.NewInserted)
            {
                this.SettingEnable = true;
            }
            else
            {
                // 99対応バージョンかどうか
                if (this.RA3100.Slot[slotNo].FPGAStatus == Slot.FPGASupportStatus.MajorVerOld || this.RA3100.Slot[slotNo].FPGAStatus == Slot.FPGASupportStatus.MinorVerOld)
                {
                    this.NotSupportedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("NeedsModuleUpdate");
                }
                else
                {
                    this.NotSupportedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("NeedsUpdate");
                }
                this.SettingEnable = false;
            }
            // The backing field already defaults to Ch1, so this assignment hits the setter's
            // early return. That is why ChangeDisplayCh and UpdateEnabled are called explicitly,
            // and why SideMenuChSelectedChannel is not written here.
            this.SelectedChNo = UctlChSettingRA30_242ViewModel.SelectedCh.Ch1;
            ChangeDisplayCh();
            this.UpdateEnabled();
        }

        /// <summary>
        /// Each unsubscription is guarded against a null main view model, MainControl or
        /// ComRACentral, so Dispose does not throw when those are absent.
        /// </summary>
        public void Dispose()
        {
            if (this.mainVM != null)
            {
                this.mainVM.PropertyChanged -= this.MainVM_PropertyChanged;
            }

            if (this.mainVM != null &&
                this.mainVM.MainControl != null &&
                this.mainVM.MainControl.ComRACentral != null)
            {
                this.mainVM.MainControl.ComRACentral.ModuleParamChanged -= this.ComRACentral_ModuleParamChanged;
            }
        }

        /// <summary>
        /// Only a GUIDisplayState change matters here, since Enabled depends on it. UpdateEnabled
        /// runs on the UI thread through Dispatcher.
        /// </summary>
        private async void MainVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "GUIDisplayState":
                    await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        this.UpdateEnabled();
                    });
                    break;
            }
        }

        /// <summary>
        /// Any module parameter change reloads the whole displayed channel on the UI thread,
        /// overwriting unsent edits and resetting every pre field.
        /// </summary>
        private async void ComRACentral_ModuleParamChanged(object sender, EventArgs e)
        {
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () => { this.ChangeDisplayCh(); });
        }

        /// <summary>
        /// An Active change refreshes only the enabled states, while a SheetNo change reloads the
        /// full display through ChangeDisplayCh.
        /// </summary>
        private async void Channel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Active":
                    await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        this.UpdateEnabled();
                    });
                    break;
                case "SheetNo":
                    await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        this.ChangeDisplayCh();
                    });
                    break;
            }
        }

        /// <summary>
        /// Pushes every display value of the currently selected channel into the bound properties.
        /// Assigning ChannelColor and SheetNo also writes those two values back into the same
        /// channel.
        /// </summary>
        private void ChangeDisplayCh()
        {
            // Both casts use as, so if the slot's module or channel is not the RA30_242 type the
            // reference is null and the next member access throws NullReferenceException.
            ModuleRA30_242Channel DisplayChannels = (this.RA3100.Slot[this.slotNo].Module as ModuleRA30_242).Channels[(int)SelectedChNo] as ModuleRA30_242Channel;

            // アクティブ
            if (DisplayChannels.Active == false)
            {
                this.ActiveSwitch = false;
            }
            else if (DisplayChannels.Active == true)
            {
                this.ActiveSwitch = true;
            }

            // WaveType
            switch (DisplayChannels.WaveType)
            {
                // Only DC turns the switch on; Saw and any other value show as Saw.
                case ModuleRA30_240Channel.WaveTypeEnum.DC:
                    this.WaveTypeSwitch = true;
                    break;
                case ModuleRA30_240Channel.WaveTypeEnum.Saw:
                    this.WaveTypeSwitch = false;
                    break;
                default:
                    this.WaveTypeSwitch = false;
                    break;
            }

            // DC値
            this.DCValue = DisplayChannels.DcValue;
            // Each pre value is taken right after its property is set, so it always equals the
            // freshly loaded model value, whether or not the property changed.
            this.preDCValue = this.DCValue;

            // Step
            this.Step = DisplayChannels.Step;
            this.preStep = this.Step;

            // Amp
            this.Amp = DisplayChannels.Amp;
            this.preAmp = this.Amp;

            // Max
            this.Max = DisplayChannels.Max;
            this.preMax = this.Max;

            // Min
            this.Min = DisplayChannels.Min;
            this.preMin = this.Min;

            // 縦軸Max
            this.ViewMax = (float)DisplayChannels.ViewMax;

            // 縦軸Min
            this.ViewMin = (float)DisplayChannels.ViewMin;

            // 縦軸表示位置
            this.ViewPosition = DisplayChannels.ViewPosition * 100;

            // 縦軸表示幅
            this.ViewRange = DisplayChannels.ViewRange * 100;

            // Assigned last, after all other values are loaded.
            this.ChannelColor = DisplayChannels.ChannelColorIndex;
            this.SheetNo = (MainPageViewModel.SheetEnum)DisplayChannels.SheetNo;
        }

        /// <summary>
        /// IDs returned by SendCmd for the wave type, DC and step commands. Their response handlers
        /// use them to pick out their own reply.
        /// </summary>
        private int cmdWaveTypeID;
        private int cmdDCValueID, cmdStepID;

        /// <summary>
        /// 波形タイプ変更時、RA30へコマンドを送信
        /// </summary>
        public async void SendCmdWaveTypeChange()
        {
            // Builds an 11-field M99 command: slot, channel, 242, an empty active field, then the
            // wave type in field 5, followed by six empty fields. For example, slot index 0, Ch1
            // and Saw give "1,1,242,,1,,,,,,".
            int WaveTypeInt;
            if (this.WaveTypeSwitch.Equals(true))
            {
                WaveTypeInt = 0;
            }
            else
            {
                WaveTypeInt = 1;
            }
            // The handler is attached before sending, so a reply that arrives while SendCmd is
            // still awaited can still be seen.
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99WaveTypeRecieved;
            // スロット番号はコマンド上では1~5までの値で送信するため
            // 変数から取ってきたslotNoに+1している
            this.cmdWaveTypeID = await this.mainVM.MainControl.ComRACentral.SendCmd(ComRACentral.CommandCode.M99, (this.slotNo + 1).ToString() + ","
                                                                            + ((int)this.SelectedChNo + 1).ToString() + ",242"
                                                                            + ",,"
                                                                            + WaveTypeInt + ",,,,,,");
        }

        /// <summary>
        /// A reply with another ID is ignored and leaves the handler attached for later replies.
        /// The matching reply is handled once and then detaches it.
        /// </summary>
        private void ComRACentral_ComResM99WaveTypeRecieved(object sender, ComRACentral.RecieveCmdResponseEventArgs e)
        {
            if (this.cmdWaveTypeID != e.ID) { return; }

            if (e.Ret == ComRACentral.RecieveCmdResponseEventArgs.Result.NAK)
            {
                // On NAK the switch is inverted back to its value before the user's change. The
                // setter also resets WaveTypeText.
                this.WaveTypeSwitch = !this.WaveTypeSwitch;
            }
            mainVM.MainControl.ComRACentral.ComResM99Recieved -= ComRACentral_ComResM99WaveTypeRecieved;
        }

        /// <summary>
        /// アクティブ変更時、RA30へコマンドを送信
        /// </summary>
        public async void SendCmdActiveChange()
        {
            // ActiveInt is 1 when switching on and 0 when switching off. It fills field 4 of the
            // command, e.g. "1,1,242,1,,,,,,,".
            int ActiveInt = 0;
            if (this.ActiveSwitch == true)
            {
                // When switching on, a sheet is assigned before sending. This uses
                // mainVM.MainControl.RA3100, not the RA3100 field, which may be the other
                // instance.
                this.mainVM.MainControl.RA3100.Slot[this.slotNo].Module.Channels[(int)SelectedChNo].SheetNo = this.mainVM.GetAddingSheetNumber(242, true);
                ActiveInt = 1;
            }
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99ActiveRecieved;
            // スロット番号はコマンド上では1~5までの値で送信するため
            // 変数から取ってきたslotNoに+1している
            await this.mainVM.MainControl.ComRACentral.SendCmd(ComRACentral.CommandCode.M99, (this.slotNo + 1).ToString() + ","
                                                                            + ((int)this.SelectedChNo + 1).ToString() + ",242"
                                                                            + "," + ActiveInt + ",,,,,,,");
        }

        /// <summary>
        /// The reply ID is not checked. Whichever M99 response arrives first while this handler is
        /// attached decides the rollback and detaches it. On NAK the switch is inverted back.
        /// </summary>
        private void ComRACentral_ComResM99ActiveRecieved(object sender, ComRACentral.RecieveCmdResponseEventArgs e)
        {
            if (e.Ret == ComRACentral.RecieveCmdResponseEventArgs.Result.NAK)
            {
                this.ActiveSwitch = !this.ActiveSwitch;
            }
            mainVM.MainControl.ComRACentral.ComResM99Recieved -= ComRACentral_ComResM99ActiveRecieved;
        }

        /// <summary>
        /// DC値変更時、RA30へコマンドを送信
        /// </summary>
        public async void SendCmdDCValueChange()
        {
            // The DC value goes in field 6, e.g. slot index 0, Ch2 and DC 500 give
            // "1,2,242,,,500,,,,,".
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99DCValueRecieved;
            // スロット番号はコマンド上では1~5までの値で送信するため
            // 変数から取ってきたslotNoに+1している
            this.cmdDCValueID = await this.mainVM.MainControl.ComRACentral.SendCmd(ComRACentral.CommandCode.M99, (this.slotNo + 1).ToString() + ","
                                                                            + ((int)this.SelectedChNo + 1).ToString() + ",242"
                                                                            + ",,," + this.DCValue.ToString() + ",,,,,");
        }

        /// <summary>
        /// Filters by cmdDCValueID like the wave type handler. A NAK restores preDCValue, and any
        /// other result promotes the current DCValue to the new rollback point.
        /// </summary>
        private void ComRACentral_ComResM99DCValueRecieved(object sender, ComRACentral.RecieveCmdResponseEventArgs e)
        {
            if (this.cmdDCValueID != e.ID) { return; }

            if (e.Ret == ComRACentral.RecieveCmdResponseEventArgs.Result.NAK)
            {
                this.DCValue = this.preDCValue;
            }
            else
            {
                this.preDCValue = this.DCValue;
            }
            mainVM.MainControl.ComRACentral.ComResM99Recieved -= ComRACentral_ComResM99DCValueRecieved;
        }

        /// <summary>
        /// ステップ値変更時、RA30へコマンドを送信
        /// </summary>
        public async void SendCmdStepChange()
        {
            // The step value goes in field 7, with four empty fields after it, keeping the command
            // at 11 fields.
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99StepRecieved;
            // スロット番号はコマンド上では1~5までの値で送信するため
            // 変数から取ってきたslotNoに+1している
            this.cmdStepID = await this.mainVM.MainControl.ComRACentral.SendCmd(ComRACentral.CommandCode.M99, (this.slotNo + 1).ToString() + ","
                                                                            + ((int)this.SelectedChNo + 1).ToString() + ",242"
                                                                            + ",,,,"
                                                                            + this.Step.ToString() + ",,,,");
        }

        /// <summary>
        /// Matches on cmdStepID. A NAK reverts to preStep, otherwise preStep advances to the
        /// accepted Step.
        /// </summary>
        private void ComRACentral_ComResM99StepRecieved(object sender, ComRACentral.RecieveCmdResponseEventArgs e)
        {
            if (this.cmdStepID != e.ID) { return; }

            if (e.Ret == ComRACentral.RecieveCmdResponseEventArgs.Result.NAK)
            {
                this.Step = this.preStep;
            }
            else
            {
                this.preStep = this.Step;
            }
            mainVM.MainControl.ComRACentral.ComResM99Recieved -= ComRACentral_ComResM99StepRecieved;
        }

        /// <summary>
        /// AMPステップ値変更時、RA30へコマンドを送信
        /// </summary>
        public async void SendCmdAmpChange()
        {
            // The amplitude goes in field 8. The returned ID is not kept, and its reply handler
            // does not filter by ID.
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99AmpRecieved;
            // スロット番号はコマンド上では1~5までの値で送信するため
            // 変数から取ってきたslotNoに+1している
            await this.mainVM.MainControl.ComRACentral.SendCmd(ComRACentral.CommandCode.M99, (this.slotNo + 1).ToString() + ","
                                                                            + ((int)this.SelectedChNo + 1).ToString() + ",242"
                                                                            + ",,,,,"
                                                                            + this.Amp.ToString() + ",,,");
        }

        /// <summary>
        /// Acts on the first M99 response seen while attached: a NAK restores preAmp, otherwise
        /// preAmp takes the current Amp, and then it detaches.
        /// </summary>
        private void ComRACentral_ComResM99AmpRecieved(object sender, ComRACentral.RecieveCmdResponseEventArgs e)
        {
            if (e.Ret == ComRACentral.RecieveCmdResponseEventArgs.Result.NAK)
            {
                this.Amp = this.preAmp;
            }
            else
            {
                this.preAmp = this.Amp;
            }
            mainVM.MainControl.ComRACentral.ComResM99Recieved -= ComRACentral_ComResM99AmpRecieved;
        }

        /// <summary>
        /// MAX値ステップ値変更時、RA30へコマンドを送信
        /// </summary>
        public async void SendCmdMaxChange()
        {
            // Max goes in field 9, followed by two empty fields.
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99MaxRecieved;
            // スロット番号はコマンド上では1~5までの値で送信するため
            // 変数から取ってきたslotNoに+1している
            await this.mainVM.MainControl.ComRACentral.SendCmd(ComRACentral.CommandCode.M99, (this.slotNo + 1).ToString() + ","
                                                                            + ((int)this.SelectedChNo + 1).ToString() + ",242"
                                                                            + ",,,,,,"
                                                                            + this.Max.ToString() + ",,");
        }

        /// <summary>
        /// Same scheme as the Amp handler without an ID check: a NAK reverts to preMax, otherwise
        /// preMax is updated, and then it detaches.
        /// </summary>
        private void ComRACentral_ComResM99MaxRecieved(object sender, ComRACentral.RecieveCmdResponseEventArgs e)
        {
            if (e.Ret == ComRACentral.RecieveCmdResponseEventArgs.Result.NAK)
            {
                this.Max = this.preMax;
            }
            else
            {
                this.preMax = this.Max;
            }
            mainVM.MainControl.ComRACentral.ComResM99Recieved -= ComRACentral_ComResM99MaxRecieved;
        }

        /// <summary>
        /// Min値ステップ値変更時、RA30へコマンドを送信
        /// </summary>
        public async void SendCmdMinChange()
        {
            // Min goes in field 10, leaving only the final field empty.
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99MinRecieved;
            // スロット番号はコマンド上では1~5までの値で送信するため
            // 変数から取ってきたslotNoに+1している
            await this.mainVM.MainControl.ComRACentral.SendCmd(ComRACentral.CommandCode.M99, (this.slotNo + 1).ToString() + ","
                                                                            + ((int)this.SelectedChNo + 1).ToString() + ",242"
                                                                            + ",,,,,,,"
                                                                            + this.Min.ToString() + ",");
        }

        /// <summary>
        /// Same scheme as the Max handler: a NAK reverts to preMin, otherwise preMin takes the
        /// accepted Min, and then it detaches.
        /// </summary>
        private void ComRACentral_ComResM99MinRecieved(object sender, ComRACentral.RecieveCmdResponseEventArgs e)
        {
            if (e.Ret == ComRACentral.RecieveCmdResponseEventArgs.Result.NAK)
            {
                this.Min = this.preMin;
            }
            else
            {
                this.preMin = this.Min;
            }
            mainVM.MainControl.ComRACentral.ComResM99Recieved -= ComRACentral_ComResM99MinRecieved;
        }

        /// <summary>
        /// Sets ViewScale and ViewZeropos of the displayed channel to 0.5 directly in the model. It
        /// does not touch the bound properties and sends no command.
        /// </summary>
        public void UpdateChartScaleZeropos()
        {
            ModuleRA30_242Channel DisplayChannels = (this.RA3100.Slot[this.slotNo].Module as ModuleRA30_242).Channels[(int)SelectedChNo] as ModuleRA30_242Channel;
            DisplayChannels.ViewScale = 0.5f;
            DisplayChannels.ViewZeropos = 0.5f;
        }

        /// <summary>
        /// 縦軸表示位置ステップ値変更時、ModuleRA30クラス内の表示位置パラメータへ格納
        /// </summary>
        public void UpdateViewPosition()
        {
            // Converts the displayed value back to model scale, e.g. 25 becomes 0.25. It then sets
            // UpdateModulesParameterFlg; nothing in this class clears that flag.
            this.RA3100.Slot[this.slotNo].Module.Channels[(int)SelectedChNo].ViewPosition = this.ViewPosition / 100;
            this.mainVM.MainControl.ComRACentral.UpdateModulesParameterFlg = true;
        }

        /// <summary>
        /// 縦軸表示幅ステップ値変更時、ModuleRA30クラス内の表示幅パラメータへ格納
        /// </summary>
        public void UpdateViewRange()
        {
            // Stores ViewRange / 100 in the model, e.g. 50 becomes 0.5, and sets the same
            // parameter flag as UpdateViewPosition.
            this.RA3100.Slot[this.slotNo].Module.Channels[(int)SelectedChNo].ViewRange = this.ViewRange / 100;
            this.mainVM.MainControl.ComRACentral.UpdateModulesParameterFlg = true;
        }

        /// <summary>
        /// シートボタンフォーカス中のイベント
        /// </summary>
        public void Sheet_Click(object sender, RoutedEventArgs e)
        {
            // Sheet selection is blocked while recording. Otherwise the wave counts come from the
            // replay sheet settings in Replay state and from the live ones in any other state.
            if (this.mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }
            int wave, wave2, wave3;
            if (this.mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                wave = this.mainVM.SheetSettingArrayReplay[0].WaveCount;
                wave2 = this.mainVM.SheetSettingArrayReplay[1].WaveCount;
                wave3 = this.mainVM.SheetSettingArrayReplay[2].WaveCount;
            }
            else
            {
                wave = this.mainVM.SheetSettingArray[0].WaveCount;
                wave2 = this.mainVM.SheetSettingArray[1].WaveCount;
                wave3 = this.mainVM.SheetSettingArray[2].WaveCount;
            }
            this.SelectableSheets = new List<int>();
            // A sheet can be chosen if one more wave still fits within Constant.YTChartWaveNum, or
            // if it is the channel's current sheet. A full sheet therefore stays listed only for
            // the channel already on it.
            if (wave + 1 <= Constant.YTChartWaveNum || this.SheetNo == MainPageViewModel.SheetEnum.Sheet1)
            {
                this.SelectableSheets.Add(1);
            }
            if (wave2 + 1 <= Constant.YTChartWaveNum || this.SheetNo == MainPageViewModel.SheetEnum.Sheet2)
            {
                this.SelectableSheets.Add(2);
            }
            if (wave3 + 1 <= Constant.YTChartWaveNum || this.SheetNo == MainPageViewModel.SheetEnum.Sheet3)
            {
                this.SelectableSheets.Add(3);
            }
            // From here until Sheet_LostFocus, jog dial rotation changes this channel's sheet, and
            // the highlighted border shows the focus.
            this.mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(this.Sheet_JogdialRotationChanged);
            this.SheetBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// シートボタンロストフォーカス中のイベント
        /// </summary>
        public void Sheet_LostFocus(object sender, RoutedEventArgs e)
        {
            // Detaches the jog dial handler added in Sheet_Click and restores the unfocused
            // border.
            this.mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Sheet_JogdialRotationChanged);
            this.SheetBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// 外部のシートパラメータ
        /// </summary>
        private async void Sheet_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // Ignored while recording. Otherwise it steps through SelectableSheets by the rotation
            // delta on the UI thread.
            if (this.mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }

            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // The position is clamped to the list ends. For example, with [1, 3] and the
                // current sheet 3 (index 1), a delta of +1 gives 2, which clamps to 1 and stays on
                // sheet 3, while a delta of -1 gives 0, which selects sheet 1.
                int number = this.SelectableSheets.IndexOf((int)this.SheetNo);
                number += e.Delta;
                if (number < 0)
                {
                    number = 0;
                }
                else if (number >= this.SelectableSheets.Count)
                {
                    number = this.SelectableSheets.Count - 1;
                }
                this.SheetNo = (MainPageViewModel.SheetEnum)this.SelectableSheets[number];
            });
        }

        /// <summary>
        /// GUIの有効無効状態を更新
        /// </summary>
        private void UpdateEnabled()
        {
            // Editing is enabled only in Monitor state. The sheet selector also follows the
            // selected channel's Active flag in the model, and its title and value brushes switch
            // to the disabled colors when the channel is inactive.
            Enabled = this.mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor;
            SheetNoEnabled = this.RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].Active;
            SheetNoTitleForeground = SheetNoEnabled ? Constant.ActiveTitleTextColor : Constant.DisabledTitleTextColor;
            SheetNoForeground = SheetNoEnabled ? Constant.ActiveTextColor : Constant.DisabledTextColor;
        }
    }
}
