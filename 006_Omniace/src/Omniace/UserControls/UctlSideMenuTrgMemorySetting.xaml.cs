/*
 * Side-menu control that holds its own view model; Initialize, called after construction, links
 * that view model to the main page view model and this control's dispatcher, then sets up the four
 * value boxes for click jog-dial input.
 */
using Omniace.ViewModels;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
    public sealed partial class UctlSideMenuTrgSetting : UserControl
    {
        public MainPageViewModel MainViewModel
        {
            get
            {
                // Yields null, not an exception, when DataContext is unset or holds another type.
                return this.DataContext as MainPageViewModel;
            }
        }

        public UctlSideMenuTrgSettingViewModel ViewModel = new UctlSideMenuTrgSettingViewModel();

        public UctlSideMenuTrgSetting()
        {
            this.InitializeComponent();
        }

        public void Initialize(MainPageViewModel viewModel)
        {
            ViewModel.Initialize(viewModel, this.Dispatcher);
            ThresholdTxt.Setup(viewModel, UctlInputValueBox.JogdialMode.Click);
            UpperThresholdTxt.Setup(viewModel, UctlInputValueBox.JogdialMode.Click);
            LowerThresholdTxt.Setup(viewModel, UctlInputValueBox.JogdialMode.Click);
            FilterTxt.Setup(viewModel, UctlInputValueBox.JogdialMode.Click);
        }
    }
}
