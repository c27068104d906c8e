/*
 * Describes one configuration archive file for the file lists and carries out the device file
 * operations on it. Load takes a StorageFile and records its path, folder, modification time and
 * size. ReadedDetailedInfo later copies the archive into the app's local folder, opens it as a zip
 * and fills the settings properties from several profile entries. It sets IsReadedDetailedInfo so
 * that later calls return at once. The Get...String methods turn those values into display text
 * through the ResourceLoader, while Remove, Export, Import and Recovery act on Path by sending
 * commands through the view model's ComRACentral and polling the shared RA3100Status until the
 * device settles.
 */
using Omniace.Modules;
using Omniace.UserControls;
using static Omniace.UserControls.UctlSettingFileControlDialog;
using Omniace.ViewModels;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Storage;

namespace Omniace.Models
{
    /// <summary>
    /// Derives from Prism's ViewModelBase so that Checked can raise change notifications.
    /// Implements IFileControlDialogsFileInfo, which comes in through the static import of
    /// UctlSettingFileControlDialog.
    /// </summary>
    public class ConfigInfo : Prism.Windows.Mvvm.ViewModelBase, IFileControlDialogsFileInfo
    {
        #region View関係
        /// <summary>
        /// Backing field for Checked; it is written only through SetProperty, so bindings see every
        /// change.
        /// </summary>
        private bool _Checked;
        public string Path { get; set; }
        public string FolderName { get; set; }
        /// <summary>
        /// Set only by Load. FileName, and Name when FTP is false, dereference it, so reading them
        /// before Load throws a NullReferenceException.
        /// </summary>
        public StorageFile File { get; private set; }
        public string FileName { get { return File.Name; } }
        public bool Checked
        {
            get => _Checked;
            set { this.SetProperty(ref this._Checked, value); }
        }
        /// <summary>
        /// When true, Name returns FTPFileName and never touches File.
        /// </summary>
        public bool FTP { get; set; }
        public string FTPFileName { get; set; } = "";

        public string Name
        {
            get
            {
                if (FTP)
                {
                    return FTPFileName;
                }
                // Strips only the last extension: "Config.zip" gives "Config" and "a.b.zip" gives
                // "a.b".
                return System.IO.Path.GetFileNameWithoutExtension(File.Name);
            }
        }
        /// <summary>
        /// Filled by Load from the file's modification time rather than its creation time,
        /// formatted down to seconds.
        /// </summary>
        public string Created { get; set; }
        #endregion View関係


        #region Config情報
        /// <summary>
        /// Guard for ReadedDetailedInfo. It is set only after every archive entry has been read, so
        /// a failed read leaves it false and the next call tries again.
        /// </summary>
        public bool IsReadedDetailedInfo { get; set; }

        /// <summary>
        /// Must run before ReadedDetailedInfo and the file operations, since they rely on File and
        /// Path. Both system properties are fetched in one RetrievePropertiesAsync call.
        /// </summary>
        public async Task Load(StorageFile file)
        {
            File = file;
            Path = file.Path;
            // FolderName is the parent directory of Path; for example, dir\sub\a.zip gives
            // dir\sub.
            FolderName = System.IO.Path.GetDirectoryName(Path);

            List<string> list = new List<string>();
            list.Add("System.DateModified");
            list.Add("System.Size");

            //作成日時、ファイルサイズを読み込み設定
            var properties = await file.Properties.RetrievePropertiesAsync(list);

            // The DateTimeOffset is reduced to its DateTime part before formatting, so its offset
            // is dropped. The size is unboxed directly to ulong for GetFileSizeString.
            Created = DateTimeToString.GetString(((DateTimeOffset)properties["System.DateModified"]).DateTime, DateTimeToString.DisplayUpTo.Seconds);
            FileSize = (ulong)properties["System.Size"];
        }

        /// <summary>
        /// 詳細情報を読み込む
        /// </summary>
        /// <returns></returns>
        public async Task<bool> ReadedDetailedInfo()
        {
            //既に読み込み済みの場合はなにもしない
            if (IsReadedDetailedInfo)
            {
                return true;
            }

            // Any exception ends in the catch, which returns false without setting
            // IsReadedDetailedInfo. This covers a failed copy, a missing zip entry (GetEntry
            // returns null, so Open throws) or an unparsable address.
            try
            {
                //一時フォルダにコピー
                StorageFile copyOfFile = await File.CopyAsync(ApplicationData.Current.LocalFolder, File.Name, NameCollisionOption.ReplaceExisting);

                //圧縮ファイル（Zip）を開く
                using (var zip = System.IO.Compression.ZipFile.Open(copyOfFile.Path, System.IO.Compression.ZipArchiveMode.Read))
                {
                    // Each entry is read into its own fresh Profile. Values are looked up by
                    // section and key, with the third argument passed as the fallback.
                    using (System.IO.StreamReader file0 = new(zip.GetEntry($"RAOSParameter.txt").Open()))
                    {
                        Profile profile = new Profile();
                        profile.Open(file0);

                        ComputerName = profile.GetProfileStringValue("ComputerName", "ComputerName", string.Empty);
                        IPAddressDHCP = profile.GetProfileIntValue("IPAddress", "DHCP", 0);
                        // IPAddress.Parse throws on text it cannot read, which fails the whole
                        // detailed read. The fallback "1" parses as the single-number form
                        // 0.0.0.1.
                        IPAddress = IPAddress.Parse(profile.GetProfileStringValue("IPAddress", "IPAddr", "1"));
                    }

                    //Config.ZipからRASystem.txtを読み込む。
                    using (System.IO.StreamReader file = new(zip.GetEntry($"RASystem.txt").Open()))
                    {
                        Profile profile = new Profile();
                        profile.Open(file);

                        // These parts feed Version; for example, Major 2, Minor 1, Revision 5 and
                        // Beta "b" give "2.1.5b".
                        Major = profile.GetProfileIntValue("Version", "Major", 0);
                        Minor = profile.GetProfileIntValue("Version", "Minor", 0);
                        Revision = profile.GetProfileIntValue("Version", "Revision", 0);
                        Beta = profile.GetProfileStringValue("Version", "Beta", "");
                    }

                    //Config.ZipからRASystemParameter.txtを読み込む。
                    using (System.IO.StreamReader file = new(zip.GetEntry($"RASystemParameter.txt").Open()))
                    {
                        Profile profile = new Profile();
                        profile.Open(file);

                        // Convert.ToBoolean on an int is true for any nonzero value, so 2 also
                        // counts as active here.
                        AutoDelete = System.Convert.ToBoolean(profile.GetProfileIntValue("AutoDelete", "Active", 0));
                    }

                    //Config.ZipからRARecordParameter.txtを読み込む。
                    using (System.IO.StreamReader file = new(zip.GetEntry($"RARecordParameter.txt").Open()))
                    {
                        Profile profile = new Profile();
                        profile.Open(file);

                        // The integers are cast straight to the enums without range checks. An
                        // unknown number is kept as an unnamed enum value, for which
                        // GetRecordModeString returns an empty string.
                        ControlMode = (RA3100RecordParameter.ControlModeEnum)profile.GetProfileIntValue("CommomParameters", "ControlMode", 0);
                        RecordMode = (RA3100RecordParameter.PresetEnum)profile.GetProfileIntValue("CommomParameters", "RecordPreSet", 0);
                        // Unlike AutoDelete, these six flags are true only when the stored value
                        // is exactly 1. A value of 2 reads as false.
                        CustomFunctionStartTrig = profile.GetProfileIntValue("CommomParameters", "CustomFunction_StartTrig", 0) == 1 ? true : false;
                        CustomFunctionStopTrig = profile.GetProfileIntValue("CommomParameters", "CustomFunction_StopTrig", 0) == 1 ? true : false;
                        CustomFunctionRepeatRecord = profile.GetProfileIntValue("CommomParameters", "CustomFunction_RepeatRecord", 0) == 1 ? true : false;
                        CustomFunctionIntervalTime = profile.GetProfileIntValue("CommomParameters", "CustomFunction_Interval", 0) == 1 ? true : false;
                        CustomFunctionStartTime = profile.GetProfileIntValue("CommomParameters", "CustomFunction_StartTime", 0) == 1 ? true : false;
                        CustomFunctionWindowRecord = profile.GetProfileIntValue("CommomParameters", "CustomFunction_WindowRecord", 0) == 1 ? true : false;

                        // The RecordActive values are kept as raw integers, not converted to bool.
                        PrinterActive = profile.GetProfileIntValue("PrinterParameters", "RecordActive", 0);
                        SSDActive = profile.GetProfileIntValue("StorageParameters", "RecordActive", 0);
                        MemoryActive = profile.GetProfileIntValue("MemoryParameters", "RecordActive", 0);
                        PrinterSamplingTime = (SamplingTime.SamplingTimeSelect)profile.GetProfileIntValue("PrinterParameters", "SamplingCycleSel", 0);
                        SSDSamplingTime = (SamplingTime.SamplingTimeSelect)profile.GetProfileIntValue("StorageParameters", "SamplingCycleSel", 0);
                        MemorySamplingTime = (SamplingTime.SamplingTimeSelect)profile.GetProfileIntValue("MemoryParameters", "SamplingCycleSel", 0);
                        // Only the storage data type is read from the archive. PrinterDataType is
                        // fixed and MemoryDataType keeps its default value.
                        SSDDataType = (RA3100RecordParameter.SampleDataType)profile.GetProfileIntValue("StorageParameters", "DataType", 0);
                    }

                    using (System.IO.StreamReader file = new(zip.GetEntry($"GUIServer.ini").Open()))
                    {
                        Profile profile = new Profile();
                        profile.Open(file);

                        // The two .ini entries are read with the bool accessor, whereas the .txt
                        // entries above store their switches as integers.
                        WebServerActive = profile.GetProfileBoolValue("WebServer", "Active", false);
                        FTPServerActive = profile.GetProfileBoolValue("FTPServer", "Active", false);
                    }

                    using (System.IO.StreamReader file = new(zip.GetEntry($"GUISettingCommunication.ini").Open()))
                    {
                        Profile profile = new Profile();
                        profile.Open(file);

                        DataTransferActive = profile.GetProfileBoolValue("DataTransfer", "Active", false);
                    }

                    using (System.IO.StreamReader file = new(zip.GetEntry($"RAModuleParameter.txt").Open()))
                    {
                        Profile profile = new Profile();
                        profile.Open(file);
                        // SetModule reads this same profile, one section per slot, and overwrites
                        // the two slot arrays.
                        SetModule(profile);
                    }
                }

                // The flag is set before the temporary copy is deleted. If DeleteAsync then
                // throws, the method returns false although every value was read, and the next
                // call returns true at once.
                IsReadedDetailedInfo = true;

                // Removes the copy made in LocalFolder. It is reached only when every entry was
                // read.
                await copyOfFile.DeleteAsync();
            }
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }
        #endregion Config情報


        #region Config情報設定項目

        #region RAOSParameter
        public string ComputerName { get; set; }

        /// <summary>
        /// Loops i from 0 to Constant.SlotNum - 1, reading section "Slot{i+1}" and writing index i
        /// of SlotModuleName and SlotModuleVersion. SlotNum therefore must not exceed the nine
        /// entries those arrays are created with.
        /// </summary>
        public void SetModule(Profile proFile)
        {
            for (int i = 0; i < Constant.SlotNum; i++)
            {
                int moduleID = proFile.GetProfileIntValue($"Slot{i + 1}", "ID", 0);
                // Joins three integers with dots; for example, Major 1, Minor 0, Revision 3 gives
                // "1.0.3". A slot whose keys are all missing gives "0.0.0".
                string moduleVersion = $"{proFile.GetProfileIntValue($"Slot{i + 1}", "Major", 0)}.{proFile.GetProfileIntValue($"Slot{i + 1}", "Minor", 0)}.{proFile.GetProfileIntValue($"Slot{i + 1}", "Revision", 0)}";

                Module module;
                // Each listed ID creates its module class with the version text and the zero-based
                // slot index. ModuleType.None creates ModuleNone, and any other ID becomes
                // ModuleUnknown, which also receives the raw ID.
                switch (moduleID)
                {
                    case (int)Constant.ModuleType.RA30_101:
                        module = new ModuleRA30_101(moduleVersion, i);
                        break;
                    case (int)Constant.ModuleType.RA30_102:
                        module = new ModuleRA30_102(moduleVersion, i);
                        break;
                    case (int)Constant.ModuleType.RA30_103:
                        module = new ModuleRA30_103(moduleVersion, i);
                        break;
                    case (int)Constant.ModuleType.RA30_104:
                        module = new ModuleRA30_104(moduleVersion, i);
                        break;
                    case (int)Constant.ModuleType.RA30_105:
                        module = new ModuleRA30_105(moduleVersion, i);
                        break;
                    case (int)Constant.ModuleType.RA30_106:
                        module = new ModuleRA30_106(moduleVersion, i);
                        break;
                    case (int)Constant.ModuleType.RA30_107:
                        module = new ModuleRA30_107(moduleVersion, i);
                        break;
                    case (int)Constant.ModuleType.RA30_108:
                        module = new ModuleRA30_108(moduleVersion, i);
                        break;
                    case (int)Constant.ModuleType.RA30_109:
                        module = new ModuleRA30_109(moduleVersion, i);
                        break;
                    case (int)Constant.ModuleType.RA30_112:
                        module = new ModuleRA30_112(moduleVersion, i);
                        break;
                    case (int)Constant.ModuleType.RA30_113:
                        module = new ModuleRA30_113(moduleVersion, i);
                        break;
                    case (int)Constant.ModuleType.RA30_240:
                        module = new ModuleRA30_240(moduleVersion, i);
                        break;
                    case (int)Constant.ModuleType.RA30_241:
                        module = new ModuleRA30_241(moduleVersion, i);
                        break;
                    case (int)Constant.ModuleType.RA30_242:
                        module = new ModuleRA30_242(moduleVersion, i);
                        break;
                    case (int)Constant.ModuleType.RA30_243:
                        module = new ModuleRA30_243(moduleVersion, i);
                        break;
                    case (int)Constant.ModuleType.None:
                        module = new ModuleNone();
                        break;
                    default:
                        module = new ModuleUnknown(moduleID, moduleVersion, i);
                        break;
                }

                // Branches on module.Type, not on moduleID. An empty slot shows "-" in both
                // columns; other slots show module.Name and "Ver." followed by module.Version.
                if (module.Type == (int)Constant.ModuleType.None)
                {
                    //  モジュールなしの場合
                    SlotModuleName[i] = "-";
                    SlotModuleVersion[i] = "-";
                }
                else
                {
                    //  モジュールありの場合
                    SlotModuleName[i] = module.Name;
                    SlotModuleVersion[i] = $"Ver.{module.Version}";
                }
            }
        }

        /// <summary>
        /// Both arrays are fixed at nine entries and reused, so a second SetModule call overwrites
        /// them in place.
        /// </summary>
        public string[] SlotModuleName { get; set; } = new string[9];
        public string[] SlotModuleVersion { get; set; } = new string[9];
        #endregion RAOSParameter

        #region RASystem
        public int Major { get; set; }
        public int Minor { get; set; }
        public int Revision { get; set; }
        public string Beta { get; set; }

        /// <summary>
        /// Beta is appended with no separator, and an empty Beta leaves just
        /// "Major.Minor.Revision".
        /// </summary>
        public string Version { get => $"{Major}.{Minor}.{Revision}{Beta}"; }
        #endregion RASystem

        #region Sizeファイルサイズ
        public ulong FileSize { get; set; }

        /// <summary>
        /// Uses decimal steps of 1000 and strict greater-than comparisons, rounding with F2 in the
        /// current culture. Exactly 1000 bytes prints "1000 B", 1500 prints "1.50 KB", and
        /// 2,500,000 prints "2.50 MB".
        /// </summary>
        public string GetFileSizeString()
        {

            if (FileSize > 1000000000000)
            {
                return $"{FileSize / 1000000000000.0:F2} TB";
            }
            else if (FileSize > 1000000000)
            {
                return $"{FileSize / 1000000000.0:F2} GB";
            }
            else if (FileSize > 1000000)
            {
                return $"{FileSize / 1000000.0:F2} MB";
            }
            else if (FileSize > 1000)
            {
                return $"{FileSize / 1000.0:F2} KB";
            }
            else
            {
                return $"{FileSize} B";
            }
        }
        #endregion

        #region RARecordParameter
        public RA3100RecordParameter.ControlModeEnum ControlMode { get; set; }
        public RA3100RecordParameter.PresetEnum RecordMode { get; set; }
        public bool CustomFunctionStartTrig { get; set; }
        public bool CustomFunctionStopTrig { get; set; }
        public bool CustomFunctionRepeatRecord { get; set; }
        public bool CustomFunctionIntervalTime { get; set; }
        public bool CustomFunctionStartTime { get; set; }
        public bool CustomFunctionWindowRecord { get; set; }

        /// <summary>
        /// Matches the six custom flags against fixed combinations, and each branch requires every
        /// flag it does not name to be false. The text is the RecordMode_Custom_ string, then " [
        /// ", the named parts joined by " + ", then " ]". For example, StartTrig with RepeatRecord
        /// alone gives the trigger and repeat-record texts in brackets.
        /// </summary>
        private string GetCustomRecordModeString()
        {
            string retString = string.Empty;
            // With no flag set, the normal-mode text is shown in the brackets.
            if (!CustomFunctionStartTrig && !CustomFunctionStopTrig && !CustomFunctionRepeatRecord && !CustomFunctionIntervalTime && !CustomFunctionStartTime && !CustomFunctionWindowRecord)
            {
                retString = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + " [ " +
                ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Nomal_") + " ]";
            }
            else if (CustomFunctionStartTrig && !CustomFunctionStopTrig && !CustomFunctionRepeatRecord && !CustomFunctionIntervalTime && !CustomFunctionStartTime && !CustomFunctionWindowRecord)
            {
                retString = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + " [ " +
                ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_") + " ]";
            }
            else if (!CustomFunctionStartTrig && CustomFunctionStopTrig && !CustomFunctionRepeatRecord && !CustomFunctionIntervalTime && !CustomFunctionStartTime && !CustomFunctionWindowRecord)
            {
                retString = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + " [ " +
                ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_StopTrigger_") + " ]";
            }
            else if (!CustomFunctionStartTrig && !CustomFunctionStopTrig && CustomFunctionRepeatRecord && !CustomFunctionIntervalTime && !CustomFunctionStartTime && !CustomFunctionWindowRecord)
            {
                retString = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + " [ " +
                ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_RepeatRecord_") + " ]";
            }
            else if (CustomFunctionStartTrig && CustomFunctionStopTrig && !CustomFunctionRepeatRecord && !CustomFunctionIntervalTime && !CustomFunctionStartTime && !CustomFunctionWindowRecord)
            {
                // Combinations of two or three trigger and repeat flags list trigger first, then
                // stop trigger, then repeat record.
                retString = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + " [ " +
                ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_") + " + " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_StopTrigger_") + " ]";
            }
            else if (CustomFunctionStartTrig && !CustomFunctionStopTrig && CustomFunctionRepeatRecord && !CustomFunctionIntervalTime && !CustomFunctionStartTime && !CustomFunctionWindowRecord)
            {
                retString = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + " [ " +
                ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_") + " + " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_RepeatRecord_") + " ]";
            }
            else if (!CustomFunctionStartTrig && CustomFunctionStopTrig && CustomFunctionRepeatRecord && !CustomFunctionIntervalTime && !CustomFunctionStartTime && !CustomFunctionWindowRecord)
            {
                retString = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + " [ " +
                ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_StopTrigger_") + " + " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_RepeatRecord_") + " ]";
            }
            else if (CustomFunctionStartTrig && CustomFunctionStopTrig && CustomFunctionRepeatRecord && !CustomFunctionIntervalTime && !CustomFunctionStartTime && !CustomFunctionWindowRecord)
            {
                retString = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + " [ " +
                ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_") + " + " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_StopTrigger_") + " + " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_RepeatRecord_") + " ]";
            }
            else if (!CustomFunctionStartTrig && !CustomFunctionStopTrig && !CustomFunctionRepeatRecord && CustomFunctionIntervalTime && !CustomFunctionStartTime && !CustomFunctionWindowRecord)
            {
                // IntervalTime is matched alone or with StartTrig only; interval with stop trigger
                // or repeat falls through to the bare custom text.
                retString = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + " [ " +
                ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Interval_") + " ]";
            }
            else if (CustomFunctionStartTrig && !CustomFunctionStopTrig && !CustomFunctionRepeatRecord && CustomFunctionIntervalTime && !CustomFunctionStartTime && !CustomFunctionWindowRecord)
            {
                retString = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + " [ " +
                ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_") + " + " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Interval_") + " ]";
            }
            else if (!CustomFunctionStartTrig && !CustomFunctionStopTrig && !CustomFunctionRepeatRecord && !CustomFunctionIntervalTime && CustomFunctionStartTime && !CustomFunctionWindowRecord)
            {
                retString = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + " [ " +
                ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Time_") + " ]";
            }
            else if (CustomFunctionStartTrig && !CustomFunctionStopTrig && !CustomFunctionRepeatRecord && !CustomFunctionIntervalTime && CustomFunctionStartTime && !CustomFunctionWindowRecord)
            {
                // In every combination that includes StartTime, the time text comes first, ahead
                // of the trigger, stop-trigger or interval text.
                retString = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + " [ " +
                ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Time_") + " + " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_") + " ]";
            }
            else if (!CustomFunctionStartTrig && CustomFunctionStopTrig && !CustomFunctionRepeatRecord && !CustomFunctionIntervalTime && CustomFunctionStartTime && !CustomFunctionWindowRecord)
            {
                retString = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + " [ " +
                ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Time_") + " + " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_StopTrigger_") + " ]";
            }
            else if (CustomFunctionStartTrig && CustomFunctionStopTrig && !CustomFunctionRepeatRecord && !CustomFunctionIntervalTime && CustomFunctionStartTime && !CustomFunctionWindowRecord)
            {
                retString = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + " [ " +
                ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Time_") + " + " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_") + " + " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_StopTrigger_") + " ]";
            }
            else if (!CustomFunctionStartTrig && !CustomFunctionStopTrig && !CustomFunctionRepeatRecord && CustomFunctionIntervalTime && CustomFunctionStartTime && !CustomFunctionWindowRecord)
            {
                retString = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + " [ " +
                ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Time_") + " + " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Interval_") + " ]";
            }
            else if (CustomFunctionStartTrig && !CustomFunctionStopTrig && !CustomFunctionRepeatRecord && CustomFunctionIntervalTime && CustomFunctionStartTime && !CustomFunctionWindowRecord)
            {
                retString = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + " [ " +
                ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Time_") + " + " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_") + " + " + ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Interval_") + " ]";
            }
            else if (!CustomFunctionStartTrig && !CustomFunctionStopTrig && !CustomFunctionRepeatRecord && !CustomFunctionIntervalTime && !CustomFunctionStartTime && CustomFunctionWindowRecord)
            {
                // WindowRecord is matched only on its own; Window combined with any other flag
                // reaches the final else.
                retString = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + " [ " +
                ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Window_") + " ]";
            }
            else
            {
                // Any combination not listed above falls back to the custom text with no brackets.
                retString = ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_");
            }

            return retString;
        }
        /// <summary>
        /// Maps each preset to one resource string, and only Custom builds its text from the six
        /// flags. A RecordMode outside the listed cases reaches the final return and gives an empty
        /// string.
        /// </summary>
        public string GetRecordModeString()
        {
            switch (RecordMode)
            {
                case RA3100RecordParameter.PresetEnum.Normal: return ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Nomal_");
                case RA3100RecordParameter.PresetEnum.StartTime: return ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Time_");
                case RA3100RecordParameter.PresetEnum.StartTrigger: return ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_");
                case RA3100RecordParameter.PresetEnum.Interval: return ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Interval_");
                case RA3100RecordParameter.PresetEnum.StartTime_StartTrigger: return ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_TimeTrigger_");
                case RA3100RecordParameter.PresetEnum.StartTime_Interval: return ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_TimeInterval_");
                case RA3100RecordParameter.PresetEnum.StartTrigger_Interval: return ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_TriggerInterval_");
                case RA3100RecordParameter.PresetEnum.StartTime_StartTrigger_Interval: return ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_TimeTriggerInterval_");
                case RA3100RecordParameter.PresetEnum.Window: return ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Window_");
                case RA3100RecordParameter.PresetEnum.Custom: return GetCustomRecordModeString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Raw values from each section's RecordActive key, left as integers.
        /// </summary>
        public int PrinterActive { get; set; }
        public int SSDActive { get; set; }
        public int MemoryActive { get; set; }

        public SamplingTime.SamplingTimeSelect PrinterSamplingTime { get; set; }
        public SamplingTime.SamplingTimeSelect SSDSamplingTime { get; set; }
        public SamplingTime.SamplingTimeSelect MemorySamplingTime { get; set; }

        /// <summary>
        /// Never read from the archive. MemoryDataType has neither a setter nor an initializer, so
        /// it always holds the enum's default value.
        /// </summary>
        public RA3100RecordParameter.SampleDataType PrinterDataType { get; } = RA3100RecordParameter.SampleDataType.PP;
        public RA3100RecordParameter.SampleDataType SSDDataType { get; set; }
        public RA3100RecordParameter.SampleDataType MemoryDataType { get; }
        #endregion RARecordParameter

        #region RAEthernetCommSetting
        //  DHCP
        public int IPAddressDHCP { get; set; }
        //  IP Address
        public IPAddress IPAddress { get; set; }


        /// <summary>
        /// Only the value 1 counts as DHCP. Any other value prints IPAddress, which is null until
        /// ReadedDetailedInfo succeeds, so calling this earlier throws.
        /// </summary>
        public string GetIPAddressString()
        {
            if (IPAddressDHCP == 1)//DHCPならDHCPと表示
            {
                return ResourceLoader.GetForViewIndependentUse().GetString("GetAutomatically_");
            }

            //Staticなら取得したIPADDRESSを表示
            return IPAddress.ToString();
        }

        #endregion RAEthernetCommSetting

        #region RAServer
        public bool WebServerActive { get; set; }
        public bool FTPServerActive { get; set; }
        #endregion RAServer

        #region RADataTransfer
        public bool DataTransferActive { get; set; }
        #endregion RADataTransfer

        #region RASystemParameter
        public bool AutoDelete { get; set; }
        #endregion RASystemParameter
        #endregion Config情報設定項目


        #region 関数

        #region Remove
        /// <summary>
        /// Deletes the file at Path through SetFileRemove, using the view model's ComRACentral and
        /// shared status. The result is returned unchanged, and it is null when the UI mode is
        /// neither Standalone nor Viewer.
        /// </summary>
        public async Task<ComRACentral.CmdResult> Remove(MainPageViewModel mainViewModel)
        {
            //SmartCenter2からファイル削除
            ComRACentral.CmdResult cmdResult =
                await SetFileRemove(mainViewModel.MainControl.ComRACentral, mainViewModel.MainControl.RA3100.RA3100Status, this.Path);

            return cmdResult;
        }
        #endregion Remove


        #region Export
        /// <summary>
        /// Opens the destination folder, ensures the Constant.EnvExportFolder subfolder exists,
        /// then copies Path into it under the same file name. The target path is built by plain
        /// string concatenation, so the same string is used for both the copy and the cleanup.
        /// </summary>
        public async Task<ComRACentral.CmdResult> Export(MainPageViewModel mainViewModel, string destinationFolderPath)
        {
            //使用機器にエクスポート先の準備
            Windows.Storage.StorageFolder folder = await Windows.Storage.StorageFolder.GetFolderFromPathAsync(destinationFolderPath);
            // OpenIfExists keeps an existing export folder and anything already inside it.
            await Utility.CreateFolderAsyncRetry(folder, Constant.EnvExportFolder, CreationCollisionOption.OpenIfExists);

            //SmartCenter2からファイルコピー
            ComRACentral.CmdResult cmdResult =
                await SetFileCopy(mainViewModel.MainControl.ComRACentral, mainViewModel.MainControl.RA3100.RA3100Status, this.Path, destinationFolderPath + Constant.EnvExportFolder + @"\" + this.FileName);
            // On NAK, the partly written target is removed. The removal's own result is ignored,
            // and the copy's result is returned.
            if (cmdResult.Ret == ComRACentral.CmdResult.Result.NAK)
            {
                //失敗したらコピー途中で作成されデータが0byteのファイルを削除 
                await SetFileRemove(mainViewModel.MainControl.ComRACentral, mainViewModel.MainControl.RA3100.RA3100Status, destinationFolderPath + Constant.EnvExportFolder + @"\" + this.FileName);
            }

            return cmdResult;
        }
        #endregion Export


        #region Import
        /// <summary>
        /// Follows the same pattern as Export but copies into Constant.EnvFolderName and does not
        /// create that folder first.
        /// </summary>
        public async Task<ComRACentral.CmdResult> Import(MainPageViewModel mainViewModel, string destinationFolderPath)
        {
            //SmartCenter2にファイルコピー
            ComRACentral.CmdResult cmdResult =
                await SetFileCopy(mainViewModel.MainControl.ComRACentral, mainViewModel.MainControl.RA3100.RA3100Status, this.Path, destinationFolderPath + Constant.EnvFolderName + @"\" + this.FileName);

            // As in Export, only a NAK triggers the cleanup. Any other result, including null, is
            // passed back unchanged.
            if (cmdResult.Ret == ComRACentral.CmdResult.Result.NAK)
            {
                //失敗したらコピー途中で作成されデータが0byteのファイルを削除 
                await SetFileRemove(mainViewModel.MainControl.ComRACentral, mainViewModel.MainControl.RA3100.RA3100Status, destinationFolderPath + Constant.EnvFolderName + @"\" + this.FileName);
            }

            return cmdResult;
        }
        #endregion Import


        #region  リカバリー
        /// <summary>
        /// Runs the numbered restore procedure and reports one FileControlSequence value. Each step
        /// must succeed in order: the Env folder is cleared, the archive is copied there, the
        /// restore is requested, then the method waits and reads the outcome.
        /// </summary>
        public async Task<FileControlSequence.enFileControlSequence> Recovery(ViewModels.MainPageViewModel MainViewModel, UserControls.UctlRestorSelectionDialog.RestorItemsEnum selectedItems)
        {
            /**********************************************
             * リカバリー手順
             * ①RBOXのTempフォルダの中にEnvフォルダを作成する
             * ②TempFolder\Envフォルダにコピーする
             * ③リストア情報の指定
             * ④リストア
             * ⑤リストア完了までループして待つ
             * ⑥リカバリープロセス終了時のステータスを判定する
             **********************************************/

            try
            {
                //Envフォルダの削除
                var item = await StorageFolder.GetFolderFromPathAsync(Constant.TempFolder + @"\Env");
                // A failure here, including the folder not existing yet, is ignored so that the
                // copy proceeds regardless.
                await item.DeleteAsync();
            }
            catch
            {
                //Do nothing.
            }

            //TempFolder\Envフォルダにコピーする
            string path = this.Path.Replace("^", "^^").Replace("&", "^&").Replace("`", "``"); //特殊文字のエスケープ
            // Before sending, carets are doubled first, so the carets added for ampersands and
            // backticks are not doubled again; for example, a^b&c becomes a^^b^&c. The E31
            // parameters are "1," followed by the escaped source and the Env folder, and a long
            // timeout is passed for large copies.
            ComRACentral.CmdResult cretResult = await MainViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.E31, "1," + path + "," + Constant.TempFolder + @"\Env", 300000);//コピーサイズが大きいため、時間を設定
            // Anything other than ACK stops the procedure before the restore request is made.
            if (cretResult.Ret != ComRACentral.CmdResult.Result.ACK)
            {
                //前回のリストア結果で、いつまでも完了しないことを防ぐ
                return FileControlSequence.enFileControlSequence.Recovery_Err;
            }


            // Snapshot of the restore counter, taken before SetRecovery. The wait loop below
            // treats any change from this value as the restore having finished, so it must be read
            // before the request.
            uint recoveryCount = MainViewModel.MainControl.RA3100.RA3100Status.SettingRecoveryStatus.RecoveryCount;

            //リストア情報の指定
            cretResult = await this.SetRecovery(MainViewModel.MainControl.ComRACentral, Constant.TempFolder + @"\Env", selectedItems);
            // If the restore request is not acknowledged, the method returns before the wait loop,
            // which would otherwise never see the counter change.
            if (cretResult.Ret != ComRACentral.CmdResult.Result.ACK)
            {
                return FileControlSequence.enFileControlSequence.Recovery_Err;
            }

            //リストアが完了するまで待つ
            await Task.Delay(1000);//リストアが電源切断状態に遷移（RECOVERY_STEP10完了）したら次に進む
            // Polls every 100 ms with no timeout, so it returns only once RecoveryCount differs
            // from the snapshot.
            while (recoveryCount == MainViewModel.MainControl.RA3100.RA3100Status.SettingRecoveryStatus.RecoveryCount)
            {
                await Task.Delay(100);
            }

            StorageFolder resultFolder;
            try
            {
                // The Env folder must still be openable after the restore; otherwise the result is
                // a general error.
                resultFolder = await StorageFolder.GetFolderFromPathAsync(Constant.TempFolder + @"\Env");
            }
            catch
            {
                return FileControlSequence.enFileControlSequence.Recovery_Err;
            }

            //リストアで取り込んだファイルの結果を確認する
            switch (MainViewModel.MainControl.RA3100.RA3100Status.SettingRecoveryStatus.RecoveryStatus)
            {
                // Statuses 2 and 3 both pass the folder to MainViewModel.Recovery and differ only
                // in the value returned. Status 5 returns the version-difference error without
                // calling it, while 4 and any other value fall through to the general error.
                case 2: //リストア執行中

                    await MainViewModel.Recovery(resultFolder, selectedItems);
                    return FileControlSequence.enFileControlSequence.Recovery_Done;

                case 3: //リストア完了

                    await MainViewModel.Recovery(resultFolder, selectedItems);
                    return FileControlSequence.enFileControlSequence.Recovery_Done_ModuleDiff;

                case 4: //リストア執行中に異常終了

                    break;

                case 5: //リストア完了後にバージョン相違判定

                    return FileControlSequence.enFileControlSequence.Recovery_Err_VerDiff;

                default:

                    break;
            }

            return FileControlSequence.enFileControlSequence.Recovery_Err;
        }
        #endregion リカバリー


        #region 単独設定執行

        #region ファイル削除
        /// <summary>
        /// 単独設定執行
        /// </summary>
        /// <param name="status"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        async Task<ComRACentral.CmdResult> SetFileRemove(ComRACentral central, RA3100Status status, string path)
        {
            //自動読み込みの関係にてから判定
            ComRACentral.CmdResult result = null;

            // In Standalone mode the delete goes to the device as F03. The method waits while
            // FileControlStatus is 1 to 4, sends, pauses 200 ms, waits again, and turns a final
            // status of 5 into a NAK even if the command itself was acknowledged.
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                // Polls every 30 ms with no timeout, so the command is sent only after the status
                // leaves the 1 to 4 range.
                while (status.FileControlStatus == 1 || status.FileControlStatus == 2 || status.FileControlStatus == 3 || status.FileControlStatus == 4)
                {

                    await System.Threading.Tasks.Task.Delay(30);
                }

                result = await central.SendCmdRet(ComRACentral.CommandCode.F03, path);

                // The pause comes between the send and the second wait, so that the second loop
                // reads the status only after the command has had time to change it.
                await System.Threading.Tasks.Task.Delay(200);

                while (status.FileControlStatus == 1 || status.FileControlStatus == 2 || status.FileControlStatus == 3 || status.FileControlStatus == 4)
                {

                    await System.Threading.Tasks.Task.Delay(30);
                }
                //エラー判定
                if (status.FileControlStatus == 5)
                {
                    result = new ComRACentral.CmdResult(ComRACentral.CmdResult.Result.NAK, ComRACentral.CommandCode.F03);
                }

            }


            //Viewerの場合は、ファイル削除
            //リストア後のリブート時は、メモリに格納したファイルは削除する
            if (App.UIFMode.Mode == UIFMode.mode.Viewer)
            {
                // In Viewer mode the file is deleted locally. If path equals this entry's Path,
                // the already-loaded File is reused; otherwise the file is looked up by path.
                // Success gives ACK and any exception gives NAK, both with CommandCode.NON.
                try
                {
                    StorageFile target = path == Path ? File : await StorageFile.GetFileFromPathAsync(path);
                    // If target is null, the result stays as it was before this block, which in
                    // Viewer mode is null.
                    if (target != null)
                    {
                        await target.DeleteAsync();
                        result = new ComRACentral.CmdResult(ComRACentral.CmdResult.Result.ACK, ComRACentral.CommandCode.NON);
                    }

                }
                catch (Exception)
                {
                    result = new ComRACentral.CmdResult(ComRACentral.CmdResult.Result.NAK, ComRACentral.CommandCode.NON);
                }


            }

            // In a mode other than Standalone or Viewer, neither block runs and the result is
            // null.
            return result;
        }
        #endregion ファイル削除


        #region ファイルコピー
        /// <summary>
        /// ファイルコピー
        /// </summary>
        /// <param name="status"></param>
        /// <param name="FromPath"></param>
        /// <param name="ToPath"></param>
        /// <returns></returns>
        async Task<ComRACentral.CmdResult> SetFileCopy(ComRACentral central, RA3100Status status, string FromPath, string ToPath)
        {
            // Follows the same wait, send, pause, wait sequence as the Standalone delete, but with
            // no mode check. It uses SendCmdRetRetry with F01 and "from,to" as one comma-joined
            // parameter, so the device reads the two paths separated by that comma.
            ComRACentral.CmdResult result = null;

            while (status.FileControlStatus == 1 || status.FileControlStatus == 2 || status.FileControlStatus == 3 || status.FileControlStatus == 4)
            {

                await System.Threading.Tasks.Task.Delay(30);
            }

            result
                = await central.SendCmdRetRetry(ComRACentral.CommandCode.F01, FromPath + "," + ToPath, 60000, 5, 50);

            await System.Threading.Tasks.Task.Delay(200);

            // This second wait covers the copy itself; the final status, not the command reply,
            // decides success.
            while (status.FileControlStatus == 1 || status.FileControlStatus == 2 || status.FileControlStatus == 3 || status.FileControlStatus == 4)
            {

                await System.Threading.Tasks.Task.Delay(30);
            }

            // A final status of 5 overrides whatever SendCmdRetRetry returned and produces a NAK
            // for F01.
            if (status.FileControlStatus == 5)
            {
                result = new ComRACentral.CmdResult(ComRACentral.CmdResult.Result.NAK, ComRACentral.CommandCode.F01);
            }

            return result;
        }
        #endregion ファイルコピー


        #region ファイルリストア
        /// <summary>
        /// ファイルリストア
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        async Task<ComRACentral.CmdResult> SetRecovery(ComRACentral central, string path, UserControls.UctlRestorSelectionDialog.RestorItemsEnum restorItems)
        {
            // Builds three integer masks from the selected items and sends them as S29
            // "Flag1,Flag2,Flag3,path". Flag1 always has 1 set, so with nothing selected the
            // message is "1,0,0,path"; Recording, Buzzer and PCName give "3,1,1,path".
            int Flag1 = 1;

            int Flag2 = 0;

            int Flag3 = 0;

            Flag1 |= restorItems.HasFlag(UserControls.UctlRestorSelectionDialog.RestorItemsEnum.Recording) ? 2 : 0;

            Flag2 |= restorItems.HasFlag(UserControls.UctlRestorSelectionDialog.RestorItemsEnum.Buzzer) ? 1 : 0;
            Flag2 |= restorItems.HasFlag(UserControls.UctlRestorSelectionDialog.RestorItemsEnum.Other) ? 10 : 0;
            // Selecting Connection sets values in two masks at once: 4 in Flag2 here and 16 in
            // Flag3 below.
            Flag2 |= restorItems.HasFlag(UserControls.UctlRestorSelectionDialog.RestorItemsEnum.Connection) ? 4 : 0;

            // Flag3 collects the PC name, language, time zoom, brightness and connection
            // selections as 1, 2, 4, 8 and 16.
            Flag3 |= restorItems.HasFlag(UserControls.UctlRestorSelectionDialog.RestorItemsEnum.PCName) ? 1 : 0;
            Flag3 |= restorItems.HasFlag(UserControls.UctlRestorSelectionDialog.RestorItemsEnum.Language) ? 2 : 0;
            Flag3 |= restorItems.HasFlag(UserControls.UctlRestorSelectionDialog.RestorItemsEnum.TimeZoom) ? 4 : 0;
            Flag3 |= restorItems.HasFlag(UserControls.UctlRestorSelectionDialog.RestorItemsEnum.DisplayBrightness) ? 8 : 0;
            Flag3 |= restorItems.HasFlag(UserControls.UctlRestorSelectionDialog.RestorItemsEnum.Connection) ? 16 : 0;


            // The reply is returned as it is. Recovery treats anything other than ACK as an error
            // and never starts its wait loop.
            ComRACentral.CmdResult result
                    = await central.SendCmdRet(ComRACentral.CommandCode.S29, Flag1 + "," + Flag2 + "," + Flag3 + "," + path);
            return result;
        }

        #endregion ファイルリストア

        #endregion
    }
    #endregion 関数
}
