/*
 * Models one voltage channel of the RA30_107 module. It keeps the channel's coupling, measuring
 * mode, range and lowpass filter, and refreshes them from a GBM sample array. It turns range and
 * mode into the full-scale values, overrange AD counts and measurable range that the Channel base
 * class works with. UpdateChParameterFromGBM is the entry point for device data: it sets the
 * properties and then redraws the channel view. Changing InputRange or InputMode resets the view
 * limits and the conversion scale and offset, and a mode change also swaps the unit between V and
 * Vrms. GetInputRangeCmdIndex maps the current range to a nine-position index for a coming mode
 * change.
 */
using System.ComponentModel;
using System.Numerics;

namespace Omniace.Modules
{
    /// <summary>
    /// Each range member carries both a DC full scale and an RMS full scale, so every range query
    /// here reads InputRange and InputMode together.
    /// </summary>
    public class ModuleRA30_107Channel : Channel
    {
        /// <summary>Channel.Type of this module's channels (the search side menu switches on it).</summary>
        public const int CompareChType = 7;
        /// <summary>
        /// Assigning the current value does nothing. A new value refreshes the view limits and the
        /// conversion scale and offset before the change is raised, so handlers of the notification
        /// run after both are recomputed.
        /// </summary>
        public InputRangeEnum InputRange
        {
            get
            {
                return _InputRange;
            }
            set
            {
                if (_InputRange != value)
                {
                    _InputRange = value;
                    InitViewMaxViewMin();
                    UpdateConversionScaleOffset();
                    RaisePropertyChanged(nameof(InputRange));
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as InputRange, plus UpdateBaseUnitText. That method
        /// dereferences ConversionSetting, so ConversionSetting must exist before the mode actually
        /// changes.
        /// </summary>
        public InputModeEnum InputMode
        {
            get
            {
                return _InputMode;
            }
            set
            {
                if (_InputMode != value)
                {
                    _InputMode = value;
                    InitViewMaxViewMin();
                    UpdateConversionScaleOffset();
                    UpdateBaseUnitText();
                    RaisePropertyChanged(nameof(InputMode));
                }
            }
        }
        /// <summary>
        /// Goes through SetProperty with no recalculation, so a coupling change leaves view limits,
        /// conversion and units as they are.
        /// </summary>
        public InputEnum Input
        {
            get
            {
                return _Input;
            }
            set
            {
                SetProperty(ref _Input, value);
            }
        }
        public LowpassFilterEnum LowpassFilter
        {
            get
            {
                return _LowpassFilter;
            }
            set
            {
                SetProperty(ref _LowpassFilter, value);
            }
        }
        /// <summary>
        /// Raw mode and response values as last read from GBM, with no change notification;
        /// UpdateChParameterFromGBM combines them into InputMode.
        /// </summary>
        public MeasModeEnum measMode { get; set; }
        public ResponseEnum response { get; set; }

        #region enum定義
        public enum InputEnum
        {
            [Description("GND")]
            GND,
            [Description("DC")]
            DC,
            [Description("AC")]
            AC,
        }
        public enum InputModeEnum
        {
            [Description("DC")]
            DC,
            [Description("RMS (Fast)")]
            RMSFast,
            [Description("RMS (Mid)")]
            RMSMid,
            [Description("RMS (Slow)")]
            RMSSlow,
        }
        /// <summary>
        /// Members run from the largest range to the smallest, and GetInputRangeCmdIndex clamps by
        /// comparing their integer values, so reordering or inserting members changes its results.
        /// Each name gives the DC full scale and then the RMS one; PM1V has no RMS value.
        /// </summary>
        public enum InputRangeEnum
        {
            [Description("1000 V")]
            PM1000V1000Vrms,
            [Description("1000 V")]
            PM1000V500Vrms,
            [Description("500 V")]
            PM500V200Vrms,
            [Description("200 V")]
            PM200V100Vrms,
            [Description("100 V")]
            PM100V50Vrms,
            [Description("50 V")]
            PM50V20Vrms,
            [Description("20 V")]
            PM20V10Vrms,
            [Description("10 V")]
            PM10V5Vrms,
            [Description("5 V")]
            PM5V2Vrms,
            [Description("2 V")]
            PM2V1Vrms,
            [Description("1 V")]
            PM1V,
        }

        /// <summary>
        /// Same members in the same order as InputRangeEnum, labelled with the DC full scale.
        /// </summary>
        public enum InputRangeVEnum
        {
            [Description("1000 V")]
            PM1000V1000Vrms,
            [Description("1000 V")]
            PM1000V500Vrms,
            [Description("500 V")]
            PM500V200Vrms,
            [Description("200 V")]
            PM200V100Vrms,
            [Description("100 V")]
            PM100V50Vrms,
            [Description("50 V")]
            PM50V20Vrms,
            [Description("20 V")]
            PM20V10Vrms,
            [Description("10 V")]
            PM10V5Vrms,
            [Description("5 V")]
            PM5V2Vrms,
            [Description("2 V")]
            PM2V1Vrms,
            [Description("1 V")]
            PM1V,
        }
        /// <summary>
        /// Leaves out PM1000V1000Vrms and PM1V, so its ordinals are shifted by one against
        /// InputRangeEnum: ordinal 0 here is PM1000V500Vrms.
        /// </summary>
        public enum InputRangeVSelectionEnum
        {
            [Description("1000 V")]
            PM1000V500Vrms,
            [Description("500 V")]
            PM500V200Vrms,
            [Description("200 V")]
            PM200V100Vrms,
            [Description("100 V")]
            PM100V50Vrms,
            [Description("50 V")]
            PM50V20Vrms,
            [Description("20 V")]
            PM20V10Vrms,
            [Description("10 V")]
            PM10V5Vrms,
            [Description("5 V")]
            PM5V2Vrms,
            [Description("2 V")]
            PM2V1Vrms,
        }

        /// <summary>
        /// Same members as InputRangeEnum, labelled with the RMS full scale. PM1V shows "---",
        /// matching GetInputRangeValue, which gives PM1V 0.
        /// </summary>
        public enum InputRangeVrmsEnum
        {
            [Description("1000 Vrms")]
            PM1000V1000Vrms,
            [Description("500 Vrms")]
            PM1000V500Vrms,
            [Description("200 Vrms")]
            PM500V200Vrms,
            [Description("100 Vrms")]
            PM200V100Vrms,
            [Description("50 Vrms")]
            PM100V50Vrms,
            [Description("20 Vrms")]
            PM50V20Vrms,
            [Description("10 Vrms")]
            PM20V10Vrms,
            [Description("5 Vrms")]
            PM10V5Vrms,
            [Description("2 Vrms")]
            PM5V2Vrms,
            [Description("1 Vrms")]
            PM2V1Vrms,
            [Description("---")]
            PM1V,
        }
        /// <summary>
        /// Nine members, PM1000V1000Vrms through PM5V2Vrms, with the same ordinals as in
        /// InputRangeEnum; GetInputRangeCmdIndex returns values in 0..8, the same count.
        /// </summary>
        public enum InputRangeVrmsSelectionEnum
        {
            [Description("1000 Vrms")]
            PM1000V1000Vrms,
            [Description("500 Vrms")]
            PM1000V500Vrms,
            [Description("200 Vrms")]
            PM500V200Vrms,
            [Description("100 Vrms")]
            PM200V100Vrms,
            [Description("50 Vrms")]
            PM100V50Vrms,
            [Description("20 Vrms")]
            PM50V20Vrms,
            [Description("10 Vrms")]
            PM20V10Vrms,
            [Description("5 Vrms")]
            PM10V5Vrms,
            [Description("2 Vrms")]
            PM5V2Vrms,
        }

        public enum LowpassFilterEnum
        {
            [Description("LowpassFilterEnum_OFF")]
            OFF,
            [Description("3 Hz")]
            F3Hz,
            [Description("30 Hz")]
            F30Hz,
            [Description("300 Hz")]
            F300Hz,
            [Description("3 kHz")]
            F3kHz,
            [Description("30 kHz")]
            F30kHz,
        }
        public enum MeasModeEnum
        {
            [Description("DC")]
            DC,
            [Description("RMS")]
            RMS
        }
        public enum ResponseEnum
        {
            [Description("Slow")]
            Slow,
            [Description("Mid)")]
            Mid,
            [Description("Fast")]
            Fast,
        }
        #endregion
        /// <summary>
        /// Starts at PM1V, for which GetInputRangeValue returns 0, until a setter or GBM data
        /// supplies a range. _InputMode starts at DC, value 0.
        /// </summary>
        InputRangeEnum _InputRange = InputRangeEnum.PM1V;
        InputModeEnum _InputMode;
        InputEnum _Input;
        LowpassFilterEnum _LowpassFilter;

        public ModuleRA30_107Channel() { }

        /// <summary>
        /// ChNoForView is one-based, so channel no 0 shows as "1". ConversionSetting is created
        /// with the "V" unit before UpdateConversionScaleOffset runs and before any InputMode
        /// change can reach UpdateBaseUnitText.
        /// </summary>
        public ModuleRA30_107Channel(int no, int byteWidht, int type, int slotNo) : base(no, byteWidht, type, slotNo)
        {
            UnitText = "V";
            ChNoForView = (no + 1).ToString();
            ConversionSetting = new ConversionSetting(this, UnitText);
            UpdateConversionScaleOffset();
        }

        public override void UpdateChParameterFromGBM<T>(UwpGBM.GBMSampleDataArray<T> gBMSampleData, int slotNo)
        {
            // Each slot owns iNumberChannelElements consecutive elements, and every field index
            // below is that slot start plus a per-channel offset. For example, 60 elements per
            // slot and slot 2 give a start of 120.
            var startIndex = gBMSampleData.iNumberChannelElements * slotNo;
            // The (object) casts unbox, so they succeed only when T's values box as int or an
            // int-based enum. Bit No of the slot's ChannelActive word marks this channel active: a
            // word of 2 (binary 10) makes channel 1 active and channel 0 inactive.
            Active = ((int)(object)gBMSampleData.dVal[ModuleRA30_107.Constant.GBMStructure.ChannelActive + startIndex] & (1 << No)) != 0;
            Input = (InputEnum)(object)gBMSampleData.dVal[ModuleRA30_107.Constant.GBMStructure.Input[No] + startIndex];
            measMode = (MeasModeEnum)(object)gBMSampleData.dVal[ModuleRA30_107.Constant.GBMStructure.MeasMode[No] + startIndex];
            response = (ResponseEnum)(object)gBMSampleData.dVal[ModuleRA30_107.Constant.GBMStructure.Response[No] + startIndex];
            // Combines the two raw fields into one InputMode. DC ignores response, and RMS picks
            // Fast, Mid or Slow from it. A value outside these enums matches no case and leaves
            // InputMode unchanged.
            switch (measMode)
            {
                case MeasModeEnum.DC:
                    InputMode = InputModeEnum.DC;
                    break;
                case MeasModeEnum.RMS:
                    switch (response)
                    {
                        case ResponseEnum.Fast:
                            InputMode = InputModeEnum.RMSFast;
                            break;
                        case ResponseEnum.Mid:
                            InputMode = InputModeEnum.RMSMid;
                            break;
                        case ResponseEnum.Slow:
                            InputMode = InputModeEnum.RMSSlow;
                            break;
                    }
                    break;
            }
            // Range and filter are read after InputMode. Each setter recalculates on its own, so
            // once the range is set the view limits and conversion reflect both the final mode and
            // the final range.
            InputRange = (InputRangeEnum)(object)gBMSampleData.dVal[ModuleRA30_107.Constant.GBMStructure.InputRange[No] + startIndex];
            LowpassFilter = (LowpassFilterEnum)(object)gBMSampleData.dVal[ModuleRA30_107.Constant.GBMStructure.LowpassFilter[No] + startIndex];
            // Redraws only after every field is applied, so the view uses the final range and
            // mode.
            UpdateView();
        }

        public override void UpdateView()
        {
            UpdateAnalogChView(Max, Min);
        }

        /// <summary>
        /// The maximum follows the conversion type currently chosen in ConversionSetting, while the
        /// minimum below always uses the Correnction type.
        /// </summary>
        public override float GetInputRangeValueMax()
        {
            return GetInputRangeValue();
        }

        public override float GetInputRangeValueMin()
        {
            return GetNonSIPrefixInputRangeValueMin();
        }

        /// <summary>
        /// DialogWindowの記録設定に基づくレンジを返します
        /// </summary>
        /// <returns></returns>
        private float GetInputRangeValue()
        {
            return GetInputRangeValue(ConversionSetting.ConversionType);
        }

        /// <summary>
        /// 仕様書どおりのレンジを返します
        /// </summary>
        /// <returns></returns>
        public override float GetOriginalInputRangeValueMax()
        {
            return GetInputRangeValue(ConversionSetting.ConversionTypeEnum.None);
        }

        /// <summary>
        /// 仕様書どおりのレンジを返します
        /// </summary>
        /// <returns></returns>
        public override float GetOriginalInputRangeValueMin()
        {
            // Ranges are symmetric: the minimum is the negated maximum, e.g. -200 for
            // PM200V100Vrms in DC.
            return -GetInputRangeValue(ConversionSetting.ConversionTypeEnum.None);
        }

        /// <summary>
        /// 補正後の非ＳＩ倍数単位系のレンジを返します
        /// </summary>
        /// <returns></returns>
        public override float GetNonSIPrefixInputRangeValueMax()
        {
            return GetInputRangeValue(ConversionSetting.ConversionTypeEnum.Correnction);
        }

        /// <summary>
        /// 補正後の非ＳＩ倍数単位系のレンジを返します
        /// </summary>
        /// <returns></returns>
        public override float GetNonSIPrefixInputRangeValueMin()
        {
            return -GetInputRangeValue(ConversionSetting.ConversionTypeEnum.Correnction);
        }

        /// <summary>
        /// 指定した変換タイプにおけるチャンネルのレンジを返します
        /// </summary>
        /// <param name="conversionType"></param>
        /// <returns></returns>
        private float GetInputRangeValue(ConversionSetting.ConversionTypeEnum conversionType)
        {
            // Stays 0 for PM1V and for any value outside the enum.
            float result = 0;
            switch (InputRange)
            {
                // PM1000V1000Vrms is 1000 in every mode. Each later case gives the first number of
                // the member name in DC and the second in any RMS mode; for example, PM50V20Vrms
                // is 50 in DC and 20 in RMSSlow.
                case InputRangeEnum.PM1000V1000Vrms:
                    result = 1000;
                    break;
                case InputRangeEnum.PM1000V500Vrms:
                    result = InputMode == InputModeEnum.DC ? 1000 : 500;
                    break;
                case InputRangeEnum.PM500V200Vrms:
                    result = InputMode == InputModeEnum.DC ? 500 : 200;
                    break;
                case InputRangeEnum.PM200V100Vrms:
                    result = InputMode == InputModeEnum.DC ? 200 : 100;
                    break;
                case InputRangeEnum.PM100V50Vrms:
                    result = InputMode == InputModeEnum.DC ? 100 : 50;
                    break;
                case InputRangeEnum.PM50V20Vrms:
                    result = InputMode == InputModeEnum.DC ? 50 : 20;
                    break;
                case InputRangeEnum.PM20V10Vrms:
                    result = InputMode == InputModeEnum.DC ? 20 : 10;
                    break;
                case InputRangeEnum.PM10V5Vrms:
                    result = InputMode == InputModeEnum.DC ? 10 : 5;
                    break;
                case InputRangeEnum.PM5V2Vrms:
                    result = InputMode == InputModeEnum.DC ? 5 : 2;
                    break;
                case InputRangeEnum.PM2V1Vrms:
                    result = InputMode == InputModeEnum.DC ? 2 : 1;
                    break;
            }
            return result;
        }

        private void UpdateBaseUnitText()
        {
            // All three RMS modes share Vrms. UpdateUnitText runs only after the base unit, the
            // default unit and the unit list's default have all been changed.
            switch (InputMode)
            {
                case InputModeEnum.DC:
                    ConversionSetting.BaseUnitText = "V";
                    ConversionSetting.DefaultUnitText = "V";
                    ConversionSetting.ChangeDefaultUnitOfUnitList("V");
                    break;
                case InputModeEnum.RMSFast:
                case InputModeEnum.RMSMid:
                case InputModeEnum.RMSSlow:
                    ConversionSetting.BaseUnitText = "Vrms";
                    ConversionSetting.DefaultUnitText = "Vrms";
                    ConversionSetting.ChangeDefaultUnitOfUnitList("Vrms");
                    break;
            }
            UpdateUnitText();
        }
        /// <summary>
        /// Returns a position from 0 to 8 for the target mode, not an InputRangeEnum value. Each
        /// branch clamps the current ordinal, and leaving DC also shifts it down by one.
        /// </summary>
        public int GetInputRangeCmdIndex(InputModeEnum newInputMode)
        {
            var oldIndex = (int)InputRange;
            int newIndex;
            // Entering or staying in DC clamps to 0..8, and the ++ then -1 cancel out. For
            // example, PM2V1Vrms (9) gives 8 and PM500V200Vrms (2) gives 2.
            if (newInputMode == InputModeEnum.DC)
            {
                if (oldIndex < (int)InputRangeEnum.PM1000V1000Vrms)
                {
                    oldIndex = (int)InputRangeEnum.PM1000V1000Vrms;
                }
                else if ((int)InputRangeEnum.PM5V2Vrms < oldIndex)
                {
                    oldIndex = (int)InputRangeEnum.PM5V2Vrms;
                }
                oldIndex++;
                newIndex = oldIndex - 1;
            }
            else if (InputMode == InputModeEnum.DC)
            {
                // Going from DC to an RMS mode clamps to 1..9 and then subtracts one. For example,
                // PM1000V1000Vrms (0) becomes 1 and then 0, and PM1V (10) becomes 9 and then 8.
                if (oldIndex < (int)InputRangeEnum.PM1000V500Vrms)
                {
                    oldIndex = (int)InputRangeEnum.PM1000V500Vrms;
                }
                else if ((int)InputRangeEnum.PM2V1Vrms < oldIndex)
                {
                    oldIndex = (int)InputRangeEnum.PM2V1Vrms;
                }
                oldIndex--;
                newIndex = oldIndex;
            }
            else
            {
                // Going from one RMS mode to another clamps to 0..8 with no shift, e.g. PM1V (10)
                // gives 8.
                if (oldIndex < (int)InputRangeEnum.PM1000V1000Vrms)
                {
                    oldIndex = (int)InputRangeEnum.PM1000V1000Vrms;
                }
                else if ((int)InputRangeEnum.PM5V2Vrms < oldIndex)
                {
                    oldIndex = (int)InputRangeEnum.PM5V2Vrms;
                }
                newIndex = oldIndex;
            }
            return newIndex;
        }

        /// <summary>
        /// Only an RMS mode on PM1000V1000Vrms replaces the base count, with 22400; DC or any other
        /// range keeps the base value.
        /// </summary>
        public override int GetMaxOverrangeADCount()
        {
            return (InputMode == InputModeEnum.DC || InputRange != InputRangeEnum.PM1000V1000Vrms)
                ? base.GetMaxOverrangeADCount()
                : 22400;
        }

        /// <summary>
        /// Mirrors the maximum: -22400 in that single case, the base count otherwise.
        /// </summary>
        public override int GetMinOverrangeADCount()
        {
            return (InputMode == InputModeEnum.DC || InputRange != InputRangeEnum.PM1000V1000Vrms)
                 ? base.GetMinOverrangeADCount()
                 : -22400;
        }

        /// <summary>
        /// RMS on PM1000V1000Vrms reports (700, 0). Other RMS ranges report their RMS full scale
        /// and 0, e.g. PM20V10Vrms gives (10, 0), and DC falls through to the base class.
        /// </summary>
        public override (float, float) GetMeasurableRangeValeu()
        {
            if (InputMode != InputModeEnum.DC && InputRange == InputRangeEnum.PM1000V1000Vrms)
            {
                return (700, 0);
            }
            return (InputMode == InputModeEnum.DC) ? base.GetMeasurableRangeValeu() : (GetOriginalInputRangeValueMax(), 0);
        }
    }
}
