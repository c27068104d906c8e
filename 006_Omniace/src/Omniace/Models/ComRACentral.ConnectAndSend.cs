/*
 * Manages the TCP link to the main unit and the command exchange over it. MainUnitConnect opens a
 * socket whose received bytes go to ReceiveCallback. It parks the previous socket, host and port
 * in connectionBeforeOpen until MainUnitClose puts them back, so each connect is paired with a
 * close. Queued commands go out through SendList: TcpSendCmd sends only the front entry and arms
 * CommandAutoRemoveManager, which empties the list when that entry's timeout passes unless
 * removing the front entry cancels it first. The SendCmd and SendCmdRet variants wrap this in
 * open-send-close cycles, give V01 a longer timeout, and retry while the unit answers NAK with
 * BSY.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Omniace.Converters;

namespace Omniace.Models
{
	public partial class ComRACentral
	{
		/// <summary>
		/// Event data for a reply to a queued command, matched by the id that SendCmd returned;
		/// Param stays null when the two-argument constructor is used.
		/// </summary>
		public class RecieveCmdResponseEventArgs : EventArgs
		{
			public enum Result
			{
				ACK,
				NAK
			}

			public Result Ret { get; private set; }
			public string Param { get; private set; }
			public int ID { get; private set; }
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

		/// <summary>
		/// Outcome of one command exchange; callers test Ret together with CmdCode, so a NAK whose
		/// CmdCode is BSY means the unit was busy and the command may be sent again.
		/// </summary>
		public class CmdResult
		{
			public enum Result
			{
				ACK,
				NAK,
				TimeOut,
				NonServer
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
		/// Runs the blocking connect on the thread pool and then starts the first asynchronous
		/// receive so replies land in Buffer. Any exception from creating, connecting or
		/// BeginReceive gives retCode -1 together with that exception.
		/// </summary>
		private async Task<(int retCode, Exception ex, Socket socket, Windows.Networking.HostName validHost, int port)> MainUnitSocketConnect(string hostName, int TcpPort, byte[] Buffer, AsyncCallback ReceiveCallback)
		{
			int ret = 0;
			Exception ex = null;

			var validHost = new Windows.Networking.HostName(hostName);

			Socket socket = null;

			await Task.Run(() =>
			{
				try
				{
					socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
					socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 3000);
					socket.Connect(hostName, TcpPort);
					socket.BeginReceive(Buffer, 0, BufferSize, SocketFlags.None, ReceiveCallback.Invoke, socket);
				}

				catch (Exception exObj)
				{
					ret = -1;
					ex = exObj;
				}
			});

			return (ret, ex, socket, validHost, TcpPort);
		}

		/// <summary>
		/// メインユニットとの通信を開始するメソッド
		/// </summary>
		/// <returns>メインユニットとの接続に失敗した時は-1、成功時は0を返す。</returns>
		public async Task<int> MainUnitConnect(int port, IPAddress ipAddress)
		{
			var (retCode, ex, socket, host, connectedPort) = await MainUnitSocketConnect(((IPAddress)ipAddress).ToString(), port, this.RevBuffer, new AsyncCallback(this.ReceiveCallback));

			// A failed connect returns before any field changes, so the socket, host and port in
			// use stay as they were.
			if (retCode != 0)
			{
				return -1;
			}

			// The connection open before (the one Connect keeps) comes back at MainUnitClose.
			this.connectionBeforeOpen = (this.socket, this.HostName, this.Port);
			this.socket = socket;
			this.HostName = host;
			this.Port = connectedPort;

			return 0;
		}

		/// <summary>
		/// メインユニットとの通信を終了します
		/// </summary>
		public async Task MainUnitClose()
		{
			// Nothing to close when MainUnitConnect opened no socket.
			if (this.connectionBeforeOpen == null)
			{
				return;
			}

			// Polls every 100 ms until a running ReceiveCallback finishes, so the socket is not
			// closed underneath it.
			while (this.IsProcessing_ReceiveCallback)
			{
				await Task.Delay(100);
				Debug.WriteLine("Waiting until  scanning is finished.");
			}

			this.socket.Close();
			this.socket = null;

			// Queued commands belong to the socket just closed, so the queue, the pending
			// auto-remove timer and the receive write position are reset before the earlier
			// connection is restored.
			this.SendList.Clear();
			cmdAutoRemoveManager.Cleanup();

			this.bufWritePoint = 0;

			(this.socket, HostName, Port) = this.connectionBeforeOpen.Value;
			this.connectionBeforeOpen = null;
		}

		/// <summary>
		/// Non-null only between a successful MainUnitConnect and the matching MainUnitClose; holds
		/// the values to put back.
		/// </summary>
		private (Socket socket, Windows.Networking.HostName hostName, int port)? connectionBeforeOpen;

		/// <summary>
		/// Connects, sends one command and always closes. openRet is 0 on success, -1 when the
		/// connect fails and nothing is sent, -2 when the unit stays busy. Exceptions are
		/// swallowed, leaving the last result or the TimeOut default.
		/// </summary>
		public async Task<(int openRet, CmdResult cmdResult)> SendCmdRetWithOpenResult(int port, IPAddress ipAddress, CommandCode cmd, string parameter)
		{
			int openRet = 0;
			CmdResult ret = new CmdResult(CmdResult.Result.TimeOut, CommandCode.BSY);

			try
			{
				if (await this.MainUnitConnect(port, ipAddress) != 0)
				{
					openRet = -1;
				}

				// V01 gets the 600 s constant; every other command gets the 60 s one.
				int timeout = Constant.CmdTimeOut_60s;

				if (cmd == CommandCode.V01)
				{
					timeout = Constant.CmdTimeOut_600s;
				}

				int retryCnt = 0;

				if (openRet == 0)
				{
					while (true)
					{
						ret = await this.SendCmdRet(cmd, parameter, timeout);

						// Busy trace: the first NAK BSY makes retryCnt 1, the second makes it 2,
						// the third hits the limit, so at most three sends 1 s apart happen before
						// openRet becomes -2.
						if (ret.Ret == CmdResult.Result.NAK && ret.CmdCode == CommandCode.BSY)
						{
							if (retryCnt >= 2)
							{
								openRet = -2;
								break;
							}

							retryCnt++;

							await Task.Delay(1000);
						}
						else
						{
							break;
						}
					}
				}
			}

			catch
			{

			}

			finally
			{
				await this.MainUnitClose();
			}

			return (openRet, ret);
		}

		public static AsyncLock PrintingAsyncLock { get; set; } = new AsyncLock();

		/// <summary>
		/// Sends a reply to a UI command as Mode, a space, the text and Delimiter in UTF-8. HAD,
		/// DEL, FMT and BSY send just their enum name. Other codes send their description, plus
		/// ",ReturnStr" when there is no error and ReturnStr is non-empty, or ",error
		/// number,ErrParamNum" on error. Returns -1 if building or sending throws, else 0.
		/// </summary>
		private int SendUICmdAck(Socket Socket, UICommandMode Mode, UICommandCode CmdCode, UICommandErr Err, string ReturnStr, int ErrParamNum)
		{
			try
			{
				string sendStr = "";

				switch (CmdCode)
				{
					case UICommandCode.HAD:
						sendStr = UICommandCode.HAD.ToString();
						break;
					case UICommandCode.DEL:
						sendStr = UICommandCode.DEL.ToString();
						break;
					case UICommandCode.FMT:
						sendStr = UICommandCode.FMT.ToString();
						break;
					case UICommandCode.BSY:
						sendStr = UICommandCode.BSY.ToString();
						break;
					default:
						if (Err == UICommandErr.None)
						{
							sendStr = Enum2TextConverter.GetEnumDescription(CmdCode);

							if (ReturnStr != "")
							{
								sendStr = sendStr + "," + ReturnStr;
							}
						}
						else
						{
							sendStr = Enum2TextConverter.GetEnumDescription(CmdCode) + "," + (int)Err + "," + ErrParamNum;
						}
						break;
				}

				byte[] buf = new UTF8Encoding().GetBytes(Mode.ToString() + " " + sendStr + Delimiter);

				Socket.Send(buf);
			}

			catch
			{
				return -1;
			}

			return 0;
		}


		/// <summary>
		/// Returns the queued id when a socket is open. Otherwise it returns 0 after a full
		/// connect-send-close cycle, or -1 if the connect fails or throws; the reply itself is not
		/// returned.
		/// </summary>
		public async Task<int> SendCmd(CommandCode cmd, string parameter)
		{
			int ret = 0;

			// On the open connection the command is only queued and its id comes back at once;
			// the reply arrives later as the command's ComRes...Recieved event carrying that id.
			if (this.socket != null)
			{
				CommandInfo ci;
				ci.commandCode = cmd;
				ci.param = parameter;
				// Pre-increment gives each queued command a fresh id for matching its reply.
				ci.id = ++lastId;
				ci.prc = false;
				// Queued commands always use 60000 ms; V01's longer timeout applies only on the
				// direct path below.
				ci.timeout = 60000;

				SendList.Add(ci);
				TcpSendCmd();
				return ci.id;
			}

			try
			{
				// With none open, one is made for this command and closed after its reply.
				var res = await this.MainUnitConnect(this.Port, this.IPAddress);

				if (res != 0)
				{
					ret = -1;
				}

				int timeout = Constant.CmdTimeOut_60s;

				if (cmd == CommandCode.V01)
				{
					timeout = Constant.CmdTimeOut_600s;
				}

				if (ret == 0)
				{
					var retTask = this.SendCmdRet(cmd, parameter, timeout);
					await retTask;
				}
			}

			catch
			{
				// A connect that throws (no address before Connect) is a failure too.
				ret = -1;
			}

			finally
			{
				await this.MainUnitClose();
			}

			return ret;

		}

		/// <summary>
		/// Works like SendCmdRetWithOpenResult but reuses an open socket instead of connecting, and
		/// reports busy only through the returned NAK BSY result. Exceptions inside the exchange
		/// are swallowed; only one raised by MainUnitClose reaches the caller.
		/// </summary>
		public async Task<CmdResult> SendCmdRet(CommandCode cmd, string parameter)
		{
			CmdResult ret = new CmdResult(CmdResult.Result.TimeOut, CommandCode.BSY);
			Exception raisedException = null;
			int openRet = 0;

			try
			{
				openRet = this.socket != null ? 0 : await this.MainUnitConnect(this.Port, this.IPAddress);

				if (openRet != 0)
				{
					openRet = -1;
				}

				int timeout = Constant.CmdTimeOut_60s;

				if (cmd == CommandCode.V01)
				{
					timeout = Constant.CmdTimeOut_600s;
				}

				int retryCnt = 0;

				if (openRet == 0)
				{
					while (true)
					{
						var retTask = this.SendCmdRet(cmd, parameter, timeout);

						ret = await retTask;

						if (ret.Ret == CmdResult.Result.NAK && ret.CmdCode == CommandCode.BSY)
						{
							if (retryCnt >= 2)
							{
								break;
							}

							retryCnt++;

							await Task.Delay(1000);
						}
						else
						{
							break;
						}
					}
				}
			}

			catch
			{

			}

			finally
			{
				// Runs even when the socket was already open, closing whatever MainUnitConnect
				// left and restoring the earlier connection; it does nothing when none is
				// recorded.
				try
				{
					await this.MainUnitClose();
				}
				catch (Exception ex)
				{
					raisedException = ex;
				}

				if(raisedException != null)
				{
					throw raisedException;					
				}		
			}

			return ret;
		}

		/// <summary>
		/// Uses the configured retry count and interval, so one call may send the command several
		/// times.
		/// </summary>
		public async Task<CmdResult> SendCmdRet(CommandCode cmd, string parameter, int timeout)
		{
			return await SendCmdRetRetry(cmd, parameter, timeout,
				Constant.RetryTimes, Constant.RetryInterval);
		}

		/// <summary>
		/// Tries up to retryCnt times, waiting retrySpan ms between tries but not before the first,
		/// and returns the last attempt's result. If no try reports sendOk, the id from the last
		/// failed try is removed from SendList so that entry does not stay queued. With retryCnt 0
		/// or less nothing is sent, the TimeOut result for cmd comes back and id 0 is removed.
		/// </summary>
		public async Task<CmdResult> SendCmdRetRetry(CommandCode cmd, string parameter, int timeout, int retryCnt, int retrySpan)
		{
			var ret = new CmdResult(CmdResult.Result.TimeOut, cmd);
			int id = 0;
			bool isCmdSuccessfullySent = false;

			for (var retryCount = 0; retryCount < retryCnt ; retryCount++)
			{
				if (retryCount != 0)
				{
					await Task.Delay(retrySpan);
				}

				var sendResult = await this.SendCmdRetOnce(cmd, parameter, timeout);
				ret = sendResult.cmdResult;

				if (sendResult.sendOk)
				{
					isCmdSuccessfullySent = true;
					break;
				}

				id = sendResult.id;
			}

			if (!isCmdSuccessfullySent)
			{
				SendCmdDeleteId(id);
			}

			return ret;
		}

		/// <summary>
		/// Sets one flag from val (1 means true, any other value false; an unknown target changes
		/// nothing) and returns 1 while any of the six flags is set, else 0. Example: Print with 1
		/// returns 1; Print with 0 afterwards returns 0 only if the other five are false.
		/// </summary>
		public long UpdateRecordProhibitedActive(RecordProhibitedActiveTarget target, long val)
		{
			switch (target)
			{
				case RecordProhibitedActiveTarget.Print:
					_RecordProhibitedActive_Print = (val == 1);
					break;
				case RecordProhibitedActiveTarget.File:
					_RecordProhibitedActive_File = (val == 1);
					break;
				case RecordProhibitedActiveTarget.ControlMode:
					_RecordProhibitedActive_ControlMode = (val == 1);
					break;
				case RecordProhibitedActiveTarget.Setting:
					_RecordProhibitedActive_Setting = (val == 1);
					break;
				case RecordProhibitedActiveTarget.CSV:
					_RecordProhibitedActive_CSV = (val == 1);
					break;
				case RecordProhibitedActiveTarget.PDF:
					_RecordProhibitedActive_PDF = (val == 1);
					break;
				default:
					break;
			}

			if ((_RecordProhibitedActive_Print == false) &&
				(_RecordProhibitedActive_File == false) &&
				(_RecordProhibitedActive_ControlMode == false) &&
				(_RecordProhibitedActive_Setting == false) &&
				(_RecordProhibitedActive_CSV == false) && (_RecordProhibitedActive_PDF == false))
			{
				return 0;
			}

			return 1;
		}

		/// <summary>
		/// Goes through the manager so the removal shares its lock and, for the front entry, also
		/// stops the auto-remove timer.
		/// </summary>
		private void SendCmdDeleteId(int id)
		{
			cmdAutoRemoveManager.TryRemoveManualById(SendList, id);
		}

		/// <summary>
		/// Returns the id, not the list position, of the first queued entry with this command code,
		/// or -1 when none is queued.
		/// </summary>
		private int SendCmdCheckId(CommandCode cmd)
		{
			int idIndex = -1;

			for (int cnt = 0; cnt < SendList.Count; cnt++)
			{
				if (SendList[cnt].commandCode == cmd)
				{
					idIndex = SendList[cnt].id;
					break;
				}
			}

			return idIndex;
		}

		/// <summary>
		/// Keeps at most one auto-remove timer, the one for the front command; cts is only touched
		/// under _sync.
		/// </summary>
		private class CommandAutoRemoveManager
		{
			private readonly object _sync = new object();
			private CancellationTokenSource? cts;
			private CancellationToken token;

			public async Task AutoRemove(
			List<CommandInfo> list,
			CommandInfo item,
			TimeSpan? delay = null,
			CancellationToken externalCancellation = default)
			{
				CancellationTokenSource? ownCts;
				lock (_sync)
				{
					// Starting a new timer cancels the previous one; Monitor locks are re-entrant,
					// so Cleanup taking the same lock here does not deadlock.
					if (cts != null) Cleanup();

					cts = CancellationTokenSource.CreateLinkedTokenSource(externalCancellation);
					token = cts.Token;
					ownCts = cts;
				}

				try
				{
					// The delay defaults to 60 s when none is given.
					await Task.Delay(delay ?? TimeSpan.FromSeconds(60), token);
				}
				catch (OperationCanceledException)
				{
					lock (_sync)
					{
						// A cancelled wait disposes its source only while it is still the current
						// one, so it never tears down a newer timer that replaced it.
						if (cts == ownCts) CleanupCore();
					}
					return;
				}

				lock (_sync)
				{
					// On expiry the whole queue is dropped, not just the timed-out front entry.
					list.Clear();
					CleanupCore();
				}
			}

			public bool TryRemoveManualById(List<CommandInfo> list, int id)
			{
				// Returns false when no entry has the id. Only the front entry is the one
				// TcpSendCmd sent, so only its removal stops the timer.
				lock (_sync)
				{
					var index = list.FindIndex(ci => ci.id == id);
					if (index < 0) return false;
					list.RemoveAt(index);

					if (index == 0)          // 先頭削除なら自動削除を止める
					{
						CleanupCore();
					}

					return true;
				}
			}

			/// <summary>
			/// Returns false for an index outside the list; removing index 0 stops the timer, as in
			/// TryRemoveManualById.
			/// </summary>
			public bool TryRemoveManualByIndex(List<CommandInfo> list, int index)
			{
				lock (_sync)
				{
					if (index < 0 || list.Count <= index) return false;
					list.RemoveAt(index);

					if (index == 0)
					{
						CleanupCore();
					}

					return true;
				}
			}

			public void Cleanup()
			{
				lock (_sync) { CleanupCore(); }
			}

			/// <summary>
			/// Callers must hold _sync; errors from Cancel are ignored so disposal still happens.
			/// </summary>
			private void CleanupCore()
			{
				if (cts != null)
				{
					try { cts.Cancel(); } catch { }
					cts?.Dispose();
					cts = null;
				}
			}
		}

		/// <summary>
		/// Sends only when the front entry is not yet in progress, so one queued command is on the
		/// wire at a time and later entries wait behind it.
		/// </summary>
		private void TcpSendCmd()
		{
			lock (lockObj)
			{
				if (SendList.Count > 0 && SendList[0].prc == false)
				{
					try
					{
						var si = SendList[0];
						// CommandInfo is a struct, so the flag is set on a copy and written back
						// into the list.
						si.prc = true;
						SendList[0] = si;

						byte[] buf = new UTF8Encoding().GetBytes(Enum2TextConverter.GetEnumDescription(SendList[0].commandCode) + " " + SendList[0].param + Delimiter);

						string str;

						str = Encoding.ASCII.GetString(buf);

						// AutoRemove runs synchronously up to its delay, so this entry's timer is
						// armed before Send; its task is not awaited.
						_ = cmdAutoRemoveManager.AutoRemove(SendList, si, TimeSpan.FromMilliseconds(si.timeout));

						socket.Send(buf);
					}

					catch (Exception)
					{
						// A failed send drops the front entry and, because it is index 0, also
						// cancels the timer just armed.
						_ = cmdAutoRemoveManager.TryRemoveManualByIndex(SendList, 0);
					}
				}
			}
		}
	}
}
