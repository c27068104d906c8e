using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Linq;
using Windows.Storage;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading;
using Prism.Mvvm;
using Windows.Networking;
using System.Diagnostics;
using System.ComponentModel;
using Windows.UI.Core;

namespace Omniace.Models
{
    /// <summary>
    /// RA3100サーバー
    /// </summary>
    public class RA3100Server : BindableBase
    {
        private const int PortNumber = 3003;            // RA3100(TCP):ポート番号
        private const int BufferSize = 1024;            // RA3100(TCP):(受信)Buffer長
        /// <summary>
        /// Appended to every outgoing command; a received chunk that contains it ends a reply and
        /// starts parsing.
        /// </summary>
        private const string Delimiter = "\r\n";        // RA3100(TCP):信号区切り文字
        /// <summary>
        /// The value sent in the third E20 field for an operable web UI; SetCmdWebServerParameter
        /// writes a literal 0 in that case.
        /// </summary>
        private const int Access_Operable = 0;          // RA3100(TCP):操作可
        /// <summary>
        /// Sent as the third E20 field for any restriction other than Operable, so the stored enum
        /// value 1 reaches the peer as 3.
        /// </summary>
        private const int Access_Inoperable = 3;        // RA3100(TCP):操作不可

        // コネクション情報
        private Socket Socket;                                          // RA3100(TCP):ソケット
        private HostName HostName;                                      // RA3100(TCP):接続先
        public int Port;                                                // RA3100(TCP):Port
        /// <summary>
        /// Guards SendList, LastId and the head check in ReceiveCallback, which run both on the
        /// receive thread and on the command tasks.
        /// </summary>
        private object lockObj = new object();                          // RA3100(TCP):lockオブジェクト
        /// <summary>
        /// Takes one chunk for each BeginReceive and is reused for every read.
        /// </summary>
        private byte[] RevBuffer = new byte[BufferSize];                // RA3100(TCP):(受信)Buffer
        /// <summary>
        /// Collects chunks from RevBuffer, starting at BufWritePoint, until a reply ends; when a
        /// delimiter arrives it is decoded whole, all 1024 bytes.
        /// </summary>
        private byte[] Buffer = new byte[BufferSize];                   // RA3100(TCP):(受信)Buffer
        /// <summary>
        /// Offset for the next copy into Buffer; set back to 0 after each reply is handled.
        /// </summary>
        private int BufWritePoint = 0;                                  // RA3100(TCP):(受信)書込指定位置
        /// <summary>
        /// Commands in send order; only index 0 is ever written to the socket, and its prc flag
        /// shows that it is waiting for a reply.
        /// </summary>
        private List<CommandInfo> SendList = new List<CommandInfo>();   // RA3100(Tcp):送信データ
        /// <summary>
        /// Pre-incremented before use, so ids start at 1, which lets ReceiveCallback treat any
        /// value above 0 as found.
        /// </summary>
        private int LastId = 0;                                         // RA3100(Tcp):最終ID
        /// <summary>
        /// Maps a command id to its reply: null while waiting, filled by ReceiveCallback, and
        /// removed by the sender once its wait ends.
        /// </summary>
        private ConcurrentDictionary<int, CmdResult> CmdResultDic = new ConcurrentDictionary<int, CmdResult>(); // RA3100コマンド結果辞書
        /// <summary>
        /// Started in the constructor and read only by SocketConnect to space out connection
        /// retries.
        /// </summary>
        private Stopwatch Stopwatch = new Stopwatch();                  // RA3100(TCP):時間計測

        /// <summary>認証設定</summary>
        public AuthenticationParameter AuthenticationParam { get; private set; } = new AuthenticationParameter();

        /// <summary>Web機能設定</summary>
        public WebServerParameter WebServerParam { get; private set; } = new WebServerParameter();

        /// <summary>FTPサーバー設定</summary>
        private FtpServerParameter _FtpServerParam = new FtpServerParameter();

        /// <summary>
        /// Replacing this object goes through SetProperty and raises a change notification, unlike
        /// the other two settings objects; changing fields of the current object raises none.
        /// </summary>
        public FtpServerParameter FtpServerParam
        {
            get
            {
                return _FtpServerParam;
            }

            set
            {
                SetProperty(ref _FtpServerParam, value);
            }
        }

        /// <summary>ファイル削除要求 (set by the E32 UI command)</summary>
        public bool RequestDeleteFile { get; set; }


        /// <summary>
        /// Checked by CheckAvailableFtpServer without regard to case; no user name listed here may
        /// use the FTP server.
        /// </summary>
        private readonly string[] UsernameNotUseFtp =
        {
            string.Empty, "AND", "Administrator", "DefaultAccount", "Guest", "WDAGUtilityAccount"
        };  // FTPサーバー使用不可ユーザー

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RA3100Server()
        {
            Stopwatch.Start( );
        }

        /// <summary>
        /// Resets every stored setting to the same defaults LoadSettingFile uses for missing keys;
        /// it changes only local values, sends nothing to the peer, and sets fields in place, so
        /// FtpServerParam raises no notification.
        /// </summary>
        public void InitializeParameter()
        {
            AuthenticationParam.UserName = string.Empty;
            AuthenticationParam.Password = string.Empty;
            WebServerParam.Active = false;
            WebServerParam.Authentication = false;
            WebServerParam.AccessRestrictions = WebServerParameter.AccessRestrictionsEnum.Operable;
            FtpServerParam.Active = false;
            FtpServerParam.Authentication = false;
            FtpServerParam.MaxConnections = 8;
        }

        /// <summary>
        /// 設定ファイル読み込み
        /// </summary>
        public async Task LoadSettingFile(StorageFolder folder, StorageFolder secondFolder)
        {
            // Any exception other than a missing first file ends the load silently, and values
            // read before the failure stay assigned.
            try
            {
                var file = new Profile();
                // The first folder wins; the second folder is read only when GUIServer.ini is
                // missing from the first, and with no second folder the current settings stay as
                // they are.
                try
                {
                    await file.Open(await folder.GetFileAsync("GUIServer.ini"));
                }
                catch (FileNotFoundException)
                {
                    if (secondFolder != null)
                    {
                        // If the file is missing here too, the outer catch takes the exception and
                        // the settings stay unchanged.
                        await file.Open(await secondFolder.GetFileAsync("GUIServer.ini"));
                    }
                    else
                    {
                        return;
                    }
                }

                // Each key falls back to the same default InitializeParameter uses, so a file
                // without a section reads as defaults.
                AuthenticationParam.UserName = file.GetProfileStringValue("Authentication", "UserName", string.Empty);
                AuthenticationParam.Password = file.GetProfileStringValue("Authentication", "Password", string.Empty);

                WebServerParam.Active = file.GetProfileBoolValue("WebServer", "Active", false);
                WebServerParam.Authentication = file.GetProfileBoolValue("WebServer", "Authentication", false);
                // The stored integer is cast straight to the enum: 0 reads as Operable and 1 as
                // Inoperable, the numbers SaveSettingFile writes.
                WebServerParam.AccessRestrictions = (WebServerParameter.AccessRestrictionsEnum)file.GetProfileIntValue("WebServer", "AccessRestrictions", 0);

                FtpServerParam.Active = file.GetProfileBoolValue("FTPServer", "Active", false);
                FtpServerParam.Authentication = file.GetProfileBoolValue("FTPServer", "Authentication", false);
                FtpServerParam.MaxConnections = file.GetProfileIntValue("FTPServer", "MaxConnections", 8);

                file = null;
            }
            catch
            {
                // 設定ファイル無しは無視
            }
        }

        /// <summary>
        /// 設定ファイル保存
        /// </summary>
        public async Task SaveSettingFile(StorageFolder folderPath)
        {
            // Builds the whole file in memory, then replaces GUIServer.ini in folderPath; every
            // error reaches the caller.
            try
            {
                var data = new StringBuilder(128);
                try
                {
                    data
                        .Append($"[Authentication]\n")
                        .Append($"Password={AuthenticationParam.Password}\n")
                        .Append($"UserName={AuthenticationParam.UserName}\n");
                    // AccessRestrictions is written as its integer value, the form LoadSettingFile
                    // reads back, and booleans are written by bool.ToString as True or False.
                    data
                        .Append($"[WebServer]\n")
                        .Append($"AccessRestrictions={(int)WebServerParam.AccessRestrictions}\n")
                        .Append($"Authentication={WebServerParam.Authentication}\n")
                        .Append($"Active={WebServerParam.Active}\n");
                    data
                        .Append($"[FTPServer]\n")
                        .Append($"Active={FtpServerParam.Active}\n")
                        .Append($"Authentication={FtpServerParam.Authentication}\n")
                        .Append($"MaxConnections={FtpServerParam.MaxConnections}\n");
                }
                catch (Exception)
                {
                    throw;
                }
                // ReplaceExisting replaces the previous GUIServer.ini instead of adding to it.
                StorageFile file = await Utility.CreateFileAsyncRetry(folderPath, "GUIServer.ini", CreationCollisionOption.ReplaceExisting);

                // 文字コードの取得
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

                try
                {
                    // Encoding.UTF8 makes the StreamWriter write a byte order mark first, and
                    // WriteLineAsync adds one more line break after the last \n of the built text.
                    using (var stream = await file.OpenStreamForWriteAsync())
                    using (var sw = new StreamWriter(stream, Encoding.UTF8))
                    {
                        await sw.WriteLineAsync(data.ToString());
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Server接続
        /// </summary>
        /// <remarks>
        /// 本ソフトは起動時にAPサーバへ接続を行います
        /// </remarks>
        public async ValueTask<int> Connect()
        {
            // Cleared first so that a failed connect leaves HostName null, which SendCmdRet and
            // SendCmdRetRetry answer with NonServer without queuing anything.
            Socket = null;
            HostName = null;
            Port = 0;

            // RA3100(TCP):接続
            (int, Exception) result = this.SocketConnect(
                            "127.0.0.1",
                            PortNumber,
                            RevBuffer,
                            new AsyncCallback(ReceiveCallback),
                            ref this.Socket,
                            ref this.HostName,
                            ref this.Port);

            // Only the exception part decides success; the retry count in Item1 is not used here.
            if (result.Item2 != default)
            {
                return -1;
            }

            // http://stackoverflow.com/questions/18135148/endreceive-gets-called-only-2nd-time-when-sending-data-from-client
            await Task.Delay(100);
            return 0;
        }

        /// <summary>
        /// 認証設定コマンド
        /// </summary>
        /// <param name="authenticationParameter">認証設定</param>
        /// <returns>実行結果</returns>
        public async Task<CmdResult> SetCmdAuthenticationParameter(AuthenticationParameter authenticationParameter)
        {

            // Each value is wrapped in STX (0x02) and ETX (0x03) control characters and the two
            // are joined by a comma; user abc and password xyz give STX abc ETX , STX xyz ETX,
            // sent after S47 and a space, ending in CRLF.
            string parameter = $"\x02{authenticationParameter.UserName}\x03,\x02{authenticationParameter.Password}\x03";
            // Takes the retrying path: up to 6 tries (retryCnt 5 plus the first), each checking
            // 500 times with 10 ms delays, and 500 ms between tries.
            CmdResult result = await SendCmdRetRetry(CommandCode.S47, parameter, 5000, 5, 500);

            if (result.Ret == CmdResult.Result.ACK)
            {
                // Keeps a reference to the caller's object, so later changes the caller makes to
                // it also change the stored settings.
                AuthenticationParam = authenticationParameter;
            }
            return result;
        }

        /// <summary>
        /// Web機能設定構成コマンド
        /// </summary>
        /// <param name="webServerParameter">Web Server 設定</param>
        /// <returns>実行結果</returns>
        public async Task<CmdResult> SetCmdWebServerParameter(WebServerParameter webServerParameter)
        {
            // Third E20 field: 0 for Operable, otherwise Access_Inoperable (3); with Active true,
            // Authentication false and Inoperable, the parameter becomes 1,0,3.
            var access = 0;
            if (webServerParameter.AccessRestrictions != WebServerParameter.AccessRestrictionsEnum.Operable)
            {
                access = Access_Inoperable;
            }
            string parameter = $"{Convert.ToInt32(webServerParameter.Active)},{Convert.ToInt32(webServerParameter.Authentication)},{access}";
            // Sent once with the fixed wait of SendCmdRet, without retries.
            CmdResult result = await SendCmdRet(CommandCode.E20, parameter);
            if (result.Ret == CmdResult.Result.ACK)
            {
                WebServerParam = webServerParameter;
            }
            return result;
        }

        /// <summary>
        /// FTPサーバー権構成コマンド
        /// </summary>
        /// <param name="ftpServerParameter">FTPサーバー</param>
        /// <returns>実行結果</returns>
        public async Task<CmdResult> SetCmdFtpServerParameter(FtpServerParameter ftpServerParameter, CoreDispatcher dispatcher)
        {
            CmdResult CmdResult = null;
            // MaxConnections is sent as it is; Active true, Authentication true and 8 connections
            // give 1,1,8.
            string parameter = $"{Convert.ToInt32(ftpServerParameter.Active)},{Convert.ToInt32(ftpServerParameter.Authentication)},{ftpServerParameter.MaxConnections}";
            CmdResult = await SendCmdRet(CommandCode.E21, parameter);
            // With a dispatcher, the ACK check and the assignment run on that dispatcher's thread,
            // so the PropertyChanged raised by the setter fires there; the await waits for that
            // work before the method returns.
            if (dispatcher != default)
            {
                await dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    if (CmdResult.Ret == CmdResult.Result.ACK)
                    {
                        FtpServerParam = ftpServerParameter;
                    }
                });
            }
            else
            {
                if (CmdResult.Ret == CmdResult.Result.ACK)
                {
                    FtpServerParam = ftpServerParameter;
                }
            }

            return CmdResult;
        }

        /// <summary>
        /// True only when the password is not empty and the user name is not in UsernameNotUseFtp,
        /// compared without regard to case; guest with any non-empty password gives false, as does
        /// any name with an empty password.
        /// </summary>
        public bool CheckAvailableFtpServer(string userName, string password) 
            => (password != string.Empty) && (UsernameNotUseFtp.Contains(userName, StringComparer.OrdinalIgnoreCase) == false);

        /// <summary>
        /// サーバー接続(非UI用)
        /// </summary>
        /// <param name="hostName">接続先ホスト名</param>
        /// <param name="TcpPort">接続先ポート番号</param>
        /// <param name="Buffer">RecvBuffer</param>
        /// <param name="ReceiveCallback">受信時コールバック</param>
        /// <param name="inSocket">SOCKET</param>
        /// <param name="inHostName">接続先ホスト名</param>
        /// <param name="inPort">接続先ポート番号</param>
        /// <returns>戻り値</returns>
        private (int, Exception) SocketConnect(string hostName, int TcpPort, byte[] Buffer, AsyncCallback ReceiveCallback, ref Socket inSocket, ref HostName inHostName, ref int inPort)
        {
            // Tries to connect and start receiving up to Constant.RetryTimes times, and returns
            // the number of retries done together with null or the last exception. Each retry is
            // delayed so that at least Constant.RetryInterval ms pass after the start of the
            // failed try. Host name and port are written back only on success.
            int i = 0;
            HostName tempHostName = new HostName(hostName);
            long startTime = 0;
            long nowTime = 0;

            while (true)
            {
                try
                {
                    // 送受信開始までの時間を必ず10[ms]より長くする
                    nowTime = this.Stopwatch.ElapsedMilliseconds;

                    // A new socket is made on every try and goes straight into the caller's field
                    // through inSocket.
                    inSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    inSocket.Connect(hostName, TcpPort);
                    // Reads into the buffer passed in, which Connect gives as RevBuffer, the array
                    // ReceiveCallback decodes; the socket is passed as the callback's state.
                    inSocket.BeginReceive(Buffer, 0, BufferSize, SocketFlags.None, new AsyncCallback(ReceiveCallback.Invoke), inSocket);
                }
                catch (Exception ex)
                {
                    startTime = nowTime - this.Stopwatch.ElapsedMilliseconds;
                    // リトライ
                    if (i < Constant.RetryTimes - 1)
                    {
                        i++;

                        //送受信開始までの時間を必ず10[ms]より長くする
                        startTime = this.Stopwatch.ElapsedMilliseconds - nowTime;

                        if (startTime < Constant.RetryInterval)
                        {
                            // Thread.Sleep blocks the thread that called Connect, because this
                            // method runs synchronously.
                            Thread.Sleep(Constant.RetryInterval - (int)startTime);
                        }
                        continue;
                    }

                    startTime = nowTime - this.Stopwatch.ElapsedMilliseconds;

                    return (i, ex);
                }
                // 正常終了
                break;
            }
            // Set only after a successful connect; HostName is what the send methods check before
            // queuing.
            inHostName = tempHostName;
            inPort = TcpPort;
            return (i, (Exception)null);
        }

        /// <summary>
        /// 受信時コールバック
        /// </summary>
        /// <param name="asyncResult">callback情報</param>
        private void ReceiveCallback(IAsyncResult asyncResult)
        {
            // Runs each time a read completes. Chunks are collected in Buffer until a chunk
            // containing CRLF arrives. Then the reply is parsed, the waiting command's slot is
            // filled, its SendList entry is removed, receiving is started again and the next
            // queued command is sent.
            int SendId;
            Socket Socket = asyncResult.AsyncState as Socket;
            int ResultState = -1;         // 0<=   :受信Byte数, -1:socket Error発生

            // If EndReceive throws, the callback returns without calling BeginReceive again, so
            // this socket is not read any more.
            try
            {
                // 非同期受信を終了する
                ResultState = Socket.EndReceive(asyncResult);
            }
            catch (Exception)
            {
                // socket Error発生時
                return;
            }

            // バッファをRecvBuffを取出す。
            string strBuffer = Encoding.ASCII.GetString(RevBuffer, 0, ResultState);

            // 受信したデータを保存
            Array.Copy(RevBuffer, 0, Buffer, BufWritePoint, ResultState);
            // Only the new chunk is searched for the delimiter below, while the parse reads the
            // whole collected Buffer.
            BufWritePoint = BufWritePoint + ResultState;

            // 結果に区切り文字があればDataState処理
            if (strBuffer.IndexOf(Delimiter) >= 0)
            {
                // Parse or lookup failures end in the catch, but the finally block still runs even
                // after that return: it starts receiving again, sends the next queued command and
                // resets BufWritePoint.
                try
                {
                    // Only the first seven characters are used: 0-2 hold the result name and 4-6
                    // the command code, so a reply that starts with ACK S47 gives ACK for S47.
                    var recvString = Encoding.ASCII.GetString(Buffer);
                    // Enum.Parse throws on a code that is not a CommandCode name, and the catch
                    // below takes it.
                    CommandCode cmd = Enum.Parse<CommandCode>(recvString.Substring(4, 3));
                    // The result always goes to the head of SendList, on the assumption that
                    // replies come back in the order commands were sent and only the head is ever
                    // in flight. A late reply to a dropped command is not credited to a
                    // different command at the head.
                    lock (lockObj)
                    {
                        // The slot is filled only while its sender is still waiting and the head
                        // holds the same code; a result text that is not a CmdResult.Result name
                        // throws into the catch.
                        if (CmdResultDic.ContainsKey(SendList[0].id) && SendList[0].commandCode == cmd)
                        {
                            CmdResultDic[SendList[0].id] = new CmdResult(        
                                Enum.Parse<CmdResult.Result>(recvString.Substring( 0, 3)),
                                cmd);
                        }
                    }

                    // For each of the three known codes, the first SendList entry with that code
                    // is removed, which is the head whenever the head check above matched; other
                    // codes leave SendList unchanged.
                    switch (cmd)
                    {
                        case CommandCode.S47:
                            // コマンド(認証設定)応答の場合
                            SendId = SendCmdCheckId(CommandCode.S47);
                            // Ids start at 1, so -1 from SendCmdCheckId means no entry, and
                            // nothing is removed.
                            if (SendId > 0)
                            {
                                SendCmdDeleteId(SendId);
                            }
                            break;
                        case CommandCode.E20:
                            // コマンド(Web機能設定構成)応答の場合
                            SendId = SendCmdCheckId(CommandCode.E20);
                            if (SendId > 0)
                            {
                                SendCmdDeleteId(SendId);
                            }
                            break;
                        case CommandCode.E21:
                            // コマンド(FTPサーバー権構成)の場合
                            SendId = SendCmdCheckId(CommandCode.E21);
                            if (SendId > 0)
                            {
                                SendCmdDeleteId(SendId);
                            }
                            break;
                        default:
                            // 上記以外は読み落とす
                            break;
                    }
                }
                catch
                {
                    // 上記以外は読み落とす
                    return;
                }
                finally
                {
                    // 非同期受信を開始する
                    Socket.BeginReceive(RevBuffer, 0, RevBuffer.Length, SocketFlags.None, new AsyncCallback(ReceiveCallback), Socket);

                    //コマンド送信を実行
                    TcpSendCmd();

                    BufWritePoint = 0;
                }
            }
            else
            {
                // 非同期受信を開始する
                Socket.BeginReceive(RevBuffer, 0, RevBuffer.Length, SocketFlags.None, new AsyncCallback(ReceiveCallback), Socket);
            }
        }

        /// <summary>
        /// コマンド送信リスト(SendList)チェック
        /// </summary>
        /// <param name="cmd">検索するコマンド</param>
        /// <returns>送信ID</returns>
        private int SendCmdCheckId(CommandCode cmd)
        {
            // Scans from the head and returns the id of the first queued entry with the given
            // code, or -1 when there is none.
            int SendId = -1;

            lock (lockObj)
            {
                for (int i = 0; i < SendList.Count; i++)
                {
                    if (SendList[i].commandCode == cmd)
                    {
                        SendId = SendList[i].id;
                        break;
                    }
                }
            }

            // なければ-1を返す
            return SendId;
        }

        /// <summary>
        /// コマンド送信リスト(SendList)から削除
        /// </summary>
        /// <param name="id">送信ID</param>
        private void SendCmdDeleteId(int id)
        {
            // Removes at most one entry; ids are unique because each comes from ++LastId under the
            // same lock.
            lock (lockObj)
            {
                for (int i = 0; i < SendList.Count; i++)
                {
                    if (SendList[i].id == id)
                    {
                        SendList.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// コマンド送信
        /// </summary>
        private void TcpSendCmd()
        {
            // SendList and LastId are changed only under this lock; the receive thread and the
            // command tasks share them.
            lock (lockObj)
            {
                // 送信データ無し、または送信中ならreturn
                if (SendList.Count <= 0 || SendList[0].prc)
                {
                    // Returns when the queue is empty or the head is already waiting for its
                    // reply, so at most one command is outstanding and callers can call this after
                    // any queue change.
                    return;
                }

                // If building or sending fails, the head is dropped and nothing more is sent now;
                // its waiter keeps a null slot and waits until its own timeout.
                try
                {
                    // FirstData送信フラグをON
                    var commandInfo = SendList[0];
                    // CommandInfo is a struct, so a copy is changed and written back to index 0;
                    // setting the flag on SendList[0] directly would not compile.
                    commandInfo.prc = true;
                    SendList[0] = commandInfo;

                    // 送信データ
                    byte[] byteData = new UTF8Encoding().GetBytes(SendList[0].commandCode.ToString() + " " + SendList[0].param + Delimiter);
                    _ = Encoding.ASCII.GetString(byteData);

                    // The sent form is the code name, a space, the parameter and CRLF, such as E21
                    // 1,1,8 and CRLF, sent synchronously while the lock is held.
                    Socket.Send(byteData);
                }
                catch (Exception)
                {
                    // Error発生時
                    SendList.RemoveAt(0);    // 送信データから削除
                }
            }
        }

        /// <summary>
        /// コマンド送信
        /// </summary>
        /// <param name="cmd">送信コマンド</param>
        /// <param name="parameter">送信パラメータ</param>
        /// <returns>送信結果</returns>
        private async Task<CmdResult> SendCmdRet(CommandCode cmd, string parameter)
        {
            // Queues one command, sends it if the head is free, and checks its result slot every
            // 10 ms up to 500 times; it returns the reply, or TimeOut with code BSY if none comes.
            CmdResult CmdResult = null;

            // Without a successful Connect, nothing is queued.
            if (HostName == null)
            {
                return new CmdResult(CmdResult.Result.NonServer, CommandCode.NON);
            }

            // Queuing, sending and waiting run inside Task.Run, and the method returns only after
            // that work ends.
            await Task.Run(async () =>
            {
                CommandInfo Info = new CommandInfo();
                Info.commandCode = cmd;
                Info.param = parameter;
                lock (lockObj)
                {
                    // The id, the null result slot and the queue entry are made together under the
                    // lock, so ReceiveCallback never sees an entry without its slot.
                    Info.id = ++LastId;
                    CmdResultDic.TryAdd(Info.id, null);
                    Info.prc = false;
                    SendList.Add(Info);
                }

                //コマンド送信を実行
                TcpSendCmd();

                // 500 checks with Task.Delay(10) give a wait of at least 5000 ms.
                var waitTime = 500;
                // アンサー受信待ち
                while (CmdResultDic[Info.id] == null)
                {
                    if (waitTime == 0)
                    {
                        CmdResult = new CmdResult(CmdResult.Result.TimeOut, CommandCode.BSY);
                        // The unanswered command is dropped so that the next one is sent.
                        SendCmdDeleteId(Info.id);
                        TcpSendCmd();
                        break;
                    }
                    await Task.Delay(10);
                    waitTime--;
                }

                if (CmdResultDic[Info.id] != null)
                {
                    CmdResult = CmdResultDic[Info.id];
                }

                // The result entry is removed even on timeout, and the entry left SendList in the
                // wait loop, so a late reply is credited only to the same command at the head.
                CmdResultDic.TryRemove(Info.id, out _);
            });
            return CmdResult;
        }

        /// <summary>
        /// コマンド送信(リトライ機能付き)
        /// </summary>
        /// <param name="cmd">送信コマンド</param>
        /// <param name="parameter">送信パラメータ</param>
        /// <param name="timeout">送信リトライ時間(ms単位)</param>
        /// <param name="retryCnt">送信リトライ回数</param>
        /// <param name="retrySpan">送信リトライ間隔(ms単位)</param>
        /// <returns>送信結果</returns>
        public async Task<CmdResult> SendCmdRetRetry(CommandCode cmd, string parameter, int timeout, int retryCnt, int retrySpan)
        {
            // Repeats the queue-and-wait steps of SendCmdRet while the result is not ACK: retryCnt
            // 5 means up to 6 tries, with retrySpan ms before each try after the first and
            // timeout/10 checks per try. The last try's result is returned.
            CmdResult CmdResult = null;

            if (HostName == null)
            {
                return new CmdResult(CmdResult.Result.NonServer, CommandCode.NON);
            }

            await Task.Run(async () =>
            {
                for (int i = 0; i <= retryCnt; i++)
                {
                    if (i > 0)
                    {
                        await Task.Delay(retrySpan);
                    }

                    CommandInfo Info = new CommandInfo();
                    Info.commandCode = cmd;
                    Info.param = parameter;
                    // Each try gets a new id, so a late reply to an earlier try is credited to
                    // the entry at the head of SendList if it holds the same command.
                    lock (lockObj)
                    {
                        Info.id = ++LastId;
                        CmdResultDic.TryAdd(Info.id, null);
                        Info.prc = false;
                        SendList.Add(Info);
                    }

                    //コマンド送信を実行
                    TcpSendCmd();

                    // A timeout of 5000 gives 500 checks; a timeout below 10 gives 0, so that try
                    // gives up at once unless the reply is already in.
                    var waitTime = timeout / 10;
                    // アンサー受信待ち
                    while (CmdResultDic[Info.id] == null)
                    {
                        if (waitTime == 0)
                        {
                            CmdResult = new CmdResult(CmdResult.Result.TimeOut, CommandCode.BSY);
                            // The unanswered command is dropped so that the next one is sent.
                            SendCmdDeleteId(Info.id);
                            TcpSendCmd();
                            break;
                        }
                        await Task.Delay(10);
                        waitTime--;
                    }

                    if (CmdResultDic[Info.id] != null)
                    {
                        CmdResult = CmdResultDic[Info.id];
                    }

                    CmdResultDic.TryRemove(Info.id, out _);

                    // A NAK is retried just like a timeout; only ACK ends the loop early.
                    if (CmdResult.Ret == CmdResult.Result.ACK)
                    {
                        break;
                    }
                }
            });
            return CmdResult;
        }

        /// <summary>
        /// コマンド結果
        /// </summary>
        public class CmdResult
        {
            /// <summary>
            /// ACK and NAK are parsed by name, with case counting, from the first three reply
            /// characters, so their spelling must match the peer's text; TimeOut and NonServer are
            /// made locally.
            /// </summary>
            public enum Result
            {
                ACK,
                NAK,
                TimeOut,
                NonServer,
            }

            public Result Ret { get; private set; }
            public CommandCode CmdCode { get; private set; }
            public string Param { get; private set; }

            public CmdResult(Result ret, CommandCode cmdCode)
            {
                Ret = ret;
                CmdCode = cmdCode;
            }
            public CmdResult(Result ret, CommandCode cmdCode, string param)
            {
                Ret = ret;
                CmdCode = cmdCode;
                Param = param;
            }
        } 

        /// <summary>
        /// 認証設定(Authentication)
        /// </summary>
        public class AuthenticationParameter
        {
            /// <summary>ユーザー名</summary>
            public string UserName { get; set; }

            /// <summary>パスワード</summary>
            public string Password { get; set; }
        }

        /// <summary>
        /// Web機能設定(Web Operation, Authentication)
        /// </summary>
        public class WebServerParameter
        {
            /// <summary>
            /// Stored in GUIServer.ini as 0 or 1, but sent in E20 as 0 or 3.
            /// </summary>
            public enum AccessRestrictionsEnum {
                [Description("Operable")]
                Operable,
                [Description("Inoperable")]
                Inoperable
            }

            /// <summary>有効／無効</summary>
            public bool Active { get; set; }

            /// <summary>Web機能認証有り／無し</summary>
            public bool Authentication { get; set; }

            /// <summary>アクセス制限</summary>
            public AccessRestrictionsEnum AccessRestrictions { get; set; }
        }

        /// <summary>
        /// FTPサーバー設定
        /// </summary>
        public class FtpServerParameter
        {
            /// <summary>有効／無効</summary>
            public bool Active { get; set; }

            /// <summary>認証有り／無し</summary>
            public bool Authentication { get; set; }

            /// <summary>同時ログイン数(1～24)</summary>
            public int MaxConnections { get; set; }
        }

        /// <summary>
        /// One queued command; prc stays false until TcpSendCmd writes it to the socket.
        /// </summary>
        private struct CommandInfo
        {
            public int id;
            public CommandCode commandCode;
            public string param;
            public bool prc;
        }

        /// <summary>
        /// Member names are the codes on the wire: ToString builds the outgoing text and Enum.Parse
        /// reads characters 4-6 of a reply, so renaming a member changes what is sent and accepted.
        /// BSY and NON also mark local timeout and no-server results.
        /// </summary>
        public enum CommandCode
        {
            S47,    // 認証設定
            E20,    // Web機能設定
            E21,    // FTPサーバー権限設定
            HAD,    // アンサーコード
            DEL,
            FMT,
            BSY,
            NON,    // 未送信
        }
    }
}
