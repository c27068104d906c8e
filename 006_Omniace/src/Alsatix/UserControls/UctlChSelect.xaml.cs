/*
 * Channel-selection control: its view model exists from construction, and Initialize links it and
 * all nine slot children to the main page view model.
 */
using Omniace.ViewModels;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls {
    public sealed partial class UctlChSelect : UserControl {
        public UctlChSelectViewModel ViewModel;

        /// <summary>
        /// Null when DataContext is unset or is not a MainPageViewModel.
        /// </summary>
        public MainPageViewModel MainViewModel => DataContext as MainPageViewModel;

        public UctlChSelect() {
            ViewModel = new UctlChSelectViewModel();
            InitializeComponent();
        }

        public void Initialize(MainPageViewModel viewModel) {
            // Set before ViewModel.Initialize runs, so the main view model is already in place
            // during that call.
            ViewModel.MainViewModel = viewModel;
            ViewModel.Initialize();
            Slot1Chs.Initialize(viewModel);
            Slot2Chs.Initialize(viewModel);
            Slot3Chs.Initialize(viewModel);
            Slot4Chs.Initialize(viewModel);
            Slot5Chs.Initialize(viewModel);
            Slot6Chs.Initialize(viewModel);
            Slot7Chs.Initialize(viewModel);
            Slot8Chs.Initialize(viewModel);
            Slot9Chs.Initialize(viewModel);
        }
    }
}
