/*
 * Wires the dialog's combo boxes, text boxes and check boxes to properties reached from the
 * control itself, because every binding uses this instance as its source. BindControls takes the
 * controls and passes each one to one of two helpers that differ only in binding mode. Item lists
 * are bound one-way, while selections, texts and check states are bound two-way so that user edits
 * are written back to their source paths.
 */
using System;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingFileControlDialog : UserControl , IDisposable
    {
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

        }

        // 保存先・接続先・ファイル名・選択・各チェックボックスをバインドする
        void BindControls(ComboBox saveDestinationComboBox, ComboBox connectionTargetComboBox, TextBox fileNameTextBox, ComboBox selectComboBox, CheckBox detailedReportCheckBox, TextBox settingFileNameTextBox, CheckBox existenceModeContinueCheckBox)
        {
            // Each list is bound before its selection, so the selection binding applies to an
            // items source that is already set.
            SetOneWayBinding(saveDestinationComboBox, ItemsControl.ItemsSourceProperty, "SaveDestinationList");
            SetTwoWayBinding(saveDestinationComboBox, Selector.SelectedItemProperty, "SaveDestination");

            // Dotted paths resolve step by step from this control, so MainViewModel and ViewModel
            // must be reachable from it for these values to be found.
            SetOneWayBinding(connectionTargetComboBox, ItemsControl.ItemsSourceProperty, "MainViewModel.ConnectionTargetList");
            SetTwoWayBinding(connectionTargetComboBox, Selector.SelectedItemProperty, "MainViewModel.ConnectionTarget");

            SetTwoWayBinding(fileNameTextBox, TextBox.TextProperty, "ViewModel.FileNameString");
            SetTwoWayBinding(selectComboBox, Selector.SelectedIndexProperty, "ViewModel.SelectIndex");
            SetTwoWayBinding(detailedReportCheckBox, ToggleButton.IsCheckedProperty, "ViewModel.DetailedReport");
            // Shares ViewModel.FileNameString with fileNameTextBox, so both text boxes read and
            // write the same source property.
            SetTwoWayBinding(settingFileNameTextBox, TextBox.TextProperty, "ViewModel.FileNameString");
            SetTwoWayBinding(existenceModeContinueCheckBox, ToggleButton.IsCheckedProperty, "ViewModel.ExistenceModeContinue");
        }

        void SetOneWayBinding(FrameworkElement target, DependencyProperty property, string path)
        {
            target.SetBinding(property, new Binding { Source = this, Path = new PropertyPath(path), Mode = BindingMode.OneWay });
        }

        void SetTwoWayBinding(FrameworkElement target, DependencyProperty property, string path)
        {
            target.SetBinding(property, new Binding { Source = this, Path = new PropertyPath(path), Mode = BindingMode.TwoWay });
        }
    }
}
