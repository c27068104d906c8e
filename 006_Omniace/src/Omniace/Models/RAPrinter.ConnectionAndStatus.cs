/*
 * Connects to the printer and tracks its status. ConnectPrinter opens a data socket and a command
 * socket, retrying each. It then runs a fixed chain of commands, waiting on and resetting one
 * event per command, so the steps run strictly in order. After that, DataReceiveCallback keeps
 * reading fixed-layout status records from the data socket into the shared ResPrinter. It also
 * keeps a running paper length and a received-byte count, and releases WaitSendData when enough
 * has been received. Error paths set ResPrinter's SystemError flag, log through UIErrorFile and
 * call ResetPrintProcess. Nested types hold the bindable status flags, the command-reply event
 * data and small settings records.
 */
using Microsoft.Graphics.Canvas;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Collections.Concurrent;
using Timer = System.Timers.Timer;
using Prism.Mvvm;
using Windows.Foundation;
using Windows.Graphics.Imaging;
using Omniace.ViewModels;
using Omniace.Modules;

namespace Omniace.Models
{
    public partial class RAPrinter
    {
        /// <summary>
        /// Sends P09 with the single parameter 0 and does not wait on WaitRevCmdP09, unlike the
        /// four-parameter P09 that ConnectPrinter sends and then waits for.
        /// </summary>
        public async Task ResetPrinter()
        {
            await SendCmd(CommandCode.P09, "0");
        }

        /// <summary>
        /// Restarts the used paper length from zero: the printer's own count keeps running, and
        /// the offset both readings add to it (the data-port status and the P11 reply) takes off
        /// what has been counted so far. No command is sent and the status stays as it is.
        /// </summary>
        public void ResetPaperLength()
        {
            // For example, with AddPaperLength at 0 and a reading of 500, the offset becomes -500.
            // The next status record with a raw count of 520 then gives 20.
            AddPaperLength -= ResPrinter.PaperLength;
            ResPrinter.PaperLength = 0;
            PaperUsedLength = 0;
        }



        /// <summary>
        /// True when any of the five bindable error flags is set. DataOverflow, CommandError and
        /// DataEmpty from the same status byte are not considered.
        /// </summary>
        public static bool CheckError(ResPrinterStatus resPrinter)
        {
            return (resPrinter.SystemError || resPrinter.HeadLockStatus || resPrinter.HeadTempError || resPrinter.MotorDriverErr || resPrinter.ChartStatus);
        }


        /// <summary>
        /// This returns null and 0 for a null sheet. Inactive, hidden and unassigned channels are
        /// skipped (this unit has no output channels), as are areas that do not map to a graph
        /// slot within range.
        /// channelCount is the size of the largest slot.
        /// </summary>
        public static (List<Channel>[] channelSet, int channelCount) MakeChannelSetForGraph(Sheet sheet)
        {
            if (sheet == null)
            {
                return (null, 0);
            }

            // Every slot gets an empty list before the loop, so callers never see a null entry,
            // even for slots with no channels.
            var channels = new List<Channel>[Constant.MAX_GRAPH_DIVISION];
            var maxCount = 0;

            for (int j = 0; j < channels.Length; j++)
            {
                channels[j] = new List<Channel>();
            }

            // Walks DisplayChannels by index up to sheet.ChannelCount, so it relies on
            // DisplayChannels holding at least that many entries.
            for (int i = 0; i < sheet.ChannelCount; i++)
            {
                var C = sheet.DisplayChannels[i];
 
                if (!C.Active || !C.ChannelVisibility || C.AssignedArea == null)
                {
                    continue;
                }

                var area = GraphSetting.GetAreaName(C.AssignedArea.Name, GraphSetting.AreaName.G1);
                GraphSetting.GraphName graphName;
                int chIDX = 0;

                if (!GraphSetting.ConvertAreaName2GraphName(area, out graphName))
                {
                    continue;
                }

                chIDX = (int)graphName;

                // The graph name's enum value is used directly as the slot index, and values past
                // the last slot are dropped instead of widening the array.
                if (chIDX >= channels.Length)
                {
                    continue;
                }

                channels[chIDX].Add(C);

                // For example, three channels in G1 and one in G2 give maxCount 3. If every
                // channel is skipped, maxCount stays 0 but the slot array is still returned.
                if (maxCount < channels[chIDX].Count)
                {
                    maxCount = channels[chIDX].Count;
                }
            }

            return (channels, maxCount);
        }



        /// <summary>
        /// Timer handler. Being async void, it returns to the timer at the first await, so the
        /// timer does not wait for ResetPrintProcess to finish.
        /// </summary>
        private async void ProcCheckTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            await ResetPrintProcess();
        }

        /// <summary>
        /// Do ErrorProc.
        /// </summary>
        public async Task ErrorProc(string message, bool setSystemErr)
        {
            // Each call writes two log lines: this general one, then a SystemError or Error line.
            // Both branches end in ResetPrintProcess, so setSystemErr changes only the flag and
            // the wording.
            UIErrorFile.OutputText($"Printer Error Message: {message}");

            // Do SystemError Proc.
            if (setSystemErr)
            {
                ResPrinter.SetSystemError(true);
                UIErrorFile.OutputText($"Printer SystemError: {message}");
                await ResetPrintProcess();
            }
            else // Do ResetPrintProcess.
            {
                UIErrorFile.OutputText($"Printer Error: {message}");
                await ResetPrintProcess();
            }
        }

        #region ResPrinterStatus

        /// <summary>
        /// Status snapshot filled mainly by DataReceiveCallback. Buffer counts and most flags are
        /// plain fields. The five error flags are properties with private setters that go through
        /// SetProperty, so bound views are notified, and outside code can change them only through
        /// the Set methods below.
        /// </summary>
        public class ResPrinterStatus : BindableBase
        {
            /// <summary>
            /// アプリケーションが送信したデータバッファ内の コマンドエラー発生時点のコマンドポインタ
            /// </summary>
            public int Status;

            /// <summary>
            ///RAプリンタAppアプリケーションが使用するバッファサイズ
            /// </summary>
            public int AppBufferSize;

            /// <summary>
            /// アプリケーションがバッファ内の空いている容量
            /// </summary>
            public uint AppBufferFreeSpace;

            /// <summary>
            /// RAプリンタAppアプリケーションが使用するバッファ内の使用中の容量を計算した結果
            /// </summary>
            public int AppBufferUsageSize;

            /// <summary>
            /// Do Subtraction
            /// </summary>
            public int AppBufferFreeSpaceSub;

            // 対象バッファ(ビット1:app/0:FPGA)、印刷中不使用(ビット4)
            /// <summary>
            /// データバッファ取得完了
            /// </summary>
            public bool DataEmpty;

            // 対象バッファ(ビット1:app/0:FPGA)、印刷中不使用(ビット4)
            /// <summary>
            /// データのオーバーフロー検出
            /// </summary>
            public bool DataOverflow;

            // 対象バッファ(ビット1:app/0:FPGA)
            /// <summary>
            /// コマンドエラー検出
            /// </summary>
            public bool CommandError;


            // Status1～4
            /// <summary>
            /// モータドライバエラー
            /// </summary>
            private bool _MotorDriverErr;

            /// <summary>
            /// Prism's SetProperty raises PropertyChanged only when the value actually changes, so
            /// re-reading the same bit in every status record causes no repeated notification.
            /// </summary>
            public bool MotorDriverErr
            {
                get
                {
                    return _MotorDriverErr;


                }

                private set
                {

                    SetProperty(ref _MotorDriverErr, value);
                }
            }

            // Status1~4
            /// <summary>
            /// ヘッド温度計測エラー
            /// </summary>
            private bool _HeadTempError;

            public bool HeadTempError
            {
                get
                {
                    return _HeadTempError;


                }

                private set
                {

                    SetProperty(ref _HeadTempError, value);
                }
            }

            // Status1~4
            /// <summary>
            /// ヘッドロックエラー
            /// </summary>
            private bool _HeadLockStatus;

            public bool HeadLockStatus
            {
                get
                {
                    return _HeadLockStatus;


                }

                private set
                {

                    SetProperty(ref _HeadLockStatus, value);
                }
            }

            // Status1~4
            /// <summary>
            /// チャートストレージエラー
            /// </summary>
            private bool _ChartStatus;

            public bool ChartStatus
            {
                get
                {
                    return _ChartStatus;


                }

                private set
                {

                    SetProperty(ref _ChartStatus, value);
                }
            }

            /// <summary>
            /// 記録状態
            /// </summary>
            public bool RecordStatus;

            /// <summary>
            /// FPGA内バッファ空き容量、低画素プリンタの場合サーマルヘッドのデータバッファサイズ
            /// </summary>
            public int FPGABufferSize;

            /// <summary>
            /// Read from bytes 13 to 16 of each status record.
            /// </summary>
            public int FPGABufferFreeSpace;

            /// <summary>
            /// 記録紙長さ
            /// </summary>
            public double PaperLength;

            /// <summary>
            /// RAプリンタIF受信数データバッファ
            /// </summary>
            public int RaPrinterIFRxSize;

            /// <summary>
            /// RAプリンタIFステップ単位
            /// </summary>
            public int RaPrinterStep;

            // Status1~4
            /// <summary>
            /// システムエラー
            /// </summary>
            private bool _SystemError;

            public bool SystemError
            {
                get
                {
                    return _SystemError;


                }

                private set
                {

                    SetProperty(ref _SystemError, value);
                }
            }



            /// <summary>
            /// RAプリンタ情報
            /// </summary>
            internal object resPrinter;

            /// <summary>
            /// These setters are the only way to change the private-setter flags from outside the
            /// class. SystemError is set this way by ConnectPrinter, ErrorProc and
            /// DataReceiveCallback.
            /// </summary>
            public void SetMotorDriverErr(bool inValue)
            {
                this.MotorDriverErr = inValue;
            }
            public void SetHeadTempError(bool inValue)
            {
                this.HeadTempError = inValue;
            }
            public void SetHeadLockStatus(bool inValue)
            {
                this.HeadLockStatus = inValue;
            }
            public void SetChartStatus(bool inValue)
            {
                this.ChartStatus = inValue;
            }
            public void SetSystemError(bool inValue)
            {
                this.SystemError = inValue;
            }

        }

        #endregion ResPrinterStatus
        #region PrintChNameItem

        /// <summary>
        /// Pairs a start and end position with a name. The constructor only copies the three
        /// values.
        /// </summary>
        public class PrintChNameItem
        {
            public float Start
            {
                get;
                set;
            }
            public float End
            {
                get;
                set;
            }
            public string Name
            {
                get;
                set;
            }

            public PrintChNameItem(float start, float end, string name)
            {
                Start = start;
                End = end;
                Name = name;
            }
        }


        #endregion PrintChNameItem



        #region PrinterInfo
        public class PrinterInfo
        {
            public string SerialNumber { get; set; }
            public int DeviceID { get; set; }
        }
        #endregion



        #region RecieveCmdResponseEventArgs
        /// <summary>
        /// Reply data for a command: ID and Ret (ACK 0, NAK 1) are always set, while Param stays
        /// null when the two-argument constructor is used.
        /// </summary>
        public class RecieveCmdResponseEventArgs : EventArgs
        {

            public enum Result
            {
                ACK = 0,
                NAK = 1,
            }

            public Result Ret
            {
                get;
                private set;
            }

            public string Param
            {
                get;
                private set;
            }

            public int ID
            {
                get;
                private set;
            }

            public RecieveCmdResponseEventArgs(int id, Result ret)
            {
                ID = id;
                Ret = ret;
            }
            public RecieveCmdResponseEventArgs(int id, Result ret, string param)
            {
                ID = id;
                Ret = ret;
                Param = param;
            }
        }
        #endregion
        /// <summary>
        /// Passed into ConnectPrinter and stored as PrintDataSpeed before the P03 parameters are
        /// built.
        /// </summary>
        public class DataSpeed
        {
            public DataSpeedEnum SelectedDataSpeed { get; set; }
            public AnySpeed AnySpeedSetting { get; set; }
        }
        /// <summary>
        /// Returns 0 on success and -1 on any failure, in which case SystemError is set.
        /// connectStatus counts the sockets opened: 1 after the data port, 2 after both. A failed
        /// data port returns before the command port is tried.
        /// </summary>
        public async Task<int> ConnectPrinter(string hostName, int dataPort, int commandPort, DataSpeed printDataSpeed)
        {
            int connectStatus = 0;

            Status = PrinterFuncStatus.Unconnect;

            // retry
            for (int i = 0; i < Constant.RetryTimes; i++)
            {
                try
                {
                    DataPortConnect(hostName, dataPort);
                    connectStatus += 1;
                    break;
                }
                catch (Exception)
                {
                }
                // Thread.Sleep blocks the calling thread instead of awaiting. It runs after every
                // failed attempt, including the last one, and a success skips it through the
                // break.
                Thread.Sleep(Constant.RetryInterval);
            }

            if (connectStatus == 0)
            {
                ResPrinter.SetSystemError(true);

                UIErrorFile.OutputText("Printer SystemError: Connect connectStatus==0");
                return -1;
            }

            // retry
            for (int i = 0; i < Constant.RetryTimes; i++)
            {
                try
                {
                    CommandPortConnect(hostName, commandPort);
                    connectStatus += 1;
                    break;
                }
                catch (Exception)
                {
                }
                Thread.Sleep(Constant.RetryInterval);
            }

            // Here connectStatus can only be 1 or 2, so this catches a data port that connected
            // while the command port did not.
            if (connectStatus != 2)
            {
                ResPrinter.SetSystemError(true);
                UIErrorFile.OutputText("Printer SystemError: Connect connectStatus==1");
                return -1;
            }
            else
            {
                // The host and ports are stored only once both sockets are open.
                HostName = hostName;
                CommandPort = commandPort;
                DataPort = dataPort;

                Status = PrinterFuncStatus.Connect;
            }




            // Check MessageDestinationinPhone
            await SendCmd(CommandCode.P10, "");
            // Each step sends one command, waits on that command's event and then resets it, so
            // the sequence stays in order. Without the Reset, a later Wait on the same event would
            // return without a new reply.
            WaitRevCmdP10.Wait();

            // Reset Flag
            WaitRevCmdP10.Reset();

          
            // Connect TCP PORT
            await SendCmd(CommandCode.P00, $"{(dataSocket.LocalEndPoint).ToString().Replace(":", ",")}");
            WaitRevCmdP00.Wait();

            // Reset Flag
            WaitRevCmdP00.Reset();

            // This continues only when the P10 reply found a device. Otherwise the connection is
            // marked a system error and -1 is returned.
            if (PrinterList.Count > 0 && Status == PrinterFuncStatus.DeviceFound)
            {
                // ClearPort
                await SendCmd(CommandCode.P01, $"{1},{this.PrinterList[0].SerialNumber}");
                // Only the first entry of PrinterList is used. Its serial number goes into every
                // P01.
                WaitRevCmdP01.Wait();

                // Reset Flag
                WaitRevCmdP01.Reset();

                // Clear TCP Port
                if (Status == PrinterFuncStatus.NoneDevice) // Excuted ClearPort command
                {
                    // When the reply to the first P01 leaves Status at NoneDevice, P01 is sent
                    // with 0 and then with 1 again for the same serial, each one awaited and
                    // reset.
                    await SendCmd(CommandCode.P01, $"{0},{this.PrinterList[0].SerialNumber}");
                    WaitRevCmdP01.Wait();

                    // Reset Flag
                    WaitRevCmdP01.Reset();

                    // Excute ClearPort command
                    await SendCmd(CommandCode.P01, $"{1},{this.PrinterList[0].SerialNumber}");
                    WaitRevCmdP01.Wait();

                    // Reset Flag
                    WaitRevCmdP01.Reset();
                }

                // Open Stream
                await SendCmd(CommandCode.P02, $"{1},{1}");
                WaitRevCmdP02.Wait();

                // Reset Flag
                WaitRevCmdP02.Reset();

                // Select PringerDevice
                await SendCmd(CommandCode.P09, $"{1},{1},{0},{0}");
                WaitRevCmdP09.Wait();

                // Reset Flag
                WaitRevCmdP09.Reset();

                // DataSpeedSetting///////////////////////////////////////////
                PrintDataSpeed = printDataSpeed;
                // PrintDataSpeed is assigned before the P03 parameter text is built from
                // GetPrintResolution and GetChartSpeed.
                await SendCmd(CommandCode.P03,
                              $"{GetPrintResolution()},{GetChartSpeed()}");
                WaitRevCmdP03.Wait();

                // Reset Flag
                WaitRevCmdP03.Reset();

                await SendCmd(CommandCode.P06, $"{0}");
                WaitRevCmdP06.Wait();

                // Reset Flag
                WaitRevCmdP06.Reset();

                // Release P11
                await SendCmd(CommandCode.P04, "");
                WaitRevCmdP04.Wait();

                // Reset Flag
                WaitRevCmdP04.Reset();

                // Enabling of fluctuation of printer status
                await SendCmd(CommandCode.P11, "");
                WaitRevCmdP11.Wait();

                // Reset Flag
                WaitRevCmdP11.Reset();

                // code 17 data Underflow  on
                await SendCmd(CommandCode.P17, "");
                WaitRevCmdP17.Wait();

                // Reset Flag
                WaitRevCmdP17.Reset();

                // Printer Init completed
                App.InitializeSequence |= App.InitializeSequenceFlag.RAPrinter;
            }
            else
            {
                // Error case of device notfound or other
                ResPrinter.SetSystemError(true);

                UIErrorFile.OutputText("Printer SystemError: Connect DeviceNotFound");
                return -1;
            }

            return 0;
        }



        /// <summary>
        /// Completion handler for the data socket. Each received block is read at fixed offsets:
        /// int32 status at 0, uint32 app buffer free space at 4, int32 received count at 8, a flag
        /// byte at 12, int32 FPGA free space at 13 and an int32 raw paper count at 17. BitConverter
        /// reads these in the machine's byte order.
        /// </summary>
        private async void DataReceiveCallback(IAsyncResult asyncResult)
        {
            var client = asyncResult.AsyncState as Socket;
            int ret = 0;
            try
            {
                // Any exception from EndReceive ends the receive chain: no new BeginReceive is
                // issued, so status updates stop.
                ret = client.EndReceive(asyncResult);
            }
            catch (Exception)
            {

                return;
            }
            // 0 bytes: the printer closed the link, and status updates end here too.
            if (ret == 0)
                return;

            ResPrinter.Status = BitConverter.ToInt32(RevDataBuffer, 0);
            // The listed negative codes mark a system error and release WaitSendData so that a
            // waiting sender is not left blocked. The CurrentCount check keeps Signal from being
            // called once the count is zero. Other values fall through unchanged.
            switch (ResPrinter.Status)
            {
                case -119: //// A - アプリケーション側バッファの空き容量計算エラー [FD FF FF F9]
                case -118:
                case -116: //// A – アプリバッファ使用量オーバーエラー  [FD FF FF FC]
                case -115:
       
                    ResPrinter.SetSystemError(true);

                    UIErrorFile.OutputText("Printer SystemError: DataReciveCallback:Status = " + ResPrinter.Status.ToString());

                    if (WaitSendData.CurrentCount > 0)
                    {
                        WaitSendData.Signal();
                    }
                    break;

                default:
                    break;
            }
            ResPrinter.AppBufferFreeSpace = BitConverter.ToUInt32(RevDataBuffer, 4);
            // Usage is the configured size minus the reported free space. For example, a size of
            // 1000 with 300 free gives 700 in use. With a margin of 0.9, AppBufferFreeSpaceSub is
            // max(900 - 700, 0) = 200, and it stays at 0 once usage passes the margined size.
            ResPrinter.AppBufferUsageSize = ResPrinter.AppBufferSize - (int)ResPrinter.AppBufferFreeSpace;
            ResPrinter.AppBufferFreeSpaceSub = Math.Max(((int)(ResPrinter.AppBufferSize * Constant.RAPrintBufferMargin)) - ResPrinter.AppBufferUsageSize, 0);
            ResPrinter.RaPrinterIFRxSize = BitConverter.ToInt32(RevDataBuffer, 8);
            // Bits of byte 12: 64 DataEmpty, 32 DataOverflow, 16 CommandError, 8 HeadTempError, 4
            // HeadLockStatus, 2 ChartStatus, 1 RecordStatus. For example, 68 sets DataEmpty and
            // HeadLockStatus. Bit 128 is not read, and MotorDriverErr and SystemError are not set
            // from this byte.
            ResPrinter.DataEmpty = ((RevDataBuffer[12] & 64) != 0);
            ResPrinter.DataOverflow = ((RevDataBuffer[12] & 32) != 0);
            ResPrinter.CommandError = ((RevDataBuffer[12] & 16) != 0);
            ResPrinter.SetHeadTempError((RevDataBuffer[12] & 8) != 0);
            ResPrinter.SetHeadLockStatus((RevDataBuffer[12] & 4) != 0);
            ResPrinter.SetChartStatus((RevDataBuffer[12] & 2) != 0);
            ResPrinter.RecordStatus = ((RevDataBuffer[12] & 1) != 0);
            ResPrinter.FPGABufferFreeSpace = BitConverter.ToInt32(RevDataBuffer, 13);
            // Adds up the device's received counts across records until the threshold check below
            // clears it.
            RevSendLength += ResPrinter.RaPrinterIFRxSize;
            preLength = paperLength;
            paperLength = BitConverter.ToInt32(RevDataBuffer, 17);

            // A raw count smaller than the previous one is treated as a counter wrap, and
            // PaperLenghtFFFF is added to the running offset. For example, a previous reading of
            // 900 followed by 20 counts as one wrap. Any drop in the raw value is handled this
            // way.
            if (preLength > paperLength)
            {
                AddPaperLength += Constant.PaperLenghtFFFF;
            }

            // PaperUsedLength is set to the same total here.
            ResPrinter.PaperLength = AddPaperLength + paperLength;
            PaperUsedLength = ResPrinter.PaperLength;

            // The next receive is started only after the whole record has been parsed, because it
            // reuses the same RevDataBuffer.
            client.BeginReceive(RevDataBuffer, 0, RevDataBuffer.Length, SocketFlags.None, new AsyncCallback(DataReceiveCallback), client);

            // Once the accumulated count reaches ReservedSendDataCount, sending resumes, the count
            // restarts at 0 and a waiter is released. For example, with 4096 reserved, records of
            // 3000 and 1500 reach 4500, and the extra 404 is dropped by the reset.
            if (RevSendLength >= ReservedSendDataCount)
            {
                sendDataStatus = SendDataStatus.Sending;
                RevSendLength = 0;
                if (WaitSendData.CurrentCount > 0)
                {
                    WaitSendData.Signal();
                }
            }
        }

    }
}
