/*
 * Drives a printer over two TCP links: a command link carrying text commands that each end in
 * Delimiter, and a data link for raster lines. Each outgoing command is tracked in SendList. The
 * receive callback matches a reply to the first pending entry with the same command code, removes
 * that entry, records ACK or NAK in resStatus, parses any reply fields into properties and
 * ResPrinter, and signals that command's CountdownEvent. Callers send a command and then block in
 * is_wait_response_cmd on the same code, so those two steps must come in that order. Raster lines
 * are queued by SendData into sendBuffer and drained by a 30 ms timer under sendlock. Speed
 * changes and record closing run on background tasks, each guarded against re-entry by its own
 * flag.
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
        private bool readyseqflg;
        private bool closeseqflg;
        private int printCnt;
        private DataSpeed _PrintDataSpeed;

        public string HostName { get; set; }

        public int DataPort { get; set; }

        public int CommandPort { get; set; }

        /// <summary>
        /// Terminates every outgoing command in TcpSendCmd and marks the end of a reply in
        /// CommandReceiveCallback. The P03, P04, P10 and P11 field parsers search for a literal
        /// "\r\n" rather than this property.
        /// </summary>
        public string Delimiter { get; set; } = "\r\n";

        public PrinterFuncStatus Status { get; set; }

        public DataSpeed PrintDataSpeed { get => _PrintDataSpeed; set => _PrintDataSpeed = value; }

        public int TransferRate { get; set; }

        public int RaPrinterBufferSize { get; set; }

        public int SendThreshold { get; set; } = 1000;

        public double PaperUsedLength { get;  set; }

        public int PrintSpeed { get; set; }

        public int PrintResolution { get; set; }
        public string FPGAMajorVer { get; set; }
        public string FPGAMinorVer { get; set; }
        public string FPGARevision { get; set; }
        public bool ResetStatus { get; set; }

        Socket dataSocket;

        Socket commandSocket;

        /// <summary>
        /// Size of both receive buffers and of the assembly Buffer. A reply is collected in Buffer
        /// across reads until one read contains Delimiter.
        /// </summary>
        const int BufferSize = 1024;
        /// <summary>
        /// Offset in Buffer where the next received chunk is appended. It returns to 0 once a chunk
        /// containing Delimiter arrives.
        /// </summary>
        int bufWritePoint;

        int lastId;

        /// <summary>
        /// Set to 1 for ACK and to -1 for NAK by whichever reply was matched last. It is shared by
        /// all commands, so a waiter reads what the most recent reply left. A P17 ACK leaves it
        /// unchanged.
        /// </summary>
        int resStatus;

        /// <summary>
        /// Target of every BeginReceive on the command socket; each callback copies its bytes on
        /// into Buffer.
        /// </summary>
        private byte[] RevCommandBuffer { get; } = new byte[BufferSize];

        private byte[] RevDataBuffer { get; } = new byte[BufferSize];

        /// <summary>
        /// Assembled reply text. It is decoded whole as ASCII, so parsing works from fixed offsets
        /// at its start and from the first line end after them.
        /// </summary>
        private byte[] Buffer { get; } = new byte[BufferSize];

        /// <summary>
        /// Commands that are sent and still awaiting a reply. Lookup by code takes the first entry,
        /// so two outstanding commands with the same code are answered in list order.
        /// </summary>
        public List<CommandInfo> SendList = new List<CommandInfo> { };

        /// <summary>
        /// One event per awaited command code, each starting with count 1. The receive handler
        /// signals an event only while its count is above 0, and is_wait_response_cmd re-arms it
        /// after each wait.
        /// </summary>
        private readonly CountdownEvent WaitRevCmdP00 = new CountdownEvent(1);
        private readonly CountdownEvent WaitRevCmdP01 = new CountdownEvent(1);
        private readonly CountdownEvent WaitRevCmdP02 = new CountdownEvent(1);
        private readonly CountdownEvent WaitRevCmdP03 = new CountdownEvent(1);
        private readonly CountdownEvent WaitRevCmdP04 = new CountdownEvent(1);
        private readonly CountdownEvent WaitRevCmdP05 = new CountdownEvent(1);
        private readonly CountdownEvent WaitRevCmdP06 = new CountdownEvent(1);
        private readonly CountdownEvent WaitRevCmdP09 = new CountdownEvent(1);
        private readonly CountdownEvent WaitRevCmdP10 = new CountdownEvent(1);
        private readonly CountdownEvent WaitRevCmdP11 = new CountdownEvent(1);
        private readonly CountdownEvent WaitRevCmdP17 = new CountdownEvent(1);
        private readonly CountdownEvent WaitSendData = new CountdownEvent(1);
        public CancellationTokenSource WaitRevCmdCTS;

        /// <summary>
        /// Receives the buffer sizes from P04 replies and the status bits, FPGA free space and
        /// paper length from P11 replies.
        /// </summary>
        public ResPrinterStatus ResPrinter = new ResPrinterStatus();

        /// <summary>
        /// One-shot timer, set to 60000 ms in the constructor but not started there.
        /// WaitPrinterBufferEmpty stops polling as soon as this timer is no longer enabled.
        /// </summary>
        private System.Timers.Timer procCheckTimer = new System.Timers.Timer();

        public List<PrinterInfo> PrinterList = new List<PrinterInfo>();

        private object comLock = new Object();
        private AsyncLock SendCmdLock = new AsyncLock();

        /// <summary>
        /// Holds 20000 raster lines of 216 bytes each (20000 × 216 = 4320000), which is the ceiling
        /// SendData enforces.
        /// </summary>
        byte[] sendBuffer = new byte[4320000];
        private int SendDataLength;
        /// <summary>
        /// Guards sendBuffer and SendDataCount between SendData callers and the timer drain.
        /// </summary>
        object sendlock = new object();
        /// <summary>
        /// Runs every 30 ms from construction onward and drains sendBuffer whenever SendDataCount
        /// is above 0.
        /// </summary>
        System.Timers.Timer sendTimer = new System.Timers.Timer();
        System.Diagnostics.Stopwatch sendStopWatch = new System.Diagnostics.Stopwatch();
        /// <summary>
        /// The resolution and speed parsed from an outgoing P03 parameter. They are copied into
        /// PrintSpeed and PrintResolution only when the P03 ACK arrives.
        /// </summary>
        int tmpPrintSpeed;
        int tmpPrintResolution;
        bool stu_ChangePrintSpeed;
        bool stu_SetYTScrollPrintReady;
        bool stu_SetPrintClose;
        bool _seqflg;
        double preLength = 0;
        double paperLength;
        /// <summary>
        /// Number of bytes queued in sendBuffer. SendData adds whole 216-byte lines, so the count
        /// is a multiple of 216.
        /// </summary>
        public int SendDataCount;
        /// <summary>
        /// Offset added to the paper length field of each P11 ACK before it is stored in
        /// ResPrinter.PaperLength.
        /// </summary>
        double AddPaperLength;
        public Omniace.ViewModels.MainPageViewModel MainViewModel { get; set; }
        int recFlg = 0;

        byte[] outputdata = new byte[8856000];
        int RevSendLength = 0;
        private CommandInfo info;
        private SendDataStatus sendDataStatus;
        /// <summary>
        /// Bytes per raster line. SendData multiplies line counts by this, and 216000 bytes is one
        /// 1000-line drain chunk.
        /// </summary>
        const int LINESIZE = 216;

        /// <summary>
        /// Byte size of the most recent SendData call only; it is assigned on each call, not
        /// accumulated.
        /// </summary>
        int ReservedSendDataCount;
        public bool flag;
        private int index;
        private int printFileNum;
        /// <summary>
        /// When set, the next timer tick ends by zeroing SendDataCount and clearing this flag.
        /// </summary>
        private bool reqForceStop;
        private int sendRowNo;

        /// <summary>
        /// Starts the data drain timer immediately. The process-check timer is configured here but
        /// left stopped.
        /// </summary>
        public RAPrinter()
        {
            sendTimer.Elapsed += SendTimer_Elapsed;
            sendTimer.Interval = 30;
            sendTimer.Start();

            // With AutoReset false, each Start yields at most one Elapsed event, after which
            // Enabled reads false.
            procCheckTimer.AutoReset = false;
            procCheckTimer.Elapsed += ProcCheckTimer_Elapsed;
            procCheckTimer.
                Interval = 60000;
        }


        /// <summary>
        /// Connects the data link with a blocking call, then arms a single asynchronous receive
        /// into RevDataBuffer that DataReceiveCallback handles.
        /// </summary>
        private void DataPortConnect(string hostName, int port)
        {
            dataSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            dataSocket.Connect(hostName, port);
            dataSocket.BeginReceive(RevDataBuffer, 0, BufferSize, 0, new AsyncCallback(this.DataReceiveCallback), dataSocket);
        }

        /// <summary>
        /// Connects the command link with a blocking call and arms the first receive.
        /// CommandReceiveCallback re-arms each later receive, so the chain stays alive only through
        /// that callback.
        /// </summary>
        private void CommandPortConnect(string hostName, int port)
        {
            commandSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            commandSocket.Connect(hostName, port);
            commandSocket.BeginReceive(RevCommandBuffer, 0, BufferSize, 0, new AsyncCallback(this.CommandReceiveCallback), commandSocket);
        }

        /// <summary>
        /// Collects command-link bytes into Buffer until a read contains Delimiter, then re-arms
        /// the receive and parses the assembled reply. A reply has the form "ACK P03 12000\r\n":
        /// characters 0-2 hold ACK or NAK, characters 4-6 hold the command code, and fields start
        /// at index 8. The code selects a case that finds and removes the pending SendList entry,
        /// sets resStatus, fills properties, and signals the matching wait event.
        /// </summary>
        private void CommandReceiveCallback(IAsyncResult asyncResult)
        {
            // Stays -1 when no pending entry has the reply's code. Every case tests id > 0, so an
            // entry whose id is 0 or below counts as not found.
            var id = -1;

            var commandSocket = asyncResult.AsyncState as Socket;
            var size = -1;
            try
            {
                Debug.WriteLine("C:CommandReceiveCallback Enter");
                // If EndReceive throws, the method returns without re-arming, and nothing further
                // is read from the command link.
                size = commandSocket.EndReceive(asyncResult);
            }
            catch (Exception e)
            {
                Debug.WriteLine("CommandReceiveCallback() : ", e);
                return;
            }
            // 0 bytes: the printer closed the link, and the receive chain ends here too.
            if (size == 0)
                return;
            Debug.WriteLine("RecvCommand");
            // The delimiter test reads only the `size` bytes received now, not bytes left in the
            // receive buffer from earlier reads.
            string buf = Encoding.ASCII.GetString(RevCommandBuffer, 0, size);
            Debug.Write("<<< " + buf);
            // Appends this chunk after any bytes already collected for the same reply.
            Array.Copy(RevCommandBuffer, 0, Buffer, bufWritePoint, size);
            bufWritePoint += size;

            if (buf.IndexOf(Delimiter) >= 0)
            {
                // The write point is reset and the next receive is armed before parsing, so the
                // link keeps reading while this reply is handled.
                bufWritePoint = 0;
                commandSocket.BeginReceive(RevCommandBuffer, 0, RevCommandBuffer.Length, 0, new AsyncCallback(this.CommandReceiveCallback), commandSocket);

                string rst = Encoding.ASCII.GetString(Buffer);

                try
                {
                    // Enum.Parse throws on a code that CommandCode does not define; the catch
                    // below then handles it like any other parse failure.
                    CommandCode cmd = (CommandCode)Enum.Parse(typeof(CommandCode), rst.Substring(4, 3));
                    switch (cmd)
                    {
                        // P00 only reports ACK or NAK, and it signals its event only when a
                        // pending P00 entry was found.
                        case CommandCode.P00:
                            id = SendCmdCheckId(CommandCode.P00);
                            if (id > 0)
                            {
                                SendCmdDeleteId(id);
                                switch (rst.Substring(0, 3))
                                {
                                    case "ACK":
                                        resStatus = 1;
                                        break;
                                    case "NAK":
                                        resStatus = -1;
                                        break;
                                }
                                if (WaitRevCmdP00.CurrentCount > 0)
                                {
                                    WaitRevCmdP00.Signal();
                                }
                            }
                            break;
                        case CommandCode.P01:
                            id = SendCmdCheckId(CommandCode.P01);
                            if (id > 0)
                            {
                                SendCmdDeleteId(id);
                                switch (rst.Substring(0, 3))
                                {
                                    case "ACK":
                                        resStatus = 1;
                                        // A P01 reply also sets Status: DeviceFound on ACK and
                                        // NoneDevice on NAK. Like P00, it signals only when an
                                        // entry matched.
                                        Status = PrinterFuncStatus.DeviceFound;
                                        break;
                                    case "NAK":
                                        resStatus = -1;
                                        Status = PrinterFuncStatus.NoneDevice;
                                        break;
                                }
                                if (WaitRevCmdP01.CurrentCount > 0)
                                {
                                    WaitRevCmdP01.Signal();
                                }
                            }
                            break;
                        case CommandCode.P02:
                            id = SendCmdCheckId(CommandCode.P02);
                            if (id > 0)
                            {
                                SendCmdDeleteId(id);
                                switch (rst.Substring(0, 3))
                                {
                                    case "ACK":
                                        resStatus = 1;
                                        break;
                                    case "NAK":
                                        resStatus = -1;
                                        break;
                                }
                            }
                            // Unlike P00 and P01, from here on the event is signalled even when no
                            // pending entry matched. A waiter can therefore wake with resStatus
                            // left over from an earlier reply.
                            if (WaitRevCmdP02.CurrentCount > 0)
                            {
                                WaitRevCmdP02.Signal();
                            }
                            break;
                        case CommandCode.P03:
                            id = SendCmdCheckId(CommandCode.P03);
                            if (id > 0)
                            {
                                SendCmdDeleteId(id);
                                switch (rst.Substring(0, 3))
                                {
                                    case "ACK":
                                        resStatus = 1;
                                        // TransferRate is the text between index 8 and the line
                                        // end; for example, "ACK P03 12000\r\n" gives 12000.
                                        var index = rst.IndexOf("\r\n", 8);
                                        TransferRate = Convert.ToInt32(rst.Substring(8, index - 8));
                                        // The speed and resolution that TcpSendCmd stashed from
                                        // the P03 parameter become current only now, on ACK.
                                        PrintSpeed = tmpPrintSpeed;
                                        PrintResolution = tmpPrintResolution;
                                        break;
                                    case "NAK":
                                        resStatus = -1;
                                        break;
                                }
                            }
                            if (WaitRevCmdP03.CurrentCount > 0)
                            {
                                WaitRevCmdP03.Signal();
                            }
                            break;
                        case CommandCode.P04:
                            id = SendCmdCheckId(CommandCode.P04);
                            if (id > 0)
                            {
                                SendCmdDeleteId(id);
                                switch (rst.Substring(0, 3))
                                {
                                    case "ACK":
                                        resStatus = 1;
                                        // Four fields follow index 8: FPGA buffer size, app buffer
                                        // size, app buffer usage, and a step value ending at the
                                        // line end. For example, "ACK P04 100,5000,1200,3\r\n"
                                        // gives sizes 100 and 5000, usage 1200, free space 3800
                                        // and step 3.
                                        var index = rst.IndexOf(",", 8);
                                        ResPrinter.FPGABufferSize = Convert.ToInt32(rst.Substring(8, index - 8));
                                        index++;
                                        var index2 = rst.IndexOf(",", index);
                                        ResPrinter.AppBufferSize = Convert.ToInt32(rst.Substring(index, index2 - index));
                                        index = index2 + 1;
                                        index2 = rst.IndexOf(",", index);
                                        ResPrinter.AppBufferUsageSize = Convert.ToInt32(rst.Substring(index, index2 - index));
                                        ResPrinter.AppBufferFreeSpace = (uint)(ResPrinter.AppBufferSize - ResPrinter.AppBufferUsageSize);
                                        // Free space is also computed against the app buffer size
                                        // scaled by Constant.RAPrintBufferMargin, the same
                                        // threshold WaitPrinterBufferEmpty uses.
                                        ResPrinter.AppBufferFreeSpaceSub = (int)(ResPrinter.AppBufferSize * Constant.RAPrintBufferMargin - ResPrinter.AppBufferUsageSize);

                                       index = index2 + 1;
                                        index2 = rst.IndexOf("\r\n", index);
                                        ResPrinter.RaPrinterStep = Convert.ToInt32(rst.Substring(index, index2 - index));

                                        break;
                                    case "NAK":
                                        resStatus = -1;
                                        break;
                                }
                            }
                            if (WaitRevCmdP04.CurrentCount > 0)
                            {
                                WaitRevCmdP04.Signal();
                            }
                            break;
                        case CommandCode.P05:
                            id = SendCmdCheckId(CommandCode.P05);
                            if (id > 0)
                            {
                                SendCmdDeleteId(id);
                                switch (rst.Substring(0, 3))
                                {
                                    case "ACK":
                                        resStatus = 1;
                                        break;
                                    case "NAK":
                                        resStatus = -1;
                                        break;
                                }
                            }
                            if (WaitRevCmdP05.CurrentCount > 0)
                            {
                                WaitRevCmdP05.Signal();
                            }
                            break;
                        case CommandCode.P06:
                            id = SendCmdCheckId(CommandCode.P06);
                            if (id > 0)
                            {
                                // recFlg is set to 1 once any pending P06 entry has been matched.
                                recFlg = 1;
                                switch (rst.Substring(0, 3))
                                {
                                    case "ACK":
                                        resStatus = 1;
                                        break;
                                    case "NAK":
                                        resStatus = -1;
                                        break;
                                }
                                SendCmdDeleteId(id);
                            }
                            if (WaitRevCmdP06.CurrentCount > 0)
                            {
                                WaitRevCmdP06.Signal();
                            }
                            break;
                        case CommandCode.P09:
                            id = SendCmdCheckId(CommandCode.P09);
                            if (id > 0)
                            {
                                switch (rst.Substring(0, 3))
                                {
                                    case "ACK":
                                        resStatus = 1;
                                        break;
                                    case "NAK":
                                        resStatus = -1;
                                        break;
                                }
                                SendCmdDeleteId(id);
                            }
                            if (WaitRevCmdP09.CurrentCount > 0)
                            {
                                WaitRevCmdP09.Signal();
                            }
                            break;
                        case CommandCode.P10:
                            id = SendCmdCheckId(CommandCode.P10);
                            if (id > 0)
                            {
                                SendCmdDeleteId(id);
                                switch (rst.Substring(0, 3))
                                {
                                    case "ACK":
                                        resStatus = 1;
                                        // The first field is a printer count. With no comma, the
                                        // count runs to the line end, so "ACK P10 0\r\n" gives
                                        // count 0 and Status NoneDevice.
                                        var index = rst.IndexOf(",", 8);
                                        if (index < 0)
                                        {
                                            index = rst.IndexOf("\r\n", 8);
                                        }
                                        var cnt = Convert.ToInt32(rst.Substring(8, index - 8));
                                        if (cnt == 0)
                                        {
                                            Status = PrinterFuncStatus.NoneDevice;
                                        }
                                        else
                                        {
                                            // Only the first printer's serial number and device ID
                                            // are parsed from a reply. They are appended to
                                            // PrinterList, which this code never clears.
                                            index++;
                                            var info = new PrinterInfo();
                                            var index2 = rst.IndexOf(",", index);
                                            info.SerialNumber = rst.Substring(index, index2 - index);

                                            index = index2 + 1;
                                            index2 = rst.IndexOf("\r\n", index);
                                            var strtmp = rst.Substring(index, index2 - index);
                                            info.DeviceID = int.Parse(strtmp);

                                            PrinterList.Add(info);

                                            Status = PrinterFuncStatus.DeviceFound;
                                        }

                                        break;
                                    case "NAK":
                                        resStatus = -1;
                                        Status = PrinterFuncStatus.NoneDevice;
                                        break;
                                }
                                if (WaitRevCmdP10.CurrentCount > 0)
                                {
                                    WaitRevCmdP10.Signal();
                                }
                            }
                            break;
                        case CommandCode.P11:
                            id = SendCmdCheckId(CommandCode.P11);
                            // The pending entry's pos is read before SendCmdDeleteId removes it.
                            // An entry with pos 1 gets its reply parsed, but WaitRevCmdP11 is not
                            // signalled, so that reply does not wake a caller waiting on P11.
                            var isPeriodic = false;
                            for(var i=0; i < SendList.Count; i++)
                            {
                                var cmdInfo = SendList[i];
                                if (cmdInfo.id == id)
                                {
                                    isPeriodic = cmdInfo.pos == 1;
                                }
                            }
                            if (id > 0)
                            {
                                SendCmdDeleteId(id);
                                switch (rst.Substring(0, 3))
                                {
                                    case "ACK":
                                        resStatus = 1;
                                        {
                                            var index = rst.IndexOf(",", 8);
                                            // The first field is a bit set, from 0x80 for the
                                            // motor driver error down to 0x01 for the record
                                            // status. For example, 0x41 sets DataEmpty and
                                            // RecordStatus and clears the other six flags.
                                            var state = Convert.ToInt16(rst.Substring(8, index - 8));

                                            ResPrinter.SetMotorDriverErr((state & 0x80) == 0x80);
                                            ResPrinter.DataEmpty = (state & 0x40) == 0x40;
                                            ResPrinter.DataOverflow = (state & 0x20) == 0x20;
                                            ResPrinter.CommandError = (state & 0x10) == 0x10;
                                            ResPrinter.SetHeadTempError((state & 0x08) == 0x08);
                                            ResPrinter.SetHeadLockStatus((state & 0x04) == 0x04);
                                            ResPrinter.SetChartStatus((state & 0x02) == 0x02);
                                            ResPrinter.RecordStatus = (state & 0x01) == 0x01;

                                            index++;
                                            var index2 = rst.IndexOf(",", index);
                                            // The second field is the FPGA buffer free space; the
                                            // third field, plus AddPaperLength, becomes
                                            // PaperLength.
                                            ResPrinter.FPGABufferFreeSpace = Convert.ToInt32(rst.Substring(index, index2 - index));
                                            index = index2 + 1;

                                            index2 = rst.IndexOf("\r\n", index);
                                            ResPrinter.PaperLength = Convert.ToInt32(rst.Substring(index, index2 - index)) + AddPaperLength;
                                            break;
                                        }
                                    case "NAK":
                                        resStatus = -1;
                                        break;
                                }
                            }
                            if (WaitRevCmdP11.CurrentCount > 0  && !isPeriodic)
                            {
                                WaitRevCmdP11.Signal();
                            }
                            break;
                        case CommandCode.P17:
                            id = SendCmdCheckId(CommandCode.P17);
                            if (id > 0)
                            {
                                SendCmdDeleteId(id);
                                switch (rst.Substring(0, 3))
                                {
                                    case "ACK":
                                        // The body up to Delimiter is split on commas, and fields
                                        // 1 to 3 (not field 0) become hexadecimal strings. For
                                        // example, "0,1,2,10" gives the versions "1", "2" and
                                        // revision "A".
                                        var arrVer = rst.Substring(8, rst.IndexOf(Delimiter) - 8).Split(",");
                                        FPGAMajorVer = Convert.ToUInt16(arrVer[1]).ToString("X");
                                        FPGAMinorVer = Convert.ToUInt16(arrVer[2]).ToString("X");
                                        FPGARevision = Convert.ToUInt16(arrVer[3]).ToString("X");                   
                                        break;
                                    case "NAK":
                                        resStatus = -1;
                                        break;
                                }
                            }
                            if (WaitRevCmdP17.CurrentCount > 0)
                            {
                                WaitRevCmdP17.Signal();
                            }
                            break;
                    }
                }
                catch (Exception e)
                {
                    // Any parse failure drops every pending command and raises the system error.
                    // No event is signalled on this path, so a caller waiting here times out.
                    SendList.Clear();
                    ResPrinter.SetSystemError(true);
                    UIErrorFile.OutputText($"Printer SystemError: {e.Message}{Environment.NewLine}{e.StackTrace}");
                }
            }
            else
            {
                // No Delimiter was seen in this chunk, so the reply is incomplete. Receiving
                // continues and later chunks are appended at bufWritePoint.
                commandSocket.BeginReceive(RevCommandBuffer, 0, RevCommandBuffer.Length, 0, new AsyncCallback(this.CommandReceiveCallback), commandSocket);
            }
        }


        /// <summary>
        /// Removes the first entry with this id and does nothing if none matches. The receive
        /// handler calls it after SendCmdCheckId finds an id.
        /// </summary>
        private void SendCmdDeleteId(int id)
        {
            for (var i = 0; i < SendList.Count; i++)
            {
                if (SendList[i].id == id)
                {
                    SendList.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the id of the first pending entry with this code, or -1 when none exists. The
        /// receive handler uses it to tie a reply to a command.
        /// </summary>
        private int SendCmdCheckId(CommandCode cmd)
        {
            var id = -1;
            for (var i = 0; i < SendList.Count; i++)
            {
                if (SendList[i].commandCode == cmd)
                {
                    id = SendList[i].id;
                    break;
                }
            }
            return id;
        }


        /// <summary>
        /// Waits for the reply to cmd, which the receive handler signals on that command's event,
        /// and rearms the event for the next command. Returns true when no reply came within
        /// Constant.PrintDataRevWaitTimeout ms; resStatus then holds what the last reply left.
        /// </summary>
        private bool is_wait_response_cmd(CommandCode cmd)
        {
            CountdownEvent wait;
            switch (cmd)
            {
                case CommandCode.P00: wait = WaitRevCmdP00; break;
                case CommandCode.P01: wait = WaitRevCmdP01; break;
                case CommandCode.P02: wait = WaitRevCmdP02; break;
                case CommandCode.P03: wait = WaitRevCmdP03; break;
                case CommandCode.P04: wait = WaitRevCmdP04; break;
                case CommandCode.P05: wait = WaitRevCmdP05; break;
                case CommandCode.P06: wait = WaitRevCmdP06; break;
                case CommandCode.P09: wait = WaitRevCmdP09; break;
                case CommandCode.P10: wait = WaitRevCmdP10; break;
                case CommandCode.P11: wait = WaitRevCmdP11; break;
                case CommandCode.P17: wait = WaitRevCmdP17; break;
                default: throw new ArgumentOutOfRangeException(nameof(cmd), cmd, "no reply is awaited for this command");
            }
            // Wait returns false on timeout. Reset runs either way, restoring the count to 1 so
            // the next wait on this code can block again.
            var timedOut = !wait.Wait(Constant.PrintDataRevWaitTimeout);
            wait.Reset();
            return timedOut;
        }

        /// <summary>
        /// Looks up the pending entry by id, marks it with prc, and writes its code, a space, its
        /// parameter and Delimiter to the command socket. If no entry has this id, nothing is sent.
        /// </summary>
        private void TcpSendCmd(int cmdID)
        {
            for (var c = 0; c < SendList.Count; c++)
            {
                if (SendList[c].id == cmdID)
                {
                    var info = SendList[c];
                    try
                    {
                        info.prc = true;
                        // A P03 parameter is "resolution,speed"; for example, "2,3000" stashes
                        // resolution 2 and speed 3000 until the ACK arrives. If parsing fails,
                        // both are stashed as 0.
                        if (info.commandCode == CommandCode.P03)
                        {
                            try
                            {
                                var arrParam = info.param.Split(',');
                                tmpPrintResolution = int.Parse(arrParam[0]);
                                tmpPrintSpeed = int.Parse(arrParam[1]);
                            }
                            catch
                            {
                                tmpPrintSpeed = 0;
                                tmpPrintResolution = 0;
                            }
                        }
                        // データ送信 varで文字列をbyte型の配列に変換
                        byte[] sendBytes = new UTF8Encoding().GetBytes(info.commandCode + " " + info.param + this.Delimiter);

                        Debug.Write($"cmd= {info.commandCode}. >>> {Encoding.ASCII.GetString(sendBytes)}");

                        // A send failure is handled like a reply parse failure: SendList is
                        // emptied and the system error is raised.
                        commandSocket.Send(sendBytes);
                    }
                    catch (Exception e)
                    {
                        SendList.Clear();
                        ResPrinter.SetSystemError(true);
                        UIErrorFile.OutputText($"Printer SystemError: {e.Message}{Environment.NewLine}{e.StackTrace}");
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Appends lineCount lines of 216 bytes from data to the end of sendBuffer. The data array
        /// must hold at least lineCount × 216 bytes.
        /// </summary>
        public void SendData(byte[] data, int lineCount)
        {
            // The limit is checked in lines. For example, 19990 queued lines plus 11 new ones
            // makes 20001, which is over the 20000 that fit in sendBuffer, so the call throws.
            if ((SendDataCount / LINESIZE) + lineCount > 20000)
            {
                throw new ArgumentOutOfRangeException();
            }
            lock (sendlock)
            {
                Array.Copy(data, 0, sendBuffer, SendDataCount, lineCount * LINESIZE);
                SendDataCount += lineCount * LINESIZE;
                ReservedSendDataCount = lineCount * LINESIZE;
            }
        }


        /// <summary>
        /// Queues the same lineCount lines repeat times over, e.g. one raster line printed taller.
        /// </summary>
        public void SendData(byte[] data, int lineCount, int repeat)
        {
            for (int i = 0; i < repeat; i++)
            {
                SendData(data, lineCount);
            }
        }

        /// <summary>
        /// Drains the buffer under sendlock in chunks of at most 216000 bytes (1000 lines), each sent
        /// from the front and the rest moved up. The timer is stopped around each chunk so ticks do
        /// not pile up during a send.
        /// </summary>
        private void SendTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            lock(sendlock)
            { 
                while (SendDataCount > 0)
                {
                    sendTimer.Stop();
                    SendCmdExecute(Math.Min(SendDataCount, 216000));
                    sendTimer.Start();
                }
                // A forced stop discards whatever is still counted in SendDataCount once the drain
                // loop ends.
                if(reqForceStop)
                {
                    SendDataCount = 0;
                    reqForceStop = false;
                }
            }
        }


        public int GetChartSpeed()
        {
            return GetChartSpeed(PrintDataSpeed);
        }

        /// <summary>
        /// Maps each fixed data speed to a value, and GetPrintResolution and GetPrintScale band
        /// that value. For example, S10Hz gives 60 and S1kHz gives 6000. Ext gives 3000, the same
        /// as S500Hz. An unlisted value gives 1.
        /// </summary>
        public static int GetChartSpeed(DataSpeed dataSpeed)
        {
            switch (dataSpeed.SelectedDataSpeed)
            {
                case DataSpeedEnum.S0_167Hz:
                    return 1;
                case DataSpeedEnum.S0_333Hz:
                    return 2;
                case DataSpeedEnum.S0_833Hz:
                    return 5;
                case DataSpeedEnum.S1Hz:
                    return 6;
                case DataSpeedEnum.S2Hz:
                    return 12;
                case DataSpeedEnum.S5Hz:
                    return 60 / 2;
                case DataSpeedEnum.S10Hz:
                    return 60;
                case DataSpeedEnum.S20Hz:
                    return 120;
                case DataSpeedEnum.S50Hz:
                    return 300;
                case DataSpeedEnum.S100Hz:
                    return 600;
                case DataSpeedEnum.S200Hz:
                    return 1200;
                case DataSpeedEnum.S500Hz:
                    return 3000;
                case DataSpeedEnum.S1kHz:
                    return 6000;
                case DataSpeedEnum.Ext:
                    return 3000;
                case DataSpeedEnum.AnySpeed:
                    // A custom speed is multiplied by 60 when its unit is mm_s and used as is
                    // otherwise; for example, 10 mm_s gives 600.
                    return dataSpeed.AnySpeedSetting.SpeedValue * (dataSpeed.AnySpeedSetting.SpeedUnit == AnySpeed.Unit.mm_s ? 60 : 1);
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Bands the chart speed: above 3000 up to 6000 gives 1, above 1500 up to 3000 gives 2, and
        /// any other value gives 3. For example, S500Hz (3000) gives 2, and a custom speed above
        /// 6000 gives 3.
        /// </summary>
        public int GetPrintResolution()
        {
            var chartSpeed = GetChartSpeed();
            if (chartSpeed > 3000 && chartSpeed <= 6000)
            {
                return 1;
            }
            if (chartSpeed > 1500 && chartSpeed <= 3000)
            {
                return 2;
            }
            return 3;
        }

        /// <summary>
        /// Uses the same bands as GetPrintResolution, returning scale 2, 4 or 8. For example, S1kHz
        /// (6000) gives 2 and S10Hz (60) gives 8.
        /// </summary>
        public int GetPrintScale()
        {
            var chartSpeed = GetChartSpeed();
            if (chartSpeed > 3000 && chartSpeed <= 6000)
            {
                return 2; 
            }
            if (chartSpeed > 1500 && chartSpeed <= 3000)
            {
                return 4;
            }
            return 8;
        }

        /// <summary>
        /// Reruns P02, P11, P03, P04 and P06 "1" on a background task. The flag blocks overlapping
        /// runs and is cleared on every failure; on success the printer is Recording again and the
        /// flag is cleared too.
        /// </summary>
        public void ChangePrinterSpeed(DataSpeed dataSpeed)
        {
            if (stu_ChangePrintSpeed)
                return;

            stu_ChangePrintSpeed = true;
            Status = PrinterFuncStatus.ReRecordStandby;

            var task = Task.Run(async () =>
            {
                await SendCmd(CommandCode.P02, "");
                if (is_wait_response_cmd(CommandCode.P02))
                {
                    Status = PrinterFuncStatus.ReRecordStandbyError;
                    stu_ChangePrintSpeed = false;
                    return;
                }
                if (resStatus < 0)
                {
                    Status = PrinterFuncStatus.ReRecordStandbyError;
                    stu_ChangePrintSpeed = false;
                    return;
                }

                await SendCmd(CommandCode.P11, "");
                if (is_wait_response_cmd(CommandCode.P11))
                {
                    Status = PrinterFuncStatus.ReRecordStandbyError;
                    stu_ChangePrintSpeed = false;
                    return;
                }
                if (resStatus < 0)
                {
                    Status = PrinterFuncStatus.ReRecordStandbyError;
                    stu_ChangePrintSpeed = false;
                    return;
                }

                // The new speed is stored before the P03 parameter is built, because
                // GetPrintResolution and GetChartSpeed both read PrintDataSpeed.
                PrintDataSpeed = dataSpeed;
                await SendCmd(CommandCode.P03, $"{GetPrintResolution()},{GetChartSpeed()}");
                if (is_wait_response_cmd(CommandCode.P03))
                {
                    Status = PrinterFuncStatus.ReRecordStandbyError;
                    stu_ChangePrintSpeed = false;
                    return;
                }
                if (resStatus < 0)
                {
                    Status = PrinterFuncStatus.ReRecordStandbyError;
                    stu_ChangePrintSpeed = false;
                    return;
                }
                UIErrorFile.OutputText(">>>paperlenth" + ResPrinter.PaperLength);


                // P04 refreshes the buffer sizes in ResPrinter for the new speed before recording
                // restarts with P06.
                await SendCmd(CommandCode.P04, "");
                if (is_wait_response_cmd(CommandCode.P04))
                {
                    Status = PrinterFuncStatus.ReRecordStandbyError;
                    stu_ChangePrintSpeed = false;
                    return;
                }
                if (resStatus < 0)
                {
                    Status = PrinterFuncStatus.ReRecordStandbyError;
                    stu_ChangePrintSpeed = false;
                    return;
                }

                await SendCmd(CommandCode.P06, "1"); //Print 16lines
                if (is_wait_response_cmd(CommandCode.P06))
                {
                    Status = PrinterFuncStatus.ReRecordStandbyError;
                    stu_ChangePrintSpeed = false;
                    return;
                }
                if (resStatus < 0)
                {
                    Status = PrinterFuncStatus.ReRecordStandbyError;
                    stu_ChangePrintSpeed = false;
                    return;
                }
                Status = PrinterFuncStatus.Recording;
                stu_ChangePrintSpeed = false;
            });

            task.ConfigureAwait(false);
        }

        public void SetPrintClose(AnnotationInfo info, int feedLength)
        {
            SetPrintClose(info, feedLength, 0);
        }

        //stopMode(プリント停止モード)
        //0:印字完了後、自動確定(デフォルト)
        //1:印字完了後、自動確定（デフォルト）：FPGAに溜まったプリントを破棄
        //500:アラーム待受状態で停止
        //501:アラーム待受状態で停止：FPGAに溜まったプリントを破棄
        /// <summary>
        /// Closes the record on the thread pool through StartPrintProcess: stop (0 normal, 1 discarding
        /// the FPGA buffer, others plain), footer annotation, margin feed, then DeviceFound.
        /// </summary>
        public void SetPrintClose(AnnotationInfo info, int feedLength, int stopMode)
        {
            // Does nothing while a close is already in progress or while ResetStatus is set. The
            // flag set below is cleared by the stop steps when they fail.
            if (stu_SetPrintClose || ResetStatus)
                return;

            stu_SetPrintClose = true;
            Status = PrinterFuncStatus.RecordClosing;
            // The integer stopMode is cast directly to StopMode, so the values listed above must
            // match that enum.
            _ = Task.Run(() => StartPrintProcess(info, feedLength, (StopMode)stopMode));
        }

        /// <summary>
        /// Polls P11 until ResPrinter.AppBufferUsageSize falls below AppBufferSize ×
        /// Constant.RAPrintBufferMargin. It also stops when procCheckTimer is no longer enabled,
        /// when the reply times out, or on a NAK. The timer must therefore already be running on
        /// entry, or the loop exits on its first pass.
        /// </summary>
        private async Task WaitPrinterBufferEmpty()
        {
            var brotherCnt = 0;
            while (true)
            {
                var checkInterval = Constant.RAPrintCheckPrintInterval;
                if (brotherCnt >= 2)
                {
                    checkInterval = Constant.RAPrintCheckPrintInterval2;
                    brotherCnt = 0;
                }
                if (procCheckTimer.Enabled == false)
                {
                    UIErrorFile.OutputText($"WaitPrinterBufferEmpty.Timeout");
                    break;
                }
                else
                {
                    // Restarting the one-shot timer with the current interval gives each polling
                    // round its own deadline.
                    procCheckTimer.Interval = checkInterval;
                    procCheckTimer.Enabled = true;
                    procCheckTimer.Stop();
                    procCheckTimer.Start();
                }

                await SendCmd(CommandCode.P11, "");
                if (is_wait_response_cmd(CommandCode.P11))
                {
                    UIErrorFile.OutputText($"WaitPrinterBufferEmpty.P11 Error");
                    break;
                }
                else if (resStatus < 0)
                {
                    UIErrorFile.OutputText($"WaitPrinterBufferEmpty.P11 No Response");
                    break;
                }

                var appBufCheckSize = ResPrinter.AppBufferSize * Constant.RAPrintBufferMargin;
                if (ResPrinter.AppBufferUsageSize < appBufCheckSize)
                {
                    UIErrorFile.OutputText($"Finished WaitPrinterBufferEmpty.P11 {ResPrinter.AppBufferUsageSize} <= {appBufCheckSize}");
                    break;
                }
                else
                {
                    UIErrorFile.OutputText($"Wait WaitPrinterBufferEmpty.P11 {ResPrinter.AppBufferUsageSize} > {appBufCheckSize} interval({checkInterval})");
                }
                await Task.Delay((int)checkInterval);
            }
            // Stops the timer on every exit path, so a later call starts from a stopped timer.
            procCheckTimer.Stop();
        }

        /// <summary>
        /// Waits for the printer buffer to drain, then sends P02. A timeout or NAK sets
        /// RecordClosingError and clears the close flag. The task completes normally in both cases,
        /// so callers learn the outcome only through Status.
        /// </summary>
        private async Task StopRecord()
        {
            await WaitPrinterBufferEmpty();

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
        }

        /// <summary>
        /// Sends P05 before draining, the reverse of StopRecord's order. A failed P05 sets
        /// RecordClosingError and skips the drain.
        /// </summary>
        private async Task StopRecordForce()
        {
            await SendCmd(CommandCode.P05, "");
            if (is_wait_response_cmd(CommandCode.P05))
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

            await WaitPrinterBufferEmpty();
        }

        private async Task<int> CheckPrinting()
        {
            await SendCmd(CommandCode.P11, "");
            if (is_wait_response_cmd(CommandCode.P11))
            {
                // FPGABufferSize is the value from the last P04 reply, multiplied by the 216 bytes
                // per line; for example, 100 gives 21600.
                var printinglen = ResPrinter.FPGABufferSize * 216;
                return printinglen;
            }
            else
            {
                return 0;
            }

        }

        /// <summary>
        /// Queues lineCount zero-filled lines through SendData, which enforces the same 20000-line
        /// limit. A count of 0 or below queues nothing.
        /// </summary>
        private void FeedMarginNoCeck(int lineCount)
        {
            if (lineCount > 0)
            {
                byte[] feedData = new byte[216 * lineCount];
                SendData(feedData, lineCount);
            }
        }
    }
}
