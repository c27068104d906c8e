/*
 * Backs the authentication settings panel. It copies the server's stored user name and password
 * into bindable properties, sends the edited values to the device on OK, and closes the panel.
 * Initialize must run first: it stores the main and connection view models and the dispatcher, and
 * subscribes to the main view model's property changes and the record parameter's control mode
 * event. A successful OK saves the setting file, and when the new credentials fail
 * CheckAvailableFtpServer while FTP authentication is on, it also sends FTP settings with
 * authentication off. Cancel, a switch to Record display and a control mode change all close the
 * panel through the cancel path, which also unsubscribes both handlers.
 */
using Omniace.Models;
using static Omniace.Models.RA3100Server;
using Omniace.UserControls;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace.ViewModels
{
    public class UctlSettingAuthenticationViewModel : BindableBase
    {
        /// <summary>
        /// The panel passed to Initialize, which RemoveControl takes off the main view when this
        /// panel closes.
        /// </summary>
        private UserControl control;

        /// <summary>
        /// Used by ControlModeChange to run the cancel, and passed on to SetCmdFtpServerParameter.
        /// </summary>
        public CoreDispatcher Dispatcher;
        public MainPageViewModel ViewModel;
        public UctlSettingConnectionViewModel ConnectionViewModel;

        private string _UserName;
        private string _Password;

        public string UserName
        {
            get { return _UserName; }
            set { SetProperty(ref _UserName, value); }
        }

        public string Password
        {
            get { return _Password; }
            set { SetProperty(ref _Password, value); }
        }

        /// <summary>
        /// Each call adds one more subscription to both events, while each close removes only one
        /// of each.
        /// </summary>
        public void Initialize(
            MainPageViewModel mainViewModel,
            UctlSettingConnectionViewModel connectionViewModel,
            UctlSettingAuthentication control,
            CoreDispatcher dispatcher)
        {
            Dispatcher = dispatcher;
            ViewModel = mainViewModel;
            ViewModel.PropertyChanged += MainViewModel_PropertyChanged;
            ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;
            ConnectionViewModel = connectionViewModel;
            // The stored values are copied, so edits change only these properties until OK sends
            // them.
            UserName = ViewModel.MainControl.RA3100.RA3100Server.AuthenticationParam.UserName;
            Password = ViewModel.MainControl.RA3100.RA3100Server.AuthenticationParam.Password;
            this.control = control;
        }

        /// <summary>
        /// If the authentication command fails, the panel stays open with the entered values so
        /// they can be tried again. An exception here leaves closed false, because the try has no
        /// catch.
        /// </summary>
        public async void OKButton_Click(object sender, RoutedEventArgs e)
        {
            bool closed = false;
            try
            {
                var param = new AuthenticationParameter();
                param.UserName = this.UserName;
                param.Password = this.Password;

                CmdResult cmdResult = null;
                cmdResult = await ViewModel.MainControl.RA3100.RA3100Server.SetCmdAuthenticationParameter(param);
                await Task.Delay(100);

                // Any nonzero Ret counts as a failure; only 0 takes the save-and-close path.
                if (0 != (int)cmdResult.Ret)
                {
                    await UIErrorFile.OutputText("FailedToSetUpNetwork_Authentication " + cmdResult.Ret + " " + cmdResult.CmdCode + " " + cmdResult.Param);

                    using (UctlDialogBox ud = new UctlDialogBox(ViewModel))
                    {
                        await ud.ShowDialogAsync(
                            ResourceLoader.GetForViewIndependentUse().GetString("Authentication_"),
                            ResourceLoader.GetForViewIndependentUse().GetString("FailedToSetUpNetwork"),
                            UctlDialogBox.Buttons.OK);
                    }
                }
                else
                {
                    // The setting file is saved before the FTP check, so the new credentials
                    // persist even if the FTP update later fails.
                    await ViewModel.MainControl.RA3100.RA3100Server.SaveSettingFile(ViewModel.SettingFolder);

                    // The FTP settings are sent only when FTP authentication is on and
                    // CheckAvailableFtpServer rejects the new credentials; if authentication is
                    // already off, no FTP command is sent.
                    if (!ViewModel.MainControl.RA3100.RA3100Server.CheckAvailableFtpServer(UserName, Password) && ViewModel.MainControl.RA3100.RA3100Server.FtpServerParam.Authentication)
                    {
                        try
                        {
                            var param2 = new FtpServerParameter();
                            // The shared parameter is not changed here; SetCmdFtpServerParameter takes
                            // param2 over only when the device accepts it.
                            param2.Active = ViewModel.MainControl.RA3100.RA3100Server.FtpServerParam.Active;
                            // Only authentication changes; Active and MaxConnections are copied
                            // unchanged from the current FTP parameter.
                            param2.Authentication = false;
                            param2.MaxConnections = ViewModel.MainControl.RA3100.RA3100Server.FtpServerParam.MaxConnections;
                            cmdResult = await ViewModel.MainControl.RA3100.RA3100Server.SetCmdFtpServerParameter(param2, Dispatcher);
                            await Task.Delay(100);
                            // The connection panel is refreshed and the file saved after the
                            // local state follows what the device returned.
                            ConnectionViewModel.UpdateFtpServer();
                            await ViewModel.MainControl.RA3100.RA3100Server.SaveSettingFile(ViewModel.SettingFolder);

                            // Ret is checked only after the refresh and save, so both happen even
                            // when the device rejects the FTP change.
                            if (0 != (int)cmdResult.Ret)
                            {
                                await UIErrorFile.OutputText("FailedToSetUpNetwork_FtpServer " + cmdResult.Ret + " " + cmdResult.CmdCode + " " + cmdResult.Param);

                                using (UctlDialogBox ud = new UctlDialogBox(ViewModel))
                                {
                                    await ud.ShowDialogAsync(
                                        ResourceLoader.GetForViewIndependentUse().GetString("FtpServer_"),
                                        ResourceLoader.GetForViewIndependentUse().GetString("FailedToSetUpNetwork"),
                                        UctlDialogBox.Buttons.OK);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // An FTP failure is logged and shown, but the code then continues past
                            // this catch and still closes the panel.
                            await UIErrorFile.OutputText("FailedToSetUpNetwork_FtpServer " + ex.Message + System.Environment.NewLine + ex.StackTrace);

                            using (UctlDialogBox ud = new UctlDialogBox(ViewModel))
                            {
                                await ud.ShowDialogAsync(
                                    ResourceLoader.GetForViewIndependentUse().GetString("FtpServer_"),
                                    ResourceLoader.GetForViewIndependentUse().GetString("FailedToSetUpNetwork"),
                                    UctlDialogBox.Buttons.OK);
                            }
                        }
                    }

                    // Reached on every successful authentication command, whether or not the FTP
                    // step succeeded.
                    ConnectionViewModel.UpdateAuthentication();
                    ViewModel.RemoveControl(control);
                    closed = true;
                    cmdResult = null;
                }
            }
            finally
            {
                // Handlers are removed only once the panel has been closed, so while it stays
                // open recording start or a control mode change still closes it.
                if (closed)
                {
                    ViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
                    ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
                }
            }
        }

        /// <summary>
        /// Sends nothing to the device; it refreshes the connection panel's authentication display,
        /// closes the panel and drops both subscriptions.
        /// </summary>
        public void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            ConnectionViewModel.UpdateAuthentication();
            ViewModel.RemoveControl(control);
            ViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
            ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
        }

        private void MainViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "GUIDisplayState":
                    // Only a change to Record display closes the panel; other states and other
                    // property names are ignored.
                    if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        CancelButton_Click(null, null);
                    }
                    break;
            }
        }

        /// <summary>
        /// The mode value is ignored, so any control mode change closes the panel; the cancel is
        /// run through the stored dispatcher.
        /// </summary>
        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, this.CancelOnDispatcher);
        }

        /// <summary>
        /// Wraps the cancel in a parameterless method so it can be passed to Dispatcher.RunAsync.
        /// </summary>
        private void CancelOnDispatcher()
        {
            CancelButton_Click(null, null);
        }
    }
}
