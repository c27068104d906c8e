/*
 * Keeps one settings-list row for an RA30-108 measurement channel in step with its channel model,
 * in both directions. Model changes arrive through Channel_PropertyChanged. They are copied into
 * the bindable properties on the UI dispatcher, with Suspended non-empty while this happens. User
 * edits go through the property setters into the *Changed methods. Those methods send an M08
 * command through MainControl.ComRACentral, ask the view to refresh on NAK, and forward the edit
 * through BatchChenge when batch change is on. Because Suspended is non-empty during the model
 * copies, those copies never come back out as commands.
 */
using System;
using System.Collections.Generic;
using Prism.Mvvm;
using Omniace.Modules;
using Windows.UI.Xaml.Controls;
using Windows.UI.Core;
using Omniace.Models;
using Omniace.Converters;
using Omniace.Views;

namespace Omniace.ViewModels
{
    public class ChannelRA30_108Measure : BindableBase
    {
        #region /// Delegate Definition ////////////////////////////////////////////

        /// <summary>
        /// Callback that a NAK reply from the central unit fires so the view can redraw from the
        /// model; it is invoked with ?. and may be left unset.
        /// </summary>
        public delegate void UpdateViewDelegate();
        public UpdateViewDelegate UpdateView;

        /// <summary>
        /// Passes a batch edit to the list. InputMode sends its value alone; InputRange and
        /// ChatteringRemoval send an Object[] of { InputMode, value }.
        /// </summary>
        public delegate void BatchChengeDelegate(UctlSettingChListRA30_108MeasureViewModel.ColIndex tartget, Object value);
        public BatchChengeDelegate BatchChenge;

        #endregion ///////////////////////////////////////////////////////////////

        #region /// Public Declaration ////////////////////////////////////////////

        /// <summary>
        /// Only detaches the model handler. Channel keeps its reference, so setting Channel again
        /// afterwards would subscribe again.
        /// </summary>
        public void Dispose()
        {
            // A row whose Channel was never set can still be disposed without error.
            if (Channel != null) {
                Channel.PropertyChanged -= Channel_PropertyChanged;
            }
        }

        /// 遅延対策
        public List<bool> Suspended { get; set; } = new List<bool>();

        /// <summary>
        /// Every model-driven update except IsBatchChange is marshalled through this dispatcher, so
        /// it must be set before the model raises PropertyChanged.
        /// </summary>
        public Windows.UI.Core.CoreDispatcher Dispatcher { get; set; }

        /// <summary>
        /// Gives access to ComRACentral, which carries every M08 command sent from this row.
        /// </summary>
        public MainControl MainControl { get; set; }

        /// 各列コントロール
        public ComboBox InputRangeCombo;

        /// ChannelのViewModel
        private Channel _Channel;
        /// <summary>
        /// The setter moves the PropertyChanged subscription from the old model to the new one, so
        /// a row never listens to two channels at once. The casts below expect a
        /// ModuleRA30_108Channel.
        /// </summary>
        public Channel Channel
        {
            get => _Channel;
            set
            {
                if (_Channel != null) {
                    Channel.PropertyChanged -= Channel_PropertyChanged;
                }
                _Channel = value;
                if (_Channel != null) {
                    Channel.PropertyChanged += Channel_PropertyChanged;
                }
            }
        }

        /// チャンネルデータNo.(スロット番号)
        public int SlotIndex { get; set; }
        /// <summary>
        /// The commands use SlotNoForView and ChNoForView, not these indices.
        /// </summary>
        public int ChIndex { get; set; }

        // View表示用(UCTL1ベース)
        public String SlotNoForView { get; set; }
        public String ChNoForView { get; set; }

        // Viewタイトル表示用
        public String ChNumberText { get; set; }

        private bool _IsBacthChange;
        /// <summary>
        /// The setter calls IsBatchChangeChanged even when SetProperty finds the value unchanged;
        /// the Suspended check stops that call when the model itself is the source.
        /// </summary>
        public bool IsBatchChange
        {
            get { return _IsBacthChange; }
            set
            {
                SetProperty(ref _IsBacthChange, value);
                IsBatchChangeChanged();
            }
        }

        private int _Group;
        /// <summary>
        /// Same pattern as IsBatchChange: the value is stored, then pushed to Channel.Group unless
        /// a model update is in progress.
        /// </summary>
        public int Group
        {
            get { return _Group; }
            set
            {
                SetProperty(ref _Group, value);
                GroupChanged();
            }
        }

        private ModuleRA30_108Channel.InputModeUIEnum _InputMode;
        /// <summary>
        /// Holds the ComboBox index form of the mode, which is one less than the model's value (see
        /// the InputMode case in Channel_PropertyChanged).
        /// </summary>
        public ModuleRA30_108Channel.InputModeUIEnum InputMode
        {
            get { return _InputMode; }
            set
            {
                SetProperty(ref _InputMode, value);
                InputModeChanged();
            }
        }

        private Object _InputRange;
        /// <summary>
        /// Typed Object, yet InputRangeChanged unboxes it with (int), so any value assigned here
        /// must be a boxed int.
        /// </summary>
        public Object InputRange
        {
            get { return _InputRange; }
            set
            {
                SetProperty(ref _InputRange, value);
                InputRangeChanged();
            }
        }

        /// <summary>
        /// Written either by the user, which sends a command, or by the model handler while
        /// suspended, which does not.
        /// </summary>
        private int _ChatteringRemoval;
        public int ChatteringRemoval
        {
            get { return _ChatteringRemoval; }
            set
            {
                SetProperty(ref _ChatteringRemoval, value);
                ChatteringRemovalChanged();
            }
        }

        private string _OtherText;
        /// <summary>
        /// Written only through UpdateOtherText; the setter just raises change notification and
        /// sends nothing.
        /// </summary>
        public string OtherText
        {
            get { return _OtherText; }
            set
            {
                SetProperty(ref _OtherText, value);
            }
        }

        #endregion ///////////////////////////////////////////////////////////////

        #region /// Methods - 内部コントロールから呼ばれるメソッド ////////////////

        //---------------------------------------------------------

        /// ChannelのPropertyChangedハンドラ
        private async void Channel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Each case copies one model property into this row on the UI thread. Suspended.Add
            // comes before the assignment and RemoveAt(0) after it, so the setter's *Changed call
            // sees a non-empty list and returns early instead of echoing the value back to the
            // device.
            switch (e.PropertyName) {
                // All nine per-mode range properties feed the single InputRange, so the displayed
                // range is whichever mode's range the model changed last.
                case nameof(ModuleRA30_108Channel.InputRange_Period):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => {
                        Suspended.Add(true);
                        InputRange = ((ModuleRA30_108Channel)Channel).InputRange_Period;
                        Suspended.RemoveAt(0);
                    });
                    break;
                case nameof(ModuleRA30_108Channel.InputRange_Frequency):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => {
                        Suspended.Add(true);
                        InputRange = ((ModuleRA30_108Channel)Channel).InputRange_Frequency;
                        Suspended.RemoveAt(0);
                    });
                    break;
                case nameof(ModuleRA30_108Channel.InputRange_RotationSpeed):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => {
                        Suspended.Add(true);
                        InputRange = ((ModuleRA30_108Channel)Channel).InputRange_RotationSpeed;
                        Suspended.RemoveAt(0);
                    });
                    break;
                case nameof(ModuleRA30_108Channel.InputRange_PulseWidth):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => {
                        Suspended.Add(true);
                        InputRange = ((ModuleRA30_108Channel)Channel).InputRange_PulseWidth;
                        Suspended.RemoveAt(0);
                    });
                    break;
                case nameof(ModuleRA30_108Channel.InputRange_DutyRatio):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => {
                        Suspended.Add(true);
                        InputRange = ((ModuleRA30_108Channel)Channel).InputRange_DutyRatio;
                        Suspended.RemoveAt(0);
                    });
                    break;
                case nameof(ModuleRA30_108Channel.InputRange_PowerFrequency):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => {
                        Suspended.Add(true);
                        InputRange = ((ModuleRA30_108Channel)Channel).InputRange_PowerFrequency;
                        Suspended.RemoveAt(0);
                    });
                    break;
                case nameof(ModuleRA30_108Channel.InputRange_FrequencyDeviation):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => {
                        Suspended.Add(true);
                        InputRange = ((ModuleRA30_108Channel)Channel).InputRange_FrequencyDeviation;
                        Suspended.RemoveAt(0);
                    });
                    break;
                case nameof(ModuleRA30_108Channel.InputRange_PulseCount):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => {
                        Suspended.Add(true);
                        InputRange = ((ModuleRA30_108Channel)Channel).InputRange_PulseCount;
                        Suspended.RemoveAt(0);
                    });
                    break;
                case nameof(ModuleRA30_108Channel.InputRange_PulseIntegration):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => {
                        Suspended.Add(true);
                        InputRange = ((ModuleRA30_108Channel)Channel).InputRange_PulseIntegration;
                        Suspended.RemoveAt(0);
                    });
                    break;
                case nameof(ModuleRA30_108Channel.ChatteringRemoval):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => {
                        Suspended.Add(true);
                        ChatteringRemoval = ((ModuleRA30_108Channel)Channel).ChatteringRemoval;
                        Suspended.RemoveAt(0);
                    });
                    break;
                // These settings appear only inside OtherText, so any of them changing rebuilds
                // that summary rather than a property of its own.
                case nameof(ModuleRA30_108Channel.Smoothing):
                case nameof(ModuleRA30_108Channel.PulseAverages):
                case nameof(ModuleRA30_108Channel.NumberOfSmoothing):
                case nameof(ModuleRA30_108Channel.NumberOfPulseAverages):
                case nameof(ModuleRA30_108Channel.PulsePerRevolution):
                case nameof(ModuleRA30_108Channel.Polarity_PulseWidth):
                case nameof(ModuleRA30_108Channel.Polarity_DutyRatio):
                case nameof(ModuleRA30_108Channel.CenterFrequency):
                case nameof(ModuleRA30_108Channel.Polarity_PulseCount):
                case nameof(ModuleRA30_108Channel.Polarity_PulseIntegration):
                case nameof(ModuleRA30_108Channel.GateTime):
                case nameof(ModuleRA30_108Channel.AutoReset):

                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => {
                        Suspended.Add(true);
                        UpdateOtherText();
                        Suspended.RemoveAt(0);
                    });
                    break;
                // This case alone runs on the caller's thread without the dispatcher.
                case nameof(Channel.IsBatchChange):
                    Suspended.Add(true);
                    IsBatchChange = Channel.IsBatchChange;
                    Suspended.RemoveAt(0);
                    break;
                // The model's mode value is shifted down by one to get the UI index: a model value
                // of 1 becomes InputModeUIEnum 0, and a model value of 3 becomes 2.
                case nameof(ModuleRA30_108Channel.InputMode):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => {
                        Suspended.Add(true);
                        InputMode = (ModuleRA30_108Channel.InputModeUIEnum)((int)((ModuleRA30_108Channel)Channel).InputMode - 1);   // ComboBoxのIndexに移す。
                        Suspended.RemoveAt(0);
                    });
                    break;
            }
        }

        /// 一括変更チェックボックス： チェック（or non check）
        private void IsBatchChangeChanged()
        {
            // A non-empty Suspended means the change came from the model, so writing it back would
            // be redundant.
            if (Suspended.Count > 0) return;
            if (Channel == null) {
                return;
            }
            // Setting the model may raise IsBatchChange on it again; the handler then applies the
            // value while suspended, so the two cannot feed each other.
            Channel.IsBatchChange = IsBatchChange;
        }

        /// 絞込リストコンボボックス： 変更
        private void GroupChanged()
        {
            if (Suspended.Count > 0) return;
            Channel.Group = Group;
        }

        /// 測定モードコンボボックス： 変更
        async private void InputModeChanged()
        {
            // M08 takes 11 comma-separated fields, and the mode goes in the fifth. For example,
            // slot "1", channel "2" and mode 3 give "1,2,,,3,,,,,,".
            if (Suspended.Count > 0) return;

            var result = await MainControl.ComRACentral.SendCmdRet(
                Models.ComRACentral.CommandCode.M08, SlotNoForView + "," + ChNoForView + ",,,"
                + ((int)InputMode) + ",,,,,,");
            // Only an explicit NAK triggers the refresh; any other result leaves the view as the
            // user set it.
            if (result.Ret == Models.ComRACentral.CmdResult.Result.NAK) {
                UpdateView?.Invoke();
            }

            // The edit is sent to the device first, then to the batch callback, and this order
            // holds whether or not the device accepted it.
            if (IsBatchChange == true) {
                BatchChenge(UctlSettingChListRA30_108MeasureViewModel.ColIndex.InputMode, InputMode);
            }
        }

        /// 測定レンジコンボボックス- ［測定周期］：変更
        async private void InputRangeChanged()
        {
            if (Suspended.Count > 0) return;
            // A range of -1 is never sent; the cast throws if InputRange is not a boxed int.
            if ((int)InputRange == -1) return;

            // The range goes in the fourth of the 11 fields. For example, slot "1", channel "2"
            // and range 5 give "1,2,,5,,,,,,,".
            var result = await MainControl.ComRACentral.SendCmdRet(
                Models.ComRACentral.CommandCode.M08, SlotNoForView + "," + ChNoForView + ",," + ((int)InputRange) + ",,,,,,,");
            if (result.Ret == Models.ComRACentral.CmdResult.Result.NAK) {
                UpdateView?.Invoke();
            }
            if (IsBatchChange == true) {
                // The mode travels with the range because the model keeps a separate range
                // property for each mode.
                Object[] values = { InputMode, InputRange };
                BatchChenge(UctlSettingChListRA30_108MeasureViewModel.ColIndex.InputRange, values);
            }

        }

        /// カウンタ用-チャッタリング除去：変更
        async private void ChatteringRemovalChanged()
            {
            if (Suspended.Count > 0) return;

            // Chattering removal goes in the sixth of the 11 fields. For example, slot "1",
            // channel "2" and value 4 give "1,2,,,,4,,,,,".
            var result = await MainControl.ComRACentral.SendCmdRet(
                Models.ComRACentral.CommandCode.M08, SlotNoForView + "," + ChNoForView + ",,,,"
                    + ChatteringRemoval + ",,,,,");
            if (result.Ret == Models.ComRACentral.CmdResult.Result.NAK) {
                UpdateView?.Invoke();
            }

            if (IsBatchChange == true) {
                Object[] values = { InputMode, ChatteringRemoval };
                BatchChenge(UctlSettingChListRA30_108MeasureViewModel.ColIndex.ChatteringRemoval, values);
            }
        }

        /// 「その他」テキストボックスの表示更新
        public void UpdateOtherText()
        {
            // This switches on this row's InputMode, not the model's. The summary is therefore
            // correct only once the mode has been copied over, and the InputMode case of the
            // handler does not rebuild it.
            switch (InputMode) {
                // Pulse count shows polarity and gate time, each turned into text by
                // Enum2TextConverter.
                case ModuleRA30_108Channel.InputModeUIEnum.PulseCount:
                    OtherText = Enum2TextConverter.GetEnumDescription(((ModuleRA30_108Channel)Channel).Polarity_PulseCount)
                                + " / " + Enum2TextConverter.GetEnumDescription(((ModuleRA30_108Channel)Channel).GateTime);
                    break;
                case ModuleRA30_108Channel.InputModeUIEnum.PulseIntegration:
                    OtherText = Enum2TextConverter.GetEnumDescription(((ModuleRA30_108Channel)Channel).Polarity_PulseIntegration)
                            + " / " + Enum2TextConverter.GetEnumDescription(((ModuleRA30_108Channel)Channel).AutoReset);
                    break;
                // The other modes start from smoothing and pulse averaging, then add a
                // mode-specific part. Example: Smoothing ON with NumberOfSmoothing 4,
                // PulseAverages OFF, RotationSpeed mode and PulsePerRevolution 60 give "4 / OFF /
                // 60".
                default:
                    // If Smoothing is neither OFF nor ON, this stays empty and the text begins
                    // with " / ".
                    string number = string.Empty;
                    switch (((ModuleRA30_108Channel)Channel).Smoothing) {
                        case ModuleRA30_108Channel.AveragingEnum.OFF:
                            number = "OFF";
                            break;
                        case ModuleRA30_108Channel.AveragingEnum.ON:
                            number = ((ModuleRA30_108Channel)Channel).NumberOfSmoothing.ToString();
                            break;
                    }
                    switch (((ModuleRA30_108Channel)Channel).PulseAverages) {
                        case ModuleRA30_108Channel.AveragingEnum.OFF:
                            number += " / OFF";
                            break;
                        case ModuleRA30_108Channel.AveragingEnum.ON:
                            number = number + " / " + ((ModuleRA30_108Channel)Channel).NumberOfPulseAverages;
                            break;
                    }
                    // Period and Frequency add nothing, so they show only the two averaging parts,
                    // such as "OFF / 8".
                    switch (InputMode) {
                        case ModuleRA30_108Channel.InputModeUIEnum.Period:
                        case ModuleRA30_108Channel.InputModeUIEnum.Frequency:
                            break;
                        case ModuleRA30_108Channel.InputModeUIEnum.RotationSpeed:
                            number += " / " + ((ModuleRA30_108Channel)Channel).PulsePerRevolution;
                            break;
                        case ModuleRA30_108Channel.InputModeUIEnum.PulseWidth:
                            number = number + " / " + Enum2TextConverter.GetEnumDescription(((ModuleRA30_108Channel)Channel).Polarity_PulseWidth);
                            break;
                        case ModuleRA30_108Channel.InputModeUIEnum.DutyRatio:
                            number = number + " / " + Enum2TextConverter.GetEnumDescription(((ModuleRA30_108Channel)Channel).Polarity_DutyRatio);
                            break;
                        case ModuleRA30_108Channel.InputModeUIEnum.FrequencyDeviation:
                            // The center frequency is formatted with
                            // Constant.CenterFrequencyFormat and ends with " Hz".
                            number = number + " / " + ((ModuleRA30_108Channel)Channel).CenterFrequency.ToString(Constant.CenterFrequencyFormat) + " Hz";
                            break;
                    }
                    // The summary is set in one assignment at the end, so bindings see a single
                    // change per rebuild.
                    OtherText = number;
                    break;
            }
        }
        #endregion ///////////////////////////////////////////////////////////////

    }
}
