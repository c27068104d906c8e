/*
 * Hosts a two-channel settings panel for one slot. The constructor builds the view model from the
 * main page view model and slot number, then sets up the channel radio buttons, font-size group
 * and both sensor property controls. Checking a channel button hides the other channel's sensor
 * panel and restores the chosen one's remembered visibility. Dispose releases the view model and
 * both sensor controls once.
 */
using Omniace.Modules;
using Omniace.Models;
using Omniace.ViewModels;
using System;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingRA30_109 : UserControl, IDisposable
    {
        Boolean disposed = false;
        public UctlChSettingRA30_109ViewModel ViewModel;
        private FontSizeAdjustmentGroup fontSizeGroup = new FontSizeAdjustmentGroup();
        /// <summary>
        /// Remembers a channel panel's visibility while the other channel is selected; starts
        /// Collapsed, so a channel never shown before stays hidden on its first restore.
        /// </summary>
        Visibility tmpSensorPropatyCh1Visibility = Visibility.Collapsed;
        Visibility tmpSensorPropatyCh2Visibility = Visibility.Collapsed;

        public UctlChSettingRA30_109(MainPageViewModel mainPageView , int slotNo)
        {
            InitializeComponent();
            mainContainer.DataContext = new UctlChSettingRA30_109ViewModel(mainPageView , slotNo);
            // The view model is read back from the DataContext, so the control and its bindings
            // share one instance.
            ViewModel = mainContainer.DataContext as UctlChSettingRA30_109ViewModel;
            ViewModel.Dispatcher = this.Dispatcher;
            // Grouping by slot number keeps these buttons from unchecking the channel buttons of
            // controls for other slots.
            SelectCh1Button.GroupName = slotNo.ToString();
            SelectCh2Button.GroupName = slotNo.ToString();
            // Checks one button only when SelectedChNo is 0 or 1; any other value leaves both
            // unchecked.
            if (ViewModel.SelectedChNo == 0)
            {
                SelectCh1Button.IsChecked = true;
            }

            if (ViewModel.SelectedChNo == 1)
            {
                SelectCh2Button.IsChecked = true;
            }

            fontSizeGroup.Add(MeasurableRangeTextblock);
            fontSizeGroup.Add(MeasuredValueTextblock);
            sensorPropatyCh1Ctrl.Initialize(mainPageView, slotNo, 0);
            sensorPropatyCh2Ctrl.Initialize(mainPageView, slotNo, 1);
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        private void Dispose(Boolean disposing)
        {
            // Repeated calls return here, so each child is disposed only once.
            if (this.disposed == true)
            {
                return;
            }

            if (disposing == true)
            {
                this.ViewModel.Dispose();
                this.sensorPropatyCh1Ctrl.Dispose();
                this.sensorPropatyCh2Ctrl.Dispose();
            }

            this.disposed = true;
        }


        //Channel設定
        private void SelectCh1Button_Checked(object sender, RoutedEventArgs e)
        {
            //センサプロパティ保存
            this.ViewModel.SelectedChNo = 0;
            // With channel 2 Visible, choosing channel 1 saves Visible, collapses channel 2 and
            // shows channel 1's saved state.
            tmpSensorPropatyCh2Visibility = ViewModel.SensorPropatyCh2Visibility;
            ViewModel.SensorPropatyCh2Visibility = Visibility.Collapsed;
            ViewModel.SensorPropatyCh1Visibility = tmpSensorPropatyCh1Visibility;

        }

        private void SelectCh2Button_Checked(object sender, RoutedEventArgs e)
        {
            //センサプロパティ保存
            this.ViewModel.SelectedChNo = 1;
            // Mirror of the channel 1 handler, so switching back restores channel 1's saved
            // visibility.
            tmpSensorPropatyCh1Visibility = ViewModel.SensorPropatyCh1Visibility;
            ViewModel.SensorPropatyCh1Visibility = Visibility.Collapsed;
            ViewModel.SensorPropatyCh2Visibility = tmpSensorPropatyCh2Visibility;
        }
    }
}
