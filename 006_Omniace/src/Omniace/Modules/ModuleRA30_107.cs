/*
 * Builds the module object for an RA30-107 unit the same way as for RA30-106. The base receives
 * fixed identity values, each channel slot gets a ModuleRA30_107Channel with the slot number, and
 * the XY and FFT charts are enabled. GBMStructure gives each setting a two-element array indexed
 * by channel number instead of separate Ch1 and Ch2 properties.
 */
using System;
using System.Reflection;
using UwpGBM;

namespace Omniace.Modules
{
    internal class ModuleRA30_107 : Module
    {
        /*パブリック メソッド*/
        //コンストラクタ
        public ModuleRA30_107(string version, int slotNo)
            : base(7, "RA30-107", version, 2, 2)
        {
            for (int i = 0; i < ChannelNum; i++)
            {
                this.Channels[i] = new ModuleRA30_107Channel(i, ByteWidth, Type, slotNo);
            }

            XyChartEnabled = true;
            FftChartEnabled = true;
        }

        /*パブリック 定数クラス*/
        public static class Constant
        {
            public static class GBMStructure
            {
                /*定義*/
                public static int ChannelActive { get; private set; }
                /// <summary>
                /// Auto-property initializers run before the static constructor body, so each array
                /// already exists when its entries are filled.
                /// </summary>
                public static int[] InputRange { get; private set; } = new int[2];
                public static int[] Input { get; private set; } = new int[2];
                public static int[] LowpassFilter { get; private set; } = new int[2];
                public static int[] MeasMode { get; private set; } = new int[2];
                public static int[] Response { get; private set; } = new int[2];

                /*生成*/
                static GBMStructure()
                {
                    // The resulting layout is ChannelActive 0, InputRange 1 and 2, Input 3 and 4,
                    // LowpassFilter 5 and 6, MeasMode 7 and 8, and Response 9 and 10. Each index
                    // is the previous one plus one.
                    ChannelActive = 0;
                    InputRange[0] = ChannelActive + 1;
                    InputRange[1] = InputRange[0] + 1;
                    Input[0] = InputRange[1] + 1;
                    Input[1] = Input[0] + 1;
                    LowpassFilter[0] = Input[1] + 1;
                    LowpassFilter[1] = LowpassFilter[0] + 1;
                    MeasMode[0] = LowpassFilter[1] + 1;
                    MeasMode[1] = MeasMode[0] + 1;
                    Response[0] = MeasMode[1] + 1;
                    Response[1] = Response[0] + 1;
                }
            }
        }
    }
}
