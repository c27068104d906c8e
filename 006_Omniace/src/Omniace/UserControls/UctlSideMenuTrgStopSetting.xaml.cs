/*
 * Side-menu control: Initialize hands its own view model the main page view model and the
 * control's UI dispatcher, then sets up the four threshold and filter input boxes in click
 * jog-dial mode.
 */
namespace Omniace.UserControls
{
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;

    using Omniace.Models;
    using Omniace.ViewModels;

    public sealed partial class UctlSideMenuTrgStopSetting : UserControl
    {
        /// <summary>
        /// Null whenever DataContext is unset or holds anything other than a MainPageViewModel.
        /// </summary>
        public MainPageViewModel MainViewModel => DataContext as MainPageViewModel;

        /// <summary>
        /// Created along with the control but only given the main view model and dispatcher once
        /// Initialize is called.
        /// </summary>
        public UctlSideMenuTrgStopSettingViewModel ViewModel = new UctlSideMenuTrgStopSettingViewModel();

        public UctlSideMenuTrgStopSetting()
        {
            InitializeComponent();
        }

        public void Initialize(MainPageViewModel viewModel)
        {
            ViewModel.Initialize(viewModel, Dispatcher);
            ThresholdTxt.Setup(viewModel, UctlInputValueBox.JogdialMode.Click);
            UpperThresholdTxt.Setup(viewModel, UctlInputValueBox.JogdialMode.Click);
            LowerThresholdTxt.Setup(viewModel, UctlInputValueBox.JogdialMode.Click);
            FilterTxt.Setup(viewModel, UctlInputValueBox.JogdialMode.Click);
        }
    }
}
