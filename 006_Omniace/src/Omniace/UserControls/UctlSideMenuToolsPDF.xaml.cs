/*
 * Code-behind for a user control whose constructor only builds the XAML tree; Initialize must then
 * be called to store the main page view model and hand it to the input value box and to this
 * control's own view model.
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

using Omniace.UserControls;
using Omniace.ViewModels;
using Omniace.Models;
// ReSharper disable InconsistentNaming

namespace Omniace.UserControls
{
    public sealed partial class UctlSideMenuToolsPDF : UserControl
    {
        /// <summary>
        /// Stays null until Initialize runs.
        /// </summary>
        public MainPageViewModel MainViewModel;

        /// <summary>
        /// Created with the control but not wired to the main view model until Initialize.
        /// </summary>
        public UctlSideMenuToolsPDFViewModel ViewModel = new UctlSideMenuToolsPDFViewModel();

        public UctlSideMenuToolsPDF()
        {
            this.InitializeComponent();
        }

        public void Initialize(MainPageViewModel mainViewModel)
        {
            this.MainViewModel = mainViewModel;
            // The value box is set to use the Click jog dial mode.
            this.TriggerPointCriteriaValue.Setup(mainViewModel, UctlInputValueBox.JogdialMode.Click);
            // Passes this control's Dispatcher along with the main view model.
            this.ViewModel.Initialize(mainViewModel, this.Dispatcher);
        }
    }
}
