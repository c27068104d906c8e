/*
 * UWP user control that creates its own view model at construction and, once Initialize is called,
 * passes it the main page view model and this control's dispatcher.
 */
using Windows.UI.Xaml.Controls;
using Omniace.ViewModels;

namespace Omniace.UserControls
{
    public sealed partial class UctlSideMenuTrgMemory : UserControl
    {
        public MainPageViewModel MainViewModel
        {
            get
            {
                // Yields null when DataContext is unset or holds another type.
                return this.DataContext as MainPageViewModel;
            }
        }

        public UctlSideMenuTrgMemoryViewModel ViewModel = new UctlSideMenuTrgMemoryViewModel();

        public UctlSideMenuTrgMemory()
        {
            this.InitializeComponent();
        }

        public void Initialize(MainPageViewModel viewModel)
        {
            this.ViewModel.Initialize(viewModel, this.Dispatcher);
        }
    }
}
