namespace Omniace.UserControls
{
    public sealed partial class UctlSideMenuTrgStartSetting : global::Windows.UI.Xaml.Controls.UserControl
    {
        public global::Omniace.ViewModels.MainPageViewModel MainViewModel
        {
            get { return DataContext as global::Omniace.ViewModels.MainPageViewModel; }
        }
        
        public global::Omniace.ViewModels.UctlSideMenuTrgStartSettingViewModel ViewModel = new global::Omniace.ViewModels.UctlSideMenuTrgStartSettingViewModel();
        
        public UctlSideMenuTrgStartSetting()
        {
            this.InitializeComponent();
        }

        public void Initialize(global::Omniace.ViewModels.MainPageViewModel viewModel)
        {
            ViewModel.Initialize(viewModel, Dispatcher);
            ThresholdTxt.Setup(viewModel, global::Omniace.UserControls.UctlInputValueBox.JogdialMode.Click);
            UpperThresholdTxt.Setup(viewModel, global::Omniace.UserControls.UctlInputValueBox.JogdialMode.Click);
            LowerThresholdTxt.Setup(viewModel, global::Omniace.UserControls.UctlInputValueBox.JogdialMode.Click);
            FilterTxt.Setup(viewModel, global::Omniace.UserControls.UctlInputValueBox.JogdialMode.Click);
        }
    }
}
