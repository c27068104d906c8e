/*
 * Sets up a two-channel module with type number 5, giving each channel its own channel object and
 * turning off the XY and FFT charts. A nested static table holds fixed integer positions, filled
 * once by its static constructor.
 */
using System;
using System.Collections.Generic;

namespace Omniace.Modules
{
    class ModuleRA30_105 : Module
    {
        /// <summary>
        /// このモジュールの種類番号 (Module.Type)
        /// </summary>
        public const int TypeID = 5;

        public ModuleRA30_105(string version, int slotNo) : base(TypeID, "RA30-105", version, 2, 1)
        {
            for (int i = 0; i < ChannelNum; i++)
            {
                // Each channel gets its index, the byte width, the module type and the slot
                // number.
                Channels[i] = new ModuleRA30_105Channel(i, ByteWidth, Type, slotNo);
            }
            XyChartEnabled = false;
            FftChartEnabled = false;

        }

         public static class Constant
        {
            public static class GBMStructure
            {
                public static int Active { get; private set; }
                public static int ChannelActive { get; private set; }
                public static List<int> InputMode { get; private set; } = new List<int>();
                public static List<int> ThresholdVolt { get; private set; } = new List<int>();
                public static List<int> ThresholdRes { get; private set; } = new List<int>();

                static GBMStructure()
                {
                    Active = 0;
                    // ChannelActive sits right after Active, so it is 1.
                    ChannelActive = Active + 1;

                    // Sixteen passes give three lists of the same length: InputMode 2–17,
                    // ThresholdVolt 19–34 and ThresholdRes 35–50, with 18 left out. Channel index
                    // 0 gets 2, 19 and 35.
                    for (int i = 2; i <= 17; i++)  //2~17
                    {
                        InputMode.Add(i);
                        ThresholdVolt.Add(i + 17); //19~34
                        ThresholdRes.Add(i + 33);  //35~50
                    }
                }
            }
        }

    }
}
