/*
 * Keeps the main page's print-related enable flags and feed-button brushes in step with the
 * measuring state, the print-key status and print prohibition, and sends sampling-time changes to
 * the device. Each Update method writes its properties inside a UI dispatcher callback. UpdateAll
 * runs them in a fixed order and then recomputes the maintenance settings button.
 * SendCmdSamplingTimeChange picks a command and payload by record type, sends nothing when the
 * stored sampling time already matches, sets the printer, SSD and memory button flags after each
 * send, and rereads parameters when the reply is not an ACK.
 */
using Unity;
using Omniace.Models;
using static Omniace.Models.RAPrinter;
using Prism.Commands;
using Prism.Unity.Windows;
using RA3100FileConverterWPF;
using System;
using System.Threading.Tasks;
using Windows.Graphics.Display;
using Windows.UI;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : Prism.Windows.Mvvm.ViewModelBase
    {
        /// <summary>
        /// Recomputes every print-related flag in turn, awaiting the screenshot and text-printing
        /// updates so that each one's dispatcher callback has run before the next starts.
        /// </summary>
        public async Task UpdateAll()
        {
            UpdatePrintFeedingEnabled();
            await UpdatePrintScreenShotEnable();
            await UpdateTextPrintingEnabled();
            // The Task returned here is not awaited, so UpdateAll goes on to queue the maintenance
            // update without waiting for the feed-button update to finish.
            UpdatePrintEnable();

            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // Maintenance settings are enabled only when the Saisei button is unchecked and
                // the print key is either Invalid or TestPrinting. For example, status Feeding
                // gives false whatever the button state.
                SettingListBtnEnabled_Maintenance = (!SaiseiBtnChecked && (PrintStatus == PrintKeyStatusEnum.Invalid || PrintStatus == PrintKeyStatusEnum.TestPrinting));
            });
        }

        /// <summary>
        /// Because this is async void, callers can neither await it nor observe its exceptions. It
        /// only hands UpdatePrintEnable to Dispatcher.RunTaskAsync.
        /// </summary>
        async void InvokeDispatcherTask()
        {
           await Dispatcher.RunTaskAsync(UpdatePrintEnable);
        }

        /// <summary>
        /// Despite its name, this sets the feed button's enabled flag and its three brushes. The
        /// writes run on the UI thread because these properties drive the view.
        /// </summary>
        public async Task UpdatePrintEnable()
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // Feeding is blocked by any active print-key status, by print prohibition, or
                // while measuring with printer recording active, which needs both RecordActive ==
                // 1 and PrintActive.
                if (PrintStatus != PrintKeyStatusEnum.Invalid ||
                    PrintProhibit == true ||
                    (MeasureState != MeasureStateEnum.Idle && MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive == 1 && MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.PrintActive))
                {
                    PrintFeedingEnabled = false;
                    // While a feed is in progress the brushes are left untouched, so the button
                    // keeps its current look even though it is disabled.
                    if (PrintStatus != PrintKeyStatusEnum.Feeding)
                    {
                        FeedBtnBorderBrush = new SolidColorBrush(Constant.DisabledColor);
                        FeedBtnBackground = new SolidColorBrush(Constant.DisabledBackgroundColor);
                        FeedBtnForeground = new SolidColorBrush(Constant.DisabledForegroundColor);
                    }
                }
                else
                {
                    PrintFeedingEnabled = true;
                    FeedBtnBorderBrush = new SolidColorBrush(Constant.UnCheckedColor);
                    FeedBtnBackground = new SolidColorBrush(Constant.UnCheckedBackgroundColor);
                    FeedBtnForeground = new SolidColorBrush(Constant.UnCheckedForegroundColor);
                }
            });
        }

        /// <summary>
        /// The screenshot print is allowed only in the one combination tested below; every other
        /// path falls through to false.
        /// </summary>
        async Task UpdatePrintScreenShotEnable()
        {

            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                if (MeasureState == MeasureStateEnum.Idle)
                {
                    // LongPressed is accepted alongside Invalid here, unlike the text-printing
                    // check, so a long press still leaves the screenshot print available when idle
                    // and not prohibited.
                    if (PrintStatus == PrintKeyStatusEnum.Invalid || PrintStatus == PrintKeyStatusEnum.LongPressed)
                    {
                        if (PrintProhibit == false)
                        {
                            PrintScreenShotEnable = true;
                            // The return skips the false assignment below, which catches every
                            // other case.
                            return;
                        }
                    }
                }
                PrintScreenShotEnable = false;
            });
        }

        /// <summary>
        /// Sets the Monitor and Saisei text-printing flags as a pair from four mutually exclusive
        /// cases, tested in order.
        /// </summary>
        async Task UpdateTextPrintingEnabled()
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // This case covers idle, no print key and not prohibited. Idle with Invalid but
                // prohibited fails here, fails the two scroll checks and the measuring check, and
                // ends with both flags false.
                if (MeasureState == MeasureStateEnum.Idle && PrintStatus == PrintKeyStatusEnum.Invalid && PrintProhibit == false)
                {
                    TextPrintingEnabledMonitor = true;
                    TextPrintingEnabledSaisei = true;
                }
                else
                {
                    // During either scroll printing, Monitor text printing stays available but
                    // Saisei does not, unless the built-in printer is closing its record.
                    if (PrintStatus == PrintKeyStatusEnum.YTScrollMonitorPrinting &&
                        MainControl.BuiltInPrinter.Status != PrinterFuncStatus.RecordClosing)
                    {
                        TextPrintingEnabledMonitor = true;
                        TextPrintingEnabledSaisei = false;
                    }
                    else if (PrintStatus == PrintKeyStatusEnum.YTScrollRecordPrinting &&
                        MainControl.BuiltInPrinter.Status != PrinterFuncStatus.RecordClosing)
                    {
                        TextPrintingEnabledMonitor = true;
                        TextPrintingEnabledSaisei = false;
                    }
                    else if (MeasureState != MeasureStateEnum.Idle &&
                        (MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive == 0 || !MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.PrintActive) &&
                        PrintStatus == PrintKeyStatusEnum.Invalid)
                    {
                        // Measuring without active printer recording (RecordActive 0 or
                        // PrintActive false) and with no print key enables both flags.
                        TextPrintingEnabledMonitor = true;
                        TextPrintingEnabledSaisei = true;
                    }
                    else
                    {
                        TextPrintingEnabledMonitor = false;
                        TextPrintingEnabledSaisei = false;
                    }
                }
            });
        }

        /// <summary>
        /// The selected index is used both as the SamplingTimeSelect value and as the number sent
        /// in the command payload. Each payload puts the value in the second comma-separated field
        /// and leaves the other fields empty unless stated.
        /// </summary>
        public async Task SendCmdSamplingTimeChange(int selectedIndex, RecordType recordType)
        {
            // When sending is disabled the method returns before any command or button change, so
            // result stays null and no reread happens.
            if (SendCmdSamplingTimeEnable == false)
                return;

            // Stays null when no command is sent because the stored value already matches, which
            // also skips the reread at the end.
            ComRACentral.CmdResult result = null;
            switch (recordType)
            {
                case RecordType.SSD:
                    var ssdRecParameter = MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter;
                    // Both 22 and 63 are treated as the external selection here: the stored value
                    // is compared with EXTERNAL and 63 is sent.
                    if ((selectedIndex == 22) || (selectedIndex == 63))
                    {
                        if (ssdRecParameter.SamplingTime.Value != SamplingTime.SamplingTimeSelect.EXTERNAL)
                        {
                            // 外部入力の場合は外部入力に変更する
                            result = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S03, ",63,,");

                            PrinterBtnIsEnabled = false;
                            SsdBtnIsEnabled = true;
                            MemoryBtnIsEnabled = false;
                        }
                    }
                    else
                    {
                        // Example: index 5 with a stored value other than 5 sends S03 with ",5,,",
                        // enables the printer and SSD buttons, and enables memory only in RandD
                        // control mode.
                        if (ssdRecParameter.SamplingTime.Value != (SamplingTime.SamplingTimeSelect)selectedIndex)
                        {
                            result = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S03, "," + selectedIndex + ",,");

                            PrinterBtnIsEnabled = true;
                            SsdBtnIsEnabled = true;
                            MemoryBtnIsEnabled = MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD;
                        }
                    }
                    break;
                case RecordType.Memory:
                    var memRecParameter = MainControl.RA3100.RA3100RecordParameter.MemRecordParameter;
                    // Memory uses 26 instead of 22 as its alternate external index and sends S02
                    // with an eight-field payload.
                    if ((selectedIndex == 26) || (selectedIndex == 63))
                    {
                        if (memRecParameter.SamplingTime.Value != SamplingTime.SamplingTimeSelect.EXTERNAL)
                        {
                            // 外部入力の場合は外部入力に変更する
                            result = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S02, ",63,,,,,,");

                            PrinterBtnIsEnabled = false;
                            SsdBtnIsEnabled = false;
                            MemoryBtnIsEnabled = MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD;
                        }
                    }
                    else
                    {
                        if (memRecParameter.SamplingTime.Value != (SamplingTime.SamplingTimeSelect)selectedIndex)
                        {
                            // The button flags are set before the reply is checked, so they change
                            // even when the device rejects the command.
                            result = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S02, "," + selectedIndex + ",,,,,,");

                            PrinterBtnIsEnabled = true;
                            SsdBtnIsEnabled = true;
                            MemoryBtnIsEnabled = MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD;
                        }
                    }
                    break;
                case RecordType.Printer:
                    var prnRecParameter = MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter;
                    AnySpeed anySpeed = prnRecParameter.SamplingTime.AnySpeed;
                    // The source flag is placed in the sixth payload field of the plain-index
                    // branch, so the any-speed on/off state is sent back unchanged with the new
                    // index.
                    string source = prnRecParameter.AnySpeedActive ? "1" : "0";

                    // && binds tighter than ||, so this reads as (13 with any-speed off) or 63.
                    // Index 13 splits between the external and user branches depending on
                    // AnySpeedActive.
                    if ((selectedIndex == 13) && (!prnRecParameter.AnySpeedActive) || (selectedIndex == 63))
                    {
                        // 随意設定値、外部入力の場合は外部入力に変更する
                        if (prnRecParameter.SamplingTime.Value != SamplingTime.SamplingTimeSelect.EXTERNAL)
                        {
                            result = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S04, ",63,,,,0,,");

                            PrinterBtnIsEnabled = true;
                            SsdBtnIsEnabled = false;
                            MemoryBtnIsEnabled = false;
                        }
                    }
                    else if ((selectedIndex == 13) && (prnRecParameter.AnySpeedActive) || (selectedIndex == 48))
                    {
                        // 随意設定値の場合
                        if ((prnRecParameter.SamplingTime.Value != SamplingTime.SamplingTimeSelect.USER) ||
                            (anySpeed.SpeedValue != prnRecParameter.SamplingTime.AnySpeed.SpeedValue) ||
                            (anySpeed.SpeedUnit != prnRecParameter.SamplingTime.AnySpeed.SpeedUnit))
                        {
                            // Example: SpeedValue 10 with a unit whose int value is 2 gives
                            // ",63,,,,1,10,2". Field six is 1 and the speed value and unit follow
                            // it.
                            result = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S04, ",63,,,,1," + anySpeed.SpeedValue + "," + (int)anySpeed.SpeedUnit);

                            PrinterBtnIsEnabled = true;
                            SsdBtnIsEnabled = true;
                            MemoryBtnIsEnabled = MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD;
                        }
                    }
                    else
                    {
                        if (prnRecParameter.SamplingTime.Value != (SamplingTime.SamplingTimeSelect)selectedIndex)
                        {
                            // Example: index 4 with any-speed active gives ",4,,,,1,,".
                            result = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S04, "," + selectedIndex + ",,,," + source + ",,");

                            PrinterBtnIsEnabled = true;
                            SsdBtnIsEnabled = true;
                            MemoryBtnIsEnabled = MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD;
                        }
                    }
                    break;
                default:
                    // Record types not matched above fall back to the printer parameters and S04,
                    // but with the shorter five-field payload.
                    var defaultRecParameter = MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter;
                    if ((selectedIndex == 26) || (selectedIndex == 63))
                    {
                        if (defaultRecParameter.SamplingTime.Value != SamplingTime.SamplingTimeSelect.EXTERNAL)
                        {
                            result = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S04, ",63,,,");

                            PrinterBtnIsEnabled = true;
                            SsdBtnIsEnabled = false;
                            MemoryBtnIsEnabled = false;
                        }
                    }
                    else
                    {
                        if (defaultRecParameter.SamplingTime.Value != (SamplingTime.SamplingTimeSelect)selectedIndex)
                        {
                            result = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.S04, "," + selectedIndex + ",,,");

                            PrinterBtnIsEnabled = true;
                            SsdBtnIsEnabled = true;
                            MemoryBtnIsEnabled = MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD;
                        }
                    }
                    break;
            }

            // A null result means nothing was sent. Any reply other than ACK triggers
            // UpdateParameterFromGBM so the local parameters are reloaded from the device.
            if ((result != null) && (result.Ret != ComRACentral.CmdResult.Result.ACK))
            {
                // 不正な指定アプリで再読み出し
                UpdateParameterFromGBM();
            }
        }
    }
}
