/*
 * Fills a settings page with text copies of a device's network, serial port, login, web server and
 * FTP server settings, and opens an editing control for each group. Initialize stores the main
 * page view model and dispatcher and subscribes to property changes on that view model and on
 * RA3100Server. Both handlers call UpdateView only while the device settings view, the
 * communication pivot and the connection pivot are all selected. UpdateView reads each value from
 * MainControl.RA3100 and rewrites the bound properties, and SetProperty raises PropertyChanged
 * only when a value actually changes. Initialize must run before anything else here, because every
 * other method dereferences ViewModel.
 */
using Omniace.Models;
using System;
using System.Net;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Prism.Windows.Mvvm;
using System.ComponentModel;
using Windows.ApplicationModel.Resources;
using Prism.Commands;
using Omniace.UserControls;
using Omniace.Converters;

namespace Omniace.ViewModels
{
    public class UctlSettingConnectionViewModel : ViewModelBase
    {
        public CoreDispatcher Dispatcher { get; set; }

        public MainPageViewModel ViewModel { get; set; }

        /// <summary>
        /// UPdateViewCom saves this flag, sets it to false while it runs and then restores it, so
        /// after a refresh it has the same value as before.
        /// </summary>
        private bool IsCmdEnabled = true;


        #region === Property ===

        /// <summary>
        /// True when the device takes its IP address automatically. IPAddressDHCPText holds the
        /// localized wording for the same state, and UpdateViewNetwork always sets the two
        /// together.
        /// </summary>
        private bool _IPAddressDHCP;
        public bool IPAddressDHCP
        {
            get => _IPAddressDHCP;
            set => SetProperty(ref _IPAddressDHCP, value);
        }

        private string _IPAddressDHCPText;
        public string IPAddressDHCPText
        {
            get => _IPAddressDHCPText;
            set => SetProperty(ref _IPAddressDHCPText, value);
        }

        private IPAddress _IPAddress;
        public IPAddress IPAddress
        {
            get => _IPAddress;
            set => SetProperty(ref _IPAddress, value);
        }

        private IPAddress _SubNetMask;
        public IPAddress SubNetMask
        {
            get => _SubNetMask;
            set => SetProperty(ref _SubNetMask, value);
        }

        private IPAddress _DefaultGateway;
        public IPAddress DefaultGateway
        {
            get => _DefaultGateway;
            set => SetProperty(ref _DefaultGateway, value);
        }


        private bool _DNSDHCP;
        public bool DNSDHCP
        {
            get => _DNSDHCP;
            set => SetProperty(ref _DNSDHCP, value);
        }

        private string _DNSDHCPText;
        public string DNSDHCPText
        {
            get => _DNSDHCPText;
            set => SetProperty(ref _DNSDHCPText, value);
        }

        private IPAddress _PreferredDNSAddress;
        public IPAddress PreferredDNSAddress
        {
            get => _PreferredDNSAddress;
            set => SetProperty(ref _PreferredDNSAddress, value);
        }

        private IPAddress _AlternateDNSAddress;
        public IPAddress AlternateDNSAddress
        {
            get => _AlternateDNSAddress;
            set => SetProperty(ref _AlternateDNSAddress, value);
        }

        /// <summary>
        /// The five serial settings are held as display text, not as enum values, because
        /// UPdateViewCom fills them from the enum descriptions.
        /// </summary>
        private string _BaudRate;

        public string BaudRate
        {
            get => _BaudRate;
            set => SetProperty(ref _BaudRate, value);
        }

        private string _DataLength;
        public string DataLength
        {
            get => _DataLength;
            set => SetProperty(ref _DataLength, value);
        }

        private string _StopBit;
        public string StopBit
        {
            get => _StopBit;
            set => SetProperty(ref _StopBit, value);
        }

        private string _ParityBit;
        public string ParityBit
        {
            get => _ParityBit;
            set => SetProperty(ref _ParityBit, value);
        }

        private string _FlowCtrl;
        public string FlowCtrl
        {
            get => _FlowCtrl;
            set => SetProperty(ref _FlowCtrl, value);
        }


        private string _UserName;
        public string UserName
        {
            get => _UserName;
            set => SetProperty(ref _UserName, value);
        }

        /// <summary>
        /// Holds only a mask, never the stored password. UpdateAuthentication writes one ● per
        /// character, so a 5-character password shows as five dots, and a null or empty one shows
        /// as an empty string.
        /// </summary>
        private string _Password;
        public string Password
        {
            get => _Password;
            set => SetProperty(ref _Password, value);
        }



        /// <summary>
        /// The server flags hold the literal strings "ON" and "OFF" set by UpdateWebServer and
        /// UpdateFtpServer; they are not loaded from localized resources.
        /// </summary>
        private string _WebServerActive;
        public string WebServerActive
        {
            get => _WebServerActive;
            set => SetProperty(ref _WebServerActive, value);
        }

        private string _WebServerAuthentication;
        public string WebServerAuthentication
        {
            get => _WebServerAuthentication;
            set => SetProperty(ref _WebServerAuthentication, value);
        }

        private string _WebServerAccessRestrictions;
        public string WebServerAccessRestrictions
        {
            get => _WebServerAccessRestrictions;
            set => SetProperty(ref _WebServerAccessRestrictions, value);
        }

        private string _FtpServerActive;
        public string FtpServerActive
        {
            get => _FtpServerActive;
            set => SetProperty(ref _FtpServerActive, value);
        }

        private string _FtpServerAuthentication;
        public string FtpServerAuthentication
        {
            get => _FtpServerAuthentication;
            set => SetProperty(ref _FtpServerAuthentication, value);
        }

        #endregion

        /// <summary>
        /// Calling this more than once attaches the handlers again, and each change would then
        /// refresh the view once per attachment.
        /// </summary>
        public void Initialize(MainPageViewModel mainPageViewModel, CoreDispatcher dispatcher)
        {
            this.Dispatcher = dispatcher;
            this.ViewModel = mainPageViewModel;

            ViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
            // Any change on the server parameter object refreshes the whole page, not just the
            // server sections, because the handler calls UpdateView.
            ViewModel.MainControl.RA3100.RA3100Server.PropertyChanged += this.ServerParam_PropertyChanged;
        }

        /// <summary>
        /// The five steps are independent. Each reads its own part of the device model and sets
        /// only its own properties, so their order does not affect the result.
        /// </summary>
        public void UpdateView()
        {
            this.UpdateViewNetwork();
            this.UPdateViewCom();
            this.UpdateAuthentication();
            this.UpdateWebServer();
            this.UpdateFtpServer();
        }

        public void UpdateViewNetwork()
        {
            // Convert.ToBoolean turns the stored value into a flag (for a numeric value, 0 gives
            // false and any nonzero value gives true). The text below is chosen from that flag, so
            // the flag and the text cannot disagree.
            this.IPAddressDHCP = Convert.ToBoolean(ViewModel.MainControl.RA3100.RA3100OSInfo.IPAddressDHCP);
            if (this.IPAddressDHCP)
            {
                // Loads the localized string from the default resource map without needing a
                // view-bound loader.
                this.IPAddressDHCPText = ResourceLoader.GetForViewIndependentUse().GetString("GetAutomatically_");
            }
            else
            {
                this.IPAddressDHCPText = ResourceLoader.GetForViewIndependentUse().GetString("SetManually_");
            }
            this.IPAddress = ViewModel.MainControl.RA3100.RA3100OSInfo.IPAddress;
            this.SubNetMask = ViewModel.MainControl.RA3100.RA3100OSInfo.SubNetMask;
            this.DefaultGateway = ViewModel.MainControl.RA3100.RA3100OSInfo.DefaultGateway;

            this.DNSDHCP = Convert.ToBoolean(ViewModel.MainControl.RA3100.RA3100OSInfo.DNSDHCP);
            if (this.DNSDHCP)
            {
                this.DNSDHCPText = ResourceLoader.GetForViewIndependentUse().GetString("GetAutomatically_");
            }
            else
            {
                this.DNSDHCPText = ResourceLoader.GetForViewIndependentUse().GetString("SetManually_");
            }
            // The model property is spelled PrferredDNSAddr; here it fills PreferredDNSAddress.
            this.PreferredDNSAddress = ViewModel.MainControl.RA3100.RA3100OSInfo.PrferredDNSAddr;
            this.AlternateDNSAddress = ViewModel.MainControl.RA3100.RA3100OSInfo.AlternateDNSAddr;
        }

        public void UPdateViewCom()
        {
            // The inner braces only group the assignments during which IsCmdEnabled reads false.
            bool Temporary = IsCmdEnabled;
            {
                this.IsCmdEnabled = false;
                // Each COM parameter is cast to Enum so Enum2TextConverter.GetEnumDescription can
                // turn it into display text.
                this.BaudRate = Converters.Enum2TextConverter.GetEnumDescription((Enum)ViewModel.MainControl.RA3100.RA3100System.COMParameter.COMBaudRate);
                this.DataLength = Converters.Enum2TextConverter.GetEnumDescription((Enum)ViewModel.MainControl.RA3100.RA3100System.COMParameter.COMDataLength);
                this.ParityBit = Converters.Enum2TextConverter.GetEnumDescription((Enum)ViewModel.MainControl.RA3100.RA3100System.COMParameter.COMParity);
                this.StopBit = Converters.Enum2TextConverter.GetEnumDescription((Enum)ViewModel.MainControl.RA3100.RA3100System.COMParameter.COMStop);
                this.FlowCtrl = Converters.Enum2TextConverter.GetEnumDescription((Enum)ViewModel.MainControl.RA3100.RA3100System.COMParameter.COMFlowCtrl);
            }
            IsCmdEnabled = Temporary;
        }

        public void UpdateAuthentication()
        {
            this.UserName = ViewModel.MainControl.RA3100.RA3100Server.AuthenticationParam.UserName;
            // The mask is reset first because the loop below appends to it; without the reset,
            // dots from the previous refresh would pile up.
            this.Password = string.Empty;
            // A null password and an empty one both leave the mask empty.
            if (ViewModel.MainControl.RA3100.RA3100Server.AuthenticationParam.Password != null && ViewModel.MainControl.RA3100.RA3100Server.AuthenticationParam.Password.Length > 0)
            {
                for (var i = 0; i < ViewModel.MainControl.RA3100.RA3100Server.AuthenticationParam.Password.Length; i++)
                {
                    this.Password += "●";
                }
            }
        }

        public void UpdateWebServer()
        {
            if (ViewModel.MainControl.RA3100.RA3100Server.WebServerParam.Active)
            {
                this.WebServerActive = "ON";
            }
            else
            {
                this.WebServerActive = "OFF";
            }

            if (ViewModel.MainControl.RA3100.RA3100Server.WebServerParam.Authentication)
            {
                this.WebServerAuthentication = "ON";
            }
            else
            {
                this.WebServerAuthentication = "OFF";
            }
            // Access restriction is an enum, so, unlike the ON/OFF flags, it is shown by its
            // description text.
            this.WebServerAccessRestrictions = Converters.Enum2TextConverter.GetEnumDescription((Enum)ViewModel.MainControl.RA3100.RA3100Server.WebServerParam.AccessRestrictions);
        }

        /// <summary>
        /// Only the two ON/OFF flags are shown here; the FTP server has no access restriction field
        /// on this page.
        /// </summary>
        public void UpdateFtpServer()
        {
            if (ViewModel.MainControl.RA3100.RA3100Server.FtpServerParam.Active)
            {
                this.FtpServerActive = "ON";
            }
            else
            {
                this.FtpServerActive = "OFF";
            }

            if (ViewModel.MainControl.RA3100.RA3100Server.FtpServerParam.Authentication)
            {
                this.FtpServerAuthentication = "ON";
            }
            else
            {
                this.FtpServerAuthentication = "OFF";
            }
        }


        /// <summary>
        /// When property is changed in view model
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only navigation changes that can reveal this page trigger a refresh, including a
            // switch of the inner pivot alone.
            switch (e.PropertyName)
            {
                case nameof(ViewModel.VisibilitySettingDevice):
                case nameof(ViewModel.SettingDevicePivotSelectedIndex):
                case nameof(ViewModel.SettingCommunicationPivotSelectedIndex):
                case nameof(ViewModel.SettingBodyPivotSelectedIndex):
                    // All three conditions must hold: the device settings view is visible, the
                    // outer pivot is at SettingDevicePivotIndex_Communication, and the inner pivot
                    // is at SettingCommunicationPivotIndex_Connection. For example, a change to
                    // VisibilitySettingDevice while the inner pivot is on another tab does
                    // nothing.
                    if (ViewModel.VisibilitySettingDevice == Visibility.Visible &&
                        ViewModel.SettingDevicePivotSelectedIndex == Models.Constant.SettingDevicePivotIndex_Communication &&
                        ViewModel.SettingCommunicationPivotSelectedIndex == Models.Constant.SettingCommunicationPivotIndex_Connection)
                    {
                        this.UpdateView();
                    }
                    break;

                // Any other property name is ignored.
                default:
                    break;
            }
        }


        /// <summary>
        /// When property is changed in Server Param
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ServerParam_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Same three-part check as ViewModel_PropertyChanged, but every property name raised
            // by RA3100Server passes through to it.
            if (ViewModel.VisibilitySettingDevice == Visibility.Visible &&
                        ViewModel.SettingDevicePivotSelectedIndex == Models.Constant.SettingDevicePivotIndex_Communication &&
                        ViewModel.SettingCommunicationPivotSelectedIndex == Models.Constant.SettingCommunicationPivotIndex_Connection)
            {
                this.UpdateView();
            }
        }



        /// <summary>
        /// Change Setting button is clicked. Show the setting control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void NetworkSettingChangeButton_Click(object sender, RoutedEventArgs e)
        {
            // A new control is built on each click, so every click adds a separate instance
            // through AddControl. The control receives both the main view model and this one.
            var selectedControl = new UctlSettingNetwork();
            selectedControl.Initialize(ViewModel, this);
            ViewModel.AddControl(selectedControl);
        }

        /// <summary>
        /// Change Setting button is clicked. Show the setting control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void COMSettingChangeButton_Click(object sender, RoutedEventArgs e)
        {
            // Same pattern as the network button, for the serial port settings.
            var selectedControl = new UctlSettingCOM();
            selectedControl.Initialize(ViewModel, this);
            ViewModel.AddControl(selectedControl);
        }

        /// <summary>
        /// Change Setting button is clicked. Show the setting control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void AuthenticationSettingChangeButton_Click(object sender, RoutedEventArgs e)
        {
            var selectedControl = new UctlSettingAuthentication();
            selectedControl.Initialize(ViewModel, this);
            ViewModel.AddControl(selectedControl);
        }


        /// <summary>
        /// Change Setting button is clicked. Show the setting control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void WebServerSettingChangeButton_Click(object sender, RoutedEventArgs e)
        {
            var selectedControl = new UctlSettingWebServer();
            selectedControl.Initialize(ViewModel, this);
            ViewModel.AddControl(selectedControl);
        }


        /// <summary>
        /// Change Setting button is clicked. Show the setting control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void FtpServerSettingChangeButton_Click(object sender, RoutedEventArgs e)
        {
            var selectedControl = new UctlSettingFtpServer();
            selectedControl.Initialize(ViewModel, this);
            ViewModel.AddControl(selectedControl);
        }
    }
}
