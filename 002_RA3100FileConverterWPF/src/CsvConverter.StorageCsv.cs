/*
 * Turns the fixed-size sample records in the .bin files of a test's storage data folder into CSV
 * rows and writes them to numbered CSV files in an output folder, honouring a start point, an end
 * point and a thinning step. The single method gathers the header lines first and opens the first
 * CSV. It then walks the .bin files in name order in blocks of up to 10000 records, turning each
 * kept record into a time column plus channel values. Rows are buffered and written in batches,
 * and a new file is started whenever a file would pass gintMaxSize data rows. The shared
 * strUseFolder and strUseFile fields are switched between the file being read and the file being
 * written as work moves between the two, and the progress value rises as stages and batches
 * complete.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.IO;
using System.Threading;

// Library reference
using Windows.Storage;
using Windows.Storage.Search;
using Windows.Storage.Streams;
using System.Runtime.InteropServices.WindowsRuntime;
using System.IO.MemoryMappedFiles;


namespace RA3100FileConverterWPF
{
    internal partial class CsvConverter
    {
        /// <summary>
        /// Returns the read and write flags and the active channel value as a tuple; the bool
        /// parameters are copies, so the caller sees their final state only through the result.
        /// Header lines are gathered before any output is opened, and the rest of the body runs
        /// inside try/finally, so the reader is closed and the CSV writer is stored whether the
        /// method returns normally, returns on cancellation or throws.
        /// </summary>
        public static async Task<(bool, bool, int)> OutputCsvBinaryTrendOrDataAsync(DataSetTestData.TestDataTableRow dtRow, CancellationToken cToken, string strOutputFolderPath, ProgressBarValView pbvvViewData, bool bolReadFlag, bool bolWriteFlag, int intActiveChVal)
        {
            SettingInfo[] CsvInfoArray = new SettingInfo[9];
            double SamplingAllTimeVal = 0.0;
            string strSamplingTimeFmt = string.Empty;
            string[] CsvInfo;
            string[] CsvChInfo;
            string[] CsvDataInfo;
            string strUnit = string.Empty;
            double SamplingCycleVal = 0.0;
            bool bolCalculatedDataFlag = false;
            bool bolCalculatedData_ModeOfOperationFlag = false;
            string strFileNumberFormat = string.Empty;
            int intExportFileCount = 0;
            // Byte length of one sample record; every offset into a read block is a multiple of
            // it.
            long SizeofOneSampleData = 0;
            // Bytes of the current .bin file not yet read or skipped; the block loop runs while at
            // least one whole record is left.
            long SizeofFile = 0;
            // Number of records in the current block, at most 10000.
            long SizeofData = 0;
            byte[] ReadByteArray;
            // Absolute index of the first record of the current block, counted from zero across
            // all .bin files in order; it is never reset between files.
            long PointerPos = 0;
            // Data rows already written to the current CSV file; header lines are not counted.
            long intTotalWriteLineCount = 0;
            bool bolDataStartPosCheckFlg = false;
            // Holds a block-relative offset just before the row loop of a block, but an absolute
            // record index between rows; see the block loop for the switch.
            long DataStartPosTemp = 0;
            List<string> CsvList = new List<string>();
            // Formatted rows waiting to be written, flushed once it holds 10000 rows or after the
            // last file.
            List<string> TargetDataList = new List<string>();
            int LineCount = 0;
            // Sequential stream over the current .bin file; its position moves with each Read or
            // Seek.
            System.IO.Stream CsvReader = null;
            string strUpdateDate = string.Empty;
            int intBlockSampleNum = 0;
            int ChannelHeaderCount = 0;
            List<int> RawCountList = new List<int>();
            List<string[]> ShiftChannelInfoList = new List<string[]>();
            List<int[]> ShiftChannelCount = new List<int[]>();
            MDF4WriterAPI.stChannelInfo[] RawChannelInfoList = null;
            List<byte> tempByteArray = new List<byte>();
            StorageFolder outputFolder = null;
            StorageFile outFile = null;
            IRandomAccessStream outputStream = null;
            IOutputStream outputStreamAt = null;
            // DataWriter keeps written text in memory until StoreAsync, so a file's content is
            // handed to its stream only when the writer is replaced at rollover or in finally.
            DataWriter outputCsvLineBuffer = null;

            // Nine SettingInfo entries are created, each built with 4. GetChInfoHeaderAsync receives
            // them and may replace the array.
            for (int i = 0; i < 9; ++i)
            {
                CsvInfoArray[i] = new SettingInfo(4);
            }

            pbvvViewData.ProBarNameValue += 1;

            // The flags and strUseFolder mark that the test folder is now being read; they are
            // flipped to write mode whenever output work begins.
            bolReadFlag = true;
            bolWriteFlag = false;
            strUseFolder = System.IO.Path.GetFileName(dtRow.TestFolderPath) + "\\" + DEF_REC_DATA_FOLDER_NAME_STORAGE;
            // Fills SamplingAllTimeVal, which later multiplies the absolute record index to form
            // the time column, plus the time format and unit used by the header helpers.
            GetSamplingCycleVal(dtRow.StorageCycle, 0, gintExtSamplingType, ref SamplingAllTimeVal, ref strSamplingTimeFmt, ref strUnit, ref SamplingCycleVal);

            (string[] newCsvInfo, string newUpdateDate) = await CreateParamatersHeaderListAsync(dtRow.TestFolderPath,
                dtRow.TestName,
                dtRow.TestDate,
                DEF_REC_DATA_FOLDER_NAME_STORAGE,
                strUnit,
                strUpdateDate);
            // Test description lines, written at the top of each CSV only when gbolHeaderOutput is
            // set.
            CsvInfo = newCsvInfo;
            strUpdateDate = newUpdateDate;

            (string[] newCsvChInfo, int iActiveChannel, SettingInfo[] SettingVal) = await GetChInfoHeaderAsync(dtRow.TestFolderPath,
                CsvInfoArray, intActiveChVal);
            // The SettingInfo array and active channel value returned here are passed to
            // SetAdConvertData for every record.
            CsvChInfo = newCsvChInfo;
            intActiveChVal = iActiveChannel;
            CsvInfoArray = SettingVal;

            (string[] CsvInfo2, bool CalculatedDataFlag, bool CalculatedData_ModeOfOperationFlag,
                int BlockSampleNum, int newChannelHeaderCount, List<int> NewRawCountList,
                List<string[]> newShiftChannelInfoList, List<int[]> newShiftChannelCount) =
                await RecParamSortCsvConverter(DEF_REC_DATA_FOLDER_NAME_STORAGE, bolCalculatedDataFlag,
                bolCalculatedData_ModeOfOperationFlag, dtRow.TestFolderPath, dtRow.StorageCycle, strSamplingTimeFmt,
                CsvInfoArray, ShiftChannelInfoList, intBlockSampleNum, ChannelHeaderCount,
                RawCountList, ShiftChannelCount);
            CsvDataInfo = CsvInfo2;
            // The two calculated-data flags are also handed to SetAdConvertData for each record.
            bolCalculatedDataFlag = CalculatedDataFlag;
            bolCalculatedData_ModeOfOperationFlag = CalculatedData_ModeOfOperationFlag;
            intBlockSampleNum = BlockSampleNum;
            ChannelHeaderCount = newChannelHeaderCount;
            RawCountList = NewRawCountList;
            ShiftChannelInfoList = newShiftChannelInfoList;
            ShiftChannelCount = newShiftChannelCount;

            strUseFile = DEF_REC_DATA_INFO_FILE_NAME;
            // Record size comes from the wrapper's recorder status, not from the .bin files, so
            // the files must use this fixed layout.
            SizeofOneSampleData = CsvConverterWrapper.SSDRemordStatus.intOneSampleSize;

            // Zero-padding width for file numbers is the digit count GetDigits gives for storage
            // records divided by the thinning step and by rows per file; for example 1,000,000
            // records, thinning 2 and 100,000 rows per file give 5 expected files.
            strFileNumberFormat = "D" + Utility.GetDigits(dtRow.Storage / glngStorageThinning / gintMaxSize);
            bolReadFlag = false;
            bolWriteFlag = true;
            // Switch to write mode before the first CSV is opened.
            strUseFolder = System.IO.Path.GetFileName(strOutputFolderPath);

            try
            {
                // CSV files are opened and written only when gintOutputFileFormat is 0; the batch
                // and final writes below check the same value.
                if (gintOutputFileFormat == 0)
                {
                    // 指定ファイルあるかチェック
                    intExportFileCount += 1;
                    // The first file takes number 1 in the DEF_STORAGE_CSV_FILE_NAME pattern,
                    // padded with strFileNumberFormat.
                    strUseFile = string.Format(DEF_STORAGE_CSV_FILE_NAME, intExportFileCount.ToString(strFileNumberFormat));
                    outputFolder = await StorageFolder.GetFolderFromPathAsync(strOutputFolderPath);

                    // 指定ファイルあるかチェック
                    var item = await outputFolder.TryGetItemAsync(string.Format(DEF_STORAGE_CSV_FILE_NAME, intExportFileCount.ToString(strFileNumberFormat)));
                    // An existing file of the same name is reused rather than replaced, and its
                    // content is cleared when opened below.
                    if (item is StorageFile file)
                    {
                        outFile = file;
                    }
                    else
                    {
                        outFile = await outputFolder.CreateFileAsync(string.Format(DEF_STORAGE_CSV_FILE_NAME, intExportFileCount.ToString(strFileNumberFormat)));
                    }

                    outputStream?.Dispose();
                    outputStream = null;

                    // 出力先CSVファイル準備
                    outputStream = await outFile.OpenAsync(FileAccessMode.ReadWrite);
                    // Setting Size to 0 truncates earlier content so a reused file starts empty.
                    outputStream.Size = 0;
                    // No writer exists yet at this point, so this block only takes effect in the
                    // matching rollover code further down.
                    if (outputCsvLineBuffer != null)
                    {
                        await outputCsvLineBuffer.StoreAsync();
                        await outputCsvLineBuffer.FlushAsync();
                        outputCsvLineBuffer.DetachStream();
                        await outputStreamAt.FlushAsync();
                        outputCsvLineBuffer.Dispose();
                        outputStreamAt.Dispose();
                    }

                    // 出力データ生成用バッファ
                    outputStreamAt = outputStream.GetOutputStreamAt(0);
                    outputCsvLineBuffer = new DataWriter(outputStreamAt);
                    // Each CSV starts with the UTF-8 byte order mark.
                    outputCsvLineBuffer.WriteBytes((new UTF8Encoding(true).GetPreamble()));

                    if (gbolHeaderOutput == true)
                    {
                        foreach (string tempInfo in CsvInfo)
                        {
                            outputCsvLineBuffer.WriteString($"{tempInfo}{Environment.NewLine}");
                        }

                        foreach (string strLine in CsvChInfo)
                        {
                            outputCsvLineBuffer.WriteString($"{strLine}{Environment.NewLine}");
                        }
                    }

                    // Column header lines are written even when gbolHeaderOutput is false.
                    foreach (string strLine in CsvDataInfo)
                    {
                        outputCsvLineBuffer.WriteString($"{strLine}{Environment.NewLine}");
                    }
                }

                // Progress rises once more when the headers are ready and the first file is open.
                pbvvViewData.ProBarNameValue += 1;

                // Only .bin files directly in the storage data folder are read, sorted by name, so
                // name order defines record order and the running PointerPos.
                QueryOptions dataBinOptions = new QueryOptions(CommonFileQuery.OrderByName, new string[] { ".bin" });
                dataBinOptions.FolderDepth = FolderDepth.Shallow;
                StorageFolder folderStorage = await StorageFolder.GetFolderFromPathAsync(Path.Combine(dtRow.TestFolderPath, DEF_REC_DATA_FOLDER_NAME_STORAGE));
                IReadOnlyList<StorageFile> dataDmpFiles = await folderStorage.CreateFileQueryWithOptions(dataBinOptions).GetFilesAsync();
                foreach (StorageFile StrFileName in dataDmpFiles)
                {
                    // Cancellation is checked before each file and each block; finally still
                    // stores what the writer holds, but rows still in TargetDataList are not
                    // written.
                    if (cToken.IsCancellationRequested)
                    {
                        return (bolReadFlag, bolWriteFlag, intActiveChVal);
                    }

                    // 切り替えの時だけ適用
                    bolReadFlag = true;
                    bolWriteFlag = false;
                    // strUseFolder and strUseFile now name the .bin file being read.
                    strUseFolder = System.IO.Path.GetFileName(dtRow.TestFolderPath) + "\\" + DEF_REC_DATA_FOLDER_NAME_STORAGE;
                    strUseFile = StrFileName.Name;

                    // 読込ファイルサイズ
                    if (glngStorageEndPoint > (long)PointerPos)
                    {
                        // A file is opened only while the end point lies beyond PointerPos, so
                        // once it is reached later files are passed over. The WinRT stream here
                        // only gives the size; reading goes through the separate CsvReader stream.
                        using (var dataBinStream = await StrFileName.OpenReadAsync())
                        {
                            CsvReader = await StrFileName.OpenStreamForReadAsync();
                            SizeofFile = (long)dataBinStream.Size;
                        }
                        // Record count of the whole file; it is recomputed per block inside the
                        // loop.
                        SizeofData = SizeofFile / (long)SizeofOneSampleData;

                        // Trailing bytes shorter than one record end the loop without being
                        // converted.
                        while (SizeofOneSampleData <= SizeofFile)
                        {
                            if (cToken.IsCancellationRequested)
                            {
                                // キャンセル時の Tokenは呼び出し元で Disposeしてくれる
                                return (bolReadFlag, bolWriteFlag, intActiveChVal);
                            }

                            // 指定時間、データがない場合は何もしない
                            if (glngStorageEndPoint <= (long)PointerPos)
                            {
                                // PointerPos reaches the end point after the block holding the
                                // last wanted record is finished, which stops this file's loop.
                                break;
                            }

                            // Blocks hold at most 10000 records: with 40-byte records and a
                            // 1,000,000-byte file (25,000 records) the blocks are 10000, 10000 and
                            // 5000.
                            if (SizeofOneSampleData * 10000 < SizeofFile)
                            {
                                SizeofData = 10000;
                            }
                            else
                            {
                                SizeofData = SizeofFile / (long)SizeofOneSampleData;
                            }

                            // 開始位置が後ろだった場合
                            if (glngStorageStartPoint > (long)(PointerPos + SizeofData))
                            {
                                // A block that ends before the start point is skipped without
                                // reading: PointerPos advances and the stream seeks past its
                                // bytes. With start point 25000 and the 40-byte example, the first
                                // two blocks are skipped (25000 > 10000, 25000 > 20000) and the
                                // third is read, since 25000 > 25000 is false.
                                PointerPos += SizeofData;
                                CsvReader.Seek((long)SizeofOneSampleData * SizeofData, SeekOrigin.Current);
                                // Remaining size drops by one full block, or to zero on the last
                                // block.
                                SizeofFile -= (SizeofOneSampleData * 10000 < SizeofFile) ? (SizeofOneSampleData * 10000) : SizeofFile;
                                continue;
                            }

                            // SizeofData * SizeofOneSampleData int以上の場合は次に繰り越すことができない
                            if (SizeofOneSampleData * 10000 < SizeofFile)
                            {
                                // The buffer covers one block; on the last block it also takes any
                                // trailing partial-record bytes.
                                ReadByteArray = new byte[SizeofOneSampleData * 10000];
                            }
                            else
                            {
                                ReadByteArray = new byte[SizeofFile];
                            }

                            CsvReader.Read(ReadByteArray, 0, ReadByteArray.Length);
                            // Consumed bytes come off the remaining size whether or not the block
                            // yields rows.
                            SizeofFile -= ReadByteArray.Length;

                            if (bolDataStartPosCheckFlg == true)
                            {
                                // After the first row, DataStartPosTemp holds the absolute index
                                // of the next wanted record; a block that ends at or before it is
                                // skipped after being read, which keeps the stream position in
                                // step with PointerPos.
                                if (PointerPos + SizeofData <= DataStartPosTemp)
                                {
                                    PointerPos += SizeofData;
                                    continue;
                                }
                                else
                                {
                                    // Otherwise the absolute index becomes an offset inside this
                                    // block.
                                    DataStartPosTemp = DataStartPosTemp - PointerPos;
                                }
                            }
                            else
                            {
                                // On the first block read, the offset is glngStorageStartPoint -
                                // PointerPos - 1, so the start point counts from 1: start point
                                // 25000 with PointerPos 20000 gives offset 4999, the record at
                                // absolute index 24999.
                                DataStartPosTemp = glngStorageStartPoint - PointerPos - 1;
                                bolDataStartPosCheckFlg = true;
                            }



                            for (long DataStartPos = DataStartPosTemp; DataStartPos < SizeofData; DataStartPos++) //データ行数分ループinBlock
                            {
                                // CsvList collects one row's fields: the time value first, then
                                // what SetAdConvertData appends for this record.
                                CsvList.Clear();

                                byte[] SingleTempByteArray = new byte[SizeofOneSampleData];
                                // Copies the record at the current offset into its own array for
                                // conversion.
                                Array.Copy(ReadByteArray, DataStartPos * SizeofOneSampleData, SingleTempByteArray, 0L, SizeofOneSampleData);

                                // Time column is absolute record index times SamplingAllTimeVal,
                                // formatted with default ToString; index 10002 with
                                // SamplingAllTimeVal 0.001 gives about 10.002.
                                CsvList.Add(((PointerPos + DataStartPos) * SamplingAllTimeVal).ToString());
                                SetAdConvertData(dtRow.TestFolderPath, DEF_REC_DATA_FOLDER_NAME_STORAGE, intActiveChVal, CsvInfoArray, bolCalculatedDataFlag, bolCalculatedData_ModeOfOperationFlag, SingleTempByteArray, ref CsvList,
                                            -1, false, -1, ref tempByteArray, ref RawChannelInfoList);

                                // Fields are joined with the separator chosen by
                                // gintListSeparator, and in each field the first estrDecimalSymbol
                                // entry is replaced by the one chosen by gintDecimalSymbol.
                                TargetDataList.Add(string.Join(estrListSeparator[gintListSeparator],
                                    CsvList.Select(s => s.Replace(estrDecimalSymbol[0], estrDecimalSymbol[gintDecimalSymbol]))
                                    .ToArray()));

                                // DataStartPosTemp becomes the absolute index of the next wanted
                                // record, and DataStartPos is advanced by the thinning step less
                                // one so the loop increment lands on it. With thinning 3, rows
                                // come from offsets 0, 3, 6 … 9999; the next wanted index is
                                // 10002, which becomes offset 2 in the following block.
                                DataStartPosTemp = PointerPos + DataStartPos + glngStorageThinning;
                                DataStartPos += glngStorageThinning - 1;

                                // Batches are written once 10000 rows are pending; a smaller
                                // remainder waits for the final write after all files.
                                if ((gintOutputFileFormat == 0) && (10000 <= TargetDataList.Count))
                                {
                                    // 切り替えの時だけ適用
                                    bolReadFlag = false;
                                    bolWriteFlag = true;
                                    strUseFolder = System.IO.Path.GetFileName(strOutputFolderPath);

                                    // While the pending rows would push the current file past
                                    // gintMaxSize, the current file is topped up to exactly
                                    // gintMaxSize rows and the next file is opened. With
                                    // gintMaxSize 25000, 20000 rows already written and 10000
                                    // pending, 5000 go to the current file and 5000 to the new
                                    // one.
                                    while (gintMaxSize < intTotalWriteLineCount + TargetDataList.Count)
                                    {
                                        // Skipped when the current file is already full, so the
                                        // loop goes straight to the next file.
                                        if (0 < TargetDataList.Count && gintMaxSize - (int)intTotalWriteLineCount > 0)
                                        {
                                            strUseFile = string.Format(DEF_STORAGE_CSV_FILE_NAME, intExportFileCount.ToString(strFileNumberFormat));
                                            LineCount = gintMaxSize - (int)intTotalWriteLineCount;
                                            foreach (string strLine in TargetDataList.GetRange(0, LineCount).ToArray())
                                            {
                                                outputCsvLineBuffer.WriteString($"{strLine}{Environment.NewLine}");
                                            }
                                            TargetDataList.RemoveRange(0, LineCount);
                                            pbvvViewData.ProBarNameValue += 1;
                                        }

                                        // The new file starts with no counted rows and the next
                                        // number in the sequence.
                                        intTotalWriteLineCount = 0;
                                        intExportFileCount += 1;
                                        strUseFile = string.Format(DEF_STORAGE_CSV_FILE_NAME, intExportFileCount.ToString(strFileNumberFormat));

                                        // 指定ファイルあるかチェック
                                        var item = await outputFolder.TryGetItemAsync(string.Format(DEF_STORAGE_CSV_FILE_NAME, intExportFileCount.ToString(strFileNumberFormat)));
                                        if (item is StorageFile file)
                                        {
                                            outFile = file;
                                        }
                                        else
                                        {
                                            outFile = await outputFolder.CreateFileAsync(string.Format(DEF_STORAGE_CSV_FILE_NAME, intExportFileCount.ToString(strFileNumberFormat)));
                                        }

                                        // The finished file's stream is released, and the new
                                        // file's stream is opened and truncated as for the first
                                        // file.
                                        outputStream?.Dispose();
                                        outputStream = null;

                                        // 出力先CSVファイル準備
                                        outputStream = await outFile.OpenAsync(FileAccessMode.ReadWrite);
                                        outputStream.Size = 0;
                                        // The previous writer's buffered rows are stored and
                                        // flushed, and the writer detached and disposed, before a
                                        // new writer is made for the new file.
                                        if (outputCsvLineBuffer != null)
                                        {
                                            await outputCsvLineBuffer.StoreAsync();
                                            await outputCsvLineBuffer.FlushAsync();
                                            outputCsvLineBuffer.DetachStream();
                                            await outputStreamAt.FlushAsync();
                                            outputCsvLineBuffer.Dispose();
                                            outputStreamAt.Dispose();
                                        }

                                        // 出力データ生成用バッファ
                                        outputStreamAt = outputStream.GetOutputStreamAt(0);
                                        outputCsvLineBuffer = new DataWriter(outputStreamAt);
                                        outputCsvLineBuffer.WriteBytes((new UTF8Encoding(true).GetPreamble()));

                                        // Every new file gets the BOM and the same header lines as
                                        // the first file.
                                        if (gbolHeaderOutput == true)
                                        {
                                            foreach (string tempInfo in CsvInfo)
                                            {
                                                outputCsvLineBuffer.WriteString($"{tempInfo}{Environment.NewLine}");
                                            }

                                            foreach (string strLine in CsvChInfo)
                                            {
                                                outputCsvLineBuffer.WriteString($"{strLine}{Environment.NewLine}");
                                            }
                                        }

                                        foreach (string strLine in CsvDataInfo)
                                        {
                                            outputCsvLineBuffer.WriteString($"{strLine}{Environment.NewLine}");
                                        }
                                    }

                                    // Rows that fit are appended to the current file and counted
                                    // toward its limit.
                                    if (0 < TargetDataList.Count)
                                    {
                                        foreach (string strLine in TargetDataList.ToArray())
                                        {
                                            outputCsvLineBuffer.WriteString($"{strLine}{Environment.NewLine}");
                                        }
                                        intTotalWriteLineCount += TargetDataList.Count;
                                        pbvvViewData.ProBarNameValue += 1;
                                    }

                                    // Pending rows and the shared byte list passed to
                                    // SetAdConvertData are emptied and their capacity released
                                    // after each batch.
                                    TargetDataList.Clear();
                                    TargetDataList.TrimExcess();
                                    tempByteArray.Clear();
                                    tempByteArray.TrimExcess();


                                    // 出力の時点で読み込みフォルダのフラグを有効化
                                    bolReadFlag = true;
                                    bolWriteFlag = false;
                                    strUseFolder = System.IO.Path.GetFileName(dtRow.TestFolderPath) + "\\" + DEF_REC_DATA_FOLDER_NAME_STORAGE;
                                    // Back in read mode, strUseFile names the .bin file still
                                    // being read.
                                    strUseFile = StrFileName.Name;
                                }


                                // Checked after a row is added, so the row whose absolute index
                                // reaches glngStorageEndPoint - 1 or beyond is the last one made;
                                // the break leaves only this block, and the end-point checks above
                                // then stop the block loop and later files.
                                if (glngStorageEndPoint - 1 <= PointerPos + DataStartPos)
                                {
                                    break;
                                }
                            }

                            // PointerPos moves by the block's record count whether all, some or
                            // none of its records became rows.
                            PointerPos += SizeofData;
                        }

                        // Each file's reader is closed once its blocks are done.
                        if (CsvReader != null)
                        {
                            CsvReader.Close();
                            CsvReader.Dispose();
                        }
                    }
                }

                // 書き込み
                if (TargetDataList.Count > 0)
                {
                    // After all files, remaining rows go through the same rollover and write steps
                    // as a batch.
                    bolReadFlag = false;
                    bolWriteFlag = true;
                    strUseFolder = System.IO.Path.GetFileName(strOutputFolderPath);
                    if (gintOutputFileFormat == 0)
                    {
                        while (gintMaxSize < intTotalWriteLineCount + TargetDataList.Count)
                        {
                            if (0 < TargetDataList.Count && gintMaxSize - (int)intTotalWriteLineCount > 0)
                            {
                                strUseFile = string.Format(DEF_STORAGE_CSV_FILE_NAME, intExportFileCount.ToString(strFileNumberFormat));
                                LineCount = gintMaxSize - (int)intTotalWriteLineCount;
                                foreach (string strLine in TargetDataList.GetRange(0, LineCount).ToArray())
                                {
                                    outputCsvLineBuffer.WriteString($"{strLine}{Environment.NewLine}");
                                }
                                TargetDataList.RemoveRange(0, LineCount);
                                pbvvViewData.ProBarNameValue += 1;
                            }

                            intTotalWriteLineCount = 0;
                            intExportFileCount += 1;
                            strUseFile = string.Format(DEF_STORAGE_CSV_FILE_NAME, intExportFileCount.ToString(strFileNumberFormat));

                            // 指定ファイルあるかチェック
                            var item = await outputFolder.TryGetItemAsync(string.Format(DEF_STORAGE_CSV_FILE_NAME, intExportFileCount.ToString(strFileNumberFormat)));
                            if (item is StorageFile file)
                            {
                                outFile = file;
                            }
                            else
                            {
                                outFile = await outputFolder.CreateFileAsync(string.Format(DEF_STORAGE_CSV_FILE_NAME, intExportFileCount.ToString(strFileNumberFormat)));
                            }

                            outputStream?.Dispose();
                            outputStream = null;

                            // 出力先CSVファイル準備
                            outputStream = await outFile.OpenAsync(FileAccessMode.ReadWrite);
                            outputStream.Size = 0;
                            if (outputCsvLineBuffer != null)
                            {
                                await outputCsvLineBuffer.StoreAsync();
                                await outputCsvLineBuffer.FlushAsync();
                                outputCsvLineBuffer.DetachStream();
                                await outputStreamAt.FlushAsync();
                                outputCsvLineBuffer.Dispose();
                                outputStreamAt.Dispose();
                            }

                            // 出力データ生成用バッファ
                            outputStreamAt = outputStream.GetOutputStreamAt(0);
                            outputCsvLineBuffer = new DataWriter(outputStreamAt);
                            outputCsvLineBuffer.WriteBytes((new UTF8Encoding(true).GetPreamble()));

                            if (gbolHeaderOutput == true)
                            {
                                foreach (string tempInfo in CsvInfo)
                                {
                                    outputCsvLineBuffer.WriteString($"{tempInfo}{Environment.NewLine}");
                                }

                                foreach (string strLine in CsvChInfo)
                                {
                                    outputCsvLineBuffer.WriteString($"{strLine}{Environment.NewLine}");
                                }
                            }

                            foreach (string strLine in CsvDataInfo)
                            {
                                outputCsvLineBuffer.WriteString($"{strLine}{Environment.NewLine}");
                            }
                        }

                        if (0 < TargetDataList.Count)
                        {
                            foreach (string strLine in TargetDataList.ToArray())
                            {
                                outputCsvLineBuffer.WriteString($"{strLine}{Environment.NewLine}");
                            }
                            intTotalWriteLineCount += TargetDataList.Count;
                            pbvvViewData.ProBarNameValue += 1;
                        }

                        TargetDataList.Clear();
                        TargetDataList.TrimExcess();
                        tempByteArray.Clear();
                        tempByteArray.TrimExcess();
                    }
                }

                // On normal exit the reader is closed before returning; finally then releases the
                // output stream and stores the writer.
                if (CsvReader != null)
                {
                    CsvReader.Close();
                    CsvReader.Dispose();
                    CsvReader = null;
                }
                return (bolReadFlag, bolWriteFlag, intActiveChVal);
            }
            finally
            {
                // Runs on normal return, cancellation return and exceptions alike.
                if (CsvReader != null)
                {
                    CsvReader.Close();
                    CsvReader.Dispose();
                    CsvReader = null;
                }

                outputStream?.Dispose();
                outputStream = null;

                // Stores and flushes whatever the last writer still holds, then detaches and
                // disposes it and its output stream.
                if (outputCsvLineBuffer != null)
                {
                    await outputCsvLineBuffer.StoreAsync();
                    await outputCsvLineBuffer.FlushAsync();
                    outputCsvLineBuffer.DetachStream();
                    await outputStreamAt.FlushAsync();
                    outputCsvLineBuffer.Dispose();
                    outputStreamAt.Dispose();
                }
            }
        }
    }
}
