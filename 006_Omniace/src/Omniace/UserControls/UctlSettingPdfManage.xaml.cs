/*
 * Hosts the PDF management settings view. After construction, Initialize gives the main page's
 * view model to the PDF list and to this control's own view model, which also gets the control's
 * dispatcher.
 */
using Omniace.ViewModels;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingPdfManage : UserControl
    {
        /// <summary>
        /// MainPageのViewModelのエイリアス
        /// </summary>
        public MainPageViewModel MainViewModel { get => DataContext as MainPageViewModel; }

        /// <summary>
        /// ViewModel
        /// </summary>
        public UctlSettingPdfManageViewModel ViewModel = new UctlSettingPdfManageViewModel();

        public UctlSettingPdfManage()
        {
            this.InitializeComponent();
        }

        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            this.PdfList.Initialize(mainPageViewModel, this.ViewModel);
            // The dispatcher is set before ViewModel.Initialize so that it is already in place
            // during that call.
            this.ViewModel.Dispatcher = this.Dispatcher;
            this.ViewModel.Initialize(mainPageViewModel);
        }
    }
}
