/*
 * Handles two remote UI commands whose arguments arrive as string arrays.
 * UICommandThumbnailSetting points an FFT thumbnail chart at a slot and channel. It first
 * validates the arguments against the slot's state and channel count. It then either refreshes the
 * next/previous switches (no arguments), replaces the chart's slot (slot only, or an empty channel
 * off index 0), or switches its channel (slot and channel). Finally it updates the channel toggle
 * button and the phase-difference menu flags. Chart changes and redraws go through
 * CallDispatcherRunAsync. UICommandControlMode starts or stops printing from one numeric argument.
 */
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
        /// paramArray holds an optional slot number (1–9) and an optional channel number (1–4). The
        /// chart acted on is TappedTarget, or FooterThumbnail when nothing is tapped;
        /// o_touchThumbnail and footerThumbnailTemp can take its place below. Any failed check
        /// returns quietly.
        /// </summary>
        public async Task UICommandThumbnailSetting(string[] paramArray)
        {

            // With no tapped chart, the arguments are checked against FooterThumbnail before
            // anything changes. With no arguments, FooterThumbnail becomes the tapped chart, and
            // the awaited dispatch ensures TappedTarget is set before it is read below.
            if (TappedTarget == null)
            {
                if (paramArray.Length == 0)
                {

                    await CallDispatcherRunAsync(() =>
                    {
                        TappedTarget = FooterThumbnail;
                    });
                }
                else
                {
                    // FooterThumbnail shows no channel yet. The slot must be 1–9, must not be
                    // blank, offline or in preparation, and its module must have FFT charts
                    // enabled. Slot n is Slot[n - 1].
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

                        // A channel argument must be 1–4 and within the module's channel count, so
                        // channel 3 on a two-channel module is refused.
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
                                // With a slot only, the module's channel count must exceed half of
                                // Location.Y. For Y = 4, a two-channel module is refused and a
                                // three-channel one passes.
                                return;
                            }
                        }

                    }
                    else
                    {
                        // FooterThumbnail already shows a channel. An empty slot string skips the
                        // slot checks. Otherwise the slot must parse, be at least 1 and pass the
                        // same status and FFT checks, and a channel argument must be 1–4.
                        int targetSlotNo;
                        if (paramArray[0] != "")
                        {
                            var isSlotSccess = int.TryParse(paramArray[0], out targetSlotNo);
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

                        // Without a channel argument, the current channel index must be below its
                        // module's channel count.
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

            // When TappedTarget was null and arguments were given, it is still null here, so
            // FooterThumbnail is used.
            var targetFftChart = TappedTarget ?? FooterThumbnail;

            // With no arguments, only the next/previous switches are refreshed from the chart's
            // zero-based channel index. For example, index 1 on a two-channel module disables next
            // (1 + 1 >= 2) and enables previous. ModuleSetting is then taken from the channel, and
            // the graph is cleared on the UI thread.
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
                // Replacement path: taken for a slot-only argument, or for an empty channel while
                // the chart is off index 0; the latter keeps the chart's own slot number. When a
                // channel is given and the current index is 0, neither this path nor the channel
                // path runs.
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
                    targetSlotNo = targetFftChart.TargetChannel.ChannelHeader.ModuleSetting.SlotNo;
                }

                Slot targetSlot = MainControl.RA3100.Slot[targetSlotNo - 1];

                // The target slot must be usable and must have enough channels for the current
                // index. For example, current index 2 needs three channels.
                if ((targetSlot.Status == Slot.SlotStatus.Blank) == true ||
                    (targetSlot.Status == Slot.SlotStatus.Offline) == true ||
                    (targetSlot.Module.FftChartEnabled) == false ||
                    (targetSlot.Status == Slot.SlotStatus.InPreparation) ||
                    (nowTargetCh + 1) > targetSlot.Module.ChannelNum)
                {
                    return;
                }
                // Next is enabled whenever the chart is off index 0; it is never disabled here.
                if (!((targetFftChart.TargetChannel.No + 1) == 1))
                {
                    EnableSwNextTarget = true;
                }
                // A touched thumbnail takes the update. Otherwise, while dragging is on, the chart
                // becomes FooterThumbnail and footerThumbnailTemp is updated in its place after
                // SetSlotChNo.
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
                // A slot-only argument selects channel index 0. A channel argument 1–4 becomes
                // index 0–3 and must exist on the module.
                if (paramArray.Length == 1)
                {
                    targetChNo = 0;
                }
                else
                {
                    var chResult = int.TryParse(paramArray[1], out targetChNo);
                    if (chResult == false || targetChNo < 1 || targetChNo > 4)
                    {
                        return;
                    }
                    targetChNo -= 1;
                }

                if (targetChNo >= targetSlot.Module.ChannelNum)
                {
                    return;
                }

                // The chart now shows the chosen channel header, and its ReferenceChSlot supplies
                // the sample buffers.
                RAChannelHeader targetChannelHeader = targetSlot.ChannelHeader[targetChNo];
                targetFftChart.TargetChannel = targetChannelHeader;
                ReferenceChSlot targetChannel = targetChannelHeader.ReferenceChSlot;

                // On the UI thread, the four Y scales are zeroed and the logarithmic-timebase FFT
                // button is unchecked before redrawing. A magnification below 1 draws from
                // T12_Channel_Buf; otherwise it draws from T12_Channel_Buf_Ex.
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
                // Taking the chart out and putting it back at the same index keeps its position,
                // while the collection sees a removal and an insertion.
                FooterThumbnailCollection.Remove(targetFftChart);
                FooterThumbnailCollection.Insert(selectIndex, targetFftChart);

            }

            // Channel path: exactly two arguments, a non-empty channel and a current index other
            // than 0. nowTargetCh was read before the replacement path could change the chart.
            if (paramArray.Length == 2 && paramArray[1] != "" && nowTargetCh != 0) //9/2 Chが押されている場合のみ
            {
                int targetChNo;
                var chResult = int.TryParse(paramArray[1], out targetChNo);
                if (chResult == false || targetChNo < 1 || targetChNo > 4)
                {
                    return;
                }
                targetChNo -= 1;

                // The new index must exist on FooterThumbnail's module. Next follows
                // FooterThumbnail's current index; previous is only ever enabled here.
                if ((targetChNo + 1) <= FooterThumbnail.TargetChannel.ChannelHeader.ModuleSetting.ChannelNum)
                {

                    EnableSwNextTarget = (FooterThumbnail.TargetChannel.No + 1) >=
                        FooterThumbnail.TargetChannel.ChannelHeader.ModuleSetting.ChannelNum
                        ? false : true;
                    if (!((FooterThumbnail.TargetChannel.No - 1) < 0))
                    {
                        EnableSwPreviousTarget = true;
                    }

                    // Without a touched thumbnail, FooterThumbnail is reset and pointed at Item1
                    // from GetChannelConnectMachineToCentral. It is then redrawn from Item2's
                    // buffers, and footerThumbnailTemp's scales are reset too.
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
                        // With a touched thumbnail, the same reset and redraw are done on it, and
                        // its scales are zeroed again after drawing.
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
                        // If the touched thumbnail is not the tapped chart, the tapped chart
                        // becomes the touched one and o_thumbnail_Tapped runs on targetFftChart.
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

                    // Not awaited: the method carries on before TappedTarget takes
                    // targetFftChart's Page.
                    MainControl.ViewModel.CallDispatcherRunAsync(() =>
                    {
                        TappedTarget.Page = targetFftChart.Page;
                    });
                }
            }

            //チャネルコンボボックス変更処理
            ToggleButton toggleButton = (paramArray.Length <= 1 || paramArray[1] == "") ? d_sw_1_A : d_sw_1_B;

            // The toggle is d_sw_1_A without a channel argument and d_sw_1_B with one. Its Tag is
            // the channel header's name, or a letter when the name is empty.
            string[] letter = { "A", "B", "C", "D" };
            int num;
            // num is 0 (letter A) without a channel argument. Otherwise it is the parsed channel
            // argument, left at 0 if parsing fails.
            if (paramArray.Length <= 1 || paramArray[1] == "")
            {
                num = 0;
            }
            else
            { int.TryParse(paramArray[1], out num); }

            toggleButton.Tag = (targetFftChart.TargetChannel.ChannelHeader.Name == string.Empty)
                ? letter[num] : targetFftChart.TargetChannel.ChannelHeader.Name;

            // Without bindMenu, the chart's phase difference is disabled. With no touched
            // thumbnail yet, a tapped chart whose phase-difference switch is on becomes the
            // touched one, and the chart's phase difference is disabled.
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
                // h_ChangePhaseEnabled on the tapped chart is set false and then true, so it ends
                // enabled. The previously touched thumbnail's phase difference is disabled, and
                // the tapped chart becomes the touched one.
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
        /// Needs at least one argument. An integer 0 runs UIWritePrintAsync and any other integer
        /// runs UIStopPrint, both through the view model's CallDispatcherRunAsync. An empty or
        /// non-numeric argument does nothing.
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
    }
}
