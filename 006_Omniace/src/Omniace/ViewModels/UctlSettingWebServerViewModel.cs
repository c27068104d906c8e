/*
 * Edits the device's web server settings in a dialog-style control. Initialize copies the current
 * Active, Authentication and access-restriction values from RA3100Server.WebServerParam into
 * bindable properties. It also subscribes to the main view model's PropertyChanged and to
 * ControlModeChangeEvent. OKButton_Click packs the edited values into a new WebServerParameter,
 * sends it, and saves the setting file on ACK, while CancelButton_Click sends nothing. Both paths
 * refresh the connection view, remove the control and unsubscribe the two handlers. Switching the
 * GUI to Record, or any control-mode change, closes the dialog through the cancel path.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Prism.Mvvm;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Omniace.Models;
using static Omniace.Models.RA3100Server;
using Omniace.UserControls;

namespace Omniace.ViewModels
{
    public class UctlSettingWebServerViewModel : BindableBase
    {
        /// <summary>
        /// Pairs an access-restriction value with its display text for the selection list.
        /// </summary>
        public class AccessRestrictionsItem
        {
            public WebServerParameter.AccessRestrictionsEnum AccessRestrictions { get; set; }

            /// <summary>
            /// The text is the enum value's description, looked up each time the property is read.
            /// </summary>
            public string DisplayText { get { return Converters.Enum2TextConverter.GetEnumDescription(AccessRestrictions); } }
        }

        /// <summary>
        /// Set at the end of Initialize and handed to RemoveControl when the dialog closes.
        /// </summary>
        private Windows.UI.Xaml.Controls.UserControl control;

        public Windows.UI.Core.CoreDispatcher Dispatcher;
        public MainPageViewModel ViewModel;
        public UctlSettingConnectionViewModel ConnectionViewModel;

        private bool _Active;
        public bool Active
        {
            get { return _Active; }
            set { SetProperty(ref _Active, value); }
        }

        private bool _Authentication;
        public bool Authentication
        {
            get { return _Authentication; }
            set { SetProperty(ref _Authentication, value); }
        }

        /// <summary>
        /// The selected position in AccessRestrictionsItems.
        /// </summary>
        private int _AccessRestrictionsSelectedIndex;
        public int AccessRestrictionsSelectedIndex
        {
            get { return _AccessRestrictionsSelectedIndex; }
            set { SetProperty(ref _AccessRestrictionsSelectedIndex, value); }
        }

        /// <summary>
        /// The order must follow the enum's numeric values, because AccessRestrictionsSelectedIndex
        /// is cast directly to and from AccessRestrictionsEnum in Initialize and OKButton_Click.
        /// </summary>
        public List<AccessRestrictionsItem> AccessRestrictionsItems { get; set; } = new List<AccessRestrictionsItem>
        {
            new AccessRestrictionsItem {AccessRestrictions = WebServerParameter.AccessRestrictionsEnum.Operable},
            new AccessRestrictionsItem {AccessRestrictions = WebServerParameter.AccessRestrictionsEnum.Inoperable}
        };

        /// <summary>
        /// Recomputed by OKButtonCheckIsEnabled from the DHCP setting and Active.
        /// </summary>
        private bool _OKButtonIsEnabled;
        public bool OKButtonIsEnabled
        {
            get { return _OKButtonIsEnabled; }
            set { SetProperty(ref _OKButtonIsEnabled, value); }
        }


        /// <summary>
        /// Must run before either button handler, since it sets ViewModel, ConnectionViewModel and
        /// control, which they use. The current values are loaded before the OK state is computed
        /// because OKButtonCheckIsEnabled reads Active.
        /// </summary>
        public void Initialize(MainPageViewModel mainViewModel, UctlSettingConnectionViewModel connectionViewModel, UctlSettingWebServer control, CoreDispatcher dispatcher)
        {
            Dispatcher = dispatcher;
            ViewModel = mainViewModel;
            mainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
            mainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;
            ConnectionViewModel = connectionViewModel;

            Active = ViewModel.MainControl.RA3100.RA3100Server.WebServerParam.Active;
            Authentication = ViewModel.MainControl.RA3100.RA3100Server.WebServerParam.Authentication;
            AccessRestrictionsSelectedIndex = (int)ViewModel.MainControl.RA3100.RA3100Server.WebServerParam.AccessRestrictions;
            OKButtonCheckIsEnabled();

            this.control = control;
        }

        public async void OKButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var param = new WebServerParameter();
                param.Active = Active;
                param.Authentication = Authentication;
                param.AccessRestrictions = (WebServerParameter.AccessRestrictionsEnum)AccessRestrictionsSelectedIndex;

                CmdResult result = null;
                result = await ViewModel.MainControl.RA3100.RA3100Server.SetCmdWebServerParameter(param);
                // Waits 100 ms after the command returns before refreshing the connection view and
                // closing.
                await Task.Delay(100);

                // This is the same teardown as CancelButton_Click. It runs before the result is
                // checked, so the dialog closes whether or not the device accepted the settings.
                ConnectionViewModel.UpdateWebServer();
                ViewModel.RemoveControl(control);
                ViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
                ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;

                // The setting file is saved to ViewModel.SettingFolder only on ACK. Any other
                // result shows the failure message instead.
                if (result.Ret == CmdResult.Result.ACK)
                {
                    await ViewModel.MainControl.RA3100.RA3100Server.SaveSettingFile(ViewModel.SettingFolder);
                }
                else
                {
                    using (var dialog = new UctlDialogBox(ViewModel))
                        await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("WebServer_"),
                        ResourceLoader.GetForViewIndependentUse().GetString("FailedToSetUpNetwork"), UctlDialogBox.Buttons.OK, false);
                }
                result = null;
            }
            catch
            {
                // An exception from building, sending or saving shows the same failure message as
                // a non-ACK result.
                using (var dialog = new UctlDialogBox(ViewModel))
                    await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("WebServer_"),
                    ResourceLoader.GetForViewIndependentUse().GetString("FailedToSetUpNetwork"), UctlDialogBox.Buttons.OK, false);
            }
        }

        /// <summary>
        /// Closes without sending anything: it refreshes the connection view, removes the control
        /// and unsubscribes the handlers added in Initialize. The two automatic close triggers also
        /// call it, with null arguments.
        /// </summary>
        public void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            ConnectionViewModel.UpdateWebServer();
            ViewModel.RemoveControl(control);
            ViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
            ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
        }

        /// <summary>
        /// Rechecks the OK state whenever the Active check box changes, since enabling the server
        /// can disable OK.
        /// </summary>
        public void Active_CheckedChanged(object sender, RoutedEventArgs e)
        {
            OKButtonCheckIsEnabled();
        }

        private void MainViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "GUIDisplayState":
                    // Entering the Record display state closes the dialog as a cancel. Other
                    // property changes are ignored.
                    if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        this.CancelButton_Click(null, null);
                    }
                    break;
            }
        }

        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            // The cancel removes the control and touches bound UI, so it is queued on the
            // dispatcher captured in Initialize. The new control mode value itself is not used.
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                CancelButton_Click(null, null);
            });
        }

        private void OKButtonCheckIsEnabled()
        {
            // OK is disabled only when the device reports DHCP addressing and Active is true. For
            // example, DHCP on with Active false leaves OK enabled.
            if (Convert.ToBoolean(ViewModel.MainControl.RA3100.RA3100OSInfo.IPAddressDHCP) && Active == true)
            {
                OKButtonIsEnabled = false;
            }
            else
            {
                OKButtonIsEnabled = true;
            }
        }
    }
}
