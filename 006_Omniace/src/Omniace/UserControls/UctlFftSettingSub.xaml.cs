/*
 * Code-behind for a settings control that builds its own view model at construction, then is wired
 * to the main page view model and an index through Initialize, which sets up both scale-limit
 * input boxes before passing the same arguments on.
 */
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;

using Omniace.ViewModels;

namespace Omniace.UserControls
{
    public sealed partial class UctlFftSettingSub : UserControl
    {
        #region INSTANCES

        public UctlFftSettingSubViewModel ViewModel;

        /// <summary>
        /// Yields null whenever DataContext is unset or not a MainPageViewModel, because of the
        /// "as" cast.
        /// </summary>
        public MainPageViewModel MainViewModel => DataContext as MainPageViewModel;

        public UctlFftSettingSub()
        {
            // The view model and its dispatcher are set before InitializeComponent, so they
            // already exist when the XAML loads.
            ViewModel = new UctlFftSettingSubViewModel();
            ViewModel.Dispatcher = Dispatcher;

            this.InitializeComponent();
        }

        public void Initialize(MainPageViewModel viewModel, int index)
        {
            // Both limit boxes get the same view model and Click jog-dial mode.
            ManualScaleUpperLimitTextBox.Setup(viewModel, UctlInputValueBox.JogdialMode.Click);
            ManualScaleLowerLimitTextBox.Setup(viewModel, UctlInputValueBox.JogdialMode.Click);

            ViewModel.Initialize(viewModel, index);
        }

        #endregion
    }
}
