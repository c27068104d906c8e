/*
 * Runs the end-of-recording sequence for the printer. It waits until no other sequence holds
 * seqflg, stops recording in the requested mode, and then may print header annotations and feed
 * paper before stopping again. The cancellation source stored in WaitRevCmdCTS lets the polling
 * loops be cancelled, which leads to ResetPrintProcess. The finally block clears the flags, stops
 * procCheckTimer and restores Status on every exit. The helpers poll the printer with P04, P06 and
 * P11 commands, each followed by waiting on and resetting the matching event, until the reported
 * buffers and counters show it idle.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Text;
using Omniace.ViewModels;
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Notifications;


namespace Omniace.Models
{
    public partial class RAPrinter
    {
        /// <summary>
        /// A null info means no header is printed, so with feedLength 0 the method only stops
        /// recording.
        /// </summary>
        public async Task StartPrintProcess(AnnotationInfo info, int feedLength, StopMode stopMode)
        {
            var cts = new CancellationTokenSource();
            // The source is published so that WaitProcessCheck and other callers can observe
            // cancellation; the finally block clears it only if no newer call has replaced it.
            WaitRevCmdCTS = cts;
            try
            {
                #region カウンタースレッド開始
                procCheckTimer.Start();
                // Polls every 100 ms while another sequence holds seqflg; cancelling the token
                // during this wait throws into the catch block.
                while (seqflg)
                {
                    cts.Token.ThrowIfCancellationRequested();
                    await Task.Delay(100);
                }
                #endregion

                seqflg = true;
                closeseqflg = true;

                #region プリンタからのステータスを更新
                // Everything below runs only when CheckPrinting reports 0; any other result goes
                // straight to the finally block.
                if (await CheckPrinting() == 0)
                {
                    switch (stopMode)
                    {
                        case StopMode.Normal:
                            // Normal mode first raises a slower speed to PrintSpeedAtEnd with P03
                            // "3,<speed>" and blocks on the P03 event. Resetting the event makes
                            // the next P03 wait for a fresh reply.
                            if(PrintSpeed < Constant.PrintSpeedAtEnd)
                            {
                                await SendCmd(CommandCode.P03, "3,"+Constant.PrintSpeedAtEnd);
                                WaitRevCmdP03.Wait();
                                WaitRevCmdP03.Reset();
                            }
                            await StopRecord();
                            break;
                        case StopMode.Force:
                            await StopRecordForce();
                            break;
                        default:
                            await StopRecord();
                            break;
                    }

                    bool HeaderCheck = false;
                    // Checks only the first three Ordering slots, so Ordering must hold at least
                    // three entries; the loop below walks the whole array.
                    if(info != null) HeaderCheck = info.Ordering[0] != AnnotationInfo.AnnotationType.Off || info.Ordering[1] != AnnotationInfo.AnnotationType.Off || info.Ordering[2] != AnnotationInfo.AnnotationType.Off;
                    if (HeaderCheck || feedLength != 0)
                    {
                        // Prepares the printer for image data before either the header images or
                        // the margin feed are sent.
                        await ReadySendPrintImage(4);

                        if (HeaderCheck)
                        {
                            CanvasRenderTarget tmp_PrintHead = null;
                            Sheet sheet = null;
                            if (info.Sheet != null)
                            {
                                // Header drawing uses a clone of the sheet. The channel-name cases
                                // are skipped without a sheet, while Scale still passes a null
                                // sheet to PrintYTChart.
                                sheet = info.Sheet.Clone();
                            }
                            for (int i = 0; i < info.Ordering.Length; i++)
                            {
                                switch (info.Ordering[i])
                                {
                                    case AnnotationInfo.AnnotationType.Text:
                                        tmp_PrintHead = DrawTextForPrint(4, info.Text, Constant.PrintHeaderHeight, false);
                                        await PrintImage(tmp_PrintHead, (int)tmp_PrintHead.Bounds.Height);
                                        break;
                                    case AnnotationInfo.AnnotationType.ChannelNameCenter:
                                        if (sheet == null) break;
                                        tmp_PrintHead = RAPrinter.DrawChannelNameListForPrint(4, sheet, Constant.PrintHeaderHeight, false);
                                        await PrintImage(tmp_PrintHead, (int)tmp_PrintHead.Bounds.Height);
                                        break;
                                    case AnnotationInfo.AnnotationType.ChannelNameZeroPosition:
                                        if (sheet == null) break;
                                        tmp_PrintHead = RAPrinter.DrawChannelNameZeroPositionForPrint(4, sheet, Constant.PrintHeaderHeight, false);
                                        await PrintImage(tmp_PrintHead, (int)tmp_PrintHead.Bounds.Height);
                                        break;
                                    case AnnotationInfo.AnnotationType.Scale:
                                        //スケール印字
                                        await PrintYTChart(sheet);
                                        break;
                                    case AnnotationInfo.AnnotationType.Off:
                                    default:
                                        break;
                                }
                                // Releases the render target drawn for this slot before the next
                                // slot draws a new one.
                                tmp_PrintHead?.Dispose();
                            }
                            tmp_PrintHead = null;
                            sheet = null;
                        }

                        //PRt052用マージン押し出し
                        FeedMarginNoCeck(10*feedLength * 4);
                        // Stops recording after the margin feed, which passes 10 × feedLength × 4
                        // to FeedMarginNoCeck; for example, feedLength 5 gives 200.
                        await StopRecord();
                    }
                }
                #endregion
            }
            catch(OperationCanceledException)
            {
                // Cancellation from the seqflg wait or from the polling in WaitProcessCheck resets
                // the print process instead of propagating.
                await ResetPrintProcess();
            }
            finally
            {
                seqflg = false;
                closeseqflg = false;
                Status = PrinterFuncStatus.DeviceFound;
                procCheckTimer.Stop();
                stu_SetPrintClose = false;
                cts.Dispose();
                if (WaitRevCmdCTS == cts) WaitRevCmdCTS = null;
            }
        }

        /// <summary>
        /// First polls P04 until the application buffer usage reaches 0, then polls P11 until the
        /// FPGA buffer reports fully free. Each poll whose value did not change counts toward a
        /// retry. Once more than Constant.RetryTimes polls in a row show no change, the printer is
        /// reset and the count restarts.
        /// </summary>
        private async Task SendReadyForReceiving()
        {
            int tmp = 0;
            int retry = 0;
            tmp = ResPrinter.AppBufferUsageSize;
            do
            {
                await SendCmd(CommandCode.P04, "");
                WaitRevCmdP04.Wait();
                WaitRevCmdP04.Reset();
                if (ResPrinter.AppBufferUsageSize == 0) break;
                if (tmp == ResPrinter.AppBufferUsageSize)
                {
                    retry++;
                }
                else
                {
                    retry = 0;
                }
                if (retry > Constant.RetryTimes)
                {
                    await ResetPrinter();
                    retry = 0;
                }
                tmp = ResPrinter.AppBufferUsageSize;
                await Task.Delay(100);
            } while (true);
            
            // Takes the baseline for the second phase. retry is not cleared here, so unchanged
            // polls left over from the first phase count toward the next reset.
            tmp = ResPrinter.FPGABufferFreeSpace;
            int confirmcnt = 0;
            do
            {
                await SendCmd(CommandCode.P11, "");
                WaitRevCmdP11.Wait();
                WaitRevCmdP11.Reset();
                if (ResPrinter.FPGABufferSize == ResPrinter.FPGABufferFreeSpace)//全部空
                {
                    // Requires two consecutive fully free readings: the first sets confirmcnt to 1
                    // and the second breaks, while any reading that is not fully free sets it back
                    // to 0.
                    if (confirmcnt < 1)
                    {
                        confirmcnt++;
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    confirmcnt = 0;
                }

                if (tmp == ResPrinter.FPGABufferFreeSpace)
                {
                    retry++;
                }
                else
                {
                    retry = 0;
                }
                if (retry > Constant.RetryTimes)
                {
                    await ResetPrinter();
                    retry = 0;
                }
                tmp = ResPrinter.FPGABufferFreeSpace;
                await Task.Delay(100);
            } while (true);
        }

        /// <summary>
        /// Does nothing unless CheckPrinting reports 0. It then waits in 10 ms steps for
        /// SendDataCount to drain, polls P06 until resStatus becomes 1, and polls P11 with P04
        /// until RaPrinterStep is 0.
        /// </summary>
        private async Task WaitProcessCheck()
        {
            int cnt225;
            int retryCnt = 0;
            if (await CheckPrinting() != 0) return;
            cnt225 = SendDataCount;
            while (SendDataCount != 0)
            {
                if (cnt225 == SendDataCount)
                {
                    // After 500 polls with SendDataCount unchanged, about 5 seconds, the system
                    // error is set and logged. This repeats on every further unchanged poll, but
                    // the loop keeps waiting for the count to reach 0.
                    if (++retryCnt >= 500)
                    {
                        ResPrinter.SetSystemError(true);
                        UIErrorFile.OutputText("Printer SystemError: StopRecord cnt>=500");
                    }
                }
                else
                {
                    retryCnt = 0;
                    cnt225 = SendDataCount;
                }
                await Task.Delay(10);
                // The null-conditional means no cancellation check happens when no sequence has
                // published a source.
                WaitRevCmdCTS?.Token.ThrowIfCancellationRequested();
            }
            // Cleared so that a 1 left over from an earlier reply cannot end the loop before a
            // fresh P06 reply arrives.
            resStatus = 0;
            do//220　ポーリング
            {
                await SendCmd(CommandCode.P06, "0");
                WaitRevCmdP06.Wait();
                WaitRevCmdP06.Reset();
                if (resStatus == 1) break;
                await Task.Delay(10);
                // retryCnt is not cleared after the drain loop, so the 6000 limit can include
                // unchanged drain polls. On reaching the limit, an error is recorded and the loop
                // is left instead of waiting further.
                if (++retryCnt >= 6000)
                {
                    ResPrinter.SetSystemError(true);
                    UIErrorFile.OutputText("Printer SystemError: StopRecord P06 cnt>=6000");
                    break;
                }
                WaitRevCmdCTS?.Token.ThrowIfCancellationRequested();
            } while (true);

            do
            {
                await SendCmd(CommandCode.P11, "");//a16　PrintProcessCheck
                WaitRevCmdP11.Wait();
                WaitRevCmdP11.Reset();
                await SendCmd(CommandCode.P04, "");
                WaitRevCmdP04.Wait();
                WaitRevCmdP04.Reset();

                // Both replies are awaited each round before RaPrinterStep is checked. The same
                // retryCnt continues from the P06 loop, so both loops share one 6000 budget.
                if (ResPrinter.RaPrinterStep == 0) break;
                await Task.Delay(10);
                if (++retryCnt >= 6000)
                {
                    ResPrinter.SetSystemError(true);
                    UIErrorFile.OutputText("Printer SystemError: StopRecord P11 cnt>=500");
                    break;
                }
                WaitRevCmdCTS?.Token.ThrowIfCancellationRequested();
            } while (true);
        }

    }
}
