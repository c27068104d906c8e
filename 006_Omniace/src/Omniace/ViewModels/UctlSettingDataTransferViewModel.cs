/*
 * Backs the data-transfer settings panel by turning settings held on the main page view model into
 * enabled flags, brushes, a status string and a visibility value for data binding, and by writing
 * user choices back through one string-keyed command. Initialize must run first: it stores the
 * main view model and the UI dispatcher, computes each derived property once, and then subscribes
 * to the main view model, the recorder's printer and SSD record parameters, the control-mode
 * status and the sample sender. Each notification reruns only the Update methods whose inputs may
 * have changed. Handlers fed by the model objects post their work through the dispatcher before
 * setting bound properties. The error-coloring methods read the enabled flags, so the IsEnabled
 * updates always run ahead of them.
 */
using Omniace.Models;
using Omniace.UserControls;
using Prism.Commands;
using Prism.Windows.Mvvm;
using System;
using System.ComponentModel;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using static Omniace.Models.SamplingTime;

namespace Omniace.ViewModels
{
    /// <summary>
    /// Keeps no settings of its own; apart from the cached main view model and dispatcher, every
    /// bound value is recomputed from mainVM and the recorder models it reaches.
    /// </summary>
    public class UctlSettingDataTransferViewModel : ViewModelBase
    {
        /// <summary>
        /// Leaves mainVM and Dispatcher null, so none of the handlers, Update methods or command
        /// cases work until Initialize has been called.
        /// </summary>
        public UctlSettingDataTransferViewModel()
        {

        }
        // ViewModelの初期化
        private MainPageViewModel mainVM;
        /// <summary>
        /// UI dispatcher supplied by the owner; every model event handler below posts its property
        /// updates through RunAsync on it.
        /// </summary>
        private Windows.UI.Core.CoreDispatcher Dispatcher;
        /// <summary>
        /// Call once per instance: each += below adds a further subscription, so a second call
        /// would run every handler twice for each notification.
        /// </summary>
        public void Initialize(MainPageViewModel mainPageViewModel, CoreDispatcher dispatcher)
        {
            this.mainVM = mainPageViewModel;
            this.Dispatcher = dispatcher;

            // Initial pass over every derived property, since the backing fields start at defaults
            // (false, Collapsed, null brushes) that need not match the current settings.
            this.UpdateSettingVisibility();
            this.UpdateStatus();
            this.UpdatePeriodIsEnabled();
            this.UpdateManualControlIsEnabled();
            this.UpdateManualControlButtonContext();
            this.UpdateTargetIsEnabled();
            this.UpdateProtocolIsEnabled();
            this.UpdateUdpDestinationIsEnabled();
            this.UpdateDataTypeIsEnabled();
            this.UpdateThinningOutIsEnabled();
            this.UpdateTimeStampIsEnabled();

            // UpdateTargetError reads TargetPrinterIsEnabled and TargetSsdIsEnabled, so it has to
            // run after UpdateTargetIsEnabled above.
            this.UpdateTargetError();

            // UpdateDataTypeError reads DataTypeContinuousIsEnabled, which UpdateDataTypeIsEnabled
            // has just set.
            this.UpdateDataTypeError();

            // This handler is not posted through the dispatcher; it runs on whichever thread
            // raises the main view model's PropertyChanged.
            this.mainVM.PropertyChanged += MainVM_PropertyChanged;

            // A change to the printer's RecordActive can flip the target error state in Recording
            // mode.
            this.mainVM.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.PropertyChanged
                += PrinterRecordParameter_PropertyChanged;

            // The printer sampling time feeds the target error checks, so any change to it is
            // watched.
            this.mainVM.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.PropertyChanged 
                += PrinterSamplingTime_PropertyChanged;

            // The SSD parameters feed both the target error and the Continuous data-type error.
            this.mainVM.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.ParameterUpdateEvent
                += SSDRecordParameter_ParameterUpdateEvent;

            // A control-mode change decides whether the panel is shown at all.
            this.mainVM.MainControl.RA3100.RA3100Status.ControlModeChangedEvent
               += RA3100Status_ControlModeChangedEvent;

            // Connection changes drive the Status text.
            this.mainVM.SampleDataSend.ConnectionStatusChanged
                += SampleDataSend_ConnectionStatusChanged;
        }

        /// <summary>
        /// Posts to the UI thread because it sets bound properties; only RecordActive matters here,
        /// and every other property name falls to default and does nothing.
        /// </summary>
        private async void PrinterRecordParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal,
                () =>
                {
                    string propertyName = e.PropertyName;

                    switch (propertyName)
                    {
                        default:
                            break;

                        case "RecordActive":
                            UpdateTargetError();
                            break;
                    }
                });
        }

        /// <summary>
        /// Reacts to any property change on the printer sampling time, whatever its name, by
        /// rerunning the target error check.
        /// </summary>
        private async void PrinterSamplingTime_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal,
                () =>
                {
                    UpdateTargetError();
                });
        }

        /// <summary>
        /// This event carries no property name, so both checks that read SSD values are rerun: the
        /// target error check and the Continuous sampling-time check.
        /// </summary>
        private async void SSDRecordParameter_ParameterUpdateEvent(object sender, EventArgs e)
        {
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal,
                () =>
                {
                    UpdateTargetError();
                    UpdateDataTypeError();
                });
        }

        /// <summary>
        /// Besides recomputing visibility, a mode change forces manual control off; if the main
        /// view model raises PropertyChanged for that, MainVM_PropertyChanged then refreshes the
        /// manual control button text.
        /// </summary>
        private async void RA3100Status_ControlModeChangedEvent(object sender, EventArgs e)
        {
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal,
                () =>
                {
                    UpdateSettingVisibility();

                    this.mainVM.DataTransferManualControl = false;
                });
        }

        /// <summary>
        /// The int argument is not used; UpdateStatus reads the current Status straight from
        /// SampleDataSend.
        /// </summary>
        private async void SampleDataSend_ConnectionStatusChanged(object sender, int e)
        {
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal,
                () =>
                {
                    UpdateStatus();
                });
        }

        /// <summary>
        /// Starts collapsed; UpdateSettingVisibility makes it visible only in MFG control mode.
        /// </summary>
        private Visibility _SettingVisibility = Visibility.Collapsed;
        public Visibility SettingVisibility
        {
            get
            {
                return _SettingVisibility;
            }
            set
            {
                // Prism's SetProperty assigns and raises PropertyChanged only when the value
                // actually differs, so repeated Update calls that give the same result do not
                // disturb the bindings.
                SetProperty(ref this._SettingVisibility, value);
            }
        }


        /// <summary>
        /// Starts as the localized OFF_ text, the same string UpdateStatus sets for status 0.
        /// </summary>
        private string _Status = ResourceLoader.GetForViewIndependentUse().GetString("OFF_");
        public string Status
        {
            get
            {
                return _Status;
            }
            set
            {
                SetProperty(ref this._Status, value);
            }
        }

        /// <summary>
        /// Switches on the name of the main view model property that changed; names not listed fall
        /// to default and are ignored. Each case reruns the Update methods whose inputs include
        /// that property.
        /// </summary>
        private void MainVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string propertyname = e.PropertyName;

            switch (propertyname)
            {
                default:
                    break;

                // Every IsEnabled flag in this panel starts with !DataTransferActive, so switching
                // transfer on or off locks or unlocks all of the setting groups at once.
                case "DataTransferActive":
                    this.UpdatePeriodIsEnabled();
                    this.UpdateManualControlIsEnabled();

                    // Switching transfer off also clears manual control; switching it on leaves
                    // manual control as it was.
                    if (!this.mainVM.DataTransferActive)
                    {
                        this.mainVM.DataTransferManualControl = false;
                    }

                    this.UpdateTargetIsEnabled();
                    this.UpdateProtocolIsEnabled();
                    this.UpdateUdpDestinationIsEnabled();
                    this.UpdateDataTypeIsEnabled();
                    this.UpdateThinningOutIsEnabled();
                    this.UpdateTimeStampIsEnabled();

                    break;

                // Leaving Manual mode clears manual control before the flags are recomputed; the
                // target error is rechecked because Recording mode adds the RecordActive
                // condition.
                case "DataTransferMode":

                    if (this.mainVM.DataTransferMode != MainPageViewModel.DataTransferModeEnum.Manual)
                    {
                        this.mainVM.DataTransferManualControl = false;
                    }

                    this.UpdatePeriodIsEnabled();

                    this.UpdateManualControlIsEnabled();

                    this.UpdateTargetError();

                    break;

                case "DataTransferManualControl":
                    UpdateManualControlButtonContext();
                    break;

                case "DataTransferTarget":

                    // The new target is written to the device first through UpdateGBM, then the
                    // enabled flags are recomputed, then the error colors that read those flags.
                    UpdateGBM();

                    UpdateTargetIsEnabled();

                    UpdateTargetError();

                    UpdateDataTypeError();

                    break;

                // The protocol drives both the TCP/UDP toggles and the UDP destination button,
                // which can be used only with UDP selected.
                case "DataTransferProtocol":
                    UpdateProtocolIsEnabled();
                    UpdateUdpDestinationIsEnabled();
                    break;

                // The data type affects its two toggles, the thinning-out option (Continuous only)
                // and the Continuous error check; the enabled update must come before
                // UpdateDataTypeError.
                case "DataTransferTransferData":
                    UpdateDataTypeIsEnabled();

                    UpdateThinningOutIsEnabled();

                    UpdateDataTypeError();

                    break;

                case "DataTransferTimeStamp":
                    UpdateTimeStampIsEnabled();
                    break;
            }
        }

        public void UdpDestBtn_Click(object sender, RoutedEventArgs e)
        {
            UctlSettingIPAddressPort uctlSettingIPAddressPort = new UctlSettingIPAddressPort();
            uctlSettingIPAddressPort.Initialize(mainVM);
        }

        /// <summary>
        /// Period (transfer mode) toggle flags set by UpdatePeriodIsEnabled; the toggle for the
        /// mode already chosen is disabled, and so are all three while transfer is active.
        /// </summary>
        private bool _PeriodAllwaysIsEnabled = false;
        public bool PeriodAllwaysIsEnabled
        {
            get
            {
                return _PeriodAllwaysIsEnabled;
            }
            set
            {
                SetProperty(ref this._PeriodAllwaysIsEnabled, value);
            }
        }

        private bool _PeriodRecordingIsEnabled = false;
        public bool PeriodRecordingIsEnabled
        {
            get
            {
                return _PeriodRecordingIsEnabled;
            }
            set
            {
                SetProperty(ref this._PeriodRecordingIsEnabled, value);
            }
        }

        private bool _PeriodManualIsEnabled = false;
        public bool PeriodManualIsEnabled
        {
            get
            {
                return _PeriodManualIsEnabled;
            }
            set
            {
                SetProperty(ref this._PeriodManualIsEnabled, value);
            }
        }

        /// <summary>
        /// True only while transfer is active in Manual mode; see UpdateManualControlIsEnabled.
        /// </summary>
        private bool _ManualControlIsEnabled = false;
        public bool ManualControlIsEnabled
        {
            get
            {
                return _ManualControlIsEnabled;
            }
            set
            {
                SetProperty(ref this._ManualControlIsEnabled, value);
            }
        }

        /// <summary>
        /// Localized button text picked by UpdateManualControlButtonContext from
        /// DataTransferManualControl; it stays null until Initialize runs.
        /// </summary>
        private string _ManualControlButtonContent;
        public string ManualControlButtonContent
        {
            get
            {
                return _ManualControlButtonContent;
            }
            set
            {
                SetProperty(ref this._ManualControlButtonContent, value);
            }
        }

        /// <summary>
        /// Target toggle flags set by UpdateTargetIsEnabled; UpdateTargetError reads them to choose
        /// the border colors.
        /// </summary>
        private bool _TargetPrinterIsEnabled = false;
        public bool TargetPrinterIsEnabled
        {
            get
            {
                return _TargetPrinterIsEnabled;
            }
            set
            {
                SetProperty(ref this._TargetPrinterIsEnabled, value);
            }
        }

        private bool _TargetSsdIsEnabled = false;
        public bool TargetSsdIsEnabled
        {
            get
            {
                return _TargetSsdIsEnabled;
            }
            set
            {
                SetProperty(ref this._TargetSsdIsEnabled, value);
            }
        }

        private bool _ProtocolTcpIsEnabled = false;
        public bool ProtocolTcpIsEnabled
        {
            get
            {
                return _ProtocolTcpIsEnabled;
            }
            set
            {
                SetProperty(ref this._ProtocolTcpIsEnabled, value);
            }
        }

        private bool _ProtocolUdpIsEnabled = false;
        public bool ProtocolUdpIsEnabled
        {
            get
            {
                return _ProtocolUdpIsEnabled;
            }
            set
            {
                SetProperty(ref this._ProtocolUdpIsEnabled, value);
            }
        }

        /// <summary>
        /// Set by UpdateUdpDestinationIsEnabled from the protocol and the active state.
        /// </summary>
        private bool _UdpDestinationIsEnabled = false;
        public bool UdpDestinationIsEnabled
        {
            get
            {
                return _UdpDestinationIsEnabled;
            }
            set
            {
                SetProperty(ref this._UdpDestinationIsEnabled, value);
            }
        }

        private bool _DataTypeIntermittentIsEnabled = false;
        public bool DataTypeIntermittentIsEnabled
        {
            get
            {
                return _DataTypeIntermittentIsEnabled;
            }
            set
            {
                SetProperty(ref this._DataTypeIntermittentIsEnabled, value);
            }
        }

        private bool _DataTypeContinuousIsEnabled = false;
        public bool DataTypeContinuousIsEnabled
        {
            get
            {
                return _DataTypeContinuousIsEnabled;
            }
            set
            {
                SetProperty(ref this._DataTypeContinuousIsEnabled, value);
            }
        }

        /// <summary>
        /// Set by UpdateThinningOutIsEnabled; only usable with Continuous data selected and
        /// transfer off.
        /// </summary>
        private bool _ThinningOutIsEnabled = false;
        public bool ThinningOutIsEnabled
        {
            get
            {
                return _ThinningOutIsEnabled;
            }
            set
            {
                SetProperty(ref this._ThinningOutIsEnabled, value);
            }
        }

        /// <summary>
        /// Timestamp toggle flags set by UpdateTimeStampIsEnabled from the bool
        /// DataTransferTimeStamp.
        /// </summary>
        private bool _TimeStampONIsEnabled = false;
        public bool TimeStampONIsEnabled
        {
            get
            {
                return _TimeStampONIsEnabled;
            }
            set
            {
                SetProperty(ref this._TimeStampONIsEnabled, value);
            }
        }

        private bool _TimeStampOFFIsEnabled = false;
        public bool TimeStampOFFIsEnabled
        {
            get
            {
                return _TimeStampOFFIsEnabled;
            }
            set
            {
                SetProperty(ref this._TimeStampOFFIsEnabled, value);
            }
        }

        /// <summary>
        /// The target and Continuous brushes are recomputed on every call of UpdateTargetError and
        /// UpdateDataTypeError, and are swapped to ErrorColor when those methods' checks match.
        /// </summary>
        private SolidColorBrush _TargetPrinterTextColor;
        public SolidColorBrush TargetPrinterTextColor
        {
            get
            {
                return _TargetPrinterTextColor;
            }
            set
            {
                SetProperty(ref this._TargetPrinterTextColor, value);
            }
        }

        private SolidColorBrush _TargetPrinterBorderColor;
        public SolidColorBrush TargetPrinterBorderColor
        {
            get
            {
                return _TargetPrinterBorderColor;
            }
            set
            {
                SetProperty(ref this._TargetPrinterBorderColor, value);
            }
        }

        private SolidColorBrush _TargetSsdTextColor;
        public SolidColorBrush TargetSsdTextColor
        {
            get
            {
                return _TargetSsdTextColor;
            }
            set
            {
                SetProperty(ref this._TargetSsdTextColor, value);
            }
        }

        private SolidColorBrush _TargetSsdBorderColor;
        public SolidColorBrush TargetSsdBorderColor
        {
            get
            {
                return _TargetSsdBorderColor;
            }
            set
            {
                SetProperty(ref this._TargetSsdBorderColor, value);
            }
        }

        private SolidColorBrush _DataTypeContinuousTextColor;
        public SolidColorBrush DataTypeContinuousTextColor
        {
            get
            {
                return _DataTypeContinuousTextColor;
            }
            set
            {
                SetProperty(ref this._DataTypeContinuousTextColor, value);
            }
        }

        private SolidColorBrush _DataTypeContinuousBorderColor;
        public SolidColorBrush DataTypeContinuousBorderColor
        {
            get
            {
                return _DataTypeContinuousBorderColor;
            }
            set
            {
                SetProperty(ref this._DataTypeContinuousBorderColor, value);
            }
        }

        /// <summary>
        /// Writes the InstantaneousData UIF parameter through ComRACentral: 1 when the target is
        /// PRINTER and 0 for any other target such as SSD, widened to long for the call.
        /// </summary>
        private void UpdateGBM()
        {
            this.mainVM.MainControl.ComRACentral.WriteUIFParameter(Omniace.Models.Constant.GBMStructure.GBMUIFParameter.InstantaneousData,
                Convert.ToInt64(this.mainVM.DataTransferTarget == MainPageViewModel.DataTransferTargetEnum.PRINTER ? 1 : 0));
        }

        /// <summary>
        /// Maps the sender's numeric Status to localized text, prefixed with a marker character and
        /// a space for every code except 0: -1 error, 0 OFF, 1 unconnected, 2 standby, 3
        /// transferring. Any other value leaves Status unchanged.
        /// </summary>
        private void UpdateStatus()
        {
            switch (this.mainVM.SampleDataSend.Status)
            {
                default:
                    break;

                case -1:
                    this.Status = Omniace.Models.Constant.ErrorMark.ToString() + " " + ResourceLoader.GetForViewIndependentUse().GetString("Error_");
                    break;

                case 0:
                    this.Status = ResourceLoader.GetForViewIndependentUse().GetString("OFF_");
                    break;

                case 1:
                    this.Status = Omniace.Models.Constant.UnconnectedMark.ToString() + " " + ResourceLoader.GetForViewIndependentUse().GetString("Unconnected");
                    break;

                case 2:
                    this.Status = Omniace.Models.Constant.StandbyMark.ToString() + " " + ResourceLoader.GetForViewIndependentUse().GetString("OnStandby");
                    break;

                case 3:
                    this.Status = Omniace.Models.Constant.TransferringMark.ToString() + " " + ResourceLoader.GetForViewIndependentUse().GetString("Transferring");
                    break;
            }
        }

        /// <summary>
        /// Visible only when the recorder's control mode is MFG; any other mode collapses the
        /// panel.
        /// </summary>
        private void UpdateSettingVisibility()
        {
            this.SettingVisibility = this.mainVM.MainControl.RA3100.RA3100Status.ControlModeStatus == Models.RA3100RecordParameter.ControlModeEnum.MFG
                ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Example: active in Manual mode gives true; active in Always mode, or inactive in Manual
        /// mode, gives false.
        /// </summary>
        private void UpdateManualControlIsEnabled()
        {
            this.ManualControlIsEnabled = this.mainVM.DataTransferActive && this.mainVM.DataTransferMode == MainPageViewModel.DataTransferModeEnum.Manual;
        }

        /// <summary>
        /// Chooses between the localized Start and Stop strings from the current
        /// DataTransferManualControl value.
        /// </summary>
        private void UpdateManualControlButtonContext()
        {
            if (this.mainVM.DataTransferManualControl)
            {
                this.ManualControlButtonContent = ResourceLoader.GetForViewIndependentUse().GetString("Start");
            }
            else
            {
                this.ManualControlButtonContent = ResourceLoader.GetForViewIndependentUse().GetString("Stop");
            }
        }

        /// <summary>
        /// Each mode toggle is enabled when transfer is off and that mode is not the one already
        /// chosen. Example: inactive with Recording selected gives Always true, Recording false,
        /// Manual true; once DataTransferActive is true, all three are false.
        /// </summary>
        private void UpdatePeriodIsEnabled()
        {
            this.PeriodAllwaysIsEnabled = !this.mainVM.DataTransferActive && this.mainVM.DataTransferMode != MainPageViewModel.DataTransferModeEnum.Always;

            this.PeriodRecordingIsEnabled = !this.mainVM.DataTransferActive && this.mainVM.DataTransferMode != MainPageViewModel.DataTransferModeEnum.Recording;

            this.PeriodManualIsEnabled = !this.mainVM.DataTransferActive && this.mainVM.DataTransferMode != MainPageViewModel.DataTransferModeEnum.Manual;
        }

        /// <summary>
        /// Same pattern for the targets: inactive with PRINTER selected enables only the SSD
        /// toggle, and while transfer is active both are disabled.
        /// </summary>
        private void UpdateTargetIsEnabled()
        {
            this.TargetPrinterIsEnabled = !this.mainVM.DataTransferActive && this.mainVM.DataTransferTarget != MainPageViewModel.DataTransferTargetEnum.PRINTER;

            this.TargetSsdIsEnabled = !this.mainVM.DataTransferActive && this.mainVM.DataTransferTarget != MainPageViewModel.DataTransferTargetEnum.SSD;
        }

        /// <summary>
        /// Same pattern again: only the protocol not already chosen can be picked, and only while
        /// transfer is off.
        /// </summary>
        private void UpdateProtocolIsEnabled()
        {
            this.ProtocolTcpIsEnabled = !this.mainVM.DataTransferActive && this.mainVM.DataTransferProtocol != MainPageViewModel.DataTransferProtocolEnum.TCP;

            this.ProtocolUdpIsEnabled = !this.mainVM.DataTransferActive && this.mainVM.DataTransferProtocol != MainPageViewModel.DataTransferProtocolEnum.UDP;
        }

        /// <summary>
        /// Unlike the toggles, this tests equality: the destination button is enabled only when
        /// transfer is off and UDP is the chosen protocol.
        /// </summary>
        private void UpdateUdpDestinationIsEnabled()
        {
            this.UdpDestinationIsEnabled = !this.mainVM.DataTransferActive && this.mainVM.DataTransferProtocol == MainPageViewModel.DataTransferProtocolEnum.UDP;
        }

        /// <summary>
        /// The DataTypeInstantaneous command key maps to the Intermittent value, so these flags
        /// compare against Intermittent and Continuous.
        /// </summary>
        private void UpdateDataTypeIsEnabled()
        {
            this.DataTypeIntermittentIsEnabled = !this.mainVM.DataTransferActive && this.mainVM.DataTransferTransferData != MainPageViewModel.DataTransferTransferDataEnum.Intermittent;

            this.DataTypeContinuousIsEnabled = !this.mainVM.DataTransferActive && this.mainVM.DataTransferTransferData != MainPageViewModel.DataTransferTransferDataEnum.Continuous;
        }

        /// <summary>
        /// Enabled only when transfer is off and Continuous data is chosen; Intermittent keeps it
        /// disabled.
        /// </summary>
        private void UpdateThinningOutIsEnabled()
        {
            this.ThinningOutIsEnabled = !this.mainVM.DataTransferActive && this.mainVM.DataTransferTransferData == MainPageViewModel.DataTransferTransferDataEnum.Continuous;
        }

        /// <summary>
        /// With transfer off, exactly one of ON and OFF is enabled: with DataTransferTimeStamp
        /// true, OFF is enabled and ON is not.
        /// </summary>
        private void UpdateTimeStampIsEnabled()
        {
            this.TimeStampONIsEnabled = !this.mainVM.DataTransferActive && !this.mainVM.DataTransferTimeStamp;

            this.TimeStampOFFIsEnabled = !this.mainVM.DataTransferActive && this.mainVM.DataTransferTimeStamp;
        }

        /// <summary>
        /// Sets the normal colors for both target toggles first, then overrides the chosen target's
        /// text and border with ErrorColor when its checks fail; only the chosen target can ever be
        /// flagged.
        /// </summary>
        private void UpdateTargetError()
        {
            // The chosen target's text uses the checked-toggle color, and the other target's text
            // uses the highlight color.
            this.TargetPrinterTextColor = this.mainVM.DataTransferTarget == MainPageViewModel.DataTransferTargetEnum.PRINTER
               ? new SolidColorBrush(Omniace.Models.Constant.ToggleButtomCheckedTextColor)
               : new SolidColorBrush(Omniace.Models.Constant.HilightTextColor);

            // The border takes the disabled color only for the target that is not chosen while its
            // toggle is disabled, which happens while transfer is active; the chosen target keeps
            // the highlight border. Relies on TargetPrinterIsEnabled being current.
            this.TargetPrinterBorderColor = this.mainVM.DataTransferTarget != MainPageViewModel.DataTransferTargetEnum.PRINTER && !this.TargetPrinterIsEnabled
                ? Omniace.Models.Constant.DisabledTitleTextColor
                : new SolidColorBrush(Omniace.Models.Constant.HilightTextColor);

            this.TargetSsdTextColor = this.mainVM.DataTransferTarget == MainPageViewModel.DataTransferTargetEnum.SSD
               ? new SolidColorBrush(Omniace.Models.Constant.ToggleButtomCheckedTextColor)
               : new SolidColorBrush(Omniace.Models.Constant.HilightTextColor);

            // Same rule for the SSD border, relying on TargetSsdIsEnabled.
            this.TargetSsdBorderColor = this.mainVM.DataTransferTarget != MainPageViewModel.DataTransferTargetEnum.SSD && !this.TargetSsdIsEnabled
                ? Omniace.Models.Constant.DisabledTitleTextColor
                : new SolidColorBrush(Omniace.Models.Constant.HilightTextColor);


            // Error flags start false and are set only inside the branch for the chosen target.
            bool flag_printer_err = false;
            bool flag_ssd_err = false;

            if (this.mainVM.DataTransferTarget == MainPageViewModel.DataTransferTargetEnum.PRINTER)
            {
                if (this.mainVM.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime.Value == SamplingTimeSelect.EXTERNAL)
                {
                    flag_printer_err = true;
                }

                // Example: target PRINTER, mode Recording and printer RecordActive 0 set
                // flag_printer_err, so both printer brushes become ErrorColor; in Always or Manual
                // mode RecordActive is not checked.
                if (this.mainVM.DataTransferMode == MainPageViewModel.DataTransferModeEnum.Recording
                    && this.mainVM.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive == 0)
                {
                    flag_printer_err = true;
                }
            }

            if (this.mainVM.DataTransferTarget == MainPageViewModel.DataTransferTargetEnum.SSD)
            {
                if (this.mainVM.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.Value == SamplingTimeSelect.EXTERNAL)
                {
                    flag_ssd_err = true;
                }

                // Same Recording-mode check for the SSD target, using the SSD record parameter's
                // RecordActive.
                if (this.mainVM.DataTransferMode == MainPageViewModel.DataTransferModeEnum.Recording
                    && this.mainVM.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.RecordActive == 0)
                {
                    flag_ssd_err = true;
                }
            }

            // The error overrides come last so that they replace the normal colors set above.
            if (flag_printer_err)
            {
                this.TargetPrinterTextColor = Omniace.Models.Constant.ErrorColor;
                this.TargetPrinterBorderColor = Omniace.Models.Constant.ErrorColor;
            }

            if (flag_ssd_err)
            {
                this.TargetSsdTextColor = Omniace.Models.Constant.ErrorColor;
                this.TargetSsdBorderColor = Omniace.Models.Constant.ErrorColor;
            }
        }

        /// <summary>
        /// Same pattern as UpdateTargetError, but only for the Continuous data-type toggle; the
        /// Intermittent toggle gets no error coloring.
        /// </summary>
        private void UpdateDataTypeError()
        {
            this.DataTypeContinuousTextColor = this.mainVM.DataTransferTransferData == MainPageViewModel.DataTransferTransferDataEnum.Continuous
                ? new SolidColorBrush(Omniace.Models.Constant.ToggleButtomCheckedTextColor)
               : new SolidColorBrush(Omniace.Models.Constant.HilightTextColor);

            // Disabled border only when Continuous is not chosen and its toggle is disabled, that
            // is, while transfer is active with Intermittent chosen.
            this.DataTypeContinuousBorderColor = this.mainVM.DataTransferTransferData != MainPageViewModel.DataTransferTransferDataEnum.Continuous && !this.DataTypeContinuousIsEnabled
                ? Omniace.Models.Constant.DisabledTitleTextColor
                : new SolidColorBrush(Omniace.Models.Constant.HilightTextColor);


            // Flags Continuous when the target is SSD, Continuous is chosen and the SSD sampling
            // time's enum value, cast to int, exceeds 12; for example 13 flags it and 12 does not.
            // With a PRINTER target or Intermittent data it is never flagged.
            if (this.mainVM.DataTransferTarget == MainPageViewModel.DataTransferTargetEnum.SSD
                && this.mainVM.DataTransferTransferData == MainPageViewModel.DataTransferTransferDataEnum.Continuous
                && (int)this.mainVM.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime.Value > 12)
            {
                this.DataTypeContinuousTextColor = Omniace.Models.Constant.ErrorColor;
                this.DataTypeContinuousBorderColor = Omniace.Models.Constant.ErrorColor;
            }
        }

        /// <summary>
        /// Backing field for the lazily created command.
        /// </summary>
        private DelegateCommand<string> _ChangeDataTrasferSetting;
        public DelegateCommand<string> ChangeDataTransferSetting
        {
            get
            {
                // Created on first access and reused after that, so every binding receives the
                // same command instance.
                return _ChangeDataTrasferSetting ?? (_ChangeDataTrasferSetting = new DelegateCommand<string>(ExecuteChangeDataTransferSetting));
            }
        }

        /// <summary>
        /// The parameter is a string key from the view; unknown keys, null included, fall to
        /// default and change nothing. Each case writes one main view model property, and the
        /// resulting PropertyChanged, where raised, comes back through MainVM_PropertyChanged to
        /// refresh this panel.
        /// </summary>
        private void ExecuteChangeDataTransferSetting(string SettingType)
        {
            switch (SettingType)
            {
                default:
                    break;

                case "DataTransferOFF":
                    {
                        this.mainVM.DataTransferActive = false;
                        break;
                    }

                case "DataTransferON":
                    {
                        this.mainVM.DataTransferActive = true;
                        break;
                    }

                case "DataTransferAlways":
                    {
                        this.mainVM.DataTransferMode = MainPageViewModel.DataTransferModeEnum.Always;
                        break;
                    }

                case "DataTransferRecording":
                    {
                        this.mainVM.DataTransferMode = MainPageViewModel.DataTransferModeEnum.Recording;
                        break;
                    }

                case "DataTransferManual":
                    {
                        this.mainVM.DataTransferMode = MainPageViewModel.DataTransferModeEnum.Manual;
                        break;
                    }

                // Flips rather than sets, so each execution toggles manual control between running
                // and stopped.
                case "ManualControl":
                    {
                        this.mainVM.DataTransferManualControl = !this.mainVM.DataTransferManualControl;
                        break;
                    }

                case "TargetPrinter":
                    {
                        this.mainVM.DataTransferTarget = MainPageViewModel.DataTransferTargetEnum.PRINTER;
                        break;
                    }

                case "TargetSsd":
                    {
                        this.mainVM.DataTransferTarget = MainPageViewModel.DataTransferTargetEnum.SSD;
                        break;
                    }

                case "ProtocolTcp":
                    {
                        this.mainVM.DataTransferProtocol = MainPageViewModel.DataTransferProtocolEnum.TCP;
                        break;
                    }

                case "ProtocolUdp":
                    {
                        this.mainVM.DataTransferProtocol = MainPageViewModel.DataTransferProtocolEnum.UDP;
                        break;
                    }

                // The DataTypeInstantaneous key chooses the Intermittent enum value.
                case "DataTypeInstantaneous":
                    {
                        this.mainVM.DataTransferTransferData = MainPageViewModel.DataTransferTransferDataEnum.Intermittent;
                        break;
                    }

                case "DataTypeContinuous":
                    {
                        this.mainVM.DataTransferTransferData = MainPageViewModel.DataTransferTransferDataEnum.Continuous;
                        break;
                    }

                case "TimeStampON":
                    {
                        this.mainVM.DataTransferTimeStamp = true;
                        break;
                    }

                case "TimeStampOFF":
                    {
                        this.mainVM.DataTransferTimeStamp = false;
                        break;
                    }
            }
        }
    }
}
