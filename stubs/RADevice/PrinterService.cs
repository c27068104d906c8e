// Stand-in for the printer application's command service: printer detection, open/close and the
// printer FPGA update task. Not the device's code; written from the updater's SocketIF.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RAUpdater;

namespace RADevice
{
    public class PrinterService : CommandServer
    {
        // P16 statuses of a task: Read, Erase, Write, then Complete (the updater's
        // enPrtFPGAUpdateStatus numbers). Error is 7.
        private const uint Idle = 0, Read = 1, Erase = 2, Write = 3, Complete = 4, Error = 7;

        private readonly List<KeyValuePair<string, int>> mPrinters;
        private string mOpenSerial = null;
        private uint mTaskID = 0;
        private uint mTaskStatus = Idle;
        private readonly Queue<uint> mTaskPhases = new Queue<uint>();

        /// <summary>The printers found by P10: serial number and device ID.</summary>
        public PrinterService(int port, List<KeyValuePair<string, int>> printers) : base("Printer", port)
        {
            mPrinters = printers;
        }

        protected override bool Answer(string code, string param, out string data)
        {
            data = "";
            switch (code)
            {
                case PrtConst.PRTCMD_DETECT_PRT:
                    data = string.Join(",", new[] { mPrinters.Count.ToString() }.Concat(mPrinters.Select(p => p.Key + "," + p.Value)));
                    return true;
                case PrtConst.PRTCMD_FORCE_CLOSE:
                    mOpenSerial = null;
                    return true;
                case PrtConst.PRTCMD_OPEN_PRT:
                    return OpenClose(param);
                case PrtConst.PRTCMD_UPDATE_FPGA:
                    if (mOpenSerial == null || File.Exists(param) == false || mTaskPhases.Count > 0)
                    {
                        return false;
                    }
                    mTaskID++;
                    mTaskStatus = Idle;
                    foreach (uint phase in new FileInfo(param).Length == 0 ? new[] { Read, Error } : new[] { Read, Erase, Write, Complete })
                    {
                        mTaskPhases.Enqueue(phase);
                    }
                    data = mTaskID.ToString();
                    return true;
                case PrtConst.PRTCMD_READ_FPGA_UPDATE_STATUS:
                    // Each poll moves the task one phase on; the last status stays.
                    if (mTaskPhases.Count > 0)
                    {
                        mTaskStatus = mTaskPhases.Dequeue();
                    }
                    data = mTaskID + "," + mTaskStatus;
                    return true;
            }
            return false;
        }

        // "P01 1,<serial>" opens a detected printer that no one else holds; "P01 0,<serial>" closes it.
        private bool OpenClose(string param)
        {
            string[] fields = param.Split(',');
            if (fields.Length != 2 || mPrinters.Any(p => p.Key == fields[1]) == false)
            {
                return false;
            }
            if (fields[0] == "0")
            {
                if (mOpenSerial == fields[1])
                {
                    mOpenSerial = null;
                }
                return true;
            }
            if (fields[0] != "1" || (mOpenSerial != null && mOpenSerial != fields[1]))
            {
                return false;
            }
            mOpenSerial = fields[1];
            return true;
        }
    }
}
