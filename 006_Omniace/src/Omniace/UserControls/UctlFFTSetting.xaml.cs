/*
 * Builds the settings panel: the constructor creates its own view model, hands it the control's
 * dispatcher and subscribes to that view model's reset event, while Initialize later binds the
 * panel to the main page view model.
 */
using System;

using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

using Omniace.Models;

namespace Omniace.UserControls
{
    public sealed partial class UctlFFTSetting : UserControl
    {
        public Omniace.ViewModels.UctlFftSettingViewModel ViewModel;
        public Omniace.ViewModels.MainPageViewModel MainViewModel
            => DataContext as Omniace.ViewModels.MainPageViewModel;

        public UctlFFTSetting()
        {
            ViewModel = new Omniace.ViewModels.UctlFftSettingViewModel();
            ViewModel.Dispatcher = Dispatcher;


            this.InitializeComponent();
            // With true, Prism holds a strong reference to the handler.
            ViewModel.NumAdditionsTextBoxUpdateTargetRequest.GetEvent<Prism.Events.PubSubEvent>().Subscribe(NumAdditionsTextBoxUpdateTarget, true);
        }


        public void Initialize(Omniace.ViewModels.MainPageViewModel viewModel)
        {
            NumAdditionsTextBox.Setup(viewModel, UctlInputValueBox.JogdialMode.Click);

            ViewModel.Initialize(viewModel);
            // The two analysis panes get indices 1 and 2.
            analysis1.Initialize(viewModel, 1);
            analysis2.Initialize(viewModel, 2);
        }

        private void NumAdditionsTextBoxUpdateTarget()
        {
            // Runs the reset on the UI thread so a publish from any thread can touch the box; the
            // task is not awaited.
            _ = Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>  {
                NumAdditionsTextBox.Text = "10";
                FocusManager.GetFocusedElement();

            });
        }
    }
}
