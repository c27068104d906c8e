/*
 * Mirrors the settings of one channel (chosen by slot and channel index) of a RA30_104 module as
 * bindable properties, and turns user actions into device commands. The constructor picks the live
 * or the Saisei copy of the RA3100 structure and subscribes to its channel and conversion-setting
 * events; each of those events reloads every property through ChangeDisplayCh on the UI
 * dispatcher. Clicks, right-taps, jog-dial turns and the CAL command do not write the properties
 * directly. They send an M04 command that carries a single field, and the display changes only
 * when the model later raises a change. BAL and bridge runs use E22/E23 and share one busy flag.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;
using Omniace.Models;
using Omniace.Modules;
using static Omniace.Models.ComRACentral;
using Omniace.UserControls;
using Prism.Commands;
using Prism.Windows.Mvvm;
using System.Threading.Tasks;

namespace Omniace.ViewModels
{
    /// <summary>
    /// Must have Dispatcher set before any subscribed event fires, because every handler here posts
    /// its work through it. Wave inversion is shown to the user with flipped signs: RFine is
    /// negated and CAL Plus/Minus are swapped. Both directions are handled in this class.
    /// </summary>
    public class UctlChSettingRA30_104AdvancedViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing fields below hold the display copy of the channel. They are filled only by
        /// ChangeDisplayCh, apart from the optimistic CAL write in ExecuteChangeCal and its
        /// rollback in SendCmdCAL.
        /// </summary>
        ModuleRA30_104Channel.InputEnum _Input;
        ModuleRA30_104Channel.BVEnum _BV;
        ModuleRA30_104Channel.InputRange0_5VrmsEnum _InputRange0_5Vrms;
        ModuleRA30_104Channel.InputRange2VrmsEnum _InputRange2Vrms;
        double _BaseRFine;
        string _RFine;
        ModuleRA30_104Channel.LowpassFilterEnum _LowpassFilter;
        ModuleRA30_104Channel.CALEnum _CAL;
        int _BaseCALValue;
        string _CALValue;
        private string _UnitText;

        /// <summary>
        /// Either MainControl.RA3100 or MainControl.RA3100ForSaisei, fixed at construction; every
        /// read of channel data goes through it, while jog-dial subscriptions always use
        /// MainControl.RA3100.
        /// </summary>
        RA3100Structure RA3100;
        MainPageViewModel mainVM;
        /// <summary>
        /// Zero-based slot and channel indexes; commands send them plus one, so slot 0, channel 2
        /// is written as "1,3".
        /// </summary>
        int slotNo;
        int chNo;
        /// <summary>
        /// Set while a BAL or bridge run is waiting for its E22/E23 reply, so a second run of
        /// either kind is ignored until the reply handler clears it.
        /// </summary>
        private bool ExecFlag = false;

        /// <summary>
        /// UI dispatcher used by every event handler and jog handler to run model reads and
        /// property updates; it is not assigned in this class.
        /// </summary>
        public CoreDispatcher Dispatcher { get; set; }

        private bool _Enabled = true;
        /// <summary>
        /// Bound by the view to enable the controls; true only while GUIDisplayState is Monitor, as
        /// computed in UpdateEnabled.
        /// </summary>
        public bool Enabled
        {
            get => _Enabled;
            set => SetProperty(ref _Enabled, value);
        }
        public ModuleRA30_104Channel.InputEnum Input
        {
            get => _Input;
            set => SetProperty(ref _Input, value);
        }
        /// <summary>
        /// Setting BV also recomputes InputRangeIs2Vrms, so the view can show whichever range list
        /// fits the bridge voltage.
        /// </summary>
        public ModuleRA30_104Channel.BVEnum BV
        {
            get => _BV;
            set
            {
                SetProperty(ref _BV, value);

                // Reads the property after SetProperty, so it reflects the value just stored even
                // when SetProperty found no change.
                InputRangeIs2Vrms = (this.BV == ModuleRA30_104Channel.BVEnum.BV2Vrms);
            }
        }
        /// <summary>
        /// Both range properties receive the same raw channel InputRange in ChangeDisplayCh, each
        /// cast to its own enum; only the one matching BV is meant to be visible.
        /// </summary>
        public ModuleRA30_104Channel.InputRange0_5VrmsEnum InputRange0_5Vrms
        {
            get => _InputRange0_5Vrms;
            set
            {
                if (value == this._InputRange0_5Vrms)
                {
                    return;
                }

                this._InputRange0_5Vrms = value;
                RaisePropertyChanged(nameof(InputRange0_5Vrms));
            }
        }
        public ModuleRA30_104Channel.InputRange2VrmsEnum InputRange2Vrms
        {
            get => _InputRange2Vrms;
            set
            {
                if (value == this._InputRange2Vrms)
                {
                    return;
                }

                this._InputRange2Vrms = value;
                RaisePropertyChanged(nameof(InputRange2Vrms));
            }
        }
        /// <summary>
        /// Numeric RFine in display sign (negated when WaveInversion is on); the jog handler steps
        /// from it and SendCmdRFine compares against it to skip unchanged sends.
        /// </summary>
        public double BaseRFine
        {
            get => _BaseRFine;
            set => SetProperty(ref _BaseRFine, value);
        }
        /// <summary>
        /// Formatted text from the channel's GetRFineString, shown to the user; it is not parsed
        /// back.
        /// </summary>
        public string RFine
        {
            get => _RFine;
            set => SetProperty(ref _RFine, value);
        }
        public ModuleRA30_104Channel.LowpassFilterEnum LowpassFilter
        {
            get => _LowpassFilter;
            set
            {
                if (value == this._LowpassFilter)
                {
                    return;
                }

                this._LowpassFilter = value;
                RaisePropertyChanged(nameof(LowpassFilter));
            }
        }
        public ModuleRA30_104Channel.CALEnum CAL
        {
            get => _CAL;
            set => SetProperty(ref _CAL, value);
        }
        /// <summary>
        /// Raw integer CAL value from the channel; the jog handler steps from it, and
        /// SendCmdCALValue compares to it.
        /// </summary>
        public int BaseCALValue
        {
            get => _BaseCALValue;
            set => SetProperty(ref _BaseCALValue, value);
        }
        public string CALValue
        {
            get => _CALValue;
            set => SetProperty(ref _CALValue, value);
        }
        public string UnitText
        {
            get => _UnitText;
            set
            {
                if (value == this._UnitText)
                {
                    return;
                }

                this._UnitText = value;
                RaisePropertyChanged(nameof(UnitText));
            }
        }

        /// <summary>
        /// Each field's border starts in the unfocused brush; Click sets the focus brush, LostFocus
        /// restores the unfocused one, and pointer enter/exit change it only while not focused.
        /// </summary>
        SolidColorBrush _InputBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush InputBorderBrush
        {
            get => _InputBorderBrush;
            set => SetProperty(ref _InputBorderBrush,value);
        }

        SolidColorBrush _InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush InputRangeBorderBrush
        {
            get => _InputRangeBorderBrush;
            set => SetProperty(ref _InputRangeBorderBrush, value);
        }

        SolidColorBrush _RFineBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush RFineBorderBrush
        {
            get => _RFineBorderBrush;
            set => SetProperty(ref _RFineBorderBrush, value);
        }

        SolidColorBrush _BVBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush BVBorderBrush
        {
            get => _BVBorderBrush;
            set => SetProperty(ref _BVBorderBrush, value);
        }

        SolidColorBrush _FilterBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush FilterBorderBrush
        {
            get => _FilterBorderBrush;
            set => SetProperty(ref _FilterBorderBrush, value);
        }

        /// <summary>
        /// Starts true before any channel is read; the first ChangeDisplayCh call sets it from BV.
        /// </summary>
        bool _InputRangeIs2Vrms = true;
        public bool InputRangeIs2Vrms
        {
            get => _InputRangeIs2Vrms;
            set => SetProperty(ref _InputRangeIs2Vrms, value);
        }

        SolidColorBrush _CALBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush CALBorderBrush
        {
            get => _CALBorderBrush;
            set => SetProperty(ref _CALBorderBrush, value);
        }

        SolidColorBrush _CALValueBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush CALValueBorderBrush
        {
            get => _CALValueBorderBrush;
            set => SetProperty(ref _CALValueBorderBrush, value);
        }

        /// <summary>
        /// Chooses the data source, subscribes to change events, then fills all properties and
        /// Enabled once so the view is populated before any event arrives.
        /// </summary>
        public UctlChSettingRA30_104AdvancedViewModel(MainPageViewModel mainPageViewModel, int slotNo, int chNo)
        {
            this.mainVM = mainPageViewModel;
            // Tracks GUIDisplayState so Enabled follows the main page state.
            this.mainVM.PropertyChanged += MainVM_PropertyChanged;
            // With SaiseiBtnChecked set, the RA3100ForSaisei copy is shown and ModuleParamChanged
            // is not subscribed, so only the channel's own events refresh the display.
            if (this.mainVM.SaiseiBtnChecked)
            {
                this.RA3100 = this.mainVM.MainControl.RA3100ForSaisei;
            }
            else
            {
                this.RA3100 = this.mainVM.MainControl.RA3100;
                this.mainVM.MainControl.ComRACentral.ModuleParamChanged += ComRACentral_ModuleParamChanged;
            }
            // These subscriptions are attached to the chosen structure. Dispose detaches them
            // together with the main view model and the ComRACentral handlers.
            this.RA3100.Slot[slotNo].Module.Channels[chNo].ConversionSetting.PropertyChanged += ConversionSetting_PropertyChanged;
            this.RA3100.Slot[slotNo].Module.Channels[chNo].PropertyChanged += UctlChSettingRA30_104AdvancedViewModel_PropertyChanged;
            // slotNo and chNo are stored after the subscriptions; ChangeDisplayCh below reads the
            // fields, so it must stay after these assignments.
            this.slotNo = slotNo;
            this.chNo = chNo;
            ChangeDisplayCh();
            UpdateEnabled();
        }

        /// <summary>
        /// Undoes every subscription made in the constructor. Removing the ModuleParamChanged
        /// handler when it was never attached (Saisei mode) has no effect, because removing an
        /// absent delegate from a C# event does nothing.
        /// </summary>
        public void Dispose()
        {
            if (this.RA3100 != null)
            {
                this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo].ConversionSetting.PropertyChanged -= ConversionSetting_PropertyChanged;
                this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo].PropertyChanged -= UctlChSettingRA30_104AdvancedViewModel_PropertyChanged;
            }
            if (this.mainVM != null) { this.mainVM.PropertyChanged -= MainVM_PropertyChanged; }
            if (this.mainVM != null &&
                this.mainVM.MainControl != null &&
                this.mainVM.MainControl.ComRACentral != null)
            {
                this.mainVM.MainControl.ComRACentral.ModuleParamChanged -= ComRACentral_ModuleParamChanged;
            }
        }

        /// <summary>
        /// Only GUIDisplayState changes matter; UpdateEnabled runs on the dispatcher so the bound
        /// Enabled property changes on the UI thread.
        /// </summary>
        private async void MainVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MainPageViewModel.GUIDisplayState):
                    await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => UpdateEnabled());
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Any module parameter change reloads the whole channel display, because the event carries
        /// no detail on which field changed.
        /// </summary>
        private async void ComRACentral_ModuleParamChanged(object sender, EventArgs e)
        {
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => ChangeDisplayCh());
        }

        /// <summary>
        /// The listed conversion fields affect the formatted RFine, CAL value and unit text, so any
        /// of them triggers a full reload; other properties are ignored.
        /// </summary>
        private async void ConversionSetting_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ConversionSetting.ConversionGain):
                case nameof(ConversionSetting.ConversionOffset):
                case nameof(ConversionSetting.ConversionType):
                case nameof(ConversionSetting.BeforeValue1):
                case nameof(ConversionSetting.BeforeValue2):
                case nameof(ConversionSetting.ConversionValue1):
                case nameof(ConversionSetting.ConversionValue2):
                case nameof(ConversionSetting.ConversionUnitText):
                    await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => ChangeDisplayCh());
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// The channel object raises this; only WaveInversion is handled here, because it flips the
        /// displayed sign of RFine and the Plus/Minus sense of CAL.
        /// </summary>
        private async void UctlChSettingRA30_104AdvancedViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ModuleRA30_104Channel.WaveInversion):
                    await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => ChangeDisplayCh());
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Copies every field from the channel model into the display properties; setters that find
        /// no change raise nothing.
        /// </summary>
        private void ChangeDisplayCh()
        {
            ModuleRA30_104Channel channel = this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo] as ModuleRA30_104Channel;

            this.Input = channel.Input;
            this.BV = channel.BV;
            this.InputRange0_5Vrms = (ModuleRA30_104Channel.InputRange0_5VrmsEnum)channel.InputRange;
            this.InputRange2Vrms = (ModuleRA30_104Channel.InputRange2VrmsEnum)channel.InputRange;
            // Example: channel RFine 12.5 with WaveInversion on gives BaseRFine -12.5.
            this.BaseRFine = channel.RFine * (channel.WaveInversion ? -1 : +1);
            this.RFine = channel.GetRFineString();
            this.LowpassFilter = channel.LowpassFilter;
            // Under inversion the device's Plus is shown as Minus and the other way round; OFF is
            // unchanged. Any other CAL value leaves the displayed CAL as it was.
            if (channel.WaveInversion)
            {
                switch(channel.CAL)
                {
                    case ModuleRA30_104Channel.CALEnum.OFF: this.CAL = channel.CAL; break;
                    case ModuleRA30_104Channel.CALEnum.Plus: this.CAL = ModuleRA30_104Channel.CALEnum.Minus; break;
                    case ModuleRA30_104Channel.CALEnum.Minus: this.CAL = ModuleRA30_104Channel.CALEnum.Plus; break;
                }
            }
            else
            {
                this.CAL = channel.CAL;
            }
            this.BaseCALValue = channel.CALValue;
            this.CALValue = channel.GetCALValueString();
            this.UnitText = channel.UnitText;
        }

        /// <summary>
        /// Sends Input as field 5 of M04, e.g. slot 0, channel 2, input 1 gives "1,3,,,1,,,,,".
        /// Skipped when the display already shows that input; the reply result is not inspected,
        /// and the display updates only via the model's change events.
        /// </summary>
        public async void SendCmdInputChange(ModuleRA30_104Channel.InputEnum input)
        {
            if (this.Input != input)
            {
                var retResult = await this.mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M04, "" + (this.slotNo + 1) + "," + (this.chNo + 1) + ",,," + (int)input + ",,,,,");
            }
        }
        /// <summary>
        /// Only in Monitor state: routes jog-dial turns to this field and shows the focus border
        /// until LostFocus removes both.
        /// </summary>
        public void Input_Click(object sender, RoutedEventArgs e)
        {
            if (this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor)
            {
                return;
            }
            this.mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Input_JogdialRotationChanged);
            this.InputBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Opens the item picker at the current Input; on OK the chosen index is sent, and cancel
        /// sends nothing.
        /// </summary>
        public async void Input_RightTapped(object sender, RoutedEventArgs e)
        {
            if (this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor)
            {
                return;
            }

            using (UctlChSettingSelectItem ucUctlChSettingSelectItem = new UctlChSettingSelectItem(this.mainVM))
            {
                UctlChSettingSelectItem.Result r = await ucUctlChSettingSelectItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleInput_"), typeof(ModuleRA30_104Channel.InputEnum), (int)this.Input);

                if (r.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    this.SendCmdInputChange((ModuleRA30_104Channel.InputEnum)r.SelectIndex);
                }
            }
        }

        /// <summary>
        /// Detaches the jog handler added in Input_Click and clears the focus border; runs even
        /// outside Monitor state.
        /// </summary>
        public void Input_LostFocus(object sender, RoutedEventArgs e)
        {
            this.mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Input_JogdialRotationChanged);
            this.InputBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// The hover border is applied only when the field does not have focus, so the focus border
        /// is never overwritten.
        /// </summary>
        public void Input_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (this.InputBorderBrush != Constant.ForcusBorderColorBrush)
            {
                this.InputBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void Input_PointerExited(object sender, RoutedEventArgs e)
        {
            if (this.InputBorderBrush != Constant.ForcusBorderColorBrush)
            {
                this.InputBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Steps Input by the dial delta, clamped to 0..1. Example: Input 0 with delta +3 gives 3,
        /// clamped to 1.
        /// </summary>
        private async void Input_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            int indexMaxLimit = 1;

            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {

                int newValue = (int)this.Input;
                newValue += e.Delta;
                if (newValue < 0)
                {
                    newValue = 0;
                }
                else if (newValue > indexMaxLimit)
                {
                    newValue = indexMaxLimit;
                }

                SendCmdInputChange((ModuleRA30_104Channel.InputEnum)newValue);
            });
        }

        /// <summary>
        /// Sends BV as field 10, the last field of M04, e.g. "1,3,,,,,,,,1"; skipped when it
        /// matches the displayed BV.
        /// </summary>
        public async void SendCmdBV(ModuleRA30_104Channel.BVEnum bv)
        {
            if (this.BV != bv)
            {
                var retResult = await this.mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M04, "" + (this.slotNo + 1) + "," + (this.chNo + 1) + ",,,,,,,," + (int)bv);
            }
        }

        /// <summary>
        /// Same focus and jog routing as Input_Click, for the BV field.
        /// </summary>
        public void BV_Click(object sender, RoutedEventArgs e)
        {
            if (this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor)
            {
                return;
            }
            this.mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(BV_JogdialRotationChanged);
            this.BVBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Item picker for BV; only OK sends the selected index.
        /// </summary>
        public async void BV_RightTapped(object sender, RoutedEventArgs e)
        {
            if (this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor)
            {
                return;
            }

            using (UctlChSettingSelectItem ucUctlChSettingSelectItem = new UctlChSettingSelectItem(this.mainVM))
            {
                UctlChSettingSelectItem.Result r = await ucUctlChSettingSelectItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("BV_"), typeof(ModuleRA30_104Channel.BVEnum), (int)this.BV);

                if (r.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    this.SendCmdBV((ModuleRA30_104Channel.BVEnum)r.SelectIndex);
                }
            }
        }

        /// <summary>
        /// Detaches the BV jog handler and clears its focus border.
        /// </summary>
        public void BV_LostFocus(object sender, RoutedEventArgs e)
        {
            this.mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(BV_JogdialRotationChanged);
            this.BVBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void BV_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (this.BVBorderBrush != Constant.ForcusBorderColorBrush)
            {
                this.BVBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void BV_PointerExited(object sender, RoutedEventArgs e)
        {
            if (this.BVBorderBrush != Constant.ForcusBorderColorBrush)
            {
                this.BVBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Steps BV by the dial delta, clamped to 0..1; delta -2 from 1 gives -1, clamped to 0.
        /// </summary>
        private async void BV_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            int indexMaxLimit = 1;

            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {

                int newValue = (int)this.BV;
                newValue += e.Delta;
                if (newValue < 0)
                {
                    newValue = 0;
                }
                else if (newValue >= indexMaxLimit)
                {
                    newValue = indexMaxLimit;
                }

                SendCmdBV((ModuleRA30_104Channel.BVEnum)newValue);
            });
        }

        /// <summary>
        /// Compares with the channel model's InputRange, not a display property, because two
        /// display properties share this one setting; the range goes in field 4, e.g.
        /// "1,3,,2,,,,,,".
        /// </summary>
        public async void SendCmdInputRange(ModuleRA30_104Channel.InputRangeEnum inputRange)
        {
            ModuleRA30_104Channel channel = this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo] as ModuleRA30_104Channel;

            if (channel.InputRange != inputRange)
            {
                var retResult = await this.mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M04, "" + (this.slotNo + 1) + "," + (this.chNo + 1) + ",,"
                    + (int)inputRange + ",,,,,,");
            }
        }

        /// <summary>
        /// Both range lists share InputRangeBorderBrush, so hover and focus look the same whichever
        /// list is visible.
        /// </summary>
        public void InputRange_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (this.InputRangeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                this.InputRangeBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void InputRange_PointerExited(object sender, RoutedEventArgs e)
        {
            if (this.InputRangeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                this.InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Focus and jog routing for the 0.5 Vrms range list.
        /// </summary>
        public void InputRange0_5Vrms_Click(object sender, RoutedEventArgs e)
        {
            if (this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor)
            {
                return;
            }
            this.mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(InputRange0_5Vrms_JogdialRotationChanged);
            this.InputRangeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Item picker over the 0.5 Vrms enum; the selected index is cast to the shared
        /// InputRangeEnum before sending.
        /// </summary>
        public async void InputRange0_5Vrms_RightTapped(object sender, RoutedEventArgs e)
        {
            if (this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor)
            {
                return;
            }

            using (UctlChSettingSelectItem ucUctlChSettingSelectItem = new UctlChSettingSelectItem(this.mainVM))
            {
                UctlChSettingSelectItem.Result r = await ucUctlChSettingSelectItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleInputRange_"), typeof(ModuleRA30_104Channel.InputRange0_5VrmsEnum), (int)this.InputRange0_5Vrms);

                if (r.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    this.SendCmdInputRange((ModuleRA30_104Channel.InputRangeEnum)r.SelectIndex);
                }
            }
        }

        /// <summary>
        /// Detaches the 0.5 Vrms range jog handler and clears the shared range border.
        /// </summary>
        public void InputRange0_5Vrms_LostFocus(object sender, RoutedEventArgs e)
        {
            this.mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(InputRange0_5Vrms_JogdialRotationChanged);
            this.InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// Subtracts the delta, so the dial moves the index the other way than for Input or BV,
        /// clamped to 0..5. Example: index 3 with delta +2 gives 1.
        /// </summary>
        private async void InputRange0_5Vrms_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            int indexMaxLimit = 5;

            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {

                int newValue = (int)this.InputRange0_5Vrms;
                newValue -= e.Delta;
                if (newValue < 0)
                {
                    newValue = 0;
                }
                else if (newValue > indexMaxLimit)
                {
                    newValue = indexMaxLimit;
                }

                SendCmdInputRange((ModuleRA30_104Channel.InputRangeEnum)newValue);
            });
        }

        /// <summary>
        /// Focus and jog routing for the 2 Vrms range list; it shares the border with the 0.5 Vrms
        /// list.
        /// </summary>
        public void InputRange2Vrms_Click(object sender, RoutedEventArgs e)
        {
            if (this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor)
            {
                return;
            }
            this.mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(InputRange2Vrms_JogdialRotationChanged);
            this.InputRangeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Item picker over the 2 Vrms enum, started at the current InputRange2Vrms index.
        /// </summary>
        public async void InputRange2Vrms_RightTapped(object sender, RoutedEventArgs e)
        {
            if (this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor)
            {
                return;
            }

            using (UctlChSettingSelectItem ucUctlChSettingSelectItem = new UctlChSettingSelectItem(this.mainVM))
            {
                UctlChSettingSelectItem.Result r = await ucUctlChSettingSelectItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleInputRange_"), typeof(ModuleRA30_104Channel.InputRange2VrmsEnum), (int)this.InputRange2Vrms);

                if (r.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    this.SendCmdInputRange((ModuleRA30_104Channel.InputRangeEnum)r.SelectIndex);
                }
            }
        }

        /// <summary>
        /// Detaches the 2 Vrms range jog handler and clears the shared range border.
        /// </summary>
        public void InputRange2Vrms_LostFocus(object sender, RoutedEventArgs e)
        {
            this.mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(InputRange2Vrms_JogdialRotationChanged);
            this.InputRangeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// Same reversed, clamped 0..5 stepping as the 0.5 Vrms handler, starting from
        /// InputRange2Vrms.
        /// </summary>
        private async void InputRange2Vrms_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            int indexMaxLimit = 5;

            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {

                int newValue = (int)this.InputRange2Vrms;
                newValue -= e.Delta;
                if (newValue < 0)
                {
                    newValue = 0;
                }
                else if (newValue > indexMaxLimit)
                {
                    newValue = indexMaxLimit;
                }

                SendCmdInputRange((ModuleRA30_104Channel.InputRangeEnum)newValue);
            });
        }

        /// <summary>
        /// Takes CAL in device sign and compares it with the channel model; sends it as field 7,
        /// e.g. "1,3,,,,,1,,,".
        /// </summary>
        public async void SendCmdCAL(ModuleRA30_104Channel.CALEnum cal)
        {
            ModuleRA30_104Channel channel = this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo] as ModuleRA30_104Channel;

            if (channel.CAL != cal)
            {
                var retResult = await this.mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M04, "" + (this.slotNo + 1) + "," + (this.chNo + 1) + ",,,,,"
                    + (int)cal + ",,,");
                // On any reply other than ACK, the displayed CAL is reloaded from the channel
                // model, undoing the optimistic write made in ExecuteChangeCal.
                if (retResult.Ret != CmdResult.Result.ACK)
                {
                    this.CAL = channel.CAL;
                }
            }
        }

        /// <summary>
        /// Created once on first access and then reused; the parameter is the CAL name "Plus",
        /// "Minus" or "OFF".
        /// </summary>
        public DelegateCommand<string> ChangeAnnotationType
        {
            get
            {
                return _ChangeCal ?? (_ChangeCal = new DelegateCommand<string>((cal) => this.ExecuteChangeCal(cal)));
            }
        }
        private DelegateCommand<string> _ChangeCal;

        /// <summary>
        /// Sets the displayed CAL at once, then sends the device-sign value: under WaveInversion
        /// Plus and Minus are swapped before sending, OFF never is. Any other string does nothing.
        /// Example: inversion on, "Plus" shows Plus and sends Minus.
        /// </summary>
        private void ExecuteChangeCal(string cal)
        {
            switch ((bool)(this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo] as ModuleRA30_104Channel).WaveInversion)
            {
                case true:
                    switch (cal)
                    {
                        case "Plus":
                            this.CAL = ModuleRA30_104Channel.CALEnum.Plus;
                            this.SendCmdCAL( ModuleRA30_104Channel.CALEnum.Minus);
                            break;
                        case "Minus":
                            this.CAL = ModuleRA30_104Channel.CALEnum.Minus;
                            this.SendCmdCAL( ModuleRA30_104Channel.CALEnum.Plus);
                            break;
                        case "OFF":
                            this.CAL = ModuleRA30_104Channel.CALEnum.OFF;
                            this.SendCmdCAL(ModuleRA30_104Channel.CALEnum.OFF);
                            break;
                    }
                    break;
                case false:
                    switch (cal)
                    {
                        case "Plus":
                            this.CAL = ModuleRA30_104Channel.CALEnum.Plus;
                            this.SendCmdCAL( ModuleRA30_104Channel.CALEnum.Plus);
                            break;
                        case "Minus":
                            this.CAL = ModuleRA30_104Channel.CALEnum.Minus;
                            this.SendCmdCAL( ModuleRA30_104Channel.CALEnum.Minus);
                            break;
                        case "OFF":
                            this.CAL = ModuleRA30_104Channel.CALEnum.OFF;
                            this.SendCmdCAL(ModuleRA30_104Channel.CALEnum.OFF);
                            break;
                    }
                    break;
            }


        }

        /// <summary>
        /// Sends the raw CAL value as field 8, e.g. 500 gives "1,3,,,,,,500,,"; skipped when it
        /// equals BaseCALValue.
        /// </summary>
        public async void SendCmdCALValue(int calValue)
        {
            if (this.BaseCALValue != calValue)
            {
                var retResult = await this.mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M04, "" + (this.slotNo + 1) + "," + (this.chNo + 1) + ",,,,,,"
                    + calValue + ",,");
            }
        }

        /// <summary>
        /// Focus and jog routing for the CAL value field; it has no item picker, only the numeric
        /// input panel.
        /// </summary>
        public void CALValue_Click(object sender, RoutedEventArgs e)
        {
            if (this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor)
            {
                return;
            }
            this.mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(CALValue_JogdialRotationChanged);
            this.CALValueBorderBrush = Constant.ForcusBorderColorBrush;
        }
        /// <summary>
        /// Detaches the CAL value jog handler and clears its focus border.
        /// </summary>
        public void CALValue_LostFocus(object sender, RoutedEventArgs e)
        {
            this.mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(CALValue_JogdialRotationChanged);
            this.CALValueBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void CALValue_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (this.CALValueBorderBrush != Constant.ForcusBorderColorBrush)
            {
                this.CALValueBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void CALValue_PointerExited(object sender, RoutedEventArgs e)
        {
            if (this.CALValueBorderBrush != Constant.ForcusBorderColorBrush)
            {
                this.CALValueBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Steps the raw CAL value by the delta, times 100 in coarse mode, then clamps to 1..9999.
        /// Example: 50 with delta -1 in coarse mode gives -50, clamped to 1.
        /// </summary>
        private async void CALValue_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int newValue = this.BaseCALValue;
                int coeff = 1;
                if (e.Mode == JogdialMode.CoarseAdjustment) { coeff = 100; }
                newValue += e.Delta * coeff;
                if (newValue < 1)
                {
                    newValue = 1;
                }
                else if (newValue > 9999)
                {
                    newValue = 9999;
                }

                SendCmdCALValue(newValue);
            });
        }

        /// <summary>
        /// Shows the number panel in converted units. Without conversion it takes integers with the
        /// limits cast to Int32; with conversion it takes doubles with four decimals. The entry is
        /// then turned back into a raw value.
        /// </summary>
        public async void CALValue_RightTapped(object sender, RoutedEventArgs e)
        {
            if (this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor)
            {
                return;
            }

            using (UctlInputValuePanel ucInputValuePanel = new UctlInputValuePanel(mainVM))
            {
                // Start value and limits come from the channel's converted values, so the panel
                // shows the same units the user sees.
                object inputValue = (object)(this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo] as ModuleRA30_104Channel).GetCALValue();
                object upperLimit = (object)(this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo] as ModuleRA30_104Channel).CalValueUpperLimit;
                object lowerLimit = (object)(this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo] as ModuleRA30_104Channel).CalValueLowerLimit;
                if (this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.None)
                {
                    ucInputValuePanel.InputValueType = UctlInputValuePanel.InputValueTypeEnum.Int32;
                    upperLimit = (object)(Int32)(this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo] as ModuleRA30_104Channel).CalValueUpperLimit;
                    lowerLimit = (object)(Int32)(this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo] as ModuleRA30_104Channel).CalValueLowerLimit;
                }
                else
                {
                    ucInputValuePanel.InputValueType = UctlInputValuePanel.InputValueTypeEnum.Double;
                    ucInputValuePanel.DecimalPlace = 4;
                }
                ucInputValuePanel.SIPrefixes = this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo].ValueSIPrefixes;

                UctlInputValuePanel.Result r = await ucInputValuePanel.ShowInputValuePanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("CALValue_"), ResourceLoader.GetForViewIndependentUse().GetString("CALValueDescription"), inputValue, upperLimit, lowerLimit);

                if (r.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
                {
                    await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {

                        int calValue;
                        if (this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.None)
                        {
                            // The entry is divided by the conversion gain and truncated toward
                            // zero as a decimal. Example: 250 with gain 2 gives 125; 251 gives
                            // 125.5, truncated to 125.
                            calValue = (Int32)Math.Truncate((decimal)(Int32)r.InputValue / (decimal)this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo].ConversionSetting.GetGain());
                        }
                        else
                        {
                            calValue = (Int32)Math.Truncate((decimal)(Double)r.InputValue / (decimal)this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo].ConversionSetting.GetGain());
                        }
                        SendCmdCALValue(calValue);

                    });
                }
            }
        }

        /// <summary>
        /// The argument is in display sign. It is multiplied by -1 again when inversion is on, so
        /// the device gets its own sign. RFine is field 9: "1,3,,,,,,,-12.5,". The double is
        /// formatted with the invariant culture.
        /// </summary>
        public async void SendCmdRFine(double rFine)
        {
            ModuleRA30_104Channel channel = this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo] as ModuleRA30_104Channel;

            // BaseRFine and the argument are both in display sign, so the skip check compares like
            // with like.
            if (this.BaseRFine != rFine)
            {
                var retResult = await this.mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M04, "" + (this.slotNo + 1) + "," + (this.chNo + 1) + ",,,,,,,"
                    + ((double)(rFine * (channel.WaveInversion ? -1 : +1))).ToString(CultureInfo.InvariantCulture) + ",");
            }
        }

        /// <summary>
        /// Focus and jog routing for the RFine field.
        /// </summary>
        public void RFine_Click(object sender, RoutedEventArgs e)
        {
            if (this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor)
            {
                return;
            }

            this.mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(RFine_JogdialRotationChanged);
            this.RFineBorderBrush = Constant.ForcusBorderColorBrush;
        }


        /// <summary>
        /// Detaches the RFine jog handler and clears its focus border.
        /// </summary>
        public void RFine_LostFocus(object sender, RoutedEventArgs e)
        {
            this.mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(RFine_JogdialRotationChanged);
            this.RFineBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void RFine_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (this.RFineBorderBrush != Constant.ForcusBorderColorBrush)
            {
                this.RFineBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void RFine_PointerExited(object sender, RoutedEventArgs e)
        {
            if (this.RFineBorderBrush != Constant.ForcusBorderColorBrush)
            {
                this.RFineBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// The step size depends on the current range and bridge voltage, has a floor of 0.1, and
        /// is 100 times larger in coarse mode. The result is clamped to the BaseRFine limits and
        /// then rounded by Utility.RoundNum before sending.
        /// </summary>
        private async void RFine_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                double newValue = this.BaseRFine;
                // The table is indexed by InputRange + BV × 6, six ranges per BV; InputRange 2
                // with BV 1 reads entry 8.
                double oneStepValue = ModuleRA30_104Channel.RFineOneStepValue[(int)(this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo] as ModuleRA30_104Channel).InputRange + (int)this.BV * 6];
                if (oneStepValue < 0.1) oneStepValue = 0.1;
                double coeff = oneStepValue;
                if (e.Mode == JogdialMode.CoarseAdjustment) { coeff = oneStepValue * 100; }
                // Example: BaseRFine 10.0, step 0.5, delta +3 fine gives 11.5; coarse gives 10 +
                // 150 = 160 before the clamp.
                newValue += e.Delta * coeff;
                if (newValue < ModuleRA30_104Channel.BaseRFineLowerLimit)
                {
                    newValue = ModuleRA30_104Channel.BaseRFineLowerLimit;
                }
                else if (newValue > ModuleRA30_104Channel.BaseRFineUpperLimit)
                {
                    newValue = ModuleRA30_104Channel.BaseRFineUpperLimit;
                }

                newValue = Utility.RoundNum(newValue, oneStepValue, e.Delta);
                SendCmdRFine(newValue);
            });
        }

        /// <summary>
        /// Number panel in converted units: one decimal without conversion, four with it. The
        /// limits come from the channel's RFine limits.
        /// </summary>
        public async void RFine_RightTapped(object sender, RoutedEventArgs e)
        {
            if (this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor)
            {
                return;
            }

            using (UctlInputValuePanel ucInputValuePanel = new UctlInputValuePanel(this.mainVM))
            {
                if (this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo].ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.None)
                {
                    ucInputValuePanel.DecimalPlace = 1;
                }
                else
                {
                    ucInputValuePanel.DecimalPlace = 4;
                }
                ucInputValuePanel.SIPrefixes = this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo].ValueSIPrefixes;

                UctlInputValuePanel.Result r = await ucInputValuePanel.ShowInputValuePanelAsync("R-FINE", ResourceLoader.GetForViewIndependentUse().GetString("RFineDescription"), (this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo] as ModuleRA30_104Channel).GetRFine(), (this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo] as ModuleRA30_104Channel).RFineUpperLimit, (this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo] as ModuleRA30_104Channel).RFineLowerLimit);

                if (r.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
                {
                    await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        // Divides by the gain, then truncates toward zero to one decimal: 12.37
                        // gives 123.7, then 123, then 12.3; -12.37 gives -12.3. The value stays in
                        // display sign; SendCmdRFine applies the inversion.
                        double rFineValue = (Double)(Math.Truncate((decimal)(Double)r.InputValue / (decimal)this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo].ConversionSetting.GetGain() * 10) / 10);

                        SendCmdRFine(rFineValue);
                    });
                }
            }
        }

        /// <summary>
        /// Sends the filter as field 6, e.g. "1,3,,,,2,,,,"; skipped when it equals the displayed
        /// LowpassFilter.
        /// </summary>
        public async void SendCmdLowpassFilterChange(ModuleRA30_104Channel.LowpassFilterEnum lowpassFilter)
        {
            if (this.LowpassFilter != lowpassFilter)
            {
                var retResult = await this.mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M04, "" + (this.slotNo + 1) + "," + (this.chNo + 1) + ",,,,"
                    + (int)lowpassFilter + ",,,,");
            }
        }

        /// <summary>
        /// Focus and jog routing for the filter field; the border brush is FilterBorderBrush.
        /// </summary>
        public void LowpassFilter_Click(object sender, RoutedEventArgs e)
        {
            if (this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor)
            {
                return;
            }

            this.mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(LowpassFilter_JogdialRotationChanged);
            this.FilterBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Item picker over LowpassFilterEnum; only OK sends.
        /// </summary>
        public async void LowpassFilter_RightTapped(object sender, RoutedEventArgs e)
        {
            if (this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor)
            {
                return;
            }

            using (UctlChSettingSelectItem ucUctlChSettingSelectItem = new UctlChSettingSelectItem(this.mainVM))
            {
                UctlChSettingSelectItem.Result r = await ucUctlChSettingSelectItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("LPF_"), typeof(ModuleRA30_104Channel.LowpassFilterEnum), (int)this.LowpassFilter);

                if (r.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    this.SendCmdLowpassFilterChange((ModuleRA30_104Channel.LowpassFilterEnum)r.SelectIndex);
                }
            }
        }

        /// <summary>
        /// Detaches the filter jog handler and clears its focus border.
        /// </summary>
        public void LowpassFilter_LostFocus(object sender, RoutedEventArgs e)
        {
            this.mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(LowpassFilter_JogdialRotationChanged);
            this.FilterBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void LowpassFilter_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (this.FilterBorderBrush != Constant.ForcusBorderColorBrush)
            {
                this.FilterBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void LowpassFilter_PointerExited(object sender, RoutedEventArgs e)
        {
            if (this.FilterBorderBrush != Constant.ForcusBorderColorBrush)
            {
                this.FilterBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Maps enum values to dial positions with 5 − v, keeping 0 at position 0, so the dial
        /// walks the enum in the order 0, 4, 3, 2, 1. Position is clamped to 0..4 and mapped back.
        /// Example: value 4 is position 1; delta +1 gives position 2, sent as value 3.
        /// </summary>
        private async void LowpassFilter_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {

                int indexMaxLimit = 4;

                int newValue = (int)this.LowpassFilter;
                if (newValue != 0)
                {
                    newValue = 5 - newValue;
                }
                newValue += e.Delta;
                if (newValue < 0)
                {
                    newValue = 0;
                }
                else if (newValue > indexMaxLimit)
                {
                    newValue = indexMaxLimit;
                }
                if (newValue != 0)
                {
                    newValue = 5 - newValue;
                }

                SendCmdLowpassFilterChange((ModuleRA30_104Channel.LowpassFilterEnum)newValue);
            });
        }

        /// <summary>
        /// Runs only in Monitor state and only when no BAL or bridge run is pending; ExecFlag stays
        /// set until the E22 reply handler clears it.
        /// </summary>
        public async void ExecuteBAL()
        {
            if (this.mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor)
            {
                if (!ExecFlag)
                {
                    ExecFlag = true;
                    await SendCmdExecBAL();
                }
            }
        }
        /// <summary>
        /// The reply handler is attached before the command is sent, so a fast reply is not missed.
        /// The third SendCmdRet argument, 300000, is passed with this command only.
        /// </summary>
        public async Task SendCmdExecBAL()
        {
            this.mainVM.MainControl.ComRACentral.ComResE22Recieved += ComRACentral_ComResE22Recieved;
            await this.mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.E22, "" + (this.slotNo + 1) + "," + (this.chNo + 1), 300000);
        }
        /// <summary>
        /// Detaches itself on the UI thread, then on NAK shows the channel error dialog. ExecFlag
        /// is cleared after every reply, NAK or not.
        /// </summary>
        private async void ComRACentral_ComResE22Recieved(object sender, RecieveCmdResponseEventArgs e)
        {
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                this.mainVM.MainControl.ComRACentral.ComResE22Recieved -= ComRACentral_ComResE22Recieved;
            });

            if (e.Ret == RecieveCmdResponseEventArgs.Result.NAK)
            {
                // Waits 200 ms before reading the execution result status, and shows the dialog
                // only if that status reports a BAL result.
                await System.Threading.Tasks.Task.Delay(200);
                if (this.mainVM.MainControl.RA3100.RA3100Status.ModuleExeResultStatus.ResultType == (int)ModuleExecutionResultStatus.ResultTypeEnum.BAL)
                {
                    UctlModuleExeErrDialogBox dialogBox = null;
                    string errString = "";
                    this.mainVM.MainControl.RA3100.RA3100Status.ModuleExeResultStatus.GetStringErrorCH(ref errString);

                    // The dialog is created on the UI thread, but shown and disposed after the
                    // dispatcher call has finished.
                    await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        dialogBox = new UctlModuleExeErrDialogBox(this.mainVM);
                    });
                    await dialogBox.ShowDialogAsync("BAL", ResourceLoader.GetForViewIndependentUse().GetString("FailedExecute"), errString);

                    dialogBox.Dispose();
                    dialogBox = null;
                    errString = null;
                }
            }

            this.ExecFlag = false;
        }

        /// <summary>
        /// Bridge check counterpart of ExecuteBAL; it shares ExecFlag, so a pending BAL also blocks
        /// it.
        /// </summary>
        public async void ExecuteBridge()
        {
            if (this.mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor)
            {
                if (!ExecFlag)
                {
                    ExecFlag = true;
                    await SendCmdExecBridge();
                }
            }
        }
        /// <summary>
        /// Attaches the E23 reply handler before sending, as SendCmdExecBAL does for E22.
        /// </summary>
        public async Task SendCmdExecBridge()
        {
            this.mainVM.MainControl.ComRACentral.ComResE23Recieved += ComRACentral_ComResE23Recieved;
            await this.mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.E23, "" + (this.slotNo + 1) + "," + (this.chNo + 1), 300000);
        }
        /// <summary>
        /// Same flow as the E22 handler, but the error dialog appears only when the result status
        /// reports BridgeCheck.
        /// </summary>
        private async void ComRACentral_ComResE23Recieved(object sender, RecieveCmdResponseEventArgs e)
        {
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                this.mainVM.MainControl.ComRACentral.ComResE23Recieved -= ComRACentral_ComResE23Recieved;
            });

            if (e.Ret == RecieveCmdResponseEventArgs.Result.NAK)
            {
                await System.Threading.Tasks.Task.Delay(200);
                if (this.mainVM.MainControl.RA3100.RA3100Status.ModuleExeResultStatus.ResultType == (int)ModuleExecutionResultStatus.ResultTypeEnum.BridgeCheck)
                {
                    UctlModuleExeErrDialogBox dialogBox = null;
                    string errString = "";
                    this.mainVM.MainControl.RA3100.RA3100Status.ModuleExeResultStatus.GetStringErrorCH(ref errString);

                    await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        dialogBox = new UctlModuleExeErrDialogBox(this.mainVM);
                    });
                    await dialogBox.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Bridge_"), ResourceLoader.GetForViewIndependentUse().GetString("ErrorHasBeenDetected"), errString);

                    dialogBox.Dispose();
                    dialogBox = null;
                    errString = null;
                }
            }

            this.ExecFlag = false;
        }

        /// <summary>
        /// Called from the constructor and on every GUIDisplayState change; in any state other than
        /// Monitor the bound controls are disabled.
        /// </summary>
        private void UpdateEnabled()
        {
            this.Enabled = (this.mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor);
        }
    }
}
