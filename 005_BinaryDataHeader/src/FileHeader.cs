using System;
using System.Xml.Serialization;

namespace BinaryDataHeader
{
    /// <summary>
    /// GC10記録用バイナリファイルのヘッダー情報を保持するクラスです。
    /// </summary>
    [Serializable]
    public class Record
    {
        /// <summary>
        /// 記録するデータの概要情報を保持します。
        /// </summary>
        private RecordInfo recordInfo;

        /// <summary>
        /// エレメント名RecordInfoの読み出し/書き込みができる
        /// RecordInfoプロパティを取得/設定します。
        /// </summary>
        public RecordInfo RecordInfo { get => recordInfo; set => recordInfo = value; }

        /// <summary>
        /// チャンネル情報を保持します。
        /// </summary>
        private ChInfo chInfo;

        /// <summary>
        /// エレメント名CHInfoの読み出し/書き込みができる
        /// ChInfoプロパティを取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "CHInfo")]
        public ChInfo ChInfo { get => chInfo; set => chInfo = value; }

        /// <summary>
        /// ステータス関連の情報を保持します。
        /// </summary>
        private StatusInfo statusInfo;

        /// <summary>
        /// エレメント名StatusInfoの読み出し/書き込みができる
        /// StatusInfoプロパティを取得/設定します。
        /// </summary>
        public StatusInfo StatusInfo { get => statusInfo; set => statusInfo = value; }

        /// <summary>
        /// プリンタ関連の情報を保持します。
        /// </summary>
        private PrinterInfo printerInfo;

        /// <summary>
        /// エレメント名PrinterInfoの読み出し/書き込みができる
        /// PrinterInfoプロパティを取得/設定します。
        /// </summary>
        public PrinterInfo PrinterInfo { get => printerInfo; set => printerInfo = value; }

        /// <summary>
        /// SSD関連の情報を保持します。
        /// </summary>
        private SSDInfo ssdInfo;

        /// <summary>
        /// エレメント名SSDInfoの読み出し/書き込みができる
        /// SSDInfoプロパティを取得/設定します。
        /// </summary>
        public SSDInfo SSDInfo { get => ssdInfo; set => ssdInfo = value; }

        /// <summary>
        /// メモリ関連の情報を保持します。
        /// </summary>
        private MemoryInfo memoryInfo;

        /// <summary>
        /// エレメント名MemoryInfoの読み出し/書き込みができる
        /// MemoryInfoプロパティを取得/設定します。
        /// </summary>
        public MemoryInfo MemoryInfo { get => memoryInfo; set => memoryInfo = value; }

        /// <summary>
        /// トリガー設定関連の情報を保持します。
        /// </summary>
        private TriggerSetting triggerSetting;

        /// <summary>
        /// エレメント名TriggerSettingMemoの読み出し/書き込みができる
        /// TriggerSettingプロパティを取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "TriggerSettingMemo")]
        public TriggerSetting TriggerSetting { get => triggerSetting; set => triggerSetting = value; }
    }

    /// <summary>
    /// 記録するデータの概要情報のクラスです。
    /// </summary>
    [Serializable]
    public class RecordInfo
    {
        /// <summary>
        /// コントローラに接続しているPC名を保持します。
        /// </summary>
        private string pcName;

        /// <summary>
        /// エレメント名PCNameの読み出し/書き込みができる
        /// PCNameプロパティを取得/設定します。
        /// </summary>
        public string PCName { get => pcName; set => pcName = value; }

        /// <summary>
        /// シリアル番号を保持します。
        /// </summary>
        private string serialNumber;

        /// <summary>
        /// エレメント名SerialNumberの読み出し/書き込みができる
        /// SerialNumberプロパティを取得/設定します。
        /// </summary>
        public string SerialNumber { get => serialNumber; set => serialNumber = value; }

        /// <summary>
        /// バージョンを保持します。
        /// </summary>
        private string version;

        /// <summary>
        /// エレメント名Versionの読み出し/書き込みができる
        /// Versionプロパティを取得/設定します。
        /// </summary>
        public string Version { get => version; set => version = value; }

        /// <summary>
        /// 記録のタイトルを保持します。
        /// </summary>
        private string recordTitle;

        /// <summary>
        /// エレメント名RecordTitleの読み出し/書き込みができる
        /// RecordTitleプロパティを取得/設定します。
        /// </summary>
        public string RecordTitle { get => recordTitle; set => recordTitle = value; }

        /// <summary>
        /// 記録する際の実測時間情報を保持します。
        /// </summary>
        private RecordTime recordTime;

        /// <summary>
        /// エレメント名RecordTimeの読み出し/書き込みができる
        /// RecordTimeプロパティを取得/設定します。
        /// </summary>
        [XmlElement("RecordTime")]
        public RecordTime RecordTime { get => recordTime; set => recordTime = value; }
    }

    /// <summary>
    /// 記録する際の実測時間のクラスです。
    /// </summary>
    [Serializable]
    public class RecordTime
    {
        /// <summary>
        /// 属性Whenの設定値を保持します。
        /// </summary>
        private RecordTimeWhen when;

        /// <summary>
        /// 属性名Whenの読み出し/書き込みができる
        /// Whenプロパティを取得/設定します。
        /// </summary>
        [XmlAttribute(AttributeName = "When")]
        public RecordTimeWhen When { get => when; set => when = value; }

        /// <summary>
        /// 記録する際の実測時間の値を保持します。
        /// </summary>
        private string recordTime;

        /// <summary>
        /// テキストノードの読み出し/書き込みができる
        /// DateTimeプロパティを取得/設定します。
        /// </summary>
        [XmlText]
        public string DateTime { get => recordTime; set => recordTime = value; }
    }

    /// <summary>
    /// ステータス関連の情報のクラスです。
    /// </summary>
    [Serializable]
    public class StatusInfo
    {
        /// <summary>
        /// バイナリデータ情報を保持します。
        /// </summary>
        private BinaryData binaryData;

        /// <summary>
        /// バイナリデータ情報を取得/設定します。
        /// </summary>
        public BinaryData BinaryData { get => binaryData; set => binaryData = value; }
    }

    /// <summary>
    /// CHINFO要素の基本設定です。
    /// 
    /// バイナリファイルは、SSD,PRINTER用、メモリ用に
    /// 最大2つのバイナリファイルがあり、
    /// おのおのの記録情報を記録するために使用します。
    /// </summary>
    [Serializable]
    public class TargetInfo
    {
        /// <summary>
        /// サンプリング周期を保持します。
        /// </summary>
        private string samplingCycle;

        /// <summary>
        /// エレメント名SamplingCycleの読み出し/書き込みができる
        /// SamplingCycleプロパティを取得/設定します。
        /// </summary>
        public string SamplingCycle { get => samplingCycle; set => samplingCycle = value; }

        /// <summary>
        ///記録データ型を保持します。
        /// </summary>
        private RecordDataType recordDataType;

        /// <summary>
        /// エレメント名DataFormatの読み出し/書き込みができる
        /// RecordDataTypeプロパティを取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "DataFormat")]
        public RecordDataType RecordDataType { get => recordDataType; set => recordDataType = value; }

        /// <summary>
        /// 1サンプルあたりのデータサイズを保持します。
        /// </summary>
        private int oneSampleSize;

        /// <summary>
        /// 1サンプルあたりのデータサイズを取得/設定します。
        /// </summary>
        public int OneSampleSize { get => oneSampleSize; set => oneSampleSize = value; }

        /// <summary>
        /// バイナリ情報を保持します。
        /// </summary>
        private BinaryInfo binaryInfo;

        /// <summary>
        /// エレメント名BinaryInfoの読み出し/書き込みができる
        /// BinaryInfoプロパティを取得/設定します。
        /// </summary>
        public BinaryInfo BinaryInfo { get => binaryInfo; set => binaryInfo = value; }
    }

    /// <summary>
    /// SSD記録の場合のCHINFO要素の設定です。
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "SSDInfo")]
    public class SSDInfo : TargetInfo
    {
        /// <summary>
        /// サンプル数を保持します。
        /// </summary>
        private UInt64 sampleCount;

        /// <summary>
        /// サンプル数を取得/設定します。
        /// </summary>
        public UInt64 SampleCount { get => sampleCount; set => sampleCount = value; }
    }

    /// <summary>
    /// プリンター記録の場合のCHINFO要素の設定です。
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "PrintInfo")]
    public class PrinterInfo : TargetInfo
    {
        /// <summary>
        /// サンプル数を保持します。
        /// </summary>
        private UInt64 sampleCount;

        /// <summary>
        /// サンプル数を取得/設定します。
        /// </summary>
        public UInt64 SampleCount { get => sampleCount; set => sampleCount = value; }
    }

    /// <summary>
    /// メモリ記録の場合のCHINFO要素の設定です。
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "MemoryInfo")]
    public class MemoryInfo : TargetInfo
    {
        /// <summary>
        /// メモリブロックの数を保持します。
        /// </summary>
        private int numOfBlocks;

        /// <summary>
        /// エレメント名NumOfBlocksの読み出し/書き込みができる
        /// NumOfBlocksプロパティを取得/設定します。
        /// </summary>
        public int NumOfBlocks { get => numOfBlocks; set => numOfBlocks = value; }

        /// <summary>
        /// メモリの各ブロックの情報を保持します。
        /// </summary>
        private MemoryBlockSamplePoints blockSamplePoints;

        /// <summary>
        /// エレメント名BlockSamplePointsの読み出し/書き込みができる
        /// BlockSamplePointsプロパティを取得/設定します。
        /// </summary>
        public MemoryBlockSamplePoints BlockSamplePoints { get => blockSamplePoints; set => blockSamplePoints = value; }

        /// <summary>
        /// エンドレスモードかどうかを保持します。
        /// </summary>
        private OnOff endlessMode;

        /// <summary>
        /// エレメント名EndlessModeの読み出し/書き込みができる
        /// EndlessModeプロパティを取得/設定します。
        /// </summary>
        public OnOff EndlessMode { get => endlessMode; set => endlessMode = value; }

        /// <summary>
        /// プリトリガー位置を保持します。
        /// </summary>
        private ValueType preTriggerPosition;

        /// <summary>
        /// エレメント名PreTriggerPositionの読み出し/書き込みができる
        /// PreTriggerPositionプロパティを取得/設定します。
        /// </summary>
        public ValueType PreTriggerPosition { get => preTriggerPosition; set => preTriggerPosition = value; }

        /// <summary>
        /// 記録を開始したブロックの番号を保持します。
        /// </summary>
        private int firstBlockNo;

        /// <summary>
        /// エレメント名FirstBlockNoの読み出し/書き込みができる
        /// FirstBlockNoプロパティを取得/設定します。
        /// </summary>
        public int FirstBlockNo { get => firstBlockNo; set => firstBlockNo = value; }

        /// <summary>
        /// 各記録ブロックの情報を保持します。
        /// </summary>
        private Block[] recordedBlocks;

        /// <summary>
        /// エレメント名RecordedBlocksの読み出し/書き込みができる
        /// RecordedBlocksプロパティを取得/設定します。
        /// </summary>
        public Block[] RecordedBlocks { get => recordedBlocks; set => recordedBlocks = value; }
    }

    /// <summary>
    /// 各記録ブロックの情報のクラスです。
    /// </summary>
    [Serializable]
    public class Block
    {
        /// <summary>
        /// メモリブロックのNo.を保持します。
        /// </summary>
        private int no;

        /// <summary>
        /// 属性Noの読み出し/書き込みができる
        /// Noプロパティを取得/設定します。
        /// </summary>
        [XmlAttribute(AttributeName = "No")]
        public int No { get => no; set => no = value; }

        /// <summary>
        /// 記録したサンプル数を保持します。
        /// </summary>
        private UInt64 sampleCount;

        /// <summary>
        /// エレメント名SampleCountの読み出し/書き込みができる
        /// SampleCountプロパティを取得/設定します。
        /// </summary>
        public UInt64 SampleCount { get => sampleCount; set => sampleCount = value; }

        /// <summary>
        /// ブロック毎のトリガーポイントを保持します。
        /// </summary>
        private UInt64 triggerPoint;

        /// <summary>
        /// エレメント名TriggerPointの読み出し/書き込みができる
        /// TriggerPointプロパティを取得/設定します。
        /// </summary>
        public UInt64 TriggerPoint { get => triggerPoint; set => triggerPoint = value; }

        /// <summary>
        /// 複数ブロックにまたがる場合のトリガーポイントを保持します。
        /// </summary>
        private UInt64 totalSampleCountAtTriggerPoint;

        /// <summary>
        /// エレメント名TotalSampleCountAtTriggerPointの読み出し/書き込みができる
        /// TotalSampleCountAtTriggerPointプロパティを取得/設定します。
        /// </summary>
        public UInt64 TotalSampleCountAtTriggerPoint { get => totalSampleCountAtTriggerPoint; set => totalSampleCountAtTriggerPoint = value; }
    }

    /// <summary>
    /// バイナリファイルに記録する際のバイナリ情報のクラスです。
    /// </summary>
    [Serializable]
    public class BinaryInfo
    {
        /// <summary>
        ///１サンプルあたりのデータ形式を保持します。
        /// </summary>
        private string oneSampleFormat;

        /// <summary>
        /// エレメント名OneSampleFormatの読み出し/書き込みができる
        /// OneSampleFormatプロパティを取得/設定します。
        /// </summary>
        public string OneSampleFormat { get => oneSampleFormat; set => oneSampleFormat = value; }
    }

    /// <summary>
    /// トリガー情報のクラスです。
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "TriggerSettingMemo")]
    public class TriggerSetting
    {
        /// <summary>
        /// メモリ記録のトリガー情報を保持します。
        /// </summary>
        private MemoryTrigger memoryTrigger;

        /// <summary>
        /// エレメント名MemoryTriggerの読み出し/書き込みができる
        /// MemoryTriggerプロパティを取得/設定します。
        /// </summary>
        public MemoryTrigger MemoryTrigger { get => memoryTrigger; set => memoryTrigger = value; }
    }

    /// <summary>
    /// メモリ記録のトリガー情報のクラスです。
    /// </summary>
    [Serializable]
    public class MemoryTrigger
    {
        /// <summary>
        /// メモリ記録のトリガーモードを保持します。
        /// </summary>
        private MemoryTriggerMode memoryTriggerMode;

        /// <summary>
        /// エレメント名Modeの読み出し/書き込みができる
        /// MemoryTriggerModeプロパティを取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "Mode")]
        public MemoryTriggerMode MemoryTriggerMode { get => memoryTriggerMode; set => memoryTriggerMode = value; }

        /// <summary>
        /// トリガー入力用のチャンネルの要素を保持します。
        /// </summary>
        private Trigger[] triggers;

        /// <summary>
        /// エレメント名Triggersの読み出し/書き込みができる
        /// Triggersプロパティを取得/設定します。
        /// </summary>
        public Trigger[] Triggers { get => triggers; set => triggers = value; }
    }

    /// <summary>
    /// トリガー入力用のチャンネルの要素のクラスです。
    /// </summary>
    [Serializable]
    public class Trigger
    {
        /// <summary>
        /// エレメントの種別を保持します。
        /// なお1つのtriggerには必ず1～3要素(トリガーモード次第)を含みます。
        /// </summary>
        private int no;

        /// <summary>
        /// 属性Noの読み出し/書き込みができる
        /// Noプロパティを取得/設定します。
        /// </summary>
        [XmlAttribute(AttributeName = "No")]
        public int No { get => no; set => no = value; }

        /// <summary>
        /// トリガー入力をチャンネルを保持します。
        /// チャンネルは、モジュールが取り付けられていて、
        /// アナログ入力の場合のみ、指定できます。
        /// </summary>
        private ChannelRef channelRef;

        /// <summary>
        /// エレメント名Channel-Refの読み出し/書き込みができる
        /// ChannelRefプロパティを取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "Channel-Ref")]
        public ChannelRef ChannelRef { get => channelRef; set => channelRef = value; }

        /// <summary>
        /// トリガー入力チャンネルのローパスフィルターのカットオフ周波数を保持します。
        /// トリガー入力チャンネルに周波数フィルタをかけることにより、
        /// 特定周波数での誤動作を防ぐことができます。
        /// </summary>
        private ValueType filter;

        /// <summary>
        /// エレメント名Filterの読み出し/書き込みができる
        /// Filterプロパティを取得/設定します。
        /// </summary>
        public ValueType Filter { get => filter; set => filter = value; }

        /// <summary>
        /// モジュール特有のトリガー設定情報を保持します。
        /// </summary>
        private ModuleTypeSpecific moduleTypeSpecific;

        /// <summary>
        /// エレメント名ModuleType-Specificの読み出し/書き込みができる
        /// ModuleTypeSpecificプロパティを取得/設定します。
        /// </summary>
        [XmlElement(ElementName = "ModuleType-Specific")]
        public ModuleTypeSpecific ModuleTypeSpecific { get => moduleTypeSpecific; set => moduleTypeSpecific = value; }
    }

    /// <summary>
    /// トリガー入力用のチャンネルのクラスです。
    /// </summary>
    [Serializable]
    public class ChannelRef
    {
        /// <summary>
        /// チャンネルIDを保持します。
        /// </summary>
        private string name;

        /// <summary>
        /// 属性Nameの読み出し/書き込みができる
        /// Nameプロパティを取得/設定します。
        /// </summary>
        [XmlAttribute(AttributeName = "Name")]
        public string Name { get => name; set => name = value; }

        /// <summary>
        /// チャンネル番号を保持します。
        /// </summary>
        private string chNo;

        /// <summary>
        /// 属性Chの読み出し/書き込みができる
        /// ChNoプロパティを取得/設定します。
        /// </summary>
        [XmlAttribute(AttributeName = "Ch")]
        public string ChNo { get => chNo; set => chNo = value; }

        /// <summary>
        /// スロット番号を保持します。
        /// </summary>
        private string slotNo;

        /// <summary>
        /// 属性Slotの読み出し/書き込みができる
        /// SlotNoプロパティを取得/設定します。
        /// </summary>
        [XmlAttribute(AttributeName = "Slot")]
        public string SlotNo { get => slotNo; set => slotNo = value; }
    }

    /// <summary>
    /// モジュール特有のトリガー設定情報のクラスです。
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(ModuleTypeSpecificAnalog))]
    [XmlInclude(typeof(ModuleTypeSpecificLogic))]
    public class ModuleTypeSpecific
    {
    }

    /// <summary>
    /// モジュール特有のトリガー設定情報
    /// (チャンネルが属するモジュールの種別がアナログの場合)のクラスです。
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "Analog")]
    public class ModuleTypeSpecificAnalog : ModuleTypeSpecific
    {
        /// <summary>
        /// トリガー入力チャンネルの検出方法を保持します。
        /// </summary>
        private TriggerAnalogDetection detection;

        /// <summary>
        /// エレメント名Detectionの読み出し/書き込みができる
        /// Detectionプロパティを取得/設定します。
        /// </summary>
        public TriggerAnalogDetection Detection { get => detection; set => detection = value; }

        /// <summary>
        /// 上側しきい値を保持します。
        /// </summary>
        private Threshold upperThreshold;

        /// <summary>
        /// エレメント名UpperThresholdの読み出し/書き込みができる
        /// UpperThresholdプロパティを取得/設定します。
        /// </summary>
        public Threshold UpperThreshold { get => upperThreshold; set => upperThreshold = value; }

        /// <summary>
        /// 下側しきい値を保持します。
        /// </summary>
        private Threshold lowerThreshold;

        /// <summary>
        /// エレメント名LowerThresholdの読み出し/書き込みができる
        /// LowerThresholdプロパティを取得/設定します。
        /// </summary>
        public Threshold LowerThreshold { get => lowerThreshold; set => lowerThreshold = value; }
    }

    /// <summary>
    /// しきい値のクラスです。
    /// </summary>
    [Serializable]
    public class Threshold
    {
        /// <summary>
        /// 単位を保持します。
        /// </summary>
        private string unit;

        /// <summary>
        /// 属性Unitの読み出し/書き込みができる
        /// Unitプロパティを取得/設定します。
        /// </summary>
        [XmlAttribute(AttributeName = "Unit")]
        public string Unit { get => unit; set => unit = value; }

        /// <summary>
        /// 値を保持します。
        /// </summary>
        private double _value;

        /// <summary>
        /// テキストノードの読み出し/書き込みができる
        /// Valueプロパティを取得/設定します。
        /// </summary>
        [XmlText]
        public double Value { get => _value; set => _value = value; }
    }

    /// <summary>
    /// 換算値のクラスです。
    /// </summary>
    [Serializable]
    public class ConvertedValue
    {
        /// <summary>
        /// 単位を保持します。
        /// </summary>
        private string unit;

        /// <summary>
        /// 属性Unitの読み出し/書き込みができる
        /// Unitプロパティを取得/設定します。
        /// </summary>
        [XmlAttribute(AttributeName = "Unit")]
        public string Unit { get => unit; set => unit = value; }

        /// <summary>
        /// 値を保持します。
        /// </summary>
        private double _value;

        /// <summary>
        /// テキストノードの読み出し/書き込みができる
        /// Valueプロパティを取得/設定します。
        /// </summary>
        [XmlText]
        public double Value { get => _value; set => _value = value; }
    }

    /// <summary>
    /// モジュール特有のトリガー設定情報
    /// (チャンネルが属するモジュールの種別がロジックの場合)のクラスです。
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "Logic")]
    public class ModuleTypeSpecificLogic : ModuleTypeSpecific
    {
        /// <summary>
        ///トリガー入力チャンネルの検出方法を保持します。
        /// </summary>
        private TriggerLogicDetection detection;

        /// <summary>
        /// エレメント名Detectionの読み出し/書き込みができる
        /// Detectionプロパティを取得/設定します。
        /// </summary>
        public TriggerLogicDetection Detection { get => detection; set => detection = value; }

        /// <summary>
        /// ビットパターンを保持します。
        /// </summary>
        private BitPattern bitPattern;

        /// <summary>
        /// エレメント名BitPatternの読み出し/書き込みができる
        /// BitPatternプロパティを取得/設定します。
        /// </summary>
        public BitPattern BitPattern { get => bitPattern; set => bitPattern = value; }
    }

    /// <summary>
    /// ビットパターン情報を表現します。
    /// </summary>
    [Serializable]
    public class BitPattern
    {
        /// <summary>
        /// CH1のビットパターンを保持します。
        /// </summary>
        private BitPatternState ch1;

        /// <summary>
        /// エレメント名CH1の読み出し/書き込みができる
        /// CH1プロパティを取得/設定します。
        /// </summary>
        public BitPatternState CH1 { get => ch1; set => ch1 = value; }

        /// <summary>
        /// CH2のビットパターンを保持します。
        /// </summary>
        private BitPatternState ch2;

        /// <summary>
        /// エレメント名CH2の読み出し/書き込みができる
        /// CH2プロパティを取得/設定します。
        /// </summary>
        public BitPatternState CH2 { get => ch2; set => ch2 = value; }

        /// <summary>
        /// CH3のビットパターンを保持します。
        /// </summary>
        private BitPatternState ch3;

        /// <summary>
        /// エレメント名CH3の読み出し/書き込みができる
        /// CH3プロパティを取得/設定します。
        /// </summary>
        public BitPatternState CH3 { get => ch3; set => ch3 = value; }

        /// <summary>
        /// CH4のビットパターンを保持します。
        /// </summary>
        private BitPatternState ch4;

        /// <summary>
        /// エレメント名CH4の読み出し/書き込みができる
        /// CH4プロパティを取得/設定します。
        /// </summary>
        public BitPatternState CH4 { get => ch4; set => ch4 = value; }

        /// <summary>
        /// CH5のビットパターンを保持します。
        /// </summary>
        private BitPatternState ch5;

        /// <summary>
        /// エレメント名CH5の読み出し/書き込みができる
        /// CH5プロパティを取得/設定します。
        /// </summary>
        public BitPatternState CH5 { get => ch5; set => ch5 = value; }

        /// <summary>
        /// CH6のビットパターンを保持します。
        /// </summary>
        private BitPatternState ch6;

        /// <summary>
        /// エレメント名CH6の読み出し/書き込みができる
        /// CH6プロパティを取得/設定します。
        /// </summary>
        public BitPatternState CH6 { get => ch6; set => ch6 = value; }

        /// <summary>
        /// CH7のビットパターンを保持します。
        /// </summary>
        private BitPatternState ch7;

        /// <summary>
        /// エレメント名CH7の読み出し/書き込みができる
        /// CH7プロパティを取得/設定します。
        /// </summary>
        public BitPatternState CH7 { get => ch7; set => ch7 = value; }

        /// <summary>
        /// CH8のビットパターンを保持します。
        /// </summary>
        private BitPatternState ch8;

        /// <summary>
        /// エレメント名CH8の読み出し/書き込みができる
        /// CH8プロパティを取得/設定します。
        /// </summary>
        public BitPatternState CH8 { get => ch8; set => ch8 = value; }
    }
}
