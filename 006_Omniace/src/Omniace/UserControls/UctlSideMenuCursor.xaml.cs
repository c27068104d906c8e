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
        public MainPageViewModel MainViewModel;     //共有

        /// <summary>
        /// Created with the control so the XAML bindings always have a target.
        /// </summary>
        public UctlSideMenuCursorViewModel ViewModel = new UctlSideMenuCursorViewModel();

        public UctlSideMenuCursor()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Call before the control loads: MainViewModel is a plain field without change
        /// notification, so x:Bind reads it only once, when bindings initialise.
        /// </summary>
        public void Initialize(MainPageViewModel mainViewModel)
        {            
            this.MainViewModel = mainViewModel;             //共有

            ViewModel.Initialize(mainViewModel, this.Dispatcher);
        }

    }

}
