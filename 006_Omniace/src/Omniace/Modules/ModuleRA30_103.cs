/*
 * Describes a two-channel analog module of type 3. Its constructor builds one
 * ModuleRA30_103Channel per channel with its index, the 2-byte width, the type and the slot, and
 * enables XY and FFT charts. The GBM offsets are consecutive: active bitmask 0, input ranges 1 and
 * 2, couplings 3 and 4, low-pass 5 and 6.
 */
using System;
using UwpGBM;

namespace Omniace.Modules
{
    class ModuleRA30_103 : Module
    {
        public ModuleRA30_103(string version, int slotNo)
            : base(type: 3,
               name: "RA30-103",
               version: version,
               channelNum: 2,
               byteWidth: 2)
        {
            for (int i = 0; i < this.ChannelNum; ++i)
            {
                this.Channels[i] = new ModuleRA30_103Channel(i, ByteWidth, Type, slotNo);
            }
            this.XyChartEnabled = true;
            this.FftChartEnabled = true;
        }
        public static new class Constant
        {
            /// <summary>
            /// GBM構造体のメモリオフセット
            /// </summary>
            public static class GBMStructure
            {
                /// <summary>
                /// Same layout as the RA30-101 without its two anti-aliasing entries.
                /// </summary>
                public static int ChannelActive { get; private set; } = 0;
                public static int InputRangeCh1 { get; private set; } = ChannelActive + 1;
                public static int InputRangeCh2 { get; private set; } = InputRangeCh1 + 1;
                public static int InputCh1 { get; private set; } = InputRangeCh2 + 1;
                public static int InputCh2 { get; private set; } = InputCh1 + 1;
                public static int LowpassFilterCh1 { get; private set; } = InputCh2 + 1;
                public static int LowpassFilterCh2 { get; private set; } = LowpassFilterCh1 + 1;
            }
        }
    }
}
