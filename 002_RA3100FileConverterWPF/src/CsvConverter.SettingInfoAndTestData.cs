/*
 * Reads a recording test folder's ini files into a test data table row, and counts the samples
 * stored in a block's binary data files. GetRecTestData first checks that five required files
 * exist directly in the folder. It then fills the row from the GUI info, record info, per-folder
 * data info and parameter files. The memory record block count must be read before the parameter
 * section, because that section depends on it. GetRecDataSampleNum derives a sample count from
 * file sizes, adding optional event files and memory counts to a block's main file, while
 * SettingInfo holds per-channel settings as parallel arrays of one shared length.
 */
using RA3100FileConverterWPF.Properties;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Windows.Storage;

namespace RA3100FileConverterWPF
{
    partial class CsvConverter
    {
        // ------------------------------
        // 定義
        // ------------------------------

        // 設定情報構造体
        public partial struct SettingInfo
        {
            /// <summary>
            /// Each array here is indexed by channel and the constructor gives them all the same
            /// length, so one channel's settings sit at the same index in every array.
            /// </summary>
            public bool[] bolChActiveFlagAry;           // CHの表示非表示設定
            public int intChModuleType;                 // モジュール種類
            public double[] dblChCoefAry;               // CH係数
            public double[] dblChCoefPhysicalAry;       // CH係数(物理値)
            public string[] strChNameAry;               // CH名称
            public int[] intChTypeAry;                  // CHタイプ
            public double[] dblChGainAry;               // CHゲイン
            public double[] dblChOffsetAry;             // CHオフセット
            public double[] dblChGainMDFAry;            // CHゲインMDF
            public double[] dblChOffsetMDFAry;          // CHオフセットMDF
            public bool[] bolChWaveInversionAry;        // 波形反転出力
            public double[] dblCalcParameter1Ary;       // 計算パラメータ1
            public double[] dblCalcParameter2Ary;       // 計算パラメータ2
            public string[] strChUnitAry;               // CH単位
            /// <summary>
            /// Every array gets intAryVal elements holding false, zero or null by default, and a
            /// negative intAryVal makes the allocation throw. Arrays are reference types, so
            /// copying this struct copies only the references, and the copies share and change the
            /// same channel arrays.
            /// </summary>
            public SettingInfo(int intAryVal)
            {
                this.bolChActiveFlagAry = new bool[intAryVal];       // CHの表示非表示設定
                this.intChModuleType = 0;               // モジュール種類
                this.dblChCoefAry = new double[intAryVal];           // CH係数
                this.dblChCoefPhysicalAry = new double[intAryVal];   // CH係数(物理値)
                this.strChNameAry = new string[intAryVal];           // CH名称
                this.intChTypeAry = new int[intAryVal];              // CHタイプ
                this.dblChGainAry = new double[intAryVal];           // CHゲイン
                this.dblChOffsetAry = new double[intAryVal];         // CHオフセット
                this.dblChGainMDFAry = new double[intAryVal];        // CHゲインMDF
                this.dblChOffsetMDFAry = new double[intAryVal];      // CHオフセットMDF
                this.bolChWaveInversionAry = new bool[intAryVal];    // 波形反転出力
                this.dblCalcParameter1Ary = new double[intAryVal];   // 計算パラメータ1 
                this.dblCalcParameter2Ary = new double[intAryVal];   // 計算パラメータ2
                this.strChUnitAry = new string[intAryVal];           // CH単位
            }
        }

        // --------------------------
        // 処理
        // --------------------------

        // サンプル数算出
        /// <summary>
        ///     サンプル数を取得する。
        /// </summary>
        /// <param name="strFolderPath"></param>
        /// <param name="intBlockNo"></param>
        /// <returns>サンプル数</returns>
        private static async Task<long> GetRecDataSampleNum(string strFolderPath, int intBlockNo)
        {
            // サンプル数
            long lngSamp = 0;

            // データフォルダ直下のファイルを取得
            var itemsBlockData = await (await StorageFolder.GetFolderFromPathAsync(strFolderPath)).TryGetItemAsync(DEF_REC_DATA_FILE_NAME_BLOCK + intBlockNo.ToString() + DEF_REC_DATA_FILE_EXT);
            // With no block file the method returns 0 at once and never looks for event or memory
            // files. Each file counts one sample per 4 bytes after a 32-byte header, so a
            // 4,032-byte file gives (4,032 - 32) / 4 = 1,000 samples. Integer division drops
            // leftover bytes, so 4,034 bytes also gives 1,000.
            if (itemsBlockData != null)
            {

                // ファイルの数分、以下を繰り返す
                // サンプル数 = サンプル数 + （ファイルサイズ - ファイルヘッダ32） / 4
                lngSamp = lngSamp + ((long)((IStorageFile)itemsBlockData).GetBasicPropertiesAsync().AsTask().Result.Size - 32) / 4;
                // Debug.Print is compiled only into builds that define DEBUG, so these traces
                // vanish from release builds.
                Debug.Print("GetRecDataSampleNum# lngSamp = " + lngSamp.ToString("#,0"));

                // イベントがある場合、イベントファイルのサンプル数を足す
                string strExt;

                // プリンタ
                for (int i = 1; i <= DEF_REC_DATA_FILE_MAX_COUNT_PRINTER; i++)
                {
                    // The first file of each event series has no suffix, and index i adds "_i".
                    // For block 2 the names are prefix + "2", then prefix + "2_2", "2_3" and so on
                    // up to the maximum count, each followed by the extension.
                    strExt = "";
                    if (i > 1)
                    {
                        strExt = "_" + i.ToString();
                    }

                    // The folder is looked up again by path on every pass. Every index up to the
                    // maximum is tried, so a missing file in the middle does not stop later files
                    // from being counted.
                    var itemsEvent = await (await StorageFolder.GetFolderFromPathAsync(strFolderPath)).TryGetItemAsync(DEF_REC_DATA_FILE_NAME_PRINTER_EVENT + intBlockNo.ToString() + strExt + DEF_REC_DATA_FILE_EXT);
                    if (itemsEvent != null)
                    {
                        // The size is read by blocking on .Result instead of awaiting, and the
                        // same header-and-4-byte formula as the block file turns it into samples.
                        lngSamp = lngSamp + ((long)((IStorageFile)itemsEvent).GetBasicPropertiesAsync().AsTask().Result.Size - 32) / 4;
                        Debug.Print("GetRecDataSampleNum# " + DEF_REC_DATA_FILE_NAME_PRINTER_EVENT + intBlockNo.ToString() + strExt + " lngSamp = " + lngSamp.ToString("#,0"));
                    }
                }

                // ストレージ
                for (int i = 1; i <= DEF_REC_DATA_FILE_MAX_COUNT_STORAGE; i++)
                {
                    strExt = "";
                    if (i > 1)
                    {
                        strExt = "_" + i.ToString();
                    }

                    // Storage event files use the same suffix scheme and formula as the printer
                    // event files, with their own name prefix and maximum count.
                    var itemsEvent = await (await StorageFolder.GetFolderFromPathAsync(strFolderPath)).TryGetItemAsync(DEF_REC_DATA_FILE_NAME_STORAGE_EVENT + intBlockNo.ToString() + strExt + DEF_REC_DATA_FILE_EXT);
                    if (itemsEvent != null)
                    {
                        lngSamp = lngSamp + (((long)((IStorageFile)itemsEvent).GetBasicPropertiesAsync().AsTask().Result.Size) - 32) / 4;
                        Debug.Print("GetRecDataSampleNum# " + DEF_REC_DATA_FILE_NAME_STORAGE_EVENT + intBlockNo.ToString() + strExt + " lngSamp = " + lngSamp.ToString("#,0"));
                    }
                }

                // メモリ(タイプ1)
                try
                {
                    // GetRecDataSampleNumMemory counts the memory files using the memory log
                    // prefix and the type 1 maximum. If it throws, the message is printed, this
                    // step adds nothing and the total so far is kept.
                    lngSamp = lngSamp + GetRecDataSampleNumMemory(strFolderPath, intBlockNo, DEF_REC_DATA_FILE_NAME_MEMORY_LOG, DEF_REC_DATA_FILE_MAX_COUNT_MEMORY_TYPE1);
                }
                catch (Exception ex)
                {
                    Debug.Print("GetRecDataSampleNum# " + ex.Message);
                }

                // メモリ(タイプ2)
                try
                {
                    // Type 2 uses another name prefix and maximum and has its own catch, so a
                    // failure in type 1 does not skip type 2.
                    lngSamp = lngSamp + GetRecDataSampleNumMemory(strFolderPath, intBlockNo, DEF_REC_DATA_FILE_NAME_MEMORY, DEF_REC_DATA_FILE_MAX_COUNT_MEMORY_TYPE2);
                }
                catch (Exception ex)
                {
                    Debug.Print("GetRecDataSampleNum# " + ex.Message);
                }
            }
            // Sum of the block, event and memory counts, or 0 when the block file was absent.
            return lngSamp;
        }

        // テストデータ情報取得
        public static async Task<bool> GetRecTestData(StorageFolder folder, DataSetTestData.TestDataTableRow rowTestData)
        {

            // 戻り値
            bool bolRet = false;

            // テストフォルダ直下のファイルを取得
            if (!(await (folder).TryGetItemAsync(DEF_REC_INFO_FILE_NAME) == null ||
                await (folder).TryGetItemAsync(DEF_REC_GUI_INFO_FILE_NAME) == null ||
                await (folder).TryGetItemAsync(DEF_REC_MODULE_PARAM_INFO_FILE_NAME) == null ||
                await (folder).TryGetItemAsync(DEF_REC_PARAM_FILE_NAME) == null ||
                await (folder).TryGetItemAsync(DEF_REC_GUI_MODULE_PARAM_INFO_FILE_NAME) == null))
            {
                // テストデータ
                rowTestData.Target = false;

                // テスト名（起動記録名）
                rowTestData.TestName = SetInvalidCharsReplace(SetSpecialStringReplace(await Utility.GetIniValueString(Path.Combine(folder.Path, DEF_REC_GUI_INFO_FILE_NAME), DEF_REC_GUI_INFO_SECSION_RECORDNAME, "Name", new UTF8Encoding(true))), Settings.Default.INVALID_CHARS_MODE);
                // When the Auto value parses as true, the value under the number key is appended
                // to the name. A missing, unparsable or false value leaves the name as read. The
                // appended part goes through special-string replacement only, not
                // invalid-character replacement.
                bool bolAutoVal;
                if (bool.TryParse(await Utility.GetIniValueString(Path.Combine(folder.Path, DEF_REC_GUI_INFO_FILE_NAME), DEF_REC_GUI_INFO_SECSION_RECORDNAME, DEF_REC_GUI_INFO_KEY_AUTO, new UTF8Encoding(true)), out bolAutoVal))
                {
                    if (bolAutoVal)
                    {
                        string strRecName = rowTestData.TestName;
                        rowTestData.TestName = strRecName + SetSpecialStringReplace(await Utility.GetIniValueString(Path.Combine(folder.Path, DEF_REC_GUI_INFO_FILE_NAME), DEF_REC_GUI_INFO_SECSION_RECORDNAME, DEF_REC_GUI_INFO_KEY_NO, new UTF8Encoding(true)));
                    }
                }

                // 測定日時（起動記録時間）
                rowTestData.TestDate = await Utility.GetIniValueString(Path.Combine(folder.Path, DEF_REC_INFO_FILE_NAME), DEF_REC_INFO_SECSION_RECORD, DEF_REC_INFO_KEY_RECSTARTTIME, new UTF8Encoding(false));

                // RecDataInfo.ini内の情報
                if (await (await StorageFolder.GetFolderFromPathAsync(Path.Combine(folder.Path, DEF_REC_DATA_FOLDER_NAME_PRINTER))).TryGetItemAsync(DEF_REC_DATA_INFO_FILE_NAME) != null)
                {

                    // サンプル数（プリンタ）
                    rowTestData.Printer = long.Parse(await Utility.GetIniValueString(Path.Combine(folder.Path, DEF_REC_DATA_FOLDER_NAME_PRINTER, DEF_REC_DATA_INFO_FILE_NAME), DEF_REC_DATA_INFO_PRINTER_SECSION_PRINTERRECORDHEADER, "SampleCount", new UTF8Encoding(false)));
                }

                // Each optional folder's info file is read only if present. The parse of its
                // sample count throws on text that is not a number, and with no catch in this
                // method that exception reaches the caller.
                if (await (await StorageFolder.GetFolderFromPathAsync(Path.Combine(folder.Path, DEF_REC_DATA_FOLDER_NAME_STORAGE))).TryGetItemAsync(DEF_REC_DATA_INFO_FILE_NAME) != null)
                {

                    // サンプル数（ストレージ）
                    rowTestData.Storage = long.Parse(await Utility.GetIniValueString(Path.Combine(folder.Path, DEF_REC_DATA_FOLDER_NAME_STORAGE, DEF_REC_DATA_INFO_FILE_NAME), DEF_REC_DATA_INFO_STORAGE_SECSION_STORAGERECORDHEADER, "SampleCount", new UTF8Encoding(false)));
                }

                // MemoryRecBlockNum must be set here before the parameter block below, which reads
                // the block sample size only when this count is nonzero.
                if (await (await StorageFolder.GetFolderFromPathAsync(Path.Combine(folder.Path, DEF_REC_DATA_FOLDER_NAME_MEMORY))).TryGetItemAsync(DEF_REC_DATA_INFO_FILE_NAME) != null)
                {

                    // メモリブロック記録数
                    rowTestData.MemoryRecBlockNum = int.Parse(await Utility.GetIniValueString(Path.Combine(folder.Path, DEF_REC_DATA_FOLDER_NAME_MEMORY, DEF_REC_DATA_INFO_FILE_NAME), DEF_REC_DATA_INFO_MEMORY_SECSION_MEMORYRECORDHEADER, DEF_REC_DATA_INFO_MEMORY_KEY_RECORDBLOCKNUMBER, new UTF8Encoding(false)));
                }

                // パラメータ情報
                if (await folder.TryGetItemAsync(DEF_REC_PARAM_FILE_NAME) != null)
                {

                    // 分割時間
                    if (rowTestData.MemoryRecBlockNum != 0)
                    {
                        // The stored BlockSampleSize value is used as an index into
                        // intMemoryParameters_BlockSampleSizeKeys, and the entry found becomes
                        // Memory. A value outside the array's bounds throws
                        // IndexOutOfRangeException.
                        rowTestData.Memory = intMemoryParameters_BlockSampleSizeKeys[int.Parse((await Utility.GetIniValueString(Path.Combine(folder.Path, DEF_REC_PARAM_FILE_NAME), DEF_REC_PARAM_SECSION_MEMORYPARAMETERS, DEF_REC_PARAM_KEY_BLOCKSAMPLESIZE, new UTF8Encoding(false))))];
                    }

                    // メモリブロック数
                    rowTestData.MemoryBlockNum = int.Parse(await Utility.GetIniValueString(Path.Combine(folder.Path, DEF_REC_PARAM_FILE_NAME), DEF_REC_PARAM_SECSION_MEMORYPARAMETERS, DEF_REC_PARAM_KEY_BLOCKNUMBER, new UTF8Encoding(false)));

                    // プリンタ記録周期
                    rowTestData.PrinterCycle = int.Parse(await Utility.GetIniValueString(Path.Combine(folder.Path, DEF_REC_PARAM_FILE_NAME), DEF_REC_PARAM_SECSION_PRINTERPARAMETERS, DEF_REC_PARAM_KEY_SAMPLINGCYCLESEL, new UTF8Encoding(false)));

                    // プリンタ記録周期(ユーザ設定周期)
                    rowTestData.PrinterUserCycle = long.Parse(await Utility.GetIniValueString(Path.Combine(folder.Path, DEF_REC_PARAM_FILE_NAME), DEF_REC_PARAM_SECSION_PRINTERPARAMETERS, DEF_REC_PARAM_KEY_USERSAMPLINGCYCLE, new UTF8Encoding(false)));

                    // プリンタ記録周期(任意サンプリング機能 ON/OFF)
                    int intFeatOnOff = 0;
                    // TryParse leaves intFeatOnOff at 0 when the key is missing or not an integer,
                    // so such a file counts as the feature being off. The neighbouring parameter
                    // keys use Parse and throw instead.
                    int.TryParse(await Utility.GetIniValueString(Path.Combine(folder.Path, DEF_REC_PARAM_FILE_NAME), DEF_REC_PARAM_SECSION_PRINTERPARAMETERS, DEF_REC_PARAM_KEY_ANYSPEEDACTIVE, new UTF8Encoding(false)), out intFeatOnOff);
                    rowTestData.PrinterAnySpeedActive = intFeatOnOff;

                    // 任意サンプリングの時はサンプリング周期を置き換え
                    if (rowTestData.PrinterCycle == 63 && rowTestData.PrinterAnySpeedActive == 1)
                    {
                        // Only selector 63 together with flag 1 is rewritten to 48. Selector 63
                        // with flag 0, or any other selector with flag 1, is kept as read.
                        rowTestData.PrinterCycle = 48;
                    }

                    // ストレージ記録周期
                    rowTestData.StorageCycle = int.Parse(await Utility.GetIniValueString(Path.Combine(folder.Path, DEF_REC_PARAM_FILE_NAME), DEF_REC_PARAM_SECSION_STORAGEPARAMETERS, DEF_REC_PARAM_KEY_SAMPLINGCYCLESEL, new UTF8Encoding(false)));

                    // メモリ記録周期
                    rowTestData.MemoryCycle = int.Parse(await Utility.GetIniValueString(Path.Combine(folder.Path, DEF_REC_PARAM_FILE_NAME), DEF_REC_PARAM_SECSION_MEMORYPARAMETERS, DEF_REC_PARAM_KEY_SAMPLINGCYCLESEL, new UTF8Encoding(false)));
                }

                // 記録ブロック数
                rowTestData.MemoryFile = rowTestData.MemoryRecBlockNum + "/" + rowTestData.MemoryBlockNum;

                // 記録フォルダパス
                rowTestData.TestFolderPath = folder.Path;

                // 記録取り込みフォルダ名称
                rowTestData.CsvSubFolderName = Settings.Default.FOLDER_NAME;

                // By now MemoryFile holds the record block count, a slash and the block count, so
                // 3 and 8 give "3/8". True is returned only after every step above has completed
                // without throwing.
                bolRet = true;
            }
            // False means at least one of the five required files was missing, and in that case no
            // field of the row was written.
            return bolRet;
        }
    }
}
