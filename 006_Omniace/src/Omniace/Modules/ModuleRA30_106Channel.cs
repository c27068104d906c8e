/*
 * Models one channel of an RA30-106 temperature input that reads either a thermocouple or a
 * resistance thermometer and reports in ℃. UpdateChParameterFromGBM copies the channel's settings
 * out of a GBM sample array, using ModuleRA30_106's index table plus a slot offset, and then
 * refreshes the view. Each setting that feeds the range tables resets the view bounds to ±32000
 * when it changes and then calls UpdateConversionScaleOffset. The lookups below pick a symmetric
 * span from the sensor and range, while a separate table gives the lowest temperature the chosen
 * sensor can measure.
 */
using System;
using System.ComponentModel;
using UwpGBM;
using Windows.Storage.Streams;

namespace Omniace.Modules
{
    [Serializable]
    public class ModuleRA30_106Channel : Channel
    {
        /// <summary>Channel.Type of this module's channels (the search side menu switches on it).</summary>
        public const int CompareChType = 6;
        /*列挙型定義*/
        /*測定レート*/
        public enum MesRateEnum
        {
            /// <summary>
            /// Members keep the default numbering from 0, and UpdateChParameterFromGBM casts raw
            /// GBM values straight to these enums, so member order is the device code: S1s is 0,
            /// S100ms is 1 and S1ms is 2. The same holds for every enum below.
            /// </summary>
            [Description("RA30-106MesRate_1s")]
            S1s,
            [Description("RA30-106MesRate_100ms")]
            S100ms,
            [Description("RA30-106MesRate_1ms")]
            S1ms
        }

        /*熱電対/測温抵抗体選択*/
        public enum TCRTDEnum
        {
            [Description("RA30-106_TC")]
            TC,
            [Description("RA30-106_RTD")]
            RTD
        }

        /*熱電対感度レンジ*/
        public enum TCRangeEnum
        {
            [Description("RA30-106_High")]
            High,
            [Description("RA30-106_Middle")]
            Middle,
            [Description("RA30-106_Low")]
            Low
        }

        /*熱電対種類選択*/
        public enum TCSensorTypeEnum
        {
            /// <summary>
            /// K is 0 and C is 8. A GBM value outside 0 to 8 still casts, but it matches no case in
            /// the range tables, which then return 0.
            /// </summary>
            K,
            J,
            E,
            T,
            N,
            R,
            S,
            B,
            C,
        }

        /*熱電対基準接点方式選択*/
        public enum TCReferenceTypeEnum
        {
            [Description("RA30-106TCReferenceTypeEnum_External")]
            External,
            [Description("RA30-106TCReferenceTypeEnum_InternalPT100")]
            InternalPT100
        }

        /*熱電対断線検出*/
        public enum TCDisconDictEnum
        {
            OFF,
            ON
        }

        /*測温抵抗体感度レンジ*/
        public enum RTDRangeEnum
        {
            [Description("RA30-106_High")]
            High,
            [Description("RA30-106_Middle")]
            Middle,
            [Description("RA30-106_Low")]
            Low
        }

        /*測温抵抗体種類選択*/
        public enum RTDSensorTypeEnum
        {
            /// <summary>
            /// All three RTD types share the same range and measurable-minimum tables below, so in
            /// this class the choice never changes a range value.
            /// </summary>
            [Description("Pt100/0.5mA")]
            Pt100_05mA,
            [Description("Pt100/1mA")]
            Pt100_1mA,
            [Description("Pt1000/0.1mA")]
            Pt1000_01mA
        }

        /*パブリック プロパティ*/
        //ch構成要素
        /*測定レート*/
        private MesRateEnum _MesRate;
        /// <summary>
        /// MesRate, TCReferenceType and TCDisconDict are stored with plain SetProperty. None of
        /// them is read by the range tables, so a change to them causes no view reset and no scale
        /// update.
        /// </summary>
        public MesRateEnum MesRate
        {
            get { return _MesRate; }
            set { SetProperty(ref this._MesRate, value); }
        }

        /*熱電対/測温抵抗体選択*/
        private TCRTDEnum _TCRTD;
        public TCRTDEnum TCRTD
        {
            get { return _TCRTD; }
            set
            {
                // Assigning the current value skips everything, so a GBM refresh that repeats a
                // setting leaves ViewMax and ViewMin as they are. A real change resets the bounds
                // to ±32000 first, then stores the value, then calls UpdateConversionScaleOffset,
                // so the recalculation sees the new setting.
                if (_TCRTD != value)
                {
                    this.ViewMax = 32000m;
                    this.ViewMin = -32000m;
                    SetProperty(ref this._TCRTD, value);
                    UpdateConversionScaleOffset();
                }
            }
        }

        /*熱電対感度レンジ*/
        private TCRangeEnum _TCRange;
        public TCRangeEnum TCRange
        {
            get { return _TCRange; }
            set
            {
                // Same guard and order as TCRTD. TCRange only keys the thermocouple tables, but
                // the reset and recalculation run even while RTD is selected.
                if (_TCRange != value)
                {
                    this.ViewMax = 32000m;
                    this.ViewMin = -32000m;
                    SetProperty(ref this._TCRange, value);
                    UpdateConversionScaleOffset();
                }
            }
        }

        /*熱電対種類選択*/
        private TCSensorTypeEnum _TCSensorType;
        public TCSensorTypeEnum TCSensorType
        {
            get { return _TCSensorType; }
            set
            {
                if (_TCSensorType != value)
                {
                    this.ViewMax = 32000m;
                    this.ViewMin = -32000m;
                    SetProperty(ref this._TCSensorType, value);
                    UpdateConversionScaleOffset();
                }
            }
        }

        /*熱電対基準接点方式選択*/
        private TCReferenceTypeEnum _TCReferenceType;
        public TCReferenceTypeEnum TCReferenceType
        {
            get { return _TCReferenceType; }
            set { SetProperty(ref this._TCReferenceType, value); }
        }

        /*熱電対断線検出*/
        private TCDisconDictEnum _TCDisconDict;
        public TCDisconDictEnum TCDisconDict
        {
            get { return _TCDisconDict; }
            set { SetProperty(ref this._TCDisconDict, value); }
        }

        /*測温抵抗体感度レンジ*/
        private RTDRangeEnum _RTDRange;
        public RTDRangeEnum RTDRange
        {
            get { return _RTDRange; }
            set
            {
                // RTDRange triggers the reset and recalculation even while TC is selected,
                // although the tables read it only in the RTD branch.
                if (_RTDRange != value)
                {
                    this.ViewMax = 32000m;
                    this.ViewMin = -32000m;
                    SetProperty(ref this._RTDRange, value);
                    UpdateConversionScaleOffset();
                }
            }
        }

        /*測温抵抗体種類選択*/
        private RTDSensorTypeEnum _RTDSensorType;
        public RTDSensorTypeEnum RTDSensorType
        {
            get { return _RTDSensorType; }
            set
            {
                if (_RTDSensorType != value)
                {
                    this.ViewMax = 32000m;
                    this.ViewMin = -32000m;
                    SetProperty(ref this._RTDSensorType, value);
                    UpdateConversionScaleOffset();
                }
            }
        }

        //コンストラクター
        public ModuleRA30_106Channel() { }
        /// <summary>
        /// UnitText is set before ConversionSetting is built from it, and
        /// UpdateConversionScaleOffset runs only once ConversionSetting exists. At this point every
        /// setting still holds its enum's first member, so the range starts as a K thermocouple on
        /// High, ±200.
        /// </summary>
        public ModuleRA30_106Channel(int no, int byteWidht, int type, int slotNo)
            : base(no, byteWidht, type, slotNo)
        {
            this.UnitText = "℃";
            // ChNoForView is one-based, so channel No 0 is shown as "1".
            this.ChNoForView = (no + 1).ToString();
            ConversionSetting = new ConversionSetting(this, UnitText);
            UpdateConversionScaleOffset();
        }

        /*パブリックメソッド*/
        //GBMChPrm更新
        public override void UpdateChParameterFromGBM<T>(GBMSampleDataArray<T> gBMSampleData, int slotNo)
        {
            // Each slot's block starts iNumberChannelElements entries further along. For example,
            // with 20 elements per slot, slot 2 reads TCRangeCh1 (index 5) at index 45.
            int slotOffset = gBMSampleData.iNumberChannelElements * slotNo;
            // The (object) cast is needed to unbox the generic T, and it succeeds only when T is
            // int at run time. Bit No of the ChannelActive word is this channel's flag: a value of
            // 2 marks channel 1 active and channel 0 inactive.
            this.Active = ((int)(object)gBMSampleData.dVal[ModuleRA30_106.Constant.GBMStructure.ChannelActive + slotOffset] & (1 << this.No)) != 0;

            // Only channel numbers 0 and 1 read settings. Any other No keeps its previous settings
            // and gets only Active updated.
            switch (this.No)
            {
                case 0:
                    // The enum casts unbox the boxed value as well, which works for a boxed int
                    // because these enums are int-based.
                    this.MesRate = (MesRateEnum)(object)gBMSampleData.dVal[ModuleRA30_106.Constant.GBMStructure.MesRateCh1 + slotOffset];
                    // TCRTD is assigned before the TC and RTD ranges and sensor types. Each of
                    // these setters that sees a change recalculates against the values stored so
                    // far, so one refresh can trigger several recalculations, and only the last
                    // one sees all the new values.
                    this.TCRTD = (TCRTDEnum)(object)gBMSampleData.dVal[ModuleRA30_106.Constant.GBMStructure.TCRTDCh1 + slotOffset];
                    this.TCRange = (TCRangeEnum)(object)gBMSampleData.dVal[ModuleRA30_106.Constant.GBMStructure.TCRangeCh1 + slotOffset];
                    this.TCSensorType = (TCSensorTypeEnum)(object)gBMSampleData.dVal[ModuleRA30_106.Constant.GBMStructure.TCSensorTypeCh1 + slotOffset];
                    this.TCReferenceType = (TCReferenceTypeEnum)(object)gBMSampleData.dVal[ModuleRA30_106.Constant.GBMStructure.TCReferenceTypeCh1 + slotOffset];
                    this.TCDisconDict = (TCDisconDictEnum)(object)gBMSampleData.dVal[ModuleRA30_106.Constant.GBMStructure.TCDisconDictCh1 + slotOffset];
                    this.RTDRange = (RTDRangeEnum)(object)gBMSampleData.dVal[ModuleRA30_106.Constant.GBMStructure.RTDRangeCh1 + slotOffset];
                    this.RTDSensorType = (RTDSensorTypeEnum)(object)gBMSampleData.dVal[ModuleRA30_106.Constant.GBMStructure.RTDSensorTypeCh1 + slotOffset];
                    break;
                case 1:
                    this.MesRate = (MesRateEnum)(object)gBMSampleData.dVal[ModuleRA30_106.Constant.GBMStructure.MesRateCh2 + slotOffset];
                    this.TCRTD = (TCRTDEnum)(object)gBMSampleData.dVal[ModuleRA30_106.Constant.GBMStructure.TCRTDCh2 + slotOffset];
                    this.TCRange = (TCRangeEnum)(object)gBMSampleData.dVal[ModuleRA30_106.Constant.GBMStructure.TCRangeCh2 + slotOffset];
                    this.TCSensorType = (TCSensorTypeEnum)(object)gBMSampleData.dVal[ModuleRA30_106.Constant.GBMStructure.TCSensorTypeCh2 + slotOffset];
                    this.TCReferenceType = (TCReferenceTypeEnum)(object)gBMSampleData.dVal[ModuleRA30_106.Constant.GBMStructure.TCReferenceTypeCh2 + slotOffset];
                    this.TCDisconDict = (TCDisconDictEnum)(object)gBMSampleData.dVal[ModuleRA30_106.Constant.GBMStructure.TCDisconDictCh2 + slotOffset];
                    this.RTDRange = (RTDRangeEnum)(object)gBMSampleData.dVal[ModuleRA30_106.Constant.GBMStructure.RTDRangeCh2 + slotOffset];
                    this.RTDSensorType = (RTDSensorTypeEnum)(object)gBMSampleData.dVal[ModuleRA30_106.Constant.GBMStructure.RTDSensorTypeCh2 + slotOffset];
                    break;
            }

            // The view is refreshed once, after all settings are in place.
            UpdateView();
        }

        //View表示更新
        public override void UpdateView()
        {
            // Max and Min are base-class values, passed unchanged to the shared analog-view
            // update.
            this.UpdateAnalogChView(Max, Min);
        }

        //測定レンジ取得(最大)
        public override float GetInputRangeValueMax()
        {
            // A result of zero means no table entry matched, which happens only when an enum holds
            // a value outside its declared members.
            float value = 0;

            // Any value other than TC, including an undefined TCRTD value, takes the RTD branch.
            if (this.TCRTD == TCRTDEnum.TC)
            {
                // For thermocouples the upper bound depends on sensor and range together. High is
                // the narrowest span and Low the widest; for example, J gives 200, 400 and 1100.
                switch (this.TCSensorType)
                {
                    case TCSensorTypeEnum.K:
                        switch (this.TCRange)
                        {
                            case TCRangeEnum.High: value = 200; break;
                            case TCRangeEnum.Middle: value = 600; break;
                            case TCRangeEnum.Low: value = 1370; break;
                        }
                        break;
                    case TCSensorTypeEnum.J:
                        switch (this.TCRange)
                        {
                            case TCRangeEnum.High: value = 200; break;
                            case TCRangeEnum.Middle: value = 400; break;
                            case TCRangeEnum.Low: value = 1100; break;
                        }
                        break;
                    case TCSensorTypeEnum.E:
                        switch (this.TCRange)
                        {
                            case TCRangeEnum.High: value = 200; break;
                            case TCRangeEnum.Middle: value = 600; break;
                            case TCRangeEnum.Low: value = 1000; break;
                        }
                        break;
                    case TCSensorTypeEnum.T:
                        switch (this.TCRange)
                        {
                            case TCRangeEnum.High: value = 100; break;
                            case TCRangeEnum.Middle: value = 200; break;
                            case TCRangeEnum.Low: value = 400; break;
                        }
                        break;
                    case TCSensorTypeEnum.N:
                        switch (this.TCRange)
                        {
                            case TCRangeEnum.High: value = 200; break;
                            case TCRangeEnum.Middle: value = 600; break;
                            case TCRangeEnum.Low: value = 1300; break;
                        }
                        break;
                    case TCSensorTypeEnum.R:
                        switch (this.TCRange)
                        {
                            case TCRangeEnum.High: value = 200; break;
                            case TCRangeEnum.Middle: value = 1000; break;
                            case TCRangeEnum.Low: value = 1760; break;
                        }
                        break;
                    case TCSensorTypeEnum.S:
                        switch (this.TCRange)
                        {
                            case TCRangeEnum.High: value = 200; break;
                            case TCRangeEnum.Middle: value = 1000; break;
                            case TCRangeEnum.Low: value = 1700; break;
                        }
                        break;
                    case TCSensorTypeEnum.B:
                        switch (this.TCRange)
                        {
                            case TCRangeEnum.High: value = 600; break;
                            case TCRangeEnum.Middle: value = 1000; break;
                            case TCRangeEnum.Low: value = 1800; break;
                        }
                        break;
                    case TCSensorTypeEnum.C:
                        switch (this.TCRange)
                        {
                            case TCRangeEnum.High: value = 600; break;
                            case TCRangeEnum.Middle: value = 1200; break;
                            case TCRangeEnum.Low: value = 2300; break;
                        }
                        break;
                }
            }
            else
            {
                // RTD types are not told apart here: all three give 200, 400 or 850 for High,
                // Middle or Low.
                switch (this.RTDSensorType)
                {
                    case RTDSensorTypeEnum.Pt100_05mA:
                    case RTDSensorTypeEnum.Pt100_1mA:
                    case RTDSensorTypeEnum.Pt1000_01mA:
                        switch (this.RTDRange)
                        {
                            case RTDRangeEnum.High: value = 200; break;
                            case RTDRangeEnum.Middle: value = 400; break;
                            case RTDRangeEnum.Low: value = 850; break;
                        }
                        break;
                }
            }

            return value;
        }

        //測定レンジ取得(最小)
        public override float GetInputRangeValueMin()
        {
            // The input range is always symmetric about zero, even where the sensor cannot reach
            // the negative bound. For example, J on Middle gives -400 to 400, and B on Low gives
            // -1800 to 1800.
            return -this.GetInputRangeValueMax();
        }

        //測定可能レンジ取得(最小)
        public float GetMeasurableRangeValueMin()
        {
            // Unlike GetInputRangeValueMin, this is not the mirror of the maximum but the sensor's
            // own floor, mostly independent of range: K gives -200 everywhere, B gives 400, and R,
            // S and C give 0. Only T on High differs, at -100. Undefined enum values fall back to
            // 0.
            float value = 0;

            if (this.TCRTD == TCRTDEnum.TC)
            {
                switch (this.TCSensorType)
                {
                    case TCSensorTypeEnum.K:
                        switch (this.TCRange)
                        {
                            case TCRangeEnum.High: value = -200; break;
                            case TCRangeEnum.Middle: value = -200; break;
                            case TCRangeEnum.Low: value = -200; break;
                        }
                        break;
                    case TCSensorTypeEnum.J:
                        switch (this.TCRange)
                        {
                            case TCRangeEnum.High: value = -200; break;
                            case TCRangeEnum.Middle: value = -200; break;
                            case TCRangeEnum.Low: value = -200; break;
                        }
                        break;
                    case TCSensorTypeEnum.E:
                        switch (this.TCRange)
                        {
                            case TCRangeEnum.High: value = -200; break;
                            case TCRangeEnum.Middle: value = -200; break;
                            case TCRangeEnum.Low: value = -200; break;
                        }
                        break;
                    case TCSensorTypeEnum.T:
                        switch (this.TCRange)
                        {
                            case TCRangeEnum.High: value = -100; break;
                            case TCRangeEnum.Middle: value = -200; break;
                            case TCRangeEnum.Low: value = -200; break;
                        }
                        break;
                    case TCSensorTypeEnum.N:
                        switch (this.TCRange)
                        {
                            case TCRangeEnum.High: value = -200; break;
                            case TCRangeEnum.Middle: value = -200; break;
                            case TCRangeEnum.Low: value = -200; break;
                        }
                        break;
                    case TCSensorTypeEnum.R:
                        switch (this.TCRange)
                        {
                            case TCRangeEnum.High: value = 0; break;
                            case TCRangeEnum.Middle: value = 0; break;
                            case TCRangeEnum.Low: value = 0; break;
                        }
                        break;
                    case TCSensorTypeEnum.S:
                        switch (this.TCRange)
                        {
                            case TCRangeEnum.High: value = 0; break;
                            case TCRangeEnum.Middle: value = 0; break;
                            case TCRangeEnum.Low: value = 0; break;
                        }
                        break;
                    case TCSensorTypeEnum.B:
                        switch (this.TCRange)
                        {
                            case TCRangeEnum.High: value = 400; break;
                            case TCRangeEnum.Middle: value = 400; break;
                            case TCRangeEnum.Low: value = 400; break;
                        }
                        break;
                    case TCSensorTypeEnum.C:
                        switch (this.TCRange)
                        {
                            case TCRangeEnum.High: value = 0; break;
                            case TCRangeEnum.Middle: value = 0; break;
                            case TCRangeEnum.Low: value = 0; break;
                        }
                        break;
                }
            }
            else
            {
                switch (this.RTDSensorType)
                {
                    case RTDSensorTypeEnum.Pt100_05mA:
                    case RTDSensorTypeEnum.Pt100_1mA:
                    case RTDSensorTypeEnum.Pt1000_01mA:
                        switch (this.RTDRange)
                        {
                            case RTDRangeEnum.High: value = -200; break;
                            case RTDRangeEnum.Middle: value = -200; break;
                            case RTDRangeEnum.Low: value = -200; break;
                        }
                        break;
                }
            }

            return value;
        }

        // オリジナルの上限・下限を取得（真値、arc値に影響なし）
        public override float GetOriginalInputRangeValueMax()
        {
            // For this channel the original bounds are the same values as the symmetric ℃ input
            // range.
            return GetInputRangeValueMax();
        }
        public override float GetOriginalInputRangeValueMin()
        {
            return GetInputRangeValueMin();
        }

        // 値が大きい時の区切りを基本単位に揃えた状態での上限・下限を取得(オーバーレンジ導出で使用)
        public override float GetNonSIPrefixInputRangeValueMax()
        {
            // The prefix-free bounds used for overrange are likewise the plain input range.
            return GetInputRangeValueMax();
        }
        public override float GetNonSIPrefixInputRangeValueMin()
        {
            return GetInputRangeValueMin();
        }

        //上下限の小さい値を超えるのに必要なMaxADCount値を計算
        public override int GetMinOverrangeADCount()
        {
            // Scales Max by the ratio of the lower bound to the upper bound. Because the lower
            // bound is the negated upper bound, the result is -Max; for example, Max 30000 with a
            // 200 range gives 30000 / 200 * -200 = -30000, and the int cast truncates toward zero.
            return (int)((double)Max / GetInputRangeValueMax() * GetInputRangeValueMin());
        }

        //測定範囲値(上下限値)を取得
        public override (float, float) GetMeasurableRangeValeu()
        {
            // Pairs the symmetric upper bound with the sensor floor rather than the mirrored
            // minimum. For example, B on Low gives (1800, 400), and R on Middle gives (1000, 0).
            return (this.GetOriginalInputRangeValueMax(), this.GetMeasurableRangeValueMin());
        }
    }
}
