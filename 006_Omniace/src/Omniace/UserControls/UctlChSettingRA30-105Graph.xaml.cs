/*
 * Shows a settings panel for one RA30_105 channel over the main page and lets callers await its
 * closing. The constructor builds the view model and subscribes to the main view model's property
 * changes and the record parameter's control-mode event. Entering the Record display state, or any
 * control-mode change, closes the panel as Cancel would. ShowDialogAsync centers and adds the
 * control, then polls closeFlag every 100 ms until CloseDialog sets it.
 */
using Omniace.ViewModels;
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Automation;
using Windows.UI.Xaml.Automation.Peers;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Maps;
using Windows.UI.Xaml.Navigation;

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingRA30_105Graph : UserControl, IDisposable
    {
        /// <summary>
        /// Set only by CloseDialog and never reset, so a later ShowDialogAsync call ends its wait
        /// loop at once.
        /// </summary>
        private bool closeFlag;
        private bool _disposed = false;
        private MainPageViewModel mainVM;
        private UctlChSettingRA30_105GraphViewModel ViewModel;

        public UctlChSettingRA30_105Graph(MainPageViewModel mainVM, Modules.ModuleRA30_105Channel channel)
        {
            this.InitializeComponent();
            this.mainVM = mainVM;
            this.ViewModel = new UctlChSettingRA30_105GraphViewModel(mainVM,this.Dispatcher, channel);
            mainVM.PropertyChanged += this.MainVM_PropertyChanged;
            // Both subscriptions stay attached until Dispose(bool) removes them.
            this.mainVM.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += this.ControlModeChange;
        }
        private void MainVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MainPageViewModel.GUIDisplayState):
                    if (this.mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        // Null arguments are passed because CancelBtn_Click does not read them.
                        CancelBtn_Click(null, null);
                    }
                    break;
            }
        }

        private async System.Threading.Tasks.Task ControlModeChange(Models.RA3100RecordParameter.ControlModeEnum controlMode)
        {
            // CloseDialog changes Visibility on the UI thread, so the close is run through the
            // dispatcher.
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                CancelBtn_Click(null, null);
            });
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void OKBtn_Click(object sender, RoutedEventArgs e)
        {
            // The view model applies the settings before the panel closes; Cancel skips this step.
            this.ViewModel.OKBtnClick();
            CloseDialog();
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            CloseDialog();
        }

        public async System.Threading.Tasks.Task ShowDialogAsync()
        {
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // Centers the grid in a 1024 by 768 area; a 400 by 300 grid gets a left margin of
                // 312 and a top margin of 234.
                this.Margin = new Thickness(1024 / 2 - this.grid.Width / 2, 768 / 2 - this.grid.Height / 2,0,0);
                this.mainVM.AddControl(this);
                this.Visibility = Visibility.Visible;
            });
            // Polling runs on the thread pool so the UI thread stays free; the task ends within
            // about 100 ms after closeFlag turns true.
            await System.Threading.Tasks.Task.Run(async () =>
            {
                while (true)
                {
                    if (closeFlag == true) break;
                    await System.Threading.Tasks.Task.Delay(100);
                }
            });
        }

        public void CloseDialog()
        {
            this.mainVM.RemoveControl(this);
            this.Visibility = Visibility.Collapsed;
            this.closeFlag = true;
        }

        private void Dispose(bool disposing)
        {
            // A repeated Dispose call returns here, so the handlers are not removed twice.
            if (_disposed)
            {
                return;
            }
            if (disposing)
            {
                mainVM.PropertyChanged -= this.MainVM_PropertyChanged;
                this.mainVM.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= this.ControlModeChange;
            }
            _disposed = true;
        }
    }
}
