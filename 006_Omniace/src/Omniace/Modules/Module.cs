/*
 * Abstract base that stores a module's fixed identity (type, name, version, channel count, byte
 * width), its channel array, chart toggles and status flags, and disposes each of its channels
 * when the module is disposed.
 */
using System;

namespace Omniace.Modules
{
    public abstract class Module: IDisposable
    {
        public int Type { get; }
        public string Name { get; } = string.Empty;
        public string Version { get; set; }
        public int ChannelNum { get; }
        public Channel[] Channels { get; set; }
        public int ByteWidth { get; }

        public bool XyChartEnabled { get; set; }
        public bool FftChartEnabled { get; set; }

        public bool Busy { get; set; }
        public bool Error { get; set; }
        public bool TEDS { get; set; }
        public bool BAL { get; set; }
        public bool Bridge { get; set; }

        public Module(int type, string name, string version, int channelNum, int byteWidth)
        {
            Type = type;
            Name = name;
            Version = version;
            ChannelNum = channelNum;
            // Only the array is allocated here, with channelNum null slots; filling them is left
            // to other code.
            Channels = new Channel[channelNum];
            ByteWidth = byteWidth;
        }

        public void Dispose()
        {
            // Walks whatever array Channels holds now, since the setter can replace it; every slot
            // must be non-null by this point.
            foreach (Channel ch in Channels)
            {
                ch.Dispose();
            }
        }
    }
}
