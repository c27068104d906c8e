/*
 * Describes a four-channel analog module of type 2 and its channel settings, following the
 * RA30-101 pattern without an anti-aliasing setting. The module constructor builds one channel
 * object per channel and enables XY and FFT charts. GBMStructure places the active bitmask at 0,
 * followed by four ranges, four couplings and four low-pass settings. UpdateChParameterFromGBM
 * copies those into the channel and refreshes the view. Every range is in whole volts, so the
 * current, original and unprefixed range queries all return the same ±range whatever the
 * ConversionType.
 */
using System;
using UwpGBM;
using System.ComponentModel;

namespace Omniace.Modules
{
    class ModuleRA30_102 : Module
    {
        public ModuleRA30_102(string version, int slotNo)
            : base(type: 2,
               name: "RA30-102",
               version: version,
               channelNum: 4,
               byteWidth: 2)
        {
            for (int i = 0; i < this.ChannelNum; ++i)
            {
                // Each channel gets its index (0 to 3), the module's 2-byte width, type 2 and the
                // slot number.
                this.Channels[i] = new ModuleRA30_102Channel(i, ByteWidth, Type, slotNo);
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
                /// Static initializers run in textual order, so the offsets are consecutive: mask
                /// 0, ranges 1 to 4, couplings 5 to 8, low-pass 9 to 12.
                /// </summary>
                public static int ChannelActive { get; private set; } = 0;
                public static int InputRangeCh1 { get; private set; } = ChannelActive + 1;
                public static int InputRangeCh2 { get; private set; } = InputRangeCh1 + 1;
                public static int InputRangeCh3 { get; private set; } = InputRangeCh2 + 1;
                public static int InputRangeCh4 { get; private set; } = InputRangeCh3 + 1;
                public static int InputCh1 { get; private set; }=InputRangeCh4 + 1;
                public static int InputCh2 { get; private set; }=InputCh1 + 1;
                public static int InputCh3 { get; private set; }=InputCh2 + 1;
                public static int InputCh4 { get; private set; }=InputCh3 + 1;
                public static int LowpassFilterCh1 { get; private set; }=InputCh4 + 1;
                public static int LowpassFilterCh2 { get; private set; }=LowpassFilterCh1 + 1;
                public static int LowpassFilterCh3 { get; private set; }=LowpassFilterCh2 + 1;
                public static int LowpassFilterCh4 { get; private set; }=LowpassFilterCh3 + 1;
            }
        }
    }
    public class ModuleRA30_102Channel : Channel
    {
        /// <summary>Channel.Type of this module's channels (the search side menu switches on it).</summary>
        public const int CompareChType = 2;
        private RA30_102InputRangeEnum _InputRange;
        /// <summary>
        /// 入力レンジ.
        /// </summary>
        public RA30_102InputRangeEnum InputRange
        {
            get
            {
                return this._InputRange;
            }
            set
            {
                // Only a real change resets the view to ±32000 and recomputes the conversion;
                // BaseUnitText is left as "V" because every range of this module is in volts.
                if (this._InputRange != value)
                {
                    this.ViewMax = 32000;
                    this.ViewMin = -32000;
                    this._InputRange = value;
                    this.UpdateConversionScaleOffset();
                    RaisePropertyChanged();
                }
            }
        }
        private RA30_102InputEnum _Input;
        /// <summary>
        /// 入力方式（インプットカップリング）
        /// </summary>
        public RA30_102InputEnum Input
        {
            get
            {
                return this._Input;
            }
            set
            {
                this.SetProperty(ref this._Input, value);
            }
        }
        private RA30_102LowpassFilterEnum _LowpassFilter;
        /// <summary>
        /// ローパスフィルタ設定
        /// </summary>
        public RA30_102LowpassFilterEnum LowpassFilter
        {
            get
            {
                return this._LowpassFilter;
            }
            set
            {
                this.SetProperty(ref this._LowpassFilter, value);
            }
        }
        /// <summary>
        /// Serializeを行うときに必要
        /// </summary>
        public ModuleRA30_102Channel()
        {

        }
        public ModuleRA30_102Channel(int no, int byteWidht, int type, int slotNo)
            : base(no, byteWidht, type, slotNo)
        {
            this.UnitText = "V";
            this.ChNoForView = (no + 1).ToString();
            // The ConversionSetting is built with "V". _InputRange starts at PM200V (0) without
            // running the setter.
            this.ConversionSetting = new ConversionSetting(this, this.UnitText);
            this.UpdateConversionScaleOffset();
        }
        public override void UpdateChParameterFromGBM<T>(GBMSampleDataArray<T> gBMSampleData,int slotNo)
        {
            int index = gBMSampleData.iNumberChannelElements * slotNo;
            // Bit No of the mask sets Active; a mask of 5 (binary 0101) marks channels 0 and 2
            // active. The casts through object unbox the element and throw InvalidCastException
            // unless it is a boxed int.
            Active = (((int)(object)gBMSampleData.dVal[ModuleRA30_102.Constant.GBMStructure.ChannelActive + index] & (1 << No)) != 0) ? true : false;
            // A channel number outside 0 to 3 updates only Active.
            switch (No)
            {
                case 0:
                    this.InputRange = (RA30_102InputRangeEnum)(object)gBMSampleData.dVal[ModuleRA30_102.Constant.GBMStructure.InputRangeCh1 + index];
                    this.Input = (RA30_102InputEnum)(object)gBMSampleData.dVal[ModuleRA30_102.Constant.GBMStructure.InputCh1 + index];
                    this.LowpassFilter = (RA30_102LowpassFilterEnum)(object)gBMSampleData.dVal[ModuleRA30_102.Constant.GBMStructure.LowpassFilterCh1 + index];
                    break;
                case 1:
                    this.InputRange = (RA30_102InputRangeEnum)(object)gBMSampleData.dVal[ModuleRA30_102.Constant.GBMStructure.InputRangeCh2 + index];
                    this.Input = (RA30_102InputEnum)(object)gBMSampleData.dVal[ModuleRA30_102.Constant.GBMStructure.InputCh2 + index];
                    this.LowpassFilter = (RA30_102LowpassFilterEnum)(object)gBMSampleData.dVal[ModuleRA30_102.Constant.GBMStructure.LowpassFilterCh2 + index];
                    break;
                case 2:
                    this.InputRange = (RA30_102InputRangeEnum)(object)gBMSampleData.dVal[ModuleRA30_102.Constant.GBMStructure.InputRangeCh3 + index];
                    this.Input = (RA30_102InputEnum)(object)gBMSampleData.dVal[ModuleRA30_102.Constant.GBMStructure.InputCh3 + index];
                    this.LowpassFilter = (RA30_102LowpassFilterEnum)(object)gBMSampleData.dVal[ModuleRA30_102.Constant.GBMStructure.LowpassFilterCh3 + index];
                    break;
                case 3:
                    this.InputRange = (RA30_102InputRangeEnum)(object)gBMSampleData.dVal[ModuleRA30_102.Constant.GBMStructure.InputRangeCh4 + index];
                    this.Input = (RA30_102InputEnum)(object)gBMSampleData.dVal[ModuleRA30_102.Constant.GBMStructure.InputCh4 + index];
                    this.LowpassFilter = (RA30_102LowpassFilterEnum)(object)gBMSampleData.dVal[ModuleRA30_102.Constant.GBMStructure.LowpassFilterCh4 + index];
                    break;
            }
            // Runs after every setting is copied, so the view reflects the new range.
            this.UpdateView();
        }
        public override void UpdateView()
        {
            this.UpdateAnalogChView(Max, Min);
        }
        /// <summary>
        /// 入力レンジの最大値.
        /// 
        /// $return 入力レンジの値(10000 [V]の時は10000).
        /// </summary>
        public override float GetInputRangeValueMax()
        {
            // Independent of ConversionType, unlike the RA30-101 channel.
            return this.GetInputRangeValue();
        }
        /// <summary>
        /// 入力レンジの最小値.
        /// 
        /// $return マイナスの入力レンジの値(10000 [V]の時は-10000).
        /// </summary>
        public override float GetInputRangeValueMin()
        {
            return -1f * this.GetInputRangeValue();
        }
        /// <summary>
        /// 入力レンジの最大値（物理変換SIDsなし）
        /// </summary>
        /// <returns></returns>
        public override float GetNonSIPrefixInputRangeValueMax()
        {
            // Delegates to the plain range, so the unprefixed, original and current values are
            // identical for this channel.
            return this.GetInputRangeValueMax();
        }
        /// <summary>
        /// 入力レンジの最小値（物理変換SIDsなし）
        /// </summary>
        /// <returns></returns>
        public override float GetNonSIPrefixInputRangeValueMin()
        {
            return this.GetInputRangeValueMin();
        }

        /// <summary>
        /// 入力レンジの値(200[V]の時は200)を取得.
        /// </summary>
        /// <returns></returns>
        private float GetInputRangeValue()
        {
            float inputRange = 0f;
            // The enum runs from 200 V at code 0 down to 1 V at code 7; an unlisted value leaves
            // 0, which makes GetScale return 0.
            switch (this.InputRange)
            {
                case RA30_102InputRangeEnum.PM1V:
                    inputRange = 1f;
                    break;
                case RA30_102InputRangeEnum.PM2V:
                    inputRange = 2f;
                    break;
                case RA30_102InputRangeEnum.PM5V:
                    inputRange = 5f;
                    break;
                case RA30_102InputRangeEnum.PM10V:
                    inputRange = 10f;
                    break;
                case RA30_102InputRangeEnum.PM20V:
                    inputRange = 20f;
                    break;
                case RA30_102InputRangeEnum.PM50V:
                    inputRange = 50f;
                    break;
                case RA30_102InputRangeEnum.PM100V:
                    inputRange = 100f;
                    break;
                case RA30_102InputRangeEnum.PM200V:
                    inputRange = 200f;
                    break;
            }
            return inputRange;
        }
        /// <summary>
        /// 入力レンジの最大値（物理変換なし）
        /// </summary>
        /// <returns></returns>
        public override float GetOriginalInputRangeValueMax()
        {
            return this.GetInputRangeValueMax();
        }
        /// <summary>
        /// 入力レンジの最小値（物理変換なし）
        /// </summary>
        /// <returns></returns>
        public override float GetOriginalInputRangeValueMin()
        {
            return this.GetInputRangeValueMin();
        }

        /// <summary>
        /// 入力方式（インプットカップリング）設定値用. enumid 2のchannel
        /// </summary>
        public enum RA30_102InputEnum
        {
            /// <summary>
            /// Codes read from GBM; only GND 0 and DC 1 are named, and a code of 2 casts to an
            /// unnamed value without error.
            /// </summary>
            [Description("GND")]
            GND = 0,
            [Description("DC")]
            DC = 1
        }
        /// <summary>
        /// 入力レンジ設定値用. enumid 2のchannel.
        /// </summary>
        public enum RA30_102InputRangeEnum
        {
            /// <summary>
            /// 入力レンジ：200[V].
            /// </summary>
            [Description("200 V")]
            PM200V = 0,
            /// <summary>
            /// 入力レンジ：100[V].
            /// </summary>
            [Description("100 V")]
            PM100V = 1,
            /// <summary>
            /// 入力レンジ：50[V].
            /// </summary>
            [Description("50 V")]
            PM50V = 2,
            /// <summary>
            /// 入力レンジ：20[V].
            /// </summary>
            [Description("20 V")]
            PM20V = 3,
            /// <summary>
            /// 入力レンジ：10[V].
            /// </summary>
            [Description("10 V")]
            PM10V = 4,
            /// <summary>
            /// 入力レンジ：5[V].
            /// </summary>
            [Description("5 V")]
            PM5V = 5,
            /// <summary>
            /// 入力レンジ：2[V].
            /// </summary>
            [Description("2 V")]
            PM2V = 6,
            /// <summary>
            /// 入力レンジ：1[V].
            /// </summary>
            [Description("1 V")]
            PM1V = 7
        }
        /// <summary>
        /// ローパスフィルタ設定値用.
        /// </summary>
        public enum RA30_102LowpassFilterEnum
        {
            /// <summary>
            /// LPF：OFF.
            /// </summary>
            [Description("LowpassFilterEnum_OFF")]
            OFF = 0,
            /// <summary>
            /// LPF：3[Hz].
            /// </summary>
            [Description("3 Hz")]
            F3Hz = 1,
            /// <summary>
            /// LPF：30[Hz].
            /// </summary>
            [Description("30 Hz")]
            F30Hz = 2,
            /// <summary>
            /// LPF：300[Hz].
            /// </summary>
            [Description("300 Hz")]
            F300Hz = 3,
            /// <summary>
            /// LPF：3[kHz].
            /// </summary>
            [Description("3 kHz")]
            F3kHz = 4
        }
    }
}
