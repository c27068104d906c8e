/*
 * Holds one channel's linear conversion from measured value to physical quantity: a gain and
 * offset, two calibration point pairs kept in step with them, and a list of selectable units.
 * Setting the gain or offset recomputes the converted point values, and setting any point value
 * recomputes the gain and offset. Both helpers write backing fields, so neither triggers the
 * other. GetScale, GetOffset, GetGain and GetUnitText choose their result from ConversionType;
 * None gives the unconverted scale, offset 0, gain 1 and the base unit. BaseMax, BaseMin and
 * GetScale read the attached Channel, which the parameterless constructor and serialization leave
 * null until it is assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Omniace.Modules
{
    /// <summary>
    /// 電圧から物理量への変換設定
    /// </summary>
    [System.Serializable()]
    public class ConversionSetting : Prism.Mvvm.BindableBase, System.ICloneable
    {
        /// <summary>
        /// 変換タイプ.
        /// リニア変換用.
        /// </summary>
        private ConversionTypeEnum _ConversionType;
        /// <summary>
        /// チャンネルを取得.
        /// </summary>
        [NonSerialized(), System.Xml.Serialization.XmlIgnore()]
        public Omniace.Modules.Channel Channel;
        /// <summary>
        /// 1点目の変換前の値.
        /// リニア変換用.
        /// </summary>
        private float _BeforeValue1 = 1;
        /// <summary>
        /// 2点目の変換前の値.
        /// リニア変換用.
        /// </summary>
        private float _BeforeValue2 = -1;
        /// <summary>
        /// 1点目の変換後の値.
        /// リニア変換用.
        /// </summary>
        private float _ConversionValue1 = 1;
        /// <summary>
        /// 2点目の変換後の値.
        /// リニア変換用.
        /// </summary>
        private float _ConversionValue2 = -1;
        /// <summary>
        /// Text of the currently selected unit; UpdateUnitText rewrites it whenever the index
        /// changes or entry 0 is renamed.
        /// </summary>
        private string _ConversionUnitText = String.Empty;
        /// <summary>
        /// 変換後の単位.
        /// </summary>
        public string ConversionUnitText
        {
            get
            {
                return this._ConversionUnitText;
            }
            set
            {
                this.SetProperty(ref this._ConversionUnitText, value);
            }
        }
        /// <summary>
        /// Position in ConversionUnitList of the selected unit; 0 picks the entry that the
        /// two-argument constructor adds with the instrument's unit.
        /// </summary>
        public int _ConversionUnitIndex = 0;
        /// <summary>
        /// 変換後の単位
        /// </summary>
        public int ConversionUnitIndex
        {
            get
            {
                return this._ConversionUnitIndex;
            }
            set
            {
                this.SetProperty(ref this._ConversionUnitIndex, value);
                // Runs after the index is stored so the text follows the new selection; an index
                // outside the list yields an empty string rather than an exception.
                this.UpdateUnitText();
            }
        }
        /// <summary>
        /// The two-argument constructor adds entry 0, and UpdateUnitList keeps it and replaces only
        /// the entries after it; ChangeDefaultUnitOfUnitList needs entry 0 to exist.
        /// </summary>
        private System.Collections.Generic.List<Omniace.Modules.ConversionSetting.UnitItem> _ConversionUnitList = new System.Collections.Generic.List<Omniace.Modules.ConversionSetting.UnitItem>();
        /// <summary>
        /// 変換後の単位リスト。
        /// Index 0は固定で、測定器からの単位。
        /// </summary>
        public System.Collections.Generic.List<Omniace.Modules.ConversionSetting.UnitItem> ConversionUnitList
        {
            get
            {
                return this._ConversionUnitList;
            }
            set
            {
                this.SetProperty(ref this._ConversionUnitList, value);
            }
        }
        /// <summary>
        /// Unit passed to the constructor; nothing in this class changes it afterwards.
        /// </summary>
        public string DefaultUnitText { get; set; } = string.Empty;
        /// <summary>
        /// Unit that GetUnitText returns when ConversionType is None. It starts equal to
        /// DefaultUnitText, and a channel can replace it, as the RA30-101 channel does with "V" or
        /// "mV" when its range changes.
        /// </summary>
        public string BaseUnitText { get; set; } = string.Empty;

        /// <summary>
        /// 変換ゲイン.
        /// </summary>
        private float _ConversionGain = 1;
        /// <summary>
        /// 変換オフセット.
        /// </summary>
        private float _ConversionOffset = 0;

        /// <summary>
        /// 変換タイプを取得.
        /// </summary>
        public ConversionTypeEnum ConversionType
        {
            get
            {
                return this._ConversionType;
            }
            set
            {
                this.SetProperty(ref this._ConversionType, value);
            }
        }
        /// <summary>
        /// 変換ゲインを取得.
        /// </summary>
        public float ConversionGain
        {
            get
            {
                return this._ConversionGain;
            }
            set
            {
                // The field is written directly and the converted points are recomputed before the
                // change is raised, so listeners read consistent values; only ConversionGain is
                // named in the event, not ConversionValue1 or ConversionValue2. Example: gain 2
                // with offset 1 and the default points 1 and -1 gives ConversionValue1 3 and
                // ConversionValue2 -1.
                this._ConversionGain = value;
                this.UpdateConversionMaxMin();
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 変換オフセットを取得.
        /// </summary>
        public float ConversionOffset
        {
            get
            {
                return this._ConversionOffset;
            }
            set
            {
                // Same order as the gain setter; with gain 1 and offset 0.5, the default points
                // become 1.5 and -0.5.
                this._ConversionOffset = value;
                this.UpdateConversionMaxMin();
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// グラフマックス値取得.
        /// </summary>
        public int BaseMax
        {
            get
            {
                // Reads through to the channel, so it throws if Channel has not been assigned.
                return this.Channel.Max;
            }
            set
            {
                this.Channel.Max = value;
            }
        }
        /// <summary>
        /// グラフミニマム値取得.
        /// </summary>
        public int BaseMin
        {
            get
            {
                return this.Channel.Min;
            }
            set
            {
                this.Channel.Min = value;
            }
        }
        /// <summary>
        /// 1点目の変換前の値を取得.
        /// </summary>
        public float BeforeValue1
        {
            get
            {
                return this._BeforeValue1;
            }
            set
            {
                // Each of the four point setters derives a new gain and offset from both pairs,
                // overwriting any values set through ConversionGain or ConversionOffset.
                this._BeforeValue1 = value;
                this.UpdateConversionGainOffset();
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 2点目の変換前の値を取得.
        /// </summary>
        public float BeforeValue2
        {
            get
            {
                return this._BeforeValue2;
            }
            set
            {
                this._BeforeValue2 = value;
                this.UpdateConversionGainOffset();
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 1点目の変換後の値を取得.
        /// </summary>
        public float ConversionValue1
        {
            get
            {
                return this._ConversionValue1;
            }
            set
            {
                this._ConversionValue1 = value;
                this.UpdateConversionGainOffset();
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 2点目の変換後の値を取得.
        /// </summary>
        public float ConversionValue2
        {
            get
            {
                return this._ConversionValue2;
            }
            set
            {
                this._ConversionValue2 = value;
                this.UpdateConversionGainOffset();
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 変換タイプのEnum.
        /// </summary>
        [System.Serializable()]
        public enum ConversionTypeEnum
        {
            /// <summary>
            /// Every method in this class treats Correnction and Points the same way; only None
            /// differs.
            /// </summary>
            None,
            Correnction,
            Points,
        }
        /// <summary>
        /// Selects which input range and which factors GetScale(ValueTypeEnum) combines.
        /// </summary>
        public enum ValueTypeEnum
        {
            Electricity,        //　電気信号のみ Max～Min
            PhysicalOriginal,   //　物理変換後オリジナル Max～Min
            PhysicalConversion, //　物理変換補正済み
        }

        /// <summary>
        /// 単位リストのクラス
        /// </summary>
        public class UnitItem
        {
            /// <summary>
            /// Index mirrors the item's position in ConversionUnitList as the constructor and
            /// UpdateUnitList build it.
            /// </summary>
            public UnitItem(int index, string unitText)
            {
                this.Index = index;
                this.UnitText = unitText;
            }
            public int Index
            {
                get;
                set;
            }
            public string UnitText
            {
                get;
                set;
            }
        }

        /// <summary>
        /// 変換クラスのConstructor.
        /// 
        /// $param チャンネルクラス.
        /// $param 測定器からの電圧の単位.
        /// </summary>
        public ConversionSetting(Channel channel, string unit)
        {
            // Channel is set first so that BaseMax, BaseMin and GetScale work; the instrument unit
            // becomes both the default and the base unit and fills entry 0 of the unit list.
            this.Channel = channel;
            this.DefaultUnitText = unit;
            this.BaseUnitText = unit;
            this.ConversionUnitList.Add(new UnitItem(0, unit));
        }
        /// <summary>
        /// Leaves Channel null and the unit list empty, so members that read Channel or entry 0 of
        /// the list fail until those are set.
        /// </summary>
        public ConversionSetting()
        {

        }
        /// <summary>
        /// クローンを作る.
        /// </summary>
        public object Clone()
        {
            // The clone shares Channel; the unit list and its items are copied, and change
            // subscribers are not carried over.
            var clone = (ConversionSetting)MemberwiseClone();
            // Gives the clone its own list of new UnitItem objects, so renaming a unit in one copy
            // does not change the other; a null list stays null.
            clone._ConversionUnitList = this._ConversionUnitList?.Select(u => new UnitItem(u.Index, u.UnitText)).ToList();
            // Clears the private event field of BindableBase on the clone by reflection; if no
            // field of that name is found, the null-conditional call does nothing and the clone
            // keeps the original's handlers.
            typeof(Prism.Mvvm.BindableBase).GetField("PropertyChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.SetValue(clone, null);
            return clone;
        }
        /// <summary>
        /// 変換式の傾きを取得.
        /// </summary>
        /// <param name="conversionType">変換タイプ</param>
        /// <returns>変換式の傾き。取得できない場合は0</returns>
        public double GetScale()
        {
            return GetScale(this.ConversionType);
        }
        public virtual double GetScale(ConversionTypeEnum conversionType)
        {
            // None uses the unconverted range with inversion; both conversion types use the
            // unprefixed range times the gain; any other value returns 0.
            switch (conversionType)
            {
                case ConversionTypeEnum.None:
                    return GetScale(ValueTypeEnum.PhysicalOriginal);
                case ConversionTypeEnum.Correnction:
                case ConversionTypeEnum.Points:
                    return GetScale(ValueTypeEnum.PhysicalConversion);
                default:
                    break;
            }
            return 0;
        }
        public virtual double GetScale(ValueTypeEnum valueType)
        {
            // 固定値はデシマル計算で正確な値を使用。
            // GBMから量子化するときに、shortの範囲になることを想定しているので、誤差が出ないように注意。
            decimal scale = 0;
            // Each case divides the input range span by the count span from Channel.Max to
            // Channel.Min in decimal, so a value like 20 / 64000 = 0.0003125 stays exact until the
            // final cast to double; equal Max and Min make the decimal division throw
            // DivideByZeroException.
            switch (valueType)
            {
                case ValueTypeEnum.Electricity:
                    // Electricity ignores both WaveInversion and the gain.
                    scale = ((decimal)this.Channel.GetOriginalInputRangeValueMax() - (decimal)this.Channel.GetOriginalInputRangeValueMin()) / ((decimal)this.BaseMax - (decimal)this.BaseMin);
                    break;
                case ValueTypeEnum.PhysicalOriginal:
                    scale = ((decimal)this.Channel.GetOriginalInputRangeValueMax() - (decimal)this.Channel.GetOriginalInputRangeValueMin()) / ((decimal)this.BaseMax - (decimal)this.BaseMin);
                    // WaveInversion flips the sign, so an inverted waveform converts with a
                    // negative slope.
                    scale *=  this.Channel.WaveInversion ? -1 : 1;
                    break;
                case ValueTypeEnum.PhysicalConversion:
                    // Uses the range without SI prefix, which for the RA30-101 sub-volt ranges is
                    // 0.5 rather than 500, then applies the gain after widening the float to
                    // decimal.
                    scale = ( (decimal)this.Channel.GetNonSIPrefixInputRangeValueMax() - (decimal)this.Channel.GetNonSIPrefixInputRangeValueMin()) / ((decimal)this.BaseMax - (decimal)this.BaseMin);
                    scale *=  this.Channel.WaveInversion ? -1 : 1;
                    scale *= (decimal)this.ConversionGain;
                    break;
                default:
                    break;
            }
            return (double)scale;
        }

        /// <summary>
        /// 変換式のオフセットを取得.
        /// </summary>
        /// <param name="conversionType">変換タイプ</param>
        /// <returns>変換式のオフセット取得できない場合は0.</returns>
        public double GetOffset()
        {
            return GetOffset(this.ConversionType);
        }
        public virtual double GetOffset(ConversionTypeEnum conversionType)
        {
            // None always yields 0.
            double offset = 0;
            switch (conversionType)
            {
                case ConversionTypeEnum.None:
                    break;
                case ConversionTypeEnum.Correnction:
                case ConversionTypeEnum.Points:
                    // Going through the float's text makes the double hold the decimal value the
                    // float prints as; for example 0.1f becomes 0.1 instead of 0.100000001490116.
                    // Formatting and parsing both use the current culture.
                    offset = Convert.ToDouble(this.ConversionOffset.ToString());
                    break;
                default:
                    break;
            }
            return offset;
        }

        /// <summary>
        /// ゲインの取得.
        /// Noneの場合は1f.
        /// </summary>
        public float GetGain()
        {
            // Unlike GetScale, this reports the raw gain, and it is 1 for None.
            float gain = 1f;
            switch (ConversionType)
            {
                case ConversionTypeEnum.None:
                    break;
                case ConversionTypeEnum.Correnction:
                case ConversionTypeEnum.Points:
                    gain = this.ConversionGain;
                    break;
                default:
                    break;
            }
            return gain;
        }
        /// <summary>
        /// 単位の取得
        /// </summary>
        public string GetUnitText()
        {
            // The conversion types report the unit selected from the list; None reports
            // BaseUnitText.
            var unit = this.BaseUnitText;
            var type = this.ConversionType;
            switch (type)
            {
                case ConversionTypeEnum.None:
                    break;
                case ConversionTypeEnum.Correnction:
                case ConversionTypeEnum.Points:
                    unit = this.ConversionUnitText;
                    break;
                default:
                    break;
            }
            return unit;
        }


        public void UpdateUnitText()
        {
            if (0 <= this.ConversionUnitIndex && this.ConversionUnitIndex < this.ConversionUnitList.Count)
            {
                this.ConversionUnitText = this.ConversionUnitList[this.ConversionUnitIndex].UnitText;
            }
            else
            {
                this.ConversionUnitText = String.Empty;
            }
        }
        /// <summary>
        /// Renames entry 0 in place, and UpdateUnitText refreshes the selected text in case entry 0
        /// is selected. The event is raised by name because changing an item does not go through
        /// SetProperty. Throws if the list is empty.
        /// </summary>
        public void ChangeDefaultUnitOfUnitList(string unit)
        {
            this.ConversionUnitList[0].UnitText = unit;
            this.UpdateUnitText();
            RaisePropertyChanged("ConversionUnitList");
        }
        /// <summary>
        /// Keeps entry 0 and replaces every later entry with customlist, numbered from 1: a list V,
        /// A with custom N, Pa becomes V, N, Pa at indexes 0, 1, 2. ConversionUnitText is not
        /// refreshed here, so it keeps the old text until the index is set again.
        /// </summary>
        public void UpdateUnitList(List<string> customlist)
        {
            if (this.ConversionUnitList.Count > 1)
            {
                this.ConversionUnitList.RemoveRange(1, this.ConversionUnitList.Count - 1);
            }
            for (int i = 0; i < customlist.Count; i++)
            {
                this.ConversionUnitList.Add(new UnitItem(i + 1, customlist[i]));
            }
            RaisePropertyChanged("ConversionUnitList");
        }

        # region reflection of value updated

        /// <summary>
        /// 変換後の値の更新.
        /// </summary>
        private void UpdateConversionMaxMin()
        {
            // Writes the fields instead of the setters so that UpdateConversionGainOffset is not
            // re-entered.
            this._ConversionValue1 = this.ConversionGain * this.BeforeValue1 + this.ConversionOffset;
            this._ConversionValue2 = this.ConversionGain * this.BeforeValue2 + this.ConversionOffset;
        }

        /// <summary>
        /// 変換ゲイン・オフセットの更新.
        /// </summary>
        private void UpdateConversionGainOffset()
        {
            // Uses the same text round trip as GetOffset, so the float points enter the arithmetic
            // as their printed decimal values.
            double beforeValue1 =Convert.ToDouble(this.BeforeValue1.ToString());
            double beforeValue2 =Convert.ToDouble(this.BeforeValue2.ToString());
            double conversionValue1 =Convert.ToDouble(this.ConversionValue1.ToString());
            double conversionValue2 =Convert.ToDouble(this.ConversionValue2.ToString());
            double diffBefore = beforeValue1 - beforeValue2;
            double diffConversion = conversionValue1 - conversionValue2;
            // Equal before values give gain 0, and the offset then equals ConversionValue1.
            // Example: points (1, 5) and (-1, 1) give gain 4 / 2 = 2 and offset 5 - 1 * 2 = 3.
            double gain = (diffBefore == 0) ? (0) : (diffConversion / diffBefore);
            double offset = conversionValue1 - this.BeforeValue1 * gain;
            // Writes the backing fields, which bypasses the gain and offset setters and the point
            // recompute they would trigger.
            this._ConversionGain = (float)gain;
            this._ConversionOffset = (float)offset;
        }
        #endregion
    }
}
