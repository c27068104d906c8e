using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Omniace.Views;
using System;
using System.Net;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Xaml.Controls.Primitives;


namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : Prism.Windows.Mvvm.ViewModelBase
    {

        /// <summary>
        /// Checks a thumbnail-selection command before it is applied. Parameter [0] is a slot 1..9
        /// or empty, [1] is a channel A..D or 1..4 or empty, and [2] is a value 0..3. The result is
        /// (accepted, ACK/NAK, error, reply text, index of the offending parameter or -1 when the
        /// error is not tied to one).
        /// </summary>
        public (bool, UICommandMode, UICommandErr, string, int) UICommandThumbnailSettingCheck(string[] paramArray)
        {

            // In MFG control mode the command is refused as Busy before any parameter is read.
            if (MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.MFG)
            {
                return (false, UICommandMode.NAK, UICommandErr.Busy, "", -1);
            }

            // With no parameters the command is accepted. The apply step then only refreshes the
            // current thumbnail.
            if (paramArray.Length == 0)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }

            int targetSlotNo;
            if (paramArray[0] == "")
            {
                // -1 means "no slot given". The channel checks below then fall back to the slot
                // the footer thumbnail already shows.
                targetSlotNo = -1;
            }
            else
            {
                var isSlotSccess = int.TryParse(paramArray[0], out targetSlotNo);
                if (isSlotSccess == false || targetSlotNo < 1 || targetSlotNo > 9)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 0);
                }
                else
                {
                    // Slot numbers on the wire are 1-based and the array is 0-based, so slot 3
                    // reads Slot[2].
                    var status = MainControl.RA3100.Slot[targetSlotNo - 1].Status;
                    // A slot that is blank, offline or still preparing is rejected with the same
                    // RangeOver as an out-of-range number.
                    if ((status == Slot.SlotStatus.Blank) || (status == Slot.SlotStatus.Offline) || (status == Slot.SlotStatus.InPreparation))
                    {
                        return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 0);
                    }
                    if (MainControl.RA3100.Slot[targetSlotNo - 1].Module.FftChartEnabled == false)
                    {
                        return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 0);
                    }
                }
            }

            int targetChannelNo;
            int targetMappingSlot = -1;
            if (paramArray.Length <= 1 || paramArray[1] == "")
            {
                targetChannelNo = -1;
            }
            else
            {
                // Channel letters map to numbers: A=1, B=2, C=3, D=4. The numeric form 1..4 is
                // accepted too.
                if (paramArray[1] == "A")
                {
                    targetChannelNo = 1;
                }
                else if (paramArray[1] == "B")
                {
                    targetChannelNo = 2;
                }
                else if (paramArray[1] == "C")
                {
                    targetChannelNo = 3;
                }
                else if (paramArray[1] == "D")
                {
                    targetChannelNo = 4;
                }
                else
                {
                    var isSuccess = int.TryParse(paramArray[1], out targetChannelNo);
                    if (isSuccess == false || targetChannelNo < 1 || targetChannelNo > 4)
                    {
                        return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 1);
                    }
                }
                if (targetSlotNo == -1)
                {
                    // TargetChannelSlotNo is 0-based, so +1 brings it to the 1..9 wire numbering
                    // before the range test.
                    targetMappingSlot = this.FooterThumbnail.TargetChannelSlotNo + 1;
                    if (targetMappingSlot < 1 || targetMappingSlot > 9)
                    {
                        return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 0);
                    }
                }
                else
                {
                    targetMappingSlot = targetSlotNo; ;
                }

                // The channel must exist on that module. On a 2-channel module, C or 3 is
                // rejected.
                if (targetChannelNo > MainControl.RA3100.Slot[targetMappingSlot - 1].Module.ChannelNum)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 1);
                }
            }

            // TargetChannel.No is 0-based, so it must stay below ChannelNum of the given slot. A
            // value of 2 fails on a 2-channel module.
            if (targetSlotNo != -1 && targetChannelNo == -1)
            {
                //スロットのみの指定の場合もチャネル情報をチェック
                if (this.FooterThumbnail.TargetChannel == null ||
                    MainControl.RA3100.Slot[targetSlotNo - 1].Module.ChannelNum <= this.FooterThumbnail.TargetChannel.No)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 1);
                }
            }

            // The third parameter is optional. Only its range is checked, and its value is not
            // used here or in the apply step.
            if (paramArray.Length <= 2)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            int addOrSwitch;
            // An empty third parameter passes unchecked.
            if (paramArray[2] != "")
            {
                var isSlotSccess = int.TryParse(paramArray[2], out addOrSwitch);
                if (isSlotSccess == false || addOrSwitch < 0 || addOrSwitch > 3)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 2);
                }
            }
            return (true, UICommandMode.ACK, UICommandErr.None, "", 0);

        }

        /// <summary>
        /// Applies a thumbnail command after the check step. An invalid value makes the method
        /// return without changing anything, and no error is reported from here.
        /// </summary>
        public async Task UICommandThumbnailSetting(string[] paramArray)
        {

            // When nothing is tapped, the command is checked again against the footer thumbnail's
            // state before any view is touched.
            if (TappedTarget == null)
            {
                if (paramArray.Length == 0)
                {

                    // TappedTarget is assigned on the UI thread because views read it.
                    await CallDispatcherRunAsync(() =>
                    {
                        TappedTarget = FooterThumbnail;
                    });
                }
                else
                {
                    // Without a target channel, the channel count is compared with
                    // Location.Value.Y/2. For example, Y=4 gives 2, which a 2-channel module
                    // rejects.
                    if (FooterThumbnail.TargetChannel == null)
                    {
                        int targetSlotNo;
                        int targetChNo;
                        var isSlotSccess = int.TryParse(paramArray[0], out targetSlotNo);
                        if (isSlotSccess == false || targetSlotNo < 1 || targetSlotNo > 9)
                        {
                            return;
                        }
                        else
                        {
                            var status = MainControl.RA3100.Slot[targetSlotNo - 1].Status;
                            if ((status == Slot.SlotStatus.Blank) || (status == Slot.SlotStatus.Offline) || (status == Slot.SlotStatus.InPreparation))
                            {
                                return;
                            }
                            if (MainControl.RA3100.Slot[targetSlotNo - 1].Module.FftChartEnabled == false)
                            {
                                return;
                            }
                        }

                        if (paramArray.Length != 1)
                        {
                            var isChSccess = int.TryParse(paramArray[1], out targetChNo);
                            if (isChSccess == false || targetChNo < 1 || targetChNo > 4)
                            {
                                return;
                            }
                            if (targetChNo > MainControl.RA3100.Slot[targetSlotNo - 1].Module.ChannelNum)
                            {
                                return;
                            }
                        }
                        else
                        {
                            //LocationがNullの場合は事前にアサートしているのでLocationはnullではない
                            if (MainControl.RA3100.Slot[targetSlotNo - 1].Module.ChannelNum <=
                                FooterThumbnail.Location.Value.Y/2)
                            {
                                return;
                            }
                        }

                    }
                    else
                    {
                        int targetSlotNo;
                        if (paramArray[0] != "")
                        {
                            var isSlotSccess = int.TryParse(paramArray[0], out targetSlotNo);
                            // This path tests only the lower bound of the slot number.
                            if (isSlotSccess == false || targetSlotNo < 1)
                            {
                                return;
                            }
                            else
                            {
                                var status = MainControl.RA3100.Slot[targetSlotNo - 1].Status;
                                if ((status == Slot.SlotStatus.Blank) || (status == Slot.SlotStatus.Offline) || (status == Slot.SlotStatus.InPreparation))
                                {
                                    return;
                                }
                                if (MainControl.RA3100.Slot[targetSlotNo - 1].Module.FftChartEnabled == false)
                                {
                                    return;
                                }
                            }

                            if (paramArray.Length != 1)
                            {
                                int targetChNo;
                                var isChSccess = int.TryParse(paramArray[1], out targetChNo);
                                if (isChSccess == false || targetChNo < 1 || targetChNo > 4)
                                {
                                    return;
                                }
                            }
                        }

                        if (paramArray.Length <= 1 || paramArray[1] == "")
                        {
                            if (FooterThumbnail.TargetChannel.No >= FooterThumbnail.TargetChannel.ChannelHeader.ModuleSetting.ChannelNum)
                            {
                                return;
                            }
                        }
                    }
                }
            }

            // The tapped thumbnail takes priority, and the footer thumbnail is the fallback.
            var targetFftChart = TappedTarget ?? FooterThumbnail;

            // With no parameters, only the next/previous switch states and the graph are
            // refreshed. Channel No 3 on a 4-channel module disables "next", and No 0 disables
            // "previous".
            if (paramArray.Length == 0)
            {
                if ((targetFftChart.TargetChannel.No + 1) >= targetFftChart.TargetChannel.ChannelHeader.ModuleSetting.ChannelNum)
                {
                    EnableSwNextTarget = false;
                }
                else
                {
                    EnableSwNextTarget = true;
                }

                if ((targetFftChart.TargetChannel.No - 1) < 0)
                {
                    EnableSwPreviousTarget = false;
                }
                else
                {
                    EnableSwPreviousTarget = true;
                }
                targetFftChart.ModuleSetting = targetFftChart.TargetChannel.ChannelHeader.ModuleSetting;

                await CallDispatcherRunAsync(() =>
                {
                    targetFftChart.GraphDelete();
                });

                return;
            }

            //Nullではないことは事前にアサートしている
            int nowTargetCh = targetFftChart.TargetChannel.No;
            //置き換え
            if (paramArray.Length == 1 ||
                (paramArray.Length >= 2 && paramArray[1] == "" && nowTargetCh != 0))
            {
                // This branch replaces the module: either the slot is given alone, or the channel
                // is empty while the current channel is not the first.
                int targetSlotNo;
                if (paramArray.Length == 1)
                {
                    var slotResult = int.TryParse(paramArray[0], out targetSlotNo);
                    if (slotResult == false || targetSlotNo < 1 || targetSlotNo > 9)
                    {
                        return;
                    }
                }
                else
                {
                    // With an empty channel the slot is kept from the current module, so only the
                    // channel is re-resolved.
                    targetSlotNo = targetFftChart.TargetChannel.ChannelHeader.ModuleSetting.SlotNo;
                }

                Slot targetSlot = MainControl.RA3100.Slot[targetSlotNo - 1];

                // The current channel index must also fit the new module. Channel No 2 cannot move
                // to a 2-channel module.
                if ((targetSlot.Status == Slot.SlotStatus.Blank) == true ||
                    (targetSlot.Status == Slot.SlotStatus.Offline) == true ||
                    (targetSlot.Module.FftChartEnabled) == false ||
                    (targetSlot.Status == Slot.SlotStatus.InPreparation) ||
                    (nowTargetCh + 1) > targetSlot.Module.ChannelNum)
                {
                    return;
                }
                if (!((targetFftChart.TargetChannel.No + 1) == 1))
                {
                    EnableSwNextTarget = true;
                }
                // The change is written to the touched thumbnail if there is one. Otherwise, while
                // dragging is enabled, it goes to the temporary copy.
                if (o_touchThumbnail != null)
                {
                    targetFftChart = o_touchThumbnail;
                }
                else if (footerThumbnailDragEnabled == true)
                {
                    FooterThumbnail = targetFftChart;
                    footerThumbnailTemp.SetSlotChNo();
                    targetFftChart = footerThumbnailTemp;
                }
                targetFftChart.ModuleSetting = targetSlot.Module;

                int targetChNo;
                if (paramArray.Length == 1)
                {
                    // A slot given alone selects the module's first channel (index 0).
                    targetChNo = 0;
                }
                else
                {
                    var chResult = int.TryParse(paramArray[1], out targetChNo);
                    if (chResult == false || targetChNo < 1 || targetChNo > 4)
                    {
                        return;
                    }
                    // Wire channels 1..4 become array indexes 0..3.
                    targetChNo -= 1;
                }

                if (targetChNo >= targetSlot.Module.ChannelNum)
                {
                    return;
                }

                RAChannelHeader targetChannelHeader = targetSlot.ChannelHeader[targetChNo];
                targetFftChart.TargetChannel = targetChannelHeader;
                ReferenceChSlot targetChannel = targetChannelHeader.ReferenceChSlot;

                // The Y scales are reset and the chart is redrawn on the UI thread. A
                // magnification below 1 draws from T12_Channel_Buf, otherwise from
                // T12_Channel_Buf_Ex.
                await CallDispatcherRunAsync(async () =>
                {
                    targetFftChart.YScale_Y1 = 0;
                    targetFftChart.YScale_Y2 = 0;
                    targetFftChart.YScale_Y3 = 0;
                    targetFftChart.YScale_Y4 = 0;
                    targetFftChart.FooterThumbnail_OneConvertTwo_LogarithmicTimebase_FFTBtn_IsChecked = false;
                    if (targetFftChart.FooterThumbnail_Chart_Magnification < 1)
                    {
                        await targetFftChart.SetDispChart(16384, targetChannel.T12_Channel_Buf, targetChannelHeader);
                    }
                    else
                    {
                        await targetFftChart.SetDispChart(16384, targetChannel.T12_Channel_Buf_Ex, targetChannelHeader);
                    }
                });

                // Thumbnail collection
                var selectIndex = FooterThumbnailCollection.IndexOf(targetFftChart);
                // The item is removed and reinserted at the same index so the collection raises
                // change notifications and the view redraws it. targetFftChart must already be in
                // the collection, because an index of -1 would make Insert throw.
                FooterThumbnailCollection.Remove(targetFftChart);
                FooterThumbnailCollection.Insert(selectIndex, targetFftChart);

            }

            // This branch switches channels within the same module and runs only with exactly two
            // parameters and a non-empty channel.
            if (paramArray.Length == 2 && paramArray[1] != "" && nowTargetCh != 0) //9/2 Chが押されている場合のみ
            {
                int targetChNo;
                var chResult = int.TryParse(paramArray[1], out targetChNo);
                if (chResult == false || targetChNo < 1 || targetChNo > 4)
                {
                    return;
                }
                targetChNo -= 1;

                // The channel bound comes from the footer thumbnail's module, whichever thumbnail
                // is changed.
                if ((targetChNo + 1) <= FooterThumbnail.TargetChannel.ChannelHeader.ModuleSetting.ChannelNum)
                {

                    EnableSwNextTarget = (FooterThumbnail.TargetChannel.No + 1) >=
                        FooterThumbnail.TargetChannel.ChannelHeader.ModuleSetting.ChannelNum
                        ? false : true;
                    if (!((FooterThumbnail.TargetChannel.No - 1) < 0))
                    {
                        EnableSwPreviousTarget = true;
                    }

                    if (o_touchThumbnail == null)
                    {
                        await CallDispatcherRunAsync(() =>
                        {
                            FooterThumbnail.YScale_Y1 = 0;
                            FooterThumbnail.YScale_Y2 = 0;
                            FooterThumbnail.YScale_Y3 = 0;
                            FooterThumbnail.YScale_Y4 = 0;
                            FooterThumbnail.FooterThumbnail_OneConvertTwo_LogarithmicTimebase_FFTBtn_IsChecked = false;
                        });
                        // Item1 becomes the new target channel header, and Item2 supplies the
                        // sample buffers.
                        var changeChCom =
                            FooterThumbnail.TargetChannel.ChannelHeader.GetChannelConnectMachineToCentral(targetChNo);
                        FooterThumbnail.TargetChannel = changeChCom.Item1;
                        await CallDispatcherRunAsync(async () =>
                        {
                            if (FooterThumbnail.FooterThumbnail_Chart_Magnification < 1)
                            {
                                await FooterThumbnail.SetDispChart(16384, changeChCom.Item2.T12_Channel_Buf,
                                changeChCom.Item1);
                            }
                            else
                            {
                                await FooterThumbnail.SetDispChart(16384, changeChCom.Item2.T12_Channel_Buf_Ex,
                                changeChCom.Item1);
                            }
                            footerThumbnailTemp.YScale_Y1 = 0;
                            footerThumbnailTemp.YScale_Y2 = 0;
                            footerThumbnailTemp.YScale_Y3 = 0;
                            footerThumbnailTemp.YScale_Y4 = 0;
                            footerThumbnailTemp.FooterThumbnail_OneConvertTwo_LogarithmicTimebase_FFTBtn_IsChecked = false;
                        });
                    }

                    else
                    {
                        await CallDispatcherRunAsync(() =>
                        {
                            o_touchThumbnail.YScale_Y1 = 0;
                            o_touchThumbnail.YScale_Y2 = 0;
                            o_touchThumbnail.YScale_Y3 = 0;
                            o_touchThumbnail.YScale_Y4 = 0;
                            o_touchThumbnail.FooterThumbnail_OneConvertTwo_LogarithmicTimebase_FFTBtn_IsChecked = false;
                        });
                        var changeChCom =
                           o_touchThumbnail.TargetChannel.ChannelHeader.GetChannelConnectMachineToCentral(targetChNo);
                        o_touchThumbnail.TargetChannel = changeChCom.Item1;
                        await CallDispatcherRunAsync(async () =>
                        {
                            if (o_touchThumbnail.FooterThumbnail_Chart_Magnification < 1)
                            {
                                await o_touchThumbnail.SetDispChart(16384, changeChCom.Item2.T12_Channel_Buf,
                                changeChCom.Item1);
                            }
                            else
                            {
                                await o_touchThumbnail.SetDispChart(16384, changeChCom.Item2.T12_Channel_Buf_Ex,
                                changeChCom.Item1);
                            }
                            o_touchThumbnail.YScale_Y1 = 0;
                            o_touchThumbnail.YScale_Y2 = 0;
                            o_touchThumbnail.YScale_Y3 = 0;
                            o_touchThumbnail.YScale_Y4 = 0;
                            o_touchThumbnail.FooterThumbnail_OneConvertTwo_LogarithmicTimebase_FFTBtn_IsChecked = false;


                        });
                        // The touched thumbnail follows the tapped one, and the tapped handler
                        // runs again on the UI thread.
                        if (!(o_touchThumbnail == TappedTarget))
                        {
                            o_touchThumbnail = TappedTarget;
                            await CallDispatcherRunAsync(() =>
                            {
                                targetFftChart.o_thumbnail_Tapped();
                            });
                        }
                    }

                    //Thumbrail collection
                    var selectIndex = FooterThumbnailCollection.IndexOf(targetFftChart);
                    FooterThumbnailCollection.Remove(targetFftChart);
                    FooterThumbnailCollection.Insert(selectIndex, targetFftChart);

                    // This call is not awaited, so the method can continue before the page is
                    // copied.
                    MainControl.ViewModel.CallDispatcherRunAsync(() =>
                    {
                        TappedTarget.Page = targetFftChart.Page;
                    });
                }
            }

            //チャネルコンボボックス変更処理
            ToggleButton toggleButton = (paramArray.Length <= 1 || paramArray[1] == "") ? d_sw_1_A : d_sw_1_B;

            string[] letter = { "A", "B", "C", "D" };
            int num;
            if (paramArray.Length <= 1 || paramArray[1] == "")
            {
                num = 0;
            }
            else
            { int.TryParse(paramArray[1], out num); }

            // The channel header name is shown when it is set. Otherwise the letter for num is
            // shown.
            toggleButton.Tag = (targetFftChart.TargetChannel.ChannelHeader.Name == string.Empty)
                ? letter[num] : targetFftChart.TargetChannel.ChannelHeader.Name;

            // With no bound menu, phase difference is simply turned off. Otherwise the touched
            // thumbnail is re-pointed to the tapped one according to which phase-difference
            // switches are on.
            if (bindMenu == null)
            {
                targetFftChart.FeatureMenu.o_phaseDifferenceEnabled = false;
            }
            else if (o_touchThumbnail == null)
            {
                if (TappedTarget.FeatureMenu.o_phaseDifferenceSW)
                {
                    o_touchThumbnail = TappedTarget;
                    targetFftChart.FeatureMenu.o_phaseDifferenceEnabled = false;
                }

            }
            else
            {
                if ((o_touchThumbnail != TappedTarget) && o_touchThumbnail.FeatureMenu.o_phaseDifferenceSW)
                {
                    //すでに切り変えボタンが押されたあとにサムネイルタップ
                    //二枚のサムネイルのフェーズ差分をfalse
                    TappedTarget.FeatureMenu.h_ChangePhaseEnabled = false;
                    o_touchThumbnail.FeatureMenu.o_phaseDifferenceEnabled = false;
                    TappedTarget.FeatureMenu.h_ChangePhaseEnabled = true;
                    o_touchThumbnail = TappedTarget;
                }
                else if ((o_touchThumbnail != TappedTarget) && !(o_touchThumbnail.FeatureMenu.o_phaseDifferenceSW) &&
                         targetFftChart.FeatureMenu.o_phaseDifferenceSW)
                {
                    //一枚切り変えボタンが押されたあとに他のサムネイルをタップ。
                    o_touchThumbnail.FeatureMenu.o_phaseDifferenceEnabled = false;
                    TappedTarget.FeatureMenu.h_ChangePhaseEnabled = true;
                    targetFftChart.FeatureMenu.o_phaseDifferenceEnabled = false;
                    o_touchThumbnail = TappedTarget;
                }
                else
                {
                    //一枚もしくはニ枚のみで切り変えボタンが押したあとにサムネイルタップ
                    if ((TappedTarget.FeatureMenu.o_phaseDifferenceSW) && bindMenu.o_phaseDifferenceEnabled)
                    {
                        //切り変えボタンを押された後に自分のメニューのサムネイルを切り替え
                        TappedTarget.FeatureMenu.h_ChangePhaseEnabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Replies with grid color, trigger line, mark line, follow cursor, search line, X-axis
        /// notation and TS/PBPS, comma-separated in that order. Flags are sent as 0/1 and the
        /// notation as its enum value.
        /// </summary>
        public static (UICommandMode, UICommandErr, string, int) UIGetCommandYtDisplaySetting(
            string[] paramArray, RA3100Structure rA3100, MainPageViewModel viewModel)
        {
            int dispColor = viewModel.YTGridColorIndex;
            var isDispTriggerLine = Convert.ToInt32(viewModel.YTTriggerLineEnable);
            var isDispMarkLine = Convert.ToInt32(viewModel.YTMarkLineEnable);
            var isDispCursorLine = Convert.ToInt32(viewModel.YTFollowCursorEnable);
            var isDispSearchLine = Convert.ToInt32(viewModel.YTSearchResultLineEnable);
            var xAxisNotation = (int)viewModel.YTXAxisNotationMonitor;
            var isDspTsPbps = Convert.ToInt32(viewModel.GraphSetting_Monitor.YTDispTSPBPSEnable);
            string retStr = dispColor +
                            "," + isDispTriggerLine +
                            "," + isDispMarkLine +
                            "," + isDispCursorLine +
                            "," + isDispSearchLine +
                            "," + xAxisNotation +
                            "," + isDspTsPbps;
            return (UICommandMode.ACK, UICommandErr.None, retStr, -1);
        }

        /// <summary>
        /// Checks up to seven YT display parameters in the same order as the reply. Parsing stops
        /// at the first absent one with ACK, and an empty one is skipped. Color and notation take
        /// 0..2, and the rest take 0..1.
        /// </summary>
        public static (bool, UICommandMode, UICommandErr, string, int) UICommandYtDisplaySettingCheck(
                         string[] paramArray, RA3100Structure rA3100)
        {

            int dispColor = 0;
            int isDispTriggerLine = 0;
            int isDispMarkLine = 0;
            int isDispCursorLine = 0;
            int isDispSearchLine = 0;
            int xAxisNotation = 0;
            int isTs = 0;
            int param = 0;

            param = 0;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out dispColor) == false || dispColor < 0 || dispColor > 2)
                {
                    // The returned index is the zero-based position of the bad parameter, so a bad
                    // mark-line value reports 2.
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 1;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out isDispTriggerLine) == false || isDispTriggerLine < 0 || isDispTriggerLine > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 2;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out isDispMarkLine) == false || isDispMarkLine < 0 || isDispMarkLine > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 3;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out isDispCursorLine) == false || isDispCursorLine < 0 || isDispCursorLine > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 4;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out isDispSearchLine) == false || isDispSearchLine < 0 || isDispSearchLine > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 5;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out xAxisNotation) == false || xAxisNotation < 0 || xAxisNotation > 2)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 6;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out isTs) == false || isTs < 0 || isTs > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
        }

        /// <summary>
        /// Applies YT display settings. It indexes all seven positions directly, so it expects
        /// seven entries, with empty ones for values that should stay unchanged.
        /// </summary>
        public static async Task UICommandYtDisplaySetting(
                string[] paramArray, RA3100Structure rA3100, CoreDispatcher dispatcher, MainPageViewModel viewModel)
        {

            int dispColor = 0;
            int isDispTriggerLine = 0;
            int isDispMarkLine = 0;
            int isDispCursorLine = 0;
            int isDispSearchLine = 0;
            int xAxisNotation = 0;
            int isTs = 0;
            int param = 0;

            param = 0;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out dispColor) == true)
                {
                    viewModel.YTGridColorIndex = dispColor;
                }
            }

            param = 1;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out isDispTriggerLine) == true)
                {
                    // Convert.ToBoolean treats any non-zero value as true. The check step limits
                    // the value to 0 or 1.
                    viewModel.YTTriggerLineEnable = Convert.ToBoolean(isDispTriggerLine);
                }
            }

            param = 2;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out isDispMarkLine) == true)
                {
                    viewModel.YTMarkLineEnable = Convert.ToBoolean(isDispMarkLine);
                }
            }

            param = 3;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out isDispCursorLine) == true)
                {
                    viewModel.YTFollowCursorEnable = Convert.ToBoolean(isDispCursorLine);
                }
            }

            param = 4;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out isDispSearchLine) == true)
                {
                    viewModel.YTSearchResultLineEnable = Convert.ToBoolean(isDispSearchLine);
                }
            }

            param = 5;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out xAxisNotation) == true)
                {
                    // The number is cast straight to the enum, so its range rests on the 0..2
                    // check.
                    viewModel.YTXAxisNotationMonitor = (XAxisNotationEnum)xAxisNotation;
                }
            }

            param = 6;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out isTs) == true)
                {
                    viewModel.GraphSetting_Monitor.YTDispTSPBPSEnable = Convert.ToBoolean(isTs);
                }
            }
        }

        /// <summary>
        /// Checks the record/print control command. Parameter [0] takes 0 or 1 and may be empty.
        /// The command is refused as Busy while printing is running or prohibited.
        /// </summary>
        public static (bool, UICommandMode, UICommandErr, string, int) UICommandControlModeCheck(
                string[] paramArray, MainPageViewModel viewModel)
        {

            // An empty parameter list is reported as ParamNumOver, not as a missing value.
            if (paramArray.Length < 1)
            {
                return (false, UICommandMode.NAK, UICommandErr.ParamNumOver, "", -1);
            }

            int mode = 0;
            if (paramArray[mode + 0] != "")
            {
                int tmp = 0;
                if (Int32.TryParse(paramArray[mode + 0], out tmp) == false || tmp < 0 || tmp > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", mode);
                }
            }

            if (viewModel.PrintStatus != PrintKeyStatusEnum.Stop)
            {
                return (false, UICommandMode.NAK, UICommandErr.Busy, "", -1);
            }

            if (viewModel.PrintProhibit == true)
            {
                return (false, UICommandMode.NAK, UICommandErr.Busy, "", -1);
            }

            return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
        }

        /// <summary>
        /// 0 starts printing and 1 stops it. Both run on the UI thread, and an empty or unparsable
        /// value does nothing.
        /// </summary>
        public static async Task UICommandControlMode(string[] paramArray, MainPageViewModel viewModel, CoreDispatcher dispatcher)
        {

            int mode = 0;
            if (paramArray[mode + 0] != "")
            {
                int tmp = 0;
                if (Int32.TryParse(paramArray[mode + 0], out tmp) == true)
                {


                    if (tmp == 0)
                    {
                        await viewModel.CallDispatcherRunAsync(async () =>
                        {
                            await viewModel.UIWritePrintAsync();
                        });
                    }


                    else
                    {
                        await viewModel.CallDispatcherRunAsync(() =>
                        {
                            viewModel.UIStopPrint();
                        });

                    }
                }
            }
        }

        /// <summary>
        /// Replies with active, mode, target, protocol, IP address, port, data kind, thinning and
        /// timestamp, comma-separated in that order.
        /// </summary>
        public static (UICommandMode, UICommandErr, string, int) UIGetCommandDataTransferSetting(
                                                string[] paramArray, MainPageViewModel viewModel)
        {
            int active = Convert.ToInt32(viewModel.DataTransferActive);
            int mode = (int)viewModel.DataTransferMode;
            int target = (int)viewModel.DataTransferTarget;
            int protocol = (int)viewModel.DataTransferProtocol;
            // The address is written through IPAddress.ToString, so IPv4 goes out in dotted form.
            string ipAddress = viewModel.DataTransferUdpDestinationIPAddress.ToString();
            int port = viewModel.DataTransferUdpDestinationPort;
            int data = (int)viewModel.DataTransferTransferData;
            int thin = viewModel.DataTransferThinningOut;
            int ts = Convert.ToInt32(viewModel.DataTransferTimeStamp);

            string retStr = active +
                            "," + mode +
                            "," + target +
                            "," + protocol +
                            "," + ipAddress +
                            "," + port +
                            "," + data +
                            "," + thin +
                            "," + ts;
            return (UICommandMode.ACK, UICommandErr.None, retStr, -1);
        }

        /// <summary>
        /// Checks the data-transfer command with up to nine parameters in the reply order. In MFG
        /// mode it is refused as FailExe with index -3.
        /// </summary>
        public static (bool, UICommandMode, UICommandErr, string, int) UICommandDataTransferSettingCheck(
                                                            string[] paramArray, MainPageViewModel viewModel)
        {
            if (viewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.MFG)
            {
                return (false, UICommandMode.NAK, UICommandErr.FailExe, "", -3);
            }

            int param = 0;
            int tmpActive = 0;
            param = 0;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out tmpActive) == false || tmpActive < 0 || tmpActive > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 1;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                // Any setting after the active flag is refused while transfer is active or while
                // this same command turns it on. "0,1" is accepted, but "1,1" gives FailExe on
                // parameter 1. An empty entry bypasses this check.
                if (viewModel.DataTransferActive == true || tmpActive == 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.FailExe, "", param);
                }

                int tmp = 0;
                // Mode takes 0..2. Target, protocol, data kind and timestamp take 0..1.
                if (Int32.TryParse(paramArray[param + 0], out tmp) == false || tmp < 0 || tmp > 2)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 2;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (viewModel.DataTransferActive == true || tmpActive == 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.FailExe, "", param);
                }

                int tmp = 0;
                if (Int32.TryParse(paramArray[param + 0], out tmp) == false || tmp < 0 || tmp > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 3;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (viewModel.DataTransferActive == true || tmpActive == 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.FailExe, "", param);
                }

                int tmp = 0;
                if (Int32.TryParse(paramArray[param + 0], out tmp) == false || tmp < 0 || tmp > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 4;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (viewModel.DataTransferActive == true || tmpActive == 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.FailExe, "", param);
                }

                IPAddress tmp;
                // The address must parse as IPAddress. Either IPv4 or IPv6 text passes.
                if (IPAddress.TryParse(paramArray[param + 0], out tmp) == false)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 5;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (viewModel.DataTransferActive == true || tmpActive == 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.FailExe, "", param);
                }

                int tmp = 0;
                // The port range is 0..65535, the full 16-bit range, so 0 is also accepted.
                if (Int32.TryParse(paramArray[param + 0], out tmp) == false || tmp < 0 || tmp > 65535)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 6;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (viewModel.DataTransferActive == true || tmpActive == 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.FailExe, "", param);
                }

                int tmp = 0;
                if (Int32.TryParse(paramArray[param + 0], out tmp) == false || tmp < 0 || tmp > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 7;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (viewModel.DataTransferActive == true || tmpActive == 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.FailExe, "", param);
                }

                int tmp = 0;
                // Thinning takes 1..1000, and 0 is refused.
                if (Int32.TryParse(paramArray[param + 0], out tmp) == false || tmp < 1 || tmp > 1000)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 8;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (viewModel.DataTransferActive == true || tmpActive == 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.FailExe, "", param);
                }

                int tmp = 0;
                if (Int32.TryParse(paramArray[param + 0], out tmp) == false || tmp < 0 || tmp > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
        }

        /// <summary>
        /// Applies data-transfer settings in parameter order. It indexes all nine positions
        /// directly, so it expects nine entries, with empty ones left unchanged. It always returns
        /// ACK.
        /// </summary>
        public static async Task<(bool, UICommandMode, UICommandErr, string, int)> UICommandDataTransferSetting(
                                            string[] paramArray, MainPageViewModel viewModel, CoreDispatcher dispatcher)
        {
            int active = 0;
            int mode = 0;
            int target = 0;
            int protocol = 0;
            IPAddress ipAddress;
            int port = 0;
            int data = 0;
            int thin = 0;
            int ts = 0;
            int param = 0;

            param = 0;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out active) == true)
                {
                    viewModel.DataTransferActive = Convert.ToBoolean(active);
                }

            }

            param = 1;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out mode) == true)
                {
                    // These enum casts depend on the ranges enforced by the check step.
                    viewModel.DataTransferMode = (DataTransferModeEnum)mode;
                }
            }

            param = 2;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out target) == true)
                {
                    viewModel.DataTransferTarget = (DataTransferTargetEnum)target;
                }

            }
            param = 3;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out protocol) == true)
                {
                    viewModel.DataTransferProtocol = (DataTransferProtocolEnum)protocol;
                }

            }

            param = 4;
            if (paramArray[param + 0] != "")
            {
                if (IPAddress.TryParse(paramArray[param + 0], out ipAddress) == true)
                {
                    viewModel.DataTransferUdpDestinationIPAddress = ipAddress;
                }
            }

            param = 5;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out port) == true)
                {
                    viewModel.DataTransferUdpDestinationPort = port;
                }
            }

            param = 6;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out data) == true)
                {
                    viewModel.DataTransferTransferData = (DataTransferTransferDataEnum)data;
                }
            }

            param = 7;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out thin) == true)
                {
                    viewModel.DataTransferThinningOut = thin;
                }
            }

            param = 8;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out ts) == true)
                {
                    viewModel.DataTransferTimeStamp = Convert.ToBoolean(ts);
                }
            }

            return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
        }
    }
}
