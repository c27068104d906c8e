/*
 * A language-selection dialog control. Initialize wires it to the main view model and to
 * control-mode change events. OK sends the chosen language code, runs the shutdown procedure,
 * sends a second command and then removes the control. Cancel removes the control and restores the
 * previous selection. Both exits unsubscribe the handlers that Initialize added, so Initialize
 * must run before either button is used, and switching to Record display state or any control-mode
 * change cancels the dialog.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Omniace.ViewModels;
using Prism.Commands;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingLanguage : UserControl
    {
        public MainPageViewModel MainViewModel;
        public UctlSettingEnvironmentViewModel ViewModel;

        public UctlSettingLanguage()
        {
            this.InitializeComponent();
        }

        public void Initialize(MainPageViewModel mainViewModel, UctlSettingEnvironmentViewModel viewModel)
        {
            MainViewModel = mainViewModel;
            // These subscriptions keep a reference to this control until the OK or Cancel path
            // removes them.
            MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
            mainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;

            ViewModel = viewModel;
        }

        private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MainPageViewModel.GUIDisplayState):
                    if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        // CancelButton_Click never reads its sender or event arguments, so nulls
                        // are passed.
                        CancelButton_Click(null, null);
                    }
                    break;
            }
        }

        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            // Cancelling removes the control from the UI, so it is queued on this control's
            // dispatcher rather than run on the thread that raised the event.
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                CancelButton_Click(null, null);
            });
        }

        private async void OKButton_Click(object sender, RoutedEventArgs e)
        {
            progress.IsActive = true;
            // The language enum is sent as its integer value in decimal text.
            CmdResult cmdRet = await MainViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.E58, ((int)ViewModel.SelectedLanguage.Language).ToString());

            await MainViewModel.ShutDownProc();
            CmdResult re = await MainViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.E04, "1", 300000);
            MainViewModel.RemoveControl(this);
            MainViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
            MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            MainViewModel.RemoveControl(this);
            MainViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
            MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;

            // Discards an unconfirmed choice by resetting the selection to the language already in
            // use.
            ViewModel.SelectedLanguage = ViewModel.CurrentLanguage;
        }

        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Centres the grid on the point (512, 384); for a 400 by 200 grid the margin becomes
            // left 312 and top 284.
            Margin = new Thickness(512 - grid.ActualWidth / 2, 384 - grid.ActualHeight / 2, 0, 0);
        }
    }
}
