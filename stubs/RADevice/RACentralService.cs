// Stand-in for the device's RACentral command service: module list, FPGA updates, terminate and
// the system log. Not the device's code; written from the updater's SocketIF.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using RAUpdater;

namespace RADevice
{
    public class RACentralService : CommandServer
    {
        // I02 phases after D07: read, erase, write, verify, then 0 (done).
        private static readonly int[] UpdatePhases = { 1, 2, 3, 4, 0 };

        // One word per slot from slot 1: module ID in bits 0-7, version (major, minor, revision)
        // in bits 8-31.
        private readonly uint[] mModuleWords;
        private readonly Dictionary<int, Queue<int>> mUpdates = new Dictionary<int, Queue<int>>();
        private readonly Dictionary<int, uint> mNewVersions = new Dictionary<int, uint>();

        /// <summary>E11 entries as "kind,text".</summary>
        public List<string> Log { get; } = new List<string>();

        /// <summary>E04 requests: true when the OS shutdown was asked for.</summary>
        public List<bool> TerminateRequests { get; } = new List<bool>();

        public RACentralService(int port, uint[] moduleWords) : base("RACentral", port)
        {
            mModuleWords = moduleWords;
        }

        protected override bool Answer(string code, string param, out string data)
        {
            data = "";
            switch (code)
            {
                case RACntConst.CNTCMD_WRITELOG:
                    Log.Add(param);
                    return true;
                case RACntConst.CNTCMD_TERMINATE_SYSTEM:
                    TerminateRequests.Add(param == "1");
                    return param == "0" || param == "1";
                case RACntConst.CNTCMD_GET_MODULEINFO:
                    data = string.Join(",", mModuleWords);
                    return true;
                case RACntConst.CNTCMD_FPGAUPDATE:
                    return StartUpdate(param);
                case RACntConst.CNTCMD_GET_FPGAUPDATESTATUS:
                    int slot;
                    if (int.TryParse(param, out slot) == false)
                    {
                        return false;
                    }
                    data = NextPhase(slot).ToString();
                    return true;
            }
            return false;
        }

        // "D07 <slot>,<file>": slot -1 is the base board, 1..N a module slot that holds a module.
        private bool StartUpdate(string param)
        {
            int comma = param.IndexOf(',');
            int slot;
            if (comma < 0 || int.TryParse(param.Substring(0, comma), out slot) == false)
            {
                return false;
            }
            string path = param.Substring(comma + 1);
            bool isModule = slot >= 1 && slot <= mModuleWords.Length && (mModuleWords[slot - 1] & 0xff) != 0;
            if ((slot != -1 && isModule == false) || File.Exists(path) == false || mUpdates.ContainsKey(slot))
            {
                return false;
            }
            Queue<int> phases = new Queue<int>(UpdatePhases);
            if (new FileInfo(path).Length == 0)
            {
                // An empty image fails while it is read.
                phases = new Queue<int>(new[] { 1, -1 });
            }
            mUpdates[slot] = phases;
            Match version = Regex.Match(Path.GetFileName(path), @"_v(\d+)\.(\d+)\.(\d+)");
            if (isModule && version.Success)
            {
                mNewVersions[slot] = uint.Parse(version.Groups[1].Value) << 16 | uint.Parse(version.Groups[2].Value) << 8 | uint.Parse(version.Groups[3].Value);
            }
            return true;
        }

        // Each poll moves the update one phase on. Once it ends, the slot is free again and a
        // module reports the version written.
        private int NextPhase(int slot)
        {
            Queue<int> phases;
            if (mUpdates.TryGetValue(slot, out phases) == false)
            {
                return 0;
            }
            int phase = phases.Dequeue();
            if (phases.Count == 0)
            {
                mUpdates.Remove(slot);
                uint version;
                if (phase == 0 && mNewVersions.Remove(slot, out version))
                {
                    mModuleWords[slot - 1] = version << 8 | (mModuleWords[slot - 1] & 0xff);
                }
                mNewVersions.Remove(slot);
            }
            return phase;
        }
    }
}
