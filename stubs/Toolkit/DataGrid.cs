// Stand-in for the Windows Community Toolkit's DataGrid (Microsoft.Toolkit.Uwp.UI.Controls.DataGrid
// 6.x): a plain control holding its items, columns and settings; it lays out no rows.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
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

    public class DataGrid : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(DataGrid), new PropertyMetadata(null));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public ObservableCollection<DataGridColumn> Columns { get; } = new ObservableCollection<DataGridColumn>();

        public bool AutoGenerateColumns { get; set; } = true;

        public bool IsReadOnly { get; set; }

        public double RowHeight { get; set; } = double.NaN;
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
