/*
 * Advances the Y-T chart by one pass while a recording runs on the device's printer, SSD and
 * memory paths. It first turns the stopwatch time elapsed since the previous read into a number of
 * samples to fetch. It then pulls new samples from the view model's record readers or from the
 * window scroll and frame buffers, feeds the printer path to the built-in printer and updates
 * thumbnail counts and cursor ranges. Finally it draws the chart in one of three modes: live
 * scrolling, a periodic whole-frame redraw on a background task, or a frozen pause view built from
 * data requested from the record files. The passes share their state through fields such as
 * prtpt/ssdpt (running sample totals), the view positions, the zoom matrices and the
 * frameRenderStatus guard that allows only one background render at a time.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Geometry;
using Omniace.Models;
using Omniace.ViewModels;
using System;
using System.Numerics;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Graphics.Printing;
using Windows.UI.Core;
using Windows.UI.Input;
using Windows.UI.Popups;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
namespace Omniace.UserControls
{
    public sealed partial class UctlYt : UserControl
    {
        /// <summary>
        /// Each call runs a fixed sequence: it computes how many samples to read, reads them,
        /// prints, updates the thumbnails and draws, then carries the last sample of each scroll
        /// buffer into slot 0 and refreshes the footer thumbnail. Most state lives in fields, so
        /// the result of a call depends on what earlier calls left in prtpt, ssdpt, the first-read
        /// flags, pauseStatus and the matrices.
        /// </summary>
        private void ChartYT_Recording_Draw()
        {
            RA3100RecordParameter recParam = ViewModel.MainControl.RA3100.RA3100RecordParameter;
            RA3100Status rA3100Status = ViewModel.MainControl.RA3100.RA3100Status;
            PrinterRecordStatus prtRecStatus = ViewModel.MainControl.RA3100.RA3100Status.PrinterRecordStatus;
            SSDRecordStatus ssdRecStatus = ViewModel.MainControl.RA3100.RA3100Status.SSDRecordStatus;
            MemoryRecordStatus memRecStatus = ViewModel.MainControl.RA3100.RA3100Status.MemoryRecordStatus;
            PrinterRecordParameter prtRecParam = ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter;
            SSDRecordParameter ssdRecParam = ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter;
            MemRecordParameter memRecParam = ViewModel.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter;
            RA3100MemStatus memBlockStatus = ViewModel.MainControl.RA3100.RA3100MemStatus;
            MainPageViewModel.RecordType recordType = ViewModel.SelectedRecordType;
            // GetNs gives nanoseconds, so dividing by 1,000,000 gives the sampling period in
            // milliseconds, the same unit as the stopwatch readings it is compared with.
            double prtSapmlingTime = ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.GetNs() / 1000000.0;
            int prtdataSize = prtDataSize;
            double ssdSapmlingTime = ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime.GetNs() / 1000000.0;
            int ssddataSize = ssdDataSize;
            int memdataSize = ViewModel.MainControl.RA3100.RA3100Status.MemoryRecordStatus.OneSampleDataSize;
            uint prtReadCnt = 0;
            uint ssdReadCnt = 0;
            // One stopwatch reading is used for the whole pass, so the printer and SSD counts and
            // the frame-interval checks all measure against the same instant.
            long nowp = sw.ElapsedMilliseconds;
            long prtTime = nowp - prtPreTime;
            long ssdTime = nowp - ssdPreTime;
            // Whole sample periods elapsed since the last read. For example, a 10 ms period
            // (10,000,000 ns) and 35 ms elapsed give Floor(3.5) = 3 samples to read.
            long prtPtCnt = (long)Math.Floor(prtTime / prtSapmlingTime);
            long ssdPtCnt = (long)Math.Floor(ssdTime / ssdSapmlingTime);
            // The reference time moves on only when at least one period has passed. Short passes
            // therefore add up until a full sample is due, and the leftover fraction (5 ms in the
            // example above) is dropped when it moves.
            if (prtPtCnt > 0)
            {
                prtPreTime = nowp;
            }
            if (ssdPtCnt > 0)
            {
                ssdPreTime = nowp;
            }
            // Read once so that every branch of this pass sees the same pause state, even if the
            // check box changes while the pass is running.
            bool monitorPauseChecked = ViewModel.MonitorPauseChecked;
            int prtReadSample = 0,ssdReadSample = 0;

            // With external sampling there is no fixed period to derive a count from, so both
            // paths ask for a fixed batch of 2000 samples per pass.
            if (prtRecParam.SamplingTime.Value == SamplingTime.SamplingTimeSelect.EXTERNAL || ssdRecParam.SamplingTime.Value == SamplingTime.SamplingTimeSelect.EXTERNAL)
            {
                prtReadSample = 2000;
                ssdReadSample = 2000;
            }
            else
            {

                // The read count starts at the number of due periods. It is then raised a little
                // when the total read so far (prtpt) lags well behind what the reader has
                // available, which is PrinterRecordReadSize in bytes divided by the sample size.
                if (prtRecParam.RecordActive > 0)
                {
                    prtReadSample = (int)prtPtCnt;
                    // Catch-up in two steps. With 1000 samples available, 3 due and prtpt = 900:
                    // 900+3+20 < 1000, so 5 are read. With prtpt = 980: 1003 is not below 1000,
                    // but 980+3+10 = 993 is, so 4 are read. Within 10 samples of the end, no extra
                    // is added.
                    if (prtPtCnt + prtpt + 20 < (ViewModel.PrinterRecordReadSize / prtDataSize))
                    {
                        prtReadSample += 2;
                    }
                    else if (prtPtCnt + prtpt + 10 < (ViewModel.PrinterRecordReadSize / prtDataSize))
                    {
                        prtReadSample++;
                    }
                }
                else
                {
                    prtReadSample = 0;
                }

                // Same rule as the printer path, applied to the SSD total ssdpt and
                // SSDRecordReadSize.
                if (ssdRecParam.RecordActive > 0)
                {
                    ssdReadSample = (int)ssdPtCnt;
                    if (ssdPtCnt + ssdpt + 20 < (ViewModel.SSDRecordReadSize / ssdDataSize))
                    {
                        ssdReadSample += 2;
                    }
                    else if (ssdPtCnt + ssdpt + 10 < (ViewModel.SSDRecordReadSize / ssdDataSize))
                    {
                        ssdReadSample += 1;
                    }
                }
                else
                {
                    ssdReadSample = 0;
                }
            }
            // Caps each request at YTScrollSampleDataNum samples. Any count from
            // YTScrollSampleDataNum upward, including the 2000 used with external sampling, is set
            // to exactly that number.
            if (prtReadSample > Constant.YTScrollSampleDataNum - 1)
            {
                prtReadSample = Constant.YTScrollSampleDataNum;
            }
            if (ssdReadSample > Constant.YTScrollSampleDataNum - 1)
            {
                ssdReadSample = Constant.YTScrollSampleDataNum;
            }


            // Set when an SSD path decides this pass should redraw a whole frame instead of
            // scrolling. It is consumed later by the live-draw branch and cleared when the record
            // type has just changed.
            bool ssdFrmReqFlg = false;

            // When the record info has not been updated since the value kept in
            // preRecordInfoUpdateCount, the pass ends here. The elapsed-time references above may
            // already have moved on by then.
            if (ViewModel.MainControl.RA3100.RecordDataInfo.UpdateCount == preRecordInfoUpdateCount)
            {
                return;
            }
            // The record start time is taken again on every pass, both for the chart's date axis
            // and for printing.
            this.RecordStartDateTimeRecord = ViewModel.MainControl.RA3100.RecordDataInfo.DateTimeForValue;
            RecStartDateTimeForPrint = ViewModel.MainControl.RA3100.RecordDataInfo.DateTimeForValue;
            this.dateTimeOffsetSamplePoints = 0;

            // In Date notation the memory chart is offset so that its time labels start at the
            // viewed block's first pre-trigger sample. For example, a trigger 5000 samples after
            // record start with 1000 pre-trigger samples gives an offset of 3999.
            // MemoryBlockViewNo is 1-based, and 0 means no block is selected.
            if (ViewModel.SelectedRecordType == MainPageViewModel.RecordType.Memory)
            {
                if (ViewModel.YTXAxisNotation == MainPageViewModel.XAxisNotationEnum.Date)
                {
                    if (ViewModel.MemoryBlockViewNo > 0)
                    {
                        MemoryRecordBlock memRecordBlock = memBlockStatus.MemoryRecordBlocks[ViewModel.MemoryBlockViewNo - 1];
                        this.dateTimeOffsetSamplePoints = memRecordBlock.TriggerPointFromRecordStart - memRecordBlock.PreTriggerBlockSize - 1;
                    }
                }
            }
            // The printer path reads only while recording is active and the reader reports data.
            // Otherwise prtReadCnt stays 0 and nothing new is drawn or printed for it.
            if (prtRecParam.RecordActive == 1 && ViewModel.PrinterRecordReadSize > 0)
            {
                // The first read takes a single sample at offset 0 and discards its count. This
                // gives later passes a starting point in slot 0 to draw from, and it starts the
                // timing reference.
                if (!prtFirstDataRead)
                {
                    if (prtRecParam.PrintActive)
                    {
                        string strPrintDate = ViewModel.PrintDateEnableMonitor ? ViewModel.MainControl.RA3100.RecordDataInfo.DateTimeForView : string.Empty;
                        string strPrintRecName = ViewModel.PrintRecordNameEnableMonitor ? ViewModel.MainControl.RA3100.RecordDataInfo.Name : string.Empty;
                        // When printing is active, the header with date, record name and speed is
                        // sent once, before the first sample. Each part is passed as an empty
                        // string when its monitor option is off.
                        PrintDateRecordNamePrintSpeed(ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime, ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime, strPrintDate, strPrintRecName, ViewModel.PrintDataSpeedTypeMonitor, ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.AnySpeedActive);
                        ViewModel.PrinterRecordDataRead(printData, 0, 1);
                        prtStarTtime = sw.ElapsedMilliseconds;
                        prtPreTime = prtStarTtime;
                        prtFirstDataRead = true;
                    }
                    else
                    {
                        ViewModel.PrinterRecordDataRead(printData, 0, 1);
                        prtStarTtime = sw.ElapsedMilliseconds;
                        prtPreTime = prtStarTtime;
                        prtFirstDataRead = true;
                    }
                    prtReadCnt = 0;
                }
                else
                {
                    // Later reads write from offset prtdataSize (one sample in), because slot 0
                    // holds the last sample of the previous pass, which is copied there at the end
                    // of each pass. prtpt keeps the running total of samples drawn.
                    prtReadCnt = (uint)ViewModel.PrinterRecordDataRead(printData, prtdataSize, prtReadSample);
                    prtpt += prtReadCnt;
                }
            }
            else
            {
                prtReadCnt = 0;
            }

            // In Window mode with SSD recording active, SSD data comes from the window scroll
            // buffer or the frame buffer instead of the SSD record reader.
            if (recParam.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window) && ssdRecParam.RecordActive != 0)
            {
                // Sampling times up to S1kHz (100ms/div) scroll from the window scroll buffer. Faster
                // rates redraw a whole frame from the frame buffer at YTFrameUpdateInterval.
                if (ssdRecParam.SamplingTime.Value <= SamplingTime.SamplingTimeSelect.S1kHz)
                {
                    // The first scroll read takes one sample into slot 0. Only when it succeeds
                    // does the path start timing and reset the running total and the catch-up
                    // state, so an empty buffer is simply retried on the next pass.
                    if (!ssdFirstDataRead)
                    {
                        ssdReadCnt = this.gBMSSDScrollBuffer.GBMReadSamplesContinue(this.gBMSSDScrollSampleData, 1, 0, ssdRecStatus.OneSampleDataSize);
                        if (ssdReadCnt > 0)
                        {
                            this.ssdFirstDataRead = true;
                            this.ssdStartTime = sw.ElapsedMilliseconds;
                            this.ssdPreTime = this.ssdStartTime;
                            ssdReadCnt = 0;
                            ssdpt = ssdReadCnt;
                            Axel_ssd = 0;
                            preCt_ssd = 0;
                        }
                    }
                    else
                    {
                        // Fetches the newest sample in the buffer into a separate holder, so the
                        // read position kept in gBMSSDScrollSampleData is not moved.
                        this.gBMSSDScrollBuffer.GBMReadCurrentSampleEx(this.gBMSSDScrollSampleData_tmp, ssdRecStatus.OneSampleDataSize);
                        // Seconds and nanoseconds are combined into one nanosecond count. For
                        // example, 12 s + 500,000,000 ns gives 12,500,000,000.
                        ulong currentCt = (ulong)this.gBMSSDScrollSampleData_tmp.ulTimeSecs * 1000000000 + this.gBMSSDScrollSampleData_tmp.ulTimeNSecs;
                        ulong readDataCt = (ulong)this.gBMSSDScrollSampleData.ulTimeSecs * 1000000000 + this.gBMSSDScrollSampleData.ulTimeNSecs;
                        // Axel_ssd is an extra read count that grows by 1 on each new newest
                        // sample while the read position still trails the previous newest
                        // timestamp, and shrinks by 1 (never below 0) once it has caught up. This
                        // lets the scroll speed up when it falls behind the buffer.
                        if (preCt_ssd != currentCt)
                        {
                            // ssdReadCnt is still 0 at this point in the pass, so the test
                            // compares the last-read timestamp directly with the previous newest
                            // timestamp.
                            if (readDataCt + ssdReadCnt * 100000 < preCt_ssd)
                            {
                                Axel_ssd += 1;
                            }
                            else
                            {
                                Axel_ssd -= 1;
                                if (Axel_ssd < 0) Axel_ssd = 0;
                            }
                            preCt_ssd = currentCt;
                        }
                        // Reads the due count plus the catch-up extra, placed one sample in so
                        // that slot 0 keeps the carried-over previous sample.
                        ssdReadCnt = this.gBMSSDScrollBuffer.GBMReadSamplesContinue(this.gBMSSDScrollSampleData, ssdReadSample + Axel_ssd, ssdRecStatus.OneSampleDataSize,ssdRecStatus.OneSampleDataSize);
                        ssdpt += ssdReadCnt;
                    }
                }
                else
                {
                    // Above S1kHz the chart is not scrolled. At most once per
                    // YTFrameUpdateInterval, and only when no background render is running, the
                    // current frame is captured and a full-width redraw is requested.
                    if ((nowp - pt > Constant.YTFrameUpdateInterval) && (frameRenderStatus == false))
                    {
                        pt = nowp;
                        this.gBMSSDFrameBuffer.GBMReadCurrentSampleEx(this.gBMSSDFrameSampleData);
                        ssdReadCnt = (uint)Constant.YTChartHztPoint;
                        ssdFrmReqFlg = true;
                    }

                    // Total written samples: samples per file times (file count − 1), plus one
                    // more file's worth, which comes to samples per file times the file count. For
                    // example, 4000 bytes written with 8-byte samples and 3 files gives 500×2 +
                    // 500 = 1500.
                    ssdpt = (ssdRecStatus.RecordWriteSize / ssdRecStatus.OneSampleDataSize * (ssdRecStatus.RecordFileNum - 1) ) + (ssdRecStatus.RecordWriteSize / ssdRecStatus.OneSampleDataSize);
                    // Integer division rounds the total down to a multiple of 100, so 1234 becomes
                    // 1200.
                    ssdpt = ssdpt / 100 * 100;
                }

            }
            else if (ssdRecParam.RecordActive == 1 && ViewModel.SSDRecordReadSize > 0)
            {
                // Outside Window mode the SSD path reads from the SSD record reader, following the
                // same scroll-or-frame split as the buffered path.
                if (ssdRecParam.SamplingTime.Value <= SamplingTime.SamplingTimeSelect.S1kHz)
                {
                    if (!ssdFirstDataRead)
                    {
                        ssdFirstDataRead = true;
                        // The first read primes slot 0 with one sample, and its count is thrown
                        // away so that the running total starts at 0.
                        ssdReadCnt = (uint)ViewModel.SSDRecordDataRead(ssdData, 0, 1, false);
                        ssdReadCnt = 0;
                        ssdStartTime = sw.ElapsedMilliseconds;
                        ssdPreTime = ssdStartTime;
                        ssdpt = ssdReadCnt;
                    }
                    else
                    {
                        // Later reads again start one sample in, after the carried-over sample.
                        ssdReadCnt = (uint)ViewModel.SSDRecordDataRead(ssdData, ssddataSize, ssdReadSample, false);
                        ssdpt += ssdReadCnt;
                    }
                }
                else
                {
                    if ((nowp - pt > Constant.YTFrameUpdateInterval) && (frameRenderStatus == false))
                    {
                        pt = nowp;

                        // In frame mode the total is taken straight from the reader's byte size,
                        // and a frame redraw is requested at most once per interval.
                        ssdpt = ViewModel.SSDRecordReadSize / ssdRecStatus.OneSampleDataSize;
                        ssdFrmReqFlg = true;
                    }

                }
            }


            // Printer output happens only while a print canvas exists, scroll printing is selected
            // and the built-in printer reports Recording. The image is sent even on a pass with no
            // new samples.
            if (this.printTmpCanvas != null && ViewModel.PrintStatus == MainPageViewModel.PrintKeyStatusEnum.YTScrollRecordPrinting && ViewModel.MainControl.BuiltInPrinter.Status == RAPrinter.PrinterFuncStatus.Recording)
            {
                int prtScale = ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.GetPrintScale();
                // SheetNumber is 1-based, so 1 is subtracted to index SheetSettingArray.
                this.PrintYTChartDrawScrollPP(this.printData, prtReadCnt, prtdataSize, ViewModel.SheetSettingArray[ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SheetNumber - 1], false, prtScale, prtRecParam.SamplingTime, 0, ViewModel.PrintXAxsisEnableMonitor);
                PrintYTChartSendImage2Printer((int)prtReadCnt,prtScale);
                // After the first pass that actually printed samples, the first-print state is
                // cleared.
                if (prtReadCnt > 0)
                {
                    this.firstYTPrintFlg = false;
                }
            }
            // Everything below (thumbnails, cursors, pause handling and drawing) runs only while
            // the GUI is in the Record display state.
            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                preThumbTime = sw.ElapsedMilliseconds;
                if (ssdRecParam.RecordActive == 1)
                {
                    // The current counts always follow the running totals. The view counts below
                    // follow them only while the monitor is not paused, so a paused thumbnail
                    // keeps its position.
                    ViewModel.ThumbnailSSDCurrentSamplingCount = ssdpt;
                }
                if (prtRecParam.RecordActive == 1)
                {
                    ViewModel.ThumbnailPrtCurrentSamplingCount = prtpt;
                }
                if (memRecParam.RecordActive == 1)
                {
                    // For memory, the current count is the size of one block in samples, not a
                    // running total.
                    ViewModel.ThumbnailMemCurrentSamplingCount = memRecParam.GetBlockSampleSize();
                }

                if (!monitorPauseChecked)
                {
                    if (ssdRecParam.RecordActive == 1)
                    {
                        ViewModel.ThumbnailSSDViewSamplingCountMonitor = ssdpt;
                    }
                    if (prtRecParam.RecordActive == 1)
                    {
                        ViewModel.ThumbnailPrtViewSamplingCountMonitor = prtpt;
                    }
                    if (memRecParam.RecordActive == 1)
                    {
                        ViewModel.ThumbnailMemViewSamplingCountMonitor = memViewSamplePos;
                    }
                }

                // The thumbnail border uses the combined zoom/pan transform. System.Numerics
                // applies the left-hand matrix first, so moveMx acts before preMx and currentMx.
                ViewModel.FooterThumbnail.BorderScaleMatrix = moveMx * preMx * currentMx;
                this.CursorManagerMonitor.PrinterMinSamplePos = 0;
                this.CursorManagerMonitor.PrinterMaxSamplePos = prtpt;
                // In Window mode the SSD cursor range is set by the pause setup from the scroll or
                // frame buffer, so it is not overwritten with the running total here.
                if (!(recParam.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window) && ssdRecParam.RecordActive != 0))
                {
                    this.CursorManagerMonitor.SSDMinSamplePos = 0;
                    this.CursorManagerMonitor.SSDMaxSamplePos = ssdpt;
                }

                // Entering pause: the view positions are frozen at the current totals, all
                // per-record-type zoom matrices are reset to identity and pause setup is requested
                // for the next step.
                if (!pauseStatus)
                {
                    if (monitorPauseChecked)
                    {
                        pauseDrawInitFlg = true;
                        prtViewSamplePos = (long)prtpt;
                        if (!(recParam.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window) && ssdRecParam.RecordActive != 0))
                        {
                            ssdViewSamplePos = (long)ssdpt;
                        }
                        // Matrix3x2 is a struct, so these assignments and the switch below copy
                        // values. The active matrices only become the per-type ones again when
                        // they are written back on a record-type change.
                        prtCurrentMx = Matrix3x2.CreateScale(1);
                        ssdCurrentMx = Matrix3x2.CreateScale(1);
                        memCurrentMx = Matrix3x2.CreateScale(1);
                        prtPreMx = Matrix3x2.CreateScale(1);
                        ssdPreMx = Matrix3x2.CreateScale(1);
                        memPreMx = Matrix3x2.CreateScale(1);
                        prtMoveMx = Matrix3x2.CreateScale(1);
                        ssdMoveMx = Matrix3x2.CreateScale(1);
                        memMoveMx = Matrix3x2.CreateScale(1);
                        currentMx = Matrix3x2.CreateScale(1);
                        moveMx = Matrix3x2.CreateScale(1);
                        preMx = Matrix3x2.CreateScale(1);
                        switch (currentRecType)
                        {
                            case MainPageViewModel.RecordType.Printer:
                                currentMx = prtCurrentMx;
                                preMx = prtPreMx;
                                moveMx = prtMoveMx;
                                break;
                            case MainPageViewModel.RecordType.SSD:
                                currentMx = ssdCurrentMx;
                                preMx = ssdPreMx;
                                moveMx = ssdMoveMx;
                                break;
                            case MainPageViewModel.RecordType.Memory:
                                currentMx = memCurrentMx;
                                preMx = memPreMx;
                                moveMx = memMoveMx;
                                break;
                        }
                    }
                }


                // Pause setup runs once per request. It can re-arm itself when a file read is
                // still busy, so it repeats on later passes until a request is accepted.
                if (pauseDrawInitFlg == true)
                {
                    pauseDrawInitFlg = false;
                    pauseStatus = true;
                    this.CursorManagerMonitor.SetRecordType(currentRecType, true);
                    double offsetTime;
                    ulong ct, rt;
                    ulong ct_mic_sec = 0;
                    ulong rt_mic_sec = 0;
                    // Sheet settings are cloned so that the paused chart keeps drawing with the
                    // settings in force when it was frozen. Here SelectedSheetNumber is used
                    // directly as the array index.
                    for (int i = 0; i < pauseSheetArray.Length; i++)
                    {
                        pauseSheetArray[i] = ViewModel.SheetSettingArray[i].Clone();
                    }
                    pauseSheet = pauseSheetArray[ViewModel.SelectedSheetNumber];
                    switch (ViewModel.SelectedRecordType)
                    {
                        case MainPageViewModel.RecordType.Printer:
                            if (prtRecParam.RecordActive == 0)
                            {
                                break;
                            }
                            // Picks the file range for one screen ending at the view position: the
                            // start plus a count of width + 1. With a width of 1000 points,
                            // position 250 gives start 0 and count 251, and position 5000 gives
                            // start 4000 and count 1001.
                            if (prtViewSamplePos < Constant.YTChartHztPoint)
                            {
                                ct_mic_sec = 0;
                                rt_mic_sec = (ulong)(prtViewSamplePos + 1);
                            }
                            else
                            {
                                ct_mic_sec = (ulong)prtViewSamplePos - (ulong)Constant.YTChartHztPoint;
                                rt_mic_sec = (ulong)Constant.YTChartHztPoint + 1;
                            }

                            // While a previous point read is still starting or reading, no new
                            // request is made. Setting the flag again retries on the next pass.
                            if ((prtRecPointDataRead.ReadStatus == MainPageViewModel.RecDataPointRead.StatusEnum.Start) || (prtRecPointDataRead.ReadStatus == MainPageViewModel.RecDataPointRead.StatusEnum.Reading))
                            {
                                pauseDrawInitFlg = true;
                                break;
                            }
                            // Requests the printer samples from the record folder's Printer files
                            // as peak-to-peak data. The total write size is passed only when there
                            // is a single file, and −1 otherwise.
                            prtRecPointDataRead.Request(ct_mic_sec, rt_mic_sec, rA3100Status.RecordFolderName + "\\Printer", "P",
                                prtRecStatus.RecordFileNum, prtRecStatus.OneSampleDataSize, MainPageViewModel.RecDataPointRead.DataTypeEnum.PP, (prtRecStatus.RecordFileNum == 1)? prtRecStatus.RecordWriteSize : -1);
                            break;

                        case MainPageViewModel.RecordType.SSD:
                            if (recParam.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window) && ssdRecParam.RecordActive != 0)
                            {
                                if (ssdRecParam.SamplingTime.Value <= SamplingTime.SamplingTimeSelect.S1kHz)
                                {
                                    // The scroll sample holder is current only while SSD was the
                                    // displayed type. Otherwise it is reloaded with the newest
                                    // sample before its time is used.
                                    if (currentRecType != MainPageViewModel.RecordType.SSD)
                                    {
                                        this.gBMSSDScrollBuffer.GBMReadCurrentSampleEx(this.gBMSSDScrollSampleData, ssdRecStatus.OneSampleDataSize);
                                    }
                                    ulong ct_tmp1 = (ulong)this.gBMSSDScrollSampleData.ulTimeSecs * 1000000000 + this.gBMSSDScrollSampleData.ulTimeNSecs;
                                    // dTimeDiff is scaled to nanoseconds and multiplied by the
                                    // chart width, giving the time span of one screen.
                                    offsetTime = this.gBMSSDScrollBuffer.dTimeDiff * 1000000000 * Constant.YTChartHztPoint;
                                    ulong rt_tmp1 = ct_tmp1 - (ulong)offsetTime;
                                    ulong StartTime = ssdStartTimeSec * 1000000000 + ssdStartTimeNSec;
                                    // The screen's start time is one screen before the newest
                                    // sample, but never earlier than the recording's start time.
                                    ulong midTime = Math.Max(rt_tmp1, StartTime);
                                    ct = midTime / 1000000000;
                                    rt = midTime % 1000000000;
                                    // The start time is split back into seconds and nanoseconds so
                                    // that the buffer read starts from that timestamp.
                                    this.gBMSSDPauseSampleData.ulTimeSecs = (uint)ct;
                                    this.gBMSSDPauseSampleData.ulTimeNSecs = (uint)rt;
                                    this.pauseSsdReadCnt = gBMSSDScrollBuffer.GBMReadSamplesContinue(this.gBMSSDPauseSampleData, (int)Constant.YTChartHztPoint, 0, ssdRecStatus.OneSampleDataSize);
                                    // The sample count is limited to the frozen view position, so
                                    // the cursor minimum computed below cannot go below 0.
                                    if (ssdViewSamplePos < this.pauseSsdReadCnt)
                                    {
                                        this.pauseSsdReadCnt = (uint)ssdViewSamplePos;
                                    }
                                    // Cursor limits and both cursors span the read screen: A at
                                    // its first sample and B at its last.
                                    this.CursorManagerMonitor.SSDMinSamplePos = ssdViewSamplePos - this.pauseSsdReadCnt;
                                    this.CursorManagerMonitor.SSDMaxSamplePos = ssdViewSamplePos;
                                    this.CursorManagerMonitor.MinSamplePos = ssdViewSamplePos - this.pauseSsdReadCnt;
                                    this.CursorManagerMonitor.MaxSamplePos = ssdViewSamplePos;
                                    this.CursorManagerMonitor.CursorA.SamplePos = ssdViewSamplePos - this.pauseSsdReadCnt;
                                    this.CursorManagerMonitor.CursorB.SamplePos = ssdViewSamplePos;
                                }
                                else
                                {
                                    // Above S1kHz the pause view shows the current frame, so
                                    // cursors run from 0 to the frame's sample count.
                                    this.gBMSSDFrameBuffer.GBMReadCurrentSampleEx(this.gBMSSDPauseSampleData);
                                    this.pauseSsdReadCnt = (uint)(ssdRecStatus.MonitorFrameSampleNumber);
                                    this.CursorManagerMonitor.SSDMinSamplePos = 0;
                                    this.CursorManagerMonitor.SSDMaxSamplePos = pauseSsdReadCnt;
                                    this.CursorManagerMonitor.MinSamplePos = 0;
                                    this.CursorManagerMonitor.MaxSamplePos = pauseSsdReadCnt;
                                    this.CursorManagerMonitor.CursorA.SamplePos = 0;
                                    this.CursorManagerMonitor.CursorB.SamplePos = pauseSsdReadCnt;
                                }
                            }
                            else if (ssdRecParam.RecordActive == 1)
                            {
                                // Same one-screen range rule as the printer case, applied to the
                                // SSD view position.
                                if (ssdViewSamplePos < Constant.YTChartHztPoint)
                                {
                                    ct_mic_sec = 0;
                                    rt_mic_sec = (ulong)(ssdViewSamplePos+1);
                                }
                                else
                                {
                                    ct_mic_sec = (ulong)ssdViewSamplePos - (ulong)Constant.YTChartHztPoint;
                                    rt_mic_sec = (ulong)Constant.YTChartHztPoint + 1;
                                }

                                if ((ssdRecPointDataRead.ReadStatus == MainPageViewModel.RecDataPointRead.StatusEnum.Start) || (ssdRecPointDataRead.ReadStatus == MainPageViewModel.RecDataPointRead.StatusEnum.Reading))
                                {
                                    pauseDrawInitFlg = true;
                                    break;
                                }

                                // Requests SSD samples from the Storage files. The data type
                                // follows the configured SSD data type, and the write size is
                                // passed only for a single file.
                                ssdRecPointDataRead.Request(ct_mic_sec, rt_mic_sec, rA3100Status.RecordFolderName + @"\Storage", "S",
                                    ssdRecStatus.RecordFileNum, ssdRecStatus.OneSampleDataSize, (MainPageViewModel.RecDataPointRead.DataTypeEnum)ssdRecParam.DataType, (ssdRecStatus.RecordFileNum == 1)? ssdRecStatus.RecordWriteSize : -1);
                            }
                            break;

                        case MainPageViewModel.RecordType.Memory:
                            break;
                    }
                }
                // These locals are captured by the background render tasks. ctTmp and ctSecTmp
                // stay 0, and rtTmp carries the read length into the draw call.
                ulong ctSecTmp = 0, ctTmp = 0, rtTmp = 0;
                if (monitorPauseChecked)
                {
                    pauseSheet = pauseSheetArray[ViewModel.SelectedSheetNumber];
                    // Switching the displayed record type while paused stores the active matrices
                    // into the old type's slot and loads the new type's, so each type keeps its
                    // own zoom. Pause setup is requested again so the new type's data gets read.
                    if (preRecordType != currentRecType)
                    {
                        pauseDrawInitFlg = true;
                        switch (preRecordType)
                        {
                            case MainPageViewModel.RecordType.Printer:
                                prtCurrentMx = currentMx;
                                prtPreMx = preMx;
                                prtMoveMx = moveMx;
                                break;
                            case MainPageViewModel.RecordType.SSD:
                                ssdCurrentMx = currentMx;
                                ssdPreMx = preMx;
                                ssdMoveMx = moveMx;
                                break;
                            case MainPageViewModel.RecordType.Memory:
                                memCurrentMx = currentMx;
                                memPreMx = preMx;
                                memMoveMx = moveMx;
                                break;
                        }
                        switch (currentRecType)
                        {
                            case MainPageViewModel.RecordType.Printer:
                                currentMx = prtCurrentMx;
                                preMx = prtPreMx;
                                moveMx = prtMoveMx;
                                break;
                            case MainPageViewModel.RecordType.SSD:
                                currentMx = ssdCurrentMx;
                                preMx = ssdPreMx;
                                moveMx = ssdMoveMx;
                                break;
                            case MainPageViewModel.RecordType.Memory:
                                currentMx = memCurrentMx;
                                preMx = memPreMx;
                                moveMx = memMoveMx;
                                break;
                        }
                    }

                    // The paused chart is redrawn only when frameUpdateFlg asks for it. The flag
                    // is cleared only after a render finishes, so a request made while a render is
                    // busy is served on a later pass.
                    if (this.frameUpdateFlg)
                    {
                        // The scale labels are updated on the UI thread and the call is not
                        // awaited, so the labels can change slightly after this pass. M11 and M22
                        // are the combined X and Y scale factors, shown with two decimals.
                        this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(() =>
                        {
                            ViewModel.YtXScale = "Ｘ: x" + (preMx * currentMx).M11.ToString("F2");
                            ViewModel.YtYScale = "Ｙ: x" + (preMx * currentMx).M22.ToString("F2");
                        }));

                        // frameRenderStatus allows only one background render at a time. It is set
                        // before the task starts and cleared in the task's finally block.
                        if (this.frameRenderStatus == false)
                        {
                            this.frameRenderStatus = true;
                            _ = Task.Run(() =>
                            {
                                try
                                {
                                    switch (ViewModel.SelectedRecordType)
                                    {
                                        case MainPageViewModel.RecordType.Printer:
                                            if (this.prtRecPointDataRead.RetReadLength > 0)
                                            {
                                                rtTmp = (ulong)this.prtRecPointDataRead.RetReadLength;
                                                // Copies RetReadLength samples of DataSize bytes
                                                // each from the reader into pauseData before drawing
                                                // them. Nothing is drawn until the requested read
                                                // has returned data.
                                                Array.Copy(this.prtRecPointDataRead.ReadData, this.pauseData, ((int)this.prtRecPointDataRead.RetReadLength) * this.prtRecPointDataRead.DataSize);
                                                this.YTChartManualPP(pauseData, (int)rtTmp, ctTmp, ctSecTmp, pauseSheet, prtdataSize, false, true, this.prtViewSamplePos, prtRecParam.SamplingTime, ViewModel.MainControl.RA3100.Slot);
                                            }
                                            break;
                                        case MainPageViewModel.RecordType.SSD:
                                            if (recParam.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window) && ssdRecParam.RecordActive != 0)
                                            {
                                                // Cursor values are calculated from the paused
                                                // buffer before drawing. The plot position is the
                                                // frozen view position when scrolling, and the
                                                // frame's sample count in frame mode.
                                                this.CursorManagerMonitor.Culc(this.gBMSSDPauseSampleData.dVal, (int)this.pauseSsdReadCnt, ssddataSize, ssdRecParam.SamplingTime, ssdRecParam.DataType == RA3100RecordParameter.SampleDataType.Normal, false);
                                                long ssdPlotPos = 0;
                                                if (ssdRecParam.SamplingTime.Value <= SamplingTime.SamplingTimeSelect.S1kHz)
                                                {
                                                    ssdPlotPos = ssdViewSamplePos;
                                                }
                                                else
                                                {
                                                    ssdPlotPos = this.pauseSsdReadCnt;
                                                }
                                                switch (ssdRecParam.DataType)
                                                {
                                                    case RA3100RecordParameter.SampleDataType.Normal:
                                                        this.YTChartManualNormal(this.gBMSSDPauseSampleData.dVal, (int)this.pauseSsdReadCnt, pauseSheet, ssddataSize, false, true, false, ssdPlotPos, -1, ssdRecParam.SamplingTime, ViewModel.MainControl.RA3100.Slot, true);
                                                        break;
                                                    case RA3100RecordParameter.SampleDataType.PP:
                                                        this.YTChartManualPP(this.gBMSSDPauseSampleData.dVal, (int)this.pauseSsdReadCnt, ctTmp, pauseSsdReadCnt, pauseSheet, ssddataSize, false, true, ssdPlotPos, ssdRecParam.SamplingTime, ViewModel.MainControl.RA3100.Slot, true);
                                                        break;
                                                }
                                            }
                                            else if (ssdRecParam.RecordActive == 1)
                                            {
                                                if (this.ssdRecPointDataRead.RetReadLength > 0)
                                                {
                                                    rtTmp = (ulong)this.ssdRecPointDataRead.RetReadLength;
                                                    Array.Copy(this.ssdRecPointDataRead.ReadData, this.pauseData, ((int)this.ssdRecPointDataRead.RetReadLength) * this.ssdRecPointDataRead.DataSize);
                                                    switch (ssdRecParam.DataType)
                                                    {
                                                        case RA3100RecordParameter.SampleDataType.Normal:
                                                            this.YTChartManualNormal(this.pauseData, (int)rtTmp, pauseSheet, ssddataSize, false, true, false, ssdViewSamplePos, -1, ssdRecParam.SamplingTime, ViewModel.MainControl.RA3100.Slot);
                                                            break;
                                                        case RA3100RecordParameter.SampleDataType.PP:
                                                            this.YTChartManualPP(this.pauseData, (int)rtTmp, ctTmp, ctSecTmp, pauseSheet, ssddataSize, false, true, ssdViewSamplePos, ssdRecParam.SamplingTime, ViewModel.MainControl.RA3100.Slot);
                                                            break;
                                                    }
                                                }
                                            }
                                            break;

                                        case MainPageViewModel.RecordType.Memory:
                                            if (ViewModel.MemoryBlockViewNo > 0 && memRecParam.RecordActive == 1)
                                            {
                                                MemoryRecordBlock currentBlock = memBlockStatus.MemoryRecordBlocks[ViewModel.MemoryBlockViewNo - 1];
                                                // The memory pause view draws the selected block
                                                // from the memory frame buffer with its pre-trigger
                                                // size. It then sets the read count to a full screen
                                                // width for later draws.
                                                this.YTChartManualNormal(this.ChartYTMemoryFrameSampleDataBuffer, (int)this.recMemReadSampleCnt, pauseSheet, memdataSize, false, false, false, RecMemViewSamplePos, currentBlock.PreTriggerBlockSize, memRecParam.SamplingTime, ViewModel.MainControl.RA3100.Slot, true);
                                                this.recMemReadSampleCnt = Constant.YTChartHztPoint;
                                            }
                                            else
                                            {
                                                // With no block selected, or memory recording
                                                // inactive, an empty memory frame is drawn (count
                                                // 0).
                                                this.YTChartFrameNormal(this.gBMMemoryFrameSampleData.dVal, 0, memdataSize, ViewModel.SheetSetting, false, false, true, 0, memViewSamplePos, memRecParam.SamplingTime, false, ViewModel.MainControl.RA3100.Slot);
                                            }
                                            break;
                                    }

                                }
                                finally
                                {
                                    // The finally block clears the render guard and the update
                                    // request, and records the time in yAxisPt, even if drawing
                                    // throws.
                                    this.frameRenderStatus = false;
                                    this.frameUpdateFlg = false;
                                    this.yAxisPt = sw.ElapsedMilliseconds;
                                }
                            });
                        }
                    }
                    // Any manual-mode update request is treated as handled once the paused branch
                    // has run.
                    this.manualModeUpdateFlg = false;
                }
                else if ((this.prePauseButtonIsChecked && !monitorPauseChecked) || this.ChartReDrawFlg)
                {
                    // Leaving pause, or an explicit redraw request, rebuilds the live chart.
                    // memUpdateFlg makes the memory view recompute its block position on its next
                    // draw.
                    this.ChartReDrawFlg = false;
                    this.ChartInitialize_Record();
                    pauseStatus = false;
                    memUpdateFlg = true;
                }
                else if (preRecordType != recordType)
                {
                    // A record type change while live also rebuilds the chart, and a frame request
                    // from this pass is dropped so it is not drawn over the new chart.
                    this.ChartInitialize_Record();
                    pauseStatus = false;
                    memUpdateFlg = true;
                    ssdFrmReqFlg = false;
                }
                else
                {
                    // Live drawing: the view positions follow the running totals, so a later pause
                    // freezes at the newest sample.
                    pauseStatus = false;
                    prtViewSamplePos = prtpt;
                    ssdViewSamplePos = ssdpt;
                    if (prtRecParam.RecordActive == 1 && recordType == MainPageViewModel.RecordType.Printer)
                    {
                        readCntForFrame = prtReadCnt;

                        // New printer samples are drawn as scrolling peak-to-peak data, starting
                        // from the carried-over sample in slot 0.
                        this.YTChartDrawScrollPP(printData, prtReadCnt, prtdataSize, ViewModel.SheetSetting, false, true, true, prtpt, prtRecParam.SamplingTime, ViewModel.MainControl.RA3100.Slot);
                        ytXPos += prtReadCnt;
                        // ytXPos wraps at YTTemptHztPoint. For example, with a width of 1000, a
                        // position of 990 plus 30 new samples gives 20.
                        if (ytXPos >= Constant.YTTemptHztPoint)
                        {
                            ytXPos -= Constant.YTTemptHztPoint;
                        }
                        if (prtReadCnt > 0)
                        {
                            this.firstYTDrawFlg = false;
                        }
                    }

                    if (recParam.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window) && ssdRecParam.RecordActive != 0)
                    {
                        if (ssdRecParam.SamplingTime.Value <= SamplingTime.SamplingTimeSelect.S1kHz)
                        {
                            if (recordType == MainPageViewModel.RecordType.SSD)
                            {
                                this.readCntForFrame = ssdReadCnt;

                                if (ssdRecParam.DataType == RA3100RecordParameter.SampleDataType.Normal)
                                {
                                    this.YTChartDrawScrollNormal(this.gBMSSDScrollSampleData.dVal, ssdReadCnt, ssddataSize, ViewModel.SheetSetting, false, true, true, ssdpt, ssdRecParam.SamplingTime, ViewModel.MainControl.RA3100.Slot);
                                }
                                else
                                {
                                    this.YTChartDrawScrollPP(this.gBMSSDScrollSampleData.dVal, ssdReadCnt, ssddataSize, ViewModel.SheetSetting, false, true, true, ssdpt, ssdRecParam.SamplingTime, ViewModel.MainControl.RA3100.Slot);
                                }
                                ytXPos += ssdReadCnt;
                                if (ytXPos >= Constant.YTTemptHztPoint)
                                {
                                    ytXPos -= Constant.YTTemptHztPoint;
                                }
                                if (ssdReadCnt > 0)
                                {
                                    this.firstYTDrawFlg = false;
                                }
                            }
                        }
                        else
                        {
                            // The frame request from the buffer capture is drawn in the background
                            // only when SSD is displayed and no render is running. Otherwise the
                            // request is simply consumed.
                            if (ssdFrmReqFlg == true)
                            {
                                ssdFrmReqFlg = false;
                                if (recordType == MainPageViewModel.RecordType.SSD)
                                {
                                    if (this.frameRenderStatus == false)
                                    {
                                        this.frameRenderStatus = true;
                                        this.readCntForFrame = 0;
                                        // A frame always fills the chart, so the drawing position
                                        // is set to the full width and no scroll count is carried.
                                        ytXPos = Constant.YTChartHztPoint;
                                        _ = Task.Run(() =>
                                        {
                                            try
                                            {
                                                // The frame is drawn with its last sample at the
                                                // right edge of the chart.
                                                ssdViewSamplePos = Constant.YTChartHztPoint;
                                                switch (ssdRecParam.DataType)
                                                {
                                                    case RA3100RecordParameter.SampleDataType.Normal:
                                                        this.YTChartFrameNormal(this.gBMSSDFrameSampleData.dVal, (int)ssdRecStatus.MonitorFrameSampleNumber, ssddataSize, ViewModel.SheetSetting, false, true, false, 0, (long)ssdViewSamplePos, ssdRecParam.SamplingTime, true, ViewModel.MainControl.RA3100.Slot);
                                                        break;
                                                    case RA3100RecordParameter.SampleDataType.PP:
                                                        this.YTChartFramePP(this.gBMSSDFrameSampleData.dVal, (int)ssdRecStatus.MonitorFrameSampleNumber, ssdDataSize, ViewModel.SheetSetting, false, true, false, (long)ssdViewSamplePos, ssdRecParam.SamplingTime, true, ViewModel.MainControl.RA3100.Slot);
                                                        break;
                                                }
                                            }
                                            finally
                                            {
                                                this.frameRenderStatus = false;
                                                // The next frame interval is counted from this
                                                // pass's time, which the task captured.
                                                this.pt = nowp;
                                            }
                                        });
                                    }
                                }
                            }
                            // When a printer point read has returned data while frameDrawFlg is
                            // set, that data is copied into pauseData and the flag is cleared.
                            if (prtRecPointDataRead.RetReadLength > 0 && frameDrawFlg == true)
                            {
                                frameDrawFlg = false;
                                rtTmp = (ulong)this.prtRecPointDataRead.RetReadLength;
                                Array.Copy(this.prtRecPointDataRead.ReadData, this.pauseData, ((int)this.prtRecPointDataRead.RetReadLength) * this.prtRecPointDataRead.DataSize);
                            }
                        }
                    }
                    else if (ssdRecParam.RecordActive == 1)
                    {
                        if (ssdRecParam.SamplingTime.Value <= SamplingTime.SamplingTimeSelect.S1kHz)
                        {
                            if (recordType == MainPageViewModel.RecordType.SSD)
                            {
                                readCntForFrame = ssdReadCnt;

                                if (ssdRecParam.DataType == RA3100RecordParameter.SampleDataType.Normal)
                                {
                                    this.YTChartDrawScrollNormal(ssdData, ssdReadCnt, ssddataSize, ViewModel.SheetSetting, false, true, true, ssdpt, ssdRecParam.SamplingTime, ViewModel.MainControl.RA3100.Slot);
                                }
                                else
                                {
                                    this.YTChartDrawScrollPP(ssdData, ssdReadCnt, ssddataSize, ViewModel.SheetSetting, false, true, true, ssdpt, ssdRecParam.SamplingTime, ViewModel.MainControl.RA3100.Slot);
                                }
                                ytXPos += ssdReadCnt;
                                if (ytXPos >= Constant.YTTemptHztPoint)
                                {
                                    ytXPos -= Constant.YTTemptHztPoint;
                                }
                                if (ssdReadCnt > 0)
                                {
                                    this.firstYTDrawFlg = false;
                                }
                            }
                        }
                        else
                        {
                            if (recordType == MainPageViewModel.RecordType.SSD)
                            {
                                firstYTDrawFlg = false;
                                // The first request is turned into frameDrawFlg, and ssdFrmReqFlg
                                // is cleared. The render block below therefore runs only for a
                                // request that arrives while frameDrawFlg is already set.
                                if ((ssdFrmReqFlg == true) && (this.frameDrawFlg == false))
                                {
                                    ssdFrmReqFlg = false;
                                    if (ViewModel.SelectedRecordType == MainPageViewModel.RecordType.SSD)
                                    {
                                        frameDrawFlg = true;
                                    }

                                }

                                if ((ssdFrmReqFlg == true) && (this.frameRenderStatus == false))
                                {
                                    ssdFrmReqFlg = false;
                                    this.frameRenderStatus = true;

                                    this.readCntForFrame = 0;
                                    ytXPos = Constant.YTChartHztPoint;
                                    // The running total is copied so the background task draws
                                    // with this pass's value even if later passes change ssdpt.
                                    long tmpPt = ssdpt;
                                    _ = Task.Run(() =>
                                    {
                                        try
                                        {
                                            // Reads one chart width of samples from offset 0 for
                                            // the frame, and the length actually read decides how
                                            // much is drawn.
                                            rtTmp = (ulong)ViewModel.SSDRecordDataRead(pauseData, 0, (int)Constant.YTChartHztPoint, true);
                                            switch (ssdRecParam.DataType)
                                            {
                                                case RA3100RecordParameter.SampleDataType.Normal:

                                                    this.YTChartFrameNormal(pauseData, (int)rtTmp, ssddataSize, ViewModel.SheetSetting, false, true, true, 0, tmpPt, ssdRecParam.SamplingTime, true, ViewModel.MainControl.RA3100.Slot);
                                                    break;
                                                case RA3100RecordParameter.SampleDataType.PP:

                                                    this.YTChartFramePP(pauseData, (int)rtTmp, ssdDataSize, ViewModel.SheetSetting, false, true, true, tmpPt, ssdRecParam.SamplingTime, true, ViewModel.MainControl.RA3100.Slot);
                                                    break;
                                            }
                                        }
                                        finally
                                        {
                                            this.frameRenderStatus = false;
                                        }
                                    });
                                }

                            }
                        }
                    }

                    if (memRecParam.RecordActive != 0)
                    {
                        // Memory frames are drawn at most once per YTFrameUpdateInterval, measured
                        // from mempt. mempt is set again when the render task finishes.
                        if (sw.ElapsedMilliseconds - this.mempt > Constant.YTFrameUpdateInterval)
                        {
                            this.mempt = sw.ElapsedMilliseconds;
                            if (recordType == MainPageViewModel.RecordType.Memory)
                            {
                                this.firstYTDrawFlg = false;

                                if (!frameRenderStatus)
                                {
                                    frameRenderStatus = true;
                                    readCntForFrame = 0;
                                    ytXPos = Constant.YTChartHztPoint;
                                    _ = Task.Run(() =>
                                    {
                                        try
                                        {
                                            if (memRecParam.RecordActive == 1)
                                            {
                                                if (memBlockStatus.RecordBlock > 0)
                                                {
                                                    // Stores recMemReadTrgPos as four little-endian
                                                    // bytes in the slot just after the last sample read.
                                                    // For example, 0x00012345 is written as 45, 23, 01,
                                                    // 00. Dividing by 16777216, 65536 and 256 is the
                                                    // same as shifting right by 24, 16 and 8 bits.
                                                    ChartYTMemoryFrameSampleDataBuffer[ViewModel.MainControl.RA3100.RA3100Status.MemoryRecordStatus.OneSampleDataSize * this.recMemReadSampleCnt + 3] = (byte)((this.recMemReadTrgPos & 0xff000000) / 16777216);
                                                    ChartYTMemoryFrameSampleDataBuffer[ViewModel.MainControl.RA3100.RA3100Status.MemoryRecordStatus.OneSampleDataSize * this.recMemReadSampleCnt + 2] = (byte)((this.recMemReadTrgPos & 0x00ff0000) / 65536);
                                                    ChartYTMemoryFrameSampleDataBuffer[ViewModel.MainControl.RA3100.RA3100Status.MemoryRecordStatus.OneSampleDataSize * this.recMemReadSampleCnt + 1] = (byte)((this.recMemReadTrgPos & 0x0000ff00) / 256);
                                                    ChartYTMemoryFrameSampleDataBuffer[ViewModel.MainControl.RA3100.RA3100Status.MemoryRecordStatus.OneSampleDataSize * this.recMemReadSampleCnt + 0] = (byte)((this.recMemReadTrgPos & 0x000000ff) / 1);
                                                    // Draws the current memory buffer as a frame, using
                                                    // recMemReadSampleCnt samples.
                                                    this.YTChartFrameNormal(ChartYTMemoryFrameSampleDataBuffer, (int)this.recMemReadSampleCnt, memdataSize, ViewModel.SheetSetting, false, false, true, 1, memViewSamplePos, memRecParam.SamplingTime, false, ViewModel.MainControl.RA3100.Slot);

                                                    // The view position is recomputed only when the
                                                    // viewed block changed or after a rebuild. If no
                                                    // block is selected, memUpdateFlg stays set and the
                                                    // check is repeated next time.
                                                    if (this.preRecordBlock != ViewModel.MemoryBlockViewNo || memUpdateFlg)
                                                    {
                                                        int currentRecordblock = ViewModel.MemoryBlockViewNo;

                                                        if (currentRecordblock > 0)
                                                        {
                                                            this.preRecordBlock = currentRecordblock;
                                                            memUpdateFlg = false;
                                                            MemoryRecordBlock memRecordBlock = memBlockStatus.MemoryRecordBlocks[currentRecordblock - 1];
                                                            this.recMemReadTrgPos = memRecordBlock.PreTriggerBlockSize;
                                                            // By default the screen is centred on the trigger:
                                                            // the view position, which marks the right edge, is
                                                            // half a screen past the pre-trigger point. With a
                                                            // width of 1000 and 5000 pre-trigger samples, it is
                                                            // 5500.
                                                            this.memViewSamplePos = memRecordBlock.PreTriggerBlockSize + Constant.YTChartHztPoint / 2;
                                                            // Near either end of the block the screen is pinned
                                                            // instead. With 200 pre-trigger samples the view
                                                            // position becomes 1000, showing the block from its
                                                            // start. With 19,800 pre-trigger samples in a
                                                            // 20,000-sample block it becomes 20,000, ending at
                                                            // the block's last sample.
                                                            if (memRecordBlock.PreTriggerBlockSize < Constant.YTChartHztPoint / 2)
                                                            {
                                                                this.recMemReadTrgPos = memRecordBlock.PreTriggerBlockSize;
                                                                this.memViewSamplePos = Constant.YTChartHztPoint;
                                                            }
                                                            else if (memRecParam.GetBlockSampleSize() - memRecordBlock.PreTriggerBlockSize < Constant.YTChartHztPoint / 2)
                                                            {
                                                                this.recMemReadTrgPos = memRecordBlock.PreTriggerBlockSize;
                                                                this.memViewSamplePos = (long)memRecParam.GetBlockSampleSize();
                                                            }
                                                            this.RecMemViewSamplePos = memViewSamplePos;
                                                            // The read count is reset to one full screen for the
                                                            // next memory draw.
                                                            this.recMemReadSampleCnt = Constant.YTChartHztPoint;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // An empty memory frame is drawn when no block has
                                                    // been recorded yet, or when memory recording is not
                                                    // in state 1.
                                                    this.YTChartFrameNormal(gBMMemoryFrameSampleData.dVal, 0, memdataSize, ViewModel.SheetSetting, false, false, false, 0, memViewSamplePos, memRecParam.SamplingTime, false, ViewModel.MainControl.RA3100.Slot);
                                                }
                                            }
                                            else
                                            {
                                                this.YTChartFrameNormal(gBMMemoryFrameSampleData.dVal, 0, memdataSize, ViewModel.SheetSetting, false, false, false, 0, memViewSamplePos, memRecParam.SamplingTime, false, ViewModel.MainControl.RA3100.Slot);
                                            }
                                        }
                                        finally
                                        {
                                            frameRenderStatus = false;
                                            mempt = sw.ElapsedMilliseconds;
                                        }
                                    });
                                }
                            }
                        }
                    }
                }
            }
            // The last sample read (it sits at index prtReadCnt because reads start one sample in)
            // is copied to slot 0. The next pass's scroll draw then continues from it without a
            // gap.
            if (prtReadCnt > 0 &&prtRecParam.RecordActive == 1)
            {
                Array.Copy(printData, prtReadCnt * prtdataSize, printData, 0, prtdataSize);
            }
            // The same carry-over is done for whichever SSD scroll buffer was read. It is done
            // only when scrolling, since frame mode does not use slot 0.
            if (ssdReadCnt > 0)
            {
                if (recParam.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window) && ssdRecParam.RecordActive != 0)
                {
                    if (ssdRecParam.SamplingTime.Value <= SamplingTime.SamplingTimeSelect.S1kHz)
                    {
                        Array.Copy(this.gBMSSDScrollSampleData.dVal, ssdReadCnt * ssddataSize, this.gBMSSDScrollSampleData.dVal, 0, ssddataSize);
                    }
                }
                else if (ssdRecParam.RecordActive == 1 && ssdRecParam.SamplingTime.Value <= SamplingTime.SamplingTimeSelect.S1kHz)
                {
                    Array.Copy(ssdData, ssdReadCnt * ssddataSize, ssdData, 0, ssddataSize);
                }
            }

            // The footer thumbnail follows the view position of the selected record type. For
            // printer and SSD it is updated only while not paused, and for memory it uses the
            // memory view position with the update flag left false.
            ulong samplePos = 0;
            bool updateFlg = false;
            switch (ViewModel.SelectedRecordType)
            {
                case MainPageViewModel.RecordType.Printer:
                    samplePos = (ulong)prtViewSamplePos;
                    updateFlg = !monitorPauseChecked;
                    break;
                case MainPageViewModel.RecordType.SSD:
                    samplePos = (ulong)ssdViewSamplePos;
                    updateFlg = !monitorPauseChecked;
                    break;
                case MainPageViewModel.RecordType.Memory:
                    samplePos = (ulong)this.RecMemViewSamplePos;
                    break;

            }
            // Called on every pass that gets this far, including passes outside the Record display
            // state.
            ViewModel.FooterThumbnail.UpdateThumbnailImage((long)samplePos, updateFlg);



        }
    }
}
