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
        /// <summary>
        /// The page's view model, inherited as DataContext (as UctlSideMenu), so the Ch and Scale
        /// toggles' x:Bind bindings read it when they initialize.
        /// </summary>
        public MainPageViewModel MainViewModel => DataContext as MainPageViewModel;
        /// <summary>
        /// Created at declaration so it already exists when InitializeComponent wires the x:Bind
        /// handlers and bindings to it.
        /// </summary>
        public UctlSearchControlViewModel ViewModel = new UctlSearchControlViewModel();
        public UctlSearchControl()
        {
            this.InitializeComponent();
        }

        public void Initialize(MainPageViewModel mainViewModel)
        {
            ViewModel.Initialize(mainViewModel, Dispatcher);
        }
    }
}
