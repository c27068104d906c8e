/*
 * Converts one test's recorded printer samples, stored as .bin files, into numbered CSV files.
 * Helper calls first build the sampling cycle, the parameter header, the channel unit lines and
 * the data header. The .bin files are then read in name order, in chunks of up to 10000 fixed-size
 * samples. Samples before glngPrinterStartPoint are skipped, only every glngPrinterThinning-th
 * sample is kept, and reading stops at glngPrinterEndPoint. Each kept sample becomes one text row.
 * Rows are buffered and written in batches of 10000, and a new file with the same header lines is
 * started whenever the current one would exceed gintMaxSize rows.
 */
using Windows.Storage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO;
using System.Threading.Tasks;
using Windows.Storage.Streams;
using static RA3100FileConverterWPF.MDF4WriterAPI;

namespace RA3100FileConverterWPF
{
    partial class CsvConverter
    {
        /// <summary>
        /// Returns the read/write phase flags as they stood when the method ended, together with
        /// the active channel value obtained from GetChInfoHeaderAsync. The incoming bolReadFlag
        /// and bolWriteFlag values are overwritten before use. A cancellation request makes it
        /// return early with the current flags, and the finally block still releases the streams.
        /// </summary>
        public static async Task<(bool bolReadFlag, bool bolWriteFlag, Int32 intActiveChVal)> SeparateCsvFileData_PrinterAsync(DataSetTestData.TestDataTableRow dtRow, CancellationToken cToken, string strOutputFolderPath, ProgressBarValView pbvvViewData, bool bolReadFlag, bool bolWriteFlag, Int32 intActiveChVal)
        {
            (bool bolReadFlag, bool bolWriteFlag, Int32 intActiveChVal) TupleReturnValue = (false, false, 0);

            // Nine per-channel settings are created here and then replaced by the result of
            // GetChInfoHeaderAsync.
            SettingInfo[] sibAdConverterChSetting = new SettingInfo[9];

            for (Int32 ii = 0; ii < 9; ii++)
            {
                sibAdConverterChSetting[ii] = new SettingInfo(4);
            }

            // dblSampllingCycle, strIntervalValue, test and dblUnit are all filled by reference in
            // GetSamplingCycleVal; test then carries the unit string into the parameter header.
            Double dblSampllingCycle = 0;
            String strIntervalValue = String.Empty;
            String test = "";
            Double dblUnit = 0;

            Int32 intAnalogChCountVal = 0;
            Int32 intDataInfoCountVal = 0;

            Boolean bolAdconvertActiveFlag = false;
            Boolean bolGotCdFlag = false;

            String strDigitsStr = string.Empty;
            Int32 intDtFileCount = 0;
            // lngOneSampleSize is the byte length of one sample record. It must be non-zero,
            // because data sizes are divided by it.
            Int64 lngOneSampleSize = 0;
            // lngDataSize holds the bytes of the current .bin file not yet consumed.
            // lngPrinterRemain is the number of whole samples in the current chunk.
            Int64 lngDataSize = 0;
            Int64 lngPrinterRemain = 0;
            // lngSkipCount first holds the offset inside the chunk where output starts, and later
            // the absolute index of the next sample to keep. lngLoadCount is the absolute index of
            // the current chunk's first sample, counted across all .bin files.
            Int64 lngSkipCount = 0;
            Int64 lngLoadCount = 0;
            // bolFstFlag becomes true at the first chunk that reaches the start point, which
            // switches how lngSkipCount is interpreted. lngWriteCount counts data rows in the
            // currently open CSV file.
            Boolean bolFstFlag = false;
            Int64 lngWriteCount = 0;
            Byte[] bytRawDatas;

            // lstStrOutputBuff collects the columns of a single row; lstListValue holds finished
            // rows waiting to be written.
            List<String> lstStrOutputBuff = new List<String>();
            List<String> lstListValue = new List<String>();
            // intModularValue is the number of pending rows that still fit in the current file
            // before it reaches gintMaxSize.
            Int32 intModularValue = 0;
            IReadOnlyList<StorageFile> fileItems = null;
            Stream msBinData = null;
            String strTestStartTime = String.Empty;

            // These lists are replaced by the values RecParamSortCsvConverter returns.
            List<Int32> lstPrinterCycle = new List<Int32>();
            List<String[]> lstPrinterHeader = new List<String[]>();
            List<Int32[]> lstPrinterRawBinaryValue = new List<Int32[]>();

            Boolean bolAdconvertFlag = false;
            stChannelInfo[] bytAdconvertData = null;
            List<Byte> lstbReportAdconvertData = new List<Byte>();

            UInt64 ulCounter = 0;

            String[] strOutputHeader;
            String[] strOutputUnit;
            String[] strOutputDataHeader;

            StorageFile file = null;
            StorageFolder folder = null;
            IRandomAccessStream stream = null;
            IOutputStream foStream = null;
            DataWriter dataWriter = null;

            // The progress value is raised once per stage and once per written batch.
            ProgressBarValView pbvWork = pbvvViewData;
            pbvWork.ProBarNameValue++;

            // The flags and strUseFolder/strUseFile are switched each time the code moves between
            // reading input and writing output, so they always name the side and the file
            // currently in use.
            bolReadFlag = true; bolWriteFlag = false;
            strUseFolder = Path.GetFileName(dtRow.TestFolderPath) + "\\" + DEF_REC_DATA_FOLDER_NAME_PRINTER;

            GetSamplingCycleVal(dblRecCycle: dtRow.PrinterCycle, dblRecUserCycle: dtRow.PrinterUserCycle, intSamplingType: gintExtSamplingType, dblSampllingCycleValue: ref dblSampllingCycle, strIntervalValue: ref strIntervalValue, strUnitString: ref test, dblUnit: ref dblUnit);

            (strOutputHeader, strTestStartTime) = await CreateParamatersHeaderListAsync(dtRow.TestFolderPath, dtRow.TestName, dtRow.TestDate, DEF_REC_DATA_FOLDER_NAME_PRINTER, test, strTestStartTime);


            (strOutputUnit, intActiveChVal, sibAdConverterChSetting) = await GetChInfoHeaderAsync(dtRow.TestFolderPath, sibAdConverterChSetting, intActiveChVal);
            (strOutputDataHeader, bolAdconvertActiveFlag, bolGotCdFlag, intAnalogChCountVal, intDataInfoCountVal, lstPrinterCycle, lstPrinterHeader, lstPrinterRawBinaryValue) = await RecParamSortCsvConverter(DEF_REC_DATA_FOLDER_NAME_PRINTER, bolAdconvertActiveFlag, bolGotCdFlag, dtRow.TestFolderPath, dtRow.PrinterCycle, strIntervalValue, sibAdConverterChSetting, lstPrinterHeader, intAnalogChCountVal, intDataInfoCountVal, lstPrinterCycle, lstPrinterRawBinaryValue);

            // lngOneSampleSize is read only after RecParamSortCsvConverter has run.
            strUseFile = DEF_REC_DATA_INFO_FILE_NAME;
            lngOneSampleSize = CsvConverterWrapper.PrinterRemordStatus.intOneSampleSize;
            // The quotient estimates how many output files the thinned samples fill. The count
            // from Utility.GetDigits becomes the width of a standard "D" format, so file numbers
            // are zero-padded; for example, "D3" turns 1 into "001".
            strDigitsStr = "D" + Utility.GetDigits(dtRow.Printer / glngPrinterThinning / gintMaxSize);

            bolReadFlag = false; bolWriteFlag = true;

            strUseFolder = Path.GetFileName(strOutputFolderPath);

            try
            {
                // CSV files are opened and written only when gintOutputFileFormat is 0. For other
                // formats the rows are still built, but nothing writes them here.
                if (gintOutputFileFormat == 0)
                {
                    // File numbering starts at 1; each rollover increments it.
                    intDtFileCount++;
                    strUseFile = string.Format(DEF_PRINTER_CSV_FILE_NAME, intDtFileCount.ToString(strDigitsStr));

                    folder = await StorageFolder.GetFolderFromPathAsync(strOutputFolderPath);

                    // An existing file of the same name is reused, emptied and written from offset 0.
                    if (await folder.TryGetItemAsync(string.Format(DEF_PRINTER_CSV_FILE_NAME, intDtFileCount.ToString(strDigitsStr))) is StorageFile result)
                    {
                        file = result;
                    }
                    else
                    {
                        file = await folder.CreateFileAsync(string.Format(DEF_PRINTER_CSV_FILE_NAME, intDtFileCount.ToString(strDigitsStr)));
                    }

                    // On this first open, stream and dataWriter are still null. The same open
                    // sequence is repeated at every rollover, where they are not.
                    if (stream != null)
                    {
                        stream.Dispose();
                        stream = null;
                    }

                    stream = await file.OpenAsync(FileAccessMode.ReadWrite);
                    // Setting Size to 0 truncates any earlier content, so a reused file is fully
                    // rewritten.
                    stream.Size = 0;

                    // The old writer's buffered bytes are stored and flushed, then the writer is
                    // detached so that disposing it does not close the underlying stream, which is
                    // disposed separately.
                    if (dataWriter != null)
                    {
                        await dataWriter.StoreAsync();
                        await dataWriter.FlushAsync();
                        dataWriter.DetachStream();
                        await foStream.FlushAsync();
                        dataWriter.Dispose();
                        foStream.Dispose();
                    }

                    foStream = stream.GetOutputStreamAt(0);
                    dataWriter = new(foStream);
                    // Every CSV file begins with the UTF-8 byte order mark, written before any
                    // text.
                    dataWriter.WriteBytes((new UTF8Encoding(true)).GetPreamble());

                    // The parameter header and unit lines are optional; the data header line is
                    // written in every file.
                    if (gbolHeaderOutput == true)
                    {
                        foreach (String writeData in strOutputHeader)
                        {
                            dataWriter.WriteString(writeData + System.Environment.NewLine);
                        }

                        foreach (String writeData in strOutputUnit)
                        {
                            dataWriter.WriteString(writeData + System.Environment.NewLine);
                        }
                    }

                    foreach (String writeData in strOutputDataHeader)
                    {
                        dataWriter.WriteString(writeData + System.Environment.NewLine);
                    }
                }

                pbvWork = pbvvViewData;
                pbvWork.ProBarNameValue++;

                // Only .bin files directly in the printer folder are taken, sorted by name. That
                // order defines the sample sequence, because lngLoadCount keeps growing from one
                // file to the next.
                var queryOp = new Windows.Storage.Search.QueryOptions(Windows.Storage.Search.CommonFileQuery.OrderByName, new string[] { ".bin" });
                queryOp.FolderDepth = Windows.Storage.Search.FolderDepth.Shallow;

                StorageFolder binFolder = await StorageFolder.GetFolderFromPathAsync(Path.Combine(dtRow.TestFolderPath, DEF_REC_DATA_FOLDER_NAME_PRINTER));
                fileItems = await binFolder.CreateFileQueryWithOptions(queryOp).GetFilesAsync();

                foreach (StorageFile subFile in fileItems)
                {
                    // A cancellation caught between files returns without the MDF4 save that the
                    // chunk loop performs.
                    if (cToken.IsCancellationRequested == true)
                    {
                        TupleReturnValue = (bolReadFlag, bolWriteFlag, intActiveChVal);
                        return TupleReturnValue;
                    }
                    bolReadFlag = true; bolWriteFlag = false;
                    strUseFolder = Path.GetFileName(dtRow.TestFolderPath) + "\\" + DEF_REC_DATA_FOLDER_NAME_PRINTER;
                    strUseFile = subFile.Name;

                    // Once the end point is reached, the remaining files are passed over without
                    // being opened, but the loop still checks for cancellation.
                    if (glngPrinterEndPoint <= lngLoadCount)
                    {
                        continue;
                    }

                    // The WinRT stream supplies only the file size and is disposed at once.
                    // Reading goes through the separate msBinData stream, which stays open until
                    // the file is finished.
                    var test1 = await subFile.OpenReadAsync();
                    using (IRandomAccessStreamWithContentType orasBinData = test1)
                    {
                        msBinData = await subFile.OpenStreamForReadAsync();
                        lngDataSize = (Int64)orasBinData.Size;
                    }

                    lngPrinterRemain = lngDataSize / lngOneSampleSize;

                    // The loop runs while at least one whole sample remains; trailing bytes
                    // shorter than a sample never start another iteration.
                    while (lngOneSampleSize <= lngDataSize)
                    {
                        if (cToken.IsCancellationRequested == true)
                        {
                            if (gintOutputFileFormat == 1)
                            {
                                MDF4WriterAPI.SaveMDF4();
                                MDF4WriterAPI.CloseMDF4();
                            }

                            TupleReturnValue = (bolReadFlag, bolWriteFlag, intActiveChVal);
                            return TupleReturnValue;
                        }

                        if (glngPrinterEndPoint <= lngLoadCount)
                        {
                            break;
                        }

                        // Chunks hold at most 10000 samples. For example, with 20-byte samples and
                        // 500000 bytes, the chunk is 10000 samples; when only 100000 bytes remain,
                        // it is 5000.
                        if (lngOneSampleSize * 10000 < lngDataSize)
                        {
                            lngPrinterRemain = 10000;
                        }
                        else
                        {
                            lngPrinterRemain = lngDataSize / lngOneSampleSize;
                        }

                        // A chunk that ends before the start point is skipped by seeking past it.
                        // With a start of 25000 and 10000-sample chunks, the chunks at 0 and 10000
                        // are skipped, and the chunk at 20000 is read because 30000 is not below
                        // 25000.
                        if (lngLoadCount + lngPrinterRemain < glngPrinterStartPoint)
                        {
                            lngLoadCount += lngPrinterRemain;
                            msBinData.Seek(lngOneSampleSize * lngPrinterRemain, SeekOrigin.Current);
                            // This removes one full chunk of bytes, or all remaining bytes when
                            // the last chunk is smaller, and keeps lngDataSize in step with the
                            // seek.
                            lngDataSize -= (lngOneSampleSize * 10000) < lngDataSize ? lngOneSampleSize * 10000 : lngDataSize;
                            continue;
                        }


                        // The last buffer takes every remaining byte, including any partial
                        // trailing sample. lngPrinterRemain counts only whole samples, so those
                        // extra bytes are never converted.
                        if ((lngOneSampleSize * 10000) < lngDataSize)
                        {
                            bytRawDatas = new Byte[lngOneSampleSize * 10000];
                        }
                        else
                        {
                            bytRawDatas = new Byte[lngDataSize];
                        }

                        msBinData.Read(bytRawDatas, 0, bytRawDatas.Length);

                        lngDataSize -= bytRawDatas.Length;


                        // After the first output chunk, lngSkipCount is an absolute index. A chunk
                        // lying entirely before it is skipped, which happens when the thinning gap
                        // spans a whole chunk; otherwise subtracting lngLoadCount turns it into an
                        // offset inside this chunk.
                        if (bolFstFlag == true)
                        {
                            if (lngLoadCount + lngPrinterRemain <= lngSkipCount)
                            {
                                lngLoadCount += lngPrinterRemain;
                                continue;
                            }

                            lngSkipCount -= lngLoadCount;
                        }
                        else
                        {
                            // The start point counts from 1. With a start of 25000 and
                            // lngLoadCount 20000, the offset is 4999, so the first row is absolute
                            // sample 24999.
                            lngSkipCount = glngPrinterStartPoint - lngLoadCount - 1;
                            bolFstFlag = true;
                        }

                        // The step is effectively glngPrinterThinning, because the counter is
                        // advanced again near the end of the body. With thinning 3 and offset
                        // 4999, samples 4999, 5002, 5005 and so on are converted.
                        for (Int64 lgngLoopCount = lngSkipCount; lgngLoopCount < lngPrinterRemain; lgngLoopCount++)
                        {
                            lstStrOutputBuff.Clear();
                            // Each sample record is copied into its own array before being handed
                            // to SetAdConvertData.
                            byte[] work = new byte[lngOneSampleSize];
                            Array.Copy(bytRawDatas, lgngLoopCount * lngOneSampleSize, work, 0, lngOneSampleSize);

                            // The time column is the absolute sample index times the cycle. For
                            // PrinterCycle 48, the cycle is truncated to Int64 and the product is
                            // divided by 1000 in integer arithmetic; for example, index 2500 with
                            // cycle 2000 gives 5000. Other cycles use a double product.
                            if (dtRow.PrinterCycle == 48)
                            {
                                lstStrOutputBuff.Add(((lngLoadCount + lgngLoopCount) * (Int64)dblSampllingCycle / 1000).ToString());
                            }
                            else
                            {
                                lstStrOutputBuff.Add(((lngLoadCount + lgngLoopCount) * dblSampllingCycle).ToString());
                            }

                            if (bolAdconvertFlag == true)
                            {
                                lstbReportAdconvertData.AddRange(BitConverter.GetBytes((Double)((lngLoadCount + lgngLoopCount) * dblSampllingCycle / dblUnit)));
                            }

                            // lstStrOutputBuff is passed by ref after the time column has been
                            // added, and whatever it holds after the call forms the row.
                            CsvConverter.SetAdConvertData(dtRow.TestFolderPath, DEF_REC_DATA_FOLDER_NAME_PRINTER, intActiveChVal, sibAdConverterChSetting, bolAdconvertActiveFlag, bolGotCdFlag, work, ref lstStrOutputBuff, (Int32)(-1), false, (-1), ref lstbReportAdconvertData, ref bytAdconvertData);

                            ulCounter++;

                            // Columns are joined with the separator chosen by gintListSeparator.
                            // In each column, estrDecimalSymbol[0] is replaced by the entry chosen
                            // by gintDecimalSymbol, so choosing index 0 leaves the text unchanged.
                            lstListValue.Add(string.Join(estrListSeparator[gintListSeparator], lstStrOutputBuff.Select(s => s.Replace(estrDecimalSymbol[0], estrDecimalSymbol[gintDecimalSymbol])).ToArray()));

                            // The absolute index of the next sample to keep carries thinning
                            // across chunk boundaries. With lngLoadCount 20000, a loop index of
                            // 9998 and thinning 3, it becomes 30001, and the next chunk at 30000
                            // starts at offset 1.
                            lngSkipCount = lngLoadCount + lgngLoopCount + glngPrinterThinning;
                            lgngLoopCount += glngPrinterThinning - 1;


                            if (gintOutputFileFormat == 0)
                            {
                                // Rows are written in batches once 10000 are pending, which bounds
                                // the memory held by lstListValue.
                                if (10000 <= lstListValue.Count)
                                {
                                    bolReadFlag = false; bolWriteFlag = true;

                                    strUseFolder = Path.GetFileName(strOutputFolderPath);

                                    // While the pending rows would overflow the current file, the
                                    // file is filled to gintMaxSize and the next one is opened.
                                    // With a maximum of 25000, 20000 rows already written and
                                    // 10000 pending, 5000 rows go to the current file, a new file
                                    // opens, and the other 5000 are written after the loop.
                                    while (gintMaxSize < lngWriteCount + lstListValue.Count)
                                    {
                                        // If the current file is already exactly full, no rows are
                                        // written here and the next file is opened directly.
                                        if (lstListValue.Count > 0 && (gintMaxSize - (Int32)lngWriteCount) > 0)
                                        {
                                            strUseFile = string.Format(DEF_PRINTER_CSV_FILE_NAME, intDtFileCount.ToString(strDigitsStr));
                                            intModularValue = gintMaxSize - (Int32)lngWriteCount;

                                            foreach (String writeData in lstListValue.GetRange(0, intModularValue).ToArray())
                                            {
                                                dataWriter.WriteString(writeData + System.Environment.NewLine);
                                            }

                                            lstListValue.RemoveRange(0, intModularValue);

                                            pbvWork = pbvvViewData;
                                            pbvWork.ProBarNameValue++;
                                        }

                                        // The new file starts with a row count of 0 and receives
                                        // the same BOM and header lines as the first file.
                                        lngWriteCount = 0;
                                        intDtFileCount++;
                                        strUseFile = string.Format(DEF_PRINTER_CSV_FILE_NAME, intDtFileCount.ToString(strDigitsStr));

                                        if (await folder.TryGetItemAsync(string.Format(DEF_PRINTER_CSV_FILE_NAME, intDtFileCount.ToString(strDigitsStr))) is StorageFile result)
                                        {
                                            file = result;
                                        }
                                        else
                                        {
                                            file = await folder.CreateFileAsync(string.Format(DEF_PRINTER_CSV_FILE_NAME, intDtFileCount.ToString(strDigitsStr)));
                                        }

                                        if (stream != null)
                                        {
                                            stream.Dispose();
                                            stream = null;
                                        }

                                        stream = await file.OpenAsync(FileAccessMode.ReadWrite);
                                        stream.Size = 0;

                                        if (dataWriter != null)
                                        {
                                            await dataWriter.StoreAsync();
                                            await dataWriter.FlushAsync();
                                            dataWriter.DetachStream();
                                            await foStream.FlushAsync();
                                            dataWriter.Dispose();
                                            foStream.Dispose();
                                        }

                                        foStream = stream.GetOutputStreamAt(0);
                                        dataWriter = new(foStream);
                                        dataWriter.WriteBytes((new UTF8Encoding(true)).GetPreamble());

                                        if (gbolHeaderOutput == true)
                                        {
                                            foreach (String writeData in strOutputHeader)
                                            {
                                                dataWriter.WriteString(writeData + System.Environment.NewLine);
                                            }

                                            foreach (String writeData in strOutputUnit)
                                            {
                                                dataWriter.WriteString(writeData + System.Environment.NewLine);
                                            }
                                        }

                                        foreach (String writeData in strOutputDataHeader)
                                        {
                                            dataWriter.WriteString(writeData + System.Environment.NewLine);
                                        }
                                    }

                                    // Rows that fit go to the current file and are added to its
                                    // row count.
                                    if (lstListValue.Count > 0)
                                    {
                                        foreach (String writeData in lstListValue.ToArray())
                                        {
                                            dataWriter.WriteString(writeData + System.Environment.NewLine);
                                        }

                                        lngWriteCount += lstListValue.Count;

                                        pbvWork = pbvvViewData;
                                        pbvWork.ProBarNameValue++;
                                    }

                                    // TrimExcess releases the list capacity between batches.
                                    lstListValue.Clear();
                                    lstListValue.TrimExcess();

                                    lstbReportAdconvertData.Clear();
                                    lstbReportAdconvertData.TrimExcess();

                                    // The state switches back to reading the current .bin file.
                                    bolReadFlag = true; bolWriteFlag = false;
                                    strUseFolder = Path.GetFileName(dtRow.TestFolderPath) + "\\" + DEF_REC_DATA_FOLDER_NAME_PRINTER;
                                    strUseFile = subFile.Name;
                                }
                            }

                            // The end point is inclusive and counts from 1. With an end of 30000,
                            // the last row written is absolute sample 29999.
                            if (glngPrinterEndPoint - 1 <= lngLoadCount + lgngLoopCount)
                            {
                                break;
                            }
                        }

                        // lngLoadCount advances by the whole chunk even after the inner loop
                        // breaks, which makes lngLoadCount reach the end point so the next pass
                        // stops.
                        lngLoadCount += lngPrinterRemain;
                    }

                    // Each .bin stream is closed before the next file is opened.
                    if (msBinData != null)
                    {
                        msBinData.Close();
                        msBinData.Dispose();
                        msBinData = null;
                    }
                }

                // Rows left over after the last file go through the same rollover rule as the
                // batch writes.
                if (lstListValue.Count > 0)
                {
                    bolReadFlag = false; bolWriteFlag = true;

                    strUseFolder = Path.GetFileName(strOutputFolderPath);

                    if (gintOutputFileFormat == 0)
                    {
                        while (gintMaxSize < lngWriteCount + lstListValue.Count)
                        {
                            if (lstListValue.Count > 0 && (gintMaxSize - (Int32)lngWriteCount) > 0)
                            {
                                strUseFile = string.Format(DEF_PRINTER_CSV_FILE_NAME, intDtFileCount.ToString(strDigitsStr));
                                intModularValue = gintMaxSize - (Int32)lngWriteCount;

                                foreach (String writeData in lstListValue.GetRange(0, intModularValue).ToArray())
                                {
                                    dataWriter.WriteString(writeData + System.Environment.NewLine);
                                }

                                lstListValue.RemoveRange(0, intModularValue);

                                pbvWork = pbvvViewData;
                                pbvWork.ProBarNameValue++;
                            }

                            lngWriteCount = 0;
                            intDtFileCount++;
                            strUseFile = string.Format(DEF_PRINTER_CSV_FILE_NAME, intDtFileCount.ToString(strDigitsStr));

                            if (await folder.TryGetItemAsync(string.Format(DEF_PRINTER_CSV_FILE_NAME, intDtFileCount.ToString(strDigitsStr))) is StorageFile result)
                            {
                                file = result;
                            }
                            else
                            {
                                file = await folder.CreateFileAsync(string.Format(DEF_PRINTER_CSV_FILE_NAME, intDtFileCount.ToString(strDigitsStr)));
                            }

                            if (stream != null)
                            {
                                stream.Dispose();
                                stream = null;
                            }

                            stream = await file.OpenAsync(FileAccessMode.ReadWrite);
                            stream.Size = 0;

                            if (dataWriter != null)
                            {
                                await dataWriter.StoreAsync();
                                await dataWriter.FlushAsync();
                                dataWriter.DetachStream();
                                await foStream.FlushAsync();
                                dataWriter.Dispose();
                                foStream.Dispose();
                            }

                            foStream = stream.GetOutputStreamAt(0);
                            dataWriter = new(foStream);
                            dataWriter.WriteBytes((new UTF8Encoding(true)).GetPreamble());

                            if (gbolHeaderOutput == true)
                            {
                                foreach (String writeData in strOutputHeader)
                                {
                                    dataWriter.WriteString(writeData + System.Environment.NewLine);
                                }

                                foreach (String writeData in strOutputUnit)
                                {
                                    dataWriter.WriteString(writeData + System.Environment.NewLine);
                                }
                            }

                            foreach (String writeData in strOutputDataHeader)
                            {
                                dataWriter.WriteString(writeData + System.Environment.NewLine);
                            }
                        }
                        if (lstListValue.Count > 0)
                        {
                            foreach (String writeData in lstListValue.ToArray())
                            {
                                dataWriter.WriteString(writeData + System.Environment.NewLine);
                            }

                            lngWriteCount += lstListValue.Count;

                            pbvWork = pbvvViewData;
                            pbvWork.ProBarNameValue++;
                        }
                        lstListValue.Clear();
                        lstListValue.TrimExcess();

                        lstbReportAdconvertData.Clear();
                        lstbReportAdconvertData.TrimExcess();
                    }
                }

                // On the normal path msBinData has already been released after the last file.
                if (msBinData != null)
                {
                    msBinData.Close();
                    msBinData.Dispose();
                    msBinData = null;
                }

                // The flags returned here reflect the phase last active, which is writing when
                // leftover rows were flushed.
                TupleReturnValue = (bolReadFlag, bolWriteFlag, intActiveChVal);

                return TupleReturnValue;
            }
            finally
            {
                // The finally block runs on a normal return, on cancellation and on an exception,
                // and releases the input stream and the output stream.
                if (msBinData != null)
                {
                    msBinData.Close();
                    msBinData.Dispose();
                    msBinData = null;
                }

                if (stream != null)
                {
                    stream.Dispose();
                    stream = null;
                }

                // The writer goes through the same Store, Flush, Detach and Dispose sequence used
                // at each file rollover.
                if (dataWriter != null)
                {
                    await dataWriter.StoreAsync();
                    await dataWriter.FlushAsync();
                    dataWriter.DetachStream();
                    await foStream.FlushAsync();
                    dataWriter.Dispose();
                    foStream.Dispose();
                }
            }
        }
    }
}
