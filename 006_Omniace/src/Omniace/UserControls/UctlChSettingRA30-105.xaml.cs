/*
 * Hosts the channel-setting panel for a two-channel module in one slot. The constructor creates
 * the view model, gives it the UI dispatcher and syncs two radio buttons with its selected
 * channel. The Checked handlers write the user's choice back to the view model.
 */
using Omniace.ViewModels;
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingRA30_105 : UserControl, IDisposable
    {
        bool disposed;

        public UctlChSettingRA30_105ViewModel ViewModel;

        public UctlChSettingRA30_105(MainPageViewModel mainPageView, int slotNo)
        {
            this.InitializeComponent();
            this.mainContainer.DataContext = new UctlChSettingRA30_105ViewModel(mainPageView, slotNo);
            // Reads the view model back from DataContext so the code-behind and the bindings use
            // the same instance.
            this.ViewModel = this.mainContainer.DataContext as UctlChSettingRA30_105ViewModel;
            this.ViewModel.Dispatcher = this.Dispatcher;
            // Grouping the buttons by slot number keeps each slot panel's pair separate from other
            // panels on the same page.
            this.SelectCh1Button.GroupName = slotNo.ToString();
            this.SelectCh2Button.GroupName = slotNo.ToString();
            this.SelectCh1Button.IsChecked = this.ViewModel.SelectedChNo == UctlChSettingRA30_105ViewModel.SelectedCh.Ch1;
            this.SelectCh2Button.IsChecked = this.ViewModel.SelectedChNo == UctlChSettingRA30_105ViewModel.SelectedCh.Ch2;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // A second Dispose call returns here, so the view model is disposed only once.
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                this.ViewModel.Dispose();
            }
            disposed = true;
        }

        private void SelectCh1Button_Checked(object sender, RoutedEventArgs e)
        {
            this.ViewModel.SelectedChNo = UctlChSettingRA30_105ViewModel.SelectedCh.Ch1;
        }

        private void SelectCh2Button_Checked(object sender, RoutedEventArgs e)
        {
            this.ViewModel.SelectedChNo = UctlChSettingRA30_105ViewModel.SelectedCh.Ch2;
        }
    }
}
