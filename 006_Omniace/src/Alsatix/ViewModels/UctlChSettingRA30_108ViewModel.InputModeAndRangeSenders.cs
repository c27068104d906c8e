/*
 * Turns user input for one channel of an RA30_108 module into M08 setting commands sent through
 * ComRACentral, covering the lowpass filter, input mode, period and frequency input range, and
 * chattering removal. Each setting may be entered by jogdial rotation, by a list picker or by a
 * numeric panel, and each path ends in a SendCmd method. Every SendCmd method returns without
 * sending when the requested value already matches the current one. Each command addresses the
 * module by 1-based slot and channel numbers built from the 0-based slotNo and SelectedChNo.
 */
using System;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Omniace.Modules;
using Omniace.UserControls;

namespace Omniace.ViewModels
{
    public partial class UctlChSettingRA30_108ViewModel : UctlChSettingCommonViewModel, IRA30_108AveragesSetting
    {
        public async void JogdialRotatedAt_LowpassFilter(object sender, JogdialRotationChangedEventArgs e)
        {
            // Runs on the UI dispatcher so the current setting is read and the send is started on
            // the UI thread; the send is not awaited inside the lambda.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => {
                int value = (int)LowpassFilter;
                // Reverses the order of the nonzero values (1↔3, 2 stays 2) while 0 keeps its
                // place, so the dial moves the other way through them. Example: filter 3 becomes
                // 1, delta +1 gives 2, and mapping back sends 2.
                if (value != 0) value = 4 - value;
                value += e.Delta;
                if (value < 0) value = 0;
                else if (value > 3) value = 3;
                // Undoes the same mapping after clamping. Example: from 0 with delta +1, value 1
                // maps back to 3.
                if (value != 0) value = 4 - value;
                SendCmdLowpassFilterChange((ModuleRA30_108Channel.LowpassFilterEnum)value);
            });
        }

        // 入力モード
        public async void SendCmdInputMode(ModuleRA30_108Channel.InputModeEnum inputMode)
        {
            if (InputMode == inputMode) return;
            // The mode goes in the fifth of nine comma-separated fields and is sent 0-based, while
            // the enum is 1-based.
            var _result = await mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M08, (slotNo + 1).ToString() + "," + (SelectedChNo + 1).ToString() + ",,,"  + ((int)inputMode - 1).ToString() + ",,,,");
            var _ret = _result.Ret;
        }

        public async void ShowSelectItemPanel_InputMode()
        {
            // The picker opens only in normal display mode; in any other state the call does
            // nothing.
            if(mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.NormalMode)
            {
                using (UctlChSettingSelectItem UctlChSettingSelectItem = new UctlChSettingSelectItem(mainVM))
                {
                    // The list is built from the UI enum, and the current 1-based mode is
                    // preselected as a 0-based index.
                    var result = await UctlChSettingSelectItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleInputMode_"), typeof(ModuleRA30_108Channel.InputModeUIEnum), (int)InputMode - 1);
                    // The selected index is shifted back to the 1-based mode enum; any result
                    // other than OK sends nothing.
                    if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK) SendCmdInputMode((ModuleRA30_108Channel.InputModeEnum)(result.SelectIndex + 1));
                }
            }
        }

        public async void JogdialRotatedAt_InputMode(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => {
                int value = (int)InputMode;
                value += e.Delta;
                // Keeps the mode within 1 to 9, so turning past either end resends the end value,
                // and the unchanged-value check suppresses the command.
                if (value < 1) value = 1;
                else if (value > 9) value = 9;
                SendCmdInputMode((ModuleRA30_108Channel.InputModeEnum)value);
            });
        }

        public async void SendCmdInputRangePeriod(ModuleRA30_108Channel.InputRangeEnum_Period inputRange)
        {
            // Compares against the channel model in the slot table instead of the view model
            // property.
            if (((ModuleRA30_108Channel)RA3100.Slot[slotNo].Module.Channels[SelectedChNo]).InputRange_Period == inputRange) return;
            // The range goes unshifted in the fourth field; the frequency sender uses the same
            // field.
            var _result = await mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M08, (slotNo + 1).ToString() + "," + (SelectedChNo + 1).ToString() + ",," + ((int)inputRange).ToString() + ",,,,,,,");
            var _ret = _result.Ret;
        }
        public async void SendCmdInputRangeFrequency(ModuleRA30_108Channel.InputRangeEnum_Frequency inputRange)
        {
            if (((ModuleRA30_108Channel)RA3100.Slot[slotNo].Module.Channels[SelectedChNo]).InputRange_Frequency == inputRange) return;
            var _result = await mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M08, (slotNo + 1).ToString() + "," + (SelectedChNo + 1).ToString() + ",," + ((int)inputRange).ToString() + ",,,,,,,");
            var _ret = _result.Ret;
        }

        public async void ShowSelectItemPanel_InputRangePeriod()
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.NormalMode)
            {
                using (UctlChSettingSelectItem UctlChSettingSelectItem = new UctlChSettingSelectItem(mainVM))
                {
                    // The picker index is the raw period-range enum value, with no offset.
                    var result = await UctlChSettingSelectItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleInputRange_"), typeof(ModuleRA30_108Channel.InputRangeEnum_Period), (int)InputRangePeriod);
                    if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK) SendCmdInputRangePeriod((ModuleRA30_108Channel.InputRangeEnum_Period)result.SelectIndex);
                }
            }
        }

        public async void JogdialRotatedAt_InputRangePeriod(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => {
                int value = (int)InputRangePeriod;
                // Subtracts the delta, so rotation runs opposite to the input-mode dial; the
                // result is clamped to 0–15.
                value -= e.Delta;
                if (value < 0) value = 0;
                else if (value > 15) value = 15;
                SendCmdInputRangePeriod((ModuleRA30_108Channel.InputRangeEnum_Period)value);
            });
        }

        public async void ShowInputValuePanel_ChatteringRemoval()
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.NormalMode)
            {
                using (UctlInputValuePanel UctlInputValuePanel = new UctlInputValuePanel(mainVM))
                {
                    UctlInputValuePanel.InputValueType = UctlInputValuePanel.InputValueTypeEnum.Int32;
                    // Entry is an integer shown with a milli prefix, and the current value is
                    // passed with 1000 and 0, the same limits the jogdial clamps to.
                    UctlInputValuePanel.SIPrefixes = UctlInputValuePanel.SIPrefixesEnum.m;
                    var result = await UctlInputValuePanel.ShowInputValuePanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ChatteringRemoval_"), ResourceLoader.GetForViewIndependentUse().GetString("ChatteringRemovalDescription"), ChatteringRemoval, 1000, 0);
                    // Only Enter sends; any other result leaves the setting unchanged.
                    if (result.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter) SendCmdChatteringRemoval((int)result.InputValue);
                }
            }
        }

        public async void JogdialRotatedAt_ChatteringRemoval(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => {
                int value = ChatteringRemoval;
                int step = 1;
                // Coarse mode moves 100 per detent. Example: 950 with delta +1 becomes 1050 and is
                // clamped to 1000.
                if (e.Mode == JogdialMode.CoarseAdjustment) step = 100;
                value += e.Delta * step;
                if (value < 0) value = 0;
                else if (value > 1000) value = 1000;
                SendCmdChatteringRemoval(value);
            });
        }

        public async void SendCmdChatteringRemoval(int chatteringRemoval)
        {
            if (ChatteringRemoval == chatteringRemoval) return;
            // The value goes in the sixth of nine fields and is sent as an unscaled integer.
            var _result = await mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M08, (slotNo + 1).ToString() + "," + (SelectedChNo + 1).ToString() + ",,,," + chatteringRemoval.ToString() + ",,,");
            var _ret = _result.Ret;
        }
    }
}
