/*
 * Gets the printer ready for a Y-T scroll recording. It takes the sequence lock and waits up to
 * about a second for the send queue to drain. If the annotation settings ask for one, it then
 * prints a header block and stops recording. Next it sends the P05, P09 and P03 setup commands,
 * each paired with its acknowledgement wait, then starts recording and sets Recording status.
 * Cancellation through WaitRevCmdCTS leads to ResetPrintProcess, and the finally block releases
 * every flag it set.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Shapes;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Geometry;
using Microsoft.Graphics.Canvas.Text;

namespace Omniace.Models
{
    public partial class RAPrinter
    {
        public async Task SetYTScrollPrintReady(DataSpeed dataSpeed, AnnotationInfo info = null)
        {
            stu_SetYTScrollPrintReady = true;
            // The whole sequence runs on a pool thread, so the blocking Wait calls on the
            // acknowledgement events below block that thread and not the caller's.
            await Task.Run(async () =>
            {
                var cts = new CancellationTokenSource();
                // Publishing the source in the shared field lets other code cancel this run; the
                // finally block clears the field only if it still holds this source.
                WaitRevCmdCTS = cts;
                try
                {
                    procCheckTimer.Start();
                    while (seqflg)
                        await Task.Delay(100);
                    // Takes the sequence lock as soon as the previous holder has released it, before
                    // the drain below awaits; the finally block always clears both flags, even on
                    // cancellation.
                    seqflg = true;
                    readyseqflg = true;

                    // Polls every 20 ms and gives up once 1000 ms have passed on sendStopWatch, so
                    // a queue that never empties delays setup by about one second rather than
                    // forever.
                    long waitStart = sendStopWatch.ElapsedMilliseconds;
                    while (SendList.Count > 0)
                    {
                        await Task.Delay(20);
                        if (sendStopWatch.ElapsedMilliseconds - waitStart >= 1000)
                            break;
                    }

                    PrintDataSpeed = dataSpeed;
                    Status = PrinterFuncStatus.RecordStandby;
                    bool strartFeedLength = false;
                    if (info != null)
                    {
                        // A header is printed if any of the first three Ordering slots is not Off,
                        // so Ordering must hold at least three entries; the loop below still walks
                        // every entry.
                        strartFeedLength = info.Ordering[0] != AnnotationInfo.AnnotationType.Off ||
                                        info.Ordering[1] != AnnotationInfo.AnnotationType.Off ||
                                        info.Ordering[2] != AnnotationInfo.AnnotationType.Off;
                        if (strartFeedLength)
                        {
                            await ReadySendPrintImage(4);
                            CanvasRenderTarget render = null;
                            ViewModels.Sheet sheetClone = null;
                            if (info.Sheet != null)
                            {
                                // Rendering uses a copy of the sheet, taken once, for all header
                                // parts; without a sheet the channel-name parts are skipped.
                                sheetClone = info.Sheet.Clone();
                            }
                            // Leaves a margin of 8 before the first header part.
                            FeedMarginNoCeck(8);
                            for (int i = 0; i < info.Ordering.Length; i++)
                            {
                                switch (info.Ordering[i])
                                {
                                    case AnnotationInfo.AnnotationType.Text:
                                        render = DrawTextForPrint(4f, info.Text, Constant.PrintHeaderHeight, false);
                                        await PrintImage(render, (int)render.Bounds.Height);
                                        break;
                                    case AnnotationInfo.AnnotationType.ChannelNameCenter:
                                        if (sheetClone != null)
                                        {
                                            render = DrawChannelNameListForPrint(4f, sheetClone, Constant.PrintHeaderHeight, false);
                                            await PrintImage(render, (int)render.Bounds.Height);
                                        }
                                        break;
                                    case AnnotationInfo.AnnotationType.ChannelNameZeroPosition:
                                        if (sheetClone != null)
                                        {
                                            render = DrawChannelNameZeroPositionForPrint(4f, sheetClone, Constant.PrintHeaderHeight, false);
                                            await PrintImage(render, (int)render.Bounds.Height);
                                        }
                                        break;
                                    case AnnotationInfo.AnnotationType.Scale:
                                        await PrintYTChart(sheetClone);
                                        break;
                                    default:
                                        break;
                                }
                                // Each part's render target is disposed after it is printed.
                                render?.Dispose();
                            }
                            // The header is printed as its own recording and stopped here, before
                            // the scroll recording is configured.
                            await StopRecord();
                            render = null;
                            sheetClone = null;
                        }
                    }

                    // Status is set back to RecordStandby before command setup, whichever branch
                    // ran above.
                    Status = PrinterFuncStatus.RecordStandby;

                    // Checked before any setup command is sent, so a cancellation during the
                    // header skips the P05, P09 and P03 exchange.
                    WaitRevCmdCTS?.Token.ThrowIfCancellationRequested();
                    // P05 takes "1" for the external data speed and "0" for every other speed.
                    if (PrintDataSpeed.SelectedDataSpeed != DataSpeedEnum.Ext)
                    {
                        await SendCmd(CommandCode.P05, "0");
                        WaitRevCmdP05.Wait();
                        // Each event is reset right after its wait, so the next command of the
                        // same code waits for a fresh reply.
                        WaitRevCmdP05.Reset();
                    }
                    else
                    {
                        await SendCmd(CommandCode.P05, "1");
                        WaitRevCmdP05.Wait();
                        WaitRevCmdP05.Reset();
                    }
                    await SendCmd(CommandCode.P09, "1,1,0,0");
                    WaitRevCmdP09.Wait();
                    WaitRevCmdP09.Reset();

                    // The P03 argument joins the print resolution and the chart speed with a
                    // comma.
                    await SendCmd(CommandCode.P03, GetPrintResolution().ToString() + "," + GetChartSpeed().ToString());
                    WaitRevCmdP03.Wait();
                    WaitRevCmdP03.Reset();

                    // A second check comes after the setup replies, so recording does not start
                    // once cancellation is requested.
                    WaitRevCmdCTS?.Token.ThrowIfCancellationRequested();

                    await StartRecord(PrintDataSpeed.SelectedDataSpeed == DataSpeedEnum.Ext);

                    // When a header was printed, FeedMarginNoCeck(8) already ran before it, so the
                    // margin is fed here only when no header was printed.
                    if (!strartFeedLength)
                        // Feed margin
                        FeedMarginNoCeck(8);

                    // Recording status is set only when every step above completes without
                    // cancellation.
                    Status = PrinterFuncStatus.Recording;
                }
                catch (OperationCanceledException)
                {
                    try
                    {
                        await ResetPrintProcess();
                    }
                    catch (Exception e1)
                    {
                        // A failure inside the reset is only logged, so the cancelled call still
                        // ends normally.
                        await UIErrorFile.OutputText("SetYTScrollPrintReadyで例外発生: " + e1);
                    }
                }
                finally
                {
                    // These lines run on success, cancellation and error alike, so a failed run
                    // never leaves the lock or ready flags set.
                    seqflg = false;
                    readyseqflg = false;
                    procCheckTimer.Stop();
                    stu_SetYTScrollPrintReady = false;
                    // A newer call may have stored its own source in the shared field, so the
                    // field is cleared only when it still holds this one.
                    if (WaitRevCmdCTS == cts)
                        WaitRevCmdCTS = null;
                    cts.Dispose();
                }
            });
        }
    }
}
