/*
 * A view model that runs a PDF management view with two lists: PdfInfos holds the local PDFs, and
 * MediaPdfInfos holds the PDFs on a storage device or an FTP server. Initialize must run first. It
 * stores the parent MainPageViewModel, hooks its PropertyChanged and ChangeDataFolder events, and
 * subscribes refresh actions to three EventAggregator events that the file dialogs receive. Each
 * refresh method uses Updating, Waiting and Stop flags on PdfFileManage so that overlapping
 * requests merge into one chain. Start and end notifications come in one pair per chain. The
 * `updating` field and UpdateEnabled then set which buttons are enabled.
 */
using Omniace.Models;
using Omniace.UserControls;
using Prism.Events;
using Prism.Windows.Mvvm;
using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Storage;
using Windows.System;
using Windows.UI.Xaml;

namespace Omniace.ViewModels
{
    public class UctlSettingPdfManageViewModel : ViewModelBase
    {
        /// <summary>
        /// OnStartUpdateList raises StartUpdateInfos when a refresh begins while none is running.
        /// OnEndUpdateList raises EndUpdateInfos when a refresh ends and no other refresh is
        /// waiting to take over.
        /// </summary>
        public event EventHandler StartUpdateInfos;
        public event EventHandler EndUpdateInfos;

        // プロパティ
        public EventAggregator UpdatePdfList { get; } = new EventAggregator();
        /// <summary>
        /// Subscribed in Initialize to UpdateMediaPdfInfos. ExportButton_Click hands it to the
        /// export dialog. UpdatePdfList is handed to the remove and download dialogs in the same
        /// way.
        /// </summary>
        public EventAggregator UpdateMediaPdfList { get; } = new EventAggregator();
        /// <summary>
        /// Handed to the media-select dialogs in CopyButton_Click. Its event runs SetCopyModeEvent,
        /// which refreshes the media list and then changes page.
        /// </summary>
        public EventAggregator SetCopyMode { get; } = new EventAggregator();
        /// <summary>
        /// Assigned in Initialize. Every member except the constructor reads it, so all of them
        /// need Initialize to have run.
        /// </summary>
        public MainPageViewModel ViewModel { get; set; }
        /// <summary>
        /// Read only by PivotChangedProc, to run the local refresh. Nothing in this class assigns
        /// it, so it must be set from outside before the PDF tab is shown.
        /// </summary>
        public Windows.UI.Core.CoreDispatcher Dispatcher { get; set; }

        /// <summary>
        /// The whole collection is replaced by UpdatePdfInfos. SetProperty raises the change
        /// notification, so bound lists pick up the new collection.
        /// </summary>
        public ObservableCollection<PdfInfo> PdfInfos
        {
            get => this._PdfInfos;
            set => SetProperty(ref this._PdfInfos, value);
        }
        /// <summary>
        /// Replaced by UpdateMediaList (storage device) or UpdateFTPMediaList (one FTP page).
        /// </summary>
        public ObservableCollection<PdfInfo> MediaPdfInfos
        {
            get => this._MediaPdfInfos;
            set => SetProperty(ref this._MediaPdfInfos, value);
        }
        public PdfInfo SelectedPdfInfo
        {
            get => this._SelectedPdfInfo;
            set => SetProperty(ref this._SelectedPdfInfo, value);
        }

        /// <summary>
        /// These button flags are only recomputed in UpdateEnabled. They start as true, so every
        /// button is enabled until the first measure-state change or list update.
        /// </summary>
        public bool AllChoiceButtonEnabled
        {
            get => this._AllChoiceButtonEnabled;
            set => SetProperty(ref this._AllChoiceButtonEnabled, value);
        }
        public bool AllReleaseButtonEnabled
        {
            get => this._AllReleaseButtonEnabled;
            set => SetProperty(ref this._AllReleaseButtonEnabled, value);
        }
        public bool RemoveButtonEnabled
        {
            get => this._RemoveButtonEnabled;
            set => SetProperty(ref this._RemoveButtonEnabled, value);
        }
        public bool ExportButtonEnabled
        {
            get => this._ExportButtonEnabled;
            set => SetProperty(ref this._ExportButtonEnabled, value);
        }
        public bool CopyEnabled
        {
            get => this._CopyEnabled;
            set => SetProperty(ref this._CopyEnabled, value);
        }
        public bool OpenExplorerEnabled
        {
            get => this._OpenExplorerEnabled;
            set => SetProperty(ref this._OpenExplorerEnabled, value);
        }

        /// <summary>
        /// When true, remove and export take their count from PdfFileManage.PdfCount instead of
        /// counting checked rows. They then pass only the first file to the dialog.
        /// </summary>
        public bool AllSelect
        {
            get => this._AllSelect;
            set => SetProperty(ref this._AllSelect, value);
        }
        /// <summary>
        /// The media counterpart of AllSelect, used by DownloadButton_Click together with
        /// PdfFileManage.MediaPdfCount.
        /// </summary>
        public bool MediaAllSelect
        {
            get => this._MediaAllSelect;
            set => SetProperty(ref this._MediaAllSelect, value);
        }

        /// <summary>
        /// True between PdfList_StartUpdateList and PdfList_EndUpdateList. While it is true,
        /// UpdateEnabled disables every button.
        /// </summary>
        private bool updating;
        /// <summary>
        /// Makes the first visit to the PDF tab load the local list, even if PdfListUpdateFlag was
        /// never raised.
        /// </summary>
        private bool firstViewFlag = true;
        /// <summary>
        /// Set when MediaCopyMode changes to Csv, Config, Image or Record. PivotChangedProc then
        /// reloads the media list once and clears the flag.
        /// </summary>
        private bool firstViewFlag_MediaPdfList;
        /// <summary>
        /// Set when the user leaves the file-management pivot while any local row is checked.
        /// PivotChangedProc clears every check on the next return to that pivot.
        /// </summary>
        private bool uncheckedFlag;
        /// <summary>
        /// Its Initialize is called with the parent view model in Initialize.
        /// </summary>
        private Omniace.UserControls.UctlMessageDialogBox MessageDialog = new Omniace.UserControls.UctlMessageDialogBox();

        private ObservableCollection<PdfInfo> _PdfInfos = new ObservableCollection<PdfInfo>();
        private ObservableCollection<PdfInfo> _MediaPdfInfos = new ObservableCollection<PdfInfo>();
        private PdfInfo _SelectedPdfInfo = null;

        private bool _AllChoiceButtonEnabled = true;
        private bool _AllReleaseButtonEnabled = true;
        private bool _RemoveButtonEnabled = true;
        private bool _ExportButtonEnabled = true;
        private bool _CopyEnabled = true;
        private bool _OpenExplorerEnabled = true;

        private bool _AllSelect = false;
        private bool _MediaAllSelect = false;

        /// <summary>
        /// コントロールビューモデルコンストラクタ
        /// </summary>
        public UctlSettingPdfManageViewModel() {}

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="viewModel">親ビューモデル</param>
        public void Initialize(MainPageViewModel viewModel)
        {
            // ViewModel must be assigned before the subscriptions below, because every handler
            // dereferences it.
            ViewModel = viewModel;
            MessageDialog.Initialize(ViewModel);
            ViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
            ViewModel.ChangeDataFolder += this.ViewModel_ChangeDataFolder;

            // イベント購読
            UpdatePdfList.GetEvent<PubSubEvent>().Subscribe(() => UpdatePdfInfos(), true);
            // The `true` argument is Prism's keepSubscriberReferenceAlive, so the aggregator keeps
            // these lambdas strongly referenced. Each call to Initialize adds another
            // subscription.
            UpdateMediaPdfList.GetEvent<PubSubEvent>().Subscribe(() => UpdateMediaPdfInfos(), true);
            SetCopyMode.GetEvent<PubSubEvent>().Subscribe(() => SetCopyModeEvent(), true);
            // The parent's UpdateDataListEvent also triggers a local refresh, which always reads
            // the total count.
            viewModel.UpdateDataListEvent.GetEvent<PubSubEvent>().Subscribe(() => UpdatePdfInfos(), true);
        }

        /// <summary>
        /// リスト更新開始
        /// </summary>
        public void OnStartUpdateList()
        {
            // The event is raised before ListUpdateEnable is cleared. OnEndUpdateList does the
            // same two steps for the end of an update.
            StartUpdateInfos?.Invoke(this, new EventArgs());
            ViewModel.ListUpdateEnable = false;
        }

        /// <summary>
        /// リスト更新終了
        /// </summary>
        public void OnEndUpdateList()
        {
            EndUpdateInfos?.Invoke(this, new EventArgs());
            ViewModel.ListUpdateEnable = true;
        }

        /// <summary>
        /// PDF一覧更新
        /// </summary>
        public async void UpdatePdfInfos()
        {
            // An async void wrapper that can serve as an Action subscriber. It always asks for the
            // total count.
            await UpdatePdfInfos(true);
        }
        /// <summary>
        /// Merges overlapping refreshes. Suppose refresh A is running and B arrives. B sets Waiting
        /// and Stop, then polls every 100 ms. A's finally clears Updating, sees Waiting and so
        /// skips OnEndUpdateList. B then takes over without calling OnStartUpdateList again. A
        /// third request C that arrives while B waits returns at once. The chain therefore raises
        /// one start and one end.
        /// </summary>
        public async Task UpdatePdfInfos(bool readTotalCount)
        {
            if (ViewModel.PdfFileManage.WaitingUpdatePdfInfos)
                return;
            if (ViewModel.PdfFileManage.UpdatingPdfInfos)
            {
                ViewModel.PdfFileManage.WaitingUpdatePdfInfos = true;
                ViewModel.PdfFileManage.StopUpdatePdfInfos = true;
                // Polling only ends when the running refresh clears UpdatingPdfInfos in its
                // finally block.
                while (ViewModel.PdfFileManage.UpdatingPdfInfos)
                    await Task.Delay(TimeSpan.FromMilliseconds(100));
                ViewModel.PdfFileManage.WaitingUpdatePdfInfos = false;
                // The waiter claims the update right away. It does not raise the start
                // notification, because the one from the earlier run is still in effect.
                ViewModel.PdfFileManage.UpdatingPdfInfos = true;
                ViewModel.PdfFileManage.StopUpdatePdfInfos = false;
            }
            else
            {
                ViewModel.PdfFileManage.UpdatingPdfInfos = true;
                OnStartUpdateList();
            }

            try
            {
                // A null result keeps the current collection. Exceptions are swallowed, and the
                // finally block still releases the flags.
                this.PdfInfos = await ViewModel.PdfFileManage.UpdatePdfInfos(readTotalCount) ?? this.PdfInfos;
            }
            catch (Exception ex)
            {
            }
            finally
            {
                ViewModel.PdfFileManage.UpdatingPdfInfos = false;
                // When a request is waiting, the end notification is left to that request, so the
                // disabled state carries on across the chain.
                if (!ViewModel.PdfFileManage.WaitingUpdatePdfInfos)
                    OnEndUpdateList();
                // Clears the stop request, so the next refresh is not told to stop as soon as it
                // starts.
                ViewModel.PdfFileManage.StopUpdatePdfInfos = false;
            }
        }

        /// <summary>
        /// PDF一覧更新(Media)
        /// </summary>
        public async void UpdateMediaPdfInfos()
        {
            // Control media are read from the CopyDestination device. Any other media type reloads
            // FTP page 1.
            if (ViewModel.MediaSelectType == MainPageViewModel.SelectMediaTypeEnum.Control)
                await UpdateMediaList(ViewModel.CopyDestination, true);
            else
                await UpdateFTPMediaList(1);
        }
        /// <summary>
        /// Follows the same merge protocol as UpdatePdfInfos, but with the Media flags.
        /// UpdateFTPMediaList shares these flags, so a device refresh and an FTP refresh also merge
        /// with each other.
        /// </summary>
        public async Task UpdateMediaList(StorageDevice SaveDestination, bool readTotalCount)
        {
            if (ViewModel.PdfFileManage.WaitingUpdateMediaPdfInfos)
                return;
            if (ViewModel.PdfFileManage.UpdatingMediaPdfInfos)
            {
                ViewModel.PdfFileManage.WaitingUpdateMediaPdfInfos = true;
                ViewModel.PdfFileManage.StopUpdateMediaPdfInfos = true;
                while (ViewModel.PdfFileManage.UpdatingMediaPdfInfos)
                    await Task.Delay(TimeSpan.FromMilliseconds(100));
                ViewModel.PdfFileManage.WaitingUpdateMediaPdfInfos = false;
                ViewModel.PdfFileManage.UpdatingMediaPdfInfos = true;
                ViewModel.PdfFileManage.StopUpdateMediaPdfInfos = false;
            }
            else
            {
                ViewModel.PdfFileManage.UpdatingMediaPdfInfos = true;
                OnStartUpdateList();
            }

            try
            {
                // As with the local list, a null result keeps the current media collection.
                this.MediaPdfInfos = await ViewModel.PdfFileManage.UpdateMediaList(SaveDestination, readTotalCount) ?? this.MediaPdfInfos;

            }
            catch (Exception ex)
            {
                // Only the message text is written to the UI error file. The flags are still
                // released in the finally block.
                UIErrorFile.OutputText(ex.Message);
            }
            finally
            {
                ViewModel.PdfFileManage.UpdatingMediaPdfInfos = false;
                if (!ViewModel.PdfFileManage.WaitingUpdateMediaPdfInfos)
                    OnEndUpdateList();
                ViewModel.PdfFileManage.StopUpdateMediaPdfInfos = false;
            }
        }
        /// <summary>
        /// A page number below 1 returns before any flag is touched, so it does not block later
        /// refreshes.
        /// </summary>
        public async Task UpdateFTPMediaList(int pageNo)
        {
            if (pageNo < 1)
                return;
            bool notConnected = false;

            if (ViewModel.PdfFileManage.WaitingUpdateMediaPdfInfos)
                return;
            if (ViewModel.PdfFileManage.UpdatingMediaPdfInfos)
            {
                ViewModel.PdfFileManage.WaitingUpdateMediaPdfInfos = true;
                ViewModel.PdfFileManage.StopUpdateMediaPdfInfos = true;
                while (ViewModel.PdfFileManage.UpdatingMediaPdfInfos)
                    await Task.Delay(TimeSpan.FromMilliseconds(100));
                ViewModel.PdfFileManage.WaitingUpdateMediaPdfInfos = false;
                ViewModel.PdfFileManage.UpdatingMediaPdfInfos = true;
                ViewModel.PdfFileManage.StopUpdateMediaPdfInfos = false;
            }
            else
            {
                ViewModel.PdfFileManage.UpdatingMediaPdfInfos = true;
                OnStartUpdateList();
            }

            try
            {
                var result = await ViewModel.PdfFileManage.UpdateFTPMediaList(pageNo);
                // The tuple's first item replaces the media list. The second item reports that the
                // FTP connection was lost.
                this.MediaPdfInfos = result.Item1;
                notConnected = result.Item2;
            }
            catch (Exception ex)
            {
                UIErrorFile.OutputText(ex.Message);
            }
            finally
            {
                ViewModel.PdfFileManage.UpdatingMediaPdfInfos = false;
                if (!ViewModel.PdfFileManage.WaitingUpdateMediaPdfInfos)
                    OnEndUpdateList();
                ViewModel.PdfFileManage.StopUpdateMediaPdfInfos = false;
            }

            // The disconnect handling runs after the finally block, so the media flags are free
            // while the modal dialog waits. The code pauses 100 ms, goes back one page, and then
            // shows the disconnected message.
            if (notConnected)
            {
                await Task.Delay(TimeSpan.FromMilliseconds(100));
                ViewModel.NavigateGoBackPage();

                // 表示
                using (Omniace.UserControls.UctlDialogBox dialog = new Omniace.UserControls.UctlDialogBox(ViewModel))
                    await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Connection"), ResourceLoader.GetForViewIndependentUse().GetString("Disconnected"), Omniace.UserControls.UctlDialogBox.Buttons.OK, true);
            }
        }

        /// <summary>
        /// The media list refresh is awaited before the copy mode switches to Pdf and the
        /// config-copy page opens, so the new page sees the finished list.
        /// </summary>
        public async void SetCopyModeEvent()
        {
            if (ViewModel.MediaSelectType == MainPageViewModel.SelectMediaTypeEnum.Control)
                await UpdateMediaList(ViewModel.CopyDestination, true);
            else
                await UpdateFTPMediaList(1);
            // Pdf is not one of the four modes checked in ViewModel_PropertyChanged, so this
            // switch does not set firstViewFlag_MediaPdfList.
            ViewModel.SetCopyMode(MainPageViewModel.MediaCopyModeEnum.Pdf);
            ViewModel.NavigateSettingFileManagementPage_ConfigCopy();
        }

        /// <summary>
        /// Enabled更新
        /// </summary>
        private void UpdateEnabled()
        {
            // The select buttons depend only on `updating`. Remove and export also need
            // MeasureState to be Stop. For example, with measurement running and no update in
            // progress: AllChoice is true, Remove and Export are false.
            AllChoiceButtonEnabled = !updating;
            AllReleaseButtonEnabled = !updating;
            RemoveButtonEnabled = (ViewModel.MeasureState == MainPageViewModel.MeasureStateEnum.Stop) && !updating;
            ExportButtonEnabled = (ViewModel.MeasureState == MainPageViewModel.MeasureStateEnum.Stop) && !updating;
            // Standalone mode enables copy only while measurement is stopped and never enables the
            // folder button. Other modes enable copy only when a viewer is connected.
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                CopyEnabled = (ViewModel.MeasureState == MainPageViewModel.MeasureStateEnum.Stop) && !updating;
                OpenExplorerEnabled = false;
            }
            else
            {
                CopyEnabled = !updating && ViewModel.ViewerConnectedFlag;
                OpenExplorerEnabled = !updating;
            }
        }

        /// <summary>
        /// Runs on every pivot or visibility change. Both blocks act only while the settings-others
        /// panel is visible with the file-management pivot selected. The reload block also requires
        /// the inner file-management pivot index to be 4.
        /// </summary>
        private async void PivotChangedProc()
        {
            // Clears the checks left over from the last visit, as recorded by uncheckedFlag in
            // ViewModel_PropertyChanged.
            if (ViewModel.VisibilitySettingOthers == Visibility.Visible && ViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_FileManagement && uncheckedFlag)
            {
                uncheckedFlag = false;
                foreach (var info in this.PdfInfos)
                    info.Checked = false;
            }
            if (ViewModel.VisibilitySettingOthers == Visibility.Visible && ViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_FileManagement && ViewModel.SettingFileManagementPivotSelectedIndex == 4)
            {
                // Both flags are cleared before the await, so a second pivot change during the
                // load does not start another first-view load.
                if (firstViewFlag || ViewModel.PdfFileManage.PdfListUpdateFlag)
                {
                    firstViewFlag = false;
                    ViewModel.PdfFileManage.PdfListUpdateFlag = false;
                    // The refresh runs through the Dispatcher at Normal priority and is awaited,
                    // so Dispatcher must not be null here.
                    await Dispatcher.RunTaskAsync(async () =>
                    {
                        await UpdatePdfInfos(true);
                    }, Windows.UI.Core.CoreDispatcherPriority.Normal);
                }
                // The media list is reloaded only after MediaCopyMode has moved to one of the four
                // non-PDF modes.
                if ((ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Csv || ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Config || ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Image || ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Record))
                {
                    if (firstViewFlag_MediaPdfList)
                    {
                        firstViewFlag_MediaPdfList = false;
                        // These calls are not awaited and run alongside the rest of the method.
                        // Overlap with other refreshes is handled by the Media flags.
                        if (ViewModel.MediaSelectType == MainPageViewModel.SelectMediaTypeEnum.Control)
                            UpdateMediaList(ViewModel.CopyDestination, true);
                        else
                            UpdateFTPMediaList(1);
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches on the parent's property name. Properties not listed here are ignored.
        /// </summary>
        private async void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(this.ViewModel.VisibilitySettingOthers):
                case nameof(this.ViewModel.SettingFileManagementPivotSelectedIndex):
                    PivotChangedProc();
                    break;
                // PivotChangedProc runs up to its first await before the scan below, so checks are
                // cleared on entry before uncheckedFlag is set for a later visit.
                case nameof(this.ViewModel.SettingOthersPivotSelectedIndex):
                    PivotChangedProc();
                    // SettingOthersPivotSelectedIndexPre is the pivot being left. One checked row
                    // is enough to mark the checks for clearing on return.
                    if (ViewModel.SettingOthersPivotSelectedIndexPre == Constant.SettingOthersPivotIndex_FileManagement)
                    {
                        foreach (var info in this.PdfInfos)
                        {
                            if (info.Checked)
                            {
                                uncheckedFlag = true;
                                break;
                            }
                        }
                    }
                    break;
                // A change to any of the four non-PDF copy modes marks the media list for one
                // reload in PivotChangedProc.
                case nameof(this.ViewModel.MediaCopyMode):
                    {
                        if (ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Csv || ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Config || ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Image || ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Record)
                            firstViewFlag_MediaPdfList = true;
                        break;
                    }
                // A measure-state change can enable or disable remove, export and, in standalone
                // mode, copy.
                case nameof(this.ViewModel.MeasureState):
                    {
                        UpdateEnabled();
                        break;
                    }
            }
        }

        /// <summary>
        /// 削除ボタンイベント
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベント発生時の状態を格納している EventArgs。</param>
        public async void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            // The dialog object is shared by the "select data" notice and the confirmation, and is
            // disposed when the method ends.
            using (UctlDialogBox dialog = new UctlDialogBox(ViewModel))
            {
                int count;
                // In all-select mode the count is PdfFileManage's total, which may be more than
                // the loaded rows. Otherwise only checked rows are counted, e.g. 3 checked out of
                // 10 gives 3.
                if (AllSelect)
                    count = ViewModel.PdfFileManage.PdfCount;
                else
                {
                    count = 0;
                    foreach (var info in this.PdfInfos)
                    {
                        if (!info.Checked)
                            continue;
                        count++;
                    }
                }
                if (count == 0)
                {
                    await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Delete_"), ResourceLoader.GetForViewIndependentUse().GetString("PleaseSelectData"), UctlDialogBox.Buttons.OK, false);
                    return;
                }
                // The prompt is the two resource strings joined around the count, e.g.
                // "DoYouDeleteData1" + "3" + "DoYouDeleteData2". Only OK continues.
                if(await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Delete_"), ResourceLoader.GetForViewIndependentUse().GetString("DoYouDeleteData1") + $"{count}" + ResourceLoader.GetForViewIndependentUse().GetString("DoYouDeleteData2"), UctlDialogBox.Buttons.OKCancel, true) == UctlDialogBox.DialogResult.OK)
                {
                    ObservableCollection<IFileControlDialogsFileInfo> fileInfos = new ObservableCollection<IFileControlDialogsFileInfo>();
                    if (AllSelect)
                    {
                        // All-remove gets the first file of PdfFileManage.PdfInfos plus
                        // UpdatePdfList, which lets the dialog trigger a local refresh.
                        fileInfos.Add(ViewModel.PdfFileManage.PdfInfos[0]);
                        // ダイアログ表示
                        ViewModel.FileControlDialogForFileManagement.OpenAllRemoveDialog(UpdatePdfList, fileInfos);
                    }
                    else
                    {
                        // Every loaded row is passed, checked or not, along with the checked
                        // count.
                        foreach (var info in this.PdfInfos)
                        {
                            fileInfos.Add(info);
                        }
                        // ダイアログ表示
                        ViewModel.FileControlDialogForFileManagement.OpenRemoveDialog(UpdatePdfList, fileInfos, count);
                    }
                }
            }
        }

        /// <summary>
        /// エクスポートボタンイベント
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベント発生時の状態を格納している EventArgs。</param>
        public async void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            // Follows the same count and confirm flow as RemoveButton_Click. The export dialog
            // gets UpdateMediaPdfList and CopyDestination, so the media list can refresh after
            // export.
            using (UctlDialogBox dialog = new UctlDialogBox(ViewModel))
            {
                int count = 0;
                if (AllSelect)
                    count = ViewModel.PdfFileManage.PdfCount;
                else
                {
                    foreach (var info in this.PdfInfos)
                    {
                        if (!info.Checked)
                            continue;
                        count++;
                    }
                }
                if (count == 0)
                {
                    await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Export_"), ResourceLoader.GetForViewIndependentUse().GetString("PleaseSelectData"), UctlDialogBox.Buttons.OK, false);
                    return;
                }
                if (await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Export_"), ResourceLoader.GetForViewIndependentUse().GetString("DoYouExportData1") + $"{count}" + ResourceLoader.GetForViewIndependentUse().GetString("DoYouExportData2"), UctlDialogBox.Buttons.OKCancel, true) == UctlDialogBox.DialogResult.OK)
                {
                    // Both branches call the same OpenExportDialog. They differ only in the file
                    // list: the first file of PdfFileManage.PdfInfos, or every loaded row.
                    if (AllSelect)
                    {
                        ObservableCollection<IFileControlDialogsFileInfo> fileInfos = new ObservableCollection<IFileControlDialogsFileInfo>();
                        fileInfos.Add(ViewModel.PdfFileManage.PdfInfos[0]);
                        // ダイアログ表示
                        ViewModel.FileControlDialogForFileManagement.OpenExportDialog(UpdateMediaPdfList, fileInfos, count, ViewModel.CopyDestination);
                    }
                    else
                    {
                        ObservableCollection<IFileControlDialogsFileInfo> fileInfos = new ObservableCollection<IFileControlDialogsFileInfo>();
                        foreach (var info in this.PdfInfos)
                        {
                            fileInfos.Add(info);
                        }
                        // ダイアログ表示
                        ViewModel.FileControlDialogForFileManagement.OpenExportDialog(UpdateMediaPdfList, fileInfos, count, ViewModel.CopyDestination);
                    }
                }
            }
        }

        /// <summary>
        /// ダウンロードボタンイベント
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベント発生時の状態を格納している EventArgs。</param>
        public async void DownloadButton_Click(object sender, RoutedEventArgs e)
        {
            using (UctlDialogBox dialog = new UctlDialogBox(ViewModel))
            {
                // Download works in the opposite direction, from the media list to local storage,
                // so it counts and passes media rows.
                int count = 0;
                if (MediaAllSelect)
                    count = ViewModel.PdfFileManage.MediaPdfCount;
                else
                {
                    // The index projection does not change the result. This counts MediaPdfInfos
                    // rows whose Checked is true.
                    count = MediaPdfInfos.Select((v, i) => new { Value = v, Index = i }).ToList().Count(t => t.Value.Checked == true);
                }
                if (count == 0)
                {
                    await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Download_"), ResourceLoader.GetForViewIndependentUse().GetString("PleaseSelectData"), UctlDialogBox.Buttons.OK, false);
                    return;
                }
                if (await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Download_"), ResourceLoader.GetForViewIndependentUse().GetString("DoYouDownloadData1") + $"{count}" + ResourceLoader.GetForViewIndependentUse().GetString("DoYouDownloadData2"), UctlDialogBox.Buttons.OKCancel, true) == UctlDialogBox.DialogResult.OK)
                {
                    ObservableCollection<IFileControlDialogsFileInfo> fileInfos = new ObservableCollection<IFileControlDialogsFileInfo>();
                    if (MediaAllSelect)
                    {
                        // Unlike remove and export, all-select here passes the first row of this
                        // view model's own media list.
                        fileInfos.Add(MediaPdfInfos[0]);
                        // ダイアログ表示
                        ViewModel.FileControlDialogForFileManagement.OpenDownloadDialog(UpdatePdfList, fileInfos, count);
                    }
                    else
                    {
                        foreach (var info in MediaPdfInfos)
                        {
                            fileInfos.Add(info);
                        }
                        // ダイアログ表示
                        ViewModel.FileControlDialogForFileManagement.OpenDownloadDialog(UpdatePdfList, fileInfos, count);
                    }
                }
            }
        }

        /// <summary>
        /// コピーボタンイベント
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベント発生時の状態を格納している EventArgs。</param>
        public void CopyButton_Click(object sender, RoutedEventArgs e)
        {
            // Standalone mode opens the device media picker and other modes open the viewer
            // picker. Both receive SetCopyMode, whose event runs SetCopyModeEvent.
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
                ViewModel.FileControlDialogForFileManagement.OpenMediaSelectDialog(SetCopyMode);
            else
                ViewModel.FileControlDialogForFileManagement.OpenMediaSelectViewerDialog(SetCopyMode);
        }

        /// <summary>
        /// 保存先を開くボタンイベント
        /// </summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベント発生時の状態を格納している EventArgs。</param>
        public async void OpenExplorerButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the PDF subfolder of the data folder, creating it if it is missing, and
                // shows it in the system file browser. Any failure is swallowed.
                StorageFolder folder = await ViewModel.DataFolder.CreateFolderAsync(Constant.PdfFolderName, Windows.Storage.CreationCollisionOption.OpenIfExists);
                await Launcher.LaunchFolderAsync(folder);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// PDFリスト更新開始イベント
        /// </summary>
        public void PdfList_StartUpdateList(object sender, EventArgs e)
        {
            // Each handler sets `updating` first, so UpdateEnabled reads the new value.
            updating = true;
            UpdateEnabled();
        }
        /// <summary>
        /// PDFリスト更新終了イベント
        /// </summary>
        public void PdfList_EndUpdateList(object sender, EventArgs e)
        {
            updating = false;
            UpdateEnabled();
        }

        /// <summary>
        /// If the PDF tab is visible, the local list reloads now. Otherwise PdfListUpdateFlag is
        /// set, and PivotChangedProc reloads the list on the next visit.
        /// </summary>
        private async void ViewModel_ChangeDataFolder(object sender, EventArgs e)
        {
            if (ViewModel.VisibilitySettingOthers == Visibility.Visible && ViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_FileManagement && ViewModel.SettingFileManagementPivotSelectedIndex == 4)
                await UpdatePdfInfos(true);
            else
                ViewModel.PdfFileManage.PdfListUpdateFlag = true;
        }
    }
}
