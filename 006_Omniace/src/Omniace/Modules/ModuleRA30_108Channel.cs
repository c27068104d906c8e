/*
 * Models one channel of the RA30_108 module. It reads the channel's settings from a GBM sample
 * block, keeps them in change-notifying properties, and turns the selected input mode and range
 * into display limits, range values, units and SI prefixes. UpdateChParameterFromGBM is the entry
 * point from device data, and its assignments go through the property setters. The setters for
 * InputMode, InputVolt and each input range re-run InitViewMaxViewMin and
 * UpdateConversionScaleOffset, and all but InputVolt also re-run UpdateBaseUnitText. The range,
 * measurable-range and threshold methods switch on InputMode and index static tables by enum
 * ordinal, so each table must stay aligned with its enum. UpdateView hands the inherited Max and
 * Min set here to UpdateAnalogChView.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using UwpGBM;
using Omniace.Models;
using Omniace.UserControls;
using System.Runtime.CompilerServices;
using MathNet.Numerics.Distributions;
using GBMStructure = Omniace.Modules.ModuleRA30_108.Constant.GBMStructure;

namespace Omniace.Modules
{
    /// <summary>
    /// Settings and range logic for one channel. The input mode decides which range property, table
    /// and unit apply; range properties of other modes are kept but not read by the range
    /// calculations while their mode is inactive.
    /// </summary>
    public class ModuleRA30_108Channel : Channel
    {
        /// <summary>Channel.Type of this module's channels (the search side menu switches on it).</summary>
        public const int CompareChType = 8;
        /// <summary>
        /// Runs no setup: unlike the numbered constructor it creates no ConversionSetting and sets
        /// no unit, Max or Min.
        /// </summary>
        public ModuleRA30_108Channel()
        {
        }
        /// <summary>
        /// Component of channel
        /// </summary>
        public ModuleRA30_108Channel(int no, int byteWidht, int type, int slotNo) : base(no, byteWidht, type, slotNo)
        {
            // Values start in volts, and ChNoForView is one-based, so channel 0 is shown as "1".
            UnitText = "V";
            ChNoForView = (no + 1).ToString();
            // View-related
            InitViewMaxViewMin();

            // Unit-related
            ConversionSetting = new ModuleRA30_108ConversionSetting(this, UnitText);
            // UpdateBaseUnitText writes into ConversionSetting, so these calls must follow its
            // creation; with InputMode still at its default AD (0), the base unit becomes "V".
            UpdateConversionScaleOffset();
            UpdateBaseUnitText();
        }

        /// <summary>
        /// Update the status of channel from the GBM
        /// </summary>
        public override void UpdateChParameterFromGBM<T>(GBMSampleDataArray<T> gBMSampleData, int slotNo)
        {
            // Each slot's parameters occupy a block of iNumberChannelElements values, so with 40
            // elements per slot, slot 2 starts at index 80; every read below adds this offset.
            var slotOffset = gBMSampleData.iNumberChannelElements * slotNo;
            //チャンネル設定
            Active = (((int)(object)gBMSampleData.dVal[GBMStructure.ChannelActive + slotOffset]) & (1 << No)) != 0;
            // ChannelActive holds one bit per channel at bit No, so channel 3 tests mask 8.
            // Per-channel settings are stored once per chip, and chip = No % 2 picks the entry, so
            // channel 3 reads index 1 of each GBMStructure array.
            int chip = No % 2;
            // The casts go through object and therefore unbox; they succeed only when T is int,
            // which an int-based enum can also unbox from, so this method expects integer sample
            // data.
            InputVolt = (InputVoltEnum)(object)gBMSampleData.dVal[GBMStructure.InputVolt[chip] + slotOffset];
            Input = (InputEnum)(object)gBMSampleData.dVal[GBMStructure.Input[chip] + slotOffset];
            LowpassFilter = (LowpassFilterEnum)(object)gBMSampleData.dVal[GBMStructure.LowpassFilter[chip] + slotOffset];
            ChatteringRemoval = (int)(object)gBMSampleData.dVal[GBMStructure.ChatteringRemoval[chip] + slotOffset];
            InputRange_Period = (InputRangeEnum_Period)(object)gBMSampleData.dVal[GBMStructure.InputRange_Period[chip] + slotOffset];
            InputRange_Frequency = (InputRangeEnum_Frequency)(object)gBMSampleData.dVal[GBMStructure.InputRange_Frequency[chip] + slotOffset];
            InputRange_RotationSpeed = (InputRangeEnum_RotationSpeed)(object)gBMSampleData.dVal[GBMStructure.InputRange_RotationSpeed[chip] + slotOffset];
            InputRange_PulseWidth = (InputRangeEnum_PulseWidth)(object)gBMSampleData.dVal[GBMStructure.InputRange_PulseWidth[chip] + slotOffset];
            InputRange_DutyRatio = (InputRangeEnum_DutyRatio)(object)gBMSampleData.dVal[GBMStructure.InputRange_DutyRatio[chip] + slotOffset];
            InputRange_PowerFrequency = (InputRangeEnum_PowerFrequency)(object)gBMSampleData.dVal[GBMStructure.InputRange_PowerFrequency[chip] + slotOffset];
            // The frequency-deviation range is not read from the block but fixed to PM50percent,
            // the only member of its enum.
            InputRange_FrequencyDeviation = InputRangeEnum_FrequencyDeviation.PM50percent;
            InputRange_PulseIntegration = (InputRangeEnum_PulseIntegration)(object)gBMSampleData.dVal[GBMStructure.InputRange_PulseIntegration[chip] + slotOffset];
            PulsePerRevolution = (int)(object)gBMSampleData.dVal[GBMStructure.PulsePerRevolution[chip] + slotOffset];
            Polarity_PulseWidth = (PulsePolarityEnum)(object)gBMSampleData.dVal[GBMStructure.Polarity_PulseWidth[chip] + slotOffset];
            Polarity_DutyRatio = (PulsePolarityEnum)(object)gBMSampleData.dVal[GBMStructure.Polarity_DutyRatio[chip] + slotOffset];
            Polarity_PulseCount = (PulsePolarityEnum)(object)gBMSampleData.dVal[GBMStructure.Polarity_PulseCount[chip] + slotOffset];
            Polarity_PulseIntegration = (PulsePolarityEnum)(object)gBMSampleData.dVal[GBMStructure.Polarity_PulseIntegration[chip] + slotOffset];
            AutoReset = (AutoResetEnum)(object)gBMSampleData.dVal[GBMStructure.AutoReset[chip] + slotOffset];
            Smoothing = (AveragingEnum)(object)gBMSampleData.dVal[GBMStructure.Smoothing[chip] + slotOffset];
            NumberOfSmoothing = (int)(object)gBMSampleData.dVal[GBMStructure.NumberOfSmoothing[chip] + slotOffset];
            PulseAverages = (AveragingEnum)(object)gBMSampleData.dVal[GBMStructure.PulseAverages[chip] + slotOffset];
            NumberOfPulseAverages = (int)(object)gBMSampleData.dVal[GBMStructure.NumberOfPulseAverages[chip] + slotOffset];
            Threshold = (int)(object)gBMSampleData.dVal[GBMStructure.Threshold[chip] + slotOffset];
            Hysteresis = (int)(object)gBMSampleData.dVal[GBMStructure.Hysteresis[chip] + slotOffset];
            // Channels 0 and 1 read InputMode1 and every higher channel reads InputMode2, still
            // indexed by chip: channel 2 reads InputMode2[0] and channel 3 reads InputMode2[1].
            if (No / 2 == 0)
            {
                // InputMode is assigned after all the ranges, so when the mode changes, its setter
                // recalculates limits and units with the new ranges already in place.
                InputMode = (InputModeEnum)(object)gBMSampleData.dVal[GBMStructure.InputMode1[chip] + slotOffset];
            }
            else
            {
                InputMode = (InputModeEnum)(object)gBMSampleData.dVal[GBMStructure.InputMode2[chip] + slotOffset];
            }
            GateTime = (GateTimeEnum)(object)gBMSampleData.dVal[GBMStructure.GateTime[chip] + slotOffset];
            // The center frequency is stored in tenths: a raw 600 becomes 60.0.
            CenterFrequency = (int)(object)gBMSampleData.dVal[GBMStructure.CenterFrequency[chip] + slotOffset] / 10.0;
            // Like the deviation range, the pulse-count range is fixed to its only member,
            // PM40000.
            InputRange_PulseCount = InputRangeEnum_PulseCount.PM40000;
            // Runs last so the view receives the Max and Min left by the setters above.
            UpdateView();
        }

        /// <summary>
        /// Only Max and Min are passed on; ViewMax and ViewMin are not handed over here.
        /// </summary>
        public override void UpdateView()
        {
            UpdateAnalogChView(Max, Min);
        }

        /// <summary>
        /// Smoothing count, pulse-average count and hysteresis start at 1, not 0, until a GBM read
        /// or the UI sets them.
        /// </summary>
        private int _NumberOfSmoothing = 1;

        private int _NumberOfPulseAverages = 1;

        private int _Hysteresis = 1;

        private int numberOfMovingAverages;

        private AveragingEnum averaging;

        private int numberOfMovingAveragesUI;
        /// <summary>
        /// The six public range accessors differ only in the conversion type they pass down. They
        /// pass the current ConversionSetting type, None for the original SI-prefixed value, or
        /// Correnction, which is not None and so selects the non-SI-prefix tables in modes that
        /// have them.
        /// </summary>
        public override float GetInputRangeValueMax()
        {
            return GetInputRangeValue(ConversionSetting.ConversionType);
        }
        public override float GetInputRangeValueMin()
        {
            return GetInputRangeValue(ConversionSetting.ConversionType, true);
        }
        public override float GetOriginalInputRangeValueMax()
        {
            return GetInputRangeValue(ConversionSetting.ConversionTypeEnum.None);
        }
        public override float GetOriginalInputRangeValueMin()
        {
            return GetInputRangeValue(ConversionSetting.ConversionTypeEnum.None, true);
        }
        public override float GetNonSIPrefixInputRangeValueMax()
        {
            return GetInputRangeValue(ConversionSetting.ConversionTypeEnum.Correnction);
        }
        public override float GetNonSIPrefixInputRangeValueMin()
        {
            return GetInputRangeValue(ConversionSetting.ConversionTypeEnum.Correnction, true);
        }
        /// <summary>
        /// Shortcut that returns the top of the range.
        /// </summary>
        private float GetInputRangeValue(ConversionSetting.ConversionTypeEnum conversionType)
        {
            return GetInputRangeValue(conversionType, false);
        }

        /// <summary>
        /// Returns the top (isMin false) or bottom (isMin true) of the current mode's range. Where
        /// a mode has two tables, None takes the SI-prefixed value and any other conversion type
        /// takes the plain-unit value: Period PM5ms (index 2) gives 5 with None and 0.005
        /// otherwise. An InputMode value outside the listed cases returns 0.
        /// </summary>
        private float GetInputRangeValue(ConversionSetting.ConversionTypeEnum conversionType, bool isMin)
        {
            float rangeValue = 0;
            switch (InputMode)
            {
                case InputModeEnum.AD:
                    // AD ranges are symmetric: PM10V (index 5) gives +10 and −10.
                    rangeValue = InputVoltValue[(int)InputVolt];
                    if (isMin)
                    {
                        rangeValue *= -1;
                    }
                    break;
                case InputModeEnum.Period:
                    // Period, pulse width, frequency, rotation speed, pulse count and pulse
                    // integration all start at 0; only their maximum comes from the tables.
                    if (isMin)
                    {
                        rangeValue = 0;
                    }
                    else
                    {
                        rangeValue = (conversionType == ConversionSetting.ConversionTypeEnum.None) ? InputRange_Priod_Value[(int)InputRange_Period] : InputRange_Priod_NonSIPrefixValue[(int)InputRange_Period];
                    }
                    break;
                case InputModeEnum.PulseWidth:
                    if (isMin)
                    {
                        rangeValue = 0;
                    }
                    else
                    {
                        rangeValue = (conversionType == ConversionSetting.ConversionTypeEnum.None) ? InputRange_PulseWidth_Value[(int)InputRange_PulseWidth] : InputRange_PulseWidth_NonSIPrefixValue[(int)InputRange_PulseWidth];
                    }
                    break;
                case InputModeEnum.Frequency:
                    if (isMin)
                    {
                        rangeValue = 0;
                    }
                    else
                    {
                        rangeValue = (conversionType == ConversionSetting.ConversionTypeEnum.None) ? InputRange_Frequency_Value[(int)InputRange_Frequency] : InputRange_Frequency_NonSIPrefixValue[(int)InputRange_Frequency];
                    }
                    break;
                case InputModeEnum.RotationSpeed:
                    if (isMin)
                    {
                        rangeValue = 0;
                    }
                    else
                    {
                        rangeValue = (conversionType == ConversionSetting.ConversionTypeEnum.None) ? InputRange_RotationSpeed_Value[(int)InputRange_RotationSpeed] : InputRange_RotationSpeed_NonSIPrefixValue[(int)InputRange_RotationSpeed];
                    }
                    break;
                case InputModeEnum.DutyRatio:
                    if (isMin)
                    {
                        rangeValue = 0;
                    }
                    else
                    {
                        // Duty ratio is a percentage, so it spans 0 to 100 whatever the range or
                        // conversion type.
                        rangeValue = 100;
                    }
                    break;
                case InputModeEnum.PowerFrequency:
                    // The power-frequency table stores a (max, min) pair per range, and
                    // Convert.ToInt32(isMin) adds 1 to select the min. PM60Hz (1) reads index 2,
                    // giving 80 for the max, and index 3, giving 40 for the min.
                    rangeValue = InputRange_PowerFrequency_Value[(int)InputRange_PowerFrequency * 2 + Convert.ToInt32(isMin)];
                    break;
                case InputModeEnum.FrequencyDeviation:
                    // Deviation is symmetric in percent; the fixed PM50percent range gives +50 and
                    // −50.
                    rangeValue = InputRange_FrequencyDeviation_Value[(int)InputRange_FrequencyDeviation];
                    if (isMin)
                    {
                        rangeValue *= -1;
                    }
                    break;
                case InputModeEnum.PulseCount:
                    if (isMin)
                    {
                        rangeValue = 0;
                    }
                    else
                    {
                        // With the fixed PM40000 range, both tables give 40000.
                        rangeValue = (conversionType == ConversionSetting.ConversionTypeEnum.None) ? InputRange_PulseCount_Value[(int)InputRange_PulseCount] : InputRange_PulseCount_NonSIPrefixValue[(int)InputRange_PulseCount];
                    }
                    break;
                case InputModeEnum.PulseIntegration:
                    if (isMin)
                    {
                        rangeValue = 0;
                    }
                    else
                    {
                        // PM1000k (index 4) gives 1 with None, read as millions, and 1000000
                        // otherwise.
                        rangeValue = (conversionType == ConversionSetting.ConversionTypeEnum.None) ? InputRange_PulseIntegration_Value[(int)InputRange_PulseIntegration] : InputRange_PulseIntegration_NonSIPrefixValue[(int)InputRange_PulseIntegration];
                    }
                    break;
                default:
                    break;
            }
            return rangeValue;
        }

        /// <summary>
        /// The result depends only on InputMode, so a range change leaves these limits unchanged.
        /// Pulse count and pulse integration lower the top limit, while the bottom stays at −32000
        /// for every mode.
        /// </summary>
        protected override void InitViewMaxViewMin()
        {
            switch (InputMode)
            {
                case InputModeEnum.PulseCount:
                    Max = 8000;
                    Min = -32000;
                    ViewMax = 8000;
                    ViewMin = -32000;
                    break;
                case InputModeEnum.PulseIntegration:
                    Max = 18000;
                    Min = -32000;
                    ViewMax = 18000;
                    ViewMin = -32000;
                    break;
                default:
                    Max = 32000;
                    Min = -32000;
                    ViewMax = 32000;
                    ViewMin = -32000;
                    break;
            }
        }

        /// <summary>
        /// Clamps a user-entered view limit to bounds 100 times those set by InitViewMaxViewMin for
        /// the same mode. In PulseCount mode 900000 becomes 800000 and −4000000 becomes −3200000;
        /// values inside the bounds are returned unchanged.
        /// </summary>
        protected override decimal InputRestrictionsViewMaxViewMin(decimal value)
        {
            int viewMin = -3200000;
            int viewMax = 3200000;
            switch (InputMode)
            {
                case InputModeEnum.PulseCount:
                    viewMin = -3200000;
                    viewMax = 800000;
                    break;
                case InputModeEnum.PulseIntegration:
                    viewMin = -3200000;
                    viewMax = 1800000;
                    break;
                default:
                    break;
            }

            if (value < viewMin)
            {
                return viewMin;
            }
            else if (value > viewMax)
            {
                return viewMax;
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// Picks the unit that matches the SI-prefixed table values for the current mode and range,
        /// and resets the unit list's default. UpdateUnitText then runs even for a mode no case
        /// matches.
        /// </summary>
        private void UpdateBaseUnitText()
        {
            switch (InputMode)
            {
                // AD sets the base unit and the list default to volts but leaves DefaultUnitText
                // as it was.
                case InputModeEnum.AD:
                    ConversionSetting.BaseUnitText = "V";
                    ConversionSetting.ChangeDefaultUnitOfUnitList("V");
                    break;
                case InputModeEnum.Period:
                    // Ranges below 1 s are tabulated in milliseconds: PM500ms (8) gives "ms" with
                    // table value 500, and PM1s (9) gives "s" with value 1.
                    ConversionSetting.BaseUnitText = (InputRange_Period < InputRangeEnum_Period.PM1s) ? "ms" : "s";
                    ConversionSetting.DefaultUnitText = "s";
                    ConversionSetting.ChangeDefaultUnitOfUnitList("s");
                    break;
                case InputModeEnum.PulseWidth:
                    ConversionSetting.BaseUnitText = (InputRange_PulseWidth < InputRangeEnum_PulseWidth.PM1s) ? "ms" : "s";
                    ConversionSetting.DefaultUnitText = "s";
                    ConversionSetting.ChangeDefaultUnitOfUnitList("s");
                    break;
                case InputModeEnum.Frequency:
                    // PM1kHz (8) is the first range whose table value (1) is in kHz.
                    ConversionSetting.BaseUnitText = (InputRange_Frequency < InputRangeEnum_Frequency.PM1kHz) ? "Hz" : "kHz";
                    ConversionSetting.DefaultUnitText = "Hz";
                    ConversionSetting.ChangeDefaultUnitOfUnitList("Hz");
                    break;
                case InputModeEnum.RotationSpeed:
                    // Table values switch to krpm at PM100krpm (12), where the value drops from
                    // 50000 to 100.
                    ConversionSetting.BaseUnitText = (InputRange_RotationSpeed < InputRangeEnum_RotationSpeed.PM100krpm) ? "rpm" : "krpm";
                    ConversionSetting.DefaultUnitText = "rpm";
                    ConversionSetting.ChangeDefaultUnitOfUnitList("rpm");
                    break;
                case InputModeEnum.DutyRatio:
                case InputModeEnum.FrequencyDeviation:
                    ConversionSetting.BaseUnitText = "%";
                    ConversionSetting.DefaultUnitText = "%";
                    ConversionSetting.ChangeDefaultUnitOfUnitList("%");
                    break;
                case InputModeEnum.PowerFrequency:
                    ConversionSetting.BaseUnitText = "Hz";
                    ConversionSetting.DefaultUnitText = "Hz";
                    ConversionSetting.ChangeDefaultUnitOfUnitList("Hz");
                    break;
                case InputModeEnum.PulseIntegration:
                    // Pulse integration counts are unitless but scaled: below PM1000k the table is
                    // in thousands ("k"), and from PM1000k on it is in millions ("M"). The default
                    // unit text is empty.
                    ConversionSetting.BaseUnitText = (InputRange_PulseIntegration < InputRangeEnum_PulseIntegration.PM1000k) ? "k" : "M";
                    ConversionSetting.DefaultUnitText = "";
                    ConversionSetting.ChangeDefaultUnitOfUnitList("");
                    break;
                case InputModeEnum.PulseCount:
                    // Pulse count has neither a unit nor a prefix.
                    ConversionSetting.BaseUnitText = "";
                    ConversionSetting.DefaultUnitText = "";
                    ConversionSetting.ChangeDefaultUnitOfUnitList("");
                    break;
                default:
                    break;
            }
            UpdateUnitText();
        }

        /// <summary>
        /// Sets the prefix used by the value panel, mirroring the unit choice in
        /// UpdateBaseUnitText. It does nothing while ConversionSetting is null. Any active
        /// conversion forces no prefix, because the non-SI-prefix tables used then are in plain
        /// units.
        /// </summary>
        protected override void UpdateValueSIPrefixes()
        {
            if (ConversionSetting == null)
            {
                return;
            }
            if (ConversionSetting.ConversionType == ConversionSetting.ConversionTypeEnum.None)
            {
                switch (InputMode)
                {
                    case InputModeEnum.AD:
                        ValueSIPrefixes = UctlInputValuePanel.SIPrefixesEnum.Non;
                        break;
                    case InputModeEnum.Period:
                        // PM500ms and below are tabulated in ms, hence the milli prefix.
                        ValueSIPrefixes = (InputRange_Period < InputRangeEnum_Period.PM1s) ? UctlInputValuePanel.SIPrefixesEnum.m : UctlInputValuePanel.SIPrefixesEnum.Non;
                        break;
                    case InputModeEnum.Frequency:
                        ValueSIPrefixes = (InputRange_Frequency < InputRangeEnum_Frequency.PM1kHz) ? UctlInputValuePanel.SIPrefixesEnum.Non : UctlInputValuePanel.SIPrefixesEnum.k;
                        break;
                    case InputModeEnum.RotationSpeed:
                        ValueSIPrefixes = (InputRange_RotationSpeed < InputRangeEnum_RotationSpeed.PM100krpm) ? UctlInputValuePanel.SIPrefixesEnum.Non : UctlInputValuePanel.SIPrefixesEnum.k;
                        break;
                    case InputModeEnum.PulseWidth:
                        ValueSIPrefixes = (InputRange_PulseWidth < InputRangeEnum_PulseWidth.PM1s) ? UctlInputValuePanel.SIPrefixesEnum.m : UctlInputValuePanel.SIPrefixesEnum.Non;
                        break;
                    // These modes are tabulated without a prefix.
                    case InputModeEnum.DutyRatio:
                    case InputModeEnum.PowerFrequency:
                    case InputModeEnum.FrequencyDeviation:
                    case InputModeEnum.PulseCount:
                        ValueSIPrefixes = UctlInputValuePanel.SIPrefixesEnum.Non;
                        break;
                    case InputModeEnum.PulseIntegration:
                        // Thousands below PM1000k, millions from it, as in UpdateBaseUnitText.
                        ValueSIPrefixes = (InputRange_PulseIntegration < InputRangeEnum_PulseIntegration.PM1000k) ? UctlInputValuePanel.SIPrefixesEnum.k : UctlInputValuePanel.SIPrefixesEnum.M;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                ValueSIPrefixes = UctlInputValuePanel.SIPrefixesEnum.Non;
            }
        }

        private InputVoltEnum _InputVolt;
        /// <summary>
        /// Voltage range for AD mode. A change recalculates limits and conversion scale/offset but
        /// not the unit text, which stays volts.
        /// </summary>
        public InputVoltEnum InputVolt
        {
            get { return _InputVolt; }
            set
            {
                if (_InputVolt != value)
                {
                    _InputVolt = value;
                    InitViewMaxViewMin();
                    UpdateConversionScaleOffset();
                    RaisePropertyChanged();
                }
            }
        }
        private InputEnum _Input;
        public InputEnum Input
        {
            get { return _Input; }
            set { SetProperty(ref _Input, value); }
        }
        private LowpassFilterEnum _LowpassFilter;
        public LowpassFilterEnum LowpassFilter
        {
            get { return _LowpassFilter; }
            set { SetProperty(ref _LowpassFilter, value); }
        }
        private int _ChatteringRemoval;
        public int ChatteringRemoval
        {
            get { return _ChatteringRemoval; }
            set { SetProperty(ref _ChatteringRemoval, value); }
        }
        private InputRangeEnum_Period _InputRange_Period;
        /// <summary>
        /// This setter and each input-range setter below do the same work as the InputMode setter.
        /// They act only on an actual change, so repeated GBM reads of an unchanged value raise no
        /// notification and trigger no recalculation.
        /// </summary>
        public InputRangeEnum_Period InputRange_Period
        {
            get { return _InputRange_Period; }
            set
            {
                if (_InputRange_Period != value)
                {
                    _InputRange_Period = value;
                    InitViewMaxViewMin();
                    UpdateConversionScaleOffset();
                    UpdateBaseUnitText();
                    RaisePropertyChanged();
                }
            }
        }

        private InputRangeEnum_Frequency _InputRange_Frequency;
        public InputRangeEnum_Frequency InputRange_Frequency
        {
            get { return _InputRange_Frequency; }
            set
            {
                if (_InputRange_Frequency != value)
                {
                    _InputRange_Frequency = value;
                    InitViewMaxViewMin();
                    UpdateConversionScaleOffset();
                    UpdateBaseUnitText();
                    RaisePropertyChanged();
                }
            }
        }
        private InputRangeEnum_RotationSpeed _InputRange_RotationSpeed;
        public InputRangeEnum_RotationSpeed InputRange_RotationSpeed
        {
            get { return _InputRange_RotationSpeed; }
            set
            {
                if (_InputRange_RotationSpeed != value)
                {
                    _InputRange_RotationSpeed = value;
                    InitViewMaxViewMin();
                    UpdateConversionScaleOffset();
                    UpdateBaseUnitText();
                    RaisePropertyChanged();
                }
            }
        }
        private InputRangeEnum_PulseWidth _InputRange_PulseWidth;
        public InputRangeEnum_PulseWidth InputRange_PulseWidth
        {
            get { return _InputRange_PulseWidth; }
            set
            {
                if (_InputRange_PulseWidth != value)
                {
                    _InputRange_PulseWidth = value;
                    InitViewMaxViewMin();
                    UpdateConversionScaleOffset();
                    UpdateBaseUnitText();
                    RaisePropertyChanged();
                }
            }
        }
        private InputRangeEnum_DutyRatio _InputRange_DutyRatio;
        public InputRangeEnum_DutyRatio InputRange_DutyRatio
        {
            get { return _InputRange_DutyRatio; }
            set
            {
                if (_InputRange_DutyRatio != value)
                {
                    _InputRange_DutyRatio = value;
                    InitViewMaxViewMin();
                    UpdateConversionScaleOffset();
                    UpdateBaseUnitText();
                    RaisePropertyChanged();
                }
            }
        }
        private InputRangeEnum_PowerFrequency _InputRange_PowerFrequency;
        public InputRangeEnum_PowerFrequency InputRange_PowerFrequency
        {
            get { return _InputRange_PowerFrequency; }
            set
            {
                if (_InputRange_PowerFrequency != value)
                {
                    _InputRange_PowerFrequency = value;
                    InitViewMaxViewMin();
                    UpdateConversionScaleOffset();
                    UpdateBaseUnitText();
                    RaisePropertyChanged();
                }
            }
        }
        private InputRangeEnum_FrequencyDeviation _InputRange_FrequencyDeviation;
        public InputRangeEnum_FrequencyDeviation InputRange_FrequencyDeviation
        {
            get { return _InputRange_FrequencyDeviation; }
            set
            {
                if (_InputRange_FrequencyDeviation != value)
                {
                    _InputRange_FrequencyDeviation = value;
                    InitViewMaxViewMin();
                    UpdateConversionScaleOffset();
                    UpdateBaseUnitText();
                    RaisePropertyChanged();
                }
            }
        }
        private InputRangeEnum_PulseCount _InputRange_PulseCount;
        public InputRangeEnum_PulseCount InputRange_PulseCount
        {
            get { return _InputRange_PulseCount; }
            set
            {
                if (_InputRange_PulseCount != value)
                {
                    _InputRange_PulseCount = value;
                    InitViewMaxViewMin();
                    UpdateConversionScaleOffset();
                    UpdateBaseUnitText();
                    RaisePropertyChanged();
                }
            }
        }
        private InputRangeEnum_PulseIntegration _InputRange_PulseIntegration;
        public InputRangeEnum_PulseIntegration InputRange_PulseIntegration
        {
            get { return _InputRange_PulseIntegration; }
            set
            {
                if (_InputRange_PulseIntegration != value)
                {
                    _InputRange_PulseIntegration = value;
                    InitViewMaxViewMin();
                    UpdateConversionScaleOffset();
                    UpdateBaseUnitText();
                    RaisePropertyChanged();
                }
            }
        }
        private int _PulsePerRevolution;
        public int PulsePerRevolution
        {
            get { return _PulsePerRevolution; }
            set { SetProperty(ref _PulsePerRevolution, value); }
        }
        private PulsePolarityEnum _Polarity_PulseWidth;
        public PulsePolarityEnum Polarity_PulseWidth
        {
            get { return _Polarity_PulseWidth; }
            set { SetProperty(ref _Polarity_PulseWidth, value); }
        }

        private PulsePolarityEnum _Polarity_DutyRatio;
        public PulsePolarityEnum Polarity_DutyRatio
        {
            get { return _Polarity_DutyRatio; }
            set { SetProperty(ref _Polarity_DutyRatio, value); }
        }

        private PulsePolarityEnum _Polarity_PulseCount;
        public PulsePolarityEnum Polarity_PulseCount
        {
            get { return _Polarity_PulseCount; }
            set { SetProperty(ref _Polarity_PulseCount, value); }
        }

        private PulsePolarityEnum _Polarity_PulseIntegration;
        public PulsePolarityEnum Polarity_PulseIntegration
        {
            get { return _Polarity_PulseIntegration; }
            set { SetProperty(ref _Polarity_PulseIntegration, value); }
        }
        private AutoResetEnum _AutoReset;
        public AutoResetEnum AutoReset
        {
            get { return _AutoReset; }
            set { SetProperty(ref _AutoReset, value); }
        }
        private AveragingEnum _Smoothing;
        public AveragingEnum Smoothing
        {
            get { return _Smoothing; }
            set { SetProperty(ref _Smoothing, value); }
        }

        public int NumberOfSmoothing
        {
            get { return _NumberOfSmoothing; }
            set { SetProperty(ref _NumberOfSmoothing, value); }
        }

        private AveragingEnum _PulseAverages;
        public AveragingEnum PulseAverages
        {
            get { return _PulseAverages; }
            set { SetProperty(ref _PulseAverages, value); }
        }
        public int NumberOfPulseAverages
        {
            get { return _NumberOfPulseAverages; }
            set { SetProperty(ref _NumberOfPulseAverages, value); }
        }
        private int _Threshold;
        /// <summary>
        /// GetThreshold treats this value as a percent of Max.
        /// </summary>
        public int Threshold
        {
            get { return _Threshold; }
            set { SetProperty(ref _Threshold, value); }
        }
        public int Hysteresis
        {
            get { return _Hysteresis; }
            set { SetProperty(ref _Hysteresis, value); }
        }
        private InputModeEnum _InputMode;
        /// <summary>
        /// Nearly every calculation here switches on this value. On a change, the setter reloads
        /// view limits, conversion scale/offset and units in that order, then notifies.
        /// </summary>
        public InputModeEnum InputMode
        {
            get { return _InputMode; }
            set
            {
                if (_InputMode != value)
                {
                    _InputMode = value;
                    InitViewMaxViewMin();
                    UpdateConversionScaleOffset();
                    UpdateBaseUnitText();
                    RaisePropertyChanged();
                }
            }
        }

        private GateTimeEnum _GateTime;
        /// <summary>
        /// Used only in PulseCount mode, where it selects the measurable range and its units.
        /// </summary>
        public GateTimeEnum GateTime
        {
            get { return _GateTime; }
            set { SetProperty(ref _GateTime, value); }
        }
        private double _CenterFrequency;
        /// <summary>
        /// In FrequencyDeviation mode the measurable range is built around this value and reported
        /// in Hz.
        /// </summary>
        public double CenterFrequency
        {
            get { return _CenterFrequency; }
            set { SetProperty(ref _CenterFrequency, value); }
        }

        /// <summary>
        /// Returns the (upper, lower) measurable value for the current mode; GetMeasurableRangeUnit
        /// returns the matching units in the same order. AD, Frequency, RotationSpeed and
        /// PowerFrequency fall back to the base result.
        /// </summary>
        public override System.ValueTuple<float, float> GetMeasurableRangeValeu()
        {
            switch (InputMode)
            {
                case InputModeEnum.Period:
                    // Period PM1ms gives (1, 5) in (ms, μs); PM2s gives (2, 1) in (s, ms).
                    return (GetOriginalInputRangeValueMax(), InputRange_Priod_ValueMin[(int)InputRange_Period]);
                case InputModeEnum.PulseWidth:
                    return (GetOriginalInputRangeValueMax(), InputRange_PulseWidth_ValueMin[(int)InputRange_PulseWidth]);
                case InputModeEnum.DutyRatio:
                    // Duty ratio PM10ms (2) gives (2, 100). The max unit becomes kHz from PM10ms
                    // on and the min unit from PM1ms on, so this reads 2 kHz down to 100 Hz.
                    return (InputRange_DutyRatio_HzValueMax[(int)InputRange_DutyRatio], InputRange_DutyRatio_HzValueMin[(int)InputRange_DutyRatio]);
                case InputModeEnum.FrequencyDeviation:
                    // A 60 Hz center with the 50 % range gives a deviation of 30, so the span is
                    // (90, 30) Hz.
                    double deviationAmount = CenterFrequency * InputRange_FrequencyDeviation_Value[(int)InputRange_FrequencyDeviation] / 100;
                    return (((float)(CenterFrequency + deviationAmount)), ((float)(CenterFrequency - deviationAmount)));
                case InputModeEnum.PulseIntegration:
                    // Pulse integration has a fixed span, reported as 200 kHz down to 5 mHz.
                    return (200, 5);
                case InputModeEnum.PulseCount:
                    // GateTime PM200ms (0) gives 200 kHz down to 5 Hz; PM60s (8) gives 666.6 Hz
                    // down to 16.6 mHz.
                    return (GateTime_HzValueMax[(int)GateTime], GateTime_HzValueMin[(int)GateTime]);
                default:
                    return base.GetMeasurableRangeValeu();
            }
        }
        public override (string, string) GetMeasurableRangeUnit()
        {
            switch (InputMode)
            {
                case InputModeEnum.Period:
                    return (ConversionSetting.BaseUnitText, InputRange_Period < InputRangeEnum_Period.PM2s ? "μs" : "ms");
                case InputModeEnum.PulseWidth:
                    return (ConversionSetting.BaseUnitText, InputRange_PulseWidth < InputRangeEnum_PulseWidth.PM2s ? "μs" : "ms");
                case InputModeEnum.DutyRatio:
                    return (InputRange_DutyRatio < InputRangeEnum_DutyRatio.PM10ms ? "Hz" : "kHz" , InputRange_DutyRatio < InputRangeEnum_DutyRatio.PM1ms ? "Hz" : "kHz");
                case InputModeEnum.FrequencyDeviation:
                    return ("Hz", "Hz");
                case InputModeEnum.PulseIntegration:
                    return ("kHz", "mHz");
                case InputModeEnum.PulseCount:
                    return (GateTime < GateTimeEnum.PM60s ? "kHz" : "Hz", GateTime < GateTimeEnum.PM2s ? "Hz" : "mHz");
                default:
                    return base.GetMeasurableRangeUnit();
            }
        }

        /// <summary>
        /// Pulse count and pulse integration use the module's own fine adjustment step; other modes
        /// keep the base step.
        /// </summary>
        public override int GetAdCountValueFineAdjustment()
        {
            switch (InputMode)
            {
                case InputModeEnum.PulseCount:
                case InputModeEnum.PulseIntegration:
                    return Constant.AdCountValueFineAdjustment_108PulseCntInteg;
                default:
                    return base.GetAdCountValueFineAdjustment();
            }
        }
        /// <summary>
        /// The same split as the fine step, for the coarse step.
        /// </summary>
        public override int GetAdCountValueCoarseAdjustment()
        {
            switch (InputMode)
            {
                case InputModeEnum.PulseCount:
                case InputModeEnum.PulseIntegration:
                    return Constant.AdCountValueCoarseAdjustment_108PulseCntInteg;
                default:
                    return base.GetAdCountValueCoarseAdjustment();
            }
        }

        /// <summary>
        /// Uses the conversion type currently selected in ConversionSetting.
        /// </summary>
        public double GetThreshold()
        {
            return GetThreshold(ConversionSetting.ConversionType);
        }
        /// <summary>
        /// Converts the percent Threshold onto Max's converted scale: with Max 32000, scale 1,
        /// offset 0 and Threshold 25, the result is 8000. The arithmetic is done in decimal and
        /// cast to double only at the end.
        /// </summary>
        public double GetThreshold(ConversionSetting.ConversionTypeEnum conversionType)
        {
            return (double)((decimal)Max * (decimal)ConversionSetting.GetScale(conversionType) * Threshold / 100 + (decimal)ConversionSetting.GetOffset(conversionType));
        }

        #region Parameters for view operation
        //View上でのプロパティ値の定義に使う値
        //入力値制限は different input range でやるので、ここにはない
        public static int[] InputVoltValue = { 500, 200, 100, 50, 20, 10, 5, 2, 1 };
        /// <summary>
        /// Every table is indexed by the ordinal of its enum, so adding or reordering an enum
        /// member needs the same change here. Period values at indices 0–8 are in ms and at 9–15 in
        /// s; the non-SI-prefix table gives all of them in seconds.
        /// </summary>
        static int[] InputRange_Priod_Value = { 1, 2, 5, 10, 20, 50, 100, 200, 500, 1, 2, 5, 10, 20, 50, 100 };
        static float[] InputRange_Priod_NonSIPrefixValue = { 0.001f, 0.002f, 0.005f, 0.01f, 0.02f, 0.05f, 0.1f, 0.2f, 0.5f, 1, 2, 5, 10, 20, 50, 100 };
        /// <summary>
        /// Lower measurable limits per period range: indices 0–9 are in μs and 10–15 in ms,
        /// matching GetMeasurableRangeUnit.
        /// </summary>
        static float[] InputRange_Priod_ValueMin = { 5, 5, 5, 5, 10, 25, 50, 100, 250, 500, 1, 2.5f, 5, 10, 25, 50 };
        /// <summary>
        /// Frequency values at indices 0–7 are in Hz and at 8–15 in kHz; the non-SI-prefix table is
        /// entirely in Hz.
        /// </summary>
        static int[] InputRange_Frequency_Value = { 2, 5, 10, 20, 50, 100, 200, 500, 1, 2, 5, 10, 20, 50, 100, 200 };
        static int[] InputRange_Frequency_NonSIPrefixValue = { 2, 5, 10, 20, 50, 100, 200, 500, 1000, 2000, 5000, 10000, 20000, 50000, 100000, 200000 };
        /// <summary>
        /// Rotation speed values at indices 0–11 are in rpm and at 12–15 in krpm; the non-SI-prefix
        /// table is entirely in rpm.
        /// </summary>
        static int[] InputRange_RotationSpeed_Value = { 10, 20, 50, 100, 200, 500, 1000, 2000, 5000, 10000, 20000, 50000, 100, 200, 500, 1000 };
        static int[] InputRange_RotationSpeed_NonSIPrefixValue = { 10, 20, 50, 100, 200, 500, 1000, 2000, 5000, 10000, 20000, 50000, 100000, 200000, 500000, 1000000 };
        /// <summary>
        /// Pulse width uses the same ms/s split as period.
        /// </summary>
        static int[] InputRange_PulseWidth_Value = { 1, 2, 5, 10, 20, 50, 100, 200, 500, 1, 2, 5, 10, 20, 50, 100 };
        static float[] InputRange_PulseWidth_NonSIPrefixValue = { 0.001f, 0.002f, 0.005f, 0.01f, 0.02f, 0.05f, 0.1f, 0.2f, 0.5f, 1, 2, 5, 10, 20, 50, 100 };
        /// <summary>
        /// As for period, indices 0–9 of the pulse-width minimums are in μs and 10–15 in ms.
        /// </summary>
        static float[] InputRange_PulseWidth_ValueMin = { 2.5f, 2.5f, 2.5f, 5, 10, 25, 50, 100, 250, 500, 1, 2.5f, 5, 10, 25, 50 };
        /// <summary>
        /// One (max, min) pair in Hz per power-frequency range, read at index range × 2 + isMin.
        /// </summary>
        static int[] InputRange_PowerFrequency_Value = { 70, 30, 80, 40, 440, 360 };
        /// <summary>
        /// Read through InputRange_FrequencyDeviation, which UpdateChParameterFromGBM fixes to
        /// PM50percent, giving index 0 (50).
        /// </summary>
        public static int[] InputRange_FrequencyDeviation_Value = { 50, 10, 20 };
        /// <summary>
        /// Read through InputRange_PulseCount, which UpdateChParameterFromGBM fixes to PM40000, so
        /// index 0 gives 40000 in both tables.
        /// </summary>
        public static int[] InputRange_PulseCount_Value = { 40000, 100, 200, 500, 1000, 2000, 5000, 10, 20, 50 };
        static int[] InputRange_PulseCount_NonSIPrefixValue = { 40000, 100, 200, 500, 1000, 2000, 5000, 10000, 20000, 50000 };
        /// <summary>
        /// Pulse integration values at indices 0–3 are in thousands and at 4–14 in millions. The
        /// non-SI-prefix table holds the full counts; its largest entry, 2000000000, still fits in
        /// an int.
        /// </summary>
        public static int[] InputRange_PulseIntegration_Value = { 50, 100, 200, 500, 1, 2, 5, 10, 20, 50, 100, 200, 500, 1000, 2000 };
        static int[] InputRange_PulseIntegration_NonSIPrefixValue = { 50000, 100000, 200000, 500000, 1000000, 2000000, 5000000, 10000000, 20000000, 50000000, 100000000, 200000000, 500000000, 1000000000, 2000000000 };
        public static int[] InputRange_DutyRatio_HzValueMin = { 1, 10, 100, 1 };
        /// <summary>
        /// Measurable span per duty-ratio range, in the units chosen by GetMeasurableRangeUnit:
        /// maxima of 20 Hz, 200 Hz, 2 kHz and 20 kHz, and minima of 1 Hz, 10 Hz, 100 Hz and 1 kHz.
        /// </summary>
        public static int[] InputRange_DutyRatio_HzValueMax = { 20, 200, 2, 20 };
        /// <summary>
        /// Minima per gate time are in Hz for PM200ms–PM1s (indices 0–2) and in mHz from PM2s on;
        /// maxima are in kHz up to PM30s and in Hz at PM60s.
        /// </summary>
        public static float[] GateTime_HzValueMin = { 5, 2, 1, 500, 200, 100, 50, 33.3f, 16.6f };
        public static float[] GateTime_HzValueMax = { 200, 80, 40, 20, 8, 4, 2, 1.3f, 666.6f };


        static int[] FrepuencyDeviationMin =
        {
            -6400, -12800, -32000
        };
        static int[] FrepuencyDeviationMax =
        {
            6400, 12800, 32000
        };
        static int[] PulseCountMax =
        {
            -32668,
            -32568,
            -32268,
            -31768, 
            -30768,
            -27768,
            -22768,
            -12768,
            17232,  
            67232
        };
        #endregion

        public enum SlopeEnum
        {
            [Description("Positive")]
            Rising = 0,
            [Description("Negative")]
            Faling = 1,
        }
        /// <summary>
        /// Ordinals index InputVoltValue, so PM500V (0) maps to 500.
        /// </summary>
        public enum InputVoltEnum
        {
            [Description("500 V")]
            PM500V = 0,
            [Description("200 V")]
            PM200V = 1,
            [Description("100 V")]
            PM100V = 2,
            [Description("50 V")]
            PM50V = 3,
            [Description("20 V")]
            PM20V = 4,
            [Description("10 V")]
            PM10V = 5,
            [Description("5 V")]
            PM5V = 6,
            [Description("2 V")]
            PM2V = 7,
            [Description("1 V")]
            PM1V = 8
        }
        public enum InputEnum
        {
            [Description("GND")]
            GND = 0,
            [Description("DC")]
            DC = 1,
            [Description("AC")]
            AC = 2
        }
        public enum LowpassFilterEnum
        {
            [Description("LowpassFilterEnum_OFF")]
            OFF = 0,
            [Description("300 Hz")]
            F300Hz = 1,
            [Description("3 kHz")]
            F3kHz = 2,
            [Description("30 kHz")]
            F30kHz
        }


        /// <summary>
        /// Members 0–8 are millisecond ranges and 9–15 second ranges; the comparisons with PM1s and
        /// PM2s elsewhere rely on this ascending order.
        /// </summary>
        public enum InputRangeEnum_Period
        {
            [Description("1 ms")]
            PM1ms = 0,
            [Description("2 ms")]
            PM2ms = 1,
            [Description("5 ms")]
            PM5ms = 2,
            [Description("10 ms")]
            PM10ms = 3,
            [Description("20 ms")]
            PM20ms = 4,
            [Description("50 ms")]
            PM50ms = 5,
            [Description("100 ms")]
            PM100ms = 6,
            [Description("200 ms")]
            PM200ms = 7,
            [Description("500 ms")]
            PM500ms = 8,
            [Description("1 s")]
            PM1s = 9,
            [Description("2 s")]
            PM2s = 10,
            [Description("5 s")]
            PM5s = 11,
            [Description("10 s")]
            PM10s = 12,
            [Description("20 s")]
            PM20s = 13,
            [Description("50 s")]
            PM50s = 14,
            [Description("100 s")]
            PM100s = 15,
        }

        /// <summary>
        /// Ascending order matters: comparisons with PM1kHz separate the Hz ranges from the kHz
        /// ranges.
        /// </summary>
        public enum InputRangeEnum_Frequency
        {
            [Description("2 Hz")]
            PM2Hz = 0,
            [Description("5 Hz")]
            PM5Hz = 1,
            [Description("10 Hz")]
            PM10Hz = 2,
            [Description("20 Hz")]
            PM20Hz = 3,
            [Description("50 Hz")]
            PM50Hz = 4,
            [Description("100 Hz")]
            PM100Hz = 5,
            [Description("200 Hz")]
            PM200Hz = 6,
            [Description("500 Hz")]
            PM500Hz = 7,
            [Description("1 kHz")]
            PM1kHz = 8,
            [Description("2 kHz")]
            PM2kHz = 9,
            [Description("5 kHz")]
            PM5kHz = 10,
            [Description("10 kHz")]
            PM10kHz = 11,
            [Description("20 kHz")]
            PM20kHz = 12,
            [Description("50 kHz")]
            PM50kHz = 13,
            [Description("100 kHz")]
            PM100kHz = 14,
            [Description("200 kHz")]
            PM200kHz = 15,
        }
        /// <summary>
        /// Comparisons with PM100krpm separate rpm from krpm, so the order must stay ascending.
        /// </summary>
        public enum InputRangeEnum_RotationSpeed
        {
            [Description("10 rpm")]
            PM10rpm = 0,
            [Description("20 rpm")]
            PM20rpm = 1,
            [Description("50 rpm")]
            PM50rpm = 2,
            [Description("100 rpm")]
            PM100rpm = 3,
            [Description("200 rpm")]
            PM200rpm = 4,
            [Description("500 rpm")]
            PM500rpm = 5,
            [Description("1000 rpm")]
            PM1000rpm = 6,
            [Description("2000 rpm")]
            PM2000rpm = 7,
            [Description("5000 rpm")]
            PM5000rpm = 8,
            [Description("10000 rpm")]
            PM10krpm = 9,
            [Description("20000 rpm")]
            PM20krpm = 10,
            [Description("50000 rpm")]
            PM50krpm = 11,
            [Description("100 krpm")]
            PM100krpm = 12,
            [Description("200 krpm")]
            PM200krpm = 13,
            [Description("500 krpm")]
            PM500krpm = 14,
            [Description("1000 krpm")]
            PM1000krpm = 15,
        }
        /// <summary>
        /// Ordered like InputRangeEnum_Period and compared against PM1s and PM2s in the same way.
        /// </summary>
        public enum InputRangeEnum_PulseWidth
        {
            [Description("1 ms")]
            PM1ms = 0,
            [Description("2 ms")]
            PM2ms = 1,
            [Description("5 ms")]
            PM5ms = 2,
            [Description("10 ms")]
            PM10ms = 3,
            [Description("20 ms")]
            PM20ms = 4,
            [Description("50 ms")]
            PM50ms = 5,
            [Description("100 ms")]
            PM100ms = 6,
            [Description("200 ms")]
            PM200ms = 7,
            [Description("500 ms")]
            PM500ms = 8,
            [Description("1 s")]
            PM1s = 9,
            [Description("2 s")]
            PM2s = 10,
            [Description("5 s")]
            PM5s = 11,
            [Description("10 s")]
            PM10s = 12,
            [Description("20 s")]
            PM20s = 13,
            [Description("50 s")]
            PM50s = 14,
            [Description("100 s")]
            PM100s = 15,
        }
        /// <summary>
        /// Members are named by period but described by frequency. Ordinals index the duty-ratio Hz
        /// tables, and comparisons with PM10ms and PM1ms choose their units.
        /// </summary>
        public enum InputRangeEnum_DutyRatio
        {
            [Description("100% (20Hz)")]
            PM1000ms = 0,
            [Description("100% (200Hz)")]
            PM100ms = 1,
            [Description("100% (2kHz)")]
            PM10ms = 2,
            [Description("100% (20kHz)")]
            PM1ms = 3,
        }
        /// <summary>
        /// Ordinal × 2 locates the (max, min) pair in InputRange_PowerFrequency_Value.
        /// </summary>
        public enum InputRangeEnum_PowerFrequency
        {
            [Description("50 Hz")]
            PM50Hz = 0,
            [Description("60 Hz")]
            PM60Hz = 1,
            [Description("400 Hz")]
            PM400Hz =2,
        }
        /// <summary>
        /// The only member; UpdateChParameterFromGBM assigns it directly instead of reading a
        /// device value.
        /// </summary>
        public enum InputRangeEnum_FrequencyDeviation
        {
            [Description("±50 %")]
            PM50percent = 0,
        }
        public enum InputRangeEnum_PulseCount
        {
            [Description("40000")]
            PM40000 = 0,

        }
        /// <summary>
        /// Comparisons with PM1000k switch between thousands and millions, so the order must stay
        /// ascending.
        /// </summary>
        public enum InputRangeEnum_PulseIntegration
        {
            [Description("50 k")]
            PM50k = 0,
            [Description("100 k")]
            PM100k = 1,
            [Description("200 k")]
            PM200k = 2,
            [Description("500 k")]
            PM500k = 3,
            [Description("1 M")]
            PM1000k = 4,
            [Description("2 M")]
            PM2000k = 5,
            [Description("5 M")]
            PM5000k = 6,
            [Description("10 M")]
            PM10M = 7,
            [Description("20 M")]
            PM20M = 8,
            [Description("50 M")]
            PM50M = 9,
            [Description("100 M")]
            PM100M = 10,
            [Description("200 M")]
            PM200M = 11,
            [Description("500 M")]
            PM500M = 12,
            [Description("1000 M")]
            PM1000M = 13,
            [Description("2000 M")]
            PM2000M = 14,
        }
        /// <summary>
        /// Ordinals index the GateTime Hz tables; comparisons with PM2s and PM60s choose their
        /// units.
        /// </summary>
        public enum GateTimeEnum
        {
            [Description("200 ms")]
            PM200ms = 0,
            [Description("500 ms")]
            PM500ms = 1,
            [Description("1 s")]
            PM1s = 2,
            [Description("2 s")]
            PM2s = 3,
            [Description("5 s")]
            PM5s = 4,
            [Description("10 s")]
            PM10s = 5,
            [Description("20 s")]
            PM20s = 6,
            [Description("30 s")]
            PM30s = 7,
            [Description("60 s")]
            PM60s = 8,

        }
        public enum PulsePolarityEnum
        {
            [Description("Positive")]
            Positive = 0,
            [Description("Negative")]
            Negative = 1,
        }
        /// <summary>
        /// StartAndOver (3) equals Start (1) and Over (2) combined as bits.
        /// </summary>
        public enum AutoResetEnum
        {
            [Description("OFF_")]
            OFF = 0,
            Start = 1,
            Over = 2,
            [Description("Start & Over")]
            StartAndOver = 3,
        }
        public enum AveragingEnum
        {
            [Description("OFF_")]
            OFF = 0,
            [Description("ON_")]
            ON = 1,
        }
        
        /// <summary>
        /// Holds the values read from the device's InputMode entries; the switches throughout this
        /// class branch on them.
        /// </summary>
        public enum InputModeEnum
        {
            [Description("AD")]
            AD = 0,
            [Description("Period")]
            Period = 1,
            [Description("Frequency")]
            Frequency = 2,
            [Description("RotationSpeed")]
            RotationSpeed = 3,
            [Description("PulseWidth")]
            PulseWidth = 4,
            [Description("DutyRatio")]
            DutyRatio = 5,
            [Description("PowerFrequency")]
            PowerFrequency = 6,
            [Description("FrequecncyDeviation")]
            FrequencyDeviation = 7,
            [Description("PulseCount")]
            PulseCount = 8,
            [Description("PulseIntegration")]
            PulseIntegration = 9
        }

        /// <summary>
        /// The same modes without AD, each one lower than in InputModeEnum: Period is 0 here and 1
        /// there.
        /// </summary>
        public enum InputModeUIEnum
        {
            [Description("Period")]
            Period = 0,
            [Description("Frequency")]
            Frequency = 1,
            [Description("RotationSpeed")]
            RotationSpeed = 2,
            [Description("PulseWidth")]
            PulseWidth = 3,
            [Description("DutyRatio")]
            DutyRatio = 4,
            [Description("PowerFrequency")]
            PowerFrequency = 5,
            [Description("FrequecncyDeviation")]
            FrequencyDeviation = 6,
            [Description("PulseCount")]
            PulseCount = 7,
            [Description("PulseIntegration")]
            PulseIntegration = 8
        }

    }


}
