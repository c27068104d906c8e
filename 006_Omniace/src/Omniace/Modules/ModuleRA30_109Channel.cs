/*
 * Represents one channel of the RA30-109 module: it decodes that channel's settings from a GBM
 * sample array into bindable properties and turns the selected input range into limits, units and
 * SI prefixes for the view. UpdateChParameterFromGBM is the entry point; its property assignments
 * cascade through setters into UpdateConversionScaleOffset, UpdateBaseUnitText and
 * UpdateSensorSensitivityRange, then into UpdateView. Every range table is indexed by the ordinal
 * of InputRangeEnum, so all of them must keep the same 20 entries in the same order.
 * PhysicalQuantity decides which table and which unit family apply, so it has to be set before
 * InputRange for the units to agree.
 */
using System;
using System.ComponentModel;
using UwpGBM;

namespace Omniace.Modules
{
    public class ModuleRA30_109Channel:Channel
    {
        /// <summary>Channel.Type of this module's channels (the search side menu switches on it).</summary>
        public const int CompareChType = 9;
        /// <summary>
        /// Ordinals are read directly from the GBM data, and shifted by one they give the matching
        /// InputModeEnum member.
        /// </summary>
        public enum PhysicalQuantityEnum
        {
            [Description("RA30-109PhysicalQuantityEnum_Acceleration")] Acceleration, // 加速度
            [Description("RA30-109PhysicalQuantityEnum_Velocity")] Velocity,         // 速度
            [Description("RA30-109PhysicalQuantityEnum_Displacement")] Displacement,     // 変位
        }
        public enum LowpassFilterEnum
        {
            [Description("LowpassFilterEnum_OFF")] OFF,
            [Description("20 Hz")] F20Hz,
            [Description("200 Hz")] F200Hz,
            [Description("2 kHz")] F2kHz,
            [Description("20 kHz")] F20kHz
        }
        /// <summary>
        /// OFF takes ordinal 0, so each measuring mode equals the PhysicalQuantityEnum ordinal plus
        /// 1 (Acceleration 0 becomes 1).
        /// </summary>
        public enum InputModeEnum
        {
            [Description("OFF_")] OFF,
            [Description("RA30-109PhysicalQuantityEnum_Acceleration")] Acceleration, // 加速度
            [Description("RA30-109PhysicalQuantityEnum_Velocity")] Velocity,         // 速度
            [Description("RA30-109PhysicalQuantityEnum_Displacement")] Displacement,     // 変位
        }
        /// <summary>
        /// Only AC, together with the constant current source ON, lets UpdateChParameterFromGBM
        /// produce a measuring InputMode; GND and DC give OFF.
        /// </summary>
        public enum InputEnum
        {
            [Description("GND")] GND,
            [Description("DC")] DC,
            [Description("AC")] AC,
        }

        /// <summary>
        /// Together with ChargeConverterGainEnum, selects the sensitivity bounds in
        /// GetSensorSensitivityRange and the divisor in GetSensorSensitivityForView.
        /// </summary>
        public enum SensorEnum
        {
            [Description("RA30-109SensorEnum_Preamp")] Preamp, // プリアンプ
            [Description("Charge Conv.")] ChargeConverter   // チャージ アンプ
        }

        public enum ChargeConverterGainEnum
        {
            [Description("0.1 mV/pC")] G0_1mVpC,
            [Description("1 mV/pC")]   G1mVpC,
            [Description("10 mV/pC")]  G10mVpC
        }

        // CCS (定電流) のGBMコード
        public enum ConstantCurrentSourceEnum
        {
            [Description("OFF_")] OFF,
            [Description("ON_")]  ON
        }
        /// <summary>
        /// Member order differs from CalculationModeEnum (RMSSlow is 2 here and 4 there), so
        /// UpdateChParameterFromGBM maps values by name, not by casting.
        /// </summary>
        public enum MeasFuncEnum
        {
            [Description("OFF_")] AC,
            [Description("Envelope")] Envelope,
            [Description("RMS(Slow)")] RMSSlow,
            [Description("RMS(Mid)")] RMSMid,
            [Description("RMS(Fast)")] RMSFast
        }
        public enum CalculationModeEnum
        {
            [Description("OFF_")] AC,
            [Description("Envelope")] Envelope,
            [Description("RMS(Fast)")] RMSFast,
            [Description("RMS(Mid)")] RMSMid,
            [Description("RMS(Slow)")] RMSSlow
        }
        #region 入力感度レンジ (Acceleration対応)
        /// <summary>
        /// Ordinals 0 to 19 index InputRange_Value, InputRange_Velocity_Value,
        /// InputRange_Displacement_Value and InputRange_NonSIPrefixValue, and this enum serves as
        /// the range for all three quantities because the velocity and displacement enums use the
        /// same member names and ordinals.
        /// </summary>
        public enum InputRangeEnum
        {
            [Description("1 m/s²")] PM1,          // ±  1 m/s²            (Fund 100mV/m/s²)
            [Description("2 m/s²")] PM2,          // ±  2 m/s²
            [Description("3.16 m/s²")] PM3_16,       // ± 3.16 m/s²
            [Description("5 m/s²")] PM5,          // ±  5 m/s²            (Fund 10mV/m/s²)
            [Description("10 m/s²")] PM10,         // ± 10 m/s²
            [Description("20 m/s²")] PM20,         // ± 20 m/s²
            [Description("31.6 m/s²")] PM31_6,       // ±31.6 m/s²
            [Description("50 m/s²")] PM50,         // ± 50 m/s²            (Fund 1mV/m/s²)
            [Description("100 m/s²")] PM100,        // ±100 m/s²
            [Description("200 m/s²")] PM200,        // ±200 m/s²
            [Description("316 m/s²")] PM316,        // ±316 m/s²
            [Description("500 m/s²")] PM500,        // ±500 m/s²            (Fund 100mV/km/s²)
            [Description("1 km/s²")] PM1000,       // ±  1 km/s²
            [Description("2 km/s²")] PM2000,       // ±  2 km/s²
            [Description("3.16 km/s²")] PM3160,       // ± 3.16 km/s²
            [Description("5 km/s²")] PM5000,       // ±  5 km/s²          (Fund 10mV/km/s²)
            [Description("10 km/s²")] PM10000,      // ± 10 km/s²
            [Description("20 km/s²")] PM20000,      // ± 20 km/s²
            [Description("31.6 km/s²")] PM31600,      // ±31.6 km/s²
            [Description("50 km/s²")] PM50000       // ± 50 km/s²            (Fund 1mV/km/s²)
        }
        /// <summary>
        /// Values are in the displayed prefixed unit: indexes 0 to 11 in m/s², then from index 12
        /// (PM1000) the count restarts at 1 in km/s², which is why the unit code switches at 12.
        /// </summary>
        public static float[] InputRange_Value = new float[]
        {
            1, 2, 3.16f, 5, 10, 20, 31.6f, 50, 100, 200, 316, 500, 1, 2, 3.16f, 5, 10, 20, 31.6f, 50
        };
        #endregion

        #region 入力感度レンジ (Velocity対応)
        public enum InputRangeVelocityEnum
        {
            [Description("10 mm/s")] PM1,          // ±   10 mm/s         (Fund 100mV/mm/s)
            [Description("20 mm/s")] PM2,          // ±   20 mm/s
            [Description("31.6 mm/s")] PM3_16,       // ±31.6 mm/s
            [Description("50 mm/s")] PM5,          // ±   50 mm/s         (Fund 10mV/mm/s)
            [Description("100 mm/s")] PM10,         // ±  100 mm/s
            [Description("200 mm/s")] PM20,         // ±  200 mm/s
            [Description("316 mm/s")] PM31_6,       // ±  316 mm/s
            [Description("500 mm/s")] PM50,         // ±  500 mm/s         (Fund 1mV/mm/s)
            [Description("1 m/s")] PM100,        // ±    1 m/s          (Fund 100mV/m/s)
            [Description("2 m/s")] PM200,        // ±    2 m/s
            [Description("3.16 m/s")] PM316,        // ± 3.16 m/s
            [Description("5 m/s")] PM500,        // ±    5 m/s          (Fund 10mV/m/s)
            [Description("10 m/s")] PM1000,       // ±   10 m/s
            [Description("20 m/s")] PM2000,       // ±   20 m/s
            [Description("31.6 m/s")] PM3160,       // ±31.6 m/s
            [Description("50 m/s")] PM5000,       // ±   50 m/s          (Fund 1mV/m/s)
            [Description("100 m/s")] PM10000,      // ±  100 m/s
            [Description("200 m/s")] PM20000,      // ±  200 m/s
            [Description("316 m/s")] PM31600,      // ±  316 m/s
            [Description("500 m/s")] PM50000       // ±  500 m/s          (Fund. 100mV/km/s)
        }
        /// <summary>
        /// Indexes 0 to 7 are in mm/s and from index 8 (PM100) in m/s, matching the threshold of 8
        /// used for units and SI prefixes.
        /// </summary>
        public static float[] InputRange_Velocity_Value = new float[]
        {
            10, 20, 31.6f, 50, 100, 200, 316, 500, 1, 2, 3.16f, 5, 10, 20, 31.6f, 50, 100, 200, 316, 500
        };
        #endregion

        #region 入力感度レンジ (Displacement対応)
        public enum InputRangeDisplacementEnum
        {
            [Description("100 μm")] PM1,          // ± 100 μm            (Fund 100mV/μm)
            [Description("200 μm")] PM2,          // ± 200 μm
            [Description("316 μm")] PM3_16,       // ± 316 μm
            [Description("500 μm")] PM5,          // ± 500 μm            (Fund  10mV/μm)
            [Description("1 mm")] PM10,         // ±   1 mm
            [Description("2 mm")] PM20,         // ±   2 mm
            [Description("3.16 mm")] PM31_6,       // ± 3.16 mm
            [Description("5 mm")] PM50,         // ±   5 mm            (Fund   1mV/μm)
            [Description("10 mm")] PM100,        // ±  10 mm            (Fund 100mV/mm)
            [Description("20 mm")] PM200,        // ±  20 mm
            [Description("31.6 mm")] PM316,        // ±  31.6 mm
            [Description("50 mm")] PM500,        // ±  50 mm
            [Description("100 mm")] PM1000,       // ± 100 mm
            [Description("200 mm")] PM2000,       // ± 200 mm
            [Description("316 mm")] PM3160,       // ± 316 mm
            [Description("500 mm")] PM5000,       // ± 500 mm            (Fund  10mV/mm)
            [Description("1 m")] PM10000,      // ±   1 m
            [Description("2 m")] PM20000,      // ±   2 m
            [Description("3.16 m")] PM31600,      // ± 3.16 m
            [Description("5 m")] PM50000       // ±   5 m             (Fund   1mV/mm)
        }
        /// <summary>
        /// Indexes 0 to 3 are in μm, 4 to 15 in mm and 16 to 19 in m, matching the thresholds of 4
        /// and 16 in UpdateBaseUnitText and UpdateValueSIPrefixes.
        /// </summary>
        public static float[] InputRange_Displacement_Value = new float[]
        {
            100, 200, 316, 500, 1, 2, 3.16f, 5, 10, 20, 31.6f, 50, 100, 200, 316, 500, 1, 2, 3.16f, 5
        };

        /// <summary>
        /// The same 20 steps without a prefix jump; acceleration reads them as m/s² directly, while
        /// GetInputRangeValue divides by 100 for velocity in m/s and by 10000 for displacement in
        /// m.
        /// </summary>
        public static float[] InputRange_NonSIPrefixValue = new float[]
        {
            1,2,3.16f,5,10,20,31.6f,50,100,200,316,500,1000,2000,3160,5000,10000,20000,31600,50000
        };
        #endregion

        /// <summary>
        /// Raw values last decoded from GBM, kept apart from the bindable PhysicalQuantity and
        /// CalculationMode that are derived from them.
        /// </summary>
        private PhysicalQuantityEnum physicalQuantity;
        private ConstantCurrentSourceEnum constantCurrentSource;
        private MeasFuncEnum measFunc;

        // Properties
        private SensorEnum _Sensor = SensorEnum.Preamp;
        /// <summary>
        /// The sensitivity bounds are recomputed on every set, whether or not the value changed, so
        /// Sensor and ChargeConverterGain always agree with SensorSensitivityMax/Min.
        /// </summary>
        public SensorEnum Sensor
        {
            get => _Sensor;
            set { SetProperty(ref _Sensor, value); UpdateSensorSensitivityRange(); }
        }

        private ChargeConverterGainEnum _ChargeConverterGain = ChargeConverterGainEnum.G1mVpC;
        public ChargeConverterGainEnum ChargeConverterGain
        {
            get => _ChargeConverterGain;
            set { SetProperty(ref _ChargeConverterGain, value); UpdateSensorSensitivityRange(); }
        }

        private int _SensorSensitivity = 100;
        /// <summary>
        /// Stored as an integer in thousandths for the preamp (100 means 0.100, per
        /// GetInputRangeStartIndex and GetSensorSensitivityForView); nothing here clamps it to
        /// SensorSensitivityMin/Max.
        /// </summary>
        public int SensorSensitivity
        {
            get => _SensorSensitivity;
            set => SetProperty(ref _SensorSensitivity, value);
        }

        private double _SensorSensitivityMax = 99.999;
        public double SensorSensitivityMax
        {
            get => _SensorSensitivityMax;
            set => SetProperty(ref _SensorSensitivityMax, value);
        }

        private double _SensorSensitivityMin = 0.1;
        public double SensorSensitivityMin
        {
            get => _SensorSensitivityMin;
            set => SetProperty(ref _SensorSensitivityMin, value);
        }

        private InputRangeEnum _InputRange = InputRangeEnum.PM50000;
        /// <summary>
        /// Compares by hand so that the view limits, scale/offset and unit text are refreshed
        /// before PropertyChanged is raised, and only on a real change.
        /// </summary>
        public InputRangeEnum InputRange
        {
            get => _InputRange;
            set
            {
                if (_InputRange != value)
                {
                    _InputRange = value;

                    InitViewMaxViewMin();
                    UpdateConversionScaleOffset();
                    UpdateBaseUnitText();
                    RaisePropertyChanged(nameof(InputRange));
                }
            }
        }
        private PhysicalQuantityEnum _PhysicalQuantity;
        /// <summary>
        /// Changing the quantity swaps the value table and unit family, so both conversion scale
        /// and base unit text are recomputed before notifying.
        /// </summary>
        public PhysicalQuantityEnum PhysicalQuantity
        {
            get => _PhysicalQuantity;
            set
            {
                if (_PhysicalQuantity != value)
                {
                    _PhysicalQuantity = value;
                    UpdateConversionScaleOffset();
                    UpdateBaseUnitText();

                    RaisePropertyChanged(nameof(PhysicalQuantity));
                }
            }
        }

        private InputModeEnum _InputMode;
        /// <summary>
        /// OFF matches no case and leaves PhysicalQuantity as it was; for the other modes
        /// PhysicalQuantity is set, with its own notifications, before _InputMode is stored.
        /// </summary>
        public InputModeEnum InputMode
        {
            get => _InputMode;
            set
            {
                if (_InputMode != value)
                {
                    switch(value)
                    {
                        case InputModeEnum.Acceleration:
                            PhysicalQuantity = PhysicalQuantityEnum.Acceleration;
                            break;
                        case InputModeEnum.Velocity:
                            PhysicalQuantity = PhysicalQuantityEnum.Velocity;
                            break;
                        case InputModeEnum.Displacement:
                            PhysicalQuantity = PhysicalQuantityEnum.Displacement;
                            break;
                    }
                    _InputMode = value;
                    RaisePropertyChanged(nameof(InputMode));
                }
            }
        }

        private CalculationModeEnum _CalculationMode;
        public CalculationModeEnum CalculationMode
        {
            get => _CalculationMode;
            set => SetProperty(ref _CalculationMode, value);
        }
        private InputEnum _Input;
        public InputEnum Input
        {
            get => _Input;
            set => SetProperty(ref _Input, value);
        }
        /// <summary>
        /// Holds the raw input code decoded from GBM; UpdateChParameterFromGBM sets this, not the
        /// bindable Input property.
        /// </summary>
        public InputEnum input { get; private set; }

        private LowpassFilterEnum _LowpassFilter;
        public LowpassFilterEnum LowpassFilter
        {
            get => _LowpassFilter;
            set => SetProperty(ref _LowpassFilter, value);
        }

        private bool _AntialiasingFilter;
        public bool AntialiasingFilter
        {
            get => _AntialiasingFilter;
            set => SetProperty(ref _AntialiasingFilter, value);
        }



        public ModuleRA30_109Channel() { }
        /// <summary>
        /// UnitText starts as km/s², which matches the default InputRange PM50000 (index 19 ≥ 12),
        /// and ConversionSetting must exist before UpdateConversionScaleOffset runs.
        /// </summary>
        public ModuleRA30_109Channel(int no, int byteWidht, int type, int slotNo)
        : base(no, byteWidht, type, slotNo)
        {
            UnitText = "km/s²";
            // Channel numbers are shown one-based, so channel 0 displays as "1".
            ChNoForView = (no + 1).ToString();
            ConversionSetting = new ConversionSetting(this, UnitText);
            UpdateConversionScaleOffset();
        }

        /// <summary>
        /// Reads each setting at its per-channel offset and assigns it through the property
        /// setters, so the dependent unit, range and sensitivity updates run along the way;
        /// UpdateView comes last.
        /// </summary>
        public override void UpdateChParameterFromGBM<T>(GBMSampleDataArray<T> gBMSampleData, int slotNo)
        {
            // Each slot occupies iNumberChannelElements entries, so slot 2 with 64 elements starts
            // reading at offset 128.
            int page = gBMSampleData.iNumberChannelElements * slotNo;
            // Common
            Active = ((int)(object)gBMSampleData.dVal[ModuleRA30_109.Constant.GBMStructure.ChannelActive + page] & (1 << No)) != 0;
            input = (InputEnum)(object)gBMSampleData.dVal[ModuleRA30_109.Constant.GBMStructure.Input[No] + page];

            physicalQuantity = (PhysicalQuantityEnum)(object)gBMSampleData.dVal[ModuleRA30_109.Constant.GBMStructure.PhysicalQuantity[No] + page];
            constantCurrentSource = (ConstantCurrentSourceEnum)(object)gBMSampleData.dVal[ModuleRA30_109.Constant.GBMStructure.ConstantCurrentSource[No] + page];

            // Any input other than AC, or AC with the current source OFF, gives InputMode OFF and
            // leaves PhysicalQuantity unchanged.
            if (input != InputEnum.AC || constantCurrentSource == ConstantCurrentSourceEnum.OFF)
            {
                InputMode = InputModeEnum.OFF;
            }
            else
            {
                // Example: physicalQuantity Velocity (1) becomes InputModeEnum 2, Velocity, which
                // in turn sets PhysicalQuantity.
                InputMode = (InputModeEnum)((int)physicalQuantity+1);
            }

            // Sensor and ChargeConverterGain are set before SensorSensitivity, so the bounds are
            // already up to date when the sensitivity arrives.
            Sensor = (SensorEnum)(object)gBMSampleData.dVal[ModuleRA30_109.Constant.GBMStructure.Sensor[No] + page];
            ChargeConverterGain = (ChargeConverterGainEnum)(object)gBMSampleData.dVal[ModuleRA30_109.Constant.GBMStructure.ChargeConverterGain[No] + page];

            SensorSensitivity = (int)(object)gBMSampleData.dVal[ModuleRA30_109.Constant.GBMStructure.SensorSensitivity[No] + page];

            // Set after InputMode so that, if the range changes, UpdateBaseUnitText picks its unit
            // thresholds for the newly decoded quantity.
            InputRange = (InputRangeEnum)(object)gBMSampleData.dVal[ModuleRA30_109.Constant.GBMStructure.InputRange[No] + page];

            measFunc = (MeasFuncEnum)(object)gBMSampleData.dVal[ModuleRA30_109.Constant.GBMStructure.MeasFunc[No] + page];
            // Values outside the five members match no case and leave CalculationMode as it was.
            switch (measFunc)
            {
                case MeasFuncEnum.AC:
                    CalculationMode = CalculationModeEnum.AC;
                    break;
                case MeasFuncEnum.Envelope:
                    CalculationMode = CalculationModeEnum.Envelope;
                    break;
                case MeasFuncEnum.RMSFast:
                    CalculationMode = CalculationModeEnum.RMSFast;
                    break;
                case MeasFuncEnum.RMSMid:
                    CalculationMode = CalculationModeEnum.RMSMid;
                    break;
                case MeasFuncEnum.RMSSlow:
                    CalculationMode = CalculationModeEnum.RMSSlow;
                    break;
            }

            LowpassFilter = (LowpassFilterEnum)(object)gBMSampleData.dVal[ModuleRA30_109.Constant.GBMStructure.LowpassFilter[No] + page];

            // Any positive code turns the filter on; zero or negative turns it off.
            AntialiasingFilter = ((int)(object)gBMSampleData.dVal[ModuleRA30_109.Constant.GBMStructure.AntialiasingFilter[No] + page] > 0);

            UpdateView();
        }

        /// <summary>
        /// Max and Min come from the base Channel and are passed unchanged to the analog view
        /// update.
        /// </summary>
        public override void UpdateView()
        {
            UpdateAnalogChView(Max, Min);
        }

        /// <summary>
        /// The range is symmetric, so the minimum is the negated maximum, e.g. ±50 for PM50 in
        /// acceleration.
        /// </summary>
        public override float GetInputRangeValueMax() => GetInputRangeValue();
        public override float GetInputRangeValueMin() => -GetInputRangeValue();

        /// <summary>
        /// Follows the channel's current conversion type, so the result is prefixed when conversion
        /// is None and unprefixed otherwise.
        /// </summary>
        private float GetInputRangeValue()
        {
            return GetInputRangeValue(ConversionSetting.ConversionType);
        }

        /// <summary>
        /// Always the prefixed table value, the number the range label shows.
        /// </summary>
        public override float GetOriginalInputRangeValueMax() => GetInputRangeValue(ConversionSetting.ConversionTypeEnum.None);

        public override float GetOriginalInputRangeValueMin() => -GetInputRangeValue(ConversionSetting.ConversionTypeEnum.None);

        /// <summary>
        /// Any conversion type other than None takes the unprefixed branch in GetInputRangeValue,
        /// so passing Correnction yields the base-unit value.
        /// </summary>
        public override float GetNonSIPrefixInputRangeValueMax() => GetInputRangeValue(ConversionSetting.ConversionTypeEnum.Correnction);

        public override float GetNonSIPrefixInputRangeValueMin() => -GetInputRangeValue(ConversionSetting.ConversionTypeEnum.Correnction);

        /// <summary>
        /// Example: Velocity with PM100 (index 8) gives 1 from the prefixed table (1 m/s), and 100
        /// / 100 = 1 m/s unprefixed; Displacement with PM1 gives 100 (μm) or 1 / 10000 = 0.0001 m.
        /// A quantity outside the three cases keeps d = 1.
        /// </summary>
        private float GetInputRangeValue(ConversionSetting.ConversionTypeEnum conversionType)
        {
            double d = 1.0d;
            switch (PhysicalQuantity)
            {
                case PhysicalQuantityEnum.Acceleration:
                    d = conversionType == ConversionSetting.ConversionTypeEnum.None ?
                        InputRange_Value[(int)InputRange] :
                        InputRange_NonSIPrefixValue[(int)InputRange];
                    break;
                case PhysicalQuantityEnum.Velocity:
                    d = conversionType == ConversionSetting.ConversionTypeEnum.None ?
                        InputRange_Velocity_Value[(int)InputRange] :
                        InputRange_NonSIPrefixValue[(int)InputRange] / 100d;
                    break;
                case PhysicalQuantityEnum.Displacement:
                    d = conversionType == ConversionSetting.ConversionTypeEnum.None ?
                        InputRange_Displacement_Value[(int)InputRange] :
                        InputRange_NonSIPrefixValue[(int)InputRange] / 10000d;
                    break;
            }
            return (float)d;
        }

        /// <summary>
        /// Maps sensitivity in thousandths to the lowest range index allowed: higher sensitivity
        /// allows smaller ranges. Example: 100 (0.1) gives PM500, index 11; 3000 gives PM20, index
        /// 5; above 50000 gives PM1, index 0.
        /// </summary>
        public static int GetInputRangeStartIndex(int sensorSensitivity)
        {
            InputRangeEnum inputRangeEnum;
            if (sensorSensitivity <= 250)         // 0.1 ～  0.250
                inputRangeEnum = InputRangeEnum.PM500;
            else if (sensorSensitivity <= 500)    // 0.251～  0.500
                inputRangeEnum = InputRangeEnum.PM200;
            else if (sensorSensitivity <= 1000)   // 0.501～  1.000
                inputRangeEnum = InputRangeEnum.PM100;
            else if (sensorSensitivity <= 2500)   // 1.001～  2.500
                inputRangeEnum = InputRangeEnum.PM50;
            else if (sensorSensitivity <= 5000)   // 2.501～  5.000
                inputRangeEnum = InputRangeEnum.PM20;
            else if (sensorSensitivity <= 10000)  // 5.001～ 10.000
                inputRangeEnum = InputRangeEnum.PM10;
            else if (sensorSensitivity <= 25000)  //10.001～ 25.000
                inputRangeEnum = InputRangeEnum.PM5;
            else if (sensorSensitivity <= 50000)  //25.001～ 50.000
                inputRangeEnum = InputRangeEnum.PM2;
            else                                  //50.001～100.000 
                inputRangeEnum = InputRangeEnum.PM1;
            return (int)inputRangeEnum;
        }

        /// <summary>
        /// Returns the enum type whose descriptions label the ranges for the given quantity;
        /// Acceleration and any unknown value fall to InputRangeEnum.
        /// </summary>
        public static Type GetInputRangeEnum_CorrespondingToPhysicalQuantity(PhysicalQuantityEnum physicalQuantity)
        {
            Type ty;
            switch (physicalQuantity)
            {
                case PhysicalQuantityEnum.Velocity:
                    ty = typeof(InputRangeVelocityEnum);
                    break;
                case PhysicalQuantityEnum.Displacement:
                    ty = typeof(InputRangeDisplacementEnum);
                    break;
                default:
                    ty = typeof(InputRangeEnum);
                    break;
            }
            return ty;
        }

        /// <summary>
        /// Copies the bounds for the current Sensor and gain into the bindable properties, which
        /// raise their own notifications.
        /// </summary>
        private void UpdateSensorSensitivityRange()
        {
            (double SensorSensitivityMax, double SensorSensitivityMin) d =
                GetSensorSensitivityRange(Sensor, ChargeConverterGain);

            SensorSensitivityMax = d.SensorSensitivityMax;
            SensorSensitivityMin = d.SensorSensitivityMin;
        }
        /// <summary>
        /// Uses only its arguments. Preamp is 0.1 to 100; the charge converter scales inversely
        /// with gain: 0.1 mV/pC gives 1 to 1000, 1 mV/pC gives 0.1 to 100, 10 mV/pC gives 0.01 to
        /// 10. An unknown combination returns (0, 0).
        /// </summary>
        public (double SensorSensitivityMax, double SensorSensitivityMin) GetSensorSensitivityRange(SensorEnum sensor, ChargeConverterGainEnum chargeConverterGain)
        {
            double SensorSensitivityMax=0, SensorSensitivityMin=0;
            switch (sensor)
            {
                case SensorEnum.Preamp:
                    SensorSensitivityMax = 100;
                    SensorSensitivityMin = 0.1;
                    break;
                case SensorEnum.ChargeConverter:
                    switch (chargeConverterGain)
                    {
                        case ChargeConverterGainEnum.G0_1mVpC:
                            SensorSensitivityMax = 1000;
                            SensorSensitivityMin = 1;
                            break;
                        case ChargeConverterGainEnum.G1mVpC:
                            SensorSensitivityMax = 100;
                            SensorSensitivityMin = 0.1;
                            break;
                        case ChargeConverterGainEnum.G10mVpC:
                            SensorSensitivityMax = 10;
                            SensorSensitivityMin = 0.01;
                            break;
                    }
                    break;
            }
            return (SensorSensitivityMax, SensorSensitivityMin);
        }
        /// <summary>
        /// Divides the stored integer by the factor for the sensor and gain. Example: 2500 gives
        /// 2.5 for a preamp or 1 mV/pC, 25 for 0.1 mV/pC, 0.25 for 10 mV/pC; an unknown gain
        /// returns 0.
        /// </summary>
        public static double GetSensorSensitivityForView(SensorEnum sensor, ChargeConverterGainEnum chargeConverterGain, int sensorSensitivityInt)
        {
            double sensorSensitivityForDisplay = 0;
            if (sensor == SensorEnum.Preamp)
            {
                sensorSensitivityForDisplay = sensorSensitivityInt / 1000.0d;   // mV/unit
            }
            else
            {
                switch (chargeConverterGain)
                {
                    case ChargeConverterGainEnum.G0_1mVpC:
                        sensorSensitivityForDisplay = sensorSensitivityInt / 100.0d;    // mV/unit
                        break;
                    case ChargeConverterGainEnum.G1mVpC:
                        sensorSensitivityForDisplay = sensorSensitivityInt / 1000.0d;   // mV/unit
                        break;
                    case ChargeConverterGainEnum.G10mVpC:
                        sensorSensitivityForDisplay = sensorSensitivityInt / 10000.0d;  // mV/unit
                        break;
                }
            }
            return sensorSensitivityForDisplay;
        }

        /// <summary>
        /// Base unit text follows the prefix of the table entry at InputRange, while the default
        /// unit stays the unprefixed unit of the quantity; UpdateUnitText then applies the result.
        /// </summary>
        private void UpdateBaseUnitText()
        {
            switch (PhysicalQuantity)
            {
                case PhysicalQuantityEnum.Acceleration:
                    // InputRange_Valueが12未満なら[m/s^2], 以上なら[km/s^2]
                    ConversionSetting.BaseUnitText = (int)InputRange < 12 ? "m/s²" : "km/s²";
                    ConversionSetting.DefaultUnitText = "m/s²";
                    ConversionSetting.ChangeDefaultUnitOfUnitList("m/s²");
                    break;
                case PhysicalQuantityEnum.Velocity:
                    // InputRange_Velocity_Valueが8未満なら[mm/s], 以上なら[m/s]
                    ConversionSetting.BaseUnitText = (int)InputRange < 8 ? "mm/s" : "m/s";
                    ConversionSetting.DefaultUnitText = "m/s";
                    ConversionSetting.ChangeDefaultUnitOfUnitList("m/s");
                    break;
                case PhysicalQuantityEnum.Displacement:
                    // InputRange_Displacement_Valueが4未満なら[μm], 4以上16未満なら[mm], 以上なら[m]
                    ConversionSetting.BaseUnitText = (int)InputRange < 4 ? "μm" : (int)InputRange < 16 ? "mm" : "m";
                    ConversionSetting.DefaultUnitText = "m";
                    ConversionSetting.ChangeDefaultUnitOfUnitList("m");
                    break;
            }
            UpdateUnitText();
        }

        /// <summary>
        /// Allows nine ranges, from the start index to start + 8; anything outside is replaced by
        /// the top of that window. Example: sensitivity 1000 gives start PM100 (8); a current
        /// PM50000 (19) becomes PM10000 (16). With start 11 the top is 19, the last member, so the
        /// result stays in the enum.
        /// </summary>
        public InputRangeEnum GetInputRangeWith(int sensorSensitivity)
        {
            int inputRangeStartIndex = GetInputRangeStartIndex(sensorSensitivity);

            return (int)InputRange < inputRangeStartIndex || (int)InputRange > inputRangeStartIndex + 8 ?
                (InputRangeEnum)(inputRangeStartIndex + 8) :
                InputRange;
        }

        /// <summary>
        /// The base overrange count is used only in AC mode; Envelope and the RMS modes use the
        /// fixed ±22627.
        /// </summary>
        public override int GetMaxOverrangeADCount()
        {
            if (CalculationMode == CalculationModeEnum.AC)
            {
                return base.GetMaxOverrangeADCount();
            }
            else
            {
                return 22627;
            }
        }

        public override int GetMinOverrangeADCount()
        {
            if (CalculationMode == CalculationModeEnum.AC)
            {
                return base.GetMinOverrangeADCount();
            }
            else
            {
                return -22627;
            }
        }

        /// <summary>
        /// Returns early while no ConversionSetting exists yet. With conversion None the prefix
        /// follows the same table thresholds as the unit text, e.g. acceleration index 12 or higher
        /// gives k.
        /// </summary>
        protected override void UpdateValueSIPrefixes()
        {
            if (ConversionSetting == null)
                return;
            if (ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.None)
            {
                switch (PhysicalQuantity)
                {
                    case PhysicalQuantityEnum.Acceleration:
                        ValueSIPrefixes = (int)InputRange < 12 ?
                            UserControls.UctlInputValuePanel.SIPrefixesEnum.Non : UserControls.UctlInputValuePanel.SIPrefixesEnum.k;
                        break;
                    case PhysicalQuantityEnum.Velocity:
                        ValueSIPrefixes = (int)InputRange < 8 ?
                            UserControls.UctlInputValuePanel.SIPrefixesEnum.m : UserControls.UctlInputValuePanel.SIPrefixesEnum.Non;
                        break;
                    case PhysicalQuantityEnum.Displacement:
                        ValueSIPrefixes = (int)InputRange < 4 ? UserControls.UctlInputValuePanel.SIPrefixesEnum.μ :
                            (int)InputRange < 16 ? UserControls.UctlInputValuePanel.SIPrefixesEnum.m :
                            UserControls.UctlInputValuePanel.SIPrefixesEnum.Non;
                        break;
                }
            }
            else
            {
                // With any conversion active, values come from the unprefixed table, so no prefix
                // is applied.
                ValueSIPrefixes = UserControls.UctlInputValuePanel.SIPrefixesEnum.Non;
            }
        }

        /// <summary>
        /// Reads the acceleration table at the InputRange index and returns it as a symmetric pair,
        /// e.g. PM316 gives (316, -316).
        /// </summary>
        public override (float Max, float Min) GetMeasurableRangeValeu()
        {
            float value = InputRange_Value[(int)InputRange];
            return (value, -value);
        }

        /// <summary>
        /// Uses the acceleration unit split at index 12: m/s² below it and km/s² from it on, the
        /// same for both ends.
        /// </summary>
        public override (string Max, string Min) GetMeasurableRangeUnit()
        {
            string unit = (int)InputRange < 12 ? "m/s²" : "km/s²";
            return (unit, unit);
        }
    }
}
