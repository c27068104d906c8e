/*
 * Defines the event data, row and cell types and custom column types used by the UctlDataGrid user
 * control. The column classes extend the Windows Community Toolkit DataGrid columns. Each adds an
 * IsEnabled dependency property and a RowSpan dependency property, and some add more. A property
 * change reaches a private mirror field through the registered change callback, and the column
 * then raises its own event carrying a DataGridColumnEventArgs. Each event's index comes from the
 * column's plain ColumnIndex property at the moment it is raised, so that index should be assigned
 * before any change worth reporting. The public getters return the mirror fields rather than
 * calling GetValue.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    /// <summary>
    /// Event data for a header check box toggle: the column index and the new check state, both
    /// fixed when the args are made.
    /// </summary>
    public class UctlDataGridHeaderCheckBoxChangedArgs : EventArgs
    {
        private int _ColIndex;
        private bool _IsChecked;

        public int ColIndex => _ColIndex;
        public bool IsChecked => _IsChecked;

        public UctlDataGridHeaderCheckBoxChangedArgs(int colIndex, bool isChecked)
        {
            _ColIndex = colIndex;
            _IsChecked = isChecked;
        }
    }

    /// <summary>
    /// Carries a list of built rows and the row index the first of them corresponds to; the list
    /// reference is stored as given, so the sender and handlers share one list.
    /// </summary>
    public class UctlDataGridAfterLoadedEventArgs : EventArgs
    {
        private List<UctlDataGridRow> _Rows;
        private int _StartRowIndex;

        public List<UctlDataGridRow> Rows => _Rows;
        public int StartRowIndex => _StartRowIndex;

        public UctlDataGridAfterLoadedEventArgs(List<UctlDataGridRow> rows, int startRowIndex)
        {
            _Rows = rows;
            _StartRowIndex = startRowIndex;
        }
    }

    /// <summary>
    /// Event data wrapping one row; the row cannot be replaced after construction.
    /// </summary>
    public class UctlDataGridRowEventArgs : EventArgs
    {
        private UctlDataGridRow _Row;

        public UctlDataGridRow Row => _Row;

        public UctlDataGridRowEventArgs(UctlDataGridRow row)
        {
            _Row = row;
        }
    }

    /// <summary>
    /// Cell event data: Cell and EditingElement are fixed, while Cancel has a public setter so a
    /// handler can change it after the args are created.
    /// </summary>
    public class UctlDataGridCellEventArgs : EventArgs
    {
        private UctlDataGridCell _Cell;
        private FrameworkElement _EditingElement;

        public UctlDataGridCell Cell => _Cell;
        public FrameworkElement EditingElement => _EditingElement;

        public bool Cancel { get; set; }

        /// <summary>
        /// The cancel argument only sets Cancel's starting value; nothing here reads it back.
        /// </summary>
        public UctlDataGridCellEventArgs(UctlDataGridCell cell, FrameworkElement editingElement, bool cancel)
        {
            _Cell = cell;
            _EditingElement = editingElement;
            Cancel = cancel;
        }
    }

    /// <summary>
    /// A row is an ordered, read-only sequence of its cells.
    /// </summary>
    public class UctlDataGridRow
    {
        private System.Collections.ObjectModel.ReadOnlyCollection<UctlDataGridCell> _Cells;
        public System.Collections.ObjectModel.ReadOnlyCollection<UctlDataGridCell> Cells => _Cells;

        public UctlDataGridRow(IList<UctlDataGridCell> cells)
        {
            // ReadOnlyCollection wraps the given list instead of copying it, so later changes made
            // through the caller's list still show in Cells; a null list throws
            // ArgumentNullException.
            _Cells = new System.Collections.ObjectModel.ReadOnlyCollection<UctlDataGridCell>(cells);
        }
    }

    /// <summary>
    /// A Grid that knows its grid position: both indices can be set only through the constructor,
    /// while Border has a public setter and can be attached or replaced at any time.
    /// </summary>
    public class UctlDataGridCell : Grid
    {
        private int _RowIndex;
        private int _ColumnIndex;
        private Border _Border;

        public int RowIndex { get { return _RowIndex; } private set { _RowIndex = value; } }
        public int ColumnIndex { get { return _ColumnIndex; } private set { _ColumnIndex = value; } }
        public Border Border { get { return _Border; } set { _Border = value; } }

        public UctlDataGridCell(int rowIndex, int colIndex)
        {
            _RowIndex = rowIndex;
            _ColumnIndex = colIndex;
        }
    }

    /// <summary>
    /// Text column that adds IsEnabled, TextAlignment and RowSpan as dependency properties, each
    /// with a Changed event, plus plain display settings such as ViewboxEnable, Background and
    /// TextWrapping.
    /// </summary>
    public class UctlDataGridTextBlockColumn :DataGridTextColumn, IUctlDataGridColumn
    {
        public UctlDataGridTextBlockColumn() : base()
        {
            // The font family name is read from the app's resources at construction; the text
            // column and combo box column do the same, while the input value box and check box
            // columns set no font.
            FontFamily = new FontFamily(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FontFamily1-Normal_"));
        }

        #region Public Events

        /// <summary>
        /// Raised through the protected virtual below, which the private mirror setter calls only
        /// when the value really changes.
        /// </summary>
        public event EventHandler<DataGridColumnEventArgs> IsEnabledChanged;
        protected virtual void OnIsEnabledChanged(DataGridColumnEventArgs e) { IsEnabledChanged?.Invoke(this, e); }

        public event EventHandler<DataGridColumnEventArgs> TextAlignmentChanged;
        protected virtual void OnTextAlignmentChanged(DataGridColumnEventArgs e) { TextAlignmentChanged?.Invoke(this, e); }

        public event EventHandler<DataGridColumnEventArgs> RowSpanChanged;
        protected virtual void OnRowSpanChanged(DataGridColumnEventArgs e) { RowSpanChanged?.Invoke(this, e); }

        #endregion

        #region Public Propertys

        /// <summary>
        /// SetValue runs this callback only when the effective value changes; the lambda casts
        /// sender back to this type and forwards to the private two-argument handler, which copies
        /// the new value into the mirror.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register(
            "IsEnabled",
            typeof(bool),
            typeof(UctlDataGridTextBlockColumn),
            new PropertyMetadata(true, new PropertyChangedCallback((sender, e) => ((UctlDataGridTextBlockColumn)sender).OnIsEnabledChanged(sender, e))));
        /// <summary>
        /// Returns the mirror field instead of GetValue; the two agree because the field starts at
        /// the registered default true and is overwritten on every change.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return HasIsEnabled;
            }
            set
            {
                SetValue(IsEnabledProperty, value);
            }
        }
        /// <summary>
        /// Starts at true to match the registered default, since the callback never runs for a
        /// value equal to the default.
        /// </summary>
        private bool _HasIsEnabled = true;
        private bool HasIsEnabled
        {
            get
            {
                return _HasIsEnabled;
            }
            set
            {
                // A second equality guard, so a repeated value raises nothing; for example,
                // setting false, false, true raises the event twice.
                if (_HasIsEnabled != value)
                {
                    _HasIsEnabled = value;
                    // The event args copy ColumnIndex at this moment, so a column whose
                    // ColumnIndex is never set reports index 0.
                    OnIsEnabledChanged(new DataGridColumnEventArgs(ColumnIndex));
                }
            }
        }
        /// <summary>
        /// This private overload is told apart from the protected
        /// OnIsEnabledChanged(DataGridColumnEventArgs) by its parameter types; only the property
        /// callback calls it.
        /// </summary>
        private void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HasIsEnabled = (bool)e.NewValue;
        }


        /// <summary>
        /// Same callback-and-mirror scheme as IsEnabled, with Left as the registered default.
        /// </summary>
        public static readonly DependencyProperty TextAlignmentProperty = DependencyProperty.Register(
            "TextAlignment",
            typeof(TextAlignment),
            typeof(UctlDataGridTextBlockColumn),
            new PropertyMetadata(TextAlignment.Left, new PropertyChangedCallback((sender, e) => ((UctlDataGridTextBlockColumn)sender).OnTextAlignmentChanged(sender, e))));
        /// <summary>
        /// Returns the mirror written by the callback, not GetValue.
        /// </summary>
        public TextAlignment TextAlignment
        {
            get
            {
                return HasTextAlignment;
            }
            set
            {
                SetValue(TextAlignmentProperty, value);
            }
        }
        /// <summary>
        /// Starts at the registered default Left, since the callback never runs for a value equal
        /// to the default.
        /// </summary>
        private TextAlignment _HasTextAlignment = TextAlignment.Left;
        private TextAlignment HasTextAlignment
        {
            get
            {
                return _HasTextAlignment;
            }
            set
            {
                // Enum values compare by value, so reassigning the current alignment raises no
                // TextAlignmentChanged.
                if (_HasTextAlignment != value)
                {
                    _HasTextAlignment = value;
                    OnTextAlignmentChanged(new DataGridColumnEventArgs(ColumnIndex));
                }
            }
        }
        /// <summary>
        /// Unboxes the new value; the property's registered type guarantees it is a TextAlignment.
        /// </summary>
        void OnTextAlignmentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HasTextAlignment = (TextAlignment)e.NewValue;
        }

        /// <summary>
        /// RowSpan is kept as a comma-separated list of integers in a string, with "1" as the
        /// default.
        /// </summary>
        public static readonly DependencyProperty RowSpanProperty = DependencyProperty.Register(
            "RowSpan",
            typeof(string),
            typeof(UctlDataGridTextBlockColumn),
            new PropertyMetadata("1", new PropertyChangedCallback((sender, e) => ((UctlDataGridTextBlockColumn)sender).OnRowSpanChanged(sender, e))));
        public string RowSpan
        {
            get
            {
                return HasRowSpan;
            }
            set
            {
                SetValue(RowSpanProperty, value);
            }
        }
        /// <summary>
        /// Matches the registered default "1" so the getter is right before the callback first
        /// runs.
        /// </summary>
        private string _HasRowSpan = "1";
        private string HasRowSpan
        {
            get
            {
                return _HasRowSpan;
            }
            set
            {
                // String inequality compares contents, so setting "2,1" while "2,1" is stored
                // raises no RowSpanChanged.
                if (_HasRowSpan != value)
                {
                    _HasRowSpan = value;
                    OnRowSpanChanged(new DataGridColumnEventArgs(ColumnIndex));
                }
            }
        }
        private void OnRowSpanChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HasRowSpan = (string)e.NewValue;
        }

        /// <summary>
        /// Parsed again on every read and returned as a new array: "1" gives [1] and "2,1" gives
        /// [2, 1]. Spaces around a number are accepted by int.Parse, but an empty piece as in
        /// "1,,2" or a non-number throws FormatException, and a null RowSpan throws
        /// NullReferenceException at Split.
        /// </summary>
        public int[] RowSpanArray
        {
            get
            {
                return HasRowSpan.Split(',').Select((s) => { return int.Parse(s); }).ToArray();
            }
        }

        /// <summary>
        /// These are ordinary auto-properties, not dependency properties, so a XAML binding cannot
        /// target them and changing them raises no event from this class.
        /// </summary>
        public bool ViewboxEnable { get; set; }

        public Brush Background { get; set; }

        public int HeaderColumnSpan { get; set; }

        /// <summary>
        /// Not set by the column itself; whatever value it holds is what every Changed event of
        /// this column reports.
        /// </summary>
        public int ColumnIndex { get; set; }

        public TextWrapping TextWrapping { get; set; }
        #endregion
    }

    /// <summary>
    /// Text column with IsEnabled and RowSpan handled as in the text block column, plus the
    /// read-only flag, per-row text binding, font colour, style key and maximum length.
    /// </summary>
    public class UctlDataGridTextColumn : DataGridTextColumn, IUctlDataGridColumn
    {
        public UctlDataGridTextColumn() : base()
        {
            // Same resource lookup as the text block column, so every text column shares the
            // resource font.
            FontFamily = new FontFamily(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FontFamily1-Normal_"));
        }

        #region Public Events

        /// <summary>
        /// Raised only through the protected OnIsEnabledChanged declared at the end of the class.
        /// </summary>
        public event EventHandler<DataGridColumnEventArgs> IsEnabledChanged;
        public event EventHandler<DataGridColumnEventArgs> RowSpanChanged;
        /// <summary>
        /// The private two-argument handler calls this virtual after the mirror setter's equality
        /// check passes.
        /// </summary>
        protected virtual void OnRowSpanChanged(DataGridColumnEventArgs e) { RowSpanChanged?.Invoke(this, e); }

        #endregion

        #region Public Propertys

        /// <summary>
        /// Same callback-and-mirror scheme as the text block column, registered here for
        /// UctlDataGridTextColumn.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register(
            "IsEnabled",
            typeof(bool),
            typeof(UctlDataGridTextColumn),
            new PropertyMetadata(true, new PropertyChangedCallback((sender, e) => ((UctlDataGridTextColumn)sender).OnIsEnabledChanged(sender, e))));
        /// <summary>
        /// The getter returns the mirror field, which the callback keeps equal to the dependency
        /// property value.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return HasIsEnabled;
            }
            set
            {
                SetValue(IsEnabledProperty, value);
            }
        }
        private bool _HasIsEnabled = true;
        private bool HasIsEnabled
        {
            get
            {
                return _HasIsEnabled;
            }
            set
            {
                // Raises IsEnabledChanged only on a real change, with the current ColumnIndex in
                // the args.
                if (_HasIsEnabled != value)
                {
                    _HasIsEnabled = value;
                    OnIsEnabledChanged(new DataGridColumnEventArgs(ColumnIndex));
                }
            }
        }
        private void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HasIsEnabled = (bool)e.NewValue;
        }

        /// <summary>
        /// Comma-separated row span string, registered default "1", mirrored as in the other
        /// columns.
        /// </summary>
        public static readonly DependencyProperty RowSpanProperty = DependencyProperty.Register(
            "RowSpan",
            typeof(string),
            typeof(UctlDataGridTextColumn),
            new PropertyMetadata("1", new PropertyChangedCallback((sender, e) => ((UctlDataGridTextColumn)sender).OnRowSpanChanged(sender, e))));
        public string RowSpan
        {
            get
            {
                return HasRowSpan;
            }
            set
            {
                SetValue(RowSpanProperty, value);
            }
        }
        private string _HasRowSpan = "1";
        private string HasRowSpan
        {
            get
            {
                return _HasRowSpan;
            }
            set
            {
                // Ordinal string comparison; "1" and " 1" count as different and both raise the
                // event.
                if (_HasRowSpan != value)
                {
                    _HasRowSpan = value;
                    OnRowSpanChanged(new DataGridColumnEventArgs(ColumnIndex));
                }
            }
        }
        private void OnRowSpanChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HasRowSpan = (string)e.NewValue;
        }

        /// <summary>
        /// Same parsing rules as the text block column: a non-number or an empty piece throws
        /// FormatException.
        /// </summary>
        public int[] RowSpanArray
        {
            get
            {
                return HasRowSpan.Split(',').Select((s) => { return int.Parse(s); }).ToArray();
            }
        }

        public int HeaderColumnSpan { get; set; }
        /// <summary>
        /// A plain int that starts at 0; nothing in this class applies it.
        /// </summary>
        public int MaxLength { get; set; }
        /// <summary>
        /// Supplies the index sent with IsEnabledChanged and RowSpanChanged.
        /// </summary>
        public int ColumnIndex { get; set; }

        /// <summary>
        /// A read-only column shows TextBind's value in a TextBlock, after the cell's Border (the lists read it at
        /// Children[1]); otherwise the cell is a TextBox bound the same way.
        /// </summary>
        public bool IsReadOnly { get; set; }
        /// <summary>
        /// A Binding object, not a value; it is null unless assigned.
        /// </summary>
        public Windows.UI.Xaml.Data.Binding TextBind { get; set; }
        public Brush TextFontColor { get; set; }
        /// <summary>Key of the application resource Style the cell's text element takes.</summary>
        public string ItemStyle { get; set; }

        #endregion

        #region Public Events

        /// <summary>
        /// Invoked by the private mirror setter; a subclass can override it to act before or
        /// instead of raising the event.
        /// </summary>
        protected virtual void OnIsEnabledChanged(DataGridColumnEventArgs e) { IsEnabledChanged?.Invoke(this, e); }
        #endregion
    }

    /// <summary>
    /// Combo box column adding IsEnabled, RowSpan, an ItemsSource dependency property, a
    /// selected-item binding and an IsReadOnly flag that drives IsEnabled.
    /// </summary>
    public class UctlDataGridComboBoxColumn : DataGridComboBoxColumn, IUctlDataGridColumn
    {
        public UctlDataGridComboBoxColumn() : base()
        {
            // Same resource-based font family as the two text column types.
            FontFamily = new FontFamily(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FontFamily1-Normal_"));
        }

        #region Public Events
        public event EventHandler<DataGridColumnEventArgs> IsEnabledChanged;
        public event EventHandler<DataGridColumnEventArgs> RowSpanChanged;
        /// <summary>
        /// Called by the RowSpan mirror setter only when the stored string changes.
        /// </summary>
        protected virtual void OnRowSpanChanged(DataGridColumnEventArgs e) { RowSpanChanged?.Invoke(this, e); }

        #endregion

        #region Public Propertys

        /// <summary>
        /// Registered default true, with the same callback-and-mirror scheme as the other columns.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register(
            "IsEnabled",
            typeof(bool),
            typeof(UctlDataGridComboBoxColumn),
            new PropertyMetadata(true, new PropertyChangedCallback((sender, e) => ((UctlDataGridComboBoxColumn)sender).OnIsEnabledChanged(sender, e))));
        public bool IsEnabled
        {
            get
            {
                return HasIsEnabled;
            }
            set
            {
                SetValue(IsEnabledProperty, value);
            }
        }
        /// <summary>
        /// Starts at true to match the registered default.
        /// </summary>
        private bool _HasIsEnabled = true;
        private bool HasIsEnabled
        {
            get
            {
                return _HasIsEnabled;
            }
            set
            {
                // The equality guard keeps IsEnabledChanged from firing when IsReadOnly writes a
                // value IsEnabled already has.
                if (_HasIsEnabled != value)
                {
                    _HasIsEnabled = value;
                    OnIsEnabledChanged(new DataGridColumnEventArgs(ColumnIndex));
                }
            }
        }
        private void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HasIsEnabled = (bool)e.NewValue;
        }

        /// <summary>
        /// Comma-separated row span, default "1", mirrored into the field below by the callback.
        /// </summary>
        public static readonly DependencyProperty RowSpanProperty = DependencyProperty.Register(
            "RowSpan",
            typeof(string),
            typeof(UctlDataGridComboBoxColumn),
            new PropertyMetadata("1", new PropertyChangedCallback((sender, e) => ((UctlDataGridComboBoxColumn)sender).OnRowSpanChanged(sender, e))));
        public string RowSpan
        {
            get
            {
                return HasRowSpan;
            }
            set
            {
                SetValue(RowSpanProperty, value);
            }
        }
        private string _HasRowSpan = "1";
        private string HasRowSpan
        {
            get
            {
                return _HasRowSpan;
            }
            set
            {
                // Raises RowSpanChanged with this column's current ColumnIndex.
                if (_HasRowSpan != value)
                {
                    _HasRowSpan = value;
                    OnRowSpanChanged(new DataGridColumnEventArgs(ColumnIndex));
                }
            }
        }
        private void OnRowSpanChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HasRowSpan = (string)e.NewValue;
        }

        /// <summary>
        /// Parsed anew on each read; any piece int.Parse rejects throws.
        /// </summary>
        public int[] RowSpanArray
        {
            get
            {
                return HasRowSpan.Split(',').Select((s) => { return int.Parse(s); }).ToArray();
            }
        }

        public int HeaderColumnSpan { get; set; }
        public int ColumnIndex { get; set; }
        /// <summary>
        /// Plain property with no change notification; it is null unless assigned.
        /// </summary>
        public Windows.UI.Xaml.Data.Binding SelectedItemBinding { get; set; }

        /// <summary>The items of every combo box in the column; each cell's ComboBox is bound to it.</summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource",
            typeof(object),
            typeof(UctlDataGridComboBoxColumn),
            new PropertyMetadata(null));
        /// <summary>
        /// Read and written straight through the dependency property, with no mirror field and no
        /// change callback.
        /// </summary>
        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>A read-only column is a disabled one (the other lists bind IsEnabled to the inverse of the same flags).</summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            "IsReadOnly",
            typeof(bool),
            typeof(UctlDataGridComboBoxColumn),
            new PropertyMetadata(false, new PropertyChangedCallback((sender, e) => ((UctlDataGridComboBoxColumn)sender).IsEnabled = !(bool)e.NewValue)));
        /// <summary>
        /// Stored in the dependency property itself. Setting true runs the callback, which sets
        /// IsEnabled to false and raises IsEnabledChanged if the column was enabled. The link runs
        /// one way, so setting IsEnabled later leaves IsReadOnly unchanged.
        /// </summary>
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        #endregion

        #region Public Events

        /// <summary>
        /// The only place IsEnabledChanged is raised for this column.
        /// </summary>
        protected virtual void OnIsEnabledChanged(DataGridColumnEventArgs e) { IsEnabledChanged?.Invoke(this, e); }
        #endregion
    }

    /// <summary>
    /// Text column carrying settings for UctlInputValueBox cells: value type, min and max, step
    /// sizes, unit, format, decimal places, SI prefixes and jog dial mode. Each setting is a fixed
    /// value or a Binding, and IsReadOnly disables the column as for the combo box column.
    /// </summary>
    public class UctlDataGridInputValueBoxColumn : DataGridTextColumn, IUctlDataGridColumn
    {
        #region Public Events

        public event EventHandler<DataGridColumnEventArgs> IsEnabledChanged;
        public event EventHandler<DataGridColumnEventArgs> RowSpanChanged;
        protected virtual void OnRowSpanChanged(DataGridColumnEventArgs e) { RowSpanChanged?.Invoke(this, e); }

        #endregion

        #region Public Propertys

        /// <summary>
        /// Registered default true, with the callback-and-mirror scheme used throughout.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register(
            "IsEnabled",
            typeof(bool),
            typeof(UctlDataGridInputValueBoxColumn),
            new PropertyMetadata(true, new PropertyChangedCallback((sender, e) => ((UctlDataGridInputValueBoxColumn)sender).OnIsEnabledChanged(sender, e))));
        public bool IsEnabled
        {
            get
            {
                return HasIsEnabled;
            }
            set
            {
                SetValue(IsEnabledProperty, value);
            }
        }
        /// <summary>
        /// Starts at true to match the registered default.
        /// </summary>
        private bool _HasIsEnabled = true;
        private bool HasIsEnabled
        {
            get
            {
                return _HasIsEnabled;
            }
            set
            {
                if (_HasIsEnabled != value)
                {
                    _HasIsEnabled = value;
                    // Reports the column's ColumnIndex as it stands at this moment.
                    OnIsEnabledChanged(new DataGridColumnEventArgs(ColumnIndex));
                }
            }
        }
        private void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HasIsEnabled = (bool)e.NewValue;
        }

        /// <summary>
        /// Unlike IsEnabled and RowSpan, the type, max and min values are mirrored without an
        /// equality check and raise no event.
        /// </summary>
        public static readonly DependencyProperty InputValueTypeProperty = DependencyProperty.Register(
            "InputValueType",
            typeof(UctlInputValueBox.InputValueTypeEnum),
            typeof(UctlDataGridInputValueBoxColumn),
            new PropertyMetadata(UctlInputValueBox.InputValueTypeEnum.Double, new PropertyChangedCallback((sender, e) => ((UctlDataGridInputValueBoxColumn)sender).OnInputValueTypeChanged(sender, e))));
        /// <summary>
        /// Returns the mirror field, which changes only when the callback runs.
        /// </summary>
        public UctlInputValueBox.InputValueTypeEnum InputValueType
        {
            get
            {
                return HasInputValueType;
            }
            set
            {
                SetValue(InputValueTypeProperty, value);
            }
        }
        private UctlInputValueBox.InputValueTypeEnum _HasInputValueType;
        private UctlInputValueBox.InputValueTypeEnum HasInputValueType
        {
            get
            {
                return _HasInputValueType;
            }
            // Stores every value it is given; nothing is notified.
            set
            {
                _HasInputValueType = value;
            }
        }
        private void OnInputValueTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HasInputValueType = (UctlInputValueBox.InputValueTypeEnum)e.NewValue;
        }

        /// <summary>
        /// Registered default double.MaxValue; its callback copies each change into the mirror
        /// below.
        /// </summary>
        public static readonly DependencyProperty InputValueMaxProperty = DependencyProperty.Register(
            "InputValueMax",
            typeof(double),
            typeof(UctlDataGridInputValueBoxColumn),
            new PropertyMetadata(double.MaxValue, new PropertyChangedCallback((sender, e) => ((UctlDataGridInputValueBoxColumn)sender).OnInputValueMaxChanged(sender, e))));
        /// <summary>
        /// Reads the mirror field, not GetValue.
        /// </summary>
        public double InputValueMax
        {
            get
            {
                return HasInputValueMax;
            }
            set
            {
                SetValue(InputValueMaxProperty, value);
            }
        }
        private double _HasInputValueMax = double.Parse((7.9228163e+28f).ToString());
        private double HasInputValueMax
        {
            get
            {
                return _HasInputValueMax;
            }
            set
            {
                _HasInputValueMax = value;
            }
        }
        /// <summary>
        /// Called only from the registered callback.
        /// </summary>
        private void OnInputValueMaxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HasInputValueMax = (double)e.NewValue;
        }

        /// <summary>
        /// Registered default double.MinValue, mirrored the same way as the maximum.
        /// </summary>
        public static readonly DependencyProperty InputValueMinProperty = DependencyProperty.Register(
            "InputValueMin",
            typeof(double),
            typeof(UctlDataGridInputValueBoxColumn),
            new PropertyMetadata(double.MinValue, new PropertyChangedCallback((sender, e) => ((UctlDataGridInputValueBoxColumn)sender).OnInputValueMinChanged(sender, e))));
        /// <summary>
        /// Reads the mirror field, not GetValue.
        /// </summary>
        public double InputValueMin
        {
            get
            {
                return HasInputValueMin;
            }
            set
            {
                SetValue(InputValueMinProperty, value);
            }
        }
        private double _HasInputValueMin = double.Parse((-7.9228163e+28f).ToString());
        private double HasInputValueMin
        {
            get
            {
                return _HasInputValueMin;
            }
            set
            {
                _HasInputValueMin = value;
            }
        }
        private void OnInputValueMinChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HasInputValueMin = (double)e.NewValue;
        }

        /// <summary>
        /// Comma-separated row span, default "1", with the same parsing and event rules as the
        /// other columns.
        /// </summary>
        public static readonly DependencyProperty RowSpanProperty = DependencyProperty.Register(
            "RowSpan",
            typeof(string),
            typeof(UctlDataGridInputValueBoxColumn),
            new PropertyMetadata("1", new PropertyChangedCallback((sender, e) => ((UctlDataGridInputValueBoxColumn)sender).OnRowSpanChanged(sender, e))));
        public string RowSpan
        {
            get
            {
                return HasRowSpan;
            }
            set
            {
                SetValue(RowSpanProperty, value);
            }
        }
        private string _HasRowSpan = "1";
        private string HasRowSpan
        {
            get
            {
                return _HasRowSpan;
            }
            set
            {
                // Raises RowSpanChanged only when the string contents differ.
                if (_HasRowSpan != value)
                {
                    _HasRowSpan = value;
                    OnRowSpanChanged(new DataGridColumnEventArgs(ColumnIndex));
                }
            }
        }
        private void OnRowSpanChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HasRowSpan = (string)e.NewValue;
        }

        /// <summary>
        /// Built by splitting on commas and parsing each piece, so "3" gives [3] and "a" throws
        /// FormatException.
        /// </summary>
        public int[] RowSpanArray
        {
            get
            {
                return HasRowSpan.Split(',').Select((s) => { return int.Parse(s); }).ToArray();
            }
        }

        /// <summary>
        /// Plain int that starts at 0 and raises no event.
        /// </summary>
        public int HeaderColumnSpan { get; set; }
        public int ColumnIndex { get; set; }

        /// <summary>
        /// Plain Binding properties that stay null unless assigned; this class applies none of
        /// them.
        /// </summary>
        public Windows.UI.Xaml.Data.Binding InputValueTypeBinding { get; set; }
        public Windows.UI.Xaml.Data.Binding InputValueMaxBinding { get; set; }
        public Windows.UI.Xaml.Data.Binding InputValueMinBinding { get; set; }
        public Windows.UI.Xaml.Data.Binding UnitBinding { get; set; }
        public Windows.UI.Xaml.Data.Binding FineAdjustValueBinding { get; set; }
        public Windows.UI.Xaml.Data.Binding CoarseAdjustValueBinding { get; set; }
        public Windows.UI.Xaml.Data.Binding FormatBinding { get; set; }
        public Windows.UI.Xaml.Data.Binding DecimalPlaceBinding { get; set; }
        public Windows.UI.Xaml.Data.Binding SIPrefixesBinding { get; set; }

        /// <summary>A read-only column is a disabled one, as for the combo box column.</summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            "IsReadOnly",
            typeof(bool),
            typeof(UctlDataGridInputValueBoxColumn),
            new PropertyMetadata(false, new PropertyChangedCallback((sender, e) => ((UctlDataGridInputValueBoxColumn)sender).IsEnabled = !(bool)e.NewValue)));
        /// <summary>
        /// Kept in the dependency property itself. Setting true drives IsEnabled to false through
        /// the registered callback, and the default false leaves IsEnabled at true without the
        /// callback ever running.
        /// </summary>
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }
        /// <summary>
        /// Plain string properties backed by the fields below; the step strings start at "1".
        /// </summary>
        public string CoarseAdjustValue { get { return _CoarseAdjustValue; } set { _CoarseAdjustValue = value; } }
        public string FineAdjustValue { get { return _FineAdjustValue; } set { _FineAdjustValue = value; } }
        private string _CoarseAdjustValue = "1";
        private string _FineAdjustValue = "1";
        public string Unit { get { return _Unit; } set { _Unit = value; } }
        public string Title { get { return _Title; } set { _Title = value; } }
        public string Discription { get { return _Discription; } set { _Discription = value; } }
        /// <summary>
        /// The jog dial mode defaults to Both, as the backing field shows.
        /// </summary>
        public UctlInputValueBox.JogdialMode JogdilaMode { get { return _JogdilaMode; } set { _JogdilaMode = value; } }
        public string Format { get { return _Format; } set { _Format = value; } }
        public int DecimalPlace { get { return _DecimalPlace; } set { _DecimalPlace = value; } }
        public UctlInputValuePanel.SIPrefixesEnum SIPrefixes { get { return _SIPrefixes; } set { _SIPrefixes = value; } }

        /// <summary>
        /// Fields with no initializer start at the language defaults: null for the strings and 0
        /// for DecimalPlace.
        /// </summary>
        private string _Unit;
        private string _Title;
        private string _Discription;
        private UctlInputValueBox.JogdialMode _JogdilaMode = UctlInputValueBox.JogdialMode.Both;
        private string _Format;
        private int _DecimalPlace;
        /// <summary>
        /// The SI prefix setting defaults to the Non member.
        /// </summary>
        private UctlInputValuePanel.SIPrefixesEnum _SIPrefixes = UctlInputValuePanel.SIPrefixesEnum.Non;
        #endregion

        #region Public Events

        /// <summary>
        /// Raised through the IsEnabled mirror setter or through an IsReadOnly change.
        /// </summary>
        protected virtual void OnIsEnabledChanged(DataGridColumnEventArgs e) { IsEnabledChanged?.Invoke(this, e); }
        #endregion
    }

    /// <summary>
    /// Check box column adding IsEnabled and RowSpan, a binding for the check value, padding, and
    /// flags that mark the header check box column and choose two-way binding.
    /// </summary>
    public class UctlDataGridCheckBoxColumn : DataGridCheckBoxColumn, IUctlDataGridColumn
    {
        #region Public Events

        public event EventHandler<DataGridColumnEventArgs> IsEnabledChanged;
        public event EventHandler<DataGridColumnEventArgs> RowSpanChanged;
        protected virtual void OnRowSpanChanged(DataGridColumnEventArgs e) { RowSpanChanged?.Invoke(this, e); }

        #endregion

        #region Public Propertys

        /// <summary>
        /// Registered default true, mirrored into the field below by the callback.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register(
            "IsEnabled",
            typeof(bool),
            typeof(UctlDataGridCheckBoxColumn),
            new PropertyMetadata(true, new PropertyChangedCallback((sender, e) => ((UctlDataGridCheckBoxColumn)sender).OnIsEnabledChanged(sender, e))));
        public bool IsEnabled
        {
            get
            {
                return HasIsEnabled;
            }
            set
            {
                SetValue(IsEnabledProperty, value);
            }
        }
        /// <summary>
        /// Starts at true to match the registered default.
        /// </summary>
        private bool _HasIsEnabled = true;
        private bool HasIsEnabled
        {
            get
            {
                return _HasIsEnabled;
            }
            set
            {
                if (_HasIsEnabled != value)
                {
                    _HasIsEnabled = value;
                    // Args carry whatever ColumnIndex holds when the change arrives.
                    OnIsEnabledChanged(new DataGridColumnEventArgs(ColumnIndex));
                }
            }
        }
        private void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HasIsEnabled = (bool)e.NewValue;
        }

        /// <summary>
        /// Comma-separated row span, default "1".
        /// </summary>
        public static readonly DependencyProperty RowSpanProperty = DependencyProperty.Register(
            "RowSpan",
            typeof(string),
            typeof(UctlDataGridCheckBoxColumn),
            new PropertyMetadata("1", new PropertyChangedCallback((sender, e) => ((UctlDataGridCheckBoxColumn)sender).OnRowSpanChanged(sender, e))));
        public string RowSpan
        {
            get
            {
                return HasRowSpan;
            }
            set
            {
                SetValue(RowSpanProperty, value);
            }
        }
        private string _HasRowSpan = "1";
        private string HasRowSpan
        {
            get
            {
                return _HasRowSpan;
            }
            set
            {
                if (_HasRowSpan != value)
                {
                    _HasRowSpan = value;
                    // Fires only when the new string differs from the stored one.
                    OnRowSpanChanged(new DataGridColumnEventArgs(ColumnIndex));
                }
            }
        }
        private void OnRowSpanChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HasRowSpan = (string)e.NewValue;
        }

        /// <summary>
        /// Each read returns a new array: "1,1" gives [1, 1]; an unparsable piece throws
        /// FormatException.
        /// </summary>
        public int[] RowSpanArray
        {
            get
            {
                return HasRowSpan.Split(',').Select((s) => { return int.Parse(s); }).ToArray();
            }
        }

        public int HeaderColumnSpan { get; set; }

        /// <summary>
        /// Supplies the index in this column's event args; it is never assigned here.
        /// </summary>
        public int ColumnIndex { get; set; }

        /// <summary>The row item's check state the cell's CheckBox shows.</summary>
        public Windows.UI.Xaml.Data.Binding Value { get; set; }
        /// <summary>
        /// A plain Thickness property that starts at all zeros and raises no event.
        /// </summary>
        public Thickness Padding { get; set; }
        /// <summary>The column the grid's AllSelect checks and clears.</summary>
        public bool IsHeadCheck { get; set; }
        /// <summary>"Binding": the CheckBox is bound both ways to Value's path, so a click and AllSelect reach the item.</summary>
        public string IsAllBinding { get; set; }
        #endregion

        #region Public Events

        /// <summary>
        /// The only place IsEnabledChanged is raised for this column.
        /// </summary>
        protected virtual void OnIsEnabledChanged(DataGridColumnEventArgs e) { IsEnabledChanged?.Invoke(this, e); }
        #endregion
    }

    /// <summary>
    /// Event data for the column-level changes above; its ColumnIndex is a copy taken when the
    /// event is raised and has a public setter, so a handler can overwrite it.
    /// </summary>
    public class DataGridColumnEventArgs : EventArgs
    {
        public int ColumnIndex { get; set; }

        /// <summary>
        /// Stores i as given, with no range check, so a negative index passes through unchanged.
        /// </summary>
        public DataGridColumnEventArgs(int i)
        {
            ColumnIndex = i;
        }
    }
}
