/*
 * A user control that creates its view model with the UI dispatcher on construction, then passes
 * the main page view model to it through Initialize.
 */
using Omniace.ViewModels;

using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Controls.Primitives;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingOtherRecording : UserControl
    {
        public MainPageViewModel MainVM;
        public UctlSettingOtherRecordingViewModel ViewModel;

        public UctlSettingOtherRecording()
        {
            this.InitializeComponent();
            ViewModel = new UctlSettingOtherRecordingViewModel(this.Dispatcher);
        }

        /// <summary>
        /// Until this runs, MainVM is null and the view model has no main page view model.
        /// </summary>
        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            MainVM = mainPageViewModel;
            ViewModel.Initialize(mainPageViewModel);
        }
    }
}
