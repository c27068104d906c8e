/*
 * Describes a two-channel analog module of type 1 and its channel settings. The module constructor
 * builds one channel object per channel and enables XY and FFT charts. GBMStructure gives each
 * setting's element offset within a slot's block of GBM sample data. UpdateChParameterFromGBM
 * reads the active bitmask, input range, coupling, low-pass and anti-aliasing settings from there,
 * then refreshes the view. The input range sets the full-scale value that ConversionSetting turns
 * into a scale; the three sub-volt ranges are reported in millivolts with an m prefix when no
 * conversion is active, and in volts otherwise.
 */
using UwpGBM;
using System;
using System.ComponentModel;

namespace Omniace.Modules
{
    class ModuleRA30_101 : Module
    {
        public ModuleRA30_101(string version, int slotNo)
            : base(type: 1,
               name: "RA30-101",
               version: version,
               channelNum: 2,
               byteWidth: 2)
        {
            // Each channel gets its index (0 or 1), the module's 2-byte width, type 1 and the slot
            // number.
            for (int i = 0; i < this.ChannelNum; ++i)
            {
                this.Channels[i] = new ModuleRA30_101Channel(i, ByteWidth,Type,slotNo);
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
                /// Static initializers run in textual order, so the offsets are consecutive: active
                /// mask 0, ranges 1 and 2, couplings 3 and 4, low-pass 5 and 6, anti-aliasing 7 and
                /// 8.
                /// </summary>
                public static int ChannelActive { get; private set; } = 0;
                public static int InputRangeCh1 { get; private set; } = ChannelActive + 1;
                public static int InputRangeCh2 { get; private set; } = InputRangeCh1 + 1;
                public static int InputCh1 { get; private set; } = InputRangeCh2 + 1;
                public static int InputCh2 { get; private set; } = InputCh1 + 1;
                public static int LowpassFilterCh1 { get; private set; } = InputCh2 + 1;
                public static int LowpassFilterCh2 { get; private set; } = LowpassFilterCh1 + 1;
                public static int AntialiasingFilterCh1 { get; private set; } = LowpassFilterCh2 + 1;
                public static int AntialiasingFilterCh2 { get; private set; } = AntialiasingFilterCh1 + 1;
            }
        }
    }
    public class ModuleRA30_101Channel : Channel
    {
        /// <summary>Channel.Type of this module's channels (the search side menu switches on it).</summary>
        public const int CompareChType = 1;
        private InputRangeEnum _InputRange;
        /// <summary>
        /// 入力レンジ.
        /// </summary>
        public InputRangeEnum InputRange
        {
            get
            {
                return this._InputRange;
            }
            set
            {
                // The body runs only on a real change, so reading the same range from GBM on every
                // update does not reset ViewMax and ViewMin to ±32000. The field is stored before
                // UpdateConversionScaleOffset so that the recompute sees the new range.
                if (this._InputRange != value)
                {
                    this.ViewMax = 32000;
                    this.ViewMin = -32000;
                    this._InputRange = value;
                    this.UpdateConversionScaleOffset();
                    // Ranges of 1 V and above report "V", and the sub-volt ranges report "mV",
                    // matching the millivolt numbers that GetInputRangeValue returns for None. A
                    // value outside the enum leaves BaseUnitText unchanged.
                    switch (value)
                    {
                        case InputRangeEnum.PM500V:
                        case InputRangeEnum.PM200V:
                        case InputRangeEnum.PM100V:
                        case InputRangeEnum.PM50V:
                        case InputRangeEnum.PM20V:
                        case InputRangeEnum.PM10V:
                        case InputRangeEnum.PM5V:
                        case InputRangeEnum.PM2V:
                        case InputRangeEnum.PM1V:
                            this.ConversionSetting.BaseUnitText = "V";
                            break;
                        case InputRangeEnum.PM0_5V:
                        case InputRangeEnum.PM0_2V:
                        case InputRangeEnum.PM0_1V:
                            this.ConversionSetting.BaseUnitText = "mV";
                            break;
                    }
                    RaisePropertyChanged();
                }
            }
        }
        private InputEnum _Input;
        /// <summary>
        /// 入力方式（インプットカップリング）
        /// </summary>
        public InputEnum Input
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
        private LowpassFilterEnum _LowpassFilter;
        /// <summary>
        /// ローパスフィルタ設定
        /// </summary>
        public LowpassFilterEnum LowpassFilter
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
        private Boolean _AntialiasingFilter;
        /// <summary>
        /// アンチエイリアシング・フィルタ設定
        /// </summary>
        public Boolean AntialiasingFilter
        {
            get
            {
                return this._AntialiasingFilter;
            }
            set
            {
                this.SetProperty(ref this._AntialiasingFilter, value);
            }
        }
        /// <summary>
        /// Serializeを行うときに必要
        /// </summary>
        public ModuleRA30_101Channel()
        {

        }
        /// <summary>
        /// The ConversionSetting is built with "V", so unit list entry 0 is "V". _InputRange starts
        /// at PM500V (0) without running the setter, so BaseUnitText also stays "V".
        /// </summary>
        public ModuleRA30_101Channel(int no, int byteWidht,int type,int slotNo)
            : base(no, byteWidht,type,slotNo)
        {
            this.UnitText = "V";
            this.ChNoForView = (no + 1).ToString();
            this.ConversionSetting = new ConversionSetting(this, this.UnitText);
            this.UpdateConversionScaleOffset();
        }
        public override void UpdateChParameterFromGBM<T>(GBMSampleDataArray<T> gBMSampleData,int slotNo)
        {
            // Start of this slot's block in the sample data: with iNumberChannelElements 9 and
            // slotNo 2, channel 0 reads its range at element 18 + 1 = 19.
            int index = gBMSampleData.iNumberChannelElements * slotNo;
            // Bit No of the mask element sets Active; a mask of 2 makes channel 0 inactive and
            // channel 1 active. The casts through object unbox the element, so they throw
            // InvalidCastException unless it is a boxed int.
            Active = (((int)(object)gBMSampleData.dVal[ModuleRA30_101.Constant.GBMStructure.ChannelActive + index] & (1 << No)) != 0) ? true : false;
            // A channel number other than 0 or 1 updates only Active.
            switch (No)
            {
                case 0:
                    this.InputRange = (InputRangeEnum)(object)gBMSampleData.dVal[ModuleRA30_101.Constant.GBMStructure.InputRangeCh1 + index];
                    this.Input = (InputEnum)(object)gBMSampleData.dVal[ModuleRA30_101.Constant.GBMStructure.InputCh1 + index];
                    this.LowpassFilter = (LowpassFilterEnum)(object)gBMSampleData.dVal[ModuleRA30_101.Constant.GBMStructure.LowpassFilterCh1 + index];
                    // Any nonzero element turns the filter on.
                    this.AntialiasingFilter = Convert.ToBoolean(gBMSampleData.dVal[ModuleRA30_101.Constant.GBMStructure.AntialiasingFilterCh1 + index]);
                    break;
                case 1:
                    this.InputRange = (InputRangeEnum)(object)gBMSampleData.dVal[ModuleRA30_101.Constant.GBMStructure.InputRangeCh2 + index];
                    this.Input = (InputEnum)(object)gBMSampleData.dVal[ModuleRA30_101.Constant.GBMStructure.InputCh2 + index];
                    this.LowpassFilter = (LowpassFilterEnum)(object)gBMSampleData.dVal[ModuleRA30_101.Constant.GBMStructure.LowpassFilterCh2 + index];
                    this.AntialiasingFilter = Convert.ToBoolean(gBMSampleData.dVal[ModuleRA30_101.Constant.GBMStructure.AntialiasingFilterCh2 + index]);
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
            // Follows the current ConversionType: PM0_5V returns 500 with None and 0.5 with a
            // conversion.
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
        /// 入力レンジの値を取得.0.5以下はSIDsなし
        /// </summary>
        /// <returns></returns>
        private float GetInputRangeValue()
        {
            return this.GetInputRangeValue(this.ConversionSetting.ConversionType);
        }
        /// <summary>
        /// 入力レンジの最大値（物理変換なし）
        /// </summary>
        /// <returns></returns>
        public override float GetOriginalInputRangeValueMax()
        {
            // Always takes the None value, so sub-volt ranges come back in millivolts (PM0_2V
            // gives 200).
            return this.GetInputRangeValue(Modules.ConversionSetting.ConversionTypeEnum.None);
        }
        /// <summary>
        /// 入力レンジの最小値（物理変換なし）
        /// </summary>
        /// <returns></returns>
        public override float GetOriginalInputRangeValueMin()
        {
            return -1f * this.GetInputRangeValue(Modules.ConversionSetting.ConversionTypeEnum.None);
        }
        /// <summary>
        /// 入力レンジの最大値（物理変換SIDsなし）
        /// </summary>
        /// <returns></returns>
        public override float GetNonSIPrefixInputRangeValueMax()
        {
            // Correnction stands in for any non-None type here, so sub-volt ranges come back in
            // volts (PM0_2V gives 0.2).
            return this.GetInputRangeValue(Modules.ConversionSetting.ConversionTypeEnum.Correnction);
        }
        /// <summary>
        /// 入力レンジの最小値（物理変換SIDsなし）
        /// </summary>
        /// <returns></returns>
        public override float GetNonSIPrefixInputRangeValueMin()
        {
            return -1f * this.GetInputRangeValue(Modules.ConversionSetting.ConversionTypeEnum.Correnction);
        }
        /// <summary>
        /// input rangeの値を取得.0.5以下はSIDsなし
        /// </summary>
        /// <returns></returns>
        private float GetInputRangeValue(ConversionSetting.ConversionTypeEnum conversionType)
        {
            // A value outside the enum leaves 0, which makes GetScale return 0 as well.
            float inputRange = 0f;
            switch (this.InputRange)
            {
                case InputRangeEnum.PM500V:
                    inputRange = 500f;
                    break;
                case InputRangeEnum.PM200V:
                    inputRange = 200f;
                    break;
                case InputRangeEnum.PM100V:
                    inputRange = 100f;
                    break;
                case InputRangeEnum.PM50V:
                    inputRange = 50f;
                    break;
                case InputRangeEnum.PM20V:
                    inputRange = 20f;
                    break;
                case InputRangeEnum.PM10V:
                    inputRange = 10f;
                    break;
                case InputRangeEnum.PM5V:
                    inputRange = 5f;
                    break;
                case InputRangeEnum.PM2V:
                    inputRange = 2f;
                    break;
                case InputRangeEnum.PM1V:
                    inputRange = 1f;
                    break;
                #region 1000未満はlsbが0.XXとなるため、ViewTextで1000倍する。
                case InputRangeEnum.PM0_5V:
                    if (conversionType == Modules.ConversionSetting.ConversionTypeEnum.None)
                    {
                        inputRange = 500f;
                    }
                    else {
                        inputRange = 0.5f;
                    }
                    break;
                case InputRangeEnum.PM0_2V:
                    if (conversionType == Modules.ConversionSetting.ConversionTypeEnum.None)
                    {
                        inputRange = 200f;
                    }
                    else
                    {
                        inputRange = 0.2f;
                    }
                    break;
                case InputRangeEnum.PM0_1V:
                    if (conversionType == Modules.ConversionSetting.ConversionTypeEnum.None)
                    {
                        inputRange = 100f;
                    }
                    else
                    {
                        inputRange = 0.1f;
                    }
                    break;
                    #endregion
            }
            return inputRange;
        }
        protected override void UpdateValueSIPrefixes()
        {
            // Returns without change while no ConversionSetting is attached.
            if (this.ConversionSetting == null)
            {
                return;
            }
            // The m prefix applies only to sub-volt ranges without conversion, matching their
            // millivolt figures; with a conversion the values are volts times the gain, so no
            // prefix is used.
            if (this.ConversionSetting.ConversionType == Modules.ConversionSetting.ConversionTypeEnum.None)
            {
                switch (this.InputRange)
                {
                    case InputRangeEnum.PM0_5V:
                    case InputRangeEnum.PM0_2V:
                    case InputRangeEnum.PM0_1V:
                        this.ValueSIPrefixes = UserControls.UctlInputValuePanel.SIPrefixesEnum.m;
                        break;
                    default:
                        this.ValueSIPrefixes = UserControls.UctlInputValuePanel.SIPrefixesEnum.Non;
                        break;
                }
            }
            else
            {
                this.ValueSIPrefixes = UserControls.UctlInputValuePanel.SIPrefixesEnum.Non;
            }
        }

        /// <summary>
        /// 入力方式（インプットカップリング）設定値用. enumid 1のchannel
        /// </summary>
        public enum InputEnum
        {
            /// <summary>
            /// In this enum and in the range and filter enums below, the numeric values are the
            /// codes that UpdateChParameterFromGBM casts from GBM. An unlisted code casts to an
            /// unnamed value without error, and PM500V being 0 makes it the default range.
            /// </summary>
            [Description("GND")]
            GND = 0,
            [Description("DC")]
            DC = 1,
            [Description("AC")]
            AC = 2
        }
        /// <summary>
        /// 入力レンジ設定値用. enumid 1のchannel.
        /// </summary>
        public enum InputRangeEnum
        {
            /// <summary>
            /// 入力レンジ：500[V].
            /// </summary>
            [Description("500 V")]
            PM500V = 0,
            /// <summary>
            /// 入力レンジ：200[V].
            /// </summary>
            [Description("200 V")]
            PM200V = 1,
            /// <summary>
            /// 入力レンジ：100[V].
            /// </summary>
            [Description("100 V")]
            PM100V = 2,
            /// <summary>
            /// 入力レンジ：50[V].
            /// </summary>
            [Description("50 V")]
            PM50V = 3,
            /// <summary>
            /// 入力レンジ：20[V].
            /// </summary>
            [Description("20 V")]
            PM20V = 4,
            /// <summary>
            /// 入力レンジ：10[V].
            /// </summary>
            [Description("10 V")]
            PM10V = 5,
            /// <summary>
            /// 入力レンジ：5[V].
            /// </summary>
            [Description("5 V")]
            PM5V = 6,
            /// <summary>
            /// 入力レンジ：2[V].
            /// </summary>
            [Description("2 V")]
            PM2V = 7,
            /// <summary>
            /// 入力レンジ：1[V].
            /// </summary>
            [Description("1 V")]
            PM1V = 8,
            /// <summary>
            /// 入力レンジ：500[mV].
            /// </summary>
            [Description("500 mV")]
            PM0_5V = 9,
            /// <summary>
            /// 入力レンジ：200[mV].
            /// </summary>
            [Description("200 mV")]
            PM0_2V = 10,
            /// <summary>
            /// 入力レンジ：100[mV].
            /// </summary>
            [Description("100 mV")]
            PM0_1V = 11
        }
        /// <summary>
        /// ローパスフィルタ設定値用.
        /// </summary>
        public enum LowpassFilterEnum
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
