/*
 * Mirrors one slot's RA30-112 module settings into bindable properties for a channel-settings
 * panel, and turns user input into M12 commands to the central unit. Values flow one way: the
 * constructor and SetSetting copy them from the slot's module, while clicks, jogdial turns and the
 * right-tap selection panel only send commands and never write the mirrored properties themselves.
 * The new values appear when ComRACentral raises ModuleParamChanged and SetSetting re-reads the
 * module, which happens only in live mode. Dispatcher must be assigned before any event arrives,
 * and Dispose must be called to detach the handlers the constructor added.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Omniace.Modules;
using static Omniace.Modules.ModuleRA30_112;
using Constant = Omniace.Models.Constant;
using Omniace.UserControls;
using System;
using System.ComponentModel;
using Windows.ApplicationModel.Resources;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;

namespace Omniace.ViewModels
{
    public class UctlChSettingRA30_112ViewModel : Prism.Windows.Mvvm.ViewModelBase
    {
        /// <summary>
        /// Backing fields for the mirrored module values; the public properties raise change
        /// notification through SetProperty.
        /// </summary>
        private FilterEnum _Filter;
        private ACStrainEnum _ACStrain;
        private bool _MemoryTriggerExternalTrig;
        private bool _StartTriggerExternalTrig;
        private TriggerInputOutputEnum _TriggerInputOutput;
        private bool _Enabled;
        private OSC_Ext2Enum _OSC_Ext2;
        private TRIG_Ext1Enum _TRIG_Ext1;
        private int _Ext1Pattern;
        private int _Ext2Pattern;
        private bool _SettingEnable;

        /// <summary>
        /// Source of the display state and of the command channel; its PropertyChanged event is
        /// subscribed in the constructor and released in Dispose.
        /// </summary>
        private MainPageViewModel mainVM;
        /// <summary>
        /// Device model chosen once in the constructor: the playback copy when the playback button
        /// is checked, otherwise the live one.
        /// </summary>
        RA3100Structure RA3100;
        /// <summary>
        /// Zero-based slot index used to index RA3100.Slot; commands send slotNo + 1.
        /// </summary>
        int slotNo;

        /// <summary>
        /// Every asynchronous handler marshals its work through this dispatcher, so it has to be
        /// set before PropertyChanged, ModuleParamChanged or a jogdial event can arrive.
        /// </summary>
        public CoreDispatcher Dispatcher { get; set; }

        /// <summary>
        /// Mirrors module.Filter; assigning it only updates the view and sends nothing to the
        /// device.
        /// </summary>
        public FilterEnum Filter
        {
            get { return _Filter; }
            set { SetProperty(ref _Filter, value); }
        }
        public ACStrainEnum ACStrain
        {
            get { return _ACStrain; }
            set { SetProperty(ref _ACStrain, value); }
        }
        public bool MemoryTriggerExternalTrig
        {
            get { return _MemoryTriggerExternalTrig; }
            set { SetProperty(ref _MemoryTriggerExternalTrig, value); }
        }
        public bool StartTriggerExternalTrig
        {
            get { return _StartTriggerExternalTrig; }
            set { SetProperty(ref _StartTriggerExternalTrig, value); }
        }
        public TriggerInputOutputEnum TriggerInputOutput
        {
            get { return _TriggerInputOutput; }
            set { SetProperty(ref _TriggerInputOutput, value); }
        }
        /// <summary>
        /// True only while the GUI is in Monitor state; recomputed by UpdateEnabled.
        /// </summary>
        public bool Enabled
        {
            get { return _Enabled; }
            set { SetProperty(ref _Enabled, value); }
        }
        public OSC_Ext2Enum OSC_Ext2
        {
            get { return _OSC_Ext2; }
            set { SetProperty(ref _OSC_Ext2, value); }
        }
        public TRIG_Ext1Enum TRIG_Ext1
        {
            get { return _TRIG_Ext1; }
            set { SetProperty(ref _TRIG_Ext1, value); }
        }
        /// <summary>
        /// Mirror of the module's pattern value; the Ext dialogs read the pattern from the module
        /// directly rather than from here.
        /// </summary>
        public int Ext1Pattern
        {
            get { return _Ext1Pattern; }
            set { SetProperty(ref _Ext1Pattern, value); }
        }
        public int Ext2Pattern
        {
            get { return _Ext2Pattern; }
            set { SetProperty(ref _Ext2Pattern, value); }
        }
        /// <summary>
        /// Each editable item has a border brush with three states: unfocused, pointer-over and
        /// focused. The focused brush is set by Click and cleared only by LostFocus, and the
        /// pointer handlers leave it alone.
        /// </summary>
        private SolidColorBrush _FilterBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush FilterBorderBrush
        {
            get { return _FilterBorderBrush; }
            set { SetProperty(ref _FilterBorderBrush, value); }
        }
        private SolidColorBrush _ACStrainBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush ACStrainBorderBrush
        {
            get { return _ACStrainBorderBrush; }
            set { SetProperty(ref _ACStrainBorderBrush, value); }
        }
        private SolidColorBrush _ACStrainClockOutputBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush ACStrainClockOutputBorderBrush
        {
            get { return _ACStrainClockOutputBorderBrush; }
            set { SetProperty(ref _ACStrainClockOutputBorderBrush, value); }
        }
        private SolidColorBrush _TriggerOutputBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush TriggerOutputBorderBrush
        {
            get { return _TriggerOutputBorderBrush; }
            set { SetProperty(ref _TriggerOutputBorderBrush, value); }
        }
        private SolidColorBrush _OSC_Ext2BorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush OSC_Ext2BorderBrush
        {
            get { return _OSC_Ext2BorderBrush; }
            set { SetProperty(ref _OSC_Ext2BorderBrush, value); }
        }
        private SolidColorBrush _TRIG_Ext1BorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush TRIG_Ext1BorderBrush
        {
            get { return _TRIG_Ext1BorderBrush; }
            set { SetProperty(ref _TRIG_Ext1BorderBrush, value); }
        }
        private SolidColorBrush _Ext1BorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush Ext1BorderBrush
        {
            get { return _Ext1BorderBrush; }
            set { SetProperty(ref _Ext1BorderBrush, value); }
        }
        private SolidColorBrush _Ext2BorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush Ext2BorderBrush
        {
            get { return _Ext2BorderBrush; }
            set { SetProperty(ref _Ext2BorderBrush, value); }
        }
        /// <summary>
        /// Set true when the slot reports an inserted module; otherwise the constructor sets it
        /// false, or leaves it at its default on the early return.
        /// </summary>
        public bool SettingEnable
        {
            get { return _SettingEnable; }
            set { SetProperty(ref _SettingEnable, value); }
        }
        /// <summary>
        /// Message for the unsupported case, chosen in the constructor from the slot's FPGA status
        /// and module name.
        /// </summary>
        private string _NotSupportedText = "";
        public string NotSupportedText
        {
            get { return _NotSupportedText; }
            set { SetProperty(ref _NotSupportedText, value); }
        }

        /// <summary>
        /// Picks the data source, subscribes to events, decides whether settings can be edited,
        /// then loads the current values.
        /// </summary>
        public UctlChSettingRA30_112ViewModel(MainPageViewModel mainPageViewModel, int slotNo)
        {
            mainVM = mainPageViewModel;
            mainVM.PropertyChanged += MainVM_PropertyChanged;
            // In playback mode the model is the playback copy, and ModuleParamChanged is not
            // subscribed, so the properties keep the values read at construction.
            if (mainVM.SaiseiBtnChecked)
            {
                RA3100 = mainVM.MainControl.RA3100ForSaisei;
            }
            else
            {
                RA3100 = mainVM.MainControl.RA3100;
                mainVM.MainControl.ComRACentral.ModuleParamChanged += ComRACentral_ModuleParamChanged;
            }
            this.slotNo = slotNo;
            // Both Inserted and NewInserted count as usable slots.
            if (RA3100.Slot[slotNo].Status == Slot.SlotStatus.Inserted || RA3100.Slot[slotNo].Status == Slot.SlotStatus.NewInserted)
            {
                SettingEnable = true;
            }
            else
            {
                // An outdated FPGA, major or minor, selects the module-update message; any other
                // status selects the general update message.
                if (RA3100.Slot[slotNo].FPGAStatus == Slot.FPGASupportStatus.MajorVerOld || RA3100.Slot[slotNo].FPGAStatus == Slot.FPGASupportStatus.MinorVerOld)
                {
                    NotSupportedText = ResourceLoader.GetForViewIndependentUse().GetString("NeedsModuleUpdate");
                }
                else
                {
                    NotSupportedText = ResourceLoader.GetForViewIndependentUse().GetString("NeedsUpdate");
                }
                // Constant.SlotNum - 1 is the last slot index. An RA30-112 anywhere else overrides
                // the message and returns at once, so SettingEnable keeps its default and neither
                // SetSetting nor UpdateEnabled runs: every mirrored value stays at its default.
                if (slotNo != Constant.SlotNum - 1 && RA3100.Slot[slotNo].Module.Name == "RA30-112")
                {
                    NotSupportedText = ResourceLoader.GetForViewIndependentUse().GetString("NotInsertedSlot9"); // RA30-112はSlot9のみサポート
                    return;
                } else
                {
                    // Any other unusable slot still falls through and loads its values below, but
                    // with editing disabled.
                    SettingEnable = false;
                }
            }
            // Values are loaded before Enabled is computed; both run on the constructing thread,
            // without the dispatcher.
            SetSetting();
            UpdateEnabled();
        }

        /// <summary>
        /// ポップアウトを閉じたときに実行
        /// </summary>
        public void Dispose()
        {
            // Each detach is guarded by null checks along the chain. Removing the
            // ModuleParamChanged handler is harmless in playback mode even though it was never
            // added, because removing an absent delegate from a C# event does nothing.
            if (mainVM != null)
            {
                mainVM.PropertyChanged -= MainVM_PropertyChanged;
            }
            if (mainVM != null && mainVM.MainControl != null && mainVM.MainControl.ComRACentral != null)
            {
                mainVM.MainControl.ComRACentral.ModuleParamChanged -= ComRACentral_ModuleParamChanged;
            }
        }

        /// <summary>
        /// Only GUIDisplayState changes matter here. The update is queued on the dispatcher so that
        /// Enabled changes, and the view is notified, on that thread.
        /// </summary>
        private async void MainVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "GUIDisplayState":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => UpdateEnabled());
                    break;
            }
        }

        /// <summary>
        /// Fired when the device reports changed module parameters; re-reading the module on the
        /// dispatcher is how sent commands become visible in the properties.
        /// </summary>
        private async void ComRACentral_ModuleParamChanged(object sender, EventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => SetSetting());
        }

        /// <summary>
        /// Requires the slot's module to be a ModuleRA30_112; the as cast yields null for any other
        /// type. MemoryTriggerExternalTrig, StartTriggerExternalTrig and Enabled are not touched
        /// here.
        /// </summary>
        private void SetSetting()
        {
            var module = RA3100.Slot[slotNo].Module as ModuleRA30_112;
            Filter = module.Filter;
            ACStrain = module.ACStrain;
            TriggerInputOutput = module.TriggerInputOutput;
            OSC_Ext2 = module.OSC_Ext2;
            TRIG_Ext1 = module.TRIG_Ext1;
            Ext1Pattern = module.Ext1Pattern;
            Ext2Pattern = module.Ext2Pattern;
        }

        // コマンド送信
        /// <summary>
        /// Filter変更
        /// </summary>
        /// <param name="filter"></param>
        public async void SendCmdFilterChange(FilterEnum filter)
        {
            if (Filter != filter)
            {
                var ret = (await mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M12, (slotNo + 1).ToString() + "," + ((int)filter).ToString() + ",,,,,,")).Ret;
            }
        }
        /// <summary>
        /// Focusing the item by click attaches this item's jogdial handler to the live device
        /// model, mainVM.MainControl.RA3100, even in playback mode, and shows the focused border.
        /// </summary>
        public void Filter_Click(object sender, RoutedEventArgs e)
        {
            // MonitorモードでのみJogdialでパラメータ変更できる
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor)
                return;

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Filter_JogdialRotationChanged);
            FilterBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Opens the selection list preset to the current value. Like Click, it only works in
        /// Monitor state.
        /// </summary>
        public async void Filter_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor)
                return;

            UctlChSettingSelectItem.Result ret;
            // The selection panel is disposed as soon as the awaited result is in hand, before any
            // command is sent.
            using (var uctlChSettingSelectItem = new UctlChSettingSelectItem(mainVM))
            {
                ret = await uctlChSettingSelectItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ResponseSpeed_"), typeof(FilterEnum), (int)Filter);
            }

            // OK is a confirmed selection. SelectIndex is cast straight to the enum,
            // so the order of the list items must match the enum's numeric values.
            if (ret.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                SendCmdFilterChange((FilterEnum)ret.SelectIndex);
            }
        }
        /// <summary>
        /// Detaches the jogdial handler added by Filter_Click and clears the focused border, so the
        /// jogdial stops driving this item.
        /// </summary>
        public void Filter_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Filter_JogdialRotationChanged);
            FilterBorderBrush = Constant.UnForcusBorderColorBrush;
        }
        /// <summary>
        /// The focused border has priority: hovering over a focused item does not replace it with
        /// the pointer-over brush.
        /// </summary>
        public void Filter_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (FilterBorderBrush != Constant.ForcusBorderColorBrush)
            {
                FilterBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }
        /// <summary>
        /// Restores the unfocused brush only when the item is not focused, so leaving a focused
        /// item keeps it highlighted.
        /// </summary>
        public void Filter_PointerExited(object sender, RoutedEventArgs e)
        {
            if (FilterBorderBrush != Constant.ForcusBorderColorBrush)
            {
                FilterBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }
        /// <summary>
        /// Runs only in non-Record states; since the handler is attached only from Monitor state,
        /// that is normally where it fires.
        /// </summary>
        private async void Filter_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                return;

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // The step is taken from the mirrored value, which moves only after
                // ModuleParamChanged, so several fast turns before the device answers all count
                // from the same base. Here Delta is subtracted, unlike the other items, and the
                // result is clamped to 0..2. For example, Filter 1 with Delta +1 gives 0, and
                // Filter 1 with Delta -3 gives 4, clamped to 2.
                var filter = (int)Filter;
                filter -= e.Delta;
                if (filter < 0)
                {
                    filter = 0;
                }
                else if (filter > 2)
                {
                    filter = 2;
                }
                // At a clamped edge the value equals Filter, so SendCmdFilterChange sends nothing.
                SendCmdFilterChange((FilterEnum)filter);
            });
        }
        /// <summary>
        /// Same M12 layout as the filter command, but the value goes in field 6. For example,
        /// slotNo 0 and value 1 give "1,,,,,,1,".
        /// </summary>
        public async void SendCmdACStrainChange(ACStrainEnum acStrain)
        {
            if (ACStrain != acStrain)
            {
                var ret = (await mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M12, (slotNo + 1).ToString() + ",,,,,,"
                        + ((int)acStrain).ToString() + ",")).Ret;
            }
        }
        /// <summary>
        /// Focuses the item for jogdial editing; Monitor state only.
        /// </summary>
        public void ACStrain_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor)
                return;

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(ACStrain_JogdialRotationChanged);
            ACStrainBorderBrush = Constant.ForcusBorderColorBrush;
        }
        /// <summary>
        /// Opens the selection list for ACStrainEnum, preset to the current value; an OK result is
        /// cast straight to the enum and sent.
        /// </summary>
        public async void ACStrain_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor)
                return;

            UctlChSettingSelectItem.Result ret;
            using (var uctlChSettingSelectItem = new UctlChSettingSelectItem(mainVM))
            {
                ret = await uctlChSettingSelectItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("OSC_"), typeof(ACStrainEnum), (int)ACStrain);
            }

            if (ret.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                SendCmdACStrainChange((ACStrainEnum)ret.SelectIndex);
            }
        }
        /// <summary>
        /// Undoes ACStrain_Click: it removes the jogdial subscription and clears the focus border.
        /// </summary>
        public void ACStrain_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(ACStrain_JogdialRotationChanged);
            ACStrainBorderBrush = Constant.UnForcusBorderColorBrush;
        }
        /// <summary>
        /// Hover highlighting is skipped while the item is focused.
        /// </summary>
        public void ACStrain_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (ACStrainBorderBrush != Constant.ForcusBorderColorBrush)
            {
                ACStrainBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }
        public void ACStrain_PointerExited(object sender, RoutedEventArgs e)
        {
            if (ACStrainBorderBrush != Constant.ForcusBorderColorBrush)
            {
                ACStrainBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }
        /// <summary>
        /// Ignored in Record state; otherwise the step is applied on the dispatcher.
        /// </summary>
        private async void ACStrain_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                return;

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // The local variable shadows the property, so this.ACStrain reads the property.
                // Delta is added and the result clamped to 0..1; for example, 0 with Delta +5
                // gives 1.
                var ACStrain = (int)this.ACStrain;
                ACStrain += e.Delta;
                if (ACStrain < 0)
                {
                    ACStrain = 0;
                }
                else if (ACStrain > 1)
                {
                    ACStrain = 1;
                }
                SendCmdACStrainChange((ACStrainEnum)ACStrain);
            });
        }
        /// <summary>
        /// The trigger input/output value goes in field 3. For example, slotNo 2 and value 2 give
        /// "3,,,2,,,,".
        /// </summary>
        public async void SendCmdTriggerInputOutputChange(TriggerInputOutputEnum triggerInputOutput)
        {
            if (TriggerInputOutput != triggerInputOutput)
            {
                var ret = (await mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M12, (slotNo + 1).ToString() + ",,," + ((int)triggerInputOutput).ToString() + ",,,,")).Ret;
            }
        }
        /// <summary>
        /// The view calls this item TriggerOutput, while the value it drives is TriggerInputOutput.
        /// </summary>
        public void TriggerOutput_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor)
                return;

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(TriggerOutput_JogdialRotationChanged);
            TriggerOutputBorderBrush = Constant.ForcusBorderColorBrush;
        }
        /// <summary>
        /// Opens the selection list for TriggerInputOutputEnum, preset to the current value; an OK
        /// result is cast straight to the enum and sent.
        /// </summary>
        public async void TriggerOutput_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor)
                return;

            UctlChSettingSelectItem.Result ret;
            using (var uctlChSettingSelectItem = new UctlChSettingSelectItem(mainVM))
            {
                ret = await uctlChSettingSelectItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("TRIG_"), typeof(TriggerInputOutputEnum), (int)TriggerInputOutput);
            }

            if (ret.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                SendCmdTriggerInputOutputChange((TriggerInputOutputEnum)ret.SelectIndex);
            }
        }
        /// <summary>
        /// Removes the jogdial handler added by TriggerOutput_Click and drops the focus border.
        /// </summary>
        public void TriggerOutput_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(TriggerOutput_JogdialRotationChanged);
            TriggerOutputBorderBrush = Constant.UnForcusBorderColorBrush;
        }
        public void TriggerOutput_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (TriggerOutputBorderBrush != Constant.ForcusBorderColorBrush)
            {
                TriggerOutputBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }
        public void TriggerOutput_PointerExited(object sender, RoutedEventArgs e)
        {
            if (TriggerOutputBorderBrush != Constant.ForcusBorderColorBrush)
            {
                TriggerOutputBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }
        /// <summary>
        /// Same jogdial pattern, but with three positions: Delta is added and the result clamped to
        /// 0..2. For example, 2 with Delta -1 gives 1.
        /// </summary>
        private async void TriggerOutput_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                return;

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                var TriggerOutput = (int)TriggerInputOutput;
                TriggerOutput += e.Delta;
                if (TriggerOutput < 0)
                {
                    TriggerOutput = 0;
                }
                else if (TriggerOutput > 2)
                {
                    TriggerOutput = 2;
                }
                SendCmdTriggerInputOutputChange((TriggerInputOutputEnum)TriggerOutput);
            });
        }
        /// <summary>
        /// The value goes in field 5. For example, slotNo 8 and value 1 give "9,,,,,1,,".
        /// </summary>
        public async void SendCmdOSC_Ext2Change(OSC_Ext2Enum osc_Ext2)
        {
            if (OSC_Ext2 != osc_Ext2)
            {
                var ret = (await mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M12, (slotNo + 1).ToString() + ",,,,," + ((int)osc_Ext2).ToString() + ",,")).Ret;
            }
        }
        /// <summary>
        /// Focuses the item for jogdial editing; Monitor state only.
        /// </summary>
        public void OSC_Ext2_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor)
                return;

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(OSC_Ext2_JogdialRotationChanged);
            OSC_Ext2BorderBrush = Constant.ForcusBorderColorBrush;
        }
        /// <summary>
        /// Opens the selection list for OSC_Ext2Enum, preset to the current value; an OK result is
        /// cast straight to the enum and sent.
        /// </summary>
        public async void OSC_Ext2_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor)
                return;

            UctlChSettingSelectItem.Result ret;
            using (var uctlChSettingSelectItem = new UctlChSettingSelectItem(mainVM))
            {
                ret = await uctlChSettingSelectItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("OSC_"), typeof(OSC_Ext2Enum), (int)OSC_Ext2);
            }

            if (ret.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                SendCmdOSC_Ext2Change((OSC_Ext2Enum)ret.SelectIndex);
            }
        }
        /// <summary>
        /// Detaches the jogdial handler and resets the border to unfocused.
        /// </summary>
        public void OSC_Ext2_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(OSC_Ext2_JogdialRotationChanged);
            OSC_Ext2BorderBrush = Constant.UnForcusBorderColorBrush;
        }
        public void OSC_Ext2_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (OSC_Ext2BorderBrush != Constant.ForcusBorderColorBrush)
            {
                OSC_Ext2BorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }
        public void OSC_Ext2_PointerExited(object sender, RoutedEventArgs e)
        {
            if (OSC_Ext2BorderBrush != Constant.ForcusBorderColorBrush)
            {
                OSC_Ext2BorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }
        /// <summary>
        /// Two positions: Delta is added and the result clamped to 0..1.
        /// </summary>
        private async void OSC_Ext2_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                return;

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // this.OSC_Ext2 reads the property, because the local variable has the same name.
                var OSC_Ext2 = (int)this.OSC_Ext2;
                OSC_Ext2 += e.Delta;
                if (OSC_Ext2 < 0)
                {
                    OSC_Ext2 = 0;
                }
                else if (OSC_Ext2 > 1)
                {
                    OSC_Ext2 = 1;
                }
                SendCmdOSC_Ext2Change((OSC_Ext2Enum)OSC_Ext2);
            });
        }
        /// <summary>
        /// The value goes in field 2. For example, slotNo 4 and value 0 give "5,,0,,,,,".
        /// </summary>
        public async void SendCmdTRIG_Ext1Change(TRIG_Ext1Enum trig_Ext1)
        {
            if (TRIG_Ext1 != trig_Ext1)
            {
                var ret = (await mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M12, (slotNo + 1).ToString() + ",,"
                        + ((int)trig_Ext1).ToString() + ",,,,,")).Ret;
            }
        }
        /// <summary>
        /// Focuses the item for jogdial editing; Monitor state only.
        /// </summary>
        public void TRIG_Ext1_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor)
                return;

            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(TRIG_Ext1_JogdialRotationChanged);
            TRIG_Ext1BorderBrush = Constant.ForcusBorderColorBrush;
        }
        /// <summary>
        /// Opens the selection list for TRIG_Ext1Enum, preset to the current value; an OK result is
        /// cast straight to the enum and sent.
        /// </summary>
        public async void TRIG_Ext1_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor)
                return;

            UctlChSettingSelectItem.Result ret;
            using (var uctlChSettingSelectItem = new UctlChSettingSelectItem(mainVM))
            {
                ret = await uctlChSettingSelectItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("TRIG_"), typeof(TRIG_Ext1Enum), (int)TRIG_Ext1);
            }

            if (ret.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                SendCmdTRIG_Ext1Change((TRIG_Ext1Enum)ret.SelectIndex);
            }
        }
        /// <summary>
        /// Detaches the jogdial handler and resets the border to unfocused.
        /// </summary>
        public void TRIG_Ext1_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(TRIG_Ext1_JogdialRotationChanged);
            TRIG_Ext1BorderBrush = Constant.UnForcusBorderColorBrush;
        }
        public void TRIG_Ext1_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (TRIG_Ext1BorderBrush != Constant.ForcusBorderColorBrush)
            {
                TRIG_Ext1BorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }
        public void TRIG_Ext1_PointerExited(object sender, RoutedEventArgs e)
        {
            if (TRIG_Ext1BorderBrush != Constant.ForcusBorderColorBrush)
            {
                TRIG_Ext1BorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }
        /// <summary>
        /// Two positions: Delta is added and the result clamped to 0..1. For example, 1 with Delta
        /// +1 stays 1, and no command is sent.
        /// </summary>
        private async void TRIG_Ext1_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                return;

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                var TRIG_Ext1 = (int)this.TRIG_Ext1;
                TRIG_Ext1 += e.Delta;
                if (TRIG_Ext1 < 0)
                {
                    TRIG_Ext1 = 0;
                }
                else if (TRIG_Ext1 > 1)
                {
                    TRIG_Ext1 = 1;
                }
                SendCmdTRIG_Ext1Change((TRIG_Ext1Enum)TRIG_Ext1);
            });
        }
        /// <summary>
        /// Unlike the other items there is no Monitor gate here: the dialog opens in every state,
        /// and flg tells it whether the GUI is in Monitor state.
        /// </summary>
        public void Ext1_Click(object sender, RoutedEventArgs e)
        {
            bool flg = false;
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor)
                flg = true;

            // The pattern passed to the dialog comes straight from the slot's module, not from the
            // Ext1Pattern property, and the dialog handles any change itself.
            var module = RA3100.Slot[slotNo].Module as ModuleRA30_112;

            var ext = new Omniace.UserControls.UctlChSettingRA30_112Ext(mainVM, UctlChSettingRA30_112ExtViewModel.ExtSelectEnum.Ext1, module.Ext1Pattern,flg,slotNo);
            ext.OpenDialog();
        }
        /// <summary>
        /// Right-taps from touch input are ignored; mouse and pen right-taps open the same dialog
        /// as a click.
        /// </summary>
        public void Ext1_RightTapped(object sender, RightTappedRoutedEventArgs e)
        {
            if (e.PointerDeviceType != Windows.Devices.Input.PointerDeviceType.Touch)
            {
                bool flg = false;
                if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor)
                    flg = true;

                var module = RA3100.Slot[slotNo].Module as ModuleRA30_112;

                var ext = new Omniace.UserControls.UctlChSettingRA30_112Ext(mainVM, UctlChSettingRA30_112ExtViewModel.ExtSelectEnum.Ext1, module.Ext1Pattern, flg, slotNo);
                ext.OpenDialog();
            }
        }
        /// <summary>
        /// Only the border is reset, because Ext1 never attaches a jogdial handler.
        /// </summary>
        public void Ext1_LostFocus(object sender, RoutedEventArgs e)
        {
            Ext1BorderBrush = Constant.UnForcusBorderColorBrush;
        }
        /// <summary>
        /// Hover highlighting is skipped while the border shows the focused brush.
        /// </summary>
        public void Ext1_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (Ext1BorderBrush != Constant.ForcusBorderColorBrush)
            {
                Ext1BorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }
        public void Ext1_PointerExited(object sender, RoutedEventArgs e)
        {
            if (Ext1BorderBrush != Constant.ForcusBorderColorBrush)
            {
                Ext1BorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }
        /// <summary>
        /// Same as Ext1_Click but for the second pattern: it opens in every state and passes the
        /// Monitor flag and the module's current Ext2Pattern.
        /// </summary>
        public void Ext2_Click(object sender, RoutedEventArgs e)
        {
            bool flg = false;
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor)
                flg = true;

            var module = RA3100.Slot[slotNo].Module as ModuleRA30_112;

            var ext = new Omniace.UserControls.UctlChSettingRA30_112Ext(mainVM, UctlChSettingRA30_112ExtViewModel.ExtSelectEnum.Ext2, module.Ext2Pattern, flg, slotNo);
            ext.OpenDialog();
        }
        /// <summary>
        /// Like Ext1_RightTapped: touch right-taps do nothing, and other pointer types open the
        /// Ext2 dialog.
        /// </summary>
        public void Ext2_RightTapped(object sender, RightTappedRoutedEventArgs e)
        {
            if (e.PointerDeviceType != Windows.Devices.Input.PointerDeviceType.Touch)
            {
                bool flg = false;
                if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor)
                    flg = true;

                var module = RA3100.Slot[slotNo].Module as ModuleRA30_112;

                var ext = new Omniace.UserControls.UctlChSettingRA30_112Ext(mainVM, UctlChSettingRA30_112ExtViewModel.ExtSelectEnum.Ext2, module.Ext2Pattern, flg, slotNo);
                ext.OpenDialog();
            }
        }
        /// <summary>
        /// Only the border is reset, because Ext2 never attaches a jogdial handler.
        /// </summary>
        public void Ext2_LostFocus(object sender, RoutedEventArgs e)
        {
            Ext2BorderBrush = Constant.UnForcusBorderColorBrush;
        }
        public void Ext2_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (Ext2BorderBrush != Constant.ForcusBorderColorBrush)
            {
                Ext2BorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }
        public void Ext2_PointerExited(object sender, RoutedEventArgs e)
        {
            if (Ext2BorderBrush != Constant.ForcusBorderColorBrush)
            {
                Ext2BorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }
        /// <summary>
        /// Called after loading in the constructor, and on the dispatcher whenever GUIDisplayState
        /// changes.
        /// </summary>
        private void UpdateEnabled()
        {
            Enabled = (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor);
        }
    }
}
