/*
 * Keeps the settings file-management pivot's two lists of configuration files in sync: local
 * backups in ConfigInfos and media files in MediaConfigInfos. It turns the remove, restore,
 * export, import, download, copy and open-folder buttons into calls on the main view model's
 * FileControlDialogForFileManagement. Initialize must run first, because every handler reads
 * ViewModel, and Dispatcher must be set before the backup list pivot is shown. The main view
 * model's PropertyChanged and ChangeDataFolder events decide when the backup list is reloaded and
 * when the button-enabled flags are recomputed. Reloads are bracketed by
 * StartUpdateRecordDataInfos and EndUpdateRecordDataInfos, and the three EventAggregator
 * properties are handed to the dialogs.
 */
using Omniace.Models;
using Omniace.UserControls;
using Prism.Events;
using Prism.Windows.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.ApplicationModel.UserActivities;
using Windows.Storage;
using Windows.System;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using static Omniace.Models.IFileControlDialogsFileInfo;
using static Omniace.UserControls.UctlRestorSelectionDialog;

namespace Omniace.ViewModels
{
    /// <summary>
    /// Checked rows in the two lists choose what each button acts on. The enabled properties are
    /// bound flags that UpdateEnabled recomputes.
    /// </summary>
    public class UctlSettingConfigManageViewModel : ViewModelBase
    {
        /// <summary>
        /// メッセージ表示用ダイヤログボックス
        /// 複数回使うのでここ(クラスのメンバの領域)で定義
        /// </summary>
        UctlMessageDialogBox MessageDialog = new UctlMessageDialogBox();

        /// <summary>
        /// Local backup list, replaced wholesale by UpdateConfigInfos. Remove, restore and export
        /// count its checked rows.
        /// </summary>
        ObservableCollection<ConfigInfo> _ConfigInfos = new ObservableCollection<ConfigInfo>();
        /// <summary>
        /// Passed to the remove, import and download dialogs.
        /// </summary>
        public EventAggregator UpdateConfigList { get; }
        /// <summary>
        /// Published once from PivotChangedProc after a media copy mode change, and passed to the
        /// export dialog.
        /// </summary>
        public EventAggregator UpdateMediaConfigList { get; }
        /// <summary>
        /// Passed to the media select dialogs opened by CopyButton_Click.
        /// </summary>
        public EventAggregator SetCopyMode { get; }
        /// <summary>
        /// True between ConfigList_StartUpdateList and ConfigList_EndUpdateList; while true,
        /// UpdateEnabled turns every button off except, in standalone mode, OpenExplorer, which is
        /// off there anyway.
        /// </summary>
        bool updating;
        /// <summary>
        /// Set when the user leaves the file-management pivot with checked rows; the next
        /// PivotChangedProc that finds the pivot shown again clears every check, then resets this
        /// flag.
        /// </summary>
        bool uncheckedFlag;
        /// <summary>
        /// Set when MediaCopyMode becomes Pdf, Csv, Image or Record, so the next display of
        /// sub-pivot 2 publishes UpdateMediaConfigList exactly once.
        /// </summary>
        bool firstViewFlag_MediaConfigList = false;

        /// <summary>
        /// ハードウエア操作、周期計測制御ビューモデル
        /// </summary>
        public MainPageViewModel ViewModel { get; set; }
        /// <summary>
        /// Used by PivotChangedProc to run the list reload; must be assigned before sub-pivot 2 can
        /// be shown.
        /// </summary>
        public CoreDispatcher Dispatcher { get; set; }
        /// <summary>
        /// Assigning a new collection goes through SetProperty, so bindings pick up the replaced
        /// list rather than watching the old one.
        /// </summary>
        public ObservableCollection<ConfigInfo> ConfigInfos
        {
            get { return _ConfigInfos; }
            set { SetProperty(ref _ConfigInfos, value); }
        }

        /// <summary>
        /// Import and download count their selection from this list, not from ConfigInfos.
        /// </summary>
        ObservableCollection<ConfigInfo> _MediaConfigInfos = new ObservableCollection<ConfigInfo>();
        public ObservableCollection<ConfigInfo> MediaConfigInfos
        {
            get { return _MediaConfigInfos; }
            set { SetProperty(ref _MediaConfigInfos, value); }
        }
        /// <summary>
        /// The enabled flags start true, so buttons work before the first UpdateEnabled call.
        /// </summary>
        bool _AllChoiceButtonEnabled = true;
        public bool AllChoiceButtonEnabled
        {
            get { return _AllChoiceButtonEnabled; }
            set { SetProperty(ref _AllChoiceButtonEnabled, value); }
        }
        bool _AllReleaseButtonEnabled = true;
        public bool AllReleaseButtonEnabled
        {
            get { return _AllReleaseButtonEnabled; }
            set { SetProperty(ref _AllReleaseButtonEnabled, value); }
        }
        bool _RemoveButtonEnabled = true;
        public bool RemoveButtonEnabled
        {
            get { return _RemoveButtonEnabled; }
            set { SetProperty(ref _RemoveButtonEnabled, value); }
        }
        bool _RecoveryButtonEnabled = true;
        public bool RecoveryButtonEnabled
        {
            get { return _RecoveryButtonEnabled; }
            set { SetProperty(ref _RecoveryButtonEnabled, value); }
        }
        bool _ExportButtonEnabled = true;
        public bool ExportButtonEnabled
        {
            get { return _ExportButtonEnabled; }
            set { SetProperty(ref _ExportButtonEnabled, value); }
        }
        bool _ImportButtonEnabled = true;
        public bool ImportButtonEnabled
        {
            get { return _ImportButtonEnabled; }
            set { SetProperty(ref _ImportButtonEnabled, value); }
        }
        bool _CopyEnabled = true;
        public bool CopyEnabled
        {
            get { return _CopyEnabled; }
            set { SetProperty(ref _CopyEnabled, value); }
        }
        bool _OpenExplorerEnabled = true;
        public bool OpenExplorerEnabled
        {
            get { return _OpenExplorerEnabled; }
            set { SetProperty(ref _OpenExplorerEnabled, value); }
        }
        /// <summary>
        /// Forces a load of the backup list the first time sub-pivot 2 is shown, even if
        /// ConfigListUpdateFlag is false.
        /// </summary>
        bool firstViewFlag = true;

        /// <summary>
        /// The aggregators are created here rather than in Initialize, so they exist as soon as the
        /// object does.
        /// </summary>
        public UctlSettingConfigManageViewModel()
        {
            UpdateConfigList = new EventAggregator();
            UpdateMediaConfigList = new EventAggregator();
            SetCopyMode = new EventAggregator();
        }
        /// <summary>
        /// Must be called once before any handler runs. It stores the main view model, prepares the
        /// shared message dialog and subscribes to the two events that drive reloads and button
        /// states.
        /// </summary>
        public void Initialize(MainPageViewModel viewModel)
        {
            ViewModel = viewModel;

            MessageDialog.Initialize(ViewModel);       //DetailedDialogViewModel の初期化

            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            ViewModel.ChangeDataFolder += ViewModel_ChangeDataFolder;
        }
        /// <summary>
        /// Routes main view model property changes. Pivot and visibility changes go to
        /// PivotChangedProc, copy mode changes arm the media list refresh, and measurement or
        /// print-feed changes recompute the buttons.
        /// </summary>
        private async void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Showing or hiding the settings area, or switching sub-pivot, may require a
                // reload.
                case nameof(ViewModel.VisibilitySettingOthers):
                case nameof(ViewModel.SettingFileManagementPivotSelectedIndex):
                    PivotChangedProc();
                    break;

                // PivotChangedProc runs before uncheckedFlag is set. A flag raised here is
                // therefore consumed on a later call, when the user comes back to file management,
                // not on this one.
                case nameof(ViewModel.SettingOthersPivotSelectedIndex):
                    PivotChangedProc();
                    // Only leaving the file-management pivot with at least one checked row arms
                    // the clearing; one checked row is enough, hence the break.
                    if (ViewModel.SettingOthersPivotSelectedIndexPre == Constant.SettingOthersPivotIndex_FileManagement)
                    {
                        foreach (var configInfo in ConfigInfos)
                        {
                            if (configInfo.Checked)
                            {
                                uncheckedFlag = true;
                                break;
                            }
                        }
                    }

                    break;

                // Any other copy mode leaves the flag as it was.
                case nameof(ViewModel.MediaCopyMode):
                    if (ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Pdf || ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Csv ||
                        ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Image || ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Record)
                    {
                        firstViewFlag_MediaConfigList = true;
                    }
                    break;

                // Removal, export, import, restore and copy depend on the measurement state, and
                // restore also depends on print feeding.
                case nameof(ViewModel.PrintFeedingEnabled):
                case nameof(ViewModel.MeasureState):
                    UpdateEnabled();
                    break;
            }

        }

        public event EventHandler StartUpdateRecordDataInfos;
        public event EventHandler EndUpdateRecordDataInfos;

        /// <summary>
        /// Raise the start and end notifications that bracket a list reload.
        /// </summary>
        public void OnStartUpdateList()
        {
            StartUpdateRecordDataInfos?.Invoke(this, new EventArgs());
        }
        public void OnEndUpdateList()
        {
            EndUpdateRecordDataInfos?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Fetches a fresh list from ConfigFileManage and swaps it in whole. On any exception the
        /// old list stays, and the end notification is still raised, so a listener that set an
        /// updating state is released.
        /// </summary>
        public async Task UpdateConfigInfos()
        {
            OnStartUpdateList();
            try
            {
                ObservableCollection<ConfigInfo> tmpConfigInfos = await ViewModel.ConfigFileManage.UpdateConfigInfos();
                ConfigInfos = tmpConfigInfos;
            }
            catch
            {
                //例外処理なしでOK
            }
            OnEndUpdateList();
        }

        /// <summary>
        /// Recomputes every button flag from updating, MeasureState, PrintFeedingEnabled, the UIF
        /// mode and ViewerConnectedFlag. Example: standalone, MeasureState Stop, not updating,
        /// PrintFeedingEnabled false gives Remove, Export, Import and Copy on, Recovery and
        /// OpenExplorer off. In any other mode Recovery is always off, OpenExplorer follows only
        /// updating, and Copy also needs ViewerConnectedFlag.
        /// </summary>
        private void UpdateEnabled()
        {
            AllChoiceButtonEnabled = !updating;
            AllReleaseButtonEnabled = !updating;
            RemoveButtonEnabled = ViewModel.MeasureState == MainPageViewModel.MeasureStateEnum.Stop && updating == false;
            ExportButtonEnabled = ViewModel.MeasureState == MainPageViewModel.MeasureStateEnum.Stop && updating == false;
            ImportButtonEnabled = ViewModel.MeasureState == MainPageViewModel.MeasureStateEnum.Stop && updating == false;
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                RecoveryButtonEnabled = ViewModel.MeasureState == MainPageViewModel.MeasureStateEnum.Stop && updating == false && ViewModel.PrintFeedingEnabled == true;
                CopyEnabled = ViewModel.MeasureState == MainPageViewModel.MeasureStateEnum.Stop && updating == false;
                OpenExplorerEnabled = false;
            }
            else
            {
                RecoveryButtonEnabled = false;
                CopyEnabled = !updating && ViewModel.ViewerConnectedFlag;
                OpenExplorerEnabled = !updating;
            }
        }
        /// <summary>
        /// First clears stale checks if the file-management pivot is back in view, then reloads the
        /// backup list and arms the media list refresh when sub-pivot 2 is shown.
        /// </summary>
        private async void PivotChangedProc()
        {
            if (ViewModel.VisibilitySettingOthers == Visibility.Visible &&
               ViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_FileManagement &&
               uncheckedFlag)
            {
                // Reset before the loop so the checks are cleared once per return to the pivot.
                uncheckedFlag = false;
                foreach (var configInfo in ConfigInfos)
                {
                    configInfo.Checked = false;
                }
            }
            //ファイル管理（設定のバックアップと復元）のピボットが表示された時に、設定ファイル一覧を更新する必要があるかどうかをチェックして、必要なら更新する。
            if (ViewModel.VisibilitySettingOthers == Visibility.Visible &&
               ViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_FileManagement &&
               ViewModel.SettingFileManagementPivotSelectedIndex == 2)
            {
                // Loads on first display, or when ViewModel_ChangeDataFolder marked the list stale
                // while it was hidden.
                if (firstViewFlag || ViewModel.ConfigFileManage.ConfigListUpdateFlag == true)
                {
                    // Both flags are reset before the await, so property changes arriving during
                    // the reload do not start a second one.
                    firstViewFlag = false;
                    ViewModel.ConfigFileManage.ConfigListUpdateFlag = false;
                    // The reload is queued on the UI dispatcher at Normal priority and awaited.
                    await Dispatcher.RunTaskAsync(async () =>
                    {
                        await UpdateConfigInfos();
                    }, CoreDispatcherPriority.Normal);
                }

                // The media list refresh only fires in these four copy modes, matching the modes
                // that set firstViewFlag_MediaConfigList.
                if (ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Pdf || ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Csv ||
                    ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Image || ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Record)
                {
                    if (firstViewFlag_MediaConfigList)
                    {
                        // Cleared before publishing, so one copy mode change yields one refresh.
                        firstViewFlag_MediaConfigList = false;
                        UpdateMediaConfigList.GetEvent<PubSubEvent>().Publish();
                    }
                }
            }
        }

        /// <summary>
        /// 削除ボタン(RemoveButton）押下処理。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            // This local dialog hides the MessageDialog field for the rest of the method and is
            // disposed at the end of the block.
            using (UctlDialogBox MessageDialog = new UctlDialogBox(ViewModel))                 //エラー表示用ダイヤログボックス
            {
                // Counts checked backups; zero ends with a notice and no confirmation.
                int selectedCount = 0;
                foreach (var configInfo in ConfigInfos)
                {
                    if (configInfo.Checked == true)
                    {
                        selectedCount++;
                    }
                }
                if (selectedCount == 0)
                {
                    await MessageDialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Delete_"), ResourceLoader.GetForViewIndependentUse().GetString("PleaseSelectData"), UctlDialogBox.Buttons.OK);
                    return;
                }

                // The confirmation text is a prefix, the count and a suffix, so three checked rows
                // read as DoYouDeleteData1, then 3, then DoYouDeleteData2.
                UctlDialogBox.DialogResult result = await MessageDialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Delete_"), ResourceLoader.GetForViewIndependentUse().GetString("DoYouDeleteData1") + selectedCount + ResourceLoader.GetForViewIndependentUse().GetString("DoYouDeleteData2"), UctlDialogBox.Buttons.OKCancel, true);
                if (result == UctlDialogBox.DialogResult.OK)
                {
                    // Every row, checked or not, goes into the list handed to the dialog, together
                    // with the count.
                    ObservableCollection<IFileControlDialogsFileInfo> selectedConfigInfos = new ObservableCollection<IFileControlDialogsFileInfo>();
                    foreach (ConfigInfo v in ConfigInfos)
                    {
                        selectedConfigInfos.Add(v);
                    }
                    // The dialog receives UpdateConfigList along with the rows.
                    ViewModel.FileControlDialogForFileManagement.OpenRemoveDialog(UpdateConfigList, selectedConfigInfos, selectedCount);
                }
            }
        }
        /// <summary>
        /// 復元ボタン（RecoveryButton)押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void RecoveryButton_Click(object sender, RoutedEventArgs e)
        {
            // Restore works on exactly one checked backup. Zero or several checked rows only show
            // a notice.
            using (UctlDialogBox MessageDialog = new UctlDialogBox(ViewModel))                 //エラー表示用ダイヤログボックス
            {
                int selectedCount = 0;
                int selectedIndex = 0;
                // selectedIndex ends as the index of the last checked row; it is only used when
                // exactly one row is checked. Example: five rows with only row 3 checked give
                // count 1 and index 3.
                foreach (var value in ConfigInfos.Select((v, i) => new { Value = v, Index = i }))
                {
                    if (value.Value.Checked == true)
                    {
                        selectedCount++;
                        selectedIndex = value.Index;
                    }
                }
                if (selectedCount == 1)
                {
                    // The selected entry's detailed info is read before its version fields are
                    // compared below.
                    bool saveData = await ConfigInfos[selectedIndex].ReadedDetailedInfo();

                    //ダイヤログボックスによる復元確認
                    UctlDialogBox.DialogResult result = UctlDialogBox.DialogResult.OK;

                    // As in the other handlers, the whole list is passed to the dialog, and the
                    // selected row is identified by selectedIndex.
                    ObservableCollection<IFileControlDialogsFileInfo> selectedConfigInfos = new ObservableCollection<IFileControlDialogsFileInfo>();
                    foreach (ConfigInfo v in ConfigInfos)
                    {
                        selectedConfigInfos.Add(v);
                    }

                    // ci is the same object as ConfigInfos[selectedIndex], viewed through the
                    // interface list.
                    ConfigInfo ci = selectedConfigInfos[selectedIndex] as ConfigInfo;
                    using (UctlDialogBox messageDialog = new UctlDialogBox(ViewModel))        //ダイヤログボックス
                    {
                        // Major versions that differ only show an OK-only notice, and result is
                        // set to Cancel, so the restore ends there. For example, a backup at
                        // 3.x.x on a 2.x.x system shows TheVersionDifferent and then stops.
                        // int.Parse throws if any of the App.UIFSystemVer strings is
                        // not numeric.
                        if (ci.Major > int.Parse(App.UIFSystemVerMajor))    //バックアップ時のシステムバージョンの方が大きい場合
                        {
                            await messageDialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Restore"), ResourceLoader.GetForViewIndependentUse().GetString("TheVersionDifferent"), UctlDialogBox.Buttons.OK, true);
                            result = UctlDialogBox.DialogResult.Cancel;
                        }
                        else if (ci.Major < int.Parse(App.UIFSystemVerMajor))
                        {
                            await messageDialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Restore"), ResourceLoader.GetForViewIndependentUse().GetString("TheVersionDifferent"), UctlDialogBox.Buttons.OK, true);
                            result = UctlDialogBox.DialogResult.Cancel;
                        }
                        else if (ci.Minor > int.Parse(App.UIFSystemVerMinor) || (ci.Minor == int.Parse(App.UIFSystemVerMinor) && ci.Revision > int.Parse(App.UIFSystemVerRevision)))  //バックアップ時のシステムバージョンの方が大きい場合
                        {
                            // Same major version, newer minor or revision: the user may continue
                            // after being told some settings will not be restored. Example: system
                            // 2.3.1 with backup 2.3.4, or backup 2.4.0.
                            result = await messageDialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Restore"), ResourceLoader.GetForViewIndependentUse().GetString("SomeOfSettingsNotRestored"), UctlDialogBox.Buttons.OKCancel, true);
                        }
                        else if (ci.Minor < int.Parse(App.UIFSystemVerMinor) || (ci.Minor == int.Parse(App.UIFSystemVerMinor) && ci.Revision < int.Parse(App.UIFSystemVerRevision)))  //バックアップ時のシステムバージョンの方が小さい場合
                        {
                            // Same major version, older minor or revision, such as backup 2.2.9 on
                            // system 2.3.1: the user may continue after the NotInludedSettings
                            // notice.
                            result = await messageDialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Restore"), ResourceLoader.GetForViewIndependentUse().GetString("NotInludedSettings"), UctlDialogBox.Buttons.OKCancel, true);
                        }
                        else
                        {
                            // Identical versions restore with no version prompt.
                            result = UctlDialogBox.DialogResult.OK;
                        }

                        if (result == UctlDialogBox.DialogResult.OK)
                        {
                            // Cancel in the item selection dialog ends the handler before the
                            // recovery dialog opens.
                            RestorItemsEnum selectedItems;
                            using (UctlRestorSelectionDialog restorDialog = new UctlRestorSelectionDialog(ViewModel))
                            {
                                if (await restorDialog.ShowDialogAsync() == UctlDialogBox.DialogResult.Cancel)
                                {
                                    return;
                                }
                                // The chosen items are read before the selection dialog is
                                // disposed at the end of the using block.
                                selectedItems = restorDialog.SelectedItems;
                            }
                            // The recovery dialog receives the full list, the selected index and
                            // the chosen item set.
                            ViewModel.FileControlDialogForFileManagement.OpenRecoveryDialog(selectedConfigInfos, selectedIndex, selectedItems);
                        }
                    }
                }
                else if (selectedCount == 0)
                {
                    // Zero checked rows get PleaseSelectData, and two or more get
                    // MultipleSettingFileSelected; neither opens a dialog.
                    await MessageDialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("RecoverySetting_"), ResourceLoader.GetForViewIndependentUse().GetString("PleaseSelectData"), UctlDialogBox.Buttons.OK);
                }
                else
                {
                    await MessageDialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("RecoverySetting_"), ResourceLoader.GetForViewIndependentUse().GetString("MultipleSettingFileSelected"), UctlDialogBox.Buttons.OK);
                }
            }

        }
        /// <summary>
        /// エクスポートボタン（ExportButton）押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            // Export counts checked local backups, then confirms with the count in the message.
            using (UctlDialogBox MessageDialog = new UctlDialogBox(ViewModel))                 //エラー表示用ダイヤログボックス
            {
                int selectedCount = 0;
                foreach (var value in ConfigInfos.Select((v, i) => new { Value = v, Index = i }))
                {
                    if (value.Value.Checked == true)
                    {
                        selectedCount++;
                    }
                }
                if (selectedCount == 0)
                {
                    await MessageDialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Export_"), ResourceLoader.GetForViewIndependentUse().GetString("PleaseSelectData"), UctlDialogBox.Buttons.OK);
                    return;
                }

                UctlDialogBox.DialogResult result = await MessageDialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Export_"), ResourceLoader.GetForViewIndependentUse().GetString("DoYouExportData1") + selectedCount + ResourceLoader.GetForViewIndependentUse().GetString("DoYouExportData2"), UctlDialogBox.Buttons.OKCancel, true);
                if (result == UctlDialogBox.DialogResult.OK)
                {
                    ObservableCollection<IFileControlDialogsFileInfo> selectedConfigInfos = new ObservableCollection<IFileControlDialogsFileInfo>();
                    foreach (ConfigInfo v in ConfigInfos)
                    {
                        selectedConfigInfos.Add(v);
                    }
                    // Unlike remove, export hands the dialog UpdateMediaConfigList and the current
                    // CopyDestination.
                    ViewModel.FileControlDialogForFileManagement.OpenExportDialog(UpdateMediaConfigList, selectedConfigInfos, selectedCount, ViewModel.CopyDestination);
                }
            }
        }
        /// <summary>
        /// インポートボタン（ImportButton）押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void ImportButton_Click(object sender, RoutedEventArgs e)
        {
            // Import and download select from MediaConfigInfos instead of the local backup list.
            using (UctlDialogBox MessageDialog = new UctlDialogBox(ViewModel))                 //エラー表示用ダイヤログボックス
            {
                int selectedCount = 0;
                foreach (var value in MediaConfigInfos.Select((v, i) => new { Value = v, Index = i }))
                {
                    if (value.Value.Checked == true)
                    {
                        selectedCount++;
                    }
                }
                if (selectedCount == 0)
                {
                    await MessageDialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Import_"), ResourceLoader.GetForViewIndependentUse().GetString("PleaseSelectData"), UctlDialogBox.Buttons.OK);
                    return;
                }

                UctlDialogBox.DialogResult result = await MessageDialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Import_"), ResourceLoader.GetForViewIndependentUse().GetString("DoYouImportData1") + selectedCount + ResourceLoader.GetForViewIndependentUse().GetString("DoYouImportData2"), UctlDialogBox.Buttons.OKCancel, true);
                if (result == UctlDialogBox.DialogResult.OK)
                {
                    ObservableCollection<IFileControlDialogsFileInfo> selectedConfigInfos = new ObservableCollection<IFileControlDialogsFileInfo>();
                    foreach (ConfigInfo v in MediaConfigInfos)
                    {
                        selectedConfigInfos.Add(v);
                    }
                    // Import also passes CopyDestination and the current
                    // ConfigFileManage.ConfigCount along with UpdateConfigList.
                    ViewModel.FileControlDialogForFileManagement.OpenImportDialog(UpdateConfigList, selectedConfigInfos, selectedCount, ViewModel.CopyDestination, ViewModel.ConfigFileManage.ConfigCount);
                }
            }
        }
        /// <summary>
        /// ダウンロードボタン（DownloadButton）押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void DownloadButton_Click(object sender, RoutedEventArgs e)
        {
            // Follows the same pattern as import: count checked media rows, confirm with the
            // count, then open the dialog.
            using (UctlDialogBox MessageDialog = new UctlDialogBox(ViewModel))                 //エラー表示用ダイヤログボックス
            {
                int selectedCount = 0;
                foreach (var value in MediaConfigInfos.Select((v, i) => new { Value = v, Index = i }))
                {
                    if (value.Value.Checked == true)
                    {
                        selectedCount++;
                    }
                }
                if (selectedCount == 0)
                {
                    await MessageDialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Download_"), ResourceLoader.GetForViewIndependentUse().GetString("PleaseSelectData"), UctlDialogBox.Buttons.OK);
                    return;
                }

                UctlDialogBox.DialogResult result = await MessageDialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Download_"), ResourceLoader.GetForViewIndependentUse().GetString("DoYouDownloadData1") + selectedCount + ResourceLoader.GetForViewIndependentUse().GetString("DoYouDownloadData2"), UctlDialogBox.Buttons.OKCancel, true);
                if (result == UctlDialogBox.DialogResult.OK)
                {
                    ObservableCollection<IFileControlDialogsFileInfo> selectedConfigInfos = new ObservableCollection<IFileControlDialogsFileInfo>();
                    foreach (ConfigInfo v in MediaConfigInfos)
                    {
                        selectedConfigInfos.Add(v);
                    }
                    // Download passes only UpdateConfigList, the rows and the count, with no
                    // destination or config count.
                    ViewModel.FileControlDialogForFileManagement.OpenDownloadDialog(UpdateConfigList, selectedConfigInfos, selectedCount);
                }
            }
        }

        /// <summary>
        /// コピー設定ボタン（CopyButton）押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CopyButton_Click(object sender, RoutedEventArgs e)
        {
            // Standalone mode opens the media selection dialog; any other mode opens the viewer
            // variant. Both receive SetCopyMode.
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                ViewModel.FileControlDialogForFileManagement.OpenMediaSelectDialog(SetCopyMode);
            }
            else
            {
                ViewModel.FileControlDialogForFileManagement.OpenMediaSelectViewerDialog(SetCopyMode);
            }
        }

        /// <summary>
        /// Opens the settings folder under DataFolder in the system file browser, creating it if
        /// absent. Any failure is swallowed, and the launch result is not checked.
        /// </summary>
        public async void OpenExplorerButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                StorageFolder rootFolder = await ViewModel.DataFolder.CreateFolderAsync(Constant.EnvFolderName, CreationCollisionOption.OpenIfExists);
                bool success = await Launcher.LaunchFolderAsync(rootFolder);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Mark a reload as running or finished and refresh the buttons at once.
        /// </summary>
        public void ConfigList_StartUpdateList(object sender, EventArgs e)
        {
            updating = true;
            UpdateEnabled();
        }

        public void ConfigList_EndUpdateList(object sender, EventArgs e)
        {
            updating = false;
            UpdateEnabled();
        }

        /// <summary>
        /// Reloads the backup list at once if sub-pivot 2 is on screen; otherwise it only marks the
        /// list stale so PivotChangedProc reloads it on next display. This path calls
        /// UpdateConfigInfos directly rather than through Dispatcher.
        /// </summary>
        private async void ViewModel_ChangeDataFolder(object sender, EventArgs e)
        {
            //ダイアログボックスでデータベースフォルダが変更されて、かつ、ファイル管理（設定のバックアップと復元）のピボットが表示されていた時は、
            //設定ファイル一覧を読み直す。
            if (ViewModel.VisibilitySettingOthers == Visibility.Visible &&
                ViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_FileManagement &&
                ViewModel.SettingFileManagementPivotSelectedIndex == 2)
            {
                await UpdateConfigInfos();
            }
            else
            {
                ViewModel.ConfigFileManage.ConfigListUpdateFlag = true;       //ピボットが選択された時のために、設定ファイル一覧を更新する必要があることを知らせるためのフラグ
            }
        }

    }
}
