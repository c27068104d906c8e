/*
 * Polls three recording channels (printer, SSD and memory) and works out how many monitor samples
 * each should show on this pass. For each channel it first estimates a count from the stopwatch
 * time since that channel's last read and its sampling interval. It then handles pending stop
 * requests, then pending start requests, by comparing the start and stop counters with the pre*
 * copies it keeps. Finally, Collecting channels either read a whole frame or continue a scroll
 * read, with an adaptive extra count. The counts and the current sampling settings are left in
 * fields for the next call, so the stop flags, read positions and adjustment counters carry over
 * between polls.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Effects;
using Omniace.Models;
using static Omniace.Models.RAPrinter;
using static Omniace.Models.SamplingTime;
using Omniace.ViewModels;
using System;
using UwpGBM;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    public sealed partial class UctlYt : UserControl
    {
        /// <summary>
        /// Chart はFrameGraph用に使用され毎100msにポーリングを行う
        /// 衝突が多いのでバッファ開始終了を2重Bufferで受けて処理するようにする。
        /// 起動中は開始が2回以上行われた場合は新規取得モードにして強制的に2重Bufferを無視する。
        /// </summary>
        private void ChartYT_GetMonitorSampleData()
        {
            var _ = sw.ElapsedMilliseconds;  // for check;
            var _tpt = this.pt;  // for check;
            // Status and parameters are fetched again on every call, so a mode or size change made
            // between polls shows up on the next one.
            RA3100Status rA3100Status = this.ViewModel.MainControl.RA3100.RA3100Status;

            PrinterRecordStatus prt = rA3100Status.PrinterRecordStatus;
            SSDRecordStatus     ssd = rA3100Status.SSDRecordStatus;
            MemoryRecordStatus  mem = rA3100Status.MemoryRecordStatus;

            RA3100RecordParameter rA3100RecordParameter = this.ViewModel.MainControl.RA3100.RA3100RecordParameter;
            PrinterRecordParameter printerRecordParameter = rA3100RecordParameter.PrinterRecordParameter;
            SSDRecordParameter     ssdRecordParameter     = rA3100RecordParameter.SSDRecordParameter;
            MemRecordParameter     memRecordParameter     = rA3100RecordParameter.MemRecordParameter;

            // Only copied into preMonitorTrigSyncActive at the end of the method.
            var monitorTrigSyncActive = memRecordParameter.MonitorTriggerSyncActive;

            // The local pt hides the field this.pt. Dividing by 1,000,000 turns a nanosecond
            // interval into milliseconds, the same unit as ElapsedMilliseconds below.
            double pt = printerRecordParameter.SamplingTime.GetNs() / 1_000_000.0;
            double st = ssdRecordParameter.SamplingTime.GetNs() / 1_000_000.0;
            double mt = memRecordParameter.SamplingTime.GetNs() / 1_000_000.0;
            // Milliseconds since the channel's last read. prtpt, ssdpt and mempt are re-stamped
            // whenever a read is made for that channel.
            var prt0 = this.sw.ElapsedMilliseconds - this.prtpt;
            var ssd0 = this.sw.ElapsedMilliseconds - this.ssdpt;
            var mem0 = this.sw.ElapsedMilliseconds - this.mempt;

            // Copied now so the values can be stored as the previous settings at the end.
            var prSamplingTime  = printerRecordParameter.SamplingTime.Value;
            var ssdSamplingTime = ssdRecordParameter.SamplingTime.Value;
            var memSamplingTime = memRecordParameter.SamplingTime.Value;
            var ssdDataType     = ssdRecordParameter.DataType;

            var prt_Type = prt.MonitorGBMType;
            var ssd_Type = ssd.MonitorGBMType;
            var mem_Type = mem.MonitorGBMType;

            // Estimated number of new samples, clamped to one less than YTScrollSampleDataNum. For
            // example, 250 ms elapsed at a 10 ms interval gives 25. Math.Round rounds a midpoint
            // to even, so 2.5 gives 2.
            uint prtCount = (uint)Math.Round(prt0 / pt);
            if (prtCount > Constant.YTScrollSampleDataNum - 1) { prtCount = (uint)(Constant.YTScrollSampleDataNum - 1); }
            uint ssdCount = (uint)Math.Round(ssd0 / st);
            if (ssdCount > Constant.YTScrollSampleDataNum - 1) { ssdCount = (uint)(Constant.YTScrollSampleDataNum - 1); }
            uint memCount = (uint)Math.Round(mem0 / mt);
            if (memCount > Constant.YTScrollSampleDataNum - 1) { memCount = (uint)(Constant.YTScrollSampleDataNum - 1); }

            // 採取中にサンプルデータサイズが一致しなくなった場合は採取を停止する。
            if (this.prtStopFlg == SamplingDataCollectingStatus.Collecting && prt.OneSampleDataSize != printerRecordParameter.OneSampleDataSizeFromModuleParameter)
            {
                // Only a Collecting channel is moved to CollectStop here. The start handling below
                // also requires matching sizes, so the channel stays stopped until they agree
                // again.
                this.prtStopFlg = SamplingDataCollectingStatus.CollectStop;
            }

            if (this.ssdStopFlg == SamplingDataCollectingStatus.Collecting && ssd.OneSampleDataSize != ssdRecordParameter.OneSampleDataSizeFromModuleParameter)
            {
                this.ssdStopFlg = SamplingDataCollectingStatus.CollectStop;
            }

            if (this.memStopFlg == SamplingDataCollectingStatus.Collecting && mem.OneSampleDataSize != memRecordParameter.OneSampleDataSizeFromModuleParameter)
            {
                this.memStopFlg = SamplingDataCollectingStatus.CollectStop;
            }

            // Any existing send token source is cancelled on each poll, before the stop and start
            // handling.
            if (ViewModel.MainControl.ComRACentral.U01SendTokenSource != null)
            {
                ViewModel.MainControl.ComRACentral.U01SendTokenSource.Cancel();
            }

            // モニタリング停止処理
            if (this.prePrinterStopNum != this.prtStopNum)
            {
                // Copying the counter acknowledges the stop request, so it is handled once per
                // change of prtStopNum.
                this.prePrinterStopNum = this.prtStopNum;
                // The chart itself is reinitialized only for the record type on display. For the
                // other types, only their sample data is reset.
                if (this.ViewModel.SelectedRecordType == MainPageViewModel.RecordType.Printer)
                {
                    this.ChartInitialize_Monitor(MainPageViewModel.RecordType.Printer);
                }
                else
                {
                    this.SampleDataInitialize_Monitor(MainPageViewModel.RecordType.Printer);
                }

                // The flag is set after the reset, so the collecting branch below reports a count
                // of 0 for this poll.
                this.prtStopFlg = SamplingDataCollectingStatus.CollectStop;
            }

            if (this.preSSDStopNum != this.ssdStopNum)
            {
                // Same acknowledge-once pattern as the printer, using the SSD counters.
                this.preSSDStopNum = this.ssdStopNum;
                if (this.ViewModel.SelectedRecordType == MainPageViewModel.RecordType.SSD)
                {
                    this.ChartInitialize_Monitor(MainPageViewModel.RecordType.SSD);
                }
                else
                {
                    this.SampleDataInitialize_Monitor(MainPageViewModel.RecordType.SSD);
                }

                this.ssdStopFlg = SamplingDataCollectingStatus.CollectStop;
            }

            // The memory stop also runs before the start handling, so a stop and a start seen in
            // one call end with the start applied.
            if (this.preMemoryStopNum != this.memStopNum)
            {
                this.preMemoryStopNum = this.memStopNum;
                if (this.ViewModel.SelectedRecordType == MainPageViewModel.RecordType.Memory)
                {
                    this.ChartInitialize_Monitor(MainPageViewModel.RecordType.Memory);
                }
                else
                {
                    this.SampleDataInitialize_Monitor(MainPageViewModel.RecordType.Memory);
                }

                this.memStopFlg = SamplingDataCollectingStatus.CollectStop;
            }

            // モニタリング開始処理
            // PrinterStartの更新が入ったのに要求モニタリングモードとの食い違い問題
            if (this.prePrinterStartNum != this.prtStartNum && printerRecordParameter.OneSampleDataSizeFromModuleParameter == prt.OneSampleDataSize)
            {
                // A printer start is only processed while the printer function status is
                // DeviceFound or Recording. Otherwise prePrinterStartNum stays unchanged and the
                // request is retried on later polls.
                if (this.printerStatus == PrinterFuncStatus.DeviceFound || this.printerStatus == PrinterFuncStatus.Recording)
                {
                    switch (prt_Type)
                    {
                        // Yt Chart Start Read
                        case RA3100Status.MonitorGBMTypeEnum.None:
                        // These types do nothing and leave prePrinterStartNum unchanged, so the
                        // start request stays pending.
                        case RA3100Status.MonitorGBMTypeEnum.FrameNormal:
                        case RA3100Status.MonitorGBMTypeEnum.FramePP:
                        case RA3100Status.MonitorGBMTypeEnum.FrameNromalTrggerSync:
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.ScrollNormal:
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.ScrollPP:
                            try
                            {
                                // Reads the newest sample into gBMPrinterScrollSampleData, which
                                // then serves as the position that later continuous reads follow
                                // on from. A false return leaves the request pending.
                                if (this.gBMPrinterScrollBuffer.GBMReadCurrentSampleEx(this.gBMPrinterScrollSampleData, prt.OneSampleDataSize))
                                {
                                    // The start is committed only when the sample's timestamp
                                    // differs from the one stored on the previous attempt. If the
                                    // buffer has not moved, the timestamp is just stored again
                                    // below and the next poll tries again.
                                    if (this.prtStartTimeSec != this.gBMPrinterScrollSampleData.ulTimeSecs || this.prtStartTimeNSec != this.gBMPrinterScrollSampleData.ulTimeNSecs)
                                    {
                                        this.prtStopFlg = SamplingDataCollectingStatus.Collecting;
                                        // With the count at 0, no continuous read happens on this
                                        // same poll, and reading begins on the next one.
                                        prtCount = 0;
                                        this.prePrinterStartNum = this.prtStartNum;
                                        // Resetting axel_pt and preCt_pt makes the first
                                        // adjustment compare against 0. That takes the decrement
                                        // branch, so axel_pt stays at 0.
                                        axel_pt = 0;
                                        preCt_pt = 0;
                                        // The first sample's values and size are handed to
                                        // _oneTimeGetStatus once per accepted start.
                                        _oneTimeGetStatus(this.gBMPrinterScrollSampleData.dVal, prt.OneSampleDataSize);
                                    }

                                    // Stored whether or not the start was committed, and used as
                                    // the comparison value on the next attempt.
                                    this.prtStartTimeSec = this.gBMPrinterScrollSampleData.ulTimeSecs;
                                    this.prtStartTimeNSec = this.gBMPrinterScrollSampleData.ulTimeNSecs;
                                }
                            }
                            catch
                            {
                                // なんらかの競合があり読み出しエラー
                                // データ数を0に落とす為発生部分をあえて判定しない
                            }

                            break;

                        // Yt Chart End
                    }
                }
            }

            // サンプルデータサイズが一致していれば、ポーリング処理を行って良い条件とする。
            if (this.preSSDStartNum != this.ssdStartNum && ssdRecordParameter.OneSampleDataSizeFromModuleParameter == ssd.OneSampleDataSize)
            {
                switch (ssd_Type)
                {
                    // With None, preSSDStartNum is not updated, so the request stays pending.
                    case RA3100Status.MonitorGBMTypeEnum.None:
                        break;
                    case RA3100Status.MonitorGBMTypeEnum.FrameNormal:
                        // Frame modes commit the start at once without reading a sample. Frame
                        // data is fetched later in the collecting branch.
                        this.ssdStopFlg = SamplingDataCollectingStatus.Collecting;
                        this.preSSDStartNum = this.ssdStartNum;
                        break;
                    case RA3100Status.MonitorGBMTypeEnum.FramePP:
                        this.ssdStopFlg = SamplingDataCollectingStatus.Collecting;
                        this.preSSDStartNum = this.ssdStartNum;
                        break;
                    case RA3100Status.MonitorGBMTypeEnum.ScrollNormal:
                        try
                        {
                            // On success the count is zeroed, so the first continuous read waits
                            // for the next poll.
                            if (this.gBMSSDScrollBuffer.GBMReadCurrentSampleEx(this.gBMSSDScrollSampleData, ssd.OneSampleDataSize))
                            {
                                this.ssdStopFlg = SamplingDataCollectingStatus.Collecting;
                                ssdCount = 0;
                                this.preSSDStartNum = this.ssdStartNum;
                            }

                            // The timestamps are recorded even when the read returned false.
                            this.ssdStartTimeSec = this.gBMSSDScrollSampleData.ulTimeSecs;
                            this.ssdStartTimeNSec = this.gBMSSDScrollSampleData.ulTimeNSecs;
                        }
                        catch
                        {
                            // 中途開始、中途停止対応もれあり
                            // 競合が走った場合は、ここでcatchして
                            // 欲しいデータを前回のデータに表示を行う
                        }
                        break;
                    case RA3100Status.MonitorGBMTypeEnum.ScrollPP:
                        try
                        {
                            // Same start sequence as ScrollNormal, applied to ScrollPP.
                            if (this.gBMSSDScrollBuffer.GBMReadCurrentSampleEx(this.gBMSSDScrollSampleData, ssd.OneSampleDataSize))
                            {
                                this.ssdStopFlg = SamplingDataCollectingStatus.Collecting;
                                ssdCount = 0;
                                this.preSSDStartNum = this.ssdStartNum;
                            }

                            this.ssdStartTimeSec = this.gBMSSDScrollSampleData.ulTimeSecs;
                            this.ssdStartTimeNSec = this.gBMSSDScrollSampleData.ulTimeNSecs;
                        }
                        catch
                        {
                            // 中途開始、中途停止対応もれあり
                            // 競合が走った場合は、ここでcatchして
                            // 欲しいデータを前回のデータに表示を行う
                        }
                        break;
                }
            }

            // サンプルデータサイズが一致していれば、ポーリング処理を行って良い条件とする。
            if (this.preMemoryStartNum != this.memStartNum && memRecordParameter.OneSampleDataSizeFromModuleParameter == mem.OneSampleDataSize)
            {
                switch (mem_Type)
                {
                    // None and ScrollPP are not started for memory, so such a request stays
                    // pending.
                    case RA3100Status.MonitorGBMTypeEnum.None:
                    case RA3100Status.MonitorGBMTypeEnum.ScrollPP:
                        break;
                    case RA3100Status.MonitorGBMTypeEnum.FrameNormal:
                        this.memStopFlg = SamplingDataCollectingStatus.Collecting;
                        this.preMemoryStartNum = this.memStartNum;

                        // Memory starts also mark the current stop counter as seen. A stop count
                        // that differs from preMemoryStopNum at this moment will therefore not
                        // trigger the stop branch on a later poll.
                        this.preMemoryStopNum = this.memStopNum;
                        break;
                    case RA3100Status.MonitorGBMTypeEnum.FrameNromalTrggerSync:
                        this.memStopFlg = SamplingDataCollectingStatus.Collecting;
                        this.preMemoryStartNum = this.memStartNum;

                        this.preMemoryStopNum = this.memStopNum;
                        break;
                    case RA3100Status.MonitorGBMTypeEnum.ScrollNormal:
                        try
                        {
                            // On success, the read position for the memory continuous reads is
                            // set, and both start and stop counters are acknowledged.
                            if (this.gBMMemoryScrollBuffer.GBMReadCurrentSampleEx(this.gBMMemoryScrollSampleData, mem.OneSampleDataSize))
                            {
                                this.memStopFlg = SamplingDataCollectingStatus.Collecting;
                                memCount = 0;
                                this.preMemoryStartNum = this.memStartNum;

                                this.preMemoryStopNum = this.memStopNum;
                            }

                            // As for the SSD, the timestamps are recorded even when the read
                            // returned false.
                            this.memStartTimeSec = this.gBMMemoryScrollSampleData.ulTimeSecs;
                            this.memStartTimeNSec = this.gBMMemoryScrollSampleData.ulTimeNSecs;
                        }
                        catch
                        {
                            // 中途開始、中途停止対応もれあり
                            // 競合が走った場合は、ここでcatchして
                            // 欲しいデータを前回のデータに表示を行う
                        }
                        break;
                }
            }

            // Declared once and assigned in each scroll branch before it is used.
            ulong _moniTime;
            if (this.prtStopFlg == SamplingDataCollectingStatus.Collecting) // Collecting
            {
                switch (prt_Type)
                {
                    // These types read nothing, so prtCount keeps the time-based estimate from
                    // above and is stored as it is.
                    case RA3100Status.MonitorGBMTypeEnum.None:
                    case RA3100Status.MonitorGBMTypeEnum.FrameNormal:
                    case RA3100Status.MonitorGBMTypeEnum.FramePP:
                    case RA3100Status.MonitorGBMTypeEnum.FrameNromalTrggerSync:
                        break;
                    case RA3100Status.MonitorGBMTypeEnum.ScrollNormal:
                        break;
                    case RA3100Status.MonitorGBMTypeEnum.ScrollPP:
                        // A read is made only when the estimate rounds to at least one sample.
                        if (prtCount > 0)
                        {
                            // Re-stamped before reading, so the next poll measures elapsed time
                            // from this read.
                            this.prtpt = this.sw.ElapsedMilliseconds;
                            // The newest sample goes into the _tmp buffer, which leaves
                            // gBMPrinterScrollSampleData at the position where continuous reading
                            // left off.
                            this.gBMPrinterScrollBuffer.GBMReadCurrentSampleEx(this.gBMPrinterScrollSampleData_tmp, prt.OneSampleDataSize);

                            // Builds a single nanosecond value. For example, 12 s and 500,000,000
                            // ns give 12,500,000,000.
                            ulong _curTime = this.gBMPrinterScrollSampleData_tmp.ulTimeSecs * 1_000_000_000UL + this.gBMPrinterScrollSampleData_tmp.ulTimeNSecs;
                            // Timestamp of the last sample held at the read position.
                            _moniTime = this.gBMPrinterScrollSampleData.ulTimeSecs * 1_000_000_000UL + this.gBMPrinterScrollSampleData.ulTimeNSecs;


                            // The adjustment counter changes only when the buffer's newest
                            // timestamp has moved since the last adjustment.
                            if (preCt_pt != _curTime)
                            {
                                // preCt_pt still holds the previous newest time here. If the read
                                // position plus prtCount × 100,000 ns falls short of it, the
                                // reader is behind and one extra sample is requested. For example,
                                // 10,000,000,000 + 20 × 100,000 = 10,002,000,000 is less than
                                // 10,005,000,000, so axel_pt goes from 0 to 1.
                                if (_moniTime + prtCount * 100_000U < preCt_pt)
                                    axel_pt++;
                                else
                                {
                                    // Otherwise the extra count shrinks by one, but never below 0.
                                    axel_pt--;
                                    if (axel_pt < 0)
                                        axel_pt = 0;
                                }

                                // Updated after the comparison, so the next change is compared
                                // with this time.
                                preCt_pt = _curTime;
                            }

                            // Requests prtCount + axel_pt samples, continuing from
                            // gBMPrinterScrollSampleData. The return value replaces prtCount as
                            // the count for this poll.
                            prtCount = this.gBMPrinterScrollBuffer.GBMReadSamplesContinue(this.gBMPrinterScrollSampleData, (int)prtCount + axel_pt, prt.OneSampleDataSize, prt.OneSampleDataSize);
                        }

                        break;
                }
            }
            else // CollectStop
            {
                // A stopped channel reports zero samples.
                prtCount = 0;
            }

            if (this.ssdStopFlg == SamplingDataCollectingStatus.Collecting) // Collecting
            {
                switch (ssd_Type)
                {
                    case RA3100Status.MonitorGBMTypeEnum.None:
                        break;
                    case RA3100Status.MonitorGBMTypeEnum.FrameNormal:
                        // A frame is fetched only when frameUpdateFlg is set, the monitor is not
                        // paused and frameRenderStatus is false. Otherwise ssdCount keeps the
                        // time-based estimate.
                        if (this.frameUpdateFlg && !this.ViewModel.MonitorPauseChecked && !this.frameRenderStatus)
                        {
                            // Frame取得
                            this.ssdpt = this.sw.ElapsedMilliseconds;
                            if (this.gBMSSDFrameBuffer.GBMReadCurrentSampleEx(this.gBMSSDFrameSampleData))
                            {
                                this.gBMStatusBuffer.GBMReadCurrentSampleEx(this.gBMStatusSampleData);
                                // The frame's sample count comes from the status buffer rather
                                // than from elapsed time. The double is cast to uint, then capped
                                // at YTChartHztPoint.
                                ssdCount = (uint)this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.SSDMonitorFrameSampleNumber];

                                if (ssdCount > Constant.YTChartHztPoint)
                                {
                                    ssdCount = (uint)Constant.YTChartHztPoint;
                                }
                            }
                            else
                            {
                                // A failed frame read reports zero samples.
                                ssdCount = 0;
                            }
                        }

                        break;
                    case RA3100Status.MonitorGBMTypeEnum.FramePP:
                        if (this.frameUpdateFlg && !this.ViewModel.MonitorPauseChecked && !this.frameRenderStatus)
                        {
                            // Frame取得
                            this.ssdpt = this.sw.ElapsedMilliseconds;
                            if (this.gBMSSDFrameBuffer.GBMReadCurrentSampleEx(this.gBMSSDFrameSampleData))
                            {
                                this.gBMStatusBuffer.GBMReadCurrentSampleEx(this.gBMStatusSampleData);
                                // Same frame read as FrameNormal, applied to FramePP.
                                ssdCount = (uint)this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.SSDMonitorFrameSampleNumber];

                                if (ssdCount > Constant.YTChartHztPoint)
                                {
                                    ssdCount = (uint)Constant.YTChartHztPoint;
                                }
                            }
                            else
                            {
                                ssdCount = 0;
                            }
                        }

                        break;
                    case RA3100Status.MonitorGBMTypeEnum.ScrollNormal:
                        // Same adaptive continuous read as the printer, using preCt_ssd and
                        // Axel_ssd. The SSD start handling does not reset these, so they carry
                        // over from earlier runs.
                        if (ssdCount > 0)
                        {
                            this.ssdpt = this.sw.ElapsedMilliseconds;
                            this.gBMSSDScrollBuffer.GBMReadCurrentSampleEx(this.gBMSSDScrollSampleData_tmp, ssd.OneSampleDataSize);

                            ulong _curTime = this.gBMSSDScrollSampleData_tmp.ulTimeSecs * 1_000_000_000UL + this.gBMSSDScrollSampleData_tmp.ulTimeNSecs;
                            _moniTime = this.gBMSSDScrollSampleData.ulTimeSecs * 1_000_000_000UL + this.gBMSSDScrollSampleData.ulTimeNSecs;


                            if (preCt_ssd != _curTime)
                            {
                                // Increments when the read position plus ssdCount × 100,000 ns is
                                // still before the previous newest time.
                                if (_moniTime + ssdCount * 100_000U < preCt_ssd)
                                    Axel_ssd++;
                                else
                                {
                                    Axel_ssd--;
                                    if (Axel_ssd < 0)
                                        Axel_ssd = 0;
                                }

                                preCt_ssd = _curTime;
                            }

                            // The return value becomes the SSD count for this poll.
                            ssdCount = this.gBMSSDScrollBuffer.GBMReadSamplesContinue(this.gBMSSDScrollSampleData, (int)ssdCount + Axel_ssd, ssd.OneSampleDataSize, ssd.OneSampleDataSize);
                        }

                        break;
                    case RA3100Status.MonitorGBMTypeEnum.ScrollPP:
                        // Same continuous read as ScrollNormal, applied to ScrollPP.
                        if (ssdCount > 0)
                        {
                            this.ssdpt = this.sw.ElapsedMilliseconds;
                            this.gBMSSDScrollBuffer.GBMReadCurrentSampleEx(this.gBMSSDScrollSampleData_tmp, ssd.OneSampleDataSize);

                            ulong _curTime = this.gBMSSDScrollSampleData_tmp.ulTimeSecs * 1_000_000_000UL + this.gBMSSDScrollSampleData_tmp.ulTimeNSecs;
                            _moniTime = this.gBMSSDScrollSampleData.ulTimeSecs * 1_000_000_000UL + this.gBMSSDScrollSampleData.ulTimeNSecs;


                            if (preCt_ssd != _curTime)
                            {
                                // Same behind-or-caught-up test against the previous newest time.
                                if (_moniTime + ssdCount * 100_000U < preCt_ssd)
                                    Axel_ssd++;
                                else
                                {
                                    Axel_ssd--;
                                    if (Axel_ssd < 0)
                                        Axel_ssd = 0;
                                }
                                preCt_ssd = _curTime;
                            }

                            ssdCount = this.gBMSSDScrollBuffer.GBMReadSamplesContinue(this.gBMSSDScrollSampleData, (int)ssdCount + Axel_ssd, ssd.OneSampleDataSize, ssd.OneSampleDataSize);
                        }

                        break;
                }
            }
            else // CollectStop
            {
                ssdCount = 0;
            }

            if (this.memStopFlg == SamplingDataCollectingStatus.Collecting) // Collecting
            {
                switch (mem_Type)
                {
                    // These types read nothing, so memCount keeps the time-based estimate.
                    case RA3100Status.MonitorGBMTypeEnum.None:
                    case RA3100Status.MonitorGBMTypeEnum.ScrollPP:
                        break;
                    case RA3100Status.MonitorGBMTypeEnum.FrameNormal:
                        // Frame reads follow the same gating as the SSD frame reads.
                        if (this.frameUpdateFlg && !this.ViewModel.MonitorPauseChecked && !this.frameRenderStatus)
                        {
                            // Frame取得
                            this.mempt = this.sw.ElapsedMilliseconds;
                            if (this.gBMMemoryFrameBuffer.GBMReadCurrentSampleEx(this.gBMMemoryFrameSampleData))
                            {
                                this.gBMStatusBuffer.GBMReadCurrentSampleEx(this.gBMStatusSampleData);
                                // The memory count comes from MemoryMonitorFrameSampleNumber,
                                // capped at YTChartHztPoint.
                                memCount = (uint)this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.MemoryMonitorFrameSampleNumber];

                                if (memCount > Constant.YTChartHztPoint)
                                {
                                    memCount = (uint)Constant.YTChartHztPoint;
                                }
                            }
                            else
                            {
                                memCount = 0;
                            }
                        }

                        break;
                    case RA3100Status.MonitorGBMTypeEnum.FrameNromalTrggerSync:
                        // Same frame read as FrameNormal, applied to FrameNromalTrggerSync.
                        if (this.frameUpdateFlg && !this.ViewModel.MonitorPauseChecked && !this.frameRenderStatus)
                        {
                            // Frame取得
                            this.mempt = this.sw.ElapsedMilliseconds;
                            if (this.gBMMemoryFrameBuffer.GBMReadCurrentSampleEx(this.gBMMemoryFrameSampleData))
                            {
                                this.gBMStatusBuffer.GBMReadCurrentSampleEx(this.gBMStatusSampleData);
                                memCount = (uint)this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.MemoryMonitorFrameSampleNumber];

                                if (memCount > Constant.YTChartHztPoint)
                                {
                                    memCount = (uint)Constant.YTChartHztPoint;
                                }
                            }
                            else
                            {
                                memCount = 0;
                            }
                        }

                        break;
                    case RA3100Status.MonitorGBMTypeEnum.ScrollNormal:
                        // Same adaptive continuous read, using preCt_mem and axel_mem. These are
                        // not reset on a memory start either.
                        if (memCount > 0)
                        {
                            this.mempt = this.sw.ElapsedMilliseconds;
                            this.gBMMemoryScrollBuffer.GBMReadCurrentSampleEx(this.gBMMemoryScrollSampleData_tmp, mem.OneSampleDataSize);

                            ulong _curTime = this.gBMMemoryScrollSampleData_tmp.ulTimeSecs * 1_000_000_000UL + this.gBMMemoryScrollSampleData_tmp.ulTimeNSecs;
                            _moniTime = this.gBMMemoryScrollSampleData.ulTimeSecs * 1_000_000_000UL + this.gBMMemoryScrollSampleData.ulTimeNSecs;

                            if (preCt_mem != _curTime)
                            {
                                // Increments when the read position plus memCount × 100,000 ns is
                                // still before the previous newest time.
                                if (_moniTime + memCount * 100_000U < preCt_mem)
                                    axel_mem++;
                                else
                                {
                                    axel_mem--;
                                    if (axel_mem < 0)
                                        axel_mem = 0;
                                }

                                preCt_mem = _curTime;
                            }

                            // The return value becomes the memory count for this poll.
                            memCount = this.gBMMemoryScrollBuffer.GBMReadSamplesContinue(this.gBMMemoryScrollSampleData, (int)memCount + axel_mem, mem.OneSampleDataSize, mem.OneSampleDataSize);
                        }
                        break;
                }
            }
            else // CollectStop
            {
                memCount = 0;
            }

            // This poll's counts per channel: samples actually read, the time-based estimate, or 0
            // for stopped channels or failed reads.
            this.monitorPrtReadCnt = prtCount;
            this.monitorSsdReadCnt = ssdCount;
            this.monitorMemReadCnt = memCount;

            // The current sampling intervals, SSD data type and trigger-sync setting are stored as
            // the previous values.
            this.prePrtSamplingTime = prSamplingTime;
            this.preSsdSamplingTime = ssdSamplingTime;
            this.preMemSamplingTime = memSamplingTime;
            this.preSsdDataType = ssdDataType;
            this.preMonitorTrigSyncActive = monitorTrigSyncActive;
        }
    }
}
