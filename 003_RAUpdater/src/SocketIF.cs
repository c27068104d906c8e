using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace RAUpdater
{
    /// <summary>
    /// Client of the device's command services over TCP: RACentral and the printer application.
    /// A command is one line "CODE params\r\n" (the space is always sent). The reply is
    /// "ACK CODE[ data]\r\n" or "NAK CODE[ data]\r\n": the result in chars 0-2, the code in chars
    /// 4-6 and the data from char 8. One command is in flight at a time, and the caller waits for
    /// its reply. Data fields are separated by commas.
    /// </summary>
    class SocketIF
    {
        // E11 log kind: 1 system, 2 error, 3 operation.
        public enum enWriteLogID
        {
            enWriteLogID_System = 1,
        }

        // P16 status numbers, sent as decimal.
        public enum enPrtFPGAUpdateStatus : uint
        {
            Idle = 0,
            Read,
            Erase,
            Write,
            Complete,
            RetryComplete,
            TimeoutError,
            Error,
            RetryExceededError,
            OtherHostConnectError,
        }

        // P10 reply data: "<count>[,<serial>,<device ID>]...", up to uiNumberOfMaxDev printers.
        public struct tDetectPtrCmdAck
        {
            public int iPrtNumber;
            public string[] sDevID;
            public string[] sSerialNumber;

            public tDetectPtrCmdAck(int a)
            {
                iPrtNumber = 0;
                sDevID = new string[PrtConst.uiNumberOfMaxDev];
                sSerialNumber = new string[PrtConst.uiNumberOfMaxDev];
            }
        }

        // P15 reply data: "<task ID>".
        public struct tDrivePrtFPGAUpdateCmdAck
        {
            public uint uiID;

            public tDrivePrtFPGAUpdateCmdAck(int a)
            {
                uiID = 0;
            }
        }

        // P16 reply data: "<task ID>,<status>".
        public struct tReadPrtFPGAUpdateStatusCmdAck
        {
            public uint uiID;
            public uint uiStatus;

            public tReadPrtFPGAUpdateStatusCmdAck(int a)
            {
                uiID = 0;
                uiStatus = (uint)enPrtFPGAUpdateStatus.Idle;
            }
        }

        // A reply that does not come within this time fails the command and closes the connection.
        private const int ReplyTimeout = 30000;
        private const string Delimiter = "\r\n";
        private TcpClient mClient = null;
        private NetworkStream mStream = null;
        private StreamReader mReader = null;

        public bool Connect(string instHost, string instPort)
        {
            int iPort;
            DisConnect();
            if (int.TryParse(instPort, out iPort) == false)
            {
                return false;
            }
            try
            {
                mClient = new TcpClient();
                mClient.Connect(instHost, iPort);
                mClient.ReceiveTimeout = ReplyTimeout;
                mStream = mClient.GetStream();
                mReader = new StreamReader(mStream, new UTF8Encoding(false));
            }
            catch
            {
                DisConnect();
                return false;
            }
            return true;
        }

        public bool IsConnected()
        {
            return mClient != null && mClient.Connected;
        }

        public void DisConnect()
        {
            if (mClient != null)
            {
                mClient.Close();
            }
            mClient = null;
            mStream = null;
            mReader = null;
        }

        /// <summary>
        /// Sends one command and returns the data of its ACK ("" when there is none). A NAK, a
        /// reply to another code or a lost connection gives null.
        /// </summary>
        private string SendCmd(string instCode, string instParam)
        {
            if (IsConnected() == false)
            {
                return null;
            }
            try
            {
                byte[] buf = Encoding.UTF8.GetBytes(instCode + " " + instParam + Delimiter);
                mStream.Write(buf, 0, buf.Length);
                string vstrReply = mReader.ReadLine();
                if (vstrReply == null)
                {
                    DisConnect();
                    return null;
                }
                if (vstrReply.Length < 7 || vstrReply.Substring(0, 3) != "ACK" || vstrReply.Substring(4, 3) != instCode)
                {
                    return null;
                }
                return vstrReply.Length > 8 ? vstrReply.Substring(8) : String.Empty;
            }
            catch
            {
                DisConnect();
                return null;
            }
        }

        public bool WriteLog(enWriteLogID inID, string instMsg)
        {
            return SendCmd(RACntConst.CNTCMD_WRITELOG, ((int)inID).ToString() + "," + instMsg) != null;
        }

        /// <summary>
        /// I04 reply data: one decimal word per slot from slot 1, module ID in bits 0-7 and the
        /// version (major, minor, revision) in bits 8-31. Slots the reply does not cover are empty
        /// (ID 0).
        /// </summary>
        public int GetModuleInfo(ref MainWindow.tModuleInfoParameters[] inrefInfo, uint inuiMaxSlot)
        {
            string vstrData = SendCmd(RACntConst.CNTCMD_GET_MODULEINFO, String.Empty);
            if (vstrData == null)
            {
                return -1;
            }
            string[] arrWord = vstrData.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (inrefInfo == null || inrefInfo.Length < inuiMaxSlot)
            {
                inrefInfo = new MainWindow.tModuleInfoParameters[inuiMaxSlot];
            }
            for (int i = 0; i < inuiMaxSlot; i++)
            {
                uint uiWord = 0;
                if (i < arrWord.Length && uint.TryParse(arrWord[i], out uiWord) == false)
                {
                    return -1;
                }
                inrefInfo[i].uiID = uiWord & 0xff;
                inrefInfo[i].uiVer = uiWord >> 8;
            }
            return 0;
        }

        /// <summary>
        /// Starts writing an FPGA file: slot 1 to MaxSlot is a module, -1 the base board.
        /// </summary>
        public bool DevelopFPGAUpdate(int iniSlot, string instPath)
        {
            return SendCmd(RACntConst.CNTCMD_FPGAUPDATE, iniSlot.ToString() + "," + instPath) != null;
        }

        /// <summary>
        /// I02 reply data: the status of the slot's update; negative error, 0 done, 1 read,
        /// 2 erase, 3 write, 4 verify.
        /// </summary>
        public bool GetFPGAUpdateStatus(ref int inrefiStatus, int iniSlot)
        {
            string vstrData = SendCmd(RACntConst.CNTCMD_GET_FPGAUPDATESTATUS, iniSlot.ToString());
            return vstrData != null && int.TryParse(vstrData, out inrefiStatus);
        }

        /// <summary>
        /// E04 1 ends the RA system and shuts the OS down; E04 0 ends the RA system only.
        /// </summary>
        public bool TerminateRASystem(bool inbShutdownOS)
        {
            return SendCmd(RACntConst.CNTCMD_TERMINATE_SYSTEM, inbShutdownOS ? "1" : "0") != null;
        }

        public int DetectPtrCmd(ref tDetectPtrCmdAck inrefAck)
        {
            string vstrData = SendCmd(PrtConst.PRTCMD_DETECT_PRT, String.Empty);
            int iNumber;
            if (vstrData == null)
            {
                return -1;
            }
            string[] arrField = vstrData.Split(',');
            if (int.TryParse(arrField[0], out iNumber) == false)
            {
                return -1;
            }
            if (inrefAck.sDevID == null)
            {
                inrefAck = new tDetectPtrCmdAck(0);
            }
            inrefAck.iPrtNumber = Math.Min(Math.Min(iNumber, (arrField.Length - 1) / 2), (int)PrtConst.uiNumberOfMaxDev);
            for (int i = 0; i < inrefAck.iPrtNumber; i++)
            {
                inrefAck.sSerialNumber[i] = arrField[1 + i * 2];
                inrefAck.sDevID[i] = arrField[2 + i * 2];
            }
            return inrefAck.iPrtNumber;
        }

        public int ForcePrtCloseCmd()
        {
            return SendCmd(PrtConst.PRTCMD_FORCE_CLOSE, String.Empty) != null ? 0 : -1;
        }

        /// <summary>
        /// P01 1,serial opens the printer; P01 0,serial closes it.
        /// </summary>
        public int OpenPrtCmd(bool inbOpen, string instSerialNumber)
        {
            return SendCmd(PrtConst.PRTCMD_OPEN_PRT, (inbOpen ? "1" : "0") + "," + instSerialNumber) != null ? 0 : -1;
        }

        public int PrtFPGAUpdateCmd(string instPath, ref tDrivePrtFPGAUpdateCmdAck inrefAck)
        {
            string vstrData = SendCmd(PrtConst.PRTCMD_UPDATE_FPGA, instPath);
            if (vstrData == null || uint.TryParse(vstrData, out inrefAck.uiID) == false)
            {
                return -1;
            }
            return 0;
        }

        public int ReadPrtFPGAUpdateStatusCmd(ref tReadPrtFPGAUpdateStatusCmdAck inrefAck)
        {
            string vstrData = SendCmd(PrtConst.PRTCMD_READ_FPGA_UPDATE_STATUS, String.Empty);
            string[] arrField = vstrData == null ? new string[0] : vstrData.Split(',');
            if (arrField.Length != 2 || uint.TryParse(arrField[0], out inrefAck.uiID) == false ||
                uint.TryParse(arrField[1], out inrefAck.uiStatus) == false)
            {
                // A failed read reports Error, not the last status, so that a poll ends.
                inrefAck.uiStatus = (uint)enPrtFPGAUpdateStatus.Error;
                return -1;
            }
            return 0;
        }
    }
}
