/*
 * Turns jog dial rotations and select-panel button clicks into device commands for one channel's
 * settings: center frequency, pulse polarity for count and integration, and auto reset. Each jog
 * dial handler runs on the UI dispatcher. It reads the current property value, adds the rotation
 * delta, clamps the result to a fixed range and passes it to a SendCmd method. Each button handler
 * opens a select-item panel with the current value preselected, and sends the chosen index when
 * the panel returns OK. The select buttons act only in the Normal GUI state, while exec reset acts
 * in every state except Replay.
 */
using Omniace.Modules;
using System;
using Windows.ApplicationModel.Resources;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;

namespace Omniace.ViewModels
{
    public partial class UctlChSettingRA30_108ViewModel : UctlChSettingCommonViewModel, IRA30_108AveragesSetting
    {
        /// <summary>
        /// Turns the jog dial delta into a new center frequency, stepping 0.1 per detent in fine
        /// mode and 10.0 in coarse mode, and sends it.
        /// </summary>
        public async void ReceiveJogdialRotationChanged(object obj, Models.JogdialRotationChangedEventArgs e)
        {
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // Works in integer tenths so that repeated steps cannot build up floating-point
                // error. The cast truncates, so 100.0 becomes 1000.
                int centerFrequencyInt = (int)(CenterFrequency * 10);
                int multiplyingNum = 1;

                if (e.Mode == Models.JogdialMode.CoarseAdjustment)
                {
                    multiplyingNum = 100;
                }
                // Example: 1000 with a coarse delta of 2 gives 1200, which is sent as 120.0. A
                // fine delta of -3 gives 997, which is sent as 99.7.
                centerFrequencyInt += e.Delta * multiplyingNum;
                // Limits the value to 66..132000 tenths, which is 6.6 to 13200.0, so fast spinning
                // stops at an end of the range.
                if(centerFrequencyInt < 66)
                {
                    centerFrequencyInt = 66;
                }
                else if (centerFrequencyInt > 132000)
                {
                    centerFrequencyInt = 132000;
                }
                this.SendCmdCenterFrequency((double)centerFrequencyInt / 10);

            });
        }

        /// <summary>
        /// Steps the count pulse polarity inside the two-value range 0..1, so turning past either
        /// end leaves it at that end.
        /// </summary>
        public async void ReceiveJogdialRotationChanged_M08(object obj, Models.JogdialRotationChangedEventArgs e)
        {
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                int polarityPulseTmp;
                polarityPulseTmp = (int)this.PolarityPulseCount;
                // Example: from 0, a delta of +5 clamps to 1. From 1, a delta of -2 clamps to 0.
                polarityPulseTmp += e.Delta;
                if (polarityPulseTmp < 0)
                {
                    polarityPulseTmp = 0;
                }
                else if (polarityPulseTmp >= 1)
                {
                    polarityPulseTmp = 1;
                }
                this.SendCmdSlopePulseCount((ModuleRA30_108Channel.PulsePolarityEnum)polarityPulseTmp);
            });
        }

        /// <summary>
        /// Same stepping and 0..1 clamp as the count handler, applied to the integration pulse
        /// polarity.
        /// </summary>
        public async void ReceiveJogdialRotationChanged_M09(object obj, Models.JogdialRotationChangedEventArgs e)
        {
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                int polarityPulseTmp;
                polarityPulseTmp = (int)this.PolarityPulseIntegration;
                polarityPulseTmp += e.Delta;
                if (polarityPulseTmp < 0)
                {
                    polarityPulseTmp = 0;
                }
                else if (polarityPulseTmp >= 1)
                {
                    polarityPulseTmp = 1;
                }
                this.SendCmdSlopePulseIntegration((ModuleRA30_108Channel.PulsePolarityEnum)polarityPulseTmp);
            });
        }

        /// <summary>
        /// Steps auto reset through 0..3 and clamps at both ends before sending.
        /// </summary>
        public async void ReceiveJogdialRotationChanged_AutoReset(object obj, Models.JogdialRotationChangedEventArgs e)
        {
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                int autoResetTmp;
                autoResetTmp = (int)this.AutoReset;
                autoResetTmp += e.Delta;
                if (autoResetTmp < 0)
                {
                    autoResetTmp = 0;
                }
                else if (autoResetTmp >= 3)
                {
                    autoResetTmp = 3;
                }
                this.SendCmdAutoReset((ModuleRA30_108Channel.AutoResetEnum)autoResetTmp);
            });
        }


        public async void SendCmdSlopePulseCount(ModuleRA30_108Channel.PulsePolarityEnum polarity)
        {
            // Sends only when the requested value differs from the current property, so a dial
            // turned further at a limit sends nothing. This method does not set the property.
            if (this.PolarityPulseCount != polarity)
            {
                // Fields are comma-separated. Slot and channel numbers are sent one-based, the
                // polarity goes in the seventh field, and the other fields stay empty.
                await this.mainVM.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M08, (this.slotNo + 1) + "," + (this.SelectedChNo + 1) + ",,,,," + (int)polarity + ",,,,");
            }
        }

        
        /// <summary>
        /// Opens a polarity choice panel for the count pulse. Clicks outside the Normal GUI state
        /// are ignored.
        /// </summary>
        public async void ButtonClickAveragesPolarityPulseSelectItem(object sender, RoutedEventArgs e)
        {
            if (this.mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                UserControls.UctlChSettingSelectItem.Result result;
                // The using block disposes the panel once the await returns, before the result is
                // acted on.
                using (var selectItem = new UserControls.UctlChSettingSelectItem(this.mainVM))
                {
                    result = await selectItem.ShowSelectItemPanelAsync(
                            ResourceLoader.GetForViewIndependentUse().GetString("ModulePulsePolarity_"),
                            typeof(ModuleRA30_108Channel.SlopeEnum), (int)this.PolarityPulseCount);
                }
                // Any result other than OK, such as a cancel, sends no command.
                if (result.ResultType == UserControls.UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    this.SendCmdSlopePulseCount((ModuleRA30_108Channel.PulsePolarityEnum)result.SelectIndex);
                }
            }
        }
        /// <summary>
        /// Same flow as the count polarity button, but it preselects and sends the integration
        /// polarity.
        /// </summary>
        public async void ButtonClickAveragesPolarityIntegrationSelectItem(object sender, RoutedEventArgs e)
        {
            if (this.mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                UserControls.UctlChSettingSelectItem.Result result;
                using (var selectItem = new UserControls.UctlChSettingSelectItem(this.mainVM))
                {
                    result = await selectItem.ShowSelectItemPanelAsync(
                            ResourceLoader.GetForViewIndependentUse().GetString("ModulePulsePolarity_"),
                            typeof(ModuleRA30_108Channel.SlopeEnum), (int)this.PolarityPulseIntegration);
                }
                if (result.ResultType == UserControls.UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    this.SendCmdSlopePulseIntegration((ModuleRA30_108Channel.PulsePolarityEnum)result.SelectIndex);
                }
            }
        }

        /// <summary>
        /// Offers the auto reset values and preselects the current one. An OK result sends the
        /// chosen index.
        /// </summary>
        public async void ButtonClickAveragesAutoResetSelectItem(object sender, RoutedEventArgs e)
        {
            if (this.mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Normal)
            {
                UserControls.UctlChSettingSelectItem.Result result;
                using (var selectItem = new UserControls.UctlChSettingSelectItem(this.mainVM))
                {
                    result = await selectItem.ShowSelectItemPanelAsync(
                            ResourceLoader.GetForViewIndependentUse().GetString("ModuleAutoReset_"),
                            typeof(ModuleRA30_108Channel.AutoResetEnum), (int)this.AutoReset);
                }
                if (result.ResultType == UserControls.UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    this.SendCmdAutoReset((ModuleRA30_108Channel.AutoResetEnum)result.SelectIndex);
                }
            }
        }

        /// <summary>
        ///  エグゼキュートリセット
        /// </summary>
        public async void ButtonClickExecReset(object sender, RoutedEventArgs e)
        {
            // Unlike the select buttons, this also runs in non-Normal states and is blocked only
            // during Replay.
            if (!(this.mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay))
            {
                await this.SendCmdExecReset();
            }
        }
    }
}
