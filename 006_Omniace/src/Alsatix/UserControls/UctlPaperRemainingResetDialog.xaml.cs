/*
 * Shows this control as an overlay by adding it to the main view model, waits until its view model
 * reports the close button, then removes it; callers await ShowDialogAsync to block until the
 * dialog closes.
 */
using Omniace.UserControls;
using Omniace.ViewModels;
using System;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
    public sealed partial class UctlPaperRemainingResetDialog : UserControl
    {
        private MainPageViewModel mainVM;
        private UctlPaperRemainingResetDialogViewModel viewModel;

        public UctlPaperRemainingResetDialog(MainPageViewModel mainPageViewModel)
        {
            this.InitializeComponent();
            mainVM = mainPageViewModel;
            viewModel = new UctlPaperRemainingResetDialogViewModel(mainPageViewModel, Dispatcher);
        }
        public async Task ShowDialogAsync()
        {
            // The flag is cleared before polling starts, so a true value left from an earlier
            // showing cannot end the wait at once.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                mainVM.AddControl(this);
                this.Focus(FocusState.Programmatic);
                viewModel.CloseBtnChecked = false;
            });

            // Checks the flag every 100 ms on a thread-pool thread; if the flag is never set, this
            // wait never ends.
            await Task.Run(async () =>
            {
                while (true)
                {
                    if (viewModel.CloseBtnChecked) break;
                    await Task.Delay(100);
                }
            });

            // Removal goes back through the dispatcher because the control collection belongs to
            // the UI thread.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                mainVM.RemoveControl(this);
            });

            return;
        }
    }
}
