/*
 * Drives the version tab of the settings pivot. When the pivot selects the version index, it fills
 * bindable strings with the serial number, OS, system, main FPGA, printer FPGA and per-slot module
 * details, plus warning texts. It also runs the system and module update flows from two button
 * handlers. Initialize must run first: it keeps the MainPageViewModel, subscribes to its property
 * changes and pads the per-slot collections that VerPanelOpen later writes by index. Dispatcher
 * must be set before the panel opens. Each update flow goes confirmation dialog, progress dialog,
 * ViewModel.SystemUpdate, then a device command, and reports failure on an exception or a NAK.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Windows.ApplicationModel.Resources;
using Windows.Storage;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using static Omniace.Models.RA3100Status;
using Omniace.UserControls;
using static Omniace.UserControls.UctlDialogBox;

namespace Omniace.ViewModels
{
    public class UctlSettingVerViewModel : Prism.Windows.Mvvm.ViewModelBase
    {
        #region Member

        string _StrSerialNumber;
        public string StrSerialNumber { get { return _StrSerialNumber; } set { SetProperty(ref _StrSerialNumber, value); } }
        string _StrOSVer;
        public string StrOSVer { get { return _StrOSVer; } set { SetProperty(ref _StrOSVer, value); } }
        string _StrSysyemVer;
        public string StrSysyemVer { get { return _StrSysyemVer; } set { SetProperty(ref _StrSysyemVer, value); } }

        string _StrMainFPGAVer;
        public string StrMainFPGAVer { get { return _StrMainFPGAVer; } set { SetProperty(ref _StrMainFPGAVer, value); } }
        string _StrPrinterFPGAVer;
        public string StrPrinterFPGAVer { get { return _StrPrinterFPGAVer; } set { SetProperty(ref _StrPrinterFPGAVer, value); } }

        /// <summary>
        /// Per-slot collections are indexed by slot number. They are padded to Constant.SlotNum in
        /// InitializeVerParam and afterwards only overwritten by index, so the bound lists keep one
        /// row per slot.
        /// </summary>
        ObservableCollection<string> _StrModuleName = new ObservableCollection<string>();
        public ObservableCollection<string> StrModuleName { get { return _StrModuleName; } set { SetProperty(ref _StrModuleName, value); } }
        ObservableCollection<string> _StrModuleVer = new ObservableCollection<string>();
        public ObservableCollection<string> StrModuleVer { get { return _StrModuleVer; } set { SetProperty(ref _StrModuleVer, value); } }

        /// <summary>
        /// Shared progress dialog, initialized in Initialize. Each update flow opens it and closes
        /// it on every failure path.
        /// </summary>
        UctlMessageDialogBox MessageDialog = new UctlMessageDialogBox();

        string _StrSysyemIndicator;
        public string StrSysyemIndicator { get { return _StrSysyemIndicator; } set { SetProperty(ref _StrSysyemIndicator, value); } }
        ObservableCollection<string> _StrModuleIndicator = new ObservableCollection<string>();
        public ObservableCollection<string> StrModuleIndicator { get { return _StrModuleIndicator; } set { SetProperty(ref _StrModuleIndicator, value); } }

        public MainPageViewModel ViewModel { get; set; }

        /// <summary>
        /// Must be assigned by the owner before the version panel opens, because SetModuleIndicator
        /// posts all its writes through it.
        /// </summary>
        public CoreDispatcher Dispatcher { get; set; }

        /// <summary>
        /// Only UpdateRequired produces indicator text; Supported and NewUpdate both clear it.
        /// </summary>
        public enum enSystemSupportStatus
        {
            Supported,
            UpdateRequired,
            NewUpdate,
        }

        /// <summary>
        /// Compared with file names in the root of each removable drive, together with a FileType
        /// check, by SystemUpDater.
        /// </summary>
        string UpdateFileName = "update";

        #endregion

        #region overrideMethod

        /// <summary>
        /// InitializeVerParam has to run here, before any pivot change can reach VerPanelOpen,
        /// which assigns StrModuleName, StrModuleVer and StrModuleIndicator by index and needs
        /// every slot entry to exist.
        /// </summary>
        public void Initialize(MainPageViewModel viewModel)
        {
            ViewModel = viewModel;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            InitializeVerParam();
            MessageDialog.Initialize(ViewModel);
        }

        #endregion

        #region Method

        void SetSystemIndicator(enSystemSupportStatus inSupportStatus)
        {
            switch (inSupportStatus)
            {
                case enSystemSupportStatus.Supported:
                    StrSysyemIndicator = "";
                    break;
                case enSystemSupportStatus.UpdateRequired:
                    // The required-update text is two localized strings joined by a CRLF, so it
                    // shows on two lines.
                    StrSysyemIndicator = ResourceLoader.GetForViewIndependentUse().GetString(@"NeedsUpdate") + "\r\n" + ResourceLoader.GetForViewIndependentUse().GetString(@"PleaseDownloadUpdateFile");
                    break;
                case enSystemSupportStatus.NewUpdate:
                    StrSysyemIndicator = "";
                    break;
            }
        }

        #region ModuleUpdateParameters

        /// <summary>
        /// Runs as async void, so callers cannot wait for it; the indicator write is queued to the
        /// UI thread through Dispatcher. Only the upper bound of inSlot is checked, so any index
        /// from SlotNum up is ignored.
        /// </summary>
        async void SetModuleIndicator(int inSlot)
        {
            if (inSlot >= Constant.SlotNum) return;

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // A module named RA30-112 in any slot except the last (index SlotNum - 1) shows
                // the NotInsertedSlot9 text, and its slot status is never examined.
                if (inSlot != Constant.SlotNum - 1 && ViewModel.MainControl.RA3100.Slot[inSlot].Module.Name == @"RA30-112")
                {
                    StrModuleIndicator[inSlot] = ResourceLoader.GetForViewIndependentUse().GetString(@"NotInsertedSlot9");
                    return;
                }
                switch (ViewModel.MainControl.RA3100.Slot[inSlot].Status)
                {
                    case Slot.SlotStatus.Inserted:
                        StrModuleIndicator[inSlot] = "";
                        break;
                    case Slot.SlotStatus.NewInserted:
                        StrModuleIndicator[inSlot] = "";
                        break;
                    case Slot.SlotStatus.NotSupportedID:
                        StrModuleIndicator[inSlot] = ResourceLoader.GetForViewIndependentUse().GetString(@"NeedsUpdate");
                        break;
                    // An outdated major or minor FPGA version asks for a module update. Any other
                    // FPGA status under NotSupportedVer falls back to the general NeedsUpdate
                    // text.
                    case Slot.SlotStatus.NotSupportedVer:
                        if (ViewModel.MainControl.RA3100.Slot[inSlot].FPGAStatus == Slot.FPGASupportStatus.MajorVerOld ||
                            ViewModel.MainControl.RA3100.Slot[inSlot].FPGAStatus == Slot.FPGASupportStatus.MinorVerOld)
                        {
                            StrModuleIndicator[inSlot] = ResourceLoader.GetForViewIndependentUse().GetString(@"NeedsModuleUpdate");
                        }
                        else
                        {
                            StrModuleIndicator[inSlot] = ResourceLoader.GetForViewIndependentUse().GetString(@"NeedsUpdate");
                        }
                        break;
                    case Slot.SlotStatus.Uninserted:
                        StrModuleIndicator[inSlot] = "";
                        break;
                }
            });
        }

        /// <summary>
        /// The while loops only append, so calling this again adds no duplicates, and collections
        /// already longer than SlotNum stay as they are.
        /// </summary>
        void InitializeVerParam()
        {
            StrSerialNumber = "";
            StrSysyemVer = "";
            StrMainFPGAVer = "";
            StrOSVer = "";
            SetSystemIndicator(enSystemSupportStatus.Supported);
            while (StrModuleName.Count < Constant.SlotNum) StrModuleName.Add("");
            while (StrModuleVer.Count < Constant.SlotNum) StrModuleVer.Add("");
            while (StrModuleIndicator.Count < Constant.SlotNum) StrModuleIndicator.Add("");
        }

        #endregion

        #region SystemUpdateParameters

        /// <summary>
        /// A record status of unsupported system version or main FPGA forces UpdateRequired before the FPGA
        /// support code is even looked at.
        /// </summary>
        enSystemSupportStatus CheckSystemSupportStatus()
        {
            switch (ViewModel.MainControl.RA3100.RA3100Status.RecordStatus)
            {
                case Status.SystemVerUnSupport:
                case Status.MainFPGAUnSupport:
                    return enSystemSupportStatus.UpdateRequired;
            }

            // Codes 1 to 4 require an update, 5 and 6 give NewUpdate, and any other value, 0
            // included, counts as Supported. For example, a code of 5 yields NewUpdate, which
            // SetSystemIndicator renders as an empty indicator, the same as Supported.
            switch (ViewModel.MainControl.RA3100.RA3100Status.VerStatus.MainFPGASupportStatus)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                    return enSystemSupportStatus.UpdateRequired;

                case 5:
                case 6:
                    return enSystemSupportStatus.NewUpdate;

                default:
                    return enSystemSupportStatus.Supported;
            }
        }

        #region SystemUpdate

        /// <summary>
        /// Looks for the update file on removable drives after ViewModel.SystemUpdate completes,
        /// then hands its path to the device with command D11.
        /// </summary>
        async void SystemUpDater()
        {
            using (var dialog = new UctlDialogBox(ViewModel))
            {
                string UpdateFilePath = null;
                try
                {
                    MessageDialog.OpenDialog(ResourceLoader.GetForViewIndependentUse().GetString("Update"), ResourceLoader.GetForViewIndependentUse().GetString("Loading"), false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);
                    await ViewModel.SystemUpdate();

                    // Null entries are skipped and only removable drives are scanned. The check at
                    // the end of the outer loop stops the search at the first drive that holds a
                    // match.
                    foreach (var item in ViewModel.PortableStorageManager.StorageList)
                    {
                        if (item is null) continue;

                        if (item.DriveType == System.IO.DriveType.Removable)
                        {
                            StorageFolder Targetfolder = await StorageFolder.GetFolderFromPathAsync(item.Folder.Path);
                            var files = await Targetfolder.GetFilesAsync();
                            foreach (var file in files)
                            {
                                // A match needs the exact name in UpdateFileName and a FileType
                                // equal to ".".
                                if (file.Name == UpdateFileName && file.FileType == @".")
                                {
                                    // The folder path and the file name are joined as they are,
                                    // with no separator added between them.
                                    UpdateFilePath = item.Folder.Path + file.Name;
                                    break;
                                }
                            }
                        }
                        if (!(UpdateFilePath is null)) break;
                    }
                }
                catch (Exception)
                {
                    ViewModel.UpdateUIFsParameter_Status();
                    MessageDialog.CloseDialog();
                    await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Update"), ResourceLoader.GetForViewIndependentUse().GetString("UpdateFailed"), Buttons.OK, false);
                    return;
                }

                // Reached when no removable drive held a matching file, so the user sees
                // UpdateFileNotFound instead of a command being sent.
                if (UpdateFilePath is null)
                {
                    ViewModel.UpdateUIFsParameter_Status();
                    MessageDialog.CloseDialog();
                    await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Update"), ResourceLoader.GetForViewIndependentUse().GetString("UpdateFileNotFound"), Buttons.OK, false);
                    return;
                }

                // Any reply other than NAK returns at once, without closing the progress dialog or
                // refreshing the status here. Only a NAK falls through to the failure report
                // below.
                if ((await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.D11, UpdateFilePath)).Ret != CmdResult.Result.NAK)
                {
                    return;
                }

                ViewModel.UpdateUIFsParameter_Status();
                MessageDialog.CloseDialog();
                await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Update"), ResourceLoader.GetForViewIndependentUse().GetString("UpdateFailed"), Buttons.OK, false);
            }
        }

        #endregion

        #region ModuleUpdate

        /// <summary>
        /// Follows the same sequence as SystemUpDater but searches for no file; it sends D18 with
        /// an empty argument once SystemUpdate completes.
        /// </summary>
        async void ModuleUpDater()
        {
            using (var dialog = new UctlDialogBox(ViewModel))
            {
                try
                {
                    MessageDialog.OpenDialog(ResourceLoader.GetForViewIndependentUse().GetString("ModuleUpdate"), ResourceLoader.GetForViewIndependentUse().GetString("Loading"), false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);
                    await ViewModel.SystemUpdate();
                }
                catch (Exception)
                {
                    ViewModel.UpdateUIFsParameter_Status();
                    MessageDialog.CloseDialog();
                    await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleUpdate"), ResourceLoader.GetForViewIndependentUse().GetString("UpdateFailed"), Buttons.OK, false);
                    return;
                }

                // As in the system flow, a non-NAK reply leaves the progress dialog open and
                // returns, while a NAK shows UpdateFailed.
                if ((await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.D18, "")).Ret != CmdResult.Result.NAK)
                {
                    return;
                }
                ViewModel.UpdateUIFsParameter_Status();
                MessageDialog.CloseDialog();
                await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleUpdate"), ResourceLoader.GetForViewIndependentUse().GetString("UpdateFailed"), Buttons.OK, false);
            }

        }

        #endregion

        #endregion

        void VerPanelOpen()
        {
            StrSerialNumber = @"S/N " + ViewModel.MainControl.RA3100.RA3100OSInfo.SerialNumber;
            StrSysyemVer = App.UIFSystemVer;
            uint upper = 0;
            uint lower = 0;
            uint upperlower = 0;

            // MainFPGAVer packs three version parts into its top three bytes, and the low byte is
            // ignored. For example, 0x01020300 gives upper 1, lower 2 and upperlower 3, shown as
            // "Ver. 1.2.3".
            upper = (ViewModel.MainControl.RA3100.RA3100Status.VerStatus.MainFPGAVer & 0xFF000000) >> 24;
            lower = (ViewModel.MainControl.RA3100.RA3100Status.VerStatus.MainFPGAVer & 0x00FF0000) >> 16;
            upperlower = (ViewModel.MainControl.RA3100.RA3100Status.VerStatus.MainFPGAVer & 0x0000FF00) >> 8;
            StrMainFPGAVer = @"Ver. " + upper.ToString(@"d") + "." + lower.ToString(@"d") + "." + upperlower.ToString(@"d");

            // The system indicator is recomputed from the current device status each time the
            // panel opens, so it follows status changes between visits.
            SetSystemIndicator(CheckSystemSupportStatus());

            StrPrinterFPGAVer = @"Ver. " + ViewModel.MainControl.BuiltInPrinter.FPGAMajorVer + @"."
                                         + ViewModel.MainControl.BuiltInPrinter.FPGAMinorVer + @"."
                                         + ViewModel.MainControl.BuiltInPrinter.FPGARevision;

            StrOSVer = @"Ver. " + ViewModel.MainControl.RA3100.RA3100OSInfo.OSVer +
                          @" / OS build " + ViewModel.MainControl.RA3100.RA3100OSInfo.OSBuild;
            // The slot list on RA3100 is read for indices 0 to SlotNum - 1. Each
            // SetModuleIndicator call is started without being awaited, so the indicators may
            // update after this method returns.
            for (int i = 0; i < Constant.SlotNum; i++)
            {
                StrModuleName[i] = ViewModel.MainControl.RA3100.Slot[i].Module.Name;
                StrModuleVer[i] = @"Ver. " + ViewModel.MainControl.RA3100.Slot[i].Module.Version;
                SetModuleIndicator(i);
            }
        }

        /// <summary>
        /// Empty, but called on every pivot change that leaves the version index.
        /// </summary>
        void VerPanelClose()
        {

        }

        #region Event

        /// <summary>
        /// Only SettingOthersPivotSelectedIndex is handled. The two conditions are complementary,
        /// so exactly one of open or close runs for each change.
        /// </summary>
        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SettingOthersPivotSelectedIndex":
                    if (ViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_Ver)
                    {
                        VerPanelOpen();
                    }
                    if (ViewModel.SettingOthersPivotSelectedIndex != Constant.SettingOthersPivotIndex_Ver)
                    {
                        VerPanelClose();
                    }
                    break;
            }
        }

        /// <summary>
        /// The confirmation dialog is disposed before SystemUpDater starts, and SystemUpDater
        /// creates its own. Because SystemUpDater is async void and not awaited, this handler
        /// returns as soon as the update begins.
        /// </summary>
        public async void SystemUpDateButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult result;
            using (var dialog = new UctlDialogBox(ViewModel))
            {
                result = await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Update"), ResourceLoader.GetForViewIndependentUse().GetString("DoYouUpdateSoftware"), Buttons.OKCancel, true);
            }
            if (result == DialogResult.OK)
            {
                SystemUpDater();
            }
        }
        /// <summary>
        /// Same confirm-then-start pattern as the system button. It asks DoYouUpdateModules and
        /// starts ModuleUpDater only when the user presses OK.
        /// </summary>
        public async void ModuleUpDateButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult result;
            using (var dialog = new UctlDialogBox(ViewModel))
            {
                result = await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleUpdate"), ResourceLoader.GetForViewIndependentUse().GetString("DoYouUpdateModules"), Buttons.OKCancel, true);
            }
            if (result == DialogResult.OK)
            {
                ModuleUpDater();
            }
        }
        #endregion

        #endregion
    }
}
