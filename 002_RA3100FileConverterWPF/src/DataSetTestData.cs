namespace DataSetTestData
{
    /// <summary>
    /// One record (test) folder as the converter sees it: its name and date, the sample counts and
    /// sampling cycles read by CsvConverter.GetRecTestData, and where its CSV files go.
    /// </summary>
    public class TestDataTableRow
    {
        public bool Target;                 // 変換対象
        public string TestName;             // 記録名
        public string TestDate;             // 記録開始日時
        public long Printer;                // サンプル数（プリンタ）
        public long Storage;                // サンプル数（ストレージ）
        public long Memory;                 // ブロックサンプル数（メモリ）
        public int MemoryRecBlockNum;       // メモリブロック記録数
        public int MemoryBlockNum;          // メモリブロック数
        public string MemoryFile;           // 記録ブロック数/ブロック数
        public int PrinterCycle;            // プリンタ記録周期
        public long PrinterUserCycle;       // プリンタ記録周期(ユーザ設定周期)
        public int PrinterAnySpeedActive;   // 任意サンプリング機能 ON/OFF
        public int StorageCycle;            // ストレージ記録周期
        public int MemoryCycle;             // メモリ記録周期
        public string TestFolderPath;       // 記録フォルダパス
        public string CsvSubFolderName;     // 記録取り込みフォルダ名称
    }
}
