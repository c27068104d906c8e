/*
 * Hosts IP address and port inputs. Initialize must run after construction: it passes the shared
 * main view model to this control's view model and to both input boxes, with the port box set to
 * click jog-dial mode, and then positions the control.
 */
using Omniace.ViewModels;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingIPAddressPort : UserControl
    {
        public UctlSettingIPAddressPortViewModel ViewModel = new UctlSettingIPAddressPortViewModel();

        public UctlSettingIPAddressPort()
        {
            this.InitializeComponent();
        }

        public MainPageViewModel MainViewModel;

        public void Initialize(MainPageViewModel mainViewModel)
        {
            this.MainViewModel = mainViewModel;
            this.ViewModel.Initialize(mainViewModel, this, this.Dispatcher);
            this.IPAddressBox.Initialize(mainViewModel);
            this.PortBox.Setup(mainViewModel, UctlInputValueBox.JogdialMode.Click);
            // Centers the panel on the point (512, 384); for example, a 400×200 panel gets a left
            // margin of 312 and a top margin of 284.
            this.Margin =
                new Thickness(
                    512.0 - this.panel.Width / 2.0,
                    384.0 - this.panel.Height / 2.0,
                    0, 0);
        }
    }
}
