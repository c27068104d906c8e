/*
 * A modal panel for picking a start date and time, which it sends to the device as an S01 command.
 * ShowDialogAsync adds the control to the main view and polls closeFlag every 100 ms. When the
 * flag is set, it removes the control and returns the stored result. The OK and Cancel handlers
 * set result and closeFlag, and they unhook the two subscriptions made in the constructor.
 * Switching the display to Record, or any control mode change, takes the cancel path.
 */
using System;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.UI.Xaml;
using Omniace.Models;
using Omniace.ViewModels;
using static Omniace.Models.ComRACentral;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingStartDateTime : Windows.UI.Xaml.Controls.UserControl
    {
        public MainPageViewModel MainViewModel;
        /// <summary>
        /// Stays Cancel unless the device accepts the OK command, so it is the value returned for
        /// every other way of closing.
        /// </summary>
        private UctlDialogBox.DialogResult result = UctlDialogBox.DialogResult.Cancel;
        private bool closeFlag = false;
        public UctlSettingStartDateTime(MainPageViewModel viewModel, DateTimeOffset date, TimeSpan time)
        {
            this.InitializeComponent();
            this.MainViewModel = viewModel;
            MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
            MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += this.ControlModeChange;
            // Centers the panel on a 1024 by 768 area by offsetting half the panel's size from the
            // point 512,384.
            this.Margin = new Thickness(512 - this.panel.Width / 2, 384 - this.panel.Height / 2, 0, 0);
            Date.Date = new DateTimeOffset(date.Date, TimeZoneInfo.Local.BaseUtcOffset);
            Date.Date = new DateTimeOffset(date.Date, Date.Date.Offset);
            Time.Time = time;
            // Limits the picker to years 2000 to 2099, so the two-digit year sent on OK (Year
            // minus 2000) stays within 0 to 99.
            Date.MinYear = new DateTimeOffset(2000, 1, 1, 0, 0, 0, 0, Date.Date.Offset);
            Date.MaxYear = new DateTimeOffset(2099, 12, 31, 23, 59, 59, 0, Date.Date.Offset);
        }
        public async Task<UctlDialogBox.DialogResult> ShowDialogAsync()
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                MainViewModel.AddControl(this);
                closeFlag = false;
            });

            // Polls on a thread-pool task so that the wait does not block the UI thread, which
            // must stay free to run the button handlers that set closeFlag.
            await Task.Run(async () =>
            {
                while (!closeFlag)
                {
                    await Task.Delay(100);
                }
            });

            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                MainViewModel.RemoveControl(this);
            });

            return result;
        }
        private async void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Builds midnight of the chosen day and adds the picked time; a picked time of 14:30
            // gives hour 14 and minute 30.
            DateTimeOffset newTime = new DateTimeOffset(this.Date.Date.Year, this.Date.Date.Month, this.Date.Date.Day, 0, 0, 0, this.Date.Date.Offset)
                                     + this.Time.Time;
            int newMonth = newTime.Month;
            int newDate = newTime.Day;
            int newHour = newTime.Hour;
            int newMin = newTime.Minute;
            int newYear = newTime.Year - 2000;
            // Leaves the first seven fields empty, then sends year, month, day, hour, minute and a
            // trailing 0; for example, year 2031 is sent as 31.
            CmdResult result = await MainViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.S01, ",,,,,,,"+newYear+"," + newMonth+"," + newDate+"," + newHour+"," + newMin+","+"0");

            // Only a return of 0 closes the panel. Any other value shows an error dialog and
            // leaves the panel open so the user can try again.
            if (result.Ret == 0)
            {
                this.result = UctlDialogBox.DialogResult.OK;
                this.closeFlag = true;
                this.MainViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
                this.MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= this.ControlModeChange;
            }
            else
            {
                using (UctlDialogBox dialog = new UctlDialogBox(MainViewModel))
                {
                    await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("StartTime_"), ResourceLoader.GetForViewIndependentUse().GetString("FailedToSetUpNetwork"), UctlDialogBox.Buttons.OK, true);
                }
            }
        }
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.result = UctlDialogBox.DialogResult.Cancel;
            this.closeFlag = true;
            this.MainViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
            this.MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= this.ControlModeChange;
        }
        private void MainViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MainViewModel.GUIDisplayState):
                    if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        // Entering Record display cancels the dialog through the same path as the
                        // Cancel button.
                        CancelButton_Click(null, null);
                    }
                    break;
                default:
                    break;
            }
        }
        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            // Runs the cancel on the UI dispatcher, so any control mode change closes the dialog
            // as cancelled.
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                CancelButton_Click(null, null);
            });
        }
    }
}
