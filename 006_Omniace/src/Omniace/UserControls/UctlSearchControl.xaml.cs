using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.ViewModels;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

// ユーザー コントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlSearchControl : UserControl
    {
        public MainPageViewModel MainViewModel;
        /// <summary>
        /// Created at declaration so it already exists when InitializeComponent wires the x:Bind
        /// handlers and bindings to it.
        /// </summary>
        public UctlSearchControlViewModel ViewModel = new UctlSearchControlViewModel();
        public UctlSearchControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Call before the control loads: the Ch and Scale toggles bind to MainViewModel, which is
        /// a plain field and stays null until set here.
        /// </summary>
        public void Initialize(MainPageViewModel mainViewModel)
        {
            MainViewModel = mainViewModel;
            ViewModel.Initialize(mainViewModel, Dispatcher);
        }
    }
}
