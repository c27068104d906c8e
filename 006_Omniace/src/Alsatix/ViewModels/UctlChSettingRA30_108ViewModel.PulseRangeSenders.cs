using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Omniace.Modules;
using Omniace.UserControls;
using System;
using System.Text;
using Windows.ApplicationModel.Resources;
using Windows.Foundation.Collections;
using Windows.UI.Core;
using static Omniace.Modules.ModuleRA30_108Channel;

namespace Omniace.ViewModels
{
    public partial class UctlChSettingRA30_108ViewModel : UctlChSettingCommonViewModel, IRA30_108AveragesSetting
    {
        #region "Method"
        /// <summary>
        /// Send setting of the Frequency measurement input range to RA3100
        /// </summary>
        private async void SendCmdInputRangePowerFrequency(InputRangeEnum_PowerFrequency inputRange)
        {
            // Skips the send when the channel model already holds this range, so an unchanged pick
            // or a dial clamped at an end sends no command.
            if (((ModuleRA30_108Channel)RA3100.Slot[slotNo].Module.Channels[SelectedChNo]).InputRange_PowerFrequency != inputRange)
            {
                // Fields are slot and channel (both converted from 0-based to 1-based), an empty
                // field, then the range index; the empty fields leave those settings unchanged.
                // Example: slot 0, channel 2, range 3 sends "1,3,,3,,,,,".
                var resultObj = await this.mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M08, $"{slotNo + 1},{SelectedChNo + 1},,{(int)inputRange},,,,,");
                var ret = resultObj.Ret;
            }
        }
        /// <summary>
        /// Open the Frequency measurement input range selection panel
        /// </summary>
        private async void OnClickInputRangeSelectPowerFrequency()
        {
            //Delete the selection panel in the pulse mode by display mode.
            if(mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                // Panels open only while settings can be edited (Normal); any other state ignores the
                // click.
                return;
            }
            using (UctlChSettingSelectItem selectionPanel = new UctlChSettingSelectItem(mainVM))
            {
                UctlChSettingSelectItem.Result result =
                    await selectionPanel.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleInputRange_"),
                    typeof(InputRangeEnum_PowerFrequency), (int)InputRangePowerFrequency);

                // Cancelling the panel leaves the range as it is and sends nothing.
                if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    SendCmdInputRangePowerFrequency((InputRangeEnum_PowerFrequency)result.SelectIndex);
                }
            }
        }
        /// <summary>
        /// Open the Frequency measurement input range selection panel by jog dial
        /// </summary>
        private async void OnjogChangePowerFrequency(object sender, JogdialRotationChangedEventArgs e)
        {
            // The rotation event may come in off the UI thread, so the view properties are read on
            // the dispatcher.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int nextValue = (int)InputRangePowerFrequency;
                // Subtracts the delta, so positive rotation moves toward lower range indices.
                // Example: index 2 with delta 1 gives 1.
                nextValue = nextValue - e.Delta;
                // Clamps between 0 and the last range so the cast always yields a defined member;
                // at either end the value repeats and the send is skipped.
                if (nextValue < 0) nextValue = 0;
                else if (nextValue > (int)InputRangeEnum_PowerFrequency.PM400Hz) nextValue = (int)InputRangeEnum_PowerFrequency.PM400Hz;
                SendCmdInputRangePowerFrequency((InputRangeEnum_PowerFrequency)nextValue);
            });
        }

        /// <summary>
        /// Open the Frequency deviation input range selection panel
        /// </summary>
        private async void OnClickInputRangeSelectFrequencyDeviation()
        {
            //Delete the selection panel in the pulse mode by display mode.
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }
            using (UctlChSettingSelectItem selectionPanel = new UctlChSettingSelectItem(mainVM))
            {
                UctlChSettingSelectItem.Result result =
                    await selectionPanel.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleInputRange_"),
                    typeof(InputRangeEnum_FrequencyDeviation), (int)InputRangeFrequencyDeviation);
                if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    SendCmdInputRangeFrequencyDeviation((InputRangeEnum_FrequencyDeviation)result.SelectIndex);
                }
            }
        }

        /// <summary>
        /// Send setting of the Frequency deviation input range to RA3100 (the range field, as the channel list sends it)
        /// </summary>
        private async void SendCmdInputRangeFrequencyDeviation(InputRangeEnum_FrequencyDeviation inputRange)
        {
            if (((ModuleRA30_108Channel)RA3100.Slot[slotNo].Module.Channels[SelectedChNo]).InputRange_FrequencyDeviation != inputRange)
            {
                await this.mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M08, $"{slotNo + 1},{SelectedChNo + 1},,{(int)inputRange},,,,,");
            }
        }

        /// <summary>
        /// Send setting of the Pulse integration input range to RA3100
        /// </summary>
        private async void SendCmdInputRangePulseIntegration(InputRangeEnum_PulseIntegration inputRange)
        {
            // Compared against the channel model rather than the view property, so the
            // instrument's reported state decides whether a command goes out.
            if (((ModuleRA30_108Channel)RA3100.Slot[slotNo].Module.Channels[SelectedChNo]).InputRange_PulseIntegration != inputRange)
            {
                // Uses the same field position for the range as the frequency command, so which
                // range kind is set depends on the channel's current mode.
                var resultObj = await this.mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M08, $"{slotNo + 1},{SelectedChNo + 1},,{(int)inputRange},,,,,");
                var ret = resultObj.Ret;
            }
        }
        /// <summary>
        /// Open the Pulse integration input range selection panel
        /// </summary>
        private async void OnClickInputRangeSelectPulseIntegration()
        {
            //Delete the selection panel in the pulse mode by display mode.
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }
            using (UctlChSettingSelectItem selectionPanel = new UctlChSettingSelectItem(mainVM))
            {
                UctlChSettingSelectItem.Result result =
                    await selectionPanel.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleInputRange_"),
                    typeof(InputRangeEnum_PulseIntegration), (int)InputRangePulseIntegration);

                // Only a decided result sends a command; a cancelled panel leaves the setting
                // alone.
                if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    SendCmdInputRangePulseIntegration((InputRangeEnum_PulseIntegration)result.SelectIndex);
                }
            }
        }
        /// <summary>
        /// Open the Pulse integration input range selection panel by jog dial
        /// </summary>
        private async void OnjogChangePulseIntegration(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int nextValue = (int)InputRangePulseIntegration;
                // Same direction rule as the frequency dial: positive delta lowers the index.
                nextValue = nextValue - e.Delta;
                // Clamped to 0 through the largest pulse integration range.
                if (nextValue < 0) nextValue = 0;
                else if (nextValue > (int)InputRangeEnum_PulseIntegration.PM2000M) nextValue = (int)InputRangeEnum_PulseIntegration.PM2000M;
                SendCmdInputRangePulseIntegration((InputRangeEnum_PulseIntegration)nextValue);
            });
        }

        /// <summary>
        /// Open the Pulse count input range selection panel
        /// </summary>
        private async void OnClickInputRangeSelectPulseCount()
        {
            //Delete the selection panel in the pulse mode by display mode.
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                return;
            }
            using (UctlChSettingSelectItem selectionPanel = new UctlChSettingSelectItem(mainVM))
            {
                UctlChSettingSelectItem.Result result =
                    await selectionPanel.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleInputRange_"),
                    typeof(InputRangeEnum_PulseCount), (int)InputRangePulseCount);
                if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    SendCmdInputRangePulseCount((InputRangeEnum_PulseCount)result.SelectIndex);
                }
            }
        }

        /// <summary>
        /// Send setting of the Pulse count input range to RA3100 (the range field, as the channel list sends it)
        /// </summary>
        private async void SendCmdInputRangePulseCount(InputRangeEnum_PulseCount inputRange)
        {
            if (((ModuleRA30_108Channel)RA3100.Slot[slotNo].Module.Channels[SelectedChNo]).InputRange_PulseCount != inputRange)
            {
                await this.mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M08, $"{slotNo + 1},{SelectedChNo + 1},,{(int)inputRange},,,,,");
            }
        }

        /// <summary>
        /// Open the Duty ratio input range selection panel by jog dial
        /// </summary>
        private async void OnjogChangeDutyRatio(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int nextValue = (int)InputRangeDutyRatio;
                nextValue = nextValue - e.Delta;
                // Clamped to 0 through the largest duty ratio range before it is sent.
                if (nextValue < 0) nextValue = 0;
                else if (nextValue > (int)InputRangeEnum_DutyRatio.PM1ms) nextValue = (int)InputRangeEnum_DutyRatio.PM1ms;
                SendCmdInputRangeDutyRatio((InputRangeEnum_DutyRatio)nextValue);
            });
        }

        /// <summary>
        /// Send setting of the Smoothing to RA3100
        /// </summary>
        public async void SendCmdSmoothing(AveragingEnum smoothing, int numberOfSmoothing)
        {
            // Sends only when the mode or the count differs; both travel in one command, so a
            // change to either resends the pair.
            if (this.Smoothing != smoothing || this.NumberOfSmoothing != numberOfSmoothing)
            {
                // Smoothing mode and count occupy the seventh and eighth fields; every other field
                // stays empty and is not altered.
                var resultObj = await this.mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M08, $"{slotNo + 1},{SelectedChNo + 1},,,,,{(int)smoothing},{numberOfSmoothing},,,");
                var ret = resultObj.Ret;
            }
        }

        /// <summary>
        /// Send setting of the Pulse averages to RA3100
        /// </summary>
        public async void SendCmdPulseAverages(AveragingEnum pulseAverages, int numberOfPulseAverages)
        {
            // Same rule as smoothing: no command when both the averaging mode and the count
            // already match.
            if (this.PulseAverages != pulseAverages || this.NumberOfPulseAverages != numberOfPulseAverages)
            {
                // Pulse averaging mode and count occupy the ninth and tenth fields, after two
                // empty smoothing fields.
                var resultObj = await this.mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M08, $"{slotNo + 1},{SelectedChNo + 1},,,,,,,{(int)pulseAverages},{numberOfPulseAverages},");
                var ret = resultObj.Ret;
            }
        }
        #endregion
    }
}
