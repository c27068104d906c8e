/*
 * Edits the device's stop trigger from a side-menu panel: which slot channel stops measurement,
 * how it detects (up, down, window in/out, or bit OR/AND), its thresholds, filter time and an
 * eight-bit pattern. Values flow from the chosen RA3100Structure's StopTrigger into bound
 * properties through the Update methods. User edits flow back as S54 (analog) or S55 (bit)
 * commands through ComRACentral, and the display is reloaded from the model when the reply is not
 * ACK. Initialize must run first; it picks the live or playback structure and wires three change
 * feeds: the main view model, the stop trigger and the selected channel. Thresholds are held both
 * as display values and as AD counts whose sign is flipped for inverted channels. The IsCmdEnabled
 * and DoUpdate…ADCount flags keep refreshes from sending commands back or recomputing counts.
 */
using Omniace.Models;
using Omniace.UserControls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace.ViewModels
{
    /// <summary>
    /// Prism view model bound by the stop-trigger side menu; it keeps no settings of its own beyond
    /// what it mirrors from RA3100 and what the user is editing.
    /// </summary>
    public class UctlSideMenuTrgStopSettingViewModel : Prism.Windows.Mvvm.ViewModelBase
    {
        /// <summary>
        /// Main page view model: supplies MeasureBtnChecked, SaiseiBtnChecked, GUIDisplayState and
        /// the MainControl path to ComRACentral and both RA3100 structures.
        /// </summary>
        private MainPageViewModel ViewModel;
        /// <summary>
        /// Every handler that may change bound properties from a model event funnels its work
        /// through this dispatcher with RunAsync, so the changes happen on the dispatcher's thread.
        /// </summary>
        private Windows.UI.Core.CoreDispatcher Dispatcher;

        /// <summary>
        /// Either MainControl.RA3100 or MainControl.RA3100ForSaisei, chosen in UpdateRa3100 from
        /// MeasureBtnChecked; its StopTrigger is both the source for the display and the object
        /// whose changes are watched.
        /// </summary>
        private Models.RA3100Structure RA3100;

        /// <summary>
        /// The OFF choice has no Ch, so "ChannelItem.Ch == null" is what marks OFF in the guards
        /// throughout; its text comes from the OFF_ resource and is matched by text in
        /// UpdateChannel and UpdateSettingVisivility.
        /// </summary>
        private ChannelItem OffChannelItem = new ChannelItem() { ChText = ResourceLoader.GetForViewIndependentUse().GetString("OFF_") };
        /// <summary>
        /// Rebuilt in place by UpdateChannelItems: the OFF item first, then one entry per channel
        /// of each inserted slot.
        /// </summary>
        public List<ChannelItem> ChannelItems = new List<ChannelItem>();

        private ChannelItem _ChannelItem;
        /// <summary>
        /// The setter detaches from the old channel's PropertyChanged, stores the new item, then
        /// attaches to the new channel, so only the shown channel reaches Ch_PropertyChanged;
        /// assigning the same item again removes then re-adds the handler, leaving one
        /// subscription. SetProperty also raises "ChannelItem", which the self handler turns into a
        /// full panel refresh.
        /// </summary>
        public ChannelItem ChannelItem
        {
            get
            {
                return _ChannelItem;
            }
            set
            {
                // #270対応
                if ((_ChannelItem != null) && (_ChannelItem.Ch != null))
                {
                    _ChannelItem.Ch.PropertyChanged -= this.Ch_PropertyChanged;
                }

                SetProperty(ref _ChannelItem, value);

                // #270対応
                if ((_ChannelItem != null) && (_ChannelItem.Ch != null))
                {
                    _ChannelItem.Ch.PropertyChanged += this.Ch_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Fixed instances, created once, so UpdateDetection can assign the very object that sits
        /// in DetectionItems even after the list is rebuilt.
        /// </summary>
        private DetectionItem UpDetectionItem = new DetectionItem() { Detection = DetectionItem.DetectionEnum.UP };
        private DetectionItem DownDetectionItem = new DetectionItem() { Detection = DetectionItem.DetectionEnum.Down };
        private DetectionItem WinInDetectionItem = new DetectionItem() { Detection = DetectionItem.DetectionEnum.WindowIn };
        private DetectionItem WinOutDetectionItem = new DetectionItem() { Detection = DetectionItem.DetectionEnum.WindouwOut };
        private DetectionItem BitOrDetectionItem = new DetectionItem() { Detection = DetectionItem.DetectionEnum.OR };
        private DetectionItem BitAndDetectionItem = new DetectionItem() { Detection = DetectionItem.DetectionEnum.AND };
        /// <summary>
        /// Holds either the two bit entries (OR, AND) or the four analog entries, depending on the
        /// selected channel's Type.
        /// </summary>
        public ObservableCollection<DetectionItem> DetectionItems = new ObservableCollection<DetectionItem>();

        private DetectionItem _DetectionItem;
        /// <summary>
        /// Many methods read DetectionItem.Detection without a null check, so once a real channel
        /// is selected this must hold one of the fixed instances above.
        /// </summary>
        public DetectionItem DetectionItem
        {
            get
            {
                return _DetectionItem;
            }
            set
            {
                SetProperty(ref _DetectionItem, value);
            }
        }

        /// <summary>
        /// Upper threshold as an AD count, stored with its sign flipped when the channel is
        /// inverted: a device value of 1200 on an inverted channel is held as -1200, and the send
        /// methods flip it back to 1200.
        /// </summary>
        private int _UpperThresholdADCount;
        private double _UpperThreshold;
        /// <summary>
        /// Display value; a change raises "UpperThreshold", which runs UpperThresholdChanged to
        /// recompute the count (unless suppressed) and send it.
        /// </summary>
        public double UpperThreshold
        {
            get
            {
                return _UpperThreshold;
            }
            set
            {
                SetProperty(ref _UpperThreshold, value);
            }
        }

        /// <summary>
        /// Lower threshold as an AD count, signed like the upper one; the single-threshold box used
        /// for Up and Down also edits this count.
        /// </summary>
        private int _LowerThresholdADCount;
        private double _LowerThreshold;
        /// <summary>
        /// Display value; a change runs LowerThresholdChanged through the self handler.
        /// </summary>
        public double LowerThreshold
        {
            get
            {
                return _LowerThreshold;
            }
            set
            {
                SetProperty(ref _LowerThreshold, value);
            }
        }

        // #24332 >>
        private double _ThresholdMax;
        /// <summary>
        /// Upper limit for the single-threshold box: the larger of the channel's Ch.Max and Ch.Min
        /// converted to analog, set by UpdateMaxMin.
        /// </summary>
        public double ThresholdMax
        {
            get
            {
                return _ThresholdMax;
            }
            set
            {
                SetProperty(ref _ThresholdMax, value);
            }
        }
        private double _ThresholdMin;
        /// <summary>
        /// Lower limit for the single-threshold box: the smaller of the two converted channel
        /// limits.
        /// </summary>
        public double ThresholdMin
        {
            get
            {
                return _ThresholdMin;
            }
            set
            {
                SetProperty(ref _ThresholdMin, value);
            }
        }
        private double _UpperThresholdMax;
        /// <summary>
        /// Upper limit of the upper box: the larger of the channel maximum and the current
        /// LowerThreshold.
        /// </summary>
        public double UpperThresholdMax
        {
            get
            {
                return _UpperThresholdMax;
            }
            set
            {
                SetProperty(ref _UpperThresholdMax, value);
            }
        }
        private double _UpperThresholdMin;
        /// <summary>
        /// Lower limit of the upper box, so the upper entry cannot be set below the current
        /// LowerThreshold.
        /// </summary>
        public double UpperThresholdMin
        {
            get
            {
                return _UpperThresholdMin;
            }
            set
            {
                SetProperty(ref _UpperThresholdMin, value);
            }
        }
        private double _LowerThresholdMax;
        /// <summary>
        /// Upper limit of the lower box, so the lower entry cannot be set above the current
        /// UpperThreshold.
        /// </summary>
        public double LowerThresholdMax
        {
            get
            {
                return _LowerThresholdMax;
            }
            set
            {
                SetProperty(ref _LowerThresholdMax, value);
            }
        }
        private double _LowerThresholdMin;
        /// <summary>
        /// Lower limit of the lower box: the smaller of UpperThreshold and the channel minimum.
        /// </summary>
        public double LowerThresholdMin
        {
            get
            {
                return _LowerThresholdMin;
            }
            set
            {
                SetProperty(ref _LowerThresholdMin, value);
            }
        }
        // #24332 <<

        private UserControls.UctlInputValuePanel.SIPrefixesEnum _SIPrefixes = UserControls.UctlInputValuePanel.SIPrefixesEnum.Non;
        /// <summary>
        /// Copied from the selected channel's ValueSIPrefixes by UpdateSIPrefixes.
        /// </summary>
        public UserControls.UctlInputValuePanel.SIPrefixesEnum SIPrefixes
        {
            get
            {
                return _SIPrefixes;
            }
            set
            {
                SetProperty(ref _SIPrefixes, value);
            }
        }

        private int _Filter;
        /// <summary>
        /// Setting this raises "Filter", which sends the filter command unless IsCmdEnabled is
        /// false, as it is during UpdateFilter.
        /// </summary>
        public int Filter
        {
            get
            {
                return _Filter;
            }
            set
            {
                SetProperty(ref _Filter, value);
            }
        }

        private string _UnitText;
        /// <summary>
        /// Copied from the selected channel's UnitText by UpdateUnitText.
        /// </summary>
        public string UnitText
        {
            get
            {
                return _UnitText;
            }
            set
            {
                SetProperty(ref _UnitText, value);
            }
        }

        // ChangeNextState()とChangePreState()はBitPatternChが持つ
        private BitPatternCh[] BitPatternChs = new BitPatternCh[8] { new BitPatternCh(), new BitPatternCh(), new BitPatternCh(), new BitPatternCh(), new BitPatternCh(), new BitPatternCh(), new BitPatternCh(), new BitPatternCh() };
        /// <summary>
        /// BitPatternCh1 to BitPatternCh8 expose the fixed array slots 0 to 7 for binding; the
        /// array is never replaced, so these getters need no change notification.
        /// </summary>
        public BitPatternCh BitPatternCh1
        {
            get
            {
                return this.BitPatternChs[0];
            }
        }
        public BitPatternCh BitPatternCh2
        {
            get
            {
                return this.BitPatternChs[1];
            }
        }
        public BitPatternCh BitPatternCh3
        {
            get
            {
                return this.BitPatternChs[2];
            }
        }
        public BitPatternCh BitPatternCh4
        {
            get
            {
                return this.BitPatternChs[3];
            }
        }
        public BitPatternCh BitPatternCh5
        {
            get
            {
                return this.BitPatternChs[4];
            }
        }
        public BitPatternCh BitPatternCh6
        {
            get
            {
                return this.BitPatternChs[5];
            }
        }
        public BitPatternCh BitPatternCh7
        {
            get
            {
                return this.BitPatternChs[6];
            }
        }
        public BitPatternCh BitPatternCh8
        {
            get
            {
                return this.BitPatternChs[7];
            }
        }

        /// <summary>
        /// Starts true; after the first GUIDisplayState change it is true only while that state is
        /// Monitor.
        /// </summary>
        private bool _Enabled = true;
        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                SetProperty(ref _Enabled, value);
            }
        }

        private Windows.UI.Xaml.Visibility _SettingVisibility;
        /// <summary>
        /// Collapsed while OFF is selected, hiding every detail setting.
        /// </summary>
        public Windows.UI.Xaml.Visibility SettingVisibility
        {
            get
            {
                return _SettingVisibility;
            }
            set
            {
                SetProperty(ref _SettingVisibility, value);
            }
        }

        private Windows.UI.Xaml.Visibility _LowerThresholdVisibility;
        /// <summary>
        /// Shows the single-threshold box, used by the Up and Down detection modes.
        /// </summary>
        public Windows.UI.Xaml.Visibility LowerThresholdVisibility
        {
            get
            {
                return _LowerThresholdVisibility;
            }
            set
            {
                SetProperty(ref _LowerThresholdVisibility, value);
            }
        }

        private Windows.UI.Xaml.Visibility _UpperLowerThresholdVisibility;
        /// <summary>
        /// Shows the upper and lower pair, used by the two window modes.
        /// </summary>
        public Windows.UI.Xaml.Visibility UpperLowerThresholdVisibility
        {
            get
            {
                return _UpperLowerThresholdVisibility;
            }
            set
            {
                SetProperty(ref _UpperLowerThresholdVisibility, value);
            }
        }

        private Windows.UI.Xaml.Visibility _BitPatternVisibility;
        /// <summary>
        /// Shows the eight bit buttons, used only for bit-detection channels.
        /// </summary>
        public Windows.UI.Xaml.Visibility BitPatternVisibility
        {
            get
            {
                return _BitPatternVisibility;
            }
            set
            {
                SetProperty(ref _BitPatternVisibility, value);
            }
        }

        // 画面更新中にコマンドを送信しないためのフラグ
        private bool IsCmdEnabled = true;
        private bool DoUpdateUpperThreshold = true;

        // 閾値の取りえる値が最大値の状態でChannelを変えるとUpdateUpperThreshold()を2回実行し、
        // アナログの値→ADCountに変換した誤差が積み重なるため、
        // UpperThreshold 変更時に一度だけ計算するようにする
        private bool DoUpdateUpperThresholdADCount = true;
        /// <summary>
        /// Counterpart for the lower count: cleared while LowerThreshold is written from an AD
        /// count, so LowerThresholdChanged sends that count as is.
        /// </summary>
        private bool DoUpdateLowerThresholdADCount = true;

        /// <summary>
        /// Initialize must be called before any other member, since nearly every method
        /// dereferences ViewModel, RA3100 or Dispatcher.
        /// </summary>
        public UctlSideMenuTrgStopSettingViewModel()
        {
        }

        /// <summary>
        /// Wires the view model to the main page and does the first full load.
        /// </summary>
        public void Initialize(MainPageViewModel viewModel, CoreDispatcher dispatcer)
        {
            this.ViewModel = viewModel;
            this.Dispatcher = dispatcer;

            // RA3100 must be chosen before the channel list is built, because UpdateChannelItems
            // walks RA3100.Slot.
            this.UpdateRa3100();
            this.UpdateChannelItems();

            ((Prism.Mvvm.BindableBase)this.ViewModel).PropertyChanged += ViewModel_PropertyChanged;
            // The self subscription comes before UpdateView, so the ChannelItem assigned by
            // UpdateChannel triggers the full refresh chain.
            this.PropertyChanged += this.UctlSideMenuTrgStopSettingViewModel_PropertyChanged;
            // Detection is loaded before the thresholds because both threshold loaders read
            // DetectionItem.Detection.
            this.UpdateView();
        }

        /// <summary>
        /// Reacts to main page changes; each case that matters reloads from the model.
        /// </summary>
        async void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Switching between measurement and playback changes which structure is shown, so
                // the subscription and channel list are rebuilt and the view reloaded.
                case "MeasureBtnChecked":
                    this.UpdateRa3100();
                    this.UpdateView();
                    break;
                // Refreshes only when the main page's trigger pivot moves to index 2.
                case "TrgPivotIndex":
                    if (this.ViewModel.TrgPivotIndex == 2)
                    {
                        this.UpdateView();
                    }
                    break;
                // A new recording folder matters only in playback, where RA3100ForSaisei is the
                // shown structure.
                case "RecDataSelectedFolderName":
                    if (this.ViewModel.SaiseiBtnChecked)
                    {
                        this.UpdateRa3100();
                        this.UpdateView();
                    }
                    break;
                // The Enabled update is sent to the dispatcher, and the handler awaits its
                // completion.
                case "GUIDisplayState":
                    Action act = () =>
                    {
                        this.UpdateEnabled();
                    };
                    var task = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(act));
                    await task;
                    break;
            }
        }

        /// <summary>
        /// Turns this view model's own property changes into refreshes or commands.
        /// </summary>
        private void UctlSideMenuTrgStopSettingViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Order matters: UpdateDetectionItems clears DetectionItem, so UpdateDetection
                // must run before the threshold loaders read its Detection; the visibility calls
                // come first so the panel layout matches the new channel type.
                case "ChannelItem":
                    this.UpdateSettingVisivility();
                    this.UpdateSubSettingVisivility();
                    this.UpdateDetectionItems();            // ChannelItemを変更したらDetectionItemsも更新する
                    this.UpdateDetection();
                    this.UpdateUpperThreshold();            // ChannelItemを変更したらDetection以外の項目の画面表示も更新する
                    this.UpdateLowerThreshold();
                    this.UpdateMaxMin();                    // Min Max更新
                    this.UpdateUnitText();                  // SIPrefix対応 UnitText更新
                    this.UpdateSIPrefixes();                // SIPrefix対応 UnitText更新
                    break;
                // Each edit of a display threshold is sent to the device here, unless a refresh
                // has cleared IsCmdEnabled.
                case "UpperThreshold":
                    this.UpperThresholdChanged();
                    break;
                case "LowerThreshold":
                    this.LowerThresholdChanged();
                    break;
                // SendCmdFilter returns early while UpdateFilter is writing the value from the
                // model.
                case "Filter":
                    this.SendCmdFilter();
                    break;
            }
        }
        /// <summary>
        /// Mirrors changes to the watched StopTrigger into the panel; each case does its work on
        /// the dispatcher and awaits it.
        /// </summary>
        private async void StopTrigger_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // 検出方法の更新
                case "AnalogType":
                // A new mode can change which device threshold each box shows on an inverted
                // channel, so both thresholds are reloaded as well as the detection and
                // visibility.
                case "LogicMode":
                    Action act1 = () =>
                    {
                        this.UpdateDetection();
                        this.UpdateSubSettingVisivility();
                        if (this.ChannelItem.Ch != null && this.ChannelItem.Ch.WaveInversion)
                        {
                            this.UpdateUpperThreshold();
                            this.UpdateLowerThreshold();
                        }
                    };
                    var task1 = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(act1));
                    await task1;
                    break;
                // Either bit mask changing reloads all eight bit buttons.
                case "LogicBitActiveInt":
                case "LogicBitPatternInt":
                    var task2 = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(this.UpdateBitPattern));
                    await task2;
                    break;
                // 閾値の更新
                case "AnalogUpperThreshold":
                    // On an inverted channel in a window mode the device's upper threshold is
                    // shown in the lower box, so the lower box is the one reloaded; otherwise the
                    // upper box is.
                    Action act3 = () =>
                    {
                        if (this.ChannelItem.Ch != null && this.ChannelItem.Ch.WaveInversion
                            && (this.DetectionItem.Detection == DetectionItem.DetectionEnum.WindouwOut
                                || this.DetectionItem.Detection == DetectionItem.DetectionEnum.WindowIn))
                        {
                            // 極性反転時は上下が逆になる
                            this.UpdateLowerThreshold();
                            return;
                        }
                        this.UpdateUpperThreshold();
                    };
                    var task3 = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(act3));
                    await task3;
                    break;
                // Mirror of the upper case: on an inverted channel in a window mode the device's
                // lower threshold is shown in the upper box.
                case "AnalogLowerThreshold":
                    Action act4 = () =>
                    {
                        if (this.ChannelItem.Ch != null && this.ChannelItem.Ch.WaveInversion
                            && (this.DetectionItem.Detection == DetectionItem.DetectionEnum.WindouwOut
                                || this.DetectionItem.Detection == DetectionItem.DetectionEnum.WindowIn))
                        {
                            // 極性反転時は上下が逆になる
                            this.UpdateUpperThreshold();
                            return;
                        }
                        this.UpdateLowerThreshold();
                    };
                    var task4 = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(act4));
                    await task4;
                    break;
                // UpdateFilter clears IsCmdEnabled while writing, so the reload does not send the
                // filter back.
                case "FilterTime":
                    var task5 = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(this.UpdateFilter));
                    await task5;
                    break;
                // 停止チャンネルの更新
                case "Active":
                // Any change to the trigger's on/off state, slot or channel fields re-runs the
                // channel match.
                case "AnalogSolot":
                case "AnalogChannel":
                case "LogicChannel":
                    var task6 = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(this.UpdateChannel));
                    await task6;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Follows the selected channel's own settings; it is attached only to the channel shown,
        /// through the ChannelItem setter.
        /// </summary>
        private async void Ch_PropertyChanged(object sender, PropertyChangedEventArgs e)// #270対応
        {
            switch (e.PropertyName)
            {
                // #18058 対応
                case "InputRange":
                    // UpdateMaxMin dispatches its own writes, so this case calls it directly.
                    this.UpdateMaxMin();
                    break;

                // A new scale or offset changes the analog value of the same AD count, so both
                // display values and all ranges are recomputed.
                case "ConversionScale":
                case "ConversionOffset":
                    Action act = () =>
                    {
                        this.UpdateLowerThreshold();
                        this.UpdateUpperThreshold();
                        this.UpdateMaxMin();
                    };
                    var task = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(act));
                    await task;
                    break;
                // The unit text and SI prefix change together with the channel's unit.
                case "UnitText":        // SIPrefix対応 UnitText更新
                    Action act1 = () =>
                    {
                        this.UpdateUnitText();
                        this.UpdateSIPrefixes();
                    };
                    var task1 = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(act1));
                    await task1;
                    break;
                // Runs inline rather than through the dispatcher. In window modes the stored
                // counts swap boxes, since the device's upper threshold is shown as lower once the
                // channel is inverted.
                case "WaveInversion":
                    // #18060 対応 ここから
                    if ((this.DetectionItem.Detection == DetectionItem.DetectionEnum.WindouwOut) || (this.DetectionItem.Detection == DetectionItem.DetectionEnum.WindowIn))
                    {
                        // 閾値を入れ替える
                        var tempADCount = this._LowerThresholdADCount;
                        // For example lower 300 and upper 900 become lower 900 and upper 300
                        // before the reloads below rebuild both from the model.
                        this._LowerThresholdADCount = this._UpperThresholdADCount;
                        this._UpperThresholdADCount = tempADCount;
                    }
                    // #18060 対応 ここまで
                    UpdateDetection();          // #270対応 入力ユニットの極性を反転した場合、Detection表示を更新する
                    // Both display values and ranges are then reloaded from the model with the new
                    // polarity applied.
                    UpdateLowerThreshold();
                    UpdateUpperThreshold();
                    UpdateMaxMin();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Commits a channel choice to the device when the combo box closes; the view model only
        /// changes after the device acknowledges.
        /// </summary>
        public async void ChannelCmb_DropDownClosed(object sender, object e)
        {
            var selected = (ComboBox)sender;
            ChannelItem selectedItem = selected.SelectedItem as ChannelItem;

            // Items are compared by text, so reopening the list and closing it on the same entry
            // sends nothing.
            if (selectedItem.ChText != this.ChannelItem.ChText)
            {

                Windows.ApplicationModel.Resources.ResourceLoader resLoader = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse();
                string offText = resLoader.GetString("OFF_");
                // The resource text is read again here and compared with the chosen item's text,
                // the same way OFF is detected elsewhere.
                if (selectedItem.ChText == offText)
                {
                    // stopChをOFFにする
                    if (this.ChannelItem.Ch.Type == 5)
                    { //logical
                        // Turning off uses the command of the channel that is currently set, S55
                        // for a bit channel and S54 otherwise, with the first field 0 and the
                        // others empty; a non-ACK reply restores the old selection in the combo
                        // box.
                        var ret = await this.ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.S55, "0,,,,,,");
                        if (!ret.Ret.Equals(Models.ComRACentral.CmdResult.Result.ACK))
                        {
                            // 失敗した場合はSelectedItemをChannelItemに戻す
                            selected.SelectedItem = this.ChannelItem;
                            return;
                        }
                    }
                    else
                    {
                        var ret = await this.ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.S54, "0,,,,,,");
                        if (!ret.Ret.Equals(Models.ComRACentral.CmdResult.Result.ACK))
                        {
                            selected.SelectedItem = this.ChannelItem;
                            return;
                        }
                    }

                }
                else
                {
                    //stopChを[スロット番号、ch]に設定する
                    if (selectedItem.Ch.Type == 5)//logical
                    {
                        // Bit channels are sent with a 1-based slot and Ch.No plus one, for
                        // example slot index 2 and channel 0 give "1,3,1,,,,".
                        var ret = await this.ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.S55, "1," + (selectedItem.SlotNo + 1) + "," + (selectedItem.Ch.No + 1) + ",,,,");
                        if (!ret.Ret.Equals(Models.ComRACentral.CmdResult.Result.ACK))
                        {
                            selected.SelectedItem = this.ChannelItem;
                            return;
                        }

                    }
                    else
                    {
                        // Analog channels send the 1-based slot and the channel's ChNoForView text
                        // rather than a computed number.
                        var ret = await this.ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.S54, "1," + (selectedItem.SlotNo + 1) + "," + selectedItem.Ch.ChNoForView + ",,,,");
                        if (!ret.Ret.Equals(Models.ComRACentral.CmdResult.Result.ACK))
                        {
                            selected.SelectedItem = this.ChannelItem;
                            return;
                        }
                    }
                }
                // Only after an ACK does the view model take the new item, which starts the full
                // refresh chain.
                this.ChannelItem = selectedItem;
            }
        }

        /// <summary>
        /// Sends a new detection mode when the combo box closes, and keeps the previous one in the
        /// combo box if the device does not acknowledge.
        /// </summary>
        public async void DetectionCmb_DropDownClosed(object sender, object e)
        {
            var selected = (ComboBox)sender;
            DetectionItem selectedItem = selected.SelectedItem as DetectionItem;

            // 変更があった場合のみ送信する
            if (selectedItem.Detection != this.DetectionItem.Detection)
            {
                // The command is chosen from the current channel's Type, which must not be OFF
                // here because Ch is read.
                if (this.ChannelItem.Ch.Type == 5)
                { //logical
                    // For bit channels the sixth field carries the DetectionEnum value minus 4,
                    // whereas the S54 path sends the enum value unchanged.
                    var ret = await this.ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.S55, ",,,,," + ((int)selectedItem.Detection - 4) + ",");
                    if (!ret.Ret.Equals(Models.ComRACentral.CmdResult.Result.ACK))
                    {
                        selected.SelectedItem = this.DetectionItem;
                        return;
                    }

                }
                else
                {
                    // #270対応 入力ユニットの極性を反転した場合、内部保持している値はそのままで、送信する「検出方法」のみを反転する
                    DetectionItem.DetectionEnum detection = selectedItem.Detection;
                    // On an inverted channel the device is told the opposite of Up or Down while
                    // the panel keeps showing the user's choice; the window modes are sent as
                    // chosen.
                    if (this.ChannelItem.Ch.WaveInversion)
                    {
                        switch (selectedItem.Detection)
                        {
                            case DetectionItem.DetectionEnum.UP:
                                detection = DetectionItem.DetectionEnum.Down;
                                break;
                            case DetectionItem.DetectionEnum.Down:
                                detection = DetectionItem.DetectionEnum.UP;
                                break;
                        }
                    }

                    var ret = await this.ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.S54, ",,,,," + (int)detection + ",");
                    if (!ret.Ret.Equals(Models.ComRACentral.CmdResult.Result.ACK))
                    {
                        selected.SelectedItem = this.DetectionItem;
                        return;
                    }
                }
                // The selection is stored only on ACK; this does not refresh the thresholds.
                this.DetectionItem = selectedItem;
            }
        }

        /// <summary>
        /// Jog handler for the single-threshold box used by Up and Down, which edits the lower AD
        /// count and keeps the upper count ordered against it.
        /// </summary>
        private async void ThresholdTxt_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            int add = e.Delta;
            // One jog step is the fine AD step, or the coarse step in coarse mode, times e.Delta:
            // a fine step of 5 and a Delta of 2 move the count by 10 before rounding.
            int val = this.ChannelItem.Ch.GetAdCountValueFineAdjustment();
            if (e.Mode == JogdialMode.CoarseAdjustment)
            {
                val = this.ChannelItem.Ch.GetAdCountValueCoarseAdjustment();
            }
            // RoundADCount is always given the fine step and the direction, even when the move
            // used the coarse step.
            this._LowerThresholdADCount += val * add;

            // #18050 対応 ここから
            this._LowerThresholdADCount = Models.Utility.RoundADCount(this._LowerThresholdADCount, this.ChannelItem.Ch.GetAdCountValueFineAdjustment(), e.Delta);
            // The count is held between the channel's Min and Max AD counts.
            if (this._LowerThresholdADCount > this.ChannelItem.Ch.Max)
            {
                this._LowerThresholdADCount = this.ChannelItem.Ch.Max;
            }
            if (this._LowerThresholdADCount < this.ChannelItem.Ch.Min)
            {
                this._LowerThresholdADCount = this.ChannelItem.Ch.Min;
            }
            // #18050 対応 ここまで
            if ((this.ChannelItem.Ch.WaveInversion == false) && (this._LowerThresholdADCount >= this._UpperThresholdADCount))
            {
                //以下の設定値 >= 以上の設定値になっていたら、以上の設定値を以下に合わせる
                this._UpperThresholdADCount = this._LowerThresholdADCount;

                // While DoUpdateUpperThresholdADCount is false, the UpperThresholdChanged run
                // triggered by this write keeps the exact count and still sends it.
                Action act = () =>
                {
                    this.DoUpdateUpperThresholdADCount = false;
                    this.UpperThreshold = this.ChannelItem.Ch.ADCountToAnalogWithoutWaveInversion(this._UpperThresholdADCount);
                    this.DoUpdateUpperThresholdADCount = true;
                };

                // #20214対応 >>
                var asyncAction = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(act));
                await asyncAction;
                // #20214対応 <<
            }
            // With inversion the stored counts are negated, so the ordering test is reversed: the
            // upper count follows when the lower one falls below it.
            if ((this.ChannelItem.Ch.WaveInversion == true) && (this._LowerThresholdADCount < this._UpperThresholdADCount))
            {//#270対応 極性反転状態のとき
                //以下の設定値 < 以上の設定値になっていたら、以上の設定値を以下に合わせる
                this._UpperThresholdADCount = this._LowerThresholdADCount;

                Action act = () =>
                {
                    this.DoUpdateUpperThresholdADCount = false;
                    this.UpperThreshold = this.ChannelItem.Ch.ADCountToAnalogWithoutWaveInversion(this._UpperThresholdADCount);
                    this.DoUpdateUpperThresholdADCount = true;
                };

                // #20214対応 >>
                var asyncAction = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(act));
                await asyncAction;
                // #20214対応 <<
            }

            // The lower display is written last, and its change sends the lower count to the
            // device through LowerThresholdChanged.
            Action act1 = () =>
            {
                this.DoUpdateLowerThresholdADCount = false;
                this.LowerThreshold = this.ChannelItem.Ch.ADCountToAnalogWithoutWaveInversion(this._LowerThresholdADCount);
                this.DoUpdateLowerThresholdADCount = true;
            };

            // #20214対応 >>
            var asyncAction1 = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(act1));
            await asyncAction1;
            // #20214対応 <<
        }
        /// <summary>
        /// Jog handler for the upper box in window modes; the lower count is left alone.
        /// </summary>
        private async void UpperThresholdTxt_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            int add = e.Delta;
            int val = this.ChannelItem.Ch.GetAdCountValueFineAdjustment();
            if (e.Mode == JogdialMode.CoarseAdjustment)
            {
                val = this.ChannelItem.Ch.GetAdCountValueCoarseAdjustment();
            }
            this._UpperThresholdADCount += val * add;

            this._UpperThresholdADCount = Models.Utility.RoundADCount(this._UpperThresholdADCount, this.ChannelItem.Ch.GetAdCountValueFineAdjustment(), e.Delta);
            // Clamped first to the channel maximum, then raised to at least the lower count, then
            // raised to at least the channel minimum, so Min wins if the lower count lies below
            // it.
            if (this._UpperThresholdADCount > this.ChannelItem.Ch.Max)
            {
                this._UpperThresholdADCount = this.ChannelItem.Ch.Max;
            }
            if (this._UpperThresholdADCount < this._LowerThresholdADCount)
            {
                // 以下の設定値に上書き
                this._UpperThresholdADCount = this._LowerThresholdADCount;
            }
            if (this._UpperThresholdADCount < this.ChannelItem.Ch.Min)
            {
                this._UpperThresholdADCount = this.ChannelItem.Ch.Min;
            }

            Action act = () =>
            {
                this.DoUpdateUpperThresholdADCount = false;
                this.UpperThreshold = this.ChannelItem.Ch.ADCountToAnalogWithoutWaveInversion(this._UpperThresholdADCount);
                this.DoUpdateUpperThresholdADCount = true;
            };

            // #20214対応 >>
            var task = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(act));
            await task;
            // #20214対応 <<
        }
        /// <summary>
        /// Jog handler for the lower box in window modes; the upper count is left alone.
        /// </summary>
        private async void LowerThresholdTxt_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            int add = e.Delta;
            int val = this.ChannelItem.Ch.GetAdCountValueFineAdjustment();
            if (e.Mode == JogdialMode.CoarseAdjustment)
            {
                val = this.ChannelItem.Ch.GetAdCountValueCoarseAdjustment();
            }
            this._LowerThresholdADCount += val * add;

            // #18050 対応 ここから
            this._LowerThresholdADCount = Models.Utility.RoundADCount(this._LowerThresholdADCount, this.ChannelItem.Ch.GetAdCountValueFineAdjustment(), e.Delta);
            if (this._LowerThresholdADCount > this.ChannelItem.Ch.Max)
            {
                this._LowerThresholdADCount = this.ChannelItem.Ch.Max;
            }
            // Clamped to the channel maximum, then capped at the upper count, then raised to at
            // least the channel minimum.
            if (this._LowerThresholdADCount > this._UpperThresholdADCount)
            {
                // 以上の設定値に上書き
                this._LowerThresholdADCount = this._UpperThresholdADCount;
            }
            if (this._LowerThresholdADCount < this.ChannelItem.Ch.Min)
            {
                this._LowerThresholdADCount = this.ChannelItem.Ch.Min;
            }
            // #18050 対応 ここまで

            Action act = () =>
            {
                this.DoUpdateLowerThresholdADCount = false;
                this.LowerThreshold = this.ChannelItem.Ch.ADCountToAnalogWithoutWaveInversion(this._LowerThresholdADCount);
                this.DoUpdateLowerThresholdADCount = true;
            };

            // #20214対応 >>
            var task = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(act));
            await task;
            // #20214対応 <<
        }
        /// <summary>
        /// Entry-panel handler for the single-threshold box; only an Enter result is acted on.
        /// </summary>
        private async void ThresholdTxt_InputValuePanelAfterProc(UserControls.UctlInputValuePanel.Result r, UserControls.UctlInputValueBox box)
        {
            if (r.ResultType == UserControls.UctlInputValuePanel.Result.ResultTypeEnum.Enter)
            {
                // OKボタンが押された
                double num = Models.Utility.Truncate((double)r.InputValue, Models.Constant.MeasuredValueSettingFormat);

                // #19336 対応 >>
                int num2 = this.ChannelItem.Ch.AnalogToADCount(num) * (this.ChannelItem.Ch.WaveInversion ? -1 : 1);
                // #19336 対応 <<

                if ((this.ChannelItem.Ch.WaveInversion == false) && (num2 >= this._UpperThresholdADCount))
                {//正常方向
                    // 以下の設定値が以上の閾値以上になったら、以上の閾値を上げる
                    this._UpperThresholdADCount = num2;

                    // The entered value is converted to a signed AD count; when it reaches or
                    // passes the upper count, the upper display is moved to match while its count
                    // is kept exact.
                    Action act = () =>
                    {
                        this.DoUpdateUpperThresholdADCount = false;
                        this.UpperThreshold = this.ChannelItem.Ch.ADCountToAnalogWithoutWaveInversion(this._UpperThresholdADCount);
                        this.DoUpdateUpperThresholdADCount = true;
                    };

                    // #20214対応 >>
                    var task = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(act));
                    await task;
                    // #20214対応 <<
                }
                // With inversion the counts are negated, so the upper count is moved when the new
                // count falls below it.
                if ((this.ChannelItem.Ch.WaveInversion == true) && (num2 < this._UpperThresholdADCount))
                {//#270対応 極性反転状態のとき
                    this._UpperThresholdADCount = num2;

                    Action act = () =>
                    {
                        this.DoUpdateUpperThresholdADCount = false;
                        this.UpperThreshold = this.ChannelItem.Ch.ADCountToAnalogWithoutWaveInversion(this._UpperThresholdADCount);
                        this.DoUpdateUpperThresholdADCount = true;
                    };

                    // #20214対応 >>
                    var task = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(act));
                    await task;
                    // #20214対応 <<
                }

                // When the box already holds the truncated value, LowerThresholdChanged is called
                // directly so the value is sent anyway; otherwise the truncated value is written
                // into the box.
                if ((double)box.InputValue == num)
                {
                    this.LowerThresholdChanged();
                }
                else
                {
                    box.InputValue = num;
                }
            }
        }
        /// <summary>
        /// Entry-panel handler for the lower box: truncates the entry, then sends it directly or
        /// writes it into the box, as the single-threshold handler does.
        /// </summary>
        private void LowerThresholdTxt_InputValuePanelAfterProc(UserControls.UctlInputValuePanel.Result r, UserControls.UctlInputValueBox box)
        {
            if (r.ResultType == UserControls.UctlInputValuePanel.Result.ResultTypeEnum.Enter)
            {
                // OKボタンが押された
                double num = Models.Utility.Truncate((double)r.InputValue, Models.Constant.MeasuredValueSettingFormat);
                if ((double)box.InputValue == num)
                {
                    this.LowerThresholdChanged();
                }
                else
                {
                    box.InputValue = num;
                }
            }
        }
        /// <summary>
        /// Same pattern for the upper box, ending in UpperThresholdChanged.
        /// </summary>
        private void UpperThresholdTxt_InputValuePanelAfterProc(UserControls.UctlInputValuePanel.Result r, UserControls.UctlInputValueBox box)
        {
            if (r.ResultType == UserControls.UctlInputValuePanel.Result.ResultTypeEnum.Enter)
            {
                // OKボタンが押された
                double num = Models.Utility.Truncate((double)r.InputValue, Models.Constant.MeasuredValueSettingFormat);
                if ((double)box.InputValue == num)
                {
                    this.UpperThresholdChanged();
                }
                else
                {
                    box.InputValue = num;
                }
            }
        }

        /// <summary>
        /// Each threshold box gets its own jog and entry handlers when it loads (as the search panel's boxes do).
        /// </summary>
        public void ThresholdTxt_Loaded(object sender, RoutedEventArgs e)
        {
            ((UctlInputValueBox)sender).JogdialRotationChangedHandler = new RA3100Event.JogdialRotationChangedHandler(ThresholdTxt_JogdialRotationChanged);
            ((UctlInputValueBox)sender).InputValuePanelAfterProc = new UctlInputValueBox.InputValuePanelAfterProcHandler(ThresholdTxt_InputValuePanelAfterProc);
        }
        /// <summary>
        /// Attaches the upper box's jog and entry handlers when that box loads.
        /// </summary>
        public void UpperThresholdTxt_Loaded(object sender, RoutedEventArgs e)
        {
            ((UctlInputValueBox)sender).JogdialRotationChangedHandler = new RA3100Event.JogdialRotationChangedHandler(UpperThresholdTxt_JogdialRotationChanged);
            ((UctlInputValueBox)sender).InputValuePanelAfterProc = new UctlInputValueBox.InputValuePanelAfterProcHandler(UpperThresholdTxt_InputValuePanelAfterProc);
        }
        /// <summary>
        /// Attaches the lower box's jog and entry handlers when that box loads.
        /// </summary>
        public void LowerThresholdTxt_Loaded(object sender, RoutedEventArgs e)
        {
            ((UctlInputValueBox)sender).JogdialRotationChangedHandler = new RA3100Event.JogdialRotationChangedHandler(LowerThresholdTxt_JogdialRotationChanged);
            ((UctlInputValueBox)sender).InputValuePanelAfterProc = new UctlInputValueBox.InputValuePanelAfterProcHandler(LowerThresholdTxt_InputValuePanelAfterProc);
        }

        /// <summary>
        /// The single-threshold box sets the main page's lower-threshold editing flag, matching its
        /// use of the lower AD count.
        /// </summary>
        private void ThresholdTxt_GotFocus(object sender, RoutedEventArgs e)
        {
            this.ViewModel.TriggerLowerThresholdChanging = true;
        }
        private void ThresholdTxt_LostFocus(object sender, RoutedEventArgs e)
        {
            this.ViewModel.TriggerLowerThresholdChanging = false;
        }

        /// <summary>
        /// Sets the main page's upper-threshold editing flag while the upper box has focus.
        /// </summary>
        private void UpperThresholdTxt_GotFocus(object sender, RoutedEventArgs e)
        {
            this.ViewModel.TriggerUpperThresholdChanging = true;
        }
        private void UpperThresholdTxt_LostFocus(object sender, RoutedEventArgs e)
        {
            this.ViewModel.TriggerUpperThresholdChanging = false;
        }

        /// <summary>
        /// Sets the main page's lower-threshold editing flag while the lower box has focus.
        /// </summary>
        private void LowerThresholdTxt_GotFocus(object sender, RoutedEventArgs e)
        {
            this.ViewModel.TriggerLowerThresholdChanging = true;
        }
        private void LowerThresholdTxt_LostFocus(object sender, RoutedEventArgs e)
        {
            this.ViewModel.TriggerLowerThresholdChanging = false;
        }

        /// <summary>
        /// Cycles the clicked bit's state, sends the resulting masks over S55, and steps the state
        /// back if the reply is not ACK.
        /// </summary>
        public async void BitChBtn_Click(object sender, RoutedEventArgs e)
        {
            var button = (Button)sender;
            // Each button's Tag holds its BitPatternCh, one of the eight objects in BitPatternChs.
            BitPatternCh bitPatternCh = button.Tag as BitPatternCh;

            // ステートを変更する
            bitPatternCh.ChangeNextState();

            // コマンドに渡す文字列を組み立てる
            int bitActive = 0;
            int bitPattern = 0;
            // Bit i adds 2^i to a mask: active bits at indices 0 and 2 give 1 + 4 = 5, sent in the
            // fourth field as ",,,5,".
            for (int i = 0; i < BitPatternChs.Length; i++)
            {
                if (BitPatternChs[i].BitActive == 1)
                {
                    bitActive += (int)Math.Pow(2, i);
                }
                if (BitPatternChs[i].BitPattern == 1)
                {
                    bitPattern += (int)Math.Pow(2, i);
                }
            }
            string bitPatternStr = string.Empty;
            // A new state of H or L sends the pattern mask in the fifth field; Off leaves that
            // field empty.
            switch (bitPatternCh.BitState)
            {
                case BitPatternCh.BitStateEnum.H:
                    // HIGHにしたらBitPatternを送る
                    bitPatternStr = bitPattern.ToString();
                    break;
                case BitPatternCh.BitStateEnum.Off:
                    // BitPatternは送らない
                    break;
                case BitPatternCh.BitStateEnum.L:
                    bitPatternStr = bitPattern.ToString();
                    break;
                default:
                    break;
            }
            string bitActiveStr = string.Empty;
            // A new state of Off or L sends the active mask in the fourth field; H leaves that
            // field empty.
            switch (bitPatternCh.BitState)
            {
                case BitPatternCh.BitStateEnum.Off:
                    // OFFにしたらBitActiveを送る
                    bitActiveStr = bitActive.ToString();
                    break;
                case BitPatternCh.BitStateEnum.H:
                    // BitActiveは送らない
                    break;
                case BitPatternCh.BitStateEnum.L:
                    bitActiveStr = bitActive.ToString();
                    break;
                default:
                    break;
            }

            // #230対応
            var ret = await this.ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.S55, ",,," + bitActiveStr + "," + bitPatternStr + ",,");
            // On ACK the new state stays as is; otherwise ChangePreState steps it back.
            if (ret.Ret.Equals(Models.ComRACentral.CmdResult.Result.ACK))
            {
                return;
            }
            // 失敗した場合はもとに戻す
            bitPatternCh.ChangePreState();
        }

        /// <summary>
        /// 上の閾値を変更した時の処理
        /// </summary>
        private void UpperThresholdChanged()
        {
            // 実際の上下閾値の値は入力値に保持しているため、ここでADCountを更新してから送信する
            this.UpdateUpperThresholdADCount();

            // In window modes on an inverted channel, the upper box holds the device's lower
            // threshold, so its count goes to the lower field; in every other case it goes to the
            // upper field.
            if (this.DetectionItem.Detection == DetectionItem.DetectionEnum.WindouwOut
                || this.DetectionItem.Detection == DetectionItem.DetectionEnum.WindowIn)
            {
                // #18060 対応 ここから
                if (this.ChannelItem.Ch.WaveInversion)
                {
                    SendCmdLowerThreshold(this._UpperThresholdADCount);//#270対応 反転しているので送信先が逆
                }
                else
                {
                    SendCmdUpperThreshold(this._UpperThresholdADCount);
                }
                // #18060 対応 ここまで
            }
            else
            {
                SendCmdUpperThreshold(this._UpperThresholdADCount);
            }
            // The lower box's range depends on UpperThreshold, so the ranges are recomputed after
            // each upper edit.
            UpdateMaxMin();

        }
        /// <summary>
        /// 下の閾値を変更した時の処理
        /// </summary>
        private void LowerThresholdChanged()
        {
            // 実際の上下閾値の値は入力値に保持しているため、ここでADCountを更新してから送信する
            this.UpdateLowerThresholdADCount();

            // Mirror routing: on an inverted channel in a window mode the lower box's count goes
            // to the device's upper field.
            if (this.DetectionItem.Detection == DetectionItem.DetectionEnum.WindouwOut
                || this.DetectionItem.Detection == DetectionItem.DetectionEnum.WindowIn)
            {
                // #18060 対応 ここから
                if (this.ChannelItem.Ch.WaveInversion)
                {
                    SendCmdUpperThreshold(this._LowerThresholdADCount);//#270対応 反転しているので送信先が逆
                }
                else
                {
                    SendCmdLowerThreshold(this._LowerThresholdADCount);
                }

                // #18060 対応 ここまで
            }
            else
            {
                SendCmdLowerThreshold(this._LowerThresholdADCount);
            }
            // The upper box's range depends on LowerThreshold, so the ranges are recomputed after
            // each lower edit.
            UpdateMaxMin();
        }

        // #20537対応 >>
        private void UpdateUnitText()
        {
            // An OFF selection has no Ch, and the previous unit text is kept.
            if (this.ChannelItem.Ch == null)
            {
                return;
            }

            this.UnitText = this.ChannelItem.Ch.UnitText;
        }
        // #20537対応 <<

        public static string GetChText(Models.StopTrigger trg, Models.RA3100Structure ra3100)
        {
            // Builds the text of the trigger's channel in the same form as the ChannelItems
            // entries, so UpdateChannel can match by text; it returns the OFF_ text when the
            // trigger is inactive or its slot is not Inserted or NewInserted.
            string existChText;

            if (trg.Active)
            {
                // The slot field is a 0-based index into ra3100.Slot.
                Models.Slot.SlotStatus slotStatus = ra3100.Slot[trg.AnalogSolot].Status;
                if (slotStatus == Models.Slot.SlotStatus.Inserted ||
                    slotStatus == Models.Slot.SlotStatus.NewInserted)
                {
                    //ストップCHの情報は、スロット番号、Chにて記載する。
                    //未装着、故障、未対応であれば、OFF_と表示する。
                    int module_ch2 = ra3100.Slot[trg.AnalogSolot].Module.Type;

                    int trigger_ch2;
                    // Bit modules (Type 5) take their channel index from LogicChannel and other
                    // modules from AnalogChannel.
                    if (module_ch2 == 5)//bit検出
                    {
                        trigger_ch2 = trg.LogicChannel;
                    }
                    else
                    {
                        trigger_ch2 = trg.AnalogChannel;
                    }

                    // The channel index selects the module's Channels entry, and the slot is shown
                    // 1-based: slot index 0 becomes "1".
                    string strCh = ra3100.Slot[trg.AnalogSolot].Module.Channels[trigger_ch2].ChNoForView;
                    existChText = Omniace.Modules.Channel.MakeChNumberText((trg.AnalogSolot + 1).ToString(), strCh);
                }
                else
                {
                    existChText = ResourceLoader.GetForViewIndependentUse().GetString("OFF_");
                }
            }
            else
            {
                existChText = ResourceLoader.GetForViewIndependentUse().GetString("OFF_");
            }
            return existChText;
        }

        /// <summary>
        /// Picks the shown structure and moves the StopTrigger subscription to it, so only the
        /// shown trigger feeds StopTrigger_PropertyChanged.
        /// </summary>
        private void UpdateRa3100()
        {
            // #19547対応 表示中のトリガ設定の変更を監視する
            if (this.RA3100 != null)
            {
                // The old trigger's handler is removed first so switching structures never leaves
                // two subscriptions.
                this.RA3100.RA3100TriggerParameter.StopTrigger.PropertyChanged -= this.StopTrigger_PropertyChanged;
            }

            // MeasureBtnChecked selects the live structure; otherwise RA3100ForSaisei is shown.
            if (!this.ViewModel.MeasureBtnChecked)
            {
                this.RA3100 = this.ViewModel.MainControl.RA3100ForSaisei;
            }
            else
            {
                this.RA3100 = this.ViewModel.MainControl.RA3100;
            }

            // The channel list is rebuilt from the newly chosen structure's slots before the
            // subscription is added.
            UpdateChannelItems();

            this.RA3100.RA3100TriggerParameter.StopTrigger.PropertyChanged += this.StopTrigger_PropertyChanged;
        }

        /// <summary>
        /// 装着されているスロットのChをChannelの選択肢に表示する
        /// </summary>
        private void UpdateChannelItems()
        {
            // Rebuilds the list in place, with OFF always first and then every channel of each
            // inserted slot in slot order.
            this.ChannelItems.Clear();
            this.ChannelItems.Add(OffChannelItem);

            string strSlot, strCh;

            foreach (Models.Slot slot in RA3100.Slot)
            {
                if (slot.Status == Models.Slot.SlotStatus.Inserted ||
                    slot.Status == Models.Slot.SlotStatus.NewInserted)
                {
                    // Modules of Type 12 are left out of the choices, so a trigger set on one
                    // finds no match in UpdateChannel.
                    if (slot.Module.Type == 12)
                    {//ST-381は表示しない
                        continue;
                    }


                    foreach (Modules.Channel ch in slot.Module.Channels)
                    {
                        // The text is built with MakeChNumberText from the 1-based slot and
                        // ChNoForView, the same way as in GetChText.
                        strSlot = (slot.No + 1).ToString();
                        strCh = ch.ChNoForView;

                        var addChannel = new ChannelItem(); 
                        addChannel.ChText      = Omniace.Modules.Channel.MakeChNumberText(strSlot, strCh);
                        addChannel.SlotNo      = slot.No;       
                        addChannel.Ch          = ch;
                        ChannelItems.Add(addChannel);
                    }
                }
            }
            // The list itself raises no change events, so a change of the whole property is raised
            // to make bindings read it again.
            base.RaisePropertyChanged("ChannelItems");

        }

        /// <summary>
        /// Detectionで可能項目を更新する
        /// </summary>
        private void UpdateDetectionItems()
        {
            // The list is left as it is for OFF.
            if (this.ChannelItem.Ch == null) { return; }
            // DetectionItem is cleared before the list is emptied, so no selection refers to an
            // entry being removed; UpdateDetection sets it again right after in the ChannelItem
            // handler.
            this.DetectionItem = null;
            DetectionItems.Clear();
            if (this.ChannelItem.Ch.Type == 5)
            {
                DetectionItems.Add(this.BitOrDetectionItem);
                DetectionItems.Add(this.BitAndDetectionItem);
            }
            else
            {
                DetectionItems.Add(this.UpDetectionItem);
                DetectionItems.Add(this.DownDetectionItem);
                DetectionItems.Add(this.WinInDetectionItem);
                DetectionItems.Add(this.WinOutDetectionItem);
            }

            RaisePropertyChanged("DetectionItems");
        }

        /// <summary>
        /// Full reload from the model, used on Initialize and whenever the shown structure changes.
        /// </summary>
        private void UpdateView()
        {
            this.UpdateChannel();
            this.UpdateDetection();
            this.UpdateLowerThreshold();
            this.UpdateUpperThreshold();
            this.UpdateFilter();
            this.UpdateBitPattern();
        }

        /// <summary>
        /// CHの表示を更新する
        /// </summary>
        private void UpdateChannel()
        {
            // Finds the list entry whose text matches the trigger's channel; if none matches,
            // ChannelItem keeps its old value.
            string existChText = GetChText(this.RA3100.RA3100TriggerParameter.StopTrigger,this.RA3100);
            Windows.ApplicationModel.Resources.ResourceLoader resLoader = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse();
            string offText = resLoader.GetString("OFF_");
            if (existChText == offText)
            {
                this.ChannelItem = this.OffChannelItem;
            }

            // The OFF item is also in the list, so an OFF text is matched by both the check above
            // and this loop.
            foreach (var channelItem in ChannelItems)
            {
                var chText = channelItem.ChText;
                if (existChText == chText)
                {
                    this.ChannelItem = channelItem;
                    break;
                }
            }
        }

        /// <summary>
        /// 検出方法を更新する
        /// </summary>
        private void UpdateDetection()
        {
            // Chooses the display mode from the model; a mode value not listed leaves
            // DetectionItem unchanged.
            if (this.ChannelItem.Ch == null) { return; }
            switch (this.ChannelItem.Ch.Type)
            {
                case 5:
                    // Bit channels take their mode from LogicMode rather than AnalogType.
                    switch (this.RA3100.RA3100TriggerParameter.StopTrigger.LogicMode)
                    {
                        case Models.StopTrigger.LogicModeEnum.OR:    // bit検出OR
                            this.DetectionItem = this.BitOrDetectionItem;
                            break;
                        case Models.StopTrigger.LogicModeEnum.AND:   // bit検出AND
                            this.DetectionItem = this.BitAndDetectionItem;
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    switch (this.RA3100.RA3100TriggerParameter.StopTrigger.AnalogType)
                    {
                        // On an inverted channel the device's Up is shown as Down and its Down as
                        // Up; the window modes are shown as they are.
                        case Models.StopTrigger.AnalogTypeEnum.Up:
                            //#18054 対応 ここから
                            if (this.ChannelItem.Ch.WaveInversion)
                            {
                                this.DetectionItem = this.DownDetectionItem;
                            }
                            else
                            {
                                this.DetectionItem = this.UpDetectionItem;
                            }
                            //#18054 対応 ここまで
                            break;
                        case Models.StopTrigger.AnalogTypeEnum.Down:
                            //#18054 対応 ここから
                            if (this.ChannelItem.Ch.WaveInversion)
                            {
                                this.DetectionItem = this.UpDetectionItem;
                            }
                            else
                            {
                                this.DetectionItem = this.DownDetectionItem;
                            }
                            //#18054 対応 ここまで
                            break;
                        case Models.StopTrigger.AnalogTypeEnum.WindowIn:
                            this.DetectionItem = this.WinInDetectionItem;
                            break;
                        case Models.StopTrigger.AnalogTypeEnum.WindouwOut:
                            this.DetectionItem = this.WinOutDetectionItem;
                            break;
                        default:
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// 上の閾値を更新する
        /// </summary>
        private void UpdateUpperThreshold()
        {
            // Loads the upper box from the model; it requires a channel with a ConversionSetting
            // and a set DetectionItem.
            if (this.ChannelItem.Ch == null) { return; }
            if (this.ChannelItem.Ch.ConversionSetting == null) { return; }

            // Writing UpperThreshold below raises UpperThresholdChanged, which with both flags
            // cleared neither recomputes the count nor sends a command.
            IsCmdEnabled = false;   // このUpdateの中で閾値のコマンドが送信されないようにする
            DoUpdateUpperThresholdADCount = false;  // ADCountの再計算で誤差が積み重ならないようにする

            {
                // On an inverted channel in a window mode the upper box shows the device's lower
                // threshold.
                if ((this.DetectionItem.Detection == DetectionItem.DetectionEnum.WindouwOut) ||
                    (this.DetectionItem.Detection == DetectionItem.DetectionEnum.WindowIn))
                {
                    // #18060 対応 ここから
                    if (this.ChannelItem.Ch.WaveInversion)
                    {
                        // #18378
                        this.UpperThreshold = Models.Utility.Truncate(
                            this.ChannelItem.Ch.ADCountToAnalog(this.RA3100.RA3100TriggerParameter.StopTrigger.AnalogLowerThreshold), Models.Constant.MeasuredValueSettingFormat);
                        // The count is taken from the model rather than from the truncated display
                        // value, negated when inverted: a device value of 800 is stored as -800.
                        _UpperThresholdADCount = this.RA3100.RA3100TriggerParameter.StopTrigger.AnalogLowerThreshold * (this.ChannelItem.Ch.WaveInversion?-1:1);//#264対応 反転時のマイナス表記問題の対応
                    }
                    else
                    {
                        // #18378
                        this.UpperThreshold = Models.Utility.Truncate(
                            this.ChannelItem.Ch.ADCountToAnalog(this.RA3100.RA3100TriggerParameter.StopTrigger.AnalogUpperThreshold), Models.Constant.MeasuredValueSettingFormat);
                        _UpperThresholdADCount = this.RA3100.RA3100TriggerParameter.StopTrigger.AnalogUpperThreshold * (this.ChannelItem.Ch.WaveInversion ? -1 : 1);//#264対応 反転時のマイナス表記問題の対応
                    }
                    // #18060 対応 ここまで
                }
                else
                {
                    // #18378
                    this.UpperThreshold = Models.Utility.Truncate(
                        this.ChannelItem.Ch.ADCountToAnalog(this.RA3100.RA3100TriggerParameter.StopTrigger.AnalogUpperThreshold), Models.Constant.MeasuredValueSettingFormat);
                    _UpperThresholdADCount = this.RA3100.RA3100TriggerParameter.StopTrigger.AnalogUpperThreshold * (this.ChannelItem.Ch.WaveInversion ? -1 : 1);//#264対応 反転時のマイナス表記問題の対応
                }
            }
            // Both flags are set again so later user edits recompute and send.
            IsCmdEnabled = true;
            DoUpdateUpperThresholdADCount = true;
        }
        /// <summary>
        /// 下の閾値を更新する
        /// </summary>
        private void UpdateLowerThreshold()
        {
            // Loads the lower box from the model, using the same flag pattern as
            // UpdateUpperThreshold.
            if (this.ChannelItem.Ch == null) { return; }
            if (this.ChannelItem.Ch.ConversionSetting == null) { return; }
            if (!this.DoUpdateUpperThreshold) { return; }

            IsCmdEnabled = false;   // このUpdateの中で閾値のコマンドが送信されないようにする
            DoUpdateLowerThresholdADCount = false;

            // #18060, #18378, #19914 対応
            if ((this.DetectionItem.Detection == DetectionItem.DetectionEnum.WindouwOut)　||
                (this.DetectionItem.Detection == DetectionItem.DetectionEnum.WindowIn))
            {
                // On an inverted channel in a window mode the lower box shows the device's upper
                // threshold.
                if (this.ChannelItem.Ch.WaveInversion)
                {
                    this.LowerThreshold = Models.Utility.Truncate(
                        this.ChannelItem.Ch.ADCountToAnalog(this.RA3100.RA3100TriggerParameter.StopTrigger.AnalogUpperThreshold), Models.Constant.MeasuredValueSettingFormat);
                    this._LowerThresholdADCount = this.RA3100.RA3100TriggerParameter.StopTrigger.AnalogUpperThreshold * (this.ChannelItem.Ch.WaveInversion ? -1 : 1);//#264対応 反転時のマイナス表記問題の対応
                }
                else
                {
                    this.LowerThreshold = Models.Utility.Truncate(
                        this.ChannelItem.Ch.ADCountToAnalog(this.RA3100.RA3100TriggerParameter.StopTrigger.AnalogLowerThreshold), Models.Constant.MeasuredValueSettingFormat);
                    this._LowerThresholdADCount = this.RA3100.RA3100TriggerParameter.StopTrigger.AnalogLowerThreshold * (this.ChannelItem.Ch.WaveInversion ? -1 : 1);//#264対応 反転時のマイナス表記問題の対応
                }
            }
            else
            {
                this.LowerThreshold = Models.Utility.Truncate(
                    this.ChannelItem.Ch.ADCountToAnalog(this.RA3100.RA3100TriggerParameter.StopTrigger.AnalogLowerThreshold), Models.Constant.MeasuredValueSettingFormat);
                this._LowerThresholdADCount = this.RA3100.RA3100TriggerParameter.StopTrigger.AnalogLowerThreshold * (this.ChannelItem.Ch.WaveInversion ? -1 : 1);//#264対応 反転時のマイナス表記問題の対応
            }

            IsCmdEnabled = true;
            DoUpdateLowerThresholdADCount = true;
        }

        /// <summary>
        /// 上の閾値のADCountを更新する
        /// この処理で更新された値を送信する
        /// </summary>
        private void UpdateUpperThresholdADCount()
        {
            // Rebuilds the upper count from the display value, negated on an inverted channel; it
            // skips while a loader or jog handler has set the exact count directly.
            if (this.ChannelItem.Ch == null) { return; }
            if (this.ChannelItem.Ch.ConversionSetting == null) { return; }
            if(!DoUpdateUpperThresholdADCount) { return; }

            //#18052 極性反転しているなら、正負符号を反転させる
            this._UpperThresholdADCount = this.ChannelItem.Ch.AnalogToADCount(this.UpperThreshold) * (this.ChannelItem.Ch.WaveInversion ? -1 : 1);
        }
        /// <summary>
        /// 下の閾値のADCountを更新する
        /// この処理で更新された値を送信する
        /// </summary>
        private void UpdateLowerThresholdADCount()
        {
            // Rebuilds the lower count from the display value in the same way, skipping while
            // DoUpdateLowerThresholdADCount is false.
            if (this.ChannelItem.Ch == null) { return; }
            if (this.ChannelItem.Ch.ConversionSetting == null) { return; }
            if(!DoUpdateLowerThresholdADCount) { return; }

            //#18052 極性反転しているなら、正負符号を反転させる
            this._LowerThresholdADCount = this.ChannelItem.Ch.AnalogToADCount(this.LowerThreshold) * (this.ChannelItem.Ch.WaveInversion ? -1 : 1);
        }

        // #24332 >>
        /// <summary>
        /// Max/Min値を更新する
        /// </summary>
        private async void UpdateMaxMin()
        {
            // Recomputes every box range from the channel limits and the current thresholds, then
            // writes them on the dispatcher.
            if (this.ChannelItem.Ch == null) { return; }
            if (this.ChannelItem.Ch.ConversionSetting == null) { return; }

            // #20214対応 >>
            var value1 = this.ChannelItem.Ch.ADCountToAnalogWithoutWaveInversion(this.ChannelItem.Ch.Max);
            var value2 = this.ChannelItem.Ch.ADCountToAnalogWithoutWaveInversion(this.ChannelItem.Ch.Min);
            var upperValue1 = value1;
            var upperValue2 = this.LowerThreshold;
            var lowerValue1 = this.UpperThreshold;
            var lowerValue2 = value2;

            // The thresholds are read before dispatching, so the ranges reflect the values at the
            // time of the call.
            Action act = () =>
            {
                this.ThresholdMax = Math.Max(value1, value2);
                this.ThresholdMin = Math.Min(value1, value2);
                this.UpperThresholdMax = Math.Max(upperValue1, upperValue2);
                this.UpperThresholdMin = Math.Min(upperValue1, upperValue2);
                this.LowerThresholdMax = Math.Max(lowerValue1, lowerValue2);
                this.LowerThresholdMin = Math.Min(lowerValue1, lowerValue2);
            };
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(act));
            // #20214対応 <<
        }
        // #24332 <<

        private void UpdateSIPrefixes()
        {
            // The previous prefix is kept for OFF.
            if (this.ChannelItem.Ch == null) { return; }
            this.SIPrefixes = this.ChannelItem.Ch.ValueSIPrefixes;
        }

        /// <summary>
        /// フィルターを更新する
        /// </summary>
        private void UpdateFilter()
        {
            // このUpdateの中でフィルターのコマンドが送信されないようにする
            IsCmdEnabled = false;
            // With IsCmdEnabled cleared, the "Filter" change does not send the value read from the
            // model back to the device.
            this.Filter = this.RA3100.RA3100TriggerParameter.StopTrigger.FilterTime;
            IsCmdEnabled = true;
        }

        /// <summary>
        /// ビットパターンを更新する
        /// </summary>
        private void UpdateBitPattern()
        {
            // Copies the model's first eight active and pattern flags into the buttons as 1 or 0;
            // both arrays need at least eight entries.
            Models.StopTrigger trg = this.RA3100.RA3100TriggerParameter.StopTrigger;
            for (int i = 0; i < BitPatternChs.Length; i++)
            {
                BitPatternChs[i].BitActive = trg.LogicBitActive[i]  ? 1 : 0;
                BitPatternChs[i].BitPattern= trg.LogicBitPattern[i] ? 1 : 0;
            }
        }

        private void UpdateEnabled()
        {
            // Editing is allowed only while the main page is in the Monitor display state.
            this.Enabled = this.ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor;
        }

        private void UpdateSettingVisivility()
        {
            // OFF is recognised by text, so this works even though the OFF item has no Ch.
            if (this.ChannelItem.ChText == ResourceLoader.GetForViewIndependentUse().GetString("OFF_"))
            {//ChがOFFなら表示しない
                this.SettingVisibility = Windows.UI.Xaml.Visibility.Collapsed;
                return;
            }
            this.SettingVisibility = Windows.UI.Xaml.Visibility.Visible;
            return;
        }

        private void UpdateSubSettingVisivility()
        {
            if (this.ChannelItem.Ch == null) { return; }

            // Bit channels show only the bit buttons, with no threshold boxes.
            if (this.ChannelItem.Ch.Type == 5)
            {//bit検出
                this.LowerThresholdVisibility = Windows.UI.Xaml.Visibility.Collapsed;       //閾値なし
                this.UpperLowerThresholdVisibility = Windows.UI.Xaml.Visibility.Collapsed;
                this.BitPatternVisibility = Windows.UI.Xaml.Visibility.Visible;             //BIT設定あり
            }
            else
            {//bit検出以外（アナログ検出時）
                // For analog channels, Up and Down show one box, the window modes show the pair,
                // and any other value leaves the visibilities unchanged.
                var a = this.RA3100.RA3100TriggerParameter.StopTrigger.AnalogType;
                if (a == Models.StopTrigger.AnalogTypeEnum.Up || a == Models.StopTrigger.AnalogTypeEnum.Down)
                {//閾値の指定が1つの場合 
                    this.LowerThresholdVisibility = Windows.UI.Xaml.Visibility.Visible;
                    this.UpperLowerThresholdVisibility = Windows.UI.Xaml.Visibility.Collapsed;
                    this.BitPatternVisibility = Windows.UI.Xaml.Visibility.Collapsed;       //BIT設定なし
                }
                else if (a == Models.StopTrigger.AnalogTypeEnum.WindowIn || a == Models.StopTrigger.AnalogTypeEnum.WindouwOut)
                {//閾値の指定が2つの場合 
                    this.LowerThresholdVisibility = Windows.UI.Xaml.Visibility.Collapsed;
                    this.UpperLowerThresholdVisibility = Windows.UI.Xaml.Visibility.Visible;
                    this.BitPatternVisibility = Windows.UI.Xaml.Visibility.Collapsed;       //BIT設定なし
                }
                else
                {
                    //未設定は何もしない
                }
            }
        }

        /// <summary>
        /// ADCountに変換した下限閾値を送信する
        /// </summary>
        /// <param name="thresholdADCount"></param>
        private async void SendCmdLowerThreshold(int thresholdADCount)
        {
            // Skips for OFF and while a refresh has cleared IsCmdEnabled; that check runs before
            // the first await, so it sees the flag as the caller left it.
            if (this.ChannelItem.Ch == null) { return; }
            if (!this.IsCmdEnabled) { return; }

            // The lower threshold is the fifth S54 field; the count is negated again on an
            // inverted channel, so the device gets the unflipped value.
            var ret = await this.ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.S54, ",,,,"  +(thresholdADCount * (this.ChannelItem.Ch.WaveInversion?-1:1)) + ",,");   //#270対応 反転しているので送信するADCountを反転させる
            // A non-ACK reply reloads both boxes from the model, dropping the unsent edit.
            if (!ret.Ret.Equals(Models.ComRACentral.CmdResult.Result.ACK))
            {
                // 失敗した場合はもとに戻す
                this.UpdateLowerThreshold();
                this.UpdateUpperThreshold();
            }
        }
        /// <summary>
        /// ADCountに変換した上限閾値を送信する
        /// </summary>
        /// <param name="thresholdADCount"></param>
        private async void SendCmdUpperThreshold(int thresholdADCount)
        {
            // Skips for OFF and while IsCmdEnabled is false, like the lower send.
            if (this.ChannelItem.Ch == null) { return; }
            if (!this.IsCmdEnabled) { return; }

            // The upper threshold is the fourth S54 field, with the count negated again on an
            // inverted channel.
            var ret = await this.ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.S54, ",,," + (thresholdADCount * (this.ChannelItem.Ch.WaveInversion ? -1 : 1)) + ",,,");   //#270対応 反転しているので送信するADCountを反転させる

            // A non-ACK reply reloads both boxes from the model.
            if (!ret.Ret.Equals(Models.ComRACentral.CmdResult.Result.ACK))
            {
                // 失敗した場合はもとに戻す
                this.UpdateUpperThreshold();
                this.UpdateLowerThreshold();
            }
        }
        /// <summary>
        /// Filterの送信を行う
        /// </summary>
        private async void SendCmdFilter()
        {
            // Skips for OFF and while UpdateFilter is writing the model's value.
            if (this.ChannelItem.Ch == null) { return; }
            if (!this.IsCmdEnabled) { return; }

            // The filter is the seventh field, sent with S55 for bit channels and S54 otherwise; a
            // non-ACK reply reloads Filter from the model.
            if (this.ChannelItem.Ch.Type == 5)
            {//bit検出
                var ret = await this.ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.S55, ",,,,,," + this.Filter);   //#230対応

                if (!ret.Ret.Equals(Models.ComRACentral.CmdResult.Result.ACK))
                {
                    // 失敗した場合はもとに戻す
                    this.UpdateFilter();
                }
            }
            else
            {
                var ret = await this.ViewModel.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.S54, ",,,,,," + this.Filter);   //#230対応

                if (!ret.Ret.Equals(Models.ComRACentral.CmdResult.Result.ACK))
                {
                    // 失敗した場合はもとに戻す
                    this.UpdateFilter();
                }
            }
        }
    }
}
