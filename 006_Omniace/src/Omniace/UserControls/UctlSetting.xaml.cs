using Omniace.ViewModels;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

// ユーザー コントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlSetting : UserControl
    {
        /// <summary>
        /// The page's view model, inherited as DataContext (as UctlSettingList), so the x:Bind
        /// bindings read it when they initialize.
        /// </summary>
        public MainPageViewModel ViewModel => DataContext as MainPageViewModel;

        public UctlSetting()
        {
            this.InitializeComponent();
        }

        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            // SettingPrint is not initialized here.
            SettingList.Initialize(mainPageViewModel);
            SettingKiroku.Initialize(mainPageViewModel);
            SettingPreset.Initialize(mainPageViewModel);
            SettingDevice.Initialize(mainPageViewModel);
            SettingOthers.Initialize(mainPageViewModel);
        }
    }
}
