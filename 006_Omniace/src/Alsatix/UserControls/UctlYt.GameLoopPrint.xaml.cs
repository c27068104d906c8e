/*
 * Builds and prints one image of the YT chart while it is paused, and serves as the handler for
 * the view model's pause-print request. The entry method runs only while pauseButton is set. It
 * rebuilds the grid brush and prepares the print header, then copies printTmpCanvas onto
 * PrintPauseCanvas. It then picks a drawing routine by display state (replay, monitoring or
 * otherwise) and by record type, and each branch reads its own set of pause buffers, read lengths
 * and sheet settings. The finished canvas goes to the built-in printer, and the print key status
 * returns to Waiting on both the printing and the non-printing path.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Text;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Windows.Foundation.Diagnostics;
using Omniace.Models;
using static Omniace.Models.Constant;
using static Omniace.Models.RA3100RecordParameter;
using static Omniace.Models.RA3100Status;
using static Omniace.ViewModels.MainPageViewModel;
using static System.Convert;

namespace Omniace.UserControls
{
    public sealed partial class UctlYt : UserControl
    {
        /// <summary>
        /// The view model's request to print the paused chart runs one pass of the pause print.
        /// </summary>
        private void ViewModel_RequestPauseYTPrint(object sender, EventArgs e)
        {
            // Both arguments are null because the printing method never reads its sender or args.
            // Because that method is async void, this handler returns at its first await, and the
            // image is sent to the printer after the handler has already returned.
            PrintFromAnimatedCanvasGameLoopChartView(null, null);
        }


        /// <summary>
        /// Composes one printed image of the paused chart. The order of work is: rebuild the brush,
        /// call PrintInitialize, copy printTmpCanvas onto PrintPauseCanvas, draw through one PP or
        /// Normal chart routine, send the image, and set the status to Waiting. Skipping any of
        /// these or changing their order would change what ends up on the canvas that is sent.
        /// </summary>
        async private void PrintFromAnimatedCanvasGameLoopChartView(CanvasAnimatedControl sender, CanvasAnimatedUpdateEventArgs args)
        {
            // When the chart is not paused, no image is built and only the status is reset,
            // through the dispatcher below.
            if (pauseButton)
            {
                // The previous grid brush is released before a new one is made at scale 1 from the
                // current print grid pattern and monitor graph settings, so each print pass holds
                // exactly one brush.
                PrintBackBrush?.Dispose();
                PrintBackBrush = RAPrinter.CreateGridPatternBrush(PrintPauseCanvas, 1d, ViewModel.PrintGridPattern, ViewModel.GraphSetting_Monitor, PrintBackBrush);

                // The sampling time comes from the live RA3100 parameters of the selected record
                // type. Any-speed stays false unless the record type falls through to the default
                // case.
                SamplingTime prtSamplingTIme;
                bool prtAnySpeedActive = false;
                switch (ViewModel.SelectedRecordType)
                {
                    case RecordType.Printer:
                        prtSamplingTIme = ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime;
                        break;
                    case RecordType.SSD:
                        prtSamplingTIme = ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime;
                        break;
                    case RecordType.Memory:
                        prtSamplingTIme = ViewModel.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.SamplingTime;
                        break;
                    default:
                        // A record type other than Printer, SSD or Memory uses the printer's
                        // sampling time. This is the only place where the printer's AnySpeedActive
                        // flag is passed on.
                        prtSamplingTIme = ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime;
                        prtAnySpeedActive = ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.AnySpeedActive;
                        break;
                }

                // The print start time is set to the current clock time on every pass, so each
                // printout is stamped with the moment it was requested rather than with a
                // recording time.
                RecStartDateTimeForPrint = System.DateTime.Now;

                // When date printing or record-name printing is turned off in the monitor
                // settings, an empty string is passed in its place.
                var dateTimePrint = ViewModel.PrintDateEnableMonitor ? DateTimeToString.GetString(RecStartDateTimeForPrint, DateTimeToString.DisplayUpTo.Seconds) : string.Empty;
                var recordFileName = ViewModel.PrintRecordNameEnableMonitor ? ViewModel.MainControl.RA3100.RecordDataInfo.Name : string.Empty;
                // The first sampling-time argument is always the fixed S2kHz selection. The second
                // is the one chosen above, and the third argument is 0.
                PrintInitialize(
                    new(SamplingTime.SamplingTimeSelect.S2kHz),
                    prtSamplingTIme, 0, dateTimePrint,
                    recordFileName, ViewModel.PrintDataSpeedTypeMonitor, ViewModel.GraphSetting_Monitor, prtAnySpeedActive);

                // The whole area of PrintPauseCanvas, from (0,0) to its bounds, is filled from
                // printTmpCanvas before any chart routine below runs. The chart drawing therefore
                // starts from that copied content.
                PrintPauseCanvas.CopyPixelsFromBitmap(printTmpCanvas, 0, 0, 0, 0,
                    (int)PrintPauseCanvas.Bounds.Width,
                    (int)PrintPauseCanvas.Bounds.Height);

                // アベモニ表示のとき
                if (ViewModel.GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    // Replay printing uses the replay sheet settings and the RA3100ForSaisei
                    // parameters throughout, not the live RA3100 ones.
                    StartChMarkPrint(ViewModel.SheetSettingReplay);

                    // In replay, the PP routine is always given a start position of 0 and a point
                    // count of 0. Only the read length varies, taken from the last read of the
                    // matching record type.
                    ulong tmpPrtPoints = 0;
                    ulong printStartPos = 0;
                    ulong printReadPos = 0;
                    switch (this.ViewModel.SelectedRecordType)
                    {
                        case RecordType.Printer:
                            // ㋥ プリンター表示
                            var printerParameter = ViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter;
                            // The frame size is the size of one sample for the printer record, and
                            // it is passed on so the routine can step through pauseData.
                            var prtFrameSize = ViewModel.MainControl.RA3100ForSaisei.RA3100Status.PrinterRecordStatus.OneSampleDataSize;

                            // Nothing is drawn unless printer recording is active and the last
                            // printer read returned data. For example, a RetReadLength of 0 leaves
                            // the canvas as it was after the copy.
                            if ((printerParameter.RecordActive != 0) && (prtRecPointDataRead.RetReadLength > 0))
                            {
                                printReadPos = (ulong)prtRecPointDataRead.RetReadLength;

                                PrintYTChartManualPP(pauseData, (int)printReadPos,
                                                     printStartPos, tmpPrtPoints, ViewModel.SheetSettingReplay,
                                                     prtFrameSize, monitorMode: false, drawTrg: true,
                                                     prtViewSamplePosReplay, printerParameter.SamplingTime, ViewModel.PrintXAxsisEnable);
                            }
                            break;

                        case RecordType.SSD:
                            // ㋥ SSD
                            var ssdParameter = ViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter;
                            var ssdFrameSize = ViewModel.MainControl.RA3100ForSaisei.RA3100Status.SSDRecordStatus.OneSampleDataSize;

                            if ((ssdParameter.RecordActive != 0) && (ssdRecPointDataRead.RetReadLength > 0))
                            {
                                printReadPos = (ulong)ssdRecPointDataRead.RetReadLength;
                                // Normal data goes to the Normal routine with memTrgPos -1. PP
                                // data goes to the PP routine. Any other data type draws no chart.
                                switch (ssdParameter.DataType)
                                {
                                    case SampleDataType.Normal:
                                        PrintYTChartManualNormal(pauseData, (int)printReadPos,
                                                                 ViewModel.SheetSettingReplay,
                                                                 ssdFrameSize, monitorMode: false, drawTrg: true,
                                                                 trigSyncMode: false, ssdViewSamplePosReplay, -1, ssdParameter.SamplingTime, ViewModel.PrintXAxsisEnable);
                                        break;

                                    case SampleDataType.PP:
                                        PrintYTChartManualPP(pauseData, (int)printReadPos,
                                                             printStartPos, tmpPrtPoints, ViewModel.SheetSettingReplay,
                                                             ssdFrameSize, monitorMode: false, drawTrg: true,
                                                             ssdViewSamplePosReplay, ssdParameter.SamplingTime, ViewModel.PrintXAxsisEnable);
                                        break;
                                }
                            }
                            break;
                        case RecordType.Memory:
                            // ㋥ Memory
                            var memParameter = ViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter;
                            var memFrameSize = ViewModel.MainControl.RA3100ForSaisei.RA3100Status.MemoryRecordStatus.OneSampleDataSize;
                            // The memory status is read here only to look up the pre-trigger size
                            // of the block being viewed.
                            var memStatus = ViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus;

                            if ((memParameter.RecordActive != 0) && (memRecPointDataRead.RetReadLength > 0))
                            {
                                printReadPos = (ulong)memRecPointDataRead.RetReadLength;
                                // Memory replay draws with no trigger mark. It passes the
                                // pre-trigger block size of the viewed block as memTrgPos, and
                                // MemoryBlockViewNo is one-based, so a view number of 1 reads
                                // MemoryRecordBlocks[0].
                                PrintYTChartManualNormal(pauseData, (int)printReadPos,
                                                         ViewModel.SheetSettingReplay,
                                                         memFrameSize, monitorMode: false, drawTrg: false,
                                                         trigSyncMode: false,
                                                         memViewSamplePosReplay,
                                                         memStatus.MemoryRecordBlocks[ViewModel.MemoryBlockViewNo - 1].PreTriggerBlockSize, memParameter.SamplingTime, ViewModel.PrintXAxsisEnable);
                            }
                            break;
                    }
                }
                // 印刷停止ボタンを押した場合
                else if (ViewModel.GUIDisplayState == GUIDisplayStateEnum.Monitoring)
                {
                    // Monitoring printing uses pauseSheet and the sample buffers, read counts,
                    // sample sizes and channel types that were captured at pause time, together
                    // with YTChartHztPoint as the horizontal position.
                    StartChMarkPrint(pauseSheet);
                    switch (ViewModel.SelectedRecordType)
                    {
                        // The printer always draws as PP, with no past samples and with all
                        // pausePrtReadCnt samples as the future length. Monitor mode is on only
                        // when the channel type at pause was AllOn.
                        case RecordType.Printer:
                            // ㋥ プリンター表示
                            PrintYTChartManualPP(gBMPrinterPauseSampleData.dVal, (int)pausePrtReadCnt,
                                                 pastSampleLength: 0, futureSampleLength: pausePrtReadCnt, pauseSheet,
                                                                                                  pausePrtSampleSize, monitorMode: (pausePrtChType == MonitorActiveChTypeEnum.AllOn) ? true : false, drawTrg: true,
                                                                                                                                                   pos: YTChartHztPoint, ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime, ViewModel.PrintXAxsisEnable);
                            break;

                        case RecordType.SSD:
                            // ㋥ SSD
                            var parametersSSD = ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter;
                            // The SSD graph type at pause decides the routine. None draws nothing,
                            // and any type not listed also draws nothing.
                            switch (pauseSsdGBMType)
                            {
                                case MonitorGBMTypeEnum.None:
                                    break;

                                // FrameNormal and ScrollNormal make identical calls, and so do
                                // FramePP and ScrollPP. Frame and scroll differ only in which case
                                // label they match.
                                case MonitorGBMTypeEnum.FrameNormal:
                                    PrintYTChartManualNormal(gBMSSDPauseSampleData.dVal, (int)pauseSsdReadCnt,
                                                             pauseSheet,
                                                             pauseSsdSampleSize, monitorMode: (pauseSsdChType == MonitorActiveChTypeEnum.AllOn) ? true : false, drawTrg: true,
                                                             trigSyncMode: false,
                                                             YTChartHztPoint, memTrgPos: -1L, parametersSSD.SamplingTime, ViewModel.PrintXAxsisEnable);
                                    break;

                                case MonitorGBMTypeEnum.FramePP:
                                    PrintYTChartManualPP(gBMSSDPauseSampleData.dVal, (int)pauseSsdReadCnt,
                                                         pastSampleLength: 0L, futureSampleLength: pauseSsdReadCnt, pauseSheet,
                                                                                                           pauseSsdSampleSize, monitorMode: (pauseSsdChType == MonitorActiveChTypeEnum.AllOn) ? true : false, drawTrg: true,
                                                                                                                                      YTChartHztPoint, parametersSSD.SamplingTime, ViewModel.PrintXAxsisEnable);
                                    break;

                                case MonitorGBMTypeEnum.ScrollNormal:
                                    PrintYTChartManualNormal(gBMSSDPauseSampleData.dVal, (int)pauseSsdReadCnt,
                                                             pauseSheet,
                                                             pauseSsdSampleSize, monitorMode: (pauseSsdChType == MonitorActiveChTypeEnum.AllOn) ? true : false, drawTrg: true,
                                                             trigSyncMode: false,
                                                             YTChartHztPoint, memTrgPos: -1L, parametersSSD.SamplingTime, ViewModel.PrintXAxsisEnable);
                                    break;

                                case MonitorGBMTypeEnum.ScrollPP:
                                    PrintYTChartManualPP(gBMSSDPauseSampleData.dVal, (int)pauseSsdReadCnt,
                                                         pastSampleLength: 0L, futureSampleLength: pauseSsdReadCnt, pauseSheet,
                                                                                                           pauseSsdSampleSize, monitorMode: (pauseSsdChType == MonitorActiveChTypeEnum.AllOn) ? true : false, drawTrg: true,
                                                                                                                                      YTChartHztPoint, parametersSSD.SamplingTime, ViewModel.PrintXAxsisEnable);
                                    break;
                            }
                            break;
                        case RecordType.Memory:
                            // ㋥ Memory
                            var paramMem = ViewModel.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter;
                            // For memory, None and ScrollPP draw nothing, and every case that does
                            // draw uses the Normal routine with no trigger mark and memTrgPos -1.
                            switch (pauseMemGBMType)
                            {
                                case MonitorGBMTypeEnum.None: break;

                                case MonitorGBMTypeEnum.ScrollPP: break;

                                case MonitorGBMTypeEnum.FrameNormal:
                                    PrintYTChartManualNormal(gBMMemoryPauseSampleData.dVal, (int)pauseMemReadCnt,
                                                             pauseSheet,
                                                             pauseMemSampleSize, monitorMode: (pauseMemChType == MonitorActiveChTypeEnum.AllOn) ? true : false, drawTrg: false,
                                                             trigSyncMode: false,
                                                             YTChartHztPoint, memTrgPos: -1L, paramMem.SamplingTime, ViewModel.PrintXAxsisEnable);
                                    break;

                                // This case differs from FrameNormal only in turning trigSyncMode
                                // on.
                                case MonitorGBMTypeEnum.FrameNromalTrggerSync:
                                    PrintYTChartManualNormal(gBMMemoryPauseSampleData.dVal, (int)pauseMemReadCnt,
                                                             pauseSheet,
                                                             pauseMemSampleSize, monitorMode: (pauseMemChType == MonitorActiveChTypeEnum.AllOn) ? true : false, drawTrg: false,
                                                             trigSyncMode: true,
                                                             YTChartHztPoint, memTrgPos: -1L, paramMem.SamplingTime, ViewModel.PrintXAxsisEnable);
                                    break;

                                case MonitorGBMTypeEnum.ScrollNormal:
                                    PrintYTChartManualNormal(gBMMemoryPauseSampleData.dVal, (int)pauseMemReadCnt,
                                                             pauseSheet,
                                                             pauseMemSampleSize, monitorMode: (pauseMemChType == MonitorActiveChTypeEnum.AllOn) ? true : false, drawTrg: false,
                                                             trigSyncMode: false,
                                                             YTChartHztPoint, memTrgPos: -1L, paramMem.SamplingTime, ViewModel.PrintXAxsisEnable);
                                    break;
                            }
                            break;
                    }
                }
                else
                {
                    // Outside replay and monitoring, the live RA3100 parameters and the normal
                    // sheet setting are used, with the same zero start position and zero point
                    // count as in replay.
                    StartChMarkPrint(ViewModel.SheetSetting);
                    ulong tmpPrtPoints = 0;
                    ulong printStartPos = 0;
                    ulong printReadPos = 0;
                    switch (ViewModel.SelectedRecordType)
                    {
                        case RecordType.Printer:
                            // ㋥ プリンター表示
                            var printerParameter = ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter;
                            var prtFrameSize = ViewModel.MainControl.RA3100.RA3100Status.PrinterRecordStatus.OneSampleDataSize;

                            // Unlike replay, the printer path here does not check RecordActive. A
                            // non-empty last read is enough to draw.
                            if (prtRecPointDataRead.RetReadLength > 0)
                            {
                                printReadPos = (ulong)prtRecPointDataRead.RetReadLength;

                                PrintYTChartManualPP(pauseData, (int)printReadPos,
                                                     printStartPos, tmpPrtPoints, ViewModel.SheetSetting,
                                                     prtFrameSize, monitorMode: false, drawTrg: true,
                                                     prtViewSamplePos, printerParameter.SamplingTime, ViewModel.PrintXAxsisEnable);
                            }
                            break;

                        case RecordType.SSD:
                            // ㋥ SSD
                            var ssdParameter = ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter;
                            var ssdFrameSize = ViewModel.MainControl.RA3100.RA3100Status.SSDRecordStatus.OneSampleDataSize;

                            // SSD prints only when RecordActive is exactly 1, which is stricter
                            // than the replay test of non-zero.
                            if (ssdParameter.RecordActive == 1)
                            {
                                // Without the Window record-mode preset, the chart is drawn from
                                // pauseData up to the last SSD read length, and nothing is drawn
                                // if that read returned no data.
                                if (ViewModel.MainControl.RA3100.RA3100RecordParameter.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window) == false)
                                {
                                    if (ssdRecPointDataRead.RetReadLength > 0)
                                    {
                                        printReadPos = (ulong)ssdRecPointDataRead.RetReadLength;

                                        switch (ssdParameter.DataType)
                                        {
                                            case SampleDataType.Normal:
                                                PrintYTChartManualNormal(pauseData, (int)printReadPos,
                                                                         ViewModel.SheetSetting,
                                                                         ssdFrameSize, monitorMode: false, drawTrg: true,
                                                                         trigSyncMode: false,
                                                                         ssdViewSamplePos, memTrgPos: -1L, ssdParameter.SamplingTime,
                                                                         ViewModel.PrintXAxsisEnable);
                                                break;

                                            case SampleDataType.PP:
                                                PrintYTChartManualPP(pauseData, (int)printReadPos,
                                                                     printStartPos, tmpPrtPoints, ViewModel.SheetSetting,
                                                                     ssdFrameSize, monitorMode: false, drawTrg: true,
                                                                     ssdViewSamplePos, ssdParameter.SamplingTime, ViewModel.PrintXAxsisEnable);
                                                break;
                                        }
                                    }
                                }
                                else
                                {
                                    // With the Window preset, the chart comes from the SSD frame
                                    // buffer, using pauseSsdReadCnt samples at YTChartHztPoint
                                    // instead of the last read length.
                                    switch (ssdParameter.DataType)
                                    {
                                        case SampleDataType.Normal:
                                            PrintYTChartManualNormal(gBMSSDFrameSampleData.dVal, (int)pauseSsdReadCnt,
                                                                     ViewModel.SheetSetting,
                                                                     ssdFrameSize, monitorMode: false, drawTrg: true,
                                                                     trigSyncMode: false,
                                                                     YTChartHztPoint, memTrgPos: -1L, ssdParameter.SamplingTime,
                                                                     ViewModel.PrintXAxsisEnable);
                                            break;

                                        case SampleDataType.PP:
                                            // The PP call starts at position 0 and uses the whole
                                            // pauseSsdReadCnt as its future length.
                                            PrintYTChartManualPP(gBMSSDFrameSampleData.dVal, (int)pauseSsdReadCnt,
                                                                 printStartPos, futureSampleLength: pauseSsdReadCnt, ViewModel.SheetSetting,
                                                                 ssdFrameSize, monitorMode: false, drawTrg: true,
                                                                 YTChartHztPoint, ssdParameter.SamplingTime, ViewModel.PrintXAxsisEnable);
                                            break;
                                    }
                                }
                            }
                            break;

                        case RecordType.Memory:
                            // ㋥ Memory
                            _ = ViewModel.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter;
                            _ = ViewModel.MainControl.RA3100.RA3100Status.MemoryRecordStatus.OneSampleDataSize;
                            break;
                    }
                }

                // The full height of the pause canvas is sent at scale 1 with margins enabled and
                // a feed of PrinterEndMargin. The method waits here until the send completes.
                await ViewModel.MainControl.BuiltInPrinter.SendPrintImage(PrintPauseCanvas, (int)PrintPauseCanvas.Size.Height, enableMargin: true, scale: 1, feedLength: PrinterEndMargin);
                // The status returns to Waiting only after the image has been sent.
                ViewModel.PrintStatus = PrintKeyStatusEnum.Waiting;
            }
            else
            {
                // The status change is queued on the control's dispatcher at normal priority and
                // not awaited, so it takes effect after this method has returned.
                _ = this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () => { ViewModel.PrintStatus = PrintKeyStatusEnum.Waiting; });
            }
        }
    }
}
