/*
 * A side-menu panel that hands a view model to its child TrgSetting and hides itself through the
 * DataContext view model's TrgMemoryChVisibility.
 */
using Omniace.ViewModels;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls {
  public sealed partial class UctlSideMenuTrgMemoryCh: UserControl {
    public MainPageViewModel ViewModel => DataContext as MainPageViewModel;
    public UctlSideMenuTrgMemoryCh() {
      InitializeComponent();
    }
    public void Initialize(MainPageViewModel viewModel) {
      TrgSetting.Initialize(viewModel);
    }
    private void CloseBtn_Click(object sender,RoutedEventArgs e) {
      // Uses the DataContext view model, not the one passed to Initialize.
      ViewModel.TrgMemoryChVisibility = Visibility.Collapsed;
    }
  }
}
