/*
 * User control that builds its own view model on construction, then links it to the main page view
 * model when Initialize is called.
 */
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
using Omniace.ViewModels;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingDisplay : UserControl
    {
        private MainPageViewModel mainVM;
        /// <summary>
        /// Exists as soon as the control is built, but gets the main view model only when
        /// Initialize runs.
        /// </summary>
        public UctlSettingDisplayViewModel ViewModel = new UctlSettingDisplayViewModel();

        public UctlSettingDisplay()
        {
            this.InitializeComponent();
        }

        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            mainVM = mainPageViewModel;
            // Hands on the same main view model that the control keeps.
            ViewModel.Initialize(mainVM);
        }
    }
}
