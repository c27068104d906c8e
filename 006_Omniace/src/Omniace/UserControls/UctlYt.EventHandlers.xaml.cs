/*
 * Drives the YT chart control from a timer and from view-model events. In Record state, a
 * System.Timers tick asks the device with an R01 command for memory-record samples. It then polls
 * gBMMemoryFrameBuffer until a frame with a new timestamp arrives. The frame is copied first into
 * the chart buffer and then, in chunks, into the footer thumbnail buffer. Two status fields,
 * readMemRecDataStatusYT and readMemRecDataStatus, keep those two reads from overlapping. While
 * the view is paused, the request handlers recentre the view on a cursor or move cursors to the
 * view centre, working through the shared transforms preMx, moveMx and currentMx. Property-change
 * handlers keep the jog dial attached to at most one cursor manager and set redraw flags.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Geometry;
using Microsoft.Graphics.Canvas.Text;
using Microsoft.Graphics.Canvas.UI.Xaml;
using System;
using System.ComponentModel;
using System.Linq;
using System.Numerics;
using UwpGBM;
using Windows.UI;
using Windows.UI.Text;
using Windows.UI.Xaml;
using System.Threading;
using Windows.UI.Xaml.Controls;
using Microsoft.Graphics.Canvas.Brushes;
using Omniace.Models;

namespace Omniace.UserControls
{
    public sealed partial class UctlYt
    {
        /// <summary>
        /// Runs on each timer tick and does at most two reads: the chart window first, then the
        /// footer thumbnail range. Because it blocks in Thread.Sleep polling loops, one tick can
        /// last several seconds.
        /// </summary>
        private void ReadMemTimer_Elapsed(Object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Stopping the timer here and restarting it in the finally block means ticks never
                // overlap, even when a read waits the full 5 s or throws.
                readMemTimer.Stop();
                // Memory data is read only in Record state; in any other state the tick does
                // nothing but restart the timer.
                if (ViewModel.GUIDisplayState == Omniace.ViewModels.MainPageViewModel.GUIDisplayStateEnum.Record)
                {
                    // MemoryBlockViewNo is 1-based, so 0 means no block is shown and index
                    // MemoryBlockViewNo - 1 picks the block entry.
                    if (ViewModel.MemoryBlockViewNo > 0)
                    {
                        var memRecordParameter = ViewModel.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter;
                        var rA3100Status = ViewModel.MainControl.RA3100.RA3100Status.MemoryRecordStatus;
                        var memBlock = ViewModel.MainControl.RA3100.RA3100MemStatus.MemoryRecordBlocks[ViewModel.MemoryBlockViewNo - 1];
                        // The chart read runs only once it has been set to Reserved. InProgress
                        // blocks a second start, and Suspended, set at the end, lets the thumbnail
                        // loop below run.
                        if (readMemRecDataStatusYT == ReadMemDataStatusEnum.Reserved)
                        {
                            var blockNo = ViewModel.MemoryBlockViewNo;
                            var blockSampleSize = memBlock.RecordDataSampleNum;
                            readMemRecDataStatusYT = ReadMemDataStatusEnum.InProgress;
                            var memReadSampleSize = Math.Min(Constant.YTChartHztPoint * ViewModel.FooterThumbnail.Scale, memRecordParameter.GetBlockSampleSize());
                            var memStartSamplePos = ViewModel.FooterThumbnail.StartSamplePos;
                            var memSampleDataSize = rA3100Status.OneSampleDataSize;
                            long captRecMemViewSamplePos = RecMemViewSamplePos;

                            // Keeps the timestamp of the frame held now, so the wait loop can tell
                            // when the reply frame to this request has arrived.
                            var timeSecs_bef = gBMMemoryFrameSampleData.ulTimeSecs;
                            var timeNSecs_bef = gBMMemoryFrameSampleData.ulTimeNSecs;
                            // Asks for "block,start,count". Start counts from the first of the
                            // last GetBlockSampleSize() samples recorded in the block and ends at
                            // the captured view position. Example with GetBlockSampleSize() 8000,
                            // RecordDataSampleNum 10000, view position 5000 and 1000 chart points:
                            // start = 10000 - 8000 + 5000 - 1000 = 6000, count 1000.
                            ViewModel.MainControl.ComRACentral.SendCmd(ComRACentral.CommandCode.R01,
                                blockNo.ToString() + ","
                                + (blockSampleSize - memRecordParameter.GetBlockSampleSize() + captRecMemViewSamplePos - Constant.YTChartHztPoint).ToString() + ","
                                + Constant.YTChartHztPoint.ToString());
                            
                            var Satartms = sw.ElapsedMilliseconds;
                            // Polls every 5 ms until the frame timestamp (seconds and nanoseconds)
                            // changes, reading the current sample each time. It gives up after
                            // 5000 ms measured on sw.
                            while (timeSecs_bef == gBMMemoryFrameSampleData.ulTimeSecs && timeNSecs_bef == gBMMemoryFrameSampleData.ulTimeNSecs)
                            {
                                Thread.Sleep(5);
                                gBMMemoryFrameBuffer.GBMReadCurrentSampleEx<byte>(gBMMemoryFrameSampleData, memSampleDataSize * Constant.YTChartHztPoint);
                                if (sw.ElapsedMilliseconds - Satartms > 5000)
                                {
                                    break;
                                }
                            }
                            // Copies one chart width of points, each OneSampleDataSize bytes. This
                            // runs after a timeout as well, so it then copies whatever dVal holds.
                            Array.Copy(gBMMemoryFrameSampleData.dVal, ChartYTMemoryFrameSampleDataBuffer, (Constant.YTChartHztPoint) * memSampleDataSize);
                            // Suspended marks the chart read as idle. The thumbnail loop checks
                            // for this before each chunk.
                            readMemRecDataStatusYT = ReadMemDataStatusEnum.Suspended;
                        }

                        
                        // The thumbnail read needs its own Reserved request and a visible footer
                        // thumbnail; otherwise nothing is read for it on this tick.
                        if (readMemRecDataStatus == ReadMemDataStatusEnum.Reserved && ViewModel.VisibilityFotterThumbnail == Visibility.Visible)
                        {
                            var blockNo = ViewModel.MemoryBlockViewNo;
                            var blockSampleSize = memBlock.RecordDataSampleNum;

                            //読み込みポイント
                            long readSampleNum = 0;
                            long captRecMemViewSamplePos = RecMemViewSamplePos;
                            // Centres a window of YTChartHztPoint * Scale samples on the middle of
                            // the chart window that ends at the view position. Example: position
                            // 5000, 1000 points, Scale 4 gives 5000 - 2000 - 500 = 2500. The range
                            // is then 2500..6500, centred on 4500 like the chart's 4000..5000.
                            long memStartSamplePos = (long)(captRecMemViewSamplePos
                                                            - Constant.YTChartHztPoint * ViewModel.FooterThumbnail.Scale / 2d
                                                            - Constant.YTChartHztPoint / 2);
                            // Near the start of the block the window can't begin before sample 0,
                            // so it is shifted right rather than shortened.
                            if (memStartSamplePos < 0)
                            {
                                memStartSamplePos = 0;
                            }

                            //サムネイルはCHART表示よりも広いため、画面表示幅を掲載
                            long dataReadSize = 0;
                            // Picks how many samples to read. If the whole window is wider than
                            // the block, it reads the block size. If less than a window remains
                            // after the start, it reads the rest. Otherwise it reads a full
                            // window. Example: block 8000, window 4000, start 6000 gives 8000 -
                            // 6000 = 2000.
                            if (Constant.YTChartHztPoint * ViewModel.FooterThumbnail.Scale > memRecordParameter.GetBlockSampleSize())
                            //スケールによりデータサイズの方が小さくなった時
                            {
                                dataReadSize = memRecordParameter.GetBlockSampleSize();
                            }
                            else if (memRecordParameter.GetBlockSampleSize() - memStartSamplePos <
                                     Constant.YTChartHztPoint * ViewModel.FooterThumbnail.Scale)
                            //サーバーの最大データサンプルサイズ（残データサイズ）が読み込みデータ範囲より小さい時
                            {

                                dataReadSize = memRecordParameter.GetBlockSampleSize() - memStartSamplePos;
                            }
                            else
                            {
                                dataReadSize = (long)(Constant.YTChartHztPoint * ViewModel.FooterThumbnail.Scale);
                            }

                            //サイズ取得
                            var memSampleDataSize = rA3100Status.OneSampleDataSize;

                            long memViewSamplePos = RecMemViewSamplePos;

                            // The thumbnail status is mirrored into the view model, so bound UI
                            // can show that a thumbnail read is under way.
                            readMemRecDataStatus = ReadMemDataStatusEnum.InProgress;
                            ViewModel.ReadMemStatusForThumbnail =
                                Omniace.UserControls.UctlYt.ReadMemDataStatusEnum.InProgress;
                            // Reads in chunks of at most one chart width. Example: 2500 samples
                            // with 1000 chart points takes three requests of 1000, 1000 and 500.
                            while (readSampleNum < dataReadSize)
                            {
                                // If readMemRecDataStatus has been set back to Reserved, this read
                                // is dropped before the next chunk. The status stays Reserved, so
                                // the next tick starts the thumbnail read over.
                                if (readMemRecDataStatus == ReadMemDataStatusEnum.Reserved)
                                {
                                    break;
                                }

                                // Chunks are requested only while the chart read is idle, so the
                                // two reads never share the frame buffer at the same time.
                                if (readMemRecDataStatusYT == ReadMemDataStatusEnum.Suspended) //SV45
                                {
                                    var viewTimeSecs_bef = gBMMemoryFrameSampleData.ulTimeSecs;
                                    var viewTimeNSecs_bef = gBMMemoryFrameSampleData.ulTimeNSecs;


                                    /** 要求データサイズ */
                                    long sendSampleNum = Math.Min(Constant.YTChartHztPoint, (dataReadSize - readSampleNum));


                                    //読み出し位置　(レコード終了位置）－（読み出し幅）＋（読み出し開始サンプル位置）＋（カウンタ）
                                    long startSamplePos = blockSampleSize - memRecordParameter.GetBlockSampleSize()
                                                          + memStartSamplePos + readSampleNum;

                                    var requestSw = sw.ElapsedMilliseconds;
                                    // Each chunk uses the same block-relative base as the chart
                                    // request, advanced by the samples already read. Example: base
                                    // 2000, memStartSamplePos 2500 and 1000 already read gives
                                    // start 5500.
                                    ViewModel.MainControl.ComRACentral.SendCmd(ComRACentral.CommandCode.R01,
                                        blockNo.ToString() + ","
                                        + startSamplePos.ToString() + ","
                                        + sendSampleNum.ToString());

                                    // Waits for a new frame timestamp, polling every 10 ms. A
                                    // Reserved status leaves the wait early; the chunk is still
                                    // copied and counted, and the outer loop then stops.
                                    while (viewTimeSecs_bef == gBMMemoryFrameSampleData.ulTimeSecs && viewTimeNSecs_bef == gBMMemoryFrameSampleData.ulTimeNSecs)
                                    {
                                        if (readMemRecDataStatus == ReadMemDataStatusEnum.Reserved)
                                        {
                                            break;
                                        }

                                        Thread.Sleep(10);

                                        gBMMemoryFrameBuffer.GBMReadCurrentSampleEx<byte>(gBMMemoryFrameSampleData, memSampleDataSize * Constant.YTChartHztPoint);

                                        //要求から5s受信が無ければ終了ずみ領域の参照を要求したと見做す
                                        if (sw.ElapsedMilliseconds - requestSw > 5000)
                                        {
                                            // On timeout the chunk counts as zero samples. Nothing
                                            // is copied for it, and the read size is cut to what
                                            // was read so far, so the loop ends after this pass.
                                            sendSampleNum = 0;
                                            dataReadSize = readSampleNum;
                                            break;
                                        }
                                    }
                                    //競合の保険　(1サンプル以下のデータは不採用）
                                    viewTimeSecs_bef = gBMMemoryFrameSampleData.ulTimeSecs;
                                    viewTimeNSecs_bef = gBMMemoryFrameSampleData.ulTimeNSecs;
                                    // Appends the chunk's bytes at readSampleNum *
                                    // OneSampleDataSize, so the thumbnail buffer holds the samples
                                    // in read order with no gaps.
                                    Array.Copy(gBMMemoryFrameSampleData.dVal, 0, ViewModel.FooterThumbnail.SampleDataBuffer,
                                        readSampleNum * memSampleDataSize, sendSampleNum * memSampleDataSize);
                                    readSampleNum += sendSampleNum;
                                }
                                else
                                { //SSD,プリンタ表示　OverView(75%)と重複起動しないように排他する
                                    // While the chart read is busy, the thumbnail read gives way.
                                    // Setting Reserved makes the later check skip completion, and
                                    // the next tick starts the thumbnail read again from its first
                                    // chunk.
                                    readMemRecDataStatus = ReadMemDataStatusEnum.Reserved;
                                    break;
                                }
                            }

                            // Only a read that was neither dropped nor deferred is published.
                            // ReadMemSampleNum then holds dataReadSize, which after a timeout
                            // equals the samples actually read.
                            if (readMemRecDataStatus == ReadMemDataStatusEnum.InProgress)
                            {
                                readMemRecDataStatus = ReadMemDataStatusEnum.Suspended; //SV75
                                ViewModel.ReadMemSampleNum = dataReadSize;

                                ViewModel.ReadMemStatusForThumbnail = Omniace.UserControls.UctlYt.ReadMemDataStatusEnum.Suspended;
                            }
                        }
                    }
                }
            }
            finally
            {
                readMemTimer.Start();
            }
        }

        /// <summary>
        /// Only a change of the footer thumbnail's Scale is handled. The thumbnail range depends on
        /// Scale (see the read size above), so it has to be worked out again.
        /// </summary>
        private void FooterThnumbnail_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ViewModel.FooterThumbnail.Scale):
                    // Assigning RecMemViewSamplePos its own value runs its setter again with the
                    // unchanged position, so whatever follows a position change also follows the
                    // new Scale.
                    RecMemViewSamplePos = RecMemViewSamplePos;
                    break;
            }
        }

        /// <summary>
        /// ビューモデルからリクエスト 波形カーソルの中心まで
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewModel_RequestYTCursorMoveToCursor(Object sender, EventArgs e)
        {
            // Moving the view to a cursor is allowed only while paused; a live view keeps
            // scrolling on its own.
            if (ViewModel.PauseChecked == false)
            {
                return;
            }

            long currentSamplePos = 0;
            YTCursorManager cm;
            // Replay works on CursorManagerReplay and the RA3100ForSaisei data. Record and other
            // states use CursorManagerMonitor with RA3100.
            if (ViewModel.GUIDisplayState == ViewModels.MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                cm = CursorManagerReplay;
                {
                    var printerRecordParameter = ViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter
                        .PrinterRecordParameter;
                    var sSDRecordParameter =
                        ViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter;
                    var memoryRecordParameter = ViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter
                        .MemRecordParameter;

                    var printerRecordStatus =
                        ViewModel.MainControl.RA3100ForSaisei.RA3100Status.PrinterRecordStatus;
                    var sSDRecordStatus = ViewModel.MainControl.RA3100ForSaisei.RA3100Status.SSDRecordStatus;
                    var memoryRecordStatus =
                        ViewModel.MainControl.RA3100ForSaisei.RA3100Status.MemoryRecordStatus;
                    var memoryBlocks = ViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus;

                    // A and B take that cursor's sample position. AB leaves without change. None
                    // falls through with position 0.
                    switch (cm.MoveMode)
                    {
                        case YTCursorManager.CursorMoveMode.A:
                            currentSamplePos = cm.CursorA.SamplePos;
                            goto case YTCursorManager.CursorMoveMode.None;

                        case YTCursorManager.CursorMoveMode.B:
                            currentSamplePos = cm.CursorB.SamplePos;
                            goto case YTCursorManager.CursorMoveMode.None;

                        case YTCursorManager.CursorMoveMode.AB:
                            return;

                        case YTCursorManager.CursorMoveMode.None:

                            //ビュー領域のサンプルデータ(始点)を作る
                            var matrx = moveMx * preMx * currentMx;
                            // (H/2 - M31) / M11 maps the screen centre back to a chart point. H
                            // minus that is the distance from the centre to the view's right edge,
                            // and DisplayRateX_Den turns it into samples. Example: H 1000, M11 2,
                            // M31 -500, Den 1, cursor 3000 gives 3000 + (1000 - 500) = 3500.
                            long startSamplePos = currentSamplePos + (Constant.YTChartHztPoint -
                                                                      (long) ((Constant.YTChartHztPoint / 2 -
                                                                               matrx.M31) /
                                                                              matrx.M11)) * ViewModel.DisplayRateX_Den;

                            //最大値
                            long totalSamplingCount = 0;
                            // The newest sample count of the selected record type is the upper
                            // limit for the view's right edge.
                            switch (ViewModel.SelectedRecordType)
                            {
                                case ViewModels.MainPageViewModel.RecordType.Printer:
                                    totalSamplingCount = ViewModel.ThumbnailPrtCurrentSamplingCount;
                                    break;
                                case ViewModels.MainPageViewModel.RecordType.SSD:
                                    totalSamplingCount = ViewModel.ThumbnailSSDCurrentSamplingCount;
                                    break;
                                case ViewModels.MainPageViewModel.RecordType.Memory:
                                    totalSamplingCount = ViewModel.ThumbnailMemCurrentSamplingCount;
                                    break;
                            }

                            // A right edge below one view width would put the left edge before
                            // sample 0. The view is pinned to the start, and the pan offsets are
                            // cleared.
                            if (startSamplePos < Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den)
                            {
                                preMx.M31 = 0f;
                                moveMx.M31 = 0;
                                startSamplePos = Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den;
                            }
                            else if (startSamplePos >= totalSamplingCount)
                            {
                                // A right edge past the newest sample is pinned to it. Pan offsets
                                // are then worked out so that the cursor keeps its place on screen
                                // relative to the data end.
                                startSamplePos = totalSamplingCount;
                                
                                //マトリックスの修正
                                var ddd = (Constant.YTChartHztPoint - ((totalSamplingCount - currentSamplePos)
                                    / ViewModel.DisplayRateX_Den) - Constant.YTChartHztPoint / 2 / matrx.M11) * matrx.M11;
                                // ddd is the pan needed to put the data end, (total - cursor)/Den
                                // points after the cursor, at the right screen place under scale
                                // M11.
                                preMx.M31 = -ddd;
                                // The pan can go no further left than -(H * M11 - H): the scaled
                                // width minus the visible width. This keeps the zoomed chart from
                                // scrolling past its right end.
                                preMx.M31 = Math.Max(preMx.M31, -(Constant.YTChartHztPoint*matrx.M11-Constant.YTChartHztPoint));
                                moveMx.M31 = 0f;
                            }
                            // The resulting right-edge sample is stored as the view position of
                            // the selected record type, which the thumbnail view uses.
                            switch (ViewModel.SelectedRecordType)
                            {
                                case ViewModels.MainPageViewModel.RecordType.Printer:
                                    ViewModel.ThumbnailPrtViewSamplingCount = startSamplePos;
                                    break;
                                case ViewModels.MainPageViewModel.RecordType.SSD:
                                    ViewModel.ThumbnailSSDViewSamplingCount = startSamplePos;
                                    break;
                                case ViewModels.MainPageViewModel.RecordType.Memory:
                                    ViewModel.ThumbnailMemViewSamplingCount = startSamplePos;
                                    break;
                            }
                            break;

                        default:
                            return;
                    }

                }
            }
            else if (ViewModel.GUIDisplayState == ViewModels.MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                // Record with the Window preset and an active SSD record: the view is moved only
                // by changing the pan, without clamping or setting a thumbnail position.
                if (ViewModel.MainControl.RA3100.RA3100RecordParameter
                    .ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window)
                    &&
                    ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.RecordActive != 0)
                {
                    cm = CursorManagerMonitor;
                    switch (cm.MoveMode)
                    {
                        case YTCursorManager.CursorMoveMode.A:
                            currentSamplePos = cm.CursorA.SamplePos;
                            goto case YTCursorManager.CursorMoveMode.None;

                        case YTCursorManager.CursorMoveMode.B:
                            currentSamplePos = cm.CursorB.SamplePos;
                            goto case YTCursorManager.CursorMoveMode.None;

                        case YTCursorManager.CursorMoveMode.AB:
                            return;

                        case YTCursorManager.CursorMoveMode.None:
                            // When the SSD SamplingTime value is 12 or less, the cursor position
                            // is taken relative to CursorManagerMonitor.MinSamplePos first.
                            if ((uint) ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter
                                    .SamplingTime.Value <= 12)
                            {
                                currentSamplePos -= CursorManagerMonitor.MinSamplePos;
                            }
                            var cMm = moveMx * preMx * currentMx;
                            // x is the part of M31 left after whole steps of M11, kept so the new
                            // pan holds the same sub-point offset. Example: M31 -1005, M11 2 gives
                            // -1005 - (-502 * 2) = -1.
                            var x = cMm.M31 - (int)(cMm.M31 / cMm.M11) * cMm.M11;
                            // cP is the pan that puts the cursor point at the screen centre.
                            // Example: cursor 300, M11 2, H 1000 gives -(600 - 500) = -100, so
                            // with x = -1 the pan is -101.
                            var cP = -(float)((double)(currentSamplePos) * cMm.M11 - Constant.YTChartHztPoint / 2);

                            preMx.M31 = (cP + x);
                            moveMx.M31 = 0;

                            break;

                        default:
                            return;
                    }
                }
                else
                {
                    // Record without that SSD window works like Replay but on CursorManagerMonitor
                    // and RA3100 data.
                    cm = CursorManagerMonitor;
                    var printerRecordParameter = ViewModel.MainControl.RA3100.RA3100RecordParameter
                        .PrinterRecordParameter;
                    var sSDRecordParameter =
                        ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter;
                    var memoryRecordParameter = ViewModel.MainControl.RA3100.RA3100RecordParameter
                        .MemRecordParameter;

                    var printerRecordStatus =
                        ViewModel.MainControl.RA3100.RA3100Status.PrinterRecordStatus;
                    var sSDRecordStatus = ViewModel.MainControl.RA3100.RA3100Status.SSDRecordStatus;
                    var memoryRecordStatus =
                        ViewModel.MainControl.RA3100.RA3100Status.MemoryRecordStatus;
                    var memoryBlocks = ViewModel.MainControl.RA3100.RA3100MemStatus;

                    switch (cm.MoveMode)
                    {
                        case YTCursorManager.CursorMoveMode.A:
                            currentSamplePos = cm.CursorA.SamplePos;
                            goto case YTCursorManager.CursorMoveMode.None;

                        case YTCursorManager.CursorMoveMode.B:
                            currentSamplePos = cm.CursorB.SamplePos;
                            goto case YTCursorManager.CursorMoveMode.None;

                        case YTCursorManager.CursorMoveMode.AB:
                            return;

                        case YTCursorManager.CursorMoveMode.None:

                            //ビュー領域のサンプルデータ(始点)を作る
                            var matrx = moveMx * preMx * currentMx;
                            // Unlike Replay, this branch does not multiply by DisplayRateX_Den:
                            // the distances and limits below stay in chart points.
                            var startSample = currentSamplePos -
                                              (long) ((Constant.YTChartHztPoint / 2 - matrx.M31) / matrx.M11) +
                                              Constant.YTChartHztPoint;

                            //最大値
                            long totalSamplingCount = 0;
                            switch (ViewModel.SelectedRecordType)
                            {
                                case ViewModels.MainPageViewModel.RecordType.Printer:
                                    totalSamplingCount = ViewModel.ThumbnailPrtCurrentSamplingCount;
                                    break;
                                case ViewModels.MainPageViewModel.RecordType.SSD:
                                    totalSamplingCount = ViewModel.ThumbnailSSDCurrentSamplingCount;
                                    break;
                                case ViewModels.MainPageViewModel.RecordType.Memory:
                                    totalSamplingCount = ViewModel.ThumbnailMemCurrentSamplingCount;
                                    break;
                            }

                            // Same clamping as Replay, with the lower limit at one view width in
                            // points (H) instead of H * DisplayRateX_Den.
                            if (startSample < Constant.YTChartHztPoint)
                            {
                                preMx.M31 = 0f;
                                moveMx.M31 = 0;
                                startSample = Constant.YTChartHztPoint;
                            }
                            else if (startSample >= totalSamplingCount)
                            {
                                startSample = totalSamplingCount;
                                //マトリックスの修正
                                var ddd = (Constant.YTChartHztPoint - (totalSamplingCount - currentSamplePos)
                                    - Constant.YTChartHztPoint / 2 / matrx.M11) * matrx.M11;
                                // As in Replay, but (total - cursor) is used without dividing by
                                // DisplayRateX_Den.
                                preMx.M31 = -ddd;
                                preMx.M31 = Math.Max(preMx.M31, -(Constant.YTChartHztPoint*matrx.M11 - Constant.YTChartHztPoint));
                                moveMx.M31 = 0;
                            }
                            switch (ViewModel.SelectedRecordType)
                            {
                                case ViewModels.MainPageViewModel.RecordType.Printer:
                                    ViewModel.ThumbnailPrtViewSamplingCount = startSample;
                                    break;
                                case ViewModels.MainPageViewModel.RecordType.SSD:
                                    ViewModel.ThumbnailSSDViewSamplingCount = startSample;
                                    break;
                                case ViewModels.MainPageViewModel.RecordType.Memory:
                                    ViewModel.ThumbnailMemViewSamplingCount = startSample;
                                    break;
                            }
                            break;

                        default:
                            return;
                    }

                }
            }
            else
            {
                // States other than Replay and Record centre the cursor through the pan only,
                // measured from the view held at pause.
                cm = CursorManagerMonitor;
                {
                    var printerRecordParameter = ViewModel.MainControl.RA3100.RA3100RecordParameter
                        .PrinterRecordParameter;
                    var sSDRecordParameter =
                        ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter;
                    var memoryRecordParameter = ViewModel.MainControl.RA3100.RA3100RecordParameter
                        .MemRecordParameter;

                    var printerRecordStatus =
                        ViewModel.MainControl.RA3100.RA3100Status.PrinterRecordStatus;
                    var sSDRecordStatus = ViewModel.MainControl.RA3100.RA3100Status.SSDRecordStatus;
                    var memoryRecordStatus =
                        ViewModel.MainControl.RA3100.RA3100Status.MemoryRecordStatus;
                    var memoryBlocks = ViewModel.MainControl.RA3100.RA3100MemStatus;

                    //pauseViewSampleCountは停止時の
                    //最新視野

                    long pauseViewSampleCount = 0;
                    // The read count saved at pause for the selected record type marks the right
                    // edge of the frozen view.
                    switch (ViewModel.SelectedRecordType)
                    {
                        case ViewModels.MainPageViewModel.RecordType.Printer:
                            pauseViewSampleCount = pausePrtReadCnt;
                            break;
                        case ViewModels.MainPageViewModel.RecordType.SSD:
                            pauseViewSampleCount = pauseSsdReadCnt;
                            break;
                        case ViewModels.MainPageViewModel.RecordType.Memory:
                            pauseViewSampleCount = pauseMemReadCnt;
                            break;
                    }

                    switch (cm.MoveMode)
                    {
                        case YTCursorManager.CursorMoveMode.A:
                            // Converts the cursor's sample position to a chart point of the frozen
                            // view: a cursor at pause count - H maps to point 0, the left edge.
                            currentSamplePos = cm.CursorA.SamplePos
                                + Constant.YTChartHztPoint
                                - pauseViewSampleCount;
                            goto case YTCursorManager.CursorMoveMode.None;

                        case YTCursorManager.CursorMoveMode.B:
                            currentSamplePos = cm.CursorB.SamplePos
                                + Constant.YTChartHztPoint
                                - pauseViewSampleCount;
                            goto case YTCursorManager.CursorMoveMode.None;

                        case YTCursorManager.CursorMoveMode.AB:
                            return;

                        case YTCursorManager.CursorMoveMode.None:
                            // Same centring as the Window/SSD case above: cP puts the point at the
                            // screen centre, and x keeps the sub-point remainder of the old pan.
                            var cMm = moveMx * preMx * currentMx;
                            var x = cMm.M31 - (int)(cMm.M31 / cMm.M11) * cMm.M11;
                            var cP = -(float)((double)(currentSamplePos) * cMm.M11 - Constant.YTChartHztPoint / 2);

                            preMx.M31 = (cP + x);
                            moveMx.M31 = 0;

                            break;

                        default:
                            return;
                    }
                }
            }

            //カーソルがMoveの際に要求があった場合は、ジョグダイヤルの処理を微調整
            cm.AddJogdialRotationEvent(ViewModel);

            //波形はRawをリード
            pauseDrawInitFlgReplay = true;
        }

        /// <summary>
        /// 視野の中心に波形カーソルを移動する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewModel_RequestYTCursorCenter(Object sender, EventArgs e)
        {
            // Cursors are moved to the view centre only while paused.
            if (ViewModel.PauseChecked == false)
            {
                return;
            }

            YTCursorManager cm;
            long maxSampleNum = 0;
            // maxSampleNum is treated below as the sample at the view's right edge; which counter
            // gives it depends on the state and the record type.
            if (ViewModel.GUIDisplayState == ViewModels.MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                cm = CursorManagerReplay;
                switch (ViewModel.SelectedRecordType)
                {
                    case ViewModels.MainPageViewModel.RecordType.Printer:
                        maxSampleNum = prtViewSamplePosReplay;
                        break;
                    case ViewModels.MainPageViewModel.RecordType.SSD:
                        maxSampleNum = ssdViewSamplePosReplay;
                        break;
                    case ViewModels.MainPageViewModel.RecordType.Memory:
                        maxSampleNum = memViewSamplePosReplay;
                        break;
                }
            }
            else if (ViewModel.GUIDisplayState == ViewModels.MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                cm = CursorManagerMonitor;
                switch (ViewModel.SelectedRecordType)
                {
                    case ViewModels.MainPageViewModel.RecordType.Printer:
                        maxSampleNum = prtViewSamplePos;
                        break;
                    case ViewModels.MainPageViewModel.RecordType.SSD:
                        // Under the Window preset with an active SSD record and a SamplingTime
                        // value above 12, the paused SSD read count is the right edge.
                        if (ViewModel.MainControl.RA3100.RA3100RecordParameter
                            .ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window)
                            &&
                            ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.RecordActive != 0
                            &&
                            (uint) ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime
                                .Value > 12)
                        {
                            maxSampleNum = pauseSsdReadCnt;
                        }
                        else
                        {
                            maxSampleNum = ssdViewSamplePos;
                        }
                        break;
                    case ViewModels.MainPageViewModel.RecordType.Memory:
                        maxSampleNum = RecMemViewSamplePos;
                        break;
                }
            }
            else
            {
                cm = CursorManagerMonitor;
                // In other states, one past the manager's largest cursor position is used as the
                // right edge.
                maxSampleNum = cm.MaxSamplePos + 1;
            }

            //マトリックスの修正
            var matrx = moveMx * preMx * currentMx;
            // Samples from the view's left edge to the screen centre. Example: H 1000, M31 0, M11
            // 2, Den 1 gives 250.
            var view_sample = (long) ((Constant.YTChartHztPoint / 2 - matrx.M31) / matrx.M11) * ViewModel.DisplayRateX_Den;

            switch (cm.MoveMode)
            {
                case YTCursorManager.CursorMoveMode.A:
                    // Left edge (right edge minus H * Den samples) plus view_sample gives the
                    // centre sample; results below 0 are raised to 0.
                    cm.CursorA.SamplePos = Math.Max(maxSampleNum - Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den
                                                                 + view_sample, 0);
                    break;

                case YTCursorManager.CursorMoveMode.B:
                    cm.CursorB.SamplePos = Math.Max(maxSampleNum - Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den
                                                                 + view_sample, 0);
                    break;

                case YTCursorManager.CursorMoveMode.AB:
                    // tmpA and tmpB are the offsets from the pair's midpoint, so the pair moves as
                    // one. Example: A 100, B 300, pos 1000 gives A 900, B 1100. Integer halving
                    // keeps the span: A 100, B 301 gives 900 and 1101.
                    var tmpA = (cm.CursorA.SamplePos + cm.CursorB.SamplePos) / 2 - cm.CursorA.SamplePos;
                    var tmpB = (cm.CursorA.SamplePos + cm.CursorB.SamplePos) / 2 - cm.CursorB.SamplePos;

                    long pos = maxSampleNum - Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den
                                            + view_sample;
                    // The span is saved so each clamp below can move the other cursor with it.
                    long dwErase = cm.CursorB.SamplePos - cm.CursorA.SamplePos;
                    cm.CursorA.SamplePos = pos - tmpA;
                    cm.CursorB.SamplePos = pos - tmpB;
                    // Each bound moves both cursors and keeps the span. The checks run in order (A
                    // min, B min, A max, B max), so if the span is wider than the allowed range
                    // the last check to fire sets the result.
                    if (cm.CursorA.SamplePos < cm.MinSamplePos)
                    {
                        cm.CursorA.SamplePos = cm.MinSamplePos;
                        cm.CursorB.SamplePos = cm.CursorA.SamplePos + dwErase;
                    }
                    if (cm.CursorB.SamplePos < cm.MinSamplePos)
                    {
                        cm.CursorB.SamplePos = cm.MinSamplePos;
                        cm.CursorA.SamplePos = cm.CursorB.SamplePos - dwErase;
                    }
                    if (cm.CursorA.SamplePos > cm.MaxSamplePos)
                    {
                        cm.CursorA.SamplePos = cm.MaxSamplePos;
                        cm.CursorB.SamplePos = cm.CursorA.SamplePos + dwErase;
                    }
                    if (cm.CursorB.SamplePos > cm.MaxSamplePos)
                    {
                        cm.CursorB.SamplePos = cm.MaxSamplePos;
                        cm.CursorA.SamplePos = cm.CursorB.SamplePos - dwErase;
                    }

                    break;

                case YTCursorManager.CursorMoveMode.None:
                    break;
            }

            // Hands jog dial input to this manager after the move; None also gets here and changes
            // no cursor.
            cm.AddJogdialRotationEvent(ViewModel);
            // Marks the cursor values for recalculation in the manager.
            cm.ReqRecalclationFlg = true;
        }

        /// <summary>
        /// Maps view-model property changes to view work. Several cases share a handler through
        /// stacked case labels.
        /// </summary>
        private void ViewModel_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ViewModel.MemoryBlockViewNo):
                    UpdateMemoryRecordView();
                    break;
                case nameof(ViewModel.VisibilityFotterThumbnail):
                    // Thumbnail visibility matters only in Replay and Record; reassigning the
                    // position runs its setter again, as for a Scale change.
                    if (ViewModel.GUIDisplayState == ViewModels.MainPageViewModel.GUIDisplayStateEnum.Replay || ViewModel.GUIDisplayState == ViewModels.MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        RecMemViewSamplePos = RecMemViewSamplePos;
                    }
                    break;
                case nameof(ViewModel.VisibilityFotterCursor):
                case nameof(ViewModel.YTXAxisNotation):
                    // Cursor values are recalculated only while cursors are shown. Other states
                    // only set the flag.
                    if (ViewModel.VisibilityFotterCursor == Visibility.Visible)
                    {
                        if (ViewModel.GUIDisplayState == ViewModels.MainPageViewModel.GUIDisplayStateEnum.Replay)
                        {
                            CursorManagerReplay.RequestReCulc();
                        }
                        else if (ViewModel.GUIDisplayState == ViewModels.MainPageViewModel.GUIDisplayStateEnum.Record)
                        {
                            CursorManagerMonitor.RequestReCulc();
                        }
                        else
                        {
                            CursorManagerMonitor.ReqRecalclationFlg = true;
                        }
                    }

                    // Jog dial input goes to one manager at a time. In Replay the monitor manager
                    // is detached; otherwise the replay manager is. The active one is attached
                    // only when cursors and the YT view are shown and pauseButton is set.
                    if (ViewModel.GUIDisplayState == ViewModels.MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        if (CursorManagerMonitor != null)
                        {
                            if (CursorManagerMonitor.JogdialEnable)
                            {
                                CursorManagerMonitor.RemoveJogdialRotationEvent(ViewModel);
                            }
                        }

                        if (ViewModel.VisibilityFotterCursor == Visibility.Visible
                           && ViewModel.VisibilityYT == Visibility.Visible && pauseButton)
                        {
                            if (CursorManagerReplay != null)
                            {
                                if (!CursorManagerReplay.JogdialEnable)
                                {
                                    CursorManagerReplay.AddJogdialRotationEvent(ViewModel);
                                }
                            }
                        }
                        else
                        {
                            if (CursorManagerReplay != null)
                            {
                                if (CursorManagerReplay.JogdialEnable)
                                {
                                    CursorManagerReplay.RemoveJogdialRotationEvent(ViewModel);
                                }
                            }
                        }

                        // Records the active manager's move mode in preCursorButton after each
                        // visibility or axis notation change.
                        if (CursorManagerReplay != null)
                        {
                            preCursorButton = CursorManagerReplay.MoveMode;
                        }
                    }
                    else
                    {
                        if (CursorManagerReplay != null)
                        {
                            if (CursorManagerReplay.JogdialEnable)
                            {
                                CursorManagerReplay.RemoveJogdialRotationEvent(ViewModel);
                            }
                        }

                        if (ViewModel.VisibilityFotterCursor == Visibility.Visible
                           && ViewModel.VisibilityYT == Visibility.Visible && pauseButton)
                        {
                            if (CursorManagerMonitor != null)
                            {
                                if (!CursorManagerMonitor.JogdialEnable)
                                {
                                    CursorManagerMonitor.AddJogdialRotationEvent(ViewModel);
                                }
                            }
                        }
                        else
                        {
                            if (CursorManagerMonitor != null)
                            {
                                if (CursorManagerMonitor.JogdialEnable)
                                {
                                    CursorManagerMonitor.RemoveJogdialRotationEvent(ViewModel);
                                }
                            }
                        }

                        if (CursorManagerMonitor != null)
                        {
                            preCursorButton = CursorManagerMonitor.MoveMode;
                        }
                    }
                    break;
                    //波形表示ON/OFF後のセットアップ

                case nameof(ViewModel.ChBtnChecked):
                case nameof(ViewModel.ChPivotIndex):
                case nameof(ViewModel.SelectedSheetNumber):
                case nameof(ViewModel.VisibilityTabCh):
                case nameof(ViewModel.VisibilityTabDegital):
                case nameof(ViewModel.VisibilityTabTrg):
                case nameof(ViewModel.TrgPivotIndex):
                case nameof(ViewModel.TrgMemoryChVisibility):
                case nameof(ViewModel.ToolsPivotIndex):
                case nameof(ViewModel.VisibilityTabTools):
                    // Channel, sheet, tab and tool selection changes can change which slot and
                    // channel the Y axis follows, so they are read again before the chart is
                    // redrawn.
                    GetYAxsisSlotNoChNo();
                    ChartReDrawFlg = true;
                    break;
                    
                case nameof(ViewModel.PauseChecked):
                case nameof(ViewModel.SettingBtnChecked):

                    // Pause or settings changes affect the manager of the current state: replay in
                    // Replay, monitor otherwise.
                    YTCursorManager targetCm;
                    if (ViewModel.GUIDisplayState == ViewModels.MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        targetCm = CursorManagerReplay;
                    }
                    else
                    {
                        targetCm = CursorManagerMonitor;
                    }

                    if (targetCm != null)
                    {
                        //ビュー系のパラメータ変更にて自動起動解除
                        if (ViewModel.PauseChecked && ViewModel.VisibilityFotterCursor == Visibility.Visible
                           && ViewModel.VisibilityYT == Visibility.Visible && !ViewModel.SettingBtnChecked)
                        {
                            // The JogdialEnable checks keep a manager from being attached twice or
                            // detached when not attached.
                            if (!targetCm.JogdialEnable)
                            {
                                targetCm.AddJogdialRotationEvent(ViewModel);
                            }
                        }
                        else
                        {
                            if (targetCm.JogdialEnable)
                            {
                                targetCm.RemoveJogdialRotationEvent(ViewModel);
                            }
                        }
                    }
                    break;
                case nameof(ViewModel.YTGridColor):
                case nameof(ViewModel.YTGridAuxiliaryLineEnable):
                    // The old brush is disposed before it is replaced, so a colour or
                    // auxiliary-line change doesn't leave the previous brush alive.
                    gridLineBrush?.Dispose();
                    gridLineBrush = new CanvasSolidColorBrush(brushResource, ViewModel.YTGridColor);
                    // The grid is redrawn into ytGridEnableCanvas at its full bounds while holding
                    // the lock on that canvas, which excludes any other code that locks the same
                    // object.
                    lock (ytGridEnableCanvas)
                    {
                        DrawGrid(ytGridEnableCanvas, 0, 0, (int)ytGridEnableCanvas.Bounds.Width, (int)ytGridEnableCanvas.Bounds.Height, ViewModel.GraphSetting);
                    }
                    ChartReDrawFlg = true;
                    break;
            }
        }

        /// <summary>
        /// Trigger setting changes that can move the Y-axis source (slot, channel, logic channel,
        /// active) re-read the axis assignment and request a redraw.
        /// </summary>
        private void Trigger_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // The cases are plain strings, so they match only when the sender raises exactly
                // these names; a renamed property would no longer reach this handler.
                case "AnalogSolot":
                case "AnalogChannel":
                case "LogicChannel":
                case "Active":
                    GetYAxsisSlotNoChNo();
                    ChartReDrawFlg = true;
                    break;

            }
        }

        /// <summary>
        /// Any change to the selected-channel collection re-reads the axis assignment and redraws.
        /// The change type is not checked, so add, remove and reset are all handled alike.
        /// </summary>
        private void SideMenuChSelectedChannel_CollectionChanged(Object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            GetYAxsisSlotNoChNo();
            ChartReDrawFlg = true;
        }
    }
}
