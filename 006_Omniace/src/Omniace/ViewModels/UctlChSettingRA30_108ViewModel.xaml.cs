/*
 * Lets the user change a channel's input range in four measurement modes: frequency, rotation
 * speed, pulse width and duty ratio. Each mode has a picker handler, a jog-dial handler and a
 * sender, and both handlers pass the new range to the sender. The sender skips the send when the
 * channel in the model already holds that range. Otherwise it sends an M08 command for the slot
 * and the selected channel.
 */
using System;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Omniace.Modules;
using Omniace.UserControls;
using Windows.ApplicationModel.Resources;

namespace Omniace.ViewModels
{
    public partial class UctlChSettingRA30_108ViewModel : UctlChSettingCommonViewModel, IRA30_108AveragesSetting
    {

        #region Behavior

        /// <summary>
        /// Opens a picker listing the frequency range enum, with the current range preselected, and
        /// passes the chosen index on only when the user confirms.
        /// </summary>
        async void Cmd_InputRangeFrequency()
        {
            // Ignores the request while the main page is in any display state other than Normal,
            // so the picker never opens over another mode.
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;
            // The using block disposes the picker panel after the await finishes, on both the
            // confirm and the cancel paths.
            using (UctlChSettingSelectItem selectItemPanel = new UctlChSettingSelectItem(mainVM))
            {
                UctlChSettingSelectItem.Result selectResult =
                    await selectItemPanel.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleInputRange_"),
                                                                   typeof(ModuleRA30_108Channel.InputRangeEnum_Frequency),
                                                                   (int)InputRangeFrequency);
                // The index is cast straight to the enum. This relies on the picker listing the
                // enum's members in the order of their integer values.
                if (selectResult.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                    SendCmdInputRangeFrequency((ModuleRA30_108Channel.InputRangeEnum_Frequency)selectResult.SelectIndex);
            }
        }

        /// <summary>
        /// Turns a jog-dial rotation into a one-step-or-more change of the frequency range. The
        /// work runs on the UI dispatcher so the bound range property is read on its owning thread.
        /// </summary>
        async void JogDial_InputRangeFrequency(JogdialRotationChangedEventArgs e)
        {
            // The handler awaits only the queuing of the lambda. The send that the lambda starts
            // is async void, so it is not awaited.
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                #region 「JogDial_InputRange」からコピー
                int InputRange = (int)InputRangeFrequency;
                // Subtracting the delta means a positive rotation lowers the index. For example,
                // range 3 with delta 2 gives 1, and range 14 with delta -3 gives 17, which is
                // clamped to 15.
                InputRange -= e.Delta;
                //Jログによると、InputRangeの最小値、最大値は0～0xF
                if (InputRange < 0)
                    InputRange = 0;
                else if (InputRange > 15)
                    InputRange = 15;
                // At a clamp edge the clamped value equals the current one, so the sender's
                // equality check sends nothing.
                SendCmdInputRangeFrequency((ModuleRA30_108Channel.InputRangeEnum_Frequency)InputRange);
                #endregion
            });
        }


        /// <summary>
        /// Sends the rotation-speed range to the device unless the model's channel already has it.
        /// </summary>
        async void SendCmdInputRangeRotationSpeed(ModuleRA30_108Channel.InputRangeEnum_RotationSpeed inputRange)
        {
            // The channel in the slot's module is cast to the RA30_108 channel type, so the
            // selected slot must hold that module type.
            if (((ModuleRA30_108Channel)RA3100.Slot[slotNo].Module.Channels[SelectedChNo]).InputRange_RotationSpeed == inputRange)
                return;
            // The parameter string carries the 1-based slot and channel, an empty field, the range
            // value and seven trailing empty fields. For example, slot 0, channel 2 and range 5
            // give "1,3,,5,,,,,,,".
            string cmdParam = $"{slotNo + 1},{(int)SelectedChNo + 1},,{(int)inputRange},,,,,,,";
            // The command is awaited but the model is not updated here. A repeat request for the
            // same value before the model changes is therefore sent again.
            CmdResult cmdResult = await mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M08, cmdParam);
            var iRet = cmdResult.Ret;
        }

        /// <summary>
        /// Works like the frequency picker, listing the rotation-speed range enum.
        /// </summary>
        async void Cmd_InputRangeRotationSpeed()
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;
            using (UctlChSettingSelectItem selectItemPanel = new UctlChSettingSelectItem(mainVM))
            {
                UctlChSettingSelectItem.Result selectResult =
                    await selectItemPanel.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleInputRange_"),
                                                                   typeof(ModuleRA30_108Channel.InputRangeEnum_RotationSpeed),
                                                                   (int)InputRangeRotationSpeed);
                if (selectResult.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                    SendCmdInputRangeRotationSpeed((ModuleRA30_108Channel.InputRangeEnum_RotationSpeed)selectResult.SelectIndex);
            }
        }

        /// <summary>
        /// Uses the same dial handling as the frequency range, with the same 0 to 15 clamp, applied
        /// to the rotation-speed range.
        /// </summary>
        async void JogDial_InputRangeRotationSpeed(JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                #region 「JogDial_InputRange」からコピー
                int InputRange = (int)InputRangeRotationSpeed;
                // Delta -1 from range 0 gives 1, and delta 1 from range 0 gives -1, which is
                // clamped to 0.
                InputRange -= e.Delta;
                //Jログによると、InputRangeの最小値、最大値は0～0xF
                if (InputRange < 0)
                    InputRange = 0;
                else if (InputRange > 15)
                    InputRange = 15;
                SendCmdInputRangeRotationSpeed((ModuleRA30_108Channel.InputRangeEnum_RotationSpeed)InputRange);
                #endregion
            });
        }


        /// <summary>
        /// Sends the pulse-width range in the same M08 format as the rotation-speed sender, with
        /// the same check for an unchanged value.
        /// </summary>
        async void SendCmdInputRangePulseWidth(ModuleRA30_108Channel.InputRangeEnum_PulseWidth inputRange)
        {
            if (((ModuleRA30_108Channel)RA3100.Slot[slotNo].Module.Channels[SelectedChNo]).InputRange_PulseWidth == inputRange)
                return;
            string cmdParam = $"{slotNo + 1},{(int)SelectedChNo + 1},,{(int)inputRange},,,,,,,";
            CmdResult cmdResult = await mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M08, cmdParam);
            var iRet = cmdResult.Ret;
        }

        /// <summary>
        /// Works like the other pickers, listing the pulse-width range enum.
        /// </summary>
        async void Cmd_InputRangePulseWidth()
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;
            using (UctlChSettingSelectItem selectItemPanel = new UctlChSettingSelectItem(mainVM))
            {
                UctlChSettingSelectItem.Result selectResult =
                    await selectItemPanel.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleInputRange_"),
                                                                   typeof(ModuleRA30_108Channel.InputRangeEnum_PulseWidth),
                                                                   (int)InputRangePulseWidth);
                if (selectResult.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                    SendCmdInputRangePulseWidth((ModuleRA30_108Channel.InputRangeEnum_PulseWidth)selectResult.SelectIndex);
            }
        }

        /// <summary>
        /// Uses the same dial handling and 0 to 15 clamp, applied to the pulse-width range.
        /// </summary>
        async void JogDial_InputRangePulseWidth(JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                #region 「JogDial_InputRange」からコピー
                int InputRange = (int)InputRangePulseWidth;
                InputRange -= e.Delta;
                //Jログによると、InputRangeの最小値、最大値は0～0xF
                if (InputRange < 0)
                    InputRange = 0;
                else if (InputRange > 15)
                    InputRange = 15;
                SendCmdInputRangePulseWidth((ModuleRA30_108Channel.InputRangeEnum_PulseWidth)InputRange);
                #endregion
            });
        }


        /// <summary>
        /// Sends the duty-ratio range in the same M08 format, and skips the send when the model
        /// already holds that range.
        /// </summary>
        async void SendCmdInputRangeDutyRatio(ModuleRA30_108Channel.InputRangeEnum_DutyRatio inputRange)
        {
            if (((ModuleRA30_108Channel)RA3100.Slot[slotNo].Module.Channels[SelectedChNo]).InputRange_DutyRatio == inputRange)
                return;
            // The range goes in the same fourth field as in the other modes, so the parameter
            // string does not say which mode the value is for.
            string cmdParam = $"{slotNo + 1},{(int)SelectedChNo + 1},,{(int)inputRange},,,,,,,";
            CmdResult cmdResult = await mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M08, cmdParam);
            var iRet = cmdResult.Ret;
        }

        async void Cmd_InputRangeDutyRatio()
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal)
                return;
            using (UctlChSettingSelectItem selectItemPanel = new UctlChSettingSelectItem(mainVM))
            {
                UctlChSettingSelectItem.Result selectResult =
                    await selectItemPanel.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleInputRange_"),
                                                                   typeof(ModuleRA30_108Channel.InputRangeEnum_DutyRatio),
                                                                   (int)InputRangeDutyRatio);
                if (selectResult.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                    SendCmdInputRangeDutyRatio((ModuleRA30_108Channel.InputRangeEnum_DutyRatio)selectResult.SelectIndex);
            }
        }

        /// <summary>
        /// Uses the same dial handling as the other modes, with a narrower clamp for the duty-ratio
        /// range.
        /// </summary>
        async void JogDial_InputRangeDutyRatio(JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                #region 「JogDial_InputRange」からコピー
                int InputRange = (int)InputRangeDutyRatio;
                // With only four valid positions, range 2 with delta -5 gives 7, which is clamped
                // to 3.
                InputRange -= e.Delta;
                //Jログによると、InputRangeの最小値、最大値は0～3
                if (InputRange < 0)
                    InputRange = 0;
                else if (InputRange > 3)
                    InputRange = 3;
                // A value held at 0 or 3 by the clamp matches the current range, so no command
                // goes out.
                SendCmdInputRangeDutyRatio((ModuleRA30_108Channel.InputRangeEnum_DutyRatio)InputRange);
                #endregion
            });
        }
        #endregion
    }
}
