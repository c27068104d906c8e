/*
 * Shows the control as a centered overlay and awaits it like a dialog: it registers with
 * MainViewModel, polls CloseFlag until it turns true, then unregisters and returns Result.
 */
using Omniace.ViewModels;
using System;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Omniace.UserControls
{
    public sealed partial class UctlChMultiSelect : UserControl
    {
        public async Task<UctlDialogBox.DialogResult> ShowDialog(string title)
        {
            ViewModel.Title = title;
            // Positions the panel from its size, e.g. a panel 400 wide gets a left margin of 512 -
            // 200 = 312.
            Margin = new Windows.UI.Xaml.Thickness(1024 / 2 - panel.Width / 2, 768 / 2 - panel.Height/2, 0, 0);
            MainViewModel.AddControl(this);
            Visibility = Windows.UI.Xaml.Visibility.Visible;
            CloseFlag = false;
            // Polls every 100 ms on a pool thread, so the UI thread stays free to close the
            // dialog.
            await Task.Run(async () =>
            {
                while (!CloseFlag) await Task.Delay(100);
            });
            MainViewModel.RemoveControl(this);
            return Result;
        }

        private async Task MaskBtn_Click(object sender, RoutedEventArgs e)
        {
            // Routes the mask click to Cancel_Click on the UI dispatcher, passing null for both
            // arguments.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => Cancel_Click(null, null));
        }
    }
}
