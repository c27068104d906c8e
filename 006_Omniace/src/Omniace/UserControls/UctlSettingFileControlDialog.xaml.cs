/*
 * Runs one reusable dialog for file jobs: import, export, download, delete, recovery, file update,
 * screenshot print and save, media copy selection, log output and setting-file creation.
 * Initialize must run first: it connects the dialog to the main view model and creates a
 * FileControlSequence whose PropertyChanged is handled by Status_PropertyChanged and
 * SequenceChanged. Each Open method stores its inputs in fields, resets the controls through
 * OpenDialog, and then sets Sequence to the first step of its job. Cancel, the existence buttons
 * and changes in the main view then move the sequence on or close the dialog, and InterruptionFlag
 * is the shared signal that stops a running job and the folder-count wait. CloseDialog hides the
 * control, returns Sequence to None and fires a one-shot callback.
 */
using Microsoft.Graphics.Canvas;
using Omniace.Models;
using static Omniace.Models.FTPClient;
using Omniace.ViewModels;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Storage;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingFileControlDialog : UserControl , IDisposable
    {
        /// <summary>
        /// Set by the first Dispose call, so any later call returns at once and does not detach the
        /// handlers a second time.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Assigned in Initialize and used by OpenDialog and CloseDialog to add and remove this
        /// control, so it must be set before any dialog opens.
        /// </summary>
        public MainPageViewModel MainViewModel;
        /// <summary>
        /// Created in Initialize. Its Sequence value is the current step, and every opener,
        /// Cancel_Click and CloseDialog assign it or switch on it.
        /// </summary>
        public FileControlSequence FileControl;
        /// <summary>
        /// Backed by a dependency property. It is emptied when a media selection is cancelled or
        /// when MediaCopyMode returns to None.
        /// </summary>
        public ObservableCollection<StorageDevice> SaveDestinationList {
            get { return (ObservableCollection<StorageDevice>)GetValue(SaveDestinationListProperty); }
            set { SetValue(SaveDestinationListProperty, value); }
        }
        /// <summary>
        /// Taken from the caller by the import and export openers.
        /// </summary>
        public StorageDevice SaveDestination {
            get { return (StorageDevice)GetValue(SaveDestinationProperty); }
            set { SetValue(SaveDestinationProperty, value); }
        }
        /// <summary>
        /// Number of items the job was opened for. OpenAllRemoveDialog sets it to 0 because that
        /// opener gets no count.
        /// </summary>
        private int ExeCount = 0;
        private int RecoveryIndex = 0;
        /// <summary>
        /// The aggregator handed in by the opener. OpenListUpdateDialog takes the main view model's
        /// FTPListUpdateEvent instead.
        /// </summary>
        private EventAggregator Event;
        /// <summary>
        /// OpenDialog clears it and both cancel paths set it. WaitRecordFolderCountChange stops
        /// polling as soon as it is true.
        /// </summary>
        private bool InterruptionFlag;
        private CanvasRenderTarget ScreenshotCRT;
        /// <summary>
        /// Set only by the screenshot and setting-file openers. CloseDialog invokes it and then
        /// clears it.
        /// </summary>
        private CloseDialogCollbackDelegate CloseDialogCollbak;
        /// <summary>
        /// Each opener replaces this with the caller's own collection, so the dialog works on that
        /// object and not on a copy.
        /// </summary>
        private ObservableCollection<IFileControlDialogsFileInfo> RecordDataInfos = new ObservableCollection<IFileControlDialogsFileInfo>();

        /// <summary>
        /// Stored only by the OpenRecoveryDialog overload that takes restore items.
        /// </summary>
        private UctlRestorSelectionDialog.RestorItemsEnum RestorItems;
        /// <summary>
        /// Stored only by OpenImportDialog.
        /// </summary>
        private int MainUnitListCount;
        private System.Collections.Generic.List<string> DistinationItemNameList;
        private bool AutoDeleteActiveStatusBeforeRecovery;

        private bool IsDownload = false;
        /// <summary>
        /// The user's answer on the existence prompt. Openers that use the prompt reset it to None,
        /// and the three existence buttons set it to Overwrite, Skip or Cancel.
        /// </summary>
        private enExistenceMode ExistenceMode;

        private string ExistenceName;

        public UctlSettingFileControlDialog()
        {
            this.InitializeComponent();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path detaches handlers, but the flag is set either way. Each removal
        /// mirrors a subscription made in Initialize, so the view model and the RA3100 parameter no
        /// longer keep this control referenced through their events.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }
            if (disposing)
            {
                // The null checks cover Dispose running before Initialize, when neither object was
                // ever assigned.
                if (MainViewModel != null)
                {
                    // イベント登録解除
                    MainViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
                    MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
                }
                if( FileControl != null)
                {
                    FileControl.PropertyChanged -= Status_PropertyChanged;
                    FileControl.PropertyChanged -= SequenceChanged;
                }
            }
            _disposed = true;
        }

        /// <summary>
        /// Must run before any Open method, since they all rely on MainViewModel and FileControl.
        /// </summary>
        public void Initialize(MainPageViewModel mainViewModel)
        {
            this.MainViewModel = mainViewModel;
            mainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
            mainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;
            this.ViewModel = new UctlSettingFileControlDialogViewModel();
            // The sub text starts hidden. SetDialogSubText shows it again only for non-empty text.
            ViewModel.SubTextVisibility = Visibility.Collapsed;

            FileControl = new FileControlSequence();
            // Both handlers listen on the same PropertyChanged event, and Dispose detaches both.
            FileControl.PropertyChanged += Status_PropertyChanged;
            FileControl.PropertyChanged += SequenceChanged;
        }

        private void MainViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Switching the main view to Record closes the dialog only when it is waiting on
                // media choice, name entry or the overwrite prompt. Every other step, including a
                // running job, is left alone.
                case nameof(MainViewModel.GUIDisplayState):
                    if( MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        switch ((FileControlSequence.enFileControlSequence)FileControl.Sequence)
                        {
                            case FileControlSequence.enFileControlSequence.Copy_MediaSelect:
                            case FileControlSequence.enFileControlSequence.CreateSettingFile_FimeNameEnter:
                                // For Copy_MediaSelect, Cancel_Click clears the destination list
                                // and closes; for name entry it reaches its default case and
                                // closes.
                                Cancel_Click(null, null);
                                break;
                            // Calls CloseDialog directly, because Cancel_Click at this step would
                            // only go back to name entry instead of closing.
                            case FileControlSequence.enFileControlSequence.CreateSettingFile_Overwrite:
                                CloseDialog();
                                break;
                        }
                    }
                    break;
                case nameof(MainViewModel.MediaCopyMode):
                    // When copy mode ends, the media choices offered for it are dropped.
                    if (MainViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.None)
                    {
                        SaveDestinationList.Clear();
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles the RA3100 control-mode event. It waits only while the record status is Record;
        /// in any other status the returned task completes at once.
        /// </summary>
        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            switch (MainViewModel.MainControl.RA3100.RA3100Status.RecordStatus)
            {
                case RA3100Status.Status.Record:
                    await WaitRecordFolderCountChange();
                    break;
            }
        }

        /// <summary>
        /// イメージ保存中はRecordFolderCount変更を待ち合わせ
        /// </summary>
        private async Task WaitRecordFolderCountChange()
        {
            // The count is read once here, and the loop compares against that snapshot, so any
            // change ends the wait. Example: the snapshot is 5, and the loop polls every 20 ms
            // until the count reads anything but 5 or InterruptionFlag is set. There is no
            // timeout, so only those two conditions end it.
            int recordFolderCount = MainViewModel.MainControl.RA3100.RA3100Status.RecordFolderCount;
            while (recordFolderCount == MainViewModel.MainControl.RA3100.RA3100Status.RecordFolderCount
                && false == InterruptionFlag)
            {
                await Task.Delay(20);
            }
        }

        private void OpenDialog()
        {
            // Puts every control into a blank, disabled, hidden state so each step turns on only
            // what it needs.
            SetDialogText("");
            SetOKIsEnabled(false);
            SetCancelIsEnabled(false);
            SetMediaComboBoxVisibility(Visibility.Collapsed);
            SetDetailedReportVisibility(Visibility.Collapsed);
            SetConnectComboBoxVisibility(Visibility.Collapsed);
            SetProgressRingIsActive(false);
            // Clears any interruption left from an earlier cancel, so the new job does not stop at
            // its first check.
            InterruptionFlag = false;
            // The control is registered with the main view model before it is made visible.
            MainViewModel.AddControl(this);
            Visibility = Visibility.Visible;
        }

        public void OpenImportDialog(EventAggregator inUpdateRecordDataList,
                                     ObservableCollection<IFileControlDialogsFileInfo> inMediaRecordDataInfo,
                                     int inImportCount,
                                     StorageDevice inSaveDestination,
                                     int inMainUnitListCount)
        {
            SetDialogTitle(ResourceLoader.GetForViewIndependentUse().GetString("Import_"));
            Event = inUpdateRecordDataList;
            RecordDataInfos = inMediaRecordDataInfo;
            ExeCount = inImportCount;
            // Resets the previous existence answer so the prompt for this job starts unanswered.
            ExistenceMode = enExistenceMode.None;
            SetExistenceModeContinue(false);
            SetExistenceModeVisibility(Visibility.Collapsed);
            SaveDestination = inSaveDestination;
            MainUnitListCount = inMainUnitListCount;
            OpenDialog();
            // Fields and controls are prepared first and Sequence is set last, as in every opener,
            // so whatever reacts to the new step sees the prepared state.
            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Import_Select;
        }
        public void OpenExportDialog(EventAggregator inUpdateMediaRecordDataList,
                                     ObservableCollection<IFileControlDialogsFileInfo> inRecordDataInfo,
                                     int inExportCount,
                                     StorageDevice inSaveDestination)
        {
            SetDialogTitle(ResourceLoader.GetForViewIndependentUse().GetString("Export_"));
            Event = inUpdateMediaRecordDataList;
            RecordDataInfos = inRecordDataInfo;
            ExeCount = inExportCount;
            ExistenceMode = enExistenceMode.None;
            SetExistenceModeContinue(false);
            SetExistenceModeVisibility(Visibility.Collapsed);
            SaveDestination = inSaveDestination;
            OpenDialog();
            // Needs at least one item. If the first item is a PrintInfo, its export name without
            // the last four characters fills the name box; a 12-character name gives its first 8.
            // Substring throws if the name is shorter than four characters.
            if (RecordDataInfos[0] is PrintInfo)
            {   //プリント
                var printInfo = (PrintInfo)RecordDataInfos[0];
                SetFileNameString(printInfo.ExportFileName.Substring(0, (printInfo.ExportFileName.Length - 4)));
            }
            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Export_SetFileName;
        }
        public void OpenDownloadDialog(EventAggregator inUpdateRecordDataList,
                                     ObservableCollection<IFileControlDialogsFileInfo> inMediaRecordDataInfo,
                                     int inDownloadCount)
        {
            SetDialogTitle(ResourceLoader.GetForViewIndependentUse().GetString("Download_"));
            Event = inUpdateRecordDataList;
            RecordDataInfos = inMediaRecordDataInfo;
            ExeCount = inDownloadCount;
            ExistenceMode = enExistenceMode.None;
            SetExistenceModeContinue(false);
            SetExistenceModeVisibility(Visibility.Collapsed);
            OpenDialog();
            // Download has no selection step and starts directly in its doing step.
            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Download_Doing;
        }
        public void OpenRemoveDialog(EventAggregator inUpdateRecordDataList,
                                     ObservableCollection<IFileControlDialogsFileInfo> inRecordDataInfo,
                                     int inRemoveCount)
        {
            SetDialogTitle(ResourceLoader.GetForViewIndependentUse().GetString("Delete_"));
            Event = inUpdateRecordDataList;
            RecordDataInfos = inRecordDataInfo;
            ExeCount = inRemoveCount;
            SetExistenceModeVisibility(Visibility.Collapsed);
            OpenDialog();
            // Deletion starts at once. This opener does not reset ExistenceMode or the continue
            // option.
            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Remove_Doing;
        }
        public void OpenAllRemoveDialog(EventAggregator inUpdateRecordDataList,
                                        ObservableCollection<IFileControlDialogsFileInfo> inRecordDataInfo)
        {
            SetDialogTitle(ResourceLoader.GetForViewIndependentUse().GetString("Delete_"));
            Event = inUpdateRecordDataList;
            RecordDataInfos = inRecordDataInfo;
            // All-remove gets no item count, so ExeCount is zeroed.
            ExeCount = 0;
            SetExistenceModeVisibility(Visibility.Collapsed);
            OpenDialog();
            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.AllRemove_Doing;
        }
        /// <summary>
        /// Recovery sets no Event. This overload leaves RestorItems unchanged and uses a different
        /// title from the overload that takes restore items.
        /// </summary>
        public void OpenRecoveryDialog(ObservableCollection<IFileControlDialogsFileInfo> inRecordDataInfo,
                                       int inRecoveryIndex)
        {
            SetDialogTitle(ResourceLoader.GetForViewIndependentUse().GetString("RecoveryRecordSetting_"));
            RecordDataInfos = inRecordDataInfo;
            RecoveryIndex = inRecoveryIndex;
            SetExistenceModeVisibility(Visibility.Collapsed);
            OpenDialog();
            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Recovery_Doing;
        }
        public void OpenRecoveryDialog(ObservableCollection<IFileControlDialogsFileInfo> inRecordDataInfo,
                                       int inRecoveryIndex,
                                       UctlRestorSelectionDialog.RestorItemsEnum inRestorItems)
        {
            SetDialogTitle(ResourceLoader.GetForViewIndependentUse().GetString("RecoverySetting_"));
            RecordDataInfos = inRecordDataInfo;
            RecoveryIndex = inRecoveryIndex;
            RestorItems = inRestorItems;
            SetExistenceModeVisibility(Visibility.Collapsed);
            OpenDialog();
            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Recovery_Doing;
        }
        public void OpenFileUpdateDialog(EventAggregator inUpdateRecordDataList,
                                     ObservableCollection<IFileControlDialogsFileInfo> inRecordDataInfo,
                                     int inFileUpdateCount)
        {
            SetDialogTitle(ResourceLoader.GetForViewIndependentUse().GetString("FileUpdate_"));
            Event = inUpdateRecordDataList;
            RecordDataInfos = inRecordDataInfo;
            ExeCount = inFileUpdateCount;
            SetExistenceModeVisibility(Visibility.Collapsed);
            OpenDialog();
            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.FileUpdate_Doing;
        }
        /// <summary>
        /// Screenshot openers keep the render target for the job and store the callback that
        /// CloseDialog fires.
        /// </summary>
        public void OpenScreenshotPrintDialog(CanvasRenderTarget crt, CloseDialogCollbackDelegate collback)
        {
            SetDialogTitle(ResourceLoader.GetForViewIndependentUse().GetString("PrintScreenshot_"));
            ScreenshotCRT = crt;
            CloseDialogCollbak = collback;
            SetExistenceModeVisibility(Visibility.Collapsed);
            OpenDialog();
            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.ScreenshotPrint_Doing;
        }
        public void OpenScreenshotSaveDialog(CanvasRenderTarget crt, ObservableCollection<IFileControlDialogsFileInfo> inRecordDataInfo, CloseDialogCollbackDelegate collback)
        {
            SetDialogTitle(ResourceLoader.GetForViewIndependentUse().GetString("SaveScreenshot_"));
            RecordDataInfos = inRecordDataInfo;
            ScreenshotCRT = crt;
            CloseDialogCollbak = collback;
            SetExistenceModeVisibility(Visibility.Collapsed);
            OpenDialog();
            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.ScreenshotSave_Doing;
        }
        public void OpenScreenshotSaveExternalDialog(CanvasRenderTarget crt, ObservableCollection<IFileControlDialogsFileInfo> inRecordDataInfo, CloseDialogCollbackDelegate collback)
        {
            SetDialogTitle(ResourceLoader.GetForViewIndependentUse().GetString("SaveScreenshot_"));
            RecordDataInfos = inRecordDataInfo;
            ScreenshotCRT = crt;
            CloseDialogCollbak = collback;
            SetExistenceModeVisibility(Visibility.Collapsed);
            OpenDialog();
            // External save starts at media selection. Cancel_Click handles that step by clearing
            // the destination list before closing.
            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.ScreenshotSaveExternal_MediaSelect;
        }
        public void OpenMediaSelectDialog(EventAggregator inSetCopyMode)
        {
            SetDialogTitle(ResourceLoader.GetForViewIndependentUse().GetString("Copy_"));
            Event = inSetCopyMode;
            ExistenceMode = enExistenceMode.None;
            SetExistenceModeContinue(false);
            SetExistenceModeVisibility(Visibility.Collapsed);
            OpenDialog();
            FileControl.Sequence = (int)FileControlSequence.enFileControlSequence.Copy_MediaSelect;
        }
        /// <summary>
        /// Sets no title, so the dialog keeps the title from its last use.
        /// </summary>
        public void OpenMediaSelectViewerDialog(EventAggregator inSetCopyMode)
        {
            Event = inSetCopyMode;
            ExistenceMode = enExistenceMode.None;
            SetExistenceModeContinue(false);
            SetExistenceModeVisibility(Visibility.Collapsed);
            OpenDialog();
            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Copy_ViewerSelect;
        }
        public void OpenListUpdateDialog()
        {
            // Uses the main view model's FTP list update event and starts at the connecting step.
            // Like the viewer opener, it sets no title.
            Event = MainViewModel.FTPListUpdateEvent;
            ExistenceMode = enExistenceMode.None;
            SetExistenceModeContinue(false);
            SetExistenceModeVisibility(Visibility.Collapsed);
            OpenDialog();
            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.Copy_ViewerFTPConnecting;
        }
        public void OpenLogExternalDialog()
        {
            // The log title is a fixed string, not a resource. The detailed report starts off, and
            // the existence button visibility is left as it was.
            SetDialogTitle("Log Ex");
            ExistenceMode = enExistenceMode.None;
            SetDetailedReport(false);
            OpenDialog();
            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.OSInfoOutput_MediaSelect;
        }
        public void OpenCreateSettingFileDialog(CloseDialogCollbackDelegate collback)
        {
            SetDialogTitle(ResourceLoader.GetForViewIndependentUse().GetString("CreateSettingFile_"));
            CloseDialogCollbak = collback;
            ExistenceMode = enExistenceMode.None;
            SetExistenceModeContinue(false);
            SetExistenceModeVisibility(Visibility.Collapsed);
            OpenDialog();
            // The flow goes from name entry to the overwrite step. Cancel at the overwrite step
            // returns to name entry instead of closing.
            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.CreateSettingFile_FimeNameEnter;
        }
        public void CloseDialog()
        {
            // CloseDialog resets the sequence to None, so any later step set by the caller starts
            // from a closed dialog.
            MainViewModel.RemoveControl(this);
            Visibility = Visibility.Collapsed;
            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.None;
            SetDialogSubText(string.Empty);
            IsDownload = false;
            // The callback runs after the dialog is hidden and Sequence is None. Clearing it
            // afterwards makes it fire at most once per opening.
            CloseDialogCollbak?.Invoke();
            CloseDialogCollbak = null;
        }

        /// <summary>
        /// Every edit revalidates the trimmed text as a .txt file name. An empty error message
        /// means the name is valid.
        /// </summary>
        private async void FileNameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            //入力チェック
            var (_, errMsg) = await Utility.IsValidFileName(FileNameTextBox.Text.Trim(), string.Empty, ".txt");
            if (errMsg == string.Empty)
            {
                //OKボタン押下可能化
                SetOKIsEnabled(true);
                // A valid name hides any earlier error and stores the untrimmed text as the file
                // name.
                TextBlock_Under_FileNameString.Visibility = Visibility.Collapsed;
                //ファイル名保存
                SetFileNameString(FileNameTextBox.Text);
            }
            else
            {
                //OKボタン押下抑止
                SetOKIsEnabled(false);

                //エラーメッセージ表示
                TextBlock_Under_FileNameString.Text = errMsg;
                // An invalid name keeps OK disabled and shows the message through DelayVisible
                // with 150. The message stays up until a later valid entry hides it.
                await UtilMethod.DelayVisible(TextBlock_Under_FileNameString, 150);
            }
        }

        /// <summary>
        /// Cancel while a job runs asks it to stop (the job sets its interruption step); on the
        /// overwrite prompt it steps back to name entry. Media, report and external screenshot
        /// selection also clear the destination list before closing.
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Only the five steps listed first are interrupted. Other doing steps, such as
            // ScreenshotSave_Doing, AllRemove_Doing and Recovery_Doing, reach the default case and
            // close at once.
            switch (FileControl.Sequence)
            {
                case (uint)FileControlSequence.enFileControlSequence.Export_Doing:
                case (uint)FileControlSequence.enFileControlSequence.Import_Doing:
                case (uint)FileControlSequence.enFileControlSequence.Remove_Doing:
                case (uint)FileControlSequence.enFileControlSequence.Download_Doing:
                case (uint)FileControlSequence.enFileControlSequence.FileUpdate_Doing:
                    // The running job reads InterruptionFlag before its next item and sets its
                    // interruption step; the folder-count wait ends on it as well.
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.SuspendedProcessing;
                    InterruptionFlag = true;
                    break;
                case (uint)FileControlSequence.enFileControlSequence.ScreenshotSaveExternal_MediaSelect:
                case (uint)FileControlSequence.enFileControlSequence.Copy_MediaSelect:
                case (uint)FileControlSequence.enFileControlSequence.OSInfoOutput_MediaSelect:
                    // The device list is cleared before closing, so the next media selection
                    // starts from an empty list.
                    SaveDestinationList.Clear();
                    CloseDialog();
                    break;
                case (uint)FileControlSequence.enFileControlSequence.Copy_ViewerSelect:
                    CloseDialog();
                    break;
                // Returns to name entry and leaves the dialog open.
                case (uint)FileControlSequence.enFileControlSequence.CreateSettingFile_Overwrite:
                    FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.CreateSettingFile_FimeNameEnter;
                    break;
                default:
                    CloseDialog();
                    break;
            }
        }
        /// <summary>
        /// Overwrite and Skip only record the answer in ExistenceMode. Unlike the existence Cancel,
        /// they leave Sequence and InterruptionFlag unchanged.
        /// </summary>
        private void ExistenceOverwrite_Click(object sender, RoutedEventArgs e)
        {
            ExistenceMode = enExistenceMode.Overwrite;
        }
        private void ExistenceSkip_Click(object sender, RoutedEventArgs e)
        {
            ExistenceMode = enExistenceMode.Skip;
        }
        /// <summary>
        /// Cancel from the existence prompt ends the waiting job, which sets its interruption step;
        /// the dialog shows the suspension meanwhile. As with Cancel, the flag also ends the
        /// record import's folder-count wait, which nothing else ends once both buttons are off.
        /// </summary>
        private void ExistenceCancel_Click(object sender, RoutedEventArgs e)
        {
            ExistenceMode = enExistenceMode.Cancel;
            FileControl.Sequence = (uint)FileControlSequence.enFileControlSequence.SuspendedProcessing;
            InterruptionFlag = true;
        }

        /// <summary>
        /// These setters write straight into ViewModel, which holds the state of the dialog's
        /// controls.
        /// </summary>
        private void SetDialogTitle(string inTitle)
        {
            ViewModel.Title = inTitle;
        }

        private void SetDialogText(string inText)
        {
            ViewModel.Text = inText;
        }
        private void SetDialogSubText(string inText)
        {
            ViewModel.SubText = inText;
            // An empty string hides the sub text; any other value shows it.
            ViewModel.SubTextVisibility = inText == string.Empty ? Visibility.Collapsed : Visibility.Visible;
        }
        private void SetOKIsEnabled(bool inEnable)
        {
            ViewModel.OKIsEnabled = inEnable;
        }
        private void SetCancelIsEnabled(bool inEnable)
        {
            ViewModel.CancelIsEnabled = inEnable;
        }

        private void SetMediaComboBoxVisibility(Visibility inVisibility)
        {
            ViewModel.MediaComboBoxVisibility = inVisibility;
        }

        private void SetConnectComboBoxVisibility(Visibility inVisibility)
        {
            ViewModel.ConnectComboBoxVisibility = inVisibility;
        }

        private void SetProgressRingIsActive(bool inActive)
        {
            ViewModel.ProgressRingIsActive = inActive;
        }

        /// <summary>
        /// The existence buttons and the OK/Cancel pair are never shown together: showing one set
        /// hides the other.
        /// </summary>
        private void SetExistenceModeVisibility(Visibility inVisibility)
        {
            ViewModel.ExistenceModeVisibility = inVisibility;
            if (inVisibility == Visibility.Visible)
            {
                ViewModel.OK_CancelVisibility = Visibility.Collapsed;
            }
            else
            {
                ViewModel.OK_CancelVisibility = Visibility.Visible;
            }
        }
        private void SetExistenceModeContinue(bool inActive)
        {
            ViewModel.ExistenceModeContinue = inActive;
        }

        private void SetFileNameString(string inStr)
        {
            ViewModel.FileNameString = inStr;
        }

        private void SetFileNameVisibility(Visibility inVisibility)
        {
            ViewModel.FileNameVisibility = inVisibility;
        }
        private void SetSettingFileNameVisibility(Visibility inVisibility)
        {
            ViewModel.SettingFileNameVisibility = inVisibility;
        }
        private void SetSelectVisibility(Visibility inVisibility)
        {
            ViewModel.SelectVisibility = inVisibility;
        }
        private void SetDetailedReportVisibility(Visibility inVisibility)
        {
            ViewModel.DetailedReportVisibility = inVisibility;
        }
        private void SetDetailedReport(bool inActive)
        {
            ViewModel.DetailedReport = inActive;
        }

        //保存先フォルダ選択（メディア）
        void Crear_DistinationItemNameList()
        {
            // Empties the list and then sets it to null, so DistinationItemNameList must be
            // assigned before each call. A second call in a row would throw on the null list.
            DistinationItemNameList.Clear();
            DistinationItemNameList = null;
        }

    }
}
