/*
 * Prints a rendered image as a sequence of printer commands and raw line data. SendPrintImage runs
 * the steps on a background task in a fixed order: ReadySendPrintImage sends the P09, P03 and P05
 * setup commands and starts recording, FeedMargin sends an 8-line lead-in, PrintImage streams the
 * picture, an optional trailing margin follows, and StopRecord ends the job. The seqflg flag and
 * the WaitSendData event are shared between the feed and image steps. WaitRevCmdCTS lets a running
 * PrintImage be cancelled, which routes to ResetPrintProcess.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using MathNet.Numerics;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.UI;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Text;
using RA3100FileConverterWPF;
using System.Runtime.InteropServices.WindowsRuntime;

namespace Omniace.Models
{
    public partial class RAPrinter
    {
        #region print command

        /// <summary>
        /// Polls every 100 ms until seqflg clears, then holds it while sending lineCount all-zero
        /// lines, which print as blank because PrintImage sets bits only for dots to print. With
        /// lineCount of zero or less, nothing is sent but the flag is still taken and released.
        /// </summary>
        private async Task FeedMargin(int lineCount)
        {
            try
            {
                if (seqflg)
                {
                    while (seqflg)
                    {
                        await Task.Delay(100);
                    }
                }
                seqflg = true;
                if (lineCount > 0)
                {
                    byte[] drawingBlankData = new byte[lineCount * LINESIZE];
                    WaitSendData.Reset();
                    SendData(drawingBlankData, lineCount);
                    // The wait has a timeout and its result is ignored, so the method continues
                    // even if the send is never confirmed.
                    WaitSendData.Wait(Constant.PrintDataRevWaitTimeout);
                    WaitSendData.Reset();

                }
            }
            finally
            {
                seqflg = false;
            }
        }

        private async Task PrintImage(CanvasRenderTarget image, int lineCount)
        {
            // Both buffers are sized once for the largest chunk and reused for every chunk.
            int divLines = Math.Min(lineCount, Constant.SendImageBufferSize);

            byte[] sendBuff = new byte[LINESIZE * divLines];
            // Four bytes per source pixel, read as BGRA rows of PrintYTChartWidth pixels.
            byte[] sourceBuff = new byte[Constant.PrintYTChartWidth * divLines * 4];

            if (lineCount > 0)
            {
                int i, j, k;
                int x;

                int sentLines = 0;
                int printerNoResTime = 0;
                while (sentLines < lineCount)
                {
                    WaitRevCmdCTS?.Token.ThrowIfCancellationRequested();

                    // Before each chunk a P04 command is sent and its reply awaited without
                    // timeout; the free space read on the next line then limits the chunk.
                    await SendCmd(CommandCode.P04, "");
                    WaitRevCmdP04.Wait();
                    WaitRevCmdP04.Reset();

                    // Free bytes are divided by bytes per line (width / 8), then capped by the
                    // remaining lines and the buffer size. For example, a width of 1024 gives 128
                    // bytes per line, so 1000 free bytes allow 7 lines.
                    int sendLine = Math.Min(Math.Min(ResPrinter.AppBufferFreeSpaceSub / (Constant.PrintYTChartWidth / 8), lineCount - sentLines), divLines);
                    if (sendLine > 0)
                    {
                        image.GetPixelBytes(sourceBuff.AsBuffer(), 0, sentLines, Constant.PrintYTChartWidth, sendLine);

                        //color counvert to ESC/Page
                        for (i = 0; i < sendLine; i++)
                        {
                            for (j = 0; j < LINESIZE; j++)
                            {
                                int checksum = 0;
                                for (k = 0; k < 8; k++)
                                {
                                    // Output byte j, bit k maps to pixel j*8+k, so the leftmost of
                                    // each 8 pixels lands in the lowest bit; the *4 steps over
                                    // BGRA pixels.
                                    x = ((i * Constant.PrintYTChartWidth) + (j * 8) + k) * 4;
                                    int md = sourceBuff[x]; // B colorDot
                                    // Any pixel whose blue byte is not 0xFF becomes a printed dot.
                                    checksum += Convert.ToInt32(!(md == 0xFF)) << k;
                                }
                                sendBuff[i * LINESIZE + j] = (byte)checksum;
                            }
                        }
                        RevSendLength = 0;

                        //send data
                        WaitSendData.Reset();

                        SendData(sendBuff, sendLine);
                        WaitSendData.Wait(Constant.PrintDataRevWaitTimeout);
                        WaitSendData.Reset();

                        sentLines += sendLine;
                        printerNoResTime = 0;
                    }
                    else
                    {
                        // Counts consecutive polls with no room for even one line; a successful
                        // chunk resets it.
                        printerNoResTime++;
                    }
                    if (sentLines < lineCount)
                    {
                        //prevent printer not response
                        if (printerNoResTime < 600)
                        {
                            await Task.Delay(100);
                        }
                        else
                        {
                            ResPrinter.SetSystemError(true);

                            UIErrorFile.OutputText("Printer SystemError: PrintImage retryCnt>=600");
                            break;
                        }

                    }
                }
            }
        }

        public async Task PrintText(string printText, int feedLength)
        {
            // Text is drawn at scale 4, so the image height is the line count and the trailing
            // margin is feedLength*40 lines.
            using (CanvasRenderTarget image = DrawTextForPrint(4f, printText, Constant.PrintHeaderHeight, false))
            {
                if (image != null)
                {
                    await SendPrintImage(image, (int)image.Bounds.Height, true, 4, feedLength);
                }
            }
        }

        public async Task SendPrintImage(CanvasRenderTarget image, int lineCount, bool enableMargin,int scale,int feedLength)
        {
            var cts = new CancellationTokenSource();
            // Stored so PrintImage can check it on every chunk; a cancellation surfaces as
            // OperationCanceledException and triggers ResetPrintProcess.
            WaitRevCmdCTS = cts;
            try
            {
                try
                {
                    await Task.Run(
                        async () =>
                        {
                            Status = PrinterFuncStatus.PrintImage;

                            await ReadySendPrintImage(scale);
                            await FeedMargin(8);
                            await PrintImage(image, lineCount);

                            if (enableMargin)
                            {
                                // For example, feedLength 3 at scale 4 feeds 3*10*4 = 120 blank
                                // lines.
                                await FeedMargin(feedLength * 10 * scale);
                            }

                            await StopRecord();
                        }
                        , cts.Token
                    ).ConfigureAwait(false);
                }
                catch (OperationCanceledException)
                {
                    await ResetPrintProcess();
                }
            }
            finally
            {
                cts.Dispose();
                // Cleared only if no other job has installed its own source since this one
                // started.
                if (WaitRevCmdCTS == cts) WaitRevCmdCTS = null;
                // Runs on success, cancellation or other exceptions, so the flag and status never
                // stay stuck in the printing state.
                seqflg = false;
                Status = PrinterFuncStatus.DeviceFound;
            }

        }

        private async Task ReadySendPrintImage(int scale)
        {
            int quality = 0;

            //Default is 300dpi
            switch (scale)
            {
                case 1:
                    quality = 0;//300dpi
                    break;
                case 2:
                    quality = 1;//600dpi
                    break;
                case 4:
                    quality = 2;//1200dpi
                    break;
                case 8:
                    quality = 3;//2400dpi
                    break;
                default:
                    quality = 0;//300dpi
                    break;
            }
            // Each command blocks on its reply event, which is then reset for the next use. The
            // P03 argument carries the quality level, and any unsupported scale falls back to 0.
            await SendCmd(CommandCode.P09, "1,1,0,0");
            WaitRevCmdP09.Wait();
            WaitRevCmdP09.Reset();

            await SendCmd(CommandCode.P03, quality.ToString() + ",3000");
            WaitRevCmdP03.Wait();
            WaitRevCmdP03.Reset();

            await SendCmd(CommandCode.P05, "1");
            WaitRevCmdP05.Wait();
            WaitRevCmdP05.Reset();

            await StartRecord(false);
        }

        #endregion
    }
}
