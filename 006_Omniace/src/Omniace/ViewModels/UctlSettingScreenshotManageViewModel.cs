/*
 * Backs a screenshot management screen. It lists PNG screenshots from the app's data folder, and
 * from a chosen copy destination that is either a storage device folder or the parent's FTP item
 * list. It highlights the chosen grid row, loads that file into a Win2D bitmap for a preview
 * canvas, and recomputes which buttons are enabled. Initialize must run before anything that reads
 * ViewModel, because it wires this class to the parent view model's events. The three list
 * rebuilds share the updating flag, the Mask overlay and a progress dialog, and folderChanged
 * defers a local rebuild until the list is next on screen. Button handlers confirm through
 * dialogs, then hand item lists and one of this class's own EventAggregator instances to the
 * parent's FileControlDialogForFileManagement; publishing that aggregator runs the matching
 * rebuild here.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Omniace.Models;
using static Omniace.Models.FTPClient;
using Omniace.UserControls;
using Prism.Events;
using Prism.Windows.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Numerics;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Foundation;
using Windows.Storage;
using Windows.Storage.Search;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace Omniace.ViewModels
{
    /// <summary>
    /// The constructor creates each EventAggregator property per instance. InvalidatePreviewCanvas
    /// is published whenever Screenshot changes but has no subscriber in this class, so the redraw
    /// it asks for happens wherever the preview canvas subscribes to it.
    /// </summary>
    public class UctlSettingScreenshotManageViewModel : ViewModelBase
    {
        /// <summary>
        /// Canvas書き換え要求イベント
        /// </summary>
        public EventAggregator InvalidatePreviewCanvas { get; }

        /// <summary>
        /// スクリーンショットリスト更新要求イベント
        /// </summary>
        public EventAggregator UpdateScreenShotList { get; }

        /// <summary>
        /// メディアスクリーンショットリスト更新要求イベント
        /// </summary>
        public EventAggregator UpdateMediaScreenShotList { get; }

        /// <summary>
        /// 親画面のViewModel
        /// </summary>
        public MainPageViewModel ViewModel { get; set; }

        /// <summary>
        /// Deviceの参照
        /// </summary>
        public CanvasDevice Device { get; set; }

        /// <summary>
        /// Maskの参照
        /// </summary>
        public Canvas Mask { get; set; }

        /// <summary>
        /// Dispatcherの参照
        /// </summary>
        public CoreDispatcher Dispatcher { get; set; }

        /// <summary>
        /// コピーモード変更の通知イベント
        /// </summary>
        public EventAggregator SetCopyMode { get; }

        /// <summary>
        /// DataGridでフォーカスを当てているセルのインデックス
        /// </summary>
        private readonly int CheckColIndex = 0;

        /// <summary>
        /// DataGridでフォーカスを当てているセルのインデックス
        /// </summary>
        private readonly int NameColIndex = 1;

        /// <summary>
        /// ファイル一覧の更新中かを表す
        /// </summary>
        private bool updating = false;

        /// <summary>
        /// フレームワークからのフォルダ変更通知を取れたかを表す
        /// </summary>
        private bool folderChanged = true;

        /// <summary>
        /// MediaSpecific画面が開かれたことを知らせる(過去一度も開かれていない場合ImageMediaListを作成しない作成しようとするとエラーなるため等）
        /// </summary>
        private bool firstViewFlag_MediaCsvList = false;

        /// <summary>
        /// メッセージダイアログ
        /// </summary>
        private UctlMessageDialogBox MessageDialog = new UctlMessageDialogBox();

        /// <summary>
        /// DataGridでフォーカスを当てているセルのインデックス
        /// </summary>
        private int selectedIndex = -1;

        /// <summary>
        /// DataGridのセル
        /// </summary>
        private List<ReadOnlyCollection<UctlDataGridCell>> rowCells = new List<ReadOnlyCollection<UctlDataGridCell>>();

        /// <summary>
        /// 未チェック被チェックを遷移したことがあるかを表す
        /// </summary>
        private bool uncheckedFlag = false;

        /// <summary>
        /// DataGridのバインド元
        /// </summary>
        private ObservableCollection<ScreenshotInfo> _ScreenshotInfos = new ObservableCollection<ScreenshotInfo>();
        /// <summary>
        /// UpdateList replaces ScreenshotInfos as a whole rather than editing it in place, so
        /// bindings see a new collection. selectedIndex and rowCells refer to items by row position
        /// within it.
        /// </summary>
        public ObservableCollection<ScreenshotInfo> ScreenshotInfos
        {
            get { return _ScreenshotInfos; }
            // Prism's SetProperty raises PropertyChanged only when the new value differs from the
            // stored one, so assigning the same collection instance again notifies nothing.
            set { SetProperty(ref _ScreenshotInfos, value); }
        }

        /// <summary>
        /// DataGridのバインド元
        /// </summary>
        private ObservableCollection<ScreenshotInfo> _MediaScreenshotInfos = new ObservableCollection<ScreenshotInfo>();
        /// <summary>
        /// This is set to null when the parent's MediaCopyMode becomes None, and rebuilt by
        /// UpdateMediaList or UpdateFTPMediaList. Those rebuilds check for null before carrying
        /// checked states over from it.
        /// </summary>
        public ObservableCollection<ScreenshotInfo> MediaScreenshotInfos
        {
            get { return _MediaScreenshotInfos; }
            set { SetProperty(ref _MediaScreenshotInfos, value); }
        }

        /// <summary>
        /// マスクの可視性
        /// </summary>
        private Visibility _MaskVisibility = Visibility.Collapsed;
        /// <summary>
        /// Only the three list rebuilds set this. Each sets it to Visible at its start and
        /// Collapsed at its end, together with the progress dialog opened on Mask.
        /// </summary>
        public Visibility MaskVisibility
        {
            get { return _MaskVisibility; }
            set { SetProperty(ref _MaskVisibility, value); }
        }

        /// <summary>
        /// DataGridで選択中のリソース名
        /// </summary>
        private object _SelectedItem = null;
        /// <summary>
        /// Cleared at the start of each local or device rebuild. Set from
        /// ScreenshotInfos[selectedIndex] once a name cell is chosen and the collection holds that
        /// row.
        /// </summary>
        public object SelectedItem
        {
            get { return _SelectedItem; }
            set { SetProperty(ref _SelectedItem, value); }
        }

        /// <summary>
        /// メイン画面のプレビューに表示する画像
        /// </summary>
        private CanvasBitmap _Screenshot = null;
        /// <summary>
        /// Private, but assigned through SetProperty so this class's own PropertyChanged handler
        /// sees each change and requests a preview redraw. Every place here that replaces it
        /// disposes the previous bitmap first, because the Win2D bitmap holds device resources.
        /// </summary>
        private CanvasBitmap Screenshot
        {
            get { return _Screenshot; }
            set { SetProperty(ref _Screenshot, value); }
        }

        /// <summary>
        /// ボタンの有効無効状態
        /// </summary>
        private bool _AllChoiceButtonEnabled = true;
        /// <summary>
        /// UpdateEnabled recomputes this and the other enable flags together, so a value set
        /// anywhere else is overwritten at the next rebuild or parent state change.
        /// </summary>
        public bool AllChoiceButtonEnabled
        {
            get { return _AllChoiceButtonEnabled; }
            set { SetProperty(ref _AllChoiceButtonEnabled, value); }
        }
        private bool _AllReleaseButtonEnabled = true;
        public bool AllReleaseButtonEnabled
        {
            get { return _AllReleaseButtonEnabled; }
            set { SetProperty(ref _AllReleaseButtonEnabled, value); }
        }
        private bool _RemoveButtonEnabled = true;
        public bool RemoveButtonEnabled
        {
            get { return _RemoveButtonEnabled; }
            set { SetProperty(ref _RemoveButtonEnabled, value); }
        }
        private bool _PrintButtonEnabled = true;
        public bool PrintButtonEnabled
        {
            get { return _PrintButtonEnabled; }
            set { SetProperty(ref _PrintButtonEnabled, value); }
        }
        private bool _ExportButtonEnabled = true;
        public bool ExportButtonEnabled
        {
            get { return _ExportButtonEnabled; }
            set { SetProperty(ref _ExportButtonEnabled, value); }
        }
        private bool _PrintScreenShotButtonEnabled = true;
        public bool PrintScreenShotButtonEnabled
        {
            get { return _PrintScreenShotButtonEnabled; }
            set { SetProperty(ref _PrintScreenShotButtonEnabled, value); }
        }
        private bool _CopyEnabled = true;
        public bool CopyEnabled
        {
            get { return _CopyEnabled; }
            set { SetProperty(ref _CopyEnabled, value); }
        }
        private bool _OpenExplorerEnabled = true;
        public bool OpenExplorerEnabled
        {
            get { return _OpenExplorerEnabled; }
            set { SetProperty(ref _OpenExplorerEnabled, value); }
        }

        /// <summary>
        /// Mediaからのコピー時に、対象としたメディア
        /// </summary>
        private string _MediaSelect;
        public string MediaSelect
        {
            get { return _MediaSelect; }
            set { SetProperty(ref _MediaSelect, value); }
        }

        /// <summary>
        /// リストの中身の横幅
        /// </summary>
        private int _ImageListWidth;
        public int ImageListWidth
        {
            get { return _ImageListWidth; }
            set { SetProperty(ref _ImageListWidth, value); }
        }

        /// <summary>
        /// リストのマージン
        /// </summary>
        private Thickness _ImageListMargin;
        /// <summary>
        /// Two layouts are used. In the Image, Record, Config, Csv or Pdf copy modes the list gets
        /// a left margin of 74 and the count a right margin of 74. Otherwise the list margin is
        /// zero and the count keeps a right margin of 150.
        /// </summary>
        public Thickness ImageListMargin
        {
            get { return _ImageListMargin; }
            set { SetProperty(ref _ImageListMargin, value); }
        }

        /// <summary>
        /// リストの枚数のマージン
        /// </summary>
        private Thickness _ImageCountMargin;
        public Thickness ImageCountMargin
        {
            get { return _ImageCountMargin; }
            set { SetProperty(ref _ImageCountMargin, value); }
        }

        /// <summary>
        /// リストの枚数
        /// </summary>
        private int _ImageCount;
        public int ImageCount
        {
            get { return _ImageCount; }
            set { SetProperty(ref _ImageCount, value); }
        }

        /// <summary>
        /// Mediaリストの枚数
        /// </summary>
        private int _MediaImageCount = 0;
        /// <summary>
        /// Mirrors the count into the parent's MediaImageCount only when it actually changes. Going
        /// from 0 to 12 pushes 12 to the parent, and assigning 12 again leaves the parent alone.
        /// ViewModel must already be set by Initialize before the first differing assignment.
        /// </summary>
        public int MediaImageCount
        {
            get { return _MediaImageCount; }
            set
            {
                if (_MediaImageCount != value)
                {
                    ViewModel.MediaImageCount = value;
                }
                SetProperty(ref _MediaImageCount, value);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UctlSettingScreenshotManageViewModel()
        {
            // Prism's Subscribe with true as its second argument keeps a strong reference to each
            // handler, so these subscriptions live as long as the aggregators do.
            this.InvalidatePreviewCanvas = new EventAggregator();
            //スクリーンショットリスト更新を通知
            this.UpdateScreenShotList = new EventAggregator();
            // The remove and download dialogs receive UpdateScreenShotList. Publishing it rebuilds
            // the local list with forceExe set, whatever the folderChanged state is.
            this.UpdateScreenShotList.GetEvent<PubSubEvent>().Subscribe(UpdateImageDataList, true);
            //コピーモード
            this.SetCopyMode = new EventAggregator();
            // The media-select dialogs receive SetCopyMode. Publishing it loads the media list,
            // then switches the parent into Image copy mode and navigates to the copy page.
            this.SetCopyMode.GetEvent<PubSubEvent>().Subscribe(SetCopyModeEvent, true);
            //メディアスクリーンショットリスト更新を通知
            this.UpdateMediaScreenShotList = new EventAggregator();
            // The export dialog receives UpdateMediaScreenShotList. Publishing it rebuilds the
            // media-side list from the device folder or from FTP, depending on the parent's
            // MediaSelectType.
            this.UpdateMediaScreenShotList.GetEvent<PubSubEvent>().Subscribe(UpdateMediaImageDataList, true);

        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="viewModel"></param>
        public void Initialize(MainPageViewModel viewModel, CanvasDevice device, Canvas mask)
        {
            // ViewModel has to be assigned before the subscriptions below and before
            // UpdateEnabled, which reads MeasureState from it. Each call adds the += event
            // handlers again, so one call per instance keeps each handler firing once.
            this.ViewModel = viewModel;
            this.Device = device;
            this.Mask = mask;
            this.ImageListMargin = new Thickness() { Top = 0, Right = 0, Bottom = 0, Left = 0 };
            // Same default as the branch of ViewModel_PropertyChanged for copy modes outside the
            // media list.
            this.ImageCountMargin = new Thickness() { Top = 0, Right = 150, Bottom = 0, Left = 0 };

            //ViewModelの監視を開始
            this.ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            //スクリーンショットリストが追加されたときは更新
            this.ViewModel.ImageListAdded += this.ImageListAdded_UpdateList;
            //フォルダが変更されたときは更新
            this.ViewModel.ChangeDataFolder += this.ViewModel_ChangeDataFolder;
            //プロパティを監視
            this.PropertyChanged += UctlSettingScreenshotManageViewModel_PropertyChanged;
            //画面開いたときにリスト更新
            this.ViewModel.FTPListUpdateEvent.GetEvent<PubSubEvent>().Subscribe(ListUpdateEvent, true);
            // スクリーンショットリストが変更されたときは更新
            this.ViewModel.UpdateDataListEvent.GetEvent<PubSubEvent>().Subscribe(UpdateImageDataList, true);

            //メッセージダイアログの初期化
            this.MessageDialog.Initialize(this.ViewModel);

            //有効無効更新
            UpdateEnabled();
        }

        /// <summary>
        /// Listens to this object's own notifications. Any assignment through the Screenshot
        /// property, including setting it to null, publishes a redraw request, so the canvas clears
        /// when the bitmap is released.
        /// </summary>
        private void UctlSettingScreenshotManageViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(Screenshot):
                    //スクリーンショットが変更されたときは再描画
                    this.InvalidatePreviewCanvas.GetEvent<PubSubEvent>().Publish();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 親画面のプロパティ変更を監視
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Routes parent property changes. Changes to visibility or pivot indices run
            // PivotChangedProc, state changes recompute the buttons, and copy mode changes adjust
            // the layout and the media list.
            switch (e.PropertyName)
            {
                // Showing or hiding the settings area, or switching the file management sub-pivot,
                // can make the screenshot list visible. PivotChangedProc decides whether checks
                // are cleared and whether a rebuild runs.
                case nameof(ViewModel.VisibilitySettingOthers):
                case nameof(ViewModel.SettingFileManagementPivotSelectedIndex):
                    PivotChangedProc();
                    break;
                case nameof(ViewModel.SettingOthersPivotSelectedIndex):
                    {
                        // PivotChangedProc runs with the new index before uncheckedFlag is armed
                        // below. Checks made before leaving the file management pivot are
                        // therefore cleared on the next return to it, not now.
                        PivotChangedProc();

                        // SettingOthersPivotSelectedIndexPre is compared against the file
                        // management index, so this cleanup runs when the previous pivot was the
                        // one holding this list.
                        if (this.ViewModel.SettingOthersPivotSelectedIndexPre == Constant.SettingOthersPivotIndex_FileManagement)
                        {
                            //icx画面を閉じたときに画像リソースを解放しなかったのでリリースする
                            this.Screenshot?.Dispose();
                            this.Screenshot = null;
                            // selectedIndex keeps its value here; only UctlDataGrid_SelectedClear
                            // resets it to -1. The index must still exist in rowCells for the cast
                            // and lookup to succeed.
                            if (this.selectedIndex != -1)
                            {
                                ((TextBlock)((Panel)this.rowCells[this.selectedIndex][this.NameColIndex]).Children[1]).Foreground = new SolidColorBrush(Color.FromArgb(0xFF, 0x99, 0xE2, 0xFF));
                                ((Panel)this.rowCells[this.selectedIndex][this.NameColIndex]).Background = new SolidColorBrush(Color.FromArgb(0x00, 0x29, 0x97, 0xC3));
                            }
                            // Stops at the first checked item, since a single checked entry is
                            // enough to arm the flag.
                            foreach (ScreenshotInfo screenshotInfo in this.ScreenshotInfos)
                            {
                                if (screenshotInfo.Checked)
                                {
                                    this.uncheckedFlag = true;
                                    break;
                                }
                            }
                        }

                        break;
                    }
                // Both of these feed UpdateEnabled: MeasureState gates Remove, Export and
                // standalone Copy, and PrintScreenShotEnable gates the screenshot print button.
                case nameof(ViewModel.PrintScreenShotEnable):
                case nameof(ViewModel.MeasureState):
                    this.UpdateEnabled();
                    break;
                case nameof(ViewModel.MediaCopyMode):
                    // These five modes show the media list beside the local one, so the list
                    // shifts right. None and any other mode use the default layout.
                    if (this.ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Image
                        || this.ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Record
                        || this.ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Config
                        || this.ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Csv
                        || this.ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Pdf)
                    {
                        this.ImageListMargin = new Thickness(74, 0, 0, 0);
                        this.ImageCountMargin = new Thickness(0, 0, 74, 0);
                    }
                    else
                    {
                        this.ImageListMargin = new Thickness() { Top = 0, Right = 0, Bottom = 0, Left = 0 };
                        this.ImageCountMargin = new Thickness() { Top = 0, Right = 150, Bottom = 0, Left = 0 };
                    }

                    // Image is not in this set, so entering Image mode does not arm the flag.
                    // Record, Config, Csv and Pdf arm it, so the next PivotChangedProc on
                    // sub-pivot index 1 reloads the media list once.
                    if (this.ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Record
                        || this.ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Config
                        || this.ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Csv
                        || this.ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Pdf)
                    {
                        this.firstViewFlag_MediaCsvList = true;
                    }

                    // Leaving copy mode drops the media list reference. The next media rebuild
                    // starts from a new collection with no checked states to carry over.
                    if (this.ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.None)
                    {
                        this.MediaScreenshotInfos = null;
                    }

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Wordフォルダ(日別フォルダのことをWord)が変更されたら更新
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ネーミング", "CA1716:Visual Basic には識別子 \'Never\' が必要です。これは、キーワードが Visual Basic で宣言されているためです。識別子を確認してから、このキーワードをコードから削除してください。", Justification = "<保留中>")]
        private async void ViewModel_ChangeDataFolder(object sender, EventArgs e)
        {
            //スクリーンショットリストフォルダが存在したら更新
            if (this.ViewModel.VisibilitySettingOthers == Visibility.Visible
                && this.ViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_FileManagement
                && this.ViewModel.SettingFileManagementPivotSelectedIndex == 1)
            {
                //画面表示ならば強制更新
                await this.UpdateList(forceExe: true);
            }
            else
            {
                //画面非表示ならば次回表示時に更新
                folderChanged = true;
            }
        }

        /// <summary>
        /// DataGridのデータが変更されたとき
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ネーミング", "CA1716:Visual Basic には識別子 \'Never\' が必要です。これは、キーワードが Visual Basic で宣言されているためです。識別子を確認してから、このキーワードをコードから削除してください。", Justification = "<保留中>")]
        public async void ImageListAdded_UpdateList(object sender, EventArgs e)
        {
            // This uses the same three-part test as the folder change handler and
            // PivotChangedProc, and only when all three hold is the list on screen. If it is, the
            // list is rebuilt now. If not, folderChanged makes the next UpdateList(false) from
            // PivotChangedProc do the work.
            if (this.ViewModel.VisibilitySettingOthers == Visibility.Visible
                && this.ViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_FileManagement
                && this.ViewModel.SettingFileManagementPivotSelectedIndex == 1)
            {
                //画面表示ならば強制更新
                await this.UpdateList(forceExe: true);
            }
            else
            {
                //画面非表示ならば次回表示時に更新
                folderChanged = true;
            }
        }

        /// <summary>
        /// DataGridの行がロードされた時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void UctlDataGrid_LoadedRow(object sender, UctlDataGridRowEventArgs e)
        {
            // rowCells is rebuilt in load order. A row whose first cell reports RowIndex 0 clears
            // the list, and every loaded row is appended, so rowCells[i] matches row i only when
            // rows load in index order starting at 0.
            if (e.Row.Cells[0].RowIndex == 0)
            {
                this.rowCells.Clear();
            }
            this.rowCells.Add(e.Row.Cells);
        }

        /// <summary>
        /// DataGridのセルが変更された時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ネーミング", "CA1716:Visual Basic には識別子 \'Never\' が必要です。これは、キーワードが Visual Basic で宣言されているためです。識別子を確認してから、このキーワードをコードから削除してください。", Justification = "<保留中>")]
        public async void UctlDataGrid_SelectedCellChanged(object sender, UctlDataGridCellEventArgs e)
        {
            // Selection and preview respond only while no media copy mode is active.
            if (this.ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.None)
            {
                // Only a click in the name column selects a row. A click in column 0 reaches this
                // handler but changes neither highlight nor preview.
                if (e.Cell.ColumnIndex == this.NameColIndex)
                {
                    //フォーカスを当てるスタックパネルを設定
                    const int bg_sp_col = 1;

                    //強調表示を外す
                    if (this.selectedIndex != -1)
                    {
                        ((TextBlock)(((Panel)this.rowCells[this.selectedIndex][bg_sp_col]).Children[1])).Foreground = new SolidColorBrush(Color.FromArgb(0xFF, 0x99, 0xE2, 0xFF));
                        ((Panel)this.rowCells[this.selectedIndex][bg_sp_col]).Background = new SolidColorBrush(Color.FromArgb(0x00, 0x29, 0x97, 0xC3));
                    }
                    //強調表示を付ける
                    ((TextBlock)(((Panel)this.rowCells[e.Cell.RowIndex][bg_sp_col]).Children[1])).Foreground = new SolidColorBrush(Color.FromArgb(0xFF, 0x00, 0x00, 0x00));
                    ((Panel)this.rowCells[e.Cell.RowIndex][bg_sp_col]).Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x99, 0xE2, 0xFF));
                    //選択行
                    this.selectedIndex = e.Cell.RowIndex;

                    // Polls every 100 ms until ScreenshotInfos holds an item at selectedIndex.
                    // With selectedIndex 5 it waits while Count is 5 or less and continues once
                    // Count reaches 6.
                    while (true)
                    {
                        if (this.ScreenshotInfos.Count <= this.selectedIndex)
                        {
                            //選択行の項目がSoreenshotInfosに含まれていなければ
                            await Task.Delay(100);
                        }
                        else
                        {
                            break;
                        }
                    }

                    //ビューモデルのバインド対象を更新
                    this.SelectedItem = this.ScreenshotInfos[this.selectedIndex];
                    //プレビュー画像を取得
                    var file = this.ScreenshotInfos[this.selectedIndex].File;
                    // The old bitmap is disposed and cleared before loading the new one. If the load
                    // throws, Screenshot stays null.
                    this.Screenshot?.Dispose();
                    this.Screenshot = null;
                    try
                    {
                        // The stream is needed only while LoadAsync decodes, so the using block
                        // closes it afterwards. The assignment here raises a second redraw request
                        // after the one from the null assignment above.
                        using (var stream = await file.OpenReadAsync())
                        {
                            this.Screenshot = await CanvasBitmap.LoadAsync(this.Device, stream);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// 選択解除を行う
        /// </summary>
        private void UctlDataGrid_SelectedClear()
        {
            //フォーカスを当てるスタックパネルを設定
            const int bg_sp_col = 1;

            //強調表示を外す
            if (this.selectedIndex != -1 && this.selectedIndex < this.rowCells.Count)
            {
                ((TextBlock)(((Panel)this.rowCells[this.selectedIndex][bg_sp_col]).Children[1])).Foreground = new SolidColorBrush(Color.FromArgb(0xFF, 0x99, 0xE2, 0xFF));
                ((Panel)this.rowCells[this.selectedIndex][bg_sp_col]).Background = new SolidColorBrush(Color.FromArgb(0x00, 0x29, 0x97, 0xC3));
            }
            //選択行クリア
            this.Screenshot?.Dispose();
            // Disposing before nulling frees the device resources now, and the null assignment
            // publishes a redraw so the canvas shows nothing.
            this.Screenshot = null;
            // -1 is the no-selection marker that SelectedCellChanged and the pivot handler test
            // before touching rowCells.
            this.selectedIndex = -1;
        }

        /// <summary>
        /// 項目が選択されたとき、画面のキャンバスに画像を描画するように要求を出す
        /// </summary>
        /// <param name="sender">CanvasControl</param>
        /// <param name="args">DrawingSession</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ネーミング", "CA1716:Visual Basic には識別子 \'Never\' が必要です。これは、キーワードが Visual Basic で宣言されているためです。識別子を確認してから、このキーワードをコードから削除してください。", Justification = "<保留中>")]
        public void PreViewCanvas_Draw(CanvasControl sender, CanvasDrawEventArgs args)
        {
            //メイン画面の再描画
            CanvasBitmap backgroud = this.Screenshot;
            // Reads Screenshot once into a local, so the null test and the draw use the same
            // bitmap. When it is null the handler draws nothing.
            if (backgroud != null)
            {
                // Stretches the whole bitmap to the control without keeping its aspect ratio. A
                // 1920 by 1080 image on an 800 by 600 canvas is scaled by about 0.417 horizontally
                // and 0.556 vertically.
                args.DrawingSession.DrawImage(
                    backgroud,
                    dest: new Rect(0, 0, sender.Size.Width, sender.Size.Height),
                    source: new Rect(0, 0, backgroud.Size.Width, backgroud.Size.Height),
                    opacity: 1.0f,
                    interpolation: CanvasImageInterpolation.HighQualityCubic
                );
            }
        }

        /// <summary>
        /// Remove(削除コード)
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ネーミング", "CA1716:Visual Basic には識別子 \'Never\' が必要です。これは、キーワードが Visual Basic で宣言されているためです。識別子を確認してから、このキーワードをコードから削除してください。", Justification = "<保留中>")]
        public async void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            // The dialog is disposed when the using block ends, which is only after both awaited
            // dialog calls have finished.
            using (UctlDialogBox removeDialog = new UctlDialogBox(ViewModel))
            {
                //選択項目が無い
                int cnt = 0;
                foreach (var v in this.ScreenshotInfos.Select((v, i) => new { Value = v, Index = i }))
                {
                    if (v.Value.Checked)
                    {
                        cnt++;
                        _ = v.Index;
                    }
                }
                // With nothing checked the handler shows only an OK prompt and stops, so the
                // remove dialog never opens with a count of 0.
                if (cnt == 0)
                {
                    _ = await removeDialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString($"Delete_"), ResourceLoader.GetForViewIndependentUse().GetString("PleaseSelectData"), Omniace.UserControls.UctlDialogBox.Buttons.OK, false);
                }
                //選択項目がある
                else
                {
                    // The question is built from the resource text "DoYouDeleteData1", then the
                    // count, then "DoYouDeleteData2". With three items checked, the number 3 sits
                    // between the two texts.
                    var dialogResult = await removeDialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString($"Delete_"), ResourceLoader.GetForViewIndependentUse().GetString("DoYouDeleteData1") + cnt + ResourceLoader.GetForViewIndependentUse().GetString("DoYouDeleteData2"), Omniace.UserControls.UctlDialogBox.Buttons.OKCancel, true);
                    if (dialogResult == Omniace.UserControls.UctlDialogBox.DialogResult.OK)
                    {
                        // Every item in ScreenshotInfos, checked or not, is copied into the list
                        // handed on with cnt. UpdateScreenShotList goes along, and publishing it
                        // rebuilds the local list here.
                        var delList = new ObservableCollection<IFileControlDialogsFileInfo>();
                        foreach (var info in this.ScreenshotInfos)
                        {
                            delList.Add(info);
                        }
                        this.ViewModel.FileControlDialogForFileManagement.OpenRemoveDialog(this.UpdateScreenShotList, delList, cnt);
                    }
                }
            }
        }

        /// <summary>
        /// Print(印刷ボタン)
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ネーミング", "CA1716:Visual Basic には識別子 \'Never\' が必要です。これは、キーワードが Visual Basic で宣言されているためです。識別子を確認してから、このキーワードをコードから削除してください。", Justification = "<保留中>")]
        public async void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            //プリンタ情報のチェック
            if (await this.ViewModel.PrintErrorDialog.CheckError() == 0)
            {
                //ダイアログに渡す前にbitmapが開かれている場合は、正しく開けない為、
                if (this.screenshotImage != null)
                {
                    // Any earlier render target is disposed before a new one is made, because the
                    // field holds only one target at a time.
                    this.screenshotImage?.Dispose();
                }
                //スクリーンショット画面のbitmapをダイアログへ渡す為、描画する
                if (this.Screenshot != null)
                {
                    // Copies the preview into a new render target of the same size at
                    // Constant.Dpi. The print dialog then gets its own surface, which stays valid
                    // if a later row selection disposes Screenshot.
                    this.screenshotImage = new CanvasRenderTarget(this.Device, (float)this.Screenshot.Size.Width, (float)this.Screenshot.Size.Height, Constant.Dpi);
                    using (var ds = this.screenshotImage.CreateDrawingSession())
                    {
                        ds.DrawImage(this.Screenshot);
                    }
                }

                // The callback lets the dialog release screenshotImage when it closes, and
                // screenshotImage is owned here until then.
                this.ViewModel.FileControlDialogForFileManagement.OpenScreenshotPrintDialog(this.screenshotImage, this.FileControlDialog_CloseDialogCallback);
            }
        }
        /// <summary>
        /// Holds the render target from PrintButton_Click until
        /// FileControlDialog_CloseDialogCallback disposes it, or until the next print replaces it.
        /// </summary>
        CanvasRenderTarget screenshotImage = null;

        /// <summary>
        /// Copy(メディア選択ダイアログを開く)
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ネーミング", "CA1716:Visual Basic には識別子 \'Never\' が必要です。これは、キーワードが Visual Basic で宣言されているためです。識別子を確認してから、このキーワードをコードから削除してください。", Justification = "<保留中>")]
        public void CopyButton_Click(object sender, RoutedEventArgs e)
        {
            // The standalone mode and the viewer mode open different media-select dialogs. Both
            // receive SetCopyMode, so a confirmed choice leads to SetCopyModeEvent here.
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                this.ViewModel.FileControlDialogForFileManagement.OpenMediaSelectDialog(this.SetCopyMode);
            }
            else
            {
                this.ViewModel.FileControlDialogForFileManagement.OpenMediaSelectViewerDialog(this.SetCopyMode);
            }
        }

        /// <summary>
        /// Open Explorer(日付フォルダが選択された状態でエクスプローラを開く)
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ネーミング", "CA1716:Visual Basic には識別子 \'Never\' が必要です。これは、キーワードが Visual Basic で宣言されているためです。識別子を確認してから、このキーワードをコードから削除してください。", Justification = "<保留中>")]
        public async void OpenExplorerButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // OpenIfExists creates the export folder when it is absent. Any failure in
                // creating or launching is swallowed, so the button then simply does nothing.
                StorageFolder dir = await this.ViewModel.DataFolder.CreateFolderAsync(Constant.ScreenshotExportFolderName, CreationCollisionOption.OpenIfExists);
                await Windows.System.Launcher.LaunchFolderAsync(dir);
            }
            catch
            {
            }
        }

        /// <summary>
        /// ボタン「Export」
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ネーミング", "CA1716:Visual Basic には識別子 \'Never\' が必要です。これは、キーワードが Visual Basic で宣言されているためです。識別子を確認してから、このキーワードをコードから削除してください。", Justification = "<保留中>")]
        public async void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            using (UctlDialogBox exportDialog = new UctlDialogBox(ViewModel))
            {
                //選択項目が無い
                int cnt = 0;
                foreach (var v in this.ScreenshotInfos.Select((v, i) => new { Value = v, Index = i }))
                {
                    if (v.Value.Checked)
                    {
                        cnt++;
                        _ = v.Index;
                    }
                }
                // As with Remove, nothing checked means only an OK prompt, and the export dialog
                // never opens with a count of 0.
                if (cnt == 0)
                {
                    _ = await exportDialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString($"Export_"), ResourceLoader.GetForViewIndependentUse().GetString("PleaseSelectData"), Omniace.UserControls.UctlDialogBox.Buttons.OK, false);
                }
                //選択項目がある
                else
                {
                    var dialogResult = await exportDialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString($"Export_"), ResourceLoader.GetForViewIndependentUse().GetString("DoYouExportData1") + cnt + ResourceLoader.GetForViewIndependentUse().GetString("DoYouExportData2"), Omniace.UserControls.UctlDialogBox.Buttons.OKCancel, true);
                    if (dialogResult == Omniace.UserControls.UctlDialogBox.DialogResult.OK)
                    {
                        var delList = new ObservableCollection<IFileControlDialogsFileInfo>();
                        foreach (var info in this.ScreenshotInfos)
                        {
                            delList.Add(info);
                        }
                        // Export passes UpdateMediaScreenShotList, whose publish rebuilds the
                        // media-side list, not the local one. It also passes the parent's
                        // CopyDestination as the target.
                        this.ViewModel.FileControlDialogForFileManagement.OpenExportDialog(this.UpdateMediaScreenShotList, delList, cnt, this.ViewModel.CopyDestination);
                    }
                }
            }
        }

        /// <summary>
        /// ボタン「Download」
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ネーミング", "CA1716:Visual Basic には識別子 \'Never\' が必要です。これは、キーワードが Visual Basic で宣言されているためです。識別子を確認してから、このキーワードをコードから削除してください。", Justification = "<保留中>")]
        public async void DownloadButton_Click(object sender, RoutedEventArgs e)
        {
            using (UctlDialogBox downloadDialog = new UctlDialogBox(ViewModel))
            {
                //選択項目が無い
                int cnt = 0;
                // Download counts checks on the media-side list rather than the local one.
                foreach (var v in this.MediaScreenshotInfos.Select((v, i) => new { Value = v, Index = i }))
                {
                    if (v.Value.Checked)
                    {
                        cnt++;
                    }
                }
                if (cnt == 0)
                {
                    _ = await downloadDialog.ShowDialogAsync(
                        ResourceLoader.GetForViewIndependentUse().GetString($"Download_"),
                        ResourceLoader.GetForViewIndependentUse().GetString("PleaseSelectData"),
                        Omniace.UserControls.UctlDialogBox.Buttons.OK,
                        false);
                }
                //選択項目がある
                else
                {
                    var dialogResult = await downloadDialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString($"Download_"), ResourceLoader.GetForViewIndependentUse().GetString("DoYouDownloadData1") + cnt + ResourceLoader.GetForViewIndependentUse().GetString("DoYouDownloadData2"), Omniace.UserControls.UctlDialogBox.Buttons.OKCancel, true);
                    if (dialogResult == Omniace.UserControls.UctlDialogBox.DialogResult.OK)
                    {
                        var dlList = new ObservableCollection<IFileControlDialogsFileInfo>();
                        foreach (var info in this.MediaScreenshotInfos)
                        {
                            dlList.Add(info);
                        }
                        // UpdateScreenShotList goes along here, so publishing it after a download
                        // rebuilds the local list that received the files.
                        this.ViewModel.FileControlDialogForFileManagement.OpenDownloadDialog(this.UpdateScreenShotList, dlList, cnt);
                    }
                }
            }
        }

        /// <summary>
        /// スクリーンショットチェックボックスリスト更新
        /// </summary>
        /// <param name="forceExe"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ネーミング", "CA1716:Visual Basic には識別子 \'Never\' が必要です。これは、キーワードが Visual Basic で宣言されているためです。識別子を確認してから、このキーワードをコードから削除してください。", Justification = "<保留中>")]
        public async Task UpdateList(bool forceExe)
        {
            // With forceExe false and no pending folder change, the method returns at once and the
            // current list stays. PivotChangedProc relies on this when it calls with false on
            // every qualifying pivot change.
            if (forceExe || this.folderChanged)
            {
                // updating is set before UpdateEnabled so that every gated button turns off for
                // the whole rebuild.
                this.updating = true;
                this.UpdateEnabled();
                this.MaskVisibility = Visibility.Visible;
                UctlMessageDialogBox msgBox = new UctlMessageDialogBox();
                msgBox.Initialize(this.ViewModel);
                msgBox.OpenDialogCustom(this.Mask, ResourceLoader.GetForViewIndependentUse().GetString("ImageList"), ResourceLoader.GetForViewIndependentUse().GetString("Updating"), false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);

                //チェック有無の変更フラグをクリア
                this.folderChanged = false;
                //最初に選択解除を行い、プレビューの表示ごとなどをクリアしておく（必須）
                this.UctlDataGrid_SelectedClear();
                //全クリア
                var tmpList = new ObservableCollection<ScreenshotInfo>();
                // The selection clear above runs before the collection is replaced at the end.
                // rowCells[selectedIndex] therefore still refers to the old rows when their
                // highlight is removed.
                this.SelectedItem = null;

                //フォルダが見つからない場合
                try
                {
                    // A missing folder makes GetFolderAsync throw, and the empty catch swallows
                    // it. ScreenshotInfos and ImageCount then keep their previous contents while
                    // the mask and dialog still close.
                    StorageFolder folder = await this.ViewModel.DataFolder.GetFolderAsync(App.UIFMode.ScreenshotFolderName);
                    if (folder != null)
                    {
                        var e = new List<string>() { ".png" };
                        // The query sorts ascending by name and Reverse turns it descending, so
                        // a.png, b.png and c.png are listed as c, b, a. A shallow depth ignores
                        // subfolders.
                        var options = new QueryOptions(CommonFileQuery.OrderByName, e)
                        {
                            FolderDepth = FolderDepth.Shallow
                        };

                        //降順にしている
                        foreach (StorageFile file in (await folder.CreateFileQueryWithOptions(options).GetFilesAsync()).Reverse())
                        {
                            // The string comparison is exact, so only files whose FileType is
                            // exactly ".png" are kept.
                            if (file.FileType == ".png")
                            {
                                var v = new ScreenshotInfo
                                {
                                    Path = file.Path,
                                    FolderName = App.UIFMode.ScreenshotFolderName,
                                    FileName = file.Name
                                };
                                //表示用の短いファイル名を設定
                                v.UpdateName();
                                // The StorageFile is kept so that selecting the row can open it
                                // for the preview without another lookup.
                                v.File = file;

                                //必要であればチェック状態を移行する
                                if (this.ScreenshotInfos != null && this.ScreenshotInfos.Count > 0)
                                {
                                    // Matches on the display name from UpdateName and copies
                                    // Checked across. It then removes the matched old entry so it
                                    // can pass its state only once; with duplicate names, each new
                                    // entry takes the first remaining match. The bound list is
                                    // shrinking here until it is replaced below.
                                    for (int i = 0; i < this.ScreenshotInfos.Count; i++)
                                    {
                                        if (this.ScreenshotInfos[i].Name == v.Name)
                                        {
                                            v.Checked = this.ScreenshotInfos[i].Checked;
                                            this.ScreenshotInfos.RemoveAt(i);
                                            break;
                                        }
                                    }
                                }
                                tmpList.Add(v);
                            }
                        }
                        // Replaced in a single assignment, and ImageCount is taken from the new
                        // list. For example, 40 PNG files give 40.
                        this.ScreenshotInfos = tmpList;
                        this.ImageCount = tmpList.Count;
                    }
                }
                catch
                {
                }

                //全クリア
                tmpList = null;

                //ここから後処理
                msgBox.CloseDialogCustom(this.Mask);
                this.MaskVisibility = Visibility.Collapsed;
                this.updating = false;
                this.UpdateEnabled();
            }
        }

        /// <summary>
        /// MediaスクリーンショットListを取得(CSVPDFConfigRecord含む)
        /// </summary>
        /// <param name="SaveDestination"></param>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ネーミング", "CA1716:Visual Basic には識別子 \'Never\' が必要です。これは、キーワードが Visual Basic で宣言されているためです。識別子を確認してから、このキーワードをコードから削除してください。", Justification = "<保留中>")]
        public async Task UpdateMediaList(StorageDevice SaveDestination)
        {
            // Unlike UpdateList this rebuild has no folderChanged gate and always runs. It also
            // turns the parent's ListUpdateEnable off for its whole duration.
            this.updating = true;
            this.UpdateEnabled();
            this.MaskVisibility = Visibility.Visible;
            this.ViewModel.ListUpdateEnable = false;
            UctlMessageDialogBox msgBox = new UctlMessageDialogBox();
            msgBox.Initialize(this.ViewModel);
            msgBox.OpenDialogCustom(this.Mask, ResourceLoader.GetForViewIndependentUse().GetString("ImageList"), ResourceLoader.GetForViewIndependentUse().GetString("Updating"), false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);

            //最初に選択解除を行い、プレビューの表示ごとなどをクリアしておく（必須）
            this.UctlDataGrid_SelectedClear();
            //全クリア
            var tmpList = new ObservableCollection<ScreenshotInfo>();
            this.SelectedItem = null;

            //フォルダが見つからない場合
            try
            {
                // Resolves the destination folder from its path. TryGetItemAsync returns null
                // instead of throwing when the export folder is absent.
                StorageFolder drive = await StorageFolder.GetFolderFromPathAsync(SaveDestination.Folder.Path);
                var mediaScreenshotItem = await drive.TryGetItemAsync(Constant.ScreenshotExportFolder);

                // When the export folder is absent, tmpList stays empty and is still installed
                // below. The media list then becomes empty with a count of 0, whereas UpdateList
                // keeps the old list when its folder is missing.
                if (mediaScreenshotItem != null)
                {
                    StorageFolder mediaScreenshotFolder = mediaScreenshotItem as StorageFolder;
                    var e = new List<string>() { ".png" };
                    var options = new QueryOptions(CommonFileQuery.OrderByName, e)
                    {
                        FolderDepth = FolderDepth.Shallow
                    };

                    //降順にしている
                    foreach (StorageFile file in (await mediaScreenshotFolder.CreateFileQueryWithOptions(options).GetFilesAsync()).Reverse())
                    {
                        if (file.FileType == ".png")
                        {
                            var v = new ScreenshotInfo
                            {
                                Path = file.Path,
                                FolderName = Constant.ScreenshotExportFolder,
                                FileName = file.Name
                            };
                            //表示用の短いファイル名を設定
                            v.UpdateName();
                            v.File = file;

                            //必要であればチェック状態を移行する
                            if (this.MediaScreenshotInfos != null && this.MediaScreenshotInfos.Count > 0)
                            {
                                for (int i = 0; i < this.MediaScreenshotInfos.Count; i++)
                                {
                                    if (this.MediaScreenshotInfos[i].Name == v.Name)
                                    {
                                        v.Checked = this.MediaScreenshotInfos[i].Checked;
                                        this.MediaScreenshotInfos.RemoveAt(i);
                                        break;
                                    }
                                }
                            }
                            tmpList.Add(v);
                        }
                    }
                }

                // Any exception before this line skips both assignments, so the media list and its
                // count keep their previous values.
                this.MediaScreenshotInfos = tmpList;
                this.MediaImageCount = tmpList.Count;
            }
            catch
            {
            }


            //全クリア
            tmpList = null;

            //ここから後処理
            msgBox.CloseDialogCustom(this.Mask);
            this.MaskVisibility = Visibility.Collapsed;
            this.ViewModel.ListUpdateEnable = true;
            this.updating = false;
            this.UpdateEnabled();
        }

        /// <summary>
        /// MediaスクリーンショットListを取得(Pictures除く)
        /// </summary>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ネーミング", "CA1716:Visual Basic には識別子 \'Never\' が必要です。これは、キーワードが Visual Basic で宣言されているためです。識別子を確認してから、このキーワードをコードから削除してください。", Justification = "<保留中>")]
        public async Task UpdateFTPMediaList()
        {
            this.updating = true;
            this.UpdateEnabled();
            this.MaskVisibility = Visibility.Visible;
            this.ViewModel.ListUpdateEnable = false;
            UctlMessageDialogBox msgBox = new UctlMessageDialogBox();
            msgBox.Initialize(this.ViewModel);
            msgBox.OpenDialogCustom(this.Mask, ResourceLoader.GetForViewIndependentUse().GetString("ImageList"), ResourceLoader.GetForViewIndependentUse().GetString("Updating"), false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);

            // Awaits 10 ms after the mask and dialog are shown, giving the UI thread a turn before
            // the list is built synchronously below.
            await Task.Delay(10);
            //最初に選択解除を行い、プレビューの表示ごとなどをクリアしておく（必須）
            this.UctlDataGrid_SelectedClear();
            try
            {
                ObservableCollection<ScreenshotInfo> tmpList = new ObservableCollection<ScreenshotInfo>();
                // FTP entries get no File. FolderName repeats the item name and Path holds the
                // item's URL. Checked states are not carried over, so every FTP rebuild starts
                // unchecked.
                foreach (FTPItemInfo item in this.ViewModel.FTPScreenshotDataList)
                {
                    ScreenshotInfo v = new ScreenshotInfo();
                    v.FileName = item.ItemName;
                    v.UpdateName();
                    v.FolderName = item.ItemName;
                    v.Path = item.CurrentURL;
                    tmpList.Add(v);
                }
                // Setting the count through MediaImageCount also pushes it to the parent whenever
                // it differs from the last value.
                this.MediaScreenshotInfos = tmpList;
                this.MediaImageCount = tmpList.Count;
            }
            catch
            {
            }

            //ここから後処理
            msgBox.CloseDialogCustom(this.Mask);
            this.MaskVisibility = Visibility.Collapsed;
            this.ViewModel.ListUpdateEnable = true;
            this.updating = false;
            this.UpdateEnabled();
        }

        /// <summary>
        /// 有効無効の更新
        /// </summary>
        private void UpdateEnabled()
        {
            // Reads parent state, so it must run after Initialize. In standalone mode at MST0 and
            // not updating, Copy is on and Open Explorer is off. In the other mode with
            // ViewerConnectedFlag false, Copy is off and Open Explorer is on.
            this.AllChoiceButtonEnabled = !this.updating;
            this.AllReleaseButtonEnabled = !this.updating;
            this.RemoveButtonEnabled = (this.ViewModel.MeasureState == MainPageViewModel.MeasureStateEnum.MST0 && !this.updating);
            this.ExportButtonEnabled = (this.ViewModel.MeasureState == MainPageViewModel.MeasureStateEnum.MST0 && !this.updating);
            this.PrintScreenShotButtonEnabled = (this.ViewModel.PrintScreenShotEnable && !this.updating);
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                this.CopyEnabled = (this.ViewModel.MeasureState == MainPageViewModel.MeasureStateEnum.MST0 && !this.updating);
                this.OpenExplorerEnabled = false;
            }
            else
            {
                this.CopyEnabled = (!this.updating && this.ViewModel.ViewerConnectedFlag);
                this.OpenExplorerEnabled = !this.updating;
            }

        }

        #region ViewModel画面を閉じるときのコールバックメソッド
        /// <summary>
        /// View側のCloseDialogCollbackDelegate
        /// 画像ファイルを開放するコールバックメソッド
        /// </summary>
        private void FileControlDialog_CloseDialogCallback()
        {
            //画像ファイルを開放する
            this.screenshotImage?.Dispose();
            // Nulling after dispose means a later print or a repeated callback finds nothing left
            // to dispose.
            this.screenshotImage = null;
        }
        #endregion

        /// <summary>
        /// スクリーンショットリストを更新
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ネーミング", "CA1716:Visual Basic には識別子 \'Never\' が必要です。これは、キーワードが Visual Basic で宣言されているためです。識別子を確認してから、このキーワードをコードから削除してください。", Justification = "<保留中>")]
        private async void UpdateImageDataList()
        {
            //リストを更新
            await this.UpdateList(true);
        }

        /// <summary>
        /// Mediaスクリーンショットリストを更新
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ネーミング", "CA1716:Visual Basic には識別子 \'Never\' が必要です。これは、キーワードが Visual Basic で宣言されているためです。識別子を確認してから、このキーワードをコードから削除してください。", Justification = "<保留中>")]
        private async void UpdateMediaImageDataList()
        {
            //リストを更新
            if (this.ViewModel.MediaSelectType == MainPageViewModel.SelectMediaTypeEnum.Control)
            {
                // Only the Control type reads the device folder at CopyDestination. Every other
                // MediaSelectType goes to the FTP list.
                await this.UpdateMediaList(this.ViewModel.CopyDestination);
            }
            else
            {
                await this.UpdateFTPMediaList();
            }
        }

        /// <summary>
        /// Mediaスクリーンショットリストをセットしたあとリストを更新
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ネーミング", "CA1716:Visual Basic には識別子 \'Never\' が必要です。これは、キーワードが Visual Basic で宣言されているためです。識別子を確認してから、このキーワードをコードから削除してください。", Justification = "<保留中>")]
        private async void SetCopyModeEvent()
        {
            //リストを取得し更新
            if (this.ViewModel.MediaSelectType == MainPageViewModel.SelectMediaTypeEnum.Control)
            {
                // The list is awaited before the copy mode switch and navigation, so the copy page
                // opens with the media list already built.
                await this.UpdateMediaList(this.ViewModel.CopyDestination);
            }
            else
            {
                await this.UpdateFTPMediaList();
            }
            //コピーモード変更
            this.ViewModel.SetCopyMode(MainPageViewModel.MediaCopyModeEnum.Image);
            //画面移動
            this.ViewModel.NavigateSettingFileManagementPage_ImageDataCopy();
        }

        /// <summary>
        /// FTPからの画像リストを取得し更新
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ネーミング", "CA1716:Visual Basic には識別子 \'Never\' が必要です。これは、キーワードが Visual Basic で宣言されているためです。識別子を確認してから、このキーワードをコードから削除してください。", Justification = "<保留中>")]
        private async void ListUpdateEvent()
        {
            // Reacts only when the selected media type is ViewerFTP; published FTP updates are
            // ignored for any other type.
            if (this.ViewModel.MediaSelectType == MainPageViewModel.SelectMediaTypeEnum.ViewerFTP)
            {
                await this.UpdateFTPMediaList();
            }
        }

        /// <summary>
        /// 被選択、未選択ボタン処理
        /// </summary>
        private void PivotChangedProc()
        {
            // Clears all checks once after leaving the file management pivot, as soon as it is
            // visible again, whichever sub-pivot is selected. Resetting the flag first keeps the
            // clear from repeating.
            if (this.ViewModel.VisibilitySettingOthers == Visibility.Visible
                    && this.ViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_FileManagement
                    && this.uncheckedFlag == true)
            {
                this.uncheckedFlag = false;

                foreach (var info in this.ScreenshotInfos)
                {
                    info.Checked = false;
                }
            }
            if (this.ViewModel.VisibilitySettingOthers == Visibility.Visible
                && this.ViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_FileManagement
                && this.ViewModel.SettingFileManagementPivotSelectedIndex == 1)
            {
                //スクリーンショット一覧描画を更新
                this.UpdateList(false);
                // The UpdateList call above is started without awaiting, so this media refresh can
                // begin while it still runs. Both set and clear the same updating flag and mask.
                if (this.ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Pdf
                    || this.ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Csv
                    || this.ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Config
                    || this.ViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.Record)
                {
                    if (this.firstViewFlag_MediaCsvList == true)
                    {
                        // The flag is cleared before the refresh, so only the first qualifying
                        // visit after it was armed reloads the media list. Later visits skip it
                        // until Record, Config, Csv or Pdf mode is set again.
                        this.firstViewFlag_MediaCsvList = false;
                        //リストを更新
                        UpdateMediaImageDataList();
                    }
                }
            }
        }
    }
}
