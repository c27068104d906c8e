/*
 * Handles pointer input on the YT chart of this user control: wheel panning and zooming, dragging
 * of the A/B measurement cursors, and mouse-drag panning. It also provides a helper that picks the
 * Y-axis slot and channel from the visible side tab, and another that closes the replay file
 * readers. The view geometry lives in three matrices. preMx holds zoom anchored at a point, moveMx
 * holds the accumulated translation, and currentMx is combined with them as moveMx * preMx *
 * currentMx to map a screen X to a chart point. PointerPressed decides whether a cursor drag
 * (cursorDrag) or a pan drag (mouseBtnState, preMousePoint) starts, PointerMoved acts on that
 * choice, and PointerReleased clears both flags. View and cursor changes happen only while
 * pauseButton is true.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Windows.UI.Xaml;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Input;
using System.Numerics;

using Omniace.Models;
using Omniace.Modules;
using Omniace.ViewModels;

using Windows.Storage;
using Windows.System;
using Windows.Devices.SerialCommunication;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Core;
using Windows.UI.Input;
using Windows.UI.Xaml.Data;
using Windows.Foundation;
using Windows.UI.Xaml.Documents;

using Microsoft.Toolkit.Uwp.UI.Controls;
using Microsoft.Graphics.Canvas.Text;
using System.Threading;
using System.Reflection;

namespace Omniace.UserControls
{
    public sealed partial class UctlYt : UserControl 
    {
        /// <summary>
        /// 連続カーソル移動時のY軸スロット番号 chart⇔続きボタン用
        /// </summary>
        private void GetYAxsisSlotNoChNo()
        {
            // Both values start at -1, so callers get -1 when the channel button is off, when none
            // of the three tabs is visible, or when no visible tab supplies a slot and channel.
            yAxsisSelectedSlotNo = -1;
            yAxsisSelectedChNo = -1;
            if (ViewModel.ChBtnChecked)
            {
                if (ViewModel.VisibilityTabTrg == Visibility.Visible ||
                    ViewModel.VisibilityTabCh == Visibility.Visible ||
                    ViewModel.VisibilityTabTools == Visibility.Visible)
                {
                    // The three tab checks run one after another rather than as else-if, so when
                    // several tabs are visible the later one overwrites the earlier result:
                    // Tools/Search beats the Ch tab, which beats the trigger tab.
                    if (ViewModel.VisibilityTabTrg == Visibility.Visible)//水平＝時間軸
                    {
                        switch (ViewModel.TrgPivotIndex)
                        {
                            case (int)TriggerModeEnum.Memory:
                                if (ViewModel.TrgMemoryChVisibility == Visibility.Visible)
                                {
                                    RA3100Structure RA3100ForDataVisualisation;
                                    // When SaiseiBtnChecked is set, the trigger settings come from
                                    // RA3100ForSaisei, otherwise from the live RA3100. The Start
                                    // and Stop cases repeat the same choice.
                                    if (ViewModel.SaiseiBtnChecked)
                                    {
                                        RA3100ForDataVisualisation = ViewModel.MainControl.RA3100ForSaisei;
                                    }
                                    else
                                    {
                                        RA3100ForDataVisualisation = ViewModel.MainControl.RA3100;
                                    }

                                    // MemTrgSelectedCh is 1-based: a value of 1 reads
                                    // MemoryTriggerChes[0], so it must be at least 1 and no larger
                                    // than the array length.
                                    MemoryTriggerCh ch = RA3100ForDataVisualisation.RA3100TriggerParameter.MemoryTrigger.MemoryTriggerChes[ViewModel.MemTrgSelectedCh - 1];


                                    // A trigger channel is used only if its slot holds a module
                                    // (type not NONE) and the trigger is active. Otherwise the -1
                                    // values remain unless a later tab check sets them.
                                    if (RA3100ForDataVisualisation.Slot[ch.AnalogSolot].Module.Type != (int)Constant.ModuleType.NONE &&
                                            ch.Active)
                                    {
                                        // For an RA30_105 module the trigger's logic channel
                                        // number is taken; for every other module type the analog
                                        // channel number is taken.
                                        if (RA3100ForDataVisualisation.Slot[ch.AnalogSolot].Module.Type == (int)Constant.ModuleType.RA30_105)
                                        {
                                            yAxsisSelectedSlotNo = ch.AnalogSolot;
                                            yAxsisSelectedChNo = ch.LogicChannel;
                                        }
                                        else
                                        {
                                            yAxsisSelectedSlotNo = ch.AnalogSolot;
                                            yAxsisSelectedChNo = ch.AnalogChannel;
                                        }
                                    }
                                }
                                break;
                            case (int)TriggerModeEnum.Start:
                                RA3100Structure RA3100ForDataVisualisationStart;
                                if (ViewModel.SaiseiBtnChecked)
                                {
                                    RA3100ForDataVisualisationStart = ViewModel.MainControl.RA3100ForSaisei;
                                }
                                else
                                {
                                    RA3100ForDataVisualisationStart = ViewModel.MainControl.RA3100;
                                }
                                // Same rule as the memory case, applied to the single start
                                // trigger and without a visibility check on a channel list.
                                StartTrigger startTrigger = RA3100ForDataVisualisationStart.RA3100TriggerParameter.StartTrigger;


                                if (RA3100ForDataVisualisationStart.Slot[startTrigger.AnalogSolot].Module.Type != (int)Constant.ModuleType.NONE &&
                                           startTrigger.Active)
                                {
                                    if (RA3100ForDataVisualisationStart.Slot[startTrigger.AnalogSolot].Module.Type == (int)Constant.ModuleType.RA30_105)
                                    {
                                        yAxsisSelectedSlotNo = startTrigger.AnalogSolot;
                                        yAxsisSelectedChNo = startTrigger.LogicChannel;
                                    }
                                    else
                                    {
                                        yAxsisSelectedSlotNo = startTrigger.AnalogSolot;
                                        yAxsisSelectedChNo = startTrigger.AnalogChannel;
                                    }
                                }
                                break;
                            case (int)TriggerModeEnum.Stop:
                                RA3100Structure RA3100ForDataVisualisationStop;
                                if (ViewModel.SaiseiBtnChecked)
                                {
                                    RA3100ForDataVisualisationStop = ViewModel.MainControl.RA3100ForSaisei;
                                }
                                else
                                {
                                    RA3100ForDataVisualisationStop = ViewModel.MainControl.RA3100;
                                }
                                // Same rule again for the single stop trigger.
                                StopTrigger stopTrigger = RA3100ForDataVisualisationStop.RA3100TriggerParameter.StopTrigger;

                                if (RA3100ForDataVisualisationStop.Slot[stopTrigger.AnalogSolot].Module.Type != (int)Constant.ModuleType.NONE &&
                                           stopTrigger.Active)
                                {
                                    if (RA3100ForDataVisualisationStop.Slot[stopTrigger.AnalogSolot].Module.Type == (int)Constant.ModuleType.RA30_105)
                                    {
                                        yAxsisSelectedSlotNo = stopTrigger.AnalogSolot;
                                        yAxsisSelectedChNo = stopTrigger.LogicChannel;
                                    }
                                    else
                                    {
                                        yAxsisSelectedSlotNo = stopTrigger.AnalogSolot;
                                        yAxsisSelectedChNo = stopTrigger.AnalogChannel;
                                    }
                                }
                                break;

                            default:
                                break;
                        }
                    }
                    // Only pivot pages below SlotNum stand for a slot. The channel then comes from
                    // the per-slot selection array, indexed by the same pivot number.
                    if (ViewModel.VisibilityTabCh == Visibility.Visible &&
                        ViewModel.ChPivotIndex < Constant.SlotNum) //if データビジュアライゼーション TAB_Ch 表示スロット情報あり
                    {
                        // TABCh
                        yAxsisSelectedSlotNo = ViewModel.ChPivotIndex;
                        yAxsisSelectedChNo = ViewModel.SideMenuChSelectedChannel[ViewModel.ChPivotIndex];
                    }
                    // Applies only on the Search page of the Tools tab with a selected channel
                    // item. A null item or a null Ch leaves the earlier values untouched.
                    if (ViewModel.VisibilityTabTools == Visibility.Visible && 
                        ViewModel.ToolsPivotIndex == (int)VisTabToolsNoEnum.Search &&
                        ViewModel.Search.Parameters.ChannelSelectItem != null)
                    {
                        Channel chTgr = ViewModel.Search.Parameters.ChannelSelectItem.Ch;
                        if (chTgr != null)
                        {
                            yAxsisSelectedSlotNo = chTgr.SlotNo;
                            yAxsisSelectedChNo = chTgr.No;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// 読み込んでいるファイルを閉じる
        /// </summary>
        public void ReplayFileDispose()
        {
            // Each reader is skipped by ?. when it is null, so this can be called whether or not a
            // replay file of that record type was opened.
            prtRecPointDataReadReplay?.DisposeFile();
            ssdRecPointDataReadReplay?.DisposeFile();
            memRecPointDataReadReplay?.DisposeFile();
        }

        #region 倍率変更

        /// <summary>
        /// ホイール移動による倍率変更用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChartYT_PointerWheelChanged(object sender, PointerRoutedEventArgs e)
        {
            // While the jog dial is in use, wheel events are ignored completely, before any other
            // check.
            bool jogdialOpe = ViewModel.MainControl.RA3100.RA3100Event.GetJogdialUsing();
            if (jogdialOpe)
            {
                return;
            }
            PointerPoint point = e.GetCurrentPoint(this);
            int mouseWheelDelta = point.Properties.MouseWheelDelta;
            // Windows reports 120 per wheel detent, so one notch away from the user (+120) becomes
            // -1 and one toward the user becomes +1. Because of integer division, deltas smaller
            // than 120 from fine-grained wheels become 0.
            mouseWheelDelta = (mouseWheelDelta / 120 * (-1));

            // The wheel changes the view only while pauseButton is set.
            if (!pauseButton)
            {
                return;
            }
            Matrix3x2 u  = new Matrix3x2();

            // Modifier keys are read from the core window at event time: Ctrl zooms X, Shift zooms
            // Y, Alt makes a pan vertical, and Z gives fine steps.
            bool shiftState = (Window.Current.CoreWindow.GetKeyState(VirtualKey.Shift) & CoreVirtualKeyStates.Down)
                                    == CoreVirtualKeyStates.Down;
            bool ctrlState = (Window.Current.CoreWindow.GetKeyState(VirtualKey.Control) & CoreVirtualKeyStates.Down)
                                     == CoreVirtualKeyStates.Down;
            bool alt = (Window.Current.CoreWindow.GetKeyState(VirtualKey.Menu) & CoreVirtualKeyStates.Down)
                                    == CoreVirtualKeyStates.Down;
            bool z = (Window.Current.CoreWindow.GetKeyState(VirtualKey.Z) & CoreVirtualKeyStates.Down)
                                    == CoreVirtualKeyStates.Down;
            bool move50percent = false;
            // With neither Shift nor Ctrl held, the wheel pans; otherwise the else branch zooms.
            if (!(shiftState || ctrlState))
            {
                float wheelX, wheelY;
                float wheel;
                // The sign is flipped back, so a notch away from the user gives +1 with Z held or
                // +100 without it.
                if (z)
                {
                    wheel = -mouseWheelDelta;
                }
                else
                {
                    wheel = -mouseWheelDelta * 100;
                }
                // Alt sends the whole step to the Y axis; without Alt it goes to the X axis.
                if (alt)
                {
                    wheelX = 0;
                    wheelY = wheel;
                }
                else
                {
                    wheelX = wheel;
                    wheelY = 0;
                }
                Matrix3x2 mx2 = new Matrix3x2();
                Matrix3x2 oldScale = preMx * currentMx;
                // The X step is turned from pixels into chart points by dividing by the
                // pixels-per-point ratio YTChartWidth/YTChartHztPoint, then by the current X zoom,
                // so a notch moves the same screen distance at any zoom. For example, with 2
                // pixels per point and zoom 4, a step of 100 becomes 100 / 2 / 4 = 12.5 points. Y
                // is divided by the Y zoom only.
                u = Matrix3x2.CreateTranslation(    wheelX / ((float)Constant.YTChartWidth / (float)Constant.YTChartHztPoint) / oldScale.M11,
                                                    wheelY / (oldScale.M22));

                // mx2 keeps just this notch's step for adjusting sample counters below. u is then
                // turned into the new total offset.
                mx2 = u;
                // Adding the stored horizontal offset makes u.M31 the candidate total translation.
                u.M31 += moveMx.M31;

                Matrix3x2 scale = u * oldScale;


                // Checks whether the total offset, after zoom, stays between 0 and -(M11 - 1) *
                // YTChartHztPoint, meaning the zoomed chart still covers the visible window. For
                // example, at X zoom 2 the allowed M31 runs from -YTChartHztPoint to 0. If the pan
                // leaves that range, the step is also applied to the sample position counters
                // below.
                if (!((scale.M31 <= 0) && (scale.M31 >= -(scale.M11 - 1)
                                * Constant.YTChartHztPoint)))
                {
                    if (ytStatus == RecordStatus.Recording)
                    {
                        switch (ViewModel.SelectedRecordType)
                        {
                            case MainPageViewModel.RecordType.Printer:
                                // The counter is changed on the UI thread through an un-awaited
                                // Dispatcher.RunAsync, so the change lands after this handler
                                // returns. Math.Ceiling rounds the step up: 12.5 becomes 13 and
                                // -12.5 becomes -12.
                                Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                                {
                                    ViewModel.ThumbnailPrtViewSamplingCount -= (long)Math.Ceiling(mx2.M31);
                                }
                                );
                                break;
                            case MainPageViewModel.RecordType.SSD:
                                // During SSD recording with the Window preset, the SSD counter is
                                // left unchanged; without that preset it is shifted like the
                                // printer counter.
                                if (ytStatus == RecordStatus.Recording
                                    && ViewModel.MainControl.RA3100.RA3100RecordParameter.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window))
                                {

                                }
                                else
                                {
                                    Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                                    {
                                        ViewModel.ThumbnailSSDViewSamplingCount -= (long)Math.Ceiling(mx2.M31);
                                    }
                                    );
                                }
                                break;
                            case MainPageViewModel.RecordType.Memory:
                                // Both the record and replay memory positions are adjusted on
                                // local copies, clamped, then stored. The (long) cast truncates
                                // toward zero (12.5 becomes 12), unlike the Ceiling used for
                                // printer and SSD.
                                long sampleCount = RecMemViewSamplePos;
                                long sampleCountReplay = memViewSamplePosReplay;
                                sampleCount -= (long)mx2.M31;
                                sampleCountReplay -= (long)mx2.M31;
                                if (ytStatus == RecordStatus.Recording)
                                {
                                    // The recording position is kept between YTChartHztPoint and
                                    // the block's last sample index, GetBlockSampleSize() - 1, so
                                    // at least one screen of points lies left of it.
                                    if (sampleCount < Constant.YTChartHztPoint)//収録開始は右寄せ
                                    {
                                        sampleCount = Constant.YTChartHztPoint;
                                    }
                                    else if (sampleCount > ViewModel.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.GetBlockSampleSize() - 1)
                                    {
                                        sampleCount = ViewModel.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.GetBlockSampleSize() - 1;
                                    }
                                }
                                else
                                {
                                    // In replay, a position below one screen goes to the last
                                    // sample of the shown block if that block is shorter than a
                                    // screen, else to YTChartHztPoint - 1. A position past the
                                    // block's sample count goes to its last sample.
                                    // MemoryBlockViewNo is 1-based.
                                    if (sampleCountReplay < Constant.YTChartHztPoint)//収録開始は右寄せ
                                    {
                                        if (ViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.MemoryRecordBlocks[ViewModel.MemoryBlockViewNo - 1].RecordDataSampleNum < Constant.YTChartHztPoint)
                                        {
                                            sampleCountReplay = ViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.MemoryRecordBlocks[ViewModel.MemoryBlockViewNo - 1].RecordDataSampleNum - 1;
                                        }
                                        else
                                        {
                                            sampleCountReplay = Constant.YTChartHztPoint - 1;
                                        }
                                        
                                    }
                                    else if (sampleCountReplay > ViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.MemoryRecordBlocks[ViewModel.MemoryBlockViewNo - 1].RecordDataSampleNum)
                                    {
                                        sampleCountReplay = ViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.MemoryRecordBlocks[ViewModel.MemoryBlockViewNo - 1].RecordDataSampleNum - 1;
                                    }
                                }
                                RecMemViewSamplePos = sampleCount;
                                memViewSamplePosReplay = sampleCountReplay;
                                // When replay is shown paused, the new position is signalled
                                // through pauseDrawInitFlgReplay.
                                if (ViewModel.SaiseiBtnChecked && ViewModel.PauseChecked)
                                {
                                    this.pauseDrawInitFlgReplay = true; 
                                }
                                break;
                        }
                    }
                    else if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        switch (ViewModel.SelectedRecordType)
                        {
                            case MainPageViewModel.RecordType.Printer:
                                // In replay, one chart point stands for DisplayRateX_Den samples,
                                // so offsets are scaled by it. If the replay counter minus the
                                // total offset u.M31 in samples still leaves at least one screen
                                // of samples, and more than one sample per point is shown,
                                // move50percent is set. That zeroes the horizontal offset after
                                // DisplayPointLimit.
                                if (ViewModel.ThumbnailPrtViewSamplingCountSaisei - (long)Math.Ceiling(u.M31) * ViewModel.DisplayRateX_Den >= Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den
                                     && ViewModel.DisplayRateX_Den > 1)
                                {
                                    move50percent = true;
                                }
                                Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                                {
                                    // Only this notch's step mx2, scaled to samples, is taken off
                                    // the replay view counter.
                                    ViewModel.ThumbnailPrtViewSamplingCount -= (long)Math.Ceiling(mx2.M31) * ViewModel.DisplayRateX_Den;
                                }
                                );
                                break;
                            case MainPageViewModel.RecordType.SSD:
                                if (ViewModel.ThumbnailSSDViewSamplingCountSaisei - (long)Math.Ceiling(u.M31) * ViewModel.DisplayRateX_Den >= Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den
                                     && ViewModel.DisplayRateX_Den > 1)
                                {
                                    move50percent = true;
                                }
                                Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                                {
                                    ViewModel.ThumbnailSSDViewSamplingCount -= (long)Math.Ceiling(mx2.M31) * ViewModel.DisplayRateX_Den;
                                }
                                );
                                break;
                            case MainPageViewModel.RecordType.Memory:
                                // For memory replay only the move50percent test runs here; no
                                // counter is changed in this branch.
                                if (ViewModel.ThumbnailMemViewSamplingCountSaisei - (long)Math.Ceiling(u.M31) * ViewModel.DisplayRateX_Den >= Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den
                                     && ViewModel.DisplayRateX_Den > 1)
                                {
                                    move50percent = true;
                                }
                                
                                break;
                            
                        }
                    }
                }
                // The vertical offset accumulates the same way. moveMx becomes the new total
                // translation whether or not the in-range test above passed.
                u.M32 = u.M32 + moveMx.M32;
                moveMx = u;
                manualModeUpdateFlg = true;
                
            }
            else
            {
                // During replay, zooming is allowed only when DisplayRateX_Index is 6; any other
                // index drops the event.
                if (ViewModel.DisplayRateX_Index != 6
                    && ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                {
                    return;
                }
                // Starts from identity, so an axis whose modifier is not held keeps a factor of 1.
                Matrix3x2 scale = new Matrix3x2(1.0f, 0, 0, 1.0f, 0, 0);
                float speed = 1;

                // Z makes each notch change the zoom by 0.01 instead of 1.
                if (z)
                {
                    speed = 0.01f;
                }
                if (ctrlState)
                {
                    // sx is the factor that moves the total X zoom from preMx.M11 to preMx.M11 -
                    // delta * speed. For example, at zoom 2 one notch away (delta -1) gives sx = 3
                    // / 2 = 1.5, for a total of 3. Totals are held between 1 and 100: at zoom 1.5,
                    // a notch toward the user would give 0.5, so the factor becomes 1 / 1.5 and
                    // the total lands exactly on 1.
                    sx = (preMx.M11 - mouseWheelDelta * speed) / preMx.M11;
                    if ((sx * preMx.M11 >= 1) && (sx * preMx.M11 <= 100))
                    {
                        scale.M11 = sx;
                    }
                    else if (sx * preMx.M11 < 1)
                    {
                        scale.M11 = 1 / preMx.M11;
                    }
                    else
                    {
                        scale.M11 = 100 / preMx.M11;
                    }
                }
                else
                {
                    scale.M11 = 1;
                }
                if (shiftState)
                {
                    // Same calculation and 1 to 100 limit for the Y zoom. With Ctrl and Shift both
                    // held, both axes zoom in one event.
                    sy = (preMx.M22 - mouseWheelDelta * speed) / preMx.M22;
                    if((sy * preMx.M22 >= 1) && (sy * preMx.M22 <= 100))
                    {
                        scale.M22 = sy;
                    }
                    else if(sy * preMx.M22 < 1)
                    {
                        scale.M22 = 1 / preMx.M22;
                    }
                    else
                    {
                        scale.M22 = 100 / preMx.M22;
                    }
                }
                else
                {
                    scale.M22 = 1;
                }
                // The pointer is turned into chart-point coordinates so zooming can be anchored
                // there. X is offset by 10 pixels plus YTRightSideSpace and scaled by
                // YTChartHztPoint/YTChartWidth; Y is offset by 30 pixels.
                float x = (float)(point.Position.X - 10 + ViewModel.YTRightSideSpace) * ((float)Constant.YTChartHztPoint / Constant.YTChartWidth);
                float y = (float)(point.Position.Y - 30);

                // Moving the anchor to the origin, scaling, then moving it back keeps the chart
                // point under the pointer fixed. System.Numerics uses row vectors, so the leftmost
                // matrix in a product applies first.
                Matrix3x2 transfer = new Matrix3x2(1, 0, 0, 1, -x, -y);
                Matrix3x2 oTransfer = new Matrix3x2(1, 0, 0, 1, x, y);

                
                // Zoom accumulates only in preMx; the pan offset in moveMx is not touched by this
                // branch.
                preMx *= transfer * scale * oTransfer;
            }
            
            // Runs after both the pan and the zoom branch, before the replay offset reset and the
            // NaN check.
            DisplayPointLimit();

            if (move50percent)
            {
                // The horizontal pan offset is dropped because the replay check above found a full
                // screen of data to scroll instead.
                moveMx.M31 = 0;
            }
            // If any translation has become NaN, all three matrices are reset to identity
            // (CreateScale(1, 1)), returning the chart to unzoomed and unpanned.
            if (float.IsNaN(preMx.M31) || float.IsNaN(preMx.M32) || float.IsNaN(currentMx.M31) || float.IsNaN(currentMx.M32))
            {
                preMx = Matrix3x2.CreateScale(1.0f, 1.0f);
                currentMx = Matrix3x2.CreateScale(1.0f, 1.0f);
                moveMx = Matrix3x2.CreateScale(1.0f, 1.0f);
            }
            manualModeUpdateFlg = true;
        }
        #endregion

        #region カーソル移動
        /// <summary>
        /// Presses at or above YTChartCursorHeight pick a cursor to drag. Mouse presses below it
        /// start a pan drag, and touch or pen presses there do nothing.
        /// </summary>
        private void ChartYT_PointerPressed(object sender, PointerRoutedEventArgs e)
        {
            PointerPoint point = e.GetCurrentPoint(sender as UIElement);
            if (point.Position.Y <= Constant.YTChartCursorHeight)//カーソル移動
            {
                // Cursor handling needs the footer or side-menu cursor controls visible and the
                // chart paused.
                if ((ViewModel.VisibilityFotterCursor == Visibility.Visible
                 || ViewModel.VisibilitySideMenuCursorControl == Visibility.Visible)
                 && (pauseButton))
                {
                    Matrix3x2 scale = Matrix3x2.CreateScale((float)Constant.YTChartWidth / (float)Constant.YTChartHztPoint, 1);
                    Matrix3x2 m = (moveMx * preMx * currentMx * scale);
                    long currentPos = 0;
                    YTCursorManager CursorManager;
                    // Replay uses CursorManagerReplay; Record and every other state use
                    // CursorManagerMonitor.
                    if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        //currentPosの初期化
                        switch (ViewModel.SelectedRecordType)
                        {
                            case MainPageViewModel.RecordType.Printer:
                                currentPos = prtViewSamplePosReplay;
                                break;
                            case MainPageViewModel.RecordType.SSD:
                                currentPos = ssdViewSamplePosReplay;
                                break;
                            case MainPageViewModel.RecordType.Memory:
                                currentPos = memViewSamplePosReplay;
                                break;
                            default:
                                currentPos = Constant.YTChartHztPoint;
                                break;

                        }

                        CursorManager = CursorManagerReplay;
                    }
                    else if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        switch (ViewModel.SelectedRecordType)
                        {

                            case MainPageViewModel.RecordType.Printer:
                                currentPos = prtViewSamplePos;
                                break;
                            case MainPageViewModel.RecordType.SSD:
                                currentPos = ssdViewSamplePos;
                                break;
                            case MainPageViewModel.RecordType.Memory:
                                currentPos = RecMemViewSamplePos;
                                break;
                            default:
                                currentPos = Constant.YTChartHztPoint;
                                break;
                        }
                        CursorManager = CursorManagerMonitor;
                    }
                    else
                    {
                        switch (ViewModel.SelectedRecordType)
                        {
                            case MainPageViewModel.RecordType.Printer:
                                currentPos = pausePrtReadCnt;
                                break;
                            case MainPageViewModel.RecordType.SSD:
                                currentPos = pauseSsdReadCnt;
                                break;
                            case MainPageViewModel.RecordType.Memory:
                                currentPos = memViewSamplePos;
                                break;
                            default:
                                currentPos = pauseMemReadCnt;
                                break;
                        }
                        CursorManager = CursorManagerMonitor;
                    }
                    // Cursor draw positions include YTRightSideSpace and pointer X includes the
                    // left margin, so both are removed to compare in one coordinate. A hit must
                    // lie strictly inside DrowPos to DrowPos + DrowWidth.
                    float Apos = CursorManager.CursorA.DrowPos - ViewModel.YTRightSideSpace;
                    float Bpos = CursorManager.CursorB.DrowPos - ViewModel.YTRightSideSpace;
                    double pos = point.Position.X - Constant.YTChartLeftMargin;
                    // Cleared first, so a press that hits no cursor never starts a cursor drag.
                    cursorDrag = false;
                    // The current mode decides which cursor wins when both overlap the pointer: in
                    // mode A cursor A is tested first, in mode B cursor B first.
                    switch (CursorManager.MoveMode)
                    {
                        case YTCursorManager.CursorMoveMode.A:
                            if ((Apos < pos) && (pos < Apos + CursorManager.CursorA.DrowWidth))
                            {
                                CursorManager.MoveMode = YTCursorManager.CursorMoveMode.A;

                                // The jog dial rotation handler is added only when the manager
                                // does not already have it enabled.
                                if (!CursorManager.JogdialEnable)
                                {
                                    CursorManager.AddJogdialRotationEvent(ViewModel);
                                }

                                // Only a cursor drawn narrower than 30 starts a drag. A hit on a
                                // wider one still selects that cursor and the jog dial, but the
                                // pointer moves nothing.
                                if (CursorManager.CursorA.DrowWidth < 30)
                                {
                                    cursorDrag = true;
                                }

                            }
                            else if ((Bpos < pos) && (pos < Bpos + CursorManager.CursorB.DrowWidth))
                            {
                                CursorManager.MoveMode = YTCursorManager.CursorMoveMode.B;
                                if (!CursorManager.JogdialEnable)
                                {
                                    CursorManager.AddJogdialRotationEvent(ViewModel);
                                }

                                if (CursorManager.CursorB.DrowWidth < 30)
                                {
                                    cursorDrag = true;
                                }
                            }
                            break;

                        case YTCursorManager.CursorMoveMode.B:
                            if ((Bpos < pos) && (pos < Bpos + CursorManager.CursorB.DrowWidth))
                            {
                                CursorManager.MoveMode = YTCursorManager.CursorMoveMode.B;
                                if (!CursorManager.JogdialEnable)
                                {
                                    CursorManager.AddJogdialRotationEvent(ViewModel);
                                }

                                if (CursorManager.CursorB.DrowWidth < 30)
                                {
                                    cursorDrag = true;
                                }

                            }
                            else if ((Apos < pos) && (pos < Apos + CursorManager.CursorA.DrowWidth))
                            {
                                CursorManager.MoveMode = YTCursorManager.CursorMoveMode.A;
                                if (!CursorManager.JogdialEnable)
                                {
                                    CursorManager.AddJogdialRotationEvent(ViewModel);
                                }

                                if (CursorManager.CursorA.DrowWidth < 30)
                                {
                                    cursorDrag = true;
                                }
                            }
                            break;

                        case YTCursorManager.CursorMoveMode.AB:
                            // In AB mode, a hit on either narrow cursor starts a drag that moves
                            // both, and the mode stays AB.
                            if (((Apos < pos) && (pos < Apos + CursorManager.CursorA.DrowWidth) && (CursorManager.CursorA.DrowWidth < 30)) ||
                                ((Bpos < pos) && (pos < Bpos + CursorManager.CursorB.DrowWidth) && (CursorManager.CursorB.DrowWidth < 30)))
                            {
                                if (!CursorManager.JogdialEnable)
                                {
                                    CursorManager.AddJogdialRotationEvent(ViewModel);
                                }
                                cursorDrag = true;
                            }
                            break;


                        case YTCursorManager.CursorMoveMode.None:
                            break;
                    }
                    // The cursor mode image is refreshed after every press in the cursor strip,
                    // hit or not.
                    ViewModel.SetYtCursorModeImage();
                }

            }
            else if (e.Pointer.PointerDeviceType == Windows.Devices.Input.PointerDeviceType.Mouse)	// マウス操作
            {
                // カーソル移動操作中の場合はジョグダイアルを離す
                if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                {
                    // A pan press detaches jog dial rotation from the replay manager in replay and
                    // from the monitor manager otherwise, ending jog dial cursor control.
                    if (CursorManagerReplay != null && CursorManagerReplay.JogdialEnable)
                    {
                        CursorManagerReplay.RemoveJogdialRotationEvent(ViewModel);
                    }
                }
                else
                {
                    if (CursorManagerMonitor != null && CursorManagerMonitor.JogdialEnable)
                    {
                        CursorManagerMonitor.RemoveJogdialRotationEvent(ViewModel);
                    }
                }
                // Starts a pan drag. preMousePoint, taken relative to this control, is the origin
                // of the first move delta.
                cursorDrag = false;
                mouseBtnState = true;
                this.preMousePoint = e.GetCurrentPoint(this);
            }

        }

        private void ChartYT_PointerMoved(object sender, PointerRoutedEventArgs e)
        {
            // Position relative to the sender, the same reference as the hit test in
            // PointerPressed.
            PointerPoint p = e.GetCurrentPoint(sender as UIElement);
            // A cursor drag takes precedence over panning when both flags could apply.
            if (cursorDrag)
            {
                if ((ViewModel.VisibilityFotterCursor == Visibility.Visible
                 || ViewModel.VisibilitySideMenuCursorControl == Visibility.Visible)
                 && (pauseButton))
                {
                    YTCursorManager CursorManager;
                    long currentPos = 0;
                    // The replay switch has no default, so currentPos stays 0 for other record
                    // types.
                    if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        CursorManager = CursorManagerReplay;
                        switch (ViewModel.SelectedRecordType)
                        {

                            case MainPageViewModel.RecordType.Printer:
                                currentPos = prtViewSamplePosReplay;
                                break;
                            case MainPageViewModel.RecordType.SSD:
                                currentPos = ssdViewSamplePosReplay;
                                break;
                            case MainPageViewModel.RecordType.Memory:
                                currentPos = memViewSamplePosReplay;
                                break;

                        }
                    }
                    else if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        CursorManager = CursorManagerMonitor;
                        //currentPosの初期化
                        switch (ViewModel.SelectedRecordType)
                        {
                            case MainPageViewModel.RecordType.Printer:
                                currentPos = prtViewSamplePos;
                                break;
                            case MainPageViewModel.RecordType.SSD:
                                // During SSD recording with the Window preset, an active SSD
                                // record, and a sampling setting past S500kHz in enum order, the
                                // paused read count is used instead of the live view position.
                                if (ViewModel.MainControl.RA3100.RA3100RecordParameter.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window)
                                    && ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.RecordActive != 0  // OFF
                                    && (int)ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime.Value > (int)SamplingTime.SamplingTimeSelect.S500kHz
                                    )
                                {
                                    currentPos = pauseSsdReadCnt;
                                }
                                else
                                {
                                    currentPos = ssdViewSamplePos;
                                }
                                break;
                            case MainPageViewModel.RecordType.Memory:
                                currentPos = RecMemViewSamplePos;
                                break;
                        }
                    }
                    else
                    {
                        switch (ViewModel.SelectedRecordType)
                        {

                            case MainPageViewModel.RecordType.Printer:
                                currentPos = pausePrtReadCnt;
                                break;
                            case MainPageViewModel.RecordType.SSD:
                                currentPos = pauseSsdReadCnt;
                                break;
                            case MainPageViewModel.RecordType.Memory:
                                currentPos = memViewSamplePos;
                                break;
                            default:
                                currentPos = pauseMemReadCnt;
                                break;
                        }
                        CursorManager = CursorManagerMonitor;
                    }
                    // Same combination of translation and zoom that the chart view uses.
                    Matrix3x2 mx = moveMx * preMx * currentMx;
                    // The pointer is mapped to a sample: pixels become chart points, the offset
                    // M31 and zoom M11 are undone, the result is truncated, scaled by
                    // DisplayRateX_Den, and shifted so the right edge maps to currentPos. With
                    // identity matrices and Den 1, the right edge gives currentPos and the left
                    // edge currentPos - YTChartHztPoint. Truncation before scaling moves cursors
                    // in steps of Den samples.
                    long pos = (long)(((p.Position.X + ViewModel.YTRightSideSpace - Constant.YTChartLeftMargin) / Constant.YTChartWidth * Constant.YTChartHztPoint - mx.M31) / (mx.M11)) * ViewModel.DisplayRateX_Den + currentPos - Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den;

                    switch (CursorManager.MoveMode)
                    {
                        case YTCursorManager.CursorMoveMode.A:
                            // A single cursor is clamped to MinSamplePos..MaxSamplePos; within
                            // that range it is also kept at 0 or above.
                            if (pos > CursorManager.MaxSamplePos)
                            {
                                CursorManager.CursorA.SamplePos = CursorManager.MaxSamplePos;
                            }
                            else if(pos < CursorManager.MinSamplePos)
                            {
                                CursorManager.CursorA.SamplePos = CursorManager.MinSamplePos;
                            }
                            else
                            {
                                CursorManager.CursorA.SamplePos = Math.Max(pos, 0);
                            }
                            break;
                        case YTCursorManager.CursorMoveMode.B:
                            if (pos > CursorManager.MaxSamplePos)
                            {
                                CursorManager.CursorB.SamplePos = CursorManager.MaxSamplePos;
                            }
                            else if (pos < CursorManager.MinSamplePos)
                            {
                                CursorManager.CursorB.SamplePos = CursorManager.MinSamplePos;
                            }
                            else
                            {
                                CursorManager.CursorB.SamplePos = Math.Max(pos, 0);
                            }
                            break;

                        case YTCursorManager.CursorMoveMode.AB:
                            // An AB drag keeps the pointer at the pair's integer midpoint. For
                            // example, with A=100 and B=200 the midpoint is 150, dt1 is 50 and dt2
                            // is -50, so a pointer at 400 gives A=350 and B=450. With A=100 and
                            // B=201, dt2 is -51 and the spacing of 101 is kept.
                            long dt1 = ((CursorManager.CursorA.SamplePos + CursorManager.CursorB.SamplePos) / 2 - CursorManager.CursorA.SamplePos);
                            long dt2 = ((CursorManager.CursorA.SamplePos + CursorManager.CursorB.SamplePos) / 2 - CursorManager.CursorB.SamplePos);
                            long posTmp = pos;
                            // ct is the spacing restored whenever a clamp below moves one cursor,
                            // so the pair keeps its width at the limits.
                            long ct = CursorManager.CursorB.SamplePos - CursorManager.CursorA.SamplePos;
                            CursorManager.CursorA.SamplePos = posTmp - dt1;
                            CursorManager.CursorB.SamplePos = posTmp - dt2;

                            // The four checks run in order: minimum for A, minimum for B, maximum
                            // for A, maximum for B. For example, with MinSamplePos 0 and ct 100, a
                            // shifted A of -30 becomes 0 and B becomes 100.
                            if (CursorManager.CursorA.SamplePos < CursorManager.MinSamplePos)
                            {
                                CursorManager.CursorA.SamplePos = CursorManager.MinSamplePos;
                                CursorManager.CursorB.SamplePos = CursorManager.CursorA.SamplePos + ct;
                            }
                            if (CursorManager.CursorB.SamplePos < CursorManager.MinSamplePos)
                            {
                                CursorManager.CursorB.SamplePos = CursorManager.MinSamplePos;
                                CursorManager.CursorA.SamplePos = CursorManager.CursorB.SamplePos - ct;
                            }
                            if (CursorManager.CursorA.SamplePos > CursorManager.MaxSamplePos)
                            {
                                CursorManager.CursorA.SamplePos = CursorManager.MaxSamplePos;
                                CursorManager.CursorB.SamplePos = CursorManager.CursorA.SamplePos + ct;
                            }
                            if (CursorManager.CursorB.SamplePos > CursorManager.MaxSamplePos)
                            {
                                CursorManager.CursorB.SamplePos = CursorManager.MaxSamplePos;
                                CursorManager.CursorA.SamplePos = CursorManager.CursorB.SamplePos - ct;
                            }

                            break;

                        case YTCursorManager.CursorMoveMode.None:
                            break;
                    }
                    // Only the Monitor state asks the cursor manager to recalculate here.
                    if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor)
                    {
                        CursorManagerMonitor.ReqRecalclationFlg = true;
                    };
                }
            }

            else if (mouseBtnState)
            {
                // A pan drag only moves the view while paused. The pointer delta since the last
                // event is converted like a wheel step: X pixels to chart points, then divided by
                // the X zoom; Y divided by the Y zoom. ManipulationMove applies the step.
                if (pauseButton)
                {
                    // ポインタの現在の情報を取得する
                    PointerPoint currentMouesePoint = e.GetCurrentPoint(this);
                    // スケールの取得
                    Matrix3x2 beforeScale = this.preMx * this.currentMx;
                    // 移動行列
                    Matrix3x2 moveTranslation
                        = Matrix3x2.CreateTranslation(
                              // xの移動 =  x方向の移動量 / ( 4096 / 圧縮率 ) / x方向の拡大率
                              (float)((currentMouesePoint.Position.X - preMousePoint.Position.X) / ((float)Constant.YTChartWidth / (float)Constant.YTChartHztPoint) / beforeScale.M11),
                              // yの移動 =  y方向の移動量 / y方向の拡大率
                              (float)((currentMouesePoint.Position.Y - preMousePoint.Position.Y) / beforeScale.M22));
                    ManipulationMove(moveTranslation);
                }
            }

            // Updated on every move, including hover and cursor drags, so each pan step measures
            // only the distance since the previous event.
            preMousePoint = e.GetCurrentPoint(this);


        }

        private void ChartYT_PointerReleased(object sender, PointerRoutedEventArgs e)
        {
            // Release ends both kinds of drag. The jog dial handler attached by PointerPressed is
            // left attached.
            mouseBtnState = false;
            cursorDrag = false;
        }
        #endregion
    }
}
