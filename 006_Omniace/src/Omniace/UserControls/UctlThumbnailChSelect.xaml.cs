/*
 * Builds its own view model at construction, and Initialize later passes the main page view model
 * to it, starts it with this control's dispatcher, and passes the same view model to nine slot
 * controls, Slot1Chs through Slot9Chs. Initialize depends on the constructor having run.
 */
using Omniace.ViewModels;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

// ユーザー コントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlThumbnailChSelect : UserControl
    {
        public UctlThumbnailChSelectViewModel ViewModel;

        public MainPageViewModel MainViewModel
        {
            // Returns null when DataContext is not a MainPageViewModel, whatever was passed to
            // Initialize.
            get { return DataContext as MainPageViewModel; }
        }

        public void Initialize(MainPageViewModel viewModel)
        {
            // Assigned before Initialize so the view model already holds the main view model when
            // it starts.
            this.ViewModel.MainViewModel = viewModel;
            this.ViewModel.Initialize(this.Dispatcher);
            this.Slot1Chs.Initialize(viewModel);
            this.Slot2Chs.Initialize(viewModel);
            this.Slot3Chs.Initialize(viewModel);
            this.Slot4Chs.Initialize(viewModel);
            this.Slot5Chs.Initialize(viewModel);
            this.Slot6Chs.Initialize(viewModel);
            this.Slot7Chs.Initialize(viewModel);
            this.Slot8Chs.Initialize(viewModel);
            this.Slot9Chs.Initialize(viewModel);
        }



        public UctlThumbnailChSelect()
        {
            this.ViewModel = new UctlThumbnailChSelectViewModel();
            this.InitializeComponent();
        }
    }
}
