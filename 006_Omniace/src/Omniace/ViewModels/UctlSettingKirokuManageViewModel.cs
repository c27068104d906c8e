/*
 * Backs the file-management settings panel, which lists record data and media files and runs
 * delete, restore, file-update, download, export, import, copy and open-folder actions on them. It
 * attaches to a parent MainPageViewModel through Initialize and listens for that parent's property
 * changes and data-folder changes. On those events it registers or unregisters itself as the
 * parent's kirokuManageViewModel and asks the parent to rebuild the record list. The delete,
 * download, export and import handlers count the selected rows, or take the parent's total when an
 * all-select flag is on. They confirm with a dialog and then hand a copy of the list to one of the
 * parent's file-control dialogs, together with one of three event aggregators. An updating flag,
 * toggled by list-update start and end callbacks, combines with measurement state and run mode to
 * drive the Enabled properties.
 */
using Omniace.Models;
using Prism.Events;
using Prism.Windows.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Windows.ApplicationModel.Resources;
using Windows.Storage;
using Windows.Storage.Search;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace.ViewModels
{
    /// <summary>
    /// The parent must be supplied through Initialize before any handler runs, because every
    /// handler and UpdateEnabled read the parent through the ViewModel property.
    /// </summary>
    public class UctlSettingKirokuManageViewModel : ViewModelBase
    {
        /// <summary>
        /// This message dialog is owned by this view model, and Initialize binds it to the parent
        /// view model.
        /// </summary>
        private UserControls.UctlMessageDialogBox MessageDialog = new UserControls.UctlMessageDialogBox();

        private int PivotIndex_KirokuManage;

        /// <summary>
        /// This is the backing list of record rows for this panel. PivotChangedProc clears the
        /// Checked flags here, while the record-list button handlers read the parent's
        /// RecordDataInfos instead.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<SimpleRecordDataInfoForList> _RecordDataInfos = new System.Collections.ObjectModel.ObservableCollection<SimpleRecordDataInfoForList>();
        /// <summary>
        /// SetProperty raises PropertyChanged only when a different collection instance is
        /// assigned; additions and removals inside the collection are reported by
        /// ObservableCollection itself.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SimpleRecordDataInfoForList> RecordDataInfos
        {
            get {
                return _RecordDataInfos;
            }
            set {
                SetProperty(ref _RecordDataInfos, value);
            }
        }

        /// <summary>
        /// These are the media file rows. The download and import handlers count and pass the
        /// entries of this list, not a list held by the parent.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<SimpleRecordDataInfoForList> _MediaRecordDataInfos = new System.Collections.ObjectModel.ObservableCollection<SimpleRecordDataInfoForList>();
        public System.Collections.ObjectModel.ObservableCollection<SimpleRecordDataInfoForList> MediaRecordDataInfos
        {
            get
            {
                return _MediaRecordDataInfos;
            }
            set
            {
                SetProperty(ref _MediaRecordDataInfos, value);
            }
        }

        /// <summary>
        /// This flag is true between RecordDataList_StartUpdateList and
        /// RecordDataList_EndUpdateList, and while it is set UpdateEnabled turns off every button
        /// property it assigns.
        /// </summary>
        private bool updating;
        /// <summary>
        /// It is raised when the user leaves the file-management tab with at least one row of the
        /// parent's list checked. The next PivotChangedProc that finds that tab on screen clears
        /// all checks in RecordDataInfos and lowers it again.
        /// </summary>
        public bool uncheckedFlag;

        /// <summary>
        /// These Enabled states are bound to the panel's buttons. All of them start true, and
        /// within this class they are recalculated only by UpdateEnabled.
        /// </summary>
        private bool _AllChoiceButtonEnabled = true;
        public bool AllChoiceButtonEnabled
        {
            get
            {
                return _AllChoiceButtonEnabled;
            }
            set
            {
                SetProperty(ref _AllChoiceButtonEnabled, value);
            }
        }

        private bool _AllReleaseButtonEnabled = true;
        public bool AllReleaseButtonEnabled
        {
            get
            {
                return _AllReleaseButtonEnabled;
            }
            set
            {
                SetProperty(ref _AllReleaseButtonEnabled, value);
            }
        }

        private bool _RemoveButtonEnabled = true;
        public bool RemoveButtonEnabled
        {
            get
            {
                return _RemoveButtonEnabled;
            }
            set
            {
                SetProperty(ref _RemoveButtonEnabled, value);
            }
        }

        private bool _RecoveryButtonEnabled = true;
        public bool RecoveryButtonEnabled
        {
            get
            {
                return _RecoveryButtonEnabled;
            }
            set
            {
                SetProperty(ref _RecoveryButtonEnabled, value);
            }
        }

        private bool _FileUpdateButtonEnabled = true;
        public bool FileUpdateButtonEnabled
        {
            get
            {
                return _FileUpdateButtonEnabled;
            }
            set
            {
                SetProperty(ref _FileUpdateButtonEnabled, value);
            }
        }

        private bool _ExportButtonEnabled = true;
        public bool ExportButtonEnabled
        {
            get
            {
                return _ExportButtonEnabled;
            }
            set
            {
                SetProperty(ref _ExportButtonEnabled, value);
            }
        }

        private bool _ImportButtonEnabled = true;
        public bool ImportButtonEnabled
        {
            get
            {
                return _ImportButtonEnabled;
            }
            set
            {
                SetProperty(ref _ImportButtonEnabled, value);
            }
        }

        private bool _CopyEnabled = true;
        public bool CopyEnabled
        {
            get
            {
                return _CopyEnabled;
            }
            set
            {
                SetProperty(ref _CopyEnabled, value);
            }
        }

        private bool _OpenExplorerEnabled = true;
        public bool OpenExplorerEnabled
        {
            get
            {
                return _OpenExplorerEnabled;
            }
            set
            {
                SetProperty(ref _OpenExplorerEnabled, value);
            }
        }


        /// <summary>
        /// When true, the record-list actions cover the whole list. Counts come from
        /// ViewModel.RecordDataCount instead of the Checked flags, and only the first row is passed
        /// to the dialog.
        /// </summary>
        private bool _AllSelect;
        public bool AllSelect
        {
            get
            {
                return _AllSelect;
            }
            set
            {
                SetProperty(ref _AllSelect, value);
            }
        }

        /// <summary>
        /// This plays the same role as AllSelect for the media list, with counts taken from
        /// ViewModel.MediaRecordDataCount.
        /// </summary>
        private bool _MediaAllSelect;
        public bool MediaAllSelect
        {
            get
            {
                return _MediaAllSelect;
            }
            set
            {
                SetProperty(ref _MediaAllSelect, value);
            }
        }


        /// <summary>
        /// This aggregator is passed to the file-update and download dialogs, and to the remove
        /// dialog outside Standalone mode, so they can signal that the record list must be
        /// refreshed.
        /// </summary>
        public EventAggregator UpdateRecordDataList { get; }
        /// <summary>
        /// PivotChangedProc publishes on this aggregator after a qualifying copy-mode change, and
        /// it is also handed to the export dialog.
        /// </summary>
        public EventAggregator UpdateMediaRecordDataList { get; }
        /// <summary>
        /// Only the media-select dialogs opened by CopyButton_Click receive this aggregator.
        /// </summary>
        public EventAggregator SetCopyMode { get; }
        /// <summary>
        /// The parent holds the record lists, the counts, the data folder, the mode flags and the
        /// file-control dialogs that carry out each action.
        /// </summary>
        public MainPageViewModel ViewModel { get; set; }
        public CoreDispatcher Dispatcher { get; set; }


        public UctlSettingKirokuManageViewModel()
        {
            // Each aggregator is a separate instance, so a subscriber must register on the same
            // instance that a dialog is given; events published on one are not seen by subscribers
            // of another.
            UpdateRecordDataList = new EventAggregator();
            UpdateMediaRecordDataList = new EventAggregator();
            SetCopyMode = new EventAggregator();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="viewModel">親のビューモデル</param>
        public void Initialize(MainPageViewModel viewModel)
        {
            // ViewModel is assigned first because the dialog initialization and the attached
            // handlers both dereference it.
            ViewModel = viewModel;
            MessageDialog.Initialize(ViewModel);
            // From here on, parent property changes drive pivot handling and enable states, and
            // data-folder changes trigger a list rebuild.
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            ViewModel.ChangeDataFolder += ViewModel_ChangeDataFolder;
        }

        /// <summary>
        /// レコードデータ情報リストを更新する
        /// </summary>
        public void UpdateRecordDataInfos()
        {
            // The rebuild is delegated to the parent. PivotChangedProc and
            // ViewModel_ChangeDataFolder set ViewModel.kirokuManageViewModel before making the
            // same call.
            ViewModel.UpdateRecordDataFromFolders(false);
        }

        /// <summary>
        /// プロパティが変更したときの処理
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">変更した値</param>
        private async void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The switch dispatches on the name of the parent property that changed, and names not
            // listed fall to the empty default.
            switch (e.PropertyName)
            {
                case nameof(ViewModel.VisibilitySettingOthers):         // その他
                // Both the other-settings visibility and the file-management sub-pivot index
                // decide whether the list tab is on screen, so a change to either re-runs
                // PivotChangedProc.
                case nameof(ViewModel.SettingFileManagementPivotSelectedIndex):
                    PivotChangedProc();
                    break;

                case nameof(ViewModel.SettingOthersPivotSelectedIndex):         // その他
                    // PivotChangedProc runs before the flag below can be set. A flag raised when
                    // leaving the tab is therefore acted on only at a later pivot change that
                    // returns to it.
                    PivotChangedProc();

                    // SettingOthersPivotSelectedIndexPre holds the previous tab index, so this
                    // check fires only when the user is moving away from the file-management tab.
                    if (ViewModel.SettingOthersPivotSelectedIndexPre == Constant.SettingOthersPivotIndex_FileManagement)
                    {
                        // The loop scans the parent's list and stops at the first checked row,
                        // because one checked row is enough to schedule the reset.
                        foreach (var v in ViewModel.RecordDataInfos)
                        {
                            if (v.Checked)
                            {
                                uncheckedFlag = true;
                                break;
                            }
                        }
                    }
                    break;

                case nameof(ViewModel.MediaCopyMode):         // 画像・設定ファイルのコピー方法
                     // Only these four copy modes arm the one-time media list refresh; any other
                     // mode leaves the flag unchanged.
                     if (ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Image
                        || ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Config
                        || ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Csv
                        || ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Pdf)
                        firstViewFlag_MediaConfigList = true;
                    break;

                case nameof(ViewModel.PrintFeedingEnabled):         // ボタン等のEnabled設定
                case nameof(ViewModel.MeasureState):
                    // The enable states depend on both of these properties, so a change to either
                    // recomputes all of them.
                    UpdateEnabled();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// 画面のEnabledを更新のタイミング
        /// </summary>
        private void UpdateEnabled()
        {
            // Select-all and release-all depend only on whether a list update is running.
            AllChoiceButtonEnabled = !updating;
            AllReleaseButtonEnabled = !updating;
            // Remove, export, import and file update also need an idle measurement. For example,
            // any MeasureState other than Idle disables all four even when updating is false.
            RemoveButtonEnabled = (ViewModel.MeasureState == MainPageViewModel.MeasureStateEnum.Idle) && !updating;
            ExportButtonEnabled = (ViewModel.MeasureState == MainPageViewModel.MeasureStateEnum.Idle) && !updating;
            ImportButtonEnabled = (ViewModel.MeasureState == MainPageViewModel.MeasureStateEnum.Idle) && !updating;
            FileUpdateButtonEnabled = (ViewModel.MeasureState == MainPageViewModel.MeasureStateEnum.Idle) && !updating;

            // In Standalone mode, restore also needs PrintFeedingEnabled, copying needs an idle
            // measurement, and the explorer button is always off.
            if ((App.UIFMode.Mode == UIFMode.mode.Standalone))
            {
                RecoveryButtonEnabled = (ViewModel.MeasureState == MainPageViewModel.MeasureStateEnum.Idle) && !updating && ViewModel.PrintFeedingEnabled;
                CopyEnabled = (ViewModel.MeasureState == MainPageViewModel.MeasureStateEnum.Idle) && !updating;
                OpenExplorerEnabled = false;
            }
            else
            {
                // Outside Standalone mode, restore is always off, and copy needs a connected
                // viewer but ignores the measurement state. The explorer button follows only the
                // updating flag.
                RecoveryButtonEnabled = false;
                CopyEnabled = (!updating && ViewModel.ViewerConnectedFlag);
                OpenExplorerEnabled = !updating;
            }
        }

        /// <summary>
        /// A MediaCopyMode change to one of four modes arms this flag, and PivotChangedProc
        /// consumes it, so the media refresh is published at most once per arming.
        /// </summary>
        private bool firstViewFlag_MediaConfigList = false;

        /// <summary>
        /// This method aligns the panel with the current pivot state. It clears stale checks on
        /// return, registers and rebuilds while the file-management list tab is shown, and
        /// unregisters otherwise.
        /// </summary>
        private void PivotChangedProc()
        {
            // The reset needs the other-settings area visible, the file-management tab selected
            // and the pending flag raised; the sub-pivot index is not checked here.
            if (ViewModel.VisibilitySettingOthers == Visibility.Visible
            && ViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_FileManagement
            && uncheckedFlag == true)
            {
                uncheckedFlag = false;
                // The flag is lowered before the loop clears the checks in this view model's own
                // list, so the reset runs once each time the flag is raised.
                foreach (var v in RecordDataInfos)
                {
                    v.Checked = false;
                }
            }
            // This block additionally requires sub-pivot index 0. Any other sub-pivot, or a hidden
            // area, falls into the else branch, which unregisters this instance.
            if (ViewModel.VisibilitySettingOthers == Visibility.Visible
                && ViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_FileManagement
                && ViewModel.SettingFileManagementPivotSelectedIndex == 0)
            {
                // Registering this instance before UpdateRecordDataFromFolders lets the parent
                // deliver the rebuilt list to this view model.
                ViewModel.kirokuManageViewModel = this;
                // A rebuild is requested every time this condition holds, not only the first time
                // the tab is entered.
                ViewModel.UpdateRecordDataFromFolders(false);
                if (ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Image
                    || ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Config
                    || ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Csv
                    || ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Pdf)
                { 
                    // For example, switching the copy mode to Csv arms the flag. The next refresh
                    // on this tab publishes once and clears it, and later refreshes publish
                    // nothing until the mode changes again.
                    if (firstViewFlag_MediaConfigList == true)
                    {
                        firstViewFlag_MediaConfigList = false;
                        UpdateMediaRecordDataList.GetEvent<PubSubEvent>().Publish();
                    }
                }
            }
            else
            {
                ViewModel.kirokuManageViewModel = null;     // RecordDataInfosを作り直したので参照先を外す
            }
        }

        /// <summary>
        /// 削除ボタン：クリック
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベントデータ</param>
        public async void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new UserControls.UctlDialogBox(ViewModel);
            try
            {
                var checkedCount = 0;
                // With AllSelect, the count is the parent's total record count, and the individual
                // Checked flags are not consulted.
                if (this.AllSelect)
                {
                    checkedCount = ViewModel.RecordDataCount;           // 要素数: リストの全ファイル数を返す
                }
                else
                {
                    // Otherwise, the count is the number of rows in the parent's list whose
                    // Checked flag is set.
                    foreach (var v in ViewModel.RecordDataInfos.Select((v, i) => new { v, i }))
                    {
                        if (v.v.Checked)
                        {
                            checkedCount++;
                        }
                    }
                }

                // With nothing selected, only a notice is shown and no file dialog opens.
                if (checkedCount == 0)
                {
                    await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Delete_"), ResourceLoader.GetForViewIndependentUse().GetString("PleaseSelectData"));
                    return;
                }

                // The confirmation text places the count between two resource strings, and any
                // result other than OK ends the handler.
                var result = await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Delete_"), ResourceLoader.GetForViewIndependentUse().GetString("DoYouDeleteData1") + checkedCount + ResourceLoader.GetForViewIndependentUse().GetString("DoYouDeleteData2"), UserControls.UctlDialogBox.Buttons.OKCancel, true);
                if (result != UserControls.UctlDialogBox.DialogResult.OK)
                {
                    return;
                }
                if(AllSelect)
                {
                    var tmpRecordDataInfos = new ObservableCollection<IFileControlDialogsFileInfo>();
                    tmpRecordDataInfos.Add(ViewModel.RecordDataInfos[0]);               // リストの先頭を代入（中身はどれでも良い。全消去にする）
                    // In Standalone mode the remove-all dialog gets null instead of
                    // UpdateRecordDataList. Only the first row is passed, and index 0 requires the
                    // parent's list to hold at least one row.
                    ViewModel.FileControlDialogForFileManagement.OpenAllRemoveDialog(App.UIFMode.Mode == UIFMode.mode.Standalone ? null : UpdateRecordDataList, tmpRecordDataInfos);
                }
                else
                {
                    // Every row is passed, checked or not, together with the count, so the dialog
                    // receives the whole list rather than only the selection.
                    ObservableCollection<IFileControlDialogsFileInfo> tmpRecordDataInfos = new ObservableCollection<IFileControlDialogsFileInfo>();
                    foreach (var v in ViewModel.RecordDataInfos)
                    {
                        tmpRecordDataInfos.Add(v);
                    }
                    ViewModel.FileControlDialogForFileManagement.OpenRemoveDialog(App.UIFMode.Mode == UIFMode.mode.Standalone ? null : UpdateRecordDataList, tmpRecordDataInfos, checkedCount);
                }
            }
            finally
            {
                ((IDisposable)dialog).Dispose();
            }
        }

        /// <summary>
        /// 元に戻すボタン：クリック
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベントデータ</param>
        public async void RecoveryButton_Click(object sender, RoutedEventArgs e)
        {
            int index = 0;              // 初期化は意味なし
            int checkedCount = 0;

            using (var dialog = new UserControls.UctlDialogBox(ViewModel))
            {
                // The loop counts the checked rows in the parent's list and keeps the position of
                // the last one. With exactly one checked row, index is that row.
                foreach (var v in ViewModel.RecordDataInfos.Select((v, i) => new { v, i }))
                {
                    if (v.v.Checked)
                    {
                        checkedCount++;
                        index = v.i;
                    }
                }

                // Restore needs exactly one selected row, and zero rows or several rows each get
                // their own notice below.
                if (checkedCount == 1)
                {
                    if(ViewModel.RecordDataInfos[index].Version == null)            // レコードデータ読込されていなければ初回Version未読込判定なので再度読込
                    {
                        await ViewModel.RecordDataInfos[index].LoadBaseInfo();      // Versionも同時読込
                    }
                    // The base question gains a control-mode warning only in Standalone mode, and
                    // only when the row's mode differs from the main control's current record
                    // parameter mode.
                    var msg = ResourceLoader.GetForViewIndependentUse().GetString("DoYouOverwriteRecordSetting");
                    if (ViewModel.RecordDataInfos[index].ControlMode != ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode && App.UIFMode.Mode == UIFMode.mode.Standalone)       // リストのモードとメインウインドウのモードが異なっている？
                    {
                        msg = msg + Environment.NewLine + Environment.NewLine + ResourceLoader.GetForViewIndependentUse().GetString("ModeSwitcheDifferentControlModes1") + Omniace.Converters.Enum2TextConverter.GetEnumDescription(ViewModel.RecordDataInfos[index].ControlMode) +ResourceLoader.GetForViewIndependentUse().GetString("ModeSwitcheDifferentControlModes2");
                    }
                    var result = await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("RecoveryRecordSetting_"), msg, UserControls.UctlDialogBox.Buttons.OKCancel, true);
                    if (result == UserControls.UctlDialogBox.DialogResult.OK)
                    {
                        // The recovery dialog receives the whole list plus the index of the chosen
                        // row.
                        var tmpRecordDataInfos = new ObservableCollection<IFileControlDialogsFileInfo>();
                        foreach(var v in ViewModel.RecordDataInfos)
                        {
                            tmpRecordDataInfos.Add(v);
                        }
                        var srd = tmpRecordDataInfos[index] as SimpleRecordDataInfoForList;
                        using (var dialog2 = new UserControls.UctlDialogBox(ViewModel))
                        {

                            // The record's Major, Minor and Revision are compared with the
                            // application's version strings, and Int32.Parse throws
                            // FormatException on a non-numeric string. For example, against
                            // application 2.3.1, records 3.0.0 and 1.9.9 are refused and nothing
                            // is restored.
                            if (srd.Major > Int32.Parse(App.UIFSystemVerMajor))      // Majorバージョン判定 ・ この条件の場合は上位バージョンなのでダメ
                            {
                                await dialog2.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Restore"), ResourceLoader.GetForViewIndependentUse().GetString("TheVersionDifferent"), UserControls.UctlDialogBox.Buttons.OK, true);
                            }
                            else if (srd.Major < Int32.Parse(App.UIFSystemVerMajor))                                     // Majorバージョン判定 ・ 下位バージョンもダメ
                            {
                                await dialog2.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Restore"), ResourceLoader.GetForViewIndependentUse().GetString("TheVersionDifferent"), UserControls.UctlDialogBox.Buttons.OK, true);
                            }
                            else if (srd.Minor > Int32.Parse(App.UIFSystemVerMinor)
                                || (srd.Minor == Int32.Parse(App.UIFSystemVerMinor) && srd.Revision > Int32.Parse(App.UIFSystemVerRevision)))   // Minor・Revisionバージョン判定 ・ 上位バージョンのケース
                            {
                                // A record that is newer within the same Major, such as 2.4.0 or
                                // 2.3.2 against 2.3.1, gets a warning that some settings will not
                                // be restored. OK still proceeds.
                                result = await dialog2.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Restore"), ResourceLoader.GetForViewIndependentUse().GetString("SomeOfSettingsNotRestored"), UserControls.UctlDialogBox.Buttons.OKCancel, true);
                                if (result == UserControls.UctlDialogBox.DialogResult.OK)
                                {
                                    ViewModel.FileControlDialogForFileManagement.OpenRecoveryDialog( tmpRecordDataInfos, index);
                                }
                            }
                            else if (srd.Minor < Int32.Parse(App.UIFSystemVerMinor)
                                || (srd.Minor == Int32.Parse(App.UIFSystemVerMinor) && srd.Revision < Int32.Parse(App.UIFSystemVerRevision)))   // Minor・Revisionバージョン判定 ・ 古いバージョンのケース
                            {
                                // A record that is older within the same Major, such as 2.2.9 or
                                // 2.3.0 against 2.3.1, gets a warning that some settings are not
                                // included. OK still restores.
                                result = await dialog2.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Restore"), ResourceLoader.GetForViewIndependentUse().GetString("NotInludedSettings"), UserControls.UctlDialogBox.Buttons.OKCancel, true);
                                if (result == UserControls.UctlDialogBox.DialogResult.OK)
                                {
                                    ViewModel.FileControlDialogForFileManagement.OpenRecoveryDialog(tmpRecordDataInfos, index);
                                }
                            }
                            else                                                                        // ここに該当するのはシステムのバージョンと同じだった場合のみ
                            {
                                // An exact match, such as 2.3.1 against 2.3.1, restores without
                                // any further prompt.
                                ViewModel.FileControlDialogForFileManagement.OpenRecoveryDialog(tmpRecordDataInfos, index); ;
                            }
                        }
                    }
                    // The handler returns after the single-selection path whatever the user chose,
                    // so the zero and multiple notices are skipped.
                    return;
                }
                else if (checkedCount == 0)
                {
                    await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("RecoveryRecordSetting_"), ResourceLoader.GetForViewIndependentUse().GetString("PleaseSelectData"));
                }
                else
                {
                    await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("RecoveryRecordSetting_"), ResourceLoader.GetForViewIndependentUse().GetString("MultipleRecordDataSelected"));
                }
            }
        }

        /// <summary>
        /// ファイル更新ボタン：クリック
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベントデータ</param>
        public async void FileUpdateButton_Click(object sender, RoutedEventArgs e)
        {
            // A progress-ring dialog stays open while versions are read, since the all-select path
            // loads version info from each record folder on disk.
            var messageDialog = new UserControls.UctlMessageDialogBox();
 
            messageDialog.Initialize(ViewModel);
            messageDialog.OpenDialog(ResourceLoader.GetForViewIndependentUse().GetString("FileUpdate_"),string.Empty, false, UserControls.UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);

            var updateRecordDataInfos = new ObservableCollection<IFileControlDialogsFileInfo>();
            var targetFileCount = 0;
            var updateCount = 0;
            var cantUpdateCount = 0;

            // With AllSelect, the list is not used; record folders are enumerated directly under
            // the record subfolder of the data folder.
            if (AllSelect)
            {
                // The target count is set to 1 up front, so the "please select" notice never
                // appears on this path, even when the record folder is missing or empty.
                targetFileCount = 1;
                var folder = await ViewModel.DataFolder.TryGetItemAsync(Constant.RecordFolderName);
                if(folder!= null)
                {
                    var recordDataFolder = folder as StorageFolder;
                    // Shallow depth with ordering by name returns only the direct subfolders of
                    // the record folder.
                    var options = new QueryOptions(CommonFileQuery.OrderByName, new List<string>() { "*" });
                    options.FolderDepth = FolderDepth.Shallow;

                    var recordDataFolderList = await recordDataFolder.CreateFolderQueryWithOptions(options).GetFoldersAsync();
                    foreach(var iRecordDataFolder in recordDataFolderList)
                    {
                        if (iRecordDataFolder.Name != ViewModel.MainControl.RA3100.RA3100Status.RecordFolderName)       // システムバックアップは除く
                        {
                            // A fresh row is built for each folder, its version is read, and it is
                            // marked checked before it can be passed to the update dialog.
                            var workSimpleRecordDataInfoForList = new SimpleRecordDataInfoForList();
                            workSimpleRecordDataInfoForList.LoadBaseInfo(iRecordDataFolder);
                            await workSimpleRecordDataInfoForList.LoadVersionInfo();
                            workSimpleRecordDataInfoForList.Checked = true;

                            // When the first differing part of Major, Minor and Revision is lower
                            // than the application's, the record is counted in cantUpdateCount and
                            // collected. Newer or equal records are only counted. For example,
                            // against 2.3.1, record 2.2.9 is collected, while 2.3.1 and 2.4.0 are
                            // not.
                            if (workSimpleRecordDataInfoForList.Major < Int32.Parse(App.UIFSystemVerMajor))
                            {
                                cantUpdateCount++;
                                updateRecordDataInfos.Add(workSimpleRecordDataInfoForList);
                            }
                            else if(workSimpleRecordDataInfoForList.Major > Int32.Parse(App.UIFSystemVerMajor))
                            {
                                updateCount++;
                            }
                            else if (workSimpleRecordDataInfoForList.Minor < Int32.Parse(App.UIFSystemVerMinor))
                            {
                                cantUpdateCount++;
                                updateRecordDataInfos.Add(workSimpleRecordDataInfoForList);
                            }
                            else if (workSimpleRecordDataInfoForList.Minor > Int32.Parse(App.UIFSystemVerMinor))
                            {
                                updateCount++;
                            }
                            else if (workSimpleRecordDataInfoForList.Revision < Int32.Parse(App.UIFSystemVerRevision))
                            {
                                cantUpdateCount++;
                                updateRecordDataInfos.Add(workSimpleRecordDataInfoForList);
                            }
                            else if (workSimpleRecordDataInfoForList.Revision > Int32.Parse(App.UIFSystemVerRevision))
                            {
                                updateCount++;
                            }
                            else
                            {
                                updateCount++;
                            }
                        }
                    }
                }
            }
            else
            {
                // Otherwise, the checked rows of the parent's list are classified by the same
                // chain, with base info loaded first when Version has not been read yet.
                foreach (var v in ViewModel.RecordDataInfos.Select((v, i) => new { v, i }))
                {
                    if (v.v.Checked)
                    {
                        targetFileCount++;

                        if (v.v.Version == null)                // Versionが未ロードなら読み込む
                        {
                            await v.v.LoadBaseInfo();      // レコードデータ読込されていなければ初回Version未読込判定なので再度読込 Versionも同時読込
                        }

                        if (v.v.Major < Int32.Parse(App.UIFSystemVerMajor))
                        {
                            cantUpdateCount++;
                            updateRecordDataInfos.Add(v.v);
                        }
                        else if (v.v.Major > Int32.Parse(App.UIFSystemVerMajor))
                        {
                            updateCount++;
                        }
                        else if (v.v.Minor < Int32.Parse(App.UIFSystemVerMinor))
                        {
                            cantUpdateCount++;
                            updateRecordDataInfos.Add(v.v);
                        }
                        else if (v.v.Minor > Int32.Parse(App.UIFSystemVerMinor))
                        {
                            updateCount++;
                        }
                        else if (v.v.Revision < Int32.Parse(App.UIFSystemVerRevision))
                        {
                            cantUpdateCount++;
                            updateRecordDataInfos.Add(v.v);
                        }
                        else if (v.v.Revision > Int32.Parse(App.UIFSystemVerRevision))
                        {
                            updateCount++;
                        }
                        else
                        {
                            updateCount++;
                        }
                    }
                }
            }
            // The progress dialog is closed before any result dialog appears, whichever branch
            // ran.
            messageDialog.CloseDialog();

            using (var dialog = new UserControls.UctlDialogBox(ViewModel))
            {
                // No checked row on the list path gives the "please select" notice, and a
                // selection with nothing older than the application gives the "no update needed"
                // notice.
                if (targetFileCount == 0)
                {
                    await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("FileUpdate_"), ResourceLoader.GetForViewIndependentUse().GetString("PleaseSelectData"));
                }
                else if (cantUpdateCount == 0)
                {
                    await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("FileUpdate_"), ResourceLoader.GetForViewIndependentUse().GetString("NewerNotFileUpdate"));
                }
                else
                {
                    // Only the outdated rows and their count go to the update dialog, together
                    // with UpdateRecordDataList.
                    ViewModel.FileControlDialogForFileManagement.OpenFileUpdateDialog(UpdateRecordDataList, updateRecordDataInfos, cantUpdateCount);
                }
            }
        }

        /// <summary>
        /// ダウンロードボタン：クリック
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベントデータ</param>
        public async void DownloadButton_Click(object sender, RoutedEventArgs e)
        {
            using (var dialog = new UserControls.UctlDialogBox(ViewModel))
            {
                var checkedCount = 0;
                // With MediaAllSelect, the count is the parent's MediaRecordDataCount. Otherwise,
                // the Checked rows of this view model's MediaRecordDataInfos are counted.
                if (this.MediaAllSelect)
                {
                    checkedCount = ViewModel.MediaRecordDataCount;      // 要素数: 画像・設定ファイルリストの全ファイル数を返す
                }
                else
                {
                    foreach (var v in MediaRecordDataInfos.Select((v, i) => new { v, i }))
                    {
                        if (v.v.Checked)
                        {
                            checkedCount++;
                        }
                    }
                }

                if (checkedCount == 0)
                {
                    await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Download_"), ResourceLoader.GetForViewIndependentUse().GetString("PleaseSelectData"));
                    return;
                }

                // The confirmation follows the same pattern as removal: the count sits between two
                // resource strings, and anything but OK ends without opening a dialog.
                var result = await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Download_"), ResourceLoader.GetForViewIndependentUse().GetString("DoYouDownloadData1") + checkedCount + ResourceLoader.GetForViewIndependentUse().GetString("DoYouDownloadData2"), UserControls.UctlDialogBox.Buttons.OKCancel, true);
                if (result == UserControls.UctlDialogBox.DialogResult.OK)
                {
                    var tmpRecordDataInfos = new ObservableCollection<IFileControlDialogsFileInfo>();
                    // In all-select mode only the first media row is passed, and index 0 requires
                    // the media list to hold at least one row.
                    if (this.MediaAllSelect == true)
                    {
                        tmpRecordDataInfos.Add(MediaRecordDataInfos[0]);              // リストのトップは要素として先頭を渡す
                    }
                    else
                    {
                        foreach (var v in MediaRecordDataInfos)
                        {
                            tmpRecordDataInfos.Add(v);
                        }
                    }
                    // The download dialog is given the record-list aggregator
                    // UpdateRecordDataList, not the media one.
                    ViewModel.FileControlDialogForFileManagement.OpenDownloadDialog(UpdateRecordDataList, tmpRecordDataInfos, checkedCount);
                };
            }
        }

        /// <summary>
        /// 書き出しボタン：クリック
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベントデータ</param>
        public async void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            using (var dialog = new UserControls.UctlDialogBox(ViewModel))
            {
                var checkedCount = 0;
                // Selection is counted on the parent's record list in the same way as in the
                // remove handler.
                if (this.AllSelect)
                {
                    checkedCount = ViewModel.RecordDataCount;
                }
                else
                {
                    foreach (var v in ViewModel.RecordDataInfos.Select((v, i) => new { v, i }))
                    {
                        if (v.v.Checked)
                        {
                            checkedCount++;
                        }
                    }
                }

                if (checkedCount == 0)
                {
                    await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Export_"), ResourceLoader.GetForViewIndependentUse().GetString("PleaseSelectData"));
                    return;
                }

                var result = await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Export_"), ResourceLoader.GetForViewIndependentUse().GetString("DoYouExportData1") + checkedCount + ResourceLoader.GetForViewIndependentUse().GetString("DoYouExportData2"), UserControls.UctlDialogBox.Buttons.OKCancel, true);
                if (result == UserControls.UctlDialogBox.DialogResult.OK)
                {
                    var tmpRecordDataInfos = new ObservableCollection<IFileControlDialogsFileInfo>();
                    if (this.AllSelect == true)
                    {
                        tmpRecordDataInfos.Add(ViewModel.RecordDataInfos[0]);               // リストのトップは要素として先頭を渡す
                    }
                    else
                    {
                        foreach (var v in ViewModel.RecordDataInfos)
                        {
                            tmpRecordDataInfos.Add(v);
                        }

                    }
                    // The export dialog receives UpdateMediaRecordDataList rather than the
                    // record-list aggregator, plus the count and the parent's CopyDestination.
                    ViewModel.FileControlDialogForFileManagement.OpenExportDialog(UpdateMediaRecordDataList, tmpRecordDataInfos, checkedCount, ViewModel.CopyDestination);
                }
            }
        }

        /// <summary>
        /// 読み込みボタン：クリック
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベントデータ</param>
        public async void ImportButton_Click(object sender, RoutedEventArgs e)
        {
            using (var dialog = new UserControls.UctlDialogBox(ViewModel))
            {
                var checkedCount = 0;
                // Selection is counted on this view model's media list in the same way as for
                // download.
                if (this.MediaAllSelect)
                {
                    checkedCount = ViewModel.MediaRecordDataCount;          // リストの全ファイル数を返す
                }
                else
                {
                    foreach (var v in MediaRecordDataInfos.Select((v, i) => new { v, i }))
                    {
                        if (v.v.Checked)
                        {
                            checkedCount++;
                        }
                    }
                }

                if (checkedCount == 0)
                {
                    await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Import_"), ResourceLoader.GetForViewIndependentUse().GetString("PleaseSelectData"));
                    return;
                }

                var result = await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Import_"), ResourceLoader.GetForViewIndependentUse().GetString("DoYouImportData1") + checkedCount + ResourceLoader.GetForViewIndependentUse().GetString("DoYouImportData2"), UserControls.UctlDialogBox.Buttons.OKCancel, true);
                if (result == UserControls.UctlDialogBox.DialogResult.OK)
                {
                    var tmpRecordDataInfos = new ObservableCollection<IFileControlDialogsFileInfo>();
                    if (this.MediaAllSelect == true)
                    {
                        tmpRecordDataInfos.Add(MediaRecordDataInfos[0]);              // リストのトップは要素として先頭を渡す
                    }
                    else
                    {
                        foreach (var v in MediaRecordDataInfos)
                        {
                            tmpRecordDataInfos.Add(v);
                        }
                    }
                    // No aggregator is passed. The dialog also receives the copy destination and
                    // the parent's current total record count.
                    ViewModel.FileControlDialogForFileManagement.OpenImportDialog(null, tmpRecordDataInfos, checkedCount, ViewModel.CopyDestination, ViewModel.RecordDataCount);
                }
            }
        }

        /// <summary>
        /// コピーボタン：クリック
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベントデータ</param>
        public void CopyButton_Click(object sender, RoutedEventArgs e)
        {
            // Standalone mode opens the media-select dialog, other modes open the viewer variant,
            // and both receive SetCopyMode.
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
        /// エクスプローラを開くボタン：クリック
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベントデータ</param>
        public async void OpenExplorerButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // OpenIfExists creates the record folder when it is missing and otherwise returns
                // the existing one, so the launch always has a folder to open.
                var folder = await ViewModel.DataFolder.CreateFolderAsync(Constant.RecordFolderName, CreationCollisionOption.OpenIfExists);
                // The launch result is discarded, and the empty catch below drops any exception,
                // so a failure shows nothing to the user.
                _ = await Windows.System.Launcher.LaunchFolderAsync(folder);
            }
            catch
            {
            }
        }

        /// <summary>
        /// データリスト更新開始
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベントデータ</param>
        public void RecordDataList_StartUpdateList(object sender, EventArgs e)
        {
            // Marking an update as in progress disables the buttons at once, instead of waiting
            // for a parent property change.
            updating = true;
            UpdateEnabled();
        }

        /// <summary>
        /// データリスト更新終了
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベントデータ</param>
        public void RecordDataList_EndUpdateList(object sender, EventArgs e)
        {
            // Buttons disabled by the start callback stay disabled until this end callback runs
            // and recomputes the states.
            updating = false;
            UpdateEnabled();
        }



        /// <summary>
        /// データフォルダ変更
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベントデータ</param>
        private async void ViewModel_ChangeDataFolder(object sender, EventArgs e)
        {
            // This raises the parent's folderchanged flag, which is set here and not cleared
            // anywhere in this class.
            ViewModel.folderchanged = true;
            // Registration happens before the awaited rebuild, so the parent has this instance
            // during it. Afterwards the instance stays registered only when the file-management
            // list tab is on screen, the same condition PivotChangedProc uses.
            ViewModel.kirokuManageViewModel = this;

            // リスト更新
            await ViewModel.UpdateRecordDataFromFolders(false);

            // ピボット切替処理
            if (ViewModel.VisibilitySettingOthers != Visibility.Visible
                || ViewModel.SettingOthersPivotSelectedIndex != Constant.SettingOthersPivotIndex_FileManagement
                || ViewModel.SettingFileManagementPivotSelectedIndex != 0)
            {
                ViewModel.kirokuManageViewModel = null;     // RecordDataInfosを作り直したが管理の必要性がないので参照を外す
            }
        }
    }
}
