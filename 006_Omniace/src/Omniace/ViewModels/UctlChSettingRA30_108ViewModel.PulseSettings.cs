/*
 * Sends a channel's pulse settings (pulses per revolution, pulse-width polarity, duty-ratio
 * polarity and center frequency) to the device as M08 commands through the RA central connection.
 * Each setting has a SendCmd method plus one or two entry points: an input or select panel that
 * works only in the Normal display state, and, for all but center frequency, a jog-dial handler
 * that changes the current value and clamps it. Every SendCmd compares the new value with the view
 * model's current property and sends nothing when they are equal. The command payload is the
 * 1-based slot number, the 1-based selected channel number, nine commas and then the value.
 */
using MathNet.Numerics;
using Omniace.Models;
using Omniace.Modules;
using Omniace.UserControls;
using System;
using System.Text;
using Windows.UI.Core;

namespace Omniace.ViewModels
{
    public partial class UctlChSettingRA30_108ViewModel : UctlChSettingCommonViewModel, IRA30_108AveragesSetting
    {
        /// <summary>
        /// The call is skipped when num already equals PulsePerRevolution, so a jog turn clamped at
        /// a limit sends nothing; the reply is read into ret and not used further here.
        /// </summary>
        public async void SendCmdPulsePerRevolution(int num)
        {
            if (this.PulsePerRevolution != num)
            {
                Omniace.Models.ComRACentral.CmdResult cmdRet;
                // With slotNo 0, SelectedChNo 2 and num 50 the payload is "1,3,,,,,,,,,50",
                // because both indexes are 0-based in the view model and 1-based on the wire.
                cmdRet = await this.mainVM.MainControl.ComRACentral.SendCmdRet(Omniace.Models.ComRACentral.CommandCode.M08,
                    (this.slotNo + 1).ToString() + "," + (this.SelectedChNo + 1).ToString() + ",,,,,,,,," +
                    num.ToString());
                var ret = cmdRet.Ret;
            }
        }
        public async void ShowInputValuePanelPulsePerRevolution()
        {
            // The input panel is shown only while settings can be edited (Normal). Otherwise this call
            // does nothing.
            if (this.mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                using (UctlInputValuePanel uctlInputValuePanel = new UctlInputValuePanel(this.mainVM))
                {
                    // Int32 input keeps the entered value whole, so the cast to int before sending
                    // drops no fraction.
                    uctlInputValuePanel.InputValueType = UctlInputValuePanel.InputValueTypeEnum.Int32;
                    UctlInputValuePanel.Result uiipRet = await uctlInputValuePanel.ShowInputValuePanelAsync(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("ModulePulsePerRevolution_"),
                        Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("PulsePerRevolutionDescription"),
                          this.PulsePerRevolution, 100, 1);
                    if (uiipRet.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
                    {
                        this.SendCmdPulsePerRevolution((int)uiipRet.InputValue);
                    }
                }
            }
        }
        /// <summary>
        /// Runs on the UI dispatcher so PulsePerRevolution is read on the UI thread; the SendCmd
        /// call inside is not awaited, so the lambda finishes before the device replies.
        /// </summary>
        public async void PulsePerRevolution_Decline(JogdialRotationChangedEventArgs e)
        {
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int pulsePerRevolution = this.PulsePerRevolution;
                int num = 1;
                // Coarse mode scales each detent by 10, for example from 95 with Delta 1 it gives
                // 105, which the clamp cuts to 100.
                if (e.Mode == JogdialMode.CoarseAdjustment)
                {
                    num = 10;
                }
                pulsePerRevolution += e.Delta * num;
                // Fine mode from 2 with Delta -3 gives -1, which becomes 1, so the value sent
                // always stays in 1 to 100.
                if (pulsePerRevolution < 1)
                {
                    pulsePerRevolution = 1;
                }
                else if (pulsePerRevolution > 100)
                {
                    pulsePerRevolution = 100;
                }
                this.SendCmdPulsePerRevolution(pulsePerRevolution);
            });
        }

        /// <summary>
        /// The enum is sent as its integer value, in the same field position as the other settings
        /// in this file.
        /// </summary>
        public async void SendCmdPolarityPulseWidth(ModuleRA30_108Channel.PulsePolarityEnum pulsePolarity)
        {
            if (this.PolarityPulseWidth != pulsePolarity)
            {
                Omniace.Models.ComRACentral.CmdResult cmdRet;
                cmdRet = await this.mainVM.MainControl.ComRACentral.SendCmdRet(Omniace.Models.ComRACentral.CommandCode.M08,
                    (this.slotNo + 1).ToString() + "," + (this.SelectedChNo + 1).ToString() + ",,,,,,,,," +
                    ((int)pulsePolarity).ToString());
                var ret = cmdRet.Ret;
            }
        }
        public async void ShowSelelectItemPanelPolarityPulseWidth()
        {
            if (this.mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                using (UctlChSettingSelectItem uctlChSettingSelectItem = new UctlChSettingSelectItem(this.mainVM))
                {
                    // The list is built from the PulsePolarityEnum type, and the current
                    // polarity's integer is passed to the panel as the starting selection.
                    UctlChSettingSelectItem.Result uiipRet = await uctlChSettingSelectItem.ShowSelectItemPanelAsync(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("ModulePulsePolarity_"),
                        typeof(ModuleRA30_108Channel.PulsePolarityEnum), (int)this.PolarityPulseWidth);

                    if (uiipRet.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                    {
                        // SelectIndex is cast straight to the enum, so the item order of the panel
                        // is taken as the enum's integer order.
                        this.SendCmdPolarityPulseWidth((ModuleRA30_108Channel.PulsePolarityEnum)uiipRet.SelectIndex);
                    }
                }
            }
        }
        public async void PolarityPulseWidth_Decline(JogdialRotationChangedEventArgs e)
        {
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // Delta is added to the enum's integer value and the result is clamped to 0 or 1,
                // for example 0 plus Delta 2 gives 2, which becomes 1.
                int polarity = (int)this.PolarityPulseWidth;
                polarity += e.Delta;
                if (polarity < 0)
                {
                    polarity = 0;
                }
                else if (polarity >= 1)   // Positive or Negative
                {
                    polarity = 1;
                }
                this.SendCmdPolarityPulseWidth((ModuleRA30_108Channel.PulsePolarityEnum)polarity);
            });
        }

        /// <summary>
        /// Same payload shape as SendCmdPolarityPulseWidth, but the unchanged check is made against
        /// PolarityDutyRatio.
        /// </summary>
        public async void SendCmdPolarityDutyRatio(ModuleRA30_108Channel.PulsePolarityEnum pulsePolarity)
        {
            if (this.PolarityDutyRatio != pulsePolarity)
            {
                Omniace.Models.ComRACentral.CmdResult cmdRet;
                cmdRet = await this.mainVM.MainControl.ComRACentral.SendCmdRet(Omniace.Models.ComRACentral.CommandCode.M08,
                    (this.slotNo + 1).ToString() + "," + (this.SelectedChNo + 1).ToString() + ",,,,,,,,," +
                    ((int)pulsePolarity).ToString());
                var ret = cmdRet.Ret;
            }
        }
        public async void ShowSelelectItemPanelPolarityDutyRatio()
        {
            if (this.mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                using (UctlChSettingSelectItem uctlChSettingSelectItem = new UctlChSettingSelectItem(this.mainVM))
                {
                    // Uses the same resource title and enum as the pulse-width polarity panel;
                    // only the starting selection comes from PolarityDutyRatio.
                    UctlChSettingSelectItem.Result uiipRet = await uctlChSettingSelectItem.ShowSelectItemPanelAsync(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("ModulePulsePolarity_"),
                        typeof(ModuleRA30_108Channel.PulsePolarityEnum), (int)this.PolarityDutyRatio);

                    if (uiipRet.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                    {
                        this.SendCmdPolarityDutyRatio((ModuleRA30_108Channel.PulsePolarityEnum)uiipRet.SelectIndex);
                    }
                }
            }
        }
        public async void PolarityDutyRatio_Decline(JogdialRotationChangedEventArgs e)
        {
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // Same 0 to 1 clamp as PolarityPulseWidth_Decline, applied to the duty-ratio
                // polarity.
                int polarity = (int)this.PolarityDutyRatio;
                polarity += e.Delta;
                if (polarity < 0)
                {
                    polarity = 0;
                }
                else if (polarity >= 1)   // Positive or Negative
                {
                    polarity = 1;
                }
                this.SendCmdPolarityDutyRatio((ModuleRA30_108Channel.PulsePolarityEnum)polarity);
            });
        }

        /// <summary>
        /// The double is compared with exact equality and sent with its default ToString formatting
        /// after the nine commas.
        /// </summary>
        public async void SendCmdCenterFrequency(double centerFrequency)
        {
            if (this.CenterFrequency != centerFrequency)
            {
                Omniace.Models.ComRACentral.CmdResult cmdRet;
                cmdRet = await this.mainVM.MainControl.ComRACentral.SendCmdRet(Omniace.Models.ComRACentral.CommandCode.M08,
                    (this.slotNo + 1).ToString() + "," + (this.SelectedChNo + 1).ToString() + ",,,,,,,,," +
                    centerFrequency.ToString());
                var ret = cmdRet.Ret;
            }
        }
        public async void ShowInputValuePanelCenterFrequency()
        {
            if (this.mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                using (UctlInputValuePanel uctlInputValuePanel = new UctlInputValuePanel(this.mainVM))
                {
                    // One decimal place lets values such as 6.6 be entered; the result is cast to
                    // double before sending.
                    uctlInputValuePanel.DecimalPlace = 1;
                    UctlInputValuePanel.Result uiipRet = await uctlInputValuePanel.ShowInputValuePanelAsync(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString( "ModuleCenterFrequency_"),
                        Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("CenterFrequencyDescription"),
                          this.CenterFrequency, 13200d, 6.6);
                    if (uiipRet.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
                    {
                        this.SendCmdCenterFrequency((double)uiipRet.InputValue);
                    }
                }
            }
        }
    }
}
