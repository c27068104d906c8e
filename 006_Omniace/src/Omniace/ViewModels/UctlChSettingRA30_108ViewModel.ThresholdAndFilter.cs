/*
 * Handles the input range, threshold, hysteresis and low-pass filter settings for one channel of
 * the selected slot. Each setting can be changed through a selection or numeric input panel, or by
 * turning the jog dial. Panels open only when the main view model is not in the Wait display
 * state. Jog dial handlers step the current value and clamp it to the setting's range; the Async
 * variants do this work on the Dispatcher. Threshold, hysteresis and filter changes go through a
 * SendCmd method that sends an M08 command only when the new value differs from the current
 * property.
 */
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Omniace.Modules;
using Omniace.UserControls;
using System;
using System.Text;
using Windows.ApplicationModel.Resources;

namespace Omniace.ViewModels
{
    public partial class UctlChSettingRA30_108ViewModel : UctlChSettingCommonViewModel, Modules.IRA30_108AveragesSetting
    {
        #region -- Action InputVolt --

        /// <summary>
        /// Opens a list of the InputVoltEnum items with the current range preselected, and sends
        /// the chosen index only when the user confirms with OK.
        /// </summary>
        private async void ShowInputVotSelectionPanel()
        {
            // Does nothing while the GUI is in the Wait state, so no panel is stacked on top of a
            // pending operation.
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Wait)
            {
                using (var uctlChSettingSelectItem = new UserControls.UctlChSettingSelectItem(mainVM))
                {
                    var result = await uctlChSettingSelectItem.ShowSelectItemPanelAsync(
                        ResourceLoader.GetForViewIndependentUse().GetString("ModuleInputRange_"),
                        typeof(Modules.ModuleRA30_108Channel.InputVoltEnum),
                        (int)InputVolt);
                    if (result.ResultType == UserControls.UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                    {
                        SendCmdInputVolt((Modules.ModuleRA30_108Channel.InputVoltEnum)result.SelectIndex);
                    }
                }
            }
        }

        /// <summary>
        /// ロータリーエンコーダー操作。
        /// </summary>
        private void InputVolt_OnJogdialRotationChanged(Models.JogdialRotationChangedEventArgs e)
        {
            // Steps the range index by the dial delta and clamps it to 0..8, e.g. index 7 with
            // Delta +3 gives 10, which is clamped to 8.
            var value = (int)InputVolt + e.Delta;
            if (value < 0)
            {
                value = 0;
            }
            else if (value > 8)
            {
                value = 8;
            }
            SendCmdInputVolt((Modules.ModuleRA30_108Channel.InputVoltEnum)value);
        }

        private async void InputVolt_OnJogdialRotationChangedAsync(Models.JogdialRotationChangedEventArgs e)
        {
            // Runs the read, step and send on the UI dispatcher, because the jog dial event may
            // arrive on another thread.
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () => {
                var value = (int)InputVolt;
                value += e.Delta;
                if (value < 0)
                {
                    value = 0;
                }
                else if (value > 8)
                {
                    value = 8;
                }
                SendCmdInputVolt((Modules.ModuleRA30_108Channel.InputVoltEnum)value);
            });
        }

        #endregion

        #region -- Action Threshold --

        /// <summary>
        /// Skips the command when the threshold is unchanged; otherwise the threshold goes in the
        /// seventh comma-separated field of M08, after the 1-based slot and channel numbers, with
        /// every other field left blank.
        /// </summary>
        private async void SendCmdThreshold(int threshold)
        {
            if (Threshold != threshold)
            {
                var result = await mainVM.MainControl.ComRACentral.SendCmdRet(
                    Models.ComRACentral.CommandCode.M08,
                    $"{slotNo + 1},{SelectedChNo + 1},,,,,{threshold},,,,");
                var ret = result.Ret;
            }
        }

        private async void ShowThresholdPanel()
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Wait)
            {
                // Reads this channel's range and conversion settings so the panel limits and the
                // entered value use engineering units.
                var ch = (ModuleRA30_108Channel)RA3100.Slot[this.slotNo].Module.Channels[SelectedChNo];
                using (var uctlInputValuePanel =new UserControls.UctlInputValuePanel(mainVM))
                {
                    uctlInputValuePanel.InputValueType = Omniace.UserControls.UctlInputValuePanel.InputValueTypeEnum.Double;
                    uctlInputValuePanel.DecimalPlace = 4;
                    // The panel limits are 40% of the channel's Max and Min, scaled and offset,
                    // e.g. Max 10, scale 1, offset 0 gives an upper limit of 4.0, which matches
                    // the ±40 clamp used by the jog dial.
                    var max = (double)((decimal)ch.Max * (decimal)ch.ConversionScale * 0.4m + (decimal)ch.ConversionOffset);
                    var min = (double)((decimal)ch.Min * (decimal)ch.ConversionScale * 0.4m + (decimal)ch.ConversionOffset);
                    var result = await uctlInputValuePanel.ShowInputValuePanelAsync(
                        ResourceLoader.GetForViewIndependentUse().GetString("Threshold__"),
                        ResourceLoader.GetForViewIndependentUse().GetString("ThresholdDescription"), ThresholdForView, max, min);
                    if (result.ResultType == UserControls.UctlInputValuePanel.Result.ResultTypeEnum.Enter)
                    {
                        // Converts the entered value back to a percentage of Max, truncated toward
                        // zero, e.g. 2.57 with offset 0, scale 1, Max 10 gives 25.7, sent as 25;
                        // decimal arithmetic throws DivideByZeroException if scale or Max is zero.
                        var n = (int)(((decimal)(double)result.InputValue - (decimal)ch.ConversionOffset) / (decimal)ch.ConversionScale / (decimal)ch.Max * 100);
                        SendCmdThreshold(n);
                    }
                }
            }
        }

        /// <summary>
        /// ロータリーエンコーダー操作。
        /// </summary>
        private async void Threshold_OnJogdialRotationChangedAsync(Models.JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () => {
                var value = Threshold;
                // A coarse-mode dial moves the threshold in steps of 10 percent, and fine mode
                // moves it in steps of 1.
                var d = 1;
                if (e.Mode==JogdialMode.CoarseAdjustment)
                {
                    d = 10;
                }
                value += e.Delta * d;
                // Clamps to ±40, e.g. 35 plus one coarse step gives 45, which is clamped to 40.
                if (value < -40)
                {
                    value = -40;
                }
                else if (value > 40)
                {
                    value = 40;
                }
                SendCmdThreshold(value);
            });
        }

        #endregion

        #region -- Action Hysteresis --

        /// <summary>
        /// Same M08 command as the threshold, but the hysteresis goes in the eighth field; an
        /// unchanged value is not sent.
        /// </summary>
        private async void SendCmdHysteresis(int hysteresis)
        {
            if (Hysteresis != hysteresis)
            {
                var result = await mainVM.MainControl.ComRACentral.SendCmdRet(
                    Models.ComRACentral.CommandCode.M08,
                    $"{slotNo + 1},{SelectedChNo + 1},,,,,,{hysteresis},,,");
                var ret = result.Ret;
            }
        }

        private async void ShowHysteresisPanel()
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Wait)
            {
                using (var uctlInputValuePanel = new UserControls.UctlInputValuePanel(mainVM))
                {
                    uctlInputValuePanel.InputValueType = Omniace.UserControls.UctlInputValuePanel.InputValueTypeEnum.Int32;
                    // Limits entry to whole numbers from 1 to 10, passed in max-then-min order,
                    // and starts from the current hysteresis.
                    var result = await uctlInputValuePanel.ShowInputValuePanelAsync(
                        ResourceLoader.GetForViewIndependentUse().GetString("Hysteresis__"),
                        ResourceLoader.GetForViewIndependentUse().GetString("HysteresisDescription"), Hysteresis, 10, 1);
                    if (result.ResultType == UserControls.UctlInputValuePanel.Result.ResultTypeEnum.Enter)
                    {
                        SendCmdHysteresis((int)result.InputValue);
                    }
                }
            }
        }

        /// <summary>
        /// ロータリーエンコーダー操作。
        /// </summary>
        private async void Hysteresis_OnJogdialRotationChangedAsync(Models.JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () => {
                var value = Hysteresis;
                value += e.Delta;
                // Keeps the dial-adjusted hysteresis within the same 1..10 range that the input
                // panel allows.
                if (value < 1)
                {
                    value = 1;
                }
                else if (value > 10)
                {
                    value = 10;
                }
                SendCmdHysteresis(value);
            });
        }

        #endregion

        #region -- Action LowpassFilter --

        /// <summary>
        /// The filter's enum value goes in the sixth M08 field; the command is skipped when the
        /// filter is already selected.
        /// </summary>
        private async void SendCmdLowpassFilterChange(Modules.ModuleRA30_108Channel.LowpassFilterEnum lowpassFilter)
        {
            if (LowpassFilter != lowpassFilter)
            {
                var result = await mainVM.MainControl.ComRACentral.SendCmdRet(
                    Models.ComRACentral.CommandCode.M08,
                    $"{slotNo + 1},{SelectedChNo + 1},,,,{(int)lowpassFilter},,,,,");
                var ret = result.Ret;
            }
        }

        private async void ShowLowpassFilterSelectionPanel()
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Wait)
            {
                using (var uctlChSettingSelectItem = new UserControls.UctlChSettingSelectItem(mainVM))
                {
                    // Lists the LowpassFilterEnum items with the current filter preselected; the
                    // selected index is cast straight back to the enum.
                    var result = await uctlChSettingSelectItem.ShowSelectItemPanelAsync(
                        ResourceLoader.GetForViewIndependentUse().GetString("LPF_"),
                        typeof(Modules.ModuleRA30_108Channel.LowpassFilterEnum),
                        (int)LowpassFilter);
                    if (result.ResultType == UserControls.UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                    {
                        SendCmdLowpassFilterChange((Modules.ModuleRA30_108Channel.LowpassFilterEnum)result.SelectIndex);
                    }
                }
            }
        }

        private void LowpassFilter_OnJogdialRotationChanged(Models.JogdialRotationChangedEventArgs e)
        {
            // Maps enum values to dial positions: 0 stays 0, and any other value v becomes 4 - v,
            // so 1 and 3 swap and 2 stays 2.
            var value = (int)LowpassFilter;
            if (value != 0)
            {
                value = 4 - value;
            }
            // Steps the dial position and clamps it to 0..3. Turning forward from 0 therefore
            // selects enum values 3, then 2, then 1.
            value += e.Delta;
            if (value < 0)
            {
                value = 0;
            }
            else if (value > 3)
            {
                value = 3;
            }
            // Applies the same mapping again, which undoes itself, e.g. enum 3 becomes position 1,
            // Delta +1 gives 2, and that maps back to enum 2.
            if (value != 0)
            {
                value = 4 - value;
            }
            SendCmdLowpassFilterChange((Modules.ModuleRA30_108Channel.LowpassFilterEnum)value);
        }

        private async void LowpassFilter_OnJogdialRotationChangedAsync(Models.JogdialRotationChangedEventArgs e)
        {
            // Same mapping and clamping as the synchronous handler, but run on the UI dispatcher.
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () => {
                var value = (int)LowpassFilter;
                if (value != 0)
                {
                    value = 4 - value;
                }
                value += e.Delta;
                if (value < 0)
                {
                    value = 0;
                }
                else if (value > 3)
                {
                    value = 3;
                }
                if (value != 0)
                {
                    value = 4 - value;
                }
                SendCmdLowpassFilterChange((Modules.ModuleRA30_108Channel.LowpassFilterEnum)value);
            });
        }

        #endregion
    }
}
