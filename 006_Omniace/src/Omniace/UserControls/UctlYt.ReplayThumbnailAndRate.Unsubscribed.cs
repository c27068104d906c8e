/*
 * Rebuilds the replay YT chart buffer of the selected record type after the horizontal display
 * rate changes, by reading record-file samples around the current view position and reducing them
 * into chart points. It first applies a pending chart re-initialization, then picks the view
 * position and chart for Printer, SSD or Memory. When the rate denominator exceeds 1, it computes
 * a window of about three chart widths and keeps whatever part of the existing buffer overlaps
 * that window. It then reads the remaining range ahead of the kept data and the range before it,
 * in chunks passed to reduceYTData.ExecuteSyncMethodAfterReadingFile with ReducedYTWaveForSaisei.
 * cancelReducing is checked after each chunk, and the finally block resets the reducing flags.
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
    public sealed partial class UctlYt : UserControl
    {
        /// <summary>
        /// 再生データの保存チャートを更新します
        /// （1ピクセル未満⇔以上の境目を適切に処理する機能はないので、注意してください。）
        /// </summary>
        #region UpdaterForDisplayRateXChange

        async private Task YTDataReducingForSaiseiAsync()
        {
            // readPoint counts the samples already consumed by the current read loop.
            // readStartPoint is the first sample of the forward read.
            ulong readPoint;
            ulong readStartPoint;
            ulong readMaxSampleNum;
            ulong reducingEnableCount;

            try
            {
                // The cancel flag is cleared at the start, so only a cancel raised during this run
                // stops the loops.
                cancelReducing = false;
                readPoint = 0;
                int displayMultiMaginification = ViewModel.DisplayRateX_Den;

                // A positive nextInitReplayYTChartDen marks a pending chart re-initialization at
                // that rate, which is applied before any reading.
                if (nextInitReplayYTChartDen > 0)
                {
                    await InitReplayYTChart(nextInitReplayYTChartDen, nextInitReplayYTChartNum);
                }

                // A record type other than these three leaves viewPos and viewReplayYTCHart at
                // their previous values.
                switch (ViewModel.SelectedRecordType)
                {
                    case MainPageViewModel.RecordType.Printer:
                        viewPos = prtViewSamplePosReplay;
                        viewReplayYTCHart = prtReplayYTChart;

                        break;
                    case MainPageViewModel.RecordType.SSD:
                        viewPos = ssdViewSamplePosReplay;
                        viewReplayYTCHart = ssdReplayYTChart;

                        break;
                    case MainPageViewModel.RecordType.Memory:
                        viewPos = memViewSamplePosReplay;
                        viewReplayYTCHart = memReplayYTChart;

                        break;
                }

                viewDisplayYDen = ViewModel.DisplayRateX_Den;

                // Reading and reducing happen only when each chart point covers more than one
                // sample. With a denominator of 1 or less, the method only selects the chart.
                if (viewDisplayYDen > 1)
                {
                    // Chunk limit in samples: the number of samples that fit in ReadData, rounded
                    // down to a multiple of the denominator. For example, a buffer of 48000 units,
                    // sampleSize 16 and den 7 give 3000 samples, rounded down to 2996.
                    readMaxSampleNum = (ulong)(LargeDataReadFromRecordData.ReadData.Length / sampleSize / viewDisplayYDen * viewDisplayYDen);
                    // viewHead rounds viewPos up to a multiple of den, so viewPos 1001 with den 10
                    // gives 1010. viewTail lies one chart width of points before viewHead and
                    // never goes below 0.
                    long viewHead = (viewPos + viewDisplayYDen - 1) / viewDisplayYDen * viewDisplayYDen;
                    long viewTail = Math.Max(0, viewHead - (long)Constant.YTChartHztPoint * viewDisplayYDen);
                    // nextHead and nextTail are the sample range that the chart's currently valid
                    // points cover, measured backward from the old displayPos.
                    long nextHead = displayPos - ((long)viewReplayYTCHart.ViewDataCount - (long)viewReplayYTCHart.EnableDataStartCount) * displayMultiMaginification;
                    long nextTail = nextHead + (long)viewReplayYTCHart.EnableDataCount * displayMultiMaginification;

                    // Taking YTChartHztPoint as 500 and den as 10, with viewTail 2000: oldViewTail
                    // is clipped to 0, so preSampleCount = 500 - 200 = 300 points are missing
                    // before the data start.
                    long oldViewTail = Math.Max(0, viewTail - (long)Constant.YTChartHztPoint * viewDisplayYDen);
                    int preSampleCount = Constant.YTChartHztPoint - (int)(viewTail - oldViewTail) / viewDisplayYDen;
                    // The window end is two widths plus the clipped points past viewTail, capped
                    // at the last sample. In the example this gives 2000 + 1300 × 10 = 15000.
                    long newViewHead = Math.Min(viewTail + (Constant.YTChartHztPoint * 2 + preSampleCount) * viewDisplayYDen, wholeSampleCount - 1);
                    int postSampleCount;
                    // When nothing is clipped at the start, postSampleCount counts the points that
                    // the end of the data cuts off, and oldViewTail moves back by that many. For
                    // example, viewTail 20000 with wholeSampleCount 25001 gives a window end of
                    // 25000, postSampleCount 500 and oldViewTail 10000.
                    if (preSampleCount == 0)
                    {
                        postSampleCount = Constant.YTChartHztPoint * 2 - (int)(newViewHead - viewTail) / viewDisplayYDen;
                    }
                    else postSampleCount = 0;
                    oldViewTail = Math.Max(0, viewTail - ((long)Constant.YTChartHztPoint + postSampleCount) * viewDisplayYDen);

                    int retainSampleCount = 0;
                    int postDataReadCount = 0;

                    // Overlap case: the valid chart data spans viewTail, so the overlapping part
                    // is shifted and kept instead of being read again.
                    if (nextHead <= viewTail && viewTail <= nextTail && viewReplayYTCHart.EnableDataCount > 0)
                    {
                        // headStaying is the number of points between the old displayPos and
                        // viewHead. retainSampleCount is the number of points still to read after
                        // nextTail, and postDataReadCount is the number of points before nextHead.
                        int headStaying = (int)(viewHead - displayPos) / viewDisplayYDen;
                        retainSampleCount = (int)(Math.Ceiling((double)(Math.Max(newViewHead - nextTail, 0)) / viewDisplayYDen));
                        postDataReadCount = (int)(Math.Ceiling((double)(Math.Max(nextHead - oldViewTail, 0)) / viewDisplayYDen));

                        // The valid start moves back by headStaying, but never further than the
                        // number of points between oldViewTail and viewTail.
                        int retainStartCount = Math.Max(viewReplayYTCHart.EnableDataStartCount - headStaying, (int)(-((viewTail - oldViewTail) / viewDisplayYDen)));
                        // The window holds the smaller of the file's total point count and three
                        // widths. The two ranges still to read are subtracted from it.
                        int retainDataCount = (int)Math.Min(Math.Ceiling((double)wholeSampleCount / viewDisplayYDen), Constant.YTChartHztPoint * 3) - retainSampleCount - postDataReadCount;

                        // The data head moves by headStaying points multiplied by
                        // displaySampleSize.
                        viewReplayYTCHart.data.MoveHead(headStaying * displaySampleSize);
                        viewReplayYTCHart.EnableDataCount = retainDataCount;
                        viewReplayYTCHart.EnableDataStartCount = retainStartCount;

                        // The forward read starts right after whichever comes first, nextTail or
                        // newViewHead.
                        long futureStartPoint = (nextTail > newViewHead) ? newViewHead : nextTail;
                        readStartPoint = (ulong)(futureStartPoint + 1);
                    }
                    else
                    {
                        // No overlap: the chart is emptied and its head reset, and the whole
                        // window is read from viewTail forward and from oldViewTail up to
                        // viewTail.
                        viewReplayYTCHart.EnableDataCount = 0;
                        viewReplayYTCHart.EnableDataStartCount = 0;
                        viewReplayYTCHart.data.SetHead(0);

                        // The point index where viewTail's data lands is capped at one chart
                        // width.
                        int postDataReadStart = (int)Math.Min((int)viewTail / viewDisplayYDen, (int)Constant.YTChartHztPoint);
                        readDataStartCount = postDataReadStart;
                        postDataReadCount = (int)Math.Ceiling((double)(viewTail - oldViewTail) / viewDisplayYDen);
                        retainSampleCount = (int)Math.Ceiling((double)(newViewHead - viewTail) / viewDisplayYDen);

                        readStartPoint = (ulong)viewTail;
                    }
                    // displayPos becomes viewHead, capped at the last sample. The visible point
                    // count is capped at one width.
                    displayPos = Math.Min(viewHead, wholeSampleCount - 1);
                    viewReplayYTCHart.ViewDataCount = (int)Math.Min((viewHead - viewTail) / viewDisplayYDen, Constant.YTChartHztPoint);

                    // The forward pass covers retainSampleCount points, converted here to samples.
                    reducingEnableCount = (ulong)retainSampleCount * (ulong)viewDisplayYDen;
                    if (reducingEnableCount > 0)
                    {
                        readPoint = 0;
                        reducingUpdateDataCountEnable = true;
                        readSampleCntForReduce = 0;
                        // Each chunk is written after the current valid points and holds at most
                        // readMaxSampleNum samples. The loop stops at the end of the file, on
                        // cancel, or once readPoint, advanced by readSampleCntForReduce, reaches
                        // the target.
                        do
                        {
                            readDataStartCount = viewReplayYTCHart.EnableDataStartCount + viewReplayYTCHart.EnableDataCount;
                            futureLength = Math.Min(readMaxSampleNum, (ulong)(reducingEnableCount - readPoint));
                            startPoint = readPoint + readStartPoint;
                            if (startPoint >= (ulong)wholeSampleCount)
                            {
                                break;
                            }

                            await reduceYTData.ExecuteSyncMethodAfterReadingFile(
                                startPoint,
                                futureLength,
                                folderPath,
                                fileHeader,
                                fileNum,
                                sampleSize,
                                blockNo,
                                ReducedYTWaveForSaisei);

                            readPoint += (ulong)readSampleCntForReduce;
                            if (cancelReducing)
                            {
                                break;
                            }
                        } while (readPoint < (ulong)reducingEnableCount);
                    }

                    // On cancel the method returns early, and the finally block still resets the
                    // flags.
                    if (cancelReducing)
                    {
                        return;
                    }
                    reducingUpdateDataCountEnable = false;

                    // The backward pass covers postDataReadCount points.
                    reducingEnableCount = (ulong)postDataReadCount * (ulong)viewDisplayYDen;


                    if (reducingEnableCount > 0)
                    {
                        readPoint = 0;
                        readSampleCntForReduce = 0;
                        do
                        {
                            futureLength = Math.Min(readMaxSampleNum, (ulong)(reducingEnableCount - readPoint));

                            // Each chunk ends just before the current valid start. For example,
                            // with den 10, EnableDataStartCount 0, viewTail 20000 and futureLength
                            // 2000, readDataStartCount is -200 and startPoint is 18000.
                            readDataStartCount = viewReplayYTCHart.EnableDataStartCount - (int)futureLength / viewDisplayYDen;
                            startPoint = (ulong)viewTail + (ulong)(viewReplayYTCHart.EnableDataStartCount * viewDisplayYDen) - futureLength;

                            if (startPoint >= (ulong)wholeSampleCount)
                            {
                                break;
                            }

                            await reduceYTData.ExecuteSyncMethodAfterReadingFile(
                                startPoint,
                                futureLength,
                                folderPath,
                                fileHeader,
                                fileNum,
                                sampleSize,
                                blockNo,
                                ReducedYTWaveForSaisei);
                            readPoint += (ulong)readSampleCntForReduce;
                            if (cancelReducing)
                            {
                                break;
                            }
                            // After each chunk the valid range grows backward by reduceCnt points.
                            viewReplayYTCHart.EnableDataCount += reduceCnt;
                            viewReplayYTCHart.EnableDataStartCount -= reduceCnt;
                        } while (readPoint < reducingEnableCount);
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // This runs on completion, on cancel and on any exception: both reducing flags are
                // cleared and pauseDrawing is set.
                reducing = false;
                cancelReducing = false;
                pauseDrawing = true;
            }
        }
        #endregion
    }
}
