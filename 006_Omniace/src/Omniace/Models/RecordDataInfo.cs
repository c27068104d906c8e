/*
 * Holds the details shown for one saved recording. Static Get helpers turn a Profile (read by
 * section and key, with a default when a key is missing) or an RA3100Structure into plain values
 * or tuples, which callers copy into the instance properties. Instance methods then derive start
 * and end times and size text from those properties. Setting RecordTarget, PrinterRealTimeRec or
 * PrinterSheetNo recomputes display text, so RecordTarget must be set before the printer values
 * for PrinterRealTimeText to see it. The time methods read DateTime as the end time when
 * IsWindowRec is true and as the start time otherwise, and they subtract or add RecordTerm to get
 * the other end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Windows.Storage;
using System.Threading.Tasks;

using Windows.ApplicationModel.Resources;
using Omniace.Converters;
using Omniace.ViewModels;

namespace Omniace.Models
{
    public class RecordDataInfo : SimpleRecordDataInfoForList
    {
        #region Variable

        /// <summary>
        /// Size in bytes, as summed by GetFlderSize from allocation sizes and formatted by
        /// GetFolderSizeString.
        /// </summary>
        public ulong FolderSize { get; set; }
        public string ComputerName { get; set; }
        public string SerialNumber { get; set; }
        /// <summary>
        /// Chooses how the start and end methods read DateTime: as the end of the recording when
        /// true, as its start when false.
        /// </summary>
        public bool IsWindowRec { get; set; }
        /// <summary>
        /// Whole days, hours, minutes and seconds from GetRecordTerm; any part of a second is
        /// already dropped there.
        /// </summary>
        public TimeSpan RecordTerm { get; set; }

        private RecordTargetEnum _RecordTarget;
        /// <summary>
        /// The setter rebuilds RecordTargetText only. PrinterRealTimeText is not recomputed here,
        /// so it reflects a new target only after a printer value is set again.
        /// </summary>
        public RecordTargetEnum RecordTarget
        {
            get => _RecordTarget;
            set
            {
                _RecordTarget = value;
                this.UpdateRecordTargetText();
            }
        }
        /// <summary>
        /// Rebuilt on each RecordTarget assignment and cleared to null by DeleteDetailedInfo.
        /// </summary>
        public string RecordTargetText { get; private set; }

        /// <summary>
        /// Holds "-" when printer recording is off. IsExternalSampling compares this value, like
        /// the SSD and memory ones, with the localized "Ext" text.
        /// </summary>
        public string PrinterSamplingTime { get; set; }
        public string PrinterDataType { get; set; }
        private bool _PrinterRealTimeRec;
        public bool PrinterRealTimeRec
        {
            get => _PrinterRealTimeRec;
            set
            {
                _PrinterRealTimeRec = value;
                this.UpdatePrintRealTimeText();
            }
        }
        private int _PrinterSheetNo;
        public int PrinterSheetNo
        {
            get => _PrinterSheetNo;
            set
            {
                _PrinterSheetNo = value;
                this.UpdatePrintRealTimeText();
            }
        }
        /// <summary>
        /// Although publicly settable, this is overwritten whenever PrinterRealTimeRec or
        /// PrinterSheetNo is assigned.
        /// </summary>
        public string PrinterRealTimeText { get; set; }

        public string SSDSamplingTime { get; set; }
        public string SSDDataType { get; set; }

        public string MemorySamplingTime { get; set; }
        public string MemoryDataType { get; set; }
        public string MemorySize { get; set; }
        public string MemoryBlockCount { get; set; }
        public string MemoryPreTrigger { get; set; }
        public string MemoryRecordBlockCount { get; set; }
        public bool MemoryIsEndlessModeUI { get; set; }

        /// <summary>
        /// A value of 0 gives digit type 0 in the sampling-time helpers; any other value gives 1.
        /// </summary>
        public ViewModels.MainPageViewModel.SamplingDisplayModeEnum SamplingDisplayMode { get; set; }

        public bool PrinterRecoedAnySpeedActive { get; set; }

        /// <summary>
        /// GetModule and GetModuleVersion each return nine entries, the same count as these slot
        /// properties.
        /// </summary>
        public string Slot1Module { get; set; }
        public string Slot2Module { get; set; }
        public string Slot3Module { get; set; }
        public string Slot4Module { get; set; }
        public string Slot5Module { get; set; }
        public string Slot6Module { get; set; }
        public string Slot7Module { get; set; }
        public string Slot8Module { get; set; }
        public string Slot9Module { get; set; }

        public string Slot1ModuleVersion { get; set; }
        public string Slot2ModuleVersion { get; set; }
        public string Slot3ModuleVersion { get; set; }
        public string Slot4ModuleVersion { get; set; }
        public string Slot5ModuleVersion { get; set; }
        public string Slot6ModuleVersion { get; set; }
        public string Slot7ModuleVersion { get; set; }
        public string Slot8ModuleVersion { get; set; }
        public string Slot9ModuleVersion { get; set; }

        public int UpdateCount { get; set; }

        // List columns of the record data list (UctlRecordDataList.xaml; set by its CatRecordData/CatMediaData,
        // Comment edited in its popup and written back by RecordDataSave).
        private string _Saved, _SavedPath, _Edit, _Call, _Trigger, _Comment;
        /// <summary>
        /// Unlike the plain auto-properties above, these six columns are assigned through the base
        /// class's SetProperty.
        /// </summary>
        public string Saved { get => _Saved; set => SetProperty(ref _Saved, value); }
        public string SavedPath { get => _SavedPath; set => SetProperty(ref _SavedPath, value); }
        public string Edit { get => _Edit; set => SetProperty(ref _Edit, value); }
        public string Call { get => _Call; set => SetProperty(ref _Call, value); }
        public string Trigger { get => _Trigger; set => SetProperty(ref _Trigger, value); }
        public string Comment { get => _Comment; set => SetProperty(ref _Comment, value); }
        #endregion

        #region structure and function

        public RecordDataInfo() : base() { }
        /// <summary>
        /// Copies only the base-class fields. Every detail property keeps its default until the Get
        /// helpers' results are assigned.
        /// </summary>
        public RecordDataInfo(SimpleRecordDataInfoForList info)
        {
            Path = info.Path;
            FolderName = info.FolderName;
            DateTime = info.DateTime;
            Major = info.Major;
            Minor = info.Minor;
            Revision = info.Revision;
            Beta = info.Beta;
            Version = info.Version;
            RecordVersion = info.RecordVersion;
            BaseName = info.BaseName;
            IsAutoNumbering = info.IsAutoNumbering;
            AutoNumberingNo = info.AutoNumberingNo;
            ControlMode = info.ControlMode;
        }

        #endregion

        #region Get function
        public static string GetRecStartTime(Profile recordHeaderFile)
        {
            // The resource default covers a missing key. The next line covers a key that is
            // present but empty, which the default would not replace.
            string time = recordHeaderFile.GetProfileStringValue("Record", "RecStartTime", ResourceLoader.GetForViewIndependentUse().GetString("UnspecifiedDatetimeString"));
            if (time == string.Empty) { time = ResourceLoader.GetForViewIndependentUse().GetString("UnspecifiedDatetimeString"); }
            return time;
        }

        /// <summary>
        /// int.Parse throws on any non-numeric Major, Minor or Revision text. The version text
        /// joins the localized "Ver" prefix with the parts; for example Major 1, Minor 2, Revision
        /// 3 and Beta "b" give the prefix followed by "1.2.3b".
        /// </summary>
        public static (int major, int minor, int revision, string beta, string version)
            GetVersion(Profile recordHeaderFile)
        {
            string MajorVersion = recordHeaderFile.GetProfileStringValue("Version", "Major", "0");
            string MinorVersion = recordHeaderFile.GetProfileStringValue("Version", "Minor", "0");
            string Revision = recordHeaderFile.GetProfileStringValue("Version", "Revision", "0");
            string Beta = recordHeaderFile.GetProfileStringValue("Version", "Beta", "");
            return (int.Parse(MajorVersion), int.Parse(MinorVersion), int.Parse(Revision), Beta,
                ResourceLoader.GetForViewIndependentUse().GetString("Ver") + MajorVersion + "." + MinorVersion + "." + Revision + Beta);
        }

        /// <summary>
        /// Builds the same text as GetVersion's last element but parses nothing, so non-numeric
        /// parts cannot throw here.
        /// </summary>
        public static string GetRecordVersion(Profile file)
        {
            string MajorVersion = file.GetProfileStringValue("Version", "Major", "0");
            string MinorVersion = file.GetProfileStringValue("Version", "Minor", "0");
            string Revision = file.GetProfileStringValue("Version", "Revision", "0");
            string Beta = file.GetProfileStringValue("Version", "Beta", "");

            return ResourceLoader.GetForViewIndependentUse().GetString("Ver") + MajorVersion + "." + MinorVersion + "." + Revision + Beta;
        }

        public static string GetSerialNumber(Profile recordHeaderFile)
        {
            return recordHeaderFile.GetProfileStringValue("SerialNumber", "SerialNumber", "");
        }

        public static string GetComputerName(Profile recordHeaderFile)
        {
            return recordHeaderFile.GetProfileStringValue("ComputerName", "ComputerName", "");
        }

        /// <summary>
        /// Only the value 1 counts as true. A missing key (default 0) or any other number gives
        /// false.
        /// </summary>
        public static bool GetIsWindowRec(Profile recordHeaderFile)
        {
            return recordHeaderFile.GetProfileIntValue(
                "Record",
                "WindowRec",
                0) == 1;
        }

        public static (string name, bool auto, uint number)
            GetRecordName(Profile profile)
        {
            // A null profile gives an empty name, auto numbering off and number 1, which matches
            // the defaults used when keys are missing.
            if(profile == null)
            {
                return (string.Empty, false, 1u);
            }
            string name = profile.GetProfileStringValue("RecordName", "Name", string.Empty);
            // Names longer than Constant.RecordNameMaxLength are cut to their first 40 characters.
            if (name.Length > Constant.RecordNameMaxLength) { name = name.Substring(0, 40); }
            bool auto = profile.GetProfileBoolValue("RecordName", "Auto", false);
            uint number = profile.GetProfileUIntValue("RecordName", "No", 1);
            
            return (name, auto, number);
        }

        public static bool GetMemoryIsEndlessModeUI(Profile profile)
        {
            if(profile == null)
            {
                return false;
            }

            return profile.GetProfileBoolValue("Memory", "IsEndlessModeUI", false);
        }

        /// <summary>
        /// Returns the raw stored number, or 0 for a null profile or a missing key. Callers map it
        /// to the display mode.
        /// </summary>
        public static uint GetSamplingDisplayMode(Profile profile)
        {
            if(profile == null)
            {
                return 0;
            }

            return profile.GetProfileUIntValue("Other", "SamplingDisplayMode", 0);
        }

        /// <summary>
        /// Only printer, SSD and SSD window targets get a length; memory-only, PrintExt, SSDExt and
        /// None give zero. Both the printer and the SSD durations are computed whatever is active,
        /// and the longer one is used. For example, 3,600,000 samples at 1,000,000 ns each give
        /// 3,600,000 ms, which becomes 0 days, 1 hour, 0 minutes, 0 seconds.
        /// </summary>
        public static TimeSpan GetRecordTerm(RecordTargetEnum target, RA3100Structure ra3100)
        {
            if(
                (target & RecordTargetEnum.Print) == RecordTargetEnum.Print ||
                (target & RecordTargetEnum.SSD) == RecordTargetEnum.SSD ||
                (target & RecordTargetEnum.SSDWindow) == RecordTargetEnum.SSDWindow
                )
            {
                // COntrolModeの判別をせずに計算してみる

                // ナノ秒単位の時間をミリ秒単位の時間に置き換える為に 1000 * 1000 で除算する
                long printRecTime = (ra3100.PrinterSampleCount * ra3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.GetNs()) / (1000 * 1000);
                long ssdRecTime = (ra3100.StorageSampleCount * ra3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime.GetNs()) / (1000 * 1000);
                long maxRecTime = Math.Max(printRecTime, ssdRecTime);

                long sw = maxRecTime;
                // Each step takes the largest whole unit and subtracts it. The day term is
                // multiplied as long on the next line, because a day count times 86,400,000 can
                // exceed int.
                int day = (int)(sw / (1000 * 60 * 60 * 24));
                sw = sw - (day * (1000L * 60 * 60 * 24));
                int hour = (int)(sw / (1000 * 60 * 60));
                sw = sw - (hour * (1000 * 60 * 60));
                int minit = (int)(sw / (1000 * 60));
                sw = sw - (minit * (1000 * 60));
                int second = (int)(sw / 1000);

                return new TimeSpan(day, hour, minit, second);
            }
            return new TimeSpan(0, 0, 0, 0);
        }

        public static RA3100RecordParameter.ControlModeEnum GetControlMode(RA3100Structure ra31000)
        {
            return ra31000.RA3100RecordParameter.ControlMode;
        }

        /// <summary>
        /// Reads the key from the section spelled "CommomParameters". A missing key gives 0, cast
        /// directly to the enum.
        /// </summary>
        public static RA3100RecordParameter.ControlModeEnum GetControlMode(Profile file)
        {
            return (RA3100RecordParameter.ControlModeEnum)file.GetProfileIntValue(
                "CommomParameters", "ControlMode", 0);
        }

        /// <summary>
        /// Returns the stored integer unchanged, with 0 when the key is missing.
        /// </summary>
        public static int GetAnySpeedActive(Profile file)
        {
            return file.GetProfileIntValue(
                "PrinterParameters", "AnySpeedActive", 0);
        }

        /// <summary>
        /// The checks run in a set order. An enabled printer with external sampling returns
        /// PrintExt at once and ignores SSD and memory. A real-time SSD then returns SSDWindow, and
        /// an enabled SSD with external sampling returns SSDExt. Otherwise the Print, SSD and
        /// Memory bits are combined; for example, an enabled internal printer, a disabled SSD and
        /// enabled memory give Print | Memory, which equals PrintMemory (5).
        /// </summary>
        public static RecordTargetEnum GetRecordTarget(RA3100Structure ra3100)
        {
            bool isValidPrintRecord = false;
            if(ra3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive == Constant.RecordEnableFlag.Enable)
            {
                // Ext.の場合はそのまま返す
                if (ra3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.Value == SamplingTime.SamplingTimeSelect.EXTERNALPRT ||
                    ra3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.Value == SamplingTime.SamplingTimeSelect.EXTERNAL)
                {
                    return RecordTargetEnum.PrintExt;
                }
                
                isValidPrintRecord = true;
            }

            // This runs before the SSD Enable check, so a real-time SSD yields SSDWindow alone and
            // drops any Print or Memory bit already found.
            if(ra3100.RA3100RecordParameter.SSDRecordParameter.RecordActive == Constant.RecordEnableFlag.RealTimeRecord)
            {
                return RecordTargetEnum.SSDWindow;
            }

            bool isValidSsdRecord = false;
            if (ra3100.RA3100RecordParameter.SSDRecordParameter.RecordActive == Constant.RecordEnableFlag.Enable)
            {
                // Ext.の場合はそのまま返す
                if (ra3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime.Value == SamplingTime.SamplingTimeSelect.EXTERNALSSD ||
                    ra3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime.Value == SamplingTime.SamplingTimeSelect.EXTERNAL)
                {
                    return RecordTargetEnum.SSDExt;
                }

                isValidSsdRecord = true;
            }

            bool isValidMemoryRecord = ra3100.RA3100RecordParameter.MemRecordParameter.RecordActive == Constant.RecordEnableFlag.Enable;

            RecordTargetEnum recTarget = RecordTargetEnum.None;
            if (isValidPrintRecord) { recTarget |= RecordTargetEnum.Print; }
            if (isValidSsdRecord) { recTarget |= RecordTargetEnum.SSD; }
            if (isValidMemoryRecord) { recTarget |= RecordTargetEnum.Memory; }

            return recTarget;
        }

        /// <summary>
        /// Digit type 2 is used when AnySpeedActive is set, otherwise 0 or 1 from the display mode.
        /// The third element comes from PrintActive and the fourth from SheetNumber. A printer that
        /// is not enabled gives dashes, false and sheet count 1.
        /// </summary>
        public static (string text, string dataType, bool isRealRecord, int sheetCount) GetPrinterSamplingTime(RA3100Structure ra3100,
            MainPageViewModel.SamplingDisplayModeEnum samplingDisplay)
        {
            var printerRecParameter = ra3100.RA3100RecordParameter.PrinterRecordParameter;
            if (printerRecParameter.RecordActive == Constant.RecordEnableFlag.Enable)
            {
                int digitTyp = printerRecParameter.AnySpeedActive ? 2 : (int)samplingDisplay == 0 ? 0 : 1;
                return (ra3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.ToString(digitTyp),
                    ResourceLoader.GetForViewIndependentUse().GetString("SampleDataType_PP_"),
                    ra3100.RA3100RecordParameter.PrinterRecordParameter.PrintActive,
                    ra3100.RA3100RecordParameter.PrinterRecordParameter.SheetNumber);
            }

            return ("-", "-", false, 1);
        }

        public static (string text, string dataType) GetSSDSamplingTime(RA3100Structure ra3100,
            MainPageViewModel.SamplingDisplayModeEnum samplingDisplay)
        {
            // Only Enable counts. An SSD set to RealTimeRecord, which GetRecordTarget reports as
            // SSDWindow, gets dashes here.
            if (ra3100.RA3100RecordParameter.SSDRecordParameter.RecordActive == Constant.RecordEnableFlag.Enable)
            {
                return (ra3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime.ToString((int)samplingDisplay == 0 ? 0 : 1),
                    Enum2TextConverter.GetEnumDescription(ra3100.RA3100RecordParameter.SSDRecordParameter.DataType));
            }
            return ("-", "-");
        }

        public static (string text, string dataType, string dataSize, string blockNum, string preTri, string blockCount) GetMemorySamplingTime(RA3100Structure ra3100,
            MainPageViewModel.SamplingDisplayModeEnum samplingDisplay)
        {
            // Memory is tested against Disable, so any other RecordActive value counts, unlike the
            // Enable tests for printer and SSD. The pre-trigger position gets a "%" suffix.
            if (ra3100.RA3100RecordParameter.MemRecordParameter.RecordActive != Constant.RecordEnableFlag.Disable)
            {
                return (ra3100.RA3100RecordParameter.MemRecordParameter.SamplingTime.ToString((int)samplingDisplay == 0 ? 0 : 1),
                    ResourceLoader.GetForViewIndependentUse().GetString("SampleDataType_Normal_"),
                    Enum2TextConverter.GetEnumDescription(ra3100.RA3100RecordParameter.MemRecordParameter.BlockSampleSize),
                    ra3100.RA3100RecordParameter.MemRecordParameter.BlockNum.ToString(),
                    (ra3100.RA3100RecordParameter.MemRecordParameter.PreTriggerPosition).ToString() + "%",
                    ra3100.MemoryBlockCount.ToString());
            }
            return ("-", "-", "-", "-", "-", "-");
        }

        /// <summary>
        /// Nine entries start as "-". Only Inserted or NewInserted slots overwrite their entry.
        /// slot.No is used directly as the index, so it must lie between 0 and 8 or an
        /// IndexOutOfRangeException is thrown. If two slots share a number, the later one wins.
        /// </summary>
        public static string[] GetModule(RA3100Structure ra3100)
        {
            var ms = new string[9];

            for(int i = 0; i < ms.Length; i++)
            {
                ms[i] = "-";
            }

            foreach(var slot in ra3100.Slot)
            {
                // 挿入状態が未挿入でない場合はモジュール名を格納する。
                if(slot.Status == Slot.SlotStatus.Inserted || slot.Status == Slot.SlotStatus.NewInserted)
                {
                    ms[slot.No] = slot.Module.Name;
                }
            }

            return ms;
        }
        public static string[] GetModuleVersion(RA3100Structure ra3100)
        {
            var ms = new string[9];

            for (int i = 0; i < ms.Length; i++)
            {
                ms[i] = "-";
            }

            foreach (var slot in ra3100.Slot)
            {
                // 挿入状態が未挿入でない場合はモジュールのバージョンを格納する。
                if (slot.Status == Slot.SlotStatus.Inserted || slot.Status == Slot.SlotStatus.NewInserted)
                {
                    // Same indexing rule as GetModule, with the localized "Ver" prefix placed
                    // before the module version.
                    ms[slot.No] = ResourceLoader.GetForViewIndependentUse().GetString("Ver") + slot.Module.Version;
                }
            }

            return ms;
        }

        /// <summary>
        /// Adds System.FileAllocationSize, the space allocated on disk, for every file. It recurses
        /// into each subfolder, awaiting one file or folder at a time.
        /// </summary>
        public static async Task<ulong> GetFlderSize(StorageFolder folder)
        {
            ulong size = 0;

            foreach(var file in await folder.GetFilesAsync())
            {
                var prop = await file.Properties.RetrievePropertiesAsync(new List<string> { "System.FileAllocationSize" } );
                size += (ulong)prop["System.FileAllocationSize"];
            }

            foreach(var f in await folder.GetFoldersAsync())
            {
                size += await RecordDataInfo.GetFlderSize(f);
            }
            return size;
        }

        /// <summary>
        /// When IsWindowRec is false, DateTime is expected as "year/month/day hour:minute:second"
        /// and is split on the space, slashes and colons. The splits run before the try. Only the
        /// parse and the addition of RecordTerm are guarded, so a bad number or an out-of-range
        /// field gives the unspecified-date text. External sampling gives "---", because no length
        /// is known.
        /// </summary>
        public string GetEndDateTime()
        {
            if (this.IsWindowRec)
            {
                return DateTimeToString.GetString(this.DateTime, DateTimeToString.DateTimeStrType.WithDelimiter, DateTimeToString.DisplayUpTo.Seconds);
            }
            else
            {
                string[] dateAndTime = this.DateTime.Split(' ');
                string[] date = dateAndTime[0].Split('/');
                string[] time = dateAndTime[1].Split(':');
                if (this.IsExternalSampling()) { return "---"; }

                try
                {
                    var sw = RecordDataInfo.CreateDateTime(date, time) + this.RecordTerm;
                    return DateTimeToString.GetString(sw, DateTimeToString.DisplayUpTo.Seconds);
                }
                catch
                {
                    return ResourceLoader.GetForViewIndependentUse().GetString("UnspecifiedDatetimeString");
                }
            }
        }

        /// <summary>
        /// Formats the end time as yyyyMMddHHmmss and converts it to a 14-digit number whose
        /// numeric order follows time order. External sampling and parse failures give 0. The
        /// window case uses the base's DateTimeForValue.
        /// </summary>
        public long GetEndDateTimeValueLong()
        {
            System.DateTime date;
            if (this.IsWindowRec)
            {
                date = DateTimeForValue;
            }
            else
            {
                if (this.IsExternalSampling()) { return 0; }

                string[] dateAndTime = this.DateTime.Split(' ');
                string[] datePart = dateAndTime[0].Split('/');
                string[] timePart = dateAndTime[1].Split(':');
                try
                {
                    date = RecordDataInfo.CreateDateTime(datePart, timePart);
                    date = date.Add(this.RecordTerm);
                }
                catch
                {
                    return 0;
                }
            }

            return System.Convert.ToInt64(date.ToString("yyyyMMddHHmmss"));
        }

        /// <summary>
        /// In the window case the start is the parsed DateTime minus RecordTerm. External sampling
        /// or a parse failure gives default(DateTime). Otherwise the base's DateTimeForValue is
        /// returned.
        /// </summary>
        public System.DateTime GetStartDateTimeClass()
        {
            System.DateTime date;
            if (this.IsWindowRec)
            {
                string[] dateAndTime = this.DateTime.Split(' ');
                string[] datePart = dateAndTime[0].Split('/');
                string[] timePart = dateAndTime[1].Split(':');
                if (this.IsExternalSampling()) { return default(System.DateTime); }

                try
                {
                    date = RecordDataInfo.CreateDateTime(datePart, timePart).Subtract(this.RecordTerm);
                }
                catch
                {
                    date = default(System.DateTime);
                }
            }
            else
            {
                date = DateTimeForValue;
            }
            return date;
        }

        /// <summary>
        /// Mirrors GetEndDateTime. Here the window case subtracts RecordTerm, and the other case
        /// shows DateTime as stored.
        /// </summary>
        public string GetStartDateTime()
        {
            if (this.IsWindowRec)
            {
                string[] dateAndTime = this.DateTime.Split(' ');
                string[] date = dateAndTime[0].Split('/');
                string[] time = dateAndTime[1].Split(':');
                if (this.IsExternalSampling()) { return "---"; }

                try
                {
                    return DateTimeToString.GetString(RecordDataInfo.CreateDateTime(date, time).Subtract(this.RecordTerm), DateTimeToString.DisplayUpTo.Seconds);
                }
                catch
                {
                    return ResourceLoader.GetForViewIndependentUse().GetString("UnspecifiedDatetimeString");
                }
            }
            else
            {
                return DateTimeToString.GetString(this.DateTime, DateTimeToString.DateTimeStrType.WithDelimiter, DateTimeToString.DisplayUpTo.Seconds);
            }
        }

        /// <summary>
        /// The window path has no try, so a malformed DateTime throws to the caller instead of
        /// returning 0 as GetEndDateTimeValueLong does.
        /// </summary>
        public long GetStartDateTimeValueLong()
        {
            System.DateTime date;
            if (this.IsWindowRec)
            {
                if (this.IsExternalSampling()) { return 0; }

                string[] dateAndTime = this.DateTime.Split(' ');
                string[] datePart = dateAndTime[0].Split('/');
                string[] timePart = dateAndTime[1].Split(':');
                date = RecordDataInfo.CreateDateTime(datePart, timePart);
                date = date.Subtract(this.RecordTerm);
            }
            else
            {
                date = DateTimeForValue;
            }
            return System.Convert.ToInt64(date.ToString("yyyyMMddHHmmss"));
        }

        /// <summary>
        /// The thresholds are powers of 1024 and use strict greater-than, so exactly 1024 bytes
        /// prints "1024 B". Values are truncated to two decimals, not rounded. For example,
        /// 1,073,741,823 bytes is 1023.9999 MB and prints "1023.99 MB". The F2 format uses the
        /// current culture's decimal separator.
        /// </summary>
        public string GetFolderSizeString()
        {
            if (this.FolderSize > (ulong)1099511627776)
            {
                return string.Format("{0:F2} TB", (Math.Truncate(this.FolderSize / (double)1099511627776 * 100)) / 100);
            }
            else if (this.FolderSize > (ulong)1073741824)
            {
                return string.Format("{0:F2} GB", (Math.Truncate(this.FolderSize / (double)1073741824 * 100)) / 100);
            }
            else if (this.FolderSize > (ulong)1048576)
            {
                return string.Format("{0:F2} MB", (Math.Truncate(this.FolderSize / (double)1048576 * 100)) / 100);
            }
            else if (this.FolderSize > (ulong)1024)
            {
                return string.Format("{0:F2} KB", (Math.Truncate(this.FolderSize / (double)1024 * 100)) / 100);
            }
            return this.FolderSize.ToString() + " B";
        }
        #endregion

        #region Public function

        /// <summary>
        /// Only RecordTargetText is cleared. The next RecordTarget assignment rebuilds it.
        /// </summary>
        public void DeleteDetailedInfo()
        {
            this.RecordTargetText = null;
        }


        /// <summary>
        /// Print, SSD and Memory are combinable bits, and every combination has a name so that
        /// UpdateRecordTargetText can match exact values. PrintExt, SSDExt and SSDWindow are
        /// separate bits, which GetRecordTarget always returns alone.
        /// </summary>
        [Flags]
        public enum RecordTargetEnum
        {
            None = 0,
            Print = 1 << 0,
            SSD = 1 << 1,
            Memory = 1 << 2,
            PrintSSD = Print | SSD,
            PrintMemory = Print | Memory,
            SSDMemory = SSD | Memory,
            PrintSSDMemory = Print | SSD | Memory,
            PrintExt = 1 << 3,
            SSDExt = 1 << 4,
            SSDWindow = 1<< 5,
        }

        #endregion

        #region Private function

        /// <summary>
        /// Matches against the localized "Ext" text, so this works only when the sampling-time
        /// strings were produced with the same resources; "-" never matches.
        /// </summary>
        private bool IsExternalSampling()
        {
            string ext = ResourceLoader.GetForViewIndependentUse().GetString("Ext");
            return this.SSDSamplingTime == ext || this.PrinterSamplingTime == ext || this.MemorySamplingTime == ext;
        }

        /// <summary>
        /// Takes year, month and day, then hour, minute and second, as decimal text. int.Parse
        /// raises FormatException, and the DateTime constructor raises ArgumentOutOfRangeException
        /// for impossible values; callers with a try catch both.
        /// </summary>
        private static System.DateTime CreateDateTime(string[] date, string[] time)
        {
            return new System.DateTime(int.Parse(date[0]), int.Parse(date[1]), int.Parse(date[2]),
                int.Parse(time[0]), int.Parse(time[1]), int.Parse(time[2]));
        }

        private void UpdateRecordTargetText()
        {
             // Matches whole values only, so any combination outside the named members, such as
             // PrintExt together with SSD, falls to "-". The labels are fixed English text, not
             // resources.
             switch(this.RecordTarget)
            {
                case RecordTargetEnum.Print:
                    this.RecordTargetText = "Printer";
                    break;
                case RecordTargetEnum.SSD:
                    this.RecordTargetText = "SSD";
                    break;
                case RecordTargetEnum.Memory:
                    this.RecordTargetText = "Memory";
                    break;
                case RecordTargetEnum.PrintSSD:
                    this.RecordTargetText = "Printer, SSD";
                    break;
                case RecordTargetEnum.PrintMemory:
                    this.RecordTargetText = "Printer, Memory";
                    break;
                case RecordTargetEnum.SSDMemory:
                    this.RecordTargetText = "SSD, Memory";
                    break;
                case RecordTargetEnum.PrintSSDMemory:
                    this.RecordTargetText = "Printer, SSD, Memory";
                    break;
                case RecordTargetEnum.PrintExt:
                    this.RecordTargetText = "Printer(Ext)";
                    break;
                case RecordTargetEnum.SSDExt:
                    this.RecordTargetText = "SSD(Ext)";
                    break;
                case RecordTargetEnum.SSDWindow:
                    this.RecordTargetText = "SSD(Window)";
                    break;
                default:
                    this.RecordTargetText = "-";
                    break;
            }
        }

        private void UpdatePrintRealTimeText()
        {
            string printerRealText;

            // The Print bit test covers Print and every composite containing it. PrintExt uses its
            // own bit, so it is checked by equality. For example, sheet 3 with real-time recording
            // on gives the "Sheet__" text, then "3 / ", then the "ON_" text.
            if ((this.RecordTarget & RecordTargetEnum.Print) == RecordTargetEnum.Print || this.RecordTarget == RecordTargetEnum.PrintExt)
            {
                printerRealText = ResourceLoader.GetForViewIndependentUse().GetString("Sheet__") + this.PrinterSheetNo;
                if (this.PrinterRealTimeRec) { printerRealText += " / " + ResourceLoader.GetForViewIndependentUse().GetString("ON_"); }
                else { printerRealText += " / " + ResourceLoader.GetForViewIndependentUse().GetString("OFF_"); }
            }
            else
            {
                printerRealText = "- / -";
            }

            this.PrinterRealTimeText = printerRealText;
        }

        #endregion
    }
}
