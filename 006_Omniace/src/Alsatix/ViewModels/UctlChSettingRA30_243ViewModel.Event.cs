/*
 * Sends M99 parameter commands for the selected channel of this slot's module and reconciles the
 * view with each reply; it also handles sheet selection by jog dial. Each SendCmd method attaches
 * its own handler to ComResM99Recieved and then sends a comma-separated command, where the field
 * position after 243 selects the parameter. On NAK the handler restores the previous value, and in
 * every case it detaches itself. Sheet_Click builds the list of sheets the jog dial may step
 * through and attaches the jog handler, which Sheet_LostFocus detaches. UpdateEnabled derives
 * enabled state and colours from the display mode and the channel's Active flag.
 */
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Omniace.Modules;
using Prism.Mvvm;
using System;
using System.Threading;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml;

namespace Omniace.ViewModels
{
    public partial class UctlChSettingRA30_243ViewModel
    {
        /// <summary>
        /// The wave type is the second field after 243: switch on sends DC (0) and switch off sends
        /// Saw (1). The handler is attached before the send, and the ID returned by SendCmd is kept
        /// in cmdWaveTypeID so the handler can skip replies to other commands.
        /// </summary>
        public async void SendCmdWaveTypeChange()
        {
            int intWaveType;
            if(WaveTypeSwitch == true)
            {
                intWaveType = (int)WaveType.DC;
            }
            else
            {
                intWaveType = (int)WaveType.Saw;
            }
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99WaveTypeRecieved;
            // Slot and channel are sent one-based, followed by 243 and eight positional fields.
            // For example, slotNo 0 with Ch2 and DC gives "1,2,243,,0,,,,,,", where only the
            // second field is filled.
            cmdWaveTypeID = await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99,
                                                       (slotNo + 1).ToString() + "," + ((int)SelectedChNo + 1).ToString() +
                                                       ",243,,"+ intWaveType +",,,,,,");
        }

        private void ComRACentral_ComResM99WaveTypeRecieved(object sender, RecieveCmdResponseEventArgs e)
        {
            // 波形種別変更のコマンド以外は弾く
            if (cmdWaveTypeID != e.ID)
            {
                return;
            }
            // NAKの場合はSwitchの値を元に戻す
            if (e.Ret == RecieveCmdResponseEventArgs.Result.NAK)
            {
                // Inverting assumes the user already toggled the switch before the send, so a NAK
                // flips it back. Going through the setter also resets WaveTypeText.
                WaveTypeSwitch = !WaveTypeSwitch;
            }

            // 応答待ちを解除
            mainVM.MainControl.ComRACentral.ComResM99Recieved -= ComRACentral_ComResM99WaveTypeRecieved;
        }

        /// <summary>
        /// Turning the channel on first assigns it a sheet from GetAddingSheetNumber on
        /// mainVM.MainControl.RA3100, before the command goes out. Turning it off leaves the sheet
        /// number unchanged.
        /// </summary>
        public async void SendCmdActiveChange()
        {
            int intActive;
            if (ActiveSwitch == true)
            {
                mainVM.MainControl.RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].SheetNo = mainVM.GetAddingSheetNumber(243, true);
                intActive = 1;
            }
            else
            {
                intActive = 0;
            }
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99ActiveRecieved;

            // Active is the first field after 243; for example, slot 0, Ch1, on gives
            // "1,1,243,1,,,,,,,". The returned ID is not stored, so the handler acts on the first
            // M99 reply raised while it is attached.
            await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99,
                                                       (slotNo + 1).ToString() + "," + ((int)SelectedChNo + 1).ToString() +
                                                       ",243," + intActive + ",,,,,,,");
        }

        private void ComRACentral_ComResM99ActiveRecieved(object sender, RecieveCmdResponseEventArgs e)
        {
            // NAKの場合はSwitchの値を元に戻す
            if (e.Ret == RecieveCmdResponseEventArgs.Result.NAK)
            {
                ActiveSwitch = !ActiveSwitch;
            }

            // 応答待ちを解除
            mainVM.MainControl.ComRACentral.ComResM99Recieved -= ComRACentral_ComResM99ActiveRecieved;
        }

        /// <summary>
        /// DCValue fills the third field. preDCValue still holds the last accepted value so the
        /// handler can put it back on NAK.
        /// </summary>
        public async void SendCmdDCValueChange()
        {
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99DCValueRecieved;
            cmdDCValueID = await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99,
                                                       (slotNo + 1).ToString() + "," + ((int)SelectedChNo + 1).ToString() +
                                                       ",243,,,"+ DCValue + ",,,,,");
        }

        /// <summary>
        /// IDs returned by SendCmd for the DC value and step commands. Their reply handlers compare
        /// them with e.ID.
        /// </summary>
        private int cmdDCValueID, cmdStepID;

        /// <summary>
        /// Matched by command ID, like the wave type reply.
        /// </summary>
        private void ComRACentral_ComResM99DCValueRecieved(object sender, RecieveCmdResponseEventArgs e)
        {
            if (cmdDCValueID != e.ID)
            {
                return;
            }
            // NAKの場合は値を元に戻す
            if (e.Ret == RecieveCmdResponseEventArgs.Result.NAK)
            {
                // Restoring through the property raises PropertyChanged, so the bound control
                // shows the accepted value again.
                DCValue = preDCValue;
            }
            else
            {
                // An ACK makes the sent value the restore point for the next NAK.
                preDCValue = DCValue;
            }
            // 応答待ちを解除
            mainVM.MainControl.ComRACentral.ComResM99Recieved -= ComRACentral_ComResM99DCValueRecieved;
        }


        /// <summary>
        /// Step is the fourth field; for example, Step 10 on slot 0, Ch1 gives "1,1,243,,,,10,,,,".
        /// </summary>
        public async void SendCmdStepChange()
        {
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99StepRecieved;
            cmdStepID = await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99,
                                                       (slotNo + 1).ToString() + "," + ((int)SelectedChNo + 1).ToString() +
                                                       ",243,,,,"+ Step + ",,,,");
        }

        private void ComRACentral_ComResM99StepRecieved(object sender, RecieveCmdResponseEventArgs e)
        {
            if (cmdStepID != e.ID)
            {
                return;
            }
            // NAKの場合は値を元に戻す
            if (e.Ret == RecieveCmdResponseEventArgs.Result.NAK)
            {
                Step = preStep;
            }
            else
            {
                preStep = Step;
            }
            // 応答待ちを解除
            mainVM.MainControl.ComRACentral.ComResM99Recieved -= ComRACentral_ComResM99StepRecieved;
        }

        /// <summary>
        /// Amp, Max and Min fill the fifth, sixth and seventh fields. As with the active command,
        /// their IDs are not kept, so each handler acts on the first M99 reply raised while it is
        /// attached.
        /// </summary>
        public async void SendCmdAmpChange()
        {
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99AmpRecieved;
            await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99,
                                                       (slotNo + 1).ToString() + "," + ((int)SelectedChNo + 1).ToString() +
                                                       ",243,,,,,"+ Amp + ",,,");
        }

        /// <summary>
        /// Same restore-or-commit pattern as the DC value handler, using preAmp.
        /// </summary>
        private void ComRACentral_ComResM99AmpRecieved(object sender, RecieveCmdResponseEventArgs e)
        {
            // NAKの場合は値を元に戻す
            if (e.Ret == RecieveCmdResponseEventArgs.Result.NAK)
            {
                Amp = preAmp;
            }
            else
            {
                preAmp = Amp;
            }
            // 応答待ちを解除
            mainVM.MainControl.ComRACentral.ComResM99Recieved -= ComRACentral_ComResM99AmpRecieved;
        }

        public async void SendCmdMaxChange()
        {
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99MaxRecieved;
            // For example, Max 100 on slot 1, Ch3 gives "2,3,243,,,,,,100,,".
            await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99,
                                                       (slotNo + 1).ToString() + "," + ((int)SelectedChNo + 1).ToString() +
                                                       ",243,,,,,,"+ Max + ",,");
        }

        private void ComRACentral_ComResM99MaxRecieved(object sender, RecieveCmdResponseEventArgs e)
        {
            // NAKの場合は値を元に戻す
            if (e.Ret == RecieveCmdResponseEventArgs.Result.NAK)
            {
                Max = preMax;
            }
            else
            {
                preMax = Max;
            }
            // 応答待ちを解除
            mainVM.MainControl.ComRACentral.ComResM99Recieved -= ComRACentral_ComResM99MaxRecieved;
        }

        public async void SendCmdMinChange()
        {
            mainVM.MainControl.ComRACentral.ComResM99Recieved += ComRACentral_ComResM99MinRecieved;
            await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99,
                                                       (slotNo + 1).ToString() + "," + ((int)SelectedChNo + 1).ToString() +
                                                       ",243,,,,,,,"+ Min + ",");
        }

        private void ComRACentral_ComResM99MinRecieved(object sender, RecieveCmdResponseEventArgs e)
        {
            // NAKの場合は値を元に戻す
            if (e.Ret == RecieveCmdResponseEventArgs.Result.NAK)
            {
                Min = preMin;
            }
            else
            {
                preMin = Min;
            }
            // 応答待ちを解除
            mainVM.MainControl.ComRACentral.ComResM99Recieved -= ComRACentral_ComResM99MinRecieved;
        }

        /// <summary>
        /// Does nothing in Record mode. Otherwise it reads the wave counts of the three sheets from
        /// the replay or live sheet settings. A sheet is offered only if it has room for one more
        /// wave (count + 1 within Constant.YTChartWaveNum) or is the channel's current sheet, so
        /// the current sheet is always included. For example, current sheet 1 with sheet 2 full
        /// gives [1, 3].
        /// </summary>
        public void Sheet_Click(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }
            int SheetRecordWCount1;
            int SheetRecordWCount2;
            int SheetRecordWCount3;
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                SheetRecordWCount1 = mainVM.SheetSettingArrayReplay[0].WaveCount;
                SheetRecordWCount2 = mainVM.SheetSettingArrayReplay[1].WaveCount;
                SheetRecordWCount3 = mainVM.SheetSettingArrayReplay[2].WaveCount;
            }
            else
            {
                SheetRecordWCount1 = mainVM.SheetSettingArray[0].WaveCount;
                SheetRecordWCount2 = mainVM.SheetSettingArray[1].WaveCount;
                SheetRecordWCount3 = mainVM.SheetSettingArray[2].WaveCount;
            }

            SelectableSheets = new System.Collections.Generic.List<int>();
            if (SheetRecordWCount1 + 1 <= Constant.YTChartWaveNum || SheetNo == MainPageViewModel.SheetEnum.Sheet1)
            {
                SelectableSheets.Add(1);
            }
            if (SheetRecordWCount2 + 1 <= Constant.YTChartWaveNum || SheetNo == MainPageViewModel.SheetEnum.Sheet2)
            {
                SelectableSheets.Add(2);
            }
            if (SheetRecordWCount3 + 1 <= Constant.YTChartWaveNum || SheetNo == MainPageViewModel.SheetEnum.Sheet3)
            {
                SelectableSheets.Add(3);
            }

            // Focus means the jog dial is subscribed and the focus border is shown;
            // Sheet_LostFocus reverses both.
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Sheet_JogdialRotationChanged);
            SheetBorderBrush = Constant.ForcusBorderColorBrush;
        }

        public void Sheet_LostFocus(object sender, RoutedEventArgs e)
        {
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Sheet_JogdialRotationChanged);
            SheetBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// Ignored in Record mode. The index change runs on the UI dispatcher because it sets the
        /// bound SheetNo.
        /// </summary>
        private async void Sheet_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                return;
            }
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal,
                () =>
                {
                    int index;
                    // Moves Delta positions through SelectableSheets and clamps at the ends
                    // instead of wrapping. With [1, 3] and current sheet 1, Delta +1 selects 3,
                    // Delta +5 also selects 3, and Delta -1 stays on 1. If the current sheet is
                    // not in the list, IndexOf returns -1 and the step starts from there.
                    index = SelectableSheets.IndexOf((int)SheetNo);
                    index = index + e.Delta;
                    if (index < 0)
                    {
                        index = 0;
                    }
                    else if (index >= SelectableSheets.Count)
                    {
                        index = SelectableSheets.Count - 1;
                    }
                    // Setting SheetNo also writes the choice into the channel model.
                    SheetNo = (MainPageViewModel.SheetEnum)SelectableSheets[index];
                });
        }

        /// <summary>
        /// Settings are editable only in Monitor mode. The sheet selector follows the channel's
        /// Active flag, read from the RA3100 field, and its text colours switch between active and
        /// disabled to match.
        /// </summary>
        private void UpdateEnabled()
        {
            Enabled = (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor);
            SheetNoEnabled = RA3100.Slot[slotNo].Module.Channels[(int)SelectedChNo].Active;
            SheetNoTitleForeground = SheetNoEnabled ? Constant.ActiveTitleTextColor : Constant.DisabledTitleTextColor;
            SheetNoForeground = SheetNoEnabled ? Constant.ActiveTextColor : Constant.DisabledTextColor;
        }
    }
}
