/*
 * A user control that builds its own view model and passes the main page view model and an index
 * on to it.
 */
using Omniace.ViewModels;
using Windows.UI.Xaml.Controls;

// 使用者控制項項目範本已記錄在 https://go.microsoft.com/fwlink/?LinkId=234236

namespace Omniace.UserControls
{
    public sealed partial class UctlFftPivotItem1 : UserControl
    {

        public UctlFftPivotItem1()
        {
            // Set before InitializeComponent, so ViewModel is not null while the XAML loads.
            ViewModel = new UctlFftPivotItem1ViewModel();
            this.InitializeComponent();
        }

        /// <summary>
        /// The as cast yields null if DataContext is not a MainPageViewModel.
        /// </summary>
        public MainPageViewModel MainViewModel { get { return DataContext as MainPageViewModel; } }

        public void Initialize(MainPageViewModel viewModel, int index)
        {            
            ViewModel.Initialize(viewModel, index);
        }

        public UctlFftPivotItem1ViewModel ViewModel;

    }
}
