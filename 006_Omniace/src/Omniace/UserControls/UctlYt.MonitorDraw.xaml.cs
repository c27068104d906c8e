/*
 * Draws the YT monitor chart for printer, SSD and memory records, taking one of two paths
 * depending on the pause button. On the call where pause turns on, it clones the sheet settings
 * and copies one screen width of each source's latest samples into pause buffers. It also stores
 * the cursor limits and asks the cursor manager to recalculate. While paused, it swaps
 * per-record-type view matrices when the record type changes. When a frame update is flagged, it
 * redraws from those pause buffers on a background task. When not paused, it either rebuilds the
 * chart from one screen width of history or draws only the samples read this call. The
 * frameRenderStatus and frameUpdateFlg fields are shared with the background tasks this method
 * starts: the tasks clear them in finally blocks, and a new frame render starts only while
 * frameRenderStatus is false.
 */
using MathNet.Numerics.Statistics;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Geometry;
using Omniace.Models;
using Omniace.ViewModels;
using System;
using System.Collections.Concurrent;
using System.Numerics;
using System.Threading.Tasks;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;
using static Omniace.Models.RA3100Status;
using static Omniace.ViewModels.MainPageViewModel;

namespace Omniace.UserControls
{
    public sealed partial class UctlYt : UserControl
    {
        #region Method(Chart Update)
        /// <summary>
        /// prtReadCnt, ssdReadCnt and memReadCnt are the sample counts the caller read this cycle
        /// and are used by the live drawing path. Because they are uint value parameters, the
        /// reassignments in the rebuild branches change only this call's copy. For SSD and memory,
        /// that copy is then used by the copy step after the rebuild switch.
        /// </summary>
        private void ChartYT_MonitorDraw(uint prtReadCnt, uint ssdReadCnt, uint memReadCnt)
        {
            // Shared scratch value for every branch that works out the left edge of the chart. It
            // holds an absolute time in nanoseconds, seconds × 1 000 000 000 + nanoseconds, in
            // signed form so it can be compared with the recording start time.
            long S;

            // The status and record parameters are read once into locals here. Every branch below
            // takes its sample size, channel type, frame count and sampling time from these
            // locals.
            RA3100Status status = ViewModel.MainControl.RA3100.RA3100Status;
            PrinterRecordStatus prtStatus = status.PrinterRecordStatus;
            SSDRecordStatus ssdStatus = status.SSDRecordStatus;
            MemoryRecordStatus memStatus = status.MemoryRecordStatus;

            // SamplingTime from these parameters is passed to every draw and to Culc. GetNs on it
            // gives the sampling time in nanoseconds that the pause snapshot keeps.
            RA3100RecordParameter recParam = ViewModel.MainControl.RA3100.RA3100RecordParameter;
            PrinterRecordParameter prtRecParam = recParam.PrinterRecordParameter;
            SSDRecordParameter ssdRecParam = recParam.SSDRecordParameter;
            MemRecordParameter memRecParam = recParam.MemRecordParameter;


            // The monitor type of each source decides, in each switch below, whether its data is
            // read from a frame buffer or a scroll buffer, and which draw routine renders it.
            MonitorGBMTypeEnum prtGBM        = prtStatus.MonitorGBMType;
            MonitorGBMTypeEnum ssdGBM        = ssdStatus.MonitorGBMType;
            MonitorGBMTypeEnum memoryGBM     = memStatus.MonitorGBMType;

            // True only on the first call after pause is switched on: the previous state is off
            // and the current one is on. Every following paused call skips this block and goes
            // straight to the paused drawing below.
            if ((prePauseButtonIsChecked == false) && pauseButton == true)  //一時停止ボタン反転、一時停止ON
            {
                // Each sheet setting is cloned into pauseSheetArray. Paused drawing then takes its
                // sheet from these copies, not from ViewModel.SheetSettingArray. The loop runs
                // over pauseSheetArray's length, so the view model array must have at least that
                // many entries.
                for (int i = 0; i < pauseSheetArray.Length; i++)
                {
                    pauseSheetArray[i] = ViewModel.SheetSettingArray[i].Clone();
                }
                // Picks the clone for the selected sheet. The paused block below picks it again on
                // every call, so choosing another sheet while paused switches to another paused
                // copy.
                pauseSheet = pauseSheetArray[ViewModel.SelectedSheetNumber];

                // The cursor manager first gets the current record type with false. After all
                // three maximum sample positions are stored, it gets the selected record type
                // again with true.
                CursorManagerMonitor.SetRecordType(currentRecType, false);
                /////////////////printer
                #region Update Printer RecordData for Show
                pausePrtGBMType = prtGBM;
                // The sample size, channel type and sampling time are saved with the snapshot.
                // Paused redraws read these pause fields, so a later change in the live status
                // does not affect how the frozen data is laid out.
                pausePrtSampleSize = prtStatus.OneSampleDataSize;
                pausePrtChType = prtStatus.MonitorActiveChType;
                pausePrtSamplingTimeNs = prtRecParam.SamplingTime.GetNs();
                //一旦最新データでバッファを作成、2000ポイント以下のバッファを作るのは不可
                switch (pausePrtGBMType)
                {
                    // For FramePP and ScrollNormal printer data nothing is read here.
                    // pausePrtReadCnt keeps whatever value it held before this pause.
                    case MonitorGBMTypeEnum.FramePP:
                        break;
                    case MonitorGBMTypeEnum.ScrollNormal:
                        break;
                    // Printer ScrollPP reads one screen width back from the newest scroll sample
                    // into the printer pause buffer. The steps are: newest time, minus one screen
                    // span, clamped to the recording start, split into seconds and nanoseconds,
                    // then read.
                    case MonitorGBMTypeEnum.ScrollPP:
                        {
                            //最左端の時刻を計算
                            ulong S0 = gBMPrinterScrollSampleData.ulTimeSecs * 1000000000UL + gBMPrinterScrollSampleData.ulTimeNSecs;

                            // Time covered by one full chart width in nanoseconds: sample interval
                            // in seconds × 1e9 × the number of horizontal points. For example, a
                            // 0.001 s interval over 1000 points spans 1 000 000 000 ns, one
                            // second.
                            double diffNsec = gBMPrinterScrollBuffer.dTimeDiff * 1e9 * (double)Constant.YTChartHztPoint;
                            // S0 is a ulong and diffNsec a double, so the subtraction is done in
                            // double and then truncated to long. If the span is larger than S0, S
                            // becomes negative and the clamp below replaces it with the start
                            // time.
                            S = (long)(S0 - diffNsec);

                            // Recording start time in nanoseconds. Taking the larger value keeps
                            // the window from starting before recording began. For example, with a
                            // start at 5 s, the newest sample at 5.5 s and a one-second span, S is
                            // 4.5e9 and is raised to 5e9.
                            long TR = (long)prtStartTimeSec * 1000000000 + (long)prtStartTimeNSec;
                            S = Math.Max(S, TR);
                            // Splits the nanosecond value back into the seconds and nanoseconds
                            // fields of the sample header. For example, 5 250 000 000 gives 5 s
                            // and 250 000 000 ns.
                            ulong sec = (ulong)S / 1000000000UL;
                            ulong nsec = (ulong)S % 1000000000UL;

                            // The start time goes into the pause buffer's header before that
                            // buffer is passed to GBMReadSamplesContinue together with the chart
                            // width in points. The read's return value becomes the paused sample
                            // count.
                            gBMPrinterPauseSampleData.ulTimeSecs = (uint)sec;
                            gBMPrinterPauseSampleData.ulTimeNSecs = (uint)nsec;

                            pausePrtReadCnt = gBMPrinterScrollBuffer.GBMReadSamplesContinue(gBMPrinterPauseSampleData, Constant.YTChartHztPoint, 0, pausePrtSampleSize);
                        }
                        break;
                }

                // The printer view position starts at the number of samples captured, the count
                // right after the last one.
                prtViewSamplePos = (long)pausePrtReadCnt;

                #endregion
                /////////////////SSD
                #region Update SSD RecordData for Show
                pauseSsdGBMType = ssdGBM;
                pauseSsdSampleSize = ssdStatus.OneSampleDataSize;
                pauseSsdChType = ssdStatus.MonitorActiveChType;
                pauseSsdSamplingTimeNs = ssdRecParam.SamplingTime.GetNs();

                // This uses pausePrtReadCnt, although it sits in the SSD block. The last valid
                // printer index is count − 1. The cast to long happens before the subtraction, so
                // an empty snapshot gives −1 instead of wrapping the uint.
                CursorManagerMonitor.PrinterMaxSamplePos = (long)pausePrtReadCnt - 1;

                //一旦最新データでバッファを作成、2000ポイント以下のバッファを作るのは不可
                switch (pauseSsdGBMType)
                {
                    case MonitorGBMTypeEnum.FrameNormal:
                    case MonitorGBMTypeEnum.FramePP:
                        {
                            // Frame-type SSD data is already in gBMSSDFrameSampleData. Only its
                            // sample count comes from the status.
                            pauseSsdReadCnt = (uint)ssdStatus.MonitorFrameSampleNumber;

                            // The count is capped at one chart width. For example, 3000 frame
                            // samples on a 2000-point chart give 2000.
                            if (pauseSsdReadCnt > Constant.YTChartHztPoint)
                            {
                                pauseSsdReadCnt = (uint)Constant.YTChartHztPoint;
                            }

                            // Each sample takes OneSampleDataSize consecutive values in dVal, so
                            // count × sample size values are copied. For example, 2000 samples of
                            // 4 values copy 8000 elements from the live frame buffer into the
                            // pause buffer.
                            Array.Copy(gBMSSDFrameSampleData.dVal, gBMSSDPauseSampleData.dVal, pauseSsdReadCnt * pauseSsdSampleSize);
                        }
                        break;
                    // SSD scroll data follows the same newest-time, minus one span, clamp to
                    // start, then read sequence as the printer ScrollPP case. The pause buffer is
                    // filled from gBMSSDScrollBuffer.
                    case MonitorGBMTypeEnum.ScrollNormal:
                    case MonitorGBMTypeEnum.ScrollPP:
                        {
                            // The newest sample is read here only when SSD is not the current
                            // record type. When SSD is current, gBMSSDScrollSampleData is used as
                            // it already stands.
                            if (currentRecType != RecordType.SSD)
                            {
                                gBMSSDScrollBuffer.GBMReadCurrentSampleEx(gBMSSDScrollSampleData, pauseSsdSampleSize);
                            }

                            //最左端の時刻を計算
                            ulong S0 = gBMSSDScrollSampleData.ulTimeSecs * 1000000000UL + gBMSSDScrollSampleData.ulTimeNSecs;

                            double diffNsec = gBMSSDScrollBuffer.dTimeDiff * 1e9 * (double)Constant.YTChartHztPoint;
                            S = (long)(S0 - diffNsec);

                            long TR = (long)ssdStartTimeSec * 1000000000 + (long)ssdStartTimeNSec;
                            S = Math.Max(S, TR);
                            ulong sec = (ulong)S / 1000000000UL;
                            ulong nsec = (ulong)S % 1000000000UL;

                            gBMSSDPauseSampleData.ulTimeSecs = (uint)sec;
                            gBMSSDPauseSampleData.ulTimeNSecs = (uint)nsec;

                            pauseSsdReadCnt = gBMSSDScrollBuffer.GBMReadSamplesContinue(gBMSSDPauseSampleData, Constant.YTChartHztPoint, 0, pauseSsdSampleSize);
                        }
                        break;
                }

                // The SSD view position starts at the number of samples captured.
                ssdViewSamplePos = pauseSsdReadCnt;
                #endregion
                /////////////////Memory
                #region Update Memory RecordData for Show
                pauseMemGBMType = memoryGBM;
                pauseMemSampleSize = memStatus.OneSampleDataSize;
                pauseMemChType = memStatus.MonitorActiveChType;
                pauseMemSamplingTimeNs = memRecParam.SamplingTime.GetNs();

                // The last valid SSD index. It is −1 for an empty snapshot, because the count is
                // widened to long before 1 is subtracted.
                CursorManagerMonitor.SSDMaxSamplePos = (long)pauseSsdReadCnt - 1;

                //一旦最新データでバッファを作成、2000ポイント以下のバッファを作るのは不可
                switch (pauseMemGBMType)
                {
                    // The same capped copy as the SSD frame case, from the memory frame buffer
                    // into the memory pause buffer.
                    case MonitorGBMTypeEnum.FrameNormal:
                        {
                            pauseMemReadCnt = (uint)memStatus.MonitorFrameSampleNumber;

                            if (pauseMemReadCnt > Constant.YTChartHztPoint)
                            {
                                pauseMemReadCnt = (uint)Constant.YTChartHztPoint;
                            }

                            Array.Copy(gBMMemoryFrameSampleData.dVal, gBMMemoryPauseSampleData.dVal, pauseMemReadCnt * pauseMemSampleSize);
                        }
                        break;
                    // For this type the status buffer is read first. A nonzero sum of its first
                    // two values counts as data being present. Then a full chart width is copied,
                    // plus two extra values beyond width × sample size.
                    case MonitorGBMTypeEnum.FrameNromalTrggerSync:
                        {
                            gBMMemStatusBuffer.GBMReadCurrentSampleEx(gBMMemStatusSampleData);

                            if ((gBMMemStatusSampleData.dVal[0] + gBMMemStatusSampleData.dVal[1]) != 0)
                            {
                                pauseMemReadCnt = (uint)Constant.YTChartHztPoint;
                                Array.Copy(gBMMemoryFrameSampleData.dVal, gBMMemoryPauseSampleData.dVal, pauseMemReadCnt * pauseMemSampleSize + 2);
                            }
                            else
                            {
                                // When the status sum is zero nothing is copied. The count of 0
                                // makes the paused draw further down skip Culc and draw with a
                                // count of 0.
                                pauseMemReadCnt = 0;
                            }
                        }
                        break;
                    // Memory ScrollNormal uses the same window sequence as SSD scroll. The newest
                    // sample is refreshed only when memory is not the current record type.
                    case MonitorGBMTypeEnum.ScrollNormal:
                        {
                            if (currentRecType != RecordType.Memory)
                            {
                                gBMMemoryScrollBuffer.GBMReadCurrentSampleEx(gBMMemoryScrollSampleData, pauseMemSampleSize);
                            }

                            //最左端の時刻を計算
                            ulong S0 = gBMMemoryScrollSampleData.ulTimeSecs * 1000000000UL + gBMMemoryScrollSampleData.ulTimeNSecs;

                            double diffNsec = gBMMemoryScrollBuffer.dTimeDiff * 1e9 * (double)Constant.YTChartHztPoint;
                            S = (long)(S0 - diffNsec);

                            long TR = (long)memStartTimeSec * 1000000000 + (long)memStartTimeNSec;
                            S = Math.Max(S, TR);

                            ulong sec = (ulong)S / 1000000000UL;
                            ulong nsec = (ulong)S % 1000000000UL;

                            gBMMemoryPauseSampleData.ulTimeSecs = (uint)sec;
                            gBMMemoryPauseSampleData.ulTimeNSecs = (uint)nsec;

                            pauseMemReadCnt = gBMMemoryScrollBuffer.GBMReadSamplesContinue(gBMMemoryPauseSampleData, Constant.YTChartHztPoint, 0, pauseMemSampleSize);
                        }
                        break;
                    // Memory ScrollPP captures nothing. pauseMemReadCnt keeps its earlier value.
                    case MonitorGBMTypeEnum.ScrollPP:
                        break;
                }

                // The memory view position starts at the number of samples captured.
                memViewSamplePos = (long)pauseMemReadCnt;
                #endregion

                // The last valid memory index, −1 for an empty snapshot. At this point all three
                // maximum positions are set, before the record type is given to the cursor manager
                // with true.
                CursorManagerMonitor.MemoryMaxSamplePos = (long)pauseMemReadCnt - 1;

                //再演算
                CursorManagerMonitor.SetRecordType(ViewModel.SelectedRecordType, true);
                CursorManagerMonitor.ReqRecalclationFlg = true;
            }

            // Runs on every paused call, including the call that just took the snapshot. So the
            // first paused frame can render at once if an update is flagged.
            if (pauseButton == true)
            {
                pauseSheet = pauseSheetArray[ViewModel.SelectedSheetNumber];
                // Each record type keeps its own view matrices while paused. The outgoing type's
                // current, previous and move matrices are stored before the incoming type's are
                // loaded. Reversing the two switches would save the incoming values over the
                // outgoing type's slots. A changed type also resets the cursor record type and
                // requests recalculation.
                if (preRecordType != currentRecType) //Record Type が変更した場合、
                {
                    CursorManagerMonitor.SetRecordType(currentRecType, true);
                    CursorManagerMonitor.ReqRecalclationFlg = true;


                    // Saves the live matrices into the slots of the type that was shown until now.
                    // An unknown type saves nothing.
                    switch (preRecordType)
                    {

                        case RecordType.Printer:
                            prtCurrentMx = currentMx;
                            prtPreMx = preMx;
                            prtMoveMx = moveMx;
                            break;
                        case RecordType.SSD:
                            ssdCurrentMx = currentMx;
                            ssdPreMx = preMx;
                            ssdMoveMx = moveMx;
                            break;
                        case RecordType.Memory:
                            memCurrentMx = currentMx;
                            memPreMx = preMx;
                            memMoveMx = moveMx;
                            break;
                        default:
                            break;
                    }

                    // Loads the saved matrices of the newly selected type. An unknown type leaves
                    // the live matrices unchanged.
                    switch (currentRecType)
                    {

                        case RecordType.Printer:
                            currentMx = prtCurrentMx;
                            preMx = prtPreMx;
                            moveMx = prtMoveMx;
                            break;
                        case RecordType.SSD:
                            currentMx = ssdCurrentMx;
                            preMx = ssdPreMx;
                            moveMx = ssdMoveMx;
                            break;
                        case RecordType.Memory:
                            currentMx = memCurrentMx;
                            preMx = memPreMx;
                            moveMx = memMoveMx;
                            break;
                        default:
                            break;
                    }
                }

                // Paused redraws happen only when a frame update has been flagged. Without the
                // flag, a paused call only refreshes pauseSheet and the matrices.
                if (frameUpdateFlg)
                {
                    // The scale labels are posted to the UI thread and not awaited, so they may be
                    // applied after the render task below has started. The shown scale is the
                    // diagonal of preMx × currentMx. With pure scales of 2 and 1.5 on X, the
                    // product's M11 is 3 and the label reads x3.00.
                    base.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        ViewModel.YtXScale = "Ｘ: x" + (preMx * currentMx).M11.ToString("F2");
                        ViewModel.YtYScale = "Ｙ: x" + (preMx * currentMx).M22.ToString("F2");
                    });

                    // Check-and-set of the busy flag. While an earlier render is still running,
                    // this call starts no new one. That task's finally block clears
                    // frameUpdateFlg, which also drops this call's request.
                    if (frameRenderStatus == false)
                    {
                        frameRenderStatus = true;


                        // The paused render runs off the calling thread and draws only from the
                        // pause buffers and pause fields captured at pause time. The task is not
                        // awaited, so this method returns before drawing ends.
                        Task.Run(() =>
                        {
                            try
                            {
                                //一旦最新データでバッファを作成、2000ポイント以下のバッファを作るのは不可
                                switch (currentRecType)
                                {
                                    case RecordType.Printer:
                                        // Printer runs Culc once before the type switch and passes
                                        // false in the fifth position. Throughout the paused
                                        // render, PP types pass false there and Normal types pass
                                        // true.
                                        if (CursorManagerMonitor.ReqRecalclationFlg == true)
                                        {
                                            CursorManagerMonitor.Culc(gBMPrinterPauseSampleData.dVal, (int)pausePrtReadCnt, pausePrtSampleSize, prtRecParam.SamplingTime, false,
                                                pausePrtChType == MonitorActiveChTypeEnum.AllOn);
                                        }

                                        switch (pausePrtGBMType)
                                        {
                                            case MonitorGBMTypeEnum.FramePP:
                                                //データは取得済
                                                break;
                                            case MonitorGBMTypeEnum.ScrollNormal:
                                                //データは取得済
                                                break;
                                            case MonitorGBMTypeEnum.ScrollPP:
                                                {
                                                    // Draws the whole printer snapshot, from index 0 to
                                                    // pausePrtReadCnt, with the cloned sheet. The flag
                                                    // after the channel flag is true for printer and SSD
                                                    // draws and false for memory draws everywhere in
                                                    // this method.
                                                    YTChartManualPP(gBMPrinterPauseSampleData.dVal, (int)pausePrtReadCnt, 0, pausePrtReadCnt,
                                                        pauseSheet, pausePrtSampleSize, pausePrtChType == MonitorActiveChTypeEnum.AllOn,
                                                        true, pausePrtReadCnt, prtRecParam.SamplingTime, ViewModel.MainControl.RA3100.Slot);
                                                }
                                                break;
                                            default:
                                                break;
                                        }
                                        break;
                                    // Each SSD case runs Culc on recalculation and then draws the
                                    // snapshot. FrameNormal and ScrollNormal use
                                    // YTChartManualNormal, while FramePP and ScrollPP use
                                    // YTChartManualPP.
                                    case RecordType.SSD:
                                        switch (pauseSsdGBMType)
                                        {
                                            //データは取得済
                                            case MonitorGBMTypeEnum.FrameNormal:
                                                {
                                                    if (CursorManagerMonitor.ReqRecalclationFlg == true)
                                                    {
                                                        CursorManagerMonitor.Culc(gBMSSDPauseSampleData.dVal, (int)pauseSsdReadCnt, pauseSsdSampleSize, ssdRecParam.SamplingTime, true,
                                                            pauseSsdChType == MonitorActiveChTypeEnum.AllOn);
                                                    }

                                                    // Normal-mode draw of the SSD snapshot. It passes −1
                                                    // and the captured count in the same positions as
                                                    // the other Normal draws of this render.
                                                    YTChartManualNormal(gBMSSDPauseSampleData.dVal, (int)pauseSsdReadCnt, pauseSheet, pauseSsdSampleSize,
                                                        pauseSsdChType == MonitorActiveChTypeEnum.AllOn, true, false, pauseSsdReadCnt,
                                                        -1, ssdRecParam.SamplingTime, ViewModel.MainControl.RA3100.Slot);
                                                }
                                                break;
                                            case MonitorGBMTypeEnum.FramePP:
                                                {
                                                    if (CursorManagerMonitor.ReqRecalclationFlg == true)
                                                    {
                                                        CursorManagerMonitor.Culc(gBMSSDPauseSampleData.dVal, (int)pauseSsdReadCnt, pauseSsdSampleSize, ssdRecParam.SamplingTime, false,
                                                            pauseSsdChType == MonitorActiveChTypeEnum.AllOn);
                                                    }

                                                    // PP-mode draw of the SSD frame snapshot, over
                                                    // samples 0 to pauseSsdReadCnt.
                                                    YTChartManualPP(gBMSSDPauseSampleData.dVal, (int)pauseSsdReadCnt, 0, pauseSsdReadCnt,
                                                        pauseSheet, pauseSsdSampleSize, pauseSsdChType == MonitorActiveChTypeEnum.AllOn,
                                                        true, pauseSsdReadCnt, ssdRecParam.SamplingTime, ViewModel.MainControl.RA3100.Slot);
                                                }
                                                break;
                                            case MonitorGBMTypeEnum.ScrollNormal:
                                                {
                                                    if (CursorManagerMonitor.ReqRecalclationFlg == true)
                                                    {
                                                        CursorManagerMonitor.Culc(gBMSSDPauseSampleData.dVal, (int)pauseSsdReadCnt, pauseSsdSampleSize, ssdRecParam.SamplingTime, true,
                                                            pauseSsdChType == MonitorActiveChTypeEnum.AllOn);
                                                    }

                                                    // ScrollNormal draws its snapshot the same way as
                                                    // FrameNormal. The data was already copied into the
                                                    // pause buffer by GBMReadSamplesContinue at pause
                                                    // time.
                                                    YTChartManualNormal(gBMSSDPauseSampleData.dVal, (int)pauseSsdReadCnt, pauseSheet, pauseSsdSampleSize,
                                                        pauseSsdChType == MonitorActiveChTypeEnum.AllOn, true, false, pauseSsdReadCnt,
                                                        -1, ssdRecParam.SamplingTime, ViewModel.MainControl.RA3100.Slot);
                                                }
                                                //データは取得済
                                                break;
                                            case MonitorGBMTypeEnum.ScrollPP:
                                                {
                                                    if (CursorManagerMonitor.ReqRecalclationFlg == true)
                                                    {
                                                        CursorManagerMonitor.Culc(gBMSSDPauseSampleData.dVal, (int)pauseSsdReadCnt, pauseSsdSampleSize, ssdRecParam.SamplingTime, false,
                                                            pauseSsdChType == MonitorActiveChTypeEnum.AllOn);
                                                    }

                                                    // ScrollPP draws its snapshot the same way as
                                                    // FramePP.
                                                    YTChartManualPP(gBMSSDPauseSampleData.dVal, (int)pauseSsdReadCnt, 0, pauseSsdReadCnt,
                                                        pauseSheet, pauseSsdSampleSize, pauseSsdChType == MonitorActiveChTypeEnum.AllOn,
                                                        true, pauseSsdReadCnt, ssdRecParam.SamplingTime, ViewModel.MainControl.RA3100.Slot);
                                                }
                                                break;
                                            default:
                                                break;
                                        }
                                        break;
                                    // For memory, the Normal draws take a trailing flag. It is
                                    // true for FrameNormal, false for ScrollNormal, and for the
                                    // trigger-sync type it follows whether data was captured.
                                    // Memory FramePP and ScrollPP draw nothing while paused.
                                    case RecordType.Memory:
                                        switch (pauseMemGBMType)
                                        {
                                            //データは取得済
                                            case MonitorGBMTypeEnum.FrameNormal:
                                                if (CursorManagerMonitor.ReqRecalclationFlg == true)
                                                {
                                                    CursorManagerMonitor.Culc(gBMMemoryPauseSampleData.dVal, (int)pauseMemReadCnt, pauseMemSampleSize, memRecParam.SamplingTime, true,
                                                        pauseMemChType == MonitorActiveChTypeEnum.AllOn);
                                                }
                                            // Memory FrameNormal passes false where SSD passes
                                            // true, and true in the trailing position.
                                            YTChartManualNormal(gBMMemoryPauseSampleData.dVal, (int)pauseMemReadCnt, pauseSheet, pauseMemSampleSize,
                                                pauseMemChType == MonitorActiveChTypeEnum.AllOn, false, false, pauseMemReadCnt,
                                                -1, memRecParam.SamplingTime, ViewModel.MainControl.RA3100.Slot, true);
                                                break;
                                            case MonitorGBMTypeEnum.FramePP:
                                                break;
                                            case MonitorGBMTypeEnum.FrameNromalTrggerSync:
                                                // The count of 0 set at pause time, when the status
                                                // sum was zero, selects the branch that skips Culc
                                                // and draws an empty chart.
                                                if (pauseMemReadCnt > 0)
                                                {
                                                    if (CursorManagerMonitor.ReqRecalclationFlg == true)
                                                    {
                                                        CursorManagerMonitor.Culc(gBMMemoryPauseSampleData.dVal, (int)pauseMemReadCnt, pauseMemSampleSize, memRecParam.SamplingTime, true,
                                                            pauseMemChType == MonitorActiveChTypeEnum.AllOn);
                                                    }

                                                    // With captured data, this draw passes true in the
                                                    // position before the count. The other Normal draws
                                                    // in this render pass false there.
                                                    YTChartManualNormal(gBMMemoryPauseSampleData.dVal, (int)pauseMemReadCnt, pauseSheet, pauseMemSampleSize,
                                                        pauseMemChType == MonitorActiveChTypeEnum.AllOn, false, true, pauseMemReadCnt,
                                                        -1, memRecParam.SamplingTime, ViewModel.MainControl.RA3100.Slot, true);
                                                }
                                                else
                                                {
                                                    // Draws with a sample count of 0 and a trailing
                                                    // false, so only the sheet, axes and chrome are
                                                    // drawn from the pause buffer.
                                                    YTChartManualNormal(gBMMemoryPauseSampleData.dVal, 0, pauseSheet, pauseMemSampleSize,
                                                        pauseMemChType == MonitorActiveChTypeEnum.AllOn, false, false, pauseMemReadCnt,
                                                        -1, memRecParam.SamplingTime, ViewModel.MainControl.RA3100.Slot, false);
                                                }
                                                break;
                                            case MonitorGBMTypeEnum.ScrollNormal:
                                                {
                                                    if (CursorManagerMonitor.ReqRecalclationFlg == true)
                                                    {
                                                        CursorManagerMonitor.Culc(gBMMemoryPauseSampleData.dVal, (int)pauseMemReadCnt, pauseMemSampleSize, memRecParam.SamplingTime, true,
                                                            pauseMemChType == MonitorActiveChTypeEnum.AllOn);
                                                    }

                                                    // Memory ScrollNormal draws its scroll snapshot with
                                                    // the trailing flag false.
                                                    YTChartManualNormal(gBMMemoryPauseSampleData.dVal, (int)pauseMemReadCnt, pauseSheet, pauseMemSampleSize,
                                                        pauseMemChType == MonitorActiveChTypeEnum.AllOn, false, false, pauseMemReadCnt,
                                                        -1, memRecParam.SamplingTime, ViewModel.MainControl.RA3100.Slot, false);
                                                }
                                                break;
                                            case MonitorGBMTypeEnum.ScrollPP:
                                                break;
                                            default:
                                                break;
                                        }
                                        break;
                                    default:
                                        break;
                                }

                            }
                            finally
                            {
                                // These run even if Culc or a draw throws. Without them,
                                // frameRenderStatus would stay true and block every later render.
                                // yAxisPt records the stopwatch time at which the render finished.
                                frameRenderStatus = false;
                                frameUpdateFlg = false;
                                yAxisPt = sw.ElapsedMilliseconds;
                            }
                        });

                    }
                }
            }
            else
            { // 一時停止ボタンがOFF
                // The check uses ViewModel.SelectedRecordType, not currentRecType. If the selected
                // source reports a sample size of 0, there is no sample layout to draw from, so
                // the chart is only reset.
                if ((ViewModel.SelectedRecordType == RecordType.Printer && prtStatus.OneSampleDataSize == 0) ||
                  (ViewModel.SelectedRecordType == RecordType.SSD && ssdStatus.OneSampleDataSize == 0) ||
                   (ViewModel.SelectedRecordType == RecordType.Memory && memStatus.OneSampleDataSize == 0))
                { //本来はありえない、為念初期化
                    ChartInitialize_Common();
                }
                else
                {
                    //PrePause ChartInitialize実施
                    if (preRecordType != currentRecType || (prePauseButtonIsChecked == true && pauseButton == false || ChartReDrawFlg == true))
                    { //初回はUpdateMonitorを開始する前に初期化する。
                        // The flag is cleared before the rebuild. Any branch below that finds a
                        // render still running sets it again, so the condition above holds on a
                        // later call and the rebuild is retried.
                        ChartReDrawFlg = false;

                        //GBMの向きに基づいて、状態に変更
                        //GBMタイプが変更していて、ドロー中でない場合には、更新
                        switch (currentRecType)
                        {
                            case RecordType.Printer:
                                switch (prtGBM)
                                {
                                    //スクロールだけど、一旦Frameで描画
                                    //描画中だったらお断りして、次回にさせてもらう。
                                    case MonitorGBMTypeEnum.None:
                                        {
                                            // With no monitor type, the chart is only set up for
                                            // the selected record type and no history is read.
                                            ChartInitialize_Monitor(ViewModel.SelectedRecordType);
                                        }
                                        break;
                                    // Printer ScrollPP fills the screen with history before live
                                    // scrolling starts. If a render is running, the rebuild is
                                    // deferred through ChartReDrawFlg.
                                    case MonitorGBMTypeEnum.ScrollPP:
                                        if (frameRenderStatus == false)
                                        {
                                            // The busy flag is taken before ChartInitialize_Common
                                            // and the history read. A background render started by
                                            // another call cannot overlap the rebuild while the
                                            // flag is held.
                                            frameRenderStatus = true;
                                            ChartInitialize_Common();
                                            //最左端の時刻を計算
                                            ulong S0 = gBMPrinterScrollSampleData.ulTimeSecs * 1000000000UL + gBMPrinterScrollSampleData.ulTimeNSecs;

                                            // Same window as the paused case: the newest printer
                                            // scroll time, minus one chart width of intervals,
                                            // clamped to the recording start. This time the read
                                            // goes into the live frame buffer.
                                            double diffNsec = gBMPrinterScrollBuffer.dTimeDiff * 1e9 * (double)Constant.YTChartHztPoint;
                                            S = (long)(S0 - diffNsec);

                                            long T = (long)prtStartTimeSec * 1000000000 + (long)prtStartTimeNSec;
                                            S = Math.Max(S, T);
                                            ulong sec = (ulong)S / 1000000000UL;
                                            ulong nsec = (ulong)S % 1000000000UL;

                                            gBMPrinterFrameSampleData.ulTimeSecs = (uint)sec;
                                            gBMPrinterFrameSampleData.ulTimeNSecs = (uint)nsec;

                                            // Reads up to one chart width of printer samples
                                            // starting at that time into
                                            // gBMPrinterFrameSampleData. The returned count is
                                            // stored in the frameReadCnt field.
                                            frameReadCnt = gBMPrinterScrollBuffer.GBMReadSamplesContinue(gBMPrinterFrameSampleData, Constant.YTChartHztPoint, 0, prtStatus.OneSampleDataSize);

                                            //1ｓデータをチェックして、描画範囲外のを削る
                                            S0 = gBMPrinterScrollSampleData.ulTimeSecs * 1000000000UL + gBMPrinterScrollSampleData.ulTimeNSecs;
                                            // Reads the frame buffer's header time after the read.
                                            // It is compared with the newest scroll time.
                                            S = (long)(gBMPrinterFrameSampleData.ulTimeSecs * 1000000000UL + gBMPrinterFrameSampleData.ulTimeNSecs);
                                            // The gap between the two times is divided by the
                                            // sample interval in nanoseconds, and integer division
                                            // truncates toward zero. For example, a gap of 3 500
                                            // 000 ns at a 1 ms interval gives 3 samples. This
                                            // count is subtracted from frameReadCnt.
                                            long diffSample = (S - (long)S0) / (long)(gBMPrinterScrollBuffer.dTimeDiff * 1e9);
                                            frameReadCnt -= diffSample;

                                            // Only a positive remaining count is drawn as a
                                            // backfilled frame. Otherwise the chart is set up
                                            // empty for monitoring.
                                            if (frameReadCnt > 0)
                                            {

                                                // Puts the scroll position at the last column, width
                                                // − 1. Live scroll draws then advance ytXPos from
                                                // the right edge.
                                                ytXPos = Constant.YTChartHztPoint - 1;
                                                // The lambda reads the frameReadCnt field when it
                                                // runs, not when it is queued. A change to that
                                                // field before the task starts changes what is
                                                // drawn. The busy flag is released in finally.
                                                Task.Run(() =>
                                                {
                                                    try
                                                    {

                                                        YTChartFramePP(gBMPrinterFrameSampleData.dVal, (int)frameReadCnt, prtStatus.OneSampleDataSize,
                                                        ViewModel.SheetSetting, prtStatus.MonitorActiveChType == MonitorActiveChTypeEnum.AllOn, true, false, 0, prtRecParam.SamplingTime,
                                                        true, ViewModel.MainControl.RA3100.Slot);
                                                    }
                                                    finally
                                                    {
                                                        // Only the busy flag is released here.
                                                        // frameUpdateFlg is left as it is, unlike in the
                                                        // frame renders of the live path.
                                                        frameRenderStatus = false;
                                                    }

                                                });

                                                prtReadCnt = (uint)frameReadCnt - 1;
                                            }
                                            else
                                            {
                                                // When nothing remains after trimming, the chart is
                                                // set up for live printer monitoring. The finally
                                                // block zeroes the read count and releases the busy
                                                // flag even if the setup throws.
                                                try //モニター開始
                                                {
                                                    ChartInitialize_Monitor(RecordType.Printer);
                                                }
                                                finally
                                                {
                                                    prtReadCnt = 0;
                                                    frameRenderStatus = false;
                                                }
                                            }

                                        }
                                        else
                                        {
                                            // A render is still running, so the rebuild is
                                            // deferred to a later call instead of waiting.
                                            ChartReDrawFlg = true;
                                        }
                                        break;
                                    default:
                                        break;
                                }
                                break;

                            case RecordType.SSD:
                                switch (ssdGBM)
                                {
                                    case MonitorGBMTypeEnum.None:
                                        {
                                            ChartInitialize_Monitor(ViewModel.SelectedRecordType);
                                        }
                                        break;
                                    // SSD ScrollNormal rebuilds as the printer case does. It
                                    // differs in resetting Axel_ssd and preCt_ssd, reading the
                                    // newest SSD sample first, and drawing the backfill with
                                    // YTChartFrameNormal.
                                    case MonitorGBMTypeEnum.ScrollNormal:
                                        //スクロールだけど、一旦Frameで描画
                                        //描画中だったらお断りして、次回にさせてもらう。
                                        if (frameRenderStatus == false)
                                        {
                                            Axel_ssd = 0;
                                            preCt_ssd = 0;

                                            frameRenderStatus = true;
                                            ChartInitialize_Common();

                                            // The newest scroll sample is read into
                                            // gBMSSDScrollSampleData before its time is used as
                                            // the right edge of the window.
                                            gBMSSDScrollBuffer.GBMReadCurrentSampleEx(gBMSSDScrollSampleData, ssdStatus.OneSampleDataSize);

                                            //最左端の時刻を計算
                                            ulong S0 = gBMSSDScrollSampleData.ulTimeSecs * 1000000000UL + gBMSSDScrollSampleData.ulTimeNSecs;

                                            double diffNsec = gBMSSDScrollBuffer.dTimeDiff * 1e9 * (double)Constant.YTChartHztPoint;
                                            S = (long)(S0 - diffNsec);

                                            long T = (long)ssdStartTimeSec * 1000000000 + (long)ssdStartTimeNSec;
                                            S = Math.Max(S, T);
                                            ulong sec = (ulong)S / 1000000000UL;
                                            ulong nsec = (ulong)S % 1000000000UL;

                                            gBMSSDFrameSampleData.ulTimeSecs = (uint)sec;
                                            gBMSSDFrameSampleData.ulTimeNSecs = (uint)nsec;

                                            // Reads up to one chart width of SSD history into the
                                            // live frame buffer, starting at the clamped left-edge
                                            // time.
                                            frameReadCnt = gBMSSDScrollBuffer.GBMReadSamplesContinue(gBMSSDFrameSampleData, Constant.YTChartHztPoint, 0, ssdStatus.OneSampleDataSize);

                                            //1ｓデータをチェックして、描画範囲外のを削る
                                            S0 = gBMSSDScrollSampleData.ulTimeSecs * 1000000000UL + gBMSSDScrollSampleData.ulTimeNSecs;
                                            // The trim count comes from the gap between the frame
                                            // header time and the newest SSD time, in whole sample
                                            // intervals.
                                            S = (long)(gBMSSDFrameSampleData.ulTimeSecs * 1000000000UL + gBMSSDFrameSampleData.ulTimeNSecs);
                                            long diffSample = (S - (long)S0) / (long)(gBMSSDScrollBuffer.dTimeDiff * 1e9);
                                            frameReadCnt -= (uint)diffSample;

                                            // A positive count draws the backfill on a background
                                            // task. Otherwise the chart is set up empty for SSD
                                            // monitoring.
                                            if (frameReadCnt > 0)
                                            {
                                                ytXPos = Constant.YTChartHztPoint - 1;
                                                Task.Run(() =>
                                                {
                                                    try
                                                    {
                                                        // Normal-mode frame draw of the backfilled SSD
                                                        // samples, with zeros in the two positions that the
                                                        // trigger-sync memory draw fills.
                                                        YTChartFrameNormal(gBMSSDFrameSampleData.dVal, (int)frameReadCnt, ssdStatus.OneSampleDataSize,
                                                       ViewModel.SheetSetting, ssdStatus.MonitorActiveChType == MonitorActiveChTypeEnum.AllOn, true, false, 0, 0,
                                                        ssdRecParam.SamplingTime, true, ViewModel.MainControl.RA3100.Slot);
                                                    }
                                                    finally
                                                    {
                                                        frameRenderStatus = false;
                                                    }
                                                });

                                                // Keeps the index of the last backfilled sample,
                                                // count − 1, in this call's ssdReadCnt. The copy
                                                // after this switch uses it. For example, 2000
                                                // samples leave 1999.
                                                ssdReadCnt = (uint)frameReadCnt - 1;
                                            }
                                            else
                                            {
                                                try //モニター開始
                                                {
                                                    ChartInitialize_Monitor(RecordType.SSD);
                                                }
                                                finally
                                                {
                                                    // With no backfill, ssdReadCnt becomes 0, so the
                                                    // copy after this switch is skipped.
                                                    ssdReadCnt = 0;
                                                    frameRenderStatus = false;
                                                }
                                            }

                                        }
                                        else
                                        {
                                            ChartReDrawFlg = true;
                                        }
                                        // Reset whether the rebuild ran or was deferred.
                                        monitorSsdReadCnt = 0;
                                        break;
                                    // SSD ScrollPP follows the ScrollNormal sequence step for
                                    // step. Only the backfill is drawn with YTChartFramePP.
                                    case MonitorGBMTypeEnum.ScrollPP:
                                        //スクロールだけど、一旦Frameで描画
                                        //描画中だったらお断りして、次回にさせてもらう。
                                        if (frameRenderStatus == false)
                                        {
                                            Axel_ssd = 0;
                                            preCt_ssd = 0;

                                            frameRenderStatus = true;
                                            ChartInitialize_Common();

                                            gBMSSDScrollBuffer.GBMReadCurrentSampleEx(gBMSSDScrollSampleData, ssdStatus.OneSampleDataSize);

                                            //最左端の時刻を計算
                                            ulong S0 = gBMSSDScrollSampleData.ulTimeSecs * 1000000000UL + gBMSSDScrollSampleData.ulTimeNSecs;

                                            double diffNsec = gBMSSDScrollBuffer.dTimeDiff * 1e9 * (double)Constant.YTChartHztPoint;
                                            S = (long)(S0 - diffNsec);

                                            long T = (long)ssdStartTimeSec * 1000000000 + (long)ssdStartTimeNSec;
                                            S = Math.Max(S, T);
                                            ulong sec = (ulong)S / 1000000000UL;
                                            ulong nsec = (ulong)S % 1000000000UL;

                                            gBMSSDFrameSampleData.ulTimeSecs = (uint)sec;
                                            gBMSSDFrameSampleData.ulTimeNSecs = (uint)nsec;

                                            // Reads up to one chart width of SSD history for the
                                            // PP backfill.
                                            frameReadCnt = gBMSSDScrollBuffer.GBMReadSamplesContinue(gBMSSDFrameSampleData, Constant.YTChartHztPoint, 0, ssdStatus.OneSampleDataSize);

                                            //1ｓデータをチェックして、描画範囲外のを削る
                                            S0 = gBMSSDScrollSampleData.ulTimeSecs * 1000000000UL + gBMSSDScrollSampleData.ulTimeNSecs;
                                            S = (long)(gBMSSDFrameSampleData.ulTimeSecs * 1000000000UL + gBMSSDFrameSampleData.ulTimeNSecs);
                                            // The trim count in whole sample intervals, computed
                                            // as in the ScrollNormal case.
                                            long diffSample = (S - (long)S0) / (long)(gBMSSDScrollBuffer.dTimeDiff * 1e9);
                                            frameReadCnt -= (uint)diffSample;

                                            if (frameReadCnt > 0)
                                            {
                                                ytXPos = Constant.YTChartHztPoint - 1;
                                                Task.Run(() =>
                                                {
                                                    try
                                                    {
                                                        // PP frame draw of the backfill. The busy flag is
                                                        // released in finally, whether or not the draw
                                                        // throws.
                                                        YTChartFramePP(gBMSSDFrameSampleData.dVal, (int)frameReadCnt, ssdStatus.OneSampleDataSize,
                                                        ViewModel.SheetSetting, ssdStatus.MonitorActiveChType == MonitorActiveChTypeEnum.AllOn, true, false, 0, ssdRecParam.SamplingTime,
                                                        true, ViewModel.MainControl.RA3100.Slot);
                                                    }
                                                    finally
                                                    {
                                                        frameRenderStatus = false;
                                                    }
                                                });

                                                // The index of the last backfilled sample, used by
                                                // the copy after this switch.
                                                ssdReadCnt = (uint)frameReadCnt - 1;
                                            }
                                            else
                                            {
                                                try //モニター開始
                                                {
                                                    ChartInitialize_Monitor(RecordType.SSD);
                                                }
                                                finally
                                                {
                                                    ssdReadCnt = 0;
                                                    frameRenderStatus = false;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            ChartReDrawFlg = true;
                                        }
                                        // Reset whether the rebuild ran or was deferred.
                                        monitorSsdReadCnt = 0;
                                        break;
                                    default:
                                        break;
                                }
                                break;

                            case RecordType.Memory:
                                switch (memoryGBM)
                                {
                                    case MonitorGBMTypeEnum.None:
                                        {
                                            ChartInitialize_Monitor(ViewModel.SelectedRecordType);
                                        }
                                        break;
                                    // Memory ScrollNormal rebuilds like the SSD case. It resets
                                    // axel_mem and preCt_mem, refreshes the newest memory sample,
                                    // and backfills one screen of history.
                                    case MonitorGBMTypeEnum.ScrollNormal:

                                        //スクロールだけど、一旦Frameで描画
                                        //描画中だったらお断りして、次回にさせてもらう。
                                        if (frameRenderStatus == false)
                                        {
                                            axel_mem = 0;
                                            preCt_mem = 0;

                                            frameRenderStatus = true;
                                            ChartInitialize_Common();

                                            gBMMemoryScrollBuffer.GBMReadCurrentSampleEx(gBMMemoryScrollSampleData, memStatus.OneSampleDataSize);

                                            //最左端の時刻を計算
                                            ulong S0 = gBMMemoryScrollSampleData.ulTimeSecs * 1000000000UL + gBMMemoryScrollSampleData.ulTimeNSecs;

                                            double diffNsec = gBMMemoryScrollBuffer.dTimeDiff * 1e9 * (double)Constant.YTChartHztPoint;
                                            S = (long)(S0 - diffNsec);

                                            long T = (long)memStartTimeSec * 1000000000 + (long)memStartTimeNSec;
                                            S = Math.Max(S, T);
                                            ulong sec = (ulong)S / 1000000000UL;
                                            ulong nsec = (ulong)S % 1000000000UL;

                                            gBMMemoryFrameSampleData.ulTimeSecs = (uint)sec;
                                            gBMMemoryFrameSampleData.ulTimeNSecs = (uint)nsec;

                                            // Reads up to one chart width of memory history into
                                            // gBMMemoryFrameSampleData, starting at the clamped
                                            // left-edge time.
                                            frameReadCnt = gBMMemoryScrollBuffer.GBMReadSamplesContinue(gBMMemoryFrameSampleData, Constant.YTChartHztPoint, 0, memStatus.OneSampleDataSize);

                                            //1ｓデータをチェックして、描画範囲外のを削る
                                            S0 = gBMMemoryScrollSampleData.ulTimeSecs * 1000000000UL + gBMMemoryScrollSampleData.ulTimeNSecs;
                                            S = (long)(gBMMemoryFrameSampleData.ulTimeSecs * 1000000000UL + gBMMemoryFrameSampleData.ulTimeNSecs);
                                            // The trim count: the gap between the frame header
                                            // time and the newest memory time, in whole sample
                                            // intervals.
                                            long diffSample = (S - (long)S0) / (long)(gBMMemoryScrollBuffer.dTimeDiff * 1e9);
                                            frameReadCnt -= (uint)diffSample;

                                            if (frameReadCnt > 0)
                                            {
                                                ytXPos = Constant.YTChartHztPoint - 1;
                                                Task.Run(() =>
                                                {
                                                    try
                                                    {
                                                        // Here the channel flag is taken from
                                                        // MonitorActiveChType.
                                                        YTChartFrameNormal(gBMMemoryFrameSampleData.dVal, (int)frameReadCnt, memStatus.OneSampleDataSize,
                                                   ViewModel.SheetSetting, memStatus.MonitorActiveChType == MonitorActiveChTypeEnum.AllOn, false, false, 0, 0,
                                                    memRecParam.SamplingTime, true, ViewModel.MainControl.RA3100.Slot);
                                                    }
                                                    finally
                                                    {
                                                        frameRenderStatus = false;
                                                    }
                                                });

                                                // The index of the last backfilled memory sample.
                                                // The copy after this switch uses it.
                                                memReadCnt = (uint)frameReadCnt - 1;
                                            }
                                            else
                                            {
                                                try //モニター開始
                                                {
                                                    ChartInitialize_Monitor(RecordType.Memory);
                                                }
                                                finally
                                                {
                                                    // With no backfill, the count is zeroed so the copy
                                                    // after this switch is skipped. The busy flag is
                                                    // released even if setup throws.
                                                    memReadCnt = 0;
                                                    frameRenderStatus = false;
                                                }

                                            }
                                        }
                                        else
                                        {
                                            ChartReDrawFlg = true;

                                        }
                                        // Reset whether the rebuild ran or was deferred.
                                        monitorMemReadCnt = 0;
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            default:
                                break;
                        }

                        // After a rebuild, the last sample drawn in the backfill is copied into
                        // the first slot of the scroll sample buffer. It runs only when the read
                        // count is above 0.
                        switch (currentRecType)
                        {
                            case RecordType.SSD:
                                if (ssdReadCnt > 0)
                                {
                                    switch (ssdGBM)
                                    {
                                        case MonitorGBMTypeEnum.ScrollNormal:
                                        case MonitorGBMTypeEnum.ScrollPP:
                                            // The source offset is sample size × index, so the
                                            // copy takes that one sample's values. For example,
                                            // with 4 values per sample and index 1999, elements
                                            // 7996 to 7999 go to elements 0 to 3.
                                            Array.Copy(gBMSSDFrameSampleData.dVal, ssdStatus.OneSampleDataSize * ssdReadCnt,
                                                gBMSSDScrollSampleData.dVal, 0, ssdStatus.OneSampleDataSize);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                break;
                            case RecordType.Memory:
                                if (memReadCnt > 0)
                                {
                                    switch (memoryGBM)
                                    {
                                        case MonitorGBMTypeEnum.ScrollNormal:
                                            // Only memory ScrollNormal gets this copy, because
                                            // that is the only memory scroll type with a rebuild
                                            // branch above.
                                            Array.Copy(gBMMemoryFrameSampleData.dVal, memStatus.OneSampleDataSize * memReadCnt,
                                                gBMMemoryScrollSampleData.dVal, 0, memStatus.OneSampleDataSize);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        //ボタン状態がを確認して取得済から出力　状態が再判定のモードなら再計算を実施　読み取りデータの確認(1秒データ削り)　
                        //整数化 PP0.5mm度対応、タイトル調整等、
                        //下駄の計算　Card-Page間は引かず、PP内は違う
                        //グラフをセットする

                        switch (currentRecType)
                        {
                            // Live printer drawing happens only while collection has not stopped
                            // and this cycle returned at least one sample. Otherwise the call
                            // draws nothing for the printer.
                            case RecordType.Printer:
                                if (prtStopFlg == SamplingDataCollectingStatus.Collecting &&   //Stopしていない
                              prtReadCnt >= 1)
                                {
                                    // Remembers how many samples this cycle added.
                                    readCntForFrame = prtReadCnt;

                                    // Draws only this cycle's new printer samples from the scroll
                                    // sample buffer in PP mode.
                                    YTChartDrawScrollPP(gBMPrinterScrollSampleData.dVal, prtReadCnt, prtStatus.OneSampleDataSize,
                                        ViewModel.SheetSetting, prtStatus.MonitorActiveChType == MonitorActiveChTypeEnum.AllOn, true, false, 0, prtRecParam.SamplingTime,
                                        ViewModel.MainControl.RA3100.Slot);

                                    firstYTDrawFlg = false;

                                    // The scroll position advances by the samples drawn and wraps
                                    // at YTTemptHztPoint. For example, with a wrap point of 100,
                                    // position 95 plus 10 samples gives 105 and then 5. A single
                                    // subtraction handles an overrun of less than one full wrap.
                                    ytXPos += prtReadCnt;
                                    if (ytXPos >= Constant.YTTemptHztPoint)
                                    {
                                        ytXPos -= Constant.YTTemptHztPoint;
                                    }
                                }

                                break;
                            case RecordType.SSD:
                                // SSD is drawn only while collection is running. Frame types
                                // redraw the whole frame on a background task, and scroll types
                                // append this cycle's samples.
                                if (ssdStopFlg == SamplingDataCollectingStatus.Collecting)
                                {   //Stopしていない
                                    switch (ssdGBM)
                                    {
                                        case MonitorGBMTypeEnum.None:
                                            break;
                                        case MonitorGBMTypeEnum.FrameNormal:
                                            // A frame is redrawn only when an update is flagged
                                            // and no render is running. If a render is running,
                                            // nothing is started and the running task clears the
                                            // update flag when it finishes.
                                            if (frameUpdateFlg == true && frameRenderStatus == false)
                                            {
                                                frameRenderStatus = true;
                                                readCntForFrame = 0;
                                                //確定

                                                ytXPos = Constant.YTChartHztPoint;

                                                Task.Run(() =>
                                                {
                                                    try
                                                    {
                                                        // Draws ssdReadCnt samples from the live SSD frame
                                                        // buffer. On finishing, the task releases the busy
                                                        // flag, clears the update request and records the
                                                        // end time in yAxisPt.
                                                        YTChartFrameNormal(gBMSSDFrameSampleData.dVal, (int)ssdReadCnt, ssdStatus.OneSampleDataSize,
                                                       ViewModel.SheetSetting, ssdStatus.MonitorActiveChType == MonitorActiveChTypeEnum.AllOn, true, false, 0, 0,
                                                        ssdRecParam.SamplingTime, true, ViewModel.MainControl.RA3100.Slot);
                                                    }
                                                    finally
                                                    {
                                                        frameRenderStatus = false;
                                                        frameUpdateFlg = false;
                                                        yAxisPt = sw.ElapsedMilliseconds;
                                                    }
                                                });
                                            }

                                            // Cleared on every collecting FrameNormal call,
                                            // whether or not a render was started.
                                            firstYTDrawFlg = false;

                                            break;
                                        case MonitorGBMTypeEnum.FramePP:
                                            // Same gating as FrameNormal, with a PP frame draw.
                                            if (frameUpdateFlg == true && frameRenderStatus == false)
                                            {
                                                frameRenderStatus = true;
                                                readCntForFrame = 0;
                                                //確定
                                                ytXPos = Constant.YTChartHztPoint;

                                                Task.Run(() =>
                                                {
                                                    try
                                                    {
                                                        // PP frame draw of ssdReadCnt samples from the live
                                                        // SSD frame buffer.
                                                        YTChartFramePP(gBMSSDFrameSampleData.dVal, (int)ssdReadCnt, ssdStatus.OneSampleDataSize,
                                                        ViewModel.SheetSetting, ssdStatus.MonitorActiveChType == MonitorActiveChTypeEnum.AllOn, true, false, 0,
                                                        ssdRecParam.SamplingTime, true, ViewModel.MainControl.RA3100.Slot);
                                                    }
                                                    finally
                                                    {
                                                        frameRenderStatus = false;
                                                        frameUpdateFlg = false;
                                                        yAxisPt = sw.ElapsedMilliseconds;
                                                    }
                                                });
                                            }

                                            firstYTDrawFlg = false;
                                            break;
                                        case MonitorGBMTypeEnum.ScrollNormal:
                                            // ScrollNormal draws only when this cycle read at
                                            // least one sample.
                                            if (ssdReadCnt >= 1)
                                            {
                                                readCntForFrame = ssdReadCnt;
                                                // Draws only the new SSD samples in Normal scroll
                                                // mode.
                                                YTChartDrawScrollNormal(gBMSSDScrollSampleData.dVal, ssdReadCnt, ssdStatus.OneSampleDataSize,
                                                    ViewModel.SheetSetting, ssdStatus.MonitorActiveChType == MonitorActiveChTypeEnum.AllOn, true, false, 0,
                                                    ssdRecParam.SamplingTime, ViewModel.MainControl.RA3100.Slot);
                                                firstYTDrawFlg = false;

                                                // Advances and wraps the scroll position, as in the
                                                // printer case.
                                                ytXPos += ssdReadCnt;
                                                if (ytXPos >= Constant.YTTemptHztPoint)
                                                {
                                                    ytXPos -= Constant.YTTemptHztPoint;
                                                }
                                            }
                                            break;
                                        case MonitorGBMTypeEnum.ScrollPP:
                                            if (ssdReadCnt >= 0)
                                            {
                                                readCntForFrame = ssdReadCnt;
                                                // Draws the new SSD samples in PP scroll mode.
                                                YTChartDrawScrollPP(gBMSSDScrollSampleData.dVal, ssdReadCnt, ssdStatus.OneSampleDataSize,
                                                    ViewModel.SheetSetting, ssdStatus.MonitorActiveChType == MonitorActiveChTypeEnum.AllOn, true, false, 0,
                                                    ssdRecParam.SamplingTime, ViewModel.MainControl.RA3100.Slot);
                                                firstYTDrawFlg = false;

                                                // Advances and wraps the scroll position by the
                                                // samples drawn.
                                                ytXPos += ssdReadCnt;
                                                if (ytXPos >= Constant.YTTemptHztPoint)
                                                {
                                                    ytXPos -= Constant.YTTemptHztPoint;
                                                }
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                }

                                break;
                            case RecordType.Memory:
                                // Memory is drawn only while collection is running. FramePP and
                                // ScrollPP draw nothing live.
                                if (memStopFlg == SamplingDataCollectingStatus.Collecting)
                                {   //Stopしていない
                                    switch (memoryGBM)
                                    {
                                        case MonitorGBMTypeEnum.None:
                                            break;
                                        case MonitorGBMTypeEnum.FrameNormal:
                                            // Gated on the update flag and a free busy flag, like
                                            // the SSD frame cases.
                                            if (frameUpdateFlg == true && frameRenderStatus == false)
                                            {
                                                frameRenderStatus = true;
                                                readCntForFrame = 0;
                                                //確定

                                                ytXPos = Constant.YTChartHztPoint;

                                                Task.Run(() =>
                                                {
                                                    try
                                                    {
                                                        // Draws memReadCnt samples from the live memory
                                                        // frame buffer in Normal mode.
                                                        YTChartFrameNormal(gBMMemoryFrameSampleData.dVal, (int)memReadCnt, memStatus.OneSampleDataSize,
                                                        ViewModel.SheetSetting, memStatus.MonitorActiveChType == MonitorActiveChTypeEnum.AllOn, false, false, 0, 0,
                                                        memRecParam.SamplingTime, true, ViewModel.MainControl.RA3100.Slot);
                                                    }
                                                    finally
                                                    {
                                                        frameRenderStatus = false;
                                                        frameUpdateFlg = false;
                                                        yAxisPt = sw.ElapsedMilliseconds;
                                                    }
                                                });
                                            }

                                            firstYTDrawFlg = false;
                                            break;
                                        case MonitorGBMTypeEnum.FramePP:
                                            break;
                                        // Trigger-sync frames decide on the background task
                                        // whether to draw data. The status buffer is read there,
                                        // so its result is the one current at render time.
                                        case MonitorGBMTypeEnum.FrameNromalTrggerSync:

                                            if (frameUpdateFlg == true && frameRenderStatus == false)
                                            {
                                                frameRenderStatus = true;
                                                readCntForFrame = 0;
                                                ytXPos = Constant.YTChartHztPoint;

                                                Task.Run(() =>
                                                {
                                                    try
                                                    {
                                                        gBMMemStatusBuffer.GBMReadCurrentSampleEx(gBMMemStatusSampleData);

                                                        // A nonzero sum of the first two status values draws
                                                        // a full chart width, with 2 and the width passed
                                                        // where other frame draws pass 0, 0. A zero sum
                                                        // draws with a count of 0.
                                                        if ((gBMMemStatusSampleData.dVal[0] + gBMMemStatusSampleData.dVal[1]) != 0)
                                                        {
                                                            YTChartFrameNormal(gBMMemoryFrameSampleData.dVal, Constant.YTChartHztPoint, memStatus.OneSampleDataSize,
                                                            ViewModel.SheetSetting, memStatus.MonitorActiveChType == MonitorActiveChTypeEnum.AllOn, false, false, 2, Constant.YTChartHztPoint,
                                                            memRecParam.SamplingTime, true, ViewModel.MainControl.RA3100.Slot);
                                                        }
                                                        else
                                                        {
                                                            YTChartFrameNormal(gBMMemoryFrameSampleData.dVal, 0, memStatus.OneSampleDataSize,
                                                            ViewModel.SheetSetting, memStatus.MonitorActiveChType == MonitorActiveChTypeEnum.AllOn, false, false, 0, 0,
                                                            memRecParam.SamplingTime, true, ViewModel.MainControl.RA3100.Slot);
                                                        }
                                                    }
                                                    finally
                                                    {
                                                        // The busy flag and the update request are released
                                                        // even if reading the status or drawing throws.
                                                        frameRenderStatus = false;
                                                        frameUpdateFlg = false;
                                                        yAxisPt = sw.ElapsedMilliseconds;
                                                    }
                                                });
                                            }

                                            firstYTDrawFlg = false;
                                            break;
                                        case MonitorGBMTypeEnum.ScrollNormal:
                                            if (memReadCnt >= 0)
                                            {
                                                readCntForFrame = memReadCnt;
                                                // Draws this cycle's new memory samples in Normal
                                                // scroll mode.
                                                YTChartDrawScrollNormal(gBMMemoryScrollSampleData.dVal, memReadCnt, memStatus.OneSampleDataSize,
                                                    ViewModel.SheetSetting, memStatus.MonitorActiveChType == MonitorActiveChTypeEnum.AllOn, false, false, 0,
                                                    memRecParam.SamplingTime, ViewModel.MainControl.RA3100.Slot);
                                                firstYTDrawFlg = false;

                                                // Advances and wraps the scroll position by the
                                                // memory samples drawn.
                                                ytXPos += memReadCnt;
                                                if (ytXPos >= Constant.YTTemptHztPoint)
                                                {
                                                    ytXPos -= Constant.YTTemptHztPoint;
                                                }
                                            }
                                            break;
                                        // Memory ScrollPP has no live draw in this method.
                                        case MonitorGBMTypeEnum.ScrollPP:
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
