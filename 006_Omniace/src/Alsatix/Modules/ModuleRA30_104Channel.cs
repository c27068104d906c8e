/*
 * Models one channel of the RA30-104 strain module. UpdateChParameterFromGBM decodes this slot's
 * GBM entries: a combined range code splits into BV and a six-step InputRange, a signed CAL word
 * becomes a CAL direction plus a magnitude, and a raw fine value is divided by ten and clamped
 * into RFine. The BV and InputRange setters reset the view and call UpdateConversionScaleOffset,
 * whose override also recomputes the RFine and CAL limits from the conversion gain. Getters return
 * the range, RFine and CAL either raw or in converted units, flipping sign or direction when
 * WaveInversion is set. UpdateValueSIPrefixes picks μ or no prefix to match.
 */
using Omniace.UserControls;
using System;
using System.ComponentModel;
using UwpGBM;

namespace Omniace.Modules
{
    /// <summary>
    /// RA30-104 チャネル情報
    /// </summary>
    public class ModuleRA30_104Channel : Channel
    {
        /// <summary>Channel.Type of this module's channels (the search side menu switches on it).</summary>
        public const int CompareChType = 4;
        /// <summary>
        /// Only two input states exist. UpdateChParameterFromGBM sets STRAIN for InputMode Normal
        /// and GND for both the BV and GND modes.
        /// </summary>
        public enum InputEnum
        {
            [Description("GND")]
            GND,
            [Description("Strain")]
            STRAIN
        }

        /// <summary>
        /// CAL is not read directly; it is derived from the sign of the raw CalValue word.
        /// </summary>
        public enum CALEnum
        {
            [Description("OFF")]
            OFF,
            [Description("+")]
            Plus,
            [Description("-")]
            Minus
        }

        /// <summary>
        /// The ordinal matters: BV0_5Vrms is 0 and BV2Vrms is 1, and GetInputRangeValue multiplies
        /// it by 6 to choose which half of the value tables to use.
        /// </summary>
        public enum BVEnum
        {
            [Description("0.5 Vrms")]
            BV0_5Vrms,
            [Description("2 Vrms")]
            BV2Vrms
        }

        /// <summary>
        /// Gives the position within one BV's six ranges. The same index means 2000 με at 0.5 Vrms
        /// or 500 με at 2 Vrms.
        /// </summary>
        public enum InputRangeEnum
        {
            [Description("")]
            G2000_500,
            [Description("")]
            G4000_1000,
            [Description("")]
            G8000_2000,
            [Description("")]
            G20000_5000,
            [Description("")]
            G40000_10000,
            [Description("")]
            G80000_20000
        }

        /// <summary>
        /// Display names for the six steps at 0.5 Vrms, in the same order as InputRangeEnum.
        /// </summary>
        public enum InputRange0_5VrmsEnum
        {
            [Description("2000 με")]
            G0_5Vrms_2000,
            [Description("4000 με")]
            G0_5Vrms_4000,
            [Description("8000 με")]
            G0_5Vrms_8000,
            [Description("20000 με")]
            G0_5Vrms_20000,
            [Description("40000 με")]
            G0_5Vrms_40000,
            [Description("80000 με")]
            G0_5Vrms_80000
        }

        /// <summary>
        /// Display names for the six steps at 2 Vrms, in the same order as InputRangeEnum.
        /// </summary>
        public enum InputRange2VrmsEnum
        {
            [Description("500 με")]
            G2Vrms_500,
            [Description("1000 με")]
            G2Vrms_1000,
            [Description("2000 με")]
            G2Vrms_2000,
            [Description("5000 με")]
            G2Vrms_5000,
            [Description("10000 με")]
            G2Vrms_10000,
            [Description("20000 με")]
            G2Vrms_20000
        }

        /// <summary>
        /// The filter word is cast straight from GBM data, so 0 is OFF and 4 is F300Hz.
        /// </summary>
        public enum LowpassFilterEnum
        {
            /// <summary>
            /// 10 Hz, 30 Hz, 100 Hz, 300 Hzのいずれでもない状態
            /// </summary>
            [Description("LowpassFilterEnum_OFF")]
            OFF,
            /// <summary>
            /// 10 Hz
            /// </summary>
            [Description("10 Hz")]
            F10Hz,
            /// <summary>
            /// 30 Hz
            /// </summary>
            [Description("30 Hz")]
            F30Hz,
            /// <summary>
            /// 100 Hz
            /// </summary>
            [Description("100 Hz")]
            F100Hz,
            /// <summary>
            /// 300 Hz
            /// </summary>
            [Description("300 Hz")]
            F300Hz
        }

        /// <summary>
        /// The raw input mode from GBM data; only Normal maps to a strain input.
        /// </summary>
        public enum InputModeEnum
        {
            [Description("Normal")]
            Normal,

            [Description("BV")]
            BV,

            [Description("GND")]
            GND
        }

        /// <summary>
        /// The combined range code as read from GBM data: 0-5 are the 0.5 Vrms ranges and 6-11 the
        /// 2 Vrms ranges. UpdateChParameterFromGBM splits it into BV and InputRange.
        /// </summary>
        public enum InputRangeGBMEnum
        {
            [Description("2000 με")]
            G0_5Vrms_2000,
            [Description("4000 με")]
            G0_5Vrms_4000,
            [Description("8000 με")]
            G0_5Vrms_8000,
            [Description("20000 με")]
            G0_5Vrms_20000,
            [Description("40000 με")]
            G0_5Vrms_40000,
            [Description("80000 με")]
            G0_5Vrms_80000,
            [Description("500 με")]
            G2Vrms_500,
            [Description("1000 με")]
            G2Vrms_1000,
            [Description("2000 με")]
            G2Vrms_2000,
            [Description("5000 με")]
            G2Vrms_5000,
            [Description("10000 με")]
            G2Vrms_10000,
            [Description("20000 με")]
            G2Vrms_20000
        }

        /// <summary>
        /// Indexed by InputRange + BV × 6, which follows InputRangeGBMEnum order. For example,
        /// BV2Vrms with G4000_1000 is index 7, which gives 1000 με.
        /// </summary>
        public static float[] InputRange_Value = new float[12]
{
            2000,
            4000,
            8000,
            20000,
            40000,
            80000,
            500, 
            1000,
            2000,
            5000,
            10000,
            20000
};

        /// <summary>
        /// Holds the same numbers as InputRange_Value, so GetInputRangeValue returns the same
        /// result whichever table it picks.
        /// </summary>
        public static float[] InputRange_NonSIPrefixValue = new float[12]
{
            2000,
            4000,
            8000,
            20000,
            40000,
            80000,
            500,
            1000,
            2000,
            5000,
            10000,
            20000
};

        /// <summary>
        /// Starts at 2 Vrms. With the default range G80000_20000 the table index is 5 + 6 = 11,
        /// which gives 20000 με.
        /// </summary>
        private BVEnum _BV = BVEnum.BV2Vrms;

        /// <summary>
        /// BV
        /// </summary>
        public BVEnum BV
        {
            set
            {
                // Only a real change resets the view limits and rescales. The field is stored
                // first, so both calls run with the new BV already in place.
                if (_BV != value)
                {
                    _BV = value;
                    InitViewMaxViewMin();
                    UpdateConversionScaleOffset();
                    RaisePropertyChanged();
                }
            }
            get { return _BV; }
        }

        /// <summary>
        /// CAL
        /// </summary>
        private CALEnum _CAL;

        /// <summary>
        /// CAL
        /// </summary>
        public CALEnum CAL
        {
            set
            {
                SetProperty(ref _CAL, value);
            }
            get { return _CAL; }
        }

        /// <summary>
        /// CAR Value
        /// </summary>
        private int _CALValue = 1000;

        /// <summary>
        /// CAR Value
        /// </summary>
        public int CALValue
        {
            set
            {
                SetProperty(ref _CALValue, value);
            }
            get { return _CALValue; }
        }

        /// <summary>
        /// 入力レンジ
        /// </summary>
        private InputRangeEnum _InputRange = InputRangeEnum.G80000_20000;

        /// <summary>
        /// 入力レンジ
        /// </summary>
        public InputRangeEnum InputRange
        {
            set
            {
                // Follows the same order as BV (store, reset the view, rescale, then notify);
                // assigning the current value does nothing.
                if (_InputRange != value)
                {
                    _InputRange = value;
                    InitViewMaxViewMin();
                    UpdateConversionScaleOffset();
                    RaisePropertyChanged();
                }
            }
            get { return _InputRange; }
        }

        /// <summary>
        /// 入力設定
        /// </summary>
        private InputEnum _Input;

        /// <summary>
        /// 入力設定
        /// </summary>
        public InputEnum Input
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
        private LowpassFilterEnum _LowpassFilter;

        /// <summary>
        /// ローパスフィルタ
        /// </summary>
        public LowpassFilterEnum LowpassFilter
        {
            set
            {
                SetProperty(ref _LowpassFilter, value);
            }
            get { return _LowpassFilter; }
        }

        /// <summary>
        /// RFine
        /// </summary>
        private double _RFine;

        /// <summary>
        /// RFine
        /// </summary>
        public double RFine
        {
            set
            {
                // Clamps to the static base limits of ±8000, not to the instance RFineUpperLimit
                // and RFineLowerLimit that scale with the conversion. For example, 9000 becomes
                // 8000 and -8500 becomes -8000.
                if (value > BaseRFineUpperLimit)
                {
                    value = BaseRFineUpperLimit;
                }
                else if (value < BaseRFineLowerLimit)
                {
                    value = BaseRFineLowerLimit;
                }
                SetProperty(ref _RFine, value);
            }
            get { return _RFine; }
        }

        /// <summary>
        /// RFineの上限値
        /// </summary>
        private double _RFineUpperLimit = 8000;

        /// <summary>
        /// RFineの上限値
        /// </summary>
        public double RFineUpperLimit
        {
            set
            {
                // Set by UpdateRFineLimit: the base limit without a conversion, otherwise the base
                // limit × gain.
                SetProperty(ref _RFineUpperLimit, value);
            }
            get { return _RFineUpperLimit; }
        }

        /// <summary>
        /// RFineの下限値
        /// </summary>
        private double _RFineLowerLimit = -8000;

        /// <summary>
        /// RFineの下限値
        /// </summary>
        public double RFineLowerLimit
        {
            set
            {
                // Set by UpdateRFineLimit; with a conversion active it is the negated scaled upper
                // limit.
                SetProperty(ref _RFineLowerLimit, value);
            }
            get { return _RFineLowerLimit; }
        }

        /// <summary>
        /// 基準値（SIプレフィックスポリシー：nono）RFineの上限値
        /// </summary>
        public static double BaseRFineUpperLimit { get; set; } = 8000;

        /// <summary>
        /// 基準値（SIプレフィックスポリシー：nono）RFineの下限値
        /// </summary>
        public static double BaseRFineLowerLimit { get; set; } = -8000;

        /// <summary>
        /// RFineの1ステップの値（SIプレフィックスポリシー：nono）
        /// </summary>
        public static double[] RFineOneStepValue
            = new double[12]
            {
            0.1,
            0.2,
            0.4,
            0.8,
            1.6,
            2.5,
            0.1,
            0.1,
            0.1,
            0.2,
            0.4,
            0.8
            };

        /// <summary>
        /// CAL値の上限値
        /// </summary>
        private double _CalValueUpperLimit = 9999;

        /// <summary>
        /// CAL値の上限値
        /// </summary>
        public double CalValueUpperLimit
        {
            set
            {
                // Set by UpdateCalValueLimit from BaseCalValueUpperLimit, scaled by the gain when
                // a conversion is active.
                SetProperty(ref _CalValueUpperLimit, value);
            }
            get { return _CalValueUpperLimit; }
        }

        /// <summary>
        /// CAL値の下限値
        /// </summary>
        private double _CalValueLowerLimit = 1;

        /// <summary>
        /// CAL値の下限値
        /// </summary>
        public double CalValueLowerLimit
        {
            set
            {
                // Set by UpdateCalValueLimit from BaseCalValueLowerLimit, scaled by the gain when
                // a conversion is active.
                SetProperty(ref _CalValueLowerLimit, value);
            }
            get { return _CalValueLowerLimit; }
        }

        /// <summary>
        /// 基準値（SIプレフィックスポリシー：nono）CAL値の上限値
        /// </summary>
        public static double BaseCalValueUpperLimit { get; set; } = 9999;

        /// <summary>
        /// 基準値（SIプレフィックスポリシー：nono）CAL値の下限値
        /// </summary>
        public static double BaseCalValueLowerLimit { get; set; } = 1;

        /// <summary>
        /// The raw InputMode from the last GBM read, kept alongside the Input derived from it.
        /// </summary>
        public InputModeEnum inputMode { get; private set; }

        /// <summary>
        /// The raw signed CAL word from the last GBM read. Its sign gave CAL and its value divided
        /// by 10 gave CALValue.
        /// </summary>
        public int calValue { get; private set; }

        public ModuleRA30_104Channel() : base() { }

        /// <summary>
        /// Strain channels use με as the unit and a one-based display number. ConversionSetting is
        /// created before UpdateConversionScaleOffset, whose override returns early when it is
        /// missing.
        /// </summary>
        public ModuleRA30_104Channel(int no, int byteWidht, int type, int slotNo)
            : base(no, byteWidht, type, slotNo)
        {
            UnitText = "με";
            ChNoForView = (no + 1).ToString();
            ConversionSetting = new ConversionSetting(this, UnitText);

            UpdateConversionScaleOffset();
        }

        /// <summary>
        /// This and the three fields below cache raw values from the last UpdateChParameterFromGBM
        /// call.
        /// </summary>
        private InputRangeGBMEnum inputRangeGBM;

        private int inputRangeIndex;

        private int calValueUI;

        private int rFine;

        /// <summary>
        /// GBM構造体からチャネルの各パラメーターを更新する。
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="gBMSampleData"></param>
        /// <param name="slotNo"></param>
        public override void UpdateChParameterFromGBM<T>(GBMSampleDataArray<T> gBMSampleData, int slotNo)
        {
            // This slot's fields start at iNumberChannelElements × slotNo; with 10 elements per
            // slot, slot 2 starts at index 20.
            int addr = gBMSampleData.iNumberChannelElements * slotNo;
            // Bit No of the ChannelActive word marks the channel active. The (int)(object) detour
            // unboxes, so each dVal element must be a boxed int.
            Active = ((int)(object)gBMSampleData.dVal[ModuleRA30_104.Constant.GBMStructure.ChannelActive + addr] & (1 << this.No)) != 0;

            // The per-channel index arrays have length two, so a No above 1 throws
            // IndexOutOfRangeException here.
            inputRangeGBM = (InputRangeGBMEnum)(object)gBMSampleData.dVal[ModuleRA30_104.Constant.GBMStructure.InputRange[No] + addr];

            inputMode = (InputModeEnum)(object)gBMSampleData.dVal[ModuleRA30_104.Constant.GBMStructure.InputMode[No] + addr];
            if(inputMode == InputModeEnum.Normal)
            {
                Input = InputEnum.STRAIN;
            }
            else
            {
                Input = InputEnum.GND;
            }

            // Codes above 5 (G0_5Vrms_80000) belong to 2 Vrms. BV is set before inputRangeIndex
            // because the next line reads this.BV back.
            BV = (inputRangeGBM > InputRangeGBMEnum.G0_5Vrms_80000) ? BVEnum.BV2Vrms : BVEnum.BV0_5Vrms;

            // For example, raw code 8 (G2Vrms_2000) gives BV2Vrms and index 2, which is
            // G8000_2000. GetInputRangeValue turns that back into table index 8 and 2000 με.
            inputRangeIndex = (this.BV == BVEnum.BV0_5Vrms) ? (int)inputRangeGBM : (int)inputRangeGBM - 6;
            this.InputRange = (InputRangeEnum)inputRangeIndex;

            calValue = (int)(object)gBMSampleData.dVal[ModuleRA30_104.Constant.GBMStructure.CalValue[No] + addr];
            calValueUI = (int)(object)gBMSampleData.dVal[ModuleRA30_104.Constant.GBMStructure.CalValueUI[No] + addr];
            // Zero means calibration is off, and the magnitude then comes from the separate
            // CalValueUI word. A nonzero value carries the direction in its sign. Integer division
            // truncates toward zero, so -12345 becomes CAL Minus with CALValue 1234.
            if (calValue == 0)
            {
                CAL = CALEnum.OFF;
                CALValue = calValueUI / 10;
            }
            else if (calValue > 0)
            {
                CAL = CALEnum.Plus;
                CALValue = Math.Abs(calValue / 10);
            }
            else
            {
                CAL = CALEnum.Minus;
                CALValue = Math.Abs(calValue / 10);
            }

            rFine = (int)(object)gBMSampleData.dVal[ModuleRA30_104.Constant.GBMStructure.RFine[No] + addr];
            // The raw value is in tenths, so 12345 becomes 1234.5. A raw 90000 becomes 9000, which
            // the RFine setter clamps to 8000.
            RFine = ((double)rFine) / 10;
            LowpassFilter = (LowpassFilterEnum)(object)gBMSampleData.dVal[ModuleRA30_104.Constant.GBMStructure.LowpassFilter[No] + addr];

            // The view is refreshed once, after every parameter from this read is set.
            UpdateView();
        }

        public override void UpdateView()
        {
            UpdateAnalogChView(Max, Min);
        }

        public override void UpdateConversionScaleOffset()
        {
            // Skips both the base rescale and the limit updates until a ConversionSetting linked
            // to a Channel exists.
            if(this.ConversionSetting == null || this.ConversionSetting.Channel == null)
            {
                return;
            }

            base.UpdateConversionScaleOffset();

            // The limits are recomputed after the base call so they follow the current conversion
            // type and gain.
            UpdateRFineLimit();
            UpdateCalValueLimit();
        }

        /// <summary>
        /// InputRangeの値を取得する。SIプレフィックスを考慮した値を返す。
        /// </summary>
        /// <returns>float</returns>
        public override float GetInputRangeValueMax()
        {
            // The range is symmetric: Max returns the table value and Min returns its negation.
            return GetInputRangeValue();
        }

        public override float GetInputRangeValueMin()
        {
            return -GetInputRangeValue();
        }

        private float GetInputRangeValue()
        {
            return GetInputRangeValue(ConversionSetting.ConversionType);
        }

        /// <summary>
        /// InputRangeの値を取得する。（原信号の値を返す）
        /// </summary>
        /// <returns>float</returns>
        public override float GetOriginalInputRangeValueMax()
        {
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
            return GetInputRangeValue(ConversionSetting.ConversionTypeEnum.Correnction);
        }

        public override float GetNonSIPrefixInputRangeValueMin()
        {
            return -GetInputRangeValue(ConversionSetting.ConversionTypeEnum.Correnction);
        }

        private float GetInputRangeValue(ConversionSetting.ConversionTypeEnum conversionType)
        {
            float inputRangeValue = 0;

            // Both branches index with InputRange + BV × 6. A number outside 0-11, such as one
            // from an undefined enum value, throws IndexOutOfRangeException.
            if (conversionType == ConversionSetting.ConversionTypeEnum.None)
            {
                inputRangeValue = InputRange_Value[(int)this.InputRange + (int)this.BV * 6];
            }
            else
            {
                inputRangeValue = InputRange_NonSIPrefixValue[(int)this.InputRange + (int)this.BV * 6];
            }
            return inputRangeValue;
        }

        public double GetRFine()
        {
            // Routes through ConversionType: None maps to PhysicalOriginal, and anything else maps
            // to PhysicalConversion.
            return GetRFine(ConversionSetting.ConversionType);
        }

        public double GetRFine(ConversionSetting.ConversionTypeEnum conversionType)
        {
            if (conversionType == ConversionSetting.ConversionTypeEnum.None)
            {
                return GetRFine(ConversionSetting.ValueTypeEnum.PhysicalOriginal);
            }
            else
            {
                return GetRFine(ConversionSetting.ValueTypeEnum.PhysicalConversion);
            }
        }

        public double GetRFine(ConversionSetting.ValueTypeEnum valueType)
        {
            // Electricity returns the stored value. PhysicalOriginal flips its sign under
            // WaveInversion. PhysicalConversion also multiplies by ConversionGain in decimal, so
            // RFine 12.3 inverted with gain 2 gives -24.6. Any other value type returns 0.
            switch (valueType)
            {
                case ConversionSetting.ValueTypeEnum.Electricity:
                    return RFine;

                case ConversionSetting.ValueTypeEnum.PhysicalOriginal:
                    return RFine * (this.WaveInversion ? -1 : 1);

                case ConversionSetting.ValueTypeEnum.PhysicalConversion:
                    return (double)(decimal)((decimal)RFine * (this.WaveInversion ? -1 : 1) * (decimal)this.ConversionSetting.ConversionGain);
            }

            return 0;
        }

        public string GetRFineString()
        {
            // Without a conversion the value is printed with one decimal and inversion applied, so
            // 12.3 inverted prints "-12.3". With a conversion the scaled value goes through
            // Utility.Truncate with "F4" and is printed with four decimals.
            if (ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.None)
            {
                return (RFine * (this.WaveInversion ? -1 : 1)).ToString("F1");
            }
            else
            {
                return (Omniace.Models.Utility.Truncate((decimal)RFine * (decimal)(this.WaveInversion ? -1 : 1) * (decimal)this.ConversionSetting.ConversionGain, "F4")).ToString("F4");
            }
        }

        public CALEnum GetCAL()
        {
            return GetCAL(ConversionSetting.ConversionType);
        }

        public CALEnum GetCAL(ConversionSetting.ConversionTypeEnum conversionType)
        {
            if (conversionType == ConversionSetting.ConversionTypeEnum.None)
            {
                return GetCAL(ConversionSetting.ValueTypeEnum.PhysicalOriginal);
            }
            else
            {
                return GetCAL(ConversionSetting.ValueTypeEnum.PhysicalConversion);
            }
        }

        public CALEnum GetCAL(ConversionSetting.ValueTypeEnum valueType)
        {
            // Electricity and PhysicalOriginal swap Plus and Minus under WaveInversion, as
            // GetCalOnWaveInversion does. PhysicalConversion and any other type return CAL
            // unchanged, unlike GetRFine, which also inverts the converted value.
            switch (valueType)
            {
                case ConversionSetting.ValueTypeEnum.Electricity:
                case ConversionSetting.ValueTypeEnum.PhysicalOriginal:
                    switch (CAL)
                    {
                        case CALEnum.Plus:
                            return this.WaveInversion ? CALEnum.Minus : CALEnum.Plus;

                        case CALEnum.Minus:
                            return this.WaveInversion ? CALEnum.Plus : CALEnum.Minus;

                        default:
                            return CALEnum.OFF;
                    }

                default:
                    return CAL;
            }
        }

        public object GetCALValue()
        {
            // The return type depends on the conversion: an int CALValue without one, and a double
            // CALValue × ConversionGain with one (1000 at gain 0.5 gives 500.0). Callers must
            // handle both types.
            return GetCALValue(ConversionSetting.ConversionType);
        }

        public object GetCALValue(ConversionSetting.ConversionTypeEnum conversionType)
        {
            if (conversionType == ConversionSetting.ConversionTypeEnum.None)
            {
                return CALValue;
            }
            else
            {
                return (double)(decimal)((decimal)CALValue * (decimal)this.ConversionSetting.ConversionGain);
            }
        }

        public string GetCALValueString()
        {
            if (ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.None)
            {
                // Without a conversion the integer is printed as is. With a conversion the scaled
                // value goes through Utility.Truncate and is printed with four decimals.
                return (CALValue).ToString();
            }
            else
            {
                return (Omniace.Models.Utility.Truncate((decimal)CALValue * (decimal)this.ConversionSetting.ConversionGain, "F4")).ToString("F4");
            }
        }

        private void UpdateRFineLimit()
        {
            // Without a conversion both limits reset to the ±8000 base. With one, the upper limit
            // is the base × GetGain() and the lower limit is its negation, so gain 0.001 gives ±8.
            if (ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.None)
            {
                RFineUpperLimit = BaseRFineUpperLimit;
                RFineLowerLimit = BaseRFineLowerLimit;
            }
            else
            {
                double tmp = (double)((decimal)BaseRFineUpperLimit * (decimal)this.ConversionSetting.GetGain());
                RFineUpperLimit = tmp;
                RFineLowerLimit = -tmp;
            }
        }

        private void UpdateCalValueLimit()
        {
            // Both bounds scale with GetGain(), so gain 2 turns the range 1 to 9999 into 2 to
            // 19998.
            if (ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.None)
            {
                CalValueUpperLimit = BaseCalValueUpperLimit;
                CalValueLowerLimit = BaseCalValueLowerLimit;
            }
            else
            {
                CalValueUpperLimit = (double)((decimal)BaseCalValueUpperLimit * (decimal)this.ConversionSetting.GetGain());
                CalValueLowerLimit = (double)((decimal)BaseCalValueLowerLimit * (decimal)this.ConversionSetting.GetGain());
            }
        }

        protected override void UpdateValueSIPrefixes()
        {
            if (this.ConversionSetting == null)
            {
                return;
            }

            // Strain values without a conversion are shown with μ. With a conversion, μ is used
            // only when ConversionUnitIndex is 0; otherwise there is no prefix.
            if (this.ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.None)
            {
                ValueSIPrefixes = UctlInputValuePanel.SIPrefixesEnum.μ;
            }
            else
            {
                //ローカルコンバージョン使用時
                if(this.ConversionSetting.ConversionUnitIndex == 0)
                {
                    ValueSIPrefixes = UctlInputValuePanel.SIPrefixesEnum.μ;
                }
                else
                {
                    ValueSIPrefixes = UctlInputValuePanel.SIPrefixesEnum.Non;
                }
            }
        }

        public CALEnum GetCalOnWaveInversion()
        {
            // Plus and Minus swap when WaveInversion is set and OFF stays OFF, which matches
            // GetCAL for Electricity.
            CALEnum calEnum = this.CAL;
            if (this.WaveInversion)
            {
                if (this.CAL == CALEnum.Minus)
                {
                    calEnum = CALEnum.Plus;
                }
                else if (this.CAL == CALEnum.Plus)
                {
                    calEnum = CALEnum.Minus;
                }
            }
            return calEnum;
        }
    }
}
