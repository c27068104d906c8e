/*
 * Backs a serial-port settings panel: the constructor fills four option lists, Initialize selects
 * the entries matching the device's current COM parameters and subscribes to two main-model
 * events, and OK sends the chosen values as one E06 command. The panel closes on an ACK after OK,
 * on Cancel, when the GUI enters Record state or on any control-mode change; each close refreshes
 * the connection view, removes the panel and unsubscribes both handlers. Initialize must run after
 * construction because it indexes the lists the constructor builds. Four small wrapper classes
 * pair each enum value with its description text and can send that one field alone in an E06
 * frame.
 */
using Omniace.Converters;
using System;
using Omniace.Models;
using Omniace.UserControls;
using Prism.Mvvm;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using static Omniace.Models.ComRACentral;

namespace Omniace.ViewModels
{
    public class UctlSettingCOMViewModel : BindableBase
    {
        /// <summary>
        /// The panel itself, used only as the argument to RemoveControl on close; it stays null
        /// until the last step of Initialize.
        /// </summary>
        private UserControl control;

        /// <summary>
        /// Used by ControlModeChange to run the close path through this dispatcher.
        /// </summary>
        public CoreDispatcher Dispatcher;

        public MainPageViewModel ViewModel;

        /// <summary>
        /// Its UPdateViewCom is called on every close path, whether after an ACK or on cancel.
        /// </summary>
        public UctlSettingConnectionViewModel ConnectionViewModel;

        private ObservableCollection<BaudRate> _BaudRateList;
        public ObservableCollection<BaudRate> BaudRateList
        {
            get { return _BaudRateList; }
            set { SetProperty(ref _BaudRateList, value); }
        }
        private BaudRate _BaudRate;
        /// <summary>
        /// Selected entry, taken from BaudRateList by Initialize; its enum value cast to int
        /// becomes the second field of the OK command.
        /// </summary>
        public BaudRate BaudRate
        {
            get { return _BaudRate; }
            set { SetProperty(ref _BaudRate, value); }
        }
        private string _DataLength;
        /// <summary>
        /// Display text only: filled from the stored data length description and never sent,
        /// because MakeParameterString writes a fixed 1 in the third field.
        /// </summary>
        public string DataLength
        {
            get { return _DataLength; }
            set { SetProperty(ref _DataLength, value); }
        }
        private ObservableCollection<StopBit> _StopBitList;
        public ObservableCollection<StopBit> StopBitList
        {
            get { return _StopBitList; }
            set { SetProperty(ref _StopBitList, value); }
        }
        private StopBit _StopBit;
        public StopBit StopBit
        {
            get { return _StopBit; }
            set { SetProperty(ref _StopBit, value); }
        }
        private ObservableCollection<ParityBit> _ParityBitList;
        public ObservableCollection<ParityBit> ParityBitList
        {
            get { return _ParityBitList; }
            set { SetProperty(ref _ParityBitList, value); }
        }
        private ParityBit _ParityBit;
        public ParityBit ParityBit
        {
            get { return _ParityBit; }
            set { SetProperty(ref _ParityBit, value); }
        }
        private ObservableCollection<FlowCtrl> _FlowCtrlList;
        public ObservableCollection<FlowCtrl> FlowCtrlList
        {
            get { return _FlowCtrlList; }
            set { SetProperty(ref _FlowCtrlList, value); }
        }
        private FlowCtrl _FlowCtrl;
        public FlowCtrl FlowCtrl
        {
            get { return _FlowCtrl; }
            set { SetProperty(ref _FlowCtrl, value); }
        }
        /// <summary>
        /// Subscribes to both main-model events first, then selects each option by casting the
        /// stored enum to int and using it as a list index, so a stored value outside a list's
        /// range throws from the collection indexer and leaves control unset.
        /// </summary>
        public void Initialize(MainPageViewModel mainViewModel, UctlSettingConnectionViewModel connectionViewModel, UctlSettingCOM control, CoreDispatcher dispatcher)
        {
            this.Dispatcher = dispatcher;
            this.ViewModel = mainViewModel;
            this.ViewModel.PropertyChanged += MainViewModel_PropertyChanged;
            this.ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;
            this.ConnectionViewModel = connectionViewModel;

            // The index is the enum's integer value, so the order of entries added in the
            // constructor is what maps a stored setting to its item: a stored baud rate that casts
            // to 5 selects the sixth entry added, the b9600 item.
            this.BaudRate = this.BaudRateList[(int)ViewModel.MainControl.RA3100.RA3100System.COMParameter.COMBaudRate];
            this.DataLength = Enum2TextConverter.GetEnumDescription(ViewModel.MainControl.RA3100.RA3100System.COMParameter.COMDataLength);
            this.StopBit = this.StopBitList[(int)ViewModel.MainControl.RA3100.RA3100System.COMParameter.COMStop];
            this.ParityBit = this.ParityBitList[(int)ViewModel.MainControl.RA3100.RA3100System.COMParameter.COMParity];
            this.FlowCtrl = this.FlowCtrlList[(int)ViewModel.MainControl.RA3100.RA3100System.COMParameter.COMFlowCtrl];
            this.control = control;
        }
        /// <summary>
        /// Builds the six-field parameter string from the current selections and sends it as one
        /// E06 command.
        /// </summary>
        public async void OKButton_Click(object sender, RoutedEventArgs e)
        {
            MakeParameterString(out string parameter);
            CmdResult result = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.E06, parameter);

            // On any result other than ACK the panel stays open and both event handlers stay
            // subscribed, so the user can retry or cancel.
            if (result.Ret == CmdResult.Result.ACK)
            {
                await Task.Delay(100);// COM設定が反映されるまで待機
                ConnectionViewModel.UPdateViewCom();
                // Removal and unsubscribing happen together so that a later Record state or mode
                // change does not run the close path again for a panel already removed.
                ViewModel.RemoveControl(control);
                ViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
                this.ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
            }
        }
        /// <summary>
        /// Reads neither argument, which lets the event handlers call it with nulls to close the
        /// panel without sending anything.
        /// </summary>
        public void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            ConnectionViewModel.UPdateViewCom();
            ViewModel.RemoveControl(control);
            ViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
            this.ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
        }
        private void MainViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MainPageViewModel.GUIDisplayState):
                    // Only a change into Record state closes the panel; every other property
                    // change and every other display state is ignored.
                    if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        CancelButton_Click(null, null);
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Any control mode value closes the panel; the close runs through the dispatcher because
        /// it removes a control and changes bound state, which belongs on the UI thread.
        /// </summary>
        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            #region UIスレッド対応
            await Dispatcher.RunAsync(
               CoreDispatcherPriority.Normal,
               () =>
               {
                   CancelButton_Click(null, null);
               });
            #endregion
        }
        /// <summary>
        /// Writes six comma-separated fields in the order 1, baud, 1, parity, stop, flow; for
        /// example, selections casting to baud 5, parity 0, stop 0 and flow 0 give "1,5,1,0,0,0".
        /// </summary>
        private void MakeParameterString(out string parameter)
        {
            parameter = string.Empty;

            parameter += "1";

            parameter += ",";
            parameter += (int)BaudRate.BaudRateType;

            parameter += ",";
            // The third field is a constant; the DataLength property is not used here.
            parameter += "1";

            parameter += ",";
            // Parity comes before stop bits, the same positions the wrapper SendCmd methods use
            // (fourth and fifth field).
            parameter += (int)ParityBit.ParityBitType;

            parameter += ",";
            parameter += (int)StopBit.StopBitType;

            parameter += ",";
            parameter += (int)FlowCtrl.FlowCtrlType;
        }
        /// <summary>
        /// Lists are assigned through their backing fields, so no change notifications are raised;
        /// the order of each Add call must follow the enum's integer values for Initialize to
        /// select the right entry.
        /// </summary>
        public UctlSettingCOMViewModel()
        {
            var sBaudRateList = new ObservableCollection<BaudRate>();
            sBaudRateList.Add(new BaudRate(Omniace.Models.COMParameter.BaudRate.b300));
            sBaudRateList.Add(new BaudRate(Omniace.Models.COMParameter.BaudRate.b600));
            sBaudRateList.Add(new BaudRate(Omniace.Models.COMParameter.BaudRate.b1200));
            sBaudRateList.Add(new BaudRate(Omniace.Models.COMParameter.BaudRate.b2400));
            sBaudRateList.Add(new BaudRate(Omniace.Models.COMParameter.BaudRate.b4800));
            sBaudRateList.Add(new BaudRate(Omniace.Models.COMParameter.BaudRate.b9600));
            sBaudRateList.Add(new BaudRate(Omniace.Models.COMParameter.BaudRate.b14400));
            sBaudRateList.Add(new BaudRate(Omniace.Models.COMParameter.BaudRate.b19200));
            sBaudRateList.Add(new BaudRate(Omniace.Models.COMParameter.BaudRate.b38400));
            sBaudRateList.Add(new BaudRate(Omniace.Models.COMParameter.BaudRate.b57600));
            sBaudRateList.Add(new BaudRate(Omniace.Models.COMParameter.BaudRate.b115200));
            sBaudRateList.Add(new BaudRate(Omniace.Models.COMParameter.BaudRate.b230400));
            sBaudRateList.Add(new BaudRate(Omniace.Models.COMParameter.BaudRate.b460800));
            _BaudRateList = sBaudRateList;

            var sStopBitList = new ObservableCollection<StopBit>();
            sStopBitList.Add(new StopBit(Omniace.Models.COMParameter.StopBit.s1bit));
            sStopBitList.Add(new StopBit(Omniace.Models.COMParameter.StopBit.s2bit));
            _StopBitList = sStopBitList;

            var sParityBitList = new ObservableCollection<ParityBit>();
            sParityBitList.Add(new ParityBit(Omniace.Models.COMParameter.ParityBit.None));
            sParityBitList.Add(new ParityBit(Omniace.Models.COMParameter.ParityBit.Odd));
            sParityBitList.Add(new ParityBit(Omniace.Models.COMParameter.ParityBit.Even));
            sParityBitList.Add(new ParityBit(Omniace.Models.COMParameter.ParityBit.mark));
            sParityBitList.Add(new ParityBit(Omniace.Models.COMParameter.ParityBit.space));
            _ParityBitList = sParityBitList;

            var sFlowCtrlList = new ObservableCollection<FlowCtrl>();
            sFlowCtrlList.Add(new FlowCtrl(Omniace.Models.COMParameter.FlowCtrl.None));
            sFlowCtrlList.Add(new FlowCtrl(Omniace.Models.COMParameter.FlowCtrl.Xonoff));
            sFlowCtrlList.Add(new FlowCtrl(Omniace.Models.COMParameter.FlowCtrl.Hardware));
            _FlowCtrlList = sFlowCtrlList;
        }
    }
    /// <summary>
    /// Wraps one baud rate enum value so a list item can be bound and shown by its description
    /// text.
    /// </summary>
    public class BaudRate
    {
        public Omniace.Models.COMParameter.BaudRate BaudRateType { get; set; }

        public BaudRate(Omniace.Models.COMParameter.BaudRate baudRate)
        {
            BaudRateType = baudRate;
        }

        /// <summary>
        /// Supplies the text a bound list shows for this item.
        /// </summary>
        public override string ToString()
        {
            return Enum2TextConverter.GetEnumDescription(BaudRateType);
        }
        /// <summary>
        /// コマンドの送信
        /// </summary>
        public async Task<CmdResult> SendCmd(ComRACentral comRACentral)
        {
            // Sends E06 with only the second of six fields filled, leaving the others empty; a
            // value casting to 5 gives ",5,,,,".
            return await comRACentral.SendCmdRet(CommandCode.E06, "," + (int)BaudRateType + ",,,,");
        }
    }

    /// <summary>
    /// Wraps one stop bit enum value; it is shown and sent the same way as BaudRate.
    /// </summary>
    public class StopBit
    {
        public Omniace.Models.COMParameter.StopBit StopBitType { get; set; }

        public StopBit(Omniace.Models.COMParameter.StopBit stopBit)
        {
            StopBitType = stopBit;
        }

        public override string ToString()
        {
            return Enum2TextConverter.GetEnumDescription(StopBitType);
        }
        /// <summary>
        /// コマンドの送信
        /// </summary>
        public async Task<CmdResult> SendCmd(ComRACentral comRACentral)
        {
            // Only the fifth field is filled, matching the stop bit position in
            // MakeParameterString; a value casting to 1 gives ",,,,1,".
            return await comRACentral.SendCmdRet(CommandCode.E06, ",,,," + (int)StopBitType + ",");
        }
    }

    /// <summary>
    /// Wraps one parity enum value; it is shown and sent the same way as BaudRate.
    /// </summary>
    public class ParityBit
    {
        public Omniace.Models.COMParameter.ParityBit ParityBitType { get; set; }

        public ParityBit(Omniace.Models.COMParameter.ParityBit parityBit)
        {
            ParityBitType = parityBit;
        }

        public override string ToString()
        {
            return Enum2TextConverter.GetEnumDescription(ParityBitType);
        }
        /// <summary>
        /// コマンドの送信
        /// </summary>
        public async Task<CmdResult> SendCmd(ComRACentral comRACentral)
        {
            // Only the fourth field is filled, matching the parity position in
            // MakeParameterString; a value casting to 2 gives ",,,2,,".
            return await comRACentral.SendCmdRet(CommandCode.E06, ",,," + (int)ParityBitType + ",,");
        }
    }

    /// <summary>
    /// Wraps one flow control enum value; it is shown and sent the same way as BaudRate.
    /// </summary>
    public class FlowCtrl
    {
        public Omniace.Models.COMParameter.FlowCtrl FlowCtrlType { get; set; }

        public FlowCtrl(Omniace.Models.COMParameter.FlowCtrl flowCtrl)
        {
            FlowCtrlType = flowCtrl;
        }

        public override string ToString()
        {
            return Enum2TextConverter.GetEnumDescription(FlowCtrlType);
        }
        /// <summary>
        /// コマンドの送信
        /// </summary>
        public async Task<CmdResult> SendCmd(ComRACentral comRACentral)
        {
            // Only the sixth and last field is filled, so the string ends with the value and has
            // no trailing comma; a value casting to 2 gives ",,,,,2".
            return await comRACentral.SendCmdRet(CommandCode.E06, ",,,,," + (int)FlowCtrlType);
        }
    }
}
