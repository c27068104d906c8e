/*
 * A user control for selecting a device that keeps the page's view model passed in at
 * construction, and hands each radio button click to it.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.ViewModels;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Shapes;

namespace Omniace.UserControls
{
    public sealed partial class UctlDeviceSelect : UserControl
    {
        private MainPageViewModel ViewModel;
        /// <summary>
        /// The view model must be non-null here, because RadioButton_Click calls into it.
        /// </summary>
        public UctlDeviceSelect(MainPageViewModel mainVM)
        {
            this.InitializeComponent();
            ViewModel = mainVM;
        }

        private void Panel_Tapped(object sender, TappedRoutedEventArgs e)
        {
        }

        private void Dialog_Tapped(object sender, TappedRoutedEventArgs e)
        {
        }

        private void RadioButton_Click(object sender, RoutedEventArgs e)
        {
            // Runs on every click, including a click on the already-selected button.
            ViewModel.RemoveExpandControl();
        }
    }
}
