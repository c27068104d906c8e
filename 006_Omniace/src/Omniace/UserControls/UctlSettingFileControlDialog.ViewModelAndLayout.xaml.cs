/*
 * Builds the dialog's content in code and binds each control to a nested view model or to the
 * control itself, so the dialog's look is driven by setting properties rather than by touching
 * controls. The view model holds text, visibility and enabled flags. CreateLayout makes one
 * stacked panel whose controls read those properties, and user input flows back only through the
 * two-way bindings. ViewModel must hold its instance before CreateLayout runs, because every
 * binding captures that object as its source. FileControlSequence holds the current step of an
 * export, import, copy or similar operation as a change-notifying number, and IsSameFileName
 * checks a stored file against the typed name.
 */
using Omniace.Models;
using Prism.Mvvm;
using Prism.Windows.Mvvm;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingFileControlDialog : UserControl
    {
        /// <summary>
        /// A plain field with no change notification: bindings made by CreateLayout keep the
        /// instance held at that moment, so assigning a new view model afterwards leaves existing
        /// controls on the old one.
        /// </summary>
        public UctlSettingFileControlDialogViewModel ViewModel;

        /// <summary>
        /// Every setter goes through Prism's SetProperty, which updates the field and raises
        /// PropertyChanged only when the value changes. Visibility fields without an initializer
        /// start at Visibility.Visible, the enum's zero value, while the three file and selection
        /// fields below start Collapsed. The bool fields start false, so OK and Cancel begin
        /// disabled.
        /// </summary>
        public class UctlSettingFileControlDialogViewModel : ViewModelBase
        {
            /// <summary>
            /// Starts empty rather than null, so IsSameFileName can call Trim before the user has
            /// typed anything.
            /// </summary>
            private string _FileNameString = string.Empty;
            private Visibility _FileNameVisibility = Visibility.Collapsed;
            private Visibility _SettingFileNameVisibility = Visibility.Collapsed;
            private Visibility _SelectVisibility = Visibility.Collapsed;

            private string _Title;
            private string _Text;
            private string _SubText;
            private Visibility _SubTextVisibility;
            private bool _OKIsEnabled;
            private bool _CancelIsEnabled;
            private Visibility _MediaComboBoxVisibility;
            private Visibility _ConnectComboBoxVisibility;
            private bool _ProgressRingIsActive;
            private Visibility _OK_CancelVisibility;
            private Visibility _ExistenceModeVisibility;
            private bool _ExistenceModeContinue;
            private string _FileNameErrorString;
            private int _SelectIndex;
            private Visibility _DetailedReportVisibility;
            private bool _DetailedReport;

            public string Title { get => _Title; set => SetProperty(ref _Title, value); }
            public string Text { get => _Text; set => SetProperty(ref _Text, value); }
            public string SubText { get => _SubText; set => SetProperty(ref _SubText, value); }
            public Visibility SubTextVisibility { get => _SubTextVisibility; set => SetProperty(ref _SubTextVisibility, value); }
            public bool OKIsEnabled { get => _OKIsEnabled; set => SetProperty(ref _OKIsEnabled, value); }
            public bool CancelIsEnabled { get => _CancelIsEnabled; set => SetProperty(ref _CancelIsEnabled, value); }
            public Visibility MediaComboBoxVisibility { get => _MediaComboBoxVisibility; set => SetProperty(ref _MediaComboBoxVisibility, value); }
            public Visibility ConnectComboBoxVisibility { get => _ConnectComboBoxVisibility; set => SetProperty(ref _ConnectComboBoxVisibility, value); }
            public bool ProgressRingIsActive { get => _ProgressRingIsActive; set => SetProperty(ref _ProgressRingIsActive, value); }
            public Visibility OK_CancelVisibility { get => _OK_CancelVisibility; set => SetProperty(ref _OK_CancelVisibility, value); }
            public Visibility ExistenceModeVisibility { get => _ExistenceModeVisibility; set => SetProperty(ref _ExistenceModeVisibility, value); }
            public bool ExistenceModeContinue { get => _ExistenceModeContinue; set => SetProperty(ref _ExistenceModeContinue, value); }
            /// <summary>
            /// Two text boxes bind TwoWay to this one property, so both show the same name.
            /// FileNameVisibility and SettingFileNameVisibility decide which of them is visible.
            /// </summary>
            public string FileNameString { get => _FileNameString; set { SetProperty(ref _FileNameString, value); } }
            public string FileNameErrorString { get => _FileNameErrorString; set => SetProperty(ref _FileNameErrorString, value); }
            public Visibility FileNameVisibility { get => _FileNameVisibility; set => SetProperty(ref _FileNameVisibility, value); }
            public Visibility SettingFileNameVisibility { get => _SettingFileNameVisibility; set => SetProperty(ref _SettingFileNameVisibility, value); }
            /// <summary>
            /// Bound TwoWay to the copy-mode combo box's SelectedIndex, so the default 0 selects
            /// the first entry.
            /// </summary>
            public int SelectIndex { get => _SelectIndex; set => SetProperty(ref _SelectIndex, value); }
            public Visibility SelectVisibility { get => _SelectVisibility; set => SetProperty(ref _SelectVisibility, value); }
            public Visibility DetailedReportVisibility { get => _DetailedReportVisibility; set => SetProperty(ref _DetailedReportVisibility, value); }
            public bool DetailedReport { get => _DetailedReport; set => SetProperty(ref _DetailedReport, value); }
        }

        /// <summary>
        /// Holds the dialog's current step as a change-notifying number that the enum below names.
        /// </summary>
        public class FileControlSequence : BindableBase
        {
            // 以下で状態を管理
            public enum enFileControlSequence
            {
                /// <summary>
                /// Member values follow declaration order starting at 0, so inserting a member in
                /// the middle renumbers every later one and changes what any stored Sequence value
                /// means. None is 0, which matches the default of _Sequence.
                /// </summary>
                None,
                Export_SetFileName,
                Export_Doing,
                Export_Done,
                Export_Err,
                Export_Interruption,
                Import_Select,
                Import_Doing,
                Import_Done,
                Import_Err,
                Import_Err_Format,
                Import_Err_None,
                Import_Interruption,
                Import_Over_Interruption,
                Remove_Doing,
                Remove_Done,
                Remove_Err,
                Remove_Interruption,
                AllRemove_Doing,
                AllRemove_Done,
                AllRemove_Err,
                Recovery_Doing,
                Recovery_Done,
                Recovery_Done_ModuleDiff,
                Recovery_Err,
                Recovery_Err_VerDiff,
                Recovery_Shutdown,
                ScreenshotPrint_Doing,
                ScreenshotPrint_Done,
                ScreenshotPrint_Err,
                ScreenshotSave_Doing,
                ScreenshotSave_Done,
                ScreenshotSave_Err,
                ScreenshotSaveExternal_MediaSelect,
                ScreenshotSaveExternal_Doing,
                Copy_MediaSelect,
                Copy_SetMode,
                Copy_ViewerSelect,
                Copy_ViewerFTPConnecting,
                OSInfoOutput_MediaSelect,
                OSInfoOutput_Doing,
                OSInfoOutput_Done,
                OSInfoOutput_NotEnoughSpaceErr,
                OSInfoOutput_Err,
                FileUpdate_Doing,
                FileUpdate_Done,
                FileUpdate_Err,
                FileUpdate_Interruption,
                CreateSettingFile_FimeNameEnter,
                CreateSettingFile_Overwrite,
                CreateSettingFile_Doing,
                CreateSettingFile_Done,
                CreateSettingFile_Err,
                SuspendedProcessing,
                Download_Doing,
                Download_Interruption,
                Download_Done,
                Download_Err,
                Download_Disconnected,
            }

            private uint _Sequence;
            /// <summary>
            /// Typed uint rather than enFileControlSequence, so storing or comparing a step needs
            /// an explicit cast between the two.
            /// </summary>
            public uint Sequence
            {
                get => _Sequence;
                set => SetProperty(ref _Sequence, value);
            }
        }

        /// <summary>
        /// Compares case-insensitively after trimming the typed name and adding the ".env"
        /// extension. For example, typed "  Config " and a file named "config.ENV" both lower to
        /// "config.env", so the result is true. Needs ViewModel and FileNameString to be non-null.
        /// </summary>
        private bool IsSameFileName(StorageFile f)
        {
            return f.Name.ToLower() == ViewModel.FileNameString.Trim().ToLower() + ".env";
        }

        /// <summary>
        /// ダイアログ内の表示要素とバインディング
        /// </summary>
        private Panel CreateLayout()
        {
            var progressRing = new ProgressRing();
            // OneWay bindings like this only push view model changes to the control; the control
            // never writes back.
            AddBinding(progressRing, ProgressRing.IsActiveProperty, ViewModel, "ProgressRingIsActive");

            var textBlock = new TextBlock();
            AddBinding(textBlock, TextBlock.TextProperty, ViewModel, "Text");

            var subTextBlock = new TextBlock();
            AddBinding(subTextBlock, TextBlock.TextProperty, ViewModel, "SubText");
            AddBinding(subTextBlock, UIElement.VisibilityProperty, ViewModel, "SubTextVisibility");

            // Shares ExistenceModeVisibility with existenceModeContinueGrid further down, so the
            // two grids appear and hide together.
            var existenceModeGrid = new Grid();
            AddBinding(existenceModeGrid, UIElement.VisibilityProperty, ViewModel, "ExistenceModeVisibility");

            // 保存先
            var mediaComboBox = new ComboBox();
            // Source here is the control, not ViewModel, so the list and the selected destination
            // are read from this control's own properties. TwoWay writes the user's choice back to
            // SaveDestination.
            AddBinding(mediaComboBox, ComboBox.ItemsSourceProperty, this, "SaveDestinationList");
            AddBinding(mediaComboBox, ComboBox.SelectedItemProperty, this, "SaveDestination", BindingMode.TwoWay);
            AddBinding(mediaComboBox, UIElement.VisibilityProperty, ViewModel, "MediaComboBoxVisibility");

            // 転送元
            var connectComboBox = new ComboBox();
            // The dotted path first reads MainViewModel on this control, then ConnectionTargetList
            // on that object. If MainViewModel is null the binding resolves nothing, and binding
            // failures do not throw.
            AddBinding(connectComboBox, ComboBox.ItemsSourceProperty, this, "MainViewModel.ConnectionTargetList");
            AddBinding(connectComboBox, ComboBox.SelectedItemProperty, this, "MainViewModel.ConnectionTarget", BindingMode.TwoWay);
            AddBinding(connectComboBox, UIElement.VisibilityProperty, ViewModel, "ConnectComboBoxVisibility");

            var fileNameTextBox = new TextBox();
            AddBinding(fileNameTextBox, TextBox.TextProperty, ViewModel, "FileNameString", BindingMode.TwoWay);
            AddBinding(fileNameTextBox, UIElement.VisibilityProperty, ViewModel, "FileNameVisibility");

            // コピーモード
            var selectComboBox = new ComboBox();
            AddBinding(selectComboBox, ComboBox.SelectedIndexProperty, ViewModel, "SelectIndex", BindingMode.TwoWay);
            AddBinding(selectComboBox, UIElement.VisibilityProperty, ViewModel, "SelectVisibility");

            // 設定ファイル名
            var settingFileNameTextBox = new TextBox();
            // Edits the same FileNameString as fileNameTextBox, paired with a text block that
            // shows FileNameErrorString under it. The whole panel is hidden or shown as one unit.
            AddBinding(settingFileNameTextBox, TextBox.TextProperty, ViewModel, "FileNameString", BindingMode.TwoWay);
            var fileNameErrorTextBlock = new TextBlock();
            AddBinding(fileNameErrorTextBlock, TextBlock.TextProperty, ViewModel, "FileNameErrorString");
            var settingFileNamePanel = new StackPanel();
            settingFileNamePanel.Children.Add(settingFileNameTextBox);
            settingFileNamePanel.Children.Add(fileNameErrorTextBlock);
            AddBinding(settingFileNamePanel, UIElement.VisibilityProperty, ViewModel, "SettingFileNameVisibility");

            // 詳細レポート
            var detailedReportCheckBox = new CheckBox();
            // IsChecked is a nullable bool, and TwoWay stores the user's tick in DetailedReport.
            // Only the wrapping grid is shown or hidden.
            AddBinding(detailedReportCheckBox, CheckBox.IsCheckedProperty, ViewModel, "DetailedReport", BindingMode.TwoWay);
            var detailedReportGrid = new Grid();
            detailedReportGrid.Children.Add(detailedReportCheckBox);
            AddBinding(detailedReportGrid, UIElement.VisibilityProperty, ViewModel, "DetailedReportVisibility");

            // OK / キャンセル
            var okButton = new Button();
            // Each button's enabled state comes only from the view model, so a button stays
            // disabled until its flag is set true.
            AddBinding(okButton, Control.IsEnabledProperty, ViewModel, "OKIsEnabled");
            var cancelButton = new Button();
            AddBinding(cancelButton, Control.IsEnabledProperty, ViewModel, "CancelIsEnabled");
            var okCancelGrid = new Grid();
            // Two equal star-sized columns split the width in half. The OK button stays in the
            // default column 0 and Cancel moves to column 1.
            okCancelGrid.ColumnDefinitions.Add(new ColumnDefinition());
            okCancelGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Grid.SetColumn(cancelButton, 1);
            okCancelGrid.Children.Add(okButton);
            okCancelGrid.Children.Add(cancelButton);
            AddBinding(okCancelGrid, UIElement.VisibilityProperty, ViewModel, "OK_CancelVisibility");

            // 継続確認
            var existenceModeContinueCheckBox = new CheckBox();
            AddBinding(existenceModeContinueCheckBox, CheckBox.IsCheckedProperty, ViewModel, "ExistenceModeContinue", BindingMode.TwoWay);
            var existenceModeContinueGrid = new Grid();
            existenceModeContinueGrid.Children.Add(existenceModeContinueCheckBox);
            AddBinding(existenceModeContinueGrid, UIElement.VisibilityProperty, ViewModel, "ExistenceModeVisibility");

            // The order of Children.Add sets the top-to-bottom order on screen. Collapsed children
            // take no space, so the controls that are visible close up around the gaps.
            var root = new StackPanel();
            root.Children.Add(progressRing);
            root.Children.Add(textBlock);
            root.Children.Add(subTextBlock);
            root.Children.Add(existenceModeGrid);
            root.Children.Add(mediaComboBox);
            root.Children.Add(connectComboBox);
            root.Children.Add(fileNameTextBox);
            root.Children.Add(selectComboBox);
            root.Children.Add(settingFileNamePanel);
            root.Children.Add(detailedReportGrid);
            root.Children.Add(okCancelGrid);
            root.Children.Add(existenceModeContinueGrid);
            return root;
        }

        /// <summary>
        /// Sets Source explicitly, so the binding ignores the target's DataContext and resolves the
        /// path against the given object. The mode defaults to OneWay, so a caller must pass TwoWay
        /// for user input to reach the source.
        /// </summary>
        private static void AddBinding(FrameworkElement target, DependencyProperty property, object source, string path, BindingMode mode = BindingMode.OneWay)
        {
            target.SetBinding(property, new Binding { Source = source, Path = new PropertyPath(path), Mode = mode });
        }
    }
}
