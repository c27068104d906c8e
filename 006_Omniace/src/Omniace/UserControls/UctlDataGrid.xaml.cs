/*
 * Builds a list grid by hand. Whenever Columns, ItemsSource, the items' own collection,
 * HeadersVisibility or HasRowHeight changes, Refresh discards every row and rebuilds them. It
 * makes a header Grid, then one Grid per item whose cells come from CreateCell according to the
 * column's class. Cells take the item as DataContext and bind IsEnabled to their column. User
 * edits come back through CellValueChanged and taps through SelectedCellChanged. A page bar driven
 * by PageNo, ItemTotalCount and MovePageIsEnabled lets the owner page through data that it loads
 * itself.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;

namespace Omniace.UserControls
{
    /// <summary>
    /// What the grid asks of each of its columns (the column classes are in UctlDataGrid.xaml.Helper.cs).
    /// </summary>
    public interface IUctlDataGridColumn
    {
        /// <summary>
        /// Refresh rewrites this to the column's position in Columns before every rebuild, and
        /// SetAllChecked uses it to map a cell back to its column.
        /// </summary>
        int ColumnIndex { get; set; }
        /// <summary>
        /// Each control cell binds its own IsEnabled to this property with the column as source, so
        /// later changes reach rows already built only if the column reports them.
        /// </summary>
        bool IsEnabled { get; set; }
    }

    /// <summary>
    /// A list grid: one row of cells per item of ItemsSource, one cell per column, with the item as DataContext.
    /// An editable cell holds the column's control at Children[0] (the row handlers cast it), then a Border; a text
    /// cell holds a Border, then its TextBlock at Children[1] (where the lists restyle it). LoadedRow hands each
    /// row to its users, who fill and restyle the cells, and edits raise CellValueChanged.
    /// </summary>
    public sealed partial class UctlDataGrid : UserControl
    {
        /// <summary>
        /// Raised synchronously once per row inside Refresh, just after the row is appended to
        /// Rows, so a handler sees Rows ending with that row.
        /// </summary>
        public delegate void LoadedDataGridRowHandler(object sender, UctlDataGridRowEventArgs e);
        /// <summary>
        /// Returns a Task because Refresh awaits it once all rows are built.
        /// </summary>
        public delegate Task DataGridAfterLoadedHandler(object sender, UctlDataGridAfterLoadedEventArgs e);

        public event LoadedDataGridRowHandler LoadedRow;
        public event DataGridAfterLoadedHandler AfterLoaded;
        /// <summary>
        /// Raised by combo selection changes, value box edits made from the UI, check box clicks
        /// and text box focus loss; read-only text cells never raise it.
        /// </summary>
        public event EventHandler<UctlDataGridCellEventArgs> CellValueChanged;
        /// <summary>
        /// Raised by a tap anywhere on a cell, read-only text cells included, with the cell's
        /// content element.
        /// </summary>
        public event EventHandler<UctlDataGridCellEventArgs> SelectedCellChanged;

        /// <summary>
        /// Any add, remove or move triggers a full Refresh, so adding n columns one at a time
        /// rebuilds the grid n times.
        /// </summary>
        public ObservableCollection<IUctlDataGridColumn> Columns { get; } = new ObservableCollection<IUctlDataGridColumn>();
        /// <summary>
        /// Refresh clears and refills this list, so a row kept across a refresh refers to cells
        /// that are no longer shown.
        /// </summary>
        public List<UctlDataGridRow> Rows { get; } = new List<UctlDataGridRow>();
        public int RowCount => Rows.Count;

        /// <summary>
        /// The callback moves the CollectionChanged subscription from the old list to the new one
        /// and rebuilds. An enumerable without change notification renders once and does not follow
        /// later changes.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(object), typeof(UctlDataGrid),
            new PropertyMetadata(null, (d, e) => ((UctlDataGrid)d).OnItemsSourceChanged(e.OldValue, e.NewValue)));
        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }

        /// <summary>
        /// The default shows the header row and None hides it; a change rebuilds the rows.
        /// </summary>
        public static readonly DependencyProperty HeadersVisibilityProperty = DependencyProperty.Register(nameof(HeadersVisibility), typeof(DataGridHeadersVisibility), typeof(UctlDataGrid),
            new PropertyMetadata(DataGridHeadersVisibility.Column, (d, e) => ((UctlDataGrid)d).Refresh()));
        public DataGridHeadersVisibility HeadersVisibility { get => (DataGridHeadersVisibility)GetValue(HeadersVisibilityProperty); set => SetValue(HeadersVisibilityProperty, value); }

        /// <summary>
        /// There is no change callback, so toggling this takes effect only at the next Refresh.
        /// </summary>
        public static readonly DependencyProperty ShowHeadersProperty = DependencyProperty.Register(nameof(ShowHeaders), typeof(bool), typeof(UctlDataGrid), new PropertyMetadata(true));
        public bool ShowHeaders { get => (bool)GetValue(ShowHeadersProperty); set => SetValue(ShowHeadersProperty, value); }

        /// <summary>
        /// NaN leaves the header height to layout; like ShowHeaders, it is read only during
        /// Refresh.
        /// </summary>
        public static readonly DependencyProperty GridHeaderHeightProperty = DependencyProperty.Register(nameof(GridHeaderHeight), typeof(double), typeof(UctlDataGrid), new PropertyMetadata(double.NaN));
        public double GridHeaderHeight { get => (double)GetValue(GridHeaderHeightProperty); set => SetValue(GridHeaderHeightProperty, value); }

        /// <summary>
        /// NaN leaves each row's height to its content; a change rebuilds all rows.
        /// </summary>
        public static readonly DependencyProperty HasRowHeightProperty = DependencyProperty.Register(nameof(HasRowHeight), typeof(double), typeof(UctlDataGrid),
            new PropertyMetadata(double.NaN, (d, e) => ((UctlDataGrid)d).Refresh()));
        public double HasRowHeight { get => (double)GetValue(HasRowHeightProperty); set => SetValue(HasRowHeightProperty, value); }

        /// <summary>
        /// Pushed straight into scrollViewer.MaxHeight; the infinite default means no limit.
        /// </summary>
        public static readonly DependencyProperty ScrollMaxHeightProperty = DependencyProperty.Register(nameof(ScrollMaxHeight), typeof(double), typeof(UctlDataGrid),
            new PropertyMetadata(double.PositiveInfinity, (d, e) => ((UctlDataGrid)d).scrollViewer.MaxHeight = (double)e.NewValue));
        public double ScrollMaxHeight { get => (double)GetValue(ScrollMaxHeightProperty); set => SetValue(ScrollMaxHeightProperty, value); }

        /// <summary>Checks or clears every check box cell.</summary>
        public static readonly DependencyProperty AllSelectProperty = DependencyProperty.Register(nameof(AllSelect), typeof(bool), typeof(UctlDataGrid),
            new PropertyMetadata(false, (d, e) => ((UctlDataGrid)d).SetAllChecked((bool)e.NewValue)));
        public bool AllSelect { get => (bool)GetValue(AllSelectProperty); set => SetValue(AllSelectProperty, value); }

        // Paging: the owner keeps the page number and the total, and turns page moves off while it reads;
        // the previous/next buttons move PageNo, which the owner's TwoWay binding turns into a reload.
        public static readonly DependencyProperty PageNoProperty = DependencyProperty.Register(nameof(PageNo), typeof(int), typeof(UctlDataGrid),
            new PropertyMetadata(0, (d, e) => ((UctlDataGrid)d).UpdatePageButtons()));
        /// <summary>
        /// Read as 1-based by UpdatePageButtons: previous is enabled above 1 and next below
        /// PageCount. The default 0 leaves previous disabled.
        /// </summary>
        public int PageNo { get => (int)GetValue(PageNoProperty); set => SetValue(PageNoProperty, value); }
        private int _ItemTotalCount;
        public int ItemTotalCount { get => _ItemTotalCount; set { _ItemTotalCount = value; UpdatePageButtons(); } }
        private bool _MovePageIsEnabled = true;
        public bool MovePageIsEnabled { get => _MovePageIsEnabled; set { _MovePageIsEnabled = value; UpdatePageButtons(); } }
        /// <summary>
        /// Rounds up. For example, 250 items at 100 per page gives 2.5, which becomes 3 pages; 0
        /// items gives 0 pages.
        /// </summary>
        private int PageCount => (int)Math.Ceiling(ItemTotalCount / (double)Constant.MaxDataCount_OnePage);
        public bool IsMultiPage => PageCount > 1;

        public double VerticalOffset
        {
            get => scrollViewer.VerticalOffset;
            // The true argument jumps without animation; passing null leaves the horizontal offset
            // and the zoom unchanged.
            set => scrollViewer.ChangeView(null, value, null, true);
        }

        // The record data list of the owner, bound to the main view model.
        public static readonly DependencyProperty RecordDataInfosProperty = DependencyProperty.Register(nameof(RecordDataInfos), typeof(ObservableCollection<SimpleRecordDataInfoForList>), typeof(UctlDataGrid),
            new PropertyMetadata(null, (d, e) => ((UctlDataGrid)d).ItemsSource = e.NewValue));
        /// <summary>
        /// Its callback copies the new list into ItemsSource, which rebuilds the grid; assigning
        /// ItemsSource directly does not update this property.
        /// </summary>
        public ObservableCollection<SimpleRecordDataInfoForList> RecordDataInfos { get => (ObservableCollection<SimpleRecordDataInfoForList>)GetValue(RecordDataInfosProperty); set => SetValue(RecordDataInfosProperty, value); }
        public static readonly DependencyProperty RecordDataInfosReadPathProperty = DependencyProperty.Register(nameof(RecordDataInfosReadPath), typeof(string), typeof(UctlDataGrid), new PropertyMetadata(null));
        public string RecordDataInfosReadPath { get => (string)GetValue(RecordDataInfosReadPathProperty); set => SetValue(RecordDataInfosReadPathProperty, value); }
        public static readonly DependencyProperty RecordDataInfosReadIndexProperty = DependencyProperty.Register(nameof(RecordDataInfosReadIndex), typeof(int), typeof(UctlDataGrid), new PropertyMetadata(0));
        public int RecordDataInfosReadIndex { get => (int)GetValue(RecordDataInfosReadIndexProperty); set => SetValue(RecordDataInfosReadIndexProperty, value); }

        /// <summary>
        /// This is a typed view of ItemsSource. It reads null when ItemsSource holds another type,
        /// and setting it bypasses RecordDataInfos.
        /// </summary>
        public ObservableCollection<SimpleRecordDataInfoForList> MediaRecordDataInfos
        {
            get => ItemsSource as ObservableCollection<SimpleRecordDataInfoForList>;
            set => ItemsSource = value;
        }

        public UctlDataGrid()
        {
            this.InitializeComponent();
            // Every later change to Columns rebuilds the whole grid.
            Columns.CollectionChanged += (s, e) => Refresh();
        }

        /// <summary>The number of record data folders on a device (one row each).</summary>
        public async Task<int> GetTotalRowCount(StorageDevice device)
        {
            // A null device or a device without a folder counts as 0 rows instead of failing.
            if (device?.Folder == null) return 0;
            // Only the direct subfolders are counted; files in the folder are not.
            return (await device.Folder.GetFoldersAsync()).Count;
        }

        private void OnItemsSourceChanged(object oldValue, object newValue)
        {
            // Unhooking the old list first stops a replaced list from rebuilding this grid.
            if (oldValue is INotifyCollectionChanged oldList) oldList.CollectionChanged -= ItemsCollectionChanged;
            if (newValue is INotifyCollectionChanged newList) newList.CollectionChanged += ItemsCollectionChanged;
            Refresh();
        }

        /// <summary>
        /// Any change, even a single add, rebuilds every row.
        /// </summary>
        private void ItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Refresh();

        /// <summary>Rebuilds every row from ItemsSource and Columns, then raises LoadedRow per row and AfterLoaded.</summary>
        private async void Refresh()
        {
            rowsPanel.Children.Clear();
            Rows.Clear();
            // The columns are renumbered before any cell is made, so each cell's column index
            // matches the column's position.
            for (int col = 0; col < Columns.Count; col++) Columns[col].ColumnIndex = col;
            // The header row: each column's Header (a slot list's header-only grid has no items), and for an
            // IsHeadCheck column the check box that sets AllSelect; lists with neither draw none.
            if (ShowHeaders && HeadersVisibility != DataGridHeadersVisibility.None && Columns.Any(c => (c as DataGridColumn)?.Header != null || (c as UctlDataGridCheckBoxColumn)?.IsHeadCheck == true))
            {
                var headerGrid = new Grid();
                if (!double.IsNaN(GridHeaderHeight)) headerGrid.Height = GridHeaderHeight;
                for (int col = 0; col < Columns.Count; col++)
                {
                    // Every column gets an equal star share of the width, in the header and in
                    // each row alike, so headers line up with cells.
                    headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    // A column that is not a DataGridColumn, or one with no Header, gets an empty
                    // TextBlock.
                    FrameworkElement header = new TextBlock { Text = (Columns[col] as DataGridColumn)?.Header?.ToString() ?? string.Empty };
                    if (Columns[col] is UctlDataGridCheckBoxColumn checkColumn && checkColumn.IsHeadCheck)
                    {
                        header = new CheckBox { Padding = checkColumn.Padding };
                        // The TwoWay binding to AllSelect lets the header box check or clear every
                        // head-check cell through SetAllChecked.
                        header.SetBinding(ToggleButton.IsCheckedProperty, new Binding { Source = this, Path = new PropertyPath("AllSelect"), Mode = BindingMode.TwoWay });
                    }
                    Grid.SetColumn(header, col);
                    headerGrid.Children.Add(header);
                }
                rowsPanel.Children.Add(headerGrid);
            }
            // Without an enumerable ItemsSource only the header row is drawn, and AfterLoaded is
            // not raised.
            if (!(ItemsSource is IEnumerable items)) return;
            // Counts items in enumeration order and becomes each cell's RowIndex, which equals the
            // row's position in Rows.
            int rowIndex = 0;
            foreach (object item in items)
            {
                var rowGrid = new Grid();
                if (!double.IsNaN(HasRowHeight)) rowGrid.Height = HasRowHeight;
                var cells = new List<UctlDataGridCell>();
                for (int col = 0; col < Columns.Count; col++)
                {
                    rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    // For example, the third item's second column gets RowIndex 2 and ColumnIndex
                    // 1.
                    var cell = CreateCell(Columns[col], item, rowIndex, col);
                    Grid.SetColumn(cell, col);
                    rowGrid.Children.Add(cell);
                    cells.Add(cell);
                }
                rowsPanel.Children.Add(rowGrid);
                // The row enters Rows before LoadedRow fires, so Rows.Count equals rowIndex + 1 in
                // the handler; RaiseCellValueChanged relies on this.
                var row = new UctlDataGridRow(cells);
                Rows.Add(row);
                LoadedRow?.Invoke(this, new UctlDataGridRowEventArgs(row));
                rowIndex++;
            }
            // AfterLoaded receives the complete Rows list and 0, and Refresh waits for its Task.
            if (AfterLoaded != null) await AfterLoaded(this, new UctlDataGridAfterLoadedEventArgs(Rows, 0));
        }

        private UctlDataGridCell CreateCell(IUctlDataGridColumn column, object item, int rowIndex, int colIndex)
        {
            // Setting the item as DataContext makes the column bindings, which carry no Source,
            // resolve against this row's item.
            var cell = new UctlDataGridCell(rowIndex, colIndex) { DataContext = item };
            // Every cell gets a Border, placed before or after the content depending on the
            // element type.
            cell.Border = new Border();
            FrameworkElement element;
            switch (column)
            {
                case UctlDataGridComboBoxColumn combo:
                    var comboBox = new ComboBox();
                    if (combo.DisplayMemberPath != null) comboBox.DisplayMemberPath = combo.DisplayMemberPath;
                    // The entries come from the column's ItemsSource, so replacing that list on
                    // the column updates every row's combo box.
                    comboBox.SetBinding(ItemsControl.ItemsSourceProperty, new Binding { Source = combo, Path = new PropertyPath("ItemsSource") });
                    // The row holds the chosen entry's position (a member named …Index) or its value, which the items
                    // carry under the same name as the row's member.
                    if (combo.SelectedItemBinding?.Path.Path.EndsWith("Index") == true) comboBox.SetBinding(Selector.SelectedIndexProperty, combo.SelectedItemBinding);
                    else if (combo.SelectedItemBinding != null) { comboBox.SelectedValuePath = combo.SelectedItemBinding.Path.Path; comboBox.SetBinding(Selector.SelectedValueProperty, combo.SelectedItemBinding); }
                    // SelectionChanged also fires when the bound selection is first applied, which
                    // happens before the row is in Rows.
                    comboBox.SelectionChanged += (s, e) => RaiseCellValueChanged(cell, comboBox);
                    element = comboBox;
                    break;
                case UctlDataGridInputValueBoxColumn valueColumn:
                    // The column's value type, fixed limits and format, read as the row is built; a per-row binding below overrides them.
                    var valueBox = new UctlInputValueBox { InputValueType = valueColumn.InputValueType, InputValueMax = valueColumn.InputValueMax, InputValueMin = valueColumn.InputValueMin };
                    if (valueColumn.Format != null) valueBox.Format = valueColumn.Format;
                    // The page's view model, inherited as DataContext, opens the keypad and lends the dial in the column's mode;
                    // read as the box loads, since rows may be rebuilt while the grid is out of the page.
                    valueBox.Loading += (s, e) => valueBox.Setup(DataContext as ViewModels.MainPageViewModel, valueColumn.JogdilaMode);
                    // Bind skips a null binding, so each fixed value set above stays unless the
                    // column provides a per-row binding.
                    Bind(valueBox, UctlInputValueBox.InputValueTypeProperty, valueColumn.InputValueTypeBinding);
                    Bind(valueBox, UctlInputValueBox.InputValueMaxProperty, valueColumn.InputValueMaxBinding);
                    Bind(valueBox, UctlInputValueBox.InputValueMinProperty, valueColumn.InputValueMinBinding);
                    Bind(valueBox, UctlInputValueBox.UnitProperty, valueColumn.UnitBinding);
                    Bind(valueBox, UctlInputValueBox.FineAdjustValueProperty, valueColumn.FineAdjustValueBinding);
                    Bind(valueBox, UctlInputValueBox.CoarseAdjustValueProperty, valueColumn.CoarseAdjustValueBinding);
                    Bind(valueBox, UctlInputValueBox.FormatProperty, valueColumn.FormatBinding);
                    Bind(valueBox, UctlInputValueBox.DecimalPlaceProperty, valueColumn.DecimalPlaceBinding);
                    Bind(valueBox, UctlInputValueBox.SIPrefixesProperty, valueColumn.SIPrefixesBinding);
                    Bind(valueBox, UctlInputValueBox.InputValueProperty, valueColumn.Binding);
                    // Only changes made through the box's UI are reported; values pushed in by the
                    // binding are not.
                    valueBox.InputValueChangedFromUI += (s, e) => RaiseCellValueChanged(cell, valueBox);
                    element = valueBox;
                    break;
                case UctlDataGridCheckBoxColumn checkColumn:
                    var checkBox = new CheckBox { Padding = checkColumn.Padding };
                    if (checkColumn.Value != null)
                        checkBox.SetBinding(ToggleButton.IsCheckedProperty, checkColumn.IsAllBinding == "Binding"
                            ? new Binding { Path = checkColumn.Value.Path, Mode = BindingMode.TwoWay } : checkColumn.Value);
                    // Click fires on user toggles but not when SetAllChecked sets IsChecked in
                    // code, so checking all boxes raises no CellValueChanged.
                    checkBox.Click += (s, e) => RaiseCellValueChanged(cell, checkBox);
                    element = checkBox;
                    break;
                // This guarded case has to stay before the unguarded UctlDataGridTextColumn case,
                // or read-only columns would get a TextBox.
                case UctlDataGridTextColumn textColumn when textColumn.IsReadOnly:
                    var text = new TextBlock();
                    Bind(text, TextBlock.TextProperty, textColumn.TextBind);
                    if (textColumn.TextFontColor != null) text.Foreground = textColumn.TextFontColor;
                    // The style is looked up by key in the application resources; a missing key
                    // leaves the default style.
                    if (textColumn.ItemStyle != null && Application.Current.Resources.TryGetValue(textColumn.ItemStyle, out object style)) text.Style = style as Style;
                    element = text;
                    break;
                case UctlDataGridTextColumn textColumn:
                    var textBox = new TextBox { MaxLength = textColumn.MaxLength };
                    Bind(textBox, TextBox.TextProperty, textColumn.TextBind);
                    if (textColumn.TextFontColor != null) textBox.Foreground = textColumn.TextFontColor;
                    // The edit is reported when focus leaves the box, not on each keystroke.
                    textBox.LostFocus += (s, e) => RaiseCellValueChanged(cell, textBox);
                    element = textBox;
                    break;
                case UctlDataGridTextBlockColumn textBlockColumn:
                    element = new TextBlock { TextAlignment = textBlockColumn.TextAlignment, TextWrapping = textBlockColumn.TextWrapping };
                    Bind(element, TextBlock.TextProperty, textBlockColumn.Binding);
                    // The background is set on the whole cell, not only on the text.
                    if (textBlockColumn.Background != null) cell.Background = textBlockColumn.Background;
                    break;
                default:
                    // Any other column class yields an empty TextBlock, which nothing binds.
                    element = new TextBlock();
                    break;
            }
            // Bound, not copied: the owner's x:Bind sets the columns' IsEnabled/IsReadOnly after the rows are built.
            if (element is Control control) control.SetBinding(Control.IsEnabledProperty, new Binding { Source = column, Path = new PropertyPath("IsEnabled") });
            if (element is TextBlock) { cell.Children.Add(cell.Border); cell.Children.Add(element); }
            else { cell.Children.Add(element); cell.Children.Add(cell.Border); }
            // The tap handler is attached to every cell, whatever its element, and passes false as
            // the last argument.
            cell.Tapped += (s, e) => SelectedCellChanged?.Invoke(this, new UctlDataGridCellEventArgs(cell, element, false));
            return cell;
        }

        private static void Bind(FrameworkElement element, DependencyProperty property, Binding binding)
        {
            // A null binding leaves the property at whatever value it already holds.
            if (binding != null) element.SetBinding(property, binding);
        }

        private void RaiseCellValueChanged(UctlDataGridCell cell, FrameworkElement editingElement)
        {
            // A combo's bound selection lands while its row is built; the handlers read the row from Rows.
            if (cell.RowIndex >= Rows.Count) return;
            CellValueChanged?.Invoke(this, new UctlDataGridCellEventArgs(cell, editingElement, false));
        }

        private void UpdatePageButtons()
        {
            // The bar shows only for more than one page. For example, PageNo 3 of 3 enables
            // previous and disables next, and MovePageIsEnabled false disables both while the bar
            // stays visible.
            pagePanel.Visibility = IsMultiPage ? Visibility.Visible : Visibility.Collapsed;
            prevPageButton.IsEnabled = MovePageIsEnabled && PageNo > 1;
            nextPageButton.IsEnabled = MovePageIsEnabled && PageNo < PageCount;
        }

        /// <summary>
        /// No bounds are checked here; the button's enabled state keeps PageNo within 1 to
        /// PageCount, and the PageNo callback updates the buttons again.
        /// </summary>
        private void PrevPageButton_Click(object sender, RoutedEventArgs e) => PageNo--;

        private void NextPageButton_Click(object sender, RoutedEventArgs e) => PageNo++;

        private void SetAllChecked(bool isChecked)
        {
            // Only cells of head-check columns change. Children[0] is the check box because
            // controls are added before their Border.
            foreach (var row in Rows)
                foreach (var cell in row.Cells)
                    if (Columns[cell.ColumnIndex] is UctlDataGridCheckBoxColumn column && column.IsHeadCheck && cell.Children[0] is CheckBox checkBox) checkBox.IsChecked = isChecked;
        }
    }
}
