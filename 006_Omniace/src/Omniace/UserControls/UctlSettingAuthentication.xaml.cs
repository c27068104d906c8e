using Omniace.ViewModels;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
    /// <summary>
    /// 設定-認証 UserControl: the user name and password of the device's network services.
    /// </summary>
    public sealed partial class UctlSettingAuthentication : UserControl
    {
        public UctlSettingAuthenticationViewModel ViewModel = new UctlSettingAuthenticationViewModel();

        public UctlSettingAuthentication()
        {
            this.InitializeComponent();
        }

        public void Initialize(MainPageViewModel mainViewModel, UctlSettingConnectionViewModel connectionViewModel)
        {
            ViewModel.Initialize(mainViewModel, connectionViewModel, this, this.Dispatcher);

            // 位置を調整する (centred on the 1024x768 screen, as the other connection settings)
            this.Margin = new Thickness { Left = 1024 / 2 - this.panel.Width / 2, Top = 768 / 2 - this.panel.Height / 2 };
        }
    }
}
