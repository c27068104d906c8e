/*
 * Holds recording settings from a parameter file in four groups: common settings, printer
 * recording, storage recording and memory recording. Load opens the file with a Profile and builds
 * each group through Profile.Get<T>, where Profile decides which sections and keys feed each type.
 * Every Load replaces all four group properties. PrinterRecordHeader and StorageRecordHeader are
 * two small holders of a combined sample size and a sample count, and Load does not fill them.
 */
using System;
using System.Threading.Tasks;
using Windows.Storage;

namespace Omniace.Models
{
    /// <summary>
    /// All four group properties stay null until Load has completed.
    /// </summary>
    public class RARecordParameterFile
    {
        // Publicメンバ

        // [共通設定]
        public CommomParameters CommomParameters { get; set; }

        // [プリンタ記録]
        public PrinterParameters PrinterParameters { get; set; }

        // [ストレージ記録]
        public StorageParameters StorageParameters { get; set; }

        // [メモリ記録]
        public MemoryParameters MemoryParameters { get; set; }


        public async Task Load(StorageFile file)
        {
            // A fresh Profile per call, so nothing read from a previously loaded file carries into
            // this one.
            Profile Pf = new Profile();
            // Open must finish before any Get, because the groups are built from the text it
            // loads.
            await Pf.Open(file);

            // [共通設定]、[プリンタ記録]、[ストレージ記録]、[メモリ記録] を一度に読み込む
            CommomParameters = Pf.Get<CommomParameters>();
            // Each assignment replaces the previous group, so references a caller took earlier
            // keep the values from the older file.
            PrinterParameters = Pf.Get<PrinterParameters>();
            StorageParameters = Pf.Get<StorageParameters>();
            MemoryParameters = Pf.Get<MemoryParameters>();
        }
    }

    // [共通設定]
    public class CommomParameters
    {
        // 記録プリセット
        public int RecordPreSet { get; set; }
        // 記録部数
        public int RecordNumber { get; set; }
        // 記録最大速度モード
        public int RecordMaxmumMode { get; set; }
        // 記録時間
        public long RecordTerm { get; set; }
        // 記録データ数
        public int RecordSampleCount { get; set; }
        // 記録待ち時間 年
        public int RecordWaitTime_year { get; set; }
        // 記録待ち時間 月
        public int RecordWaitTime_mon { get; set; }
        // 記録待ち時間 日
        public int RecordWaitTime_day { get; set; }
        // 記録待ち時間 時間
        public int RecordWaitTime_hour { get; set; }
        // 記録待ち時間 分
        public int RecordWaitTime_min { get; set; }
        // 記録待ち時間 秒
        public int RecordWaitTime_sec { get; set; }
        // 記録間隔時間
        public int RecordIntervalTerm { get; set; }
        // 最初の記録有効
        public int FirstRecordActive { get; set; }
        // 動作モード
        public int ControlMode { get; set; }

        // カスタム機能パラメータ トリガ開始
        public int CustomFunction_StartTrig { get; set; }
        // カスタム機能パラメータ トリガ停止
        public int CustomFunction_StopTrig { get; set; }
        // カスタム機能パラメータ リピート記録
        public int CustomFunction_RepeatRecord { get; set; }
        // カスタム機能パラメータ インターバル
        public int CustomFunction_Interval { get; set; }
        // カスタム機能パラメータ 開始時刻
        public int CustomFunction_StartTime { get; set; }
        // カスタム機能パラメータ ウィンドウ記録
        public int CustomFunction_WindowRecord { get; set; }
    }

    // [プリンタ記録]
    public class PrinterParameters
    {
        // プリンタ記録有効
        public int RecordActive { get; set; }
        // プリンタ記録サンプリング周期
        public int SamplingCycleSel { get; set; }
        // ユーザ指定時サンプリング周期 [us]
        public long UserSamplingCycle { get; set; }
        // ファイルサイズ
        public int FileSize { get; set; }
        // ペーパーフィード
        public int PrintActive { get; set; }
        // プリントシート数
        public int SheetNumber { get; set; }
        // 任意速度値
        public int AnySpeedValue { get; set; }
        // 任意速度単位
        public int AnySpeedUnit { get; set; }
        // 任意速度使用
        public int AnySpeedActive { get; set; }
    }

    // [ストレージ記録]
    public class StorageParameters
    {
        // ストレージ記録有効
        public int RecordActive { get; set; }
        // ストレージ記録サンプリング周期
        public int SamplingCycleSel { get; set; }
        // ユーザ指定時サンプリング周期 [us]
        public long UserSamplingCycle { get; set; }
        // ファイルサイズ
        public int FileSize { get; set; }
        // ストレージ記録データタイプ
        public int DataType { get; set; }
        // ウィンドウ記録間隔時間
        public long WindowRecUsec { get; set; }

    }

    // [メモリ記録]
    public class MemoryParameters
    {
        // メモリ記録有効
        public int RecordActive { get; set; }
        // メモリ記録サンプリング周期
        public int SamplingCycleSel { get; set; }
        // ユーザ指定時サンプリング周期 [us]
        public long UserSamplingCycle { get; set; }
        // メモリブロック数
        public int BlockNumber { get; set; }
        // ブロックあたりのサンプリング数（上位側）
        public int BlockSamlpeSize { get; set; }
        // 記録情報格納
        public int StorageSave { get; set; }
        // プリトリガ相当
        public int PreTriggerPosition { get; set; }
        // トリガ同期
        public int TriggerSyncActive { get; set; }
        // CSV出力の記録データ
        public int CSVOutput { get; set; }
        // CSV出力データ範囲
        public int CSVOutputRange { get; set; }
    }

    /// <summary>
    /// Combined size of one printer-record sample and the number of samples recorded; Load in this
    /// file does not assign it.
    /// </summary>
    public class PrinterRecordHeader
    {
        // プリンタ記録実データの1サンプリング結合後データサイズ
        public int OneSampleSize { get; set; }
        // 記録したサンプル数
        public long SampleCount { get; set; }
     
    }

    /// <summary>
    /// Same two values as PrinterRecordHeader, kept as a separate type for storage recording.
    /// </summary>
    public class StorageRecordHeader
    {
        // ストレージ記録実データの1サンプリング結合後データサイズ
        public int OneSampleSize { get; set; }
        // 記録したサンプル数
        public long SampleCount { get; set; }
    }

}
