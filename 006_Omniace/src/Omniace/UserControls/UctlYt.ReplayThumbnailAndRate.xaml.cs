/*
 * Handles the replay chart's thumbnail, scale labels, redraws and zoom changes for this chart
 * control. The thumbnail request only goes to the built-in printer when it is idle. Scale labels
 * and the thumbnail centre come from the shared matrices preMx, currentMx and moveMx.
 * SaiseiViewUpdate picks a drawing path by record source (printer, SSD or memory) and by the X
 * rate. At a denominator of 1 it copies the raw read buffer into pauseData and draws that;
 * otherwise it draws the prepared viewReplayYTCHart buffer. UpdateOnManipulationRateChanged
 * recomputes the per-source view positions and then stores the new rate on the UI thread.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Numerics;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Omniace.Models;
using Omniace.ViewModels;


namespace Omniace.UserControls
{
    /// <summary>
    /// 印刷機構保存チャートの表示のためのUserControlです。
    /// </summary>
    public sealed partial class UctlYt : UserControl
    {
        /// <summary>
        /// Callers cannot await this async void method, so it returns to them at its first await. A
        /// failure inside SendCmd cannot be caught by the caller.
        /// </summary>
        async void UpdateForThumbnailFromNextSaiseiPosition()
        {
            var printer = ViewModel.MainControl.BuiltInPrinter;

            // The command is sent only when all three conditions hold: the device is found, the
            // send queue is empty and the print key status is Waiting. Otherwise the method does
            // nothing, so this request is never queued behind pending sends or an active print.
            if (printer.Status == RAPrinter.PrinterFuncStatus.DeviceFound
                && printer.SendList.Count == 0
                && ViewModel.PrintStatus == MainPageViewModel.PrintKeyStatusEnum.Waiting)
            {
                // This goes through the same BuiltInPrinter object that the local printer variable
                // holds, and it passes an empty argument string.
                await ViewModel.MainControl.BuiltInPrinter.SendCmd(RAPrinter.CommandCode.P11, "");
            }
        }

        /// <summary>
        /// Rebuilds the X and Y scale labels from the diagonal of preMx * currentMx, where M11 is
        /// the X scale and M22 is the Y scale. It then moves the footer thumbnail to the sample at
        /// the centre of the visible chart.
        /// </summary>
        void UpdateThumbnailforSaisei()
        {
            // Update
            if (ViewModel.DisplayRateX_Index == 6)
            {
                // Index 6 shows the scale with two decimals; for example, M11 = 1.5 gives "Ｘ:
                // x1.50".
                ViewModel.YtXScale = "Ｘ: x" + (preMx * currentMx).M11.ToString("F2");
                ViewModel.YtYScale = "Ｙ: x" + (preMx * currentMx).M22.ToString("F2");
            }
            else if (ViewModel.DisplayRateX_Index < 6)
            {
                // Below index 6 the scale is rounded to a whole number with the key mark; for
                // example, M11 = 2.6 gives "Ｘ: x3🗝️".
                ViewModel.YtXScale = "Ｘ: x" + (preMx * currentMx).M11.ToString("F0") + "🗝️";
                ViewModel.YtYScale = "Ｙ: x" + (preMx * currentMx).M22.ToString("F0") + "🗝️";
            }
            else
            {
                // Above index 6, X is shown as a fraction of the rate denominator instead of the
                // matrix value. For example, Den = 1000 gives "Ｘ: x1/1,000🗝️", because N0 adds
                // group separators. Y still uses M22.
                ViewModel.YtXScale = "Ｘ: x1/" + ViewModel.DisplayRateX_Den.ToString("N0") + "🗝️";
                ViewModel.YtYScale = "Ｙ: x" + (preMx * currentMx).M22.ToString("F0") + "🗝️";
            }

            // Only M11 of this full transform is read below.
            Matrix3x2 mx = preMx * currentMx * moveMx;
            // The centre is the right-edge sample minus half the chart width converted to samples,
            // with operators applied left to right. For example, with a right edge of 10000,
            // YTChartHztPoint 1000, Den 4 and M11 2, the result is 10000 − 500 * 4 / 2 = 9000. The
            // cast to long truncates any fraction.
            long centerViewPos = (long)(ViewModel.YTRightEdgePos - Constant.YTChartHztPoint / 2 * ViewModel.DisplayRateX_Den / mx.M11);

            ViewModel.FooterThumbnailforSaisei.UpdateThumbnailImageByCenter(centerViewPos, false);
        }

        /// <summary>
        /// Redraws the replay chart for the selected record source. Every exit path, including the
        /// early returns and swallowed exceptions, runs the finally block, so the frame flags are
        /// always cleared afterwards.
        /// </summary>
        void SaiseiViewUpdate()
        {
            try
            {

                // currentYTSamplingCount stays 0 on every path; it is passed as is to
                // YTChartManualPP.
                ulong currentYTSamplingCount;
                ulong pauseDataReadFrom;
                ulong pauseDataReadCount;
                currentYTSamplingCount = 0;
                pauseDataReadCount = 0;
                pauseDataReadFrom = 0;


                switch (ViewModel.SelectedRecordType)
                {
                    case MainPageViewModel.RecordType.Printer:

                        // If recording is inactive or there is no read result, the chart is reset
                        // and nothing is drawn.
                        if (prtRecParam.RecordActive == 0)
                        {
                            ChartInitialize_Replay();
                            return;
                        }
                        if (prtRecPointDataReadReplay == null)
                        {
                            ChartInitialize_Replay();
                            return;
                        }

                        // With a denominator of 1, drawing uses the raw samples from the last
                        // read. If RetReadLength is 0, the code falls through to break and nothing
                        // is drawn.
                        if (ViewModel.DisplayRateX_Den == 1)
                        {
                            if (prtRecPointDataReadReplay.RetReadLength > 0)
                            {
                                pauseDataReadCount = (ulong)(prtRecPointDataReadReplay.RetReadLength);
                                // The read-from position is set equal to the number of samples
                                // read.
                                pauseDataReadFrom = pauseDataReadCount;

                                try
                                {
                                    // Copies RetReadLength * DataSize elements into pauseData. If
                                    // that count is larger than either array, Array.Copy throws,
                                    // and the catch below returns without drawing.
                                    Array.Copy(prtRecPointDataReadReplay.ReadData, 0, this.pauseData, 0, (int)(prtRecPointDataReadReplay.RetReadLength *  prtRecPointDataReadReplay.DataSize));
                                    YTChartManualPP(pauseData, (int)pauseDataReadCount,
                                        currentYTSamplingCount, pauseDataReadFrom,
                                        ViewModel.SheetSettingReplay, prtdataSize,
                                        false, true, prtViewSamplePosReplay,
                                        prtRecParam.SamplingTime, ViewModel.MainControl.RA3100ForSaisei.Slot);
                                    return;
                                }
                                catch (Exception)
                                {
                                    // Any exception from the copy or the drawing call is swallowed
                                    // here. The finally block still resets the render flags.
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // For denominators above 1, the prepared decimated buffer is drawn
                            // instead. If it has no enabled data, nothing is drawn.
                            if (viewReplayYTCHart.EnableDataCount > 0)
                            {
                                try
                                {
                                    YTChartManualPP_ForReplay(viewReplayYTCHart.data,  ViewModel.SheetSettingReplay, displaySampleSize,
                                                                false, true, prtRecParam.SamplingTime,
                                                                ViewModel.MainControl.RA3100ForSaisei.Slot, false,
                                                                ViewModel.DisplayRateX_Den, displayPos,
                                                                viewReplayYTCHart.ViewDataCount,
                                                                viewReplayYTCHart.EnableDataStartCount,
                                                                viewReplayYTCHart.EnableDataCount);
                                    return;
                                }
                                catch (Exception)
                                {
                                    return;
                                }
                            }
                        }
                        break;

                    case MainPageViewModel.RecordType.SSD:
                        // The SSD branch follows the printer checks, but its raw-data path also
                        // chooses a drawer by the recorded sample type.
                        if (ssdRecParam.RecordActive == 0)
                        {
                            ChartInitialize_Replay();
                            return;
                        }
                        if (ssdRecPointDataReadReplay == null)
                        {
                            ChartInitialize_Replay();
                            return;
                        }

                        if (ViewModel.DisplayRateX_Den == 1)
                        {
                            if (ssdRecPointDataReadReplay.RetReadLength > 0)
                            {
                                pauseDataReadCount = (ulong)(ssdRecPointDataReadReplay.RetReadLength);
                                pauseDataReadFrom = pauseDataReadCount;

                                try
                                {
                                    Array.Copy(ssdRecPointDataReadReplay.ReadData, 0, this.pauseData, 0, (int)(ssdRecPointDataReadReplay.RetReadLength * ssdRecPointDataReadReplay.DataSize));
                                    // If DataType is neither Normal nor PP, no drawer is called,
                                    // but the method still returns normally.
                                    switch (this.ssdRecParam.DataType)
                                    {
                                        case RA3100RecordParameter.SampleDataType.Normal:
                                            // This call passes -1 in the position where the memory
                                            // branch passes the pre-trigger block size minus one.
                                            YTChartManualNormal(
                                                pauseData, (int)pauseDataReadCount,
                                                ViewModel.SheetSettingReplay, ssddataSize,
                                                false, true, false, ssdViewSamplePosReplay, -1, ssdRecParam.SamplingTime,
                                                ViewModel.MainControl.RA3100ForSaisei.Slot);
                                            break;
                                        case RA3100RecordParameter.SampleDataType.PP:
                                            YTChartManualPP(
                                                pauseData, (int)pauseDataReadCount,
                                                currentYTSamplingCount, pauseDataReadFrom,
                                                ViewModel.SheetSettingReplay, ssddataSize,
                                                false, true, this.ssdViewSamplePosReplay,
                                                ssdRecParam.SamplingTime, ViewModel.MainControl.RA3100ForSaisei.Slot);
                                            break;
                                    }
                                    return;
                                }
                                catch (Exception)
                                {
                                    return;
                                }
                            }
                        }
                        else
                        {
                            if (viewReplayYTCHart.EnableDataCount > 0)
                            {
                                // pauseDrawing is cleared only in this SSD decimated path.
                                pauseDrawing = false;
                                pauseDataReadCount = (ulong)(ssdRecPointDataReadReplay.RetReadLength);
                                try
                                {
                                    // Both sample types reach the same replay drawer with
                                    // identical arguments.
                                    switch (this.ssdRecParam.DataType)
                                    {
                                        case RA3100RecordParameter.SampleDataType.Normal:
                                            YTChartManualPP_ForReplay(viewReplayYTCHart.data, ViewModel.SheetSettingReplay, displaySampleSize,
                                                                        false, true, ssdRecParam.SamplingTime,
                                                                        ViewModel.MainControl.RA3100ForSaisei.Slot, false,
                                                                        ViewModel.DisplayRateX_Den, displayPos,
                                                                        viewReplayYTCHart.ViewDataCount,
                                                                        viewReplayYTCHart.EnableDataStartCount,
                                                                        viewReplayYTCHart.EnableDataCount);
                                            break;
                                        case RA3100RecordParameter.SampleDataType.PP:
                                            YTChartManualPP_ForReplay(viewReplayYTCHart.data, ViewModel.SheetSettingReplay, displaySampleSize,
                                                                        false, true, ssdRecParam.SamplingTime,
                                                                        ViewModel.MainControl.RA3100ForSaisei.Slot, false,
                                                                        ViewModel.DisplayRateX_Den, displayPos,
                                                                        viewReplayYTCHart.ViewDataCount,
                                                                        viewReplayYTCHart.EnableDataStartCount,
                                                                        viewReplayYTCHart.EnableDataCount);
                                            break;
                                    }
                                    return;
                                }
                                catch (Exception)
                                {
                                    return;
                                }
                            }
                        }
                        break;

                    case MainPageViewModel.RecordType.Memory:
                        // Memory replay also needs at least one recorded block before anything is
                        // drawn.
                        if (memRecParam.RecordActive == 0 || memBlockStatus.RecordBlock <= 0)
                        {
                            ChartInitialize_Replay();
                            return;
                        }
                        if (memRecPointDataReadReplay == null)
                        {
                            ChartInitialize_Replay();
                            return;
                        }

                        if (ViewModel.DisplayRateX_Den == 1)
                        {
                            // MemoryBlockViewNo is 1-based; the check for a value above 0 keeps
                            // the index below at 0 or more.
                            if (memRecPointDataReadReplay.RetReadLength > 0 && 0 < ViewModel.MemoryBlockViewNo)
                            {
                                pauseDataReadCount = (ulong)(memRecPointDataReadReplay.RetReadLength);

                                try
                                {
                                    Array.Copy(memRecPointDataReadReplay.ReadData, 0, this.pauseData, 0, (int)(memRecPointDataReadReplay.RetReadLength * memRecPointDataReadReplay.DataSize));
                                    // The pre-trigger argument comes from the viewed block; for
                                    // example, a PreTriggerBlockSize of 100 passes 99.
                                    YTChartManualNormal(
                                        pauseData, (int)pauseDataReadCount,
                                        ViewModel.SheetSettingReplay, memdataSize,
                                        false, false, false, memViewSamplePosReplay,
                                        memBlockStatus.MemoryRecordBlocks[ViewModel.MemoryBlockViewNo - 1].PreTriggerBlockSize - 1,
                                        memRecParam.SamplingTime,
                                        ViewModel.MainControl.RA3100ForSaisei.Slot);
                                    return;
                                }
                                catch (Exception)
                                {
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // This path does not check MemoryBlockViewNo. If it is 0, the index −1
                            // below throws, and the catch returns without drawing.
                            if (viewReplayYTCHart.EnableDataCount > 0)
                            {
                                try
                                {
                                    // Memory passes false as the second flag, where the printer
                                    // and SSD paths pass true. The pre-trigger value is appended
                                    // as an extra argument.
                                    YTChartManualPP_ForReplay(viewReplayYTCHart.data, ViewModel.SheetSettingReplay, displaySampleSize,
                                                                false, false, memRecParam.SamplingTime,
                                                                ViewModel.MainControl.RA3100ForSaisei.Slot, false,
                                                                ViewModel.DisplayRateX_Den, displayPos,
                                                                viewReplayYTCHart.ViewDataCount,
                                                                viewReplayYTCHart.EnableDataStartCount,
                                                                viewReplayYTCHart.EnableDataCount,
                                                                memBlockStatus.MemoryRecordBlocks[ViewModel.MemoryBlockViewNo - 1].PreTriggerBlockSize - 1
                                                                );
                                    return;
                                }
                                catch (Exception)
                                {
                                    return;
                                }
                            }
                        }
                        break;

                }
            }
            finally
            {
                this.frameRenderStatus = false;
                frameUpdateFlg = false;
                // The stopwatch time of this redraw is stored in yAxisPt.
                yAxisPt = sw.ElapsedMilliseconds;
            }
        }

        #region
        /// <summary>
        /// Recomputes the centre view positions for the printer, SSD and memory sources at the new
        /// rate denominator, unless noChangePos is set. It then publishes the new rate. Because the
        /// dispatcher call is awaited, the task completes only after the view model holds the new
        /// values.
        /// </summary>
        private async Task UpdateOnManipulationRateChanged(int newRateDen, int newRateNum, bool noChangePos = false)
        {
            if (!noChangePos)
            {
                // All three positions are recomputed regardless of SelectedRecordType. newRateDen
                // is passed here unclamped, even though the stored rate is clamped to at least 1.
                newPrtPos = CulcCenterViewPoint(prtViewSamplePosReplay,
                                          this.ViewModel.ThumbnailPrtWholeSamplingCountSaisei,
                                          newRateDen);
                newSSDPos = CulcCenterViewPoint(ssdViewSamplePosReplay,
                                          this.ViewModel.ThumbnailSSDWholeSamplingCountSaisei,
                                          newRateDen);
                newMemPos = CulcCenterViewPoint(memViewSamplePosReplay,
                                          this.ViewModel.ThumbnailMemWholeSamplingCountSaisei,
                                          newRateDen);
            }

            //Op For Display
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // Both parts of the rate are kept at 1 or more; for example, a denominator of 0 or
                // −5 is stored as 1.
                ViewModel.DisplayRateX_Den = Math.Max(newRateDen, 1);
                ViewModel.DisplayRateX_Num = Math.Max(newRateNum, 1);
            });
        }
        #endregion
    }
}
