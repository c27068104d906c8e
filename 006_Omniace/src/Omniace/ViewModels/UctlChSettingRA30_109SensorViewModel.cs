/*
 * Backs the sensor settings panel for one channel of an RA30_109 module. It shows the sensor type,
 * sensor sensitivity and charge converter gain, and changes them on the device. Values are read
 * from the channel in an RA3100 structure: the playback copy when the playback button is checked,
 * otherwise the live copy. User changes from clicks plus jog dial, right-tap pickers or the value
 * input panel become M09 commands sent through ComRACentral. The send methods never set the bound
 * properties themselves, so the display only changes when ModuleParamChanged fires and
 * ChangeDisplayCh re-reads the channel, which happens only in live mode. A separate E24 command
 * path loads TEDS data and reports read failures in a dialog.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using Omniace.Models;
using Omniace.Modules;
using static Omniace.Modules.ModuleRA30_109Channel;
using Omniace.UserControls;
using Prism.Windows.Mvvm;

namespace Omniace.ViewModels
{
    public class UctlChSettingRA30_109SensorViewModel : ViewModelBase
    {
        /// <summary>
        /// Must be assigned before any ModuleParamChanged, jog dial or E24 event arrives, because
        /// every such handler marshals onto the UI thread through it and the constructor does not
        /// set it.
        /// </summary>
        public CoreDispatcher Dispatcher { get; set; }
        private SensorEnum _Sensor;
        private int _SensorSensitivity;
        /// <summary>
        /// The 0.1 start value never shows, because the constructor calls ChangeDisplayCh, which
        /// overwrites it.
        /// </summary>
        private double _SensorSensitivityForView = 0.1;
        private string _SensorSensitivityUnit;
        private ChargeConverterGainEnum _ChargeConverterGain;
        /// <summary>
        /// Fixed at construction to either the playback or the live structure, and every later read
        /// of the channel goes through it.
        /// </summary>
        private RA3100Structure RA3100;
        private MainPageViewModel mainVM;
        private int slotNo;
        private int chNo;
        /// <summary>
        /// Set while a TEDS load is outstanding so repeated requests return early, and cleared only
        /// by the E24 response handler.
        /// </summary>
        private bool ExecFlag;

        public SensorEnum Sensor
        {
            get { return this._Sensor; }
            set { this.SetProperty(ref this._Sensor, value); }
        }
        /// <summary>
        /// Integer count in steps of one hundredth of the channel's SensorSensitivityMin, as the
        /// conversion in SendCmdSensorSensitivity shows: with Min 0.1, a value of 250 means 0.25.
        /// </summary>
        public int SensorSensitivity
        {
            get { return this._SensorSensitivity; }
            set { this.SetProperty(ref this._SensorSensitivity, value); }
        }
        public double SensorSensitivityForView
        {
            get { return this._SensorSensitivityForView; }
            set { this.SetProperty(ref this._SensorSensitivityForView, value); }
        }
        public string SensorSensitivityUnit
        {
            get { return this._SensorSensitivityUnit; }
            set { this.SetProperty(ref this._SensorSensitivityUnit, value); }
        }
        public ChargeConverterGainEnum ChargeConverterGain
        {
            get { return this._ChargeConverterGain; }
            set { this.SetProperty(ref this._ChargeConverterGain, value); }
        }

        /// <summary>
        /// Each field's border brush has three states. It is unfocused by default, pointer-over
        /// while hovered, and focused while its jog dial handler is attached. The hover handlers
        /// never replace the focused brush.
        /// </summary>
        private SolidColorBrush _SensorBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush SensorBorderBrush
        {
            get { return this._SensorBorderBrush; }
            set { this.SetProperty(ref this._SensorBorderBrush, value); }
        }

        private SolidColorBrush _SensorSensitivityBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush SensorSensitivityBorderBrush
        {
            get { return this._SensorSensitivityBorderBrush; }
            set { this.SetProperty(ref this._SensorSensitivityBorderBrush, value); }
        }

        private SolidColorBrush _ChargeConverterGainBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush ChargeConverterGainBorderBrush
        {
            get { return this._ChargeConverterGainBorderBrush; }
            set { this.SetProperty(ref this._ChargeConverterGainBorderBrush, value); }
        }

        /// <summary>
        /// In playback mode no ModuleParamChanged subscription is made, so the display keeps the
        /// values loaded here. The final ChangeDisplayCh runs on the caller's thread, and
        /// Dispatcher is not needed for it.
        /// </summary>
        public UctlChSettingRA30_109SensorViewModel(MainPageViewModel mainPageViewModel, int slotNo, int chNo)
        {
            mainVM = mainPageViewModel;
            if (mainVM.SaiseiBtnChecked)
            {
                RA3100 = mainVM.MainControl.RA3100ForSaisei;
            }
            else
            {
                RA3100 = mainVM.MainControl.RA3100;
                mainVM.MainControl.ComRACentral.ModuleParamChanged += this.ComRACentral_ModuleParamChanged;
            }
            this.slotNo = slotNo;
            this.chNo = chNo;
            this.ChangeDisplayCh();
        }

        /// <summary>
        /// Unsubscribes from ModuleParamChanged, guarding each link of the chain so it can run
        /// after the main view model has been torn down.
        /// </summary>
        public void Dispose()
        {
            if (this.mainVM != null && this.mainVM.MainControl != null && this.mainVM.MainControl.ComRACentral != null)
            {
                this.mainVM.MainControl.ComRACentral.ModuleParamChanged -= this.ComRACentral_ModuleParamChanged;
            }
        }

        /// <summary>
        /// The event may come from the communication side, so the refresh is posted to the UI
        /// thread, where the bound properties must be set.
        /// </summary>
        private async void ComRACentral_ModuleParamChanged(object sender, EventArgs e)
        {
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                delegate ()
                {
                    this.ChangeDisplayCh();
                }
            );
        }

        /// <summary>
        /// Reloads all three settings from the channel, then derives the displayed sensitivity from
        /// sensor, gain and raw sensitivity together. The cast uses as, so a channel of another
        /// type gives null here.
        /// </summary>
        private void ChangeDisplayCh()
        {
            Modules.ModuleRA30_109Channel ich = this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo] as Modules.ModuleRA30_109Channel;

            this.Sensor = ich.Sensor;
            this.SensorSensitivity = ich.SensorSensitivity;
            this.ChargeConverterGain = ich.ChargeConverterGain;

            this.SensorSensitivityForView = Modules.ModuleRA30_109Channel.GetSensorSensitivityForView(this.Sensor, this.ChargeConverterGain, this.SensorSensitivity);
            // The unit follows the sensor type: the preamp sensor reads in millivolts per m/s²,
            // any other in picocoulombs per m/s².
            this.SensorSensitivityUnit = this.Sensor == SensorEnum.Preamp ? "mV/(m/s²)" : "pC/(m/s²)";
        }

        /// <summary>
        /// Does nothing if the sensor is unchanged. The displayed sensitivity is recomputed for the
        /// new sensor with the current gain and raw sensitivity, so the device receives a matching
        /// pair. The M09 argument fills field 1 with the 1-based slot, field 2 with the 1-based
        /// channel, field 4 with the current input range, field 8 with the sensor and field 10 with
        /// the sensitivity. For example, slot 0, channel 2, range 3, sensor 1 and 0.5 give
        /// "1,3,,3,,,,1,,0.5,".
        /// </summary>
        public async void SendCmdSensor(SensorEnum sensor)
        {
            if (this.Sensor != sensor)
            {
                double sensorSensitivityForView = Modules.ModuleRA30_109Channel.GetSensorSensitivityForView(sensor, this.ChargeConverterGain, this.SensorSensitivity);
                // InvariantCulture keeps the decimal point as "." whatever the device's locale is.
                Models.ComRACentral.CmdResult cmdResult = await this.mainVM.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M09,
                    (this.slotNo + 1).ToString() + "," + (this.chNo + 1).ToString() + ",," +
                    ((int)((ModuleRA30_109Channel)this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo]).InputRange).ToString() + ",,,,"
                    + ((int)sensor).ToString() + ",," + sensorSensitivityForView.ToString(CultureInfo.InvariantCulture) + ",");
                var ret = cmdResult.Ret;
            }
        }

        /// <summary>
        /// Only acts in the Normal display state. Focusing the field attaches the sensor jog dial
        /// handler, and Sensor_LostFocus detaches it.
        /// </summary>
        public void Sensor_Click(object sender, RoutedEventArgs e)
        {
            if(this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal){
                return;
            }
            this.mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(this.Sensor_JogdialRotationChanged);
            this.SensorBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Opens a picker listing the SensorEnum values with the current one preselected. On OK,
        /// the selected index is cast straight back to the enum, so list order must match enum
        /// values.
        /// </summary>
        public async void Sensor_RightTapped(object sender, RoutedEventArgs e)
        {
            if(this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal){
                return;
            }
            using (UctlChSettingSelectItem itemPanel = new UctlChSettingSelectItem(this.mainVM))
            {
                UctlChSettingSelectItem.Result result = await itemPanel.ShowSelectItemPanelAsync(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Sensor_"), typeof(Modules.ModuleRA30_109Channel.SensorEnum), (int)this.Sensor);
                if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    this.SendCmdSensor((Modules.ModuleRA30_109Channel.SensorEnum)result.SelectIndex);
                }
            }
        }

        public void Sensor_LostFocus(object sender, RoutedEventArgs e)
        {
            this.mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(this.Sensor_JogdialRotationChanged);
            this.SensorBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void Sensor_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (this.SensorBorderBrush != Constant.ForcusBorderColorBrush)
            {
                this.SensorBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void Sensor_PointerExited(object sender, RoutedEventArgs e)
        {
            if (this.SensorBorderBrush != Constant.ForcusBorderColorBrush)
            {
                this.SensorBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Adds the dial delta to the current sensor value and clamps it to 0..1. For example,
        /// sensor 0 with delta +3 becomes 1, and sensor 1 with delta +1 stays 1. SendCmdSensor then
        /// sends nothing, since the value is unchanged.
        /// </summary>
        private async void Sensor_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, delegate ()
            {
                int sensor = (int)this.Sensor;
                sensor += e.Delta;
                if (sensor < 0)
                {
                    sensor = 0;
                }
                else if (sensor > 1)
                {
                    sensor = 1;
                }
                this.SendCmdSensor((Modules.ModuleRA30_109Channel.SensorEnum)sensor);
            }
            );
        }

        /// <summary>
        /// Sends nothing if the raw value is unchanged. Unlike the other two commands, the input
        /// range is recomputed by the channel for the new sensitivity. The sent value is computed
        /// here as raw/100 × SensorSensitivityMin, rather than through GetSensorSensitivityForView.
        /// Field 8 is left empty and field 10 carries the value: Min 0.1 and raw 250 send 0.25.
        /// </summary>
        public async void SendCmdSensorSensitivity(int sensorSensitivity)
        {
            if (this.SensorSensitivity != sensorSensitivity)
            {
                Modules.ModuleRA30_109Channel.InputRangeEnum inputRange = ((ModuleRA30_109Channel)this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo]).GetInputRangeWith(sensorSensitivity);
                double sensorSensitivityForView = (double)(sensorSensitivity) / 100.0 * ((ModuleRA30_109Channel)this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo]).SensorSensitivityMin;
                Models.ComRACentral.CmdResult cmdResult = await this.mainVM.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M09,
                    (this.slotNo + 1).ToString() + "," + (this.chNo + 1).ToString() + ",," + ((int)inputRange).ToString() + ",,,,,," + sensorSensitivityForView.ToString(CultureInfo.InvariantCulture) + ","
                    );
                var ret = cmdResult.Ret;
            }
        }

        public void SensorSensitivity_Click(object sender, RoutedEventArgs e)
        {
            if(this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal){
                return;
            }
            this.mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(this.SensorSensitivity_JogdialRotationChanged);
            this.SensorSensitivityBorderBrush = Constant.ForcusBorderColorBrush;
        }

        public void SensorSensitivity_LostFocus(object sender, RoutedEventArgs e)
        {
            this.mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(this.SensorSensitivity_JogdialRotationChanged);
            this.SensorSensitivityBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void SensorSensitivity_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (this.SensorSensitivityBorderBrush != Constant.ForcusBorderColorBrush)
            {
                this.SensorSensitivityBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void SensorSensitivity_PointerExited(object sender, RoutedEventArgs e)
        {
            if (this.SensorSensitivityBorderBrush != Constant.ForcusBorderColorBrush)
            {
                this.SensorSensitivityBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// A fine step is 1 raw unit and a coarse step is 100. The result is clamped to
        /// 100..100000, which is SensorSensitivityMin through 1000 × Min. For example, 150 with one
        /// coarse step down gives 50, which becomes 100.
        /// </summary>
        private async void SensorSensitivity_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, delegate ()
            {
                int sensorSensitivity = this.SensorSensitivity;
                int val = 1;
                if (e.Mode == JogdialMode.CoarseAdjustment)
                {
                    val = 100;
                }
                sensorSensitivity += e.Delta * val;
                if (sensorSensitivity < 100)
                {
                    sensorSensitivity = 100;
                }
                else if (sensorSensitivity > 100000)
                {
                    sensorSensitivity = 100000;
                }
                this.SendCmdSensorSensitivity(sensorSensitivity);
            }
            );
        }

        /// <summary>
        /// Edits the value in display units between the channel's SensorSensitivityMin and
        /// SensorSensitivityMax, and converts the entered number back to raw steps before sending.
        /// </summary>
        public async void SensorSensitivity_RightTapped(object sender, RoutedEventArgs e)
        {
            if(this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal){
                return;
            }
            using (UctlInputValuePanel inputPanel = new UctlInputValuePanel(this.mainVM))
            {
                // Two places beyond the figure GetDecimalPlace returns for SensorSensitivityMin,
                // matching the step size of one hundredth of Min.
                inputPanel.DecimalPlace = Utility.GetDecimalPlace(((ModuleRA30_109Channel)this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo]).SensorSensitivityMin) + 2;
                UctlInputValuePanel.Result inputValue = await inputPanel.ShowInputValuePanelAsync(
                    Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("SensorSensitivity_"),
                    Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("SensorSensitivityDescription"),
                    this.SensorSensitivityForView,
                    ((ModuleRA30_109Channel)this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo]).SensorSensitivityMax,
                    ((ModuleRA30_109Channel)this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo]).SensorSensitivityMin
                    );
                if (inputValue.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
                {
                    // Converts displayed value back to raw as value × 100 / Min, going through
                    // decimal so that, for example, 0.25 with Min 0.1 gives exactly 250 instead of
                    // a double result just under it. The int cast then truncates any remaining
                    // fraction.
                    int sensorSensitivity = (int)((decimal)(double)inputValue.InputValue * 100 / (decimal)((ModuleRA30_109Channel)this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo]).SensorSensitivityMin);
                    // Posted to the UI thread because SendCmdSensorSensitivity compares against
                    // the bound SensorSensitivity property.
                    await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, delegate ()
                    {
                        this.SendCmdSensorSensitivity(sensorSensitivity);
                    });
                }
            }
        }

        /// <summary>
        /// Starts a TEDS load only in the Normal display state and only when none is outstanding.
        /// ExecFlag stays true after this returns, until the E24 response handler clears it.
        /// </summary>
        public async void ExecuteTEDSLoading()
        {
            if(this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal){
                return;
            }
            if(this.ExecFlag){
                return;
            }
            this.ExecFlag = true;
            await this.SendCmdExecTEDSLoading();
        }

        /// <summary>
        /// The response handler is attached before the command is sent, so an E24 reply that comes
        /// back quickly is still caught. The slot and channel are sent 1-based.
        /// </summary>
        public async Task SendCmdExecTEDSLoading()
        {
            this.mainVM.MainControl.ComRACentral.ComResE24Recieved += this.ComRACentral_ComResE24Recieved;

            await this.mainVM.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.E24, (this.slotNo + 1).ToString() + "," + (this.chNo + 1).ToString(), 300000);
        }

        /// <summary>
        /// Detaches itself on the UI thread so one handler serves one request. On NAK it waits 200
        /// ms, then checks whether the module execution result is of the TEDS-read kind. If so, it
        /// shows the failing channels in an error dialog. ExecFlag is cleared on every path, ACK or
        /// NAK, which allows the next load.
        /// </summary>
        private async void ComRACentral_ComResE24Recieved(object sender, ComRACentral.RecieveCmdResponseEventArgs e)
        {
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, delegate ()
            {
                this.mainVM.MainControl.ComRACentral.ComResE24Recieved -= this.ComRACentral_ComResE24Recieved;
            });
            if (e.Ret == ComRACentral.RecieveCmdResponseEventArgs.Result.NAK)
            {
                await Task.Delay(200);
                if (this.mainVM.MainControl.RA3100.RA3100Status.ModuleExeResultStatus.ResultType == (int)ModuleExecutionResultStatus.ResultTypeEnum.TEDSRead)
                {
                    string strErrCH = "";
                    this.mainVM.MainControl.RA3100.RA3100Status.ModuleExeResultStatus.GetStringErrorCH(ref strErrCH);
                    // The dialog is created on the UI thread because it is a UI control. It is
                    // awaited on this thread, then disposed.
                    UctlModuleExeErrDialogBox dialogBox = null;
                    await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, delegate ()
                    {
                        dialogBox = new UctlModuleExeErrDialogBox(this.mainVM);
                    });
                    await dialogBox.ShowDialogAsync(
                        Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("TEDSReading"),
                        Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FailedReadTEDS"),
                        strErrCH
                    );
                    dialogBox.Dispose();

                    dialogBox = null;
                    strErrCH = null;
                }
            }
            this.ExecFlag = false;
        }

        /// <summary>
        /// Sends nothing if the gain is unchanged. The displayed sensitivity is recomputed for the
        /// new gain with the current sensor and raw sensitivity. The gain goes in field 9 and the
        /// sensitivity in field 10, with the current input range in field 4 and field 8 left empty.
        /// </summary>
        public async void SendCmdChargeConverterGain(ChargeConverterGainEnum chargeConverterGain)
        {
            if (this.ChargeConverterGain != chargeConverterGain)
            {
                double sensorSensitivityForView = Modules.ModuleRA30_109Channel.GetSensorSensitivityForView(this.Sensor, chargeConverterGain, this.SensorSensitivity);
                Models.ComRACentral.CmdResult cmdResult = await this.mainVM.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M09,
                    (this.slotNo + 1).ToString() + "," + (this.chNo + 1).ToString() + ",," +
                    ((int)((ModuleRA30_109Channel)this.RA3100.Slot[this.slotNo].Module.Channels[this.chNo]).InputRange).ToString() + ",,,,,"
                    + ((int)chargeConverterGain).ToString() + "," + sensorSensitivityForView.ToString(CultureInfo.InvariantCulture) + ","
                    );
                var ret = cmdResult.Ret;
            }
        }

        /// <summary>
        /// Only acts in the Normal display state. It attaches the gain jog dial handler, which
        /// ChargeConverterGain_LostFocus removes.
        /// </summary>
        public void ChargeConverterGain_Click(object sender, RoutedEventArgs e)
        {
            if(this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal){
                return;
            }
            this.mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(this.ChargeConverterGain_JogdialRotationChanged);
            this.ChargeConverterGainBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Same picker flow as the sensor field, over ChargeConverterGainEnum. The selected index
        /// is cast directly back to the enum value.
        /// </summary>
        public async void ChargeConverterGain_RightTapped(object sender, RoutedEventArgs e)
        {
            if(this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal){
                return;
            }
            using (UctlChSettingSelectItem itemPanel = new UctlChSettingSelectItem(this.mainVM))
            {
                UctlChSettingSelectItem.Result result = await itemPanel.ShowSelectItemPanelAsync(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("ChargeConverterGain_"), typeof(Modules.ModuleRA30_109Channel.ChargeConverterGainEnum), (int)this.ChargeConverterGain);
                if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
                {
                    this.SendCmdChargeConverterGain((Modules.ModuleRA30_109Channel.ChargeConverterGainEnum)result.SelectIndex);
                }
            }
        }

        public void ChargeConverterGain_LostFocus(object sender, RoutedEventArgs e)
        {
            this.mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(this.ChargeConverterGain_JogdialRotationChanged);
            this.ChargeConverterGainBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void ChargeConverterGain_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (this.ChargeConverterGainBorderBrush != Constant.ForcusBorderColorBrush)
            {
                this.ChargeConverterGainBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void ChargeConverterGain_PointerExited(object sender, RoutedEventArgs e)
        {
            if (this.ChargeConverterGainBorderBrush != Constant.ForcusBorderColorBrush)
            {
                this.ChargeConverterGainBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Adds the dial delta to the current gain value and clamps it to 0..2. For example, gain 1
        /// with delta -5 becomes 0. The command is then sent only if the gain actually changes.
        /// </summary>
        private async void ChargeConverterGain_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, delegate ()
            {
                int chargeConverterGain = (int)this.ChargeConverterGain;
                chargeConverterGain += e.Delta;
                if (chargeConverterGain < 0)
                {
                    chargeConverterGain = 0;
                }
                else if (chargeConverterGain > 2)
                {
                    chargeConverterGain = 2;
                }
                this.SendCmdChargeConverterGain((Modules.ModuleRA30_109Channel.ChargeConverterGainEnum)chargeConverterGain);
            }
            );
        }
    }
}
