using Omniace.ViewModels;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
    /// <summary>
    /// 設定-接続 UserControl: opens the network, RS-232C, authentication, web server and FTP server settings.
    /// </summary>
    public sealed partial class UctlSettingConnection : UserControl
    {
        public UctlSettingConnectionViewModel ViewModel = new UctlSettingConnectionViewModel();

        public UctlSettingConnection()
        {
            this.InitializeComponent();
        }

        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            ViewModel.Initialize(mainPageViewModel, Dispatcher);
        }
    }
}
