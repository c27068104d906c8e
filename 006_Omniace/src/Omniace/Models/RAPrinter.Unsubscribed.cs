/*
 * Connects to the RA printer over a data port and a command port and runs record control. Connect
 * stores the endpoints, opens both ports, walks the P-command sequence and feeds blank lines.
 * SendCmd queues each command for a pool thread, which either sends an entry already listed in
 * SendList or appends a new one. FeedAtPrintClosed, SetYTScrollPrintReady and SetPrintClose start
 * background tasks that poll or send commands and report through Status and the stu_ flags.
 * TcpSendData copies the shared send buffer and writes it to the data socket.
 */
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
        /// Runs the connection sequence P00, P01, P03, P04, P11, P05, P06 "1", P09 "0", then feeds
        /// blank lines. Each step waits for its reply. On failure it returns the negated sum of
        /// that step's error status and resStatus, so a NAK (resStatus -1) returns -(Error - 1). It
        /// returns 0 once a P11 reply shows the record, chart and head-lock bits clear.
        /// </summary>
        public async Task<int> Connect(string hostName, int dataPort, int commandPort, DataSpeed printDataSpeed)
        {
            HostName = hostName;
            DataPort = dataPort;
            CommandPort = commandPort;
            PrintDataSpeed = printDataSpeed;

            DataPortConnect(hostName, dataPort);
            CommandPortConnect(hostName, commandPort);

            // Status names each step before its command and is left there on an early return;
            // ConnectionComCheck is replaced at once by ConnectionDataCheck.
            Status = PrinterFuncStatus.ConnectionComCheck;
            Status = PrinterFuncStatus.ConnectionDataCheck;
            await SendCmd(CommandCode.P00, "");
            // A true is_wait_response_cmd result and a negative resStatus both end the sequence
            // with the same code for the step.
            if (is_wait_response_cmd(CommandCode.P00))
            {
                return -((int)PrinterFuncStatus.ConnectionComError + resStatus);
            }
            if (resStatus < 0)
            {
                return -((int)PrinterFuncStatus.ConnectionComError + resStatus);
            }

            Status = PrinterFuncStatus.AllocDevice;
            await SendCmd(CommandCode.P01, "");
            if (is_wait_response_cmd(CommandCode.P01))
            {
                return -((int)PrinterFuncStatus.AllocDeviceError + resStatus);
            }
            if (resStatus < 0)
            {
                return -((int)PrinterFuncStatus.AllocDeviceError + resStatus);
            }

            Status = PrinterFuncStatus.DLLChecking;

            Status = PrinterFuncStatus.ChangeRecord;
            // The P03 speed index is the selected speed's enum value, 100 + the speed unit for
            // AnySpeed, or 200 for Ext; e.g. a unit value of 2 gives "resolution,102".
            var index = (uint)PrintDataSpeed.SelectedDataSpeed;
            if (PrintDataSpeed.SelectedDataSpeed == RAPrinter.DataSpeedEnum.AnySpeed)
            {
                index = 100 + (uint)PrintDataSpeed.AnySpeedSetting.SpeedUnit;
            }
            if (PrintDataSpeed.SelectedDataSpeed == RAPrinter.DataSpeedEnum.Ext)
            {
                index = 200;
            }
            await SendCmd(CommandCode.P03, $"{GetPrintResolution()},{index}");
            if (is_wait_response_cmd(CommandCode.P03))
            {
                return -((int)PrinterFuncStatus.ChangeRecordError + resStatus);
            }
            if (resStatus < 0)
            {
                return -((int)PrinterFuncStatus.ChangeRecordError + resStatus);
            }
            // paperLength starts again at zero once the record has been changed.
            paperLength = 0;

            Status = PrinterFuncStatus.GetBufferFreeSpace;
            await SendCmd(CommandCode.P04, "");
            if (is_wait_response_cmd(CommandCode.P04))
            {
                return -((int)PrinterFuncStatus.GetBufferFreeSpaceError + resStatus);
            }
            if (resStatus < 0)
            {
                return -((int)PrinterFuncStatus.GetBufferFreeSpaceError + resStatus);
            }

            Status = PrinterFuncStatus.GetPrintableTargetStatus;
            await SendCmd(CommandCode.P11, "");
            if (is_wait_response_cmd(CommandCode.P11))
            {
                return -((int)PrinterFuncStatus.GetPrintableTargetStatusError + resStatus);
            }
            if (resStatus < 0)
            {
                return -((int)PrinterFuncStatus.GetPrintableTargetStatusError + resStatus);
            }
            // The printer's reported length becomes AddPaperLength and the report is zeroed; this
            // is the base that SendPrintImage compares against PaperUsedLength.
            AddPaperLength = ResPrinter.PaperLength;
            ResPrinter.PaperLength = 0;

            Status = PrinterFuncStatus.PrintCommandCheck;

            Status = PrinterFuncStatus.CancelAtFpgaAbnormal;
            await SendCmd(CommandCode.P05, "");
            if (is_wait_response_cmd(CommandCode.P05))
            {
                return -((int)PrinterFuncStatus.CancelAtFpgaAbnormalError + resStatus);
            }
            if (resStatus < 0)
            {
                return -((int)PrinterFuncStatus.CancelAtFpgaAbnormalError + resStatus);
            }

            Status = PrinterFuncStatus.ReRecordStandby;
            await SendCmd(CommandCode.P06, "1"); //Print 16lines
            if (is_wait_response_cmd(CommandCode.P06))
            {
                return -((int)PrinterFuncStatus.ReRecordStandbyError + resStatus);
            }
            if (resStatus < 0)
            {
                return -((int)PrinterFuncStatus.ReRecordStandbyError + resStatus);
            }

            Status = PrinterFuncStatus.RecordClosing;
            await SendCmd(CommandCode.P09, "0");
            if (is_wait_response_cmd(CommandCode.P09))
            {
                return -((int)PrinterFuncStatus.RecordClosingError + resStatus);
            }
            // Status becomes Operating before the P09 result is checked, so a negative result
            // returns with Status still Operating.
            Status = PrinterFuncStatus.Operating;
            if (resStatus < 0)
            {
                return -((int)PrinterFuncStatus.RecordClosingError + resStatus);
            }

            Status = PrinterFuncStatus.Standby;

            // The chart speed value is fed as blank lines in chunks limited by the send buffer,
            // the free app buffer and the lines left. E.g. buffer 21600, free 4320 and 50 left
            // give min(100, 20, 50) = 20, leaving 30.
            double printLength = this.GetChartSpeed();
            double lastLen;
            int setlen;
            uint intPrintLength = (uint)printLength;
            await SendCmd(CommandCode.P06, "0"); //No print 16lines
            do
            {
                await SendCmd(CommandCode.P11, "");
                lastLen = printLength;

                setlen = Math.Min(Constant.SendImageBufferSize/216, Math.Min((int)ResPrinter.AppBufferFreeSpaceSub / 216, (int)intPrintLength));
                FeedMarginNoCeck(setlen);

                printLength -= setlen;
                intPrintLength = (uint)printLength;
                // Spins without yielding until the P11 reply is in and StateBits differ from 0x6.
                while ((is_wait_response_cmd(CommandCode.P11)) || (ResPrinter.StateBits == 0x6))
                {
                }
            } while (lastLen > printLength);
            // The loop ends when a pass feeds no line, e.g. when no buffer is free; whatever
            // length remains is fed here without a space check.
            FeedMarginNoCeck((int)intPrintLength); //1pattern 1ms 200Pattern 200msec 200Pattern = 12000 pixel 12000/216 = 55.55 line

            await SendCmd(CommandCode.P11, "");
            lastLen = printLength;
            while ((is_wait_response_cmd(CommandCode.P11)) || ((ResPrinter.StateBits & 0x7) != 0))
            {
            };

            UIErrorFile.OutputText(">>> ResPrinter.PaperLength "+ResPrinter.PaperLength);


            UIErrorFile.OutputText($"Printer connection succeeded.({hostName}:{dataPort}/{hostName}:{commandPort})");
            return 0;
        }

        /// <summary>
        /// Returns as soon as the work is queued. Awaiting it does not wait for the command to be
        /// listed or sent, and successive calls may take comLock in a different order than they
        /// were made. printCnt counts P06 calls at call time.
        /// </summary>
        public async Task SendCmd(CommandCode cmd, string parameter = "")
        {
            ThreadPool.QueueUserWorkItem(val =>
            {
                lock (comLock)
                {
                    int lastId;
                    // lastId is the id of the last entry, or -1 for an empty list, so the first
                    // command gets id 0 and later ones continue from the last id.
                    lastId = SendList.Count - 1;
                    if (lastId >= 0)
                        lastId = SendList[lastId].id;

                    var maxCmd = CommandCode.P99;
                    for (var c = 0; c < SendList.Count; c++)
                    {
                        if (maxCmd < (CommandCode)Enum.Parse(typeof(CommandCode), SendList[c].commandCode.ToString()))
                            maxCmd = (CommandCode)Enum.Parse(typeof(CommandCode), SendList[c].commandCode.ToString());

                        // A code already in SendList is sent again under its stored id and is not
                        // added again, so this call's parameter is not stored.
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
            if(cmd == CommandCode.P06)
            { 
                printCnt++;
            }
        }

        /// <summary>
        /// Same as the overload above, except that a new entry also records pos; an existing entry
        /// keeps its own parameter and pos.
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
        /// Returns at once and does the work on a pool task. It waits until SendDataCount reaches 0
        /// and RecordStatus is true, then waits 2 s. It then polls P11 until FPGABufferFreeSpace
        /// exceeds 30000 and sends P02. Finally it feeds 15 lines when printCnt is 1, and 35
        /// otherwise.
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
                    // A missing reply or a negative status just repeats the poll after half of
                    // RAPrintFeedPolling2Interval.
                    if (is_wait_response_cmd(CommandCode.P11))
                    { }
                    else if (resStatus < 0)
                    { }
                    else if (ResPrinter.FPGABufferFreeSpace > 30000 )
                    {
                        await SendCmd(CommandCode.P02, "");
                        // A P02 failure sets RecordClosingError, clears stu_SetPrintClose and
                        // skips the final feed.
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
        /// Sends lineCount blank lines in chunks of at most SendImageBufferSize / LINESIZE lines,
        /// each only once AppBufferFreeSpaceSub can take it. E.g. 35 lines with a 20-line chunk go
        /// out as 20, then 15. A zero or negative count sends nothing.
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



                    // Each wait pass requests P11 and sleeps RAPrintFeedPollingInterval before the
                    // free space is read again.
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
                    // A zeroed array of setLine lines is the blank feed data.
                    SendData(new byte[LINESIZE * setLine], setLine);
                    UIErrorFile.OutputText($"Feed Margin FPGAUsageSize({ResPrinter.AppBufferUsageSize}) setFeedLength({setLine})");
                    lineCount -= setLine;
                    await Task.Delay((int)Constant.RAPrintMarginFeedInterval);
                }
            }
        }

        /// <summary>
        /// Starts a YT scroll record with P06 option 0 (without the 16 printed lines). It returns
        /// at once while any printer error is set or a previous start is still
        /// flagged; the flag stays set after success.
        /// </summary>
        public void SetYTScrollPrintReady(AnnotationInfo info, DataSpeed dataSpeed)
        {
            if (CheckError(ResPrinter))
                return;

            if (stu_SetYTScrollPrintReady)
                return;

            stu_SetYTScrollPrintReady = true;

            var task = Task.Run(async () =>
            {
                var option = 0;
                await SendCmd(CommandCode.P06, $"{option}");
                if (is_wait_response_cmd(CommandCode.P06))
                {
                    stu_SetYTScrollPrintReady = false;
                    return;
                }
                if (resStatus < 0)
                {
                    stu_SetYTScrollPrintReady = false;
                    return;
                }
            });

            task.ConfigureAwait(false);
        }

        //stopMode(プリント停止モード)
        //0:印字完了後、自動確定(デフォルト)
        //1:印字完了後、自動確定（デフォルト）：FPGAに溜まったプリントを破棄
        //500:アラーム待受状態で停止
        //501:アラーム待受状態で停止：FPGAに溜まったプリントを破棄
        public void SetPrintClose(AnnotationInfo info, int feedLength, int stopMode)
        {
            // Ignored while a close is running or ResetStatus is set. The flag is set before the
            // task starts, so a second call in the meantime returns here.
            if (stu_SetPrintClose || ResetStatus)
                return;

            stu_SetPrintClose = true;
            // Status stays RecordClosing until the task sets DeviceFound or RecordClosingError.
            Status = PrinterFuncStatus.RecordClosing;
            var task = Task.Run(async () =>
            {
                var option = 0;
                // At 225050 or more nothing is sent, and the record is left to finish by itself.
                // Below that, P06 and then P09 are sent with stopMode. After either, the printer
                // is back in DeviceFound and the flag is cleared for the next close.
                if(225050 <= feedLength)//memo l:3700mm以上なら確定させる(品質結果で決まった仕様)
                {
                    option = 0; //正常終了
                }
                else
                {
                    // stopMode goes to both P06 and P09; e.g. feedLength 1000 with stopMode 500
                    // sends P06 500 and P09 500.
                    option = stopMode; //強制終了
                    await SendCmd(CommandCode.P06, $"{option}");
                    if (is_wait_response_cmd(CommandCode.P06))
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

                    await SendCmd(CommandCode.P09, $"{option}");
                    if (is_wait_response_cmd(CommandCode.P09))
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
                }
                Status = PrinterFuncStatus.DeviceFound;
                stu_SetPrintClose = false;
            });
            task.ConfigureAwait(false);
        }

        /// <summary>
        /// Sends the first length bytes of sendBuffer on the data socket; being async void, its
        /// caller does not wait for the send.
        /// </summary>
        private async void TcpSendData(int length)
        {
            if (length == 0)
                return;

            lock(sendlock)
            { 
                SendDataLength = length;
            }
            // The bytes are copied out first, so sendBuffer can be refilled while the send is in
            // progress.
            byte[] local = new byte[length];
            Array.Copy(sendBuffer, local, length);
            try
            {
                Debug.WriteLine($"send start:"+length);
                await dataSocket.SendAsync(new ArraySegment<byte>(local, 0, length), SocketFlags.None);
                Debug.WriteLine($"send end");
            }
            catch (Exception e)
            {
                UIErrorFile.OutputText(e.ToString());
            }

            // SendDataCount drops by length after the send ends or fails, so a failed send does
            // not hold up FeedAtPrintClosed, which waits for the count to reach 0. A zero length
            // returns earlier without changing it.
            SendDataCount -= (int)length;
        }
    }
}
