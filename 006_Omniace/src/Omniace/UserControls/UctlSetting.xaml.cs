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
        /// x:Bind paths in the XAML resolve through this field; it is set only in Initialize, so
        /// bindings evaluated before that call see no view model.
        /// </summary>
        public MainPageViewModel ViewModel;

        public UctlSetting()
        {
            this.InitializeComponent();
        }

        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            ViewModel = mainPageViewModel;
            // SettingPrint is not initialized here.
            SettingList.Initialize(mainPageViewModel);
            SettingKiroku.Initialize(mainPageViewModel);
            SettingPreset.Initialize(mainPageViewModel);
            SettingDevice.Initialize(mainPageViewModel);
            SettingOthers.Initialize(mainPageViewModel);
        }
    }
}
