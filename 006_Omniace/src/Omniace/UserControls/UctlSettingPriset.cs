/*
 * Lets the user pick one of ten recording presets on a settings page, shows a diagram of the
 * custom preset built from six toggles, and sends the choice to the device. Initialize stores the
 * shared MainPageViewModel, subscribes to its property changes and to the device control-mode
 * event, and then refreshes the view. Each refresh does two things. UpdateOKButtonEnabled decides
 * whether the OK button is enabled, and UpdateCustomDisplay clears and redraws the diagram and
 * then works out which toggles stay visible. OK turns PrisetIndex into an S01 command, retries it
 * while the device reports busy, and then navigates back.
 */
using Prism.Commands;
using Prism.Windows.Navigation;
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;
using Windows.Graphics.Display;
using Windows.UI;
using Windows.UI.ViewManagement;
using Windows.Storage;
using Windows.Devices.Enumeration;
using System.Globalization;
using Windows.Storage.Pickers;
using Omniace.ViewModels;
using Omniace.Models;
using Windows.Storage.Streams;
using static Omniace.Models.ComRACentral;

// 使用者控制項項目範本已記錄在 https://go.microsoft.com/fwlink/?LinkId=234236

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingPriset : UserControl
    {
        /// <summary>
        /// Set only by Initialize. Every handler, the command and both refresh methods dereference
        /// it, so Initialize must run before the control's buttons or command are used.
        /// </summary>
        public MainPageViewModel ViewModel;

        /// <summary>
        /// The custom preset toggles, in the column order of MainPageViewModel.CustomPattern.
        /// </summary>
        private static class Control
        {
            /// <summary>
            /// The order matters: each value is both an index into the six-element bool arrays in
            /// SetCustomDisplayButton and a column index into ViewModel.CustomPattern, and it
            /// matches the order of the six flags sent for the custom preset.
            /// </summary>
            public enum CustomPresetButtonIndex { StartTrigger, StopTrigger, RepeatRecord, IntervalTime, StartTime, WindowRecord }
            /// <summary>
            /// Must equal the number of CustomPresetButtonIndex values; it sizes the bool arrays
            /// and bounds every column loop over ViewModel.CustomPattern.
            /// </summary>
            public const int NumberOfCustomPresetButton = 6;
            /// <summary>
            /// Row count of ViewModel.CustomPattern, taken from the sentinel value that ends
            /// CustomPatternEnum, so the scan in SetCustomDisplayButton visits every real pattern
            /// once.
            /// </summary>
            public const int NumberOfCustomPresetPattern = (int)MainPageViewModel.CustomPatternEnum.NumberOfCustomPattern;
        }

        /// <summary>
        /// Only loads the XAML; nothing that needs the view-model can run until Initialize supplies
        /// it.
        /// </summary>
        public UctlSettingPriset()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Must be called once per control: each call adds both handlers again, so a second call
        /// would make every later refresh run twice.
        /// </summary>
        public void Initialize(MainPageViewModel viewModel)
        {
            ViewModel = viewModel;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            // The control mode (RandD or MFG) changes which presets are allowed and how the
            // toggles are coloured, so a mode change must trigger a full refresh.
            ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;

            // Refresh once straight away so the OK button and the diagram match the current
            // view-model before any event arrives.
            UpdateOKButtonEnabled();
            UpdateCustomDisplay();
        }

        /// <summary>
        /// Only the page visibility and the selected preset index trigger a refresh here; changes
        /// to other view-model properties, such as the CustomPriset Enable flags, are refreshed
        /// through ExecuteChangeCustomSetting instead.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "VisibilitySettingPriset":
                case "PrisetIndex":
                    UpdateOKButtonEnabled();
                    UpdateCustomDisplay();
                    break;
            }
        }

        #region ControlModeChang
        /// <summary>
        /// The mode event can be raised away from the UI thread, so both refreshes, which touch
        /// XAML elements, are queued on this control's dispatcher.
        /// </summary>
        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            var task = Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(() =>
                           {
                               UpdateOKButtonEnabled();
                               UpdateCustomDisplay();
                           }));
            // Awaiting the dispatcher action means the task completes only after the refresh has
            // run on the UI thread, so whoever raised the event can wait for the redraw.
            await task;
        }
        #endregion

        /// <summary>
        /// Decides OK availability from the control mode and PrisetIndex. A mode other than RandD
        /// or MFG matches no case and leaves IsEnabled as it was.
        /// </summary>
        private void UpdateOKButtonEnabled()
        {
            switch (ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode)
            {
                // In R&D mode every preset index, including Custom, may be confirmed.
                case RA3100RecordParameter.ControlModeEnum.RandD:
                    OKButton.IsEnabled = true;
                    break;
                // In MFG mode only indexes 0 (Normal), 2 (StartTrigger) and 9 (Custom, when its
                // pattern passes the check below) can be confirmed.
                case RA3100RecordParameter.ControlModeEnum.MFG:
                    switch (ViewModel.PrisetIndex)
                    {
                        case 0:
                        case 2:
                            OKButton.IsEnabled = true;
                            break;
                        // Index 9 is the custom preset, and its allowance depends on which
                        // combination of the six toggles is currently on.
                        case 9:
                            // Seeded with the NumberOfCustomPattern sentinel before the ref call,
                            // so if the call leaves it unchanged the value tested below is the
                            // sentinel.
                            MainPageViewModel.CustomPatternEnum customPattern = MainPageViewModel.CustomPatternEnum.NumberOfCustomPattern;
                            ViewModel.CheckCustomPresetPattern(ref customPattern, ViewModel.CustomPrisetStartTriggerEnable, ViewModel.CustomPrisetStopTriggerEnable, ViewModel.CustomPrisetRepeatRecordEnable,
                                                               ViewModel.CustomPrisetIntervalTimeEnable, ViewModel.CustomPrisetStartTimeEnable, ViewModel.CustomPrisetWindowRecordEnable);
                            if (ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD)
                            {
                                if (customPattern != MainPageViewModel.CustomPatternEnum.NumberOfCustomPattern)
                                    OKButton.IsEnabled = true;
                                else
                                    OKButton.IsEnabled = false;
                            }
                            else
                            {
                                // This relies on the declaration order of CustomPatternEnum: every
                                // value from Normal through StartTime_StartTrig_Interval is
                                // accepted, and the sentinel, which is outside that range,
                                // disables OK.
                                if ((customPattern >= MainPageViewModel.CustomPatternEnum.Normal) && (customPattern <= MainPageViewModel.CustomPatternEnum.StartTime_StartTrig_Interval))
                                    OKButton.IsEnabled = true;
                                else
                                    OKButton.IsEnabled = false;
                            }
                            break;
                        // Indexes 1 and 3 to 8 are fixed presets that cannot be confirmed in MFG
                        // mode.
                        default:
                            OKButton.IsEnabled = false;
                            break;
                    }                                       
                    break;
            }
        }

        /// <summary>
        /// Steps backwards through the ten presets with wrap-around. For example, from 0 the index
        /// goes to 9 (Custom), and from 5 it goes to 4.
        /// </summary>
        private void LeftBtn_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.PrisetIndex == 0)
            {
                ViewModel.PrisetIndex = 9;
            }
            else
            {
                ViewModel.PrisetIndex--;
            }
            // OK availability is recomputed at once for the new index; the diagram is left to the
            // PrisetIndex property-change path.
            UpdateOKButtonEnabled();

        }

        /// <summary>
        /// Steps forwards with wrap-around, so 9 (Custom) goes back to 0 (Normal) and any other
        /// index goes up by one.
        /// </summary>
        private void RightBtn_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.PrisetIndex == 9)
            {
                ViewModel.PrisetIndex = 0;
            }
            else
            {
                ViewModel.PrisetIndex++;
            }
            UpdateOKButtonEnabled();
        }

        /// <summary>
        /// Maps the selected index 0 to 9 to a PresetType in the same order as the S01 codes in
        /// SendCmdPriset.
        /// </summary>
        private async void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Stays Notset when PrisetIndex is outside 0 to 9. SendCmdPriset has no case for
            // Notset, so no command is sent, but the page still navigates back.
            MainPageViewModel.PresetType preset = MainPageViewModel.PresetType.Notset;
            switch (ViewModel.PrisetIndex)
            {
                case 0:
                    preset = MainPageViewModel.PresetType.Normal;
                    break;
                case 1:
                    preset = MainPageViewModel.PresetType.StartTime;
                    break;
                case 2:
                    preset = MainPageViewModel.PresetType.StartTrigger;
                    break;
                case 3:
                    preset = MainPageViewModel.PresetType.IntervalTime;
                    break;
                case 4:
                    preset = MainPageViewModel.PresetType.StartTimeStartTrigger;
                    break;
                case 5:
                    preset = MainPageViewModel.PresetType.StartTriggerIntervalTime;
                    break;
                case 6:
                    preset = MainPageViewModel.PresetType.StartTimeIntervalTime;
                    break;
                case 7:
                    preset = MainPageViewModel.PresetType.StartTimeStartTriggerIntervalTime;
                    break;
                case 8:
                    preset = MainPageViewModel.PresetType.WindowRecord;
                    break;
                case 9:
                    preset = MainPageViewModel.PresetType.Custom;
                    break;
            }
            // The command, including any busy retries, is awaited first, so the page is left only
            // after the device has replied.
            await SendCmdPriset(preset); //使用者當前選擇之置入設定
            ViewModel.NavigateGoBackPage();
        }

        /// <summary>
        /// Encodes a toggle as the '1' or '0' character used in the S01 custom flag fields.
        /// </summary>
        private static char BoolToChar(bool value)
        {
            return (value ? '1' : '0');
        }

        /// <summary>
        /// Builds the S01 parameter string: the preset number comes first, followed by a run of
        /// empty comma-separated fields. Only the custom preset appends data after them.
        /// </summary>
        private async Task SendCmdPriset(MainPageViewModel.PresetType preset)
        {
            switch (preset)
            {
                case MainPageViewModel.PresetType.Normal:
                    // Presets 0 to 8 send only their number followed by the empty fields; for
                    // example, StartTrigger sends "2" followed by the same commas.
                    await SendCmd(CommandCode.S01, 0 + ",,,,,,,,,,,,");
                    break;
                case MainPageViewModel.PresetType.StartTime:
                    await SendCmd(CommandCode.S01, 1 + ",,,,,,,,,,,,");
                    break;
                case MainPageViewModel.PresetType.StartTrigger:
                    await SendCmd(CommandCode.S01, 2 + ",,,,,,,,,,,,");
                    break;
                case MainPageViewModel.PresetType.IntervalTime:
                    await SendCmd(CommandCode.S01, 3 + ",,,,,,,,,,,,");
                    break;
                case MainPageViewModel.PresetType.StartTimeStartTrigger:
                    await SendCmd(CommandCode.S01, 4 + ",,,,,,,,,,,,");
                    break;
                case MainPageViewModel.PresetType.StartTriggerIntervalTime:
                    await SendCmd(CommandCode.S01, 5 + ",,,,,,,,,,,,");
                    break;
                case MainPageViewModel.PresetType.StartTimeIntervalTime:
                    await SendCmd(CommandCode.S01, 6 + ",,,,,,,,,,,,");
                    break;
                case MainPageViewModel.PresetType.StartTimeStartTriggerIntervalTime:
                    await SendCmd(CommandCode.S01, 7 + ",,,,,,,,,,,,");
                    break;
                case MainPageViewModel.PresetType.WindowRecord:
                    await SendCmd(CommandCode.S01, 8 + ",,,,,,,,,,,,");
                    break;
                case MainPageViewModel.PresetType.Custom:
                    // Custom uses one more comma than the fixed presets, and that comma starts the
                    // six flag fields in CustomPresetButtonIndex order. For example, with only the
                    // start and stop triggers on, the string ends in "1,1,0,0,0,0".
                    await SendCmd(CommandCode.S01, 9 + ",,,,,,,,,,,,," +
                                                   BoolToChar(ViewModel.CustomPrisetStartTriggerEnable) + "," + BoolToChar(ViewModel.CustomPrisetStopTriggerEnable) + "," +
                                                   BoolToChar(ViewModel.CustomPrisetRepeatRecordEnable) + "," + BoolToChar(ViewModel.CustomPrisetIntervalTimeEnable) + "," +
                                                   BoolToChar(ViewModel.CustomPrisetStartTimeEnable) + "," + BoolToChar(ViewModel.CustomPrisetWindowRecordEnable));
                    break;
            }
        }

        /// <summary>
        /// Sends one command and repeats it every 500 ms for as long as the reply is a NAK carrying
        /// the BSY code. Any other non-ACK reply is waited on for 500 ms once and then the method
        /// returns without an error.
        /// </summary>
        private async Task SendCmd(CommandCode cmdCode, string pram)
        {
            CmdResult Ret = null;
            do
            {
                // The result is read without a null check, so this relies on SendCmdRet always
                // returning a CmdResult.
                Ret = await ViewModel.MainControl.ComRACentral.SendCmdRet(cmdCode, pram);
                // The delay runs for every non-ACK reply; the loop condition below then decides
                // whether to resend, which happens only for busy.
                if (Ret.Ret != CmdResult.Result.ACK)
                    await Task.Delay(500);
            } while ((Ret.Ret == CmdResult.Result.NAK) && (Ret.CmdCode == CommandCode.BSY));
        }

        // UI custom display
        #region SetCustomDisplayTextPosition
        private void SetCustomDisplayTextPosition(TextBlock textBlock, Thickness thickness)
        {
            // Margin is Thickness(left, top, right, bottom), so the first two numbers in each call
            // place the text and a negative left moves it left. Making the element visible here is
            // the only way a diagram label reappears after CustomDisplayAllClear collapsed it.
            textBlock.Margin = thickness;
            textBlock.Visibility = Visibility.Visible;
        }
        #endregion

        /// <summary>
        /// Works out which of the six custom toggles stay visible for the current combination.
        /// Visibility is only ever set to Visible here, so this method relies on
        /// CustomDisplayAllClear having collapsed all six first.
        /// </summary>
        private void SetCustomDisplayButton(MainPageViewModel.CustomPatternEnum inCustomPattern)
        {
            bool[] tempCustomPatternButton = new bool[Control.NumberOfCustomPresetButton]; //宣告暫存的按鍵組合陣列
            // Snapshot of which toggles are currently on, indexed by CustomPresetButtonIndex.
            bool[] controlButton = new bool[Control.NumberOfCustomPresetButton]{ //將按鍵enable組合另存陣列
                                            ViewModel.CustomPrisetStartTriggerEnable,
                                            ViewModel.CustomPrisetStopTriggerEnable,
                                            ViewModel.CustomPrisetRepeatRecordEnable,
                                            ViewModel.CustomPrisetIntervalTimeEnable,
                                            ViewModel.CustomPrisetStartTimeEnable,
                                            ViewModel.CustomPrisetWindowRecordEnable };

            //暫存陣列填入初值
            switch (inCustomPattern)
            {
                // For a plain Normal pattern the visible set is fixed per mode. R&D offers every
                // toggle except RepeatRecord, while MFG offers only StartTrigger, StopTrigger and
                // RepeatRecord.
                case MainPageViewModel.CustomPatternEnum.Normal:
                    if (ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD)
                    {
                        tempCustomPatternButton[(int)Control.CustomPresetButtonIndex.StartTrigger] = true;
                        tempCustomPatternButton[(int)Control.CustomPresetButtonIndex.StopTrigger] = true;
                        tempCustomPatternButton[(int)Control.CustomPresetButtonIndex.IntervalTime] = true;
                        tempCustomPatternButton[(int)Control.CustomPresetButtonIndex.StartTime] = true;
                        tempCustomPatternButton[(int)Control.CustomPresetButtonIndex.WindowRecord] = true;
                    }
                    else
                    {
                        tempCustomPatternButton[(int)Control.CustomPresetButtonIndex.StartTrigger] = true;
                        tempCustomPatternButton[(int)Control.CustomPresetButtonIndex.StopTrigger] = true;
                        tempCustomPatternButton[(int)Control.CustomPresetButtonIndex.RepeatRecord] = true;
                    }
                    break;
                // The sentinel means the current combination matched no pattern, so all six
                // toggles are shown.
                case MainPageViewModel.CustomPatternEnum.NumberOfCustomPattern:
                    for (int i = 0; i < Control.NumberOfCustomPresetButton; i++)
                    {
                        tempCustomPatternButton[i] = true;
                    }
                    break;
                default:
                    {
                        // Any other recognised pattern scans every row of ViewModel.CustomPattern
                        // and collects the toggles of the rows that could still be reached from
                        // the current selection.
                        for (int iCustomPresetPattern = 0; iCustomPresetPattern < Control.NumberOfCustomPresetPattern; iCustomPresetPattern++)
                        {
                            if (ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD)
                            {
                                //  R&D mode不顯示Normal_RepeatRecord + StartTrig_RepeatRecord + StopTrig_RepeatRecord + StartTrig_StopTrig_RepeatRecord
                                if ((iCustomPresetPattern >= (int)MainPageViewModel.CustomPatternEnum.Normal_RepeatRecord) &&
                                    (iCustomPresetPattern <= (int)MainPageViewModel.CustomPatternEnum.Normal_StartTrig_StopTrig_RepeatRecord))
                                    continue;
                            }
                            else
                            {
                                //  MFG mode不顯示IntervalTime + StartTrig_IntervalTime + StartTime_IntervalTime + StartTime_StartTrig_IntervalTime
                                if (iCustomPresetPattern == (int)MainPageViewModel.CustomPatternEnum.Interval ||
                                    (iCustomPresetPattern >= (int)MainPageViewModel.CustomPatternEnum.Interval_StartTrig && iCustomPresetPattern <= (int)MainPageViewModel.CustomPatternEnum.StartTime_StartTrig_Interval))
                                    continue;
                            }

                            // A row is compatible only if it has every toggle that is currently
                            // on. Toggles that are off are not compared, so rows that add more
                            // toggles still count.
                            bool bControlEnbable = true;
                            for (int i = 0; i < Control.NumberOfCustomPresetButton; i++)
                            {  //比對Button的enable state
                                // For example, with only IntervalTime on, a row whose IntervalTime
                                // column is false is rejected, while a row with IntervalTime and
                                // StartTime true passes and makes StartTime visible.
                                if ((controlButton[i] == true) && (controlButton[i] != ViewModel.CustomPattern[iCustomPresetPattern, i]))
                                {
                                    bControlEnbable = false;
                                    break;
                                }
                            }
                            if (bControlEnbable == true)
                            {
                                for (int i = 0; i < Control.NumberOfCustomPresetButton; i++)
                                {
                                    // The compatible rows are combined with OR, so a toggle
                                    // becomes visible if any reachable pattern uses it.
                                    tempCustomPatternButton[i] = (tempCustomPatternButton[i] || ViewModel.CustomPattern[iCustomPresetPattern, i]);
                                }
                            }
                        }
                    }
                    break;
            }

            for (int i = 0; i < Control.NumberOfCustomPresetButton; i++)//與別人合併的button
            {
                // Toggles that are on are always kept visible, even when no compatible row was
                // found, so the user can still switch them off.
                tempCustomPatternButton[i] = tempCustomPatternButton[i] || controlButton[i];
            }            

            //依暫存陣列設定Visibility
            // Start trigger
            if (tempCustomPatternButton[(int)Control.CustomPresetButtonIndex.StartTrigger])
            {
                // There is no else branch on any of these six checks; a toggle not marked here
                // stays as CustomDisplayAllClear left it, which is Collapsed.
                ViewModel.CustomPrisetStartTriggerVisibility = Visibility.Visible;
            }

            // Stop trigger
            if (tempCustomPatternButton[(int)Control.CustomPresetButtonIndex.StopTrigger])
            {
                ViewModel.CustomPrisetStopTriggerVisibility = Visibility.Visible;
            }

            // Repeat Record
            if (tempCustomPatternButton[(int)Control.CustomPresetButtonIndex.RepeatRecord])
            {
                ViewModel.CustomPrisetRepeatRecordVisibility = Visibility.Visible;
            }

            // Interval Time
            if (tempCustomPatternButton[(int)Control.CustomPresetButtonIndex.IntervalTime])
            {
                ViewModel.CustomPrisetIntervalTimeVisibility = Visibility.Visible;
            }

            // Start Time
            if (tempCustomPatternButton[(int)Control.CustomPresetButtonIndex.StartTime])
            {
                ViewModel.CustomPrisetStartTimeVisibility = Visibility.Visible;
            }

            // Window Record
            if (tempCustomPatternButton[(int)Control.CustomPresetButtonIndex.WindowRecord])
            {
                ViewModel.CustomPrisetWindowRecordVisibility = Visibility.Visible;
            }
        }

        #region Custom Display All Clear   
        /// <summary>
        /// Resets the diagram to empty and recolours four toggles for the mode. UpdateCustomDisplay
        /// calls it first, so every refresh starts from nothing and the following positioning and
        /// visibility steps only need to switch things on.
        /// </summary>
        private void CustomDisplayAllClear()
        {
            // With no image set, a combination that matches no pattern shows a blank diagram.
            ViewModel.CustomPrisetImage = null;

            // Collapses every diagram label, including the line-break and numbered variants, so
            // that only the labels the chosen pattern positions will show.
            StartKey.Visibility = Visibility.Collapsed;
            StartKeyLineBreaks.Visibility = Visibility.Collapsed;
            StopKey.Visibility = Visibility.Collapsed;
            StopKeyLineBreaks.Visibility = Visibility.Collapsed;
            EndRecord.Visibility = Visibility.Collapsed;
            EndRecordParentheses.Visibility = Visibility.Collapsed;
            RecordTerm1.Visibility = Visibility.Collapsed;
            RecordTerm2.Visibility = Visibility.Collapsed;
            RecordTerm3.Visibility = Visibility.Collapsed;
            RecordTermLineBreaks1.Visibility = Visibility.Collapsed;
            RecordTermLineBreaks2.Visibility = Visibility.Collapsed;
            RecordTermLineBreaks3.Visibility = Visibility.Collapsed;
            DuringRecord1.Visibility = Visibility.Collapsed;
            DuringRecord2.Visibility = Visibility.Collapsed;
            DuringRecord3.Visibility = Visibility.Collapsed;
            StartTriggerGenerated1.Visibility = Visibility.Collapsed;
            StartTriggerGenerated2.Visibility = Visibility.Collapsed;
            StartTriggerGenerated3.Visibility = Visibility.Collapsed;
            StopTriggerGenerated1.Visibility = Visibility.Collapsed;
            StopTriggerGenerated2.Visibility = Visibility.Collapsed;
            DeadTime1.Visibility = Visibility.Collapsed;
            DeadTime2.Visibility = Visibility.Collapsed;
            IntervalTerm.Visibility = Visibility.Collapsed;
            StartTime.Visibility = Visibility.Collapsed;
            OneTime.Visibility = Visibility.Collapsed;
            TwoTime.Visibility = Visibility.Collapsed;
            ThreeTime.Visibility = Visibility.Collapsed;
            NTimes.Visibility = Visibility.Collapsed;
            Repetition1.Visibility = Visibility.Collapsed;
            Repetition2.Visibility = Visibility.Collapsed;

            // These are the toggle visibilities that SetCustomDisplayButton later switches back
            // on.
            ViewModel.CustomPrisetStartTriggerVisibility = Visibility.Collapsed;
            ViewModel.CustomPrisetStopTriggerVisibility = Visibility.Collapsed;
            ViewModel.CustomPrisetRepeatRecordVisibility = Visibility.Collapsed;
            ViewModel.CustomPrisetIntervalTimeVisibility = Visibility.Collapsed;
            ViewModel.CustomPrisetStartTimeVisibility = Visibility.Collapsed;
            ViewModel.CustomPrisetWindowRecordVisibility = Visibility.Collapsed;

            // In MFG mode RepeatRecord is coloured like a normal checked toggle, while
            // IntervalTime, StartTime and WindowRecord turn ErrorColor when on. StartTrigger and
            // StopTrigger are not recoloured in either mode.
            if (ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.MFG)
            {
                // A new brush is created from ToggleButtomCheckedTextColor on each refresh, while
                // the other colours are reused from Constant.
                CustomPrisetRepeatRecordButton.Foreground = ViewModel.CustomPrisetRepeatRecordEnable ? new SolidColorBrush(Constant.ToggleButtomCheckedTextColor) : Constant.ActiveTitleTextColor;
                CustomPrisetRepeatRecordButton.BorderBrush = ViewModel.CustomPrisetRepeatRecordEnable ? Constant.ActiveTitleTextColor : Constant.UnForcusBorderColorBrush;

                CustomPrisetIntervalTimeButton.Foreground = ViewModel.CustomPrisetIntervalTimeEnable ? Constant.ErrorColor : Constant.ActiveTitleTextColor;
                CustomPrisetIntervalTimeButton.BorderBrush = ViewModel.CustomPrisetIntervalTimeEnable ? Constant.ErrorColor : Constant.UnForcusBorderColorBrush;

                CustomPrisetStartTimeButton.Foreground = ViewModel.CustomPrisetStartTimeEnable ? Constant.ErrorColor : Constant.ActiveTitleTextColor;
                CustomPrisetStartTimeButton.BorderBrush = ViewModel.CustomPrisetStartTimeEnable ? Constant.ErrorColor : Constant.UnForcusBorderColorBrush;

                CustomPrisetWindowRecordButton.Foreground = ViewModel.CustomPrisetWindowRecordEnable ? Constant.ErrorColor : Constant.ActiveTitleTextColor;
                CustomPrisetWindowRecordButton.BorderBrush = ViewModel.CustomPrisetWindowRecordEnable ? Constant.ErrorColor : Constant.UnForcusBorderColorBrush;
            }
            else
            {
                // Every mode other than MFG takes this branch, which reverses the roles:
                // RepeatRecord turns ErrorColor when on, and IntervalTime, StartTime and
                // WindowRecord use the checked colours.
                CustomPrisetRepeatRecordButton.Foreground = ViewModel.CustomPrisetRepeatRecordEnable ? Constant.ErrorColor : Constant.ActiveTitleTextColor;
                CustomPrisetRepeatRecordButton.BorderBrush = ViewModel.CustomPrisetRepeatRecordEnable ? Constant.ErrorColor : Constant.UnForcusBorderColorBrush;

                CustomPrisetIntervalTimeButton.Foreground = ViewModel.CustomPrisetIntervalTimeEnable ? new SolidColorBrush(Constant.ToggleButtomCheckedTextColor) : Constant.ActiveTitleTextColor;
                CustomPrisetIntervalTimeButton.BorderBrush = ViewModel.CustomPrisetIntervalTimeEnable ? Constant.ActiveTitleTextColor : Constant.UnForcusBorderColorBrush;

                CustomPrisetStartTimeButton.Foreground = ViewModel.CustomPrisetStartTimeEnable ? new SolidColorBrush(Constant.ToggleButtomCheckedTextColor) : Constant.ActiveTitleTextColor;
                CustomPrisetStartTimeButton.BorderBrush = ViewModel.CustomPrisetStartTimeEnable ? Constant.ActiveTitleTextColor : Constant.UnForcusBorderColorBrush;

                CustomPrisetWindowRecordButton.Foreground = ViewModel.CustomPrisetWindowRecordEnable ? new SolidColorBrush(Constant.ToggleButtomCheckedTextColor) : Constant.ActiveTitleTextColor;
                CustomPrisetWindowRecordButton.BorderBrush = ViewModel.CustomPrisetWindowRecordEnable ? Constant.ActiveTitleTextColor : Constant.UnForcusBorderColorBrush;
            }
        }

        #endregion

        //Update Custom Display
        private void UpdateCustomDisplay()
        {
            // Read per case, because only the repeat-record diagrams have language-specific label
            // variants.
            string cultureName;

            // custom display all clear
            CustomDisplayAllClear();

            // As in UpdateOKButtonEnabled, the sentinel seed is what the switch sees if the check
            // leaves the value unchanged, and it falls to the default case, which draws nothing.
            MainPageViewModel.CustomPatternEnum inCustomPattern = MainPageViewModel.CustomPatternEnum.NumberOfCustomPattern;            
            ViewModel.CheckCustomPresetPattern(ref inCustomPattern, ViewModel.CustomPrisetStartTriggerEnable, ViewModel.CustomPrisetStopTriggerEnable, ViewModel.CustomPrisetRepeatRecordEnable,
                                               ViewModel.CustomPrisetIntervalTimeEnable, ViewModel.CustomPrisetStartTimeEnable, ViewModel.CustomPrisetWindowRecordEnable);
            // Each case loads one diagram image and places the labels that belong to it. Offsets
            // are in pixels against that image, so changing an image means adjusting the margins
            // in its case.
            switch (inCustomPattern)
            {
                case MainPageViewModel.CustomPatternEnum.Normal: // normal
                    ViewModel.CustomPrisetImage = new Windows.UI.Xaml.Media.Imaging.BitmapImage(new Uri("ms-appx:///image/CustomPriset_Normal.jpg"));                    
                    // These positions are the base layout. Other cases mostly shift StartKey to
                    // -536 when a start trigger or start time sits before the record, and swap
                    // EndRecord for EndRecordParentheses when a stop trigger ends it.
                    SetCustomDisplayTextPosition(StartKey, new Thickness(-165, 100, 0, 0));
                    SetCustomDisplayTextPosition(EndRecord, new Thickness(100, 100, 0, 0));
                    SetCustomDisplayTextPosition(RecordTerm1, new Thickness(-34, 170, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord1, new Thickness(-34, 270, 0, 0));
                    break;
                case MainPageViewModel.CustomPatternEnum.Normal_StartTrig: // normal + start trigger
                    ViewModel.CustomPrisetImage = new Windows.UI.Xaml.Media.Imaging.BitmapImage(new Uri("ms-appx:///image/CustomPriset_Normal_StartTrig.jpg"));                    
                    // Compared with Normal, StartKey moves from -165 to -536 to make room for the
                    // StartTriggerGenerated1 label at -170 between the key and the record.
                    SetCustomDisplayTextPosition(StartKey, new Thickness(-536, 100, 0, 0)); 
                    SetCustomDisplayTextPosition(EndRecord, new Thickness(100, 100, 0, 0));
                    SetCustomDisplayTextPosition(RecordTerm1, new Thickness(-34, 170, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord1, new Thickness(-34, 270, 0, 0));
                    SetCustomDisplayTextPosition(StartTriggerGenerated1, new Thickness(-170, 90, 0, 0));                    
                    break;
                case MainPageViewModel.CustomPatternEnum.Normal_StopTrig: // normal + stop trigger                   
                    ViewModel.CustomPrisetImage = new Windows.UI.Xaml.Media.Imaging.BitmapImage(new Uri("ms-appx:///image/CustomPriset_Normal_StopTrig.jpg"));                    
                    SetCustomDisplayTextPosition(StartKey, new Thickness(-165, 100, 0, 0)); 
                    SetCustomDisplayTextPosition(RecordTerm1, new Thickness(-62, 170, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord1, new Thickness(-62, 270, 0, 0));
                    SetCustomDisplayTextPosition(StopTriggerGenerated1, new Thickness(44, 90, 0, 0));                    
                    // With a stop trigger the end of recording is shown as EndRecordParentheses at
                    // 430 instead of EndRecord at 100.
                    SetCustomDisplayTextPosition(EndRecordParentheses, new Thickness(430, 100, 0, 0));
                    break;
                case MainPageViewModel.CustomPatternEnum.Normal_RepeatRecord: // normal + repeat record
                    // Repeat diagrams show three record blocks, using the numbered
                    // RecordTermLineBreaks, DuringRecord and OneTime/TwoTime/ThreeTime labels with
                    // DeadTime labels between them.
                    ViewModel.CustomPrisetImage = new Windows.UI.Xaml.Media.Imaging.BitmapImage(new Uri("ms-appx:///image/CustomPriset_Normal_RepeatRecord.jpg"));                    
                    SetCustomDisplayTextPosition(RecordTermLineBreaks1, new Thickness(-34, 152, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord1, new Thickness(-34, 270, 0, 0));
                    SetCustomDisplayTextPosition(OneTime, new Thickness(-34, 198, 0, 0));                    
                    SetCustomDisplayTextPosition(DeadTime1, new Thickness(119, 304, 0, 0));
                    SetCustomDisplayTextPosition(RecordTermLineBreaks2, new Thickness(268, 152, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord2, new Thickness(268, 270, 0, 0));
                    SetCustomDisplayTextPosition(TwoTime, new Thickness(268, 198, 0, 0));
                    SetCustomDisplayTextPosition(DeadTime2, new Thickness(421, 304, 0, 0));                    
                    SetCustomDisplayTextPosition(RecordTermLineBreaks3, new Thickness(525, 152, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord3, new Thickness(525, 270, 0, 0));
                    SetCustomDisplayTextPosition(ThreeTime, new Thickness(525, 198, 0, 0));

                    // The match is on the exact culture name. zh-CN and zh-TW use the single-line
                    // StartKey and StopKey at top 100, while every other culture, including other
                    // Chinese names, uses the line-break variants at top 90.
                    cultureName = CultureInfo.CurrentUICulture.Name;
                    if (cultureName == "zh-CN" || cultureName == "zh-TW")
                    {
                        SetCustomDisplayTextPosition(StartKey, new Thickness(-165, 100, 0, 0));
                        SetCustomDisplayTextPosition(StopKey, new Thickness(612, 100, 0, 0));
                    }
                    else
                    {
                        SetCustomDisplayTextPosition(StartKeyLineBreaks, new Thickness(-165, 90, 0, 0));
                        SetCustomDisplayTextPosition(StopKeyLineBreaks, new Thickness(612, 90, 0, 0));
                    }                        

                    // Korean ("ko" or "ko-KR") joins the two Chinese cultures only for the
                    // Repetition labels, which sit at top 100 for those cultures and at top 90
                    // otherwise.
                    if (cultureName == "zh-CN" || cultureName == "zh-TW" || cultureName == "ko" || cultureName == "ko-KR")
                    {
                        SetCustomDisplayTextPosition(Repetition1, new Thickness(136, 100, 0, 0));
                        SetCustomDisplayTextPosition(Repetition2, new Thickness(438, 100, 0, 0));
                    }
                    else
                    {
                        SetCustomDisplayTextPosition(Repetition1, new Thickness(136, 90, 0, 0));
                        SetCustomDisplayTextPosition(Repetition2, new Thickness(438, 90, 0, 0));
                    }                     
                    break;
                // This is the Normal_StopTrig layout with StartKey moved to -536 and
                // StartTriggerGenerated1 added before the record.
                case MainPageViewModel.CustomPatternEnum.Normal_StartTrig_StopTrig: // normal + start trigger + stop trigger
                    ViewModel.CustomPrisetImage = new Windows.UI.Xaml.Media.Imaging.BitmapImage(new Uri("ms-appx:///image/CustomPriset_Normal_StartStopTrig.jpg"));                    
                    SetCustomDisplayTextPosition(StartKey, new Thickness(-536, 100, 0, 0));
                    SetCustomDisplayTextPosition(RecordTerm1, new Thickness(-62, 170, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord1, new Thickness(-62, 270, 0, 0));
                    SetCustomDisplayTextPosition(StartTriggerGenerated1, new Thickness(-170, 90, 0, 0));
                    SetCustomDisplayTextPosition(StopTriggerGenerated1, new Thickness(44, 90, 0, 0));
                    SetCustomDisplayTextPosition(EndRecordParentheses, new Thickness(430, 100, 0, 0));
                    break;
                case MainPageViewModel.CustomPatternEnum.Normal_StartTrig_RepeatRecord: // normal + start trigger +repeat record
                    // The repeat layout with start triggers shifts the blocks left (-204, 194,
                    // 536) and puts a StartTriggerGenerated label before each block.
                    ViewModel.CustomPrisetImage = new Windows.UI.Xaml.Media.Imaging.BitmapImage(new Uri("ms-appx:///image/CustomPriset_Normal_StartTrigRepeatRecord.jpg"));                    
                    SetCustomDisplayTextPosition(RecordTermLineBreaks1, new Thickness(-204, 152, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord1, new Thickness(-204, 270, 0, 0));
                    SetCustomDisplayTextPosition(OneTime, new Thickness(-204, 198, 0, 0));
                    SetCustomDisplayTextPosition(StartTriggerGenerated1, new Thickness(-340, 90, 0, 0));
                    SetCustomDisplayTextPosition(DeadTime1, new Thickness(-53, 304, 0, 0));
                    SetCustomDisplayTextPosition(RecordTermLineBreaks2, new Thickness(194, 152, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord2, new Thickness(194, 270, 0, 0));
                    SetCustomDisplayTextPosition(TwoTime, new Thickness(194, 198, 0, 0));
                    SetCustomDisplayTextPosition(StartTriggerGenerated2, new Thickness(58, 90, 0, 0));
                    SetCustomDisplayTextPosition(DeadTime2, new Thickness(345, 304, 0, 0));
                    SetCustomDisplayTextPosition(RecordTermLineBreaks3, new Thickness(536, 152, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord3, new Thickness(536, 270, 0, 0));
                    SetCustomDisplayTextPosition(ThreeTime, new Thickness(536, 198, 0, 0));
                    SetCustomDisplayTextPosition(StartTriggerGenerated3, new Thickness(456, 90, 0, 0));

                    // Same culture rule as for Normal_RepeatRecord, with the start key at -536
                    // because of the leading start trigger.
                    cultureName = CultureInfo.CurrentUICulture.Name;
                    if (cultureName == "zh-CN" || cultureName == "zh-TW")
                    {
                        SetCustomDisplayTextPosition(StartKey, new Thickness(-536, 100, 0, 0));
                        SetCustomDisplayTextPosition(StopKey, new Thickness(612, 100, 0, 0));
                    }
                    else
                    {
                        SetCustomDisplayTextPosition(StartKeyLineBreaks, new Thickness(-536, 90, 0, 0));
                        SetCustomDisplayTextPosition(StopKeyLineBreaks, new Thickness(612, 90, 0, 0));
                    }                      
                    break;
                case MainPageViewModel.CustomPatternEnum.Normal_StopTrig_RepeatRecord: // normal + stop trigger + repeat record
                    // The stop-trigger repeat layout always uses the single-line StartKey and
                    // StopKey, with no culture check, and puts a StopTriggerGenerated label after
                    // the first two blocks.
                    ViewModel.CustomPrisetImage = new Windows.UI.Xaml.Media.Imaging.BitmapImage(new Uri("ms-appx:///image/CustomPriset_Normal_StopTrigRepeatRecord.jpg"));                    
                    SetCustomDisplayTextPosition(StartKey, new Thickness(-165, 100, 0, 0));
                    SetCustomDisplayTextPosition(StopKey, new Thickness(498, 100, 0, 0));
                    SetCustomDisplayTextPosition(RecordTermLineBreaks1, new Thickness(-62, 152, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord1, new Thickness(-62, 270, 0, 0));
                    SetCustomDisplayTextPosition(OneTime, new Thickness(-62, 198, 0, 0));
                    SetCustomDisplayTextPosition(DeadTime1, new Thickness(61, 304, 0, 0));
                    SetCustomDisplayTextPosition(StopTriggerGenerated1, new Thickness(44, 90, 0, 0));
                    SetCustomDisplayTextPosition(RecordTermLineBreaks2, new Thickness(182, 140, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord2, new Thickness(182, 270, 0, 0));
                    SetCustomDisplayTextPosition(TwoTime, new Thickness(182, 198, 0, 0));
                    SetCustomDisplayTextPosition(DeadTime2, new Thickness(305, 304, 0, 0));
                    SetCustomDisplayTextPosition(StopTriggerGenerated2, new Thickness(288, 90, 0, 0));
                    SetCustomDisplayTextPosition(RecordTermLineBreaks3, new Thickness(410, 152, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord3, new Thickness(410, 270, 0, 0));
                    SetCustomDisplayTextPosition(ThreeTime, new Thickness(410, 198, 0, 0));
                    break;
                case MainPageViewModel.CustomPatternEnum.Normal_StartTrig_StopTrig_RepeatRecord: // normal + start trigger + stop trigger + repeat record                    
                    // This case combines both trigger labels for each block and, like the
                    // start-trigger repeat case, uses the culture rule for the keys.
                    ViewModel.CustomPrisetImage = new Windows.UI.Xaml.Media.Imaging.BitmapImage(new Uri("ms-appx:///image/CustomPriset_Normal_StartStopTrigRepeatRecord.jpg"));                    
                    SetCustomDisplayTextPosition(RecordTermLineBreaks1, new Thickness(-232, 152, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord1, new Thickness(-232, 270, 0, 0));
                    SetCustomDisplayTextPosition(OneTime, new Thickness(-232, 198, 0, 0));
                    SetCustomDisplayTextPosition(StartTriggerGenerated1, new Thickness(-340, 90, 0, 0));
                    SetCustomDisplayTextPosition(StopTriggerGenerated1, new Thickness(-126, 90, 0, 0));
                    SetCustomDisplayTextPosition(DeadTime1, new Thickness(-109, 304, 0, 0));
                    SetCustomDisplayTextPosition(RecordTermLineBreaks2, new Thickness(166, 152, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord2, new Thickness(166, 270, 0, 0));
                    SetCustomDisplayTextPosition(TwoTime, new Thickness(166, 198, 0, 0));
                    SetCustomDisplayTextPosition(StartTriggerGenerated2, new Thickness(58, 90, 0, 0));
                    SetCustomDisplayTextPosition(StopTriggerGenerated2, new Thickness(272, 90, 0, 0));
                    SetCustomDisplayTextPosition(DeadTime2, new Thickness(289, 304, 0, 0));
                    SetCustomDisplayTextPosition(RecordTermLineBreaks3, new Thickness(536, 152, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord3, new Thickness(536, 270, 0, 0));
                    SetCustomDisplayTextPosition(ThreeTime, new Thickness(536, 198, 0, 0));
                    SetCustomDisplayTextPosition(StartTriggerGenerated3, new Thickness(456, 90, 0, 0));

                    cultureName = CultureInfo.CurrentUICulture.Name;
                    if (cultureName == "zh-CN" || cultureName == "zh-TW")
                    {
                        SetCustomDisplayTextPosition(StartKey, new Thickness(-536, 100, 0, 0));
                        SetCustomDisplayTextPosition(StopKey, new Thickness(612, 100, 0, 0));
                    }
                    else
                    {
                        SetCustomDisplayTextPosition(StartKeyLineBreaks, new Thickness(-536, 90, 0, 0));
                        SetCustomDisplayTextPosition(StopKeyLineBreaks, new Thickness(612, 90, 0, 0));
                    }

                    break;
                case MainPageViewModel.CustomPatternEnum.Interval: // interval time
                    // Interval diagrams show the first record (OneTime) and a later one (NTimes)
                    // with IntervalTerm between them, ending with EndRecord at 580.
                    ViewModel.CustomPrisetImage = new Windows.UI.Xaml.Media.Imaging.BitmapImage(new Uri("ms-appx:///image/CustomPriset_IntervalTime.jpg"));                    
                    SetCustomDisplayTextPosition(StartKey, new Thickness(-165, 100, 0, 0));
                    SetCustomDisplayTextPosition(EndRecord, new Thickness(580, 100, 0, 0));
                    SetCustomDisplayTextPosition(RecordTerm1, new Thickness(-34, 170, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord1, new Thickness(-34, 270, 0, 0));
                    SetCustomDisplayTextPosition(IntervalTerm, new Thickness(75, 135, 0, 0));
                    SetCustomDisplayTextPosition(RecordTerm2, new Thickness(445, 170, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord2, new Thickness(445, 270, 0, 0));
                    SetCustomDisplayTextPosition(OneTime, new Thickness(-34, 198, 0, 0));
                    SetCustomDisplayTextPosition(NTimes, new Thickness(445, 198, 0, 0));
                    break;
                case MainPageViewModel.CustomPatternEnum.Interval_StartTrig: // interval time + start trigger
                    ViewModel.CustomPrisetImage = new Windows.UI.Xaml.Media.Imaging.BitmapImage(new Uri("ms-appx:///image/CustomPriset_IntervalTime_StartTrig.jpg"));                    
                    SetCustomDisplayTextPosition(StartKey, new Thickness(-536, 100, 0, 0));
                    SetCustomDisplayTextPosition(EndRecord, new Thickness(580, 100, 0, 0));
                    SetCustomDisplayTextPosition(RecordTerm1, new Thickness(-34, 170, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord1, new Thickness(-34, 270, 0, 0));
                    SetCustomDisplayTextPosition(StartTriggerGenerated1, new Thickness(-170, 90, 0, 0));                   
                    // With a start trigger the IntervalTerm label moves left from 75 to 5, and
                    // StartTriggerGenerated2 appears before the second record.
                    SetCustomDisplayTextPosition(IntervalTerm, new Thickness(5, 135, 0, 0));
                    SetCustomDisplayTextPosition(RecordTerm2, new Thickness(445, 170, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord2, new Thickness(445, 270, 0, 0));                    
                    SetCustomDisplayTextPosition(StartTriggerGenerated2, new Thickness(310, 90, 0, 0));
                    SetCustomDisplayTextPosition(OneTime, new Thickness(-34, 198, 0, 0));
                    SetCustomDisplayTextPosition(NTimes, new Thickness(445, 198, 0, 0));
                    break;
                case MainPageViewModel.CustomPatternEnum.StartTime: // start time
                    // The start time takes the slot just before the record (-165) and pushes
                    // StartKey out to -536.
                    ViewModel.CustomPrisetImage = new Windows.UI.Xaml.Media.Imaging.BitmapImage(new Uri("ms-appx:///image/CustomPriset_StartTime.jpg"));                    
                    SetCustomDisplayTextPosition(StartKey, new Thickness(-536, 100, 0, 0));
                    SetCustomDisplayTextPosition(EndRecord, new Thickness(100, 100, 0, 0));
                    SetCustomDisplayTextPosition(RecordTerm1, new Thickness(-34, 170, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord1, new Thickness(-34, 270, 0, 0));
                    SetCustomDisplayTextPosition(StartTime, new Thickness(-165, 100, 0, 0));
                    break;
                case MainPageViewModel.CustomPatternEnum.StartTime_StartTrig: // start time + start trigger
                    ViewModel.CustomPrisetImage = new Windows.UI.Xaml.Media.Imaging.BitmapImage(new Uri("ms-appx:///image/CustomPriset_StartTime_StartTrig.jpg"));                   
                    SetCustomDisplayTextPosition(StartKey, new Thickness(-536, 100, 0, 0));
                    SetCustomDisplayTextPosition(EndRecord, new Thickness(100, 100, 0, 0));
                    SetCustomDisplayTextPosition(RecordTerm1, new Thickness(-34, 170, 0, 0));
                    SetCustomDisplayTextPosition(StartTriggerGenerated1, new Thickness(-170, 90, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord1, new Thickness(-34, 270, 0, 0));
                    // When a start trigger is also present, StartTime moves further left to -345
                    // so StartTriggerGenerated1 fits at -170.
                    SetCustomDisplayTextPosition(StartTime, new Thickness(-345, 100, 0, 0));
                    break;
                case MainPageViewModel.CustomPatternEnum.StartTime_StopTrig: // start time + stop trigger
                    ViewModel.CustomPrisetImage = new Windows.UI.Xaml.Media.Imaging.BitmapImage(new Uri("ms-appx:///image/CustomPriset_StartTime_StopTrig.jpg"));                    
                    SetCustomDisplayTextPosition(StartKey, new Thickness(-536, 100, 0, 0));
                    SetCustomDisplayTextPosition(RecordTerm1, new Thickness(-62, 170, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord1, new Thickness(-62, 270, 0, 0));
                    SetCustomDisplayTextPosition(StopTriggerGenerated1, new Thickness(44, 90, 0, 0));
                    SetCustomDisplayTextPosition(EndRecordParentheses, new Thickness(430, 100, 0, 0));
                    SetCustomDisplayTextPosition(StartTime, new Thickness(-165, 100, 0, 0));
                    break;
                case MainPageViewModel.CustomPatternEnum.StartTime_StartTrig_StopTrig: // start time+ start trigger + + stop trigger
                    ViewModel.CustomPrisetImage = new Windows.UI.Xaml.Media.Imaging.BitmapImage(new Uri("ms-appx:///image/CustomPriset_StartTime_StartStopTrig.jpg"));                    
                    SetCustomDisplayTextPosition(StartKey, new Thickness(-536, 100, 0, 0));
                    SetCustomDisplayTextPosition(RecordTerm1, new Thickness(-62, 170, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord1, new Thickness(-62, 270, 0, 0));
                    SetCustomDisplayTextPosition(StartTriggerGenerated1, new Thickness(-170, 90, 0, 0));
                    SetCustomDisplayTextPosition(StopTriggerGenerated1, new Thickness(44, 90, 0, 0));
                    SetCustomDisplayTextPosition(EndRecordParentheses, new Thickness(430, 100, 0, 0));
                    SetCustomDisplayTextPosition(StartTime, new Thickness(-345, 100, 0, 0));
                    break;
                case MainPageViewModel.CustomPatternEnum.StartTime_Interval: // start time + interval time
                    ViewModel.CustomPrisetImage = new Windows.UI.Xaml.Media.Imaging.BitmapImage(new Uri("ms-appx:///image/CustomPriset_StartTime_IntervalTime.jpg"));                    
                    SetCustomDisplayTextPosition(StartKey, new Thickness(-536, 100, 0, 0));
                    SetCustomDisplayTextPosition(EndRecord, new Thickness(580, 100, 0, 0));
                    SetCustomDisplayTextPosition(RecordTerm1, new Thickness(-34, 170, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord1, new Thickness(-34, 270, 0, 0));                    
                    SetCustomDisplayTextPosition(IntervalTerm, new Thickness(75, 135, 0, 0));
                    SetCustomDisplayTextPosition(RecordTerm2, new Thickness(445, 170, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord2, new Thickness(445, 270, 0, 0));
                    SetCustomDisplayTextPosition(StartTime, new Thickness(-165, 100, 0, 0));
                    SetCustomDisplayTextPosition(OneTime, new Thickness(-34, 198, 0, 0));
                    SetCustomDisplayTextPosition(NTimes, new Thickness(445, 198, 0, 0));
                    break;
                case MainPageViewModel.CustomPatternEnum.StartTime_StartTrig_Interval: // start time + start trigger + + interval time
                    ViewModel.CustomPrisetImage = new Windows.UI.Xaml.Media.Imaging.BitmapImage(new Uri("ms-appx:///image/CustomPriset_StartTime_StartTrig_IntervalTime.jpg"));                    
                    SetCustomDisplayTextPosition(StartKey, new Thickness(-536, 100, 0, 0));
                    SetCustomDisplayTextPosition(EndRecord, new Thickness(580, 100, 0, 0));
                    SetCustomDisplayTextPosition(RecordTerm1, new Thickness(-34, 170, 0, 0));
                    SetCustomDisplayTextPosition(StartTriggerGenerated1, new Thickness(-170, 90, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord1, new Thickness(-34, 270, 0, 0));
                    SetCustomDisplayTextPosition(IntervalTerm, new Thickness(5, 135, 0, 0));
                    SetCustomDisplayTextPosition(RecordTerm2, new Thickness(445, 170, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord2, new Thickness(445, 270, 0, 0));                    
                    SetCustomDisplayTextPosition(StartTriggerGenerated2, new Thickness(310, 90, 0, 0));
                    SetCustomDisplayTextPosition(StartTime, new Thickness(-345, 100, 0, 0));
                    SetCustomDisplayTextPosition(OneTime, new Thickness(-34, 198, 0, 0));
                    SetCustomDisplayTextPosition(NTimes, new Thickness(445, 198, 0, 0));
                    break;
                case MainPageViewModel.CustomPatternEnum.WindowRecord: // window record
                    // Window record uses its own layout. DuringRecord1 sits inside the window at
                    // top 135 instead of below it at 270.
                    ViewModel.CustomPrisetImage = new Windows.UI.Xaml.Media.Imaging.BitmapImage(new Uri("ms-appx:///image/CustomPriset_WindowRecord.jpg"));                    
                    SetCustomDisplayTextPosition(StartKey, new Thickness(-217, 100, 0, 0));
                    SetCustomDisplayTextPosition(StopKey, new Thickness(270, 100, 0, 0));       
                    SetCustomDisplayTextPosition(RecordTerm1, new Thickness(135, 170, 0, 0));
                    SetCustomDisplayTextPosition(DuringRecord1, new Thickness(30, 135, 0, 0));                    
                    break;             
                // The NumberOfCustomPattern sentinel and any unlisted value draw nothing, but the
                // toggles are still worked out below.
                default:
                    break;
            }
            // Must run after CustomDisplayAllClear, which already ran at the start of this method,
            // because it only ever switches toggles to Visible.
            SetCustomDisplayButton(inCustomPattern);
        }

        /// <summary>
        /// Backing field for the lazily created command; it stays null until the property is first
        /// read.
        /// </summary>
        private DelegateCommand<string> _ChangeCustomSetting;
        public DelegateCommand<string> ChangeCustomSetting
        {
            // Created on first read and then reused, so bindings always receive the same instance.
            // No can-execute predicate is given, so the command is always enabled.
            get { return _ChangeCustomSetting ?? (_ChangeCustomSetting = new DelegateCommand<string>(ExecuteChangeCustomSetting)); }
        }

        /// <summary>
        /// The string parameter is ignored: any change to a custom toggle recomputes the whole OK
        /// state and redraws the diagram from the view-model's current flags.
        /// </summary>
        private void ExecuteChangeCustomSetting(string SettingType)
        {
            UpdateOKButtonEnabled();
            UpdateCustomDisplay();
        }
    }
}
