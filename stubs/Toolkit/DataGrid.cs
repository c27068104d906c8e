// Stand-in for the Windows Community Toolkit's DataGrid (Microsoft.Toolkit.Uwp.UI.Controls.DataGrid
// 6.x): a plain control holding its items, columns and settings, which lays out a header row and a row of
// read-only text cells per item (bound columns through their Binding; with AutoGenerateColumns, one column
// per public property of the items).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;

namespace Microsoft.Toolkit.Uwp.UI.Controls
{
    public enum DataGridHeadersVisibility { None = 0, Column = 1 }

    public enum DataGridSelectionMode { Extended = 0 }

    /// <summary>A column width in pixels.</summary>
    public struct DataGridLength
    {
        private readonly double value;

        public DataGridLength(double value) => this.value = value;
    }

    public class DataGrid : UserControl
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(DataGrid),
                new PropertyMetadata(null, (d, e) => ((DataGrid)d).OnItemsSourceChanged(e.OldValue, e.NewValue)));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public ObservableCollection<DataGridColumn> Columns { get; } = new ObservableCollection<DataGridColumn>();

        public bool AutoGenerateColumns { get; set; } = true;

        public bool IsReadOnly { get; set; }

        public double RowHeight { get; set; } = double.NaN;

        public DataGrid()
        {
            Columns.CollectionChanged += (s, e) => Refresh();
            // The owners set the columns' Visibility and Header in code before the grid is shown.
            Loaded += (s, e) => Refresh();
        }

        private void OnItemsSourceChanged(object oldValue, object newValue)
        {
            if (oldValue is INotifyCollectionChanged oldList) oldList.CollectionChanged -= ItemsChanged;
            if (newValue is INotifyCollectionChanged newList) newList.CollectionChanged += ItemsChanged;
            Refresh();
        }

        private void ItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => Refresh();

        /// <summary>Rebuilds the header row and one row per item, with a text cell per visible column.</summary>
        private void Refresh()
        {
            var columns = Columns.Where(column => column.Visibility == Visibility.Visible)
                .Select(column => (column.Header, (column as DataGridBoundColumn)?.Binding)).ToList();
            object first = ItemsSource?.Cast<object>().FirstOrDefault();
            if (AutoGenerateColumns && first != null)
                columns.AddRange(first.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Select(property => ((object)property.Name, new Binding { Path = new PropertyPath(property.Name) })));
            var rows = new StackPanel();
            rows.Children.Add(Row(columns.Select(column => new TextBlock { Text = column.Item1?.ToString() ?? string.Empty })));
            foreach (object item in ItemsSource ?? new object[0])
                rows.Children.Add(Row(columns.Select(column =>
                {
                    var cell = new TextBlock { DataContext = item };
                    if (column.Item2 != null) cell.SetBinding(TextBlock.TextProperty, column.Item2);
                    return cell;
                })));
            Content = new ScrollViewer { Content = rows };
        }

        private Grid Row(IEnumerable<TextBlock> cells)
        {
            var row = new Grid();
            if (!double.IsNaN(RowHeight)) row.Height = RowHeight;
            foreach (TextBlock cell in cells)
            {
                Grid.SetColumn(cell, row.ColumnDefinitions.Count);
                row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                row.Children.Add(cell);
            }
            return row;
        }
    }

    public abstract class DataGridColumn : DependencyObject
    {
        public object Header { get; set; }

        public Visibility Visibility { get; set; }

        public DataGridLength Width { get; set; }
    }

    /// <summary>A column whose cells show the row item's value named by Binding.</summary>
    public abstract class DataGridBoundColumn : DataGridColumn
    {
        public Windows.UI.Xaml.Data.Binding Binding { get; set; }
    }

    public class DataGridTextColumn : DataGridBoundColumn
    {
        public FontFamily FontFamily { get; set; }
    }

    public class DataGridComboBoxColumn : DataGridBoundColumn
    {
        public FontFamily FontFamily { get; set; }

        /// <summary>The item member each entry shows.</summary>
        public string DisplayMemberPath { get; set; }
    }

    public class DataGridCheckBoxColumn : DataGridColumn
    {
    }

    public class DataGridPreparingCellForEditEventArgs : EventArgs
    {
        public DataGridPreparingCellForEditEventArgs(FrameworkElement editingElement) => EditingElement = editingElement;

        public FrameworkElement EditingElement { get; }
    }
}
