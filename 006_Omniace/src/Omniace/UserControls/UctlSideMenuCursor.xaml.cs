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
    public sealed partial class UctlSideMenuCursor : UserControl
    {
     
        //プロパティ
        /// <summary>
        /// The page's view model, inherited as DataContext (as UctlSideMenu), so the x:Bind
        /// bindings read it when they initialize.
        /// </summary>
        public MainPageViewModel MainViewModel => DataContext as MainPageViewModel;     //共有

        /// <summary>
        /// Created with the control so the XAML bindings always have a target.
        /// </summary>
        public UctlSideMenuCursorViewModel ViewModel = new UctlSideMenuCursorViewModel();

        public UctlSideMenuCursor()
        {
            this.InitializeComponent();
        }

        public void Initialize(MainPageViewModel mainViewModel)
        {            
            ViewModel.Initialize(mainViewModel, this.Dispatcher);
        }

    }

}
