/*
 * Converts recorded printer, storage and memory data into CSV files. ExeFileConvert first copies
 * Settings.Default into shared static g* fields through LoadSettings. For each target row it then
 * calls the writer of every recording kind whose check flag is set. For memory,
 * SeparateCsvFileData_MemoryAsync reads the block list from Memory/Header.txt, orders the blocks
 * and builds the header lines once. It streams each block's M{n}.bin through
 * ConvertBlockRowsAsync, which hands rows in batches to a local writer that starts a new numbered
 * CSV file every gintMaxSize rows. The read/write flags and the static strUseFolder and strUseFile
 * follow each step, so the catch in ExeFileConvert can name the folder and file that was in use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Windows.Storage;
using DataSetTestData;
using RA3100FileConverterWPF.Properties;
using static RA3100FileConverterWPF.MDF4WriterAPI;

namespace RA3100FileConverterWPF
{
    internal partial class CsvConverter
    {
        // ------------------------------
        // 記録フォルダのファイル・セクション・キー名称（006 の同じファイルの読み手と同じ名前）
        // ------------------------------
        public const string DEF_REC_INFO_FILE_NAME = "RecordHeader.txt";
        public const string DEF_REC_INFO_SECSION_RECORD = "Record";
        public const string DEF_REC_INFO_KEY_RECSTARTTIME = "RecStartTime";
        public const string DEF_REC_INFO_SECSION_VERSION = "Version";
        public const string DEF_REC_INFO_KEY_MAJOR = "Major";
        public const string DEF_REC_INFO_KEY_MINOR = "Minor";
        public const string DEF_REC_INFO_KEY_REVISION = "Revision";

        public const string DEF_REC_GUI_INFO_FILE_NAME = "GUISettingKirokuFile.ini";
        public const string DEF_REC_GUI_INFO_SECSION_RECORDNAME = "RecordName";
        public const string DEF_REC_GUI_INFO_KEY_AUTO = "Auto";
        public const string DEF_REC_GUI_INFO_KEY_NO = "No";

        public const string DEF_REC_MODULE_PARAM_INFO_FILE_NAME = "RAModuleParameter.txt";
        public const string DEF_REC_MODULE_PARAM_INFO_KEY_ID = "ID";
        public const string DEF_REC_MODULE_PARAM_INFO_KEY_ACTIVECH = "ActiveCh";
        public const int DEF_REC_MODULE_CH_COUNT = 4;

        public const string DEF_REC_PARAM_FILE_NAME = "RARecordParameter.txt";
        public const string DEF_REC_PARAM_SECSION_PRINTERPARAMETERS = "PrinterParameters";
        public const string DEF_REC_PARAM_SECSION_STORAGEPARAMETERS = "StorageParameters";
        public const string DEF_REC_PARAM_SECSION_MEMORYPARAMETERS = "MemoryParameters";
        public const string DEF_REC_PARAM_KEY_SAMPLINGCYCLESEL = "SamplingCycleSel";
        public const string DEF_REC_PARAM_KEY_USERSAMPLINGCYCLE = "UserSamplingCycle";
        public const string DEF_REC_PARAM_KEY_ANYSPEEDACTIVE = "AnySpeedActive";
        public const string DEF_REC_PARAM_KEY_DATATYPE = "DataType";
        public const string DEF_REC_PARAM_KEY_BLOCKNUMBER = "BlockNumber";
        public const string DEF_REC_PARAM_KEY_BLOCKSAMPLESIZE = "BlockSamlpeSize";   // 本体の綴りのまま

        public const string DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME = "GUIModuleParameterFile.ini";
        public const string DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CHANNELNAME = "Name";
        public const string DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONTYPE = "ConversionType";
        public const string DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONGAIN = "ConversionGain";
        public const string DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONOFFSET = "ConversionOffset";
        public const string DEF_REC_GUI_MODULE_PARAM_INFO_KEY_WAVEINVERSION = "WaveInversion";
        public const string DEF_REC_GUI_MODULE_PARAM_INFO_KEY_CONVERSIONUNITINDEX = "ConversionUnitIndex";
        public const string DEF_REC_GUI_MODULE_PARAM_INFO_SECSION_CONVERSIONUNITSCUSTOM = "ConversionUnitsCustom";
        public const string DEF_REC_GUI_MODULE_PARAM_INFO_KEY_UNIT = "Unit";

        public const string DEF_REC_DATA_FOLDER_NAME_PRINTER = "Printer";
        public const string DEF_REC_DATA_FOLDER_NAME_STORAGE = "Storage";
        public const string DEF_REC_DATA_FOLDER_NAME_MEMORY = "Memory";

        public const string DEF_REC_DATA_INFO_FILE_NAME = "Header.txt";
        public const string DEF_REC_DATA_INFO_PRINTER_SECSION_PRINTERRECORDHEADER = "PrinterRecordHeader";
        public const string DEF_REC_DATA_INFO_STORAGE_SECSION_STORAGERECORDHEADER = "StorageRecordHeader";
        public const string DEF_REC_DATA_INFO_MEMORY_SECSION_MEMORYRECORDHEADER = "MemoryRecordHeader";
        public const string DEF_REC_DATA_INFO_MEMORY_KEY_RECORDBLOCKNUMBER = "RecordBlockNumber";
        // Memory/Header.txt: one [Block{n}] section per recorded block; section n belongs to file M{n+1}.bin
        public const string DEF_REC_DATA_INFO_MEMORY_SECSION_BLOCK = "Block";
        public const string DEF_REC_DATA_INFO_MEMORY_KEY_SAMPLINGCOUNT = "SamplingCount";
        public const string DEF_REC_DATA_INFO_MEMORY_KEY_ONESAMPLESIZE = "OneSampleSize";
        public const string DEF_REC_DATA_INFO_MEMORY_KEY_TOTALSAMPLECOUNTATTRIGGERPOINT = "TotalSampleCountAtTriggerPoint";

        // 記録データファイル: P1.bin, S1.bin, M{n}.bin（2 つ目以降は "_2", "_3" …）
        public const string DEF_REC_DATA_FILE_EXT = ".bin";
        public const string DEF_REC_DATA_FILE_NAME_BLOCK = "Block";
        public const string DEF_REC_DATA_FILE_NAME_PRINTER_EVENT = "P";
        public const string DEF_REC_DATA_FILE_NAME_STORAGE_EVENT = "S";
        public const string DEF_REC_DATA_FILE_NAME_MEMORY = "M";
        public const string DEF_REC_DATA_FILE_NAME_MEMORY_LOG = "ML";
        /// <summary>
        /// Upper bounds on the numbered data files per recording kind. GetRecDataSampleNumMemory
        /// probes file names up to a count of this kind.
        /// </summary>
        public const int DEF_REC_DATA_FILE_MAX_COUNT_PRINTER = 100;
        public const int DEF_REC_DATA_FILE_MAX_COUNT_STORAGE = 100;
        public const int DEF_REC_DATA_FILE_MAX_COUNT_MEMORY_TYPE1 = 100;
        public const int DEF_REC_DATA_FILE_MAX_COUNT_MEMORY_TYPE2 = 100;

        // 出力 CSV ファイル名（{0}: ゼロ詰めのファイル番号、メモリは {0}: ブロック番号, {1}: ファイル番号）
        public const string DEF_PRINTER_CSV_FILE_NAME = "Printer_{0}.csv";
        public const string DEF_STORAGE_CSV_FILE_NAME = "Storage_{0}.csv";
        /// <summary>
        /// In SeparateCsvFileData_MemoryAsync, {0} is the block's 1-based position after sorting by
        /// trigger total, not its M{n} number. For example, the second-oldest block's third file
        /// with format "D1" is "Memory_B2_3.csv".
        /// </summary>
        public const string DEF_MEMORY_CSV_FILE_NAME = "Memory_B{0}_{1}.csv";

        public const string DEF_CHANNEL_ITEM_NAME = "S{0}-CH{1}";
        public const string DEF_CHANNEL_ITEM_CONVERSIONTYPE_GAIN_DEF = "1";
        public const string DEF_CHANNEL_ITEM_CONVERSIONTYPE_OFFSET_DEF = "0";
        // 設定ファイルで '#' と ';' を退避した文字列
        public const string DEF_SPCE_HSH_REPLACE_BEFORE = @"\HSH";
        public const string DEF_SPCE_SMCLN_REPLACE_BEFORE = @"\SMCLN";

        // サンプリング周期選択 0..25 の周期 [ns]（48: ユーザ設定周期 [ns]、63 以上: 外部サンプリング）
        private static readonly long[] lngSamplingCycleNsAry = new long[26]
        {
            6000000000, 3000000000, 1200000000, 1000000000, 500000000, 200000000, 100000000, 50000000, 20000000,
            10000000, 5000000, 2000000, 1000000, 500000, 200000, 100000, 50000, 20000, 10000,
            5000, 2000, 1000, 500, 200, 100, 50
        };
        /// <summary>
        /// Indexed by the power of 1000 above nanoseconds: 0 = ns, 1 = µs, 2 = ms, 3 = s.
        /// GetSamplingCycleVal picks the index from the size of the cycle.
        /// </summary>
        private static readonly string[] strSamplingUnitAry = new string[4] { "ns", "µs", "ms", "s" };

        public enum enumRecordActive
        {
            RecordInactive = 0,
            RecordActive = 1,
            RecordEndless = 2
        }

        /// <summary>RAModuleParameter.txt の ID（モジュール種類）。M107C は RA30-102 (AC 入力 RMS)。</summary>
        public enum CModuleType
        {
            M101 = 1,
            M107C = 2,
            M103 = 3,
            M104 = 4,
            M105 = 5,
            M106 = 6,
            M107 = 7,
            M108 = 8,
            M109 = 9,
            M113 = 13
        }

        public partial struct SettingInfo
        {
            /// <summary>
            /// These limits match SeparateCsvFileData_MemoryAsync, which allocates nine SettingInfo
            /// entries, each constructed with 4.
            /// </summary>
            public enum enumAppModuleNumber { DEF_MAX = 9 }
            public enum enumAppChNumber { DEF_MAX = 4 }
            // intChTypeAry: 0 = 換算なし（レンジ係数のみ）, 1 = 換算あり（物理値係数 × ゲイン + オフセット）
            public enum enumAppType { DEF_CAL = 0 }
        }

        /// <summary>
        /// Converts every target row: copies Settings.Default into the g* settings, creates
        /// SAVE_FOLDER_PATH\CsvSubFolderName and writes the printer, storage and memory recordings
        /// that the check flags select. Returns the output folder path, or false with the folder
        /// and file in use and the exception text.
        /// </summary>
        public static async Task<(bool fileResult, string strCsvFilePath, string strDebugString)> ExeFileConvert(CancellationToken cToken, TestDataTableRow[] dtRows, ProgressBarValView pbvvViewData, string strVersion, string strLanguage)
        {
            // The flags say whether a read or a write was under way. They are passed into each
            // writer and returned updated, so the catch block can word its message.
            bool bolReadFlag = false, bolWriteFlag = false;
            int intActiveChVal = 0;
            string strOutputFolderPath = string.Empty;

            strAppVersion = strVersion;
            strAppLanguage = strLanguage;
            // Settings are read once per call, so changes made during a run do not affect it.
            LoadSettings();
            // Result starts false and is set true only after every row has finished, so a cancel
            // or an exception leaves it false.
            pbvvViewData.Result = false;

            try
            {
                // With no target rows, the loop is skipped and the method returns true with an
                // empty path.
                foreach (TestDataTableRow dtRow in dtRows.Where(r => r.Target))
                {
                    // The write flag is set before the output folder is opened or created, so a
                    // failure there is reported as a write error on the sub folder.
                    bolReadFlag = false; bolWriteFlag = true;
                    strUseFolder = Path.GetFileName(gstrSaveFolderPath);
                    strUseFile = dtRow.CsvSubFolderName;
                    StorageFolder saveFolder = await StorageFolder.GetFolderFromPathAsync(gstrSaveFolderPath);
                    // An empty sub folder name writes straight into the save folder. Otherwise the
                    // sub folder is created, or reused if it exists.
                    strOutputFolderPath = string.IsNullOrEmpty(dtRow.CsvSubFolderName) ? saveFolder.Path
                        : (await saveFolder.CreateFolderAsync(dtRow.CsvSubFolderName, CreationCollisionOption.OpenIfExists)).Path;

                    // The progress bar is resized and reset for every row.
                    pbvvViewData.ProBarNameMaximum = GetProgressMaximum(dtRow);
                    pbvvViewData.ProBarNameValue = 0;

                    // Each kind runs only if its flag is set, the row has samples and no cancel
                    // has arrived. intActiveChVal is overwritten by each call.
                    if (gbolPrinter && 0 < dtRow.Printer && !cToken.IsCancellationRequested)
                    {
                        (bolReadFlag, bolWriteFlag, intActiveChVal) = await SeparateCsvFileData_PrinterAsync(dtRow, cToken, strOutputFolderPath, pbvvViewData, bolReadFlag, bolWriteFlag, 0);
                    }
                    if (gbolStorage && 0 < dtRow.Storage && !cToken.IsCancellationRequested)
                    {
                        (bolReadFlag, bolWriteFlag, intActiveChVal) = await OutputCsvBinaryTrendOrDataAsync(dtRow, cToken, strOutputFolderPath, pbvvViewData, bolReadFlag, bolWriteFlag, 0);
                    }
                    if (gbolMemory && 0 < dtRow.MemoryRecBlockNum && !cToken.IsCancellationRequested)
                    {
                        (bolReadFlag, bolWriteFlag, intActiveChVal) = await SeparateCsvFileData_MemoryAsync(dtRow, cToken, strOutputFolderPath, pbvvViewData, bolReadFlag, bolWriteFlag, 0);
                    }
                    // Cancel is checked after each row. The message is returned in the path slot
                    // of the tuple.
                    if (cToken.IsCancellationRequested)
                    {
                        return (false, "CSV Output. Canceled", string.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                // strUseFolder and strUseFile hold the last folder and file touched. The third
                // item carries the exception message and stack trace.
                return (false, $"CSV Output. {(bolWriteFlag ? "Write" : "Read")} error: {strUseFolder}\\{strUseFile}", ex.Message + Environment.NewLine + ex.StackTrace);
            }

            pbvvViewData.Result = true;
            // The returned path is the output folder of the last row converted.
            return (true, strOutputFolderPath, string.Empty);
        }

        /// <summary>Settings.Default → 変換設定</summary>
        private static void LoadSettings()
        {
            // GetProgressMaximum and the memory writer read these static copies rather than
            // Settings.Default.
            gintMaxSize = Settings.Default.OUTPUT_DATA_MAXSIZE;
            gbolPrinter = Settings.Default.PRINTER_CHECK_FLAG;
            glngPrinterStartPoint = Settings.Default.PRINTER_START_POINT;
            glngPrinterEndPoint = Settings.Default.PRINTER_END_POINT;
            glngPrinterThinning = Settings.Default.PRINTER_THINNING_VALUE;
            gbolStorage = Settings.Default.STORAGE_CHECK_FLAG;
            glngStorageStartPoint = Settings.Default.STORAGE_START_POINT;
            glngStorageEndPoint = Settings.Default.STORAGE_END_POINT;
            glngStorageThinning = Settings.Default.STORAGE_THINNING_VALUE;
            gbolMemory = Settings.Default.MEMORY_CHECK_FLAG;
            glngMemoryStartPoint = Settings.Default.MEMORY_START_POINT;
            glngMemoryEndPoint = Settings.Default.MEMORY_END_POINT;
            glngMemoryThinning = Settings.Default.MEMORY_THINNING_VALUE;
            gbolMemoryOnlyBlock = Settings.Default.MEMORY_ONLYBLOCK_FLAG;
            gintMemoryOnlyBlockNumber = Settings.Default.MEMORY_ONLYBLOCK_NUMBER_VALUE;
            gbolMemoryTriggerPointCriteria = Settings.Default.MEMORY_TRIGGER_POINT_CRITERIA_FLAG;
            gdbMemoryTriggerPointCriteriaValue = Settings.Default.MEMORY_TRIGGER_POINT_CRITERIA_VALUE;
            gstrSaveFolderPath = Settings.Default.SAVE_FOLDER_PATH;
            gintOutputFileFormat = Settings.Default.OUTPUT_FILE_FORMAT;
            gbolDataJoinPM = Settings.Default.DATA_JOIN_PRINTER_MEMORY;
            gbolDataJoinSM = Settings.Default.DATA_JOIN_STORAGE_MEMORY;
            gintTriggerInfoOpt = Settings.Default.TRIGGER_INFO_OPTION;
            gdblExtSamplingDelta = Settings.Default.EXTERNAL_SAMPLING_DELTA;
            gstrExtSamplingUnit = Settings.Default.EXTERNAL_SAMPLING_UNIT;
            gintExtSamplingType = Settings.Default.EXTERNAL_SAMPLING_TYPE;
            gintInvalidCharsMode = Settings.Default.INVALID_CHARS_MODE;
            gintListSeparator = Settings.Default.LIST_SEPARATOR;
            gintDecimalSymbol = Settings.Default.DECIMAL_SYMBOL;
            gbolHeaderOutput = Settings.Default.HEADER_OUTPUT_FLAG;
        }

        /// <summary>
        /// The number of progress steps the writers take (ProBarNameValue ignores values above the
        /// maximum): two for the headers, one per 10000-row batch and one per output file.
        /// </summary>
        private static long GetProgressMaximum(TestDataTableRow dtRow)
        {
            long lngSteps = 0;
            void Add(bool bolOn, long lngCount, long lngStart, long lngEnd, long lngThinning)
            {
                // A kind that is turned off or has no samples adds no steps.
                if (!bolOn || lngCount <= 0) return;
                // Math.Max guards against a thinning value or max size of zero. Example: 50000
                // samples, start 1, end 100000, thinning 2 gives min 50000, 50000 rows, /2 =
                // 25000, +1 = 25001 rows.
                long lngRows = Math.Max(0, Math.Min(lngCount, lngEnd) - lngStart + 1) / Math.Max(1, lngThinning) + 1;
                // Continuing the example with gintMaxSize 10000: 2 + 25001/10000 (2) + 25001/10000
                // (2) + 2 = 8 steps.
                lngSteps += 2 + lngRows / 10000 + lngRows / Math.Max(1, gintMaxSize) + 2;
            }
            Add(gbolPrinter, dtRow.Printer, glngPrinterStartPoint, glngPrinterEndPoint, glngPrinterThinning);
            Add(gbolStorage, dtRow.Storage, glngStorageStartPoint, glngStorageEndPoint, glngStorageThinning);
            // The memory range is counted once when only one block is output, otherwise once per
            // recorded block. With trigger criteria, each block is counted over its full 1..Memory
            // range.
            for (int i = 0; i < (gbolMemoryOnlyBlock ? 1 : dtRow.MemoryRecBlockNum); i++)
            {
                Add(gbolMemory, dtRow.Memory, gbolMemoryTriggerPointCriteria ? 1 : glngMemoryStartPoint, gbolMemoryTriggerPointCriteria ? dtRow.Memory : glngMemoryEndPoint, glngMemoryThinning);
            }
            return lngSteps;
        }

        /// <summary>
        /// サンプリング周期選択から、TIME 列の 1 サンプル当たりの値、その単位、"Sampling," の文字列、
        /// 1 秒当たりの単位数（TIME 列の値 / dblUnit = 秒）を求める。
        /// ユーザ設定周期 (48) は ns のまま返し、呼び出し側が整数で µs に直す。
        /// </summary>
        internal static void GetSamplingCycleVal(int dblRecCycle, long dblRecUserCycle, int intSamplingType, ref double dblSampllingCycleValue, ref string strIntervalValue, ref string strUnitString, ref double dblUnit)
        {
            if (63 <= dblRecCycle)
            {
                // 外部サンプリング: 種類 0 は点番号、それ以外は 1 点 = gdblExtSamplingDelta [gstrExtSamplingUnit]
                dblSampllingCycleValue = (intSamplingType == 0) ? 1 : gdblExtSamplingDelta;
                strIntervalValue = gstrExtSamplingUnit;
                strUnitString = "EXT";
                dblUnit = 1;
                return;
            }

            // Selections other than 0..25, 48 and 63 or above lie outside the table. Example:
            // selection 12 is 1000000 ns, so intUnit becomes 2 (ms) and dblNsPerUnit is 1e6.
            long lngCycleNs = (dblRecCycle == 48) ? dblRecUserCycle : lngSamplingCycleNsAry[dblRecCycle];
            int intUnit = (1000000000 <= lngCycleNs) ? 3 : (1000000 <= lngCycleNs) ? 2 : (1000 <= lngCycleNs) ? 1 : 0;
            double dblNsPerUnit = Math.Pow(1000, intUnit);

            // Continuing the example, 1000000 / 1e6 = 1, so the text is "1ms".
            strUnitString = (lngCycleNs / dblNsPerUnit).ToString() + strSamplingUnitAry[intUnit];
            if (dblRecCycle == 48)
            {
                // User cycle example: 3000 ns gives the text "3µs", but the value stays 3000 with
                // interval "µs" and dblUnit 1e9.
                dblSampllingCycleValue = lngCycleNs;
                strIntervalValue = strSamplingUnitAry[1];
                dblUnit = 1000000000;
            }
            else
            {
                dblSampllingCycleValue = lngCycleNs / dblNsPerUnit;
                strIntervalValue = strSamplingUnitAry[intUnit];
                // Units per second: for ms, 1e9 / 1e6 = 1000, so TIME / 1000 gives seconds.
                dblUnit = 1000000000 / dblNsPerUnit;
            }
        }

        /// <summary>
        /// Sample count of the files strFileName{block}.bin, strFileName{block}_2.bin … up to
        /// intMaxCount: (file size - 32-byte header) / 4 each; missing files count 0.
        /// </summary>
        private static long GetRecDataSampleNumMemory(string strFolderPath, int intBlockNo, string strFileName, int intMaxCount)
        {
            long lngSamp = 0;
            // The storage calls are awaited synchronously through .Result, so the method blocks
            // its thread.
            StorageFolder folder = StorageFolder.GetFolderFromPathAsync(strFolderPath).AsTask().Result;

            for (int i = 1; i <= intMaxCount; i++)
            {
                // The first file has no suffix; later ones use "_2", "_3" and so on. Example:
                // "M3.bin", then "M3_2.bin".
                string strExt = (i > 1) ? "_" + i.ToString() : "";
                var item = folder.TryGetItemAsync(strFileName + intBlockNo.ToString() + strExt + DEF_REC_DATA_FILE_EXT).AsTask().Result;
                if (item != null)
                {
                    // Example: a file of 40032 bytes gives (40032 - 32) / 4 = 10000 samples.
                    lngSamp += ((long)((IStorageFile)item).GetBasicPropertiesAsync().AsTask().Result.Size - 32) / 4;
                }
            }
            return lngSamp;
        }

        /// <summary>
        /// 1-based (start, end) sample range of a block of lngBlockSize samples around its trigger
        /// (CsvConverterWrapper.MemoryRemordStatus.dbPreTriggerPosition), keeping
        /// dblCriteria × the samples on each side, with the trigger on the thinning grid.
        /// </summary>
        internal static (long, long) GetMemoryTriggerPointRange(long lngBlockSize, double dblPreTrigger, double dblCriteria, long lngThinning)
        {
            // Example: block 1001, pre-trigger 0.5, criteria 0.2, thinning 3. The trigger is
            // ceil(1000 × 0.5) + 1 = 501.
            long lngTrgPoint = (long)Math.Ceiling((lngBlockSize - 1) * dblPreTrigger) + 1;
            // Continuing: trunc(501 - 100.2 + 1) = 401.
            long lngStart = (long)Math.Truncate(lngTrgPoint - lngTrgPoint * dblCriteria + 1);
            // Moves the start up so that the trigger is a whole number of thinning steps away.
            // Here (501 - 401) / 3 × 3 = 99, so the start becomes 402 and 402 + 33 × 3 = 501.
            lngStart = lngTrgPoint - ((lngTrgPoint - lngStart) / lngThinning * lngThinning);
            // Continuing: trunc(501 + 500 × 0.2) = 601, so the range is (402, 601).
            long lngEnd = (long)Math.Truncate(lngTrgPoint + (lngBlockSize - lngTrgPoint) * dblCriteria);
            return (lngStart, lngEnd);
        }

        /// <summary>
        /// Converts the memory recording (Memory/M{n}.bin, one file per block, raw samples without
        /// status) into CSV files, block by block from the oldest, or only block file
        /// gintMemoryOnlyBlockNumber. Each block gets its own numbered files.
        /// </summary>
        public static async Task<(bool bolReadFlag, bool bolWriteFlag, int intActiveChVal)> SeparateCsvFileData_MemoryAsync(TestDataTableRow dtRow, CancellationToken cToken, string strOutputFolderPath, ProgressBarValView pbvvViewData, bool bolReadFlag, bool bolWriteFlag, int intActiveChVal)
        {
            SettingInfo[] setInfoAry = new SettingInfo[9];
            for (int i = 0; i < 9; i++)
            {
                setInfoAry[i] = new SettingInfo(4);
            }
            double dblSamplingCycle = 0, dblUnit = 0;
            string strIntervalValue = string.Empty, strSampling = string.Empty;
            string strMemoryFolderPath = Path.Combine(dtRow.TestFolderPath, DEF_REC_DATA_FOLDER_NAME_MEMORY);
            string strReadFolder = Path.GetFileName(dtRow.TestFolderPath) + "\\" + DEF_REC_DATA_FOLDER_NAME_MEMORY;

            // The first progress step covers building the headers.
            pbvvViewData.ProBarNameValue++;
            bolReadFlag = true; bolWriteFlag = false;
            strUseFolder = strReadFolder;

            // dblSamplingCycle is the TIME step per sample that ConvertBlockRowsAsync multiplies
            // by the 0-based sample index.
            GetSamplingCycleVal(dtRow.MemoryCycle, 0, gintExtSamplingType, ref dblSamplingCycle, ref strIntervalValue, ref strSampling, ref dblUnit);
            (string[] strOutputHeader, string strM4RecordType) = await CreateParamatersHeaderListAsync(dtRow.TestFolderPath, dtRow.TestName, dtRow.TestDate, DEF_REC_DATA_FOLDER_NAME_MEMORY, strSampling, string.Empty);
            string[] strOutputUnit;
            (strOutputUnit, intActiveChVal, setInfoAry) = await GetChInfoHeaderAsync(dtRow.TestFolderPath, setInfoAry, intActiveChVal);
            (string[] strOutputDataHeader, bool bolStatusFlag, bool bolPPFlag, _, _, _, _, _) = await RecParamSortCsvConverter(DEF_REC_DATA_FOLDER_NAME_MEMORY, false, false, dtRow.TestFolderPath, dtRow.MemoryCycle, strIntervalValue, setInfoAry, new List<string[]>(), 0, 0, new List<int>(), new List<int[]>());

            List<string> lstHeader = new List<string>();
            // Header and unit lines are written only when header output is on. The column header
            // line is always written.
            if (gbolHeaderOutput == true)
            {
                lstHeader.AddRange(strOutputHeader);
                lstHeader.AddRange(strOutputUnit);
            }
            lstHeader.AddRange(strOutputDataHeader);

            // 記録ブロック: [Block{n}] → M{n+1}.bin、古い順（トリガ点までの総サンプル数の小さい順）
            strUseFile = DEF_REC_DATA_INFO_FILE_NAME;
            string strHeaderPath = Path.Combine(strMemoryFolderPath, DEF_REC_DATA_INFO_FILE_NAME);
            IniFileReader iniHeader = new IniFileReader(strHeaderPath, new UTF8Encoding(false));
            await iniHeader.Read(strHeaderPath, new UTF8Encoding(false));
            var lstBlocks = new List<(int intFileNo, long lngSampleCount, long lngOneSampleSize, long lngTotalAtTrigger)>();
            // Probes sections Block0 up to Block{max of the two counts}, skipping any that are
            // missing. Values that fail to parse become 0. Example: sections Block0 and Block1
            // give files 1 and 2.
            for (int i = 0; i <= Math.Max(dtRow.MemoryBlockNum, dtRow.MemoryRecBlockNum); i++)
            {
                if (iniHeader.SetSection(DEF_REC_DATA_INFO_MEMORY_SECSION_BLOCK + i.ToString()))
                {
                    long.TryParse(iniHeader.GetValue(DEF_REC_DATA_INFO_MEMORY_KEY_SAMPLINGCOUNT, "0"), out long lngCount);
                    long.TryParse(iniHeader.GetValue(DEF_REC_DATA_INFO_MEMORY_KEY_ONESAMPLESIZE, "0"), out long lngSize);
                    long.TryParse(iniHeader.GetValue(DEF_REC_DATA_INFO_MEMORY_KEY_TOTALSAMPLECOUNTATTRIGGERPOINT, "0"), out long lngTotal);
                    lstBlocks.Add((i + 1, lngCount, lngSize, lngTotal));
                }
            }
            // OrderBy is stable, so equal totals keep section order. Example: Block0 with total
            // 300 and Block1 with total 100 give M2 as B1 and M1 as B2.
            lstBlocks = lstBlocks.OrderBy(b => b.lngTotalAtTrigger).ToList();

            StorageFolder outputFolder = await StorageFolder.GetFolderFromPathAsync(strOutputFolderPath);
            StreamWriter swCsv = null;
            try
            {
                for (int intBlockView = 1; intBlockView <= lstBlocks.Count; intBlockView++)
                {
                    var block = lstBlocks[intBlockView - 1];
                    // The only-block choice is compared with the M{n} number, not the sorted
                    // position. After a cancel, the remaining blocks are skipped one by one.
                    if ((gbolMemoryOnlyBlock && block.intFileNo != gintMemoryOnlyBlockNumber) || cToken.IsCancellationRequested)
                    {
                        continue;
                    }

                    long lngStart = glngMemoryStartPoint, lngEnd = glngMemoryEndPoint;
                    if (gbolMemoryTriggerPointCriteria)
                    {
                        (lngStart, lngEnd) = GetMemoryTriggerPointRange(0 < dtRow.Memory ? dtRow.Memory : block.lngSampleCount, CsvConverterWrapper.MemoryRemordStatus.dbPreTriggerPosition, gdbMemoryTriggerPointCriteriaValue, glngMemoryThinning);
                    }
                    // lngRows only sizes the file number format. Passing lngRows / gintMaxSize to
                    // Utility.GetDigits gives every file of one block the same "D" zero-padding
                    // format.
                    long lngRows = Math.Max(0, Math.Min(block.lngSampleCount, lngEnd) - lngStart + 1) / glngMemoryThinning;
                    string strDigitsStr = "D" + Utility.GetDigits(lngRows / gintMaxSize);
                    // The counters are reset per block, so each block numbers its files from 1.
                    int intFileCount = 0;
                    long lngWriteCount = 0;

                    // 次の番号の CSV ファイルを作り、ヘッダを書く
                    async Task OpenNextFileAsync()
                    {
                        bolReadFlag = false; bolWriteFlag = true;
                        strUseFolder = Path.GetFileName(strOutputFolderPath);
                        // The previous file is closed before the next one is created, so at most
                        // one writer is open.
                        if (swCsv != null)
                        {
                            await swCsv.DisposeAsync();
                            swCsv = null;
                        }
                        intFileCount++;
                        strUseFile = string.Format(DEF_MEMORY_CSV_FILE_NAME, intBlockView, intFileCount.ToString(strDigitsStr));
                        // An existing file of the same name is replaced. The writer is UTF-8 with
                        // a BOM, and every file repeats the header lines.
                        StorageFile csvFile = await outputFolder.CreateFileAsync(strUseFile, CreationCollisionOption.ReplaceExisting);
                        swCsv = new StreamWriter(await csvFile.OpenStreamForWriteAsync(), new UTF8Encoding(true));
                        foreach (string strLine in lstHeader)
                        {
                            await swCsv.WriteLineAsync(strLine);
                        }
                        lngWriteCount = 0;
                    }

                    async Task WriteRowsAsync(List<string> lstRows)
                    {
                        foreach (string strRow in lstRows)
                        {
                            // A new file is opened only when another row arrives after the limit
                            // is reached. Each file therefore holds at most gintMaxSize data rows,
                            // and no empty file is left at the end.
                            if (gintMaxSize <= lngWriteCount)
                            {
                                await OpenNextFileAsync();
                            }
                            await swCsv.WriteLineAsync(strRow);
                            lngWriteCount++;
                        }
                        // One progress step per batch. The flags then return to reading because
                        // the next step reads the .bin file again.
                        pbvvViewData.ProBarNameValue++;
                        bolReadFlag = true; bolWriteFlag = false;
                        strUseFolder = strReadFolder;
                    }

                    // The first file is opened before any reading, so a block with no rows in
                    // range still gets a file containing the headers.
                    await OpenNextFileAsync();
                    pbvvViewData.ProBarNameValue++;

                    bolReadFlag = true; bolWriteFlag = false;
                    strUseFolder = strReadFolder;
                    // Only M{n}.bin is read for a block; suffixed "_2" files are not opened here.
                    strUseFile = DEF_REC_DATA_FILE_NAME_MEMORY + block.intFileNo.ToString() + DEF_REC_DATA_FILE_EXT;
                    StorageFile binFile = await StorageFile.GetFileFromPathAsync(Path.Combine(strMemoryFolderPath, strUseFile));
                    using (Stream stmBin = await binFile.OpenStreamForReadAsync())
                    {
                        await ConvertBlockRowsAsync(stmBin, block.lngOneSampleSize, lngStart, lngEnd, glngMemoryThinning, dblSamplingCycle,
                                                    intActiveChVal, setInfoAry, bolStatusFlag, bolPPFlag, cToken, WriteRowsAsync);
                    }
                }
            }
            finally
            {
                // Closes the last writer even after an exception or a cancel.
                if (swCsv != null)
                {
                    await swCsv.DisposeAsync();
                }
            }

            // The flags are returned so the caller's catch reports the last step correctly.
            return (bolReadFlag, bolWriteFlag, intActiveChVal);
        }

        /// <summary>
        /// Reads the raw samples of one recording file in blocks of at most 10000 and hands the CSV
        /// rows of samples lngStartPoint..lngEndPoint (1-based, inclusive), every lngThinning-th,
        /// to funcWriteRows in batches of at least 10000 rows. The next kept sample is carried as
        /// an absolute index, so thinning runs on across block boundaries.
        /// </summary>
        internal static async Task ConvertBlockRowsAsync(Stream stmBin, long lngOneSampleSize, long lngStartPoint, long lngEndPoint, long lngThinning, double dblSamplingCycle,
                                                         int intActiveChVal, SettingInfo[] setInfoAry, bool bolStatusFlag, bool bolPPFlag, CancellationToken cToken, Func<List<string>, Task> funcWriteRows)
        {
            List<string> lstRows = new List<string>();
            List<string> lstFields = new List<string>();
            List<byte> lstM4Data = new List<byte>();
            stChannelInfo[] stM4ChInfo = null;
            long lngLoadCount = 0;                      // 読込ブロック先頭のサンプル番号（0 始まり）
            // Example: start 12001 gives a next index of 12000.
            long lngNextIndex = lngStartPoint - 1;      // 次に出力するサンプル番号（0 始まり）
            long lngDataSize = stmBin.Length;

            // The loop stops when less than one whole sample is left, when the end point is passed
            // or when a cancel arrives. A trailing partial sample is never read.
            while (lngOneSampleSize <= lngDataSize && lngNextIndex < lngEndPoint && !cToken.IsCancellationRequested)
            {
                // Example: a sample size of 20 and a 300000-byte file give 15000 samples. The
                // first chunk is 10000 samples and the second is 5000.
                long lngBlockCount = Math.Min(10000, lngDataSize / lngOneSampleSize);
                byte[] bytBlock = new byte[lngBlockCount * lngOneSampleSize];

                // Continuing with end 14000 and thinning 5: chunk 1 covers 0..9999, and 0 + 10000
                // <= 12000 holds, so its 200000 bytes are skipped.
                if (lngLoadCount + lngBlockCount <= lngNextIndex)
                {
                    // このブロックに出力するサンプルなし
                    stmBin.Seek(bytBlock.Length, SeekOrigin.Current);
                }
                else
                {
                    stmBin.ReadExactly(bytBlock, 0, bytBlock.Length);
                    // The loop starts at the kept index relative to the chunk and stops at the
                    // chunk's end or at lngEndPoint. In chunk 2 (load 10000), offsets 2000, 2005 …
                    // 3995 are kept, giving 400 rows.
                    for (long lngIndex = lngNextIndex - lngLoadCount; lngIndex < lngBlockCount && lngLoadCount + lngIndex < lngEndPoint; lngIndex += lngThinning)
                    {
                        // Each sample is copied into its own buffer for SetAdConvertData.
                        byte[] work = new byte[lngOneSampleSize];
                        Array.Copy(bytBlock, lngIndex * lngOneSampleSize, work, 0, lngOneSampleSize);

                        lstFields.Clear();
                        // TIME = absolute 0-based index × cycle. Example: index 12000 × 1 (ms)
                        // gives 12000.
                        lstFields.Add(((lngLoadCount + lngIndex) * dblSamplingCycle).ToString());
                        // SetAdConvertData receives the sample bytes and lstFields by ref. The row
                        // is built from lstFields after it returns.
                        SetAdConvertData(string.Empty, DEF_REC_DATA_FOLDER_NAME_MEMORY, intActiveChVal, setInfoAry, bolStatusFlag, bolPPFlag, work, ref lstFields, -1, false, -1, ref lstM4Data, ref stM4ChInfo);
                        // Fields are joined with the chosen list separator. The default decimal
                        // symbol is replaced with the chosen one in every field.
                        lstRows.Add(string.Join(estrListSeparator[gintListSeparator], lstFields.Select(s => s.Replace(estrDecimalSymbol[0], estrDecimalSymbol[gintDecimalSymbol]))));

                        // Carried as an absolute index, so thinning continues into the next chunk.
                        // In the example, 10000 + 3995 + 5 = 14000, which ends the loop.
                        lngNextIndex = lngLoadCount + lngIndex + lngThinning;
                    }
                    // The check runs once per chunk. Fewer than 10000 rows are held before a chunk
                    // adds at most 10000, so each batch has between 10000 and 19999 rows.
                    if (10000 <= lstRows.Count)
                    {
                        await funcWriteRows(lstRows);
                        lstRows.Clear();
                    }
                }
                // The counters advance for skipped chunks as well, keeping lngLoadCount in line
                // with the stream position.
                lngLoadCount += lngBlockCount;
                lngDataSize -= bytBlock.Length;
            }

            // Any remaining rows go out as a final batch. If no rows were kept at all,
            // funcWriteRows is never called and no progress step is taken.
            if (0 < lstRows.Count)
            {
                await funcWriteRows(lstRows);
            }
        }
    }
}
