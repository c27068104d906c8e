/*
 * Prepares and starts a printout of the recorded waveform between two YT cursors. StartYtCursor2
 * puts the two cursor sample positions in order and picks the folder, file header, sample size and
 * data type from the selected record type (printer, SSD or memory). It then maps the X rate index
 * to a rate ratio and data speed, sets up the print canvas and header, reads the first sample, and
 * starts printTimer. Several early exits set the ViewModel's print key back to Waiting on the UI
 * thread through the dispatcher, while others return without touching it. Its results are kept in
 * instance fields such as printStartPos, datasize and printDataBuf, which are assigned before
 * printTimer starts.
 */
using System;
using System.Runtime;
using System.Threading.Tasks;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Omniace.Models;
using static Omniace.Models.RAPrinter;
using Omniace.ViewModels;
using Prism.Mvvm;
using Windows.UI;
using Windows.UI.Core;

namespace Omniace.UserControls
{
    public partial class YTCursorManager : BindableBase
    {
        /// <summary>
        /// Lets a caller await the print key's return to Waiting through SetPrintStatusWaiting1,
        /// rather than writing the dispatcher call inline as StartYtCursor2 does.
        /// </summary>
        private async Task UpdatePrintStatusAsync()
        {
            // Marshals SetPrintStatusWaiting1 (the print key back to Waiting) onto the UI thread; the returned task completes once the
            // dispatcher has queued it, not necessarily after it has run.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, SetPrintStatusWaiting1);

        }

        /// <summary>
        /// YTカーソル２位置
        /// </summary>
        public async void StartYtCursor2()
        {
            // The record type is read once here, so the switch below and the file-size lookup
            // later both use the same value even if the selection changes while printing starts.
            ReplayPrintRecType = ViewModel.SelectedRecordType;
            var isAnySpeed = false;
            // Without a connected rA3100 nothing can be printed, and the else branch at the end
            // only resets the print key.
            if (rA3100 != null)
            {
                // A null or empty folder name means there is no recording to read, so the print
                // key is simply reset.
                if (rA3100.RecordDataFolderName == null || rA3100.RecordDataFolderName == string.Empty)
                {
                    // PrintStatus is set through the dispatcher so that the ViewModel change runs
                    // on the UI thread, because this method also blocks its calling thread with
                    // Sleep further down.
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                        () => { ViewModel.PrintStatus = MainPageViewModel.PrintKeyStatusEnum.Waiting; });
                }
                else
                {
                    // When the printer-error dialog flag is set, this call only clears the flag
                    // and resets the print key; no print starts.
                    if (ViewModel.PrinterErrorDialogOpened)
                    {
                        ViewModel.PrinterErrorDialogOpened = false;
                        await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                            () => { ViewModel.PrintStatus = MainPageViewModel.PrintKeyStatusEnum.Waiting; });
                        return;
                    }

                    // The parameter and status objects are stored in fields, so every later step
                    // in this method reads from the same rA3100 snapshot.
                    reduceYTData = new LargeDataReadFromRecordData(ViewModel);
                    recParam = rA3100.RA3100RecordParameter;
                    prtRecParam = recParam.PrinterRecordParameter;
                    ssdRecParam = recParam.SSDRecordParameter;
                    memRecParam = recParam.MemRecordParameter;
                    recStatus = rA3100.RA3100Status;
                    prtRecStatus = recStatus.PrinterRecordStatus;
                    ssdRecStatus = recStatus.SSDRecordStatus;
                    memRecStatus = recStatus.MemoryRecordStatus;
                    memBlockStatus = rA3100.RA3100MemStatus;

                    // The lower cursor position always becomes the start. For example, CursorA at
                    // 120 and CursorB at 80 give a start of 80 and an end of 120.
                    if (CursorA.SamplePos < CursorB.SamplePos)
                    {
                        printStartPos = (ulong)CursorA.SamplePos;
                        printEndPos = (ulong)CursorB.SamplePos;
                    }
                    else if (CursorA.SamplePos > CursorB.SamplePos)
                    {
                        printStartPos = (ulong)CursorB.SamplePos;
                        printEndPos = (ulong)CursorA.SamplePos;
                    }
                    else
                    {
                        // Two cursors on the same sample leave no range to print, so the key is
                        // reset and the method stops.
                        await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                            () => { ViewModel.PrintStatus = MainPageViewModel.PrintKeyStatusEnum.Waiting; });
                        return;
                    }

                    // The count includes both ends, so the range from 80 to 120 gives 41 samples.
                    totalreadSampleCnt = printEndPos - printStartPos + 1;
                    // These offsets are reset for every print, and only the Memory case below sets
                    // them to non-zero values.
                    viewBlockNo = 0;
                    fileBlockNo = 0;
                    dateTimeOffsetSamplePoints = 0;
                    switch (ReplayPrintRecType)
                    {
                        case MainPageViewModel.RecordType.Printer:
                            // For printer records the print sample size equals the stored sample
                            // size, and the data type is always PP whatever was recorded.
                            datasize = prtRecStatus.OneSampleDataSize;
                            printDirectryPath = recStatus.RecordFolderName + "\\Printer";
                            printFileHeader = "P";
                            fileNum = prtRecStatus.RecordFileTotalNum;
                            printSamplingTime = prtRecParam.SamplingTime;
                            dataType = MainPageViewModel.RecDataPointRead.DataTypeEnum.PP;
                            isAnySpeed = prtRecParam.AnySpeedActive;
                            printSampleSize = datasize;
                            // Printer and SSD records turn on reduceDataStatusEnable, while Memory
                            // records turn it off.
                            reduceDataStatusEnable = true;
                            break;

                        case MainPageViewModel.RecordType.SSD:
                            datasize = ssdRecStatus.OneSampleDataSize;
                            printDirectryPath = recStatus.RecordFolderName + "\\Storage";
                            printFileHeader = "S";
                            fileNum = ssdRecStatus.RecordFileTotalNum;
                            printSamplingTime = ssdRecParam.SamplingTime;
                            // For SSD records the data type comes from the stored parameter, cast
                            // straight to DataTypeEnum, so its numeric values must line up with
                            // that enum.
                            dataType = (MainPageViewModel.RecDataPointRead.DataTypeEnum)ssdRecParam.DataType;
                            isAnySpeed = false;

                            // For the Normar type, everything in a sample except 2 bytes is
                            // doubled for printing. A datasize of 10 gives (10 - 2) * 2 + 2 = 18,
                            // while other types keep 10.
                            if (dataType == MainPageViewModel.RecDataPointRead.DataTypeEnum.Normar)
                            {
                                printSampleSize = ((datasize - 2) * 2) + 2;
                            }
                            else
                            {
                                printSampleSize = datasize;
                            }

                            reduceDataStatusEnable = true;
                            break;

                        case MainPageViewModel.RecordType.Memory:
                            // MemoryBlockViewNo counts from 1, and 0 or less means no block is
                            // being viewed, so the print does not start and the key is not reset.
                            if (ViewModel.MemoryBlockViewNo > 0)
                            {
                                datasize = memRecStatus.OneSampleDataSize;
                                printDirectryPath = recStatus.RecordFolderName + "\\Memory";
                                printFileHeader = "M";
                                // viewBlockNo is the zero-based view index. fileBlockNo is shifted
                                // by StartBlockNo and wrapped once: view 3, start block 9 and
                                // BlockNum 10 give 12, which becomes 2.
                                viewBlockNo = ViewModel.MemoryBlockViewNo - 1;
                                fileBlockNo = ViewModel.MemoryBlockViewNo + memBlockStatus.StartBlockNo;
                                if (fileBlockNo > memRecParam.BlockNum)
                                {
                                    fileBlockNo = fileBlockNo - memRecParam.BlockNum;
                                }

                                // In the Memory case fileNum holds RecordBlock, which the read
                                // loop below also uses as a one-based index into
                                // MemoryRecordBlocks.
                                fileNum = memBlockStatus.RecordBlock;
                                printSamplingTime = memRecParam.SamplingTime;
                                dataType = MainPageViewModel.RecDataPointRead.DataTypeEnum.Normar;
                                var blk = memBlockStatus.MemoryRecordBlocks[ViewModel.MemoryBlockViewNo - 1];
                                // The offset counts from the start of the block's pre-trigger
                                // data. A trigger at sample 5000 with a pre-trigger size of 1000
                                // gives 4000.
                                dateTimeOffsetSamplePoints = blk.TriggerPointFromRecordStart - blk.PreTriggerBlockSize;
                                isAnySpeed = false;
                                // Memory samples are printed at twice their stored size, and the
                                // data type is forced to Normar.
                                printSampleSize = datasize * 2;
                                reduceDataStatusEnable = false;
                            }
                            else
                            {
                                return;
                            }

                            break;

                        default: return;
                    }

                    // A missing or zero sample size would make the buffer and read sizes zero or
                    // negative, so the method returns here, after the fields above have already
                    // been assigned.
                    if (datasize <= 0)
                    {
                        return;
                    }

                    var speed = new DataSpeed();

                    // Without forSaisei the index is fixed at 6, which maps to a 1:1 rate with 200
                    // Hz below.
                    printXRateIndex = forSaisei ? ViewModel.DisplayRateX_Index : 6;
                    // Each index sets a rate ratio of printXRateNum to printXRateDen and a data
                    // speed. Indexes 0 to 11 use 200 Hz, 12 uses 100 Hz, 13 to 16 use 50 Hz, 17
                    // uses 20 Hz and 18 uses 10 Hz. Any other index leaves all three as they were
                    // before.
                    switch (printXRateIndex)
                    {
                        case 0:
                            printXRateNum = 100;
                            printXRateDen = 1;
                            speed.SelectedDataSpeed = DataSpeedEnum.S200Hz;
                            break;

                        case 1:
                            printXRateNum = 50;
                            printXRateDen = 1;
                            speed.SelectedDataSpeed = DataSpeedEnum.S200Hz;
                            break;

                        case 2:
                            printXRateNum = 20;
                            printXRateDen = 1;
                            speed.SelectedDataSpeed = DataSpeedEnum.S200Hz;
                            break;

                        case 3:
                            printXRateNum = 10;
                            printXRateDen = 1;
                            speed.SelectedDataSpeed = DataSpeedEnum.S200Hz;
                            break;

                        case 4:
                            printXRateNum = 5;
                            printXRateDen = 1;
                            speed.SelectedDataSpeed = DataSpeedEnum.S200Hz;
                            break;

                        case 5:
                            printXRateNum = 2;
                            printXRateDen = 1;
                            speed.SelectedDataSpeed = DataSpeedEnum.S200Hz;
                            break;

                        case 6:
                            printXRateNum = 1;
                            printXRateDen = 1;
                            speed.SelectedDataSpeed = DataSpeedEnum.S200Hz;
                            break;

                        case 7:
                            printXRateNum = 1;
                            printXRateDen = 2;
                            speed.SelectedDataSpeed = DataSpeedEnum.S200Hz;
                            break;

                        case 8:
                            printXRateNum = 1;
                            printXRateDen = 5;
                            speed.SelectedDataSpeed = DataSpeedEnum.S200Hz;
                            break;

                        case 9:
                            printXRateNum = 1;
                            printXRateDen = 10;
                            speed.SelectedDataSpeed = DataSpeedEnum.S200Hz;
                            break;

                        case 10:
                            printXRateNum = 1;
                            printXRateDen = 20;
                            speed.SelectedDataSpeed = DataSpeedEnum.S200Hz;
                            break;

                        case 11:
                            printXRateNum = 1;
                            printXRateDen = 50;
                            speed.SelectedDataSpeed = DataSpeedEnum.S200Hz;
                            break;

                        case 12:
                            printXRateNum = 1;
                            printXRateDen = 100;
                            speed.SelectedDataSpeed = DataSpeedEnum.S100Hz;
                            break;

                        case 13:
                            printXRateNum = 1;
                            printXRateDen = 200;
                            speed.SelectedDataSpeed = DataSpeedEnum.S50Hz;
                            break;

                        case 14:
                            printXRateNum = 1;
                            printXRateDen = 500;
                            speed.SelectedDataSpeed = DataSpeedEnum.S50Hz;
                            break;

                        case 15:
                            printXRateNum = 1;
                            printXRateDen = 1000;
                            speed.SelectedDataSpeed = DataSpeedEnum.S50Hz;
                            break;

                        case 16:
                            printXRateNum = 1;
                            printXRateDen = 2000;
                            speed.SelectedDataSpeed = DataSpeedEnum.S50Hz;
                            break;

                        case 17:
                            printXRateNum = 1;
                            printXRateDen = 5000;
                            speed.SelectedDataSpeed = DataSpeedEnum.S20Hz;
                            break;

                        case 18:
                            printXRateNum = 1;
                            printXRateDen = 10000;
                            speed.SelectedDataSpeed = DataSpeedEnum.S10Hz;
                            break;
                    }

                    string waveDataDateTime;
                    string waveDataName;
                    GraphSetting graphSetting;

                    // 印刷スタート待機
                    if (forSaisei)
                    {
                        // The forSaisei path reads its sheet, record info and graph settings from
                        // the Replay array and RA3100ForSaisei. The date and name stay empty
                        // strings unless their print options are on.
                        ViewModel.PrintYTStartReadySaisei(speed);
                        printSheet = ViewModel.SheetSettingArrayReplay[ViewModel.SelectedSheetNumber].Clone();
                        waveDataDateTime = ViewModel.PrintDateEnable
                            ? ViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.DateTimeForView
                            : string.Empty;
                        waveDataName = ViewModel.PrintRecordNameEnable
                            ? ViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.Name
                            : string.Empty;
                        // The forSaisei path gets the start time from GetStartDateTimeClass, while
                        // the monitor path reads DateTimeForValue.
                        RecordStartDateTime = ViewModel.MainControl.RA3100ForSaisei.RecordDataInfo
                            .GetStartDateTimeClass();
                        graphSetting = ViewModel.GraphSetting_Saisei;
                    }
                    else
                    {
                        // The monitor path passes the current SheetSetting to its ready call and
                        // reads the sheet from SheetSettingArray at the same selected index.
                        ViewModel.PrintYTStartReadyMonitor(speed, ViewModel.SheetSetting);
                        printSheet = ViewModel.SheetSettingArray[ViewModel.SelectedSheetNumber].Clone();
                        waveDataDateTime = ViewModel.PrintDateEnable
                            ? ViewModel.MainControl.RA3100.RecordDataInfo.DateTimeForView
                            : string.Empty;
                        waveDataName = ViewModel.PrintRecordNameEnable
                            ? ViewModel.MainControl.RA3100.RecordDataInfo.Name
                            : string.Empty;
                        RecordStartDateTime = ViewModel.MainControl.RA3100.RecordDataInfo.DateTimeForValue;
                        graphSetting = ViewModel.GraphSetting_Monitor;
                    }

                    // ChMark表示
                    StartChMarkPrint(printSheet);

                    // 強調線表示
                    printMarkGeometry = ViewModel.PrintMarkGeometry;

                    // トリガ記号表示
                    trgTextLayoutForPrint = ViewModel.TrgTextLayoutForPrint;

                    // マーク記号表示
                    markTextLayoutForPrint = ViewModel.MarkTextLayoutForPrint;

                    // ラインとテキストの色設定
                    waveFillBrush = ViewModel.WaveFillBrush;

                    // The read counter and the memory-trigger flag are cleared before the canvas
                    // is set up, so this print starts without values left over from an earlier
                    // one.
                    readDataStartCount = 0;
                    memTrgPrinted = false;

                    // 印刷_キャンパス初期化
                    InitializePrintCanvas();
                    // The print scale always comes from a 200 Hz sampling time, while the
                    // recording's own sampling time is passed separately as the second argument.
                    var defSpeed = new SamplingTime(SamplingTime.SamplingTimeSelect.S200Hz);
                    // PrintYtXpos is reset to 0 before PrintInitialize is called.
                    PrintYtXpos = 0;

                    // 印刷初期化
                    PrintInitialize(
                        (float)defSpeed.GetPrintScale(),
                        printSamplingTime,
                        (long)printStartPos,
                        waveDataDateTime,
                        waveDataName,
                        ViewModel.PrintDataSpeedType,
                        graphSetting,
                        isAnySpeed,
                        -1);

                    //データ取得
                    pointRead =
                        new MainPageViewModel.RecDataPointRead(datasize * (Constant.YTChartHztPoint + 1), ViewModel);

                    // Only the non-forSaisei path reads data ahead of printing. Memory records are
                    // read by sending a command to the device, and the other record types are read
                    // from their files through pointRead.
                    if (!forSaisei)
                    {
                        if (RecType == MainPageViewModel.RecordType.Memory)
                        {
                            if (forSaisei)
                            {
                                pointRead.Request(printStartPos, 1, printDirectryPath, printFileHeader, fileNum,
                                    datasize, dataType, fileNum, true, 0, -1);
                                while (pointRead.ReadStatus != MainPageViewModel.RecDataPointRead.StatusEnum.Finished
                                    && pointRead.ReadStatus != MainPageViewModel.RecDataPointRead.StatusEnum.Error)
                                {
                                    System.Threading.Thread.Sleep(100);
                                }

                                if (pointRead.ReadStatus == MainPageViewModel.RecDataPointRead.StatusEnum.Error)
                                {
                                    PrintClose(true);
                                    return;
                                }

                                readSampleCnt = (ulong)pointRead.RetReadLength;
                            }
                            else
                            {
                                // The loop blocks until the CsrMath memory reader is suspended.
                                // Then the print reader is marked InProgress, and it is set back
                                // to Suspended once the sample has arrived.
                                while (uctlYt.readMemRecDataStatusCsrMath
                                       != UctlYt.ReadMemDataStatusEnum.Suspended)
                                {
                                    System.Threading.Thread.Sleep(100);
                                }

                                uctlYt.readMemRecDataStatusCsrPrt =
                                    UctlYt.ReadMemDataStatusEnum.InProgress;
                                var error = false;
                                var next = false;
                                while (!next)
                                {
                                    error = false;
                                    // fileNum is one-based here, so a value of 0 would index
                                    // outside MemoryRecordBlocks.
                                    var blk = rA3100.RA3100MemStatus.MemoryRecordBlocks[fileNum - 1];
                                    var sampleNum = 1;
                                    // The frame's timestamp is recorded before the command is
                                    // sent. A change in either part later shows that a new sample
                                    // has come back.
                                    var timeSecs = gBMMemoryFrameSampleData.ulTimeSecs;
                                    var timeNSecs = gBMMemoryFrameSampleData.ulTimeNSecs;
                                    // The R01 argument is "block,position,count". With fileNum 2,
                                    // RecordDataSampleNum 50000, a block size of 10000 and
                                    // printStartSamplePos 300, it sends "2,40300,1".
                                    ViewModel.MainControl.ComRACentral.SendCmd(
                                        ComRACentral.CommandCode.R01,
                                        fileNum
                                        + "," + (blk.RecordDataSampleNum - memRecParam.GetBlockSampleSize()
                                                 + printStartSamplePos) + "," + sampleNum);
                                    // The time taken from sw here is the starting point for the
                                    // 5000 ms timeout below.
                                    var startMsec = sw.ElapsedMilliseconds;
                                    // This loop polls every 10 ms until the frame timestamp
                                    // changes, reloading the frame data from the buffer on each
                                    // pass.
                                    while (timeSecs == gBMMemoryFrameSampleData.ulTimeSecs
                                           && timeNSecs == gBMMemoryFrameSampleData.ulTimeNSecs)
                                    {
                                        System.Threading.Thread.Sleep(10);
                                        // If the YT memory reader is no longer suspended, this
                                        // attempt is dropped, because the frame buffer is then in
                                        // use by that reader.
                                        if (uctlYt.readMemRecDataStatusYT
                                            != UctlYt.ReadMemDataStatusEnum.Suspended)
                                        {
                                            error = true;
                                            break;
                                        }

                                        // Each poll reads datasize bytes times the sample count
                                        // into gBMMemoryFrameSampleData, which updates the
                                        // timestamp being compared.
                                        gBMMemoryFrameBuffer.GBMReadCurrentSampleEx(
                                            gBMMemoryFrameSampleData,
                                            datasize * sampleNum);
                                        // After 5000 ms without a new timestamp, the attempt
                                        // counts as failed.
                                        if (sw.ElapsedMilliseconds - startMsec > 5000)
                                        {
                                            // タイムオーバー
                                            error = true;
                                            break;
                                        }
                                    }

                                    // Only an attempt that succeeds ends the outer loop. A failed
                                    // attempt goes round again and sends R01 a second time, with
                                    // no limit on the number of retries.
                                    if (!error)
                                    {
                                        next = true;
                                    }
                                }

                                uctlYt.readMemRecDataStatusCsrPrt =
                                    UctlYt.ReadMemDataStatusEnum.Suspended;
                                // The memory path always records one read sample, with no check on
                                // the frame's contents.
                                readSampleCnt = 1;
                            }
                        }
                        else
                        {
                            // haveFileSize stays -1 unless the recording has exactly one file, in
                            // which case that file's write size is passed to the reader.
                            long haveFileSize = -1;
                            if (!forSaisei)
                            {
                                switch (ReplayPrintRecType)
                                {
                                    case MainPageViewModel.RecordType.Printer:
                                        if (prtRecStatus.RecordFileNum == 1)
                                        {
                                            haveFileSize = prtRecStatus.RecordWriteSize;
                                        }
                                        break;

                                    case MainPageViewModel.RecordType.SSD:
                                        if (ssdRecStatus.RecordFileNum == 1)
                                        {
                                            haveFileSize = ssdRecStatus.RecordWriteSize;
                                        }

                                        break;
                                }
                            }

                            // The reader is asked for one sample at printStartPos, using the
                            // folder, file header, file count, sample size and data type chosen in
                            // the record-type switch.
                            pointRead.Request(
                                printStartPos,
                                1,
                                printDirectryPath,
                                printFileHeader,
                                fileNum,
                                datasize,
                                dataType,
                                haveFileSize);
                            // The calling thread sleeps in 100 ms steps until the reader reports
                            // that it has finished or failed.
                            while (pointRead.ReadStatus != MainPageViewModel.RecDataPointRead.StatusEnum.Finished
                                   && pointRead.ReadStatus != MainPageViewModel.RecDataPointRead.StatusEnum.Error)
                            {
                                System.Threading.Thread.Sleep(100);
                            }

                            // PrintClose(true) is called on failure because the canvas and print
                            // header were already set up above.
                            if (pointRead.ReadStatus == MainPageViewModel.RecDataPointRead.StatusEnum.Error)
                            {
                                PrintClose(true);
                                return;
                            }

                            // RetReadLength reports how many samples the reader actually returned,
                            // which can be fewer than requested.
                            readSampleCnt = (ulong)pointRead.RetReadLength;
                        }
                    }
                    else
                    {
                        // The forSaisei path reads nothing ahead of printing.
                        readSampleCnt = 0;
                    }

                    readSampleCnt = 0;

                    // 強調線表示
                    printMarkGeometry = ViewModel.PrintMarkGeometry;

                    // トリガ記号表示
                    trgTextLayoutForPrint = ViewModel.TrgTextLayoutForPrint;

                    // マーク記号表示
                    markTextLayoutForPrint = ViewModel.MarkTextLayoutForPrint;

                    // ラインとテキストの色設定
                    waveFillBrush = ViewModel.WaveFillBrush;

                    // dataType must convert to a RA3100RecordParameter.SampleDataType value. If it
                    // does not, an ArgumentException is thrown, after the print canvas has already
                    // been set up.
                    if (Enum.IsDefined(typeof(RA3100RecordParameter.SampleDataType), (int)dataType))
                    {
                        originalDataType = (RA3100RecordParameter.SampleDataType)dataType;
                    }
                    else
                    {
                        throw new ArgumentException(
                            $"不正な値: {(int)dataType} は RA3100RecordParameter.SampleDataType に対応していません");
                    }

                    // The copy takes readSampleCnt samples of datasize bytes each from the start
                    // of pointRead.ReadData, so printDataBuf must hold at least that many elements
                    // or Array.Copy throws.
                    Array.Copy(pointRead.ReadData, printDataBuf, (int)readSampleCnt * datasize);

                    // The Printing status and pt are set before printTimer starts.
                    Printing = PrintStatus.Printing;

                    pt = sw.ElapsedMilliseconds;

                    // データ印刷開始
                    printTimer.Start();
                }
            }
            else
            {
                // With no connected rA3100, the only thing that happens is that the print key
                // returns to Waiting.
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                    () => { ViewModel.PrintStatus = MainPageViewModel.PrintKeyStatusEnum.Waiting; });
            }
        }
    }
}
