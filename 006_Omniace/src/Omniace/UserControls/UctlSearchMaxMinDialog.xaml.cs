/*
 * Shows a panel listing per-channel max/min search results, where the user picks a row and jumps
 * to that channel's maximum or minimum, and sets the cursor-interlocking option with the jog dial
 * or a right-click picker. The constructor subscribes to view-model and control-mode events, and
 * Dispose removes them. ShowDialogAsync adds the control to the main view model and polls
 * closeFlag until CloseDialog sets it. Row highlighting depends on rowCells, which
 * UctlDataGrid_LoadedRow fills, and on selectedIndex, which UpdateSelectedRow keeps.
 */
using Omniace.Models;
using Omniace.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Resources;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
namespace Omniace.UserControls
{
	public sealed partial class UctlSearchMaxMinDialog : UserControl, IDisposable
	{
		/// <summary>
		/// GC呼び出しフラグ
		/// </summary>
		private bool _disposed;
		/// <summary>
		/// メイン画面のViewModel
		/// </summary>
		private MainPageViewModel mainVM;
		/// <summary>
		/// 画面クローズフラグ
		/// </summary>
		private bool closeFlag;
		/// <summary>
		/// 結果のダイアログ
		/// </summary>
		private UctlDialogBox.DialogResult result;

		/// <summary>
		/// 行セル入れ物
		/// </summary>
		List<ReadOnlyCollection<UctlDataGridCell>> rowCells = new List<ReadOnlyCollection<UctlDataGridCell>>();
		/// <summary>
		/// 選択行
		/// </summary>
		int selectedIndex = -1;
		/// <summary>
		/// 最大最小情報リスト
		/// </summary>
		public List<Search.MinMaxData.Result> ItemSource = new List<Search.MinMaxData.Result>();

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="mainVM">メイン画面のViewModel</param>
		public UctlSearchMaxMinDialog(MainPageViewModel mainVM)
		{
			this.InitializeComponent();

			this.mainVM = mainVM;
			//プロパティ変更を検出
			this.mainVM.PropertyChanged += MainVM_PropertyChanged;
			// Any control-mode change closes the dialog through ControlModeChange; Dispose removes
			// this handler.
			this.mainVM.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;

			// ItemSource is assigned the view model's own channel list, a reference type, so it is
			// the same list object.
			this.ItemSource = mainVM.Search.MinMaxInfoList.ChannelList;
			// rowCells is still empty here, so this call only records the index; the highlight is
			// painted later, when UctlDataGrid_LoadedRow reaches that row.
			this.UpdateSelectedRow(mainVM.Search.Result.MinMaxSelectChannelIndex);
			this.UpdateCursorInterlockingSelectText();
		}

		/// <summary>
		/// 表示
		/// </summary>
		/// <returns></returns>
		public async Task<UctlDialogBox.DialogResult> ShowDialogAsync()
		{
			// Registering with the main view model and making the panel visible run on the UI
			// thread.
			await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal,
				() =>
				{
					this.mainVM.AddControl(this);
					this.Visibility = Visibility.Visible;
				});
			// Polls on the thread pool every 100 ms, so the returned task can finish up to about
			// 100 ms after CloseDialog. closeFlag is only ever set to true, so calling
			// ShowDialogAsync again after a close returns at once.
			await Task.Run(async () =>
			{
				while (true)
				{
					//クローズフラグが立ったら抜ける
					if (closeFlag)
					{
						break;
					}
					await Task.Delay(100);
				}
			});

			return result;
		}

		/// <summary>
		/// ダイアログを閉じます
		/// </summary>
		public void CloseDialog()
		{
			this.mainVM.RemoveControl(this);
			this.Visibility = Visibility.Collapsed;
			this.closeFlag = true;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The _disposed guard makes repeated Dispose calls do nothing. Each link of the mainVM
		/// chain is null-checked before a handler is removed.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (_disposed)
			{
				return;
			}
			if (disposing)
			{
				if(mainVM!=null)
				{
					this.mainVM.PropertyChanged -= MainVM_PropertyChanged;
					if(mainVM.MainControl!=null&&mainVM.MainControl.RA3100!=null)
					{
						if(mainVM.MainControl.RA3100.RA3100Event!=null)
						{
							// Removes the jog dial handler in case CursorInterlocking_Click added
							// it and no LostFocus followed.
							mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(CursorInterlocking_JogdialRotationChanged);
						}
						if(mainVM.MainControl.RA3100.RA3100RecordParameter!=null)
						{
							mainVM.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
						}
					}
				}
			}
			_disposed = true;
		}

		/// <summary>
		/// 行とセル背景を更新します
		/// </summary>
		/// <param name="selectingRowIndex">選択行</param>
		private void UpdateSelectedRow(int selectingRowIndex)
		{
			// Every row is taken to have six cells, and each cell's Children[1] is cast to
			// TextBlock.
			for (int i = 0; i < 6; i++)
			{
				// Restores the previous row to light-blue text on a fully transparent background
				// (alpha 0x00), for example row 0 when moving from row 0 to row 2.
				if (selectedIndex >= 0 && selectedIndex < rowCells.Count)
				{
					((TextBlock)rowCells[selectedIndex][i].Children[1]).Foreground =
						new SolidColorBrush(ColorHelper.FromArgb(0xFF, 0x99, 0xE2, 0xFF));
					rowCells[selectedIndex][i].Background =
						new SolidColorBrush(ColorHelper.FromArgb(0x00, 0x29, 0x97, 0xC3));
				}
				// Paints the new row with black text on an opaque light-blue background, the same
				// colour the old row's text uses.
				if (selectingRowIndex >= 0 && selectingRowIndex < rowCells.Count)
				{
					((TextBlock)rowCells[selectingRowIndex][i].Children[1]).Foreground =
						new SolidColorBrush(Windows.UI.Colors.Black);
					rowCells[selectingRowIndex][i].Background =
						new SolidColorBrush(ColorHelper.FromArgb(0xFF, 0x99, 0xE2, 0xFF));
				}
			}
			// Stored even when out of range, such as -1 or a row not loaded yet, so
			// UctlDataGrid_LoadedRow can paint it when that row arrives.
			selectedIndex = selectingRowIndex;
		}

		/// <summary>
		/// カーソル連動エリアのテキストを設定しなおします
		/// </summary>
		private void UpdateCursorInterlockingSelectText()
		{
			// Casts the stored int to the cursor-interlocking enum and shows its description from
			// Enum2TextConverter.
			CursorInterlockingSelectText.Text =
				Converters.Enum2TextConverter.GetEnumDescription((Models.Search.SearchParameters.CursorInterlockingEnum)mainVM.Search.Parameters.CursorInterlockingSelectIndex);
		}

		/// <summary>
		/// 閉じるボタンを押したとき
		/// </summary>
		/// <param name="sender">呼出し元</param>
		/// <param name="e">イベント引数</param>
		private void CloseBtn_Click(object sender, RoutedEventArgs e)
		{
			// Only this handler assigns result; the jump buttons close without setting it.
			result = UctlDialogBox.DialogResult.Cancel;
			this.CloseDialog();
		}

		/// <summary>
		/// DataGridに行が追加された時に呼出し
		/// </summary>
		/// <param name="sender">呼出し元</param>
		/// <param name="e">イベント引数</param>
		private void UctlDataGrid_LoadedRow(object sender, UctlDataGridRowEventArgs e)
		{
			// A row with index 0 marks a fresh load, so old cells are cleared. Position in
			// rowCells must match the row index, which holds only if rows arrive in index order.
			if (e.Row.Cells[0].RowIndex == 0)
			{
				this.rowCells.Clear();
			}
			this.rowCells.Add(e.Row.Cells);

			// Repaints the highlight when the stored selected row finishes loading.
			if (this.selectedIndex == e.Row.Cells[0].RowIndex)
			{
				this.UpdateSelectedRow(this.selectedIndex);
			}
		}

		/// <summary>
		/// DataGridの選択セルが変わったとき
		/// </summary>
		/// <param name="sender">呼出し元</param>
		/// <param name="e">イベント引数</param>
		private void UctlDataGrid_SelectedCellChanged(object sender, UctlDataGridCellEventArgs e)
		{
			this.UpdateSelectedRow(e.Cell.RowIndex);
		}

		/// <summary>
		/// 最大値にジャンプするボタンを押したとき
		/// </summary>
		/// <param name="sender">呼出し元</param>
		/// <param name="e">イベント引数</param>
		private void JumpMaxBtn_Click(object sender, RoutedEventArgs e)
		{
			// Sets None first, copies the selected channel's data into Result with InputResult,
			// then sets Max. The final assignment therefore always goes from None to Max, even
			// when Max was already selected.
			this.mainVM.Search.Result.SearchResultSelectNumber = (int)Search.SearchResult.SelectResultEnum.None;
			this.mainVM.Search.MinMaxInfoList.InputResult(this.mainVM.Search.Result, this.selectedIndex);
			this.mainVM.Search.Result.SearchResultSelectNumber = (int)Search.SearchResult.SelectResultEnum.Max;
			this.CloseDialog();
		}

		/// <summary>
		/// 最小値にジャンプするボタンを押したとき
		/// </summary>
		/// <param name="sender">呼出し元</param>
		/// <param name="e">イベント引数</param>
		private void JumpMinBtn_Click(object sender, RoutedEventArgs e)
		{
			// Same None, InputResult, then Min sequence as the max button, so the last assignment
			// is always a move from None.
			this.mainVM.Search.Result.SearchResultSelectNumber = (int)Search.SearchResult.SelectResultEnum.None;
			this.mainVM.Search.MinMaxInfoList.InputResult(this.mainVM.Search.Result, this.selectedIndex);
			this.mainVM.Search.Result.SearchResultSelectNumber = (int)Search.SearchResult.SelectResultEnum.Min;
			this.CloseDialog();
		}

		/// <summary>
		/// カーソル連動エリアを押したとき
		/// </summary>
		/// <param name="sender">呼出し元</param>
		/// <param name="e">イベント引数</param>
		private void CursorInterlocking_Click(object sender, RoutedEventArgs e)
		{
			// The jog dial drives the setting only while this area has focus;
			// CursorInterlocking_LostFocus or Dispose detaches the handler.
			this.mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(CursorInterlocking_JogdialRotationChanged);
			this.CursorInterlocking.BorderBrush = Constant.ForcusBorderColorBrush;
		}

		/// <summary>
		/// カーソル連動エリアを右クリックしたとき
		/// </summary>
		/// <param name="sender">呼出し元</param>
		/// <param name="e">イベント引数</param>
		private async void CursorInterlocking_RightTapped(object sender, RoutedEventArgs e)
		{
			using (UctlChSettingSelectItem sip = new UctlChSettingSelectItem(mainVM))
			{
				// Opens a picker over the cursor-interlocking enum, with a localized title and the
				// current index passed in; the setting changes only when the picker returns OK.
				var result = await sip.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("CursorInterlocking_"), typeof(Search.SearchParameters.CursorInterlockingEnum), mainVM.Search.Parameters.CursorInterlockingSelectIndex);
				if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
				{
					// The setting is stored and CursorInterlockingSelectText is refreshed.
					this.mainVM.Search.Parameters.CursorInterlockingSelectIndex = result.SelectIndex;
					this.UpdateCursorInterlockingSelectText();
				}
			}
		}

		/// <summary>
		/// カーソル連動エリアからフォーカスが外れたとき
		/// </summary>
		/// <param name="sender">呼出し元</param>
		/// <param name="e">イベント引数</param>
		private void CursorInterlocking_LostFocus(object sender, RoutedEventArgs e)
		{
			// Detaching here stops dial rotation from changing the setting after focus moves away.
			this.mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(CursorInterlocking_JogdialRotationChanged);
			this.CursorInterlocking.BorderBrush = Constant.UnForcusBorderColorBrush;
		}

		/// <summary>
		/// カーソル連動エリアポインタが入ったとき
		/// </summary>
		/// <param name="sender">呼出し元</param>
		/// <param name="e">イベント引数</param>
		private void CursorInterlocking_PointerEntered(object sender, RoutedEventArgs e)
		{
			// The hover colour does not replace the focus colour. This compares brush references,
			// so it depends on Constant returning the same brush instance.
			if (this.CursorInterlocking.BorderBrush != Constant.ForcusBorderColorBrush)
			{
				this.CursorInterlocking.BorderBrush = Constant.PointerOverBorderColorBrush;
			}
		}

		/// <summary>
		/// カーソル連動エリアポインタが抜けたとき
		/// </summary>
		/// <param name="sender">呼出し元</param>
		/// <param name="e">イベント引数</param>
		private void CursorInterlocking_PointerExited(object sender, RoutedEventArgs e)
		{
			if (this.CursorInterlocking.BorderBrush != Constant.ForcusBorderColorBrush)
			{
				this.CursorInterlocking.BorderBrush = Constant.UnForcusBorderColorBrush;
			}
		}

		/// <summary>
		/// ViewModelのプロパティが変わったとき
		/// </summary>
		/// <param name="sender">呼出し元</param>
		/// <param name="e">イベント引数</param>
		private void MainVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case nameof(MainPageViewModel.GUIDisplayState):
					// Any display state other than Replay closes the dialog.
					if (this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
					{
						//これ以外はすべて閉じる
						this.CloseDialog();
					}
					break;
			}
		}

		/// <summary>
		/// ダイアルのロータリーが回された時
		/// </summary>
		/// <param name="sender">呼出し元</param>
		/// <param name="e">イベント引数</param>
		private async void CursorInterlocking_JogdialRotationChanged(object sender, Omniace.Models.JogdialRotationChangedEventArgs e)
		{
			await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal,
				() =>
				{
					// Adds the dial delta and clamps to 0–2. For example, index 1 with delta +3
					// gives 4, clamped to 2; delta -5 gives -4, clamped to 0.
					int index = this.mainVM.Search.Parameters.CursorInterlockingSelectIndex;
					index += e.Delta;
					if (index < 0)
					{
						index = 0;
					}
					else if (index >= 2)
					{
						index = 2;
					}
					this.mainVM.Search.Parameters.CursorInterlockingSelectIndex = index;
					this.UpdateCursorInterlockingSelectText();
				});
		}

		/// <summary>
		/// コントロールモードが変わったとき
		/// </summary>
		/// <param name="controlMode">コントロールモード</param>
		/// <returns></returns>
		private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
		{
			// CloseDialog changes UI state, so it is dispatched to the UI thread.
			await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal,
				() =>
				{
					this.CloseDialog();
				});
		}
	}
}
