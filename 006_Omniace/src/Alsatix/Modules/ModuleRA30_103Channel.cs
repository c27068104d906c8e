/*
 * Models one input channel of the RA30-103 voltage module. Three enums give the choices for input
 * coupling, input range and lowpass filter, and properties hold the current value of each.
 * UpdateChParameterFromGBM reads this slot's block of the GBM sample array and sets Active from a
 * bit mask. For channels 0 and 1 it also sets InputRange, Input and LowpassFilter, then refreshes
 * the view. Changing InputRange resets the view limits, rescales the conversion and switches the
 * base unit text between V and mV. The range getters and UpdateValueSIPrefixes share one rule:
 * with no conversion, the three sub-volt ranges report their number in mV with an m prefix, and
 * with a conversion they report it in volts.
 */
using Omniace.UserControls;
using System.ComponentModel;
using Windows.ApplicationModel.Core;
using Windows.UI.Core;

namespace Omniace.Modules
{
    /// <summary>
    /// RA30-103 チャネル情報
    /// </summary>
    public class ModuleRA30_103Channel : Channel
    {
        /// <summary>Channel.Type of this module's channels (the search side menu switches on it).</summary>
        public const int CompareChType = 3;
        /// <summary>
        /// The coupling value is cast straight from a GBM word to this enum, so GND, DC and AC
        /// correspond to 0, 1 and 2.
        /// </summary>
        public enum RA30_103InputEnum
        {
            [Description("GND")]
            GND,
            [Description("DC")]
            DC,
            [Description("AC")]
            AC
        }

        /// <summary>
        /// Members run from widest to narrowest range. Because the GBM word is cast straight to
        /// this enum, 0 is PM500V and 11 is PM0_1V, and reordering the members changes how stored
        /// values are read.
        /// </summary>
        public enum RA30_103InputRangeEnum
        {
            [Description("500 V")]
            PM500V,
            [Description("200 V")]
            PM200V,
            [Description("100 V")]
            PM100V,
            [Description("50 V")]
            PM50V,
            [Description("20 V")]
            PM20V,
            [Description("10 V")]
            PM10V,
            [Description("5 V")]
            PM5V,
            [Description("2 V")]
            PM2V,
            [Description("1 V")]
            PM1V,
            [Description("500 mV")]
            PM0_5V,
            [Description("200 mV")]
            PM0_2V,
            [Description("100 mV")]
            PM0_1V,
        }

        /// <summary>
        /// The filter word is cast straight from GBM data, so 0 is OFF and 3 is F500kHz.
        /// </summary>
        public enum RA30_103LowpassFilterEnum
        {
            /// <summary>
            /// 5 Hz, 50 kHz, 500 kHzのいずれでもない状態
            /// </summary>
            [Description("LowpassFilterEnum_OFF")]
            OFF,
            /// <summary>
            /// 5 Hz
            /// </summary>
            [Description("5 Hz")]
            F5Hz,
            /// <summary>
            /// 50 kHz
            /// </summary>
            [Description("50 kHz")]
            F50kHz,
            [Description("500 kHz")]
            F500kHz
        }

        /// <summary>
        /// 入力レンジ
        /// </summary>
        private RA30_103InputRangeEnum _InputRange;

        /// <summary>
        /// 入力レンジ
        /// </summary>
        public RA30_103InputRangeEnum InputRange
        {
            set
            {
                // Only a real change does any work. Assigning the current value changes neither
                // the view limits nor the unit text, and this includes PM500V on a fresh instance,
                // where the field still holds its default.
                if (_InputRange != value)
                {
                    // Any range change sets the view back to ±32000, whichever range was chosen.
                    ViewMax = 16000 * 2;
                    ViewMin = -16000 * 2;
                    // The new range is stored before the rescale call, so anything that call reads
                    // through InputRange already sees the new value.
                    _InputRange = value;
                    UpdateConversionScaleOffset();
                    // Ranges of 1 V and up use V, and the three sub-volt ranges use mV. Every
                    // defined member is listed, so only an undefined number cast in from GBM data
                    // leaves BaseUnitText as it was.
                    switch (value)
                    {
                        case RA30_103InputRangeEnum.PM500V:
                        case RA30_103InputRangeEnum.PM200V:
                        case RA30_103InputRangeEnum.PM100V:
                        case RA30_103InputRangeEnum.PM50V:
                        case RA30_103InputRangeEnum.PM20V:
                        case RA30_103InputRangeEnum.PM10V:
                        case RA30_103InputRangeEnum.PM5V:
                        case RA30_103InputRangeEnum.PM2V:
                        case RA30_103InputRangeEnum.PM1V:
                            this.ConversionSetting.BaseUnitText = "V";
                            break;
                        case RA30_103InputRangeEnum.PM0_5V:
                        case RA30_103InputRangeEnum.PM0_2V:
                        case RA30_103InputRangeEnum.PM0_1V:
                            this.ConversionSetting.BaseUnitText = "mV";
                            break;
                    }
                    // The notification is raised only after the unit text is switched, so range
                    // and unit are both updated when it is sent.
                    RaisePropertyChanged();
                }
            }
            get { return _InputRange; }
        }

        /// <summary>
        /// 入力設定
        /// </summary>
        private RA30_103InputEnum _Input;

        /// <summary>
        /// 入力設定
        /// </summary>
        public RA30_103InputEnum Input
        {
            set
            {
                SetProperty(ref _Input, value);
            }
            get { return _Input; }
        }

        /// <summary>
        /// ローパスフィルタ
        /// </summary>
        private RA30_103LowpassFilterEnum _LowpassFilter;

        /// <summary>
        /// ローパスフィルタ
        /// </summary>
        public RA30_103LowpassFilterEnum LowpassFilter
        {
            set
            {
                SetProperty(ref _LowpassFilter, value);
            }
            get { return _LowpassFilter; }
        }

        public ModuleRA30_103Channel() : base() { }

        /// <summary>
        /// Starts the channel with unit V and a one-based display number, so channel 0 shows "1".
        /// ConversionSetting is created first because UpdateConversionScaleOffset runs right after
        /// it.
        /// </summary>
        public ModuleRA30_103Channel(int no, int byteWidht, int type, int slotNo)
            : base(no, byteWidht, type, slotNo)
        {
            UnitText = "V";
            ChNoForView = (no + 1).ToString();
            ConversionSetting = new ConversionSetting(this, UnitText);

            UpdateConversionScaleOffset();
        }

        /// <summary>
        /// GBM構造体からチャネルの各パラメーターを更新する。
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="gBMSampleData"></param>
        /// <param name="slotNo"></param>
        public override void UpdateChParameterFromGBM<T>(UwpGBM.GBMSampleDataArray<T> gBMSampleData, int slotNo)
        {
            // Each slot owns iNumberChannelElements entries, so this slot's fields start at that
            // count times slotNo. For example, with 10 elements per slot, slot 2 starts at index
            // 20.
            int addr = gBMSampleData.iNumberChannelElements * slotNo;
            // Bit No of the shared ChannelActive word flags this channel; channel 1, for example,
            // tests mask 2. The (int)(object) detour unboxes the element, so each dVal entry must
            // be a boxed int or this throws InvalidCastException.
            Active = ((int)(object)gBMSampleData.dVal[ModuleRA30_103.Constant.GBMStructure.ChannelActive + addr] & (1 << this.No)) != 0;
            // Only No 0 and 1 are handled. Any other channel keeps its previous range, input and
            // filter, and only gets Active and the view refresh.
            switch (this.No)
            {
                case 0:
                    // The raw word is unboxed straight into the enum, so a number outside 0-11 is
                    // stored as is rather than rejected.
                    this.InputRange = (RA30_103InputRangeEnum)(object)gBMSampleData.dVal[ModuleRA30_103.Constant.GBMStructure.InputRangeCh1 + addr];
                    this.Input = (RA30_103InputEnum)(object)gBMSampleData.dVal[ModuleRA30_103.Constant.GBMStructure.InputCh1 + addr];
                    this.LowpassFilter = (RA30_103LowpassFilterEnum)(object)gBMSampleData.dVal[ModuleRA30_103.Constant.GBMStructure.LowpassFilterCh1 + addr];
                    break;
                case 1:
                    this.InputRange = (RA30_103InputRangeEnum)(object)gBMSampleData.dVal[ModuleRA30_103.Constant.GBMStructure.InputRangeCh2 + addr];
                    this.Input = (RA30_103InputEnum)(object)gBMSampleData.dVal[ModuleRA30_103.Constant.GBMStructure.InputCh2 + addr];
                    this.LowpassFilter = (RA30_103LowpassFilterEnum)(object)gBMSampleData.dVal[ModuleRA30_103.Constant.GBMStructure.LowpassFilterCh2 + addr];
                    break;
            }
            // The view is refreshed once, after every parameter from this read is in place.
            UpdateView();
        }

        /// <summary>
        /// Passes the current Max and Min to UpdateAnalogChView. UpdateChParameterFromGBM ends with
        /// this call.
        /// </summary>
        public override void UpdateView()
        {
            UpdateAnalogChView(Max, Min);
        }

        /// <summary>
        /// InputRangeの値を取得する。SIプレフィックスを考慮した値を返す。
        /// </summary>
        /// <returns>float</returns>
        public override float GetInputRangeValueMax()
        {
            // The range is symmetric. Max returns the positive magnitude for the active conversion
            // type and Min returns its negation; PM20V, for example, gives 20 and -20.
            return GetInputRangeValue();
        }

        public override float GetInputRangeValueMin()
        {
            return -GetInputRangeValue();
        }

        private float GetInputRangeValue()
        {
            // Uses the channel's current ConversionType, so a PM0_5V range reads 500 without a
            // conversion and 0.5 with one.
            return GetInputRangeValue(ConversionSetting.ConversionType);
        }

        /// <summary>
        /// InputRangeの値を取得する。（原信号の値を返す）
        /// </summary>
        /// <returns>float</returns>
        public override float GetOriginalInputRangeValueMax()
        {
            // Passing None gives the unconverted number, which for the sub-volt ranges is the mV
            // magnitude.
            return GetInputRangeValue(ConversionSetting.ConversionTypeEnum.None);
        }

        public override float GetOriginalInputRangeValueMin()
        {
            return -GetInputRangeValue(ConversionSetting.ConversionTypeEnum.None);
        }

        /// <summary>
        /// リファレンス入力レンジの値を取得する。（ローカルコンバージョンを併用している時、原信号の値を返す）
        /// </summary>
        /// <returns>float</returns>
        public override float GetNonSIPrefixInputRangeValueMax()
        {
            // Any type other than None takes the volt branch, so Correnction returns volts for
            // every range, for example 0.1 for PM0_1V.
            return GetInputRangeValue(ConversionSetting.ConversionTypeEnum.Correnction);
        }

        public override float GetNonSIPrefixInputRangeValueMin()
        {
            return -GetInputRangeValue(ConversionSetting.ConversionTypeEnum.Correnction);
        }


        /// <summary>
        /// 入力レンジの値を取得する
        /// </summary>
        /// <returns></returns>
        private float GetInputRangeValue(ConversionSetting.ConversionTypeEnum conversionType)
        {
            // Stays 0 when InputRange holds a number outside the enum, such as an unknown value
            // cast in from GBM data.
            float inputRangeValue = 0;

            // The volt ranges give the same number for every conversion type; only the three
            // sub-volt ranges depend on it.
            switch (InputRange)
            {
                case RA30_103InputRangeEnum.PM500V:
                    inputRangeValue = 500;
                    break;
                case RA30_103InputRangeEnum.PM200V:
                    inputRangeValue = 200;
                    break;
                case RA30_103InputRangeEnum.PM100V:
                    inputRangeValue = 100;
                    break;
                case RA30_103InputRangeEnum.PM50V:
                    inputRangeValue = 50;
                    break;
                case RA30_103InputRangeEnum.PM20V:
                    inputRangeValue = 20;
                    break;
                case RA30_103InputRangeEnum.PM10V:
                    inputRangeValue = 10;
                    break;
                case RA30_103InputRangeEnum.PM5V:
                    inputRangeValue = 5;
                    break;
                case RA30_103InputRangeEnum.PM2V:
                    inputRangeValue = 2;
                    break;
                case RA30_103InputRangeEnum.PM1V:
                    inputRangeValue = 1;
                    break;
                case RA30_103InputRangeEnum.PM0_5V:
                    // With no conversion the value is in mV, matching the m prefix chosen in
                    // UpdateValueSIPrefixes. With any conversion it is in volts.
                    if (conversionType == ConversionSetting.ConversionTypeEnum.None)
                    {
                        inputRangeValue = 500;
                    }
                    else
                    {
                        inputRangeValue = 0.5f;
                    }
                    break;
                case RA30_103InputRangeEnum.PM0_2V:
                    if (conversionType == ConversionSetting.ConversionTypeEnum.None)
                    {
                        inputRangeValue = 200;
                    }
                    else
                    {
                        inputRangeValue = 0.2f;
                    }
                    break;
                case RA30_103InputRangeEnum.PM0_1V:
                    if (conversionType == ConversionSetting.ConversionTypeEnum.None)
                    {
                        inputRangeValue = 100;
                    }
                    else
                    {
                        inputRangeValue = 0.1f;
                    }
                    break;
            }
            return inputRangeValue;
        }

        protected override void UpdateValueSIPrefixes()
        {
            // Returns without touching the prefix when no ConversionSetting exists yet.
            if (this.ConversionSetting == null)
            {
                return;
            }

            if (this.ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.None)
            {
                // The sub-volt ranges get the milli prefix, so the 500, 200 or 100 returned by the
                // range getters reads as mV. Every other range gets no prefix.
                switch (InputRange)
                {
                    case RA30_103InputRangeEnum.PM0_5V:
                    case RA30_103InputRangeEnum.PM0_2V:
                    case RA30_103InputRangeEnum.PM0_1V:
                        ValueSIPrefixes = UctlInputValuePanel.SIPrefixesEnum.m;
                        break;
                    default:
                        ValueSIPrefixes = UctlInputValuePanel.SIPrefixesEnum.Non;
                        break;
                }
            }
            else
            {
                //ローカルコンバージョン使用時
                //SIプレフィックス指定はここでは設定しない
                ValueSIPrefixes = UctlInputValuePanel.SIPrefixesEnum.Non;
            }

        }
    }
}
