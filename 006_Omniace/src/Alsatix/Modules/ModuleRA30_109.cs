/*
 * Describes the RA30-109 module. A nested static table gives each stored setting a consecutive
 * integer index, and the constructor fills the module's channel slots and turns on chart support.
 * The index table is built once in a static constructor, apart from any instance. It holds a
 * single ChannelActive index plus a pair of indices for every other setting.
 */
using System;
using ICSharpCode.SharpZipLib.Zip;
using Windows.Storage;

namespace Omniace.Modules
{
    class ModuleRA30_109 : Module
    {
        #region モジュールの構成に関連する定数エリア
        public static class Constant
        {
            public static class GBMStructure
            {
                public static int ChannelActive { get; private set; }
                /// <summary>
                /// Every per-setting array is allocated with two elements here, before the static
                /// constructor assigns their values.
                /// </summary>
                public static int[] InputRange { get; private set; } = new int[2];
                public static int[] Input { get; private set; } = new int[2];
                public static int[] LowpassFilter { get; private set; } = new int[2];
                public static int[] AntialiasingFilterValue { get; private set; } = new int[2];
                public static int[] PhysicalQuantity { get; private set; } = new int[2];
                public static int[] Sensor { get; private set; } = new int[2];
                public static int[] SensorSensitivity { get; private set; } = new int[2];
                public static int[] ChargeConverterGain { get; private set; } = new int[2];
                public static int[] SignalInversion { get; private set; } = new int[2];
                //計測機能
                public static int[] MeasFunc { get; private set; } = new int[2];
                public static int[] ConstantCurrentSource { get; private set; } = new int[2];
                public static int[] AntialiasingFilter { get; private set; } = new int[2];

                /// <summary>
                /// Each index is derived from the one before it, so the layout is one contiguous
                /// run starting at 0: ChannelActive 0, InputRange 1-2, Input 3-4, and so on.
                /// Inserting, removing or reordering a setting shifts every later index. Static
                /// property initializers run before this body, so every array already exists when
                /// it is indexed.
                /// </summary>
                static GBMStructure()
                {
                    int addressPtr;
                    addressPtr = 0;

                    //Channel Active
                    //'''STATE_BOOL  GBM_CH..._ACTIVE''' /// DBG_ON
                    ChannelActive = addressPtr;

                    //Input Range
                    //'''STATE_INT_Decimal GBM_CH..._INPUT_RANGE''' /// DBG_ON
                    InputRange[0] = ChannelActive + 1;
                    // Element [1] of each pair immediately follows element [0].
                    InputRange[1] = InputRange[0] + 1;
                    //'''STATE_INT_Decimal GBM_CH..._INPUT''' /// DBG_ON
                    Input[0] = InputRange[1] + 1;
                    Input[1] = Input[0] + 1;
                    //Low-pass Filter
                    //STATE_INT_Decimal GBM_CH..._LOWPASS  ' /// DBG_ON
                    LowpassFilter[0] = Input[1] + 1;
                    LowpassFilter[1] = LowpassFilter[0] + 1;
                    //STATE_INT_Decimal GBM_CH..._AAF      ' /// DBG_ON
                    AntialiasingFilterValue[0] = LowpassFilter[1] + 1;
                    AntialiasingFilterValue[1] = AntialiasingFilterValue[0] + 1;

                    //Physical Quantity
                    //'''STATE_INT_Decimal GBM_CH..._PHYSICAL_QUANTITY''' /// DBG_ON
                    PhysicalQuantity[0] = AntialiasingFilterValue[1] + 1;
                    PhysicalQuantity[1] = PhysicalQuantity[0] + 1;

                    //Charge mode sensor//STATE_INT_Decimal GBM_CH..._SENSOR
                    Sensor[0] = PhysicalQuantity[1] + 1;
                    Sensor[1] = Sensor[0] + 1;

                    //STATE_INT_Decimal GBM_CH..._SENSOR_SENSITIVITY
                    SensorSensitivity[0] = Sensor[1] + 1;
                    SensorSensitivity[1] = SensorSensitivity[0] + 1;

                    //STATE_INT_Decimal GBM_CH..._CHARGE_CONVERTER_GAIN
                    ChargeConverterGain[0] = SensorSensitivity[1] + 1;
                    ChargeConverterGain[1] = ChargeConverterGain[0] + 1;

                    //STATE_BOOL  GBM_CH..._SIGNAL_INVERSION
                    SignalInversion[0] = ChargeConverterGain[1] + 1;
                    SignalInversion[1] = SignalInversion[0] + 1;

                    //STATE_INT_Decimal GBM_CH..._MEAS_FUNC
                    MeasFunc[0] = SignalInversion[1] + 1;
                    MeasFunc[1] = MeasFunc[0] + 1;

                    //定電流源
                    //'''STATE_STRING    GBM_CH..._CURRENT_SOURCE''' /// DBG_ON
                    ConstantCurrentSource[0] = MeasFunc[1] + 1;
                    ConstantCurrentSource[1] = ConstantCurrentSource[0] + 1;

                    //アンチエイリアスフイルタ
                    //'''STATE_BOOL      GBM_CH..._AAF_ENABLE''' /// DBG_ON
                    AntialiasingFilter[0] = ConstantCurrentSource[1] + 1;
                    // AntialiasingFilter takes the last pair, 23 and 24, so the table spans 25
                    // indices in all.
                    AntialiasingFilter[1] = AntialiasingFilter[0] + 1; ;
                }
            }
        }
        #endregion

        /// <summary>
        /// slotNo is not stored by this class. It is handed on to each channel below.
        /// </summary>
        public ModuleRA30_109(string version, int slotNo) : base(9, "RA30-109", version, 2, 2)
        {
            #region
            for (int i = 0; i < ChannelNum; i++)
            {
                // Each channel is built with its index, the module's ByteWidth and Type, and the
                // slot number.
                this.Channels[i] = new ModuleRA30_109Channel(i, this.ByteWidth, this.Type, slotNo);
            }
            //グラフ描画可能
            this.XyChartEnabled = true;
            this.FftChartEnabled = true;
            #endregion
        }
    }
}
