/*
 * Code-behind for a settings history control that passes the UI dispatcher and the page view model
 * to its own UctlSettingHistoryViewModel.
 */
using Omniace.ViewModels;
using Windows.Storage;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using System.Runtime.InteropServices.WindowsRuntime;

namespace Omniace.UserControls
{
    public sealed
        partial
        class
        UctlSettingHistory
        : UserControl
    {
        /// <summary>
        /// Reads DataContext on each access and is null when it is not a MainPageViewModel.
        /// </summary>
        public MainPageViewModel MainViewModel
        { get => DataContext as MainPageViewModel; }

        /// <summary>
        /// Created with the control, so it exists before Initialize is called.
        /// </summary>
        public UctlSettingHistoryViewModel ViewModel =
            new UctlSettingHistoryViewModel();
        public
            UctlSettingHistory()
        {
            InitializeComponent();
        }

        public
            void
            Initialize
            (MainPageViewModel mainPageViewModel
            )
        {
            // Assigned first, so it is already set when ViewModel.Initialize runs.
            ViewModel.Dispatcher =
                Dispatcher;

            ViewModel.Initialize(
                mainPageViewModel);
        }
    }
}
