/*
 * Streams copied sample blocks to one network peer from a background worker thread, over TCP (as a
 * listening server that accepts a client) or over UDP (datagrams to a configured endpoint).
 * Producers assign PData or SData; the setters copy the block into a blocking queue only when the
 * send type matches and sending is currently enabled. The worker polls SendFunc and Protocol,
 * opens the listener or UDP socket, and on each pass takes at most one block via SetData or
 * SetData2, which hand it to SendData for thinning, optional 4-byte counter prefixes and the
 * network write. Connection state lives in _status, is mirrored to Status and is raised through
 * ConnectionStatusChanged on the worker thread. Dispose clears the run flag, closes the sockets
 * and joins the worker.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Omniace.Models
{
    /// <summary>
    /// The constructor starts a foreground worker thread, so Dispose has to be called to end it.
    /// </summary>
    public class SampleDataSend:IDisposable
    {
        //*******************Public***********************************
        public int SendFunc { get; set; }
        /// <summary>
        /// 0 selects the TCP listener and 1 (ProtocolType.Udp) selects UDP; with any other value
        /// and SendFunc 1 the worker does nothing but sleep 100 ms per pass.
        /// </summary>
        public int Protocol { get; set; }

        int _thinning;
        /// <summary>
        /// Clamped to 1..1000. SendData keeps a sample only when the running counter is a multiple
        /// of this value, so with Thinning 4 the samples with counters 0, 4, 8 and so on are sent.
        /// </summary>
        public int Thinning 
        { get 
            { return _thinning; } 
            set 
            { _thinning = value;
                if (_thinning < 1) 
                { 
                    _thinning = 1; 
                } 
                else if (_thinning > 1000) 
                { 
                    _thinning = 1000;
                }
            }
        }


        /// <summary>
        /// 0 sends every queued block; 1 sends only while CmdSendCtrl is 1; 2 sends only the
        /// samples SetData2 selects; any other value, or 1 while CmdSendCtrl is not 1, empties the
        /// queue and reports Connected.
        /// </summary>
        public int StartCond { get; set; }
        /// <summary>
        /// Besides gating StartCond 1, a value of 0 makes HandleClient empty the queue and report
        /// Connected once its send loop ends with the client still connected.
        /// </summary>
        public int CmdSendCtrl { get; set; }

        /// <summary>
        /// Parsed with IPAddress.Parse on every UDP send; a value that does not parse throws inside
        /// SendData, where the exception is swallowed and the packet is dropped.
        /// </summary>
        public string UdpDestIp1 {get;set;}
        /// <summary>
        /// Local port for both the TCP listener and the UDP socket bind. It is read only when the
        /// listener or socket is created, so a new value takes effect after SendFunc drops to 0 and
        /// the objects are discarded.
        /// </summary>
        public int PortNum { get; set; }
        public int UdpPort { get; set; }
        /// <summary>
        /// Applied to the accepted TCP client's SendBufferSize before every HandleClient call.
        /// </summary>
        public int BuffSize { get; set; }
        /// <summary>
        /// The PData setter enqueues only when this is 0 and the SData setter only when it is 1;
        /// SetData2 also uses it to choose between PRecordSet and SRecordSet.
        /// </summary>
        public int SendDataType { get; set; }       //  RAMリードの場合：０、DACリードの場合：１
        /// <summary>
        /// Only the value 1 lets SetData2 send filtered samples; 0 makes it report Connected, and
        /// any other value leaves the status unchanged.
        /// </summary>
        public int PRecordSet { get; set; }     //  00000000：リード終了時に送信を停止、00000001：リード終了時に再度Triggerを受ける
        public int SRecordSet { get; set; }     //  00000000：リード終了時に送信を停止、00000001：リード終了時に再度Triggerを受ける

        /// <summary>
        /// DataArray holds SampleCount samples of SampleSize bytes each, back to back; SetData
        /// reads exactly SampleSize * SampleCount bytes from its start.
        /// </summary>
        public struct DataStruct
        {
            public byte[] DataArray;
            public int SampleCount, SampleSize;
        }
        private DataStruct _pdata;
        /// <summary>
        /// The setter copies the caller's array before queueing, so the caller may reuse its buffer
        /// after the assignment. The queue has no bound, so the Add never blocks the producer.
        /// </summary>
        public DataStruct PData
        {
            get
            {
                return _pdata;
            }
            set
            {
                DataStruct d;
                d = new DataStruct();
                // For TCP the block is also held back until acceptflag is 1, that is, until a
                // client has been accepted; the UDP branch has no peer check.
                if (Protocol == 0)
                {
                    if (value.DataArray != null && SendDataType == 0 && acceptflag == 1 &&SendOn==true && value.SampleCount != 0)
                    {
                        d.DataArray = new byte[value.DataArray.Length];
                        d.SampleCount = value.SampleCount;
                        d.SampleSize = value.SampleSize;
                        Array.Copy(value.DataArray, d.DataArray, value.DataArray.Length);
                        _dataQueue.Add(d);
                    }
                }
                else
                {
                    if (value.DataArray != null && SendDataType == 0 && SendOn == true && value.SampleCount != 0)
                    {
                        d.DataArray = new byte[value.DataArray.Length];
                        d.SampleCount = value.SampleCount;
                        d.SampleSize = value.SampleSize;
                        Array.Copy(value.DataArray, d.DataArray, value.DataArray.Length);
                        _dataQueue.Add(d);
                    }
                }
            }
        }
        private DataStruct _sdata;
        /// <summary>
        /// Same copy-and-enqueue rules as PData, but it accepts blocks only when SendDataType is 1.
        /// </summary>
        public DataStruct SData
        {
            get
            {
                return _sdata;
            }
            set
            {
                DataStruct d;
                d = new DataStruct();

                if (Protocol == 0)
                {
                    if (value.DataArray != null && SendDataType == 1 && acceptflag == 1 && SendOn == true && value.SampleCount != 0)
                    {
                        d.DataArray = new byte[value.DataArray.Length];
                        d.SampleCount = value.SampleCount;
                        d.SampleSize = value.SampleSize;
                        Array.Copy(value.DataArray, d.DataArray, value.DataArray.Length);
                        _dataQueue.Add(d);
                    }
                }
                else
                {
                    if (value.DataArray != null && SendDataType == 1 && SendOn == true && value.SampleCount != 0)
                    {
                        d.DataArray = new byte[value.DataArray.Length];
                        d.SampleCount = value.SampleCount;
                        d.SampleSize = value.SampleSize;
                        Array.Copy(value.DataArray, d.DataArray, value.DataArray.Length);
                        _dataQueue.Add(d);
                    }
                }
            }
        }

        /// <summary>
        /// Connected means the transport is open but nothing is being sent; Sending means blocks
        /// are being taken and written; ConnFailed is reported when an exception escapes the TCP or
        /// UDP branch.
        /// </summary>
        public enum ConnStatus
        {
            ConnFailed = -1,
            PortClose = 0,
            WaitingForConn = 1,
            Connected = 2,
            Sending = 3
        }

        private int _timestampon;
        /// <summary>
        /// Integer copy of _status, written only together with it; it is set from the worker thread
        /// as well as from the constructor.
        /// </summary>
        public int Status{ get;set;}
        /// <summary>
        /// Holds the counter of the last sample SendData processed while TimeStampOn is 1, and is
        /// forced to 0 while TimeStampOn is 0.
        /// </summary>
        public UInt32 TimeStamp { get; set; }
        /// <summary>
        /// 1 prefixes each sent sample with the 4-byte counter and 0 sends raw samples. Writes are
        /// silently ignored while TimeStampOnpermission is 0, which the worker sets while SendFunc
        /// is 1, so the mode can change only while sending is switched off.
        /// </summary>
        public int TimeStampOn
        {
            get
            {
                return _timestampon;
            }
            set
            {
                if (TimeStampOnpermission == 1)
                {
                    _timestampon = value;
                }
            }
        }

        /// <summary>
        /// Raised on the worker thread, only when _status actually changes to a different value;
        /// the argument is the ConnStatus value as an int.
        /// </summary>
        public event EventHandler<int> ConnectionStatusChanged;

        //*********************private********************************
        private BlockingCollection<DataStruct> _dataQueue = new BlockingCollection<DataStruct>();
        private Thread _thread;
        private TcpListener _tcpListener;
        private UdpClient _udpClient;
        private ConnStatus _status;
        /// <summary>
        /// Cleared by Dispose; every loop in the worker checks it so the thread can run to
        /// completion.
        /// </summary>
        bool _isRunning = true;
        /// <summary>
        /// Gates the PData and SData setters: the worker sets it true when sending is allowed and
        /// false whenever it empties the queue, so blocks that arrive while sending is off are
        /// discarded rather than queued.
        /// </summary>
        bool SendOn;
        /// <summary>
        /// Running sample counter that SendData increments for every input sample, thinned-out ones
        /// included. It is reset to 0 when SendFunc is not 1, and in HandleClient on disconnect or
        /// CmdSendCtrl 0 only if TimeStampOn is 0.
        /// </summary>
        private UInt32 _timeStamp;
        public enum ProtocolType
        {
            Tcp = 0,
            Udp = 1,
        }
        /// <summary>
        /// 1 while the worker is idle, 0 while SendFunc is 1; the TimeStampOn setter checks it.
        /// </summary>
        private int TimeStampOnpermission = 1; 

        /// <summary>
        /// The worker starts before the defaults below are assigned; it reads SendFunc 0 from the
        /// field default and takes the idle branch. The empty initial PData and SData are not
        /// queued because SendOn is still false and SampleCount is 0.
        /// </summary>
        public SampleDataSend()
        {
            _thread = new Thread(ThreadProc);
            _thread.Start();
            SendFunc = 0;
            Protocol = 0;
            // A thinning of 1 sends every sample.
            Thinning = 1;
            StartCond = 0;
            CmdSendCtrl = 0;
            PortNum = 3100;
            UdpDestIp1 = "192.168.0.2";
            UdpPort = 3100;
            BuffSize = 8192;
            SendDataType = 0;
            PRecordSet = 0;
            SRecordSet = 0;
            DataStruct initdata = new DataStruct();
            initdata.DataArray = new byte[0];
            initdata.SampleCount = 0;
            initdata.SampleSize = 0;
            PData = initdata;
            SData = initdata;
            Status = (int)ConnStatus.PortClose;
            TimeStamp = 0;
            TimeStampOn = 1;
        }

        /// <summary>
        /// Set to 1 when a TCP client is accepted; nothing in this class sets it back to 0.
        /// </summary>
        private int acceptflag =0 ;
        /// <summary>
        /// Worker loop, one pass roughly every 100 ms: it serves the chosen transport while
        /// SendFunc is 1, otherwise it tears everything down. Only this thread touches the sockets
        /// while it runs.
        /// </summary>
        private void ThreadProc() 
        {
            while (_isRunning)
            {
                if (SendFunc == 1)
                {
                    // Freezes TimeStampOn so the packet layout cannot change while sending is
                    // active.
                    TimeStampOnpermission = 0;
                    if (Protocol == 0)
                    {
                        // The listener object is reused across passes; startflag records whether
                        // Start has been called, so HandleClient can stop it and this pass starts
                        // it again.
                        if (_tcpListener == null)
                        {
                            _tcpListener = new TcpListener(IPAddress.Any, PortNum);
                        }
                        try
                        {
                            if (_status != ConnStatus.WaitingForConn)
                            {
                                _status = ConnStatus.WaitingForConn;
                                Status = (int)_status;
                                ConnectionStatusChanged?.Invoke(this, (int)ConnStatus.WaitingForConn);
                            }

                            if (!startflag) 
                            {
                                _tcpListener.Start();
                                startflag = true;
                            }

                            // Polling Pending with a 500 ms sleep keeps AcceptTcpClient from
                            // blocking, so the loop still notices SendFunc changes and Dispose
                            // between checks.
                            if (!_tcpListener.Pending())
                            {
                                Thread.Sleep(500);
                                continue;
                            }
                            // Only one client is served at a time; further connection attempts
                            // wait in the listener backlog until this client is closed.
                            TcpClient client = _tcpListener.AcceptTcpClient();
                            acceptflag = 1;
                            if (_status != ConnStatus.Connected && _isRunning==true)
                            {
                                _status = ConnStatus.Connected;
                                Status = (int)_status;
                                ConnectionStatusChanged?.Invoke(this, (int)ConnStatus.Connected);
                            }
                            // HandleClient has its own loop; this outer loop calls it again if it
                            // returns early, for example after a swallowed exception, while the
                            // client still reports connected.
                            while (SendFunc == 1 && client.Connected && _isRunning==true)
                            {
                                client.SendBufferSize = BuffSize;
                                HandleClient(client);
                            }
                            client.Close();
                        }
                        catch (Exception)
                        {
                            // After ConnFailed the next pass, 100 ms later, reports WaitingForConn
                            // again and retries, so a persistent error produces repeated status
                            // changes.
                            if (_status != ConnStatus.ConnFailed && _isRunning == true)
                            {
                                _status = ConnStatus.ConnFailed;
                                Status = (int)_status;
                                ConnectionStatusChanged?.Invoke(this, (int)ConnStatus.ConnFailed);
                            }
                        }
                    }
                    else if (Protocol == (int)ProtocolType.Udp)
                    {
                        try
                        {
                            if (_udpClient == null)
                            {
                                    // Binds the local PortNum; datagrams therefore leave from that
                                    // port toward UdpDestIp1 and UdpPort.
                                    _udpClient = new UdpClient(PortNum);
                            }
                            if (_status != ConnStatus.Connected)
                            {
                                _status = ConnStatus.Connected;
                                Status = (int)_status;
                                ConnectionStatusChanged?.Invoke(this, (int)ConnStatus.Connected);
                            }
                            // Each pass takes at most one block, waiting up to 100 ms, so SendFunc
                            // and Dispose are seen within that time.
                            while (SendFunc == 1 && _isRunning == true)
                            {
                                if (StartCond == 0 || (StartCond == 1 && CmdSendCtrl == 1))
                                {
                                    SendOn = true;
                                    if (_status != ConnStatus.Sending)
                                    {
                                        _status = ConnStatus.Sending;
                                        Status = (int)_status;
                                        ConnectionStatusChanged?.Invoke(this, (int)ConnStatus.Sending);
                                    }
                                    SetData(_udpClient);
                                }
                                else if (StartCond == 2)
                                {
                                    SendOn = true;
                                    SetData2(_udpClient);
                                }
                                else
                                {
                                    DataStruct data;
                                    SendOn = false;
                                    // Empties the queue so stale blocks are not sent once sending
                                    // resumes.
                                    while (_dataQueue.TryTake(out data))
                                    {
                                    }
                                    if (_status != ConnStatus.Connected)
                                    {
                                        _status = ConnStatus.Connected;
                                        Status = (int)_status;
                                        ConnectionStatusChanged?.Invoke(this, (int)ConnStatus.Connected);
                                    }
                                }
                            }
                            // The UDP client is closed and set to null, so if SendFunc is
                            // later 1 again a new client is created.
                            _udpClient.Close();
                            _udpClient = null;
                            // On Dispose, leave the outer loop at once instead of reporting
                            // PortClose.
                            if (_isRunning == false)
                            {
                                break;
                            }
                            else
                            {
                                if ((int)_status != (int)ConnStatus.PortClose)
                                {
                                    _status = ConnStatus.PortClose;
                                    Status = (int)_status;
                                    ConnectionStatusChanged?.Invoke(this, (int)ConnStatus.PortClose);
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // For example when the bind to PortNum fails; _udpClient is then still
                            // null and the next pass tries to create it again.
                            _status = ConnStatus.ConnFailed;
                            Status = (int)_status;
                            ConnectionStatusChanged?.Invoke(this, (int)ConnStatus.ConnFailed);
                        }
                    }
                }
                else
                {
                    // Idle branch: drop queued data, stop the listener, close the UDP socket,
                    // reset the counter and let TimeStampOn be changed again.
                    DataStruct data;
                    SendOn = false;
                    while (_dataQueue.TryTake(out data))
                    {
                    }
                    if (_tcpListener != null)
                    {
                        _tcpListener.Stop();
                        _tcpListener = null;
                        startflag = false;
                    }
                    if (_udpClient != null)
                    {
                        _udpClient.Close();
                        _udpClient = null;
                    }
                  
                    if ((int)_status != (int)ConnStatus.PortClose)
                    {
                        _status = ConnStatus.PortClose;
                        Status = (int)_status;
                        ConnectionStatusChanged?.Invoke(this, (int)ConnStatus.PortClose);
                    }
                    if (_timeStamp != 0)
                    {
                        {
                            _timeStamp = 0;
                        }
                    }
                    TimeStampOnpermission = 1;
                }
                // Pacing for the outer loop, applied after every pass in either branch.
                Thread.Sleep(100);
            }
        }

        private Boolean startflag = false; 
        /// <summary>
        /// Serves one accepted client until it disconnects, SendFunc leaves 1 or Dispose runs; any
        /// exception is swallowed and control returns to ThreadProc, which decides from
        /// client.Connected whether to call again.
        /// </summary>
        private void HandleClient(TcpClient client)
        {
            try
            {
                while (SendFunc == 1 && client.Connected && _isRunning==true)
                {
                    // client.Connected only changes after a failed I/O, so the socket is polled to
                    // detect a peer that has closed the connection.
                    if (!IsConnected(client.Client))
                    {
                        DataStruct data;
                        SendOn = false;
                        while (_dataQueue.TryTake(out data))
                        { 
                        }
                        client.Close();
                        if (_status != ConnStatus.WaitingForConn)
                        {
                            _status = ConnStatus.WaitingForConn;
                            Status = (int)_status;
                            ConnectionStatusChanged?.Invoke(this, (int)ConnStatus.WaitingForConn);
                        }
                        // Stopping the listener and clearing startflag makes ThreadProc call Start
                        // again on its next pass and wait for a new client.
                        _tcpListener.Stop();
                        startflag = false;
                        break;
                    }
                    if (StartCond == 0 || (StartCond == 1 && CmdSendCtrl == 1))
                    {
                        SendOn = true;
                        if (_status != ConnStatus.Sending)
                        {
                            _status = ConnStatus.Sending;
                            Status = (int)_status;
                            ConnectionStatusChanged?.Invoke(this, (int)ConnStatus.Sending);
                        }
                        SetData(client);
                    }
                    else if (StartCond == 2)
                    {
                        SendOn = true;
                        SetData2(client);
                    }
                    else
                    {
                        DataStruct data;
                        SendOn = false;
                        while (_dataQueue.TryTake(out data))
                        {
                        }
                        if (_status != ConnStatus.Connected)
                        {
                            _status = ConnStatus.Connected;
                            Status = (int)_status;
                            ConnectionStatusChanged?.Invoke(this, (int)ConnStatus.Connected);
                        }
                    }
                }
                // The loop ended either because the client dropped or because SendFunc or
                // _isRunning changed; each case resets state differently below.
                if (client.Connected != true)
                {
                    DataStruct data;
                    SendOn = false;
                    while (_dataQueue.TryTake(out data))
                    {        
                    }
                    client.Close();
                    if (_status != ConnStatus.WaitingForConn)
                    {
                        _status = ConnStatus.WaitingForConn;
                        Status = (int)_status;
                        ConnectionStatusChanged?.Invoke(this, (int)ConnStatus.WaitingForConn);
                    }
                    _tcpListener.Stop();
                    startflag = false;
                    if (TimeStampOn == 0)
                    {
                            _timeStamp = 0;    
                    }
                }
                else if (client.Connected == true && CmdSendCtrl == 0) 
                {
                    DataStruct data;
                    SendOn = false;
                    while (_dataQueue.TryTake(out data))
                    {
                    }
                    if (_status != ConnStatus.Connected)
                    {
                        _status = ConnStatus.Connected;
                        Status = (int)_status;
                        ConnectionStatusChanged?.Invoke(this, (int)ConnStatus.Connected);
                    }
                    if (TimeStampOn == 0)
                    {
                            _timeStamp = 0;    
                    }
                }
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Poll with a zero timeout does not block. A socket that is readable while Available is 0
        /// means the peer closed the connection, so the method returns false; readable with bytes
        /// waiting, or not readable, returns true. A SocketException also yields false.
        /// </summary>
        private bool IsConnected(Socket socket)
        {
            try
            {
                return !(socket.Poll(0, SelectMode.SelectRead) && socket.Available == 0);
            }
            catch (SocketException) { return false; }
        }

        /// <summary>
        /// Builds one packet from len samples of size bytes and sends it as a single TCP write or
        /// UDP datagram. With TimeStampOn 1 each kept sample becomes the counter (BitConverter,
        /// host byte order) followed by the sample. Example: len 3, size 2, Thinning 2, counter at
        /// 10: counters 10 and 12 are kept, count is 2, the packet is 12 bytes, and the counter
        /// ends at 13 with TimeStamp 12.
        /// </summary>
        private void SendData(object client,byte[] data, int len,int size)
        {
            NetworkStream stream = null;
            try
            {
                int count = 0;

                // The initial length is replaced by the first Resize; if no sample is kept count
                // stays 0 and nothing is sent.
                byte[] tegawkwk = new byte[size + 4];
                for (int i = 0; i < len; i++)
                {
                    // The test uses the counter carried across calls, so thinning spacing
                    // continues from one block to the next instead of restarting at each block.
                    if ((_timeStamp % Thinning) == 0)
                    {
                        if (TimeStampOn == 1)
                        {
                            // The buffer grows by one record per kept sample; the record length is
                            // size + 4 with prefixes and size without them.
                            Array.Resize(ref tegawkwk, (count + 1) * (size + 4));
                            Array.Copy(BitConverter.GetBytes(_timeStamp), 0, tegawkwk, count * (size + 4), 4);
                            Array.Copy(data, i * size, tegawkwk, count * (size + 4) + 4, size);
                        }
                        else if (TimeStampOn == 0)
                        {
                            Array.Resize(ref tegawkwk, (count + 1) * size);
                            Array.Copy(data, i * size, tegawkwk, count * size , size);
                        }
                        count++;
                    }
                    if (TimeStampOn == 1)
                    {
                        TimeStamp = _timeStamp;
                    }
                    else if (TimeStampOn == 0)
                    {
                        if (TimeStamp != 0)
                        {
                            TimeStamp = 0;
                        }
                    }
                    // Incremented for every input sample, so counters in the packet show how many
                    // samples were skipped between kept ones.
                    _timeStamp++;
                }


                byte[] TsData;
                TsData = tegawkwk;
                    // The target is chosen by the runtime type of client; an object of any other
                    // type is processed but not sent.
                    if (client is TcpClient)
                    {
                        TcpClient tcpClient = client as TcpClient;
                        if (count != 0)
                        {
                            int ArrayLength = 0;
                            ArrayLength = TsData.Length;
                            byte[] TcpArray = new byte[ArrayLength];
                            Array.Copy(TsData, TcpArray, ArrayLength);

                            stream = tcpClient.GetStream();
                            stream.Write(TcpArray, 0, TcpArray.Length);
                            stream.Flush();
                        }
                    }
                    else if (client is UdpClient)
                    {
                        UdpClient udpClient = client as UdpClient;
                        if (count != 0)
                        {
                            // The endpoint is rebuilt from UdpDestIp1 and UdpPort on every call,
                            // so changes to them apply to the next packet.
                            IPAddress IP = IPAddress.Parse(UdpDestIp1); //送信先ＩＰアドレス
                            IPEndPoint Point = new IPEndPoint(IP, UdpPort); //ターゲットの指定

                            int ArrayLength = 0;
                            ArrayLength = TsData.Length;
                            byte[] UdpArray = new byte[ArrayLength];
                            Array.Copy(TsData, UdpArray, ArrayLength);
                            udpClient.Send(UdpArray, ArrayLength,Point); //送信
                        }
                    }
            }
            catch (Exception)
            {
                // Errors are not rethrown; the caller cannot tell that a packet was lost. For TCP
                // the stream is closed.
                if (client is TcpClient)
                {
                    stream?.Close();
                }
            }

        }

        /// <summary>
        /// SendFunc and _isRunning are cleared first so every worker loop exits; the listener and
        /// socket are then stopped to break pending socket work. Join blocks until the worker
        /// finishes, which can take up to a 500 ms sleep or a 100 ms queue wait.
        /// </summary>
        public void Dispose()
        {
            SendFunc = 0;
            _isRunning = false;
            if (_tcpListener != null)
            {
                _tcpListener.Stop();
            }
            if (_udpClient != null)
            {
                _udpClient.Close();
            }
            _thread.Join();
        }

        /// <summary>
        /// Waits up to 100 ms for a block. A block with an empty array is dropped; otherwise
        /// exactly SampleSize * SampleCount bytes are copied and sent, so DataArray must be at
        /// least that long.
        /// </summary>
        public void SetData(object client)
        {
            DataStruct data;
            bool flg = _dataQueue.TryTake(out data, TimeSpan.FromMilliseconds(100));
            if (flg == true)
            {
                if (data.DataArray.Length != 0)
                {
                    byte[] d = new byte[data.SampleSize * data.SampleCount];
                    Array.Copy(data.DataArray, 0, d, 0, data.SampleSize * data.SampleCount);
                    SendData(client, d, data.SampleCount, data.SampleSize);
                }
            }
        }

        /// <summary>
        /// Sends only the samples whose byte second to last has bit mask 0x10 set, checking one
        /// byte per sample. For SampleSize 8 and SampleCount 3 it checks bytes 6, 14 and 22. Status
        /// becomes Sending when at least one sample matched, otherwise Connected.
        /// </summary>
        public void SetData2(object client)
        {
            DataStruct data;
            bool flg = _dataQueue.TryTake(out data, TimeSpan.FromMilliseconds(100));
            if (flg == true)
            {
                // Type 0 blocks follow PRecordSet, all others follow SRecordSet.
                if (SendDataType == 0)
                {
                    if (PRecordSet == 1)
                    {
                        if (data.DataArray.Length != 0)
                        {
                            int k = 0;
                            byte d = (byte)0x10;
                            SendOn = true;
                            // The starting length does not matter: the first match resizes the
                            // array, and with no match SendData gets len 0 and sends nothing.
                            byte[] dataarray = new byte[data.SampleSize];
                            for (int j = 1; j < data.SampleCount + 1; j++)
                            {
                                byte[] array = new byte[data.SampleSize];
                                if ((byte)(data.DataArray[(j * data.SampleSize) - 2] & d) != 0)
                                {
                                    Array.Resize(ref dataarray, (data.SampleSize) * (k + 1));
                                    Array.Copy(data.DataArray, (j - 1) * data.SampleSize, array, 0, data.SampleSize);
                                    Array.Copy(array, 0, dataarray, k * data.SampleSize, data.SampleSize);
                                    k++;
                                }
                            }
                            SendData(client, dataarray, k, data.SampleSize);
                            if (k == 0)
                            {
                                if (_status != ConnStatus.Connected)
                                {
                                    _status = ConnStatus.Connected;
                                    Status = (int)_status;
                                    ConnectionStatusChanged?.Invoke(this, (int)ConnStatus.Connected);
                                }
                            }
                            else
                            {
                                if (_status != ConnStatus.Sending)
                                {
                                    _status = ConnStatus.Sending;
                                    Status = (int)_status;
                                    ConnectionStatusChanged?.Invoke(this, (int)ConnStatus.Sending);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Only 0 reports Connected; other values leave the status unchanged and
                        // the taken block is discarded.
                        if (PRecordSet == 0)
                        {
                            if (_status != ConnStatus.Connected)
                            {
                                _status = ConnStatus.Connected;
                                Status = (int)_status;
                                ConnectionStatusChanged?.Invoke(this, (int)ConnStatus.Connected);
                            }
                        }
                    }
                }
                else
                {
                    if (SRecordSet == 1)
                    {
                        if (data.DataArray.Length != 0)
                        {
                            int k = 0;
                            byte d = (byte)0x10;
                            SendOn = true;
                            // Starts empty because k is 0; each match grows it by one sample as in
                            // the branch above.
                            byte[] dataarray = new byte[k * data.SampleSize];
                            for (int j = 1; j < data.SampleCount + 1; j++)
                            {
                                byte[] array = new byte[data.SampleSize];
                                if ((byte)(data.DataArray[(j * data.SampleSize) - 2] & d) != 0)
                                {
                                    Array.Resize(ref dataarray, (data.SampleSize) * (k + 1));
                                    Array.Copy(data.DataArray, (j - 1) * data.SampleSize, array, 0, data.SampleSize);
                                    Array.Copy(array, 0, dataarray, k * data.SampleSize, data.SampleSize);
                                    k++;
                                }
                            }
                            SendData(client, dataarray, k, data.SampleSize);
                            if (k == 0)
                            {
                                if (_status != ConnStatus.Connected)
                                {
                                    _status = ConnStatus.Connected;
                                    Status = (int)_status;
                                    ConnectionStatusChanged?.Invoke(this, (int)ConnStatus.Connected);
                                }
                            }
                            else
                            {
                                if (_status != ConnStatus.Sending)
                                {
                                    _status = ConnStatus.Sending;
                                    Status = (int)_status;
                                    ConnectionStatusChanged?.Invoke(this, (int)ConnStatus.Sending);
                                }
                            }
                        }
                    }
                    else
                    {
                        // As for PRecordSet, only 0 reports Connected and the taken block is
                        // discarded.
                        if (SRecordSet == 0)
                        {
                            if (_status != ConnStatus.Connected)
                            {
                                _status = ConnStatus.Connected;
                                Status = (int)_status;
                                ConnectionStatusChanged?.Invoke(this, (int)ConnStatus.Connected);
                            }
                        }
                    }
                }
            }
        }
    }
}
