/*
 * A settings control creates its view model on construction; a later Initialize call hands that
 * view model the main and connection view models, this control and its dispatcher, then positions
 * the control. Initialize relies on ViewModel already existing, so it must only run after the
 * constructor.
 */
using Omniace.ViewModels;

using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.Foundation.Collections;
using Windows.UI.Xaml.Interop;
using Windows.Storage;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Windows.Foundation;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingCOM : UserControl
    {
        //-----------------------------------------------------------------------------
        public MainPageViewModel    MainViewModel ;
        public UctlSettingCOMViewModel  ViewModel ;

        //-----------------------------------------------------------------------------
        public UctlSettingCOM()
        {
            this.InitializeComponent();

            // Created here because Initialize calls ViewModel.Initialize without creating it.
            ViewModel = new UctlSettingCOMViewModel();
        }

        //-----------------------------------------------------------------------------
        public void Initialize(MainPageViewModel mainViewModel, UctlSettingConnectionViewModel ConnectionViewModel)
        {
            MainViewModel = mainViewModel;

            ViewModel.Initialize(mainViewModel, ConnectionViewModel, this, Dispatcher);
            // Places the panel's centre at the point (512, 384). For example, a 400 by 300 panel
            // gets a left margin of 312 and a top margin of 234.
            Margin = new Thickness(512 - panel.Width / 2, 384 - panel.Height / 2, 0, 0);
        }
    }
}
