using System;
using System.ComponentModel;
using System.Threading.Tasks;
using static Omniace.Models.ComRACentral.CmdResult;

namespace Omniace.Models
{

    /// <summary>
    /// Target Commands
    /// </summary>
    public partial class ComRACentral
    {
        #region 指令-応答

        /// <summary>
        /// Members have implicit values, so inserting or reordering members shifts the number of
        /// every later one.
        /// </summary>
        public enum CommandCode
        {
            E01,	//Device Reset
            E04,	//EtherConnect
            E05,	//EthewrCut
            E06,	//OpenBufferingPage
            E08,	//SaveBufferingPage
            E09,	//CloseBufferingPage	②atCavern;OverWrite
            E10,	//OpenRecordingFile	③atStop;Download
            E11,	//CloseRecordingFile	①atStart;FlashRomBlank
            E14,	//ReadFlashRom()
            E22,	//DatasaveRequest
            E23,	//DatasaveStop
            E24,	//DataFileOpen
            E25,	//DataFileClose
            E26,	//DataWriteRequest
            E28,	//ZeroCleanRequest
            E30,	//FilegettingRequest
            E31,	//GetComplete
            E33,	//PalmTouch

            S01,	//ModelNumberRequest
            S02,	//SerialNumberRequest
            S03,	//HardwareVersionRequest:
            S04,	//FirmwareVersionRequest:
            S20,	//PollingReportRequest
            S21,	//ReportData
            S22,	//ReportContentRequest
            S23,	//ReportDataAccept
            S24,	//AlarmConfigRequest
            S25,	//AlarmConfigSet
            S26,	//MfadcConfigRequest
            S27,	//MfadcConfigSet
            S29,	//ModeQuestion
            S48,	//ExtTriggerConfigRequest
            S49,	//ExtTriggerConfigSet
            S53,	//SensorParameterRequest
            S54,	//SensorParameterSet
            S55,	//NewAdconfig
            S56,
            /// <summary>
            /// Description holds the query text with '?', which an enum member name cannot contain.
            /// </summary>
            [Description("S56?")]
            S56Q,

            M01,	//YMDHMSSAT PARAM
            M02,	//CAVERN PARAM
            M03,	//ZERO SKIP PARAM
            M04,	//SWITCH PARAM
            M05,	//EQ SKIP PARAM
            M06,	//SAMPLER LENGTH
            M07,	//LED/BUZZER
            M08,	//CHANNEL FILTERS
            M09,	//TRIGGER MODE
            M12,	//KEEP REQ/LEV
            M13,	//Mar/Aug CF
            M99,	//RECORD OR STOP
            R01,	//MemoryCard:
            R02,	//StoragePolicy:
            F01,	//Record Start Request
            F02,	//Record Stop Requsst
            F03,	//Device File Show Request
            F04,	//Device File Download Request
            O01,	//SeriaNumberAcquisitionRequest
            O02,	//HardwareVersionAcquisitionRequest
            O03,	//FirmwareVersionAcquisitionRequest
            O04,	//OperationTimeAcquisitionRequest
            O05,	//LifeCycleAcqission
            O06,	//TotalRecordAcquisitionRequest
            O08,	//TotalSensorAcquisitionRequest
            C01,	//WlanConnectRequest
            C02,	//WlanCutRequest
            I00,	//INITIALIZE DEVICE
            I07,	//Initial Get Config
            I14,	//Initial for American Type Key
            D11,	//Delete File
            D18,	//Format(Delete) All File.
            V01,	//Retrive File Info.

            HAD,	//alarm generated		# 警報発生? #
            DEL,	//warning that deletion file by column direction overflow		# time? #
            FMT,	//warning that formatting memory card overflow
            BSY,	//online control mode
            NON,		//non response connection pj
            // A code the language setting screen sends; appended so the values above keep their numbers.
            E58,
        }

        public struct CommandInfo
        {
            /// <summary>
            /// This is set from the running lastId counter at send time and is used to match a
            /// reply to its command.
            /// </summary>
            public int id;                              // 命令送信した時に管理番号として設定される
            public CommandCode commandCode;
            public string param;
            public bool prc;
            /// <summary>
            /// This is given in milliseconds.
            /// </summary>
            public int timeout;                         // ms unit
        }

        /// <summary>
        /// These are the action groups blocked while recording.
        /// </summary>
        public enum RecordProhibitedActiveTarget
        {
            Print,
            File,
            ControlMode,
            Setting,
            CSV,
            PDF
        }

        /// <summary>
        /// 定義命令コード
        /// </summary>
        public enum UICommandCode
        {
            S30,			//call back isConnect
            [Description("S30?")]
            S30Q,
            S31,			//call back BufferingStatus
            [Description("S31?")]
            S31Q,
            S32,			//call back MicmpCheck
            [Description("S32?")]
            S32Q,
            S33,			//call back Status
            [Description("S33?")]
            S33Q,			//call back DeviceStatus 実行中はtrue
            S34,            //call back DataFileOpen
            [Description("S34?")]
            S34Q,           //call back AccountStatus
            S35,            //call back DataFileClose
            [Description("S35?")]
            S35Q,
            S36,            //call back ReadFlashRom
            [Description("S36?")]
            S36Q,
            S37,			//call back Setting
            [Description("S37?")]
            S37Q,           //S37?
            S39,			//call back DataSaveRequest
            [Description("S39?")]
            S39Q,
            S40,			//call back DataWriteRequest
            [Description("S40?")]
            S40Q,
            S41,			//call back ZEROCLEANRequest
            [Description("S41?")]
            S41Q,
            S42,			//call back OpenFileRequest
            [Description("S42?")]
            S42Q,
            S43,			//call back EtherConnectRequest
            [Description("S43?")]
            S43Q,
            S44,			//call back SaveSRAMPageRequest
            [Description("S44?")]
            S44Q,
            S45,			//call back OverWriteSRAMPageRequest
            [Description("S45?")]
            S45Q,
            S46,            //BT handle
            [Description("S46?")]
            S46Q,
            S48,
            S50,
            [Description("S50?")]
            S50Q,
            S52,
            [Description("S52?")]
            S52Q,
            /// <summary>
            /// S56Q is listed before S56 here, the reverse of CommandCode, so their numeric values
            /// do not line up between the two enums.
            /// </summary>
            [Description("S56?")]
            S56Q,
            S56,
            I09,
            I10,
            I11,
            E13,
            E14,
            E15,
            E16,
            E19,
            E27,
            E29,
            E30,
            E32,
            U01,
            U02,
            D22,
            HAD,			//call back HadAlarmRequest
            DEL,			//call back DelAlarmRequest
            FMT,			//call back FmtAlarmRequest
            BSY				//online control mode
        }
        /// <summary>
        /// 定義命令エラー
        /// </summary>
        public enum UICommandErr
        {
            /// <summary>
            /// None is pinned to 0, and the other errors follow as 1 through 13 in listed order.
            /// </summary>
            None = 0,	    //OK
            Busy,           //After BUSY ⇒ IDLE
            Recording,	    //Information-share area        ⇒  #memory share area#
            UnknownCmd,		//Undefined Controll commandcode
            RangeOver,	    //Amplifier/Caverage Error      ⇒ firmware→ _send_host_DATA_MODE_ERROR
            ParamNumOver, 	//Argument number error
            TimeOut,	    //情報蓄積中 / T1 normal
            UnknownDev,	    //Unknown device name specified
            SharedMem,	    //Shared memory error
            ParamDefect,	//Parameter defect
            StorageFull,	//Storage full
            MemFull,		//Memory Full
            PCIBusFull,	    //PCIBUS busy (share when we use)
            FailExe		    //executin error(it might used the device automatically alalized)
        }

        /// <summary>
        /// リザルト行に返答が来たらリザルトを返す
        /// 返答の確認は管理番号を使用する
        /// </summary>
        /// <param name="cmd">定義命令コード</param>
        /// <param name="parameter">引数</param>
        /// <param name="timeout">タイムアウト(ms)</param>
        /// <returns>命令の結果</returns>
        public async Task<CmdResult> SendCmdRetAsync(CommandCode cmd, string parameter, int timeout)
        {
            CmdResult cmdResult = null;

            if ( HostName == null )
                return new CmdResult( Result.NonServer, CommandCode.NON );  // サーバが存在しない

            await Task.Run(async () =>
            {
                CommandInfo ci;
                ci.commandCode = cmd;
                ci.param = parameter;
                ci.id = ++lastId;					// 命令送信した時に管理番号として設定される
                cmdResultDic.Add(ci.id, null);
                ci.prc = false;
                // The caller's timeout only travels in CommandInfo; the wait loop below does not
                // check it.
                ci.timeout = timeout;
                SendList.Add(ci);
                TcpSendCmd();

                //待ち
                while (cmdResultDic[ci.id] == null)
                {
                    //タイムアウト対応
                    //コマンド結果が取得できなかった場合の処理
                    if (SendList.FindIndex(_ci => _ci.id == ci.id) < 0 && cmdResultDic[ci.id] == null)
                    {
                        cmdResult = new CmdResult(Result.TimeOut, CommandCode.BSY);
                        await UIErrorFile.OutputText("SendCmdRet Timeout:" + ci.commandCode + " " + ci.param);
                        break;
                    }
                    await Task.Delay(10);
                }

                if (cmdResultDic[ci.id] != null)
                {
                    cmdResult = cmdResultDic[ci.id];
                }
                cmdResultDic.Remove(ci.id);
            });

            return cmdResult;
        }

        /// <summary>
        /// One attempt of SendCmdRetRetry, as SendCmdRetAsync sends: queues the command under a new
        /// id, sends it and waits for the reply filed under that id. sendOk is false when the
        /// entry was dropped after its timeout with no reply; id names the entry either way. With no
        /// server connected it answers NonServer at once, as a reply that a retry would not change.
        /// </summary>
        private async Task<(bool sendOk, CmdResult cmdResult, int id)> SendCmdRetOnce(CommandCode cmd, string parameter, int timeout)
        {
            if (HostName == null)
                return (true, new CmdResult(Result.NonServer, CommandCode.NON), 0);  // サーバが存在しない

            CommandInfo ci;
            ci.commandCode = cmd;
            ci.param = parameter;
            ci.id = ++lastId;
            cmdResultDic.Add(ci.id, null);
            ci.prc = false;
            ci.timeout = timeout;
            SendList.Add(ci);
            TcpSendCmd();

            while (cmdResultDic[ci.id] == null)
            {
                if (SendList.FindIndex(_ci => _ci.id == ci.id) < 0 && cmdResultDic[ci.id] == null)
                {
                    cmdResultDic.Remove(ci.id);
                    return (false, new CmdResult(Result.TimeOut, cmd), ci.id);
                }
                await Task.Delay(10);
            }

            var cmdResult = cmdResultDic[ci.id];
            cmdResultDic.Remove(ci.id);
            return (true, cmdResult, ci.id);
        }

        //リトライあり
        public async Task<CmdResult> SendCmdRetAsyncRetr(CommandCode cmd, string parameter, int timeout,int retryCnt,int retrySpan)
        {
            CmdResult cmdResult = null;

            if ( HostName == null )
                return new CmdResult( Result.NonServer, CommandCode.NON );  // サーバが存在しない

            await Task.Run(async () =>
            {
                // Each pass queues a new command with a fresh id, so a late reply to an earlier
                // attempt never fills the current slot.
                for (int i = 0; ; i++)
                {
                    // The pause comes only before a resend, never before the first send.
                    if (i > 0)
                    {
                        await Task.Delay(retrySpan);
                    }

                    CommandInfo ci;
                    ci.commandCode = cmd;
                    ci.param = parameter;
                    ci.id = ++lastId;					// 命令送信した時に管理番号として設定される
                    cmdResultDic.Add(ci.id, null);
                    ci.prc = false;
                    ci.timeout = timeout;
                    SendList.Add(ci);
                    TcpSendCmd();

                    //待ち
                    while (cmdResultDic[ci.id] == null)
                    {
                        //タイムアウト対応
                        //コマンド結果が取得できなかった場合の処理
                        if (SendList.FindIndex(_ci => _ci.id == ci.id) < 0 && cmdResultDic[ci.id] == null)
                        {
                            // Unlike the other waiters, this timeout is not written to the error
                            // file.
                            cmdResult = new CmdResult(Result.TimeOut, CommandCode.BSY);
                            break;
                        }
                        await Task.Delay(10);
                    }

                    if (cmdResultDic[ci.id] != null)
                    {
                        cmdResult = cmdResultDic[ci.id];
                    }
                    cmdResultDic.Remove(ci.id);

                    // Stops on the first reply whose Ret is 0, or after retryCnt retries. For
                    // example, retryCnt 2 and retrySpan 500 give at most 3 sends and 1000 ms of
                    // pauses. A retryCnt of zero or below sends once.
                    if (cmdResult.Ret == 0 || retryCnt <= i)
                    {
                        break;
                    }
                }
            }).ConfigureAwait(false);

            return cmdResult;
        }

        #endregion

    }
}
