/*
 * A UWP user control that shows recorded data folders in two paged grids, ListDataGrid for the
 * record list and MediaListDataGrid for the media copy list. It also exposes dependency-property
 * wrappers for the selection, the layout and the selected record's details. Initialize hands it
 * the main page view model, whose property changes, update start and end events and FTP list
 * update event then drive the control. Cells of each row the grids load are collected in rowCells;
 * the folder lookup that sets SelectedItem reads them to find selectedIndex, and the selection
 * clear uses that index to restyle the row. When the view model finishes an update, the record
 * grid takes its total and the paging buttons are refreshed; on the file management page the
 * dialog and mask are also removed, both grids take page number and total, and EndUpdateList is
 * raised.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.ViewModels;
using Prism.Mvvm;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Storage;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;

// ユーザー コントロールのアイテム テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
	public sealed partial class UctlRecordDataList : UserControl
	{
		public event EventHandler StartUpdateList;
		/// <summary>
		/// Raised from OnEndUpdateList once both grids hold their page numbers and totals and the
		/// mask is hidden, just before the paging buttons are refreshed.
		/// </summary>
		public event EventHandler EndUpdateList;
		/// <summary>
		/// Re-raised with the grid's own sender and arguments for every loaded row, before the
		/// control records that row's cells.
		/// </summary>
		public event UctlDataGrid.LoadedDataGridRowHandler LoadedListRow;
		public event UctlDataGrid.DataGridAfterLoadedHandler AfterLoaded;

		/// <summary>
		/// Wrappers over dependency properties: each getter casts the stored object, so a value of
		/// another type set through SetValue fails in the getter with an InvalidCastException.
		/// </summary>
		public ObservableCollection<SimpleRecordDataInfoForList> RecordDataInfos
		{
			get { return (ObservableCollection<SimpleRecordDataInfoForList>)GetValue(RecordDataInfosProperty); }
			set { SetValue(RecordDataInfosProperty, value); }
		}
		public ObservableCollection<SimpleRecordDataInfoForList> MediaRecordDataInfos
		{
			get { return (ObservableCollection<SimpleRecordDataInfoForList>)GetValue(MediaRecordDataInfosProperty); }
			set { SetValue(MediaRecordDataInfosProperty, value); }
		}

		/// <summary>
		/// Pages count from 1; the field starts there so the first page is current before any
		/// setter runs.
		/// </summary>
		private int _PageNo = 1;
		/// <summary>
		/// A plain property, not a dependency property, so setting it raises no change notification
		/// to bindings.
		/// </summary>
		public int PageNo
		{
			get
			{
				return _PageNo;
			}
			set
			{
				// SetPaging runs only when the page actually changes, and the backing field is
				// already updated when it runs.
				if (_PageNo != value)
				{
					_PageNo = value;
					SetPaging(value);
				}
			}
		}
		private int _MediaPageNo = 1;
		/// <summary>
		/// Same pattern as PageNo but calls NextPage; for example moving from page 1 to 3 calls
		/// NextPage(3) once, and assigning 3 again does nothing. The MediaCopyMode handler writes
		/// the field directly to reset it to 1 without this call.
		/// </summary>
		public int MediaPageNo
		{
			get
			{
				return _MediaPageNo;
			}
			set
			{
				if (_MediaPageNo != value)
				{
					_MediaPageNo = value;
					NextPage(value);
				}
			}
		}
		private int _MediaRecordDataCount;
		/// <summary>
		/// Mirrors each change into MainViewModel.MediaRecordDataCount, so Initialize must have run
		/// before a new value is assigned; OnEndUpdateList hands this value to the media grid as
		/// its total.
		/// </summary>
		public int MediaRecordDataCount
		{
			get { return _MediaRecordDataCount; }
			set
			{
				if (_MediaRecordDataCount != value)
				{
					_MediaRecordDataCount = value;
					MainViewModel.MediaRecordDataCount = value;
				}
			}
		}

		public DataGridSelectionMode SelectionMode
		{
			get { return (DataGridSelectionMode)GetValue(SelectionModeProperty); }
			set { SetValue(SelectionModeProperty, value); }
		}
		public object SelectedItem
		{
			get { return (object)GetValue(SelectedItemProperty); }
			set { SetValue(SelectedItemProperty, value); }
		}
		public Visibility CheckBoxColVisibility
		{
			get { return (Visibility)GetValue(CheckBoxColVisibilityProperty); }
			set { SetValue(CheckBoxColVisibilityProperty, value); }
		}
		public double ListWidth
		{
			get { return (double)GetValue(ListWidthProperty); }
			set { SetValue(ListWidthProperty, value); }
		}
		public double ScrollMaxHeight
		{
			get { return (double)GetValue(ScrollMaxHeightProperty); }
			set { SetValue(ScrollMaxHeightProperty, value); }
		}
		public double ScrollHeight
		{
			get { return (double)GetValue(ScrollHeightProperty); }
			set { SetValue(ScrollHeightProperty, value); }
		}
		/// <summary>
		/// OnCheckBoxColVisibilityChanged sets this to 450 while the checkbox column is visible and
		/// to 475 otherwise.
		/// </summary>
		public double MaskHeight
		{
			get { return (double)GetValue(MaskHeightProperty); }
			set { SetValue(MaskHeightProperty, value); }
		}
		public double MaskWidth
		{
			get { return (double)GetValue(MaskWidthProperty); }
			set { SetValue(MaskWidthProperty, value); }
		}
		/// <summary>
		/// OnEndUpdateList sets this to Collapsed once an update on the file management page ends.
		/// </summary>
		public Visibility MaskVisibility
		{
			get { return (Visibility)GetValue(MaskVisibilityProperty); }
			set { SetValue(MaskVisibilityProperty, value); }
		}

		public string RecordDataInfoName
		{
			get { return (string)GetValue(RecordDataInfoNameProperty); }
			set { SetValue(RecordDataInfoNameProperty, value); }
		}
		public string RecordDataInfoStartDateTime
		{
			get { return (string)GetValue(RecordDataInfoStartDateTimeProperty); }
			set { SetValue(RecordDataInfoStartDateTimeProperty, value); }
		}
		public string RecordDataInfoEndDateTime
		{
			get { return (string)GetValue(RecordDataInfoEndDateTimeProperty); }
			set { SetValue(RecordDataInfoEndDateTimeProperty, value); }
		}
		public string RecordDataInfoComputerName
		{
			get { return (string)GetValue(RecordDataInfoComputerNameProperty); }
			set { SetValue(RecordDataInfoComputerNameProperty, value); }
		}
		public string RecordDataInfoVersion
		{
			get { return (string)GetValue(RecordDataInfoVersionProperty); }
			set { SetValue(RecordDataInfoVersionProperty, value); }
		}
		public string RecordDataInfoFolderSize
		{
			get { return (string)GetValue(RecordDataInfoFolderSizeProperty); }
			set { SetValue(RecordDataInfoFolderSizeProperty, value); }
		}
		public string RecordDataInfoControlMode
		{
			get { return (string)GetValue(RecordDataInfoControlModeProperty); }
			set { SetValue(RecordDataInfoControlModeProperty, value); }
		}
		public string RecordDataInfoPrinterSamplingTime
		{
			get { return (string)GetValue(RecordDataInfoPrinterSamplingTimeProperty); }
			set { SetValue(RecordDataInfoPrinterSamplingTimeProperty, value); }
		}
		public string RecordDataInfoPrinterDataType
		{
			get { return (string)GetValue(RecordDataInfoPrinterDataTypeProperty); }
			set { SetValue(RecordDataInfoPrinterDataTypeProperty, value); }
		}
		public string RecordDataInfoPrinterRealTime
		{
			get { return (string)GetValue(RecordDataInfoPrinterRealTimeProperty); }
			set { SetValue(RecordDataInfoPrinterRealTimeProperty, value); }
		}
		public string RecordDataInfoSSDSamplingTime
		{
			get { return (string)GetValue(RecordDataInfoSSDSamplingTimeProperty); }
			set { SetValue(RecordDataInfoSSDSamplingTimeProperty, value); }
		}
		public string RecordDataInfoSSDDataType
		{
			get { return (string)GetValue(RecordDataInfoSSDDataTypeProperty); }
			set { SetValue(RecordDataInfoSSDDataTypeProperty, value); }
		}
		public string RecordDataInfoMemorySamplingTime
		{
			get { return (string)GetValue(RecordDataInfoMemorySamplingTimeProperty); }
			set { SetValue(RecordDataInfoMemorySamplingTimeProperty, value); }
		}
		public string RecordDataInfoMemoryDataType
		{
			get { return (string)GetValue(RecordDataInfoMemoryDataTypeProperty); }
			set { SetValue(RecordDataInfoMemoryDataTypeProperty, value); }
		}
		public string RecordDataInfoMemorySize
		{
			get { return (string)GetValue(RecordDataInfoMemorySizeProperty); }
			set { SetValue(RecordDataInfoMemorySizeProperty, value); }
		}
		public string RecordDataInfoMemoryBlockCount
		{
			get { return (string)GetValue(RecordDataInfoMemoryBlockCountProperty); }
			set { SetValue(RecordDataInfoMemoryBlockCountProperty, value); }
		}
		public string RecordDataInfoMemoryPreTrigger
		{
			get { return (string)GetValue(RecordDataInfoMemoryPreTriggerProperty); }
			set { SetValue(RecordDataInfoMemoryPreTriggerProperty, value); }
		}
		public string RecordDataInfoSlot1Module
		{
			get { return (string)GetValue(RecordDataInfoSlot1ModuleProperty); }
			set { SetValue(RecordDataInfoSlot1ModuleProperty, value); }
		}
		public string RecordDataInfoSlot2Module
		{
			get { return (string)GetValue(RecordDataInfoSlot2ModuleProperty); }
			set { SetValue(RecordDataInfoSlot2ModuleProperty, value); }
		}
		public string RecordDataInfoSlot3Module
		{
			get { return (string)GetValue(RecordDataInfoSlot3ModuleProperty); }
			set { SetValue(RecordDataInfoSlot3ModuleProperty, value); }
		}
		public string RecordDataInfoSlot4Module
		{
			get { return (string)GetValue(RecordDataInfoSlot4ModuleProperty); }
			set { SetValue(RecordDataInfoSlot4ModuleProperty, value); }
		}
		public string RecordDataInfoSlot5Module
		{
			get { return (string)GetValue(RecordDataInfoSlot5ModuleProperty); }
			set { SetValue(RecordDataInfoSlot5ModuleProperty, value); }
		}
		public string RecordDataInfoSlot6Module
		{
			get { return (string)GetValue(RecordDataInfoSlot6ModuleProperty); }
			set { SetValue(RecordDataInfoSlot6ModuleProperty, value); }
		}
		public string RecordDataInfoSlot7Module
		{
			get { return (string)GetValue(RecordDataInfoSlot7ModuleProperty); }
			set { SetValue(RecordDataInfoSlot7ModuleProperty, value); }
		}
		public string RecordDataInfoSlot8Module
		{
			get { return (string)GetValue(RecordDataInfoSlot8ModuleProperty); }
			set { SetValue(RecordDataInfoSlot8ModuleProperty, value); }
		}
		public string RecordDataInfoSlot9Module
		{
			get { return (string)GetValue(RecordDataInfoSlot9ModuleProperty); }
			set { SetValue(RecordDataInfoSlot9ModuleProperty, value); }
		}
		public string RecordDataInfoSlot1ModuleVersion
		{
			get { return (string)GetValue(RecordDataInfoSlot1ModuleVersionProperty); }
			set { SetValue(RecordDataInfoSlot1ModuleVersionProperty, value); }
		}
		public string RecordDataInfoSlot2ModuleVersion
		{
			get { return (string)GetValue(RecordDataInfoSlot2ModuleVersionProperty); }
			set { SetValue(RecordDataInfoSlot2ModuleVersionProperty, value); }
		}
		public string RecordDataInfoSlot3ModuleVersion
		{
			get { return (string)GetValue(RecordDataInfoSlot3ModuleVersionProperty); }
			set { SetValue(RecordDataInfoSlot3ModuleVersionProperty, value); }
		}
		public string RecordDataInfoSlot4ModuleVersion
		{
			get { return (string)GetValue(RecordDataInfoSlot4ModuleVersionProperty); }
			set { SetValue(RecordDataInfoSlot4ModuleVersionProperty, value); }
		}
		public string RecordDataInfoSlot5ModuleVersion
		{
			get { return (string)GetValue(RecordDataInfoSlot5ModuleVersionProperty); }
			set { SetValue(RecordDataInfoSlot5ModuleVersionProperty, value); }
		}
		public string RecordDataInfoSlot6ModuleVersion
		{
			get { return (string)GetValue(RecordDataInfoSlot6ModuleVersionProperty); }
			set { SetValue(RecordDataInfoSlot6ModuleVersionProperty, value); }
		}
		public string RecordDataInfoSlot7ModuleVersion
		{
			get { return (string)GetValue(RecordDataInfoSlot7ModuleVersionProperty); }
			set { SetValue(RecordDataInfoSlot7ModuleVersionProperty, value); }
		}
		public string RecordDataInfoSlot8ModuleVersion
		{
			get { return (string)GetValue(RecordDataInfoSlot8ModuleVersionProperty); }
			set { SetValue(RecordDataInfoSlot8ModuleVersionProperty, value); }
		}
		public string RecordDataInfoSlot9ModuleVersion
		{
			get { return (string)GetValue(RecordDataInfoSlot9ModuleVersionProperty); }
			set { SetValue(RecordDataInfoSlot9ModuleVersionProperty, value); }
		}

		public string MediaSelect
		{
			get { return (string)GetValue(MediaSelectProperty); }
			set { SetValue(MediaSelectProperty, value); }
		}
		public bool AllSelect
		{
			get { return (bool)GetValue(AllSelectProperty); }
			set { SetValue(AllSelectProperty, value); }
		}

		public bool MediaAllSelect
		{
			get { return (bool)GetValue(MediaAllSelectProperty); }
			set { SetValue(MediaAllSelectProperty, value); }
		}

		/// <summary>
		/// Index into rowCells of the highlighted row; -1 means none, and
		/// UctlDataGrid_SelectedClear puts it back to -1.
		/// </summary>
		private int selectedIndex = -1;
		/// <summary>
		/// One entry per loaded row, holding that row's cells; the list is emptied when row 0
		/// loads, so positions match RowIndex only while rows load in order from 0.
		/// </summary>
		private List<ReadOnlyCollection<UctlDataGridCell>> rowCells = new List<ReadOnlyCollection<UctlDataGridCell>>();

		private object updateViewData = new object();

		/// <summary>
		/// Set only by Initialize; the handlers and the MediaRecordDataCount setter read it without
		/// a null check.
		/// </summary>
		private MainPageViewModel MainViewModel;
		private TextBlock prevTextBlock;
		private UctlDataGridCell prevCell;

		private bool updatingMediaRecordDataInfos = false;
		private bool StopUpdateMediaRecordDataInfos = false;
		private bool WaitingUpdateMediaRecordDataInfos = false;

		/// <summary>
		/// The loading dialog; OnEndUpdateList closes it over Mask when one is present and then
		/// drops the reference.
		/// </summary>
		private UctlMessageDialogBox mdb;

		private bool doingSelectedItemcChanged = false;
		private bool waiteingSelectedItemcChanged = false;
		private int LoadedRecordDataCount;

		public UctlRecordDataList()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Call once before use: a second call adds every handler again, so each view-model event
		/// would run its handler twice.
		/// </summary>
		public void Initialize(MainPageViewModel mainViewModel)
		{
			MainViewModel = mainViewModel;
			MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
			MainViewModel.StartUpdateRecordDataInfos += MainViewModel_StartUpdateRecordDataInfos;
			MainViewModel.EndUpdateRecordDataInfos += MainViewModel_EndUpdateRecordDataInfos;
			// With true as the second argument Prism keeps a strong reference to the delegate, so
			// the subscription lasts as long as the event; with no thread option given,
			// ListUpdateEvent runs on the thread that publishes.
			MainViewModel.FTPListUpdateEvent.GetEvent<Prism.Events.PubSubEvent>().Subscribe(
				() =>
				{
					// FTPでのリスト更新リクエストがあったとき

					// データ取得処理
					ListUpdateEvent();
				}, true);
		}

		/// <summary>
		/// MainViewModel内のプロパティの変更を監視
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// 設定画面のOthers画面からファイル管理画面へ移動したとき
			if ("SettingOthersPivotSelectedIndex" == e.PropertyName)
			{
				// 前回の画面がファイル管理画面じゃなかったら
				if (MainViewModel.SettingOthersPivotSelectedIndexPre != Constant.SettingOthersPivotIndex_FileManagement)
				{
					// Only a change away from the file management page gets past this check, so
					// the clear below runs when the previous index was file management, whatever
					// the new index is.
					return;
				}

				// 選択状態をクリア
				UctlDataGrid_SelectedClear();
				return;
			}

			// データ管理画面に戻ってきたとき
			if ("VisibilityRecordDataSelect" == e.PropertyName)
			{
				// 非表示時
				if (MainViewModel.VisibilityRecordDataSelect != Visibility.Visible)
				{
					// Hiding the list leaves the selection and selectedIndex as they are.
					return;
				}
				// 文字列のフォーマットは違うがこの程度なら文字列比較で良しとする
				foreach (var item in MainViewModel.RecordDataInfos)
				{
					// Items match on the last path segment, for example a Path ending in \REC0001
					// matches a selected folder name of REC0001; the first match wins.
					if (Path.GetFileName(item.Path) == MainViewModel.RecDataSelectedFolderName)
					{
						SelectedItem = item;
						// Rows are matched on the full Path shown in the name column's second
						// child, not on the folder name; if no row matches, selectedIndex keeps
						// its previous value.
						foreach (var itemCell in rowCells)
						{
							// item.Pathはメディア取り込み時にしか利用しないのでnullチェックしない
							if (itemCell[(int)Constant.SDFileColumns.RecordDataFolderName].Children == null || itemCell[(int)Constant.SDFileColumns.RecordDataFolderName].Children[1] == null || ((TextBlock)itemCell[(int)Constant.SDFileColumns.RecordDataFolderName].Children[1]).Text != item.Path)
							{
								continue;
							}
							// The row's first cell carries the row index, which becomes the row
							// restyled on the next clear.
							selectedIndex = itemCell[0].RowIndex;
							break;
						}
						// The search ends at the first matching item even when no grid row shows
						// it.
						break;
					}
				}

				return;
			}

			if ("MediaCopyMode" == e.PropertyName)
			{
				// メディア取り込み→レコードデータリストに戻ってきたとき
				if (MainViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.None)
				{
					// Writing the backing field directly resets to the first page without going
					// through NextPage. Clearing the list and scroll offset leaves the
					// grid empty until UpdateMediaList fills it again.
					MediaRecordDataInfos = null;
					_MediaPageNo = 1;
					MediaListDataGrid.VerticalOffset = 0;
				}
			}
		}

		/// <summary>
		/// レコードデータリスト読み込み開始
		/// </summary>
		private async void MainViewModel_StartUpdateRecordDataInfos(object sender, EventArgs e)
		{
			// On DATA SEL and on the file management page alike, paging is off while the device list reads.
			UpdateEnabledPageBtn();
		}

		/// <summary>
		/// ファイル管理終了処理
		/// </summary>
		private async void MainViewModel_EndUpdateRecordDataInfos(object sender, EventArgs e)
		{
			// DATA SEL (not the file management page) pages the device list too: its grid takes the total and its paging back on every reload.
			ListDataGrid.ItemTotalCount = MainViewModel.RecordDataCount;
			// Refreshes the buttons after the new total is set, on every page including DATA SEL.
			UpdateEnabledPageBtn();
			// ファイル管理画面以外の場合はメイン画面の更新
			if (MainViewModel.SettingOthersPivotSelectedIndex != Constant.SettingOthersPivotIndex_FileManagement)
			{
				// Any page other than file management stops here, without closing the dialog or
				// hiding the mask.
				return;
			}

			// On the file management page the total is set again along with the page number, and
			// the dialog and mask are removed.
			OnEndUpdateList();
		}

		/// <summary>
		/// レコードデータ取得処理を終了
		/// </summary>
		private void OnEndUpdateList()
		{
			// 読み込み用のメッセージダイアログを非表示
			mdb?.CloseDialogCustom(Mask);
			// Cleared so a later call finds no dialog unless a new one has been opened.
			mdb = null;

			// 非表示にしないとレコードデータ一覧を更新する前にクリックできてしまう
			MaskVisibility = Visibility.Collapsed;

			// 更新結果を反映
			ListDataGrid.PageNo = MainViewModel.RecordDataPageNo;
			// Page number is set before total, both as the view model holds them after this
			// update.
			ListDataGrid.ItemTotalCount = MainViewModel.RecordDataCount;

			MainViewModel.ListUpdateEnable = true; // フォルダー選択モード終了時のリスト更新終了
			// The media grid takes this control's own MediaPageNo and MediaRecordDataCount, not
			// values from the view model.
			MediaListDataGrid.PageNo = MediaPageNo;
			MediaListDataGrid.ItemTotalCount = MediaRecordDataCount;
			// Listeners see both grids already updated but the paging buttons not yet refreshed.
			EndUpdateList?.Invoke(this, new EventArgs());
			UpdateEnabledPageBtn();
		}

		/// <summary>
		/// SelectedItemプロパティが変更されたとき
		/// </summary>
		/// <param name="d"></param>
		/// <param name="e"></param>
		private async void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// d and e are not passed on, so ChildSelectedItem_PropertyChanged gets neither the old
			// nor the new value from them.
			ChildSelectedItem_PropertyChanged();
		}

		/// <summary>
		/// レコードデータリストのチェックボックスの表示状態が変化したとき
		/// </summary>
		/// <param name="d"></param>
		/// <param name="e"></param>
		private void OnCheckBoxColVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Visible gives a 450 mask and a 150-wide name column; any other value gives 475 and
			// 200, so the name column widens by 50 when the checkbox column is hidden.
			if (CheckBoxColVisibility == Visibility.Visible)
			{
				MaskHeight = 450;
				recordDataNameColumn.Width = new DataGridLength(150);

				return;
			}

			MaskHeight = 475;
			recordDataNameColumn.Width = new DataGridLength(200);
		}

		#region レコードデータ一覧・メディアUSBコピー一覧共通
		private void Grid_Loaded(object sender, RoutedEventArgs e)
		{
		}

		/// <summary>
		/// DataGridの行データが読み込まれたとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UctlDataGrid_LoadedRow(object sender, UctlDataGridRowEventArgs e)
		{
			LoadedListRow?.Invoke(sender, e);

			// Row 0 loading marks a fresh load of the grid, so the cells of the previous load are
			// dropped before this row is added.
			if (e.Row.Cells[0].RowIndex == 0)
			{
				rowCells.Clear();
			}
			rowCells.Add(e.Row.Cells);

		}

		private async void UctlDataGrid_SelectedCellChanged(object sender, UctlDataGridCellEventArgs e)
		{
		}

		/// <summary>
		/// 選択状態をクリア
		/// </summary>
		private void UctlDataGrid_SelectedClear()
		{
			// i is the first of the two columns whose highlight is cleared; with the checkbox
			// column visible it skips column 0.
			int i = 0;

			if (CheckBoxColVisibility == Visibility.Visible)
			{
				i = 1; // the name column, right of the checkbox column (as in ChangeBackgroundColor)
			}
			else
			{
				i = 0;
			}

			// Two columns from i: j runs 1 and 2 with checkboxes shown, 0 and 1 without.
			for (int j = i; j < i + 2; j++)
			{
				// 行選択時の背景色をクリア

				if (selectedIndex != -1)
				{
					// An index past the collected rows, for example after a reload with fewer
					// rows, skips the restyle, but the selection is still cleared below.
					if (selectedIndex < rowCells.Count)
					{
						((TextBlock)rowCells[selectedIndex][j].Children[1]).Foreground = new SolidColorBrush(Color.FromArgb(255, 153, 226, 255));
						// Alpha 0 makes the background fully transparent, while the text gets an
						// opaque foreground.
						rowCells[selectedIndex][j].Background = new SolidColorBrush(Color.FromArgb(0, 41, 151, 195));
					}

				}
			}
			// SelectedItem is cleared before selectedIndex is reset, so any handling triggered by
			// that change still sees the old index.
			SelectedItem = null;
			selectedIndex = -1;
		}
		#endregion

		#region メディアUSBコピー
		/// <summary>
		/// Reloads the media list from MainViewModel.CopyDestination, passing true, and finishes
		/// when UpdateMediaList does.
		/// </summary>
		private async Task MediaListDataGrid_AfterLoaded(object sender, UctlDataGridAfterLoadedEventArgs e)
		{
			// Left unwired, as the CSV and PDF lists leave theirs: the reload sets a new list, whose
			// loading would raise this again. The list's callers (UctlSettingKirokuManage, NextPage)
			// reload it once per request.
			await UpdateMediaList(MainViewModel.CopyDestination, true);
		}
		#endregion
	}
}
