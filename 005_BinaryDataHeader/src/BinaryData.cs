using System;
using System.Xml.Serialization;

namespace BinaryDataHeader
{
    /// <summary>
    /// バイナリデータのクラスです。
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(BinaryDataInt8))]
    [XmlInclude(typeof(BinaryDataInt16))]
    [XmlInclude(typeof(BinaryDataInt32))]
    [XmlInclude(typeof(BinaryDataInt64))]
    [XmlInclude(typeof(BinaryDataUInt8))]
    [XmlInclude(typeof(BinaryDataUInt16))]
    [XmlInclude(typeof(BinaryDataUInt32))]
    [XmlInclude(typeof(BinaryDataUInt64))]
    [XmlInclude(typeof(BinaryDataBitFlag))]
    public class BinaryData
    {
        /// <summary>
        /// バイナリデータのバイトサイズを保持します。
        /// </summary>
        private int size;

        /// <summary>
        /// バイナリデータのバイトサイズを取得/設定します。
        /// </summary>
        public int Size { get => size; set => size = value; }

        /// <summary>
        /// バイナリデータのオフセットを保持します。
        /// </summary>
        private BinaryDataOffset offset;

        /// <summary>
        /// バイナリデータのオフセットを取得/設定します。
        /// </summary>
        public BinaryDataOffset Offset { get => offset; set => offset = value; }

        /// <summary>
        /// バイナリデータの電気量変換情報を保持します。
        /// </summary>
        private ADCountToElectricity toElectricity;

        /// <summary>
        /// エレメント名ToElectricityの読み出し/書き込みができるToElectricityプロパティを
        /// 取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "ToElectricity")]
        public ADCountToElectricity ToElectricity { get => toElectricity; set => toElectricity = value; }

        /// <summary>
        /// バイナリデータの物理量変換情報を保持します。
        /// </summary>
        private ADCountToPhysical toPhysical;

        /// <summary>
        /// エレメント名ToPhysicalの読み出し/書き込みができるToPhysicalプロパティを
        /// 取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "ToPhysical")]
        public ADCountToPhysical ToPhysical { get => toPhysical; set => toPhysical = value; }
    }

    /// <summary>
    /// バイナリデータ型がsigned 8bitのクラスです。
    /// </summary>
    [Serializable]
    [XmlType(TypeName ="Int8")]
    public class BinaryDataInt8 : BinaryData
    {
    }

    /// <summary>
    /// バイナリデータ型がsigned 16bitのクラスです。
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "Int16")]
    public class BinaryDataInt16 : BinaryData
    {
    }

    /// <summary>
    /// バイナリデータ型がsigned 32bitのクラスです。
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "Int32")]
    public class BinaryDataInt32 : BinaryData
    {
    }

    /// <summary>
    /// バイナリデータ型がsigned 64bitのクラスです。
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "Int64")]
    public class BinaryDataInt64 : BinaryData
    {
    }

    /// <summary>
    /// バイナリデータ型がUnsigned 8bitのクラスです。
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "UInt8")]
    public class BinaryDataUInt8 : BinaryData
    {
    }

    /// <summary>
    /// バイナリデータ型がUnsigned 16bitのクラスです。
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "UInt16")]
    public class BinaryDataUInt16 : BinaryData
    {
    }

    /// <summary>
    /// バイナリデータ型がUnsigned 32bitのクラスです。
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "UInt32")]
    public class BinaryDataUInt32 : BinaryData
    {
    }

    /// <summary>
    /// バイナリデータ型がUnsigned 64bitのクラスです。
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "UInt64")]
    public class BinaryDataUInt64 : BinaryData
    {
    }

    /// <summary>
    /// バイナリデータ型がビットフラグのクラスです。
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "BitFlag")]
    public class BinaryDataBitFlag : BinaryData
    {
    }

    /// <summary>
    /// バイナリデータのオフセットのクラスです。
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(BinaryDataOffsetAnalog))]
    [XmlInclude(typeof(BinaryDataOffsetLogic))]
    [XmlInclude(typeof(BinaryDataOffsetStatus))]
    public class BinaryDataOffset
    {
        /// <summary>
        /// 通常時のオフセットを保持します。
        /// </summary>
        private int normal;

        /// <summary>
        /// エレメント名Normalの読み出し/書き込みができるNormalプロパティを取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "Normal")]
        public int Normal { get => normal; set => normal = value; }

        /// <summary>
        /// P-P機能用のオフセットを保持します。
        /// </summary>
        private int pp1;

        /// <summary>
        /// エレメント名P-P1の読み出し/書き込みができるPp1プロパティを取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "P-P1")]
        public int Pp1 { get => pp1; set => pp1 = value; }
    }

    /// <summary>
    /// バイナリデータのオフセットのクラスです。
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "Module")]
    public class BinaryDataOffsetModule : BinaryDataOffset
    {
        /// <summary>
        /// P-P機能用のオフセットを保持します。
        /// </summary>
        private int pp2;

        /// <summary>
        /// エレメント名P-P2の読み出し/書き込みができるPp2プロパティを取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "P-P2")]
        public int Pp2 { get => pp2; set => pp2 = value; }
    }

    /// <summary>
    /// 種類がアナログモジュールの
    /// バイナリデータのオフセットのクラスです。
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "AnalogModule")]
    public class BinaryDataOffsetAnalog : BinaryDataOffsetModule
    {
    }

    /// <summary>
    /// 種類がロジックモジュールの
    /// バイナリデータのオフセットのクラスです。
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "LogicModule")]
    public class BinaryDataOffsetLogic : BinaryDataOffsetModule
    {
    }

    /// <summary>
    /// 種類がステータスの
    /// バイナリデータのオフセットのクラスです。
    /// </summary>
    [Serializable]
    [XmlType(TypeName ="Status")]
    public class BinaryDataOffsetStatus : BinaryDataOffset
    {
    }

    /// <summary>
    /// AD Countの値から各換算への基本情報のクラスです。
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(ADCountToElectricity))]
    [XmlInclude(typeof(ADCountToPhysical))]
    public class BinaryDataADCountToValue
    {
        /// <summary>
        /// ゲインを保持します。
        /// </summary>
        private double gain;

        /// <summary>
        /// エレメント名Gainの読み出し/書き込みができるGainプロパティを取得/設定します。
        /// </summary>
        public double Gain { get => gain; set => gain = value; }

        /// <summary>
        /// オフセットを保持します。
        /// </summary>
        private double offset;

        /// <summary>
        /// エレメント名Offsetの読み出し/書き込みができるOffsetプロパティを取得/設定します。
        /// </summary>
        public double Offset { get => offset; set => offset = value; }

        /// <summary>
        /// 単位を保持します。
        /// </summary>
        private string unit;

        /// <summary>
        /// エレメント名Unitの読み出し/書き込みができるUnitプロパティを取得/設定します。
        /// </summary>
        public string Unit { get => unit; set => unit = value; }
    }

    /// <summary>
    /// AD Countの値から電気量への換算情報クラスです。
    /// </summary>
    [Serializable]
    public class ADCountToElectricity : BinaryDataADCountToValue
    {
    }

    /// <summary>
    /// AD Countの値から物理量への換算情報クラスです。
    /// </summary>
    [Serializable]
    public class ADCountToPhysical : BinaryDataADCountToValue
    {
    }
}
