/*
 * Code-behind for a control that builds its own view model, then in Initialize links it and Xy4 to
 * the page's view model.
 */
using Omniace.ViewModels;

using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
    public sealed partial class UctlXyBase : UserControl
    {
        public UctlXyBaseViewModel ViewModel;
        
        /// <summary>
        /// Yields null when DataContext is unset or not a MainPageViewModel.
        /// </summary>
        public MainPageViewModel MainViewModel => this.DataContext as MainPageViewModel;
        
        public UctlXyBase()
        {
            ViewModel = new UctlXyBaseViewModel();

            this.InitializeComponent();
        }

        public void Initialize(MainPageViewModel viewModel)
        {
            // Assigned before Initialize runs, so that call sees the page view model.
            ViewModel.ViewModel = viewModel;

            ViewModel.Initialize();

            Xy4.Initialize(viewModel);
        }

    }
}
