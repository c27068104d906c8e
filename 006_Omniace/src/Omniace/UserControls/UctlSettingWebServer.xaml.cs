/*
 * Web server settings control that creates its view model when built, then needs Initialize to
 * link it to the main and connection view models and position it on screen.
 */
using Omniace.ViewModels;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingWebServer : UserControl
    {
        public MainPageViewModel MainViewModel;
        public UctlSettingWebServerViewModel ViewModel;

        public UctlSettingWebServer()
        {
            this.InitializeComponent();
            // Created here so it exists before Initialize uses it.
            ViewModel = new UctlSettingWebServerViewModel();
        }

        public void Initialize(MainPageViewModel mainViewModel, UctlSettingConnectionViewModel ConnectionViewModel)
        {
            MainViewModel = mainViewModel;
            ViewModel.Initialize(mainViewModel, ConnectionViewModel, this, this.Dispatcher);

            // Places the panel's centre at (512, 384); a 400 by 300 panel gets margins 312 and
            // 234.
            this.Margin = new Thickness(512 - (panel.Width / 2), 384 - (panel.Height / 2), 0, 0);
        }
    }
}
