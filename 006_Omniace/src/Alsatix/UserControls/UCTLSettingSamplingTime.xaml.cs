/*
 * Code-behind for a sampling-time settings control: the constructor creates its own view model,
 * and a later Initialize call passes the main page's view model to both the control and that view
 * model.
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
using Omniace;
using Windows.Storage.Pickers;
using Windows.Storage;
using Omniace.ViewModels;
using Prism.Commands;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingSamplingTime : UserControl
    {
        public UctlSettingSamplingTime()
        {
            this.InitializeComponent();
            ViewModel = new UctlSettingSamplingTimeViewModel();
        }

        /// <summary>
        /// Call this after construction, because it forwards to the ViewModel created there; until
        /// it runs, MainVM stays null.
        /// </summary>
        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            MainVM = mainPageViewModel;
            ViewModel.Initialize(mainPageViewModel);
        }
        public MainPageViewModel MainVM;
        public UctlSettingSamplingTimeViewModel ViewModel;
    }
}
