/*
 * Drives a settings screen that lists local CSV files and CSV files on an external drive or FTP
 * destination, exposes button-enable flags to the view, and forwards delete, export, download,
 * copy and open actions to the main view model's file dialogs. Initialize must run first, because
 * every other member reads ViewModel, and Dispatcher must be set before the CSV tab is first
 * shown. Refreshes go through ViewModel.CsvFileManage. Its Updating, Waiting and Stop flags are
 * shared by every caller, so at most one refresh per list runs and at most one more waits. Start
 * and end events toggle the local updating flag, which UpdateEnabled turns into button states. The
 * three EventAggregator properties are handed to dialogs, and publishing them refreshes a list or
 * starts copy mode.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Xaml;

using Prism.Events;
using Prism.Mvvm;
using Prism.Windows.Mvvm;

using Omniace.Models;
using Omniace.UserControls;

using ResouceLoader = Windows.ApplicationModel.Resources.ResourceLoader;

namespace Omniace.ViewModels
{
    /// <summary>
    /// CSV一覧設定画面のビューモデル
    /// </summary>
    public class UctlSettingCsvManageViewModel : ViewModelBase
    {
        /// <summary>
        /// メッセージボックス
        /// </summary>
        private UctlMessageDialogBox MessageDialog = new UctlMessageDialogBox();

        /// <summary>
        /// 初回表示か
        /// </summary>
        private bool firstViewFlag_MediaCsvList;

        /// <summary>
        /// 一覧更新中フラグ
        /// </summary>
        private bool updating;

        /// <summary>
        /// CSV一覧更新用イベント
        /// </summary>
        public EventAggregator UpdateCsvList { get; } = new EventAggregator();

        /// <summary>
        /// メディアCSV一覧更新用イベント
        /// </summary>
        public EventAggregator UpdateMediaCsvList { get; } = new EventAggregator();

        /// <summary>
        /// メディアコピー画面遷移用イベント
        /// </summary>
        public EventAggregator SetCopyMode { get; } = new EventAggregator();

        /// <summary>
        /// メインページVIewModel
        /// </summary>
        public MainPageViewModel ViewModel { get; set; }

        /// <summary>
        /// Dispatcher
        /// </summary>
        public CoreDispatcher Dispatcher { get; set; }

        /// <summary>
        /// 初回表示か
        /// </summary>
        private bool firstViewFlag = true;

        /// <summary>
        /// 一覧の全選択解除フラグ
        /// </summary>
        private bool uncheckedFlag;

        /// <summary>
        /// CSV情報一覧
        /// </summary>
        private ObservableCollection<CsvInfo> _CsvInfos = new ObservableCollection<CsvInfo>();

        /// <summary>
        /// メディアCSV情報一覧
        /// </summary>
        private ObservableCollection<CsvInfo> _MediaCsvInfos = new ObservableCollection<CsvInfo>();

        /// <summary>
        /// 全選択フラグ
        /// </summary>
        private bool _AllSelect;

        /// <summary>
        /// メディア側全選択フラグ
        /// </summary>
        private bool _MediaAllSelect;

        /// <summary>
        /// バインド用 CSV情報一覧
        /// </summary>
        public ObservableCollection<CsvInfo> CsvInfos
        {
            get => _CsvInfos;
            // SetProperty raises PropertyChanged only when the new reference differs from the old
            // one. An update that returns the same collection instance therefore does not
            // re-notify the binding.
            set => SetProperty(ref _CsvInfos, value);
        }

        /// <summary>
        /// バインド用 メディアCSV情報一覧
        /// </summary>
        public ObservableCollection<CsvInfo> MediaCsvInfos
        {
            get => _MediaCsvInfos;
            // Both refresh paths assign a whole new collection here rather than editing items in
            // place, so the view rebinds to the replaced list.
            set => SetProperty(ref _MediaCsvInfos, value);
        }


        /// <summary>
        /// 全選択ボタン有効フラグ
        /// </summary>
        private bool _AllChoiceButtonEnabled = true;

        /// <summary>
        /// バインド用 全選択ボタン有効フラグ
        /// </summary>
        public bool AllChoiceButtonEnabled
        {
            get => _AllChoiceButtonEnabled;
            // This flag and the other enable flags start true and are recomputed only by
            // UpdateEnabled.
            set => SetProperty(ref _AllChoiceButtonEnabled, value);
        }

        /// <summary>
        /// 全選択解除ボタン有効フラグ
        /// </summary>
        private bool _AllReleaseButtonEnabled = true;

        /// <summary>
        /// バインド用 全選択解除ボタン有効フラグ
        /// </summary>
        public bool AllReleaseButtonEnabled
        {
            get => _AllReleaseButtonEnabled;
            set => SetProperty(ref _AllReleaseButtonEnabled, value);
        }

        /// <summary>
        /// CSV削除ボタン有効フラグ
        /// </summary>
        private bool _RemoveButtonEnabled = true;

        /// <summary>
        /// バインド用 CSV削除ボタン有効フラグ
        /// </summary>
        public bool RemoveButtonEnabled
        {
            get => _RemoveButtonEnabled;
            set => SetProperty(ref _RemoveButtonEnabled, value);
        }

        /// <summary>
        /// CSVエクスポートボタン有効フラグ
        /// </summary>
        private bool _ExportButtonEnabled = true;

        /// <summary>
        /// バインド用 CSVエクスポートボタン有効フラグ
        /// </summary>
        public bool ExportButtonEnabled
        {
            get => _ExportButtonEnabled;
            set => SetProperty(ref _ExportButtonEnabled, value);
        }

        /// <summary>
        /// コピーボタン有効フラグ
        /// </summary>
        private bool _CopyEnabled = true;

        /// <summary>
        /// バインド用 コピーボタン有効フラグ
        /// </summary>
        public bool CopyEnabled
        {
            get => _CopyEnabled;
            set => SetProperty(ref _CopyEnabled, value);
        }

        /// <summary>
        /// 開くボタン有効フラグ
        /// </summary>
        private bool _OpenExplorerEnabled = true;

        /// <summary>
        /// バインド用 開くボタン有効フラグ
        /// </summary>
        public bool OpenExplorerEnabled
        {
            get => _OpenExplorerEnabled;
            set => SetProperty(ref _OpenExplorerEnabled, value);
        }

        /// <summary>
        /// バインド用 全選択フラグ
        /// </summary>
        public bool AllSelect
        {
            get => _AllSelect;
            set => SetProperty(ref _AllSelect, value);
        }

        /// <summary>
        /// バインド用 メディア側全選択フラグ
        /// </summary>
        public bool MediaAllSelect
        {
            get => _MediaAllSelect;
            set => SetProperty(ref _MediaAllSelect, value);
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public UctlSettingCsvManageViewModel()
        {
        }

        /// <summary>
        /// MainPageViewModelと紐づける
        /// </summary>
        /// <param name="viewModel">MainPageViewModel</param>
        public void Initialize(MainPageViewModel viewModel)
        {
            // ViewModel must be assigned before MessageDialog.Initialize and the subscriptions
            // below, since all of them read it.
            ViewModel = viewModel;
            MessageDialog.Initialize(ViewModel);
            // Each call adds another set of handlers and subscriptions, so a second call would run
            // every handler twice.
            this.ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            this.ViewModel.ChangeDataFolder += ViewModel_ChangeDataFolder;
            // Passing true keeps a strong reference to each lambda, so the subscription stays
            // alive while the aggregator does. Publishing UpdateCsvList, for example from the
            // remove or download dialogs, reloads the local list through the async void overload.
            UpdateCsvList.GetEvent<PubSubEvent>().Subscribe(() => UpdateCsvInfos(), true);
            UpdateMediaCsvList.GetEvent<PubSubEvent>().Subscribe(() => UpdateMediaCsvInfos(), true);
            SetCopyMode.GetEvent<PubSubEvent>().Subscribe(() => SetCopyModeEvent(), true);

            // A data-list update published by the main view model also reloads the local CSV list,
            // with the total count read.
            viewModel.UpdateDataListEvent.GetEvent<PubSubEvent>().Subscribe(() => UpdateCsvInfos(), true);
        }

        /// <summary>
        /// 一覧表示更新開始
        /// </summary>
        public event EventHandler StartUpdateInfos;

        /// <summary>
        /// 一覧表示更新終了
        /// </summary>
        public event EventHandler EndUpdateInfos;

        /// <summary>
        /// 一覧表示更新開始
        /// </summary>
        public void OnStartUpdateList()
        {
            // イベント発行
            StartUpdateInfos?.Invoke(this, new EventArgs());
            // The start event is raised before the main list flag is cleared. A handler that reads
            // ListUpdateEnable during the event still sees the old value.
            ViewModel.ListUpdateEnable = false;
        }

        /// <summary>
        /// 一覧表示更新終了
        /// </summary>
        public void OnEndUpdateList()
        {
            // イベント発行
            EndUpdateInfos?.Invoke(this, new EventArgs());
            // The media and local refreshes both call this, so they share ListUpdateEnable and the
            // start and end events.
            ViewModel.ListUpdateEnable = true;
        }

        /// <summary>
        /// CSV一覧情報の更新
        /// </summary>
        public async void UpdateCsvInfos()
        {
            // This is an async void entry point for event subscriptions. Errors inside the awaited
            // overload are caught there, so none reach this method.
            await UpdateCsvInfos(true);
        }

        /// <summary>
        /// CSV一覧情報の更新
        /// </summary>
        /// <param name="readTotalCount">合計数を取得する</param>
        public async Task UpdateCsvInfos(bool readTotalCount)
        {
            // 自身が更新中または待機中だったら待機中フラグを設定して、他の更新を停止して自信の更新を待つ
            if (ViewModel.CsvFileManage.WaitingUpdateCsvInfos)
            { return; }
            else if (ViewModel.CsvFileManage.UpdatingCsvInfos)
            {
                // Claims the single waiting slot and sets Stop, which the running update on
                // CsvFileManage can see. This caller then polls every 100 ms until that update
                // clears UpdatingCsvInfos in its finally block.
                ViewModel.CsvFileManage.WaitingUpdateCsvInfos = true;
                ViewModel.CsvFileManage.StopUpdateCsvInfos = true;
                while (ViewModel.CsvFileManage.UpdatingCsvInfos)
                {
                    // 更新中なので待機
                    await Task.Delay(100);
                }
                // Trace: A is running and B arrives. B sets Waiting and Stop. A finishes and its
                // finally sees Waiting, so it skips the end event. B then clears Waiting, claims
                // Updating, clears Stop and runs, and B raises the end event. A third caller C
                // that arrives while B waits returns at the Waiting check.
                ViewModel.CsvFileManage.WaitingUpdateCsvInfos = false;
                // Start is not raised here, because the update that was replaced already raised it
                // and never raised the matching end.
                ViewModel.CsvFileManage.UpdatingCsvInfos = true;
                ViewModel.CsvFileManage.StopUpdateCsvInfos = false;
            }
            else
            {
                // Updating is set before the start event, so a call made from a start handler
                // takes the waiting branch instead of starting a second update.
                ViewModel.CsvFileManage.UpdatingCsvInfos = true;
                // 一覧更新開始イベント発行
                OnStartUpdateList();
            }

            // A null result keeps the current list. Any exception is swallowed, which also leaves
            // the list unchanged. The finally block always releases Updating, so a failed update
            // cannot block later ones.
            try
            {
                // CSVファイル一覧情報の更新
                var ret = await ViewModel.CsvFileManage.UpdateCsvInfos(readTotalCount);

                // 戻り値の更新
                CsvInfos = ret ?? CsvInfos;
            }
            catch
            {
                // nop
            }
            finally
            {
                // Updating must be cleared before the Waiting check, because the waiter is polling
                // exactly this flag.
                ViewModel.CsvFileManage.UpdatingCsvInfos = false;
                // When a waiter exists, the end event is left to the waiter. Raising it here would
                // re-enable the buttons while the list is about to reload again.
                if (ViewModel.CsvFileManage.WaitingUpdateCsvInfos == false)
                {
                    // 一覧更新終了イベント発行
                    OnEndUpdateList();
                }
                // Stop is cleared so the next update is not told to stop as soon as it begins.
                ViewModel.CsvFileManage.StopUpdateCsvInfos = false;
            }
        }

        /// <summary>
        /// CSVメディア情報一覧の更新
        /// </summary>
        public async void UpdateMediaCsvInfos()
        {
            // 外部ドライブの場合
            if (ViewModel.MediaSelectType == MainPageViewModel.SelectMediaTypeEnum.Control)
            {
                // メディアリストを更新する
                await UpdateMediaList(ViewModel.CopyDestination, true);
            }
            else
            {
                // The FTP path always starts from page 1. When the selection type is Control, the
                // external-drive path is used instead.
                await UpdateFTPMediaList(1);
            }
        }

        /// <summary>
        /// CSVメディア情報一覧の更新
        /// </summary>
        public async Task UpdateMediaList(StorageDevice SaveDestination, bool readTotalCount)
        {
            // 自身が更新中または待機中だったら待機中フラグを設定して、他の更新を停止して自信の更新を待つ
            if (ViewModel.CsvFileManage.WaitingUpdateMediaCsvInfos)
            { return; }
            else if (ViewModel.CsvFileManage.UpdatingMediaCsvInfos)
            {
                // This is the same waiting protocol as the local list, but it uses the separate
                // Media flags. A local refresh and a media refresh can therefore overlap, while
                // two media refreshes cannot.
                ViewModel.CsvFileManage.WaitingUpdateMediaCsvInfos = true;
                ViewModel.CsvFileManage.StopUpdateMediaCsvInfos = true;
                while (ViewModel.CsvFileManage.UpdatingMediaCsvInfos)
                {
                    // 更新中なので待機
                    await Task.Delay(100);
                }
                // The waiter takes over after the running media update has cleared
                // UpdatingMediaCsvInfos. Only the update that finishes without a waiter behind it
                // raises the end event.
                ViewModel.CsvFileManage.WaitingUpdateMediaCsvInfos = false;
                ViewModel.CsvFileManage.UpdatingMediaCsvInfos = true;
                ViewModel.CsvFileManage.StopUpdateMediaCsvInfos = false;
            }
            else
            {
                ViewModel.CsvFileManage.UpdatingMediaCsvInfos = true;
                // 一覧更新開始イベント発行
                OnStartUpdateList();
            }

            // A null result keeps the current media list. Exceptions are written to the UI error
            // file by message only, and the list stays as it was.
            try
            {
                // CSVファイル一覧情報の更新
                var ret = await ViewModel.CsvFileManage.UpdateMediaList(SaveDestination, readTotalCount);

                // 戻り値の更新
                MediaCsvInfos = ret ?? MediaCsvInfos;
            }
            catch (Exception ex)
            {
                Omniace.Models.UIErrorFile.OutputText(ex.Message);
            }
            finally
            {
                // The order matches the local refresh: release Updating, let a waiter own the end
                // event, then clear Stop.
                ViewModel.CsvFileManage.UpdatingMediaCsvInfos = false;
                if (ViewModel.CsvFileManage.WaitingUpdateMediaCsvInfos == false)
                {
                    // 一覧更新終了イベント発行
                    OnEndUpdateList();
                }
                ViewModel.CsvFileManage.StopUpdateMediaCsvInfos = false;
            }
        }

        /// <summary>
        /// CSVメディア情報一覧の更新
        /// </summary>
        public async Task UpdateFTPMediaList(int pageNo)
        {
            // A page number below 1 returns before any flag is touched, so the shared media flags
            // and the start and end events are unaffected.
            if (pageNo < 1) { return; }

            // The flag is filled from the result's second item. It is acted on only after the
            // finally block has released the shared flags and raised the end event.
            var retryFlag = false;

            // 自身が更新中または待機中だったら待機中フラグを設定して、他の更新を停止して自信の更新を待つ
            if (ViewModel.CsvFileManage.WaitingUpdateMediaCsvInfos)
            { return; }
            else if (ViewModel.CsvFileManage.UpdatingMediaCsvInfos)
            {
                // The FTP path shares the Media flags with the external-drive path, so a drive
                // refresh and an FTP refresh also wait on each other.
                ViewModel.CsvFileManage.WaitingUpdateMediaCsvInfos = true;
                ViewModel.CsvFileManage.StopUpdateMediaCsvInfos = true;
                while (ViewModel.CsvFileManage.UpdatingMediaCsvInfos)
                {
                    // 更新中なので待機
                    await Task.Delay(100);
                }
                ViewModel.CsvFileManage.WaitingUpdateMediaCsvInfos = false;
                ViewModel.CsvFileManage.UpdatingMediaCsvInfos = true;
                ViewModel.CsvFileManage.StopUpdateMediaCsvInfos = false;
            }
            else
            {
                ViewModel.CsvFileManage.UpdatingMediaCsvInfos = true;
                // 一覧更新開始イベント発行
                OnStartUpdateList();
            }

            try
            {
                // CSVファイル一覧情報の更新
                var ret = await ViewModel.CsvFileManage.UpdateFTPMediaList(pageNo);

                // 戻り値の更新
                MediaCsvInfos = ret.Item1;
                retryFlag = ret.Item2;
            }
            catch (Exception ex)
            {
                Omniace.Models.UIErrorFile.OutputText(ex.Message);
            }
            finally
            {
                ViewModel.CsvFileManage.UpdatingMediaCsvInfos = false;
                if (ViewModel.CsvFileManage.WaitingUpdateMediaCsvInfos == false)
                {
                    // 一覧更新終了イベント発行
                    OnEndUpdateList();
                }
                ViewModel.CsvFileManage.StopUpdateMediaCsvInfos = false;
            }

            // If an exception occurred, retryFlag stays false and no dialog appears.
            if (retryFlag)
            {
                await Task.Delay(100);
                // The page navigates back first, after a 100 ms pause, and the connection dialog
                // is shown afterwards.
                ViewModel.NavigateGoBackPage();

                // This local dialog box shadows the MessageDialog field and is disposed once the
                // user closes the dialog.
                using (var MessageDialog = new UctlDialogBox(ViewModel))
                {
                    // ダイアログ表示
                    await MessageDialog.ShowDialogAsync(ResouceLoader.GetForViewIndependentUse().GetString("Connection"), ResouceLoader.GetForViewIndependentUse().GetString("Disconnected"), UctlDialogBox.Buttons.OK, true);
                }
            }
        }

        /// <summary>
        /// 一覧の更新
        /// </summary>
        public async void SetCopyModeEvent()
        {
            // 外部ドライブとFTPで分ける
            if (ViewModel.MediaSelectType == MainPageViewModel.SelectMediaTypeEnum.Control)
            {
                // The media list is awaited before the copy mode changes and the page navigates.
                // If a media refresh is already waiting, the call returns at once and navigation
                // goes ahead without the new list.
                await UpdateMediaList(ViewModel.CopyDestination, true);
            }
            else
            {
                await UpdateFTPMediaList(1);
            }

            // The mode is set to Csv before navigating. This mode is not one of the four that set
            // firstViewFlag_MediaCsvList.
            ViewModel.SetCopyMode(MainPageViewModel.MediaCopyModeEnum.Csv);
            ViewModel.NavigateSettingFileManagementPage_ConfigCopy();
        }

        #region private メソッド

        /// <summary>
        /// 有効﹅無効の切り替え
        /// </summary>
        private void UpdateEnabled()
        {
            // 一覧更新中/計測中はボタンを表示しない
            AllChoiceButtonEnabled = updating == false;
            // UpdateEnabled is private, and its only callers are a MeasureState change and the
            // update start and end handlers. A change to ViewerConnectedFlag alone therefore does
            // not re-evaluate CopyEnabled.
            AllReleaseButtonEnabled = updating == false;
            // Delete and export also require the measurement state to be Ready. Example:
            // MeasureState is not Ready and no update is running, so select-all and release are
            // true while remove and export are false.
            RemoveButtonEnabled = ViewModel.MeasureState == MainPageViewModel.MeasureStateEnum.Ready && updating == false;
            ExportButtonEnabled = ViewModel.MeasureState == MainPageViewModel.MeasureStateEnum.Ready && updating == false;

            // [ビューア][ロガー]によりボタンの表示を変更する
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                // In Standalone mode, copy follows the same Ready rule and the open-folder button
                // stays disabled.
                CopyEnabled = ViewModel.MeasureState == MainPageViewModel.MeasureStateEnum.Ready && updating == false;
                OpenExplorerEnabled = false;
            }
            else
            {
                // In the other mode, copy depends on a viewer connection instead of the
                // measurement state, and the open-folder button depends only on whether an update
                // is running.
                CopyEnabled = updating == false && ViewModel.ViewerConnectedFlag;
                OpenExplorerEnabled = updating == false;
            }
        }

        /// <summary>
        /// ピボット変更処理
        /// </summary>
        private async void PivotChangedProc()
        {
            // CSVビューにいない場合は処理しない
            if (ViewModel.VisibilitySettingOthers == Visibility.Visible
                    && ViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_FileManagement)
            {
                // ファイル管理の他の画面が表示されたタイミングで全選択を解除する
                if (uncheckedFlag == true)
                {
                    // The flag is reset before the loop, so returning to file management clears
                    // the check marks once per departure.
                    uncheckedFlag = false;

                    // 地点一覧の全ての選択フラグを解除
                    foreach (var site in CsvInfos)
                    {
                        // Every item in the displayed list is unchecked, not only the items that
                        // were checked before.
                        site.Checked = false;
                    }
                }
            }

            // CSVビューにいない場合は処理しない
            if (ViewModel.VisibilitySettingOthers == Visibility.Visible
                && ViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_FileManagement
                    && ViewModel.SettingFileManagementPivotSelectedIndex == 3)
            {
                // The main view model's file manager holds this instance only while the CSV tab,
                // file management sub-index 3, is shown. It is set back to null in the else
                // branch.
                ViewModel.CsvFileManage.csvManageViewModel = this;

                // A reload happens on the first visit, or when a data-folder change was recorded
                // while the tab was hidden. Both flags are cleared before the await, so a repeated
                // pivot notification does not queue a second reload.
                if (firstViewFlag || ViewModel.CsvFileManage.CsvListUpdateFlag)
                {
                    // 初回表示は時刻情報を読む
                    firstViewFlag = false;
                    // Dispatcher must already be set when this runs, because the reload is started
                    // through it.
                    ViewModel.CsvFileManage.CsvListUpdateFlag = false;

                    // ファイルシステム変更けしに伴い位置合わせのためメインスレッドで実行する
                    await Dispatcher.RunTaskAsync(async () =>
                    {
                        // CSV一覧更新処理
                        await UpdateCsvInfos(true);
                    }, CoreDispatcherPriority.Normal);
                }

                // 他画面⇒CSVメディア一覧<ペースト画面に遷移>
                if ((ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Pdf
                    || ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Config
                    || ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Image
                    || ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Record)
                    && firstViewFlag_MediaCsvList)
                {
                    // The flag is cleared before the refresh starts, so the media list reloads
                    // once per entry into one of the four copy modes.
                    firstViewFlag_MediaCsvList = false;

                    // 外部ドライブとFTPで分ける
                    if (ViewModel.MediaSelectType == MainPageViewModel.SelectMediaTypeEnum.Control)
                    {
                        // The returned task is discarded, so the pivot handler does not wait for
                        // the media list. Errors are logged inside UpdateMediaList.
                        _ = UpdateMediaList(ViewModel.CopyDestination, true);
                    }
                    else
                    {
                        // This FTP refresh is also not awaited. A disconnect result still triggers
                        // the back navigation and dialog inside UpdateFTPMediaList.
                        _ = UpdateFTPMediaList(1);
                    }
                }
            }
            else
            {
                // When the tab is hidden, the reference is dropped so the file manager no longer
                // points at this view model.
                ViewModel.CsvFileManage.csvManageViewModel = null;
            }
        }
        #endregion

        /// <summary>
        /// プロパティ変更
        /// </summary>
        /// <param name="sender">イベント発生側</param>
        /// <param name="e">引数</param>
        private async void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these pivot, copy-mode and measurement-state properties matter here. Every
            // other property name falls through to default.
            switch (e.PropertyName)
            {
                case nameof(ViewModel.VisibilitySettingOthers):
                case nameof(ViewModel.SettingFileManagementPivotSelectedIndex):
                    // PivotChangedProc is async void and is not awaited, so this handler returns
                    // while a reload may still be running.
                    PivotChangedProc();
                    break;

                case nameof(ViewModel.SettingOthersPivotSelectedIndex):
                    // The pivot logic runs before uncheckedFlag is set. Trace: the user checks two
                    // CSVs and leaves file management. This call does nothing but clear
                    // csvManageViewModel, and then the loop below sets the flag. On the next
                    // return to file management, PivotChangedProc unchecks all items.
                    PivotChangedProc();

                    // ファイル管理の他の画面が表示されたタイミングで全選択を解除する
                    if (ViewModel.SettingOthersPivotSelectedIndexPre == Constant.SettingOthersPivotIndex_FileManagement)
                    {
                        // 解除フラグ有効化
                        foreach (var site in CsvInfos)
                        {
                            // One checked item is enough to set the flag, so the loop stops at the
                            // first match.
                            if (site.Checked == true)
                            {
                                uncheckedFlag = true;
                                break;
                            }
                        }
                    }
                    break;

                case nameof(ViewModel.MediaCopyMode):
                    // These four modes arm the one-time media refresh for the next time the CSV
                    // tab is shown. Any other mode leaves the flag as it is.
                    if ((ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Pdf
                        || ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Config
                        || ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Image
                        || ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Record))
                    {
                        firstViewFlag_MediaCsvList = true;
                    }
                    break;

                case nameof(ViewModel.MeasureState):
                    // Buttons that depend on MeasureState are recalculated immediately, using the
                    // current updating flag.
                    UpdateEnabled();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// CSV削除ボタン押下処理
        /// </summary>
        /// <param name="sender">イベント発生側</param>
        /// <param name="e">引数</param>
        public async void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            // This local dialog box shadows the MessageDialog field and is disposed after the
            // confirmation, before the remove dialog does its own work.
            using (var MessageDialog = new UctlDialogBox(ViewModel))
            {
                // 選択したCSVファイルの数を数える
                var count = 0;
                if (AllSelect == true)
                {
                    // With select-all, the count is the file manager's total CSV count, which can
                    // differ from the number of rows in CsvInfos.
                    count = ViewModel.CsvFileManage.CsvCount;
                }
                else
                {
                    foreach (var csvinfo in CsvInfos)
                    {
                        if (csvinfo.Checked == true) { count++; }
                    }
                }

                // A count of zero only shows a notice, and no dialog for removal is opened.
                if (count == 0)
                {
                    // 選択したデータがない場合メッセージ表示
                    await MessageDialog.ShowDialogAsync(ResouceLoader.GetForViewIndependentUse().GetString("Delete_"), ResouceLoader.GetForViewIndependentUse().GetString("PleaseSelectData"), UctlDialogBox.Buttons.OK, false);
                }
                else
                {
                    // 選択したデータを削除するか問合せ
                    var reault = await MessageDialog.ShowDialogAsync(ResouceLoader.GetForViewIndependentUse().GetString("Delete_"), ResouceLoader.GetForViewIndependentUse().GetString("DoYouDeleteData1") + count + ResouceLoader.GetForViewIndependentUse().GetString("DoYouDeleteData2"), UctlDialogBox.Buttons.OKCancel, true);
                    // The count is placed between two resource strings to build the confirmation
                    // text. For example, 3 checked items give DoYouDeleteData1 + "3" +
                    // DoYouDeleteData2.
                    if (reault == UctlDialogBox.DialogResult.OK)
                    {
                        // OKを選択
                        var Files = new ObservableCollection<IFileControlDialogsFileInfo>();

                        if (AllSelect == true)
                        {
                            // 全選択している場合は[IFileControlDialogsFileInfo]に含めれば計測レベルを取得するので適当な一件を入力する
                            Files.Add(ViewModel.CsvFileManage.CsvInfos[0]);
                            // UpdateCsvList is passed so the dialog can publish it, which reloads
                            // the local list through the subscription made in Initialize.
                            ViewModel.FileControlDialogForFileManagement.OpenAllRemoveDialog(UpdateCsvList, Files);
                        }
                        else
                        {                        
                            // 対象のCSVファイルを取得
                            foreach (var csvinfo in CsvInfos)
                            {
                                // Every displayed item is added whether or not it is checked. The
                                // dialog receives the whole list together with the checked count.
                                Files.Add(csvinfo);
                            }
                            ViewModel.FileControlDialogForFileManagement.OpenRemoveDialog(UpdateCsvList, Files, count);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 出力ボタン押下処理
        /// </summary>
        /// <param name="sender">イベント発生側</param>
        /// <param name="e">引数</param>
        public async void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            // Counting, the zero check and the confirmation follow the same steps as removal, but
            // use the Export resource strings.
            using (var MessageDialog = new UctlDialogBox(ViewModel))
            {
                // 選択したCSVファイルの数を数える
                var count = 0;
                if (AllSelect == true)
                {
                    // Select-all again uses the file manager's total count rather than the
                    // displayed rows.
                    count = ViewModel.CsvFileManage.CsvCount;
                }
                else
                {
                    foreach (var csvinfo in CsvInfos)
                    {
                        if (csvinfo.Checked == true) { count++; }
                    }
                }


                if (count == 0)
                {
                    // 選択したデータがない場合メッセージ表示
                    await MessageDialog.ShowDialogAsync(ResouceLoader.GetForViewIndependentUse().GetString("Export_"), ResouceLoader.GetForViewIndependentUse().GetString("PleaseSelectData"), UctlDialogBox.Buttons.OK, false);
                }
                else
                {
                    // 選択したデータを出力するか問い合わせ
                    var result = await MessageDialog.ShowDialogAsync(ResouceLoader.GetForViewIndependentUse().GetString("Export_"), ResouceLoader.GetForViewIndependentUse().GetString("DoYouExportData1") + count + ResouceLoader.GetForViewIndependentUse().GetString("DoYouExportData2"), UctlDialogBox.Buttons.OKCancel, true);
                    if (result == UctlDialogBox.DialogResult.OK)
                    {
                        // 選択したCSVファイルのリスト作成
                        var Files = new ObservableCollection<IFileControlDialogsFileInfo>();

                        if (AllSelect == true)
                        {
                            // 全選択している場合は[IFileControlDialogsFileInfo]に含めれば計測レベルを取得するので適当な一件を入力する
                            Files.Add(ViewModel.CsvFileManage.CsvInfos[0]);
                        }
                        else
                        {
                            // 対象のCSVファイルを取得
                            foreach (var csvinfo in CsvInfos)
                            {
                                // As with removal, every displayed item is passed, checked or not,
                                // along with the count.
                                Files.Add(csvinfo);
                            }
                        }

                        //出力ダイアログの表示
                        ViewModel.FileControlDialogForFileManagement.OpenExportDialog(UpdateMediaCsvList, Files, count, ViewModel.CopyDestination);
                    }
                }
            }
        }

        /// <summary>
        /// download押下処理
        /// </summary>
        /// <param name="sender">イベント発生側</param>
        /// <param name="e">引数</param>
        public async void DownloadButton_Click(object sender, RoutedEventArgs e)
        {
            using (var MessageDialog = new UctlDialogBox(ViewModel))
            {
                // 選択したCSVファイルの数を数える
                var count = 0;
                if (MediaAllSelect == true)
                {
                    // The media side uses MediaAllSelect and MediaCsvCount, which are independent
                    // of the local select-all state.
                    count = ViewModel.CsvFileManage.MediaCsvCount;
                }
                else
                {
                    // Each item is paired with its index, and only the Checked value adds to the
                    // count.
                    foreach (var csvinfo in MediaCsvInfos.Select((v, i) => new { Value = v, Index = i }))
                    {
                        if (csvinfo.Value.Checked == true) { count++; }
                    }
                }

                if (count == 0)
                {
                    // 選択したデータがない場合メッセージ表示
                    await MessageDialog.ShowDialogAsync(ResouceLoader.GetForViewIndependentUse().GetString("Download_"), ResouceLoader.GetForViewIndependentUse().GetString("PleaseSelectData"), UctlDialogBox.Buttons.OK, false);
                }
                else
                {
                    // 選択したデータを出力するか問い合わせ
                    var result = await MessageDialog.ShowDialogAsync(ResouceLoader.GetForViewIndependentUse().GetString("Download_"), ResouceLoader.GetForViewIndependentUse().GetString("DoYouDownloadData1") + count + ResouceLoader.GetForViewIndependentUse().GetString("DoYouDownloadData2"), UctlDialogBox.Buttons.OKCancel, true);
                    if (result == UctlDialogBox.DialogResult.OK)
                    {
                        // 選択したCSVファイルのリスト作成
                        var Files = new ObservableCollection<IFileControlDialogsFileInfo>();

                        if (MediaAllSelect == true)
                        {
                            // 全選択している場合は[IFileControlDialogsFileInfo]に含めれば計測レベルを取得するので適当な一件を入力する
                            Files.Add(MediaCsvInfos[0]);
                        }
                        else
                        {
                            // 対象のCSVファイルを取得
                            foreach (var csvinfo in MediaCsvInfos)
                            {
                                // Every media item is passed, checked or not, and the dialog also
                                // receives the count.
                                Files.Add(csvinfo);
                            }
                        }

                        //出力ダイアログの表示
                        ViewModel.FileControlDialogForFileManagement.OpenDownloadDialog(UpdateCsvList, Files, count);
                    }
                }
            }
        }

        /// <summary>
        /// コピー処理
        /// </summary>
        /// <param name="sender">イベント発生側</param>
        /// <param name="e">引数</param>
        public void CopyButton_Click(object sender, RoutedEventArgs e)
        {
            // Standalone mode opens one media selection dialog and the other mode opens the viewer
            // variant. Both receive SetCopyMode, and publishing it runs SetCopyModeEvent.
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                // CSV選択確認ダイアログを表示
                ViewModel.FileControlDialogForFileManagement.OpenMediaSelectDialog(SetCopyMode);
            }
            else
            {
                // CSV選択確認ダイアログを表示
                ViewModel.FileControlDialogForFileManagement.OpenMediaSelectViewerDialog(SetCopyMode);
            }
        }

        /// <summary>
        /// 開く処理
        /// </summary>
        /// <param name="sender">イベント発生側</param>
        /// <param name="e">引数</param>
        public async void OpenExplorerButton_Click(object sender, RoutedEventArgs e)
        {
            // The CSV folder under DataFolder is created if it is missing, because OpenIfExists
            // returns the existing folder and creates it otherwise. Any failure, including a null
            // DataFolder, is swallowed without a message.
            try
            {
                // エクスプローラーを開く
                var folder = await ViewModel.DataFolder.CreateFolderAsync(Constant.CsvFolderName, Windows.Storage.CreationCollisionOption.OpenIfExists);
                // LaunchFolderAsync opens the folder in the system file browser.
                await Windows.System.Launcher.LaunchFolderAsync(folder);
            }
            catch
            {
                // nop
            }
        }

        /// <summary>
        /// 一覧更新開始時イベント
        /// </summary>
        /// <param name="sender">イベント発生側</param>
        /// <param name="e">引数</param>
        public void CsvList_StartUpdateList(object sender, EventArgs e)
        {
            // The flag is set before UpdateEnabled runs, so every button that checks updating
            // turns off during a refresh.
            updating = true;
            UpdateEnabled();
        }

        /// <summary>
        /// 一覧更新終了時イベント
        /// </summary>
        /// <param name="sender">イベント発生側</param>
        /// <param name="e">引数</param>
        public void CsvList_EndUpdateList(object sender, EventArgs e)
        {
            // Clearing the flag re-enables the buttons, subject to MeasureState, the mode and the
            // viewer connection.
            updating = false;
            UpdateEnabled();
        }

        /// <summary>
        /// データフォルダが変更になった場合の処理
        /// </summary>
        /// <param name="sender">イベント発生側</param>
        /// <param name="e">引数</param>
        private async void ViewModel_ChangeDataFolder(object sender, EventArgs e)
        {
            // 他画面⇒CSV全て一覧<MyResultsフォルダ変更>
            if (ViewModel.VisibilitySettingOthers == Visibility.Visible
                && ViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_FileManagement
                && ViewModel.SettingFileManagementPivotSelectedIndex == 3)
            {
                // CSV一覧更新処理
                await UpdateCsvInfos(true);
            }
            else
            {
                // When the CSV tab is not visible, the reload is deferred. PivotChangedProc sees
                // CsvListUpdateFlag on the next visit and reloads through the Dispatcher. The
                // visible branch above reloads directly, without the Dispatcher.
                ViewModel.CsvFileManage.CsvListUpdateFlag = true;
            }
        }
    }
}
