/*
 * Handlers for remote commands whose parameters arrive as a string array, mostly read from index 0
 * (the FTP handler also reads index 1). Each one checks the view model's current state, changes
 * view-model properties or calls the built-in printer or server objects, and often then polls a
 * view-model flag in a bounded delay loop until the state settles or the time runs out. Some
 * handlers run their parsing on the UI dispatcher. Most return an int: -1 when the command is
 * refused, otherwise 0, a print-control code or a feed length.
 */
using Omniace.Models;
using static Omniace.Models.RA3100Server;
using System;
using System.Threading;
using System.Threading.Tasks;
using Windows.UI.Core;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : Prism.Windows.Mvvm.ViewModelBase
    {
        /// <summary>
        /// Runs on the dispatcher. A missing or empty first entry, a non-number, or a value outside
        /// 0..100 leaves the setting unchanged. Convert.ToBoolean maps 0 to false and any nonzero
        /// value to true, so "0" turns the option off while "1" or "57" turn it on.
        /// </summary>
        static async Task OutputBinaryDataHeaderFileSetProcess(string[] paramArray, MainPageViewModel viewModel, CoreDispatcher dispatcher)
        {
            await dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int param;
                int paramIndex = 0;
                int baseIndex = 0;
                if ((paramArray.Length > baseIndex) && (paramArray[baseIndex + paramIndex] != string.Empty))
                {
                    if (!int.TryParse(paramArray[baseIndex + paramIndex], out param) || (param < 0) || (param > 100))
                    {
                        return;
                    }
                    viewModel.IsOutputBinaryDataHeaderFile = Convert.ToBoolean(param);
                }
            });
        }

        /// <summary>
        /// The first entry must parse as an integer, since int.Parse throws otherwise. When idle
        /// and not prohibited, 0/1/2 select header, annotation or footer page printing. During YT
        /// scroll monitor or record printing, the same codes request an annotation type instead. In
        /// any other state nothing is changed or awaited.
        /// </summary>
        public static async Task TextPrintingEnabledMonitorProcess(string[] paramArray, MainPageViewModel viewModel, CoreDispatcher dispatcher)
        {
            int param;
            int paramIndex = 0;
            int baseIndex = 0;
            param = int.Parse(paramArray[baseIndex + paramIndex]);

            if ((viewModel.PrintStatus == PrintKeyStatusEnum.Waiting) && (viewModel.PrintProhibit == false))
            {
                switch (param)
                {
                    case 0:
                        viewModel.PrintStatus = PrintKeyStatusEnum.HeaderPagePrinting;
                        break;
                    case 1:
                        viewModel.PrintStatus = PrintKeyStatusEnum.AnotationPagePrinting;
                        break;
                    case 2:
                        viewModel.PrintStatus = PrintKeyStatusEnum.FooterPagePrinting;
                        break;
                    default:
                        break;
                }
                // Polls for up to 5 s, until the monitor flag is set and the status has returned
                // to Waiting. A timeout ends the method quietly. A code other than 0..2 changes
                // nothing but still waits here.
                int monCount = (500); // 10ms*500 = 5000ms
                do
                {
                    await Task.Delay(10);
                    if ((viewModel.TextPrintingEnabledMonitor == true) && (viewModel.PrintStatus == PrintKeyStatusEnum.Waiting))
                    {
                        break;
                    }
                    monCount--;
                } while (monCount != 0);
            }
            else if ((viewModel.PrintStatus == PrintKeyStatusEnum.YTScrollMonitorPrinting) ||
                    (viewModel.PrintStatus == PrintKeyStatusEnum.YTScrollRecordPrinting))
            {
                switch (param)
                {
                    case 0:
                        viewModel.ReqPrintAnotation = PrintAnotationType.Header;
                        break;
                    case 1:
                        viewModel.ReqPrintAnotation = PrintAnotationType.Anotation;
                        break;
                    case 2:
                        viewModel.ReqPrintAnotation = PrintAnotationType.Footer;
                        break;
                    default:
                        break;
                }
                // Waits up to 200 ms for the pending annotation request to be reset to Non. Timing
                // out is not reported to the caller.
                int monCount = (20); // 10ms*20 = 200ms
                do
                {
                    await Task.Delay(10);
                    if (viewModel.ReqPrintAnotation == PrintAnotationType.Non)
                    {
                        break;
                    }
                    monCount--;
                } while (monCount != 0);
            }

        }

        /// <summary>
        /// An empty first entry falls back to FeedLengthMonitor; otherwise the entry is parsed.
        /// Only a positive length drives the printer. Zero or a negative value returns unchanged
        /// without touching the status. The returned value is the length actually used.
        /// </summary>
        public static async Task<int> MakeTextFeedingTask(MainPageViewModel viewModel, string[] paramArray, CoreDispatcher dispatcher)
        {
            int feedLength = 0;
            CancellationTokenSource cts = null;
            try
            {
                int baseIndex = 0;
                int paramIndex = 0;
                if (paramArray[baseIndex + paramIndex] == string.Empty)
                {
                    feedLength = viewModel.FeedLengthMonitor;
                }
                else
                {
                    feedLength = int.Parse(paramArray[baseIndex + paramIndex]);
                }

                if (feedLength > 0)
                {
                    viewModel.PrintStatus = PrintKeyStatusEnum.SpecifiedLengthFeeding;
                    cts = new CancellationTokenSource();
                    // Publishes the token source on the printer so that code holding the printer
                    // can cancel this feed. The finally block clears it only if it is still this
                    // source, so a newer feed's source is not wiped.
                    viewModel.MainControl.BuiltInPrinter.WaitRevCmdCTS = cts;

                    await Task.Run(async () =>
                    {
                        await viewModel.MainControl.BuiltInPrinter.PrintTestPattern_Rotary(false);
                        // The printer is given 40 times the requested length, so a feed length of
                        // 25 emits 1000.
                        await viewModel.MainControl.BuiltInPrinter.EmitteringData(feedLength * 40);
                        viewModel.MainControl.BuiltInPrinter.SetPrintClose(null, Constant.PrinterEndMargin);
                        // After closing the print job, waits up to 1 s for PrintFeedingEnabled
                        // before the status is put back to Waiting.
                        int monCount = 100; // 10ms*100 = 1000ms
                        do
                        {
                            Thread.Sleep(10);
                            if (viewModel.PrintFeedingEnabled)
                            {
                                break;
                            }
                            monCount--;
                        } while (monCount != 0);

                    }, cts.Token).ConfigureAwait(false);

                }

            }
            catch (OperationCanceledException e)
            {
                // On cancellation the printer process is reset and the exception is rethrown, so
                // the caller still sees the cancellation. The finally block runs afterwards either
                // way.
                await viewModel.MainControl.BuiltInPrinter.ResetPrintProcess();
                throw e;
            }
            finally
            {
                // Uses the same condition under which the token source was created. If parsing
                // threw, feedLength is still 0 and this cleanup is skipped.
                if (feedLength > 0)
                {
                    cts.Dispose();
                    if (viewModel.MainControl.BuiltInPrinter.WaitRevCmdCTS == cts) { viewModel.MainControl.BuiltInPrinter.WaitRevCmdCTS = null; }
                    viewModel.PrintStatus = PrintKeyStatusEnum.Waiting;
                }
            }
            return (feedLength);
        }

        /// <summary>
        /// Copies the server's current Active, Authentication and MaxConnections into a temporary
        /// parameter set, so fields not given in the command keep their present values. Entry 0
        /// sets Active and entry 1 sets Authentication, each expected as 0 or 1. The result is 0 on
        /// success and -1 on a bad value or a server error.
        /// </summary>
        public static async Task<int> CommandSettingFtpServerProcess(string[] paramArray, MainPageViewModel viewModel, CoreDispatcher dispatcher)
        {
            int result = 0;

            FtpServerParameter TempFtpServerParameter = new FtpServerParameter();
            TempFtpServerParameter.Active = viewModel.MainControl.RA3100.RA3100Server.FtpServerParam.Active;
            TempFtpServerParameter.Authentication = viewModel.MainControl.RA3100.RA3100Server.FtpServerParam.Authentication;
            TempFtpServerParameter.MaxConnections = viewModel.MainControl.RA3100.RA3100Server.FtpServerParam.MaxConnections;

            await dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int active;
                int authentication;
                int paramIndex = 0;
                int baseIndex = 0;
                if ((paramArray.Length > baseIndex) && (paramArray[baseIndex + paramIndex] != string.Empty))
                {
                    if (!int.TryParse(paramArray[baseIndex + paramIndex], out active) || (active < 0) || (active > 1))
                    {
                        result = -1;
                    }
                    TempFtpServerParameter.Active = Convert.ToBoolean(active);
                }
                // Moves to the second entry; paramIndex stays 0, so index 1 is read.
                baseIndex = 1;
                if ((paramArray.Length > baseIndex) && (paramArray[baseIndex + paramIndex] != string.Empty))
                {
                    if (!int.TryParse(paramArray[baseIndex + paramIndex], out authentication) || (authentication < 0) || (authentication > 1))
                    {
                        result = -1;
                    }
                    TempFtpServerParameter.Authentication = Convert.ToBoolean(authentication);
                }
            });

            CmdResult cmdResult = null;
            // Sending happens after the dispatcher work has finished, so the temporary set already
            // holds the parsed values.
            cmdResult = await viewModel.MainControl.RA3100.RA3100Server.SetCmdFtpServerParameter(TempFtpServerParameter, dispatcher);
            await Task.Delay(100);
            // 本体ファイル保存
            await viewModel.MainControl.RA3100.RA3100Server.SaveSettingFile(viewModel.SettingFolder);
            // The settings file has already been saved by this point even when the server reports
            // an error. A Ret other than its type's default only logs Ret, command code and
            // parameter, and sets -1.
            if (cmdResult.Ret != default)
            {
                await UIErrorFile.OutputText("CommandSetting_FtpServer " + cmdResult.Ret + " " + cmdResult.CmdCode + " " + cmdResult.Param);
                result = -1;
            }
            return (result);
        }

        /// <summary>
        /// Refuses with -1 in maintenance status or when the first entry is empty. Entry "0" stops
        /// printing, "1" starts it, "2" prints the board graph and "3" triggers the long-press
        /// action. Any other code gives -1. The array must hold at least one entry.
        /// </summary>
        public static async Task<int> OnPrintingKeyShortPressed_exec(MainPageViewModel viewModel, string[] paramArray, CoreDispatcher dispatcher)
        {
            int printCtrl = 0;
            if (viewModel.MainControl.RA3100.RA3100Status.RecordStatus == RA3100Status.Status.Maintenance)
            {
                return (-1);
            }
            if (paramArray[0] != string.Empty)
            {
                switch (paramArray[0])
                {
                    // 印刷中止電文受信時動作
                    case "0":

                        // A printer error refuses the stop with -1 before any state is touched.
                        if (RAPrinter.CheckError(viewModel.MainControl.BuiltInPrinter.ResPrinter))
                        {
                            return (-1);
                        }

                        if (viewModel.PrintStopByExtPrintInEnable == false)
                        {
                            return (-1);
                        }
                        // Cursor printing is moved into its stop-checking state instead of raising
                        // the external stop event.
                        if (viewModel.PrintStatus == PrintKeyStatusEnum.YTScrollCursorPrinting)
                        {
                            viewModel.PrintStatus = PrintKeyStatusEnum.YTCursorPrintStopChecking;
                        }
                        else
                        {
                            if (viewModel.PrintStatus == PrintKeyStatusEnum.YTScrollMonitorPrinting)
                            {
                                // Only monitor printing returns 2 and marks the print control as
                                // coming from a UI command.
                                printCtrl = 2; // 追加印刷対応
                                viewModel.Doring_UICommandPrintControl_PENREC = true;
                            }
                            viewModel.MainControl.RA3100.RA3100Event.OnExtPrintStop(new ExtPrintEventArgs(ExtPrintEventArgs.SourceEnum.Command));
                        }
                        // Polls every 50 ms up to 1000 times (50 s) for Waiting. On timeout it
                        // still returns the code chosen above (0 or 2).
                        int maxCount = (1000); // 50ms*1000 = 50000ms
                        do
                        {
                            await Task.Delay(50);
                            if (viewModel.PrintStatus == PrintKeyStatusEnum.Waiting)
                            {
                                break;
                            }
                            maxCount--;
                        } while (maxCount != 0);
                        break;
                    case "1":
                        if (RAPrinter.CheckError(viewModel.MainControl.BuiltInPrinter.ResPrinter))
                        {
                            return (-1);
                        }

                        if (viewModel.PrintByExtPrintInEnable == false)
                        {
                            return (-1);
                        }
                        // A start request returns 1 once the printer and enable checks pass.
                        printCtrl = 1;

                        viewModel.Doring_UICommandPrintControl_PENREC = true;
                        viewModel.MainControl.RA3100.RA3100Event.OnExtPrintStart(new ExtPrintEventArgs(ExtPrintEventArgs.SourceEnum.Command));
                        // Waits up to 500 ms for PrintStopByExtPrintInEnable to turn true after
                        // the start event. It returns 1 even if the wait times out.
                        int extCount = (50); // 10ms*50 = 500ms
                        do
                        {
                            await Task.Delay(10);
                            if (viewModel.PrintStopByExtPrintInEnable == true)
                            {
                                break;
                            }
                            extCount--;
                        } while (extCount != 0);
                        break;
                    case "2":
                        if (viewModel.PrintByPrintBtnClickEnable == true)
                        {
                            viewModel.Doring_UICommandPrintControl_PENREC = true;
                            printCtrl = await viewModel.PrintBoardGraph();
                            // A zero result from PrintBoardGraph clears the UI-command flag again.
                            // Any other result keeps it set and is returned to the caller.
                            if (printCtrl == 0)
                            {
                                viewModel.Doring_UICommandPrintControl_PENREC = false;
                            }
                        }
                        else
                        {
                            printCtrl = -1;
                        }
                        break;

                    case "3":
                        if (viewModel.OpenScreenShotDialogEnable == true)
                        {
                            // When allowed, the long-press action runs and the method returns 0.
                            viewModel.LongPressed();
                        }
                        else
                        {
                            printCtrl = -1;
                        }
                        break;

                    default:
                        printCtrl = -1;
                        break;
                }
            }
            else
            {
                printCtrl = -1;
            }
            return (printCtrl);
        }

    }
}
