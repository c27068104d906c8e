/*
 * Backs a dialog-like user control that edits the UDP data-transfer destination address and port.
 * Initialize copies the main view model's current values into local bindable properties and
 * registers the control. It also subscribes to main view model property changes and to the record
 * parameter's control-mode event. OK writes the edited values back and then tears down. Cancel
 * only tears down, so the edits are discarded. Entering the Record display state, or any
 * control-mode change, closes the editor as a cancel.
 */
using Omniace.Models;
using Prism.Mvvm;
using System;
using System.ComponentModel;
using System.Net;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;
using static Omniace.Models.Constant;
using static Omniace.Models.RA3100RecordParameter;

namespace Omniace.ViewModels
{
    public class UctlSettingIPAddressPortViewModel : BindableBase
    {
        private UserControl control;
        private IPAddress _IPAddress;
        private int _Port;

        public IPAddress IPAddress
        {
            get { return _IPAddress; }
            set { SetProperty(ref _IPAddress, value); }
        }
        public int Port
        {
            get { return _Port; }
            set { SetProperty(ref _Port, value); }
        }
        public CoreDispatcher Dispatcher;
        public MainPageViewModel ViewModel;
        public UctlSettingConnectionViewModel ConnectionViewModel;

        /// <summary>
        /// Every Initialize needs a matching OK or Cancel. Those are the only places that remove
        /// the control and detach both handlers.
        /// </summary>
        public void Initialize(MainPageViewModel mainViewModel, UserControls.UctlSettingIPAddressPort control, CoreDispatcher dispatcher)
        {
            Dispatcher = dispatcher;

            ViewModel = mainViewModel;

            ViewModel.PropertyChanged += MainViewModel_PropertyChanged;

            // コントロールモードの変更イベント追加
            ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;

            this.IPAddress = ViewModel.DataTransferUdpDestinationIPAddress;
            this.Port = ViewModel.DataTransferUdpDestinationPort;

            this.control = control;
            ViewModel.AddControl(control);
        }

        public async void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // The values are written back before teardown. If the write were skipped, the edit
            // would be lost as it is on Cancel.
            ViewModel.DataTransferUdpDestinationIPAddress = IPAddress;
            ViewModel.DataTransferUdpDestinationPort = Port;

            ViewModel.RemoveControl(control);
            ViewModel.PropertyChanged -= MainViewModel_PropertyChanged;

            // コントロールモードの変更イベント削除
            ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
        }

        public void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.RemoveControl(control);
            ViewModel.PropertyChanged -= MainViewModel_PropertyChanged;

            // コントロールモードの変更イベント削除
            ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
        }

        private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "GUIDisplayState":
                    // Only the switch into Record closes the editor. Other display-state changes
                    // leave it open.
                    if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        // The arguments are passed as null because the handler ignores sender and
                        // event data.
                        CancelButton_Click(null, null);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 記録モードの変更処理
        /// </summary>
        async private Task ControlModeChange(ControlModeEnum controlMode)
        {
            // Routes the cancel through the stored dispatcher because it alters the control list
            // and the event subscriptions. The returned task completes once the dispatcher has run
            // the callback.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => CancelButton_Click(null, null));
        }

    }
}
