/*
 * Builds the module object for an RA30-106 unit and records where that module's settings sit in a
 * GBM sample array. The constructor passes fixed identity values to the base class. It then fills
 * each channel slot with a ModuleRA30_106Channel, giving it the base's byte width, the type and
 * the slot number, and turns on the XY and FFT charts. GBMStructure holds field indices relative
 * to one slot, and ModuleRA30_106Channel adds a slot offset to them when it reads settings back.
 */
using System;
using UwpGBM;

namespace Omniace.Modules
{
    internal class ModuleRA30_106 : Module
    {
        /*パブリック メソッド*/
        //コンストラクタ
        public ModuleRA30_106(string version, int slotNo)
            : base(6, "RA30-106", version, 2, 2)
        {
            // ChannelNum, ByteWidth and Type are read from the base after its constructor has run.
            // Channel numbers start at 0, and the channel class uses that number both as a bit
            // position and to choose its Ch1 or Ch2 indices.
            for (int i = 0; i < ChannelNum; i++)
            {
                this.Channels[i] = new ModuleRA30_106Channel(i, ByteWidth, Type, slotNo);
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
                public static int MesRateCh1 { get; private set; }
                public static int MesRateCh2 { get; private set; }
                public static int TCRTDCh1 { get; private set; }
                public static int TCRTDCh2 { get; private set; }
                public static int TCRangeCh1 { get; private set; }
                public static int TCRangeCh2 { get; private set; }
                public static int TCSensorTypeCh1 { get; private set; }
                public static int TCSensorTypeCh2 { get; private set; }
                public static int TCReferenceTypeCh1 { get; private set; }
                public static int TCReferenceTypeCh2 { get; private set; }
                public static int TCDisconDictCh1 { get; private set; }
                public static int TCDisconDictCh2 { get; private set; }
                public static int RTDRangeCh1 { get; private set; }
                public static int RTDRangeCh2 { get; private set; }
                public static int RTDSensorTypeCh1 { get; private set; }
                public static int RTDSensorTypeCh2 { get; private set; }

                /*生成*/
                static GBMStructure()
                {
                    // Indices are assigned in one chain, each one more than the one before:
                    // ChannelActive 0, MesRate 1 and 2, TCRTD 3 and 4, and so on up to
                    // RTDSensorTypeCh2 at 16. Inserting a field in the middle shifts every later
                    // index.
                    ChannelActive = 0;
                    MesRateCh1 = ChannelActive + 1;
                    MesRateCh2 = MesRateCh1 + 1;
                    TCRTDCh1 = MesRateCh2 + 1;
                    TCRTDCh2 = TCRTDCh1 + 1;
                    TCRangeCh1 = TCRTDCh2 + 1;
                    TCRangeCh2 = TCRangeCh1 + 1;
                    TCSensorTypeCh1 = TCRangeCh2 + 1;
                    TCSensorTypeCh2 = TCSensorTypeCh1 + 1;
                    TCReferenceTypeCh1 = TCSensorTypeCh2 + 1;
                    TCReferenceTypeCh2 = TCReferenceTypeCh1 + 1;
                    TCDisconDictCh1 = TCReferenceTypeCh2 + 1;
                    TCDisconDictCh2 = TCDisconDictCh1 + 1;
                    RTDRangeCh1 = TCDisconDictCh2 + 1;
                    RTDRangeCh2 = RTDRangeCh1 + 1;
                    RTDSensorTypeCh1 = RTDRangeCh2 + 1;
                    RTDSensorTypeCh2 = RTDSensorTypeCh1 + 1;
                }
            }
        }
    }
}
