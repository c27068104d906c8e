/*
 * Side-menu control that reads the page view model from its DataContext and owns its own view
 * model; Initialize must run after construction to pass the page view model to that view model and
 * the SelectedBlockNo input.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.ViewModels;
using Prism.Unity.Windows;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    public sealed partial class UctlSideMenuMemoryBlock : UserControl
    {
        /// <summary>
        /// Null when DataContext is not a MainPageViewModel.
        /// </summary>
        public MainPageViewModel MainViewModel
          => DataContext as MainPageViewModel;
        public UctlSideMenuMemoryBlockViewModel ViewModel = new UctlSideMenuMemoryBlockViewModel();
        public UctlSideMenuMemoryBlock()
        {
            this.InitializeComponent();
        }

        public void Initialize(MainPageViewModel viewModel)
        {
            // The control's Dispatcher goes along with the page view model.
            this.ViewModel.Initialize(viewModel, Dispatcher);
            SelectedBlockNo.Setup(viewModel, UctlInputValueBox.JogdialMode.Click);
        }
    }
}
