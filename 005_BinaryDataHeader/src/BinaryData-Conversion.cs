/*
 * Defines XML-serializable values that carry conversion data: Conversion holds a float gain,
 * offset and unit string, and SettingValueAffectedByConversion pairs a double electrical value
 * with a double physical value. The XmlInclude attributes on SettingValueAffectedByConversion
 * register its three subclasses with XmlSerializer. A member declared as the base type can then
 * hold any of them and still round-trip. The subclasses add no members, so they differ only by XML
 * type name. RA30_104CalAffectedByConversion holds two RA30_104Cal instances under the same
 * Electrisity and Physical element names. There are no methods and no call order; every value is
 * set and read only through public properties.
 */
using System;
using System.Xml.Serialization;

namespace BinaryDataHeader
{
    /// <summary>
    /// 変換式の係数を管理します。
    /// </summary>
    [Serializable]
    public class Conversion
    {
        /// <summary>
        /// ゲインを保持します。
        /// </summary>
        private float gain;

        /// <summary>
        /// オフセットを保持します。
        /// </summary>
        private float offset;

        /// <summary>
        /// 物理量単位を保持します。
        /// </summary>
        private string unit;

        /// <summary>
        /// エレメント名Gainの読み出し/書き込みができるGainプロパティを取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "Gain")]
        public float Gain { get => gain; set => gain = value; }

        /// <summary>
        /// エレメント名Offsetの読み出し/書き込みができるOffsetプロパティを取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "Offset")]
        public float Offset { get => offset; set => offset = value; }

        /// <summary>
        /// エレメント名Unitの読み出し/書き込みができるUnitプロパティを取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "Unit")]
        public string Unit { get => unit; set => unit = value; }
    }

    /// <summary>
    /// 単位変換される設定値のクラスです。
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(RA30_104RFine))]
    [XmlInclude(typeof(RA30_104CalValue))]
    [XmlInclude(typeof(RA30_108Threshold))]
    public class SettingValueAffectedByConversion
    {
        /// <summary>
        /// 電圧値を保持します。
        /// </summary>
        private double electrisity;

        /// <summary>
        /// 物理量値を保持します。
        /// </summary>
        private double physical;

        /// <summary>
        /// エレメント名Electrisityの読み出し/書き込みができるElectrisityプロパティを
        /// 取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "Electrisity")]
        public double Electrisity { get => electrisity; set => electrisity = value; }

        /// <summary>
        /// エレメント名Physicalの読み出し/書き込みができるPhysicalプロパティを
        /// 取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "Physical")]
        public double Physical { get => physical; set => physical = value; }
    }

    /// <summary>
    /// RA30-104校正抵抗値設定値(R-FINE)です。
    /// </summary>
    [Serializable]
    public class RA30_104RFine : SettingValueAffectedByConversion
    {
    }

    /// <summary>
    /// RA30-104校正基準電圧値設定値です。
    /// </summary>
    [Serializable]
    public class RA30_104CalValue : SettingValueAffectedByConversion
    {
    }

    /// <summary>
    /// RA30-104校正に関する単位変換される設定値のクラスです。
    /// </summary>
    [Serializable]
    public class RA30_104CalAffectedByConversion
    {
        /// <summary>
        /// 電圧値の校正設定値を保持します。
        /// </summary>
        private RA30_104ModuleSpecific.RA30_104Cal electrisityCal;

        /// <summary>
        /// 物理量値の校正設定値を保持します。
        /// </summary>
        private RA30_104ModuleSpecific.RA30_104Cal physicalCal;

        /// <summary>
        /// エレメント名Electrisityの読み出し/書き込みができるElectrisityプロパティを
        /// 取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "Electrisity")]
        public RA30_104ModuleSpecific.RA30_104Cal Electrisity
        {
            // XmlSerializer reads this getter when writing the Electrisity element and uses the
            // setter below when reading it back, so both accessors must stay public for the value
            // to round-trip.
            get => electrisityCal;
            // The element name is fixed by the attribute as "Electrisity", so renaming the
            // property leaves the XML unchanged, but editing that string breaks reading of files
            // written earlier.
            set => electrisityCal = value;
        }

        /// <summary>
        /// エレメント名Physicalの読み出し/書き込みができるPhysicalプロパティを
        /// 取得/設定します。
        /// </summary>
        [XmlElement(ElementName ="Physical")]
        public RA30_104ModuleSpecific.RA30_104Cal Physical
        {
            // Serialized under "Physical", the same element name the scalar class uses, but here
            // the content is a whole RA30_104Cal instead of a double.
            get => physicalCal;
            set => physicalCal = value;
        }
    }

    /// <summary>
    /// RA30-108の単位変換される設定値
    /// (警報出力スレッシュ・ホールドの設定値)のクラスです。
    /// </summary>
    [Serializable]
    public class RA30_108Threshold : SettingValueAffectedByConversion
    {
    }
}
