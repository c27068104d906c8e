/*
 * Defines the RA30-104 module by fixing where each setting sits in a slot's block of the GBM
 * sample array and by creating the module's channels, each bound to the same slot number. The
 * channel class reads its values through the GBMStructure indices and picks the per-channel entry
 * with its own channel number.
 */
using System;
using UwpGBM;

namespace Omniace.Modules
{
    internal class ModuleRA30_104 : Module
    {
        public static class Constant
        {
            public static class GBMStructure
            {
                public static int ChannelActive { get; private set; }
                public static int[] InputRange { get; private set; } = new int[2];
                public static int[] LowpassFilter { get; private set; } = new int[2];
                public static int[] InputMode { get; private set; } = new int[2];
                public static int[] BridgeCheck { get; private set; } = new int[2];
                public static int[] CalValue { get; private set; } = new int[2];
                public static int[] CapacityBalanceAdjustment { get; private set; } = new int[2];
                public static int[] RBalValue { get; private set; } = new int[2];
                public static int[] RFine { get; private set; } = new int[2];
                public static int[] Cal { get; private set; } = new int[2];
                public static int[] CalValueUI { get; private set; } = new int[2];

                /// <summary>
                /// Each index is chained to the one before it, so the layout runs ChannelActive 0,
                /// InputRange 1-2, LowpassFilter 3-4, InputMode 5-6, and so on up to CalValueUI
                /// 19-20. Inserting or moving a field shifts every later index. Each array holds
                /// one entry per channel, so only channel numbers 0 and 1 can be looked up.
                /// </summary>
                static GBMStructure()
                {
                    ChannelActive = 0;
                    InputRange[0] = ChannelActive + 1;
                    InputRange[1] = InputRange[0] + 1;
                    LowpassFilter[0] = InputRange[1] + 1;
                    LowpassFilter[1] = LowpassFilter[0] + 1;
                    InputMode[0] = LowpassFilter[1] + 1;
                    InputMode[1] = InputMode[0] + 1;
                    BridgeCheck[0] = InputMode[1] + 1;
                    BridgeCheck[1] = BridgeCheck[0] + 1;
                    CalValue[0] = BridgeCheck[1] + 1;
                    CalValue[1] = CalValue[0] + 1;
                    CapacityBalanceAdjustment[0] = CalValue[1] + 1;
                    CapacityBalanceAdjustment[1] = CapacityBalanceAdjustment[0] + 1;
                    RBalValue[0] = CapacityBalanceAdjustment[1] + 1;
                    RBalValue[1] = RBalValue[0] + 1;
                    RFine[0] = RBalValue[1] + 1;
                    RFine[1] = RFine[0] + 1;
                    Cal[0] = RFine[1] + 1;
                    Cal[1] = Cal[0] + 1;
                    CalValueUI[0] = Cal[1] + 1;
                    CalValueUI[1] = CalValueUI[0] + 1;
                }
            }
        }

        public ModuleRA30_104(string version, int slotNo) : base(4,"RA30-104", version, 2, 2)
        {
            // Fills Channels for indices 0 to ChannelNum-1, giving each the module's ByteWidth and
            // Type and the slotNo passed in.
            for (int i = 0; i < ChannelNum; i++)
            {
                Channels[i] = new ModuleRA30_104Channel(i, ByteWidth, Type, slotNo);
            }

            XyChartEnabled = true;
            FftChartEnabled = true;
        }

    }
}
