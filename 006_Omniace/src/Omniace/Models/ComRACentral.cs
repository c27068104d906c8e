/*
 * Connects to a recorder and mirrors its state into local sample buffers. Connect opens two TCP
 * sockets: one handled by ReceiveCallback and one by UICmdReceiveCallback. It then attaches a
 * series of named GBM buffers through GBMConnect, sizing a sample-data object for each from the
 * buffer's channel counts. With everything attached, it reads initial values, configures each of
 * the nine slots and their view ranges, and starts a periodic check timer. The sample-data fields
 * stay null until Connect has passed their step, so anything reading them depends on Connect
 * returning 0 first. A shared stopwatch paces socket retries, and MainUnitSendCmdBusyRetry resends
 * a command while the unit answers busy.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Windows.Networking;
using Windows.Networking.Sockets;
using Windows.Storage;
using Windows.UI.Core;
using Omniace.ViewModels;
using UwpGBM;
using Omniace.Modules;
using Windows.ApplicationModel.Core;
using Windows.UI.Popups;


namespace Omniace.Models
{
    public partial class ComRACentral
    {
        //ソケットの基本情報宣言
        private Socket socket;
        /// <summary>
        /// Shared size of all four byte arrays. SocketConnect also passes it as the BeginReceive
        /// count, so one receive delivers at most this many bytes.
        /// </summary>
        private const int BufferSize = 1024;
        /// <summary>
        /// Receive target that Connect hands to SocketConnect for the first socket; bytes arriving
        /// there are handled by ReceiveCallback.
        /// </summary>
        private byte[] RevBuffer { get; } = new byte[BufferSize];
        private byte[] Buffer { get; } = new byte[BufferSize];
        private int bufWritePoint = 0;
        /// <summary>
        /// コマンド処理用の接続に使用するソケット
        /// </summary>
        private Socket UICmdSocket;
        /// <summary>
        /// 受信バイト列と書き込みポイント
        /// </summary>
        private byte[] UICmdRevBuffer { get; } = new byte[BufferSize];
        private byte[] UICmdBuffer { get; } = new byte[BufferSize];
        private int UICmdbufWritePoint = 0;
        /// <summary>
        /// モジュールパラメータを管理
        /// </summary>
        private RA3100Structure rA3100;
        /// <summary>
        /// GBM 本体
        /// </summary>
        public GBMSampleDataArray<int> gBMStatusSampleData;
        /// <summary>
        /// Sized in Connect from the module-parameter buffer and filled by one
        /// GBMReadCurrentSampleEx before the UpdateModuleParameter calls for all nine slots read
        /// it.
        /// </summary>
        public GBMSampleDataArray<int> gBMModuleParameterSampleData;
        public GBMSampleDataArray<int> gBMRecordParameterSampleData;
        public GBMSampleDataArray<int> gBMEventSampleData;
        /// <summary>
        /// The memory-status and trigger-parameter buffers carry 64-bit values, so these two arrays
        /// are typed long rather than int.
        /// </summary>
        public GBMSampleDataArray<long> gBMMemstatusSampleData;
        public GBMSampleDataArray<long> gBMTrigParamSampleData;
        public GBMSampleDataArray<int> gBMSystemSampleData;
        public GBMSampleDataArray<byte> gBMOSInfoSampleData;
        /// <summary>
        /// Unlike the array fields, this is a GBMSampleData built without a sample count. Connect
        /// fills it once, right after creating it.
        /// </summary>
        public GBMSampleData<long> gBMRAUIFsParameterSampleData;
        /// <summary>
        /// Attached through its own manager, GBMbRa3100RAUIFsParameter_Read, under the same buffer
        /// name "RA3100RAUIFsParameter" as the field above.
        /// </summary>
        public GBMSampleDataArray<long> gBMRAUIFsParameterSampleData_Read; //読み取り専用のため通常のデータ構造を持ったものを用意
        public GBMSampleData<byte> gBMRAUIFsCharParameterSampleData;
        /// <summary>
        /// The only sample array sized with the buffer's iNumSamples rather than 1. It is first
        /// filled by FirstUpdateErrorInfo.
        /// </summary>
        public GBMSampleDataArray<uint> gBMErrorInfoSampleData;
        //操作状態管理
        public MainPageViewModel MainPageViewModel;
        private RA3100Status.Status preRA3100Status;
        private bool IsProcessing_ReceiveCallback;
        public bool UpdateModulesParameterFlg;
        //システム情報
        private long ulSecSystem;
        private long ulNSecSystem;
        //Prohibitedの状態
        private long preRecordProhibitedActive;
        private bool _RecordProhibitedActive_Print;      // Printのprohibitedの状態
        private bool _RecordProhibitedActive_File;       // Fileのprohibitedの状態
        private bool _RecordProhibitedActive_ControlMode;// ControlModeのprohibitedの状態
        private bool _RecordProhibitedActive_Setting;    // Settingのprohibitedの状態
        private bool _RecordProhibitedActive_CSV;        // CSVのprohibitedの状態
        private bool _RecordProhibitedActive_PDF;        // PDFのprohibitedの状態
        private int lastId;
        /// <summary>
        /// ホスト名
        /// </summary>
        public HostName HostName { get; private set; }
        public Windows.UI.Core.CoreDispatcher Dispatcher { get; set; }

        public UctlSettingKirokuViewModel UctlSettingKirokuViewModel { get; set; }

        /// <summary>
        /// 受信開始受けつけるCancellationToken
        /// </summary>
        public CancellationTokenSource U01SendTokenSource { get; set; }

        /// <summary>
        /// ポート
        /// </summary>
        public int Port { get; private set; }
        /// <summary>
        /// The recorder's address as Connect was given it; the per-command sends reconnect to it.
        /// </summary>
        public IPAddress IPAddress { get; private set; }
        /// <summary>
        /// Port of the command socket. Like Port, HostName and IPAddress, it is assigned only after
        /// both sockets have connected.
        /// </summary>
        public int UICmdPort { get; private set; }
        /// <summary>
        /// 受信区切り文字
        /// </summary>
        public string Delimiter { get; set; } = "\r\n";

        /// <summary>
        /// Each manager is attached to one named buffer by a GBMConnect call in Connect. Several of
        /// them, such as the FFT, memory, SSD and printer monitor buffers, are attached there
        /// without a sample-data object being created.
        /// </summary>
        public GlobalBufferManagerEx GBMbRa3100Status = new GlobalBufferManagerEx();
        public GlobalBufferManagerEx GBMbRa3100ModuleParameter = new GlobalBufferManagerEx();
        public GlobalBufferManagerEx GBMbRa3100RecordParameter = new GlobalBufferManagerEx();
        public GlobalBufferManagerEx GBMbRa3100Event = new GlobalBufferManagerEx();
        public GlobalBufferManagerEx GBMbRa3100MemStatus = new GlobalBufferManagerEx();
        public GlobalBufferManagerEx GBMbRa3100MonitorFrame = new GlobalBufferManagerEx();
        public GlobalBufferManagerEx GBMbRa3100MonitorScroll = new GlobalBufferManagerEx();
        public GlobalBufferManagerEx GBMbRa3100FFTSampData = new GlobalBufferManagerEx();
        public GlobalBufferManagerEx GBMbRa3100TriggerParameter = new GlobalBufferManagerEx();
        public GlobalBufferManagerEx GBMbRa3100System = new GlobalBufferManagerEx();
        public GlobalBufferManagerEx GBMbRa3100MemoryMonitorFrame = new GlobalBufferManagerEx();
        public GlobalBufferManagerEx GBMbRa3100MemoryMonitorScroll = new GlobalBufferManagerEx();
        public GlobalBufferManagerEx GBMbRa3100SSDMonitorFrame = new GlobalBufferManagerEx();
        public GlobalBufferManagerEx GBMbRa3100SSDMonitorScroll = new GlobalBufferManagerEx();
        public GlobalBufferManagerEx GBMbRa3100PrinterMonitorScroll = new GlobalBufferManagerEx();
        public GlobalBufferManagerEx GBMbRa3100OSInfo = new GlobalBufferManagerEx();
        public GlobalBufferManagerEx GBMbRa3100RAUIFsParameter = new GlobalBufferManagerEx();
        public GlobalBufferManagerEx GBMbRa3100RAUIFsParameter_Read = new GlobalBufferManagerEx();
        public GlobalBufferManagerEx GBMbRa3100RAUIFsCharParameter = new GlobalBufferManagerEx();
        public GlobalBufferManagerEx GBMbRa3100ErrorInfo = new GlobalBufferManagerEx();

        /// <summary>
        /// Started at the end of a successful Connect with Constant.GBMCheckInterval. Having no
        /// SynchronizingObject, it raises Elapsed on a thread-pool thread, so GBMCheckTimer_Elapsed
        /// does not run on the UI thread.
        /// </summary>
        System.Timers.Timer gBMCheckTimer = new System.Timers.Timer();
        private object updateMemStatusLock = new object();
        private object writeUIFParameterLock = new object();
        private object writeUIFCharLock = new object();

        public event EventHandler<RecieveCmdResponseEventArgs> ComResE01Recieved;
        public event EventHandler<RecieveCmdResponseEventArgs> ComResE04Recieved;
        public event EventHandler<RecieveCmdResponseEventArgs> ComResE22Recieved;
        public event EventHandler<RecieveCmdResponseEventArgs> ComResE23Recieved;
        public event EventHandler<RecieveCmdResponseEventArgs> ComResE24Recieved;
        public event EventHandler<RecieveCmdResponseEventArgs> ComResE10Recieved;
        public event EventHandler<RecieveCmdResponseEventArgs> ComResI00Recieved;
        public event EventHandler<RecieveCmdResponseEventArgs> ComResS01Recieved;
        public event EventHandler<RecieveCmdResponseEventArgs> ComResS02Recieved;
        public event EventHandler<RecieveCmdResponseEventArgs> ComResS03Recieved;
        public event EventHandler<RecieveCmdResponseEventArgs> ComResS04Recieved;
        public event EventHandler<RecieveCmdResponseEventArgs> ComResM01Recieved;
        public event EventHandler<RecieveCmdResponseEventArgs> ComResM02Recieved;
        public event EventHandler<RecieveCmdResponseEventArgs> ComResM03Recieved;
        public event EventHandler<RecieveCmdResponseEventArgs> ComResM04Recieved;
        public event EventHandler<RecieveCmdResponseEventArgs> ComResM05Recieved;
        public event EventHandler<RecieveCmdResponseEventArgs> ComResM06Recieved;
        public event EventHandler<RecieveCmdResponseEventArgs> ComResM07Recieved;
        public event EventHandler<RecieveCmdResponseEventArgs> ComResM08Recieved;
        public event EventHandler<RecieveCmdResponseEventArgs> ComResM09Recieved;
        public event EventHandler<RecieveCmdResponseEventArgs> ComResM12Recieved;
        public event EventHandler<RecieveCmdResponseEventArgs> ComResM13Recieved;
        public event EventHandler<RecieveCmdResponseEventArgs> ComResM99Recieved;
        public event EventHandler<RecieveCmdResponseEventArgs> ComResR01Recieved;
        public event EventHandler<RecieveCmdResponseEventArgs> ComResR02Recieved;
        /// <summary>
        /// Connect subscribes this class's own handler to this event, so each raise recomputes the
        /// one-sample data size. Connect raises it once after all slots are set.
        /// </summary>
        public event EventHandler<EventArgs> ModuleParamChanged;
        public event EventHandler<EventArgs> UIFParameterChanged;

        public List<CommandInfo> SendList { get; private set; } = new List<CommandInfo>();
        private Dictionary<int, CmdResult> cmdResultDic = new Dictionary<int, CmdResult>();
        // connect,closeで共通利用するロックオブジェクト
        private object lockObj = new object();
        private CommandAutoRemoveManager cmdAutoRemoveManager = new CommandAutoRemoveManager();
        private object GbmUpdateLockFlag = new object();

        /// <summary>
        /// The stopwatch field is initialized before this body runs. Starting it here lets
        /// SocketConnect measure attempt durations from the first call on.
        /// </summary>
        public ComRACentral()
        {
            stopwatch.Start();
        }

        /// <summary>
        /// Connects one TCP socket, retrying up to Constant.RetryTimes attempts, and starts an
        /// asynchronous receive on it. It returns the number of failed attempts and null on
        /// success, or the last index and its exception on failure. The host name and port are
        /// written to the ref targets only on success.
        /// </summary>
        private (int retryCount, Exception ex) SocketConnect(string hostName, int TcpPort, byte[] Buffer, AsyncCallback ReceiveCallback, ref Socket inSocket, ref HostName inHostName, ref int inPort)
        {
            // Index of the current attempt; on success it equals the number of earlier failed
            // attempts.
            int i = 0;
            // Built before the loop but published through inHostName only after a successful
            // connect, so a failed call leaves the caller's variable unchanged.
            HostName hostName2 = new HostName(hostName);
            long startMili = 0;
            long endMili = 0;
            while (true)
            {
                try
                {
                    // Marks the start of this attempt so the catch block can tell how long it
                    // took.
                    endMili = stopwatch.ElapsedMilliseconds;
                    // Every attempt creates a new socket and stores it straight into the caller's
                    // field through the ref, so that field always holds the latest attempt's
                    // socket.
                    inSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream,ProtocolType.Tcp);
                    inSocket.Connect(hostName, TcpPort);
                    // Reception starts immediately after the connect, before the caller goes on.
                    // The socket is passed as the state object, so the callback can tell which
                    // connection the bytes came from.
                    inSocket.BeginReceive(Buffer, 0, BufferSize, SocketFlags.None, new AsyncCallback(ReceiveCallback.Invoke), inSocket);
                    break;
                }
                catch (Exception ex)
                {
                    startMili = endMili - stopwatch.ElapsedMilliseconds;
                    // Failures before the last one are only printed to debug output; the last
                    // failure's exception is returned to the caller instead.
                    if (i < Constant.RetryTimes - 1)
                        System.Diagnostics.Debug.Print(ex.Message);


                    if (i < Constant.RetryTimes - 1)
                    {
                        i++;
                        // Time spent in the failed attempt. Only the remainder of
                        // Constant.RetryInterval is slept, so attempts start about one interval
                        // apart. For example, with a 1000 ms interval and an attempt that failed
                        // after 300 ms, the sleep is 700 ms; an attempt that took 1200 ms is
                        // followed by no sleep.
                        startMili = stopwatch.ElapsedMilliseconds - endMili;

                        if (startMili < Constant.RetryInterval)
                        {
                            Thread.Sleep(Constant.RetryInterval - (int)startMili);
                        }
                    }
                    else
                    {
                        startMili = endMili - stopwatch.ElapsedMilliseconds;
                        // Reached on the attempt with index RetryTimes-1. With RetryTimes of 3,
                        // attempts 0 and 1 sleep and retry, and a failure on attempt 2 returns (2,
                        // ex). With RetryTimes of 1 or less, the first failure returns at once.
                        return (i, ex);
                    }
                }
            }
            // Only reached after the break, that is, after both Connect and BeginReceive
            // succeeded.
            inHostName = hostName2;
            inPort = TcpPort;

            // A null exception is what the caller tests for success; the count is 0 when the first
            // attempt connected.
            return (i, null);
        }

        /// <summary>
        /// Returns 0 once every socket and buffer is attached and the initial state is loaded, or
        /// -1 at the first failure. A failure does not undo the steps that already succeeded, and
        /// App.InitializeSequence is updated only on full success.
        /// </summary>
        public async ValueTask<int> Connect(string hostName, int TcpPort, int TcpUICmdPort, int GbmPort, RA3100Structure rA3100, MainPageViewModel mainPaveViewModel)
        {

            Windows.Networking.Sockets.StreamSocket socket = new StreamSocket();

            //定義配列
            HostName inHostName = null;
            // Separate port variables keep each socket's port, while inHostName is shared: the
            // second call overwrites it with the same host.
            int inPort = 0;
            int inPort2 = 0;
            //プロパティーに直接代入するとnullになる？ので仮変数利用

            int retryCount;
            Exception ex;

            //電源ボタン受信用ポートに対して接続を試みる
            (retryCount, ex) = SocketConnect(hostName, TcpPort, RevBuffer, new AsyncCallback(ReceiveCallback), ref this.socket, ref inHostName, ref inPort);
            // A failure on the first socket ends Connect before the command socket is tried.
            if (ex != null)
            {
                return -1;
            }

            //コマンド処理用ポートに対して接続を試みる
            (retryCount, ex) = SocketConnect(hostName, TcpUICmdPort, UICmdRevBuffer, new AsyncCallback(UICmdReceiveCallback), ref this.UICmdSocket, ref inHostName, ref inPort2);
            // The command socket is tried only after the first one connected; a failure here
            // leaves the first socket open and its receive running.
            if (ex != null)
            {
                return -1;
            }

            //RA3100へ接続が成功した場合、対象サーバの名前とポートを保存
            this.HostName = inHostName;
            // Runs only after both sockets succeeded, so these properties never describe a
            // half-made connection.
            this.Port = inPort;
            // A literal address is used as is. A name is resolved through DNS and its first result
            // kept; Dns.GetHostAddresses throws if the name cannot be resolved.
            this.IPAddress = IPAddress.TryParse(hostName, out var ipAddress) ? ipAddress : Dns.GetHostAddresses(hostName)[0];
            this.UICmdPort = inPort2;


            //ステータス
            retryCount = GBMConnect(GBMbRa3100Status, hostName, GbmPort, "RA3100Status", Constant.RetryTimes, Constant.RetryInterval);
            if (retryCount >= 0)
            {
                // Channel and element counts are read from the manager, so they are known only
                // after GBMConnect succeeded. A sample count of 1 holds just the current sample.
                gBMStatusSampleData = new GBMSampleDataArray<int>(
                    GBMbRa3100Status.iNumberChannels,
                    GBMbRa3100Status.iNumberChannelElements,
                    1);
            }
            else
            {
                return -1;
            }
            //モジュールパラメータ
            if (retryCount >= 0)
            {
                retryCount = GBMConnect(GBMbRa3100ModuleParameter, hostName, GbmPort, "RA3100ModuleParameter", Constant.RetryTimes, Constant.RetryInterval);
                if (retryCount >= 0)
                {
                    gBMModuleParameterSampleData = new GBMSampleDataArray<int>(
                        GBMbRa3100ModuleParameter.iNumberChannels,
                        GBMbRa3100ModuleParameter.iNumberChannelElements, 1);
                }
                else
                {
                    return -1;
                }
            }
            //記録パラメータ
            if (retryCount >= 0)
            {
                retryCount = GBMConnect(GBMbRa3100RecordParameter, hostName, GbmPort, "RA3100RecordParameter", Constant.RetryTimes, Constant.RetryInterval);
                if (retryCount >= 0)
                {
                    gBMRecordParameterSampleData = new GBMSampleDataArray<int>(
                        GBMbRa3100RecordParameter.iNumberChannels,
                        GBMbRa3100RecordParameter.iNumberChannelElements, 1);
                }
                else
                {
                    return -1;
                }
            }
            //イベント
            if (retryCount >= 0)
            {
                retryCount = GBMConnect(GBMbRa3100Event, hostName, GbmPort, "RA3100Event", Constant.RetryTimes, Constant.RetryInterval);
                if (retryCount >= 0)
                {
                    gBMEventSampleData = new GBMSampleDataArray<int>(
                        GBMbRa3100Event.iNumberChannels,
                        GBMbRa3100Event.iNumberChannelElements, 1);
                }
                else
                {
                    return -1;
                }
            }
            //FFT波形
            if (retryCount >= 0)
            {
                // The FFT buffer is attached without a sample-data object; a failure still aborts
                // Connect.
                retryCount = GBMConnect(GBMbRa3100FFTSampData, hostName, GbmPort, "RA3100FFTSampData", Constant.RetryTimes, Constant.RetryInterval);
                if (retryCount < 0)
                    return -1;
            }
            //メモリ状態
            if (retryCount >= 0)
            {
                retryCount = GBMConnect(GBMbRa3100MemStatus, hostName, GbmPort, "RA3100MemStatus", Constant.RetryTimes, Constant.RetryInterval);
                if (retryCount >= 0)
                {
                    gBMMemstatusSampleData = new GBMSampleDataArray<long>(
                        GBMbRa3100MemStatus.iNumberChannels,
                        GBMbRa3100MemStatus.iNumberChannelElements, 1);
                }
                else
                {
                    return -1;
                }
            }
            //トリガーパラメータ
            if (retryCount >= 0)
            {
                retryCount = GBMConnect(GBMbRa3100TriggerParameter, hostName, GbmPort, "RA3100TriggerParameter", Constant.RetryTimes, Constant.RetryInterval);
                if (retryCount >= 0)
                {
                    gBMTrigParamSampleData = new GBMSampleDataArray<long>(
                        GBMbRa3100TriggerParameter.iNumberChannels,
                        GBMbRa3100TriggerParameter.iNumberChannelElements, 1);
                }
                else
                {
                    return -1;
                }
            }
            //i00対応(OS情報)

            if (retryCount >= 0)
            {
                retryCount = GBMConnect(GBMbRa3100OSInfo, hostName, GbmPort, "RA3100OSInfo", Constant.RetryTimes, Constant.RetryInterval);
                if (retryCount >= 0)
                {
                    gBMOSInfoSampleData = new GBMSampleDataArray<byte>(
                        GBMbRa3100OSInfo.iNumberChannels,
                        GBMbRa3100OSInfo.iNumberChannelElements, 1);
                }
                else
                {
                    return -1;
                }
            }
            //システム情報
            if (retryCount >= 0)
            {
                // This buffer is attached under the name "RA3100SystemInfo", which differs from
                // the manager's field name.
                retryCount = GBMConnect(GBMbRa3100System, hostName, GbmPort, "RA3100SystemInfo", Constant.RetryTimes, Constant.RetryInterval);
                if (retryCount >= 0)
                {
                    gBMSystemSampleData = new GBMSampleDataArray<int>(
                        GBMbRa3100System.iNumberChannels,
                        GBMbRa3100System.iNumberChannelElements, 1);
                }
                else
                {
                    return -1;
                }
            }
            //メモリモニターフレーム情報
            if (retryCount >= 0)
            {
                // The four monitor buffers below, like the FFT one, are only attached; each must
                // succeed for Connect to continue.
                retryCount = GBMConnect(GBMbRa3100MemoryMonitorFrame, hostName, GbmPort, "RA3100MemoryMonitorFrame", Constant.RetryTimes, Constant.RetryInterval);
                if (retryCount < 0)
                    return -1;
            }
            //メモリモニタースクロール情報
            if (retryCount >= 0)
            {
                retryCount = GBMConnect(GBMbRa3100MemoryMonitorScroll, hostName, GbmPort, "RA3100MemoryMonitorScroll", Constant.RetryTimes, Constant.RetryInterval);
                if (retryCount < 0)
                    return -1;
            }
            //SSDモニターフレーム情報
            if (retryCount >= 0)
            {
                retryCount = GBMConnect(GBMbRa3100SSDMonitorFrame, hostName, GbmPort, "RA3100SSDMonitorFrame", Constant.RetryTimes, Constant.RetryInterval);
                if (retryCount < 0)
                    return -1;
            }
            //SSDモニタースクロール情報
            if (retryCount >= 0)
            {
                retryCount = GBMConnect(GBMbRa3100SSDMonitorScroll, hostName, GbmPort, "RA3100SSDMonitorScroll", Constant.RetryTimes, Constant.RetryInterval);
                if (retryCount < 0)
                    return -1;
            }
            //プリンターモニタースクロール情報
            if (retryCount >= 0)
            {
                retryCount = GBMConnect(GBMbRa3100PrinterMonitorScroll, hostName, GbmPort, "RA3100PrinterMonitorScroll", Constant.RetryTimes, Constant.RetryInterval);
                if (retryCount < 0)
                    return -1;
            }

            //RA UI FSパラメータ
            if (retryCount >= 0)
            {
                retryCount = GBMConnect(GBMbRa3100RAUIFsParameter, hostName, GbmPort, "RA3100RAUIFsParameter", Constant.RetryTimes, Constant.RetryInterval);
                if (retryCount >= 0)
                {
                    // Created and read straight away, unlike most buffers, which are first read by
                    // the Update calls after the chain.
                    gBMRAUIFsParameterSampleData = new GBMSampleData<long>(
                        GBMbRa3100RAUIFsParameter.iNumberChannels,
                        GBMbRa3100RAUIFsParameter.iNumberChannelElements);
                    GBMbRa3100RAUIFsParameter.GBMReadCurrentSampleEx(gBMRAUIFsParameterSampleData);
                }
                else
                {
                    return -1;
                }
                //GBMンポート2に読み取り用のRA UI FSパラメータ
                retryCount = GBMConnect(GBMbRa3100RAUIFsParameter_Read, hostName, GbmPort, "RA3100RAUIFsParameter", Constant.RetryTimes, Constant.RetryInterval);
                if (retryCount >= 0)
                {
                    gBMRAUIFsParameterSampleData_Read = new GBMSampleDataArray<long>(
                        GBMbRa3100RAUIFsParameter_Read.iNumberChannels,
                        GBMbRa3100RAUIFsParameter_Read.iNumberChannelElements, 1);
                    GBMbRa3100RAUIFsParameter_Read.GBMReadCurrentSampleEx(gBMRAUIFsParameterSampleData_Read);
                }
                else
                {
                    return -1;
                }
            }
            //RA UI FS文字列パラメータ
            if (retryCount >= 0)
            {
                retryCount = GBMConnect(GBMbRa3100RAUIFsCharParameter, hostName, GbmPort, "RA3100RAUIFsCharParameter", Constant.RetryTimes, Constant.RetryInterval);
                if (retryCount >= 0)
                {
                    gBMRAUIFsCharParameterSampleData = new GBMSampleData<byte>(
                        GBMbRa3100RAUIFsCharParameter.iNumberChannels,
                        GBMbRa3100RAUIFsCharParameter.iNumberChannelElements);
                }
                else
                {
                    return -1;
                }
            }
            //エラー情報
            if (retryCount >= 0)
            {
                retryCount = GBMConnect(GBMbRa3100ErrorInfo, hostName, GbmPort, "RA3100ErrorInformation", Constant.RetryTimes, Constant.RetryInterval);
                if (retryCount >= 0)
                {
                    // Sized with the buffer's own sample count, so one read can hold as many
                    // samples as the buffer reports.
                    gBMErrorInfoSampleData = new GBMSampleDataArray<uint>(
                        GBMbRa3100ErrorInfo.iNumberChannels,
                        GBMbRa3100ErrorInfo.iNumberChannelElements,
                        GBMbRa3100ErrorInfo.iNumSamples);
                }
                else
                {
                    return -1;
                }
            }

            {
                //初期化
                this.rA3100 = rA3100;
                rA3100.RA3100RecordParameter.ParameterUpdateEvent += RA3100RecordParameter_ParameterUpdateEvent;
                ModuleParamChanged += ComRACentral_ModuleParamChanged;

                //画面更新のために一度各値を更新
                UpdateStatus();
                UpdateRecordParameter();
                UpdateEvent();
                UpdateMemStatus(false);
                UpdateTriggerParameter();
                UpdateOsInfo();
                UpdateSystem();
                FirstUpdateErrorInfo();
                GBMbRa3100ModuleParameter.GBMReadCurrentSampleEx(gBMModuleParameterSampleData);
                // Slots are indexed 0 to 8, while the status constants are named Slot1 to Slot9.
                // Each call passes that slot's module info and module status values from the
                // status sample.
                SetModule(rA3100, 0, gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot1ModuleInfo], gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot1ModuleStatus]);
                SetModule(rA3100, 1, gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot2ModuleInfo], gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot2ModuleStatus]);
                SetModule(rA3100, 2, gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot3ModuleInfo], gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot3ModuleStatus]);
                SetModule(rA3100, 3, gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot4ModuleInfo], gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot4ModuleStatus]);
                SetModule(rA3100, 4, gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot5ModuleInfo], gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot5ModuleStatus]);
                SetModule(rA3100, 5, gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot6ModuleInfo], gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot6ModuleStatus]);
                SetModule(rA3100, 6, gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot7ModuleInfo], gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot7ModuleStatus]);
                SetModule(rA3100, 7, gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot8ModuleInfo], gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot8ModuleStatus]);
                SetModule(rA3100, 8, gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot9ModuleInfo], gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot9ModuleStatus]);
                // Runs only after all nine SetModule calls, reading each slot's module info again
                // together with the module parameters read just above.
                UpdateModuleParameter(rA3100, 0, gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot1ModuleInfo]);
                UpdateModuleParameter(rA3100, 1, gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot2ModuleInfo]);
                UpdateModuleParameter(rA3100, 2, gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot3ModuleInfo]);
                UpdateModuleParameter(rA3100, 3, gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot4ModuleInfo]);
                UpdateModuleParameter(rA3100, 4, gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot5ModuleInfo]);
                UpdateModuleParameter(rA3100, 5, gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot6ModuleInfo]);
                UpdateModuleParameter(rA3100, 6, gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot7ModuleInfo]);
                UpdateModuleParameter(rA3100, 7, gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot8ModuleInfo]);
                UpdateModuleParameter(rA3100, 8, gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot9ModuleInfo]);

                // One raise after all slots are set, so UpdateOneSampleDataSize sees the full slot
                // configuration.
                ModuleParamChanged?.Invoke(this, EventArgs.Empty);

                // The periodic check starts only after the initial state is loaded; the timer
                // fires every Constant.GBMCheckInterval.
                gBMCheckTimer.Interval = Constant.GBMCheckInterval;
                gBMCheckTimer.Elapsed += GBMCheckTimer_Elapsed;
                gBMCheckTimer.Start();

                // Sets each channel's view range by module type. RA30_101 to RA30_113 get a fixed
                // range from -32000 to 32000. RA30_240 to RA30_243 copy the channel's own Max and
                // Min, converted to decimal. Empty slots and unlisted types keep their values.
                for (int i = 0; i < Constant.SlotNum; i++)
                {
                    switch (rA3100.Slot[i].Module.Type)
                    {
                        case (int)Constant.ModuleType.NONE:
                            break;
                        case (int)Constant.ModuleType.RA30_101:
                        case (int)Constant.ModuleType.RA30_102:
                        case (int)Constant.ModuleType.RA30_103:
                        case (int)Constant.ModuleType.RA30_104:
                        case (int)Constant.ModuleType.RA30_106:
                        case (int)Constant.ModuleType.RA30_107:
                        case (int)Constant.ModuleType.RA30_108:
                        case (int)Constant.ModuleType.RA30_109:
                        case (int)Constant.ModuleType.RA30_113:
                            for (int ch = 0; ch < rA3100.Slot[i].Module.ChannelNum; ch++)
                            {
                                rA3100.Slot[i].Module.Channels[ch].ViewMax = 32000;
                                rA3100.Slot[i].Module.Channels[ch].ViewMin = -32000;
                            }
                            break;
                        case (int)Constant.ModuleType.RA30_240:
                            for (int ch = 0; ch < rA3100.Slot[i].Module.ChannelNum; ch++)
                            {
                                // The channel is cast to the module-specific type to reach its Max
                                // and Min; the as-cast yields null if the channel is not of that
                                // type.
                                ModuleRA30_240Channel tmpCH = rA3100.Slot[i].Module.Channels[ch] as ModuleRA30_240Channel;
                                tmpCH.ViewMax = (decimal)tmpCH.Max;
                                tmpCH.ViewMin = (decimal)tmpCH.Min;
                            }
                            break;
                        case (int)Constant.ModuleType.RA30_241:
                            for (int ch = 0; ch < rA3100.Slot[i].Module.ChannelNum; ch++)
                            {
                                ModuleRA30_241Channel tmpCH = rA3100.Slot[i].Module.Channels[ch] as ModuleRA30_241Channel;
                                tmpCH.ViewMax = (decimal)tmpCH.Max;
                                tmpCH.ViewMin = (decimal)tmpCH.Min;
                            }
                            break;
                        case (int)Constant.ModuleType.RA30_242:
                            for (int ch = 0; ch < rA3100.Slot[i].Module.ChannelNum; ch++)
                            {
                                ModuleRA30_242Channel tmpCH = rA3100.Slot[i].Module.Channels[ch] as ModuleRA30_242Channel;
                                tmpCH.ViewMax = (decimal)tmpCH.Max;
                                tmpCH.ViewMin = (decimal)tmpCH.Min;
                            }
                            break;
                        case (int)Constant.ModuleType.RA30_243:
                            for (int ch = 0; ch < rA3100.Slot[i].Module.ChannelNum; ch++)
                            {
                                ModuleRA30_243Channel tmpCH = rA3100.Slot[i].Module.Channels[ch] as ModuleRA30_243Channel;
                                tmpCH.ViewMax = (decimal)tmpCH.Max;
                                tmpCH.ViewMin = (decimal)tmpCH.Min;
                            }
                            break;
                        default:
                            break;
                    }
                }

                // Only Standalone mode builds the slot GUI from the settings folder. It is
                // awaited, so it finishes before InitializeModulesParameter runs.
                if (App.UIFMode.Mode == UIFMode.mode.Standalone)
                {
                    await RecordData.MakeSlotsGUIAsync(
                        folderPath: mainPaveViewModel.SettingFolder,
                         slots: rA3100.Slot,
                         mode: 0,
                         unitCustomList: rA3100.ConversionUnitsCustomList
                         );
                }

                InitializeModulesParameter();
            }

            //RA3100の初期化シーケンス完了通知
            App.InitializeSequence |= App.InitializeSequenceFlag.ComRACentral;
            return 0;
        }


        /// <summary>
        /// Sends a command through SendCmdRetWithOpenResult, resending only while the reply is a
        /// NAK carrying BSY. It returns (0, last result), which is the BSY NAK itself if every try
        /// was busy. If the last try throws, it returns (-1, a new ACK result for cmd).
        /// </summary>
        public async Task<(int cmdSent, CmdResult cmdResult)> MainUnitSendCmdBusyRetry(int port, IPAddress ipAddress,
                CommandCode cmd, string parameter)
        {
            int maxTryCount = Constant.RetryTimes;
            int retryInterval = Constant.RetryInterval;
            int canceledFlag = 0;
            // Seeded with ACK, so a RetryTimes of zero or less sends nothing and returns (0, ACK).
            CmdResult result = new CmdResult(CmdResult.Result.ACK, cmd);
            for (int i = 0; i < maxTryCount; i++)
            {
                try
                {
                    (canceledFlag, result) = await SendCmdRetWithOpenResult(port, ipAddress, cmd, parameter);
                    // Any reply other than a busy NAK, including a NAK with another code, ends the
                    // loop and is returned as is.
                    if (!(result.Ret == CmdResult.Result.NAK && result.CmdCode == CommandCode.BSY))
                        break;
                }
                catch (Exception e)
                {
                    // Exceptions before the last try are printed and retried; on the last try the
                    // method returns -1 without sleeping.
                    if (i < maxTryCount - 1)
                        System.Diagnostics.Debug.Print(e.Message);
                    else
                        return (-1, new CmdResult(CmdResult.Result.ACK, cmd));
                }

                // Reached after a busy reply or an earlier exception, never after the break. With
                // RetryTimes of 3 and three busy replies, three sends and three sleeps take place.
                Thread.Sleep(retryInterval);
            }

            return (0, result);
        }



        int preRecStartNumber = -1;
        int preRecEndNumber = -1;
        /// <summary>
        /// Field initializer; the constructor starts it, and SocketConnect reads it to time
        /// attempts.
        /// </summary>
        Stopwatch stopwatch = new Stopwatch();

        /// <summary>
        /// Subscribed in Connect, so every ModuleParamChanged raise, including the one at the end
        /// of Connect, recomputes the one-sample data size.
        /// </summary>
        private void ComRACentral_ModuleParamChanged(object sender, EventArgs e)
        {
            UpdateOneSampleDataSize();
        }

        /// <summary>
        /// Subscribed to the record parameter's update event in Connect, so record-setting changes
        /// also recompute the one-sample data size.
        /// </summary>
        private void RA3100RecordParameter_ParameterUpdateEvent(object sender, EventArgs e)
        {
            UpdateOneSampleDataSize();
        }
    }
}
