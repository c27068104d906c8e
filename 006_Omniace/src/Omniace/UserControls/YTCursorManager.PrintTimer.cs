/*
 * Prints a recorded Y-T waveform between the cursors to the built-in printer in timed slices, and
 * renders the same waveform into a PDF in one looping task. On each tick, printTimer_TickAsync
 * stops the timer and handles a printer-error reset or a stop request. It then reads the next
 * slice of samples, draws it onto printSheet and queues the image data, restarting the timer until
 * every sample is read and the printer's buffers are empty. PrintDrawYTChart runs the same
 * read-and-draw steps in a loop without the timer, advancing an X position and reporting progress
 * to a PdfWriter instead of sending to the printer. Both methods advance the same fields:
 * readSampleCnt, printDataBuf, firstReadFlg, readDataStartCount and reduceCount. Slot 0 of
 * printDataBuf holds the last drawn point of the previous slice, so each new slice is drawn joined
 * to it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Omniace.ViewModels;
using Prism.Mvvm;

namespace Omniace.UserControls
{
    /// <summary>
    /// カーソル情報管理クラス
    /// </summary>
    public partial class YTCursorManager : BindableBase
    {
        #region Nested types

        /// <summary>
        /// カーソル移動モード
        /// </summary>
        public enum CursorMoveMode
        {
            /// <summary>
            /// The explicit zero makes None the default value of an uninitialised field; A, B and
            /// AB follow as 1, 2 and 3.
            /// </summary>
            None = 0,
            A,
            B,
            AB
        }

        /// <summary>
        /// プリント状態
        /// </summary>
        public enum PrintStatus
        {
            /// <summary>
            /// Waiting is the value the error-reset path stores into Printing after it stops the
            /// timer.
            /// </summary>
            Waiting,
            Printing,
            Closing
        }

        /// <summary>
        /// 更新状態
        /// </summary>
        private enum culcStatusEnum
        {
            /// <summary>
            /// Numbered 0, 1 and 2 in declaration order, so Waiting is the default value.
            /// </summary>
            Waiting,
            Reservation,
            Culcing
        }

        #endregion Nested types

        /// <summary>
        /// 非同期プリント停止・波形印字完了待ち
        /// </summary>
        private async void printTimer_TickAsync()
        {
            // The printer-error case is checked before any printer status, so a pending error
            // dialog ends the cursor print whatever the printer is doing.
            if (ViewModel.PrinterErrorDialogOpened == true)
            {
                ViewModel.PrinterErrorDialogOpened = false;
                // The printer reset is awaited to completion before the key status is returned to
                // Waiting.
                await ViewModel.MainControl.BuiltInPrinter.ResetPrintProcess();
                // PrintStatus is a view-model property, so it is written on the UI thread through
                // the CoreDispatcher at Normal priority.
                await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                {
                    ViewModel.PrintStatus = MainPageViewModel.PrintKeyStatusEnum.Waiting;
                });
                // This path never restarts the timer, so no further slice is read until the timer
                // is started again elsewhere.
                this.printTimer.Stop();
                this.Printing = PrintStatus.Waiting;
            }
            else
            {
                // Work happens only while the built-in printer reports Recording; in any other
                // status the tick does nothing and leaves the timer running, so the check repeats
                // on the next tick.
                if (ViewModel.MainControl.BuiltInPrinter.Status == Omniace.Models.RAPrinter.PrinterFuncStatus.Recording)
                {
                    //ここを通ると、プリント中で止まるので、このままにしておく
                    this.printTimer.Stop();
                    //プリント停止要求の確認
                    if (forSaisei)
                    {
                        // In forSaisei mode only the view-model stop request ends printing, with
                        // PrintClose(true); returning here skips the timer restart at the end, so
                        // the timer stays stopped.
                        if (ViewModel.PrintStatus == MainPageViewModel.PrintKeyStatusEnum.YTCursorPrintStopChecking)
                        {
                            PrintClose(true);
                            return;
                        }
                    }
                    else
                    {
                        if (!forSaisei)
                        {
                            // Outside forSaisei mode, a recorder status of RecordClosing or
                            // WaitRecordProhibite ends printing first, then the user stop request;
                            // both close through the no-argument PrintClose.
                            if (ViewModel.MainControl.RA3100.RA3100Status.RecordStatus == Models.RA3100Status.Status.RecordClosing
                                || ViewModel.MainControl.RA3100.RA3100Status.RecordStatus == Models.RA3100Status.Status.WaitRecordProhibite)
                            {
                                PrintClose();
                                return;
                            }
                        }
                        if (ViewModel.PrintStatus == MainPageViewModel.PrintKeyStatusEnum.YTCursorPrintStopChecking)
                        {
                            PrintClose();
                            return;
                        }
                    }
                    // Slices are read and drawn only in YTScrollCursorPrinting; in any other key
                    // status the timer, stopped above, is not restarted.
                    if (ViewModel.PrintStatus == MainPageViewModel.PrintKeyStatusEnum.YTScrollCursorPrinting)
                    {
                        // An exception from the read and draw steps is held here so that the close
                        // or restart decision and the trailing P04 command still run before it is
                        // rethrown.
                        Exception otherDispatchException = null;
                        try
                        {
                            if (forSaisei)
                            {
                                // A slice is read only while samples remain; once readSampleCnt
                                // reaches totalreadSampleCnt, the tick goes straight to the
                                // end-of-print check.
                                if (readSampleCnt < totalreadSampleCnt)
                                {
                                    // A printXRateNum of 2 or more takes the enlarge path, where
                                    // every read sample is drawn at a wider width; below 2,
                                    // samples go through reduceYTData before they are drawn.
                                    if (printXRateNum >= 2)
                                    {
                                        int readCnt = 0;
                                        //DataAreaFreeArea(byte) = (Data)FpgaBufferSize(byte) - Data)FpgaBufferFreeSpace(byte)
                                        uint freeData = (uint)ViewModel.MainControl.BuiltInPrinter.ResPrinter.FPGABufferFreeSpace;
                                        uint printDataSize = (uint)ViewModel.MainControl.BuiltInPrinter.ResPrinter.FPGABufferSize;
                                        // P04 is sent with an empty argument before the slice is
                                        // sized; the same command also goes out at the end of
                                        // every printing tick.
                                        await ViewModel.MainControl.BuiltInPrinter.SendCmd(Models.RAPrinter.CommandCode.P04, "");
                                        Models.MemRecordParameter param = rA3100.RA3100RecordParameter.MemRecordParameter;
                                        Models.MemoryRecordBlock memBlock = rA3100.RA3100MemStatus.MemoryRecordBlocks[fileNum - 1];
                                        // The slice is the remaining count capped at 100 /
                                        // printXRateNum by integer division, so wider drawing
                                        // reads fewer samples per tick: rate 4 allows 25 samples
                                        // and rate 3 allows 33.
                                        readcnt = totalreadSampleCnt - readSampleCnt;
                                        readcnt = Math.Min(readcnt, (ulong)(100 / printXRateNum));
                                        uint freeSpace = ViewModel.MainControl.BuiltInPrinter.ResPrinter.AppBufferFreeSpace;
                                        // The estimated image bytes are readcnt × 216 × 8 ×
                                        // printXRateNum; 25 samples at rate 4 give 172800. A slice
                                        // is read only if this is below AppBufferFreeSpace;
                                        // otherwise nothing advances and the timer retries on the
                                        // next tick.
                                        ulong printXRateSumValue = (ulong)((long)(readcnt * 216 * 8) * printXRateNum);
                                        if (printXRateSumValue < freeSpace)
                                        {
                                            // preTriggerBlockSize stays -1 for non-memory records;
                                            // for memory records it comes from the block at index
                                            // fileNum - 1, so fileNum is counted from 1 here.
                                            long preTriggerBlockSize = -1;
                                            if (RecType == MainPageViewModel.RecordType.Memory)
                                            {
                                                // For memory records the last argument repeats
                                                // fileNum, where the file-based request below passes
                                                // a trigger position instead.
                                                pointRead.Request(printStartPos + readSampleCnt,
                                                                                        (uint)readcnt,
                                                                                        printDirectryPath,
                                                                                        printFileHeader,
                                                                                        fileNum,
                                                                                        datasize,
                                                                                        dataType,
                                                                                        fileNum);
                                                preTriggerBlockSize = memBlock.PreTriggerBlockSize;
                                            }
                                            else
                                            {
                                                // ssdTrigPos stays -1 unless forSaisei is false and
                                                // the replayed record is a printer or SSD record
                                                // whose RecordFileNum is 1; in that case its
                                                // RecordWriteSize is passed.
                                                long ssdTrigPos = -1;
                                                if (forSaisei == false)
                                                {
                                                    switch (ReplayPrintRecType)
                                                    {
                                                        case MainPageViewModel.RecordType.Memory:
                                                            break;
                                                        case MainPageViewModel.RecordType.Printer:
                                                            {
                                                                if (prtRecStatus.RecordFileNum == 1)
                                                                {
                                                                    ssdTrigPos = prtRecStatus.RecordWriteSize;
                                                                }
                                                                break;
                                                            };
                                                        case MainPageViewModel.RecordType.SSD:
                                                            {
                                                                if (ssdRecStatus.RecordFileNum == 1)      // 1/4ブロック完了してるか
                                                                {
                                                                    ssdTrigPos = ssdRecStatus.RecordWriteSize;
                                                                }
                                                                break;
                                                            }
                                                    }
                                                }
                                                pointRead.Request(printStartPos + readSampleCnt, (uint)readcnt, printDirectryPath, printFileHeader, fileNum, datasize, dataType, ssdTrigPos);
                                            }
                                            // The read is awaited by polling every 10 ms with
                                            // Thread.Sleep, which blocks the current thread until
                                            // the reader reports Finished or Error; even on Error,
                                            // RetReadLength decides what is used.
                                            while ((pointRead.ReadStatus != MainPageViewModel.RecDataPointRead.StatusEnum.Finished) && (pointRead.ReadStatus != MainPageViewModel.RecDataPointRead.StatusEnum.Error))
                                            {
                                                Thread.Sleep(10);
                                            }
                                            readCnt = (int)pointRead.RetReadLength;
                                            if (readCnt > 0)
                                            {
                                                // On the first read the data starts at slot 0 and
                                                // the count drops by one, so the first sample only
                                                // anchors the first segment; later reads start at
                                                // slot 1 behind the carried point. Example: a first
                                                // read of 25 fills slots 0–24 and gives readCnt 24,
                                                // and the next 25 fill slots 1–25 and give readCnt
                                                // 25.
                                                Array.Copy(pointRead.ReadData, 0, printDataBuf, datasize * Convert.ToInt32(firstReadFlg == false), readCnt * datasize);
                                                readCnt -= Convert.ToInt32(firstReadFlg);
                                            }
                                            if (readCnt > 0)
                                            {
                                                //先頭1点目を前のデータに繋がるようにずらして上書き
                                                if (dataType == 0) //Norm
                                                {
                                                    // dataType 0 is drawn with the normal routine and
                                                    // any other value with the PP enlarge routine; both
                                                    // draw readCnt segments starting from slot 0 at a
                                                    // scale of 8.
                                                    PrintYTChartDrawScrollNormal(printDataBuf, (uint)readCnt, datasize, printSheet, false, 8f,
                                                                                                        RecType != MainPageViewModel.RecordType.Memory, printSamplingTime,
                                                                                                        preTriggerBlockSize, ViewModel.PrintXAxsisEnable);
                                                }
                                                else
                                                {
                                                    PrintYTChartDrawScrollPP_ForEnlarge(printDataBuf, (uint)readCnt, datasize,
                                                                                printSheet, false, 8f,
                                                                                printSamplingTime, ViewModel.PrintXAxsisEnable,
                                                                                -1, true);
                                                }
                                                // The image width per sample is 8 × printXRateNum,
                                                // the same factor used in the buffer-size estimate
                                                // above.
                                                SendPrintImageData((uint)readCnt, 8 * printXRateNum);
                                                // 最後尾の1点目を先頭ポインタにコピー
                                                Array.Copy(printDataBuf, readCnt * datasize, printDataBuf, 0, datasize);
                                                // The copy before this line moves slot readCnt, the
                                                // last drawn point, into slot 0, so the next slice
                                                // starts where this one ended.
                                                firstPrintFlg = false;
                                            }
                                            // readSampleCnt advances by the raw RetReadLength, not
                                            // by readCnt, so the sample dropped on the first read
                                            // still counts as consumed.
                                            if (pointRead.RetReadLength > 0)
                                            {
                                                readSampleCnt += (uint)pointRead.RetReadLength;
                                                firstReadFlg = false;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The reduce path takes its block from viewBlockNo rather
                                        // than fileNum - 1, and memory records also clear
                                        // ssdBlockPartial.
                                        Models.MemRecordParameter param = rA3100.RA3100RecordParameter.MemRecordParameter;
                                        Models.MemoryRecordBlock memBlock = rA3100.RA3100MemStatus.MemoryRecordBlocks[viewBlockNo];
                                        long preTriggerBlockSize = -1;
                                        bool ssdBlockPartial = true;
                                        if (RecType == MainPageViewModel.RecordType.Memory)
                                        {
                                            preTriggerBlockSize = memBlock.PreTriggerBlockSize;        // Block先頭（おおよそ）
                                            ssdBlockPartial = false;
                                        }
                                        //DataAreaFreeArea(byte) = (Data)FpgaBufferSize(byte) - Data)FpgaBufferFreeSpace(byte)
                                        int freeData = ViewModel.MainControl.BuiltInPrinter.ResPrinter.AppBufferFreeSpaceSub;

                                        // 印刷の終了点が取得周期ミスで抜けるのを防ぐため印刷終了は読込に依存しない。
                                        ulong startPos = printStartPos + readSampleCnt;     // => Run時固定
                                        // readMaxCnt is how many samples fit
                                        // LargeDataReadFromRecordData.ReadData, rounded down to a
                                        // multiple of printXRateDen by integer division, then
                                        // capped at YTChartHztPoint × printXRateDen /
                                        // printXRateNum.
                                        ulong readMaxCnt = (ulong)(Models.LargeDataReadFromRecordData.ReadData.Length / datasize / printXRateDen * printXRateDen);       // リードデータの読込に関して単純に調整 
                                        readMaxCnt = Math.Min(readMaxCnt, (ulong)(Models.Constant.YTChartHztPoint * printXRateDen / printXRateNum));
                                        // readLim allows 100 × printXRateDen / printXRateNum
                                        // samples; with printXRateNum 1 and printXRateDen 10 that
                                        // is 1000. The slice is the smallest of the remaining
                                        // count, readMaxCnt and readLim.
                                        ulong readLim = (ulong)(100 * printXRateDen / printXRateNum);

                                        ulong reduceCountTmp = Math.Min(Math.Min(totalreadSampleCnt - readSampleCnt, readMaxCnt), readLim);

                                        // The image estimate is divided by printXRateDen: 1000
                                        // samples at a den of 10 give 1000 × 8 × 216 / 10 = 172800
                                        // bytes, which must be below AppBufferFreeSpaceSub for the
                                        // slice to be read.
                                        if (((((int)reduceCountTmp * 8) * 216) / printXRateDen) < freeData)
                                        {
                                            originalSampleSize = datasize;  // ダミーをセット。ダミーはここでは利用されないし。。
                                            // reduceCount is cleared before the reduction call, so
                                            // a value above zero after the await is taken as this
                                            // slice's reduced point count.
                                            reduceCount = 0;
                                            await reduceYTData.ExecuteSyncMethodAfterReadingFile(startPos, reduceCountTmp,
                                                                                    printDirectryPath, printFileHeader, fileNum, datasize, fileBlockNo,
                                                                                    ReducedYTWaveForCursorPrint);
                                            if (reduceCount > 0)
                                            {
                                                reduceCount = reduceCount - 1 + readDataStartCount;  // readDataStartCountは先頭部のサンプル分を除くことを意味するの-1しつつ、足す
                                                // With readDataStartCount 1, 100 reduced points stay
                                                // 100 and the point at slot 100 is carried to slot
                                                // 0; with readDataStartCount 0 they become 99.
                                                if (reduceCount > 0)
                                                {
                                                    //先頭1点目を前のデータに繋がるようにずらして上書き
                                                    PrintYTChartDrawScrollPP(printDataBuf, (uint)reduceCount, printSampleSize, printSheet, false, 8f,
                                                                                                        printSamplingTime, ViewModel.PrintXAxsisEnable,
                                                                                                        preTriggerBlockSize, ssdBlockPartial);
                                                    SendPrintImageData((uint)reduceCount, 8 * printXRateNum);
                                                    // 計算数分（reduceCount）で読出サンプルを読み捨てたので、印字は+1あとからの位置でよい。
                                                    Array.Copy(printDataBuf, (reduceCount + readDataStartCount - 1) * printSampleSize, printDataBuf, 0, printSampleSize);
                                                }
                                            }
                                            // readSampleCnt advances by the requested
                                            // reduceCountTmp whether or not any points came back,
                                            // so the print still reaches totalreadSampleCnt when a
                                            // slice yields nothing.
                                            readSampleCnt += reduceCountTmp;   //終了点が取得周期ミスで抜けるミスを防ぐ


                                            // From the second slice on, readDataStartCount is 1,
                                            // which keeps the reduced count unchanged in the
                                            // adjustment above.
                                            readDataStartCount = 1;
                                        }
                                        else
                                        {
                                            // Without enough space nothing is read and the
                                            // position stays where it is; P04 goes out here and
                                            // again at the end of the tick, and the next tick
                                            // tries the same slice.
                                            await ViewModel.MainControl.BuiltInPrinter.SendCmd(Models.RAPrinter.CommandCode.P04, string.Empty);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Outside forSaisei mode, slices are sized by elapsed time and by
                                // how full the FPGA buffer is.
                                if (readSampleCnt < totalreadSampleCnt)
                                {
                                    int readCnt = 0;
                                    //DataAreaFreeArea(byte) = (Data)FpgaBufferSize(byte) - Data)FpgaBufferFreeSpace(byte)
                                    uint freeData = (uint)(ViewModel.MainControl.BuiltInPrinter.ResPrinter.FPGABufferSize - ViewModel.MainControl.BuiltInPrinter.ResPrinter.FPGABufferFreeSpace);   // RMsg24 + 1TIM ≒138240、これ以下重要
                                    // freeData here is the used part of the FPGA buffer, so a
                                    // slice is read only while at most 138240 bytes are in use.
                                    if (freeData <= 138240)
                                    {
                                        Models.MemRecordParameter param = rA3100.RA3100RecordParameter.MemRecordParameter;
                                        Models.MemoryRecordBlock memBlock = rA3100.RA3100MemStatus.MemoryRecordBlocks[fileNum - 1];
                                        // The slice grows at 0.2 samples per elapsed millisecond
                                        // since pt: 250 ms gives 50 samples, and anything from 500
                                        // ms on hits the cap of 100. pt is then reset so the next
                                        // slice counts from this point.
                                        readcnt = Math.Min(totalreadSampleCnt - readSampleCnt, (ulong)((sw.ElapsedMilliseconds - pt) * 0.2));
                                        readcnt = Math.Min(readcnt, 100);
                                        pt = sw.ElapsedMilliseconds;
                                        long preTriggerBlockSize = -1;
                                        // Memory records in this mode are fetched with an R01
                                        // command into the shared frame buffer rather than through
                                        // pointRead.
                                        if ((forSaisei == false) && (RecType == MainPageViewModel.RecordType.Memory))
                                        {
                                            // MemReadデータを1秒間のサンプルデータ揃えるため、読み込み完了待ち
                                            while (uctlYt.readMemRecDataStatusCsrMath != UctlYt.ReadMemDataStatusEnum.Suspended)
                                            {
                                                // Polls every 100 ms until the cursor-math reader is
                                                // Suspended, then marks the print reader InProgress;
                                                // these uctlYt status fields hand the frame buffer
                                                // between readers.
                                                System.Threading.Thread.Sleep(100);
                                            }
                                            // メモリからの読込みステータス更新
                                            uctlYt.readMemRecDataStatusCsrPrt = UctlYt.ReadMemDataStatusEnum.InProgress;

                                            bool makeYielded = false;
                                            bool makeReadGood = false;
                                            while (!makeReadGood)
                                            {
                                                makeYielded = false;
                                                readCnt = (int)readcnt;
                                                ulong secsPre = this.gBMMemoryFrameSampleData.ulTimeSecs;
                                                ulong nsecsPre = this.gBMMemoryFrameSampleData.ulTimeNSecs;
                                                // R01 asks for readCnt samples of fileNum starting
                                                // at RecordDataSampleNum minus one block's sample
                                                // size, plus printStartPos and readSampleCnt.
                                                ViewModel.MainControl.ComRACentral.SendCmd(Models.ComRACentral.CommandCode.R01, fileNum + "," + (memBlock.RecordDataSampleNum - param.GetBlockSampleSize() + ((long)printStartPos + (long)readSampleCnt)) + "," + readCnt);
                                                long jiffyTime = sw.ElapsedMilliseconds;
                                                // Completion is seen as a change in the frame data's
                                                // seconds or nanoseconds time stamp from the values
                                                // saved before the request; GBMReadCurrentSampleEx
                                                // refreshes that data on each 10 ms poll.
                                                while ((secsPre == this.gBMMemoryFrameSampleData.ulTimeSecs) && ((nsecsPre == this.gBMMemoryFrameSampleData.ulTimeNSecs)))
                                                {
                                                    System.Threading.Thread.Sleep(10);
                                                    //readMemRecDataStatusが変わったら交表終了
                                                    if (uctlYt.readMemRecDataStatusYT != UctlYt.ReadMemDataStatusEnum.Suspended)
                                                    {
                                                        makeYielded = true;
                                                        break;
                                                    }
                                                    this.gBMMemoryFrameBuffer.GBMReadCurrentSampleEx<byte>(this.gBMMemoryFrameSampleData, datasize * readCnt);
                                                    if ((sw.ElapsedMilliseconds - jiffyTime) > 5000)
                                                    {
                                                        //交表中なら中止する
                                                        makeYielded = true;
                                                        break;
                                                    }
                                                }
                                                // If the Y-T reader leaves Suspended, or 5000 ms
                                                // pass with no new time stamp, the attempt is
                                                // dropped and the same R01 is sent again; the loop
                                                // ends only after a time stamp change is seen.
                                                if (makeYielded == false)
                                                {
                                                    makeReadGood = true;
                                                }
                                            }

                                            // メモリからの読込み完了ステータス
                                            uctlYt.readMemRecDataStatusCsrPrt = UctlYt.ReadMemDataStatusEnum.Suspended;

                                            // readCnt here is the requested count, not a returned
                                            // length; the data lands from slot 1 because slot 0
                                            // holds the carried point.
                                            if (readCnt > 0)
                                            {
                                                Array.Copy(gBMMemoryFrameSampleData.dVal, 0, printDataBuf, datasize, readCnt * datasize);
                                                preTriggerBlockSize = memBlock.PreTriggerBlockSize;
                                            }
                                        }
                                        else
                                        {
                                            // Other records use pointRead as in forSaisei mode,
                                            // but firstReadFlg is not consulted, so the data
                                            // always starts at slot 1 and no sample is dropped.
                                            if (RecType == MainPageViewModel.RecordType.Memory)
                                            {
                                                pointRead.Request(printStartPos + readSampleCnt,
                                                                                        (uint)readcnt,
                                                                                        printDirectryPath,
                                                                                        printFileHeader,
                                                                                        fileNum,
                                                                                        datasize,
                                                                                        dataType,
                                                                                        fileNum);
                                                preTriggerBlockSize = memBlock.PreTriggerBlockSize;
                                            }
                                            else
                                            {
                                                long ssdTrigPos = -1;
                                                if (forSaisei == false)
                                                {
                                                    switch (ReplayPrintRecType)
                                                    {
                                                        case MainPageViewModel.RecordType.Memory:
                                                            break;
                                                        case MainPageViewModel.RecordType.Printer:
                                                            {
                                                                if (prtRecStatus.RecordFileNum == 1)
                                                                {
                                                                    ssdTrigPos = prtRecStatus.RecordWriteSize;
                                                                }
                                                                break;
                                                            };
                                                        case MainPageViewModel.RecordType.SSD:
                                                            {
                                                                if (ssdRecStatus.RecordFileNum == 1)      // 1/4ブロック完了してるか
                                                                {
                                                                    ssdTrigPos = ssdRecStatus.RecordWriteSize;
                                                                }
                                                                break;
                                                            }
                                                    }
                                                }
                                                pointRead.Request(printStartPos + readSampleCnt, (uint)readcnt, printDirectryPath, printFileHeader, fileNum, datasize, dataType, ssdTrigPos);
                                            }
                                            while ((pointRead.ReadStatus != MainPageViewModel.RecDataPointRead.StatusEnum.Finished) && (pointRead.ReadStatus != MainPageViewModel.RecDataPointRead.StatusEnum.Error))
                                            {
                                                Thread.Sleep(10);
                                            }
                                            readCnt = (int)pointRead.RetReadLength;
                                            if (readCnt > 0)
                                            {
                                                Array.Copy(pointRead.ReadData, 0, printDataBuf, datasize, readCnt * datasize);
                                            }
                                        }
                                        if (readCnt > 0)
                                        {
                                            //先頭1点目を前のデータに繋がるようにずらして上書き
                                            if (dataType == 0) //Norm
                                            {
                                                // This mode draws with the non-enlarge PP routine
                                                // and a fixed image width of 8 per sample.
                                                PrintYTChartDrawScrollNormal(printDataBuf, (uint)readCnt, datasize, printSheet, false, 8f,
                                                                                                    RecType != MainPageViewModel.RecordType.Memory, printSamplingTime,
                                                                                                    preTriggerBlockSize, ViewModel.PrintXAxsisEnable);
                                            }
                                            else
                                            {
                                                PrintYTChartDrawScrollPP(printDataBuf, (uint)readCnt, datasize,
                                                                            printSheet, false, 8f,
                                                                            printSamplingTime, ViewModel.PrintXAxsisEnable,
                                                                            -1, true);
                                            }
                                            SendPrintImageData((uint)readCnt, 8);

                                            if (readCnt > 0)
                                            {
                                                firstPrintFlg = false;          // 印刷が始まったら first フラグをオフする
                                            }
                                            // queueにいれちゃってから、念のため、バッファアドレスを戻しておく。ズレてる可能性。
                                            // 最後尾の1点目を先頭ポインタにコピー
                                            Array.Copy(printDataBuf, readCnt * datasize, printDataBuf, 0, datasize);

                                            // The position advances only after something was
                                            // drawn; a zero read leaves readSampleCnt unchanged,
                                            // and the next tick asks for the same samples again.
                                            readSampleCnt += (uint)readCnt;
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            otherDispatchException = ex;
                        }

                        // Printing closes only when every sample is read and the printer has no
                        // pending sends and an empty app buffer. Otherwise the timer restarts,
                        // even after an exception, so data still in flight keeps the ticks going.
                        if ((readSampleCnt >= totalreadSampleCnt)
                            && (ViewModel.MainControl.BuiltInPrinter.SendDataCount == 0)
                            && (ViewModel.MainControl.BuiltInPrinter.ResPrinter.AppBufferUsageSize == 0))
                        {
                            //最後のデータの送信し終わってデータが間に合ってない時
                            PrintClose();
                        }
                        else
                        {
                            printTimer.Start();
                        }
                        // P04 is sent after every printing tick, once the close or restart
                        // decision has been made.
                        await ViewModel.MainControl.BuiltInPrinter.SendCmd(Models.RAPrinter.CommandCode.P04, "");

                        if (otherDispatchException != null)
                        {
                            // ExceptionDispatchInfo rethrows the held exception with its original
                            // stack trace; from an async void method, it is raised on the captured
                            // synchronization context.
                            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(otherDispatchException).Throw();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 大画面YTチャートからプリントする用のソースのThread処理
        /// </summary>
        public async Task<int> PrintDrawYTChart(ulong totalSampleCount, ulong startPos, long readedSampleCnt, long wholeSampleCount, Models.PdfWriter pdfWriter, CancellationToken cToken)
        {
            ulong totalCount = totalSampleCount;
            // readSampleCnt is reset to 0 so the shared counter is measured from startPos; the
            // loop runs until totalSampleCount samples are consumed.
            this.readSampleCnt = 0;

            while (this.readSampleCnt < totalCount)
            {
                // Uses the same enlarge or reduce split as the timer path, but slices are sized
                // only by buffer capacity and drawn at PdfDrawScale with a trailing true argument,
                // with nothing sent to the printer.
                if (printXRateNum >= 2)
                {
                    int readCnt = 0;
                    Models.MemRecordParameter param = rA3100.RA3100RecordParameter.MemRecordParameter;
                    Models.MemoryRecordBlock memBlock = rA3100.RA3100MemStatus.MemoryRecordBlocks[fileNum - 1];
                    readcnt = totalCount - readSampleCnt;
                    // readcnt is the remaining count capped at how many samples fit both
                    // pointRead.ReadData and printDataBuf; for example, buffers of 8000 and 6000
                    // bytes with a datasize of 16 allow 375.
                    readcnt = Math.Min(readcnt, (ulong)(Math.Min(pointRead.ReadData.Length, printDataBuf.Length) / datasize));
                    this.pt = this.sw.ElapsedMilliseconds;
                    long preTriggerBlockSize = -1;
                    // printStartPos is set to startPos on every pass, and prePrintYtXPos keeps the
                    // X position from before this slice is drawn.
                    printStartPos = startPos;
                    prePrintYtXPos = this.PrintYtXpos;
                    if (RecType == MainPageViewModel.RecordType.Memory)
                    {
                        // This memory request passes three more arguments, true, 0 and -1, than
                        // the timer path does.
                        pointRead.Request(printStartPos + readSampleCnt,
                                                                (uint)readcnt,
                                                                printDirectryPath,
                                                                printFileHeader,
                                                                fileNum,
                                                                datasize,
                                                                dataType,
                                                                fileNum,
                                                                true, 0, -1);
                        preTriggerBlockSize = memBlock.PreTriggerBlockSize;

                    }
                    else
                    {
                        long ssdTrigPos = -1;
                        if (forSaisei == false)
                        {
                            switch (ReplayPrintRecType)
                            {
                                case MainPageViewModel.RecordType.Memory:
                                    break;
                                case MainPageViewModel.RecordType.Printer:
                                    {
                                        if (prtRecStatus.RecordFileNum == 1)
                                        {
                                            ssdTrigPos = prtRecStatus.RecordWriteSize;
                                        }
                                        break;
                                    };
                                case MainPageViewModel.RecordType.SSD:
                                    {
                                        if (ssdRecStatus.RecordFileNum == 1)      // 1/4ブロック完了してるか
                                        {
                                            ssdTrigPos = ssdRecStatus.RecordWriteSize;
                                        }
                                        break;
                                    }
                            }
                        }
                        pointRead.Request(printStartPos + readSampleCnt, (uint)readcnt, printDirectryPath, printFileHeader, fileNum, datasize, dataType, ssdTrigPos);
                    }
                    while ((pointRead.ReadStatus != MainPageViewModel.RecDataPointRead.StatusEnum.Finished) && (pointRead.ReadStatus != MainPageViewModel.RecDataPointRead.StatusEnum.Error))
                    {
                        Thread.Sleep(10);
                    }
                    readCnt = (int)pointRead.RetReadLength;
                    if (readCnt > 0)
                    {
                        // Uses the same slot handling as the printing path: the first read starts
                        // at slot 0 and gives up one sample as the anchor point.
                        Array.Copy(pointRead.ReadData, 0, printDataBuf, datasize * Convert.ToInt32(firstReadFlg == false), readCnt * datasize);
                        readCnt -= Convert.ToInt32(firstReadFlg);
                    }
                    if (readCnt > 0)
                    {
                        //先頭1点目を前のデータに繋がるようにずらして上書き
                        if (dataType == 0) //Norm
                        {
                            PrintYTChartDrawScrollNormal(printDataBuf, (uint)readCnt, datasize, printSheet, false, Models.Constant.PdfDrawScale,
                                                                                RecType != MainPageViewModel.RecordType.Memory, printSamplingTime,
                                                                                preTriggerBlockSize, ViewModel.PrintXAxsisEnable, true);
                        }
                        else
                        {
                            PrintYTChartDrawScrollPP_ForEnlarge(printDataBuf, (uint)readCnt, datasize,
                                                        printSheet, false, Models.Constant.PdfDrawScale,
                                                        printSamplingTime, ViewModel.PrintXAxsisEnable,
                                                        -1, true, true);
                        }
                        // 最後尾の1点目を先頭ポインタにコピー
                        Array.Copy(printDataBuf, readCnt * datasize, printDataBuf, 0, datasize);
                        // The X position moves by readCnt × PdfDrawScale × printXRateNum; 100
                        // samples at a scale of 2 and a rate of 4 move it by 800.
                        PrintYtXpos += readCnt * Models.Constant.PdfDrawScale * printXRateNum;
                        PrintTotalSampleCount += readCnt;
                        preReduceCount = readCnt;
                        firstPrintFlg = false;
                        // Progress adds samples from earlier calls (readedSampleCnt) to this
                        // call's count: 500 here after 1500 earlier, out of 4000, gives 50.
                        double progress = (double)((ulong)((long)readSampleCnt + readedSampleCnt)) / (double)wholeSampleCount * 100;
                        pdfWriter.SetProgress(progress);
                    }
                    // With zero samples read the position does not move, so this loop repeats the
                    // same request unless the read failed; cancellation is checked after each pass.
                    if (pointRead.RetReadLength > 0)
                    {
                        readSampleCnt += (uint)pointRead.RetReadLength;
                        firstReadFlg = false;
                    }
                    else if (pointRead.ReadStatus == MainPageViewModel.RecDataPointRead.StatusEnum.Error)
                    {
                        break;
                    }
                    cToken.ThrowIfCancellationRequested();
                }
                else
                {
                    Models.MemRecordParameter param = rA3100.RA3100RecordParameter.MemRecordParameter;
                    Models.MemoryRecordBlock memBlock = rA3100.RA3100MemStatus.MemoryRecordBlocks[viewBlockNo];
                    long preTriggerBlockSize = -1;
                    bool ssdBlockPartial = true;
                    if (RecType == MainPageViewModel.RecordType.Memory)
                    {
                        preTriggerBlockSize = memBlock.PreTriggerBlockSize;        // Block先頭（おおよそ）
                        ssdBlockPartial = false;
                    }

                    ulong startPos1 = startPos + readSampleCnt;     // => Run時固定
                    long sampleCount = Models.LargeDataReadFromRecordData.ReadData.Length / datasize / printXRateDen * printXRateDen;
                    // readMaxCnt keeps one printDataBuf slot for the carried point and scales the
                    // rest by printXRateDen; 101 slots at a den of 10 allow 1000 source samples.
                    ulong readMaxCnt = (ulong)((printDataBuf.Length / printSampleSize - 1) * printXRateDen);       // リードデータの読込に関して単純に調整 
                    ulong readMax = Math.Min((ulong)sampleCount, readMaxCnt);
                    // No free-space check is made on this path, so each pass requests
                    // min(remaining, readMax) samples.
                    ulong reduceCountTmp = Math.Min(totalCount - readSampleCnt, readMax);
                    prePrintYtXPos = this.PrintYtXpos;
                    originalSampleSize = datasize;  // ダミーをセット。ダミーはここでは利用されないし。。
                    reduceCount = 0;
                    // reduceCount is cleared before the call, as in the timer path, and drawing
                    // happens only if it comes back above zero.
                    await reduceYTData.ExecuteSyncMethodAfterReadingFile(startPos1, reduceCountTmp,
                                            printDirectryPath, printFileHeader, fileNum, datasize, fileBlockNo,
                                            this.ReducedYTWaveForCursorPrint);
                    if (reduceCount > 0)
                    {
                        reduceCount = reduceCount - 1 + readDataStartCount;  // readDataStartCountは先頭部のサンプル分を除くことを意味するの-1しつつ、足す
                        //先頭1点目を前のデータに繋がるようにずらして上書き
                        PrintYTChartDrawScrollPP(printDataBuf, (uint)reduceCount, printSampleSize, printSheet, false, Models.Constant.PdfDrawScale,
                                                    printSamplingTime, ViewModel.PrintXAxsisEnable,
                                                    preTriggerBlockSize, ssdBlockPartial, true);
                        // 計算数分（reduceCount）で読出サンプルを読み捨てたので、印字は+1あとからの位置でよい。
                        Array.Copy(printDataBuf, (reduceCount + readDataStartCount - 1) * printSampleSize, printDataBuf, 0, printSampleSize);
                        // The X position moves by reduceCount × PdfDrawScale, without the
                        // printXRateNum factor used on the enlarge path.
                        PrintYtXpos += reduceCount * Models.Constant.PdfDrawScale;
                        PrintTotalSampleCount += reduceCount;
                    }
                    // readSampleCnt advances by the requested amount on every pass, so while
                    // readMax is above zero this branch reaches totalCount even if nothing is
                    // drawn.
                    readSampleCnt += reduceCountTmp;
                    readDataStartCount = 1;
                    preReduceCount = reduceCount;
                    // Progress uses the same formula as the enlarge path, counting earlier calls
                    // through readedSampleCnt.
                    double progress2 = (double)((ulong)((long)readSampleCnt + readedSampleCnt)) / (double)wholeSampleCount * 100;
                    pdfWriter.SetProgress(progress2);
                    // Cancellation throws OperationCanceledException after the progress update, so
                    // the return value of 1 is reached only when the loop finishes or a read error
                    // breaks it.
                    cToken.ThrowIfCancellationRequested();
                }
            }
            return 1;
        }
    }
}
