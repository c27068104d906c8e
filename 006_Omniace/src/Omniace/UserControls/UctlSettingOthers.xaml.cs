/*
 * Settings panel that hosts four pivot sections (file management, maintenance, history, version)
 * and keeps their header colors, visibility and button states in step with the shared
 * MainPageViewModel. A header click only writes the selected index into the main view model. The
 * PropertyChanged event that follows recolors the headers here, and the nested view model reacts
 * to the same event to show or hide the OS-info report and auto-delete controls. Initialize must
 * run after DataContext holds a MainPageViewModel, since MainViewModel reads it from there. The
 * auto-delete toggle sends a command through ComRACentral and rolls the button back when the reply
 * is non-zero.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Prism.Events;
using Prism.Windows.Validation;
using Omniace.Models;
using Omniace.ViewModels;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingOthers : UserControl
    {
        /// <summary>
        /// The header whose constant equals the selected index gets the highlight brush and the
        /// others get the common one; if the index matches none of the four constants, every header
        /// stays in the common color.
        /// </summary>
        private void UpdatePivotHeaderTextColor()
        {
            ViewModel.FileManagementTextColor = MainViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_FileManagement ? new SolidColorBrush(Constant.HilightTextColor) : new SolidColorBrush(Constant.CommonTextColor); 
            ViewModel.MaintenanceTextColor = MainViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_Maintenance ? new SolidColorBrush(Constant.HilightTextColor) : new SolidColorBrush(Constant.CommonTextColor);
            ViewModel.HistoryTextColor = MainViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_History ? new SolidColorBrush(Constant.HilightTextColor) : new SolidColorBrush(Constant.CommonTextColor);
            ViewModel.VerTextColor = MainViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_Ver ? new SolidColorBrush(Constant.HilightTextColor) : new SolidColorBrush(Constant.CommonTextColor);
        }
        /// <summary>
        /// Created with the control, but it neither reads main-view-model state nor listens for
        /// device updates until Initialize runs.
        /// </summary>
        public UctlSettingOthersViewModel ViewModel = new UctlSettingOthersViewModel();
        /// <summary>
        /// Initialized in Initialize; the report and list-update click handlers depend on that
        /// having happened.
        /// </summary>
        private UctlSettingFileControlDialog FileControlDialog = new UctlSettingFileControlDialog();
        public UctlSettingOthers()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Yields null while DataContext is unset or of another type, so any member reading it
        /// would throw with a null reference.
        /// </summary>
        public MainPageViewModel MainViewModel {
            get {
                return DataContext as MainPageViewModel;
            }
        }
        /// <summary>
        /// The change subscription goes through the DataContext-derived MainViewModel, while the
        /// child sections get the argument; if the two differ, header colors follow one object and
        /// the sections another.
        /// </summary>
        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
            FileControlDialog.Initialize(mainPageViewModel);
            ViewModel.Initialize(mainPageViewModel, Dispatcher);
            FileManagement.Initialize(mainPageViewModel);
            // In Viewer mode only the file management section is initialized; maintenance, history
            // and version are left as they are.
            if (App.UIFMode.Mode != UIFMode.mode.Viewer) {
                Maintenance.Initialize(mainPageViewModel);
                History.Initialize(mainPageViewModel);
                Ver.Initialize(mainPageViewModel);
            }
            // Seeds the button states from current values, because the PropertyChanged handler
            // only reacts to later changes.
            MaintenanceBtn.IsEnabled = MainViewModel.SettingListBtnEnabled_Maintenance;
            OperationHistoryBtn.IsEnabled = !MainViewModel.SaiseiBtnChecked;
            VersionManagementBtn.IsEnabled = !MainViewModel.SaiseiBtnChecked;
        }
        private void MainViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName) {
                case nameof(MainViewModel.SettingOthersPivotSelectedIndex):
                    UpdatePivotHeaderTextColor();
                    break;
                // When checked, the maintenance, history and version sections collapse and two
                // buttons are disabled; FileManagement stays visible, and MaintenanceBtn follows
                // only SettingListBtnEnabled_Maintenance.
                case nameof(MainViewModel.SaiseiBtnChecked):
                    Maintenance.Visibility = MainViewModel.SaiseiBtnChecked ? Visibility.Collapsed : Visibility.Visible;
                    History.Visibility = MainViewModel.SaiseiBtnChecked ? Visibility.Collapsed : Visibility.Visible;
                    Ver.Visibility = MainViewModel.SaiseiBtnChecked ? Visibility.Collapsed : Visibility.Visible;
                    OperationHistoryBtn.IsEnabled = !MainViewModel.SaiseiBtnChecked;
                    VersionManagementBtn.IsEnabled = !MainViewModel.SaiseiBtnChecked;
                    break;

                case nameof(MainViewModel.SettingListBtnEnabled_Maintenance):
                    MaintenanceBtn.IsEnabled = MainViewModel.SettingListBtnEnabled_Maintenance;
                    break;
            }
        }

        /// <summary>
        /// The header buttons never recolor directly; the index change comes back through
        /// PropertyChanged to UpdatePivotHeaderTextColor and to the nested view model's handler.
        /// </summary>
        private void PivotButton_FileManagementClick(object sender, RoutedEventArgs e)
        {
            MainViewModel.SettingOthersPivotSelectedIndex = Constant.SettingOthersPivotIndex_FileManagement;
        }

        private void PivotButton_MaintenanceClick(object sender, RoutedEventArgs e)
        {
            MainViewModel.SettingOthersPivotSelectedIndex = Constant.SettingOthersPivotIndex_Maintenance;
        }

        private void PivotButton_HistoryClick(object sender, RoutedEventArgs e)
        {
            MainViewModel.SettingOthersPivotSelectedIndex = Constant.SettingOthersPivotIndex_History;
        }

        private void PivotButton_VerClick(object sender, RoutedEventArgs e)
        {
            MainViewModel.SettingOthersPivotSelectedIndex = Constant.SettingOthersPivotIndex_Ver;
        }

        private void OsInfoReportButton_Click(object sender, RoutedEventArgs e)
        {
            FileControlDialog.OpenLogExternalDialog();
        }

        /// <summary>
        /// Result is the requested new state, the inverse of the known one: AutoDelete true sends 0
        /// and false sends 1. ViewModel.AutoDelete itself is not changed here; it updates only when
        /// RA3100System raises UpdateEvent.
        /// </summary>
        private async void AutoDeleteButton_Click(object sender, RoutedEventArgs e)
        {
            int Result;
            if (ViewModel.AutoDelete) {
                Result = 0;
            }
            else {
                Result = 1;
            }

            // Any non-zero Ret counts as failure, and the toggle reverts to the last known value.
            // Example: AutoDelete false, user clicks, 1 is sent; a reply of 0 shows the
            // auto-delete dialog, and anything else unchecks the button again.
            if ((int)(await MainViewModel.MainControl.ComRACentral.SendCmdRet( ComRACentral.CommandCode.S53, Result.ToString()) ).Ret != 0) {
                AutoDeleteBtn.IsChecked = ViewModel.AutoDelete;
            }
            else {
                if (Result == 1) {
                    await MainViewModel.ShowDialogAsyncAutoDeleteActive();
                }
            }
        }
        /// <summary>
        /// Each step has its own try with an empty catch, so a failing publish still lets the
        /// dialog open and no exception leaves the handler.
        /// </summary>
        private void ListUpdateButton_Click(object sender, RoutedEventArgs e)
        {
            if (MainViewModel.ListUpdateEnable) {
                try {
                    MainViewModel.UpdateDataListEvent.GetEvent<PubSubEvent>().Publish();
                }
                catch { }
                try {
                    // The dialog opens only for media copy modes other than None and PrintText.
                    if (MainViewModel.MediaCopyMode != MainPageViewModel.MediaCopyModeEnum.None && MainViewModel.MediaCopyMode != MainPageViewModel.MediaCopyModeEnum.PrintText) {
                        FileControlDialog.OpenListUpdateDialog();
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Holds the header brushes and the OS-info report and auto-delete visibilities, derived
        /// from main view model properties and the RA3100System state.
        /// </summary>
        public class UctlSettingOthersViewModel : ValidatableBindableBase
        {
            private MainPageViewModel ViewModel;
            private Windows.UI.Core.CoreDispatcher Dispatcher;

            /// <summary>
            /// All four brushes start in the common color, so no header is highlighted until the
            /// selected index changes.
            /// </summary>
            private SolidColorBrush _FileManagementTextColor = new SolidColorBrush(Constant.CommonTextColor);
            public SolidColorBrush FileManagementTextColor {
                get { return this._FileManagementTextColor; }
                set { this.SetProperty(ref this._FileManagementTextColor, value); }
            }
            private SolidColorBrush _MaintenanceTextColor = new SolidColorBrush(Constant.CommonTextColor);
            public SolidColorBrush MaintenanceTextColor
            {
                get { return this._MaintenanceTextColor; }
                set { this.SetProperty(ref this._MaintenanceTextColor, value); }
            }
            private SolidColorBrush _HistoryTextColor = new SolidColorBrush(Constant.CommonTextColor);
            public SolidColorBrush HistoryTextColor
            {
                get { return this._HistoryTextColor; }
                set { this.SetProperty(ref this._HistoryTextColor, value); }
            }
            private SolidColorBrush _VerTextColor = new SolidColorBrush(Constant.CommonTextColor);
            public SolidColorBrush VerTextColor
            {
                get { return this._VerTextColor; }
                set { this.SetProperty(ref this._VerTextColor, value); }
            }
            /// <summary>
            /// Both this visibility and the auto-delete visibility below start Collapsed and change
            /// only when a pivot index property fires.
            /// </summary>
            private Visibility _OsInfoReportVisibility = Visibility.Collapsed;
            public Visibility OsInfoReportVisibility
            {
                get { return this._OsInfoReportVisibility; }
                set { this.SetProperty(ref this._OsInfoReportVisibility, value); }
            }
            private bool _AutoDelete;
            public bool AutoDelete {
                get { return this._AutoDelete; }
                set { this.SetProperty(ref this._AutoDelete, value); }

            }
            private Visibility _AutoDeleteVisibility = Visibility.Collapsed;
            public Visibility AutoDeleteVisibility {
                get { return this._AutoDeleteVisibility; }
                set { this.SetProperty(ref this._AutoDeleteVisibility, value); }
            }
            /// <summary>
            /// The direct call with null arguments loads the current AutoDelete value at once
            /// instead of waiting for the first UpdateEvent; the handler ignores its sender and
            /// arguments.
            /// </summary>
            public void Initialize(MainPageViewModel viewModel, Windows.UI.Core.CoreDispatcher dispatcher)
            {
                ViewModel = viewModel;
                Dispatcher = dispatcher;
                ViewModel.PropertyChanged += ViewModel_PropertyChanged;
                ViewModel.MainControl.RA3100.RA3100System.UpdateEvent += RA3100System_UpdateEvent;
                RA3100System_UpdateEvent(null, null);
            }

            /// <summary>
            /// The assignment is marshalled onto the dispatcher, so the bound AutoDelete change is
            /// raised on the UI thread.
            /// </summary>
            private async void RA3100System_UpdateEvent(object sender, EventArgs e)
            {
                await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () => {
                    AutoDelete = ViewModel.MainControl.RA3100.RA3100System.AutoDelete;
                });
            }

            private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                switch (e.PropertyName) {
                    // Both pivot indices share one recomputation because auto-delete visibility
                    // depends on both of them.
                    case nameof(ViewModel.SettingOthersPivotSelectedIndex):
                    case nameof(ViewModel.SettingFileManagementPivotSelectedIndex):
                        // A change of SaiseiBtnChecked alone does not rerun this check; it is
                        // reconsidered at the next pivot index change.
                        if(!ViewModel.SaiseiBtnChecked && ViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_Maintenance) {
                            OsInfoReportVisibility = Visibility.Visible;
                        }
                        else {
                            OsInfoReportVisibility = Visibility.Collapsed;
                        }
                        // Visible only when control mode is MFG, the outer pivot is file
                        // management and the inner pivot is at index 0; for example, MFG with
                        // inner index 1 collapses it.
                        if (ViewModel.MainControl.RA3100.RA3100Status.ControlModeStatus == Models.RA3100RecordParameter.ControlModeEnum.MFG && ViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_FileManagement && ViewModel.SettingFileManagementPivotSelectedIndex == 0) {
                            AutoDeleteVisibility = Visibility.Visible;
                        }
                        else {
                            AutoDeleteVisibility = Visibility.Collapsed;
                        }
                        // Only in Viewer mode does this drive the main view model's
                        // ListUpdateVisibility, shown just on the file management pivot; other
                        // modes leave it untouched.
                        if (App.UIFMode.Mode == UIFMode.mode.Viewer) {
                            if (ViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_FileManagement) {
                                ViewModel.ListUpdateVisibility = Visibility.Visible;
                            }
                            else {
                                ViewModel.ListUpdateVisibility = Visibility.Collapsed;
                            }
                        }
                        break;
                }
            }
        }
    }
}
