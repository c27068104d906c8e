/*
 * Hosts a cursor value grid and passes it, with the main page view model and this control's UI
 * dispatcher, to a view model owned by the control.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.ViewModels;
using Omniace.Views;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Xaml.Shapes;

namespace Omniace.UserControls
{
    public sealed partial class UctlCursorValuePanel : UserControl
    {
        private MainPageViewModel MainViewModel;
        /// <summary>
        /// Created with the control, but not wired to the main page until Initialize runs.
        /// </summary>
        private UctlCursorValuePanelViewModel ViewModel = new UctlCursorValuePanelViewModel();

        public UctlCursorValuePanel()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Must be called after construction; until then MainViewModel stays null.
        /// </summary>
        public void Initialize(MainPageViewModel mainViewModel)
        {
            this.MainViewModel = mainViewModel;
            // CursorValueGrid exists only once InitializeComponent has run in the constructor.
            ViewModel.Initialize(mainViewModel, this.Dispatcher, CursorValueGrid);
        }

    }
}
