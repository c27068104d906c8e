/*
 * Backs the conversion-value tab of a channel list grid for one slot, as either the replay
 * instance or the monitor instance depending on isSaisei. The constructor does four things in
 * order: it subscribes to the main view model's property changes and its select-all and
 * release-all events, builds the per-channel unit lists, builds one ChannelConvertValue row per
 * channel, and sets the column read-only flags. Each later step reads what the earlier ones set.
 * The grid's LoadedRow and CellValueChanged handlers then style each row by its conversion type
 * through UpdateCell. ConversionSetting change events rebind a row's unit combo box. Rows call
 * back into UpdateView and BatchChange, and Dispose removes the handlers attached here and
 * disposes the rows.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.Modules;
using static Omniace.Modules.ConversionSetting;
using Omniace.UserControls;
using Prism.Windows.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Numerics;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Text;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace Omniace.ViewModels
{
    /// <summary>
    /// View model for one slot's conversion-value grid; it keeps the row objects, the loaded row
    /// cells and the shared column read-only flags in step with the slot's channel settings.
    /// </summary>
    public class UctlSettingChListConvertValueViewModel : ViewModelBase
    {
        /// <summary>
        /// Column positions in the grid; each value indexes UctlDataGridRow.Cells, so the order
        /// must match the grid's column layout, e.g. Unit is 10 and ConvertType is 3.
        /// </summary>
        public enum ColIndex
        {
            BundleCheck = 0,
            Ch,
            Module,
            ConvertType,
            Convert1Before,
            Convert1Arrow,
            Convert1After,
            Convert2Before,
            Convert2Arrow,
            Convert2After,
            Unit,
        }

        private MainPageViewModel ViewModel;
        /// <summary>
        /// Dispatcher of the view's thread; combo box and cell changes are queued on it with
        /// RunAsync.
        /// </summary>
        private CoreDispatcher Dispatcer;
        /// <summary>
        /// Slot array shared with the main page; BatchChange walks all Constant.SlotNum entries of
        /// it, not only SlotNo.
        /// </summary>
        private Slot[] Slots;
        /// <summary>
        /// Index into Slots; a negative value means no slot, and then the build, refresh and
        /// read-only steps all return early and only column headers are shown.
        /// </summary>
        private int SlotNo;
        /// <summary>
        /// Chooses which pair of main-page select and release events this instance hears and which
        /// display state its refresh reacts to: true pairs with Replay, false with every other
        /// state.
        /// </summary>
        private bool IsSaisei;

        /// <summary>
        /// Row objects in the order of the slot's Channels array, so a row index equals the channel
        /// position; for module type 12 it holds one placeholder row with no Channel.
        /// </summary>
        private List<ChannelConvertValue> _Chs;
        /// <summary>
        /// SetProperty raises a change only when a different list is assigned, so rows are rebuilt
        /// by replacing the whole list rather than editing it in place.
        /// </summary>
        public List<ChannelConvertValue> Chs
        {
            get
            {
                return _Chs;
            }
            set
            {
                SetProperty(ref _Chs, value);
            }
        }

        /// <summary>
        /// Set by MakeDataGridData: column headers only when there is no slot, no headers for a
        /// real slot's rows.
        /// </summary>
        private DataGridHeadersVisibility _HeaderVisibility;
        public DataGridHeadersVisibility HeadersVisibility
        {
            get { return _HeaderVisibility; }
            set
            {
                SetProperty(ref _HeaderVisibility, value);
            }
        }

        /// <summary>
        /// Choices for the conversion-type combo box in the order None, Correnction, Points; the
        /// display texts are read from the app resources once, when the instance is created.
        /// </summary>
        public List<ConversionTypeItem> ConvertTypeItems { get; set; } = new List<ConversionTypeItem>
            {
                new ConversionTypeItem(){ ConversionType = ConversionTypeEnum.None, ConversionTypeText = ResourceLoader.GetForViewIndependentUse().GetString("ConversionType_None") },
                new ConversionTypeItem(){ ConversionType = ConversionTypeEnum.Correnction, ConversionTypeText = ResourceLoader.GetForViewIndependentUse().GetString("ConversionType_Correnction") },
                new ConversionTypeItem(){ ConversionType = ConversionTypeEnum.Points, ConversionTypeText = ResourceLoader.GetForViewIndependentUse().GetString("ConversionType_Points") },
            };

        /// <summary>
        /// Per-channel unit lists indexed by channel position, taken from each channel's
        /// ConversionSetting rather than copied here. It stays null when SlotNo is negative or the
        /// module type is not one that InitUnitItems fills.
        /// </summary>
        public List<UnitItem>[]? UnitItemsList { get; set; }

        /// <summary>
        /// Cell collections of loaded rows in load order. The list is cleared when row 0 loads, so
        /// after a full load entry i holds row i; ConversionSetting_PropertyChanged relies on this
        /// to find a channel's unit combo box.
        /// </summary>
        private readonly List<ReadOnlyCollection<UctlDataGridCell>> rowCells = new List<ReadOnlyCollection<UctlDataGridCell>>();

        /// <summary>
        /// Starts read-only; UpdateIsReadOnly unlocks it only for the listed channel types, and
        /// only when the display state is not Record.
        /// </summary>
        private bool _ConvertTypeColIsReadOnly = true;
        public bool ConvertTypeColIsReadOnly
        {
            get { return _ConvertTypeColIsReadOnly; }
            set
            {
                SetProperty(ref _ConvertTypeColIsReadOnly, value);
            }
        }

        /// <summary>
        /// This flag and the after, second-before and unit flags below start false (editable);
        /// MakeDataGridData sets them to true for module types 5 and 12, and UpdateIsReadOnly
        /// rewrites them for the other listed types.
        /// </summary>
        private bool _Convert1BeforeColIsReadOnly;
        public bool Convert1BeforeColIsReadOnly
        {
            get { return _Convert1BeforeColIsReadOnly; }
            set
            {
                SetProperty(ref _Convert1BeforeColIsReadOnly, value);
            }
        }
        private bool _Convert1AfterColIsReadOnly;
        public bool Convert1AfterColIsReadOnly
        {
            get { return _Convert1AfterColIsReadOnly; }
            set
            {
                SetProperty(ref _Convert1AfterColIsReadOnly, value);
            }
        }
        private bool _Convert2BeforeColIsReadOnly;
        public bool Convert2BeforeColIsReadOnly
        {
            get { return _Convert2BeforeColIsReadOnly; }
            set
            {
                SetProperty(ref _Convert2BeforeColIsReadOnly, value);
            }
        }
        private bool _Convert2AfterColIsReadOnly;
        public bool Convert2AfterColIsReadOnly
        {
            get { return _Convert2AfterColIsReadOnly; }
            set
            {
                SetProperty(ref _Convert2AfterColIsReadOnly, value);
            }
        }
        private bool _UnitColIsReadOnly;
        public bool UnitColIsReadOnly
        {
            get { return _UnitColIsReadOnly; }
            set
            {
                SetProperty(ref _UnitColIsReadOnly, value);
            }
        }

        /// <summary>
        /// The handlers are attached first so that later state changes are seen. InitUnitItems must
        /// run before any row loads, because LoadedRow binds each unit combo box to UnitItemsList.
        /// </summary>
        public UctlSettingChListConvertValueViewModel(MainPageViewModel viewModel, CoreDispatcher dispatcher, Slot[] slots, int slotNo, bool isSaisei)
        {
            ViewModel = viewModel;
            Dispatcer = dispatcher;
            Slots = slots;
            SlotNo = slotNo;
            IsSaisei = isSaisei;

            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            // Replay and monitor pages raise separate button events; each instance attaches only
            // to the pair for its own mode, and Dispose detaches the same pair by testing IsSaisei
            // again.
            if (isSaisei)
            {
                viewModel.SettingChListAllChoiceButtonClickEvent_Saisei += ViewModel_SettingChListAllChoiceButtonClickEvent;
                viewModel.SettingChListAllReleaseButtonClickEvent_Saisei += ViewModel_SettingChListAllReleaceButtonClickEvent;
            }
            else
            {
                viewModel.SettingChListAllChoiceButtonClickEvent_Monitor += ViewModel_SettingChListAllChoiceButtonClickEvent;
                viewModel.SettingChListAllReleaseButtonClickEvent_Monitor += ViewModel_SettingChListAllReleaceButtonClickEvent;
            }
            InitUnitItems();
            MakeDataGridData();
            // Runs after MakeDataGridData because it walks Chs, which stays null until the rows
            // are built.
            UpdateIsReadOnly();
        }

        /// <summary>
        /// Must be called before the instance is dropped: the main view model and each channel's
        /// ConversionSetting keep references to this instance's handlers until they are removed
        /// here.
        /// </summary>
        public void Dispose()
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                if (IsSaisei)
                {
                    ViewModel.SettingChListAllChoiceButtonClickEvent_Saisei -= ViewModel_SettingChListAllChoiceButtonClickEvent;
                    ViewModel.SettingChListAllReleaseButtonClickEvent_Saisei -= ViewModel_SettingChListAllReleaceButtonClickEvent;
                }
                else
                {
                    ViewModel.SettingChListAllChoiceButtonClickEvent_Monitor -= ViewModel_SettingChListAllChoiceButtonClickEvent;
                    ViewModel.SettingChListAllReleaseButtonClickEvent_Monitor -= ViewModel_SettingChListAllReleaceButtonClickEvent;
                }
            }

            // Walks every channel of the slot, including those MakeDataGridData never subscribed
            // to (type 12 slots); removing a handler that was never added does nothing in C#.
            if (SlotNo >= 0)
            {
                foreach (var c in Slots[SlotNo].Module.Channels)
                {
                    if (c.ConversionSetting != null)
                    {
                        c.ConversionSetting.PropertyChanged -= ConversionSetting_PropertyChanged;
                    }
                }
            }

            // Each row object is disposed; null entries are skipped.
            if (Chs != null)
            {
                for (int i = 0; i < Chs.Count; i++)
                {
                    Chs[i]?.Dispose();
                }
            }
        }

        /// <summary>
        /// Refreshes rows and read-only flags when the conversion-value tab becomes visible. The
        /// first test lets only the instance matching the current mode act: the replay instance
        /// when GUIDisplayState is Replay, the monitor instance in any other state.
        /// </summary>
        private void ViewModel_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (
                IsSaisei && ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay
                || !IsSaisei && ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay
               )
            {
                // The settings area was shown or hidden; refresh only if it is now visible with
                // the channel list tab and its conversion-value sub-tab both selected.
                if (e.PropertyName == "VisibilitySettingKiroku")
                {
                    if (ViewModel.VisibilitySettingKiroku == Windows.UI.Xaml.Visibility.Visible
                        && ViewModel.KirokuPivotSelectedIndex == Constant.SettingKirokuPivotIndex_ChList
                        && ViewModel.SettingChListPivotSelectedIndex == Constant.SettingChListPivotIndex_ConvertValue)
                    {
                        UpdateView();
                        UpdateIsReadOnly();
                    }

                }
                // The outer tab changed; here the settings area's visibility is not rechecked,
                // only the two tab indexes.
                if (e.PropertyName == "KirokuPivotSelectedIndex")
                {
                    if (ViewModel.KirokuPivotSelectedIndex == Constant.SettingKirokuPivotIndex_ChList
                       && ViewModel.SettingChListPivotSelectedIndex == Constant.SettingChListPivotIndex_ConvertValue)
                    {
                        UpdateView();
                        UpdateIsReadOnly();
                    }
                }
                // The inner tab changed; only the sub-tab index is checked.
                if (e.PropertyName == "SettingChListPivotSelectedIndex")
                {
                    if (ViewModel.SettingChListPivotSelectedIndex == Constant.SettingChListPivotIndex_ConvertValue)
                    {
                        UpdateView();
                        UpdateIsReadOnly();
                    }
                }
            }
        }

        /// <summary>
        /// Rebinds one row's unit combo box when a channel reports a new ConversionUnitList. The
        /// sender's Channel.No is used as the index into Chs, rowCells and UnitItemsList alike, so
        /// all three must be ordered by channel number. Nothing happens before any row has loaded.
        /// The row stays suspended until the awaited UI work has finished.
        /// </summary>
        private async void ConversionSetting_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // 単位リストの更新
            if (e.PropertyName == "ConversionUnitList")
            {
                if (rowCells.Count > 0)
                {
                    // Example: for channel No 3, rowCells[3] is the fourth loaded row, and its
                    // cell 10 (Unit) holds the combo box as its first child.
                    int chIndex = ((ConversionSetting)sender).Channel.No;
                    // 単位リスト更新前に行の更新を止める
                    Chs[chIndex].Suspended = true;

                    // Windows.UI.Xaml.Controls.ComboBoxだけ更新
                    await Dispatcer.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        // ItemsSourceを一旦クリアしてから再設定(IReadonlyListの場合消したHolldingObject側での更新が反映されない)
                        var cmb = ((Windows.UI.Xaml.Controls.ComboBox)rowCells[chIndex][(int)ColIndex.Unit].Children[0]);
                        cmb.ItemsSource = null;
                        // UnitItemsList[chIndex] is the channel's own list, so its new contents
                        // appear once the source is assigned again.
                        cmb.ItemsSource = UnitItemsList[chIndex];
                        // Replacing the source leaves the combo box with no selection, so the
                        // channel's stored unit index is restored last, while the row is still
                        // suspended.
                        cmb.SelectedIndex = ((ConversionSetting)sender).ConversionUnitIndex;
                    });

                    // 行の処理再開
                    Chs[chIndex].Suspended = false;
                }
            }
        }
        /// <summary>
        /// Clears IsBatchChange on every channel of this slot. It acts only while the
        /// conversion-value sub-tab is selected, and does nothing without a slot or for module type
        /// 12.
        /// </summary>
        private void ViewModel_SettingChListAllReleaceButtonClickEvent(object? sender, EventArgs e)
        {
            // ch一覧画面表示中に一括選択解除ボタンを押されたら
            if (ViewModel.SettingChListPivotSelectedIndex == Constant.SettingChListPivotIndex_ConvertValue)
            {
                // -1 is the value used when there is no slot; other negative values are not tested
                // here.
                if (SlotNo == -1)
                {
                    return;
                }

                var slot = Slots[SlotNo];
                if (slot.Module.Type == 12)   // RA10-485-8CAは一括登録不可能
                {
                    return;
                }
                else
                {
                    foreach (var ch in slot.Module.Channels)
                    {
                        ch.IsBatchChange = false;
                    }
                }
            }
        }

        /// <summary>
        /// Marks every channel of this slot for batch changes, under the same tab, slot and
        /// module-type conditions as the release handler.
        /// </summary>
        private void ViewModel_SettingChListAllChoiceButtonClickEvent(object? sender, EventArgs e)
        {
            // ch一覧画面表示中に一括選択ボタンを押されたら
            if (ViewModel.SettingChListPivotSelectedIndex == Constant.SettingChListPivotIndex_ConvertValue)
            {
                if (SlotNo == -1)
                {
                    return;
                }

                var slot = Slots[SlotNo];
                if (slot.Module.Type == 12)   // RA10-485-8CAは一括登録不可能
                {
                    return;
                }
                else
                {
                    foreach (var ch in slot.Module.Channels)
                    {
                        ch.IsBatchChange = true;

                        // For channel type 5 the eight sub-channel batch flags are set as well.
                        // The cast requires every type 5 channel to be a ModuleRA30_105Channel;
                        // any other class would throw InvalidCastException.
                        if (ch.Type == 5)   //RAシリーズ
                        {
                            ((ModuleRA30_105Channel)ch).ChannelCh1IsBatchChange = true;
                            ((ModuleRA30_105Channel)ch).ChannelCh2IsBatchChange = true;
                            ((ModuleRA30_105Channel)ch).ChannelCh3IsBatchChange = true;
                            ((ModuleRA30_105Channel)ch).ChannelCh4IsBatchChange = true;
                            ((ModuleRA30_105Channel)ch).ChannelCh5IsBatchChange = true;
                            ((ModuleRA30_105Channel)ch).ChannelCh6IsBatchChange = true;
                            ((ModuleRA30_105Channel)ch).ChannelCh7IsBatchChange = true;
                            ((ModuleRA30_105Channel)ch).ChannelCh8IsBatchChange = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records each loaded row's cells and sets up its look. Row index 0 starts a fresh list,
        /// so a reload of the grid replaces the old cells instead of appending to them. Module
        /// types 5 and 12 get their editable cells emptied and greyed; every other type has the row
        /// styled by its conversion type and its unit combo box bound.
        /// </summary>
        public async void DataGridConvertValue_LoadedRow(object? sender, UctlDataGridRowEventArgs e)
        {
            if(e.Row.Cells[0].RowIndex == 0)
            {
                rowCells.Clear();
            }
            rowCells.Add(e.Row.Cells);

            // Reads the slot's module type, so SlotNo must be a valid index whenever rows load.
            switch (Slots[SlotNo].Module.Type)
            {
                case 5: // RAシリーズはLoadedRowで対応できていないので
                    {
                        // Keeps the BundleCheck, Ch and Module cells; every other cell loses its
                        // controls and gets the disabled background. Example: an 11-column row
                        // keeps cells 0 to 2 and empties cells 3 to 10.
                        for (int col = 0; col < e.Row.Cells.Count; col++)
                        {
                            if (col == (int)ColIndex.BundleCheck
                                || col == (int)ColIndex.Ch
                                || col == (int)ColIndex.Module
                               )
                            {
                                // 無処理
                            }
                            else
                            {
                                e.Row.Cells[col].Children.Clear();
                                e.Row.Cells[col].Background = Constant.DataGridDisableCelColor;
                            }
                        }
                    }
                    break;
                case 12:    // RA10-485-8CAはLoadedRowで対応できていないので
                    {
                        // Like type 5, except BundleCheck is emptied too, because batch selection
                        // does not apply to this type; only cells 1 and 2 remain.
                        for (int col = 0; col < e.Row.Cells.Count; col++)
                        {
                            if (col == (int)ColIndex.Ch
                                || col == (int)ColIndex.Module
                               )
                            {
                                // 無処理
                            }
                            else
                            {
                                e.Row.Cells[col].Children.Clear();
                                e.Row.Cells[col].Background = Constant.DataGridDisableCelColor;
                            }
                        }
                    }
                    break;
                default:
                    {
                        // The ConvertType cell may hold other elements; the first ComboBox found
                        // decides the styling.
                        var comboBox = e.Row.Cells[(int)UctlSettingChListConvertValueViewModel.ColIndex.ConvertType].Children;
                        foreach (var item in comboBox)
                        {
                            // 機能変換のcomboBoxまで処理をスキップ
                            if (item is not ComboBox)
                            {
                                continue;
                            }

                            // None is used when the combo box has no selection yet, which greys
                            // and locks the row.
                            ConversionTypeEnum itemType = ConversionTypeEnum.None;
                            if (((ComboBox)item).SelectedItem != null)
                            {
                                itemType = ((ConversionTypeItem)((ComboBox)item).SelectedItem).ConversionType;
                            }
                            // Awaited so the styling callback has run on the dispatcher before the
                            // unit combo box is bound below; the loop stops after the first
                            // ComboBox.
                            await UpdateCell(e.Row, itemType);
                            break;
                        }

                        // 単位リストのソースを設定
                        var unitComboBox = e.Row.Cells[(int)ColIndex.Unit].Children;
                        // The row index selects both the unit list and the row's stored unit, so
                        // Chs and UnitItemsList must share the row order; the stored Unit is the
                        // index into that list.
                        foreach (var item in unitComboBox)
                        {
                            if (item is ComboBox)
                            {
                                ((ComboBox)item).ItemsSource = UnitItemsList[e.Row.Cells[0].RowIndex];
                                // The row's unit choice (an index into its unit list).
                                ((ComboBox)item).SelectedIndex = Chs[e.Row.Cells[0].RowIndex].Unit;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles edits in two columns. A conversion-type change restyles that row at once; a unit
        /// change is written into the row object. Edits in other columns are ignored here.
        /// </summary>
        public async void DataGridConvertValue_CellValueChanged(object? sender, UctlDataGridCellEventArgs e)
        {
            // Rows can be null before the grid has built them; the edit is then ignored.
            if (((UctlDataGrid)sender).Rows != null)
            {
                if (e.Cell.ColumnIndex == (int)ColIndex.ConvertType)
                {
                    // The editing element of the ConvertType column is its combo box, and the
                    // selected ConversionTypeItem carries the new type.
                    await UpdateCell(((UctlDataGrid)sender).Rows[e.Cell.RowIndex], ((ConversionTypeItem)((ComboBox)e.EditingElement).SelectedItem).ConversionType);
                }
                // A unit choice goes to the row (ChannelConvertValue.Unit → UnitChanged); showing the row's own choice
                // in LoadedRow gives the same index and changes nothing.
                else if (e.Cell.ColumnIndex == (int)ColIndex.Unit && Chs[e.Cell.RowIndex].Unit != ((ComboBox)e.EditingElement).SelectedIndex)
                {
                    // SelectedIndex is -1 when the combo box has nothing selected, and that value
                    // would be stored as it is.
                    Chs[e.Cell.RowIndex].Unit = ((ComboBox)e.EditingElement).SelectedIndex;
                }
            }
        }
        /// <summary>
        /// Restyles one row's conversion cells for a conversion type, on the dispatcher because it
        /// changes UI elements. None greys and locks the four value cells and the unit cell, blanks
        /// the arrows and hides the unit combo box. Correnction keeps the before cells locked as
        /// labels and unlocks the after cells and the unit. Points unlocks all four value cells and
        /// the unit. Any other enum value leaves the row unchanged.
        /// </summary>
        private async Task UpdateCell(UctlDataGridRow row, ConversionTypeEnum conversionType)
        {

            await Dispatcer.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                switch (conversionType)
                {
                    case ConversionTypeEnum.None:
                        {
                            row.Cells[(int)ColIndex.Convert1Before].Background = Constant.DataGridDisableCelColor;
                            row.Cells[(int)ColIndex.Convert1After].Background = Constant.DataGridDisableCelColor;
                            row.Cells[(int)ColIndex.Convert2Before].Background = Constant.DataGridDisableCelColor;
                            row.Cells[(int)ColIndex.Convert2After].Background = Constant.DataGridDisableCelColor;
                            row.Cells[(int)ColIndex.Convert1Arrow].Background = Constant.DataGridDisableCelColor;
                            row.Cells[(int)ColIndex.Convert2Arrow].Background = Constant.DataGridDisableCelColor;
                            row.Cells[(int)ColIndex.Unit].Background = Constant.DataGridDisableCelColor;
                            row.Cells[(int)ColIndex.Convert1Before].IsHitTestVisible = false;
                            row.Cells[(int)ColIndex.Convert1After].IsHitTestVisible = false;
                            row.Cells[(int)ColIndex.Convert2Before].IsHitTestVisible = false;
                            row.Cells[(int)ColIndex.Convert2After].IsHitTestVisible = false;
                            row.Cells[(int)ColIndex.Unit].IsHitTestVisible = false;

                            // Refills the before boxes from the row object. For None, UpdateView
                            // and MakeDataGridData set these to empty strings, so the boxes show
                            // nothing.
                            foreach (var item in row.Cells[(int)ColIndex.Convert1Before].Children)
                            {
                                if (item is UctlInputValueBox)
                                {
                                    ((UctlInputValueBox)item)._InputValueText = Chs[row.Cells[0].RowIndex].Convert1Before;
                                }
                            }
                            foreach (var item in row.Cells[(int)ColIndex.Convert2Before].Children)
                            {
                                if (item is UctlInputValueBox)
                                {
                                    ((UctlInputValueBox)item)._InputValueText = Chs[row.Cells[0].RowIndex].Convert2Before;
                                }
                            }
                            foreach (var item in row.Cells[(int)ColIndex.Convert1Arrow].Children)
                            {
                                if (item is TextBlock)
                                {
                                    ((TextBlock)item).Text = "";
                                }
                            }
                            foreach (var item in row.Cells[(int)ColIndex.Convert2Arrow].Children)
                            {
                                if (item is TextBlock)
                                {
                                    ((TextBlock)item).Text = "";
                                }
                            }
                            foreach (var item in row.Cells[(int)ColIndex.Unit].Children)
                            {
                                if (item is ComboBox)
                                {
                                    ((ComboBox)item).Visibility = Windows.UI.Xaml.Visibility.Collapsed;
                                }
                            }
                        }
                        break;
                    case ConversionTypeEnum.Correnction:
                        {
                            // FromArgb(0, 0, 0, 0) is a fully transparent brush, so the cell shows
                            // what lies behind it instead of the disabled color.
                            row.Cells[(int)ColIndex.Convert1Before].Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                            row.Cells[(int)ColIndex.Convert1After].Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                            row.Cells[(int)ColIndex.Convert2Before].Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                            row.Cells[(int)ColIndex.Convert2After].Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                            row.Cells[(int)ColIndex.Convert1Arrow].Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                            row.Cells[(int)ColIndex.Convert2Arrow].Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                            row.Cells[(int)ColIndex.Unit].Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                            row.Cells[(int)ColIndex.Convert1Before].IsHitTestVisible = false;
                            row.Cells[(int)ColIndex.Convert1After].IsHitTestVisible = true;
                            row.Cells[(int)ColIndex.Convert2Before].IsHitTestVisible = false;
                            row.Cells[(int)ColIndex.Convert2After].IsHitTestVisible = true;
                            row.Cells[(int)ColIndex.Unit].IsHitTestVisible = true;

                            // In Correnction the before cells hold the localized Gain and Offset
                            // labels set when the rows were filled, drawn in light blue rather
                            // than the white used for Points.
                            foreach (var item in row.Cells[(int)ColIndex.Convert1Before].Children)
                            {
                                if (item is UctlInputValueBox)
                                {
                                    ((UctlInputValueBox)item)._InputValueText = Chs[row.Cells[0].RowIndex].Convert1Before;
                                }
                                if (item is UctlInputValueBox)
                                {
                                    ((UctlInputValueBox)item).Foreground = new SolidColorBrush(Color.FromArgb(255, 153, 226, 255));
                                }
                            }
                            foreach (var item in row.Cells[(int)ColIndex.Convert2Before].Children)
                            {
                                if (item is UctlInputValueBox)
                                {
                                    ((UctlInputValueBox)item)._InputValueText = Chs[row.Cells[0].RowIndex].Convert2Before;
                                }
                                if (item is UctlInputValueBox)
                                {
                                    ((UctlInputValueBox)item).Foreground = new SolidColorBrush(Color.FromArgb(255, 153, 226, 255));
                                }
                            }
                            foreach (var item in row.Cells[(int)ColIndex.Convert1Arrow].Children)
                            {
                                if (item is TextBlock)
                                {
                                    ((TextBlock)item).Text = "➜";
                                }
                            }
                            foreach (var item in row.Cells[(int)ColIndex.Convert2Arrow].Children)
                            {
                                if (item is TextBlock)
                                {
                                    ((TextBlock)item).Text = "➜";
                                }
                            }
                            foreach (var item in row.Cells[(int)ColIndex.Unit].Children)
                            {
                                if (item is ComboBox)
                                {
                                    ((ComboBox)item).Visibility = Windows.UI.Xaml.Visibility.Visible;
                                }
                            }
                        }
                        break;
                    case ConversionTypeEnum.Points:
                        {
                            // Transparent backgrounds as in Correnction; only the hit-test flags
                            // of the before cells differ between the two types.
                            row.Cells[(int)ColIndex.Convert1Before].Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                            row.Cells[(int)ColIndex.Convert1After].Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                            row.Cells[(int)ColIndex.Convert2Before].Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                            row.Cells[(int)ColIndex.Convert2After].Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                            row.Cells[(int)ColIndex.Convert1Arrow].Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                            row.Cells[(int)ColIndex.Convert2Arrow].Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                            row.Cells[(int)ColIndex.Unit].Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                            row.Cells[(int)ColIndex.Convert1Before].IsHitTestVisible = true;
                            row.Cells[(int)ColIndex.Convert1After].IsHitTestVisible = true;
                            row.Cells[(int)ColIndex.Convert2Before].IsHitTestVisible = true;
                            row.Cells[(int)ColIndex.Convert2After].IsHitTestVisible = true;
                            row.Cells[(int)ColIndex.Unit].IsHitTestVisible = true;

                            // Points does not rewrite the before text; the boxes keep what they
                            // already show and only switch back to white, undoing the Correnction
                            // colour.
                            foreach (var item in row.Cells[(int)ColIndex.Convert1Before].Children)
                            {
                                if (item is UctlInputValueBox)
                                {
                                    ((UctlInputValueBox)item).Foreground = new SolidColorBrush(Colors.White);
                                }
                            }
                            foreach (var item in row.Cells[(int)ColIndex.Convert2Before].Children)
                            {
                                if (item is UctlInputValueBox)
                                {
                                    ((UctlInputValueBox)item).Foreground = new SolidColorBrush(Colors.White);
                                }
                            }
                            foreach (var item in row.Cells[(int)ColIndex.Convert1Arrow].Children)
                            {
                                if (item is TextBlock)
                                {
                                    ((TextBlock)item).Text = "➜";
                                }
                            }
                            foreach (var item in row.Cells[(int)ColIndex.Convert2Arrow].Children)
                            {
                                if (item is TextBlock)
                                {
                                    ((TextBlock)item).Text = "➜";
                                }
                            }
                            foreach (var item in row.Cells[(int)ColIndex.Unit].Children)
                            {
                                if (item is ComboBox)
                                {
                                    ((ComboBox)item).Visibility = Windows.UI.Xaml.Visibility.Visible;
                                }
                            }
                        }
                        break;
                }
            });
        }

        /// <summary>
        /// Copies each channel's current conversion settings into its row object, with the row
        /// suspended while the fields are written. The fields depend on the type. For Correnction,
        /// the before cells get the Gain and Offset labels and the after cells the gain and offset
        /// values. For Points, they get the two point pairs. For None, all four are blank and Unit
        /// is 0. Example: BeforeValue1 4, ConversionValue1 0, BeforeValue2 20 and ConversionValue2
        /// 100 give "4", "0", "20", "100".
        /// </summary>
        private void UpdateView()
        {
            if (SlotNo < 0)
            {
                return;
            }

            for (int chIndex = 0; chIndex < Chs.Count; chIndex++)
            {
                var ch = Chs[chIndex];

                // RA10-485-8CAの場合は機能変換項目をViewに反映しない
                if (Slots[SlotNo].Module.Type != 12)
                {
                    ch.Suspended = true;
                    // The select and release buttons write only the channel's flag; this copies it
                    // into the row so the check box follows.
                    ch.IsBatchChange = ch.Channel.IsBatchChange;

                    // Channels without a ConversionSetting keep their earlier row values, and only
                    // the batch flag is refreshed.
                    if (ch.Channel.ConversionSetting != null)
                    {
                        ch.ConversionType = ch.Channel.ConversionSetting.ConversionType;
                        // The same field mapping as in MakeDataGridData; the two switches must be
                        // kept in step.
                        switch (ch.Channel.ConversionSetting.ConversionType)
                        {
                            case ConversionTypeEnum.None:
                                {
                                    ch.Convert1Before = string.Empty;
                                    ch.Convert1After = string.Empty;
                                    ch.Convert2Before = string.Empty;
                                    ch.Convert2After = string.Empty;
                                    ch.Unit = 0;
                                }
                                break;
                            case ConversionTypeEnum.Correnction:
                                {
                                    ch.Convert1Before = ResourceLoader.GetForViewIndependentUse().GetString("Gain");
                                    ch.Convert1After = ch.Channel.ConversionSetting.ConversionGain.ToString();
                                    ch.Convert2Before = ResourceLoader.GetForViewIndependentUse().GetString("Offset");
                                    ch.Convert2After = ch.Channel.ConversionSetting.ConversionOffset.ToString();
                                    ch.Unit = ch.Channel.ConversionSetting.ConversionUnitIndex;
                                }
                                break;
                            case ConversionTypeEnum.Points:
                                {
                                    ch.Convert1Before = ch.Channel.ConversionSetting.BeforeValue1.ToString();
                                    ch.Convert1After = ch.Channel.ConversionSetting.ConversionValue1.ToString();
                                    ch.Convert2Before = ch.Channel.ConversionSetting.BeforeValue2.ToString();
                                    ch.Convert2After = ch.Channel.ConversionSetting.ConversionValue2.ToString();
                                    ch.Unit = ch.Channel.ConversionSetting.ConversionUnitIndex;
                                }
                                break;
                        }
                    }
                    // Released even when the channel had no conversion setting, so no row stays
                    // suspended.
                    ch.Suspended = false;
                }
            }
        }
        /// <summary>
        /// Sets the column read-only flags from each row's channel type. The flags are single
        /// properties shared by the whole grid, so each channel overwrites what the previous one
        /// set, and the last channel with a listed type decides. Unlisted types change nothing.
        /// </summary>
        private void UpdateIsReadOnly()
        {
            if (SlotNo < 0)
            {
                return;
            }

            foreach (var item in Chs)
            {
                // The type 12 placeholder row has no Channel and is skipped, so for such a slot
                // the flags keep the values from MakeDataGridData.
                if (item.Channel != null)
                {
                    switch (item.Channel.Type)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 13:
                            {
                                // True only in the Record display state; e.g. in Replay all six
                                // flags become false and the columns are editable.
                                bool isSaiyo = ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record;
                                ConvertTypeColIsReadOnly = isSaiyo;
                                Convert1BeforeColIsReadOnly = isSaiyo;
                                Convert2BeforeColIsReadOnly = isSaiyo;
                                Convert1AfterColIsReadOnly = isSaiyo;
                                Convert2AfterColIsReadOnly = isSaiyo;
                                UnitColIsReadOnly = isSaiyo;
                            }
                            break;
                        // For types 5 and 12 only the type column is forced read-only; the value
                        // and unit flags keep what MakeDataGridData set.
                        case 5: //RAシリーズ
                        case 12:    // RA10-485-8CAは一括登録不可能
                            {
                                ConvertTypeColIsReadOnly = true;
                            }
                            break;
                    }
                }
            }

        }

        /// <summary>
        /// Builds the row list for the slot. Without a slot, it only shows column headers and
        /// leaves Chs unset. Each row is suspended while its fields are filled and released
        /// afterwards, and Chs is assigned once at the end, so the grid binds to a complete list.
        /// </summary>
        private void MakeDataGridData()
        {
            if (SlotNo < 0)
            {
                HeadersVisibility = DataGridHeadersVisibility.Column;
                return;
            }
            HeadersVisibility = DataGridHeadersVisibility.None;

            var moduleType = Slots[SlotNo].Module.Type;
            // Types 5 and 12 get every value and unit column locked at the start; UpdateIsReadOnly
            // later changes only the type column for them.
            if (moduleType == 5 || moduleType == 12)
            {
                Convert1BeforeColIsReadOnly = true;
                Convert1AfterColIsReadOnly = true;
                Convert2BeforeColIsReadOnly = true;
                Convert2AfterColIsReadOnly = true;
                _UnitColIsReadOnly = true;
            }

            var items = new List<ChannelConvertValue>();

            // RA10-485-8CAの場合は模擬CHを作る
            if (Slots[SlotNo].Module.Type == 12)
            {
                var ch = new ChannelConvertValue();
                ch.Suspended = true;
                ch.ModuleName = Slots[SlotNo].Module.Name;
                // SlotNo is zero-based and the displayed slot number adds 1, e.g. SlotNo 3 shows
                // as "4".
                ch.SlotNoForView = (SlotNo + 1).ToString();
                ch.ChNoForView = "1";   // 表示用のチャンネル番号
                ch.ChNumberText = Channel.MakeChNumberText(ch.SlotNoForView, ch.ChNoForView);    // chの装着位置を表示する文字列 (例4-3)
                ch.SlotIndex = SlotNo;
                ch.ChIndex = 0;
                ch.Suspended = false;

                items.Add(ch);
            }
            else
            {
                foreach (var chItem in Slots[SlotNo].Module.Channels)
                {
                    var ch = new ChannelConvertValue();
                    // The row calls back into UpdateView and BatchChange; through these delegates
                    // an edit in one row can refresh every row and spread to other channels.
                    ch.UpdateView = UpdateView;
                    ch.BatchChenge = BatchChange;
                    ch.Suspended = true;
                    ch.Channel = chItem;
                    ch.ModuleName = Slots[SlotNo].Module.Name;
                    ch.SlotNoForView = (SlotNo + 1).ToString();
                    ch.ChNoForView = chItem.ChNoForView;   // 表示用のチャンネル番号
                    ch.ChNumberText = Channel.MakeChNumberText(ch.SlotNoForView, ch.ChNoForView);    // chの装着位置を表示する文字列 (例4-3)
                    ch.SlotIndex = SlotNo;
                    // ChIndex is the channel's No, the same index
                    // ConversionSetting_PropertyChanged uses to find the row.
                    ch.ChIndex = chItem.No;
                    ch.IsBatchChange = chItem.IsBatchChange;

                    if (chItem.ConversionSetting != null)
                    {
                        // Attached here and removed in Dispose; channels with no ConversionSetting
                        // get no handler and keep the row's default values.
                        chItem.ConversionSetting.PropertyChanged += ConversionSetting_PropertyChanged;

                        ch.ConversionType = chItem.ConversionSetting.ConversionType;
                        switch (chItem.ConversionSetting.ConversionType)
                        {
                            case ConversionTypeEnum.None:
                                {
                                    ch.Convert1Before = string.Empty;
                                    ch.Convert1After = string.Empty;
                                    ch.Convert2Before = string.Empty;
                                    ch.Convert2After = string.Empty;
                                    ch.Unit = 0;
                                }
                                break;
                            case ConversionTypeEnum.Correnction:
                                {
                                    ch.Convert1Before = ResourceLoader.GetForViewIndependentUse().GetString("Gain");
                                    ch.Convert1After = chItem.ConversionSetting.ConversionGain.ToString();
                                    ch.Convert2Before = ResourceLoader.GetForViewIndependentUse().GetString("Offset");
                                    ch.Convert2After = chItem.ConversionSetting.ConversionOffset.ToString();
                                    ch.Unit = chItem.ConversionSetting.ConversionUnitIndex;
                                }
                                break;
                            case ConversionTypeEnum.Points:
                                {
                                    ch.Convert1Before = chItem.ConversionSetting.BeforeValue1.ToString();
                                    ch.Convert1After = chItem.ConversionSetting.ConversionValue1.ToString();
                                    ch.Convert2Before = chItem.ConversionSetting.BeforeValue2.ToString();
                                    ch.Convert2After = chItem.ConversionSetting.ConversionValue2.ToString();
                                    ch.Unit = chItem.ConversionSetting.ConversionUnitIndex;
                                }
                                break;
                        }
                    }

                    ch.Suspended = false;

                    items.Add(ch);
                }
            }
            // Assigned once, after all rows are ready; SetProperty then raises the change so the
            // grid binds to the new list.
            Chs = items;
        }

        /// <summary>
        /// Fills UnitItemsList with one entry per channel for the listed module types; types 5, 10,
        /// 11, 12 and unlisted types leave it as it was. Each channel's ConversionSetting is read
        /// without a null check, so every channel of these types must have one.
        /// </summary>
        private void InitUnitItems()
        {
            if (SlotNo < 0)
            {
                return;
            }

            switch (Slots[SlotNo].Module.Type)
            {
                case 1:     // 絶縁変換器
                case 2:     // スパン調整(可変シャント調整)用ユニット
                case 3:     // スパン調整(外部レシーバ調整)用ユニット
                case 4:     // 汎用信号変換ユニット
                case 6:     // 疑似信号変換器
                case 7:     // 絶対温度変換ユニット
                case 8:     // 奇接点感知出力ユニット
                case 9:     // 熱電対温度変換ユニット
                case 13:    // RA20シリーズ
                case 240:   // ROSEMOUNT 3144P
                case 241:   // ROSEMOUNT 3051Flow
                case 242:   // RA30/105シリーズ
                case 243:   // FUJI FLX4000-FL
                    {
                        // Sized by Module.ChannelNum, so Channels must hold at least that many
                        // entries; a new array is made on every call.
                        UnitItemsList = new List<UnitItem>[Slots[SlotNo].Module.ChannelNum];
                        // chが増えるので都度
                        for (int chIndex = 0; chIndex < Slots[SlotNo].Module.ChannelNum; chIndex++)
                        {
                            UnitItemsList[chIndex] = Slots[SlotNo].Module.Channels[chIndex].ConversionSetting.ConversionUnitList;
                        }
                    }
                    break;
                case 5:  // 流量演算ユニット
                case 10: // 演算ユニット
                case 11: // 表面温度校正ユニットタイプA-K
                case 12: // RA10-485-8CAは一括登録不可能
                    break;
            }

        }
        private void UpdateUnitItems()
        {

        }

        /// <summary>
        /// Applies one edited value to every channel in every slot whose IsBatchChange flag is set,
        /// skipping type 12 slots and channels without a ConversionSetting. target names the edited
        /// column and decides which setting receives value. value must be a boxed
        /// ConversionTypeEnum for ConvertType, an int for Unit and a float otherwise; any other
        /// boxed type throws InvalidCastException.
        /// </summary>
        private void BatchChange(ConversionTypeEnum baseType, ColIndex target, object value)
        {
            // Loops Constant.SlotNum slots, so Slots must have at least that many entries.
            for (int s = 0; s < Constant.SlotNum; s++)
            {
                // RA10-485-8CAは一括登録なし
                if (Slots[s].Module.Type != 12)
                {
                    for (int c = 0; c < Slots[s].Module.Channels.Length; c++)
                    {
                        Channel ch = Slots[s].Module.Channels[c];

                        if (ch.IsBatchChange)
                        {
                            if (ch.ConversionSetting != null)
                            {
                                switch (target)
                                {
                                    // A type change reaches every marked channel, whatever its
                                    // current type, and refreshes both its scale and offset and
                                    // its unit text.
                                    case ColIndex.ConvertType:
                                        {
                                            ch.ConversionSetting.ConversionType = (ConversionTypeEnum)value;
                                            ch.UpdateConversionScaleOffset();
                                            ch.UpdateUnitText();
                                        }
                                        break;
                                    case ColIndex.Convert1Before:
                                        {
                                            // Before values exist only for Points, since
                                            // Correnction before cells are labels; unlike the
                                            // after columns, baseType is not checked here.
                                            if (ch.ConversionSetting.ConversionType == ConversionTypeEnum.Points)
                                            {
                                                ch.ConversionSetting.BeforeValue1 = (float)value;
                                                ch.UpdateConversionScaleOffset();
                                            }
                                        }
                                        break;
                                    case ColIndex.Convert1After:
                                        {
                                            // After values go only to channels whose type equals
                                            // baseType, because the same column means gain or
                                            // offset in Correnction and a point value in Points.
                                            // Example: Convert1After 2.5 with baseType Correnction
                                            // sets ConversionGain to 2.5 on marked Correnction
                                            // channels and leaves marked Points channels alone.
                                            if (ch.ConversionSetting.ConversionType == baseType)
                                            {
                                                switch (ch.ConversionSetting.ConversionType)
                                                {
                                                    case ConversionTypeEnum.Correnction:
                                                        {
                                                            ch.ConversionSetting.ConversionGain = (float)value;
                                                            ch.UpdateConversionScaleOffset();
                                                        }
                                                        break;
                                                    case ConversionTypeEnum.Points:
                                                        {
                                                            ch.ConversionSetting.ConversionValue1 = (float)value;
                                                            ch.UpdateConversionScaleOffset();
                                                        }
                                                        break;
                                                }
                                            }
                                        }
                                        break;
                                    case ColIndex.Convert2Before:
                                        {
                                            if (ch.ConversionSetting.ConversionType == ConversionTypeEnum.Points)
                                            {
                                                ch.ConversionSetting.BeforeValue2 = (float)value;
                                                ch.UpdateConversionScaleOffset();
                                            }
                                        }
                                        break;
                                    case ColIndex.Convert2After:
                                        {
                                            // Same rule as Convert1After: Correnction channels
                                            // take the value as their offset, Points channels as
                                            // their second converted value.
                                            if (ch.ConversionSetting.ConversionType == baseType)
                                            {
                                                switch (ch.ConversionSetting.ConversionType)
                                                {
                                                    case ConversionTypeEnum.Correnction:
                                                        {
                                                            ch.ConversionSetting.ConversionOffset = (float)value;
                                                            ch.UpdateConversionScaleOffset();
                                                        }
                                                        break;
                                                    case ConversionTypeEnum.Points:
                                                        {
                                                            ch.ConversionSetting.ConversionValue2 = (float)value;
                                                            ch.UpdateConversionScaleOffset();
                                                        }
                                                        break;
                                                }
                                            }
                                        }
                                        break;
                                    case ColIndex.Unit:
                                        {
                                            // The unit index goes to every marked channel
                                            // regardless of its conversion type, None included,
                                            // and each channel's unit text is refreshed.
                                            ch.ConversionSetting.ConversionUnitIndex = (int)value;
                                            ch.UpdateUnitText();
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
