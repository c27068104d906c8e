/*
 * Produces PDF output of recorded waveform data and keeps the settings that drive it: output
 * range, trigger-relative percentage, paper size, file naming and protection. ExecuteForSaisei is
 * the entry point; it picks a file name, moves Sequence through AutoNaming, PreSetting,
 * Proc_PdfOutput and Result, and calls Execute, which runs OutputPDF on a worker thread and then
 * asks the main view model to encrypt the file. OutputPDF fills a shared PdfWriter with paper,
 * sample range, page numbering and document metadata before it writes a temporary file.
 * UpdateStartEndPoint is the one place that turns the range settings into writer sample points.
 * errorText and systemErrorText gather failure detail across these calls, and the finally block of
 * ExecuteForSaisei writes them to the error log.
 */
using MathNet.Numerics.RootFinding;
using Microsoft.Graphics.Canvas;
using Omniace.ViewModels;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Globalization.NumberFormatting;
using Windows.Storage;
using Windows.Storage.Search;

namespace Omniace.Models
{

    /// <summary>
    /// Bindable model that the PDF output dialog binds to; only Sequence, OutputRange,
    /// TriggerPointCriteriaValue, AutoNaming and PageSize raise change notifications.
    /// </summary>
    public class PDFOutput : Prism.Mvvm.BindableBase
    {
        /// <summary>
        /// Supplies record status, cursors, folders, display rates and the encryption step; every
        /// method here reads it.
        /// </summary>
        MainPageViewModel MainViewModel;
        /// <summary>
        /// Dialog view model taken in ExecuteForSaisei; Execute's progress callback writes to its
        /// Value, so ExecuteForSaisei must set it before Execute runs.
        /// </summary>
        UctlPdfOutputDialogViewModel viewModel;

        /// <summary>
        /// Single writer created in the constructor and reused by every output; its sample points
        /// and metadata are overwritten on each run.
        /// </summary>
        PdfWriter pdfWriter;

        /// <summary>
        /// True while an output runs; both ExecuteForSaisei and OutputPDF clear it in their finally
        /// blocks.
        /// </summary>
        public bool DuringOutput { get; private set; } = false;

        public CsvOutput.FunctionEnum Function { get; set; } = CsvOutput.FunctionEnum.CsvOutput;

        public enum DeviceEnum
        {
            Printer,
            SSD,
            Memory
        }

        /// <summary>
        /// Offset added to range start positions for memory records so that time labels count from
        /// the record start; reset to 0 on each OutputPDF and set only in the Memory case.
        /// </summary>
        long memBlockStartSamplePoint;

        /// <summary>
        /// Null means no result yet; Execute resets it to null before each OutputPDF call.
        /// </summary>
        private ResultTypeEnum? _PdfOutputResult = null;
        public ResultTypeEnum? PdfOutputResult
        {
            get => _PdfOutputResult;
            set
            {
                _PdfOutputResult = value;
            }
        }

        public PdfWriter.PdfDocumentStructure PDFStructure;

        private SequenceEnum _Sequence = SequenceEnum.Wait;
        /// <summary>
        /// The setter is private so SetProperty raises the change notification; outside callers go
        /// through Set_Sequence.
        /// </summary>
        public SequenceEnum Sequence
        {
            get => _Sequence;
            private set
            {
                SetProperty(ref _Sequence, value);
            }
        }
        public void Set_Sequence(SequenceEnum value)
        {
            Sequence = value;
        }

        private OutputRangeEnum _OutpurRange = OutputRangeEnum.BetweenCursors;
        public OutputRangeEnum OutputRange
        {
            get => _OutpurRange;
            set
            {
                SetProperty(ref _OutpurRange, value);
            }
        }

        private int _TriggerPointCriteriaValue = 100;
        public int TriggerPointCriteriaValue
        {
            get => _TriggerPointCriteriaValue;
            set => SetProperty(ref _TriggerPointCriteriaValue, value);
        }

        private bool _AutoNaming = true;
        public bool AutoNaming
        {
            get => _AutoNaming;
            set
            {
                SetProperty(ref _AutoNaming, value);
            }
        }
        /// <summary>
        /// Index into PageSizeEnum order: 0 recording paper, 1 A3, 2 A4, 3 Letter; any other value
        /// falls back to recording paper when the writer is set up.
        /// </summary>
        private int _PageSize = 0;
        public int PageSize
        {
            get => _PageSize;
            set
            {
                SetProperty(ref _PageSize, value);
            }
        }

        /// <summary>
        /// Used as the PDF file name when AutoNaming is false.
        /// </summary>
        public string ManualFolderName { get; set; } = string.Empty;
        public string PdfFileName { get; set; } = string.Empty;

        public enum SequenceEnum
        {
            Wait,
            LackOfSpace,
            ManualNaming,
            ManualNaming_Overwrite,
            AutoNaming,
            PreSetting,
            Proc_PdfOutput,
            Proc_PdfOutput_Ring,
            Result
        }

        public enum OutputRangeEnum
        {
            /// <summary>
            /// Description values are resource keys, not display text.
            /// </summary>
            [System.ComponentModel.Description("CsvOutputRange_BetweenCursors")]
            BetweenCursors,
            [System.ComponentModel.Description("CsvOutputRange_Whole")]
            Whole,
            [System.ComponentModel.Description("CsvOutputRange_TriggerPointCriteria")]
            TriggerPointCriteria
        }

        public enum PageSizeEnum
        {
            [System.ComponentModel.Description("PdfPageSize_RecordingPaper")]
            RecordingPaper,
            A3,
            A4,
            Letter
        }

        public enum ResultTypeEnum
        {
            Successed,
            Failed,
            Canceled
        }

        /// <summary>
        /// Keeps the writer's PDF structure in PDFStructure so callers can reach it without the
        /// writer.
        /// </summary>
        public PDFOutput(MainPageViewModel mainPageViewModel)
        {
            MainViewModel = mainPageViewModel;
            pdfWriter = new PdfWriter(MainViewModel);
            PDFStructure = pdfWriter.PDF;
        }

        /// <summary>
        /// Looks in the PDF subfolder of the data folder; any exception, such as a missing folder,
        /// is reported as false.
        /// </summary>
        public async Task<bool> ExistSameFile(string fileName)
        {
            try
            {
                StorageFolder folder = await MainViewModel.DataFolder.GetFolderAsync(Constant.PdfFolderName);
                if ((await folder.TryGetItemAsync(fileName)) != null)
                    return true;
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true only if enough free space remains for output, checked against
        /// Constant.PdfOutputEnabelRemaining_Byte.
        /// </summary>
        public async Task<bool> Check_RemainingCapacitySSD()
        {
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                // In standalone mode the temporary folder's drive and the device SSD remaining
                // capacity must both exceed the threshold.
                var propTargetDrive = await Windows.Storage.ApplicationData.Current.TemporaryFolder.Properties.RetrievePropertiesAsync(
                new[] { "System.FreeSpace", "System.Capacity" });
                return ((UInt64)propTargetDrive["System.FreeSpace"] > Constant.PdfOutputEnabelRemaining_Byte) && (MainViewModel.MainControl.RA3100.RA3100Status.SSDRemaining > (long)Constant.PdfOutputEnabelRemaining_Byte);
            }
            else
            {
                var destFolder = Windows.Storage.ApplicationData.Current.TemporaryFolder;
                var props = await destFolder.Properties.RetrievePropertiesAsync(
                new string[] { "System.FreeSpace", "System.Capacity" });
                // Otherwise the temporary folder, where the PDF is written first, and the data
                // folder are each measured.
                UInt64 DestDriveFreeSizeOrg = (UInt64)props["System.FreeSpace"];

                props = await MainViewModel.DataFolder.Properties.RetrievePropertiesAsync(
                    new string[] { "System.FreeSpace" });
                UInt64 DestDriveFreeSizeNew = (UInt64)props["System.FreeSpace"];

                string RootOrg = System.IO.Path.GetPathRoot(destFolder.Path);
                string RootNew = System.IO.Path.GetPathRoot(MainViewModel.DataFolder.Path);

                // SSD->SSDのように、RootOrg とRootNew が等しい場合には、Rootの値の引き算によるオーバーフローを防ぐために、合算値で判定する
                if (string.Equals(RootOrg, RootNew, StringComparison.OrdinalIgnoreCase))
                    return ((DestDriveFreeSizeOrg + DestDriveFreeSizeNew) > (Constant.PdfOutputEnabelRemaining_Byte * 2));
                else
                    return (DestDriveFreeSizeOrg > Constant.PdfOutputEnabelRemaining_Byte) && (DestDriveFreeSizeNew > Constant.PdfOutputEnabelRemaining_Byte);
            }
        }

        /// <summary>
        /// Sets up paper and range on the writer and builds the document structure without writing
        /// a file; returns Failed, with a message, when the range is empty.
        /// </summary>
        public ResultTypeEnum CreatePDFStructure()
        {
            var RecordStatus = MainViewModel.MainControl.RA3100ForSaisei;
            var YTCursor = MainViewModel.YtCursorManagerReplay;
            var DataFolder = MainViewModel.DataFolder;

            // Same page size mapping as in OutputPDF.
            switch (PageSize)
            {
                case 0:
                    pdfWriter.PrintPaper = PdfWriter.Paper.RecordPaper;
                    break;
                case 1:
                    pdfWriter.PrintPaper = PdfWriter.Paper.A3;
                    break;
                case 2:
                    pdfWriter.PrintPaper = PdfWriter.Paper.A4;
                    break;
                case 3:
                    pdfWriter.PrintPaper = PdfWriter.Paper.Letter;
                    break;
                default:
                    pdfWriter.PrintPaper = PdfWriter.Paper.RecordPaper;
                    break;
            }

            // 出力範囲
            UpdateStartEndPoint();
            // Equal points mean a zero-length range, for example both cursors on one sample, so no
            // structure is built.
            if (pdfWriter.StartSamplePoint == pdfWriter.EndSamplePoint)
            {
                errorText += "Cursors A and B are in the same position." + Environment.NewLine;
                return ResultTypeEnum.Failed;
            }

            // PDF作成
            return pdfWriter.CreatePdfStructureAsync();
        }

        /// <summary>
        /// Writes the PDF for the current range to a fixed temporary file and returns the writer's
        /// result; cancellation surfaces as OperationCanceledException.
        /// </summary>
        public async Task<ResultTypeEnum> OutputPDF(CancellationToken cToken, Progress<double> progress)
        {
            // Thrown before DuringOutput is set, so an early cancel changes no state.
            cToken.ThrowIfCancellationRequested();

            RA3100Structure RecordStatus = MainViewModel.MainControl.RA3100ForSaisei;
            var YTCursor = MainViewModel.YtCursorManagerReplay;
            var DataFolder = MainViewModel.DataFolder;
            PdfWriter PDF = pdfWriter;
            memBlockStartSamplePoint = 0;

            DuringOutput = true;

            try
            {
                switch (PageSize)
                {
                    case 0:
                        PDF.PrintPaper = PdfWriter.Paper.RecordPaper;
                        break;
                    case 1:
                        PDF.PrintPaper = PdfWriter.Paper.A3;
                        break;
                    case 2:
                        PDF.PrintPaper = PdfWriter.Paper.A4;
                        break;
                    case 3:
                        PDF.PrintPaper = PdfWriter.Paper.Letter;
                        break;
                    default:
                        PDF.PrintPaper = PdfWriter.Paper.RecordPaper;
                        break;
                }

                StorageFolder outputFolder = ApplicationData.Current.TemporaryFolder;
                if (outputFolder == null)
                {
                    errorText += "The output folder could not be found" + Environment.NewLine;
                    return ResultTypeEnum.Failed;
                }

                // ReplaceExisting makes each run overwrite the previous temporary PDF.
                StorageFile file = await outputFolder.CreateFileAsync(Constant.PdfTempFileName, CreationCollisionOption.ReplaceExisting);
                if (file == null)
                {
                    errorText += "The output file could not be found" + Environment.NewLine;
                    return ResultTypeEnum.Failed;
                }

                // 出力範囲
                PDF.StartSamplePoint = 0;
                PDF.EndSamplePoint = 0;
                UpdateStartEndPoint();
                if (PDF.StartSamplePoint == PDF.EndSamplePoint)
                {
                    errorText += "Cursors A and B are in the same position." + Environment.NewLine;
                    return ResultTypeEnum.Failed;
                }

                // PDFページ番号印字
                PDF.PageNoAlignment = (PdfWriter.PageNoAlignmentEnum)MainViewModel.PrintPageNumberSaisei;
                PDF.PageNoRow = MainViewModel.PrintPageNumberPrintingLocationSaisei;
                
                // プロパティに記録情報を設定
                PDF.Title = RecordStatus.RecordDataInfo.Name;
                PDF.Author = RecordStatus.RecordDataInfo.ComputerName;
                PDF.Creator = "RA3100";
                PDF.Subject = RecordStatus.RecordDataInfo.DateTimeForView;

                SamplingTime st = new SamplingTime();
                string Device = string.Empty;
                string DataFormat = string.Empty;
                int DispMode = 0;
                // Each record type supplies its own sampling time, device label and data format
                // text for the Keywords line.
                switch(MainViewModel.SelectedRecordType)
                {
                    case MainPageViewModel.RecordType.Printer:
                        st = RecordStatus.RA3100RecordParameter.PrinterRecordParameter.SamplingTime;
                        Device = "PRINTER";
                        DataFormat = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("SampleDataType_PP_");
                        // A user-defined printer sampling time always uses display mode 2;
                        // otherwise the saved display mode selects 0 or 1.
                        if (st.Value == SamplingTime.SamplingTimeSelect.USER)
                            DispMode = 2;
                        else
                            DispMode = MainViewModel.SamplingDisplayModeSaisei == 0 ? 0 : 1;
                        break;
                    case MainPageViewModel.RecordType.SSD:
                        st = RecordStatus.RA3100RecordParameter.SSDRecordParameter.SamplingTime;
                        Device = "SSD";
                        DataFormat = RecordStatus.RecordDataInfo.SSDDataType;
                        DispMode = MainViewModel.SamplingDisplayModeSaisei == 0 ? 0 : 1;
                        break;
                    case MainPageViewModel.RecordType.Memory:
                        st = RecordStatus.RA3100RecordParameter.MemRecordParameter.SamplingTime;
                        Device = "MEMORY";
                        DataFormat = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("SampleDataType_Normal_");
                        DispMode = MainViewModel.SamplingDisplayModeSaisei == 0 ? 0 : 1;
                        // MemoryBlockViewNo is one-based, hence the minus one.
                        var MemRecBlockSelected = RecordStatus.RA3100MemStatus.MemoryRecordBlocks[MainViewModel.MemoryBlockViewNo - 1];
                        // Start of the block's data within the record: the trigger position minus
                        // the pre-trigger length, e.g. trigger 5000 with pre-trigger 1000 gives
                        // 4000.
                        memBlockStartSamplePoint = MemRecBlockSelected.TriggerPointFromRecordStart - MemRecBlockSelected.PreTriggerBlockSize;
                        break;
                }
                // Start and end labels are computed as offsets 0 and End minus Start from the same
                // base point, so both refer to the same origin; line breaks are flattened to
                // spaces.
                PDF.Keywords = "Start date = " + MainPageViewModel.GetXAxisScaleStringForCursorPrint(st, 0, 1, true,
                    RecordStatus.RecordDataInfo.GetStartDateTimeClass(), MainViewModel.DisplayRateX_Den, MainViewModel.DisplayRateX_Num, PDF.StartSamplePoint + memBlockStartSamplePoint)
                        .Replace("\r\n", " ") + ", ";
                PDF.Keywords += "End date = " + MainPageViewModel.GetXAxisScaleStringForCursorPrint(st, PDF.EndSamplePoint - PDF.StartSamplePoint, 1, true,
                    RecordStatus.RecordDataInfo.GetStartDateTimeClass(), MainViewModel.DisplayRateX_Den, MainViewModel.DisplayRateX_Num, PDF.StartSamplePoint + memBlockStartSamplePoint)
                        .Replace("\r\n", " ") + ", ";
                PDF.Keywords += "Device = " + Device + ", ";
                PDF.Keywords += "Data format = " + DataFormat + ", ";

                string extendInfo = string.Empty;
                // Index 6 appears to be unscaled display: below it the label shows magnification
                // xNum, above it x1/Den, and at 6 nothing is appended.
                if (MainViewModel.DisplayRateX_Index < 6)
                    extendInfo = " (X-axis = x" + MainViewModel.DisplayRateX_Num.ToString("N0")+")";
                else if (MainViewModel.DisplayRateX_Index > 6)
                    extendInfo = " (X-axis = x1/" + MainViewModel.DisplayRateX_Den.ToString("N0") + ")";
                PDF.Keywords += "Sampling Speed = " + st.ToString(DispMode) + extendInfo;

                PDF.CreationDate = DateTime.Now;
                PDF.ModDate = DateTime.Now;

                // Last cancellation check before the long write, after all metadata has been set.
                cToken.ThrowIfCancellationRequested();

                ResultTypeEnum result = await PDF.WritePdfAsync(file, progress, cToken);
                return result;
            }
            finally
            {
                DuringOutput = false;
                // Runs on success, failure and cancellation alike, resetting the writer's document
                // structure for the next run.
                pdfWriter.PDF.Initialize();
            }
        }

        /// <summary>
        /// onlyBlockIndex is passed on to Execute unchanged; the result ends in PdfOutputResult
        /// rather than a return value.
        /// </summary>
        public async Task ExecuteForSaisei(int onlyBlockIndex, CancellationToken cToken,UctlPdfOutputDialogViewModel viewModel)
        {
            try
            {
                try
                {
                    DuringOutput = true;
                    // Both error buffers are cleared so the log written on failure holds only this
                    // run's messages.
                    errorText = string.Empty;
                    pdfWriter.ErrorText = string.Empty;
                    MainViewModel.PdfFileManage.PdfListUpdateFlag = true;
                    this.viewModel = viewModel;

                    if (AutoNaming == true)
                    {
                        Sequence = SequenceEnum.AutoNaming;
                        // The auto name is derived from the record's date-time text, with a
                        // four-digit suffix that does not clash with existing files.
                        var availableFileName = await GetAvailableFileName(MainViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.DateTime);
                        PdfFileName = availableFileName;
                    }
                    else
                    {
                        PdfFileName = ManualFolderName;
                    }

                    // A cancel that comes in during naming skips output and marks the result
                    // Canceled.
                    if (!cToken.IsCancellationRequested)
                    {
                        Sequence = SequenceEnum.PreSetting;
                        // Writer sample points are refreshed here and again inside OutputPDF.
                        UpdateStartEndPoint();
                        await Execute(onlyBlockIndex, cToken);
                    }
                    else
                    {
                        PdfOutputResult = ResultTypeEnum.Canceled;
                    }

                }
                catch (Exception ex)
                {
                    PdfOutputResult = ResultTypeEnum.Failed;
                    errorText += "An exception occurred within ExecuteForSaisei.";
                    systemErrorText = ex.Message + System.Environment.NewLine + ex.StackTrace;
                }
            }
            finally
            {
                Sequence = SequenceEnum.Result;
                // On failure a report is built from writer metadata, range type, paper size and
                // both error texts; a PageSize outside 0 to 3 gives a null name, which
                // concatenates as empty.
                if (PdfOutputResult == ResultTypeEnum.Failed)
                {
                    string bufErrorText = "Record Name:" + pdfWriter.Title + Environment.NewLine;
                    bufErrorText += "Record Date:" + pdfWriter.Subject + Environment.NewLine;
                    bufErrorText += "Info:" + pdfWriter.Keywords + Environment.NewLine;
                    bufErrorText += "RangeType:" + OutputRange.ToString() + Environment.NewLine;
                    bufErrorText += "PaperSize:" + Enum.GetName(typeof(PageSizeEnum), PageSize) + Environment.NewLine;
                    bufErrorText += string.IsNullOrEmpty(errorText) ? "": "PDFOutput:" + errorText + Environment.NewLine;
                    bufErrorText += string.IsNullOrEmpty(pdfWriter.ErrorText) ? "" : "PDFWriter:" + pdfWriter.ErrorText;
                    await OutputErrorLog(bufErrorText, systemErrorText);
                }
                else if (PdfOutputResult != ResultTypeEnum.Canceled)
                {
                    MainViewModel.PdfFileManage.PdfCount++;
                }
                DuringOutput = false;
            }
        }

        /// <summary>
        /// Public and appended to by several methods, one line per problem; cleared only in
        /// ExecuteForSaisei.
        /// </summary>
        public string errorText = string.Empty;
        string systemErrorText = string.Empty;
        /// <summary>
        /// Joins the two texts with a newline only when both are non-empty, so no blank line
        /// appears when one is missing.
        /// </summary>
        private async Task OutputErrorLog(string errorText, string systemErrorText)
        {
            string tempText = string.Empty;
            tempText += errorText;
            if(tempText != string.Empty && systemErrorText != string.Empty)
                tempText += System.Environment.NewLine;
            tempText += systemErrorText;
            await UIErrorFile.OutputText(tempText);
        }

        /// <summary>
        /// Converts OutputRange into writer start and end sample indices, both inclusive; both
        /// start at 1, so a case that assigns nothing leaves a one-sample range.
        /// </summary>
        private void UpdateStartEndPoint()
        {
            long startSamplePoint = 1;
            long endSamplePoint = 1;

            switch (OutputRange)
            {
                case OutputRangeEnum.BetweenCursors:
                    // Min and max make the order of cursors A and B irrelevant.
                    startSamplePoint = Math.Min(MainViewModel.YtCursorManagerReplay.CursorA.SamplePos, MainViewModel.YtCursorManagerReplay.CursorB.SamplePos);
                    endSamplePoint = Math.Max(MainViewModel.YtCursorManagerReplay.CursorA.SamplePos, MainViewModel.YtCursorManagerReplay.CursorB.SamplePos);
                    break;

                case OutputRangeEnum.Whole:
                    // Whole covers sample 0 to count minus 1 of the selected record type.
                    startSamplePoint = 0;
                    switch (MainViewModel.SelectedRecordType)
                    {
                        case MainPageViewModel.RecordType.Printer:
                            endSamplePoint = MainViewModel.MainControl.RA3100ForSaisei.PrinterSampleCount - 1;
                            break;
                        case MainPageViewModel.RecordType.SSD:
                            endSamplePoint = MainViewModel.MainControl.RA3100ForSaisei.StorageSampleCount - 1;
                            break;
                        case MainPageViewModel.RecordType.Memory:
                            // With no memory block selected (view number 0), end stays at its
                            // initial 1 and start is 0.
                            if (MainViewModel.MemoryBlockViewNo > 0)
                            {
                                endSamplePoint = MainViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.MemoryRecordBlocks[MainViewModel.MemoryBlockViewNo - 1].RecordDataSampleNum - 1;
                            }
                            break;
                    }
                    break;

                // Takes TriggerPointCriteriaValue percent of the pre-trigger part before the
                // trigger and the same percent of the post-trigger part after it.
                case OutputRangeEnum.TriggerPointCriteria:
                    long sampleCount = Utility.GetSampleCount(MainViewModel);
                    long preBlockSize = MainViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.MemoryRecordBlocks[MainViewModel.MemoryBlockViewNo - 1].PreTriggerBlockSize;
                    // Example: pre-trigger 1000, sample count 3000, value 50 gives start
                    // trunc(1000 - 500) = 500 and end trunc(1000 + 2000 * 0.5 - 1) = 1999; at 100
                    // the range is 0 to 2999.
                    startSamplePoint = (long)Math.Truncate(preBlockSize - preBlockSize * (TriggerPointCriteriaValue / 100.0));
                    endSamplePoint = (long)Math.Truncate(preBlockSize + (sampleCount- preBlockSize) * (TriggerPointCriteriaValue / 100.0) -1);
                    break;

            }

            pdfWriter.StartSamplePoint = startSamplePoint;
            pdfWriter.EndSamplePoint = endSamplePoint;
        }

        /// <summary>
        /// Builds a name as the date text with slashes and colons removed and spaces turned into
        /// hyphens, then adds a four-digit index suffix.
        /// </summary>
        private async Task<string> GetAvailableFileName(string StartDateTime)
        {
            string ret;
            ret = StartDateTime.Replace("/", "").Replace(":", "").Replace(" ", "-");

            StorageFolder folder;
            List<StorageFile> list = new List<StorageFile>();
            try
            {
                // Standalone mode looks in a fixed PDF folder, otherwise in the PDF subfolder of
                // the data folder; any failure leaves the list empty, so the index starts at 0.
                folder = await StorageFolder.GetFolderFromPathAsync(App.UIFMode.Mode == UIFMode.mode.Standalone
                    ? Constant.PdfFolder : MainViewModel.DataFolder.Path + @"\" + Constant.PdfFolderName + @"\");
                // Only files whose names start with the base name can clash.
                list = (await folder.GetFilesAsync()).ToList().FindAll(x => x.Name.StartsWith(ret));
            }
            catch
            {
                list = new List<StorageFile>();
            }

            int index = 0;
            bool flag;
            // Each pass finds a file ending in the current index, removes it and advances; the
            // scan restarts after each hit, so file order does not matter. With files ending 0000
            // and 0001, the result ends in -0002.
            do
            {
                flag = false;
                foreach (var item in list)
                {
                    if (System.IO.Path.GetFileNameWithoutExtension(item.Path).EndsWith(index.ToString("D4")))
                    {
                        flag = true;
                        index++;
                        list.Remove(item);
                        break;
                    }
                }
            } while (flag);

            ret += "-" + index.ToString("D4");
            return ret;
        }

        /// <summary>
        /// PDF作成ロジック
        /// </summary>
        private async Task Execute(int onlyBlockIndex, CancellationToken cToken)
        {
            // Called outside the try, so a folder creation failure reaches the catch in
            // ExecuteForSaisei instead of the ones here.
            await CreateCsvFolder();
            try
            {
                this.Sequence = SequenceEnum.Proc_PdfOutput;

                // Created before Task.Run so progress callbacks post to the context in place when
                // Execute starts, not to the worker thread.
                var progress = new Progress<double>(value => viewModel.Value = value);
                // Passing cToken means a token already cancelled stops the task from starting,
                // raising OperationCanceledException.
                await Task.Run(async () =>
                {
                    PdfOutputResult = null;
                    // Runs OutputPDF on the PdfOutput instance held by the main view model.
                    PdfOutputResult = await MainViewModel.PdfOutput.OutputPDF(cToken, progress);
                    if (PdfOutputResult == ResultTypeEnum.Successed)
                    {
                        // Encryption is attempted only after a successful write; a false return is
                        // thrown so the general catch below marks the run Failed.
                        bool isSuccess = await MainViewModel.EncryptPdfFile();
                        if (!isSuccess)
                        {
                            throw new InvalidOperationException("Failed to encrypt the PDF.");
                        }
                    }
                }, cToken);
            }
            catch (OperationCanceledException)
            {
                PdfOutputResult = ResultTypeEnum.Canceled;
            }
            catch (Exception ex)
            {
                PdfOutputResult = ResultTypeEnum.Failed;
                errorText += "An exception occurred within Execute." + Environment.NewLine;
                systemErrorText = ex.Message + System.Environment.NewLine + ex.StackTrace;
            }

        }



        /// <summary>
        /// Makes sure the PDF output folder exists before writing; an existing folder is left as it
        /// is.
        /// </summary>
        private async Task CreateCsvFolder()
        {
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)   // PC単体起動時はD:¥にフォルダを作成する
            {
                var item = await (await StorageFolder.GetFolderFromPathAsync(@"D:\")).
                    TryGetItemAsync(Constant.PdfFolderName);
                if (item == null)
                {
                    await (await StorageFolder.GetFolderFromPathAsync(@"D:\")).CreateFolderAsync(Constant.PdfFolderName);
                }
            }
            else
            {
                // Outside standalone mode the folder is created under the data folder.
                var item = await MainViewModel.DataFolder.TryGetItemAsync(Constant.PdfFolderName);
                if (item == null)
                {
                    await MainViewModel.DataFolder.CreateFolderAsync(Constant.PdfFolderName);
                }
            }
        }

        /// <summary>
        /// Appends the settings as a [PDFOutput] section; each key matches one read back in
        /// LoadFile.
        /// </summary>
        public void SaveFile(StringBuilder sb)
        {
            // Range is stored as the enum name, paper size as its integer index and protection as
            // the main view model's password flag.
            sb.Append("[PDFOutput]\n").Append("Range=" + OutputRange.ToString() + "\n")
                .Append("TriggerReference=" + TriggerPointCriteriaValue.ToString() + "\n")
                .Append("PaperSize=" + PageSize.ToString() + "\n")
                .Append("Protection=" + MainViewModel.PDFPassword.ToString() + "\n")
                .Append("AutoFolderName=" + AutoNaming.ToString() + "\n");
        }

        /// <summary>
        /// Missing keys fall back to BetweenCursors, 100 percent, paper index 0, protection on and
        /// auto naming on; a Range name that is not an enum member makes Enum.Parse throw.
        /// </summary>
        public void LoadFile(Profile file)
        {
            OutputRange = (OutputRangeEnum)Enum.Parse(typeof(OutputRangeEnum), file.GetProfileStringValue("PDFOutput", "Range", OutputRangeEnum.BetweenCursors.ToString()));
            TriggerPointCriteriaValue = file.GetProfileIntValue("PDFOutput", "TriggerReference", 100);
            PageSize = file.GetProfileIntValue("PDFOutput", "PaperSize", 0);
            MainViewModel.PDFPassword = file.GetProfileBoolValue("PDFOutput", "Protection", true);
            AutoNaming = file.GetProfileBoolValue("PDFOutput", "AutoFolderName", true);
        }

    }


}
