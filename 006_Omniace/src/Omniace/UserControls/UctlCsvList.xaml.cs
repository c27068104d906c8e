/*
 * Shows two paged CSV lists, one in ListDataGrid and a media one in MediaListDataGrid, and keeps
 * them in step with the CsvFileManage state of the main view model. Initialize must run first,
 * because it stores both view models and hooks their events, and the other methods rely on them.
 * Setting PageNo or MediaPageNo to a new value records the page and asks the view model to
 * refresh. The view model's start and end events then show a masked progress dialog and lock
 * paging, and afterwards copy the page and counts back into the grids. As grid rows load, entries
 * not yet loaded are filled in one by one.
 */
using Omniace.Models;
using Omniace.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;

// ユーザー コントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlCsvList : UserControl
    {
        /// <summary>
        /// Both are null until Initialize runs, and the page setters, event handlers and row-load
        /// callbacks all dereference them.
        /// </summary>
        private MainPageViewModel MainViewModel;
        private UctlSettingCsvManageViewModel CsvManageViewModel;
        /// <summary>
        /// Progress dialog shown over Mask during a refresh; each start replaces it with a new
        /// instance, so only the latest one is closed at the end.
        /// </summary>
        private UctlMessageDialogBox mdb;

        /// <summary>
        /// Both pages start at 1, so assigning 1 right after construction is not a change and
        /// starts no refresh.
        /// </summary>
        private int _PageNo = 1;
        private int _MediaPageNo = 1;

        public static readonly DependencyProperty CsvInfosProperty =
            DependencyProperty.Register("CsvInfos", typeof(ObservableCollection<CsvInfo>), typeof(UctlCsvList), new PropertyMetadata(new ObservableCollection<CsvInfo>()));

        public static readonly DependencyProperty MediaCsvInfosProperty =
            DependencyProperty.Register("MediaConfigInfos", typeof(ObservableCollection<CsvInfo>), typeof(UctlCsvList), new PropertyMetadata(new ObservableCollection<CsvInfo>()));

        public static readonly DependencyProperty ScrollMaxHeightProperty =
            DependencyProperty.Register("ScrollMaxHeight", typeof(double), typeof(UctlCsvList), new PropertyMetadata(498d));

        public static readonly DependencyProperty ScrollHeightProperty =
            DependencyProperty.Register("ScrollHeight", typeof(double), typeof(UctlCsvList), new PropertyMetadata(498d));

        /// <summary>
        /// Used only when Mask.Height or Mask.Width is NaN, meaning no explicit size, at refresh
        /// start; an explicit size on Mask takes precedence.
        /// </summary>
        public static readonly DependencyProperty MaskHeightProperty =
            DependencyProperty.Register("MaskHeight", typeof(double), typeof(UctlCsvList), new PropertyMetadata(500d));

        public static readonly DependencyProperty MaskWidthProperty =
            DependencyProperty.Register("MaskWidth", typeof(double), typeof(UctlCsvList), new PropertyMetadata(961d));

        public static readonly DependencyProperty MaskVisibilityProperty =
            DependencyProperty.Register("MaskVisibility", typeof(Visibility), typeof(UctlCsvList), new PropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty AllSelectProperty =
            DependencyProperty.Register("AllSelect", typeof(bool), typeof(UctlCsvList), new PropertyMetadata(false));

        public static readonly DependencyProperty MediaAllSelectProperty =
            DependencyProperty.Register("MediaAllSelect", typeof(bool), typeof(UctlCsvList), new PropertyMetadata(false));

        public ObservableCollection<CsvInfo> CsvInfos
        {
            get => (ObservableCollection<CsvInfo>)GetValue(CsvInfosProperty);
            set => SetValue(CsvInfosProperty, value);
        }

        public ObservableCollection<CsvInfo> MediaCsvInfos
        {
            get => (ObservableCollection<CsvInfo>)GetValue(MediaCsvInfosProperty);
            set => SetValue(MediaCsvInfosProperty, value);
        }

        public double ScrollMaxHeight
        {
            get => (double)GetValue(ScrollMaxHeightProperty);
            set => SetValue(ScrollMaxHeightProperty, value);
        }

        public double ScrollHeight
        {
            get => (double)GetValue(ScrollHeightProperty);
            set => SetValue(ScrollHeightProperty, value);
        }

        public double MaskHeight
        {
            get => (double)GetValue(MaskHeightProperty);
            set => SetValue(MaskHeightProperty, value);
        }

        public double MaskWidth
        {
            get => (double)GetValue(MaskWidthProperty);
            set => SetValue(MaskWidthProperty, value);
        }

        public Visibility MaskVisibility
        {
            get => (Visibility)GetValue(MaskVisibilityProperty);
            set => SetValue(MaskVisibilityProperty, value);
        }

        public bool AllSelect
        {
            get => (bool)GetValue(AllSelectProperty);
            set => SetValue(AllSelectProperty, value);
        }

        public bool MediaAllSelect
        {
            get => (bool)GetValue(MediaAllSelectProperty);
            set => SetValue(MediaAllSelectProperty, value);
        }

        /// <summary>
        /// Raised by OnStartUpdateList and OnEndUpdateList around each refresh, before the grids'
        /// paging is re-evaluated.
        /// </summary>
        public event System.EventHandler StartUpdateList;
        public event System.EventHandler EndUpdateList;

        public int PageNo
        {
            get { return _PageNo; }
            set
            {
                // An equal value is ignored, so re-assigning the current page does not reload.
                if (_PageNo != value)
                {
                    _PageNo = value;

                    MovePageProc(value);
                }
            }
        }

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

        public UctlCsvList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Call once after construction and before any paging; each call adds another subscription
        /// to every event.
        /// </summary>
        public void Initialize(MainPageViewModel mainViewModel, UctlSettingCsvManageViewModel csvManageViewModel)
        {
            MainViewModel = mainViewModel;
            CsvManageViewModel = csvManageViewModel;
            MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
            CsvManageViewModel.StartUpdateInfos += CsvManageViewModel_StartUpdateInfos;
            CsvManageViewModel.EndUpdateInfos += CsvManageViewModel_EndUpdateInfos;
            // Passing true makes Prism keep a strong reference to the handler, so the subscription
            // does not lapse when no other reference is held.
            MainViewModel.FTPListUpdateEvent.GetEvent<Prism.Events.PubSubEvent>().Subscribe(ListUpdateEvent, true);
        }

        private void OnStartUpdateList()
        {
            // Listeners hear of the refresh before paging is locked.
            StartUpdateList?.Invoke(this, new System.EventArgs());

            UpdateEnabledPageBtn();
        }

        private void OnEndUpdateList()
        {
            EndUpdateList?.Invoke(this, new System.EventArgs());

            // The grids take page and total count from the shared state once the refresh is done;
            // for example, PageNo 3 with CsvCount 120 puts ListDataGrid on page 3 of a 120-item
            // list.
            ListDataGrid.PageNo = MainViewModel.CsvFileManage.PageNo;
            ListDataGrid.ItemTotalCount = MainViewModel.CsvFileManage.CsvCount;
            MediaListDataGrid.PageNo = MainViewModel.CsvFileManage.MediaPageNo;
            MediaListDataGrid.ItemTotalCount = MainViewModel.CsvFileManage.MediaCsvCount;

            // Evaluated last, so if the other list is still refreshing, paging stays locked.
            UpdateEnabledPageBtn();
        }

        /// <summary>
        /// Both grids' paging is locked while either list is refreshing, so only one list can page
        /// at a time and neither pages during its own refresh.
        /// </summary>
        private void UpdateEnabledPageBtn()
        {
            if (MainViewModel.CsvFileManage.UpdatingMediaCsvInfos || MainViewModel.CsvFileManage.UpdatingCsvInfos)
            {
                ListDataGrid.MovePageIsEnabled = false;
            }
            else
            {
                ListDataGrid.MovePageIsEnabled = true;
            }

            if (MainViewModel.CsvFileManage.UpdatingCsvInfos || MainViewModel.CsvFileManage.UpdatingMediaCsvInfos)
            {
                MediaListDataGrid.MovePageIsEnabled = false;
            }
            else
            {
                MediaListDataGrid.MovePageIsEnabled = true;
            }
        }

        private async void MovePageProc(int pageNo)
        {
            // The page is recorded in the shared state before the refresh is awaited, and
            // OnEndUpdateList reads it back into ListDataGrid when the refresh finishes.
            MainViewModel.CsvFileManage.PageNo = pageNo;
            // ファイル覧
            await CsvManageViewModel.UpdateCsvInfos(false);
        }

        private async void MoveMediaPageProc(int pageNo)
        {
            MainViewModel.CsvFileManage.MediaPageNo = pageNo;
            // USB media is listed from the copy destination; any other media type, FTP included,
            // is fetched by page number.
            if (MainViewModel.MediaSelectType == MainPageViewModel.SelectMediaTypeEnum.ViewerUsb)
            {
                await CsvManageViewModel.UpdateMediaList(MainViewModel.CopyDestination, false);
            }
            else
            {
                await CsvManageViewModel.UpdateFTPMediaList(pageNo);
            }
        }

        private void ListUpdateEvent()
        {
            if (MainViewModel.MediaSelectType == MainPageViewModel.SelectMediaTypeEnum.ViewerFTP)
            {
                // The setter ignores an unchanged value, so stepping to 0 first makes the
                // assignment of 1 a change; each step that differs from the current page starts a
                // media refresh, the 0 step included.
                MediaPageNo = 0;
                MediaPageNo = 1;
            }
        }

        #region MainViewModelイベントハンドラ

        private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MainViewModel.MediaCopyCsvVisibility):
                    // The column collapses to 0 while the media copy list is visible and goes back
                    // to 288 otherwise.
                    columnWidth.Width = (MainViewModel.MediaCopyCsvVisibility == Visibility.Visible) ? new GridLength(0) : new GridLength(288);
                    break;
                case nameof(MainViewModel.MediaCopyMode):
                    if (MainViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.None)
                    {
                        // The page is written to the shared state directly, not through
                        // MediaPageNo, so no refresh starts and _MediaPageNo keeps its old value.
                        MainViewModel.CsvFileManage.MediaCsvInfos = null;
                        MainViewModel.CsvFileManage.MediaPageNo = 1;
                        MediaListDataGrid.VerticalOffset = 0;
                    }
                    break;
            }
        }
        #endregion

        #region CsvManageViewModelイベントハンドラ
        private async void CsvManageViewModel_StartUpdateInfos(object sender, System.EventArgs e)
        {
            // グリッドの更新開始
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                OnStartUpdateList(); // フリーズ防止対応

                MaskVisibility = Visibility.Visible;    // マスクは表示

                // A new dialog is created for each refresh, and mdb always points at the latest
                // one.
                mdb = new UctlMessageDialogBox();
                mdb.Initialize(MainViewModel);

                // NaN means Mask has no explicit size, so the MaskHeight and MaskWidth defaults
                // give it a concrete size before the dialog opens over it.
                if (double.IsNaN(Mask.Height))
                {
                    Mask.Height = MaskHeight;
                }
                if (double.IsNaN(Mask.Width))
                {
                    Mask.Width = MaskWidth;
                }
                // Title and message are looked up in the app resources under the keys CsvFileList
                // and Updating, and the dialog runs in ProgressRing mode.
                mdb.OpenDialogCustom(Mask, ResourceLoader.GetForViewIndependentUse().GetString("CsvFileList"), ResourceLoader.GetForViewIndependentUse().GetString("Updating"), false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);  // フリーズ防止対応
            });

        }

        private async void CsvManageViewModel_EndUpdateInfos(object sender, System.EventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // The null check covers an end event that arrives before any start has created a
                // dialog.
                mdb?.CloseDialogCustom(Mask);    // フリーズ防止対応
                MaskVisibility = Visibility.Collapsed;   // マスクは非表示

                // グリッドの更新終了
                OnEndUpdateList();
            });
        }

        #endregion

        #region カスタムメソッド

        /// <summary>
        /// Runs the same steps as the start handler but with no dispatcher hop, so it touches the
        /// UI elements on whatever thread calls it.
        /// </summary>
        private void ShowUpdateMask()
        {
            OnStartUpdateList(); // フリーズ防止対応

            MaskVisibility = Visibility.Visible;    // マスクは表示

            mdb = new UctlMessageDialogBox();
            mdb.Initialize(MainViewModel);

            if (double.IsNaN(Mask.Height))
            {
                Mask.Height = MaskHeight;
            }
            if (double.IsNaN(Mask.Width))
            {
                Mask.Width = MaskWidth;
            }
            mdb.OpenDialogCustom(Mask, ResourceLoader.GetForViewIndependentUse().GetString("CsvFileList"), ResourceLoader.GetForViewIndependentUse().GetString("Updating"), false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);  // フリーズ防止対応
        }

        /// <summary>
        /// Counterpart of ShowUpdateMask, matching the end handler without the dispatcher hop.
        /// </summary>
        private void HideUpdateMask()
        {
            mdb?.CloseDialogCustom(Mask);    // フリーズ防止対応
            MaskVisibility = Visibility.Collapsed;   // マスクは非表示

            // グリッドの更新終了
            OnEndUpdateList();
        }

        /// <summary>
        /// e.StartRowIndex is the index in the view model's CsvInfos of the first loaded row; with
        /// StartRowIndex 20 and 5 rows, entries 20 to 24 are checked. Entries whose Created is
        /// still null are loaded one at a time in row order, and entries already loaded are
        /// skipped, so showing those rows again does not reload them.
        /// </summary>
        private async Task UctlDataGrid_AfterLoaded(object sender, UctlDataGridAfterLoadedEventArgs e)
        {
            await Dispatcher.RunTaskAsync(async () =>
            {
                for (int i = 0; i < e.Rows.Count; i++)
                {
                    if (CsvManageViewModel.CsvInfos[e.StartRowIndex + i].Created == null)
                    {
                        await CsvManageViewModel.CsvInfos[e.StartRowIndex + i].Load();
                    }
                }
            });
        }

        /// <summary>
        /// Same lazy load for the media grid, indexed into the view model's MediaCsvInfos from
        /// e.StartRowIndex.
        /// </summary>
        private async Task UctlDataGrid_MediaAfterLoaded(object sender, UctlDataGridAfterLoadedEventArgs e)
        {
            await Dispatcher.RunTaskAsync(async () =>
            {
                for (int i = 0; i < e.Rows.Count; i++)
                {
                    if (CsvManageViewModel.MediaCsvInfos[e.StartRowIndex + i].Created == null)
                    {
                        await CsvManageViewModel.MediaCsvInfos[e.StartRowIndex + i].Load();
                    }
                }
            });
        }
        #endregion
    }
}
