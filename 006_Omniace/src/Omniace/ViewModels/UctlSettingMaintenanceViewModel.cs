/*
 * Drives the maintenance tab of the settings screen. It switches the connected RA3100 into and out
 * of maintenance mode through ComRACentral commands, sends hardware test commands (buzzer, key
 * LEDs, brightness, disk diagnosis, full parameter reset), and mirrors device state into bindable
 * strings and brushes. Initialize must run first: it attaches handlers to MainPageViewModel, to
 * the RA3100 maintenance event and status objects and to the built-in printer's response object,
 * then seeds the display fields. Pivot changes on MainPageViewModel call SetMaintenanceMode, whose
 * loop retries command C01 on NAK. Device-side changes reach the display through three handlers
 * that act only while the maintenance pivot is visible and marshal their work onto Dispatcher; the
 * button handlers act only while MaintenanceEnable is true.
 */
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using static Omniace.Models.RA3100Status;
using static Omniace.Models.RAPrinter;
using CommandCode = Omniace.Models.ComRACentral.CommandCode;
using Omniace.UserControls;
using Prism.Windows.Mvvm;
using System;
using System.Threading.Tasks;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;

namespace Omniace.ViewModels
{
    /// <summary>
    /// Every property setter goes through Prism's SetProperty, which raises PropertyChanged only
    /// when the new value differs from the stored one, so repeated assignments of the same brush or
    /// string cause no view update.
    /// </summary>
    public class UctlSettingMaintenanceViewModel : ViewModelBase
    {
        /// <summary>
        /// Assigned by Initialize and read by every other method; all device state is reached
        /// through ViewModel.MainControl, so nothing here works before Initialize has run.
        /// </summary>
        public MainPageViewModel ViewModel { get; set; }
        /// <summary>
        /// Not assigned anywhere in this class, yet the three device handlers call RunAsync on it,
        /// so it has to be set from outside before the maintenance pivot is shown and device events
        /// arrive.
        /// </summary>
        public CoreDispatcher Dispatcher { get; set; }

        /// <summary>
        /// Compared as int against RA3100OSInfo.DataDiskHealth: 1 selects the grey display with a
        /// percentage, 2 the red display with a percentage, and any other value, including 0, shows
        /// dashes in both disk rows.
        /// </summary>
        private enum enDiskHealth
        {
            None = 0,
            Normal = 1,
            Poor = 2,
        }
        /// <summary>
        /// Identifies which panel key or jog direction is highlighted. None is also the default
        /// value of the KeyPushStatus field, which matters for the first SetKeyPushDisp call.
        /// </summary>
        private enum enKeyPushStatus
        {
            None = 0,
            Start = 1,
            Stop = 2,
            Trigger = 3,
            Print = 4,
            Jog = 5,
            JogRotationRight = 6,
            JogRotationLeft = 7,
        }

        /// <summary>
        /// ColorONKey marks the last pushed key and ColorError is the red used for fault rows;
        /// ColorOFFKey and ColorNoneError carry the same grey but are separate brush instances.
        /// </summary>
        private SolidColorBrush ColorONKey = new(Color.FromArgb(255, 250, 226, 30));
        private SolidColorBrush ColorOFFKey = new(Color.FromArgb(255, 214, 214, 214));
        private SolidColorBrush ColorError = new(Color.FromArgb(255, 255, 0, 0));
        private SolidColorBrush ColorNoneError = new(Color.FromArgb(255, 214, 214, 214));
        /// <summary>
        /// Both controls are created with this object and receive the same MainPageViewModel in
        /// Initialize; LCDButton_Click opens MainteLCD, and SetAllParamInit uses MessageDialog as
        /// its progress and result box.
        /// </summary>
        private UctlSettingMaintenanceLCD MainteLCD = new UctlSettingMaintenanceLCD();
        private UctlMessageDialogBox MessageDialog = new UctlMessageDialogBox();

        /// <summary>
        /// Upper 16 bits of MaintenanceStatus.SSDDiagnosisResult as last seen. The
        /// SSDDiagnosisResult handler refreshes the disk rows only when the new upper half differs
        /// from this value, so a report that repeats the same upper half is ignored.
        /// </summary>
        private uint SSDDiagnosisResultCount;
        /// <summary>
        /// Device brightness captured when maintenance mode is requested; on leaving maintenance it
        /// is sent back through SetBrightness if the device value differs by then, for example
        /// after the 10 or 100 buttons were used.
        /// </summary>
        private int Brightness;
        /// <summary>
        /// Backs the change check in SetKeyPushDisp; starts as None through the enum default.
        /// </summary>
        private enKeyPushStatus KeyPushStatus;
        /// <summary>
        /// Previous JogRotation reading, used to decide the direction of the next rotation event;
        /// updated on every JogRotation event, even while the panel keys are locked.
        /// </summary>
        private int JogRotationLog;

        private bool _MaintenanceEnable;
        /// <summary>
        /// Gate for every button and toggle handler near the end of the class. It becomes true when
        /// maintenance is entered with the device already in Maintenance status or when
        /// DiagnosisStatus is 1, and false whenever InitializeMaintenanceParam or the
        /// DiagnosisStatus handler sees any other DiagnosisStatus.
        /// </summary>
        public bool MaintenanceEnable
        {
            get => _MaintenanceEnable;
            set
            {
                SetProperty(ref _MaintenanceEnable, value);
            }
        }

        private bool _Buzzer;
        /// <summary>
        /// Bound state of the buzzer toggle. Buzzer_Toggled sends the inverse of the value held
        /// here when it runs, and InitializeMaintenanceParam resets it to false without sending any
        /// command.
        /// </summary>
        public bool Buzzer
        {
            get => _Buzzer;
            set
            {
                SetProperty(ref _Buzzer, value);
            }
        }

        private bool _FANStop;
        public bool FANStop
        {
            get => _FANStop;
            set
            {
                SetProperty(ref _FANStop, value);
            }
        }

        private string _StrDataDiskWearout;
        /// <summary>
        /// Shows 100 minus RA3100OSInfo.DataDiskWearout, raised to 0 if negative and followed by %,
        /// or dashes when the health value is neither 1 nor 2 or a diagnosis has just been started.
        /// </summary>
        public string StrDataDiskWearout
        {
            get => _StrDataDiskWearout;
            set
            {
                SetProperty(ref _StrDataDiskWearout, value);
            }
        }

        private SolidColorBrush _ColorDataDiskWearout = new(Color.FromArgb(255, 214, 214, 214));
        /// <summary>
        /// Starts as a grey brush with the same colour as ColorNoneError, so the binding has a
        /// value before Initialize; switches to ColorError while the disk health is 2.
        /// </summary>
        public SolidColorBrush ColorDataDiskWearout
        {
            get => _ColorDataDiskWearout;
            set
            {
                SetProperty(ref _ColorDataDiskWearout, value);
            }
        }

        private string _StrDataDiskHealth;
        /// <summary>
        /// Resource text "Normally" for health 1, "Error" for health 2, dashes for any other value.
        /// </summary>
        public string StrDataDiskHealth
        {
            get => _StrDataDiskHealth;
            set
            {
                SetProperty(ref _StrDataDiskHealth, value);
            }
        }

        private SolidColorBrush _ColorDataDiskHealth = new(Color.FromArgb(255, 214, 214, 214));
        public SolidColorBrush ColorDataDiskHealth
        {
            get => _ColorDataDiskHealth;
            set
            {
                SetProperty(ref _ColorDataDiskHealth, value);
            }
        }

        private string _StrDataDiskWriteResult;
        /// <summary>
        /// Set to a result only from an SSDDiagnosisResult whose lower 16 bits are 2 ("Normally")
        /// or 3 ("Error"); InitializeMaintenanceParam and SSDButton_Click reset it to dashes.
        /// </summary>
        public string StrDataDiskWriteResult
        {
            get => _StrDataDiskWriteResult;
            set
            {
                SetProperty(ref _StrDataDiskWriteResult, value);
            }
        }

        private SolidColorBrush _ColorDataDiskWriteResult = new(Color.FromArgb(255, 214, 214, 214));
        public SolidColorBrush ColorDataDiskWriteResult
        {
            get => _ColorDataDiskWriteResult;
            set
            {
                SetProperty(ref _ColorDataDiskWriteResult, value);
            }
        }

        private string _StrFANStop;
        /// <summary>
        /// Resource text "InAction" when MaintenanceEvent.FANStop is 0, "Stopping" together with
        /// ColorError for any other value.
        /// </summary>
        public string StrFANStop
        {
            get => _StrFANStop;
            set
            {
                SetProperty(ref _StrFANStop, value);
            }
        }

        private SolidColorBrush _ColorFANStop = new(Color.FromArgb(255, 214, 214, 214));
        public SolidColorBrush ColorFANStop
        {
            get => _ColorFANStop;
            set
            {
                SetProperty(ref _ColorFANStop, value);
            }
        }

        private SolidColorBrush _ColorStartKey;
        /// <summary>
        /// The seven key brushes start null and first get ColorOFFKey in Initialize; after that
        /// only SetKeyPushDisp changes them, so at most one of them holds ColorONKey at a time.
        /// </summary>
        public SolidColorBrush ColorStartKey
        {
            get => _ColorStartKey;
            set
            {
                SetProperty(ref _ColorStartKey, value);
            }
        }

        private SolidColorBrush _ColorStopKey;
        public SolidColorBrush ColorStopKey
        {
            get => _ColorStopKey;
            set
            {
                SetProperty(ref _ColorStopKey, value);
            }
        }

        private SolidColorBrush _ColorTriggerKey;
        public SolidColorBrush ColorTriggerKey
        {
            get => _ColorTriggerKey;
            set
            {
                SetProperty(ref _ColorTriggerKey, value);
            }
        }

        private SolidColorBrush _ColorPrintKey;
        public SolidColorBrush ColorPrintKey
        {
            get => _ColorPrintKey;
            set
            {
                SetProperty(ref _ColorPrintKey, value);
            }
        }

        private SolidColorBrush _ColorJogKey;
        public SolidColorBrush ColorJogKey
        {
            get => _ColorJogKey;
            set
            {
                SetProperty(ref _ColorJogKey, value);
            }
        }

        private SolidColorBrush _ColorJogRotationRight;
        public SolidColorBrush ColorJogRotationRight
        {
            get => _ColorJogRotationRight;
            set
            {
                SetProperty(ref _ColorJogRotationRight, value);
            }
        }

        private SolidColorBrush _ColorJogRotationLeft;
        public SolidColorBrush ColorJogRotationLeft
        {
            get => _ColorJogRotationLeft;
            set
            {
                SetProperty(ref _ColorJogRotationLeft, value);
            }
        }

        private bool _StartLED;
        /// <summary>
        /// The five LED flags mirror toggles in the view; each toggle handler sends the inverse of
        /// its stored flag, and InitializeMaintenanceParam clears all of them without sending LED
        /// commands.
        /// </summary>
        public bool StartLED
        {
            get => _StartLED;
            set
            {
                SetProperty(ref _StartLED, value);
            }
        }

        private bool _PrintLED;
        public bool PrintLED
        {
            get => _PrintLED;
            set
            {
                SetProperty(ref _PrintLED, value);
            }
        }

        private bool _TriggerLED;
        public bool TriggerLED
        {
            get => _TriggerLED;
            set
            {
                SetProperty(ref _TriggerLED, value);
            }
        }

        private bool _Jog1LED;
        /// <summary>
        /// Jog1LED and Jog2LED are kept exclusive by their toggle handlers: switching one on clears
        /// the other flag and sends an off command for the other LED first.
        /// </summary>
        public bool Jog1LED
        {
            get => _Jog1LED;
            set
            {
                SetProperty(ref _Jog1LED, value);
            }
        }

        private bool _Jog2LED;
        public bool Jog2LED
        {
            get => _Jog2LED;
            set
            {
                SetProperty(ref _Jog2LED, value);
            }
        }

        private string _StrPrinterErrSystem;
        /// <summary>
        /// While ResPrinter.SystemError is true this row shows "Error" in red and the four other
        /// printer rows show dashes; with no printer device every printer row shows dashes.
        /// </summary>
        public string StrPrinterErrSystem
        {
            get => _StrPrinterErrSystem;
            set
            {
                SetProperty(ref _StrPrinterErrSystem, value);
            }
        }

        private SolidColorBrush _ColorPrinterErrSystem = new(Color.FromArgb(255, 214, 214, 214));
        public SolidColorBrush ColorPrinterErrSystem
        {
            get => _ColorPrinterErrSystem;
            set
            {
                SetProperty(ref _ColorPrinterErrSystem, value);
            }
        }

        private string _StrPrinterErrMotor;
        /// <summary>
        /// Driven by ResPrinter.MotorDriverErr, but only while SystemError is false: true shows
        /// "Error" in red, false shows "Normally".
        /// </summary>
        public string StrPrinterErrMotor
        {
            get => _StrPrinterErrMotor;
            set
            {
                SetProperty(ref _StrPrinterErrMotor, value);
            }
        }

        private SolidColorBrush _ColorPrinterErrMotor = new(Color.FromArgb(255, 214, 214, 214));
        public SolidColorBrush ColorPrinterErrMotor
        {
            get => _ColorPrinterErrMotor;
            set
            {
                SetProperty(ref _ColorPrinterErrMotor, value);
            }
        }

        private string _StrPrinterErrHeadTemp;
        /// <summary>
        /// Driven by ResPrinter.HeadTempError under the same SystemError rule as the motor row.
        /// </summary>
        public string StrPrinterErrHeadTemp
        {
            get => _StrPrinterErrHeadTemp;
            set
            {
                SetProperty(ref _StrPrinterErrHeadTemp, value);
            }
        }

        private SolidColorBrush _ColorPrinterErrHeadTemp = new(Color.FromArgb(255, 214, 214, 214));
        public SolidColorBrush ColorPrinterErrHeadTemp
        {
            get => _ColorPrinterErrHeadTemp;
            set
            {
                SetProperty(ref _ColorPrinterErrHeadTemp, value);
            }
        }

        private string _StrPrinterErrCover;
        /// <summary>
        /// Driven by ResPrinter.HeadLockStatus: true shows "Open" in red, false shows "Close".
        /// </summary>
        public string StrPrinterErrCover
        {
            get => _StrPrinterErrCover;
            set
            {
                SetProperty(ref _StrPrinterErrCover, value);
            }
        }

        private SolidColorBrush _ColorPrinterErrCover = new(Color.FromArgb(255, 214, 214, 214));
        public SolidColorBrush ColorPrinterErrCover
        {
            get => _ColorPrinterErrCover;
            set
            {
                SetProperty(ref _ColorPrinterErrCover, value);
            }
        }

        private string _StrPrinterErrPaperless;
        /// <summary>
        /// Driven by ResPrinter.ChartStatus: true shows "NotAvailablePaper" in red, false shows
        /// "AvailablePaper".
        /// </summary>
        public string StrPrinterErrPaperless
        {
            get => _StrPrinterErrPaperless;
            set
            {
                SetProperty(ref _StrPrinterErrPaperless, value);
            }
        }
        private SolidColorBrush _ColorPrinterErrPaperless = new(Color.FromArgb(255, 214, 214, 214));
        public SolidColorBrush ColorPrinterErrPaperless
        {
            get => _ColorPrinterErrPaperless;
            set
            {
                SetProperty(ref _ColorPrinterErrPaperless, value);
            }
        }

        /// <summary>
        /// Has to run once before the view uses this object; each call adds another subscription to
        /// all four PropertyChanged events, since nothing in this class removes them.
        /// </summary>
        public void Initialize(MainPageViewModel viewModel)
        {
            this.ViewModel = viewModel;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            ViewModel.MainControl.RA3100.RA3100Event.MaintenanceEvent.PropertyChanged += ViewModel_RA3100Event_MaintenanceEvent_PropertyChanged;
            ViewModel.MainControl.RA3100.RA3100Status.MaintenanceStatus.PropertyChanged += ViewModel_RA3100Status_MaintenanceStatus_PropertyChanged;
            ViewModel.MainControl.BuiltInPrinter.ResPrinter.PropertyChanged += ViewModel_BuiltInPrinter_ResPrinter_PropertyChanged;
            // Both child controls get the MainPageViewModel before InitializeMaintenanceParam
            // reads device state through it.
            MainteLCD.Initialize(this.ViewModel);
            MessageDialog.Initialize(ViewModel);
            // InitializeMaintenanceParam calls SetKeyPushDisp(None), but KeyPushStatus is already
            // None by default, so that call paints nothing; the explicit key brush assignments
            // below give the seven key brushes their first value.
            this.InitializeMaintenanceParam();
            // The fan row and the five printer rows are set here after InitializeMaintenanceParam
            // has just filled them from device state, so on first display they show blank and
            // dashes until a FANStop or ResPrinter change arrives or maintenance mode is entered
            // again.
            StrFANStop = "";
            ColorFANStop = ColorNoneError;
            KeyPushStatus = enKeyPushStatus.None;
            ColorStartKey = ColorOFFKey;
            ColorStopKey = ColorOFFKey;
            ColorTriggerKey = ColorOFFKey;
            ColorPrintKey = ColorOFFKey;
            ColorJogKey = ColorOFFKey;
            ColorJogRotationRight = ColorOFFKey;
            ColorJogRotationLeft = ColorOFFKey;
            StrPrinterErrSystem = "---";
            StrPrinterErrMotor = "---";
            StrPrinterErrHeadTemp = "---";
            StrPrinterErrCover = "---";
            StrPrinterErrPaperless = "---";
            ColorPrinterErrSystem = ColorNoneError;
            ColorPrinterErrMotor= ColorNoneError;
            ColorPrinterErrHeadTemp= ColorNoneError;
            ColorPrinterErrCover = ColorNoneError;
            ColorPrinterErrPaperless = ColorNoneError;
        }

        /// <summary>
        /// Forwards to MainPageViewModel; StopTestPrint is also called by SetMaintenanceMode when
        /// maintenance mode is left.
        /// </summary>
        public void StartTestPrint()
        {
            ViewModel.StartTestPrint();
        }

        public void StopTestPrint()
        {
            ViewModel.StopTestPrint();
        }

        /// <summary>
        /// Re-reads device state into the display fields and resets the local toggles. It runs from
        /// Initialize and after each step of SetMaintenanceMode, so it also renews the baselines
        /// (SSD count, jog reading) that the event handlers compare against.
        /// </summary>
        private void InitializeMaintenanceParam()
        {
            // DiagnosisStatus 1 is the only value that enables the maintenance controls here.
            if (ViewModel.MainControl.RA3100.RA3100Status.MaintenanceStatus.DiagnosisStatus == 1)
            {
                this.MaintenanceEnable = true;
            }
            else
            {
                this.MaintenanceEnable = false;
            }

            // Keeps the upper 16 bits as the baseline; for example a result of 0x00040002 stores
            // 4, and later reports are acted on only once their upper half is no longer 4.
            SSDDiagnosisResultCount = (ViewModel.MainControl.RA3100.RA3100Status.MaintenanceStatus.SSDDiagnosisResult & 0xFFFF0000) >> 16;
            
            // Clears the key highlight, unless KeyPushStatus is already None, in which case
            // nothing is repainted.
            this.SetKeyPushDisp(enKeyPushStatus.None);


            // Baseline so the first JogRotation event after this compares against the current
            // device reading rather than an older one.
            JogRotationLog = ViewModel.MainControl.RA3100.RA3100Event.MaintenanceEvent.JogRotation;

            // FANStop 0 shows the running text in grey; any nonzero value shows the stopping text
            // in red, the same rule the FANStop event case applies.
            if (ViewModel.MainControl.RA3100.RA3100Event.MaintenanceEvent.FANStop == 0)
            {
                StrFANStop = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("InAction");
                ColorFANStop = ColorNoneError;
            }
            else
            {
                StrFANStop = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Stopping");
                ColorFANStop = ColorError;
            }


            // Only the view-side flags are reset; no LED or buzzer command is sent, so the device
            // outputs themselves are not changed by this.
            StartLED = false;
            PrintLED = false;
            TriggerLED = false;
            Jog1LED = false;
            Jog2LED = false;
            Buzzer = false;
            // Disk rows start as dashes; they are filled when maintenance is entered with the
            // device already in Maintenance status, or later by the DiagnosisStatus and
            // SSDDiagnosisResult handlers.
            StrDataDiskWearout = "---";
            StrDataDiskHealth = "---";
            StrDataDiskWriteResult = "---";
            ColorDataDiskWearout = ColorNoneError;
            ColorDataDiskHealth = ColorNoneError;
            ColorDataDiskWriteResult = ColorNoneError;

            // With no printer device all five printer rows show dashes in grey.
            if (ViewModel.MainControl.BuiltInPrinter.Status == PrinterFuncStatus.NoneDevice)
            {
                StrPrinterErrSystem = "---";
                StrPrinterErrMotor = "---";
                StrPrinterErrHeadTemp = "---";
                StrPrinterErrCover = "---";
                StrPrinterErrPaperless = "---";
                ColorPrinterErrSystem = ColorNoneError;
                ColorPrinterErrMotor = ColorNoneError;
                ColorPrinterErrHeadTemp = ColorNoneError;
                ColorPrinterErrCover = ColorNoneError;
                ColorPrinterErrPaperless = ColorNoneError;
            }
            else
            {
                // A system error masks the other four conditions: they show dashes instead of
                // their own flags.
                if (ViewModel.MainControl.BuiltInPrinter.ResPrinter.SystemError == true)
                {
                    StrPrinterErrSystem = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Error");
                    ColorPrinterErrSystem = ColorError;
                    StrPrinterErrMotor = "---";
                    StrPrinterErrHeadTemp = "---";
                    StrPrinterErrCover = "---";
                    StrPrinterErrPaperless = "---";
                    ColorPrinterErrMotor = ColorNoneError;
                    ColorPrinterErrHeadTemp = ColorNoneError;
                    ColorPrinterErrCover = ColorNoneError;
                    ColorPrinterErrPaperless = ColorNoneError;
                }
                else
                {
                    // Each remaining flag is read on its own; a true flag selects the red error
                    // brush for its row.
                    StrPrinterErrSystem = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Normally");
                    ColorPrinterErrSystem = ColorNoneError;
                    if (ViewModel.MainControl.BuiltInPrinter.ResPrinter.MotorDriverErr == true)
                    {
                        StrPrinterErrMotor = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Error");
                        ColorPrinterErrMotor = ColorError;
                    }
                    else
                    {
                        StrPrinterErrMotor = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Normally");
                        ColorPrinterErrMotor = ColorNoneError;
                    }
                    if (ViewModel.MainControl.BuiltInPrinter.ResPrinter.HeadTempError == true)
                    {
                        StrPrinterErrHeadTemp = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Error");
                        ColorPrinterErrHeadTemp = ColorError;
                    }
                    else
                    {
                        StrPrinterErrHeadTemp = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Normally");
                        ColorPrinterErrHeadTemp = ColorNoneError;
                    }
                    if (ViewModel.MainControl.BuiltInPrinter.ResPrinter.HeadLockStatus == true)
                    {
                        StrPrinterErrCover = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Open");
                        ColorPrinterErrCover = ColorError;
                    }
                    else
                    {
                        StrPrinterErrCover = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Close");
                        ColorPrinterErrCover = ColorNoneError;
                    }
                    if (ViewModel.MainControl.BuiltInPrinter.ResPrinter.ChartStatus == true)
                    {
                        StrPrinterErrPaperless = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("NotAvailablePaper");
                        ColorPrinterErrPaperless = ColorError;
                    }
                    else
                    {
                        StrPrinterErrPaperless = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("AvailablePaper");
                        ColorPrinterErrPaperless = ColorNoneError;
                    }
                }
            }
        }

        /// <summary>
        /// async void, so callers continue without waiting. Makes at most 11 passes (i from 0 to
        /// 10), pausing one second after each NAK. Entering: if the device already reports
        /// Maintenance it saves brightness, refreshes fields, forces MaintenanceEnable on, fills
        /// the disk rows and stops; if Monitoring it sends C01 with 1 and stops on any non-NAK
        /// reply, leaving MaintenanceEnable to the DiagnosisStatus handler; any other status ends
        /// the loop. Leaving acts only while the status is Maintenance.
        /// </summary>
        async private void SetMaintenanceMode(bool inEnable)
        {
            // Nothing is sent in either direction while SaiseiBtnChecked is true.
            if (ViewModel.SaiseiBtnChecked == false)
            {
                for (int i = 0; i <= 10; i++)
                {
                    CmdResult CmdResult;
                    if (inEnable == true)
                    {
                        if (ViewModel.MainControl.RA3100.RA3100Status.RecordStatus == Omniace.Models.RA3100Status.Status.Maintenance)
                        {
                            // Brightness is captured before any brightness test in maintenance so
                            // it can be restored on exit.
                            Brightness = ViewModel.MainControl.RA3100.RA3100OSInfo.Brightness;
                            this.InitializeMaintenanceParam();
                            // Set after InitializeMaintenanceParam, so the controls are enabled
                            // here even if DiagnosisStatus is not 1.
                            this.MaintenanceEnable = true;

                            // Data DISK
                            int wearout = 100 - (int)(ViewModel.MainControl.RA3100.RA3100OSInfo.DataDiskWearout);
                            // Example: DataDiskWearout 7 gives 93%, while 130 gives -30, which is
                            // raised to 0%.
                            if (wearout < 0)
                            {
                                wearout = 0;
                            }
                            // Health 1 and 2 both show the percentage, 1 in grey and 2 in red; any
                            // other value shows dashes in both rows.
                            if (ViewModel.MainControl.RA3100.RA3100OSInfo.DataDiskHealth == (int)enDiskHealth.Normal)
                            {
                                this.StrDataDiskHealth = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Normally");
                                this.StrDataDiskWearout = wearout.ToString() + "%";
                                this.ColorDataDiskWearout = this.ColorNoneError;
                                this.ColorDataDiskHealth = this.ColorNoneError;
                            }
                            else if (ViewModel.MainControl.RA3100.RA3100OSInfo.DataDiskHealth == (int)enDiskHealth.Poor)
                            {
                                this.StrDataDiskHealth = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Error");
                                this.StrDataDiskWearout = wearout.ToString() + "%";
                                this.ColorDataDiskWearout = this.ColorError;
                                this.ColorDataDiskHealth = this.ColorError;
                            }
                            else
                            {
                                this.StrDataDiskHealth = "---";
                                this.StrDataDiskWearout = "---";
                                this.ColorDataDiskWearout = this.ColorNoneError;
                                this.ColorDataDiskHealth = this.ColorNoneError;
                            }

                            // Leaves before the shared reply check, so CmdResult, which is not
                            // assigned on this path, is never read.
                            break;
                        }
                        else if (ViewModel.MainControl.RA3100.RA3100Status.RecordStatus == Omniace.Models.RA3100Status.Status.Monitoring)
                        {
                            // The reply decides whether another pass runs; a non-NAK reply ends
                            // the loop even though the status may not have turned to Maintenance
                            // yet.
                            CmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.C01, 1.ToString());
                            this.Brightness = ViewModel.MainControl.RA3100.RA3100OSInfo.Brightness;
                        }
                        else
                        {
                            // Any status other than Maintenance or Monitoring ends the attempt at
                            // once with no command sent.
                            break;
                        }
                    }
                    else
                    {
                        if (ViewModel.MainControl.RA3100.RA3100Status.RecordStatus == Omniace.Models.RA3100Status.Status.Maintenance)
                        {
                            // Sends C01 with 0; then the saved brightness is sent back only if the
                            // device value differs, and any running test print is stopped.
                            CmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.C01, 0.ToString());
                            if (this.Brightness != ViewModel.MainControl.RA3100.RA3100OSInfo.Brightness)
                            {
                                this.SetBrightness(this.Brightness);
                            }
                            ViewModel.StopTestPrint();
                        }
                        else
                        {
                            // When the device is not in Maintenance status no command is sent for
                            // leaving.
                            break;
                        }
                    }
                    // Fields are refreshed after every command, whatever the reply, so the display
                    // follows the state the device reports at that moment.
                    this.InitializeMaintenanceParam();
                    // Only a NAK reply leads to another pass; every path that reaches here has
                    // assigned CmdResult.
                    if (CmdResult.Ret != CmdResult.Result.NAK)
                    {
                        break;
                    }
                    // One-second pause after each NAK, so eleven NAKs in a row end the loop after
                    // roughly eleven seconds plus command time.
                    await Task.Delay(1000);
                }
            }
        }

        /// <summary>
        /// Sends E08 with "1,1" to enable or "0,0" to disable; the reply is not checked and Buzzer
        /// is not changed here.
        /// </summary>
        async private void SetBuzzer(bool inEnable)
        {
            if (inEnable == true)
            {
                await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.E08, "1,1");
            }
            else
            {
                await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.E08, "0,0");
            }
        }

        /// <summary>
        /// Sends O04 as brightness, a comma, then the current TurnOffDisplay value read from
        /// RA3100OSInfo; for example brightness 10 with TurnOffDisplay 5 sends "10,5".
        /// </summary>
        async private void SetBrightness(int inBrightness)
        {
            var cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.O04, inBrightness.ToString() + "," + ViewModel.MainControl.RA3100.RA3100OSInfo.TurnOffDisplay.ToString());
        }

        /// <summary>
        /// Sends C02 with an empty argument; results come back through
        /// MaintenanceStatus.SSDDiagnosisResult and are shown by its handler.
        /// </summary>
        async private void SetSSDDiagnosis()
        {
            var cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.C02, "");
        }

        /// <summary>
        /// E05 takes five comma-separated fields and the Start LED is the first, so enabling sends
        /// "1,,,," with the other four fields empty.
        /// </summary>
        async private void SetStartKeyLED(bool inEnable)
        {
            int led;
            if (inEnable == true)
            {
                led = 1;
            }
            else
            {
                led = 0;
            }
            var cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.E05, led.ToString() + ",,,,");
        }

        /// <summary>
        /// Trigger LED is the second E05 field: enabling sends ",1,,,".
        /// </summary>
        async private void SetTriggerKeyLED(bool inEnable)
        {
            int led;

                if (inEnable == true)
                {
                    led = 1;
                }
                else
                {
                    led = 0;
                }
                var cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.E05, "," + led.ToString() + ",,,");
        }

        /// <summary>
        /// Print LED is the fifth E05 field: enabling sends ",,,,1".
        /// </summary>
        async private void SetPrintKeyLED(bool inEnable)
        {
            int led;
            if (inEnable == true)
            {
                led = 1;
            }
            else
            {
                led = 0;
            }
            var cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.E05, ",,,," + led.ToString());
        }

        /// <summary>
        /// Jog1 LED is the third E05 field: enabling sends ",,1,,".
        /// </summary>
        async private void SetJog1KeyLED(bool inEnable)
        {
            int led;
            if (inEnable == true)
            {
                led = 1;
            }
            else
            {
                led = 0;
            }
            var cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.E05, ",," + led.ToString() + ",,");
        }

        /// <summary>
        /// Jog2 LED is the fourth E05 field: enabling sends ",,,1,".
        /// </summary>
        async private void SetJog2KeyLED(bool inEnable)
        {
            int led;
            if (inEnable == true)
            {
                led = 1;
            }
            else
            {
                led = 0;
            }
            var cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.E05, ",,," + led.ToString() + ",");
        }

        /// <summary>
        /// Highlights one key, or none for None, by setting all seven brushes to ColorOFFKey and
        /// then the matching one to ColorONKey. The whole update is skipped when the requested
        /// state equals KeyPushStatus, so pressing Start twice leaves the Start highlight
        /// untouched.
        /// </summary>
        private void SetKeyPushDisp(enKeyPushStatus inKeyPushStatus)
        {
            if (KeyPushStatus != inKeyPushStatus)
            {
                KeyPushStatus = inKeyPushStatus;

                ColorStartKey = ColorOFFKey;
                ColorStopKey = ColorOFFKey;
                ColorTriggerKey = ColorOFFKey;
                ColorPrintKey = ColorOFFKey;
                ColorJogKey = ColorOFFKey;
                ColorJogRotationRight = ColorOFFKey;
                ColorJogRotationLeft = ColorOFFKey;

                switch (inKeyPushStatus)
                {
                    case enKeyPushStatus.Start:
                        ColorStartKey = ColorONKey;
                        break;
                    case enKeyPushStatus.Stop:
                        ColorStopKey = ColorONKey;
                        break;
                    case enKeyPushStatus.Trigger:
                        ColorTriggerKey = ColorONKey;
                        break;
                    case enKeyPushStatus.Print:
                        ColorPrintKey = ColorONKey;
                        break;
                    case enKeyPushStatus.Jog:
                        ColorJogKey = ColorONKey;
                        break;
                    case enKeyPushStatus.JogRotationRight:
                        ColorJogRotationRight = ColorONKey;
                        break;
                    case enKeyPushStatus.JogRotationLeft:
                        ColorJogRotationLeft = ColorONKey;
                        break;
                    // None and any other unlisted value leave every key grey.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Runs the full reset in a fixed order: show a progress dialog, send E09, await ParamInit
        /// on ParameterFolder, await ShutDownProc, then send E04 with "1" and 300000 as the third
        /// argument. The later steps run even when E09 is NAKed.
        /// </summary>
        async private void SetAllParamInit()
        {
            this.MessageDialog.OpenDialog(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Initialization"), Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("InitializingPleaseWait"), false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);
            var cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.E09, "");
            // Remembered so the completion text at the end does not overwrite the failure text.
            bool resetFailed = cmdResult.Ret == CmdResult.Result.NAK;
            if (resetFailed)
            {
                this.MessageDialog.SetDialogText(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Failed"));
            }

            // Each step is awaited, so ShutDownProc starts only after ParamInit has finished.
            await ViewModel.ParamInit(ViewModel.ParameterFolder);

            await ViewModel.ShutDownProc();

            cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.E04, "1", 300000);
            // Only a non-NAK reply to E04 makes the dialog closable and switches it to OK mode; on
            // NAK the dialog keeps its progress-ring mode with closing not enabled.
            if (cmdResult.Ret != CmdResult.Result.NAK)
            {
                if (!resetFailed) this.MessageDialog.SetDialogText(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("CompletedPleaseReboot"));
                this.MessageDialog.SetDialogCloseEnable(true);
                this.MessageDialog.SetDialogMode(UctlMessageDialogBox.enRMessageDialogMode.OK);
            }
        }

        /// <summary>
        /// Only SettingOthersPivotSelectedIndex is handled: selecting the maintenance pivot calls
        /// SetMaintenanceMode(true), any other index calls SetMaintenanceMode(false); neither call
        /// is awaited.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SettingOthersPivotSelectedIndex":
                    if (ViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_Maintenance)
                    {
                        this.SetMaintenanceMode(true);
                    }
                    if (ViewModel.SettingOthersPivotSelectedIndex != Constant.SettingOthersPivotIndex_Maintenance)
                    {
                        this.SetMaintenanceMode(false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Acts only while the settings-others view is visible and the maintenance pivot is
        /// selected; events at other times are dropped, and the baselines they would have moved are
        /// renewed by InitializeMaintenanceParam on entering maintenance. The switch runs through
        /// Dispatcher.RunAsync, so the bound properties change on the dispatcher's thread.
        /// </summary>
        async private void ViewModel_RA3100Event_MaintenanceEvent_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (ViewModel.VisibilitySettingOthers == Visibility.Visible)
            {
                if (ViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_Maintenance)
                {
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        switch (e.PropertyName)
                        {
                            case "StartKeyStatus":
                                // Key events count only while PanelKeyLockStatus is 0 and only for
                                // a nonzero key status; a release (0) leaves the highlight on that
                                // key until another key is pressed.
                                if (ViewModel.MainControl.RA3100.RA3100Event.MaintenanceEvent.PanelKeyLockStatus == 0)
                                {
                                    if (ViewModel.MainControl.RA3100.RA3100Event.MaintenanceEvent.StartKeyStatus != 0)
                                    {
                                        this.SetKeyPushDisp(enKeyPushStatus.Start);
                                    }
                                }
                                break;
                            case "StopKeyStatus":
                                if (ViewModel.MainControl.RA3100.RA3100Event.MaintenanceEvent.PanelKeyLockStatus == 0)
                                {
                                    if (ViewModel.MainControl.RA3100.RA3100Event.MaintenanceEvent.StopKeyStatus != 0)
                                    {
                                        this.SetKeyPushDisp(enKeyPushStatus.Stop);
                                    }
                                }
                                break;
                            case "TriggerKeyStatus":
                                if (ViewModel.MainControl.RA3100.RA3100Event.MaintenanceEvent.PanelKeyLockStatus == 0)
                                {
                                    if (ViewModel.MainControl.RA3100.RA3100Event.MaintenanceEvent.TriggerKeyStatus != 0)
                                    {
                                        this.SetKeyPushDisp(enKeyPushStatus.Trigger);
                                    }
                                }
                                break;
                            case "PrintKeyStatus":
                                if (ViewModel.MainControl.RA3100.RA3100Event.MaintenanceEvent.PanelKeyLockStatus == 0)
                                {
                                    if (ViewModel.MainControl.RA3100.RA3100Event.MaintenanceEvent.PrintKeyStatus != 0)
                                    {
                                        this.SetKeyPushDisp(enKeyPushStatus.Print);
                                    }
                                }
                                break;
                            case "JogKeyStatus":
                                if (ViewModel.MainControl.RA3100.RA3100Event.MaintenanceEvent.PanelKeyLockStatus == 0)
                                {
                                    if (ViewModel.MainControl.RA3100.RA3100Event.MaintenanceEvent.JogKeyStatus != 0)
                                    {
                                        this.SetKeyPushDisp(enKeyPushStatus.Jog);
                                    }
                                }
                                break;
                            case "JogRotation":
                                if (ViewModel.MainControl.RA3100.RA3100Event.MaintenanceEvent.PanelKeyLockStatus == 0)
                                {
                                    // Direction is relative to the previous reading: with
                                    // JogRotationLog 5, a new value of 7 or 5 highlights right and
                                    // 3 highlights left.
                                    if (ViewModel.MainControl.RA3100.RA3100Event.MaintenanceEvent.JogRotation >= this.JogRotationLog)
                                    {
                                        this.SetKeyPushDisp(enKeyPushStatus.JogRotationRight);
                                    }
                                    else
                                    {
                                        this.SetKeyPushDisp(enKeyPushStatus.JogRotationLeft);
                                    }
                                }
                                // Updated outside the lock check, so the next comparison is always
                                // against the latest reading, including rotation made while the
                                // keys were locked.
                                this.JogRotationLog = ViewModel.MainControl.RA3100.RA3100Event.MaintenanceEvent.JogRotation;
                                break;
                            case "FANStop":
                                if (ViewModel.MainControl.RA3100.RA3100Event.MaintenanceEvent.FANStop == 0)
                                {
                                    StrFANStop = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("InAction");
                                    ColorFANStop = ColorNoneError;
                                }
                                else
                                {
                                    StrFANStop = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Stopping");
                                    ColorFANStop = ColorError;
                                }
                                break;
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Same visibility and pivot gate and the same Dispatcher marshalling as the maintenance
        /// event handler.
        /// </summary>
        async private void ViewModel_RA3100Status_MaintenanceStatus_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (ViewModel.VisibilitySettingOthers == Visibility.Visible)
            {
                if (ViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_Maintenance)
                {
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        switch (e.PropertyName)
                        {
                            case "DiagnosisStatus":
                                // DiagnosisStatus 1 enables the controls and fills the disk rows
                                // from RA3100OSInfo with the same rules as SetMaintenanceMode; any
                                // other value disables the controls but leaves the rows as they
                                // are.
                                if (ViewModel.MainControl.RA3100.RA3100Status.MaintenanceStatus.DiagnosisStatus == 1)
                                {
                                    this.MaintenanceEnable = true;
                                    // Data DISK
                                    int wearout = 100 - (int)(ViewModel.MainControl.RA3100.RA3100OSInfo.DataDiskWearout);
                                    if (wearout < 0)
                                    {
                                        wearout = 0;
                                    }
                                    if (ViewModel.MainControl.RA3100.RA3100OSInfo.DataDiskHealth == (int)enDiskHealth.Normal)
                                    {
                                        this.StrDataDiskHealth = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Normally");
                                        this.StrDataDiskWearout = wearout.ToString() + "%";
                                        this.ColorDataDiskWearout = this.ColorNoneError;
                                        this.ColorDataDiskHealth = this.ColorNoneError;
                                    }
                                    else if (ViewModel.MainControl.RA3100.RA3100OSInfo.DataDiskHealth == (int)enDiskHealth.Poor)
                                    {
                                        this.StrDataDiskHealth = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Error");
                                        this.StrDataDiskWearout = wearout.ToString() + "%";
                                        this.ColorDataDiskWearout = this.ColorError;
                                        this.ColorDataDiskHealth = this.ColorError;
                                    }
                                    else
                                    {
                                        this.StrDataDiskHealth = "---";
                                        this.StrDataDiskWearout = "---";
                                        this.ColorDataDiskWearout = this.ColorNoneError;
                                        this.ColorDataDiskHealth = this.ColorNoneError;
                                    }
                                }
                                else
                                {
                                    this.MaintenanceEnable = false;
                                }
                                break;
                            case "SSDDiagnosisResult":
                                // Acts only when the upper 16 bits differ from
                                // SSDDiagnosisResultCount, and stores the new upper half before
                                // looking at the lower half.
                                if (SSDDiagnosisResultCount != (ViewModel.MainControl.RA3100.RA3100Status.MaintenanceStatus.SSDDiagnosisResult & 0xFFFF0000) >> 16)
                                {
                                    SSDDiagnosisResultCount = (ViewModel.MainControl.RA3100.RA3100Status.MaintenanceStatus.SSDDiagnosisResult & 0xFFFF0000) >> 16;
                                    // A lower half of 2 or 3 refreshes the health, wearout and
                                    // write-result rows; any other lower value only updates the
                                    // stored count. Example: 0x00050003 after a stored 4 shows the
                                    // write result as "Error" in red.
                                    if ((ViewModel.MainControl.RA3100.RA3100Status.MaintenanceStatus.SSDDiagnosisResult & 0x0000FFFF) == 2 || (ViewModel.MainControl.RA3100.RA3100Status.MaintenanceStatus.SSDDiagnosisResult & 0x0000FFFF) == 3)
                                    {
                                        // Data DISK
                                        int wearout = 100 - (int)(ViewModel.MainControl.RA3100.RA3100OSInfo.DataDiskWearout);
                                        if (wearout < 0)
                                        {
                                            wearout = 0;
                                        }
                                        if (ViewModel.MainControl.RA3100.RA3100OSInfo.DataDiskHealth == (int)enDiskHealth.Normal)
                                        {
                                            this.StrDataDiskHealth = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Normally");
                                            this.StrDataDiskWearout = wearout.ToString() + "%";
                                            this.ColorDataDiskWearout = this.ColorNoneError;
                                            this.ColorDataDiskHealth = this.ColorNoneError;
                                        }
                                        else if (ViewModel.MainControl.RA3100.RA3100OSInfo.DataDiskHealth == (int)enDiskHealth.Poor)
                                        {
                                            this.StrDataDiskHealth = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Error");
                                            this.StrDataDiskWearout = wearout.ToString() + "%";
                                            this.ColorDataDiskWearout = this.ColorError;
                                            this.ColorDataDiskHealth = this.ColorError;
                                        }
                                        else
                                        {
                                            this.StrDataDiskHealth = "---";
                                            this.StrDataDiskWearout = "---";
                                            this.ColorDataDiskWearout = this.ColorNoneError;
                                            this.ColorDataDiskHealth = this.ColorNoneError;
                                        }

                                        // Lower half 2 shows the write result in grey, 3 in red;
                                        // the outer check admits no other value here.
                                        if ((ViewModel.MainControl.RA3100.RA3100Status.MaintenanceStatus.SSDDiagnosisResult & 0x0000FFFF) == 2)
                                        {
                                            this.StrDataDiskWriteResult = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Normally");
                                            this.ColorDataDiskWriteResult = this.ColorNoneError;
                                        }
                                        else if ((ViewModel.MainControl.RA3100.RA3100Status.MaintenanceStatus.SSDDiagnosisResult & 0x0000FFFF) == 3)
                                        {
                                            this.StrDataDiskWriteResult = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Error");
                                            this.ColorDataDiskWriteResult = this.ColorError;
                                        }
                                    }
                                }
                                break;
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Ignores every change while the printer status is NoneDevice. Each handled property first
        /// checks SystemError; while it is true all five rows are rewritten the same way
        /// InitializeMaintenanceParam does it, otherwise only the row for the changed property is
        /// refreshed.
        /// </summary>
        async private void ViewModel_BuiltInPrinter_ResPrinter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (ViewModel.VisibilitySettingOthers == Visibility.Visible)
            {
                if (ViewModel.SettingOthersPivotSelectedIndex == Constant.SettingOthersPivotIndex_Maintenance)
                {
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        if (ViewModel.MainControl.BuiltInPrinter.Status != PrinterFuncStatus.NoneDevice)
                        {
                            switch (e.PropertyName)
                            {
                                case "SystemError":
                                    if (ViewModel.MainControl.BuiltInPrinter.ResPrinter.SystemError == true)
                                    {
                                        StrPrinterErrSystem = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Error");
                                        ColorPrinterErrSystem = ColorError;
                                        StrPrinterErrMotor = "---";
                                        StrPrinterErrHeadTemp = "---";
                                        StrPrinterErrCover = "---";
                                        StrPrinterErrPaperless = "---";
                                        ColorPrinterErrMotor = ColorNoneError;
                                        ColorPrinterErrHeadTemp = ColorNoneError;
                                        ColorPrinterErrCover = ColorNoneError;
                                        ColorPrinterErrPaperless = ColorNoneError;
                                    }
                                    else
                                    {
                                        // Clearing SystemError updates only the system row; the
                                        // other four keep their dashes until their own properties
                                        // change.
                                        StrPrinterErrSystem = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Normally");
                                        ColorPrinterErrSystem = ColorNoneError;
                                    }
                                    break;
                                case "MotorDriverErr":
                                    if (ViewModel.MainControl.BuiltInPrinter.ResPrinter.SystemError == true)
                                    {
                                        StrPrinterErrSystem = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Error");
                                        ColorPrinterErrSystem = ColorError;
                                        StrPrinterErrMotor = "---";
                                        StrPrinterErrHeadTemp = "---";
                                        StrPrinterErrCover = "---";
                                        StrPrinterErrPaperless = "---";
                                        ColorPrinterErrMotor = ColorNoneError;
                                        ColorPrinterErrHeadTemp = ColorNoneError;
                                        ColorPrinterErrCover = ColorNoneError;
                                        ColorPrinterErrPaperless = ColorNoneError;
                                    }
                                    else
                                    {
                                        if (ViewModel.MainControl.BuiltInPrinter.ResPrinter.MotorDriverErr == true)
                                        {
                                            StrPrinterErrMotor = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Error");
                                            ColorPrinterErrMotor = ColorError;
                                        }
                                        else
                                        {
                                            StrPrinterErrMotor = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Normally");
                                            ColorPrinterErrMotor = ColorNoneError;
                                        }
                                    }
                                    break;
                                case "HeadTempError":
                                    if (ViewModel.MainControl.BuiltInPrinter.ResPrinter.SystemError == true)
                                    {
                                        StrPrinterErrSystem = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Error");
                                        ColorPrinterErrSystem = ColorError;
                                        StrPrinterErrMotor = "---";
                                        StrPrinterErrHeadTemp = "---";
                                        StrPrinterErrCover = "---";
                                        StrPrinterErrPaperless = "---";
                                        ColorPrinterErrMotor = ColorNoneError;
                                        ColorPrinterErrHeadTemp = ColorNoneError;
                                        ColorPrinterErrCover = ColorNoneError;
                                        ColorPrinterErrPaperless = ColorNoneError;
                                    }
                                    else
                                    {
                                        if (ViewModel.MainControl.BuiltInPrinter.ResPrinter.HeadTempError == true)
                                        {
                                            StrPrinterErrHeadTemp = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Error");
                                            ColorPrinterErrHeadTemp = ColorError;
                                        }
                                        else
                                        {
                                            StrPrinterErrHeadTemp = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Normally");
                                            ColorPrinterErrHeadTemp = ColorNoneError;
                                        }
                                    }
                                    break;
                                case "HeadLockStatus":
                                    if (ViewModel.MainControl.BuiltInPrinter.ResPrinter.SystemError == true)
                                    {
                                        StrPrinterErrSystem = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Error");
                                        ColorPrinterErrSystem = ColorError;
                                        StrPrinterErrMotor = "---";
                                        StrPrinterErrHeadTemp = "---";
                                        StrPrinterErrCover = "---";
                                        StrPrinterErrPaperless = "---";
                                        ColorPrinterErrMotor = ColorNoneError;
                                        ColorPrinterErrHeadTemp = ColorNoneError;
                                        ColorPrinterErrCover = ColorNoneError;
                                        ColorPrinterErrPaperless = ColorNoneError;
                                    }
                                    else
                                    {
                                        if (ViewModel.MainControl.BuiltInPrinter.ResPrinter.HeadLockStatus == true)
                                        {
                                            StrPrinterErrCover = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Open");
                                            ColorPrinterErrCover = ColorError;
                                        }
                                        else
                                        {
                                            StrPrinterErrCover = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Close");
                                            ColorPrinterErrCover = ColorNoneError;
                                        }
                                    }
                                    break;
                                case "ChartStatus":
                                    if (ViewModel.MainControl.BuiltInPrinter.ResPrinter.SystemError == true)
                                    {
                                        StrPrinterErrSystem = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Error");
                                        ColorPrinterErrSystem = ColorError;
                                        StrPrinterErrMotor = "---";
                                        StrPrinterErrHeadTemp = "---";
                                        StrPrinterErrCover = "---";
                                        StrPrinterErrPaperless = "---";
                                        ColorPrinterErrMotor = ColorNoneError;
                                        ColorPrinterErrHeadTemp = ColorNoneError;
                                        ColorPrinterErrCover = ColorNoneError;
                                        ColorPrinterErrPaperless = ColorNoneError;
                                    }
                                    else
                                    {
                                        if (ViewModel.MainControl.BuiltInPrinter.ResPrinter.ChartStatus == true)
                                        {
                                            StrPrinterErrPaperless = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("NotAvailablePaper");
                                            ColorPrinterErrPaperless = ColorError;
                                        }
                                        else
                                        {
                                            StrPrinterErrPaperless = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("AvailablePaper");
                                            ColorPrinterErrPaperless = ColorNoneError;
                                        }
                                    }
                                    break;
                            }
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Sends the inverse of the Buzzer value present when the handler runs; with
        /// MaintenanceEnable false the toggle sends nothing to the device.
        /// </summary>
        public void Buzzer_Toggled(object sender, RoutedEventArgs e)
        {
            if (this.MaintenanceEnable == true)
            {
                this.SetBuzzer(!Buzzer);
            }
        }

        /// <summary>
        /// Resets the three disk rows to dashes before starting the diagnosis with C02; they are
        /// filled again only by the SSDDiagnosisResult handler once the upper count changes.
        /// </summary>
        public void SSDButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.MaintenanceEnable == true)
            {
                StrDataDiskWearout = "---";
                StrDataDiskHealth = "---";
                StrDataDiskWriteResult = "---";
                ColorDataDiskWearout = ColorNoneError;
                ColorDataDiskHealth = ColorNoneError;
                ColorDataDiskWriteResult = ColorNoneError;
                this.SetSSDDiagnosis();
            }
        }

        public void StartLED_Toggled(object sender, RoutedEventArgs e)
        {
            if (this.MaintenanceEnable == true)
            {
                // Sends the inverse of StartLED; the Print and Trigger toggles below follow the
                // same pattern with their own E05 field.
                this.SetStartKeyLED(!StartLED);
            }
        }

        public void PrintLED_Toggled(object sender, RoutedEventArgs e)
        {
            if (this.MaintenanceEnable == true)
            {
                this.SetPrintKeyLED(!PrintLED);
            }
        }

        public void TriggerLED_Toggled(object sender, RoutedEventArgs e)
        {
            if (this.MaintenanceEnable == true)
            {
                this.SetTriggerKeyLED(!TriggerLED);
            }
        }

        public void Jog1LED_Toggled(object sender, RoutedEventArgs e)
        {
            if (this.MaintenanceEnable == true)
            {
                // Jog1LED still false means the toggle is being switched on, so Jog2 is cleared
                // and switched off first. Neither async call is awaited, but each calls SendCmdRet
                // before returning, so SendCmdRet for Jog2 is called before the one for Jog1.
                if (Jog1LED == false)
                {
                    Jog2LED = false;
                    this.SetJog2KeyLED(false);
                }
                this.SetJog1KeyLED(!Jog1LED);
            }
        }

        public void Jog2LED_Toggled(object sender, RoutedEventArgs e)
        {
            if (this.MaintenanceEnable == true)
            {
                // Mirror of Jog1LED_Toggled: switching Jog2 on first clears Jog1 and sends its off
                // command.
                if (Jog2LED == false)
                {
                    Jog1LED = false;
                    this.SetJog1KeyLED(false);
                }
                this.SetJog2KeyLED(!Jog2LED);
            }
        }
        public void LCDButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.MaintenanceEnable == true)
            {
                // Opens the LCD test control that Initialize prepared.
                MainteLCD.Open();
            }
        }

        public void BrightnessDarkButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.MaintenanceEnable == true)
            {
                // Sends brightness 10 through O04; the brightness saved on entering maintenance is
                // sent back when maintenance mode is left, if the device value then differs.
                this.SetBrightness(10);
            }
		}

		public void BrightnessBrightButton_Click(object sender, RoutedEventArgs e)
		{
            if (this.MaintenanceEnable == true)
            {
                // Sends brightness 100 through O04, with the same restore on leaving maintenance.
                this.SetBrightness(100);
            }
        }

        async public void AllParamInit_Click(object sender, RoutedEventArgs e)
        {
            // Asks for confirmation first; the dialog is disposed by the using block before the
            // answer is checked, and only OK starts SetAllParamInit, which is not awaited.
            if (this.MaintenanceEnable == true)
            {
                UctlDialogBox.DialogResult DialogAnswer;
                using (var dialog = new UctlDialogBox(ViewModel))
                {
                    DialogAnswer = await dialog.ShowDialogAsync(Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Initialization"), Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("DoYouInitializeAllSettings") + System.Environment.NewLine + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("ShutDownAfterInitialize"), UctlDialogBox.Buttons.OKCancel, true);
                }
                if (DialogAnswer == UctlDialogBox.DialogResult.OK)
                {
                    this.SetAllParamInit();
                }
            }
        }
    }
}
