/*
 * Mirrors one recording-settings panel from a shared main view model, which keeps separate values
 * for live monitoring and for Saisei, and picks the set that matches the current display state.
 * The constructor only stores the UI dispatcher, and Initialize must run before anything else,
 * because every handler and several setters dereference the main view model it stores. Changes
 * flow in a loop: the panel's commands and click handlers write only to the main view model or
 * send a device command, and MainVM_PropertyChanged copies the results back into this panel's
 * bindable properties. The printer any-speed flag is always written on the dispatcher's thread,
 * and each read of the Saisei value falls back to false if it throws.
 */
using System;
using Omniace.Models;
using Prism.Commands;
using Prism.Windows.Mvvm;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls.Primitives;
using static Omniace.ViewModels.MainPageViewModel;

namespace Omniace.ViewModels
{
    public class UctlSettingOtherRecordingViewModel : ViewModelBase
    {
        /// <summary>
        /// Set only by Initialize, and null until then; the any-speed setter and all the handlers
        /// read it.
        /// </summary>
        private MainPageViewModel mainVM;

        /// <summary>
        /// Used to move any-speed updates onto the UI thread, since the change events that trigger
        /// them are not marshalled here.
        /// </summary>
        private CoreDispatcher dispatcher;

        private bool _UserBtnIsEnabled = true;
        public bool UserBtnIsEnabled
        {
            get { return _UserBtnIsEnabled; }
            set { SetProperty(ref _UserBtnIsEnabled, value); }
        }
        private bool _YTXAxisNotationTimeCheck;
        public bool YTXAxisNotationTimeCheck
        {
            get { return _YTXAxisNotationTimeCheck; }
            set { SetProperty(ref _YTXAxisNotationTimeCheck, value); }
        }
        private bool _YTXAxisNotationDateCheck;
        public bool YTXAxisNotationDateCheck
        {
            get { return _YTXAxisNotationDateCheck; }
            set { SetProperty(ref _YTXAxisNotationDateCheck, value); }
        }
        private bool _YTXAxsiNotationPointCheck;
        public bool YTXAxsiNotationPointCheck
        {
            get { return _YTXAxsiNotationPointCheck; }
            set { SetProperty(ref _YTXAxsiNotationPointCheck, value); }
        }
        private bool _IsOutputBinaryDataHeaderFile;
        public bool IsOutputBinaryDataHeaderFile
        {
            get { return _IsOutputBinaryDataHeaderFile; }
            set { SetProperty(ref _IsOutputBinaryDataHeaderFile, value); }
        }
        private bool _PrinterRecordAnySpeedActive;
        public bool PrinterRecordAnySpeedActive
        {
            get { return _PrinterRecordAnySpeedActive; }
            // Besides storing the flag, this setter recomputes the two any-speed buttons, so every
            // path that refreshes the flag also refreshes them.
            set {
                SetProperty(ref _PrinterRecordAnySpeedActive, value);
                // Only Monitor enables a button, and the one enabled is the one that would change
                // the current state; with the flag true, ON is disabled and OFF enabled. Any other
                // display state, not just Saisei, disables both.
                if (mainVM.GUIDisplayState == GUIDisplayStateEnum.Monitor)
                {
                    PrinterAnySpeedONBtnEnable = !value;
                    PrinterAnySpeedOFFBtnEnable = value;
                }
                else
                {
                    PrinterAnySpeedONBtnEnable = false;
                    PrinterAnySpeedOFFBtnEnable = false;
                }
            }
        }
        private bool _SamplingDisplayModeFrequencyBtnEnable;
        public bool SamplingDisplayModeFrequencyBtnEnable
        {
            get { return _SamplingDisplayModeFrequencyBtnEnable; }
            set { SetProperty(ref _SamplingDisplayModeFrequencyBtnEnable, value); }
        }
        private bool _SamplingDisplayModePeriodBtnEnable;
        public bool SamplingDisplayModePeriodBtnEnable
        {
            get { return _SamplingDisplayModePeriodBtnEnable; }
            set { SetProperty(ref _SamplingDisplayModePeriodBtnEnable, value); }
        }
        private SamplingDisplayModeEnum _SamplingDisplayMode;
        public SamplingDisplayModeEnum SamplingDisplayMode
        {
            get { return _SamplingDisplayMode; }
            set { SetProperty(ref _SamplingDisplayMode, value); }
        }
        private bool _PrinterAnySpeedONBtnEnable;
        public bool PrinterAnySpeedONBtnEnable
        {
            get { return _PrinterAnySpeedONBtnEnable; }
            set { SetProperty(ref _PrinterAnySpeedONBtnEnable, value); }
        }
        private bool _PrinterAnySpeedOFFBtnEnable;
        public bool PrinterAnySpeedOFFBtnEnable
        {
            get { return _PrinterAnySpeedOFFBtnEnable; }
            set { SetProperty(ref _PrinterAnySpeedOFFBtnEnable, value); }
        }

        /// <summary>
        /// The dispatcher must belong to the view's UI thread, because every any-speed update is
        /// queued on it.
        /// </summary>
        public UctlSettingOtherRecordingViewModel(CoreDispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
        }

        /// <summary>
        /// Subscribes to four sources before seeding the view, so a change that lands during the
        /// seeding is still handled.
        /// </summary>
        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            this.mainVM = mainPageViewModel;
            mainVM.PropertyChanged += MainVM_PropertyChanged;
            mainVM.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.PropertyChanged += PrinterRecordParameter_PropertyChanged;
            mainVM.MainControl.RA3100ForSaisei.SaiseiLoaded += RA3100ForSaisei_SaiseiLoaded;
            mainVM.RA3100FinishedInitialization += MainVM_RA3100FinishedInitialization;

            // Seeds the view with the Monitor values regardless of the current display state; the
            // Saisei values are only picked up when GUIDisplayState changes.
            this.UpdateView_XAxisNotation(mainVM.YTXAxisNotationMonitor);
            // The returned task is not awaited, so the any-speed flag is set later on the
            // dispatcher, possibly after Initialize has already returned.
            this.UpdatePrinterSpeedActiveView();
            this.UpdateSamplingDisplayModeView();
        }

        /// <summary>
        /// Awaiting the dispatcher work first means the sampling-mode refresh runs only after the
        /// any-speed flag has been refreshed.
        /// </summary>
        private async void MainVM_RA3100FinishedInitialization(object sender, RA3100FinishedInitializationEventArgs e)
        {
            await UpdatePrinterSpeedActiveView();
            UpdateSamplingDisplayModeView();
        }

        /// <summary>
        /// Refreshes in the same order once Saisei data is loaded, so that in the Saisei state the
        /// panel shows the loaded data's any-speed value.
        /// </summary>
        private async void RA3100ForSaisei_SaiseiLoaded(object sender, EventArgs e)
        {
            await UpdatePrinterSpeedActiveView();
            UpdateSamplingDisplayModeView();
        }

        /// <summary>
        /// Subscribed only on the live device's printer parameters, yet in the Saisei state it
        /// shows the Saisei flag instead, so a live change only triggers a re-read.
        /// </summary>
        private async void PrinterRecordParameter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "AnySpeedActive":
                    await dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        // Both the check and the read run inside the dispatcher callback, so they
                        // see the display state at the moment the callback runs, not when the
                        // event fired.
                        if (mainVM.GUIDisplayState != GUIDisplayStateEnum.Replay)
                            PrinterRecordAnySpeedActive = mainVM.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.AnySpeedActive;
                        else
                        {
                            // Any exception from the Saisei chain leaves the flag false, and
                            // through its setter the two any-speed buttons end up matching that
                            // value.
                            try
                            {
                                PrinterRecordAnySpeedActive = mainVM.MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter.AnySpeedActive;
                            }
                            catch (Exception)
                            {
                                PrinterRecordAnySpeedActive = false;
                            }
                        }
                    });
                    break;
            }
        }

        private void MainVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "GUIDisplayState":
                    // Display state changes are acted on only while the device is in the control
                    // mode that allows replay (R&D; this model has no separate file control mode,
                    // and MFG refuses replay); in MFG the panel keeps its previous values.
                    if (mainVM.MainControl.RA3100.RA3100Status.ControlModeStatus == RA3100RecordParameter.ControlModeEnum.RandD)
                    {
                        if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                        {
                            // The Saisei sampling mode is copied back into the main view model's
                            // current mode as well as into this panel, so other listeners see the
                            // Saisei mode too.
                            mainVM.SamplingDisplayMode = mainVM.SamplingDisplayModeSaisei;
                            this.SamplingDisplayMode = mainVM.SamplingDisplayMode;
                            // In the Saisei state the user paper-feed buttons and both
                            // sampling-mode buttons are locked.
                            UserBtnIsEnabled = false;
                            this.SamplingDisplayModeFrequencyBtnEnable = false;
                            this.SamplingDisplayModePeriodBtnEnable = false;
                            IsOutputBinaryDataHeaderFile = mainVM.IsOutputBinaryDataHeaderFileSaisei;

                            try
                            {
                                PrinterRecordAnySpeedActive = mainVM.MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter.AnySpeedActive;
                            }
                            catch(Exception)
                            {
                                PrinterRecordAnySpeedActive = false;
                            }
                            this.UpdateView_XAxisNotation(mainVM.YTXAxisNotationSaisei);
                        }
                        else
                        {
                            // Leaving the Saisei state restores the Monitor sampling mode into the
                            // shared current mode.
                            mainVM.SamplingDisplayMode = mainVM.SamplingDisplayModeMonitor;
                            this.SamplingDisplayMode = mainVM.SamplingDisplayMode;
                            UserBtnIsEnabled = true;
                            // Disables the button for the mode already selected; with Frequency
                            // selected, Frequency is disabled and Period stays enabled.
                            this.SamplingDisplayModeFrequencyBtnEnable = (mainVM.SamplingDisplayMode == MainPageViewModel.SamplingDisplayModeEnum.Frequency) ? false : true;
                            this.SamplingDisplayModePeriodBtnEnable = (mainVM.SamplingDisplayMode == MainPageViewModel.SamplingDisplayModeEnum.Period) ? false : true;
                            IsOutputBinaryDataHeaderFile = mainVM.IsOutputBinaryDataHeaderFile;
                            // Unlike the Saisei branch, this live read has no fallback, so an
                            // exception here propagates out of the event handler.
                            PrinterRecordAnySpeedActive = mainVM.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.AnySpeedActive;

                            this.UpdateView_XAxisNotation(mainVM.YTXAxisNotationMonitor);
                        }
                    }
                    break;
                case "YTXAxisNotationMonitor":
                    // Each notation setting updates the radio buttons only while its own state is
                    // shown, so editing the inactive set leaves the display unchanged.
                    if (mainVM.GUIDisplayState != GUIDisplayStateEnum.Replay)
                    {
                        this.UpdateView_XAxisNotation(mainVM.YTXAxisNotationMonitor);
                    }
                    break;
                case "YTXAxisNotationSaisei":
                    if (mainVM.GUIDisplayState == GUIDisplayStateEnum.Replay)
                    {
                        this.UpdateView_XAxisNotation(mainVM.YTXAxisNotationSaisei);
                    }
                    break;
                case "IsOutputBinaryDataHeaderFile":
                    if (mainVM.GUIDisplayState != GUIDisplayStateEnum.Replay)
                    {
                        IsOutputBinaryDataHeaderFile = mainVM.IsOutputBinaryDataHeaderFile;
                    }
                    break;
                case "IsOutputBinaryDataHeaderFileSaisei":
                    if (mainVM.GUIDisplayState == GUIDisplayStateEnum.Replay)
                    {
                        IsOutputBinaryDataHeaderFile = mainVM.IsOutputBinaryDataHeaderFileSaisei;
                    }
                    break;
                // All three sampling-mode names lead to the same refresh, which reads the shared
                // current mode and the display state again.
                case "SamplingDisplayMode":
                case "SamplingDisplayModeMonitor":
                case "SamplingDisplayModeSaisei":
                    UpdateSamplingDisplayModeView();
                    break;
            }
        }

        /// <summary>
        /// Exactly one of the three checks ends up true; any value outside the three cases leaves
        /// all checks as they were.
        /// </summary>
        private void UpdateView_XAxisNotation(XAxisNotationEnum xAxisNotation)
        {
            switch (xAxisNotation)
            {
                case XAxisNotationEnum.Time:
                    YTXAxisNotationTimeCheck = true;
                    YTXAxisNotationDateCheck = false;
                    YTXAxsiNotationPointCheck = false;
                    break;
                case XAxisNotationEnum.Date:
                    YTXAxisNotationTimeCheck = false;
                    YTXAxisNotationDateCheck = true;
                    YTXAxsiNotationPointCheck = false;
                    break;
                case XAxisNotationEnum.Point:
                    YTXAxisNotationTimeCheck = false;
                    YTXAxisNotationDateCheck = false;
                    YTXAxsiNotationPointCheck = true;
                    break;
                default:
                    break;
            }
        }

        private DelegateCommand<string> _UserBtnClickCommand;
        /// <summary>
        /// Created on first access and then reused, so bindings always get the same command
        /// instance.
        /// </summary>
        public DelegateCommand<string> UserBtnClickCommand =>
            _UserBtnClickCommand ?? (_UserBtnClickCommand = new DelegateCommand<string>(ExecuteUserBtnClickCommand));

        /// <summary>
        /// The command parameter carries the paper-feed slot index as text; a value that does not
        /// parse as an int opens nothing.
        /// </summary>
        void ExecuteUserBtnClickCommand(string parameter)
        {
            int index;
            if (int.TryParse(parameter, out index))
            {
                // The dialog receives the display state current at click time, so it can tell
                // whether it is acting on Monitor or Saisei values.
                var dialog = new UserControls.UctlSettingUserPaperFeed(mainVM, index, mainVM.GUIDisplayState);
                dialog.OpenDialog();
            }
        }

        private DelegateCommand<string> _ChangeOtherRecordingSetting;
        public DelegateCommand<string> ChangeOtherRecordingSetting =>
            _ChangeOtherRecordingSetting ?? (_ChangeOtherRecordingSetting = new DelegateCommand<string>(ExecuteChangeOtherRecordingSetting));

        /// <summary>
        /// Writes only to the main view model, picking the Saisei or Monitor field by display
        /// state; the radio buttons change later through MainVM_PropertyChanged. Unknown setting
        /// names are ignored.
        /// </summary>
        void ExecuteChangeOtherRecordingSetting(string SettingType)
        {
            if (mainVM.GUIDisplayState == GUIDisplayStateEnum.Replay)
            {
                switch (SettingType)
                {
                    case "YTXaxisNotationTime":
                        mainVM.YTXAxisNotationSaisei = XAxisNotationEnum.Time;
                        break;
                    case "YTXaxisNotationDate":
                        mainVM.YTXAxisNotationSaisei = XAxisNotationEnum.Date;
                        break;
                    case "YTXaxisNotationPoint":
                        mainVM.YTXAxisNotationSaisei = XAxisNotationEnum.Point;
                        break;
                    case "OutputBinaryDataHeaderFileON":
                        mainVM.IsOutputBinaryDataHeaderFileSaisei = true;
                        break;
                    case "OutputBinaryDataHeaderFileOFF":
                        mainVM.IsOutputBinaryDataHeaderFileSaisei = false;
                        break;
                }
            }
            else
            {
                switch (SettingType)
                {
                    case "YTXaxisNotationTime":
                        mainVM.YTXAxisNotationMonitor = XAxisNotationEnum.Time;
                        break;
                    case "YTXaxisNotationDate":
                        mainVM.YTXAxisNotationMonitor = XAxisNotationEnum.Date;
                        break;
                    case "YTXaxisNotationPoint":
                        mainVM.YTXAxisNotationMonitor = XAxisNotationEnum.Point;
                        break;
                    case "OutputBinaryDataHeaderFileON":
                        mainVM.IsOutputBinaryDataHeaderFile = true;
                        break;
                    case "OutputBinaryDataHeaderFileOFF":
                        mainVM.IsOutputBinaryDataHeaderFile = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Sending false selects sampling speed; if the device does not answer ACK the toggle is
        /// reset so it does not show a state the device rejected.
        /// </summary>
        public async void PrinterSpeedSamplingButton_Click(object sender, RoutedEventArgs e)
        {
            // Only an ACK keeps the toggle as clicked; any other result unchecks it. The sender
            // must be a ToggleButton, or the cast throws.
            var result = await mainVM.SendCmdPrinterAnySpeedActive(false);
            if (result.Ret != ComRACentral.CmdResult.Result.ACK)
            {
                ((ToggleButton)sender).IsChecked = false;
            }
        }

        /// <summary>
        /// Same as the sampling-speed click but sends true; on a non-ACK reply the toggle is
        /// unchecked in the same way.
        /// </summary>
        public async void PrinterSpeedChartButton_Click(object sender, RoutedEventArgs e)
        {
            var result = await mainVM.SendCmdPrinterAnySpeedActive(true);
            if (result.Ret != ComRACentral.CmdResult.Result.ACK)
            {
                ((ToggleButton)sender).IsChecked = false;
            }
        }

        /// <summary>
        /// Only sets the shared mode; this panel's buttons update through the SamplingDisplayMode
        /// property-change case.
        /// </summary>
        public void SamplingDisplayModeFrequency_Click()
        {
            mainVM.SamplingDisplayMode = SamplingDisplayModeEnum.Frequency;
        }

        public void SamplingDisplayModePeriod_Click()
        {
            mainVM.SamplingDisplayMode = SamplingDisplayModeEnum.Period;
        }

        /// <summary>
        /// Returns a task that completes once the dispatcher has run the update, which lets callers
        /// order work after it.
        /// </summary>
        private async System.Threading.Tasks.Task UpdatePrinterSpeedActiveView()
        {
            await dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // Here the try covers both branches, so a failing live read also falls back to
                // false, unlike in the GUIDisplayState handler.
                try
                {
                    if (mainVM.GUIDisplayState != GUIDisplayStateEnum.Replay)
                        PrinterRecordAnySpeedActive = mainVM.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.AnySpeedActive;
                    else
                        PrinterRecordAnySpeedActive = mainVM.MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter.AnySpeedActive;
                }
                catch (Exception)
                {
                    PrinterRecordAnySpeedActive = false;
                }
            });
        }

        /// <summary>
        /// Reads only the shared current mode, never the Monitor or Saisei copies, so it relies on
        /// the main view model having already put the right one there.
        /// </summary>
        private void UpdateSamplingDisplayModeView()
        {
            this.SamplingDisplayMode = mainVM.SamplingDisplayMode;
            // Outside the Saisei state the selected mode's button is disabled and the other is
            // enabled; with Period selected, Frequency is enabled and Period disabled. In the
            // Saisei state both stay disabled.
            if (mainVM.GUIDisplayState != GUIDisplayStateEnum.Replay)
            {
                this.SamplingDisplayModeFrequencyBtnEnable = (mainVM.SamplingDisplayMode == MainPageViewModel.SamplingDisplayModeEnum.Frequency) ? false : true;
                this.SamplingDisplayModePeriodBtnEnable = (mainVM.SamplingDisplayMode == MainPageViewModel.SamplingDisplayModeEnum.Period) ? false : true;
            }
            else
            {
                this.SamplingDisplayModeFrequencyBtnEnable = false;
                this.SamplingDisplayModePeriodBtnEnable = false;
            }

        }
    }
}
