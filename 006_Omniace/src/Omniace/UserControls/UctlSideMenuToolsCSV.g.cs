namespace Omniace.UserControls {
    public sealed partial class UctlSideMenuToolsCSV : global::Windows.UI.Xaml.Controls.UserControl
    {
        public Omniace.ViewModels.MainPageViewModel MainViewModel;

        public Omniace.ViewModels.UctlSideMenuToolsCSVViewModel ViewModel = new Omniace.ViewModels.UctlSideMenuToolsCSVViewModel();

        /// <summary>
        /// Initialize
        /// </summary>
        public UctlSideMenuToolsCSV()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="mainViewModel"></param>
        public void Initialize(ViewModels.MainPageViewModel mainViewModel)
        {
            MainViewModel = mainViewModel;

            //InputValueBox setup
            TriggerPointCriteriaValue.Setup(mainViewModel, UctlInputValueBox.JogdialMode.Click);
            ThiningValue.Setup(mainViewModel, UctlInputValueBox.JogdialMode.Click);
            ViewModel.Initialize(mainViewModel, Dispatcher);
        }
    }
}
