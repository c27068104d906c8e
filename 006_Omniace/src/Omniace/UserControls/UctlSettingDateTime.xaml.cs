/*
 * Hosts a date-and-time form that sends the chosen values to the connected device. Initialize must
 * be called before use: it stores the view model, subscribes to two events, centers the panel and
 * preloads the pickers with the current local date and time. Confirming sends the date and time as
 * one command and closes the form only if the device acknowledges it. Cancelling, switching the
 * display state to Record, or any control-mode change all close the form through
 * CancelButton_Click without invoking the close callback.
 */
using Omniace.Models;
using Omniace.ViewModels;
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Core;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;
using static Omniace.Models.RA3100RecordParameter;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingDateTime : UserControl
    {
        public delegate void CloseDialogCollbackDelegate();
        public MainPageViewModel MainViewModel;
        /// <summary>
        /// Invoked only after an acknowledged OK, and only when non-null; cancel paths never call
        /// it.
        /// </summary>
        private CloseDialogCollbackDelegate CloseDialogCollbak;

        public UctlSettingDateTime()
        {
            this.InitializeComponent();
        }

        public void Initialize(MainPageViewModel viewModel, CloseDialogCollbackDelegate dele)
        {
            this.MainViewModel = viewModel;
            this.MainViewModel.PropertyChanged += ViewModel_PropertyChanged;
            this.MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;

            // Centers the panel in a 1024 by 768 area; a 400-wide panel gets a left margin of 512
            // - 200 = 312.
            this.Margin = new Thickness(512d - this.panel.Width / 2,
                                        384d - this.panel.Height / 2, 0, 0);

            // Limits the date picker to years 2000 through 2099.
            Date.MinYear = new DateTimeOffset(2000, 1, 1, 0, 0, 0, 0, TimeSpan.Zero);
            Date.MaxYear = new DateTimeOffset(2099, 12, 31, 0, 0, 0, 0, TimeSpan.Zero);

            DateTime time_now = System.DateTime.Now;
            Date.Date = time_now.Date;

            Time.Time = new TimeSpan(time_now.Ticks);
            this.CloseDialogCollbak = dele;
        }

        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(this.MainViewModel.GUIDisplayState):
                    if (this.MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        CancelButton_Click(null, null);
                    }
                    break;
            }
        }


        /// <summary>
        /// The mode-change event may arrive off the UI thread, so closing is marshalled onto the
        /// dispatcher before the control is touched.
        /// </summary>
        private async Task ControlModeChange(ControlModeEnum controlMode)
        {
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                CancelButton_Click(null, null);
            });
        }

        private async void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Sends comma-separated year, month, day, hour, minute and a fixed 0 for seconds,
            // without zero padding.
            ComRACentral.CmdResult cmdResult = await this.MainViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.O01, Date.Date.Year.ToString() + "," + Date.Date.Month.ToString() + "," + Date.Date.Day.ToString() + "," + Time.Time.Hours.ToString() + "," + Time.Time.Minutes.ToString() + "," + "0");
            // On any reply other than ACK the form stays open with its subscriptions intact.
            if(cmdResult.Ret == ComRACentral.CmdResult.Result.ACK)
            {
                this.MainViewModel.RemoveControl(this);
                this.MainViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                this.MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
                if (CloseDialogCollbak != null)
                    CloseDialogCollbak();
            }
        }

        /// <summary>
        /// Also used as the shared close path with null arguments, so it must not read sender or e.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {

            this.MainViewModel.RemoveControl(this);
            this.MainViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            this.MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
        }
    }
}
