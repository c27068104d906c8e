/*
 * Prepares, feeds and closes the off-screen canvas that renders the YT chart for printing and PDF
 * output. InitializeYTImageForPDF reads the recorder's parameter and status objects for the
 * selected record type (printer, SSD or memory). It sets sample sizes, folder, file prefix, X-axis
 * rate and sheet, then calls PrintInitialize with pdfMode true. PrintInitialize builds the grid
 * brush, paints the grid on printTmpCanvas under PrintLock and queues the annotation text in
 * addInfoDrawList2. DrawYTOptionsForPDF later draws those queued items and rotates the lists.
 * PrintClose stops the timer, disposes the canvas resources, ends the printer record and returns
 * the status to Waiting.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using Microsoft.Graphics.Canvas;
using System.Numerics;
using Microsoft.Graphics.Canvas.Geometry;
using RA3100FileConverterWPF;
using Windows.UI;
using Windows.System.Threading;
using Prism.Mvvm;
using Omniace.Models;
using Omniace.ViewModels;
using Microsoft.Graphics.Canvas.Text;
using Microsoft.Graphics.Canvas.Brushes;
using static Omniace.Models.RAPrinter;

namespace Omniace.UserControls
{
    public partial class YTCursorManager : BindableBase
    {
        // 印字開始時に必要な情報を初期化する。
        public void InitializeYTImageForPDF(int gridAreaWidth, ulong startSamplePos)
        {
            // The selected record type picks which parameter and status block supplies the size,
            // path, prefix and sampling time used below.
            ReplayPrintRecType = ViewModel.SelectedRecordType;
            bool anySpeedActive = false;
            recParam = rA3100.RA3100RecordParameter;
            prtRecParam = recParam.PrinterRecordParameter;
            ssdRecParam = recParam.SSDRecordParameter;
            memRecParam = recParam.MemRecordParameter;
            recStatus = rA3100.RA3100Status;
            prtRecStatus = recStatus.PrinterRecordStatus;
            ssdRecStatus = recStatus.SSDRecordStatus;
            memRecStatus = recStatus.MemoryRecordStatus;
            memBlockStatus = rA3100.RA3100MemStatus;
            // These are reset to zero here so that only the memory case gives them non-zero
            // values.
            viewBlockNo = 0;
            fileBlockNo = 0;
            dateTimeOffsetSamplePoints = 0;
            switch (ReplayPrintRecType)
            {
                case MainPageViewModel.RecordType.Printer:
                    datasize = prtRecStatus.OneSampleDataSize;
                    printDirectryPath = recStatus.RecordFolderName + "\\Printer";
                    printFileHeader = "P";
                    fileNum = prtRecStatus.RecordFileTotalNum;
                    printSamplingTime = prtRecParam.SamplingTime;
                    dataType = MainPageViewModel.RecDataPointRead.DataTypeEnum.PP;
                    anySpeedActive = prtRecParam.AnySpeedActive;
                    // For printer records the size used for printing is the stored one-sample size
                    // unchanged.
                    printSampleSize = datasize;
                    reduceDataStatusEnable = true;
                    break;
                case MainPageViewModel.RecordType.SSD:
                    datasize = ssdRecStatus.OneSampleDataSize;
                    printDirectryPath = recStatus.RecordFolderName + "\\Storage";
                    printFileHeader = "S";
                    fileNum = ssdRecStatus.RecordFileTotalNum;
                    printSamplingTime = ssdRecParam.SamplingTime;
                    dataType = (MainPageViewModel.RecDataPointRead.DataTypeEnum)ssdRecParam.DataType;
                    anySpeedActive = false;
                    // Only the Normar SSD type gets a larger print sample size; every other SSD
                    // data type keeps the stored size.
                    if (dataType == MainPageViewModel.RecDataPointRead.DataTypeEnum.Normar)
                    {
                        // All but two bytes are doubled; for example a datasize of 10 gives (10 -
                        // 2) * 2 + 2 = 18.
                        printSampleSize = (datasize - 2) * 2 + 2;
                    }
                    else
                    {
                        printSampleSize = datasize;
                    }
                    reduceDataStatusEnable = true;
                    break;
                case MainPageViewModel.RecordType.Memory:
                    // MemoryRecordStatus.MemoryRecordBlocksは最新ブロックが存在しない
                    // pdfの生成先が回りだしてしまうのでここでチェックしておく
                    if (ViewModel.MemoryBlockViewNo <= 0)
                    {
                        return;
                    }
                    datasize = memRecStatus.OneSampleDataSize;
                    printDirectryPath = recStatus.RecordFolderName + "\\Memory";
                    printFileHeader = "M";
                    // viewBlockNo is the zero-based index into MemoryRecordBlocks. fileBlockNo is
                    // shifted by StartBlockNo and wrapped once by BlockNum. For example, with
                    // BlockNum 8, StartBlockNo 6 and view 4, the value is 10, which wraps to 2.
                    viewBlockNo = ViewModel.MemoryBlockViewNo - 1;
                    fileBlockNo = ViewModel.MemoryBlockViewNo + memBlockStatus.StartBlockNo;
                    if (fileBlockNo > memRecParam.BlockNum)
                    {
                        fileBlockNo = fileBlockNo - memRecParam.BlockNum;
                    }
                    fileNum = memBlockStatus.RecordBlock;
                    printSamplingTime = memRecParam.SamplingTime;
                    dataType = MainPageViewModel.RecDataPointRead.DataTypeEnum.Normar;
                    MemoryRecordBlock rA3100MemBlock = memBlockStatus.MemoryRecordBlocks[ViewModel.MemoryBlockViewNo - 1];
                    // Subtracting the pre-trigger size from the trigger position gives the block's
                    // first sample counted from record start; for example 5000 - 1000 = 4000.
                    dateTimeOffsetSamplePoints = rA3100MemBlock.TriggerPointFromRecordStart - rA3100MemBlock.PreTriggerBlockSize;
                    anySpeedActive = false;
                    // Memory data uses twice the stored sample size for printing, and it is the
                    // only case that turns reduceDataStatusEnable off.
                    printSampleSize = datasize * 2;
                    reduceDataStatusEnable = false;
                    break;
                default:
                    return;
            }
            // A zero or negative sample size stops here, before the read buffer is allocated.
            if (datasize <= 0)
            {
                return;
            }
            // The read buffer holds one sample more than the chart's horizontal point count, at
            // datasize bytes per sample.
            pointRead = new MainPageViewModel.RecDataPointRead(datasize * (Constant.YTChartHztPoint + 1), ViewModel);
            DataSpeed rAPrinterData = new DataSpeed();
            printXRateIndex = ViewModel.DisplayRateX_Index;
            // Index 6 is the 1:1 rate. Indices 0 to 5 enlarge the X axis by printXRateNum, and 7
            // to 18 shrink it by printXRateDen. An index outside 0 to 18 leaves both fields at
            // their previous values.
            switch (printXRateIndex)
            {
                case 0:
                    printXRateNum = 100;
                    printXRateDen = 1;
                    rAPrinterData.SelectedDataSpeed = DataSpeedEnum.S200Hz;
                    break;
                case 1:
                    printXRateNum = 50;
                    printXRateDen = 1;
                    rAPrinterData.SelectedDataSpeed = DataSpeedEnum.S200Hz;
                    break;
                case 2:
                    printXRateNum = 20;
                    printXRateDen = 1;
                    rAPrinterData.SelectedDataSpeed = DataSpeedEnum.S200Hz;
                    break;
                case 3:
                    printXRateNum = 10;
                    printXRateDen = 1;
                    rAPrinterData.SelectedDataSpeed = DataSpeedEnum.S200Hz;
                    break;
                case 4:
                    printXRateNum = 5;
                    printXRateDen = 1;
                    rAPrinterData.SelectedDataSpeed = DataSpeedEnum.S200Hz;
                    break;
                case 5:
                    printXRateNum = 2;
                    printXRateDen = 1;
                    rAPrinterData.SelectedDataSpeed = DataSpeedEnum.S200Hz;
                    break;
                case 6:
                    printXRateNum = 1;
                    printXRateDen = 1;
                    rAPrinterData.SelectedDataSpeed = DataSpeedEnum.S200Hz;
                    break;
                case 7:
                    printXRateNum = 1;
                    printXRateDen = 2;
                    rAPrinterData.SelectedDataSpeed = DataSpeedEnum.S200Hz;
                    break;
                case 8:
                    printXRateNum = 1;
                    printXRateDen = 5;
                    rAPrinterData.SelectedDataSpeed = DataSpeedEnum.S200Hz;
                    break;
                case 9:
                    printXRateNum = 1;
                    printXRateDen = 10;
                    rAPrinterData.SelectedDataSpeed = DataSpeedEnum.S200Hz;
                    break;
                case 10:
                    printXRateNum = 1;
                    printXRateDen = 20;
                    rAPrinterData.SelectedDataSpeed = DataSpeedEnum.S200Hz;
                    break;
                case 11:
                    printXRateNum = 1;
                    printXRateDen = 50;
                    rAPrinterData.SelectedDataSpeed = DataSpeedEnum.S200Hz;
                    break;
                case 12:
                    printXRateNum = 1;
                    printXRateDen = 100;
                    rAPrinterData.SelectedDataSpeed = DataSpeedEnum.S100Hz;
                    break;
                case 13:
                    printXRateNum = 1;
                    printXRateDen = 200;
                    rAPrinterData.SelectedDataSpeed = DataSpeedEnum.S50Hz;
                    break;
                case 14:
                    printXRateNum = 1;
                    printXRateDen = 500;
                    rAPrinterData.SelectedDataSpeed = DataSpeedEnum.S50Hz;
                    break;
                case 15:
                    printXRateNum = 1;
                    printXRateDen = 1000;
                    rAPrinterData.SelectedDataSpeed = DataSpeedEnum.S50Hz;
                    break;
                case 16:
                    printXRateNum = 1;
                    printXRateDen = 2000;
                    rAPrinterData.SelectedDataSpeed = DataSpeedEnum.S50Hz;
                    break;
                case 17:
                    printXRateNum = 1;
                    printXRateDen = 5000;
                    rAPrinterData.SelectedDataSpeed = DataSpeedEnum.S20Hz;
                    break;
                case 18:
                    printXRateNum = 1;
                    printXRateDen = 10000;
                    rAPrinterData.SelectedDataSpeed = DataSpeedEnum.S10Hz;
                    break;
            }
            // The sheet is taken through Clone rather than used straight from the view model's
            // array entry.
            printSheet = ViewModel.SheetSettingArrayReplay[ViewModel.SelectedSheetNumber].Clone();
            // A disabled date or record name becomes an empty string, so PrintInitialize receives
            // text only for enabled items.
            string date = ViewModel.PrintDateEnable ? ViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.DateTimeForView : string.Empty;
            string recordName = ViewModel.PrintRecordNameEnable ? ViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.Name : string.Empty;

            RecordStartDateTime = ViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.GetStartDateTimeClass();
            GraphSetting graph = ViewModel.GraphSetting_Saisei;
            printMarkGeometry = ViewModel.PrintMarkGeometry;
            trgTextLayoutForPrint = ViewModel.TrgTextLayoutForPrint;
            markTextLayoutForPrint = ViewModel.MarkTextLayoutForPrint;
            waveFillBrush = ViewModel.WaveFillBrush;
            readDataStartCount = 0;
            memTrgPrinted = false;
            memTrgPrintedPDFSub = false;
            // Channel mark printing is started with the cloned sheet before the data type is
            // validated below.
            StartChMarkPrint(printSheet);
            // dataType must match a SampleDataType by integer value. Otherwise an
            // ArgumentException is thrown after the fields above have already been changed.
            if (Enum.IsDefined(typeof(RA3100RecordParameter.SampleDataType), (int)dataType))
            {
                originalDataType = (RA3100RecordParameter.SampleDataType)(int)dataType;
            }
            else
            {
                throw new System.ArgumentException($"不正な値: {(int)dataType} は RA3100RecordParameter.SampleDataType に対応していません");
            }
            printStartPos = startSamplePos;
            // The draw lists are emptied so nothing queued by an earlier run is drawn on this
            // output.
            addInfoDrawList1.Clear();
            addInfoDrawList2.Clear();
            reDrawTrgMrkInfos1.Clear();
            reDrawTrgMrkInfos2.Clear();

            // The last argument turns on PDF mode, so the annotation is queued in addInfoDrawList2
            // instead of being drawn into the canvas.
            PrintInitialize(Constant.PdfDrawScale, printSamplingTime, (long)printStartPos, date, recordName,
                ViewModel.PrintDataSpeedType, graph, anySpeedActive, gridAreaWidth, true);
        }

        /// <summary>
        /// Copies the full canvas width and the image's height into printTmpCanvas starting at row
        /// pos, and returns that height. For example, a 300-pixel-high image at pos 120 fills rows
        /// 120 to 419 and returns 300. A null or zero-height image copies nothing and returns 0.
        /// </summary>
        private float CopyImage2OutputPrintTmpCanvas(CanvasRenderTarget image, int pos)
        {
            if(image == null)
            {
                return 0;
            }
            if (image.Bounds.Height == 0)
            {
                return 0;
            }
            printTmpCanvas.CopyPixelsFromBitmap(image, 0, pos, 0, 0, (int)printTmpCanvas.Bounds.Width, (int)image.Bounds.Height);
            return (float)image.Bounds.Height;
        }

        public bool ContentsFirstRead { get; set; }

        /// <summary>
        /// 印字用Canvasのイメージ上をクリアする
        /// </summary>
        public void DrawGrid(int gridAreaWidth)
        {
            // Without a canvas there is nothing to clear, and the lock is not taken.
            if ((printTmpCanvas == null))
            {
                return;
            }
            lock (PrintLock)
            {
                // 初回Open時の異常動作防止
                int n_YTChartHeight = gridAreaWidth;
                // A negative value, such as -1, falls back to the full chart height.
                if (n_YTChartHeight < 0)
                {
                    n_YTChartHeight = Constant.PrintYTChartHeight;
                }

                // 波形面クリア
                using (var ds = printTmpCanvas.CreateDrawingSession())
                {
                    // Everything from PrintYtXpos down is painted white first. The grid brush is
                    // then translated by PrintYtXpos so its pattern starts at that row, and reset
                    // to the origin afterwards for later users of the brush.
                    ds.FillRectangle(0, PrintYtXpos, (float)printTmpCanvas.Bounds.Width, (float)printTmpCanvas.Bounds.Height - PrintYtXpos, Colors.White);
                    imageBrush.Transform = Matrix3x2.CreateTranslation(0, PrintYtXpos);
                    ds.FillRectangle(0, PrintYtXpos, (float)Constant.PrintYTChartWidth, n_YTChartHeight, imageBrush);
                    imageBrush.Transform = Matrix3x2.CreateTranslation(0, 0);
                }
            }
        }

        /// <summary>
        /// Draws queued annotation and other items from both lists, and trigger or mark items from
        /// the first set, then rotates them. Items from list 2 are drawn now at offset 0 and again
        /// on the next call from list 1 at preImgWidth. Always returns 1.
        /// </summary>
        public int DrawYTOptionsForPDF(float preImgWidth)
        {
            PrintYTChartDrawOther(Constant.PdfDrawScale, addInfoDrawList1, true, preImgWidth);
            PrintYTChartDrawOther(Constant.PdfDrawScale, addInfoDrawList2, true, 0);
            PrintYTChartDrawTrigger(Constant.PdfDrawScale, reDrawTrgMrkInfos1, preImgWidth);
            addInfoDrawList1.Clear();
            addInfoDrawList1.AddRange(addInfoDrawList2);
            addInfoDrawList2.Clear();
            reDrawTrgMrkInfos1.Clear();
            // The second trigger and mark set becomes the first set and the second is emptied,
            // matching the rotation of the additional-info lists.
            reDrawTrgMrkInfos1.CopyFrom(reDrawTrgMrkInfos2);
            reDrawTrgMrkInfos2.Clear();

            return 1;
        }

        /// <summary>
        /// Uses the shared Win2D device. Any previous canvas is disposed before a chart-sized
        /// render target is created at Constant.Dpi.
        /// </summary>
        private void InitializePrintCanvas()
        {
            device = CanvasDevice.GetSharedDevice();
            if (printTmpCanvas != null)
            {
                printTmpCanvas.Dispose();
                printTmpCanvas = null;
            }
            printTmpCanvas = new CanvasRenderTarget(device,
                (float)Constant.PrintYTChartWidth, (float)Constant.PrintYTChartHeight, (float)Constant.Dpi);

            printScaleFormat = new CanvasTextFormat()
            {
                FontSize = (float)Constant.PrintFontSize,
                FontFamily = Constant.PrintFontFamily,
                FontWeight = Constant.PrintFontWeight,
                LineSpacing = (float)Constant.PrintLineSpacing
            };
        }

        /// <summary>
        /// Overload for non-PDF output: it forwards every argument with pdfMode false, so the
        /// annotation is drawn directly into the canvas.
        /// </summary>
        private void PrintInitialize(float printScale, SamplingTime printSamplingTime, long startSamplePos,
            string date, string recordName, PrintDataSpeedType printDataSpeedType, GraphSetting graph, bool anySpeedActive, int gridAreaWidth)
        {
            PrintInitialize(printScale, printSamplingTime, startSamplePos, date, recordName,
                printDataSpeedType, graph, anySpeedActive, gridAreaWidth, false);
        }
        /// <summary>
        /// 印字に必要な情報を初期化する。
        /// サンプリングポイント数計算用の情報を付加
        /// </summary>
        /// <param name="gridAreaWidth">画像出力先のY成分、指定無しは-1</param>
        private void PrintInitialize(float printScale, SamplingTime printSamplingTime, long startSamplePos,
             string date, string recordName, PrintDataSpeedType printDataSpeedType, GraphSetting graph, bool anySpeedActive, int gridAreaWidth, bool pdfMode)
        {
            // The grid brush is rebuilt first, and the current imageBrush is passed in; the grid
            // drawing below needs it.
            imageBrush = RAPrinter.CreateGridPatternBrush(device, printScale, ViewModel.PrintGridPattern, graph, imageBrush, pdfMode);


            //チャート面
            if ((printTmpCanvas != null))
            {
                // The canvas is painted under PrintLock, the same lock DrawGrid takes.
                lock (PrintLock)
                {
                    // 初回Open時の異常動作防止
                    int n_YTChartHeight = gridAreaWidth;
                    if (n_YTChartHeight < 0)
                    {
                        n_YTChartHeight = Constant.PrintYTChartHeight;
                    }
                    using (CanvasDrawingSession ds = printTmpCanvas.CreateDrawingSession())
                    {
                        ds.FillRectangle(0, PrintYtXpos, (float)printTmpCanvas.Bounds.Width, (float)printTmpCanvas.Bounds.Height - PrintYtXpos, Colors.White);
                        imageBrush.Transform = Matrix3x2.CreateTranslation(0, PrintYtXpos);
                        ds.FillRectangle(0, PrintYtXpos, (float)Constant.PrintYTChartWidth, n_YTChartHeight, imageBrush);
                        imageBrush.Transform = Matrix3x2.CreateTranslation(0, 0);

                        //アノテーション面
                        string annotation = string.Empty;
                        string wkYMDHMS = string.Empty;
                        if (ViewModel.PrintDateEnable)
                        {
                            wkYMDHMS = date;
                            if (ViewModel.PrintRecordNameEnable)
                            {
                                wkYMDHMS += " ";
                            }
                        }
                        if (ViewModel.PrintRecordNameEnable)
                        {
                            wkYMDHMS += recordName;
                        }

                        // Each of PrintTextLineCount lines receives the items whose 1-based
                        // location equals i + 1, then a newline. For example, with three lines and
                        // the date at location 2, the text is an empty first line, then "date ",
                        // then an empty third line. A location of 0 or above the count is never
                        // printed.
                        for (int i = 0; i < Constant.PrintTextLineCount; i++)
                        {
                            if (ViewModel.PrintDateEnable && ViewModel.PrintDateRecordNamePrintingLocation == i + 1)
                            {
                                annotation += date + " ";
                            }
                            if (ViewModel.PrintRecordNameEnable && ViewModel.PrintDateRecordNamePrintingLocation == i + 1)
                            {
                                annotation += recordName + " ";
                            }
                            if (ViewModel.PrintDataSpeedPrintingLocation == i + 1)
                            {
                                string xAxisRatio = string.Empty;
                                // Only the replay screen adds the X-axis ratio suffix.
                                if (forSaisei)//波形再生画面のみ
                                {
                                    // Index 6 (1:1) gets no suffix. Lower indices print "x" plus
                                    // the numerator, such as x100, and higher indices print "x1/"
                                    // plus the denominator, such as x1/200.
                                    if (printXRateIndex < 6)
                                    {
                                        xAxisRatio = " (X-axis = x" + printXRateNum.ToString("N0") + ")";
                                    }
                                    else if (printXRateIndex > 6)
                                    {
                                        xAxisRatio = " (X-axis = x1/" + printXRateDen.ToString("N0") + ")";
                                    }
                                }
                                // The speed text is added only when the setting is exactly ON.
                                if ((printDataSpeedType != PrintDataSpeedType.OFF)
                                    && (printDataSpeedType == PrintDataSpeedType.ON))
                                {
                                    // With any-speed active the text reads as chart speed with
                                    // format 2. Otherwise it reads as sampling speed, using format
                                    // 0 when SamplingDisplayMode is 0 and format 1 for any other
                                    // mode.
                                    if (anySpeedActive)
                                    {
                                        annotation += "Chart speed = " + printSamplingTime.ToString(2) + xAxisRatio + " ";
                                    }
                                    else
                                    {
                                        annotation += "Sampling speed = " + printSamplingTime.ToString((int)ViewModel.SamplingDisplayMode == 0 ? 0 : 1) + xAxisRatio + " ";
                                    }
                                }
                            }
                            annotation += Environment.NewLine; // \r\nですね
                        }

                        // In PDF mode the annotation is stored at (0, PrintYtXpos) and drawn later
                        // by DrawYTOptionsForPDF. Otherwise it is rendered to a temporary target,
                        // drawn at the same spot and disposed at once.
                        if (pdfMode)
                        {
                            addInfoDrawList2.Add(new AdditionalInfoDrawInfo(0, PrintYtXpos,
                                AdditionalInfoDrawInfo.TypeEnum.Annotation, annotation));
                        }
                        else
                        {
                            CanvasRenderTarget annoTmpCanvas = RAPrinter.DrawTextForPrint(
                                printScale, annotation, Constant.PrintYTChartHeight, true);
                            ds.DrawImage(annoTmpCanvas, 0, PrintYtXpos);
                            annoTmpCanvas.Dispose();
                        }
                    }
                }
            }

            // Counters and first-pass flags are reset so the next print run starts counting from
            // startSamplePos.
            printStartSamplePos = startSamplePos;
            PrintTotalSampleCount = 0;
            AnnotationAdjustSampleCount = 0;
            firstPrintFlg = true;
            firstReadFlg = true;
        }

        /// <summary>
        /// 印字／PDF出力のクローズ処理
        /// </summary>
        private void PrintClose(bool noFooter = false)
        {
            // A second call while closing returns at once and does not dispose the resources
            // again.
            if (Printing == PrintStatus.Closing)
            {
                return;
            }
            try
            {
                // The timer is stopped and the status set to Closing before the brush, canvas and
                // text format are disposed.
                printTimer.Stop();
                Printing = PrintStatus.Closing;
                imageBrush.Dispose();
                imageBrush = null;
                printTmpCanvas.Dispose();
                printTmpCanvas = null;
                printScaleFormat.Dispose();
                if (pointRead != null)
                {
                    pointRead.DisposeFile();
                }
                // トレーラ印字
                if (noFooter)
                {
                    // Without a footer the printer record is closed directly with null. Otherwise
                    // the replay or monitor stop routine is called, depending on forSaisei.
                    ViewModel.MainControl.BuiltInPrinter.SetPrintClose(null, ViewModel.FeedLengthMonitor);
                }
                else
                {
                    if (forSaisei)
                    {
                        ViewModel.PrintYTStopSaisei();
                    }
                    else
                    {
                        ViewModel.PrintYTStopMonitor(ViewModel.SheetSetting);
                    }

                }

                // Polls every 100 ms, blocking the calling thread, until the built-in printer
                // leaves RecordClosing.
                while (ViewModel.MainControl.BuiltInPrinter.Status == Omniace.Models.RAPrinter.PrinterFuncStatus.RecordClosing)
                {
                    System.Threading.Thread.Sleep(100);
                }

            }
            finally
            {
                // The finally block sets both statuses to Waiting even when a step above throws.
                Printing = PrintStatus.Waiting;
                ViewModel.PrintStatus = MainPageViewModel.PrintKeyStatusEnum.Waiting;
            }
        }
    }
}
