/*
 * Wraps a channel-selection user control around its own view model, created at construction and
 * wired up when the host calls Initialize, which passes the main page view model, the slot number
 * and the ch1 child control before running the view model's setup.
 */
using Omniace.ViewModels;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;

namespace Omniace.UserControls
{
    public sealed partial class UctlChSelectChs : UserControl
    {
        public ViewModels.MainPageViewModel MainViewModel
        {
            get
            {
                // Null when DataContext is not a MainPageViewModel.
                return this.DataContext as ViewModels.MainPageViewModel;
            }
        }
        public int SlotNo { get; set; }
        public UctlChSelectChsViewModel ViewModel;
        public UctlChSelectChs()
        {
            ViewModel = new UctlChSelectChsViewModel();
            this.InitializeComponent();
        }

        public void Initialize(MainPageViewModel viewModel)
        {
            ViewModel.MainViewModel = viewModel;
            // SlotNo is copied only here, so it must be set before Initialize; later changes do
            // not reach ViewModel.
            ViewModel.SlotNo = SlotNo;
            ViewModel.ChControl = ch1;
            ViewModel.Initialize();
        }
    }
}
