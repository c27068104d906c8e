/*
 * View model for the FTP server settings panel. Initialize copies the device's current FTP
 * settings into two bound flags, hooks the main view model and control-mode events, and works out
 * whether OK may be pressed. OK sends the new parameters to the device, refreshes the connection
 * view model, closes the panel and saves the setting file only when the device answers ACK.
 * Cancel, entering Record display state or a control-mode change all close the panel without
 * sending anything. Each close path also detaches the two event handlers that Initialize attached.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Omniace.Models;
using static Omniace.Models.RA3100Server;
using  Windows.ApplicationModel.Resources;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Prism.Mvvm;
using Omniace.UserControls;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Core;
using static Omniace.UserControls.UctlDialogBox;

namespace Omniace.ViewModels
{
    public class UctlSettingFtpServerViewModel : BindableBase
    {
        #region Member

        /// <summary>
        /// The panel instance passed to RemoveControl when it closes; it is assigned only at the
        /// end of Initialize.
        /// </summary>
        private UserControl control;
        public CoreDispatcher Dispatcher;
        public MainPageViewModel ViewModel;
        public UctlSettingConnectionViewModel ConnectionViewModel;

        /// <summary>
        /// Backing fields for the bound properties; SetProperty raises PropertyChanged only when
        /// the value really changes.
        /// </summary>
        private bool _Active;
        private bool _Authentication;
        private bool _OKButtonIsEnabled;
        private string _ErrorDescription;

        #endregion Member

        #region Property
        public bool Active
        {
            get
            {
                return _Active;
            }
            set
            {
                SetProperty(ref _Active, value);
            }
        }

        public bool Authentication
        {
            get
            {
                return _Authentication;
            }
            set
            {
                SetProperty(ref _Authentication, value);
            }
        }

        public bool OKButtonIsEnabled
        {
            get
            {
                return _OKButtonIsEnabled;
            }
            set
            {
                SetProperty(ref _OKButtonIsEnabled, value);
            }
        }

        public string ErrorDescription
        {
            get
            {
                return _ErrorDescription;
            }
            set
            {
                SetProperty(ref _ErrorDescription, value);
            }
        }

        #endregion Property

        #region Method
        /// <summary>
        /// Must be called before any other method, since every handler below reads ViewModel,
        /// Dispatcher or ConnectionViewModel.
        /// </summary>
        public void Initialize(MainPageViewModel mainViewModel, UctlSettingConnectionViewModel connectionViewModel, UserControls.UctlSettingFtpServer control, CoreDispatcher dispatcher)
        {

            Dispatcher = dispatcher;
            ViewModel = mainViewModel;
            ViewModel.PropertyChanged += MainViewModel_PropertyChanged;
            ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;
            ConnectionViewModel = connectionViewModel;

            Active = ViewModel.MainControl.RA3100.RA3100Server.FtpServerParam.Active;
            Authentication = ViewModel.MainControl.RA3100.RA3100Server.FtpServerParam.Authentication;
            // Runs before control is assigned, because the check reads only device state and the
            // two flags just loaded.
            OKButtonCheckIsEnabled();

            this.control = control;
        }

        public async void OKButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                FtpServerParameter param = new FtpServerParameter();

                param.Active = Active;
                param.Authentication = Authentication;
                // The connection limit is fixed here and is not taken from the UI.
                param.MaxConnections = 8;

                {
                    CmdResult result = await ViewModel.MainControl.RA3100.RA3100Server.SetCmdFtpServerParameter(param, Dispatcher);
                    // Short pause between the device command and the refresh of the connection
                    // view model.
                    await Task.Delay(100);

                    // ViewModel更新
                    ConnectionViewModel.UpdateFtpServer();

                    // コントロールを閉じる
                    ViewModel.RemoveControl(control);
                    // Detaching here stops a later GUIDisplayState or control-mode event from
                    // running Cancel on a panel that is already closed.
                    ViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
                    ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;

                    // 設定データを設定ファイルに保存
                    if (result.Ret == CmdResult.Result.ACK)
                    {
                        // Only an ACK result is written to the setting file; any other result
                        // shows the error dialog instead.
                        await ViewModel.MainControl.RA3100.RA3100Server.SaveSettingFile(ViewModel.SettingFolder);
                    }
                    else
                    {
                        // エラーダイアログの表示
                        using (UctlDialogBox dialog = new UctlDialogBox(ViewModel))
                        {
                            await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("FtpServer_"), ResourceLoader.GetForViewIndependentUse().GetString("FailedToSetUpNetwork"), Buttons.OK);
                        }
                    }
                }
            }
            catch
            {
                // Any exception in the block above shows the same failure dialog as a non-ACK
                // result.
                using (UctlDialogBox dialog = new UctlDialogBox(ViewModel))
                {
                    await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("FtpServer_"), ResourceLoader.GetForViewIndependentUse().GetString("FailedToSetUpNetwork"), Buttons.OK);
                }
            }
        }

        /// <summary>
        /// Sends nothing to the device; it refreshes the connection view model, removes the panel
        /// and detaches the handlers. It is also called with null arguments by the two automatic
        /// close paths.
        /// </summary>
        public void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // ViewModel更新
            ConnectionViewModel.UpdateWebServer();

            // コントロールを閉じる
            ViewModel.RemoveControl(control);
            ViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
            ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
        }

        public void Active_CheckedChanged(object sender, RoutedEventArgs e)
        {
            OKButtonCheckIsEnabled();
        }

        public void Authentication_CheckedChanged(object sender, RoutedEventArgs e)
        {
            OKButtonCheckIsEnabled();
        }

        private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            // Other property changes are ignored; only switching into Record display closes the
            // panel.
            if (e.PropertyName == "GUIDisplayState")
            {
                if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                {
                    CancelButton_Click(null, null);
                }
            }
        }

        /// <summary>
        /// The new mode value is not used; any mode change closes the panel. The cancel is queued
        /// on the stored UI dispatcher because it changes the control tree.
        /// </summary>
        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode) 
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () => 
            {
                CancelButton_Click(null, null);
            });
        }

        /// <summary>
        /// The checks are ordered. The DHCP conflict is tested first, then the missing credentials.
        /// Example: with DHCP on, Active set and Authentication set but no valid user, only the
        /// Active message is shown.
        /// </summary>
        private void OKButtonCheckIsEnabled()
        {
            // 明示的な型変換
            bool ipaddress = Convert.ToBoolean(ViewModel.MainControl.RA3100.RA3100OSInfo.IPAddressDHCP);
            bool username = ViewModel.MainControl.RA3100.RA3100Server.CheckAvailableFtpServer(ViewModel.MainControl.RA3100.RA3100Server.AuthenticationParam.UserName, ViewModel.MainControl.RA3100.RA3100Server.AuthenticationParam.Password);

            // Example: DHCP off and Active true skips this branch. With Authentication false, OK
            // is then enabled.
            if (ipaddress == true & Active == true)
            {
                ErrorDescription = ResourceLoader.GetForViewIndependentUse().GetString("FtpServerErrorDescriptionActive");
                OKButtonIsEnabled = false;
            }
            else if (!username && Authentication == true)
            {
                ErrorDescription = ResourceLoader.GetForViewIndependentUse().GetString("FtpServerErrorDescriptionAuthentication");
                OKButtonIsEnabled = false;
            }
            else
            {
                // ErrorDescription is not changed in this branch.
                OKButtonIsEnabled = true;
            }
        }
        #endregion Method

    }
}
