/*
 * Shows an error dialog over the main page and hands the user's answer back to an awaiting caller.
 * ShowDialogAsync fills the texts and adds the control through the main view model on the UI
 * thread, then waits for closeFlag. The OK handler records the result and raises the flag, after
 * which the control is removed.
 */
using System;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
namespace Omniace.UserControls
{
    public sealed partial class UctlModuleExeErrDialogBox : UserControl
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string ErrorCh { get; set; }
        private Omniace.ViewModels.MainPageViewModel MainViewModel;
        private Boolean closeFlag;
        /// <summary>
        /// Only the OK click sets this, so until then it keeps the enum's default value.
        /// </summary>
        private UctlDialogBox.DialogResult result;
        public UctlModuleExeErrDialogBox(Omniace.ViewModels.MainPageViewModel mainViewModel)
        {
            InitializeComponent();
            MainViewModel = mainViewModel;
        }

        private bool _disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public async Task<UctlDialogBox.DialogResult> ShowDialogAsync(string title, string text,String strErrorCH)
        {
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                new DispatchedHandler(() =>
                {
                    Title = title;
                    Text = text;
                    ErrorCh = strErrorCH;
                    MainViewModel.AddControl(this);
                    this.Focus(FocusState.Programmatic);
                    // Reset so a dialog shown again after an earlier OK waits for a new click.
                    closeFlag = false;
                }));
            // Polls every 100 ms off the UI thread, which stays free to deliver the OK click.
            await Task.Run(async () =>
            {
                while (!closeFlag)
                {
                    await Task.Delay(100);
                }
            });
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                new DispatchedHandler(() =>
                {
                    MainViewModel.RemoveControl(this);
                }));
            return result;
        }
        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }
            _disposed = true;
        }
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            result = UctlDialogBox.DialogResult.OK;
            // Ends the wait in ShowDialogAsync, which then removes the control and returns OK.
            closeFlag = true;
        }
    }
}
