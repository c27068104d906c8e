/*
 * Holds the CSV export settings, saves them to and loads them from a sectioned profile, and runs
 * the export jobs that turn recorded data into CSV folders. Each public Execute method picks a
 * folder name, either auto-numbered from the record time stamp or the manual name. It copies the
 * settings and the device's record status into Settings.Default and CsvConverterWrapper's static
 * status objects, makes sure the CSV root folder exists, then hands off to
 * CsvConverterWrapper.ExeFileConvert or CsvFile's statistical and FFT routines, while Sequence
 * reports each stage. The result and error text fields are shared by all runs and read in each
 * finally block to decide whether an error log is written. The free-space checks size the output
 * from the start and end points that UpdateStartEndPoint writes into Settings.Default, so that
 * method runs before those points are read back. The static methods validate, apply and report the
 * format settings for remote text commands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using Windows.Storage;
using System.Threading.Tasks;
using Prism.Mvvm;
using RA3100FileConverterWPF;
using RA3100FileConverterWPF.Properties;
using Omniace.Views;
using static Omniace.Models.ComRACentral;
using Omniace.ViewModels;
using Prism.Commands;
using Windows.UI.Core;
using Omniace.Modules;

namespace Omniace.Models
{
    /// <summary>
    /// One instance serves every export kind, and its result and error fields are overwritten by
    /// whichever run is active.
    /// </summary>
    public class CsvOutput : BindableBase
    {
        /// <summary>
        /// MainControl.RA3100 is read by the after-record path and the after-record size estimate,
        /// MainControl.RA3100ForSaisei by the other export and check paths.
        /// </summary>
        private Omniace.ViewModels.MainPageViewModel MainViewModel;
        /// <summary>
        /// Outcome of the latest conversion, shared with errorText and systemErrorText; each
        /// Execute method's finally block writes an error log when it is false.
        /// </summary>
        private bool result = false;
        /// <summary>
        /// True from the start of any public Execute method until its finally block ends, including
        /// early returns on cancellation.
        /// </summary>
        public bool DuringOutpu { get; private set; } = false;
        public enum FunctionEnum
        {
            CsvOutput,
            Statistical,
            Fft
        }
        /// <summary>
        /// Selects the ID that GetAvailableFolderName appends after the number: none for CsvOutput,
        /// Constant.ID_Statistical for Statistical, Constant.ID_FFT for Fft.
        /// </summary>
        public FunctionEnum Function { get;  set; } = FunctionEnum.CsvOutput;

        /// <summary>
        /// This class moves Sequence through AutoNaming, PreSetting, Proc_CsvOutput or
        /// Proc_CsvOutput_Ring, then Result; Wait is the initial value and the other states come
        /// only through Set_Sequence.
        /// </summary>
        public enum SequenceEnum
        {
            Wait,
            LackOfSpace,
            ManualNaming,
            ManualNaming_Overwrite,
            AutoNaming,
            PreSetting,
            Proc_CsvOutput,
            Proc_CsvOutput_Ring,
            Result
        }
        private SequenceEnum _Sequence = SequenceEnum.Wait;
        /// <summary>
        /// SetProperty raises the change notification only when the new value differs from the
        /// stored one.
        /// </summary>
        public SequenceEnum Sequence
        {
            get => _Sequence;
            private set => SetProperty(ref _Sequence, value);
        }
        /// <summary>
        /// Public way to change the stage, since the Sequence setter is private; it accepts any
        /// state.
        /// </summary>
        public void Set_Sequence(SequenceEnum value) => Sequence = value;
        private bool _HeaderInfo = true;
        /// <summary>
        /// Copied to HEADER_OUTPUT_FLAG; CaluculationFileSize counts header bytes only while it is
        /// true.
        /// </summary>
        public bool HeaderInfo
        {
            get => _HeaderInfo;
            set
            {
                SetProperty(ref _HeaderInfo, value);
            }
        }

        /// <summary>
        /// The numeric values are the row limit itself: the int cast gives OUTPUT_DATA_MAXSIZE and
        /// the divisor for the file count in CaluculationFileSize, while the remote command maps 0
        /// to Sixty_Thousand and any other text to Million.
        /// </summary>
        public enum MaxDataParFileEnum
        {
            Sixty_Thousand = 60000,
            Million = 1000000,
        }

        private MaxDataParFileEnum _MaxDataParFile = MaxDataParFileEnum.Sixty_Thousand;
        public MaxDataParFileEnum MaxDataParFile
        {
            get => _MaxDataParFile;
            set
            {
                SetProperty(ref _MaxDataParFile, value);
            }
        }
        /// <summary>
        /// Cast to int for LIST_SEPARATOR, so the declaration order (Comma 0 up to Tab 3) is the
        /// number the converter receives and the remote command checks against 0 to 3; reordering
        /// changes both.
        /// </summary>
        public enum ListSeparatorEnum
        {
            Comma,
            Semicolon,
            Space,
            Tab,
        }
        private ListSeparatorEnum _ListSeparator = ListSeparatorEnum.Comma;

        public ListSeparatorEnum ListSeparator
        {
            get => _ListSeparator;
            set
            {
                SetProperty(ref _ListSeparator, value);
            }
        }

        /// <summary>
        /// Period is 0 and Comma is 1 when cast for DECIMAL_SYMBOL and for the remote command.
        /// </summary>
        public enum DecimalSymbolEnum
        {
            Period,
            Comma,
        }

        private DecimalSymbolEnum _DecimalSymbol = DecimalSymbolEnum.Period;

        public DecimalSymbolEnum DecimalSymbol
        {
            get => _DecimalSymbol;
            set
            {
                SetProperty(ref _DecimalSymbol, value);
            }
        }


        /// <summary>
        /// OFF is 0 and ON is 1 when copied to EXTERNAL_SAMPLING_TYPE, which travels together with
        /// DeltaX and XAxisUnit.
        /// </summary>
        public enum XAxisTypeEnum
        {
            OFF,
            ON,
        }

        private XAxisTypeEnum _XAxisType = XAxisTypeEnum.OFF;
        public XAxisTypeEnum XAxisType
        {
            get => _XAxisType;
            set
            {
                SetProperty(ref _XAxisType, value);
            }
        }
        /// <summary>
        /// Copied to EXTERNAL_SAMPLING_DELTA; the remote command accepts only values from 1e-12 up
        /// to Constant.GainOffsetMaxValue.
        /// </summary>
        private double _DeltaX = 1;
        public double DeltaX
        {
            get => _DeltaX;
            set
            {
                SetProperty(ref _DeltaX, value);
            }
        }

        /// <summary>
        /// Through the remote command this is at most 10 characters, because the framed text
        /// including its 0x02 and 0x03 markers may not exceed 12.
        /// </summary>
        private string _XAxisUnit = string.Empty;
        public string XAxisUnit
        {
            get => _XAxisUnit;
            set
            {
                SetProperty(ref _XAxisUnit, value);
            }
        }

        /// <summary>
        /// Chooses how UpdateStartEndPoint fills the start and end sample points.
        /// </summary>
        public enum OutputRangeEnum
        {
            [Description("CsvOutputRange_BetweenCursors")]
            BetweenCursors,
            [Description("CsvOutputRange_Whole")]
            Whole,
            [Description("CsvOutputRange_TriggerPointCriteria")]
            TriggerPointCriteria,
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
        /// <summary>
        /// Percentage of the pre- and post-trigger spans kept around the trigger point; divided by
        /// 100 before use, so 100 keeps the whole block and 50 keeps about half of each side.
        /// </summary>
        private int _TriggerPointCriteriaValue = 100;
        public int TriggerPointCriteriaValue
        {
            get => _TriggerPointCriteriaValue;
            set
            {
                SetProperty(ref _TriggerPointCriteriaValue, value);
            }
        }
        /// <summary>
        /// Thinning step: every record type's THINNING_VALUE gets it, CaluculationFileSize divides
        /// the point count by it and the trigger-point window aligns its start to it.
        /// </summary>
        private long _ThinningValue = 1;
        public long ThinningValue
        {
            get => _ThinningValue; set
            {
                SetProperty(ref _ThinningValue, value);
            }
        }
        /// <summary>
        /// Inverted into MEMORY_ONLYBLOCK_FLAG; when true the free-space checks multiply the
        /// estimate by the memory block count.
        /// </summary>
        private bool _AllMemoryBlocks = false;

        public bool AllMemoryBlocks
        {
            get => _AllMemoryBlocks;
            set
            {
                SetProperty(ref _AllMemoryBlocks, value);
            }
        }
        /// <summary>
        /// Folder name used when AutoNaming, or AutoNamingForStatistical for statistical output, is
        /// false.
        /// </summary>
        public string ManualFolderName { get; set; } = string.Empty;
        /// <summary>
        /// Read by ExecuteForSaisei, ExecuteForCommand and ExecuteForFft; statistical output reads
        /// AutoNamingForStatistical instead, and ExecuteForAfterRecord auto-names regardless.
        /// </summary>
        private bool _AutoNaming = true;
        public bool AutoNaming
        {
            get => _AutoNaming;
            set
            {
                SetProperty(ref _AutoNaming, value);
            }
        }
        private bool _AutoNamingForStatistical = true;
        public bool AutoNamingForStatistical
        {
            get => _AutoNamingForStatistical;
            set
            {
                SetProperty(ref _AutoNamingForStatistical, value);
            }
        }



        /// <summary>
        /// Converter error text and exception text; OutputErrorLog joins them, and like result they
        /// keep their values from one run to the next.
        /// </summary>
        private string errorText = string.Empty;
        private string systemErrorText = string.Empty;
        /// <summary>
        /// Only keeps the view model; all device state and folders are read from it later, at the
        /// time each method runs.
        /// </summary>
        public CsvOutput(Omniace.ViewModels.MainPageViewModel mainPageViewModel)
        {
            MainViewModel = mainPageViewModel;
        }
        /// <summary>
        /// Appends two profile sections as newline-terminated key=value lines, with enums written
        /// by member name and booleans by bool.ToString. Several key names differ from the property
        /// names (Range, TriggerReference, Thinning, AllMemoryBlock, AutoFolderName), and LoadFile
        /// reads exactly these sections and keys, so the two methods change together.
        /// </summary>
        public void SaveFile(StringBuilder sb)
        {
            sb.Append("[CSVFormat]\n")
                .Append("HeaderInfo=" + HeaderInfo.ToString() + "\n")
                .Append("MaxDataParFile=" + MaxDataParFile.ToString() + "\n")
                .Append("ListSeparator=" + ListSeparator.ToString() + "\n")
                .Append("DecimalSymbol=" + DecimalSymbol.ToString() + "\n")
                .Append("XAxisType=" + XAxisType.ToString() + "\n")
                .Append("DeltaX=" + DeltaX.ToString() + "\n")
                .Append("XAxisUnit=" + XAxisUnit + "\n")
                .Append("[CSVOutput]\n")
                .Append("Range=" + OutputRange.ToString() + "\n")
                .Append("TriggerReference=" + TriggerPointCriteriaValue.ToString() + "\n")
                .Append("Thinning=" + ThinningValue.ToString() + "\n")
                .Append("AllMemoryBlock=" + AllMemoryBlocks.ToString() + "\n")
                .Append("AutoFolderName=" + AutoNaming.ToString() + "\n")
                ;
        }
        /// <summary>
        /// The default passed with each key matches that field's initializer. Enum.Parse throws on
        /// text that is not a member name, so a profile with an unknown name stops loading at that
        /// key and leaves the settings after it unchanged.
        /// </summary>
        public void LoadFile(Profile file)
        {
            HeaderInfo = file.GetProfileBoolValue("CSVFormat", "HeaderInfo", true);
            // Stored by name (Sixty_Thousand or Million), not by its numeric value.
            MaxDataParFile = (MaxDataParFileEnum)Enum.Parse(typeof(MaxDataParFileEnum), file.GetProfileStringValue("CSVFormat", "MaxDataParFile", MaxDataParFileEnum.Sixty_Thousand.ToString()));
            ListSeparator = (ListSeparatorEnum)Enum.Parse(typeof(ListSeparatorEnum), file.GetProfileStringValue("CSVFormat", "ListSeparator", ListSeparatorEnum.Comma.ToString()));
            DecimalSymbol = (DecimalSymbolEnum)Enum.Parse(typeof(DecimalSymbolEnum), file.GetProfileStringValue("CSVFormat", "DecimalSymbol", DecimalSymbolEnum.Period.ToString()));
            XAxisType = (XAxisTypeEnum)Enum.Parse(typeof(XAxisTypeEnum), file.GetProfileStringValue("CSVFormat", "XAxisType", XAxisTypeEnum.OFF.ToString()));
            DeltaX = file.GetProfileDoubleValue("CSVFormat", "DeltaX", 1);
            XAxisUnit = file.GetProfileStringValue("CSVFormat", "XAxisUnit", string.Empty);
            OutputRange = (OutputRangeEnum)Enum.Parse(typeof(OutputRangeEnum), file.GetProfileStringValue("CSVOutput", "Range", OutputRangeEnum.BetweenCursors.ToString()));
            TriggerPointCriteriaValue = file.GetProfileIntValue("CSVOutput", "TriggerReference", 100);
            ThinningValue = file.GetProfileLongValue("CSVOutput", "Thinning", 1);
            AllMemoryBlocks = file.GetProfileBoolValue("CSVOutput", "AllMemoryBlock", false);
            AutoNaming = file.GetProfileBoolValue("CSVOutput", "AutoFolderName", true);
        }

        /// <summary>
        /// Converts one recorded folder right after recording, reading the live model
        /// MainControl.RA3100. It auto-names, sets the save path to Constant.CsvFolder in every
        /// mode and forces a memory-only conversion with thinning 1 and the trigger-point window;
        /// of this object's settings it copies only HeaderInfo, MaxDataParFile, ListSeparator and
        /// DecimalSymbol. triggerPointCriteriaValue is a percentage.
        /// </summary>
        public async Task ExecuteForAfterRecord(string recordFolderName, int triggerPointCriteriaValue, CoreDispatcher dispatcher, CancellationToken cToken, ProgressBarValView pbvvViewData)
        {
            try
            {
                DuringOutpu = true;
                MainViewModel.CsvFileManage.CsvListUpdateFlag = true;
                Sequence = CsvOutput.SequenceEnum.AutoNaming;
                // Names the folder after the live recording's time stamp with the first free
                // four-digit number.
                var availableFolderName = await GetAvailableFolderName(MainViewModel.MainControl.RA3100.RecordDataInfo.DateTime);
                // The converter receives the folder name only through
                // Settings.Default.FOLDER_NAME.
                Settings.Default.FOLDER_NAME = availableFolderName;
                Sequence = CsvOutput.SequenceEnum.PreSetting;
                // Printer and storage conversion are switched off, leaving only the memory record,
                // whose range is the trigger-point window.
                Settings.Default.PRINTER_CHECK_FLAG = false;
                Settings.Default.STORAGE_CHECK_FLAG = false;
                Settings.Default.MEMORY_CHECK_FLAG = true;
                Settings.Default.MEMORY_THINNING_VALUE = 1;
                Settings.Default.MEMORY_ONLYBLOCK_FLAG = false;
                Settings.Default.MEMORY_TRIGGER_POINT_CRITERIA_FLAG = true;
                // Percentage to fraction: 100 becomes 1.0.
                Settings.Default.MEMORY_TRIGGER_POINT_CRITERIA_VALUE = triggerPointCriteriaValue / 100d;
                Settings.Default.HEADER_OUTPUT_FLAG = HeaderInfo;
                Settings.Default.OUTPUT_DATA_MAXSIZE = (int)MaxDataParFile;
                Settings.Default.LIST_SEPARATOR = (int)ListSeparator;
                Settings.Default.DECIMAL_SYMBOL = (int)DecimalSymbol;
                // The converter reads record status from CsvConverterWrapper's static fields, so
                // they are filled before ExeFileConvert; the pre-trigger percentage is turned into
                // a fraction the same way.
                CsvConverterWrapper.MemoryRemordStatus.intRecordActive = MainViewModel.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive;
                CsvConverterWrapper.MemoryRemordStatus.dbPreTriggerPosition = MainViewModel.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.PreTriggerPosition / 100d;
                Settings.Default.SAVE_FOLDER_PATH = Constant.CsvFolder;
                // The CSV root folder has to exist before the conversion writes into it.
                await CreateCsvFolder();
                // Cleared so that a failure before the converter returns is logged instead of
                // keeping the previous run's success.
                result = false;
                try
                {
                    Sequence = CsvOutput.SequenceEnum.Proc_CsvOutput;
                    // Opens the recorded data folder by name inside RecordFolder; a missing folder
                    // throws and lands in the catch below.
                    var selectedFolder = await MainViewModel.RecordFolder.GetFolderAsync(recordFolderName);
                    (result, errorText, systemErrorText) = await CsvConverterWrapper.ExeFileConvert(selectedFolder, pbvvViewData, cToken);
                }
                catch (Exception e)
                {
                    result = false;
                    systemErrorText = e.Message + Environment.NewLine + e.StackTrace;
                }
            }
            catch (Exception e)
            {
                result = false;
                systemErrorText = e.Message + Environment.NewLine + e.StackTrace;
            }
            finally
            {
                // Runs on success, failure and exception alike: the stage moves to Result, a
                // failure is logged, then CsvCount is incremented and DuringOutpu cleared.
                Sequence = CsvOutput.SequenceEnum.Result;
                if (!result)
                {
                    await OutputErrorLog(errorText, systemErrorText);
                }
                // Waits 300 ms before the count changes; the other Execute methods do not wait
                // here.
                await Task.Delay(300);
                MainViewModel.CsvFileManage.CsvCount++;
                DuringOutpu = false;
            }
        }
        /// <summary>
        /// Converts the folder named by MainViewModel.RecDataSelectedFolderName using
        /// MainControl.RA3100ForSaisei, with the range taken from OutputRange through
        /// UpdateStartEndPoint. Naming follows AutoNaming, and onlyBlockIndex is passed on as the
        /// memory block number used when AllMemoryBlocks is false.
        /// </summary>
        public async Task ExecuteForSaisei(int onlyBlockIndex, CancellationToken cToken, ProgressBarValView pbvvViewData)
        {
            try
            {
                DuringOutpu = true;
                MainViewModel.CsvFileManage.CsvListUpdateFlag = true;
                if (AutoNaming)
                {
                    Sequence = CsvOutput.SequenceEnum.AutoNaming;
                    var availableFolderName = await GetAvailableFolderName(MainViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.DateTime);
                    Settings.Default.FOLDER_NAME = availableFolderName;
                }
                else
                {
                    Settings.Default.FOLDER_NAME = ManualFolderName;
                }
                // Cancelling after naming returns without converting, but finally still runs, so
                // the stage still ends at Result and CsvCount is still incremented.
                if (cToken.IsCancellationRequested)
                {
                    return;
                }
                Sequence = CsvOutput.SequenceEnum.PreSetting;
                // Writes the six start and end settings before Execute copies the rest of the
                // settings and starts the converter.
                UpdateStartEndPoint();
                await Execute(onlyBlockIndex, cToken, pbvvViewData);
            }
            catch (Exception e)
            {
                result = false;
                systemErrorText = e.Message + Environment.NewLine + e.StackTrace;
            }
            finally
            {
                Sequence = CsvOutput.SequenceEnum.Result;
                if (!result)
                {
                    await OutputErrorLog(errorText, systemErrorText);
                }
                MainViewModel.CsvFileManage.CsvCount++;
                DuringOutpu = false;
            }
        }
        /// <summary>
        /// Remote-command form of ExecuteForSaisei: explicit start and end points can replace the
        /// OutputRange calculation, and with manual naming any existing item of the same name under
        /// Constant.CsvFolder is deleted first so the export replaces it.
        /// </summary>
        public async Task ExecuteForCommand(int onlyBlockIndex, CancellationToken cToken, ProgressBarValView pbvvViewData, bool pointSpesified, long startPoint, long endPoint)
        {
            bool overwrite = false;
            try
            {
                DuringOutpu = true;
                MainViewModel.CsvFileManage.CsvListUpdateFlag = true;
                if (AutoNaming)
                {
                    Sequence = CsvOutput.SequenceEnum.AutoNaming;
                    var availableFolderName = await GetAvailableFolderName(MainViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.DateTime);
                    Settings.Default.FOLDER_NAME = availableFolderName;
                }
                else
                {
                    Settings.Default.FOLDER_NAME = ManualFolderName;
                    // Looks only under Constant.CsvFolder, and any failure, including a missing
                    // folder, is swallowed so the export still goes ahead.
                    try
                    {
                        var folder = await StorageFolder.GetFolderFromPathAsync(Constant.CsvFolder);
                        IReadOnlyList<StorageFolder> folders;
                        folders = await folder.GetFoldersAsync();
                        foreach (StorageFolder f in folders)
                        {
                            if (f.Name == ManualFolderName)
                            {
                                await f.DeleteAsync();
                                // Marks a replacement, so finally does not count the folder as a
                                // new one.
                                overwrite = true;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                if (cToken.IsCancellationRequested)
                {
                    return;
                }
                Sequence = CsvOutput.SequenceEnum.PreSetting;
                // Explicit points are written for all three record types alike; Execute then
                // enables only the one matching SelectedRecordType.
                if (pointSpesified)
                {
                    Settings.Default.PRINTER_START_POINT = startPoint;
                    Settings.Default.PRINTER_END_POINT = endPoint;
                    Settings.Default.STORAGE_START_POINT = startPoint;
                    Settings.Default.STORAGE_END_POINT = endPoint;
                    Settings.Default.MEMORY_START_POINT = startPoint;
                    Settings.Default.MEMORY_END_POINT = endPoint;
                }
                else
                {
                    UpdateStartEndPoint();
                }
                await Execute(onlyBlockIndex, cToken, pbvvViewData);
            }
            catch (Exception e)
            {
                result = false;
                systemErrorText = e.Message + Environment.NewLine + e.StackTrace;
            }
            finally
            {
                Sequence = CsvOutput.SequenceEnum.Result;
                if (!result)
                {
                    await OutputErrorLog(errorText, systemErrorText);
                }
                // A replaced folder leaves the number of CSV folders unchanged.
                if (!overwrite)
                {
                    MainViewModel.CsvFileManage.CsvCount++;
                }
                DuringOutpu = false;
            }
        }

        /// <summary>
        /// Shared tail of ExecuteForSaisei and ExecuteForCommand: copies the settings and the
        /// RA3100ForSaisei record status into Settings.Default and CsvConverterWrapper, ensures the
        /// CSV folder exists and runs ExeFileConvert on the selected record folder. DuringOutpu,
        /// the Result stage and logging are left to the caller's finally, and the start and end
        /// points must already be set.
        /// </summary>
        private async Task Execute(int onlyBlockIndex, CancellationToken cToken, ProgressBarValView pbvvViewData)
        {
            // Only the check flag matching SelectedRecordType is true; the same thinning value is
            // copied for all three record types.
            Settings.Default.PRINTER_CHECK_FLAG = MainViewModel.SelectedRecordType == MainPageViewModel.RecordType.Printer;
            Settings.Default.PRINTER_THINNING_VALUE = ThinningValue;

            Settings.Default.STORAGE_CHECK_FLAG = MainViewModel.SelectedRecordType == MainPageViewModel.RecordType.SSD;
            Settings.Default.STORAGE_THINNING_VALUE = ThinningValue;

            Settings.Default.MEMORY_CHECK_FLAG = MainViewModel.SelectedRecordType == MainPageViewModel.RecordType.Memory;
            Settings.Default.MEMORY_THINNING_VALUE = ThinningValue;
            // When AllMemoryBlocks is true the only-block flag is false; onlyBlockIndex names the
            // block when the flag is set.
            Settings.Default.MEMORY_ONLYBLOCK_FLAG = !AllMemoryBlocks;
            Settings.Default.MEMORY_ONLYBLOCK_NUMBER_VALUE = onlyBlockIndex;
            // The trigger window is enabled only for TriggerPointCriteria, but the percentage is
            // always copied as a fraction (100 gives 1.0).
            Settings.Default.MEMORY_TRIGGER_POINT_CRITERIA_FLAG = OutputRange == OutputRangeEnum.TriggerPointCriteria;
            Settings.Default.MEMORY_TRIGGER_POINT_CRITERIA_VALUE = TriggerPointCriteriaValue / 100d;
            Settings.Default.HEADER_OUTPUT_FLAG = HeaderInfo;
            Settings.Default.OUTPUT_DATA_MAXSIZE = (int)MaxDataParFile;
            Settings.Default.LIST_SEPARATOR = (int)ListSeparator;
            Settings.Default.DECIMAL_SYMBOL = (int)DecimalSymbol;
            Settings.Default.EXTERNAL_SAMPLING_TYPE = (int)XAxisType;
            Settings.Default.EXTERNAL_SAMPLING_DELTA = DeltaX;
            Settings.Default.EXTERNAL_SAMPLING_UNIT = XAxisUnit;
            // Only the selected record type's status is copied: printer and storage get the active
            // flag, one-sample size, file count and file size, while memory gets the active flag
            // and the pre-trigger fraction.
            switch (MainViewModel.SelectedRecordType)
            {
                case MainPageViewModel.RecordType.Printer:
                    CsvConverterWrapper.PrinterRemordStatus.intRecordActive = MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter.RecordActive;
                    CsvConverterWrapper.PrinterRemordStatus.intOneSampleSize = MainViewModel.MainControl.RA3100ForSaisei.RA3100Status.PrinterRecordStatus.OneSampleDataSize;
                    CsvConverterWrapper.PrinterRemordStatus.intFileNum = MainViewModel.MainControl.RA3100ForSaisei.RA3100Status.PrinterRecordStatus.RecordFileTotalNum;
                    CsvConverterWrapper.PrinterRemordStatus.intMaxFileSize = MainViewModel.MainControl.RA3100ForSaisei.RA3100Status.PrinterRecordStatus.RecordFileSize;
                    break;
                case MainPageViewModel.RecordType.SSD:
                    CsvConverterWrapper.SSDRemordStatus.intRecordActive = MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter.RecordActive;
                    CsvConverterWrapper.SSDRemordStatus.intOneSampleSize = MainViewModel.MainControl.RA3100ForSaisei.RA3100Status.SSDRecordStatus.OneSampleDataSize;
                    CsvConverterWrapper.SSDRemordStatus.intFileNum = MainViewModel.MainControl.RA3100ForSaisei.RA3100Status.SSDRecordStatus.RecordFileTotalNum;
                    CsvConverterWrapper.SSDRemordStatus.intMaxFileSize = MainViewModel.MainControl.RA3100ForSaisei.RA3100Status.SSDRecordStatus.RecordFileSize;
                    break;
                case MainPageViewModel.RecordType.Memory:
                    CsvConverterWrapper.MemoryRemordStatus.intRecordActive = MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.RecordActive;
                    CsvConverterWrapper.MemoryRemordStatus.dbPreTriggerPosition = MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.PreTriggerPosition / 100d;
                    break;
            }
            // Outside standalone mode the path is the CSV folder inside DataFolder, the same place
            // CreateCsvFolder prepares in that mode.
            Settings.Default.SAVE_FOLDER_PATH = App.UIFMode.Mode == UIFMode.mode.Standalone ? (Constant.CsvFolder) : (MainViewModel.DataFolder.Path + "\\" + Constant.CsvFolderName);
            await CreateCsvFolder();
            // Reset so that an early cancellation or an exception leaves result false for the
            // caller's finally.
            result = false;
            try
            {
                // A cancellation here returns with result still false.
                if (cToken.IsCancellationRequested)
                {
                    return;
                }
                Sequence = CsvOutput.SequenceEnum.Proc_CsvOutput;
                var selectedFolder = await MainViewModel.RecordFolder.GetFolderAsync(MainViewModel.RecDataSelectedFolderName);
                (result, errorText, systemErrorText) = await CsvConverterWrapper.ExeFileConvert(selectedFolder, pbvvViewData, cToken);
            }
            catch (Exception e)
            {
                result = false;
                systemErrorText = e.Message + Environment.NewLine + e.StackTrace;
            }

        }

        /// <summary>
        /// Statistical export: the folder name goes straight to CsvFile.Execute_Statistical instead
        /// of through Settings.Default, and no range or format settings are copied here. Naming
        /// follows AutoNamingForStatistical, and the auto-name carries the statistical ID only
        /// while Function is Statistical.
        /// </summary>
        public async Task ExecuteForStatistical(CancellationToken cToken, ProgressBarValView pbvvViewData)
        {
            try
            {
                DuringOutpu = true;
                MainViewModel.CsvFileManage.CsvListUpdateFlag = true;
                string folderName = string.Empty;
                if (AutoNamingForStatistical)
                {
                    Sequence = CsvOutput.SequenceEnum.AutoNaming;
                    folderName = await GetAvailableFolderName(MainViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.DateTime);
                }
                else
                {
                    folderName = ManualFolderName;
                }
                // A cancellation returns before any folder is created, and finally still counts
                // and logs.
                if (cToken.IsCancellationRequested)
                {
                    return;
                }
                Sequence = CsvOutput.SequenceEnum.PreSetting;
                await CreateCsvFolder();
                result = false;
                try
                {
                    if (cToken.IsCancellationRequested)
                    {
                        return;
                    }
                    // Proc_CsvOutput_Ring marks the statistical and FFT paths; the converter paths
                    // use Proc_CsvOutput.
                    Sequence = CsvOutput.SequenceEnum.Proc_CsvOutput_Ring;
                    (result, errorText, systemErrorText) = await CsvFile.Execute_Statistical(folderName, cToken, pbvvViewData);
                }
                catch (Exception e)
                {
                    result = false;
                    systemErrorText = e.Message + Environment.NewLine + e.StackTrace;
                }
            }
            catch (Exception e)
            {
                result = false;
                systemErrorText = e.Message + Environment.NewLine + e.StackTrace;
            }
            finally
            {
                Sequence = CsvOutput.SequenceEnum.Result;
                if (!result)
                {
                    await OutputErrorLog(errorText, systemErrorText);
                }
                MainViewModel.CsvFileManage.CsvCount++;
                DuringOutpu = false;
            }
        }

        /// <summary>
        /// FFT export, built like ExecuteForStatistical but following AutoNaming and calling
        /// CsvFile.Execute_Fft; the auto-name carries Constant.ID_FFT only while Function is Fft.
        /// </summary>
        public async Task ExecuteForFft(CancellationToken cToken, ProgressBarValView pbvvViewData)
        {
            try
            {
                DuringOutpu = true;
                MainViewModel.CsvFileManage.CsvListUpdateFlag = true;
                string folderName = string.Empty;
                if (AutoNaming)
                {
                    Sequence = CsvOutput.SequenceEnum.AutoNaming;
                    folderName = await GetAvailableFolderName(MainViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.DateTime);
                }
                else
                {
                    folderName = ManualFolderName;
                }
                if (cToken.IsCancellationRequested)
                {
                    return;
                }
                Sequence = CsvOutput.SequenceEnum.PreSetting;
                await CreateCsvFolder();
                result = false;
                try
                {
                    if (cToken.IsCancellationRequested)
                    {
                        return;
                    }
                    Sequence = CsvOutput.SequenceEnum.Proc_CsvOutput_Ring;
                    (result, errorText, systemErrorText) = await CsvFile.Execute_Fft(folderName, cToken, pbvvViewData);
                }
                catch (Exception e)
                {
                    result = false;
                    systemErrorText = e.Message + Environment.NewLine + e.StackTrace;
                }
            }
            catch (Exception e)
            {
                result = false;
                systemErrorText = e.Message + Environment.NewLine + e.StackTrace;
            }
            finally
            {
                Sequence = CsvOutput.SequenceEnum.Result;
                if (!result)
                {
                    await OutputErrorLog(errorText, systemErrorText);
                }
                MainViewModel.CsvFileManage.CsvCount++;
                DuringOutpu = false;
            }
        }

        /// <summary>
        /// Turns OutputRange into a 1-based inclusive pair of start and end sample points and
        /// writes the same pair into the printer, storage and memory settings, which the converter
        /// and the free-space checks read. Example: cursors at SamplePos 200 and 50 give start 51
        /// and end 201, whichever cursor is A.
        /// </summary>
        private void UpdateStartEndPoint()
        {
            // Both default to 1, and that is what remains for a memory record when
            // MemoryBlockViewNo is 0.
            long start = 1;
            long end = 1;
            switch (OutputRange)
            {
                case OutputRangeEnum.BetweenCursors:
                    // SamplePos is 0-based, hence the +1; Min and Max make the cursor order
                    // irrelevant.
                    start = Math.Min(MainViewModel.YtCursorManagerReplay.CursorA.SamplePos + 1, MainViewModel.YtCursorManagerReplay.CursorB.SamplePos + 1);
                    end = Math.Max(MainViewModel.YtCursorManagerReplay.CursorA.SamplePos + 1, MainViewModel.YtCursorManagerReplay.CursorB.SamplePos + 1);
                    break;
                case OutputRangeEnum.Whole:
                    start = 1;
                    switch (MainViewModel.SelectedRecordType)
                    {

                        //プリンタ波の場合、最大値
                        case MainPageViewModel.RecordType.Printer:
                            end = MainViewModel.MainControl.RA3100ForSaisei.PrinterSampleCount;
                            break;
                        //ストレージ波の場合、最大値
                        case MainPageViewModel.RecordType.SSD:
                            end = MainViewModel.MainControl.RA3100ForSaisei.StorageSampleCount;
                            break;
                        //メモリ記録波の場合、ブロック単位
                        case MainPageViewModel.RecordType.Memory:
                            // MemoryBlockViewNo is 1-based, so view n reads block index n-1; 0
                            // leaves end at 1.
                            if (MainViewModel.MemoryBlockViewNo > 0)
                            {
                                end = MainViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.MemoryRecordBlocks[MainViewModel.MemoryBlockViewNo - 1].RecordDataSampleNum;
                            }
                            break;
                    }
                    break;
                // The percentage becomes a fraction and the thinning value is passed so the start
                // lines up with the thinned samples.
                case OutputRangeEnum.TriggerPointCriteria:
                    (start, end) = GetStartEndPoint_Memory_TriggerPointCriteria(MainViewModel.MainControl.RA3100ForSaisei, TriggerPointCriteriaValue / 100d, ThinningValue);
                    break;
            }
            Settings.Default.PRINTER_START_POINT = start;
            Settings.Default.PRINTER_END_POINT = end;
            Settings.Default.STORAGE_START_POINT = start;
            Settings.Default.STORAGE_END_POINT = end;
            Settings.Default.MEMORY_START_POINT = start;
            Settings.Default.MEMORY_END_POINT = end;

        }

        /// <summary>
        /// Computes a window around the trigger point of one memory block. The trigger is the
        /// 1-based sample at PreTriggerPosition percent of the block; start reaches back and end
        /// forward by the given fraction of each span, and start is then moved so its distance to
        /// the trigger is a multiple of thinning. Example: size 1000, PreTriggerPosition 50,
        /// fraction 0.5, thinning 3 gives trigger 501, start 251 moved to 252, end 750; fraction
        /// 1.0 with thinning 1 gives 1 to 1000.
        /// </summary>
        private (long, long) GetStartEndPoint_Memory_TriggerPointCriteria(RA3100Structure ra3100, double triggerPointCriteriaValue, long thinning)
        {
            long size = ra3100.RA3100RecordParameter.MemRecordParameter.GetBlockSampleSize();
            // Ceiling then +1 makes the point 1-based: 999 * 50 / 100 = 499.5 rounds up to 500,
            // giving 501.
            long trgPoint = (long)Math.Ceiling((size - 1) * ra3100.RA3100RecordParameter.MemRecordParameter.PreTriggerPosition / 100d) + 1;
            long start = (long)Math.Truncate((trgPoint - trgPoint * triggerPointCriteriaValue) + 1);
            // Integer division drops the remainder of the distance, pulling start toward the
            // trigger: distance 250 with thinning 3 becomes 249, so start becomes 252.
            start = (trgPoint) - ((trgPoint - start) / thinning * thinning); //start点を計算するときに間引き設定も反映する
            // Truncation rounds down; with fraction 1.0 end equals the block size exactly.
            long end = (long)Math.Truncate((trgPoint + (size - trgPoint) * triggerPointCriteriaValue));
            return (start, end);
        }
        /// <summary>
        /// Creates the CSV root folder when it is missing: at the root of the D: drive in
        /// standalone mode, otherwise inside DataFolder. An existing folder is left as it is, and
        /// other errors propagate to the caller's catch.
        /// </summary>
        private async Task CreateCsvFolder()
        {
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                var root = await StorageFolder.GetFolderFromPathAsync("D:\\");
                if (await root.TryGetItemAsync(Constant.CsvFolderName) == null)
                {
                    root = await StorageFolder.GetFolderFromPathAsync("D:\\");
                    await root.CreateFolderAsync(Constant.CsvFolderName);
                }
            }
            else
            {
                if (await MainViewModel.DataFolder.TryGetItemAsync(Constant.CsvFolderName) == null)
                {
                    var root = MainViewModel.DataFolder;
                    await root.CreateFolderAsync(Constant.CsvFolderName);
                }
            }
        }
        /// <summary>
        /// Joins the converter error text and the exception text with a line break only when both
        /// are present, then hands the result to UIErrorFile.OutputText; with both empty, an empty
        /// string is passed.
        /// </summary>
        private async Task OutputErrorLog(string errorText, string systemErrorText)
        {
            string strLog = string.Empty;
            strLog += errorText;
            if (strLog != string.Empty && systemErrorText != string.Empty)
            {
                strLog += Environment.NewLine;
            }
            strLog += systemErrorText;
            await UIErrorFile.OutputText(strLog);
        }
        /// <summary>
        /// Builds the next free folder name from a time stamp: slashes and colons are removed and
        /// spaces become hyphens, so YYYY/MM/DD hh:mm:ss becomes YYYYMMDD-hhmmss. Then -NNNN and
        /// the Function's ID are appended, where NNNN is the first number counting up from 0000
        /// that no matching folder already ends with.
        /// </summary>
        private async Task<string> GetAvailableFolderName(string StartDateTime)
        {
            string ret = StartDateTime.Replace("/", "").Replace(":", "").Replace(" ", "-");
            string type3Char = string.Empty;
            switch (Function)
            {
                case FunctionEnum.Statistical:
                    type3Char = Constant.ID_Statistical;
                    break;
                case FunctionEnum.Fft:
                    type3Char = Constant.ID_FFT;
                    break;
            }
            List<StorageFolder> lstStorageFolder;
            try
            {
                // Reads the same CSV root the export writes to; if it cannot be read, the list
                // stays empty and the number becomes 0000.
                var folder = (await StorageFolder.GetFolderFromPathAsync(App.UIFMode.Mode == UIFMode.mode.Standalone ? Constant.CsvFolder : MainViewModel.DataFolder.Path + "\\" + Constant.CsvFolderName + "\\"));
                IReadOnlyList<StorageFolder> folders = await folder.GetFoldersAsync();
                // Plain CSV folders are matched by a length of 20, a 15-character stamp plus
                // -NNNN, while statistical and FFT folders are matched by ending with their ID.
                lstStorageFolder = folders.ToList().FindAll(
                    (StorageFolder x) =>
                        (x.Name.StartsWith(ret))
                        && (string.IsNullOrEmpty(type3Char) ? x.Name.Length == 20 : x.Name.EndsWith(type3Char)));
            }
            catch
            {
                lstStorageFolder = new List<StorageFolder>();
            }

            // Example: folders ending -0000 and -0001 exist; pass one matches 0000 and raises the
            // number to 1, pass two matches 0001 and raises it to 2, pass three finds none, so
            // -0002 is used. A gap is filled first: with only -0001 present, -0000 is returned.
            int suffix = 0;
            bool outOfLoop;
            do
            {
                outOfLoop = false;
                foreach (StorageFolder sf in lstStorageFolder)
                {
                    if (sf.Name.EndsWith(suffix.ToString("D4") + type3Char))
                    {
                        outOfLoop = true;
                        suffix++;
                        lstStorageFolder.Remove(sf);
                        break;
                    }
                }
            } while (outOfLoop);

            ret += "-" + suffix.ToString("D4") + type3Char;
            return ret;
        }
        /// <summary>
        /// True when an item of that name exists in the CSV root; TryGetItemAsync also matches
        /// files, and an unreadable root gives false instead of an exception.
        /// </summary>
        public async Task<bool> ExistSameFolder(string folderName)
        {
            try
            {
                var folder = await StorageFolder.GetFolderFromPathAsync(App.UIFMode.Mode == UIFMode.mode.Standalone ? Constant.CsvFolder : MainViewModel.DataFolder.Path + "\\" + Constant.CsvFolderName + "\\");

                return (await folder.TryGetItemAsync(folderName)) is not null;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Free-space check for the remote-command export: explicit points are used as given,
        /// otherwise UpdateStartEndPoint writes them into Settings.Default, overwriting the six
        /// values, and they are read back for the selected record type. The estimate is multiplied
        /// by the block count when AllMemoryBlocks is set and compared with the live device's
        /// SSDRemaining in every mode.
        /// </summary>
        public bool Check_RemainingCapacitySSDForCommand(bool pointSpesified, long startPoint, long endPoint)
        {
            var saiseiDataType = Omniace.ViewModels.MainPageViewModel.DataType.Normal;
            long count = 1;
            if (!pointSpesified)
            {
                UpdateStartEndPoint();
            }
            switch (MainViewModel.SelectedRecordType)
            {
                case MainPageViewModel.RecordType.Memory:
                    saiseiDataType = Omniace.ViewModels.MainPageViewModel.DataType.Normal;
                    if (!pointSpesified)
                    {
                        startPoint = Settings.Default.MEMORY_START_POINT;
                        endPoint = Settings.Default.MEMORY_END_POINT;
                    }
                    if(AllMemoryBlocks)
                    {
                        count = MainViewModel.MainControl.RA3100ForSaisei.MemoryBlockCount;
                    }
                    break;
                case MainPageViewModel.RecordType.Printer:
                    saiseiDataType = Omniace.ViewModels.MainPageViewModel.DataType.PP;
                    if (!pointSpesified)
                    {
                        startPoint = Settings.Default.PRINTER_START_POINT;
                        endPoint = Settings.Default.PRINTER_END_POINT;
                    }
                    break;
                case MainPageViewModel.RecordType.SSD:
                    // Storage records may hold PP data, which CaluculationFileSize sizes with the
                    // wider per-channel figures.
                    saiseiDataType = MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter.DataType == RA3100RecordParameter.SampleDataType.PP ? Omniace.ViewModels.MainPageViewModel.DataType.PP : Omniace.ViewModels.MainPageViewModel.DataType.Normal;
                    if (!pointSpesified)
                    {
                        startPoint = Settings.Default.STORAGE_START_POINT;
                        endPoint = Settings.Default.STORAGE_END_POINT;
                    }
                    break;
            }

            // Header size depends on the inserted channels and row size on the active channels,
            // counted separately for the RA30-105.
            int insertChsCount = 0;
            int activeChsCount_excluding105 = 0;
            int activeChsCount_105 = 0;

            //検索
            (insertChsCount, activeChsCount_excluding105, activeChsCount_105) = GetChannelCount(MainViewModel.MainControl.RA3100ForSaisei);

            //サイズを計算して、そのサイズが開始点から終了点
            return MainViewModel.MainControl.RA3100.RA3100Status.SSDRemaining > CaluculationFileSize(false, saiseiDataType, ThinningValue, startPoint, endPoint, insertChsCount, activeChsCount_excluding105, activeChsCount_105) * count;
        }

        /// <summary>
        /// Same estimate as the command variant, with points always taken from OutputRange;
        /// standalone mode compares with the device's SSDRemaining, other modes with the free space
        /// of the drive holding DataFolder.
        /// </summary>
        public async Task<bool> Check_RemainingCapacitySSD()
        {
            var saiseiDataType = Omniace.ViewModels.MainPageViewModel.DataType.Normal;
            long startPoint = 0;
            long endPoint = 0;
            long count = 1;
            UpdateStartEndPoint();
            switch (MainViewModel.SelectedRecordType)
            {
                case MainPageViewModel.RecordType.Memory:
                    saiseiDataType = Omniace.ViewModels.MainPageViewModel.DataType.Normal;
                    startPoint = Settings.Default.MEMORY_START_POINT;
                    endPoint = Settings.Default.MEMORY_END_POINT;
                    if (AllMemoryBlocks)
                    {
                        count = MainViewModel.MainControl.RA3100ForSaisei.MemoryBlockCount;
                    }
                    break;
                case MainPageViewModel.RecordType.Printer:
                    saiseiDataType = Omniace.ViewModels.MainPageViewModel.DataType.PP;
                    startPoint = Settings.Default.PRINTER_START_POINT;
                    endPoint = Settings.Default.PRINTER_END_POINT;
                    break;
                case MainPageViewModel.RecordType.SSD:
                    saiseiDataType = MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter.DataType == RA3100RecordParameter.SampleDataType.PP ? Omniace.ViewModels.MainPageViewModel.DataType.PP : Omniace.ViewModels.MainPageViewModel.DataType.Normal;
                    startPoint = Settings.Default.STORAGE_START_POINT;
                    endPoint = Settings.Default.STORAGE_END_POINT;
                    break;
            }

            int insertChsCount = 0;
            int activeChsCount_excluding105 = 0;
            int activeChsCount_105 = 0;

            //検索
            (insertChsCount, activeChsCount_excluding105, activeChsCount_105) = GetChannelCount(MainViewModel.MainControl.RA3100ForSaisei);

            //サイズを計算して、そのサイズが開始点から終了点

            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                return MainViewModel.MainControl.RA3100.RA3100Status.SSDRemaining > CaluculationFileSize(false, saiseiDataType, ThinningValue, startPoint, endPoint, insertChsCount, activeChsCount_excluding105, activeChsCount_105) * count;
            }
            else
            {
                // System.FreeSpace is the Windows property for free bytes on the volume, and its
                // boxed value is unboxed as ulong below.
                var dict = await MainViewModel.DataFolder.Properties.RetrievePropertiesAsync(new[] { "System.FreeSpace" }); //空きを確認
                return (ulong)dict["System.FreeSpace"] > CaluculationFileSize(false, saiseiDataType, ThinningValue, startPoint, endPoint, insertChsCount, activeChsCount_excluding105, activeChsCount_105) * count;
            }
        }

        /// <summary>
        /// Estimated size of the CSV output that ExecuteForAfterRecord produces for the live
        /// recording. It is 0 when the record mode includes the Interval or Window preset, the
        /// memory record is inactive or its CSV output is off; otherwise it sizes the trigger-point
        /// window from the CsvOutputRange percentage with thinning 1 and multiplies by BlockNum.
        /// </summary>
        public double GetCsvFileSizeForAfterRecord()
        {
            if (MainViewModel.MainControl.RA3100.RA3100RecordParameter.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Interval)
                || MainViewModel.MainControl.RA3100.RA3100RecordParameter.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window)
                || MainViewModel.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive == 0
                || !MainViewModel.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.CsvOutput)
            {
                return 0;
            }
            long startPoint = 0;
            long endPoint = 0;
            (startPoint, endPoint) = GetStartEndPoint_Memory_TriggerPointCriteria(MainViewModel.MainControl.RA3100, MainViewModel.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.CsvOutputRange / 100d, 1);

            int insertChsCount = 0;
            int activeChsCount_excluding105 = 0;
            int activeChsCount_105 = 0;
            (insertChsCount, activeChsCount_excluding105, activeChsCount_105) = GetChannelCount(MainViewModel.MainControl.RA3100);

            // isAfterRecord true skips the thinning division, and Normal data is assumed.
            return CaluculationFileSize(true, Omniace.ViewModels.MainPageViewModel.DataType.Normal, 1, startPoint, endPoint, insertChsCount, activeChsCount_excluding105, activeChsCount_105) * MainViewModel.MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.BlockNum;
        }

        /// <summary>
        /// Statistical output is sized by the fixed Constant.StatisticalCsvFileSize, compared with
        /// SSDRemaining in standalone mode or with the DataFolder drive's free space otherwise.
        /// </summary>
        public async Task<bool> Check_RemainingCapacitySSD_Statistical()
        {

            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                return (ulong)MainViewModel.MainControl.RA3100.RA3100Status.SSDRemaining > Constant.StatisticalCsvFileSize;
            }
            else
            {
                var dict = await MainViewModel.DataFolder.Properties.RetrievePropertiesAsync(new[] { "System.FreeSpace" }); //空きを確認
                return (ulong)dict["System.FreeSpace"] > Constant.StatisticalCsvFileSize;
            }
        }

        /// <summary>
        /// Estimates 25 * SamplingPoints * 1.5 rounded up, so 1000 points give 37500, compared with
        /// the same free-space source as the other checks.
        /// </summary>
        public async Task<bool> Check_RemainingCapacitySSD_Fft()
        {
            ulong estimatedFileSize = (ulong)(Math.Ceiling(25 * MainViewModel.FFT.FftSetting1Saisei.SamplingPoints * 1.5));

            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                return (ulong)MainViewModel.MainControl.RA3100.RA3100Status.SSDRemaining > estimatedFileSize;
            }
            else
            {

                var dict = await MainViewModel.DataFolder.Properties.RetrievePropertiesAsync(new[] { "System.FreeSpace" }); //空きを確認
                return (ulong)dict["System.FreeSpace"] > estimatedFileSize;
            }
        }

        /// <summary>
        /// Estimates the CSV size as header bytes per file plus channel header bytes per file plus
        /// bytes per row times rows; files are rows divided by MaxDataParFile, rounded up. Example:
        /// points 1 to 120000, thinning 1, 60000 per file, header on, 4 inserted and 4 active
        /// non-105 channels, Normal: 2 files, headers (395+320+1400)*2 = 4230, channel headers
        /// (69+812)*2 = 1762, rows (8+56)*120000 = 7680000, total 7685992.
        /// </summary>
        private double CaluculationFileSize(bool isAfterRecord, Omniace.ViewModels.MainPageViewModel.DataType dataType, long thinning, long startPoint, long endPoint, int insertChsCount, int activeChsCount_Excluding105, int activeChsCount_105)
        {
            var ra3100 = isAfterRecord ? MainViewModel.MainControl.RA3100 : MainViewModel.MainControl.RA3100ForSaisei;
            // Rows are the inclusive point count, divided by thinning in integer arithmetic unless
            // isAfterRecord: 1000 points with thinning 3 give 333 rows.
            long size = isAfterRecord ? (endPoint - startPoint + 1) : ((endPoint - startPoint + 1) / thinning);
            double numOfFile = Math.Ceiling((double)size / (double)MaxDataParFile);
            double headerByte = 0, headerPPByte = 0, dataByte = 0;
            if (HeaderInfo)
            {
                // Each inserted channel costs 350 bytes, and each of the 36 minus the inserted
                // count costs 10.
                headerByte = 395 + (10 * (36 - insertChsCount)) + 350 * insertChsCount;
                headerByte *= numOfFile;
            }

            if (dataType == Omniace.ViewModels.MainPageViewModel.DataType.PP)
            {
                headerPPByte = 69 + (activeChsCount_Excluding105 + activeChsCount_105) * 414;
            }
            else
            {
                headerPPByte = 69 + (activeChsCount_Excluding105 + activeChsCount_105) * 203;
            }
            headerPPByte *= numOfFile;

            if (dataType == Omniace.ViewModels.MainPageViewModel.DataType.PP)
            {
                // Row width is the digit count of endPoint * 500 for the first column plus 28, or
                // 32 for RA30-105 channels, per active channel for PP data, and half those figures
                // for Normal.
                dataByte = (endPoint * 500d).ToString().Length + (activeChsCount_Excluding105 * 28) + (activeChsCount_105 * 32);
            }
            else
            {
                dataByte = (endPoint * 500d).ToString().Length + (activeChsCount_Excluding105 * 14) + (activeChsCount_105 * 16);
            }
            dataByte *= size;
            return  (headerByte + headerPPByte + dataByte);
        }


        /// <summary>
        /// Counts inserted channels, where an RA30-112 module (no channels, one settings column)
        /// adds one, and counts active channels split between the RA30-105 and all other modules.
        /// Empty slots and the RA30-112 add no active channels.
        /// </summary>
        private (int, int, int) GetChannelCount(RA3100Structure ra3100)
        {
            // Counts are summed over every slot of the model passed in, so the caller decides
            // whether the live or the replay device is sized.
            int insertChsCount = 0;
            int activeChsCount_excluding105 = 0;
            int activeChsCount_105 = 0;

            foreach (Slot slot in ra3100.Slot)
            {
                insertChsCount += slot.Module.ChannelNum;
                if (slot.Module.Type == (int)Constant.ModuleType.RA30_112) { insertChsCount++; }

                switch (slot.Module.Type)
                {
                    case (int)Constant.ModuleType.None:
                    case (int)Constant.ModuleType.RA30_112:
                        break;
                    case (int)Constant.ModuleType.RA30_105:
                        foreach (Channel channel in slot.Module.Channels)
                        {
                            if (channel.Active) { activeChsCount_105++; }
                        }
                        break;
                    default:
                        foreach (Channel channel in slot.Module.Channels)
                        {
                            if (channel.Active) { activeChsCount_excluding105++; }
                        }
                        break;
                }
            }
            return (insertChsCount, activeChsCount_excluding105, activeChsCount_105);
        }

        /// <summary>
        /// Validates the comma-split fields of the format-setting command without changing
        /// anything, in this order: header 0-1, rows per file 0-1, separator 0-3, decimal symbol
        /// 0-1, x-axis type 0-1, delta x from 1e-12 to Constant.GainOffsetMaxValue, unit text.
        /// Missing trailing fields end the check with ACK and an empty field is skipped; a failure
        /// returns NAK with RangeOver and the bad field's index, success returns index 0.
        /// </summary>
        public static (bool, ComRACentral.UICommandMode, ComRACentral.UICommandErr, string, int) UICommandFormatSettingCheck(string[] paramArray, Omniace.ViewModels.MainPageViewModel viewModel)
        {
            int arrayNo;
            //チェック
            int outputVal = 0;
            double outputDoubleVal = 0;

            arrayNo = 0;
            // Every field follows the same pattern: stop with ACK when the array is too short,
            // skip when empty, otherwise parse and check the range.
            if (paramArray.Length <= arrayNo)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, string.Empty, 0);
            }
            if (paramArray[arrayNo] != string.Empty)
            {
                if ((!int.TryParse(paramArray[arrayNo], out outputVal)) || (outputVal < 0 || outputVal > 1))
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, string.Empty, arrayNo);
                }
            }

            arrayNo = 1;
            if (paramArray.Length <= arrayNo)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, string.Empty, 0);

            }
            if (paramArray[arrayNo] != string.Empty)
            {
                if ((!int.TryParse(paramArray[arrayNo], out outputVal)) || (outputVal < 0 || outputVal > 1))
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, string.Empty, arrayNo);
                }
            }

            arrayNo = 2;
            if (paramArray.Length <= arrayNo)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, string.Empty, 0);
            }
            if (paramArray[arrayNo] != string.Empty)
            {
                if ((!int.TryParse(paramArray[arrayNo], out outputVal)) || (outputVal < 0 || outputVal > 3))
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, string.Empty, arrayNo);
                }
            }

            arrayNo = 3;
            if (paramArray.Length <= arrayNo)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, string.Empty, 0);
            }
            if (paramArray[arrayNo] != string.Empty)
            {
                if ((!int.TryParse(paramArray[arrayNo], out outputVal)) || (outputVal < 0 || outputVal > 1))
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, string.Empty, arrayNo);
                }
            }
            arrayNo = 4;
            if (paramArray.Length <= arrayNo)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, string.Empty, 0);
            }
            if (paramArray[arrayNo] != string.Empty)
            {
                if ((!int.TryParse(paramArray[arrayNo], out outputVal)) || (outputVal < 0 || outputVal > 1))
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, string.Empty, arrayNo);
                }
            }
            arrayNo = 5;
            if (paramArray.Length <= arrayNo)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, string.Empty, 0);
            }
            if (paramArray[arrayNo] != string.Empty)
            {
                if ((!double.TryParse(paramArray[arrayNo], out outputDoubleVal)) || (outputDoubleVal < 1e-12 || outputDoubleVal > Constant.GainOffsetMaxValue))
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, string.Empty, arrayNo);
                }
            }
            arrayNo = 6;
            if (paramArray.Length <= arrayNo)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, string.Empty, 0);
            }
            if (paramArray[arrayNo] != string.Empty)
            {
                string ret = string.Empty;
                // The unit must begin with 0x02; since the command was split at commas, a unit
                // containing commas spans several elements, which are rejoined with commas up to
                // the 0x03 marker.
                if (paramArray[arrayNo][0] != 0x2)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, string.Empty, arrayNo);
                }
                bool isLastLetter = false;
                // Example: unit text m,s arrives as two elements, 0x02 m and s 0x03, and is
                // rebuilt as 0x02 m,s 0x03 with length 5; no 0x03 in any remaining element fails.
                for (int i = arrayNo; i < paramArray.Length; i++)
                {
                    for (int j = 0; j < paramArray[i].Length; j++)
                    {
                        if (paramArray[i][j] == 3)
                        {
                            ret += ((char)paramArray[i][j]).ToString();
                            isLastLetter = true;
                            break;
                        }
                        else
                        {
                            ret += ((char)paramArray[i][j]).ToString();
                        }
                    }
                    if (isLastLetter)
                    {
                        break;
                    }
                    ret += ",";
                }
                if (!isLastLetter)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, string.Empty, arrayNo);
                }
                // The length counts both markers and any rejoined commas, so at most 10 unit
                // characters pass.
                if (ret.Length > 12)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, string.Empty, arrayNo);
                }
            }
            return (true, UICommandMode.ACK, UICommandErr.None, string.Empty, 0);
        }

        /// <summary>
        /// Applies the format-setting fields to viewModel.CsvOutput inside a delegate run through
        /// the given dispatcher's RunTaskAsync, with the same stop-when-short and skip-when-empty
        /// rules. int.Parse and double.Parse are used without checks, so the fields must first pass
        /// UICommandFormatSettingCheck or a parse throws; a rejected unit leaves the fields before
        /// it already applied.
        /// </summary>
        public static async Task<(bool, ComRACentral.UICommandMode, ComRACentral.UICommandErr, string, int)> UICommandFormatSetting(string[] paramArray, Omniace.ViewModels.MainPageViewModel viewModel, Windows.UI.Core.CoreDispatcher dispatcher)

        {
            bool result = true;
            ComRACentral.UICommandMode mode = ComRACentral.UICommandMode.ACK; ComRACentral.UICommandErr errResponse = ComRACentral.UICommandErr.None; string additionaDataOrErrLetter = string.Empty; int arrayErrNum = -1;
            int arrayNo;

            (result, mode, errResponse, additionaDataOrErrLetter, arrayErrNum) = await dispatcher.RunTaskAsync<(bool, ComRACentral.UICommandMode, ComRACentral.UICommandErr, string, int)>(async () =>
            {
                //Viewmodel反映
                arrayNo = 0;
                if (paramArray.Length <= arrayNo)
                {
                    return (true, UICommandMode.ACK, UICommandErr.None, string.Empty, 0);
                }
                if (paramArray[arrayNo] != string.Empty)
                {
                    // Only the text 0 turns the header off; any other text turns it on.
                    viewModel.CsvOutput.HeaderInfo = (paramArray[arrayNo] == "0") ? false : true;
                }

                arrayNo = 1;
                if (paramArray.Length <= arrayNo)
                {
                    return (true, UICommandMode.ACK, UICommandErr.None, string.Empty, 0);

                }
                if (paramArray[arrayNo] != string.Empty)
                {
                    // 0 selects 60000 rows per file, any other text one million.
                    viewModel.CsvOutput.MaxDataParFile = ((paramArray[arrayNo] == "0") ? CsvOutput.MaxDataParFileEnum.Sixty_Thousand : CsvOutput.MaxDataParFileEnum.Million);
                }

                arrayNo = 2;
                if (paramArray.Length <= arrayNo)
                {
                    return (true, UICommandMode.ACK, UICommandErr.None, string.Empty, 0);
                }
                if (paramArray[arrayNo] != string.Empty)
                {
                    // The number is cast straight to the enum, relying on the declaration order
                    // Comma, Semicolon, Space, Tab.
                    viewModel.CsvOutput.ListSeparator = (CsvOutput.ListSeparatorEnum)int.Parse(paramArray[arrayNo]);
                }

                arrayNo = 3;
                if (paramArray.Length <= arrayNo)
                {
                    return (true, UICommandMode.ACK, UICommandErr.None, string.Empty, 0);
                }
                if (paramArray[arrayNo] != string.Empty)
                {
                    viewModel.CsvOutput.DecimalSymbol = (CsvOutput.DecimalSymbolEnum)int.Parse(paramArray[arrayNo]);
                }
                arrayNo = 4;
                if (paramArray.Length <= arrayNo)
                {
                    return (true, UICommandMode.ACK, UICommandErr.None, string.Empty, 0);
                }
                if (paramArray[arrayNo] != string.Empty)
                {
                    viewModel.CsvOutput.XAxisType = (CsvOutput.XAxisTypeEnum)int.Parse(paramArray[arrayNo]);
                }
                arrayNo = 5;
                if (paramArray.Length <= arrayNo)
                {
                    return (true, UICommandMode.ACK, UICommandErr.None, string.Empty, 0);
                }
                if (paramArray[arrayNo] != string.Empty)
                {
                    viewModel.CsvOutput.DeltaX = double.Parse(paramArray[arrayNo]);
                }
                arrayNo = 6;
                if (paramArray.Length <= arrayNo)
                {
                    return (true, UICommandMode.ACK, UICommandErr.None, string.Empty, 0);
                }
                if (paramArray[arrayNo] != string.Empty)
                {
                    string ret = string.Empty;
                    if (paramArray[arrayNo][0] != 0x2)
                    {
                        return (false, UICommandMode.NAK, UICommandErr.RangeOver, string.Empty, arrayNo);
                    }
                    bool isLastLetter = false;
                    for (int i = arrayNo; i < paramArray.Length; i++)
                    {
                        for (int j = 0; j < paramArray[i].Length; j++)
                        {
                            if (paramArray[i][j] == 3)
                            {
                                ret += ((char)paramArray[i][j]).ToString();
                                isLastLetter = true;
                                break;
                            }
                            else
                            {
                                ret += ((char)paramArray[i][j]).ToString();
                            }
                        }
                        if (isLastLetter)
                        {
                            break;
                        }
                        ret += ",";
                    }
                    if (!isLastLetter)
                    {
                        return (false, UICommandMode.NAK, UICommandErr.RangeOver, string.Empty, arrayNo);
                    }
                    if (ret.Length > 12)
                    {
                        return (false, UICommandMode.NAK, UICommandErr.RangeOver, string.Empty, arrayNo);
                    }
                    // Strips the 0x02 and 0x03 markers and keeps any rejoined commas.
                    viewModel.CsvOutput.XAxisUnit = ret.Substring(1, ret.Length - 2);
                }
                // Success here reports the last index reached instead of the 0 the check method
                // returns.
                return (true, UICommandMode.ACK, UICommandErr.None, string.Empty, arrayNo);
            });


            return (result, mode, errResponse, additionaDataOrErrLetter, arrayErrNum);
        }
        /// <summary>
        /// Builds the query reply in the field order the set command uses: header, rows-per-file
        /// code, separator, decimal symbol and x-axis type as integers, delta x in scientific
        /// notation, and the unit framed by 0x02 and 0x03. With the default settings the first five
        /// fields read 1,0,0,0,0; the index returned is -1.
        /// </summary>
        public static (ComRACentral.UICommandMode, ComRACentral.UICommandErr, string, int) UIGetCommandFormatSetting(string[] paramArray, Omniace.ViewModels.MainPageViewModel viewModel)
        {
            string output;
            //文字列の最後として、文字列終了ラベル(0x03)を追加
            int headerInfo = Convert.ToInt32(viewModel.CsvOutput.HeaderInfo);
            // Maps back to the 0 or 1 code that the set command accepts.
            int maxDataParFile = ((viewModel.CsvOutput.MaxDataParFile == CsvOutput.MaxDataParFileEnum.Sixty_Thousand) ? 0 : 1);
            int listSeparator = (int)viewModel.CsvOutput.ListSeparator;
            int decimalSymbol = (int)viewModel.CsvOutput.DecimalSymbol;
            int xAxisType = (int)viewModel.CsvOutput.XAxisType;
            var deltaX = viewModel.CsvOutput.DeltaX;

            output = headerInfo.ToString() + "," + maxDataParFile + "," + listSeparator + "," + decimalSymbol + "," + xAxisType + "," + deltaX.ToString("0.0#######E+0#")  + "," 
                + (((char)0x2).ToString())
             + viewModel.CsvOutput.XAxisUnit
            + (((char)0x3).ToString());
            return (UICommandMode.ACK, UICommandErr.None, output, -1);
        }
    }
}
