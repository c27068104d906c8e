using System;
using System.Threading.Tasks;
using Prism.Mvvm;
using Windows.Storage;

namespace Omniace.Models
{
    /// <summary>
    /// The few facts of one record folder that the record lists show: its path and name, start
    /// time, versions and record name. RecordDataInfo adds the detailed ones.
    /// </summary>
    public class SimpleRecordDataInfoForList : BindableBase, IFileControlDialogsFileInfo
    {
        public string Path { get; set; }
        public string FolderName { get; set; }
        private string _DateTime;
        /// <summary>
        /// The start time as the header keeps it ("yyyy/MM/dd HH:mm:ss"); setting it also sets DateTimeForView.
        /// </summary>
        public string DateTime
        {
            get => _DateTime;
            set
            {
                _DateTime = value;
                DateTimeForView = DateTimeToString.GetString(value, DateTimeToString.DateTimeStrType.WithDelimiter, DateTimeToString.DisplayUpTo.Seconds);
            }
        }
        public int Major { get; set; }
        public int Minor { get; set; }
        public int Revision { get; set; }
        public string Beta { get; set; }
        public string Version { get; set; }
        public string RecordVersion { get; set; }
        public string BaseName { get; set; }
        public bool IsAutoNumbering { get; set; }
        public uint AutoNumberingNo { get; set; }
        public RA3100RecordParameter.ControlModeEnum ControlMode { get; set; }

        private bool _Checked;
        public bool Checked
        {
            get => _Checked;
            set => SetProperty(ref _Checked, value);
        }

        /// <summary>
        /// The start time as the lists and prints show it; null until DateTime is set.
        /// </summary>
        public string DateTimeForView { get; set; }

        /// <summary>
        /// The start time in digits only (yyyyMMddHHmmss), for file names.
        /// </summary>
        public string DateTimeForFileName => DateTimeForValue.ToString("yyyyMMddHHmmss");

        /// <summary>
        /// The start time ("yyyy/MM/dd HH:mm:ss" in the header) as a value.
        /// </summary>
        public System.DateTime DateTimeForValue => DateTimeToString.GetDateTimeFromWithDelimiter(DateTime);

        /// <summary>
        /// The record name the dialogs show.
        /// </summary>
        public string Name => BaseName;

        public SimpleRecordDataInfoForList() { }

        public SimpleRecordDataInfoForList(string path)
        {
            Path = path;
            FolderName = System.IO.Path.GetFileName(path);
        }

        public void LoadBaseInfo(StorageFolder folder)
        {
            Path = folder.Path;
            FolderName = folder.Name;
        }

        /// <summary>
        /// Reads the header of the folder at Path off the calling thread and fills the view date;
        /// the lists call it for rows whose DateTimeForView is still null.
        /// </summary>
        public async Task LoadBaseInfo()
        {
            if (await Task.Run(() => ReadSimpleHeader()))
            {
                DateTimeForView = DateTimeToString.GetString(DateTime, DateTimeToString.DateTimeStrType.WithDelimiter, DateTimeToString.DisplayUpTo.Seconds);
                // The list's row is already built and bound to this member when the header is read.
                RaisePropertyChanged(nameof(DateTimeForView));
            }
        }

        /// <summary>
        /// Reads the versions as RA3100Structure does for a full record: the firmware version from
        /// RASystem.txt when present, else from the record header, and the record version from the
        /// header. Leaves the values unset when the header cannot be read.
        /// </summary>
        public async Task LoadVersionInfo()
        {
            try
            {
                var folder = await StorageFolder.GetFolderFromPathAsync(Path);
                var profile = new Profile();
                await profile.Open(await folder.GetFileAsync(Constant.RecordHeaderName));
                var version = RecordDataInfo.GetVersion(profile);
                if (await folder.TryGetItemAsync("RASystem.txt") is StorageFile systemFile)
                {
                    var systemProfile = new Profile();
                    await systemProfile.Open(systemFile);
                    version = RecordDataInfo.GetVersion(systemProfile);
                }
                (Major, Minor, Revision, Beta, Version) = version;
                RecordVersion = RecordDataInfo.GetRecordVersion(profile);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads start time, versions, control mode and record name from the folder's header and
        /// record-name files. Returns false when the record header cannot be read, so the folder
        /// is no record.
        /// </summary>
        public bool ReadSimpleHeader()
        {
            Profile profile = OpenProfile(Constant.RecordHeaderName);
            if (profile == null)
            {
                return false;
            }
            DateTime = RecordDataInfo.GetRecStartTime(profile);
            (Major, Minor, Revision, Beta, Version) = RecordDataInfo.GetVersion(profile);
            RecordVersion = Version;
            Profile systemProfile = OpenProfile("RASystem.txt");
            if (systemProfile != null)
            {
                (Major, Minor, Revision, Beta, Version) = RecordDataInfo.GetVersion(systemProfile);
            }
            ControlMode = RecordDataInfo.GetControlMode(profile);
            (BaseName, IsAutoNumbering, AutoNumberingNo) = RecordDataInfo.GetRecordName(OpenProfile("GUISettingKirokuFile.ini"));
            return true;
        }

        /// <summary>
        /// Removes the record folder at Path: on the recorder with F04 (as CsvInfo.Remove, waiting
        /// while a file command is busy; status 5 afterwards is a NAK), in Viewer mode locally.
        /// </summary>
        public async Task<ComRACentral.CmdResult> Remove(ViewModels.MainPageViewModel mainViewModel)
        {
            ComRACentral.CmdResult cmdResult = null;
            var status = mainViewModel.MainControl.RA3100.RA3100Status;
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                while (status.FileControlStatus >= 1 && status.FileControlStatus <= 4)
                {
                    await Task.Delay(30);
                }
                cmdResult = await mainViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.F04, Path);
                await Task.Delay(200);
                while (status.FileControlStatus >= 1 && status.FileControlStatus <= 4)
                {
                    await Task.Delay(30);
                }
                if (status.FileControlStatus == 5)
                {
                    cmdResult = new ComRACentral.CmdResult(ComRACentral.CmdResult.Result.NAK, ComRACentral.CommandCode.F04);
                }
            }
            if (App.UIFMode.Mode == UIFMode.mode.Viewer)
            {
                try
                {
                    await (await StorageFolder.GetFolderFromPathAsync(Path)).DeleteAsync();
                    cmdResult = new ComRACentral.CmdResult(ComRACentral.CmdResult.Result.ACK, ComRACentral.CommandCode.NON);
                }
                catch (Exception)
                {
                    cmdResult = new ComRACentral.CmdResult(ComRACentral.CmdResult.Result.NAK, ComRACentral.CommandCode.NON);
                }
            }
            return cmdResult;
        }

        /// <summary>
        /// Copies the record folder into the record export folder under destinationFolderPath, as
        /// CsvInfo.Export does for a CSV folder: a folder of the same name there is removed first,
        /// and a refused copy removes what it left.
        /// </summary>
        public async Task<ComRACentral.CmdResult> Export(ViewModels.MainPageViewModel mainViewModel, string destinationFolderPath)
        {
            var destination = await Utility.CreateFolderAsyncRetry(await StorageFolder.GetFolderFromPathAsync(destinationFolderPath), Constant.ExportFolder, CreationCollisionOption.OpenIfExists);
            var copy = new SimpleRecordDataInfoForList(destinationFolderPath + Constant.ExportFolder + "\\" + FolderName);
            if (await destination.TryGetItemAsync(FolderName) != null)
            {
                var removed = await copy.Remove(mainViewModel);
                if (removed.Ret == ComRACentral.CmdResult.Result.NAK)
                {
                    return removed;
                }
            }
            return await CopyTo(mainViewModel, copy);
        }

        /// <summary>
        /// Copies the record folder into the record folder under destinationFolderPath, as
        /// CsvInfo.Import does for a CSV folder.
        /// </summary>
        public async Task<ComRACentral.CmdResult> Import(ViewModels.MainPageViewModel mainViewModel, string destinationFolderPath)
        {
            return await CopyTo(mainViewModel, new SimpleRecordDataInfoForList(destinationFolderPath + Constant.RecordFolderName + "\\" + FolderName));
        }

        private async Task<ComRACentral.CmdResult> CopyTo(ViewModels.MainPageViewModel mainViewModel, SimpleRecordDataInfoForList copy)
        {
            var cmdResult = await CsvInfo.SetFolderCopy(mainViewModel.MainControl.ComRACentral, mainViewModel.MainControl.RA3100.RA3100Status, Path, copy.Path);
            if (cmdResult.Ret == ComRACentral.CmdResult.Result.NAK)
            {
                await copy.Remove(mainViewModel);
            }
            return cmdResult;
        }

        /// <summary>
        /// Restores the recording settings kept in the record folder (MainPageViewModel.Recovery
        /// with the recording items), for the file control dialog's restore step.
        /// </summary>
        public async Task<UserControls.UctlSettingFileControlDialog.FileControlSequence.enFileControlSequence> Recovery(ViewModels.MainPageViewModel mainViewModel)
        {
            try
            {
                await mainViewModel.Recovery(await StorageFolder.GetFolderFromPathAsync(Path), UserControls.UctlRestorSelectionDialog.RestorItemsEnum.Recording);
                return UserControls.UctlSettingFileControlDialog.FileControlSequence.enFileControlSequence.Recovery_Done;
            }
            catch (Exception)
            {
                return UserControls.UctlSettingFileControlDialog.FileControlSequence.enFileControlSequence.Recovery_Err;
            }
        }

        private Profile OpenProfile(string fileName)
        {
            try
            {
                using (var reader = new System.IO.StreamReader(System.IO.Path.Combine(Path, fileName)))
                {
                    var profile = new Profile();
                    profile.Open(reader);
                    return profile;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
