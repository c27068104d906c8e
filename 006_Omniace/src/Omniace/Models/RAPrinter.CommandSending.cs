/*
 * Sends commands and buffered data to the printer and runs the setup sequence that starts chart
 * recording. SendCmd serializes callers with SendCmdLock, waits briefly for SendList to empty,
 * then queues the command under a fresh id and passes that id to TcpSendCmd. SendCmdExecute writes
 * the front of sendBuffer to dataSocket under sendlock and shifts the remaining bytes forward.
 * printChart claims the seqflg flag, sends a fixed order of commands and waits after each, setting
 * ReRecordStandbyError and stopping at the first failed wait.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Toolkit.Uwp.UI;
using Omniace.ViewModels;
using RA3100FileConverterWPF;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Windows.Storage.Streams;

namespace Omniace.Models
{
    public partial class RAPrinter
    {
        /// <summary>
        /// Queues one command and hands it to TcpSendCmd, which writes it to the command socket;
        /// the caller does not wait for the device reply here.
        /// </summary>
        public async Task SendCmd(CommandCode cmd, string parameter = "", int pos = 0)
        {
            // Counts 10 ms polls of SendList; the loop allows up to 101 polls, about one second,
            // before going on.
            int i = 0;

            // resStatus is cleared before every command, including one rejected because the
            // printer is unconnected.
            resStatus = 0;

            // With no connection, the system error is set and logged and nothing is queued or
            // sent.
            if (Status == PrinterFuncStatus.Unconnect)
            {
                ResPrinter.SetSystemError(true);
                _ = UIErrorFile.OutputText("Printer SystemError: SendCmd Unceonnect");
                return;
            }

            using (await SendCmdLock.LockAsync())
            {
                while (i <= 100)
                {
                    if (SendList.Count <= 0)
                    { break; }

                    await Task.Delay(10);

                    i++;
                }

                // i exceeds 100 only when every poll found SendList non-empty; the error is logged
                // and the command is still queued.
                if (i > 100)
                {
                    await UIErrorFile.OutputText("Printer NoResponse Err: ");
                }

                // lastId gives each queued command a new id, and TcpSendCmd receives that id
                // rather than the command itself.
                lastId++;

                info.commandCode = cmd;
                info.param = parameter;
                info.id = lastId;
                info.prc = false;
                info.pos = pos;

                SendList.Add(info);
                TcpSendCmd(info.id);
            }
        }
        private async void SendCmdExecute(int length)
        {
            if (length != 0)
            {

                lock (sendlock)
                {
                    SendDataLength = length;

                    if (SendDataLength == 0)
                    {
                        sendDataStatus = SendDataStatus.Sending;
                        return;
                    }

                    // Only the first length bytes go out, for example SendDataCount 300 and length
                    // 100 send bytes 0 to 99, then bytes 100 to 299 move to the front and
                    // SendDataCount becomes 200.
                    byte[] cmdData = new byte[SendDataLength];
                    Array.Copy(sendBuffer, cmdData, SendDataLength);

                    try
                    {
                        dataSocket.Send(cmdData);
                    }
                    catch(Exception ex)
                    {
                        // A failed Send is only logged; the code below still removes those bytes
                        // from sendBuffer.
                        ResPrinter.SetSystemError(true);
                        _ = UIErrorFile.OutputText("Printer SystemError: "+ ex.Message + Environment.NewLine + ex.StackTrace);
                    }

                    sendDataStatus = SendDataStatus.Sending;

                    Array.Copy(sendBuffer, SendDataLength, sendBuffer, 0, SendDataCount - SendDataLength);
                    SendDataCount -= SendDataLength;
                    SendDataLength = 0;
                }
            }

        }
        public async Task printChart(DataSpeed dataSpeed)
        {
            var cts = new CancellationTokenSource();
            // The finally block clears WaitRevCmdCTS only if it still holds this source, so a
            // source set by a later call is kept.
            WaitRevCmdCTS = cts;

            try
            {
                // seqflg is a polled flag: wait for any running sequence to finish, claim it, then
                // wait until all buffered send data has gone.
                while (seqflg) { await Task.Delay(100); }
                seqflg = true;
                while (SendDataCount > 0) { await Task.Delay(100); }

                // If the current speed is below Constant.PrintSpeedAtEnd, it is raised to that
                // value before recording is stopped.
                if (PrintSpeed < Constant.PrintSpeedAtEnd)
                {
                    await SendCmd(CommandCode.P03, "3," + Constant.PrintSpeedAtEnd);
                    // Each wait blocks the thread until the device answers the matching command or
                    // PrintDataRevWaitTimeout passes, then re-arms it; a timeout ends the sequence.
                    if (is_wait_response_cmd(CommandCode.P03))
                    {
                        Status = PrinterFuncStatus.ReRecordStandbyError;
                        return;
                    }
                }

                await StopRecord();

                //P05
                {
                    PrintDataSpeed = dataSpeed;

                    // P05 gets "1" when the selected data speed is Ext and "0" for every other
                    // speed.
                    if (PrintDataSpeed.SelectedDataSpeed != DataSpeedEnum.Ext)
                    {
                        await SendCmd(CommandCode.P05, "0");
                        if (is_wait_response_cmd(CommandCode.P05))
                        {
                            Status = PrinterFuncStatus.ReRecordStandbyError;
                            return;
                        }
                    }
                    else
                    {
                        await SendCmd(CommandCode.P05, "1");
                        if (is_wait_response_cmd(CommandCode.P05))
                        {
                            Status = PrinterFuncStatus.ReRecordStandbyError;
                            return;
                        }
                    }
                }


                //3. P09
                await SendCmd(CommandCode.P09, "1,1,0,0");
                if (is_wait_response_cmd(CommandCode.P09))
                {
                    Status = PrinterFuncStatus.ReRecordStandbyError;
                    return;
                }

                //4. P03
                {
                    var mes = GetPrintResolution().ToString() + "," + (GetChartSpeed()).ToString();

                    // The P03 parameter is the print resolution and chart speed joined by a comma.
                    await SendCmd(CommandCode.P03, GetPrintResolution().ToString() + "," + (GetChartSpeed()).ToString());
                    if (is_wait_response_cmd(CommandCode.P03))
                    {
                        Status = PrinterFuncStatus.ReRecordStandbyError;
                        return;
                    }
                }

                //5. P08
                await StartRecord(PrintDataSpeed.SelectedDataSpeed == DataSpeedEnum.Ext);
                // Status becomes Recording only after StartRecord returns; the early returns leave
                // ReRecordStandbyError instead.
                Status = PrinterFuncStatus.Recording;
            }
            finally
            {
                // Runs on every exit, including early returns and exceptions, so seqflg is always
                // released for the next sequence.
                seqflg = false;
                stu_ChangePrintSpeed = false;
                cts.Dispose();
                if (WaitRevCmdCTS == cts) { WaitRevCmdCTS = null; }
            }
        }
    }
}
