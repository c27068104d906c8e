/*
 * Edits a device's network settings in a panel. Initialize copies the DHCP flags and addresses
 * from the connection view model into bindable properties, and the user edits those copies.
 * OKButton_Click packs them into a comma-separated string and sends it as command O05. After an
 * acknowledgement, if the device's OS info reports DHCP addressing, any active web or FTP server
 * is switched off, saved to the setting folder and refreshed in the connection view model before
 * the panel closes. Cancel, a switch of the main GUI to Record, or any control-mode change closes
 * the panel without sending. Initialize must run before any handler, because the handlers use
 * ViewModel and Dispatcher, which it sets.
 */
using Omniace.Models;
using Omniace.UserControls;
using Prism.Mvvm;
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace.ViewModels
{
    /// <summary>
    /// Holds an editable copy of the settings. Nothing here writes back to ConnectionViewModel's
    /// properties; after a successful send it is only asked to refresh itself through
    /// UpdateViewNetwork.
    /// </summary>
    public class UctlSettingNetworkViewModel : BindableBase
    {
        /// <summary>
        /// The view that is removed from the main view model when the panel closes. Initialize sets
        /// it last.
        /// </summary>
        private UserControl control;
        /// <summary>
        /// Initialize sets this first, so ControlModeChange can queue work on the UI thread as soon
        /// as that event is subscribed.
        /// </summary>
        public CoreDispatcher Dispatcher;
        public MainPageViewModel ViewModel;
        public UctlSettingConnectionViewModel ConnectionViewModel;

        private bool _IPAddressDHCP;
        public bool IPAddressDHCP
        {
            get { return this._IPAddressDHCP; }
            // SetProperty runs first, so the IP flag's change notification comes before the DNS
            // one. Switching to manual addressing forces DNSDHCP off, while switching back to DHCP
            // leaves DNSDHCP as it is.
            set
            {
                this.SetProperty(ref _IPAddressDHCP, value);
                if (!value)
                { //如果IP位址設定為手動，則要關閉DNS自動
                    this.DNSDHCP = false;
                }
            }
        }
        private IPAddress _IPAddress;
        public IPAddress IPAddress
        {
            get { return this._IPAddress; }
            set { this.SetProperty(ref _IPAddress, value); }
        }
        private IPAddress _SubNetMask;
        public IPAddress SubNetMask
        {
            get { return this._SubNetMask; }
            set { this.SetProperty(ref _SubNetMask, value); }
        }
        private IPAddress _DefaultGateway;
        public IPAddress DefaultGateway
        {
            get { return this._DefaultGateway; }
            set { this.SetProperty(ref _DefaultGateway, value); }
        }
        private bool _DNSDHCP;
        public bool DNSDHCP
        {
            get { return this._DNSDHCP; }
            set { this.SetProperty(ref _DNSDHCP, value); }
        }
        private IPAddress _PreferredDNSAddress;
        public IPAddress PreferredDNSAddress
        {
            get { return this._PreferredDNSAddress; }
            set { this.SetProperty(ref _PreferredDNSAddress, value); }
        }
        private IPAddress _AlternateDNSAddress;
        public IPAddress AlternateDNSAddress
        {
            get { return this._AlternateDNSAddress; }
            set { this.SetProperty(ref _AlternateDNSAddress, value); }
        }

        /// <summary>
        /// Stays Collapsed except while OKButton_Click runs; its finally block restores it on every
        /// path.
        /// </summary>
        private Visibility _MaskVisibility = Visibility.Collapsed;
        public Visibility MaskVisibility
        {
            get { return this._MaskVisibility; }
            set { this.SetProperty(ref _MaskVisibility, value); }
        }

        /// <summary>
        /// Wires the panel to the main view model and the record-parameter event, then seeds the
        /// editable copies from connectionViewModel. The control parameter is stored only so the
        /// panel can later be removed.
        /// </summary>
        public void Initialize(MainPageViewModel mainViewModel, UctlSettingConnectionViewModel connectionViewModel, UserControls.UctlSettingNetwork control, CoreDispatcher dispatcher)
        {
            this.Dispatcher = dispatcher;
            this.ViewModel = mainViewModel;
            this.ViewModel.PropertyChanged += MainViewModel_PropertyChanged;
            // Both subscriptions must be removed whenever the panel closes, which means where
            // OKButton_Click closes it and in CancelButton_Click. Otherwise the closed panel keeps
            // reacting to later events.
            this.ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;

            this.ConnectionViewModel = connectionViewModel;
            this.IPAddressDHCP = connectionViewModel.IPAddressDHCP;
            this.IPAddress = connectionViewModel.IPAddress;
            this.SubNetMask = connectionViewModel.SubNetMask;
            this.DefaultGateway = connectionViewModel.DefaultGateway;
            // This is copied after IPAddressDHCP, so the source's DNS flag wins even if the setter
            // above forced it off. For example, a source with manual IP and DNS auto stays DNS
            // auto here.
            this.DNSDHCP = connectionViewModel.DNSDHCP;
            this.PreferredDNSAddress = connectionViewModel.PreferredDNSAddress;
            this.AlternateDNSAddress = connectionViewModel.AlternateDNSAddress;

            this.control = control;
        }
        /// <summary>
        /// Sends the settings and, on success, closes the panel. The steps run strictly in
        /// sequence: send O05, then the optional web and FTP shutdowns, then a view refresh, then
        /// the close. Each shutdown failure gets its own dialog but does not stop the later steps.
        /// </summary>
        public async void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.MaskVisibility = Visibility.Visible;

            UctlMessageDialogBox dialog = new UctlMessageDialogBox();
            dialog.Initialize(this.ViewModel);
            try
            {
                dialog.OpenDialog(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Network_"), Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Updating"), false, UserControls.UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);

                #region Omnivariant - Initialization & Setting
                //在執行命令前先不允許使用者操作畫面，避免在此過程更動GUI資料，會造成傳送與實際資料的不一至
                //先取出格式化後的參數字串

                this.MakeParameterString(out string parameter);
                // On any result other than ACK, the panel stays open and both subscriptions stay
                // in place, so the user can correct the values and press OK again. The finally
                // block still hides the mask.
                if ((await this.ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.O05, parameter)).Ret != ComRACentral.CmdResult.Result.ACK)
                {
                    dialog.CloseDialog();
                    using (UctlDialogBox dialogbox = new UctlDialogBox(this.ViewModel))
                    {
                        await dialogbox.ShowDialogAsync(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Network_"), Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FailedToSetUpNetwork"), UctlDialogBox.Buttons.OK, true);
                    }

                    return;
                }
                else
                {
                    // Leaves a 100 ms gap between the O05 command and the reads and commands that
                    // follow.
                    await System.Threading.Tasks.Task.Delay(100);

                    // This flag is read from RA3100OSInfo, not from this view model's
                    // IPAddressDHCP. The servers are touched only when it converts to true.
                    if (Convert.ToBoolean(this.ViewModel.MainControl.RA3100.RA3100OSInfo.IPAddressDHCP))
                    {
                        RA3100Server.CmdResult result;

                        bool error = false;
                        try
                        {
                            // Only an active web server is changed. An inactive one skips the
                            // send, the refresh and the save.
                            if (this.ViewModel.MainControl.RA3100.RA3100Server.WebServerParam.Active)
                            {
                                RA3100Server.WebServerParameter param = new RA3100Server.WebServerParameter();
                                // The cached flag is cleared first, so the copy below carries
                                // Active=false. Authentication and AccessRestrictions are sent
                                // unchanged.
                                this.ViewModel.MainControl.RA3100.RA3100Server.WebServerParam.Active = false;
                                param.Active = this.ViewModel.MainControl.RA3100.RA3100Server.WebServerParam.Active;
                                param.Authentication = this.ViewModel.MainControl.RA3100.RA3100Server.WebServerParam.Authentication;
                                param.AccessRestrictions = this.ViewModel.MainControl.RA3100.RA3100Server.WebServerParam.AccessRestrictions;

                                result = null;
                                result = await this.ViewModel.MainControl.RA3100.RA3100Server.SetCmdWebServerParameter(param);

                                await System.Threading.Tasks.Task.Delay(100);

                                // The refresh and the save happen before the ACK check, so both
                                // run whether or not the device accepted the change.
                                this.ConnectionViewModel.UpdateWebServer();

                                await this.ViewModel.MainControl.RA3100.RA3100Server.SaveSettingFile(this.ViewModel.SettingFolder);

                                if (result.Ret != RA3100Server.CmdResult.Result.ACK)
                                {
                                    using (UctlDialogBox dialogbox = new UctlDialogBox(this.ViewModel))
                                    {
                                        await dialogbox.ShowDialogAsync(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("WebServer_"), Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FailedToSetUpNetwork"), UctlDialogBox.Buttons.OK, false);
                                    }
                                }

                                result = null;
                            }
                        }
                        catch
                        {
                            // An exception from the send, the refresh or the save becomes the same
                            // failure dialog below. Control then continues to the FTP step.
                            error = true;
                        }
                        if (error)
                        {
                            using (UctlDialogBox dialogbox = new UctlDialogBox(this.ViewModel))
                            {
                                await dialogbox.ShowDialogAsync(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("WebServer_"), Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FailedToSetUpNetwork"), UctlDialogBox.Buttons.OK, false);
                            }
                        }

                        // FTP is handled regardless of how the web step ended. error is reset so
                        // that a web failure does not also raise an FTP dialog.
                        if (this.ViewModel.MainControl.RA3100.RA3100Server.FtpServerParam.Active)
                        {
                            error = false;
                            try
                            {
                                RA3100Server.FtpServerParameter param = new RA3100Server.FtpServerParameter();
                                // As with the web server, the cached flag is cleared before
                                // copying. Authentication and MaxConnections are passed through
                                // unchanged.
                                this.ViewModel.MainControl.RA3100.RA3100Server.FtpServerParam.Active = false;
                                param.Active = this.ViewModel.MainControl.RA3100.RA3100Server.FtpServerParam.Active;
                                param.Authentication = this.ViewModel.MainControl.RA3100.RA3100Server.FtpServerParam.Authentication;
                                param.MaxConnections = this.ViewModel.MainControl.RA3100.RA3100Server.FtpServerParam.MaxConnections;

                                result = null;
                                result = await this.ViewModel.MainControl.RA3100.RA3100Server.SetCmdFtpServerParameter(param, null);

                                await System.Threading.Tasks.Task.Delay(100);

                                this.ConnectionViewModel.UpdateFtpServer();

                                // As above, the save runs before the ACK check and also when the
                                // device rejects the change.
                                await this.ViewModel.MainControl.RA3100.RA3100Server.SaveSettingFile(this.ViewModel.SettingFolder);

                                if (result.Ret != RA3100Server.CmdResult.Result.ACK)
                                {
                                    using (UctlDialogBox dialogbox = new UctlDialogBox(this.ViewModel))
                                    {
                                        await dialogbox.ShowDialogAsync(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FtpServer_"), Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FailedToSetUpNetwork"), UctlDialogBox.Buttons.OK, false);
                                    }
                                }

                                result = null;
                            }
                            catch
                            {
                                error = true;
                            }
                            if (error)
                            {
                                using (UctlDialogBox dialogbox = new UctlDialogBox(this.ViewModel))
                                {
                                    await dialogbox.ShowDialogAsync(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FtpServer_"), Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FailedToSetUpNetwork"), UctlDialogBox.Buttons.OK, false);
                                }
                            }
                        }
                    }

                    // A second 100 ms gap, taken whether or not the server steps ran.
                    await System.Threading.Tasks.Task.Delay(100);

                    // The refresh, the removal of the view and the detaching of both handlers
                    // mirror CancelButton_Click, so the closed panel stops reacting to the main
                    // view model and to mode changes.
                    this.ConnectionViewModel.UpdateViewNetwork();
                    //關閉視窗
                    this.ViewModel.RemoveControl(this.control);
                    this.ViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
                    this.ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
                }
                #endregion
            }
            finally
            {
                // The finally block runs on every path, including the early return after a
                // rejected O05 and any exception thrown by MakeParameterString.
                dialog.CloseDialog();
                this.MaskVisibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Closes the panel without sending anything. The two event handlers also call it with null
        /// arguments, which works because sender and e are never read.
        /// </summary>
        public void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            //關閉視窗
            this.ViewModel.RemoveControl(this.control);
            this.ViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
            this.ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
        }

        private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "GUIDisplayState":
                    // Only a change to Record closes the panel. Other states and other property
                    // names are ignored.
                    if (this.ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        this.CancelButton_Click(null, null);
                    }
                    break;
            }
        }
        /// <summary>
        /// The controlMode value is ignored, so any mode change closes the panel. The close is
        /// queued through Dispatcher so that it runs on the thread that owns the view, whichever
        /// thread raises the event.
        /// </summary>
        async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                this.CancelButton_Click(null, null);
            });
        }
        private void MakeParameterString(out string parameter)
        {
            parameter = string.Empty;

            //IP Address DHCP
            parameter += Convert.ToInt32(this.IPAddressDHCP);
            parameter += ",";
            //IP Address
            parameter += IPAddressToUInt(this.IPAddress);
            parameter += ",";
            //SubNet Mask
            parameter += IPAddressToUInt(this.SubNetMask);
            parameter += ",";
            //Default Gateway
            parameter += IPAddressToUInt(this.DefaultGateway);
            parameter += ",";
            //DNS DHCP
            parameter += Convert.ToInt32(this.DNSDHCP);
            parameter += ",";
            //Preferred DNS Address
            parameter += IPAddressToUInt(this.PreferredDNSAddress);
            parameter += ",";
            //Alternate DNS Address
            parameter += IPAddressToUInt(this.AlternateDNSAddress);
        }
        private UInt32 IPAddressToUInt(IPAddress ip)
        {
            return BitConverter.ToUInt32(ip.GetAddressBytes().Reverse().ToList().ToArray(), 0);
        }
    }
}
