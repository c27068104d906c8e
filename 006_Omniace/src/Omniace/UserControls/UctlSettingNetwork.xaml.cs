/*
 * Hosts the network settings view: the constructor creates the view model, then Initialize must be
 * called to pass it the main and connection view models, set up the five address boxes and
 * position the panel.
 */
using Omniace.ViewModels;
using Windows.System;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Input;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingNetwork : Windows.UI.Xaml.Controls.UserControl
    {
        public MainPageViewModel MainViewModel;
        public UctlSettingNetworkViewModel ViewModel;
        public UctlSettingNetwork()
        {
            this.InitializeComponent();
            ViewModel = new UctlSettingNetworkViewModel();
        }

        public void Initialize(MainPageViewModel mainViewModel,
                               UctlSettingConnectionViewModel ConnectionViewModel)
        {
            this.MainViewModel = mainViewModel;
            this.ViewModel.Initialize(mainViewModel,ConnectionViewModel, this, this.Dispatcher);

            this.IPAddressBox.Initialize(mainViewModel);
            this.SubNetMaskBox.Initialize(mainViewModel);
            this.DefaultGatewayBox.Initialize(mainViewModel);
            this.PreferredDNSAddressBox.Initialize(mainViewModel);
            this.AlternateDNSAddressBox.Initialize(mainViewModel);

            // Puts the panel's centre at point (512, 384). For example, a 400-wide panel gets a
            // left margin of 512 - 200 = 312.
            this.Margin = new Thickness(512 - panel.Width / 2, 384 - panel.Height / 2, 0, 0);
        }
    }
}
