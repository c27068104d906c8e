/*
 * Keeps the YT chart's memory-record view, cursors and thumbnail counters in step with the live
 * recorder (RA3100) and the replay recorder (RA3100ForSaisei), and resets the chart canvases
 * before monitoring starts. When replay data finishes loading, the handler sets cursor ranges and
 * thumbnail counts, rebuilds the record readers, and then calls UpdateMemoryRecordView to centre
 * the memory view on the selected block's pre-trigger point. Thumbnail and cursor events only copy
 * positions into fields and raise flags such as pauseDrawInitFlg, pauseDrawInitFlgReplay or a
 * cursor recalculation request; they do not draw. Canvas clearing runs under renderLock, and the
 * three chart targets are cleared together there.
 */
using System;
using System.Linq;
using System.Numerics;
using System.Runtime.InteropServices;
using UwpGBM;
using Windows.Foundation;
using Windows.Graphics.DirectX;
using Windows.Graphics.Display;
using Windows.System;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using static Omniace.Models.Constant;
using static Omniace.ViewModels.MainPageViewModel;
using Canvas = Microsoft.Graphics.Canvas.UI.Xaml.CanvasControl;
using ICanvasImage = Microsoft.Graphics.Canvas.ICanvasImage;
using CanvasCommandList = Microsoft.Graphics.Canvas.CanvasCommandList;
using CanvasBitmap = Microsoft.Graphics.Canvas.CanvasBitmap;
using Microsoft.Graphics.Canvas;
using CanvasRenderTarget = Microsoft.Graphics.Canvas.CanvasRenderTarget;
using Omniace.Models;
using Omniace.ViewModels;

// ユーザー コントロールのアイテム テンプレートについては、http://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    /// <summary>
    /// このページは単独で使用することも、Frame 内部で使用することもできます。
    /// </summary>
    public sealed partial class UctlYt : UserControl
    {
        /// <summary>
        /// Places the memory-record view window on the selected memory block, for the live recorder
        /// in Record state or the replay recorder when the replay button is checked. In both cases
        /// the window end is pre-trigger size plus half the chart width, clamped to the block, and
        /// the cursor manager's memory range and the thumbnail counters are updated to match. In
        /// any other state nothing happens.
        /// </summary>
        private void UpdateMemoryRecordView()
        {
            MemRecordParameter memRecParam;
            RA3100MemStatus memStatus;

            // Record state always ends by setting memBlockUpdateFlg and returning, so the replay
            // branch below is never reached while recording.
            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
            {
                // MemoryBlockViewNo is 1-based; 0 means no block is selected, and then only the
                // flag below is set.
                if (ViewModel.MemoryBlockViewNo > 0)
                {
                    memStatus = ViewModel.MainControl.RA3100.RA3100MemStatus;
                    memRecParam = ViewModel.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter;

                    var block = memStatus.MemoryRecordBlocks[ViewModel.MemoryBlockViewNo - 1];

                    if (ViewModel.PauseChecked)
                    {
                        // While paused on a memory record, the working current/previous/move
                        // transforms are pointed at the memory-specific matrices, so later pans
                        // and zooms act on the memory chart's state.
                        if (ViewModel.SelectedRecordType == RecordType.Memory)
                        {
                            currentMx = memCurrentMx;
                            preMx = memPreMx;
                            moveMx = memMoveMx;
                        }

                        // Puts the pre-trigger point half a chart width before pos. With
                        // YTChartHztPoint = 1000 and PreTriggerBlockSize = 2000, pos = 2500, so
                        // the trigger sits mid-window.
                        int pos = (int)block.PreTriggerBlockSize + YTChartHztPoint / 2;
                        // Near the start (for example pre-trigger 300 < 500) the window is pinned
                        // to begin at sample 0, giving pos = 1000. Near the end (block of 10000
                        // with pre-trigger 9800 leaves 200 < 500) pos becomes the last sample,
                        // 9999.
                        if (block.PreTriggerBlockSize < YTChartHztPoint / 2)
                        {
                            pos = YTChartHztPoint;
                        }
                        else if (memRecParam.GetBlockSampleSize() - block.PreTriggerBlockSize < YTChartHztPoint / 2)
                        {
                            pos = (int)(memRecParam.GetBlockSampleSize() - 1);
                        }
                        // The same position goes to both the record-side property and the
                        // memViewSamplePos field.
                        RecMemViewSamplePos = pos;
                        memViewSamplePos = pos;
                    } else {
                        // When not paused the position is left as it is, with only a reassignment
                        // of its current value.
                        RecMemViewSamplePos = RecMemViewSamplePos;
                    }
                    // The last valid sample index is block size minus one, which bounds the memory
                    // cursors before the recalculation request.
                    CursorManagerMonitor.MemoryMaxSamplePos = memRecParam.GetBlockSampleSize() - 1;
                    CursorManagerMonitor.RequestReCulc();
                    // The thumbnail counters are posted to the UI thread without awaiting, so they
                    // change after this method has returned.
                    this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        ViewModel.ThumbnailMemWholeSamplingCount = memRecParam.GetBlockSampleSize();
                        ViewModel.ThumbnailMemCurrentSamplingCount = memRecParam.GetBlockSampleSize() - 1;
                    });
                }
                // Set even when no block is selected (MemoryBlockViewNo is 0).
                memBlockUpdateFlg = true;
                return;
            }
            else if (ViewModel.SaiseiBtnChecked)
            {
                // A replay needs a loaded record folder and its record parameters; without them no
                // block or cursor state can be computed, so the method returns before touching any
                // fields.
                if (ViewModel.MainControl.RA3100ForSaisei.RecordDataFolderName == null)
                {
                    return;
                }
                if (ViewModel.MainControl.RA3100ForSaisei.RecordDataFolderName == string.Empty)
                {
                    return;
                }
                if (ViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter == null)
                {
                    return;
                }

                memStatus = ViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus;
                memRecParam = ViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter;
                // In replay the memory chart uses its own replay matrices, kept apart from the
                // live ones so switching modes does not mix transforms.
                if (ViewModel.SelectedRecordType == RecordType.Memory)
                {
                    currentMx = memCurrentMxReplay;
                    preMx = memPreMxReplay;
                    moveMx = memMoveMxReplay;

                }

                memStatus = ViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus;
                // Unlike Record state, replay falls back to block 1 when no block is selected, so
                // a loaded record always shows a memory block.
                int memBlockNo = 0;
                if (ViewModel.MemoryBlockViewNo > 0)
                {
                    memBlockNo = ViewModel.MemoryBlockViewNo;
                }
                else
                {
                    memBlockNo = 1;
                }
                MemoryRecordBlock block = memStatus.MemoryRecordBlocks[memBlockNo - 1];

                // Same centring as the live case, but clamped on p itself. With YTChartHztPoint =
                // 1000 and pre-trigger 100, p = 600 and is raised to 1000.
                long p = block.PreTriggerBlockSize + YTChartHztPoint / 2;
                if (p < YTChartHztPoint)
                {
                    p = YTChartHztPoint;
                }
                // The upper clamp runs second and wins. For a block of 800 samples, p = 1000
                // becomes 799, so a short block is shown from its last sample.
                if (p >= block.RecordDataSampleNum)
                {
                    p = block.RecordDataSampleNum - 1;
                }
                memViewSamplePosReplay = p;

                // SetRecordType receives the current pause state together with the record type,
                // and the range is set before the recalculation request so the request uses the
                // new maximum.
                CursorManagerReplay.MemoryMaxSamplePos = block.RecordDataSampleNum - 1;
                CursorManagerReplay.SetRecordType(ViewModel.SelectedRecordType, ViewModel.PauseChecked);
                CursorManagerReplay.RequestReCulc();


                // Replay always restarts at a 1:1 horizontal display rate, with index 6 selected
                // for it.
                ViewModel.DisplayRateX_Den = 1;
                ViewModel.DisplayRateX_Num = 1;
                // The lambda reads memViewSamplePosReplay when it runs on the UI thread, not when
                // it is queued.
                this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    ViewModel.ThumbnailMemWholeSamplingCount = block.RecordDataSampleNum;
                    ViewModel.ThumbnailMemCurrentSamplingCount = block.RecordDataSampleNum - 1;
                    ViewModel.ThumbnailMemViewSamplingCount = memViewSamplePosReplay;
                });

                ViewModel.DisplayRateX_Index = 6;

                // Requests a replay chart re-initialisation at the 1:1 rate just set; the third
                // argument is passed only from this call site.
                RequestInitReplayTYChart(1, 1, true);
            }
        }

        /// <summary>
        /// Handles replay record data updates. It resets the display rate to 1:1, sets cursor
        /// ranges and thumbnail counters for printer, SSD and memory records, disposes and
        /// recreates the record readers, then reruns UpdateMemoryRecordView. The KirokuEnd flag
        /// chooses between two setups, which differ mainly in the thumbnail view positions and in
        /// whether the transforms are reset.
        /// </summary>
        private void ViewModel_KirokuDataUpdated(object sender, ViewModels.MainPageViewModel.KirokuDataUpdatedEventArgs e)
        {
            RequestInitReplayTYChart(1, 1);
            ViewModel.DisplayRateX_Index = 6;

            ViewModel.DisplayRateX_Den = 1;
            ViewModel.DisplayRateX_Num = 1;

            // 記録データ読み込み完了通知からのコールのとき、カーソルの情報を記録情報から算出して反映させる
            if (e.KirokuEnd)
            {
                // Cursor data is first derived from the record file; the explicit A/B positions
                // below then set each record type's cursors to span the whole record.
                CursorManagerReplay.CulcFromRecordFile(ViewModel.MainControl.RA3100ForSaisei);
                CursorManagerReplay.PrinterCursorA.SamplePos = 0;
                // Math.Max keeps indices non-negative: a record with 0 samples gives 0 rather than
                // -1, here and in every count - 1 below.
                CursorManagerReplay.PrinterCursorB.SamplePos = Math.Max(ViewModel.MainControl.RA3100ForSaisei.PrinterSampleCount - 1,0);
                CursorManagerReplay.SSDCursorA.SamplePos = 0;
                CursorManagerReplay.SSDCursorB.SamplePos = Math.Max(ViewModel.MainControl.RA3100ForSaisei.StorageSampleCount - 1,0);
                CursorManagerReplay.SetRecordType(currentRecType, ViewModel.PauseChecked);
                CursorManagerReplay.MinSamplePos = 0;
                CursorManagerReplay.PrinterMaxSamplePos = Math.Max(ViewModel.MainControl.RA3100ForSaisei.PrinterSampleCount - 1,0);
                CursorManagerReplay.PrinterMinSamplePos = 0;
                CursorManagerReplay.SSDMaxSamplePos = Math.Max(ViewModel.MainControl.RA3100ForSaisei.StorageSampleCount - 1,0);
                CursorManagerReplay.SSDMinSamplePos = 0;

                var memStatus = ViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus;

                int memBlockNo = 0;
                if (ViewModel.MemoryBlockViewNo > 0)
                {
                    memBlockNo = ViewModel.MemoryBlockViewNo;
                }
                else
                {
                    memBlockNo = 1;
                }
                var block = memStatus.MemoryRecordBlocks[memBlockNo - 1];
                // Same window-end calculation as in UpdateMemoryRecordView: pre-trigger plus half
                // a width, at least one full width, at most the last sample. Here the last-sample
                // bound cannot go below 0.
                long p = block.PreTriggerBlockSize + YTChartHztPoint / 2;
                if (p < YTChartHztPoint)
                {
                    p = YTChartHztPoint;
                }
                if (p >= block.RecordDataSampleNum)
                {
                    p = Math.Max(block.RecordDataSampleNum - 1,0);
                }
                memViewSamplePosReplay = p;

                // Memory cursors span the whole selected block: A at 0 and B at its last sample.
                CursorManagerReplay.MemoryMaxSamplePos = Math.Max(block.RecordDataSampleNum - 1,0);
                CursorManagerReplay.MemoryMinSamplePos = 0;
                CursorManagerReplay.MemoryCursorA.SamplePos = 0;
                CursorManagerReplay.MemoryCursorB.SamplePos = Math.Max(block.RecordDataSampleNum - 1,0);
                CursorManagerReplay.SetRecordType(currentRecType, ViewModel.PauseChecked);

                // A nonzero RecordActive in the replay parameters means that record type was
                // recorded. Then whole, current and view counts all point at its last sample;
                // otherwise all three are zeroed so the thumbnail shows nothing.
                if (ViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter.RecordActive != 0)
                {
                    ViewModel.ThumbnailSSDWholeSamplingCountSaisei = Math.Max(ViewModel.MainControl.RA3100ForSaisei.StorageSampleCount - 1,0);
                    ViewModel.ThumbnailSSDCurrentSamplingCountSaisei = Math.Max(ViewModel.MainControl.RA3100ForSaisei.StorageSampleCount - 1,0);
                    ViewModel.ThumbnailSSDViewSamplingCountSaisei = Math.Max(ViewModel.MainControl.RA3100ForSaisei.StorageSampleCount - 1,0);
                }
                else
                {
                    ViewModel.ThumbnailSSDWholeSamplingCountSaisei = 0;
                    ViewModel.ThumbnailSSDCurrentSamplingCountSaisei = 0;
                    ViewModel.ThumbnailSSDViewSamplingCountSaisei = 0;
                }
                if (ViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter.RecordActive != 0)
                {
                    ViewModel.ThumbnailPrtWholeSamplingCountSaisei = Math.Max(ViewModel.MainControl.RA3100ForSaisei.PrinterSampleCount - 1,0);
                    ViewModel.ThumbnailPrtCurrentSamplingCountSaisei = Math.Max(ViewModel.MainControl.RA3100ForSaisei.PrinterSampleCount - 1,0);
                    ViewModel.ThumbnailPrtViewSamplingCountSaisei = Math.Max(ViewModel.MainControl.RA3100ForSaisei.PrinterSampleCount - 1,0);
                }
                else
                {
                    ViewModel.ThumbnailPrtWholeSamplingCountSaisei = 0;
                    ViewModel.ThumbnailPrtCurrentSamplingCountSaisei = 0;
                    ViewModel.ThumbnailPrtViewSamplingCountSaisei = 0;
                }

                // Requests a paused redraw only when the display rate denominator is 1.
                if (ViewModel.DisplayRateX_Den == 1)
                {
                    pauseDrawInitFlgReplay = true;
                }
            }
            else
            {
                // Non-final update: cursors are set as in the final case, but the SSD and printer
                // thumbnail view positions start at one chart width and all transforms are reset.
                CursorManagerReplay.CulcFromRecordFile(ViewModel.MainControl.RA3100ForSaisei);
                CursorManagerReplay.PrinterCursorA.SamplePos = 0;
                CursorManagerReplay.PrinterCursorB.SamplePos = Math.Max(ViewModel.MainControl.RA3100ForSaisei.PrinterSampleCount - 1,0);
                CursorManagerReplay.SSDCursorA.SamplePos = 0;
                CursorManagerReplay.SSDCursorB.SamplePos = Math.Max(ViewModel.MainControl.RA3100ForSaisei.StorageSampleCount - 1,0);
                CursorManagerReplay.MemoryCursorA.SamplePos = 0;
                if (ViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.MemoryRecordBlocks[0].RecordStart == MemoryRecordBlock.RecordStartStatus.RecordStart)
                {
                    CursorManagerReplay.MemoryCursorB.SamplePos = Math.Max(ViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.MemoryRecordBlocks[0].RecordDataSampleNum - 1,0);
                }
                else
                {
                    CursorManagerReplay.MemoryCursorB.SamplePos = 0;
                }
                CursorManagerReplay.MinSamplePos = 0;
                CursorManagerReplay.PrinterMaxSamplePos = Math.Max(ViewModel.MainControl.RA3100ForSaisei.PrinterSampleCount - 1,0);
                CursorManagerReplay.PrinterMinSamplePos = 0;
                CursorManagerReplay.SSDMaxSamplePos = Math.Max(ViewModel.MainControl.RA3100ForSaisei.StorageSampleCount - 1,0);
                CursorManagerReplay.SSDMinSamplePos = 0;

                var memStatus = ViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus;

                int memBlockNo = 0;
                if (ViewModel.MemoryBlockViewNo > 0)
                {
                    memBlockNo = ViewModel.MemoryBlockViewNo;
                }
                else
                {
                    memBlockNo = 1;
                }
                var block = memStatus.MemoryRecordBlocks[memBlockNo - 1];
                long p = block.PreTriggerBlockSize + YTChartHztPoint / 2;
                if (p < YTChartHztPoint)
                {
                    p = YTChartHztPoint;
                }
                if (p >= block.RecordDataSampleNum)
                {
                    p = Math.Max(block.RecordDataSampleNum - 1,0);
                }
                memViewSamplePosReplay = p;

                // Memory range and cursors are set from the selected block after the block-0
                // values above, so the selected block decides the final memory cursor B.
                CursorManagerReplay.MemoryMaxSamplePos = Math.Max(block.RecordDataSampleNum - 1,0);
                CursorManagerReplay.MemoryMinSamplePos = 0;
                CursorManagerReplay.MemoryCursorA.SamplePos = 0;
                CursorManagerReplay.MemoryCursorB.SamplePos = Math.Max(block.RecordDataSampleNum - 1,0);
                CursorManagerReplay.SetRecordType(currentRecType, ViewModel.PauseChecked);

                if (ViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter.RecordActive != 0)
                {
                    ViewModel.ThumbnailSSDWholeSamplingCountSaisei = Math.Max(ViewModel.MainControl.RA3100ForSaisei.StorageSampleCount - 1,0);
                    ViewModel.ThumbnailSSDCurrentSamplingCountSaisei = Math.Max(ViewModel.MainControl.RA3100ForSaisei.StorageSampleCount - 1,0);
                    // The view starts one chart width in, which matches a window that begins at
                    // sample 0.
                    ViewModel.ThumbnailSSDViewSamplingCountSaisei = YTChartHztPoint;
                }
                else
                {
                    ViewModel.ThumbnailSSDWholeSamplingCountSaisei = 0;
                    ViewModel.ThumbnailSSDCurrentSamplingCountSaisei = 0;
                    ViewModel.ThumbnailSSDViewSamplingCountSaisei = 0;
                }
                if (ViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter.RecordActive != 0)
                {
                    ViewModel.ThumbnailPrtWholeSamplingCountSaisei = Math.Max(ViewModel.MainControl.RA3100ForSaisei.PrinterSampleCount - 1,0);
                    ViewModel.ThumbnailPrtCurrentSamplingCountSaisei = Math.Max(ViewModel.MainControl.RA3100ForSaisei.PrinterSampleCount - 1,0);
                    ViewModel.ThumbnailPrtViewSamplingCountSaisei = YTChartHztPoint;
                }
                else
                {
                    ViewModel.ThumbnailPrtWholeSamplingCountSaisei = 0;
                    ViewModel.ThumbnailPrtCurrentSamplingCountSaisei = 0;
                    ViewModel.ThumbnailPrtViewSamplingCountSaisei = 0;
                }


                // CreateScale(1.0f) is the identity matrix, so every replay and working transform
                // returns to no pan or zoom.
                prtPreMxReplay = Matrix3x2.CreateScale(1.0f);
                prtCurrentMxReplay = Matrix3x2.CreateScale(1.0f);
                ssdPreMxReplay = Matrix3x2.CreateScale(1.0f);
                ssdCurrentMxReplay = Matrix3x2.CreateScale(1.0f);
                memPreMxReplay = Matrix3x2.CreateScale(1.0f);
                memCurrentMxReplay = Matrix3x2.CreateScale(1.0f);

                preMx = Matrix3x2.CreateScale(1.0f);
                moveMx = Matrix3x2.CreateScale(1.0f);
                currentMx = Matrix3x2.CreateScale(1.0f);
            }

            // Readers from the previous replay are released before new ones are created.
            ReplayFileDispose();

            //// 以下、記録データを読み込み開始するにあたっての初期化
            prtRecPointDataReadReplay = new RecDataPointRead(ViewModel.MainControl.RA3100ForSaisei.RA3100Status.PrinterRecordStatus.OneSampleDataSize * (YTChartHztPoint + 1), ViewModel);
            // Each reader is sized for YTChartHztPoint + 1 samples of its record type's sample
            // size; for example 8-byte samples and 1000 points give 8008.
            ssdRecPointDataReadReplay = new RecDataPointRead(ViewModel.MainControl.RA3100ForSaisei.RA3100Status.SSDRecordStatus.OneSampleDataSize * (YTChartHztPoint + 1), ViewModel);
            memRecPointDataReadReplay = new RecDataPointRead(ViewModel.MainControl.RA3100ForSaisei.RA3100Status.MemoryRecordStatus.OneSampleDataSize * (YTChartHztPoint + 1), ViewModel);
            prtYTData = new LargeDataReadFromRecordData(ViewModel);
            ssdYTData = new LargeDataReadFromRecordData(ViewModel);
            memYTData = new LargeDataReadFromRecordData(ViewModel);

            // 収録メモリのレイアウトを更新する
            UpdateMemoryRecordView();
            // Raised after UpdateMemoryRecordView so the paused replay view is redrawn from the
            // positions set above.
            pauseDrawInitFlgReplay = true;

            // Printer and SSD view positions come from the thumbnail counters set earlier in this
            // handler.
            prtViewSamplePosReplay = ViewModel.ThumbnailPrtViewSamplingCountSaisei;
            ssdViewSamplePosReplay = ViewModel.ThumbnailSSDViewSamplingCountSaisei;
        }

        /// <summary>
        /// Copies the thumbnail's view positions into the chart's view sample positions and
        /// requests a paused redraw. Replay updates the replay fields, and Monitor or Record
        /// updates the live ones.
        /// </summary>
        private void ViewModel_ThumbnailViewPointUpdateEvent(object sender, EventArgs e)
        {
            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                // 再生側のビューポイント移動
                if (ViewModel.MainControl.RA3100ForSaisei.RecordDataFolderName == null)
                {
                    return;
                }
                if (ViewModel.MainControl.RA3100ForSaisei.RecordDataFolderName == string.Empty)
                {
                    return;
                }

                // When the display is reduced (denominator above 1), cancelReducing is set from
                // the reducing value before the positions change.
                if (ViewModel.DisplayRateX_Den > 1)
                {
                    cancelReducing = reducing;
                }

                // Positions are taken as is from the replay thumbnail counters.
                ssdViewSamplePosReplay = ViewModel.ThumbnailSSDViewSamplingCountSaisei;
                prtViewSamplePosReplay = ViewModel.ThumbnailPrtViewSamplingCountSaisei;
                memViewSamplePosReplay = ViewModel.ThumbnailMemViewSamplingCountSaisei;
                pauseDrawInitFlgReplay = true;
            }
            else
            {
                // モニタ・収録側のビューポイント移動
                var ssdRecParam = ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter;
                var prtRecParam = ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter;
                _ = ViewModel.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter;
                // The memory position goes through the RecMemViewSamplePos property, the same
                // target that UpdateMemoryRecordView writes in Record state.
                ssdViewSamplePos = ViewModel.ThumbnailSSDViewSamplingCountMonitor;
                prtViewSamplePos = ViewModel.ThumbnailPrtViewSamplingCountMonitor;
                RecMemViewSamplePos = ViewModel.ThumbnailMemViewSamplingCountMonitor;
                pauseDrawInitFlg = true;
            }
        }

        /// <summary>
        /// Reacts to cursor target changes only while paused. Monitor just raises the recalculation
        /// flag, while Record and Replay call RequestReCulc on their own cursor manager; any other
        /// state is ignored.
        /// </summary>
        private void ViewModel_CursorTargetUpdate(object sender, EventArgs e)
        {
            if (ViewModel.PauseChecked)
            {
                switch (ViewModel.GUIDisplayState)
                {
                    case MainPageViewModel.GUIDisplayStateEnum.Monitor:
                        CursorManagerMonitor.ReqRecalclationFlg = true;
                        break;

                    case MainPageViewModel.GUIDisplayStateEnum.Record:
                        CursorManagerMonitor.RequestReCulc();
                        break;

                    case MainPageViewModel.GUIDisplayStateEnum.Replay:
                        CursorManagerReplay.RequestReCulc();
                        break;
                }
            }
        }





        #region rendering

        /// <summary>
        /// Resets the three chart targets under renderLock. The current chart is cleared to
        /// transparent and given the grid again; the temporary charts are only cleared. The
        /// horizontal draw position then returns to 0.
        /// </summary>
        private void ChartInitialize_Common()
        {


            lock (renderLock)
            {
                if (ytCurrentChart != null)
                {
                    using (var session = ytCurrentChart.CreateDrawingSession())
                    {
                        session.Clear(Color.FromArgb(0, 0, 0, 0));
                        if (ytgridCanvas != null)
                        {
                            // The grid is drawn YTChartCursorHeight pixels down, leaving the strip
                            // above it empty.
                            session.DrawImage(ytgridCanvas, 0, YTChartCursorHeight);
                        }
                        session.Transform = Matrix3x2.CreateScale(1.0f);
                    }
                }
                if (ytTmpChart != null)
                {
                    // The null check just above makes the ?. operator redundant; the session is
                    // only created for an existing target.
                    using (var session = ytTmpChart?.CreateDrawingSession())
                    {
                        session.Clear(Color.FromArgb(0, 0, 0, 0));
                    }
                }

                if (ytTmpChartSub != null)
                {
                    using (var session = ytTmpChartSub?.CreateDrawingSession())
                    {
                        session.Clear(Color.FromArgb(0, 0, 0, 0));
                    }
                }
            }
            // Reset after the lock is released; ytXPos is not protected by renderLock here.
            ytXPos = 0;
        }

        /// <summary>
        /// Prepares per-record-type timing before monitoring without touching the canvases. It
        /// stores the stopwatch time for the record type and, for scroll modes that read samples,
        /// takes the start time from the GBM buffer's current sample. Frame and None modes record
        /// only the stopwatch time. It always returns true.
        /// </summary>
        private bool SampleDataInitialize_Monitor(RecordType recordType)
        {
            RA3100Status status;

            status = ViewModel.MainControl.RA3100.RA3100Status;

            switch (recordType)
            {
                case RecordType.Printer:
                    // The elapsed time is saved per record type (prtpt, ssdpt, mempt) as that
                    // type's timing reference.
                    prtpt = sw.ElapsedMilliseconds;
                    switch (status.PrinterRecordStatus.MonitorGBMType)
                    {
                        case RA3100Status.MonitorGBMTypeEnum.None:
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.FrameNormal:
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.FramePP:
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.FrameNromalTrggerSync:
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.ScrollNormal:
                            break;
                        // Printer reads a start sample only in ScrollPP; its ScrollNormal case
                        // does nothing.
                        case RA3100Status.MonitorGBMTypeEnum.ScrollPP:
                            //フリーズ状態からの更新再開
                            gBMPrinterScrollBuffer.GBMReadCurrentSampleEx(gBMPrinterScrollSampleData, status.PrinterRecordStatus.OneSampleDataSize);
                            prtStartTimeSec = gBMPrinterScrollSampleData.ulTimeSecs;
                            prtStartTimeNSec = gBMPrinterScrollSampleData.ulTimeNSecs;
                            break;
                    }
                    break;

                case RecordType.SSD:
                    ssdpt = sw.ElapsedMilliseconds;
                    switch (status.SSDRecordStatus.MonitorGBMType)
                    {
                        case RA3100Status.MonitorGBMTypeEnum.None:
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.FrameNormal:
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.FramePP:
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.FrameNromalTrggerSync:
                            break;
                        // SSD handles ScrollNormal and ScrollPP the same way, reading the buffer's
                        // current sample with the SSD sample size and keeping its seconds and
                        // nanoseconds as the start time.
                        case RA3100Status.MonitorGBMTypeEnum.ScrollNormal:
                            //フリーズ状態からの更新再開
                            gBMSSDScrollBuffer.GBMReadCurrentSampleEx(gBMSSDScrollSampleData, status.SSDRecordStatus.OneSampleDataSize);
                            ssdStartTimeSec = gBMSSDScrollSampleData.ulTimeSecs;
                            ssdStartTimeNSec = gBMSSDScrollSampleData.ulTimeNSecs;
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.ScrollPP:
                            gBMSSDScrollBuffer.GBMReadCurrentSampleEx(gBMSSDScrollSampleData, status.SSDRecordStatus.OneSampleDataSize);
                            ssdStartTimeSec = gBMSSDScrollSampleData.ulTimeSecs;
                            ssdStartTimeNSec = gBMSSDScrollSampleData.ulTimeNSecs;
                            break;
                    }

                    break;

                case RecordType.Memory:
                    mempt = sw.ElapsedMilliseconds;
                    switch (status.MemoryRecordStatus.MonitorGBMType)
                    {
                        case RA3100Status.MonitorGBMTypeEnum.None:
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.FrameNormal:
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.FramePP:
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.FrameNromalTrggerSync:
                            break;
                        // Memory reads a start sample only in ScrollNormal; its ScrollPP case does
                        // nothing.
                        case RA3100Status.MonitorGBMTypeEnum.ScrollNormal:
                            //フリーズ状態からの更新再開
                            gBMMemoryScrollBuffer.GBMReadCurrentSampleEx(gBMMemoryScrollSampleData, status.MemoryRecordStatus.OneSampleDataSize);
                            memStartTimeSec = gBMMemoryScrollSampleData.ulTimeSecs;
                            memStartTimeNSec = gBMMemoryScrollSampleData.ulTimeNSecs;
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.ScrollPP:
                            break;
                    }
                    break;
            }

            // No path returns false, so callers cannot detect a failed read from this value.
            return true;

        }

        /// <summary>
        /// Does in one call the same canvas reset as ChartInitialize_Common and the same per-type
        /// start-time capture as SampleDataInitialize_Monitor, then marks the next draw and print
        /// as the first. Canvases are cleared before the start sample is read, and the method
        /// always returns true.
        /// </summary>
        private bool ChartInitialize_Monitor(RecordType recordType)
        {
            RA3100Status status;

            status = ViewModel.MainControl.RA3100.RA3100Status;

            lock (renderLock)
            {
                if (ytCurrentChart != null)
                {
                    using (var session = ytCurrentChart.CreateDrawingSession())
                    {
                        session.Clear(Color.FromArgb(0, 0, 0, 0));
                        if (ytgridCanvas != null)
                        {
                            session.DrawImage(ytgridCanvas, 0, YTChartCursorHeight);
                        }
                        session.Transform = Matrix3x2.CreateScale(1.0f);
                    }
                }

                if (ytTmpChart != null)
                {
                    using (var session = ytTmpChart?.CreateDrawingSession())
                    {
                        session.Clear(Color.FromArgb(0, 0, 0, 0));
                    }
                }

                if (ytTmpChartSub != null)
                {
                    using (var session = ytTmpChartSub?.CreateDrawingSession())
                    {
                        session.Clear(Color.FromArgb(0, 0, 0, 0));
                    }
                }
            }
            ytXPos = 0;

            // Same branches as SampleDataInitialize_Monitor: printer reads a start sample in
            // ScrollPP, SSD in both scroll modes, memory in ScrollNormal.
            switch (recordType)
            {
                case RecordType.Printer:
                    prtpt = sw.ElapsedMilliseconds;
                    switch (status.PrinterRecordStatus.MonitorGBMType)
                    {
                        case RA3100Status.MonitorGBMTypeEnum.None:
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.FrameNormal:
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.FramePP:
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.FrameNromalTrggerSync:
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.ScrollNormal:
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.ScrollPP:
                            //フリーズ状態からの更新再開
                            gBMPrinterScrollBuffer.GBMReadCurrentSampleEx(gBMPrinterScrollSampleData, status.PrinterRecordStatus.OneSampleDataSize);
                            prtStartTimeSec = gBMPrinterScrollSampleData.ulTimeSecs;
                            prtStartTimeNSec = gBMPrinterScrollSampleData.ulTimeNSecs;
                            break;
                    }
                    break;

                case RecordType.SSD:
                    ssdpt = sw.ElapsedMilliseconds;
                    switch (status.SSDRecordStatus.MonitorGBMType)
                    {
                        case RA3100Status.MonitorGBMTypeEnum.None:
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.FrameNormal:
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.FramePP:
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.FrameNromalTrggerSync:
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.ScrollNormal:
                            //フリーズ状態からの更新再開
                            gBMSSDScrollBuffer.GBMReadCurrentSampleEx(gBMSSDScrollSampleData, status.SSDRecordStatus.OneSampleDataSize);
                            ssdStartTimeSec = gBMSSDScrollSampleData.ulTimeSecs;
                            ssdStartTimeNSec = gBMSSDScrollSampleData.ulTimeNSecs;
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.ScrollPP:
                            gBMSSDScrollBuffer.GBMReadCurrentSampleEx(gBMSSDScrollSampleData, status.SSDRecordStatus.OneSampleDataSize);
                            ssdStartTimeSec = gBMSSDScrollSampleData.ulTimeSecs;
                            ssdStartTimeNSec = gBMSSDScrollSampleData.ulTimeNSecs;
                            break;
                    }

                    break;

                case RecordType.Memory:
                    mempt = sw.ElapsedMilliseconds;
                    switch (status.MemoryRecordStatus.MonitorGBMType)
                    {
                        case RA3100Status.MonitorGBMTypeEnum.None:
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.FrameNormal:
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.FramePP:
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.FrameNromalTrggerSync:
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.ScrollNormal:
                            //フリーズ状態からの更新再開
                            gBMMemoryScrollBuffer.GBMReadCurrentSampleEx(gBMMemoryScrollSampleData, status.MemoryRecordStatus.OneSampleDataSize);
                            memStartTimeSec = gBMMemoryScrollSampleData.ulTimeSecs;
                            memStartTimeNSec = gBMMemoryScrollSampleData.ulTimeNSecs;
                            break;
                        case RA3100Status.MonitorGBMTypeEnum.ScrollPP:
                            break;
                    }
                    break;
            }

            // Set last, so both flags are raised only after the canvases and start times are in
            // place.
            firstYTDrawFlg = true;
            firstYTPrintFlg = true;

            return true;

        }
        #endregion rendering
    }
}
