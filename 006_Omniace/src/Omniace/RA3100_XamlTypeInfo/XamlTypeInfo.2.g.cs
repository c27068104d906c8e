namespace Omniace.RA3100_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {
        private Windows.UI.Xaml.Markup.IXamlType CreateXamlType(int typeIndex)
        {
            global::Windows.UI.Xaml.Markup.IXamlType xamlType = null;
            string typeName = _typeNameTable[typeIndex];
            global::System.Type userType = _typeTable[typeIndex];
            switch (typeIndex)
            {
                case 0:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Prism.Windows.PrismApplication"));
                        userXamlType.AddMemberName("Container");
                        xamlType = userXamlType;
                    }
                    break;

                case 1:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Application"));
                        userXamlType.AddMemberName("IsSuspending");
                        xamlType = userXamlType;
                    }
                    break;

                case 2:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 3:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, null);
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 4:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 5:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 6:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 7:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 8:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.ItemsControl"));
                        userXamlType.Activator = Activate_8_Carousel;
                        userXamlType.AddMemberName("EasingFunction");
                        userXamlType.AddMemberName("SelectedItem");
                        userXamlType.AddMemberName("SelectedIndex");
                        userXamlType.AddMemberName("TransitionDuration");
                        userXamlType.AddMemberName("ItemDepth");
                        userXamlType.AddMemberName("ItemMargin");
                        userXamlType.AddMemberName("InvertPositive");
                        userXamlType.AddMemberName("ItemRotationX");
                        userXamlType.AddMemberName("ItemRotationY");
                        userXamlType.AddMemberName("ItemRotationZ");
                        userXamlType.AddMemberName("Orientation");
                        xamlType = userXamlType;
                    }
                    break;

                case 9:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 10:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 11:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 12:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 13:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 14:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 15:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Control"));
                        userXamlType.Activator = Activate_15_DataGrid;
                        userXamlType.AddMemberName("DragIndicatorStyle");
                        userXamlType.AddMemberName("DropLocationIndicatorStyle");
                        userXamlType.AddMemberName("HorizontalGridLinesBrush");
                        userXamlType.AddMemberName("VerticalGridLinesBrush");
                        userXamlType.AddMemberName("AlternatingRowBackground");
                        userXamlType.AddMemberName("AlternatingRowForeground");
                        userXamlType.AddMemberName("AreRowDetailsFrozen");
                        userXamlType.AddMemberName("AreRowGroupHeadersFrozen");
                        userXamlType.AddMemberName("AutoGenerateColumns");
                        userXamlType.AddMemberName("CanUserReorderColumns");
                        userXamlType.AddMemberName("CanUserResizeColumns");
                        userXamlType.AddMemberName("CanUserSortColumns");
                        userXamlType.AddMemberName("CellStyle");
                        userXamlType.AddMemberName("ClipboardCopyMode");
                        userXamlType.AddMemberName("ColumnHeaderHeight");
                        userXamlType.AddMemberName("ColumnHeaderStyle");
                        userXamlType.AddMemberName("ColumnWidth");
                        userXamlType.AddMemberName("DataFetchSize");
                        userXamlType.AddMemberName("FrozenColumnCount");
                        userXamlType.AddMemberName("GridLinesVisibility");
                        userXamlType.AddMemberName("HeadersVisibility");
                        userXamlType.AddMemberName("HorizontalScrollBarVisibility");
                        userXamlType.AddMemberName("IsReadOnly");
                        userXamlType.AddMemberName("IsValid");
                        userXamlType.AddMemberName("IncrementalLoadingThreshold");
                        userXamlType.AddMemberName("IncrementalLoadingTrigger");
                        userXamlType.AddMemberName("ItemsSource");
                        userXamlType.AddMemberName("MaxColumnWidth");
                        userXamlType.AddMemberName("MinColumnWidth");
                        userXamlType.AddMemberName("RowBackground");
                        userXamlType.AddMemberName("RowDetailsTemplate");
                        userXamlType.AddMemberName("RowDetailsVisibilityMode");
                        userXamlType.AddMemberName("RowForeground");
                        userXamlType.AddMemberName("RowHeight");
                        userXamlType.AddMemberName("RowHeaderWidth");
                        userXamlType.AddMemberName("RowHeaderStyle");
                        userXamlType.AddMemberName("RowStyle");
                        userXamlType.AddMemberName("SelectionMode");
                        userXamlType.AddMemberName("SelectedIndex");
                        userXamlType.AddMemberName("SelectedItem");
                        userXamlType.AddMemberName("VerticalScrollBarVisibility");
                        userXamlType.AddMemberName("Columns");
                        userXamlType.AddMemberName("CurrentColumn");
                        userXamlType.AddMemberName("RowGroupHeaderPropertyNameAlternative");
                        userXamlType.AddMemberName("RowGroupHeaderStyles");
                        userXamlType.AddMemberName("SelectedItems");
                        xamlType = userXamlType;
                    }
                    break;

                case 16:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 17:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 18:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 19:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                        userXamlType.AddEnumValue("None", global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridClipboardCopyMode.None);
                        userXamlType.AddEnumValue("ExcludeHeader", global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridClipboardCopyMode.ExcludeHeader);
                        userXamlType.AddEnumValue("IncludeHeader", global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridClipboardCopyMode.IncludeHeader);
                        xamlType = userXamlType;
                    }
                    break;

                case 20:
                    xamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                    break;

                case 21:
                    xamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    break;

                case 22:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                        userXamlType.CreateFromStringMethod = (x) => { return (object) global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridLength.ConvertFromString(x); };
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 23:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                        userXamlType.AddEnumValue("None", global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridGridLinesVisibility.None);
                        userXamlType.AddEnumValue("Horizontal", global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridGridLinesVisibility.Horizontal);
                        userXamlType.AddEnumValue("Vertical", global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridGridLinesVisibility.Vertical);
                        userXamlType.AddEnumValue("All", global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridGridLinesVisibility.All);
                        xamlType = userXamlType;
                    }
                    break;

                case 24:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                        userXamlType.AddEnumValue("None", global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridHeadersVisibility.None);
                        userXamlType.AddEnumValue("Column", global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridHeadersVisibility.Column);
                        userXamlType.AddEnumValue("Row", global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridHeadersVisibility.Row);
                        userXamlType.AddEnumValue("All", global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridHeadersVisibility.All);
                        xamlType = userXamlType;
                    }
                    break;

                case 25:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 26:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 27:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, null);
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 28:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 29:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                        userXamlType.AddEnumValue("VisibleWhenSelected", global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridRowDetailsVisibilityMode.VisibleWhenSelected);
                        userXamlType.AddEnumValue("Visible", global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridRowDetailsVisibilityMode.Visible);
                        userXamlType.AddEnumValue("Collapsed", global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridRowDetailsVisibilityMode.Collapsed);
                        xamlType = userXamlType;
                    }
                    break;

                case 30:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                        userXamlType.AddEnumValue("Extended", global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridSelectionMode.Extended);
                        userXamlType.AddEnumValue("Single", global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridSelectionMode.Single);
                        xamlType = userXamlType;
                    }
                    break;

                case 31:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Collections.ObjectModel.Collection`1<Microsoft.Toolkit.Uwp.UI.Controls.DataGridColumn>"));
                        userXamlType.CollectionAdd = VectorAdd_31_ObservableCollection;
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 32:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_32_Collection;
                        userXamlType.CollectionAdd = VectorAdd_32_Collection;
                        xamlType = userXamlType;
                    }
                    break;

                case 33:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.DependencyObject"));
                        userXamlType.AddMemberName("ActualWidth");
                        userXamlType.AddMemberName("CanUserReorder");
                        userXamlType.AddMemberName("CanUserResize");
                        userXamlType.AddMemberName("CanUserSort");
                        userXamlType.AddMemberName("CellStyle");
                        userXamlType.AddMemberName("ClipboardContentBinding");
                        userXamlType.AddMemberName("DisplayIndex");
                        userXamlType.AddMemberName("DragIndicatorStyle");
                        userXamlType.AddMemberName("HeaderStyle");
                        userXamlType.AddMemberName("Header");
                        userXamlType.AddMemberName("IsAutoGenerated");
                        userXamlType.AddMemberName("IsFrozen");
                        userXamlType.AddMemberName("IsReadOnly");
                        userXamlType.AddMemberName("MaxWidth");
                        userXamlType.AddMemberName("MinWidth");
                        userXamlType.AddMemberName("SortDirection");
                        userXamlType.AddMemberName("Tag");
                        userXamlType.AddMemberName("Visibility");
                        userXamlType.AddMemberName("Width");
                        xamlType = userXamlType;
                    }
                    break;

                case 34:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 35:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 36:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                        userXamlType.SetBoxedType(GetXamlTypeByName("Microsoft.Toolkit.Uwp.UI.Controls.DataGridSortDirection"));
                        userXamlType.BoxInstance = userXamlType.BoxType<global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridSortDirection>;
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 37:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                        userXamlType.AddEnumValue("Ascending", global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridSortDirection.Ascending);
                        userXamlType.AddEnumValue("Descending", global::Microsoft.Toolkit.Uwp.UI.Controls.DataGridSortDirection.Descending);
                        xamlType = userXamlType;
                    }
                    break;

                case 38:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 39:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 40:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Collections.ObjectModel.Collection`1<Windows.UI.Xaml.Style>"));
                        userXamlType.CollectionAdd = VectorAdd_40_ObservableCollection;
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 41:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_41_Collection;
                        userXamlType.CollectionAdd = VectorAdd_41_Collection;
                        xamlType = userXamlType;
                    }
                    break;

                case 42:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, null);
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 43:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.ContentControl"));
                        userXamlType.Activator = Activate_43_DataGridColumnHeader;
                        userXamlType.AddMemberName("SeparatorBrush");
                        userXamlType.AddMemberName("SeparatorVisibility");
                        xamlType = userXamlType;
                    }
                    break;

                case 44:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 45:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.ContentControl"));
                        userXamlType.Activator = Activate_45_DataGridRowHeader;
                        userXamlType.AddMemberName("SeparatorBrush");
                        userXamlType.AddMemberName("SeparatorVisibility");
                        xamlType = userXamlType;
                    }
                    break;

                case 46:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Control"));
                        userXamlType.Activator = Activate_46_DataGridRow;
                        userXamlType.AddMemberName("DetailsTemplate");
                        userXamlType.AddMemberName("DetailsVisibility");
                        userXamlType.AddMemberName("Header");
                        userXamlType.AddMemberName("HeaderStyle");
                        userXamlType.AddMemberName("IsValid");
                        xamlType = userXamlType;
                    }
                    break;

                case 47:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.ContentControl"));
                        userXamlType.Activator = Activate_47_DataGridCell;
                        userXamlType.AddMemberName("IsValid");
                        xamlType = userXamlType;
                    }
                    break;

                case 48:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Grid"));
                        userXamlType.Activator = Activate_48_DataGridFrozenGrid;
                        userXamlType.AddMemberName("IsFrozen");
                        xamlType = userXamlType;
                    }
                    break;

                case 49:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 50:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 51:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Panel"));
                        userXamlType.Activator = Activate_51_DataGridCellsPresenter;
                        xamlType = userXamlType;
                    }
                    break;

                case 52:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Panel"));
                        userXamlType.Activator = Activate_52_DataGridDetailsPresenter;
                        userXamlType.AddMemberName("ContentHeight");
                        xamlType = userXamlType;
                    }
                    break;

                case 53:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Panel"));
                        userXamlType.Activator = Activate_53_DataGridColumnHeadersPresenter;
                        xamlType = userXamlType;
                    }
                    break;

                case 54:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Panel"));
                        userXamlType.Activator = Activate_54_DataGridRowsPresenter;
                        xamlType = userXamlType;
                    }
                    break;

                case 55:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Panel"));
                        userXamlType.Activator = Activate_55_CarouselPanel;
                        userXamlType.AddMemberName("Carousel");
                        xamlType = userXamlType;
                    }
                    break;

                case 56:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_56_BooleanToVisibilityConverter;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 57:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 58:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 59:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 60:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 61:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 62:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 63:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_63_NullableBooleanToBooleanConverter;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 64:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.AddMemberName("Result");
                        userXamlType.AddMemberName("SlotAllChangeClickCommand");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 65:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                        userXamlType.AddEnumValue("OK", global::Omniace.UserControls.UctlDialogBox.DialogResult.OK);
                        userXamlType.AddEnumValue("Cancel", global::Omniace.UserControls.UctlDialogBox.DialogResult.Cancel);
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 66:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Prism.Commands.DelegateCommandBase"));
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 67:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        xamlType = userXamlType;
                    }
                    break;

                case 68:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_68_UctlChSelectChs;
                        userXamlType.AddMemberName("SlotNo");
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 69:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Prism.Windows.Mvvm.ViewModelBase"));
                        userXamlType.SetIsReturnTypeStub();
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 70:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Prism.Mvvm.BindableBase"));
                        userXamlType.Activator = Activate_70_ViewModelBase;
                        xamlType = userXamlType;
                    }
                    break;

                case 71:
                    xamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    break;

                case 72:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_72_UctlChSelect;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 73:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_73_BooleanToOnOffConverter;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 74:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_74_Enum2TextConverter;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 75:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_75_EnumMatchToBooleanConverter;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 76:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_76_IndexToColorBrushConverter;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 77:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_77_BooleanToUnVisibilityConverter;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 78:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 79:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 80:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 81:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_81_UctlChSettingRA30_104Advanced;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 82:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 83:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_83_CBoolNegativeConverter;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 84:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_84_EnumMatchToVisibilityConverter;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 85:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 86:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 87:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 88:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 89:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_89_EnumMatchToInvertBooleanConverter;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 90:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_90_EnumMatchToInvertVisibilityConverter;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 91:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 92:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_92_UctlInputValueBox;
                        userXamlType.AddMemberName("InputValueType");
                        userXamlType.AddMemberName("InputValue");
                        userXamlType.AddMemberName("InputValueMax");
                        userXamlType.AddMemberName("InputValueMin");
                        userXamlType.AddMemberName("CoarseAdjustValue");
                        userXamlType.AddMemberName("FineAdjustValue");
                        userXamlType.AddMemberName("PrependText");
                        userXamlType.AddMemberName("Unit");
                        userXamlType.AddMemberName("Format");
                        userXamlType.AddMemberName("DecimalPlace");
                        userXamlType.AddMemberName("SIPrefixes");
                        userXamlType.AddMemberName("Foreground");
                        userXamlType.AddMemberName("ConstInputValueMax");
                        userXamlType.AddMemberName("ConstInputValueMin");
                        userXamlType.AddMemberName("ConstCoarseAdjustValue");
                        userXamlType.AddMemberName("ConstFineAdjustValue");
                        userXamlType.AddMemberName("Title");
                        userXamlType.AddMemberName("Text");
                        userXamlType.AddMemberName("_InputValueText");
                        userXamlType.AddMemberName("_FormatText");
                        userXamlType.AddMemberName("_PrependTextText");
                        userXamlType.AddMemberName("_UnitText");
                        userXamlType.AddMemberName("IsError");
                        userXamlType.AddMemberName("JogdialStatus");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 93:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                        userXamlType.AddEnumValue("Double", global::Omniace.UserControls.UctlInputValueBox.InputValueTypeEnum.Double);
                        userXamlType.AddEnumValue("Float", global::Omniace.UserControls.UctlInputValueBox.InputValueTypeEnum.Float);
                        userXamlType.AddEnumValue("Int32", global::Omniace.UserControls.UctlInputValueBox.InputValueTypeEnum.Int32);
                        userXamlType.AddEnumValue("UInt32", global::Omniace.UserControls.UctlInputValueBox.InputValueTypeEnum.UInt32);
                        userXamlType.AddEnumValue("Long", global::Omniace.UserControls.UctlInputValueBox.InputValueTypeEnum.Long);
                        userXamlType.AddEnumValue("ULong", global::Omniace.UserControls.UctlInputValueBox.InputValueTypeEnum.ULong);
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 94:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                        userXamlType.AddEnumValue("n", global::Omniace.UserControls.UctlInputValuePanel.SIPrefixesEnum.n);
                        userXamlType.AddEnumValue("μ", global::Omniace.UserControls.UctlInputValuePanel.SIPrefixesEnum.μ);
                        userXamlType.AddEnumValue("m", global::Omniace.UserControls.UctlInputValuePanel.SIPrefixesEnum.m);
                        userXamlType.AddEnumValue("Non", global::Omniace.UserControls.UctlInputValuePanel.SIPrefixesEnum.Non);
                        userXamlType.AddEnumValue("k", global::Omniace.UserControls.UctlInputValuePanel.SIPrefixesEnum.k);
                        userXamlType.AddEnumValue("M", global::Omniace.UserControls.UctlInputValuePanel.SIPrefixesEnum.M);
                        userXamlType.AddEnumValue("G", global::Omniace.UserControls.UctlInputValuePanel.SIPrefixesEnum.G);
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 95:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 96:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 97:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_97_UctlChSettingRA30_109Sensor;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 98:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 99:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 100:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 101:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 102:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 103:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 104:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 105:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 106:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_106_BooleanToInvertVisibilityConverter;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 107:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.AddMemberName("ClickCommand");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 108:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_108_UctlChSettingSlotAll;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 109:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_109_UctlChSettingUnknown;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 110:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_110_UctlDataGrid;
                        userXamlType.AddMemberName("ScrollEnabled");
                        userXamlType.AddMemberName("ScrollMaxHeight");
                        userXamlType.AddMemberName("BorderBrush");
                        userXamlType.AddMemberName("HeaderFontWeight");
                        userXamlType.AddMemberName("HeaderForeground");
                        userXamlType.AddMemberName("HeaderBorderBrush");
                        userXamlType.AddMemberName("HeaderBackground");
                        userXamlType.AddMemberName("ColumnHeaderHorizontalAlignment");
                        userXamlType.AddMemberName("ItemsSource");
                        userXamlType.AddMemberName("Columns");
                        userXamlType.AddMemberName("HeadersVisibility");
                        userXamlType.AddMemberName("ColumnHeaderHeight");
                        userXamlType.AddMemberName("ColumnHeaderVerticalAlignment");
                        userXamlType.AddMemberName("HeaderFontSize");
                        userXamlType.AddMemberName("ScrollHeight");
                        userXamlType.AddMemberName("RowHeight");
                        userXamlType.AddMemberName("BackColor");
                        userXamlType.AddMemberName("VerticalOffset");
                        userXamlType.AddMemberName("IsMultiPage");
                        userXamlType.AddMemberName("PageNo");
                        userXamlType.AddMemberName("ItemTotalCount");
                        userXamlType.AddMemberName("MovePageIsEnabled");
                        userXamlType.AddMemberName("AllSelect");
                        userXamlType.AddMemberName("AfterLoad");
                        userXamlType.AddMemberName("HasRowHeight");
                        userXamlType.AddMemberName("Rows");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 111:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 112:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 113:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 114:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 115:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Collections.ObjectModel.Collection`1<Windows.UI.Xaml.Media.SolidColorBrush>"));
                        userXamlType.CollectionAdd = VectorAdd_115_ObservableCollection;
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 116:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_116_Collection;
                        userXamlType.CollectionAdd = VectorAdd_116_Collection;
                        xamlType = userXamlType;
                    }
                    break;

                case 117:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.CollectionAdd = VectorAdd_117_ReadOnlyCollection;
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 118:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.AddMemberName("Cells");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 119:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.CollectionAdd = VectorAdd_119_ReadOnlyCollection;
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 120:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Grid"));
                        userXamlType.AddMemberName("RowIndex");
                        userXamlType.AddMemberName("ColumnIndex");
                        userXamlType.AddMemberName("Border");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 121:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 122:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.Toolkit.Uwp.UI.Controls.DataGridCheckBoxColumn"));
                        userXamlType.Activator = Activate_122_UctlDataGridCheckBoxColumn;
                        userXamlType.AddMemberName("IsEnabled");
                        userXamlType.AddMemberName("RowSpan");
                        userXamlType.AddMemberName("RowSpanArray");
                        userXamlType.AddMemberName("HeaderColumnSpan");
                        userXamlType.AddMemberName("ColumnIndex");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 123:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.Toolkit.Uwp.UI.Controls.DataGridBoundColumn"));
                        userXamlType.Activator = Activate_123_DataGridCheckBoxColumn;
                        userXamlType.AddMemberName("IsThreeState");
                        xamlType = userXamlType;
                    }
                    break;

                case 124:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.Toolkit.Uwp.UI.Controls.DataGridColumn"));
                        userXamlType.AddMemberName("ElementStyle");
                        userXamlType.AddMemberName("EditingElementStyle");
                        userXamlType.AddMemberName("Binding");
                        userXamlType.AddMemberName("ClipboardContentBinding");
                        xamlType = userXamlType;
                    }
                    break;

                case 125:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Array"));
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 126:
                    xamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                    break;

                case 127:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.Toolkit.Uwp.UI.Controls.DataGridTextColumn"));
                        userXamlType.Activator = Activate_127_UctlDataGridTextBlockColumn;
                        userXamlType.AddMemberName("TextAlignment");
                        userXamlType.AddMemberName("TextWrapping");
                        userXamlType.AddMemberName("IsEnabled");
                        userXamlType.AddMemberName("RowSpan");
                        userXamlType.AddMemberName("RowSpanArray");
                        userXamlType.AddMemberName("ViewboxEnable");
                        userXamlType.AddMemberName("Background");
                        userXamlType.AddMemberName("HeaderColumnSpan");
                        userXamlType.AddMemberName("ColumnIndex");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 128:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.Toolkit.Uwp.UI.Controls.DataGridBoundColumn"));
                        userXamlType.Activator = Activate_128_DataGridTextColumn;
                        userXamlType.AddMemberName("FontFamily");
                        userXamlType.AddMemberName("FontSize");
                        userXamlType.AddMemberName("FontStyle");
                        userXamlType.AddMemberName("FontWeight");
                        userXamlType.AddMemberName("Foreground");
                        xamlType = userXamlType;
                    }
                    break;

                case 129:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 130:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 131:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 132:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                        userXamlType.AddEnumValue("Normal", global::Windows.UI.Text.FontStyle.Normal);
                        userXamlType.AddEnumValue("Oblique", global::Windows.UI.Text.FontStyle.Oblique);
                        userXamlType.AddEnumValue("Italic", global::Windows.UI.Text.FontStyle.Italic);
                        xamlType = userXamlType;
                    }
                    break;

                case 133:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_133_UctlConfigList;
                        userXamlType.AddMemberName("ConfigInfos");
                        userXamlType.AddMemberName("MediaConfigInfos");
                        userXamlType.AddMemberName("SelectionMode");
                        userXamlType.AddMemberName("SelectedItem");
                        userXamlType.AddMemberName("ListWidth");
                        userXamlType.AddMemberName("ScrollMaxHeight");
                        userXamlType.AddMemberName("ScrollHeight");
                        userXamlType.AddMemberName("MaskHeight");
                        userXamlType.AddMemberName("MaskWidth");
                        userXamlType.AddMemberName("MaskVisibility");
                        userXamlType.AddMemberName("FileName");
                        userXamlType.AddMemberName("Created");
                        userXamlType.AddMemberName("ComputerName");
                        userXamlType.AddMemberName("Version");
                        userXamlType.AddMemberName("FileSize");
                        userXamlType.AddMemberName("ControlMode");
                        userXamlType.AddMemberName("RecordMode");
                        userXamlType.AddMemberName("PrinterActive");
                        userXamlType.AddMemberName("SSDActive");
                        userXamlType.AddMemberName("MemoryActive");
                        userXamlType.AddMemberName("PrinterSamplingTime");
                        userXamlType.AddMemberName("PrinterDataType");
                        userXamlType.AddMemberName("PrinterRealTime");
                        userXamlType.AddMemberName("SSDSamplingTime");
                        userXamlType.AddMemberName("SSDDataType");
                        userXamlType.AddMemberName("MemorySamplingTime");
                        userXamlType.AddMemberName("MemoryDataType");
                        userXamlType.AddMemberName("IPAddress");
                        userXamlType.AddMemberName("WebServerActive");
                        userXamlType.AddMemberName("FTPServerActive");
                        userXamlType.AddMemberName("DataTransferActive");
                        userXamlType.AddMemberName("AutoDelete");
                        userXamlType.AddMemberName("Slot1Module");
                        userXamlType.AddMemberName("Slot2Module");
                        userXamlType.AddMemberName("Slot3Module");
                        userXamlType.AddMemberName("Slot4Module");
                        userXamlType.AddMemberName("Slot5Module");
                        userXamlType.AddMemberName("Slot6Module");
                        userXamlType.AddMemberName("Slot7Module");
                        userXamlType.AddMemberName("Slot8Module");
                        userXamlType.AddMemberName("Slot9Module");
                        userXamlType.AddMemberName("Slot1ModuleVersion");
                        userXamlType.AddMemberName("Slot2ModuleVersion");
                        userXamlType.AddMemberName("Slot3ModuleVersion");
                        userXamlType.AddMemberName("Slot4ModuleVersion");
                        userXamlType.AddMemberName("Slot5ModuleVersion");
                        userXamlType.AddMemberName("Slot6ModuleVersion");
                        userXamlType.AddMemberName("Slot7ModuleVersion");
                        userXamlType.AddMemberName("Slot8ModuleVersion");
                        userXamlType.AddMemberName("Slot9ModuleVersion");
                        userXamlType.AddMemberName("MediaSelect");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 134:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Collections.ObjectModel.Collection`1<Omniace.Models.ConfigInfo>"));
                        userXamlType.CollectionAdd = VectorAdd_134_ObservableCollection;
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 135:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_135_Collection;
                        userXamlType.CollectionAdd = VectorAdd_135_Collection;
                        xamlType = userXamlType;
                    }
                    break;

                case 136:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Prism.Windows.Mvvm.ViewModelBase"));
                        userXamlType.Activator = Activate_136_ConfigInfo;
                        userXamlType.AddMemberName("Path");
                        userXamlType.AddMemberName("FolderName");
                        userXamlType.AddMemberName("File");
                        userXamlType.AddMemberName("FileName");
                        userXamlType.AddMemberName("Checked");
                        userXamlType.AddMemberName("FTP");
                        userXamlType.AddMemberName("FTPFileName");
                        userXamlType.AddMemberName("Name");
                        userXamlType.AddMemberName("Created");
                        userXamlType.AddMemberName("IsReadedDetailedInfo");
                        userXamlType.AddMemberName("ComputerName");
                        userXamlType.AddMemberName("Major");
                        userXamlType.AddMemberName("Minor");
                        userXamlType.AddMemberName("Revision");
                        userXamlType.AddMemberName("Beta");
                        userXamlType.AddMemberName("Version");
                        userXamlType.AddMemberName("FileSize");
                        userXamlType.AddMemberName("ControlMode");
                        userXamlType.AddMemberName("RecordMode");
                        userXamlType.AddMemberName("CustomFunctionStartTrig");
                        userXamlType.AddMemberName("CustomFunctionStopTrig");
                        userXamlType.AddMemberName("CustomFunctionRepeatRecord");
                        userXamlType.AddMemberName("CustomFunctionIntervalTime");
                        userXamlType.AddMemberName("CustomFunctionStartTime");
                        userXamlType.AddMemberName("CustomFunctionWindowRecord");
                        userXamlType.AddMemberName("PrinterActive");
                        userXamlType.AddMemberName("SSDActive");
                        userXamlType.AddMemberName("MemoryActive");
                        userXamlType.AddMemberName("PrinterSamplingTime");
                        userXamlType.AddMemberName("SSDSamplingTime");
                        userXamlType.AddMemberName("MemorySamplingTime");
                        userXamlType.AddMemberName("PrinterDataType");
                        userXamlType.AddMemberName("SSDDataType");
                        userXamlType.AddMemberName("MemoryDataType");
                        userXamlType.AddMemberName("IPAddressDHCP");
                        userXamlType.AddMemberName("IPAddress");
                        userXamlType.AddMemberName("WebServerActive");
                        userXamlType.AddMemberName("FTPServerActive");
                        userXamlType.AddMemberName("DataTransferActive");
                        userXamlType.AddMemberName("AutoDelete");
                        userXamlType.AddMemberName("SlotModuleName");
                        userXamlType.AddMemberName("SlotModuleVersion");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 137:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 138:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 139:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                        userXamlType.AddEnumValue("RandD", global::Omniace.Models.RA3100RecordParameter.ControlModeEnum.RandD);
                        userXamlType.AddEnumValue("MFG", global::Omniace.Models.RA3100RecordParameter.ControlModeEnum.MFG);
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 140:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                        userXamlType.AddEnumValue("Normal", global::Omniace.Models.RA3100RecordParameter.PresetEnum.Normal);
                        userXamlType.AddEnumValue("StartTime", global::Omniace.Models.RA3100RecordParameter.PresetEnum.StartTime);
                        userXamlType.AddEnumValue("StartTrigger", global::Omniace.Models.RA3100RecordParameter.PresetEnum.StartTrigger);
                        userXamlType.AddEnumValue("Interval", global::Omniace.Models.RA3100RecordParameter.PresetEnum.Interval);
                        userXamlType.AddEnumValue("StartTime_StartTrigger", global::Omniace.Models.RA3100RecordParameter.PresetEnum.StartTime_StartTrigger);
                        userXamlType.AddEnumValue("StartTrigger_Interval", global::Omniace.Models.RA3100RecordParameter.PresetEnum.StartTrigger_Interval);
                        userXamlType.AddEnumValue("StartTime_Interval", global::Omniace.Models.RA3100RecordParameter.PresetEnum.StartTime_Interval);
                        userXamlType.AddEnumValue("StartTime_StartTrigger_Interval", global::Omniace.Models.RA3100RecordParameter.PresetEnum.StartTime_StartTrigger_Interval);
                        userXamlType.AddEnumValue("Window", global::Omniace.Models.RA3100RecordParameter.PresetEnum.Window);
                        userXamlType.AddEnumValue("Custom", global::Omniace.Models.RA3100RecordParameter.PresetEnum.Custom);
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 141:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                        userXamlType.AddEnumValue("S0_167Hz", global::Omniace.Models.SamplingTime.SamplingTimeSelect.S0_167Hz);
                        userXamlType.AddEnumValue("S0_333Hz", global::Omniace.Models.SamplingTime.SamplingTimeSelect.S0_333Hz);
                        userXamlType.AddEnumValue("S0_833Hz", global::Omniace.Models.SamplingTime.SamplingTimeSelect.S0_833Hz);
                        userXamlType.AddEnumValue("S1Hz", global::Omniace.Models.SamplingTime.SamplingTimeSelect.S1Hz);
                        userXamlType.AddEnumValue("S2Hz", global::Omniace.Models.SamplingTime.SamplingTimeSelect.S2Hz);
                        userXamlType.AddEnumValue("S5Hz", global::Omniace.Models.SamplingTime.SamplingTimeSelect.S5Hz);
                        userXamlType.AddEnumValue("S10Hz", global::Omniace.Models.SamplingTime.SamplingTimeSelect.S10Hz);
                        userXamlType.AddEnumValue("S20Hz", global::Omniace.Models.SamplingTime.SamplingTimeSelect.S20Hz);
                        userXamlType.AddEnumValue("S50Hz", global::Omniace.Models.SamplingTime.SamplingTimeSelect.S50Hz);
                        userXamlType.AddEnumValue("S100Hz", global::Omniace.Models.SamplingTime.SamplingTimeSelect.S100Hz);
                        userXamlType.AddEnumValue("S200Hz", global::Omniace.Models.SamplingTime.SamplingTimeSelect.S200Hz);
                        userXamlType.AddEnumValue("S500Hz", global::Omniace.Models.SamplingTime.SamplingTimeSelect.S500Hz);
                        userXamlType.AddEnumValue("S1kHz", global::Omniace.Models.SamplingTime.SamplingTimeSelect.S1kHz);
                        userXamlType.AddEnumValue("S2kHz", global::Omniace.Models.SamplingTime.SamplingTimeSelect.S2kHz);
                        userXamlType.AddEnumValue("S5kHz", global::Omniace.Models.SamplingTime.SamplingTimeSelect.S5kHz);
                        userXamlType.AddEnumValue("S10kHz", global::Omniace.Models.SamplingTime.SamplingTimeSelect.S10kHz);
                        userXamlType.AddEnumValue("S20kHz", global::Omniace.Models.SamplingTime.SamplingTimeSelect.S20kHz);
                        userXamlType.AddEnumValue("S50kHz", global::Omniace.Models.SamplingTime.SamplingTimeSelect.S50kHz);
                        userXamlType.AddEnumValue("S100kHz", global::Omniace.Models.SamplingTime.SamplingTimeSelect.S100kHz);
                        userXamlType.AddEnumValue("S200kHz", global::Omniace.Models.SamplingTime.SamplingTimeSelect.S200kHz);
                        userXamlType.AddEnumValue("S500kHz", global::Omniace.Models.SamplingTime.SamplingTimeSelect.S500kHz);
                        userXamlType.AddEnumValue("S1MHz", global::Omniace.Models.SamplingTime.SamplingTimeSelect.S1MHz);
                        userXamlType.AddEnumValue("S2MHz", global::Omniace.Models.SamplingTime.SamplingTimeSelect.S2MHz);
                        userXamlType.AddEnumValue("S5MHz", global::Omniace.Models.SamplingTime.SamplingTimeSelect.S5MHz);
                        userXamlType.AddEnumValue("S10MHz", global::Omniace.Models.SamplingTime.SamplingTimeSelect.S10MHz);
                        userXamlType.AddEnumValue("S20MHz", global::Omniace.Models.SamplingTime.SamplingTimeSelect.S20MHz);
                        userXamlType.AddEnumValue("USER", global::Omniace.Models.SamplingTime.SamplingTimeSelect.USER);
                        userXamlType.AddEnumValue("EXTERNAL", global::Omniace.Models.SamplingTime.SamplingTimeSelect.EXTERNAL);
                        userXamlType.AddEnumValue("EXTERNALSSD", global::Omniace.Models.SamplingTime.SamplingTimeSelect.EXTERNALSSD);
                        userXamlType.AddEnumValue("EXTERNALPRT", global::Omniace.Models.SamplingTime.SamplingTimeSelect.EXTERNALPRT);
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 142:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                        userXamlType.AddEnumValue("Normal", global::Omniace.Models.RA3100RecordParameter.SampleDataType.Normal);
                        userXamlType.AddEnumValue("PP", global::Omniace.Models.RA3100RecordParameter.SampleDataType.PP);
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 143:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 144:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Array"));
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 145:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_145_UctlConnectionTarget;
                        userXamlType.AddMemberName("ClickConnectionTarget");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 146:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_146_UctlCsvList;
                        userXamlType.AddMemberName("CsvInfos");
                        userXamlType.AddMemberName("MediaCsvInfos");
                        userXamlType.AddMemberName("ScrollMaxHeight");
                        userXamlType.AddMemberName("ScrollHeight");
                        userXamlType.AddMemberName("MaskHeight");
                        userXamlType.AddMemberName("MaskWidth");
                        userXamlType.AddMemberName("MaskVisibility");
                        userXamlType.AddMemberName("AllSelect");
                        userXamlType.AddMemberName("MediaAllSelect");
                        userXamlType.AddMemberName("PageNo");
                        userXamlType.AddMemberName("MediaPageNo");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 147:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Collections.ObjectModel.Collection`1<Omniace.Models.CsvInfo>"));
                        userXamlType.CollectionAdd = VectorAdd_147_ObservableCollection;
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 148:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_148_Collection;
                        userXamlType.CollectionAdd = VectorAdd_148_Collection;
                        xamlType = userXamlType;
                    }
                    break;

                case 149:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Prism.Windows.Mvvm.ViewModelBase"));
                        userXamlType.Activator = Activate_149_CsvInfo;
                        userXamlType.AddMemberName("Path");
                        userXamlType.AddMemberName("FolderName");
                        userXamlType.AddMemberName("Checked");
                        userXamlType.AddMemberName("Created");
                        userXamlType.AddMemberName("Folder");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 150:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 151:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_151_UctlCursorValuePanel;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 152:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_152_UctlCursorValuePanelAnalogRow;
                        userXamlType.AddMemberName("Channel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 153:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Prism.Mvvm.BindableBase"));
                        userXamlType.SetIsReturnTypeStub();
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 154:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_154_UctlCursorValuePanelLogicRow;
                        userXamlType.AddMemberName("Channel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 155:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 156:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.AddMemberName("Title");
                        userXamlType.AddMemberName("Text");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 157:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_157_UctlDivSecSelect;
                        userXamlType.AddMemberName("ViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 158:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_158_UctlExPandButton;
                        userXamlType.AddMemberName("Arrangement");
                        userXamlType.AddMemberName("ContentText");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 159:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                        userXamlType.AddEnumValue("LeftTop", global::Omniace.UserControls.UctlExPandButton.ArrangementEnum.LeftTop);
                        userXamlType.AddEnumValue("LeftCenter", global::Omniace.UserControls.UctlExPandButton.ArrangementEnum.LeftCenter);
                        userXamlType.AddEnumValue("LeftBottom", global::Omniace.UserControls.UctlExPandButton.ArrangementEnum.LeftBottom);
                        userXamlType.AddEnumValue("TopLeft", global::Omniace.UserControls.UctlExPandButton.ArrangementEnum.TopLeft);
                        userXamlType.AddEnumValue("TopCenter", global::Omniace.UserControls.UctlExPandButton.ArrangementEnum.TopCenter);
                        userXamlType.AddEnumValue("TopRight", global::Omniace.UserControls.UctlExPandButton.ArrangementEnum.TopRight);
                        userXamlType.AddEnumValue("RightTop", global::Omniace.UserControls.UctlExPandButton.ArrangementEnum.RightTop);
                        userXamlType.AddEnumValue("RightCenter", global::Omniace.UserControls.UctlExPandButton.ArrangementEnum.RightCenter);
                        userXamlType.AddEnumValue("RightBottom", global::Omniace.UserControls.UctlExPandButton.ArrangementEnum.RightBottom);
                        userXamlType.AddEnumValue("BottomLeft", global::Omniace.UserControls.UctlExPandButton.ArrangementEnum.BottomLeft);
                        userXamlType.AddEnumValue("BottomCenter", global::Omniace.UserControls.UctlExPandButton.ArrangementEnum.BottomCenter);
                        userXamlType.AddEnumValue("BottomRight", global::Omniace.UserControls.UctlExPandButton.ArrangementEnum.BottomRight);
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 160:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_160_UctlFftPivotItem1;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 161:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_161_CanvasControl;
                        userXamlType.AddMemberName("Device");
                        userXamlType.AddMemberName("Dpi");
                        userXamlType.AddMemberName("UseSharedDevice");
                        userXamlType.AddMemberName("ForceSoftwareRenderer");
                        userXamlType.AddMemberName("DpiScale");
                        userXamlType.AddMemberName("CustomDevice");
                        userXamlType.AddMemberName("ClearColor");
                        userXamlType.AddMemberName("ReadyToDraw");
                        userXamlType.AddMemberName("Size");
                        xamlType = userXamlType;
                    }
                    break;

                case 162:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 163:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 164:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 165:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 166:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_166_UctlFft;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 167:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_167_IntegerToBooleanConverter;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 168:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_168_UctlFftSettingSub;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 169:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_169_UctlFFTSetting;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 170:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_170_UctlFooterCursor;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 171:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_171_UctlFooterCustom;
                        userXamlType.AddMemberName("ViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 172:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_172_VisibilityToBooleanConverter;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 173:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_173_UctlFooterMenu;
                        userXamlType.AddMemberName("ViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 174:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_174_UctlFooterThumbnail;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 175:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.AddMemberName("SIPrefixesItems");
                        userXamlType.AddMemberName("InputValueType");
                        userXamlType.AddMemberName("SIPrefixes");
                        userXamlType.AddMemberName("Title");
                        userXamlType.AddMemberName("Text");
                        userXamlType.AddMemberName("DecimalPlace");
                        userXamlType.AddMemberName("Max");
                        userXamlType.AddMemberName("Min");
                        userXamlType.AddMemberName("InputValue");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 176:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.CollectionAdd = VectorAdd_176_List;
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 177:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.AddMemberName("SIPrefixes");
                        userXamlType.AddMemberName("Text");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 178:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                        userXamlType.AddEnumValue("Double", global::Omniace.UserControls.UctlInputValuePanel.InputValueTypeEnum.Double);
                        userXamlType.AddEnumValue("Float", global::Omniace.UserControls.UctlInputValuePanel.InputValueTypeEnum.Float);
                        userXamlType.AddEnumValue("Int32", global::Omniace.UserControls.UctlInputValuePanel.InputValueTypeEnum.Int32);
                        userXamlType.AddEnumValue("UInt32", global::Omniace.UserControls.UctlInputValuePanel.InputValueTypeEnum.UInt32);
                        userXamlType.AddEnumValue("Long", global::Omniace.UserControls.UctlInputValuePanel.InputValueTypeEnum.Long);
                        userXamlType.AddEnumValue("ULong", global::Omniace.UserControls.UctlInputValuePanel.InputValueTypeEnum.ULong);
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 179:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.AddMemberName("Title");
                        userXamlType.AddMemberName("Text");
                        userXamlType.AddMemberName("ErrorCh");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 180:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_180_UctlPdfList;
                        userXamlType.AddMemberName("PdfInfos");
                        userXamlType.AddMemberName("MediaPdfInfos");
                        userXamlType.AddMemberName("SelectedItem");
                        userXamlType.AddMemberName("ScrollMaxHeight");
                        userXamlType.AddMemberName("ScrollHeight");
                        userXamlType.AddMemberName("MaskHeight");
                        userXamlType.AddMemberName("MaskWidth");
                        userXamlType.AddMemberName("MaskVisibility");
                        userXamlType.AddMemberName("AllSelect");
                        userXamlType.AddMemberName("MediaAllSelect");
                        userXamlType.AddMemberName("PageNo");
                        userXamlType.AddMemberName("MediaPageNo");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 181:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Collections.ObjectModel.Collection`1<Omniace.Models.PdfInfo>"));
                        userXamlType.CollectionAdd = VectorAdd_181_ObservableCollection;
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 182:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_182_Collection;
                        userXamlType.CollectionAdd = VectorAdd_182_Collection;
                        xamlType = userXamlType;
                    }
                    break;

                case 183:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Prism.Windows.Mvvm.ViewModelBase"));
                        userXamlType.Activator = Activate_183_PdfInfo;
                        userXamlType.AddMemberName("Path");
                        userXamlType.AddMemberName("FolderName");
                        userXamlType.AddMemberName("Checked");
                        userXamlType.AddMemberName("File");
                        userXamlType.AddMemberName("FileName");
                        userXamlType.AddMemberName("FTP");
                        userXamlType.AddMemberName("FTPFileName");
                        userXamlType.AddMemberName("Name");
                        userXamlType.AddMemberName("Created");
                        userXamlType.AddMemberName("PdfListUpdateFlag");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 184:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_184_VisibilityToInvertConverter;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 185:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_185_UctlProgressBar;
                        userXamlType.AddMemberName("Text");
                        userXamlType.AddMemberName("Value");
                        userXamlType.AddMemberName("Maximum");
                        userXamlType.AddMemberName("Minimum");
                        userXamlType.AddMemberName("HasValue");
                        userXamlType.AddMemberName("HasMaximum");
                        userXamlType.AddMemberName("HasMinimum");
                        userXamlType.AddMemberName("HasText");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 186:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 187:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 188:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 189:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.AddMemberName("SelectedItems");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 190:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                        userXamlType.AddEnumValue("None", global::Omniace.UserControls.UctlRestorSelectionDialog.RestorItemsEnum.None);
                        userXamlType.AddEnumValue("Recording", global::Omniace.UserControls.UctlRestorSelectionDialog.RestorItemsEnum.Recording);
                        userXamlType.AddEnumValue("PCName", global::Omniace.UserControls.UctlRestorSelectionDialog.RestorItemsEnum.PCName);
                        userXamlType.AddEnumValue("Language", global::Omniace.UserControls.UctlRestorSelectionDialog.RestorItemsEnum.Language);
                        userXamlType.AddEnumValue("TimeZoom", global::Omniace.UserControls.UctlRestorSelectionDialog.RestorItemsEnum.TimeZoom);
                        userXamlType.AddEnumValue("DisplayBrightness", global::Omniace.UserControls.UctlRestorSelectionDialog.RestorItemsEnum.DisplayBrightness);
                        userXamlType.AddEnumValue("Buzzer", global::Omniace.UserControls.UctlRestorSelectionDialog.RestorItemsEnum.Buzzer);
                        userXamlType.AddEnumValue("Connection", global::Omniace.UserControls.UctlRestorSelectionDialog.RestorItemsEnum.Connection);
                        userXamlType.AddEnumValue("DataTransfer", global::Omniace.UserControls.UctlRestorSelectionDialog.RestorItemsEnum.DataTransfer);
                        userXamlType.AddEnumValue("View", global::Omniace.UserControls.UctlRestorSelectionDialog.RestorItemsEnum.View);
                        userXamlType.AddEnumValue("Other", global::Omniace.UserControls.UctlRestorSelectionDialog.RestorItemsEnum.Other);
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 191:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 192:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 193:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 194:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_194_UctlSettingAuthentication;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 195:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_195_IndexToCellColorConverter;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 196:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_196_BooleanToInvertConverter;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 197:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.Toolkit.Uwp.UI.Controls.DataGridComboBoxColumn"));
                        userXamlType.Activator = Activate_197_UctlDataGridComboBoxColumn;
                        userXamlType.AddMemberName("IsEnabled");
                        userXamlType.AddMemberName("RowSpan");
                        userXamlType.AddMemberName("RowSpanArray");
                        userXamlType.AddMemberName("HeaderColumnSpan");
                        userXamlType.AddMemberName("ColumnIndex");
                        userXamlType.AddMemberName("SelectedItemBinding");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 198:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.Toolkit.Uwp.UI.Controls.DataGridBoundColumn"));
                        userXamlType.Activator = Activate_198_DataGridComboBoxColumn;
                        userXamlType.AddMemberName("ItemsSource");
                        userXamlType.AddMemberName("DisplayMemberPath");
                        userXamlType.AddMemberName("FontFamily");
                        userXamlType.AddMemberName("FontSize");
                        userXamlType.AddMemberName("FontStyle");
                        userXamlType.AddMemberName("FontWeight");
                        userXamlType.AddMemberName("Foreground");
                        xamlType = userXamlType;
                    }
                    break;

                case 199:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 200:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_200_UctlSettingDataTransfer;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 201:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_201_UctlSettingConnection;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 202:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_202_UctlSettingCommunication;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 203:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_203_UctlSettingConfigManage;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 204:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_204_UctlSettingIPAddress;
                        userXamlType.AddMemberName("MaxValue31_24");
                        userXamlType.AddMemberName("MinValue31_24");
                        userXamlType.AddMemberName("Title");
                        userXamlType.AddMemberName("IPAddress");
                        userXamlType.AddMemberName("ViewModel");
                        userXamlType.AddMemberName("IPAddress31_24");
                        userXamlType.AddMemberName("IPAddress23_16");
                        userXamlType.AddMemberName("IPAddress15_8");
                        userXamlType.AddMemberName("IPAddress7_0");
                        userXamlType.AddMemberName("MaxValue23_16");
                        userXamlType.AddMemberName("MinValue23_16");
                        userXamlType.AddMemberName("MaxValue15_8");
                        userXamlType.AddMemberName("MinValue15_8");
                        userXamlType.AddMemberName("MaxValue7_0");
                        userXamlType.AddMemberName("MinValue7_0");
                        userXamlType.AddMemberName("IPAddressByteArray");
                        userXamlType.AddMemberName("Title31_24");
                        userXamlType.AddMemberName("Title23_16");
                        userXamlType.AddMemberName("Title15_8");
                        userXamlType.AddMemberName("Title7_0");
                        userXamlType.AddMemberName("Text31_24");
                        userXamlType.AddMemberName("Text23_16");
                        userXamlType.AddMemberName("Text15_8");
                        userXamlType.AddMemberName("Text7_0");
                        userXamlType.AddMemberName("ShowDialog");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 205:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 206:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Array"));
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 207:
                    xamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                    break;

                case 208:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_208_UctlSettingConnectionTarget;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 209:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_209_UctlSettingCsvFormat;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 210:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_210_UctlSettingCsvManage;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 211:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_211_UctlSettingPdfManage;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 212:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_212_UctlSettingScreenshotManage;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 213:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_213_UctlSettingKirokuManage;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 214:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_214_UctlSettingFileManagement;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 215:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_215_EnumToIntConverter;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 216:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_216_UctlSettingFtpServer;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 217:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_217_UctlSettingIPAddressPort;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 218:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_218_UctlSettingOtherUnitOther;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 219:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_219_UctlSettingOtherUnit;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 220:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_220_IndexToColorConverter;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 221:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_221_ChannelCommonToColorConverter;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 222:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 223:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.Toolkit.Uwp.UI.Controls.DataGridTextColumn"));
                        userXamlType.Activator = Activate_223_UctlDataGridInputValueBoxColumn;
                        userXamlType.AddMemberName("IsEnabled");
                        userXamlType.AddMemberName("InputValueTypeBinding");
                        userXamlType.AddMemberName("InputValueMaxBinding");
                        userXamlType.AddMemberName("InputValueMinBinding");
                        userXamlType.AddMemberName("JogdilaMode");
                        userXamlType.AddMemberName("UnitBinding");
                        userXamlType.AddMemberName("FormatBinding");
                        userXamlType.AddMemberName("DecimalPlaceBinding");
                        userXamlType.AddMemberName("SIPrefixesBinding");
                        userXamlType.AddMemberName("Title");
                        userXamlType.AddMemberName("Discription");
                        userXamlType.AddMemberName("InputValueType");
                        userXamlType.AddMemberName("InputValueMax");
                        userXamlType.AddMemberName("InputValueMin");
                        userXamlType.AddMemberName("RowSpan");
                        userXamlType.AddMemberName("RowSpanArray");
                        userXamlType.AddMemberName("HeaderColumnSpan");
                        userXamlType.AddMemberName("ColumnIndex");
                        userXamlType.AddMemberName("FineAdjustValueBinding");
                        userXamlType.AddMemberName("CoarseAdjustValueBinding");
                        userXamlType.AddMemberName("CoarseAdjustValue");
                        userXamlType.AddMemberName("FineAdjustValue");
                        userXamlType.AddMemberName("Unit");
                        userXamlType.AddMemberName("Format");
                        userXamlType.AddMemberName("DecimalPlace");
                        userXamlType.AddMemberName("SIPrefixes");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 224:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                        userXamlType.AddEnumValue("Click", global::Omniace.UserControls.UctlInputValueBox.JogdialMode.Click);
                        userXamlType.AddEnumValue("Method", global::Omniace.UserControls.UctlInputValueBox.JogdialMode.Method);
                        userXamlType.AddEnumValue("Both", global::Omniace.UserControls.UctlInputValueBox.JogdialMode.Both);
                        userXamlType.AddEnumValue("None", global::Omniace.UserControls.UctlInputValueBox.JogdialMode.None);
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 225:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 226:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 227:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 228:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 229:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 230:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 231:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 232:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_232_UctlSettingGraph;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 233:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_233_UctlSettingGraphRA30_105;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 234:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 235:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_235_BooleanToToggleForegroundConverter;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 236:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_236_BooleanToToggleBackgroundConverter;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 237:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_237_UctlSettingSheetDetRA30_105;
                        userXamlType.AddMemberName("BitItem");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 238:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Prism.Windows.Mvvm.ViewModelBase"));
                        userXamlType.SetIsReturnTypeStub();
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 239:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 240:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_240_UctlSettingWebServer;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 241:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 242:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_242_UctlSideMenuCursor;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 243:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_243_BooleanToIntegerConverter;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 244:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_244_UctlSideMenuToolsCSV;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 245:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_245_UctlSideMenuToolsPDF;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 246:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_246_UctlSideMenuToolsStatistical;
                        userXamlType.AddMemberName("OperationItemClickCommand");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 247:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_247_UctlSideMenuTrgStopSetting;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 248:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_248_UctlStatisticalColculationDialog;
                        userXamlType.AddMemberName("FolderNameItems");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 249:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.CollectionAdd = VectorAdd_249_List;
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 250:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.AddMemberName("Enum");
                        userXamlType.AddMemberName("DisplayText");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 251:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                        userXamlType.AddEnumValue("Manual", global::Omniace.UserControls.UctlStatisticalColculationDialog.FolderNameEnum.Manual);
                        userXamlType.AddEnumValue("Auto", global::Omniace.UserControls.UctlStatisticalColculationDialog.FolderNameEnum.Auto);
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 252:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_252_UctlStopDialogBox;
                        userXamlType.AddMemberName("Result");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 253:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_253_UctlMessageDialogBox;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 254:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 255:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_255_UctlPrintErrorDialogBox;
                        userXamlType.AddMemberName("Dispatcher");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 256:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 257:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_257_UctlRecordDataList;
                        userXamlType.AddMemberName("RecordDataInfos");
                        userXamlType.AddMemberName("MediaRecordDataInfos");
                        userXamlType.AddMemberName("SelectionMode");
                        userXamlType.AddMemberName("SelectedItem");
                        userXamlType.AddMemberName("CheckBoxColVisibility");
                        userXamlType.AddMemberName("ListWidth");
                        userXamlType.AddMemberName("ScrollMaxHeight");
                        userXamlType.AddMemberName("ScrollHeight");
                        userXamlType.AddMemberName("MaskHeight");
                        userXamlType.AddMemberName("MaskWidth");
                        userXamlType.AddMemberName("MaskVisibility");
                        userXamlType.AddMemberName("RecordDataInfoName");
                        userXamlType.AddMemberName("RecordDataInfoStartDateTime");
                        userXamlType.AddMemberName("RecordDataInfoEndDateTime");
                        userXamlType.AddMemberName("RecordDataInfoComputerName");
                        userXamlType.AddMemberName("RecordDataInfoVersion");
                        userXamlType.AddMemberName("RecordDataInfoFolderSize");
                        userXamlType.AddMemberName("RecordDataInfoControlMode");
                        userXamlType.AddMemberName("RecordDataInfoPrinterSamplingTime");
                        userXamlType.AddMemberName("RecordDataInfoPrinterDataType");
                        userXamlType.AddMemberName("RecordDataInfoPrinterRealTime");
                        userXamlType.AddMemberName("RecordDataInfoSSDSamplingTime");
                        userXamlType.AddMemberName("RecordDataInfoSSDDataType");
                        userXamlType.AddMemberName("RecordDataInfoMemorySamplingTime");
                        userXamlType.AddMemberName("RecordDataInfoMemoryDataType");
                        userXamlType.AddMemberName("RecordDataInfoMemorySize");
                        userXamlType.AddMemberName("RecordDataInfoMemoryBlockCount");
                        userXamlType.AddMemberName("RecordDataInfoMemoryPreTrigger");
                        userXamlType.AddMemberName("RecordDataInfoSlot1Module");
                        userXamlType.AddMemberName("RecordDataInfoSlot2Module");
                        userXamlType.AddMemberName("RecordDataInfoSlot3Module");
                        userXamlType.AddMemberName("RecordDataInfoSlot4Module");
                        userXamlType.AddMemberName("RecordDataInfoSlot5Module");
                        userXamlType.AddMemberName("RecordDataInfoSlot6Module");
                        userXamlType.AddMemberName("RecordDataInfoSlot7Module");
                        userXamlType.AddMemberName("RecordDataInfoSlot8Module");
                        userXamlType.AddMemberName("RecordDataInfoSlot9Module");
                        userXamlType.AddMemberName("RecordDataInfoSlot1ModuleVersion");
                        userXamlType.AddMemberName("RecordDataInfoSlot2ModuleVersion");
                        userXamlType.AddMemberName("RecordDataInfoSlot3ModuleVersion");
                        userXamlType.AddMemberName("RecordDataInfoSlot4ModuleVersion");
                        userXamlType.AddMemberName("RecordDataInfoSlot5ModuleVersion");
                        userXamlType.AddMemberName("RecordDataInfoSlot6ModuleVersion");
                        userXamlType.AddMemberName("RecordDataInfoSlot7ModuleVersion");
                        userXamlType.AddMemberName("RecordDataInfoSlot8ModuleVersion");
                        userXamlType.AddMemberName("RecordDataInfoSlot9ModuleVersion");
                        userXamlType.AddMemberName("MediaSelect");
                        userXamlType.AddMemberName("AllSelect");
                        userXamlType.AddMemberName("MediaAllSelect");
                        userXamlType.AddMemberName("PageNo");
                        userXamlType.AddMemberName("MediaPageNo");
                        userXamlType.AddMemberName("MediaRecordDataCount");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 258:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Collections.ObjectModel.Collection`1<Omniace.Models.SimpleRecordDataInfoForList>"));
                        userXamlType.CollectionAdd = VectorAdd_258_ObservableCollection;
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 259:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_259_Collection;
                        userXamlType.CollectionAdd = VectorAdd_259_Collection;
                        xamlType = userXamlType;
                    }
                    break;

                case 260:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Prism.Windows.Mvvm.ViewModelBase"));
                        userXamlType.Activator = Activate_260_SimpleRecordDataInfoForList;
                        userXamlType.AddMemberName("Path");
                        userXamlType.AddMemberName("FolderName");
                        userXamlType.AddMemberName("Checked");
                        userXamlType.AddMemberName("Name");
                        userXamlType.AddMemberName("BaseName");
                        userXamlType.AddMemberName("IsAutoNumbering");
                        userXamlType.AddMemberName("AutoNumberingNo");
                        userXamlType.AddMemberName("Major");
                        userXamlType.AddMemberName("Minor");
                        userXamlType.AddMemberName("Revision");
                        userXamlType.AddMemberName("Beta");
                        userXamlType.AddMemberName("Version");
                        userXamlType.AddMemberName("RecordVersion");
                        userXamlType.AddMemberName("ControlMode");
                        userXamlType.AddMemberName("DateTime");
                        userXamlType.AddMemberName("DateTimeForValue");
                        userXamlType.AddMemberName("DateTimeForView");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 261:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 262:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_262_UctlRecordDataSelect;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 263:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 264:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_264_UctlSearchControl;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 265:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_265_UctlSettingList;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 266:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_266_UctlSettingKiroku;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 267:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_267_UctlSettingPriset;
                        userXamlType.AddMemberName("ChangeCustomSetting");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 268:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_268_UctlSettingPrint;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 269:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_269_UctlSettingDevice;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 270:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_270_UctlSettingOthers;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 271:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_271_UctlSetting;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 272:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_272_UctlSettingChList;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 273:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.Toolkit.Uwp.UI.Controls.DataGridTextColumn"));
                        userXamlType.Activator = Activate_273_UctlDataGridTextColumn;
                        userXamlType.AddMemberName("IsEnabled");
                        userXamlType.AddMemberName("MaxLength");
                        userXamlType.AddMemberName("RowSpan");
                        userXamlType.AddMemberName("RowSpanArray");
                        userXamlType.AddMemberName("HeaderColumnSpan");
                        userXamlType.AddMemberName("ColumnIndex");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 274:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 275:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_275_StringToFloatConverterForInputValueBox;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 276:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 277:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 278:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 279:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 280:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 281:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 282:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 283:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_283_UctlSettingCOM;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 284:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_284_UctlSettingComment;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 285:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_285_UctlSettingComputerName;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 286:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_286_UctlSettingDateTime;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 287:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_287_UctlSettingDisplay;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 288:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_288_UctlSettingEnvironment;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 289:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_289_UctlSettingFileControlDialog;
                        userXamlType.AddMemberName("SaveDestinationList");
                        userXamlType.AddMemberName("SaveDestination");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 290:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Collections.ObjectModel.Collection`1<Omniace.Models.StorageDevice>"));
                        userXamlType.CollectionAdd = VectorAdd_290_ObservableCollection;
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 291:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_291_Collection;
                        userXamlType.CollectionAdd = VectorAdd_291_Collection;
                        xamlType = userXamlType;
                    }
                    break;

                case 292:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Prism.Mvvm.BindableBase"));
                        userXamlType.AddMemberName("DriveType");
                        userXamlType.AddMemberName("Folder");
                        userXamlType.AddMemberName("Name");
                        userXamlType.AddMemberName("DisplayName");
                        userXamlType.AddMemberName("Id");
                        userXamlType.AddMemberName("IsEnabled");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 293:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                        userXamlType.AddEnumValue("Unknown", global::System.IO.DriveType.Unknown);
                        userXamlType.AddEnumValue("NoRootDirectory", global::System.IO.DriveType.NoRootDirectory);
                        userXamlType.AddEnumValue("Removable", global::System.IO.DriveType.Removable);
                        userXamlType.AddEnumValue("Fixed", global::System.IO.DriveType.Fixed);
                        userXamlType.AddEnumValue("Network", global::System.IO.DriveType.Network);
                        userXamlType.AddEnumValue("CDRom", global::System.IO.DriveType.CDRom);
                        userXamlType.AddEnumValue("Ram", global::System.IO.DriveType.Ram);
                        xamlType = userXamlType;
                    }
                    break;

                case 294:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_294_UctlSettingHistory;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 295:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_295_UctlSettingJumpTime;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 296:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_296_ErrorConverter;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 297:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_297_UctlSettingOtherRecording;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 298:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_298_UctlSettingSheet;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 299:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_299_UctlSettingLanguage;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 300:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_300_BooleanToSettingListTitleColorConverter;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 301:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_301_BooleanToSettingListStringColorConverter;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 302:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_302_UctlSettingMaintenance;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 303:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_303_UctlSettingMaintenanceLCD;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 304:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_304_UctlSettingNetwork;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 305:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_305_UctlSettingVer;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 306:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_306_UctlSettingPrintCopy;
                        userXamlType.AddMemberName("UpdateMediaPrintList");
                        userXamlType.AddMemberName("UpdatePrintList");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 307:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 308:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_308_UctlSettingPrintDet;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 309:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_309_UctlSettingPrintInfo;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 310:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_310_UctlSettingSerialNumber;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 311:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_311_UctlSettingSheetSetSlot;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 312:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_312_UctlSettingSheetDet;
                        userXamlType.AddMemberName("Dispatcher");
                        userXamlType.AddMemberName("SlotAllChangeClickCommand");
                        userXamlType.AddMemberName("ChChangeClickCommand");
                        userXamlType.AddMemberName("BitChangeClickCommand");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 313:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 314:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_314_UctlSettingUnitListEdit;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 315:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_315_UctlSideMenu;
                        userXamlType.AddMemberName("ViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 316:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_316_UctlSideMenuCh;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 317:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_317_UctlSideMenuDegital;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 318:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_318_UctlSideMenuMemoryBlock;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 319:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_319_UctlSideMenuToolsJump;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 320:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_320_UctlSideMenuToolsSearch;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 321:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_321_UctlSideMenuTools;
                        userXamlType.AddMemberName("ViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 322:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_322_UctlSideMenuTrgStartSetting;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 323:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_323_UctlSideMenuTrgMemory;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 324:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_324_UctlSideMenuTrgMemoryCh;
                        userXamlType.AddMemberName("ViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 325:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_325_UctlSideMenuTrg;
                        userXamlType.AddMemberName("ViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 326:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_326_UctlSideMenuTrgSetting;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 327:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_327_UctlThumbnailChSelect;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 328:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_328_UctlXy4;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 329:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_329_UctlXyBase;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 330:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_330_UctlXyChSettingSubNavi;
                        userXamlType.AddMemberName("ChartNo");
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 331:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_331_UctlXyChSetting;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 332:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_332_UctlXyChSettingChs;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.AddMemberName("ChartNo");
                        userXamlType.AddMemberName("Axis");
                        userXamlType.AddMemberName("SlotNo");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 333:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                        userXamlType.AddEnumValue("Xaxis", global::Omniace.ViewModels.UctlXyChSettingDetViewModel.AxisType.Xaxis);
                        userXamlType.AddEnumValue("Yaxis", global::Omniace.ViewModels.UctlXyChSettingDetViewModel.AxisType.Yaxis);
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 334:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_334_UctlXyChSettingDet;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.AddMemberName("ChartNo");
                        userXamlType.AddMemberName("Axis");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 335:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_335_CanvasAnimatedControl;
                        userXamlType.AddMemberName("ClearColor");
                        userXamlType.AddMemberName("Device");
                        userXamlType.AddMemberName("Dpi");
                        userXamlType.AddMemberName("UseSharedDevice");
                        userXamlType.AddMemberName("TargetElapsedTime");
                        userXamlType.AddMemberName("Paused");
                        userXamlType.AddMemberName("IsFixedTimeStep");
                        userXamlType.AddMemberName("ForceSoftwareRenderer");
                        userXamlType.AddMemberName("DpiScale");
                        userXamlType.AddMemberName("CustomDevice");
                        userXamlType.AddMemberName("HasGameLoopThreadAccess");
                        userXamlType.AddMemberName("ReadyToDraw");
                        userXamlType.AddMemberName("Size");
                        xamlType = userXamlType;
                    }
                    break;

                case 336:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 337:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userXamlType.Activator = Activate_337_UctlYt;
                        userXamlType.AddMemberName("MainViewModel");
                        userXamlType.AddMemberName("RecMemViewSamplePos");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 338:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 339:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                        userXamlType.Activator = Activate_339_ViewModelLocator;
                        userXamlType.AddMemberName("AutoWireViewModel");
                        xamlType = userXamlType;
                    }
                    break;

                case 340:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                        userXamlType.Activator = Activate_340_MainPage;
                        userXamlType.AddMemberName("ViewModel");
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 341:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                        userXamlType.Activator = Activate_341_TestPage;
                        userXamlType.SetIsLocalType();
                        xamlType = userXamlType;
                    }
                    break;

                case 342:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Controls.Grid"));
                        userXamlType.Activator = Activate_342_UniformGrid;
                        userXamlType.AddMemberName("Columns");
                        userXamlType.AddMemberName("FirstColumn");
                        userXamlType.AddMemberName("Orientation");
                        userXamlType.AddMemberName("Rows");
                        userXamlType.AddMemberName("AutoLayout");
                        userXamlType.SetIsBindable();
                        xamlType = userXamlType;
                    }
                    break;

                case 343:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                        userXamlType.SetBoxedType(GetXamlTypeByName("Boolean"));
                        userXamlType.BoxInstance = userXamlType.BoxType<global::System.Boolean>;
                        userXamlType.SetIsReturnTypeStub();
                        xamlType = userXamlType;
                    }
                    break;

                case 344:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 345:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.Markup.MarkupExtension"));
                        userXamlType.Activator = Activate_345_NullableBool;
                        userXamlType.AddMemberName("Value");
                        userXamlType.AddMemberName("IsNull");
                        userXamlType.SetIsBindable();
                        userXamlType.SetIsMarkupExtension();
                        xamlType = userXamlType;
                    }
                    break;

                case 346:
                    xamlType = new XamlSystemBaseType(typeName, userType);
                    break;

                case 347:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Windows.UI.Xaml.DependencyObject"));
                        userXamlType.Activator = Activate_347_DoubleToObjectConverter;
                        userXamlType.AddMemberName("TrueValue");
                        userXamlType.AddMemberName("FalseValue");
                        userXamlType.AddMemberName("NullValue");
                        userXamlType.AddMemberName("GreaterThan");
                        userXamlType.AddMemberName("LessThan");
                        userXamlType.SetIsBindable();
                        xamlType = userXamlType;
                    }
                    break;

                case 348:
                    {
                        XamlUserType userXamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.Toolkit.Uwp.UI.Converters.DoubleToObjectConverter"));
                        userXamlType.Activator = Activate_348_DoubleToVisibilityConverter;
                        userXamlType.SetIsBindable();
                        xamlType = userXamlType;
                    }
                    break;
            }
            return xamlType;
        }
    }
}
