/*
 * Shows two paged PDF lists, a local one bound to PdfInfos and a media one bound to MediaPdfInfos,
 * and ties their grids to MainPageViewModel and UctlSettingPdfManageViewModel. Initialize must run
 * before use: it subscribes to view-model property changes, to the view model's start and end
 * update events, and to an FTP list-update event. Setting PageNo or MediaPageNo stores the page in
 * PdfFileManage and asks the view model to reload. The view model's start event then masks the
 * control with a progress dialog and disables paging; its end event removes the mask and copies
 * page numbers and totals back into the grids. Row selection is tracked by hand through recorded
 * row cells whose colors are swapped.
 */
using Omniace.Models;
using Omniace.ViewModels;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    public sealed partial class UctlPdfList : UserControl
    {
        /// <summary>
        /// Both view models stay null until Initialize runs, and every handler below reads them.
        /// </summary>
        private MainPageViewModel MainViewModel { get; set; }

        private UctlSettingPdfManageViewModel PdfManageViewModel { get; set; }

        /// <summary>
        /// Progress dialog created at each update start and kept so the end handler can close that
        /// same dialog.
        /// </summary>
        private UctlMessageDialogBox mdb;

        /// <summary>
        /// Raised on the UI thread from the update handlers: the start event fires before paging is
        /// disabled, and the end event fires before the grids' page numbers and counts are synced.
        /// </summary>
        public event EventHandler StartUpdateList;
        public event EventHandler EndUpdateList;

        #region Dependency properties
        public ObservableCollection<PdfInfo> PdfInfos
        {
            get { return (ObservableCollection<PdfInfo>)GetValue(PdfInfosProperty); }
            set { SetValue(PdfInfosProperty, value); }
        }
        /// <summary>
        /// The default collection in the metadata is one instance, shared by every UctlPdfList that
        /// doesn't set its own.
        /// </summary>
        public static readonly DependencyProperty PdfInfosProperty =
            DependencyProperty.Register(nameof(PdfInfos), typeof(ObservableCollection<PdfInfo>), typeof(UctlPdfList), new PropertyMetadata(new ObservableCollection<PdfInfo>()));
        public ObservableCollection<PdfInfo> MediaPdfInfos
        {
            get { return (ObservableCollection<PdfInfo>)GetValue(MediaPdfInfosProperty); }
            set { SetValue(MediaPdfInfosProperty, value); }
        }
        public static readonly DependencyProperty MediaPdfInfosProperty =
            DependencyProperty.Register(nameof(MediaPdfInfos), typeof(ObservableCollection<PdfInfo>), typeof(UctlPdfList), new PropertyMetadata(new ObservableCollection<PdfInfo>()));
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(UctlPdfList), new PropertyMetadata(null));

        public double ScrollMaxHeight
        {
            get => (double)GetValue(ScrollMaxHeightProperty);
            set => SetValue(ScrollMaxHeightProperty, value);
        }
        public static readonly DependencyProperty ScrollMaxHeightProperty =
            DependencyProperty.Register(nameof(ScrollMaxHeight), typeof(double), typeof(UctlPdfList), new PropertyMetadata(498d));

        public double ScrollHeight
        {
            get => (double)GetValue(ScrollHeightProperty);
            set => SetValue(ScrollHeightProperty, value);
        }
        public static readonly DependencyProperty ScrollHeightProperty =
            DependencyProperty.Register(nameof(ScrollHeight), typeof(double), typeof(UctlPdfList), new PropertyMetadata(498d));

        public double MaskHeight
        {
            get => (double)GetValue(MaskHeightProperty);
            set => SetValue(MaskHeightProperty, value);
        }
        public static readonly DependencyProperty MaskHeightProperty =
            DependencyProperty.Register(nameof(MaskHeight), typeof(double), typeof(UctlPdfList), new PropertyMetadata(500d));

        public double MaskWidth
        {
            get => (double)GetValue(MaskWidthProperty);
            set => SetValue(MaskWidthProperty, value);
        }
        public static readonly DependencyProperty MaskWidthProperty =
            DependencyProperty.Register(nameof(MaskWidth), typeof(double), typeof(UctlPdfList), new PropertyMetadata(961d));

        /// <summary>
        /// Set to Visible when an update starts and back to Collapsed when it ends.
        /// </summary>
        public Visibility MaskVisibility
        {
            get => (Visibility)GetValue(MaskVisibilityProperty);
            set => SetValue(MaskVisibilityProperty, value);
        }
        public static readonly DependencyProperty MaskVisibilityProperty =
            DependencyProperty.Register(nameof(MaskVisibility), typeof(Visibility), typeof(UctlPdfList), new PropertyMetadata(Visibility.Collapsed));

        public bool AllSelect
        {
            get => (bool)GetValue(AllSelectProperty);
            set => SetValue(AllSelectProperty, value);
        }
        public static readonly DependencyProperty AllSelectProperty = DependencyProperty.Register(nameof(AllSelect), typeof(bool), typeof(UctlPdfList), new PropertyMetadata(false));

        public bool MediaAllSelect
        {
            get => (bool)GetValue(MediaAllSelectProperty);
            set => SetValue(MediaAllSelectProperty, value);
        }
        public static readonly DependencyProperty MediaAllSelectProperty = DependencyProperty.Register(nameof(MediaAllSelect), typeof(bool), typeof(UctlPdfList), new PropertyMetadata(false));
        #endregion

        private int _PageNo = 1;
        /// <summary>
        /// Setting a different page stores it in PdfFileManage and starts a reload of the local
        /// list; assigning the current page does nothing. The reload isn't awaited, so the setter
        /// returns before the list changes.
        /// </summary>
        public int PageNo
        {
            get { return _PageNo; }
            set
            {
                if (_PageNo != value)
                {
                    _PageNo = value;
                    MovePageProc(value);
                }
            }
        }

        private int _MediaPageNo = 1;
        /// <summary>
        /// Like PageNo, but for the media list, whose source is chosen by MediaSelectType when the
        /// page moves.
        /// </summary>
        public int MediaPageNo
        {
            get { return _MediaPageNo; }
            set
            {
                if (_MediaPageNo != value)
                {
                    _MediaPageNo = value;
                    MoveMediaPageProc(value);
                }
            }
        }

        /// <summary>
        /// Index into rowCells of the highlighted row, or -1 when no row is selected.
        /// </summary>
        int selectedIndex = -1;
        /// <summary>
        /// Cell collections of the rows the grid has loaded, in load order. The list is reset when
        /// row 0 loads, so an entry's index equals its row index as long as rows arrive from 0
        /// upward.
        /// </summary>
        List<ReadOnlyCollection<UctlDataGridCell>> rowCells = new List<ReadOnlyCollection<UctlDataGridCell>>();

        public UctlPdfList()
        {
            InitializeComponent();
        }

        public void Initialize(MainPageViewModel mainViewModel, UctlSettingPdfManageViewModel pdfManageViewModel)
        {
            MainViewModel = mainViewModel;
            PdfManageViewModel = pdfManageViewModel;

            MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
            // Copy mode is turned off at start before this subscription, so the media column is
            // sized for it here once.
            MainViewModel_PropertyChanged(MainViewModel, new PropertyChangedEventArgs(nameof(MainViewModel.MediaCopyPdfVisibility)));
            // These two handlers drive the mask, the dialog and the paging state for every reload.
            PdfManageViewModel.StartUpdateInfos += PdfManageViewModel_StartUpdateInfos;
            PdfManageViewModel.EndUpdateInfos += PdfManageViewModel_EndUpdateInfos;

            // Passing true keeps a strong reference to this handler in Prism's event aggregator,
            // so the subscription isn't dropped when only the aggregator holds it.
            MainViewModel.FTPListUpdateEvent.GetEvent<PubSubEvent>().Subscribe(ListUpdateEvent, true);
        }

        /// <summary>
        /// Runs on the UI thread from the start handler: notifies listeners, disables paging while
        /// a reload flag is set, and drops the highlighted row because the rows are about to
        /// change.
        /// </summary>
        private void OnStartUpdateList()
        {
            StartUpdateList?.Invoke(this, new EventArgs());

            UpdateEnabledPageBtn();
            UctlDataGrid_SelectedClear();
        }

        private void OnEndUpdateList()
        {
            EndUpdateList?.Invoke(this, new EventArgs());

            // After a reload the view model holds the current page numbers and item counts; the
            // grids take them here so their paging controls match the new data.
            ListDataGrid.PageNo = MainViewModel.PdfFileManage.PageNo;
            ListDataGrid.ItemTotalCount = MainViewModel.PdfFileManage.PdfCount;
            MediaListDataGrid.PageNo = MainViewModel.PdfFileManage.MediaPageNo;
            MediaListDataGrid.ItemTotalCount = MainViewModel.PdfFileManage.MediaPdfCount;

            UpdateEnabledPageBtn();
        }

        private void UpdateEnabledPageBtn()
        {
            // While either list is refreshing, paging is turned off on both. A page move on the
            // other list would start a second refresh through the same view model and overlap the
            // first; the refreshing list pages again once its page is shown.
            if (MainViewModel.PdfFileManage.UpdatingMediaPdfInfos || MainViewModel.PdfFileManage.UpdatingPdfInfos)
            {
                ListDataGrid.MovePageIsEnabled = false;
            }
            else
            {
                ListDataGrid.MovePageIsEnabled = true;
            }
            // Same two flags as above, so both grids are always enabled or disabled together.
            if (MainViewModel.PdfFileManage.UpdatingPdfInfos || MainViewModel.PdfFileManage.UpdatingMediaPdfInfos)
            {
                MediaListDataGrid.MovePageIsEnabled = false;
            }
            else
            {
                MediaListDataGrid.MovePageIsEnabled = true;
            }
        }

        /// <summary>
        /// The page is stored in PdfFileManage before the reload starts; being async void, any
        /// exception from the reload isn't passed back to the PageNo setter.
        /// </summary>
        private async void MovePageProc(int pageNo)
        {
            MainViewModel.PdfFileManage.PageNo = pageNo;
            await PdfManageViewModel.UpdatePdfInfos(false);
        }

        private async void MoveMediaPageProc(int pageNo)
        {
            MainViewModel.PdfFileManage.MediaPageNo = pageNo;

            // Memory media reloads from CopyDestination; any other type goes through the FTP list,
            // which receives the page number directly.
            if (MainViewModel.MediaSelectType == MainPageViewModel.SelectMediaTypeEnum.Memory)
            {
                await PdfManageViewModel.UpdateMediaList(MainViewModel.CopyDestination, false);
            }
            else
            {
                await PdfManageViewModel.UpdateFTPMediaList(pageNo);
            }
        }

        private void ListUpdateEvent()
        {
            if (MainViewModel.MediaSelectType == MainPageViewModel.SelectMediaTypeEnum.ViewerFTP)
            {
                // Going through 0 makes the assignment of 1 differ from the stored value, so the
                // setter reloads even when page 1 is already shown. The assignment of 0 also runs
                // the setter, with page 0.
                MediaPageNo = 0;
                MediaPageNo = 1;
            }
        }

        private void UctlDataGrid_SelectedClear()
        {
            // Only columns 1 and 2 are recolored; column 0 keeps its look.
            const int noColumn = 1;

            for (int column = noColumn; column < noColumn + 2; column++)
            {
                // Restores the unselected look: opaque light-blue text (153, 226, 255) on a fully
                // transparent background. A stale index past rowCells is skipped.
                if (selectedIndex != -1 && selectedIndex < rowCells.Count)
                {
                    ((TextBlock)rowCells[selectedIndex][column].Children[1]).Foreground =
                        new SolidColorBrush(Color.FromArgb(255, 153, 226, 255));
                    rowCells[selectedIndex][column].Background =
                        new SolidColorBrush(Color.FromArgb(0, 41, 151, 195));
                }
            }

            SelectedItem = null;
            selectedIndex = -1;
        }

        private void UctlDataGrid_LoadedRow(object sender, UctlDataGridRowEventArgs e)
        {
            // Row 0 loading means the grid is filling from the top again, so the old cell lists
            // are dropped first.
            if (e.Row.Cells[0].RowIndex == 0)
            {
                rowCells.Clear();
            }
            rowCells.Add(e.Row.Cells);
        }

        private async void UctlDataGrid_SelectedCellChanged(object sender, UctlDataGridCellEventArgs e)
        {
            // Reacts only when no media copy mode is active and the click is on column 1 or later;
            // clicks on column 0 keep the current selection.
            if (MainViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.None && e.Cell.ColumnIndex >= 1)
            {
                const int noColumn = 1;

                // The previous row gets the unselected colors back, then the clicked row gets
                // black text on an opaque light-blue fill, which is the unselected text color
                // reused.
                for (int column = noColumn; column < noColumn + 2; column++)
                {
                    if (selectedIndex != -1 && selectedIndex < rowCells.Count)
                    {
                        ((TextBlock)rowCells[selectedIndex][column].Children[1]).Foreground =
                            new SolidColorBrush(Color.FromArgb(255, 153, 226, 255));
                        rowCells[selectedIndex][column].Background =
                            new SolidColorBrush(Color.FromArgb(0, 41, 151, 195));
                    }
                    ((TextBlock)rowCells[e.Cell.RowIndex][column].Children[1]).Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
                    rowCells[e.Cell.RowIndex][column].Background =
                        new SolidColorBrush(Color.FromArgb(255, 153, 226, 255));
                }

                // 選択した行のインデックスを記録
                selectedIndex = e.Cell.RowIndex;

                // The row can exist before PdfInfos holds its item, so this polls every 100 ms
                // until the collection reaches the row; the wait has no time limit.
                while (PdfInfos.Count <= selectedIndex)
                    await Task.Delay(100);
                SelectedItem = PdfInfos[selectedIndex];
            }
        }

        private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            void Selected()
            {
                // The right-hand column (the media list) is 288 wide, the XAML default, while the PDF
                // copy view is visible, and collapsed to zero width otherwise.
                columnWidth.Width = (MainViewModel.MediaCopyPdfVisibility == Visibility.Visible) ? new GridLength(288d) : new GridLength(0d);
            }

            switch (e.PropertyName)
            {
                case nameof(MainViewModel.MediaCopyPdfVisibility):
                    Selected();
                    break;
                case nameof(MainViewModel.SettingOthersPivotSelectedIndex):
                    // Compares the previous pivot index, so the selection is cleared only when the
                    // pivot moves away from the file-management page.
                    if (MainViewModel.SettingOthersPivotSelectedIndexPre == Constant.SettingOthersPivotIndex_FileManagement)
                    {
                        UctlDataGrid_SelectedClear();
                    }
                    break;
                case nameof(MainViewModel.MediaCopyMode):
                    // Leaving copy mode empties the media list and scrolls it to the top. The page
                    // is reset in PdfFileManage directly, not through MediaPageNo, so no reload
                    // starts and _MediaPageNo keeps its old value.
                    if (MainViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.None)
                    {
                        MainViewModel.PdfFileManage.MediaPdfInfos = null;
                        MainViewModel.PdfFileManage.MediaPageNo = 1;

                        MediaListDataGrid.VerticalOffset = 0.0d;
                    }
                    break;
                default:
                    break;
            }
        }

        private async void PdfManageViewModel_StartUpdateInfos(object sender, EventArgs e)
        {
            // The work runs through the control's Dispatcher so the UI is touched on the UI
            // thread, whatever thread raised the event.
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
            () =>
            {
                OnStartUpdateList();

                MaskVisibility = Visibility.Visible;

                // A new dialog for each update; mdb is replaced, so the end handler closes the
                // most recent one.
                mdb = new UctlMessageDialogBox();
                mdb.Initialize(MainViewModel);

                // NaN means the Mask element has no explicit size, so the dialog area takes
                // MaskHeight and MaskWidth (500 by 961 unless set); a size already set is kept.
                if (double.IsNaN(Mask.Height)) { Mask.Height = MaskHeight; }
                if (double.IsNaN(Mask.Width)) { Mask.Width = MaskWidth; }
                mdb.OpenDialogCustom(Mask, ResourceLoader.GetForViewIndependentUse().GetString("PdfFileList"), ResourceLoader.GetForViewIndependentUse().GetString("Updating"), false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);
            });
        }

        private async void PdfManageViewModel_EndUpdateInfos(object sender, EventArgs e)
        {
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
            () =>
            {
                // mdb is still null if no update has started on this control yet.
                mdb?.CloseDialogCustom(Mask);

                MaskVisibility = Visibility.Collapsed;

                // Runs after the mask is removed, so the grids take their new page data and paging
                // is re-enabled last.
                OnEndUpdateList();
            });
        }

        /// <summary>
        /// Runs when a block of rows has loaded: grid row r maps to item r + e.StartRowIndex in the
        /// view model's list. Items without a Created value are loaded one after another, each
        /// awaited on the dispatcher, and loaded ones are skipped. For example, StartRowIndex 20
        /// with 5 rows checks items 20 to 24.
        /// </summary>
        private async Task UctlDataGrid_AfterLoaded(object sender, UctlDataGridAfterLoadedEventArgs e)
        {
            await Dispatcher.RunTaskAsync(async () =>
            {
                for (int r = 0; r < e.Rows.Count; ++r)
                {
                    if (PdfManageViewModel.PdfInfos[r + e.StartRowIndex].Created == null)
                        await PdfManageViewModel.PdfInfos[r + e.StartRowIndex].Load();
                }
            }, CoreDispatcherPriority.Normal);
        }

        /// <summary>
        /// Same as the local-list handler, but reads MediaPdfInfos for the media grid.
        /// </summary>
        private async Task UctlDataGrid_MediaAfterLoaded(object sender, UctlDataGridAfterLoadedEventArgs e)
        {
            await Dispatcher.RunTaskAsync(async () =>
            {
                for (int r = 0; r < e.Rows.Count; ++r)
                {
                    if (PdfManageViewModel.MediaPdfInfos[r + e.StartRowIndex].Created == null)
                        await PdfManageViewModel.MediaPdfInfos[r + e.StartRowIndex].Load();
                }
            }, CoreDispatcherPriority.Normal);
        }
    }
}
