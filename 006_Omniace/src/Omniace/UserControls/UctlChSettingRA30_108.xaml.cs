/*
 * Code-behind for one slot's channel settings control. The constructor creates a view model for
 * the slot, makes it the data context and syncs four radio buttons with its selected channel index
 * 0 to 3. Each button's Checked handler writes its index back, and Dispose passes through once to
 * the view model.
 */
using System;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Omniace.Models;
using Omniace.ViewModels;

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingRA30_108 : UserControl, IDisposable
    {
        private bool disposed;

        public UctlChSettingRA30_108ViewModel ViewModel;

        public UctlChSettingRA30_108(MainPageViewModel mainPageView, int slotNo)
        {
            InitializeComponent();

            ViewModel = new UctlChSettingRA30_108ViewModel(mainPageView, slotNo);
            DataContext = ViewModel;
            ViewModel.Dispatcher = Dispatcher;

            // Using the slot number as the group name keeps each slot's four buttons exclusive
            // among themselves, so controls for different slots don't uncheck each other.
            SelectCh1Button.GroupName = slotNo.ToString();
            SelectCh2Button.GroupName = slotNo.ToString();
            SelectCh3Button.GroupName = slotNo.ToString();
            SelectCh4Button.GroupName = slotNo.ToString();
            // The initial check comes from the view model; if SelectedChNo is outside 0 to 3, no
            // button starts checked.
            SelectCh1Button.IsChecked = (ViewModel.SelectedChNo == 0);
            SelectCh2Button.IsChecked = (ViewModel.SelectedChNo == 1);
            SelectCh3Button.IsChecked = (ViewModel.SelectedChNo == 2);
            SelectCh4Button.IsChecked = (ViewModel.SelectedChNo == 3);
        }

        private void SelectCh1Button_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.SelectedChNo = 0;
        }

        private void SelectCh2Button_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.SelectedChNo = 1;
        }

        private void SelectCh3Button_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.SelectedChNo = 2;
        }

        private void SelectCh4Button_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.SelectedChNo = 3;
        }

        public void Dispose()
        {
            // This guard turns repeated Dispose calls into no-ops, so the view model is disposed
            // only once.
            if (disposed) return;
            ViewModel.Dispose();
            disposed = true;
        }
    }
}
