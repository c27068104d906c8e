using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Omniace.ViewModels;
using Omniace.Views;
using Windows.UI.Popups;

namespace Omniace.Models
{
    public partial class RAPrinter
    {
        /// <summary>
        /// Queues the command on the thread pool and returns at once, so the await does not wait
        /// for queuing or sending. If an entry with the same code is already pending, that entry is
        /// transmitted again with its stored parameter and the new parameter is dropped. Otherwise
        /// a new entry is appended with the last id plus one, starting from 0 on an empty list.
        /// </summary>
        public async Task SendCmd(CommandCode cmd, string parameter = "")
        {
            ThreadPool.QueueUserWorkItem(val =>
            {
                lock (comLock)
                {
                    int lastId;
                    lastId = SendList.Count - 1;
                    if (lastId >= 0)
                        lastId = SendList[lastId].id;

                    // maxCmd is computed but not read.
                    var maxCmd = CommandCode.P99;
                    for (var c = 0; c < SendList.Count; c++)
                    {
                        if (maxCmd < (CommandCode)Enum.Parse(typeof(CommandCode), SendList[c].commandCode.ToString()))
                            maxCmd = (CommandCode)Enum.Parse(typeof(CommandCode), SendList[c].commandCode.ToString());

                        if (cmd == (CommandCode)Enum.Parse(typeof(CommandCode), SendList[c].commandCode.ToString()))
                        {
                            TcpSendCmd(SendList[c].id);
                            return;
                        }
                    }

                    var rc = new CommandInfo
                    {
                        commandCode = cmd,
                        param = parameter,
                        id = (lastId + 1)
                    };
                    SendList.Add(rc);
                }
            });
            // printCnt counts P06 requests, whether or not they are queued or answered.
            // FeedAtPrintClosed uses it to pick the 15-line or 35-line feed.
            if(cmd == CommandCode.P06)
            { 
                printCnt++;
            }
        }

        /// <summary>
        /// Same as SendCmd, but stores pos on a new entry. pos 1 marks a periodic poll, whose P11
        /// reply does not signal the waiter.
        /// </summary>
        public async Task SendCmd(CommandCode cmd, string parameter, int pos)
        {
            ThreadPool.QueueUserWorkItem(val =>
            {
                lock (comLock)
                {
                    int lastId;
                    lastId = SendList.Count - 1;
                    if (lastId >= 0)
                        lastId = SendList[lastId].id;

                    for (var c = 0; c < SendList.Count; c++)
                    {
                        if (cmd == (CommandCode)Enum.Parse(typeof(CommandCode), SendList[c].commandCode.ToString()))
                        {
                            TcpSendCmd(SendList[c].id);
                            return;
                        }
                    }

                    var rc = new CommandInfo
                    {
                        commandCode = cmd,
                        param = parameter,
                        id = (lastId + 1),
                        pos = pos
                    };
                    SendList.Add(rc);
                }
            });
            if (cmd == CommandCode.P06)
            {
                printCnt++;
            }
        }

        /// <summary>
        /// Starts the closing feed on a background task and returns at once. It waits for queued
        /// data to drain and for the record bit, then 2 s more. It then polls until FPGA free space
        /// exceeds 30000, ends the record with P02, and feeds blank lines.
        /// </summary>
        public async Task FeedAtPrintClosed()
        {
            _ = Task.Run(async () =>
            {
                while (SendDataCount > 0)
                {
                    await Task.Delay(1);
                }
                while (!ResPrinter.RecordStatus)
                {
                    await Task.Delay(1);
                }
                await Task.Delay(2000);
                while (true)
                {
                    await SendCmd(CommandCode.P11, ""); 
                    if (is_wait_response_cmd(CommandCode.P11))
                    { }
                    else if (resStatus < 0)
                    { }
                    else if (ResPrinter.FPGABufferFreeSpace > 30000 )
                    {
                        await SendCmd(CommandCode.P02, "");
                        if (is_wait_response_cmd(CommandCode.P02))
                        {
                            Status = PrinterFuncStatus.RecordClosingError;
                            stu_SetPrintClose = false;
                            return;
                        }
                        if (resStatus < 0)
                        {
                            Status = PrinterFuncStatus.RecordClosingError;
                            stu_SetPrintClose = false;
                            return;
                        }

                        break;
                    }
                    else
                    {
                        Debug.WriteLine($"Wait WaitPrinterBufferEmpty.P11");
                    }
                    await Task.Delay((int)(Constant.RAPrintFeedPolling2Interval / 2));
                }
                // Only the first P06 since construction gets the shorter 15-line feed; later
                // records get 35.
                if (printCnt == 1)//Test For Start piece
                {
                    UIErrorFile.OutputText($">>>>FeedNoPrint 15mm");
                    FeedMargin(15);
                }
                else
                {
                    UIErrorFile.OutputText($">>>>FeedNoPrint 35mm");
                    FeedMargin(35);//35.82
                }
            });
        }

        /// <summary>
        /// Feeds blank lines (all-zero raster) in chunks no larger than the per-send cap. Each
        /// chunk waits until the margin-scaled free space covers it. A wait longer than
        /// RAPrintRecvTimeout raises a popup but keeps waiting.
        /// </summary>
        private async Task FeedMargin(int lineCount)
        {
            if (lineCount > 0)
            {
                var appBufferSize = ResPrinter.AppBufferSize;
                var appBufCheckSize = appBufferSize * Constant.RAPrintBufferMargin;

                var offset = 0;
                var maxLine = Constant.SendImageBufferSize/ LINESIZE;
                while (lineCount > 0)
                {
                    var setLine = Math.Min(lineCount, maxLine);



                    // setLine is in lines but AppBufferFreeSpaceSub is in bytes, so this waits for
                    // at least setLine bytes of free space.
                    while (ResPrinter.AppBufferFreeSpaceSub < setLine)
                    {
                        await SendCmd(CommandCode.P11, "");
                        using var ctsTimeout = new CancellationTokenSource(Constant.RAPrintRecvTimeout);
                        await Task.Delay(Constant.RAPrintFeedPollingInterval);
                        if (ctsTimeout.IsCancellationRequested)
                        {
                            UIPopupFile.AddMessageString($"{Constant.Printer.ErrorFeatureStatus.CommandTransmission.RecvNGAfterTenSeconds}");
                        }
                        UIErrorFile.OutputText($"Feed wait append buffer appBuffer({appBufferSize}) {appBufCheckSize} > ({ResPrinter.AppBufferUsageSize}) setLine({setLine})");
                    }
                    SendData(new byte[LINESIZE * setLine], setLine);
                    UIErrorFile.OutputText($"Feed Margin FPGAUsageSize({ResPrinter.AppBufferUsageSize}) setFeedLength({setLine})");
                    lineCount -= setLine;
                    await Task.Delay((int)Constant.RAPrintMarginFeedInterval);
                }
            }
        }
    }
}
