/*
 * Creates its own view model with the control; Initialize later hands that view model the
 * control's dispatcher and the main page view model.
 */
using Omniace.Models;
using Omniace.ViewModels;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingMaintenance : UserControl
    {
        /// <summary>
        /// Null whenever DataContext is not a MainPageViewModel.
        /// </summary>
        public MainPageViewModel MainViewModel => DataContext as MainPageViewModel;

        public UctlSettingMaintenanceViewModel ViewModel = new UctlSettingMaintenanceViewModel();

        public UctlSettingMaintenance()
        {
            InitializeComponent();
        }

        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            // Set before ViewModel.Initialize, so the view model already holds this dispatcher
            // during that call.
            ViewModel.Dispatcher = Dispatcher;            
            ViewModel.Initialize(mainPageViewModel);
        }        
    }
}
