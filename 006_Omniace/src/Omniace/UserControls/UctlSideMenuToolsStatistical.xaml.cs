namespace Omniace.UserControls
{
    using Omniace.ViewModels;
    using Prism.Commands;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;

    /// <summary>
    /// Side menu panel for the statistical calculation tools.
    /// </summary>
    public sealed partial class UctlSideMenuToolsStatistical : UserControl
    {
        /// <summary>
        /// This field is used to hold a reference to the ViewModel
        /// </summary>
        public UctlSideMenuToolsStatisticalViewModel ViewModel = new UctlSideMenuToolsStatisticalViewModel();

        /// <summary>
        /// This field is used to hold a reference to the main page's ViewModel
        /// </summary>
        public MainPageViewModel MainViewModel;

        /// <summary>
        /// Created lazily by OperationItemClickCommand on first read, so every toggle button in the
        /// XAML shares one command instance rather than each binding making its own.
        /// </summary>
        private DelegateCommand<string> _OperationItemClickCommand;

        /// <summary>
        /// 初始化 UctlSideMenuToolsStatistical 類別的新執行個體。
        /// </summary>
        public UctlSideMenuToolsStatistical()
        {
            // Initialize must still be called after construction; until then MainViewModel is null
            // and the view model is not initialized.
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes the control with the main page's view model.
        /// </summary>
        /// <param name="mainViewModel">The main view model, which is used to initialize the <see cref="ViewModel"/>.</param>
        public void Initialize(MainPageViewModel mainViewModel)
        {
            this.MainViewModel = mainViewModel;
            // The input box is set up before the view model is initialized so it is ready before
            // any view-model state it shows can change.
            this.TriggerPointCriteriaValue.Setup(mainViewModel, UctlInputValueBox.JogdialMode.Click);
            // The control's dispatcher is passed so the view model can marshal property updates
            // onto this control's UI thread.
            this.ViewModel.Initialize(mainViewModel, this.Dispatcher);
        }

        /// <summary>
        /// Gets the command called when clicking on an operation item.
        /// </summary>
        public DelegateCommand<string> OperationItemClickCommand =>
            this._OperationItemClickCommand ?? (this._OperationItemClickCommand = new DelegateCommand<string>(this.ExecuteOperationItemClickCommand));

        /// <summary>
        /// The Click events of the channel operation buttons (i.e. max, min, ...) are to change the mode 
        /// of the page (i.e. page visibility and the data displayed on the UI).
        /// </summary>
        /// <param name="parameter">Selected Mode</param>
        private void ExecuteOperationItemClickCommand(string parameter) => this.ViewModel.ChangeOperationItem(parameter);
    }
}
