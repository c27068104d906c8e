/*
 * Drives the built-in printer from a timer: each pass consumes one-shot start/stop reservations
 * for pen recording and paper feed, then refreshes enable flags and error state, updates the print
 * LED, and advances whichever printing mode PrintStatus holds. Feed and test printing run their
 * own sub-states, FeedStatus and testPrintStatus, and turn elapsed stopwatch time into amounts of
 * data sent to the printer. A test print fetches its header by subscribing the I00 reply handler,
 * which moves testPrintStatus on from WaitHeaderInfo. The pass compares against prePrintStatus,
 * which holds the previous pass's status, to find transitions. The timer is stopped for the whole
 * pass and restarted afterwards, so passes never overlap.
 */
using Omniace.Models;
using System;
using System.Linq;
using System.Numerics;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Xaml.Media;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        /// <summary>
        /// 印字LEDの表示 (0:消灯 1:印字中 2:印字停止検査中) を本体へ書き込む
        /// </summary>
        public void UpdatePrintLED(int mode)
        {
            // The mode is widened to Int64 because WriteUIFParameter takes a long value.
            this.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.PrintLED, Convert.ToInt64(mode));
        }

        /// <summary>
        /// The I00 reply to a test print's header request: on ACK its content becomes the header
        /// text and the test print goes on to HeaderPrinting; on NAK it stays in WaitHeaderInfo,
        /// whose next pass asks again.
        /// </summary>
        private void ComRACentral_ComResI00Recieved(object sender, ComRACentral.RecieveCmdResponseEventArgs e)
        {
            // The handler removes itself before looking at the result, so each subscription made
            // in WaitHeaderInfo handles exactly one reply; after a NAK, no handler remains until
            // the next pass subscribes again.
            this.MainControl.ComRACentral.ComResI00Recieved -= ComRACentral_ComResI00Recieved;
            // The status check drops a reply that arrives after the test print has left
            // WaitHeaderInfo, for example after a printer-error reset.
            if (e.Ret == ComRACentral.RecieveCmdResponseEventArgs.Result.ACK && this.testPrintStatus == TestPrintStatusEnum.WaitHeaderInfo)
            {
                this.testPrintHeaderString = e.Param;
                this.testPrintStatus = TestPrintStatusEnum.HeaderPrinting;
            }
        }

        /// <summary>
        /// The print timer (100 ms, started in standalone mode) runs one pass per tick.
        /// </summary>
        private async void PrintLoopTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The timer is not restarted here; PrintMonitorLoop restarts it from its finally
            // block.
            await PrintMonitorLoop();
        }

        private async Task PrintMonitorLoop()
        {
            // Stopping the timer first keeps a later tick from starting a second pass while this
            // one is awaiting. Because the finally block restarts it, each 100 ms interval is
            // counted from the end of the previous pass.
            this.PrintLoopTimer.Stop();

            // Local snapshot of the status. It is refreshed only after a reservation changes it.
            // Status changes made later in this pass are seen only on the next pass.
            var printStatus = this.PrintStatus;
            // Printer reply captured at the start of the pass; the error check further down uses
            // this value.
            var resPrinter = this.MainControl.BuiltInPrinter.ResPrinter;

            try
            {
                // In Maintenance, reservations stay pending and the LED is left unchanged; the
                // rest of the pass still runs.
                if (this.MainControl.RA3100.RA3100Status.RecordStatus != RA3100Status.Status.Maintenance)
                {
                    // Runs the reservation step under printControlLock, so it is serialized with
                    // any other code that takes the same lock.
                    using (await this.printControlLock.LockAsync())
                    {
                        // A reservation is a request that waits until its preconditions hold. It
                        // is then cleared (or replaced by a chained request) whether or not the
                        // error check lets it proceed.
                        switch (this.ReservedPenRecFeed)
                        {
                            case ReservedPenRecFeedEnum.OFF:
                                break;
                            case ReservedPenRecFeedEnum.StopPenrec:
                            case ReservedPenRecFeedEnum.StopPenrecNextFeed:
                                {
                                    // Stopping pen recording needs monitor printing with the
                                    // printer in Recording; if not, the reservation is kept and
                                    // tried again on later passes.
                                    if (printStatus == PrintKeyStatusEnum.YTScrollMonitorPrinting && this.MainControl.BuiltInPrinter.Status == RAPrinter.PrinterFuncStatus.Recording)
                                    {
                                        // A non-negative CheckError result is treated as
                                        // permission to go on; a negative one cancels the
                                        // reservation.
                                        if (await this.PrintErrorDialog.CheckError() >= 0)
                                        {
                                            // StopPenrecNextFeed chains into StartFeed with a SIG
                                            // start type. Because the status has just become
                                            // YTMonitorPrintStopChecking, that feed waits until
                                            // the status returns to Waiting.
                                            if (this.ReservedPenRecFeed == ReservedPenRecFeedEnum.StopPenrecNextFeed)
                                            {
                                                this.ReservedPenRecFeed = ReservedPenRecFeedEnum.StartFeed;
                                                this.FeedStartType = PrintCtrlType.SIG;
                                            }
                                            else
                                            {
                                                this.ReservedPenRecFeed = ReservedPenRecFeedEnum.OFF;
                                            }
                                            this.PrintStatus = PrintKeyStatusEnum.YTMonitorPrintStopChecking;
                                        }
                                        else
                                        {
                                            this.ReservedPenRecFeed = ReservedPenRecFeedEnum.OFF;
                                        }
                                        // Refreshes the snapshot so the LED logic and the mode
                                        // switch below act on the new status in this same pass.
                                        printStatus = this.PrintStatus;
                                    }
                                }
                                break;
                            case ReservedPenRecFeedEnum.StartPenrec:
                                {
                                    // Starting pen recording waits for an idle, unprohibited
                                    // printer. This also covers the StartPenrec left by
                                    // StopFeedNextPenrec, which fires once the feed close has set
                                    // Waiting.
                                    if (printStatus == PrintKeyStatusEnum.Waiting && !this.PrintProhibit)
                                    {
                                        if (await this.PrintErrorDialog.CheckError() >= 0)
                                        {
                                            this.ReservedPenRecFeed = ReservedPenRecFeedEnum.OFF;
                                            this.PrintStatus = PrintKeyStatusEnum.YTScrollMonitorPrinting;
                                        }
                                        else
                                        {
                                            this.ReservedPenRecFeed = ReservedPenRecFeedEnum.OFF;
                                            this.PrintStatus = PrintKeyStatusEnum.Waiting;
                                        }
                                        printStatus = this.PrintStatus;
                                    }
                                }
                                break;
                            case ReservedPenRecFeedEnum.StartFeed:
                                {
                                    // When the recording parameters mark the printer record as
                                    // active, a feed may start only while the device is
                                    // Monitoring. Otherwise being idle and unprohibited is enough.
                                    if (this.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive != 0 && this.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.PrintActive)
                                    {
                                        if (this.MainControl.RA3100.RA3100Status.RecordStatus == RA3100Status.Status.Monitoring && printStatus == PrintKeyStatusEnum.Waiting && !this.PrintProhibit)
                                        {
                                            //ここでエラーダイアログチェック
                                            if (await this.PrintErrorDialog.CheckError() >= 0)
                                            {
                                                this.ReservedPenRecFeed = ReservedPenRecFeedEnum.OFF;
                                                this.PrintStatus = PrintKeyStatusEnum.Feeding;
                                                // FeedStatus Waiting makes the Feeding case below
                                                // run its start-up step on this same pass.
                                                this.FeedStatus = FeedStatusEnum.Waiting;
                                            }
                                            else
                                            {
                                                this.ReservedPenRecFeed = ReservedPenRecFeedEnum.OFF;
                                                this.PrintStatus = PrintKeyStatusEnum.Waiting;
                                            }
                                            printStatus = this.PrintStatus;
                                        }
                                    }
                                    else if (printStatus == PrintKeyStatusEnum.Waiting && !this.PrintProhibit)
                                    {
                                        if (await this.PrintErrorDialog.CheckError() >= 0)
                                        {
                                            this.ReservedPenRecFeed = ReservedPenRecFeedEnum.OFF;
                                            this.PrintStatus = PrintKeyStatusEnum.Feeding;
                                            this.FeedStatus = FeedStatusEnum.Waiting;
                                        }
                                        else
                                        {
                                            this.ReservedPenRecFeed = ReservedPenRecFeedEnum.OFF;
                                            this.PrintStatus = PrintKeyStatusEnum.Waiting;
                                        }
                                        printStatus = this.PrintStatus;
                                    }
                                }
                                break;
                            case ReservedPenRecFeedEnum.StopFeed:
                            case ReservedPenRecFeedEnum.StopFeedNextPenrec:
                                {
                                    // A stop-feed request does not check PrintStatus. It only sets
                                    // FeedStatus, which the Feeding case acts on while PrintStatus
                                    // is Feeding.
                                    this.FeedStatus = FeedStatusEnum.Closeing;
                                    if (this.ReservedPenRecFeed == ReservedPenRecFeedEnum.StopFeedNextPenrec)
                                    {
                                        // The follow-up StartPenrec waits in the reservation until
                                        // the Closeing step has put PrintStatus back to Waiting.
                                        this.ReservedPenRecFeed = ReservedPenRecFeedEnum.StartPenrec;
                                    }
                                    else
                                    {
                                        this.ReservedPenRecFeed = ReservedPenRecFeedEnum.OFF;
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }

                // The enable flags are re-evaluated on every pass, including in Maintenance.
                await this.UpdatePrintEnable();
                await this.UpdateTextPrintingEnabled();
                await this.UpdatePrintScreenShotEnable();

                // prePrintStatus holds the previous pass's snapshot, so the status parameters are
                // re-sent only when the status changes.
                if (this.prePrintStatus != printStatus)
                {
                    this.UpdateUIFsParameter_Status();
                }

                if (RAPrinter.CheckError(resPrinter))
                {
                    // Cancels any pending wait for the printer's CTS, if a wait is in progress.
                    this.MainControl.BuiltInPrinter.WaitRevCmdCTS?.Cancel();

                    // This range test and the Feeding test below depend on the numeric order in
                    // which PrintKeyStatusEnum declares its members.
                    if (printStatus >= PrintKeyStatusEnum.YTMonitorPrintStopChecking && printStatus <= PrintKeyStatusEnum.FooterPagePrintingSaisei)
                    {
                        this.PrinterErrorDialogOpened = true;
                        await this.PrintErrorDialog.CheckError();
                    }
                    // The stop commands P11 and P04 are sent only when printing is active and the
                    // send list is empty, so they are not queued behind commands still waiting to
                    // go out.
                    if ((printStatus != PrintKeyStatusEnum.Waiting) && (this.MainControl.BuiltInPrinter.SendList.Count == 0))//印字中で且つ送信中でない
                    {
                        //印字中止
                        await this.MainControl.BuiltInPrinter.SendCmd(RAPrinter.CommandCode.P11, "");

                        await this.MainControl.BuiltInPrinter.SendCmd(RAPrinter.CommandCode.P04, "");
                    }
                    // These properties are bound to the UI, so they are set on the dispatcher
                    // thread.
                    await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        this.TestPrintStartIsChecked = false;
                        this.PrinterAviable = false;
                        this.TestPrintStartEnable = false;
                    });

                    // For feed and later modes, any pending long-press check is stopped, the feed
                    // button is drawn unchecked and both sub-states return to Waiting.
                    if (printStatus >= PrintKeyStatusEnum.Feeding)
                    {
                        if (this.PrintKeyLongClickCheckTimer.Enabled)
                            this.PrintKeyLongClickCheckTimer.Stop();
                        await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                        {
                            this.FeedBtnBorderBrush = new SolidColorBrush(Constant.UnCheckedColor);
                            this.FeedBtnBackground = new SolidColorBrush(Constant.UnCheckedBackgroundColor);
                            this.FeedBtnForeground = new SolidColorBrush(Constant.UnCheckedForegroundColor);
                        });
                        this.FeedStatus = FeedStatusEnum.Waiting;
                        this.testPrintStatus = TestPrintStatusEnum.Waiting;
                    }
                    // The Feeding and TestPrinting cases below read this flag later in the same
                    // pass and reset the printer process when it is set.
                    this.PrinterError = true;
                }
                else
                {
                    this.PrinterError = false;

                    await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        this.PrinterAviable = true;
                        // A test print may be started only when no test print is in progress.
                        if (this.testPrintStatus == TestPrintStatusEnum.Waiting)
                        {
                            this.TestPrintStartEnable = true;
                        }
                        else
                        {
                            this.TestPrintStartEnable = false;
                        }
                    });
                }

                if (this.MainControl.RA3100.RA3100Status.RecordStatus != RA3100Status.Status.Maintenance)
                {
                    // LED transitions: entering YTMonitorPrintStopChecking writes 2. Crossing from
                    // at-or-below that status to above it writes 1. Dropping from at-or-above it
                    // to below it writes 0. For example, StopChecking then a higher status writes
                    // 1, and StopChecking then Waiting writes 0. Staying on one side writes
                    // nothing.
                    if (this.prePrintStatus != PrintKeyStatusEnum.YTMonitorPrintStopChecking && printStatus == PrintKeyStatusEnum.YTMonitorPrintStopChecking)
                    {
                        this.UpdatePrintLED(2);   // 2. 印字停止検査中
                    }
                    else if (this.prePrintStatus <= PrintKeyStatusEnum.YTMonitorPrintStopChecking)
                    {
                        if (printStatus > PrintKeyStatusEnum.YTMonitorPrintStopChecking)
                            this.UpdatePrintLED(1);
                    }
                    if (this.prePrintStatus >= PrintKeyStatusEnum.YTMonitorPrintStopChecking && printStatus < PrintKeyStatusEnum.YTMonitorPrintStopChecking)
                    {
                        this.UpdatePrintLED(0);   // 0. 消灯
                    }
                }

                // Set when a P11 is already waiting in the send list.
                bool p11Queued = false;
                switch (printStatus)
                {
                    // Being idle clears the feed and test-print sub-states and the error-dialog
                    // flag.
                    case PrintKeyStatusEnum.Waiting:
                        {
                            this.testPrintStatus = TestPrintStatusEnum.Waiting;
                            this.FeedStatus = FeedStatusEnum.Waiting;
                            this.PrinterErrorDialogOpened = false;
                        }
                        break;
                    case PrintKeyStatusEnum.LongPressed:
                        // While the key is long-pressed, a P11 is sent only if none is already
                        // queued, so repeated passes do not stack duplicates.
                        for (int index = 0; index < this.MainControl.BuiltInPrinter.SendList.Count; index++)
                        {
                            try
                            {
                                if (this.MainControl.BuiltInPrinter.SendList[index].commandCode == RAPrinter.CommandCode.P11)
                                {
                                    p11Queued = true;
                                    break;
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure reading one entry is logged, and the scan goes on with
                                // the next index.
                                await UIErrorFile.OutputText("[PrintKeyStatus:LongPressed]ex.ToString()" + ex.ToString());
                            }
                        }
                        if (!p11Queued)
                        {
                            await this.MainControl.BuiltInPrinter.SendCmd(RAPrinter.CommandCode.P11, "");
                        }
                        break;
                    case PrintKeyStatusEnum.YTScrollMonitorPrinting:
                        // The stop key only records a StopPenrec reservation with type KEY; the
                        // next pass carries it out under the lock once the printer is Recording.
                        if (this.MainControl.RA3100.RA3100Event.StopKey)
                        {
                            this.ReservedPenRecFeed = ReservedPenRecFeedEnum.StopPenrec;
                            this.PenrecStopType = PrintCtrlType.KEY;
                        }
                        break;
                    case PrintKeyStatusEnum.Feeding:
                        // PrinterError was set earlier in this pass; the feed is abandoned and the
                        // printer process reset.
                        if (this.PrinterError)
                        {
                            await this.MainControl.BuiltInPrinter.ResetPrintProcess();

                            this.FeedStatus = FeedStatusEnum.Waiting;
                            this.PrintStatus = PrintKeyStatusEnum.Waiting;
                        }
                        else
                        {
                            switch (this.FeedStatus)
                            {
                                case FeedStatusEnum.Waiting:
                                    {
                                        if (await this.PrintErrorDialog.CheckError() >= 0)
                                        {
                                            this.FeedStatus = FeedStatusEnum.Feeding;

                                            // The stopwatch is reset only when it is not running.
                                            // A feed started while it still runs continues from
                                            // the current printPt.
                                            if (!printSw.IsRunning)
                                            {
                                                this.printSw.Reset();
                                                this.printSw.Start();
                                                this.printPt = 0;
                                            }

                                            // Reports the feed start and its start type over
                                            // ComRACentral.
                                            this.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.E11, $"3,FEED START {FeedStartType.ToString()}");

                                            //フィードスタート信号をメカコンへ送る
                                            await this.MainControl.BuiltInPrinter.PrintTestPattern_Rotary(true);
                                            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                                            {
                                                this.FeedBtnBorderBrush = new SolidColorBrush(Constant.CheckedColor);
                                                this.FeedBtnBackground = new SolidColorBrush(Constant.CheckedBackgroundColor);
                                                this.FeedBtnForeground = new SolidColorBrush(Constant.CheckedForegroundColor);
                                            });

                                            // A stop key already down at start-up sends the feed
                                            // straight to Closeing with type KEY, without sending
                                            // data this pass.
                                            if (this.MainControl.RA3100.RA3100Event.StopKey)
                                            {
                                                this.FeedStatus = FeedStatusEnum.Closeing;
                                                this.FeedStopType = PrintCtrlType.KEY;
                                            }
                                            else
                                            {
                                                // The data amount is twice the milliseconds since
                                                // printPt, capped at FeedMaxLineCout. For example,
                                                // 120 ms since the last pass gives 240 before the
                                                // cap. printPt then moves up to the current elapsed
                                                // time.
                                                int printerFeedLineCout = (int)(this.printSw.ElapsedMilliseconds - this.printPt) * 2;
                                                this.printPt = this.printSw.ElapsedMilliseconds;

                                                await this.MainControl.BuiltInPrinter.EmitteringData(Math.Min(printerFeedLineCout, Constant.FeedMaxLineCout));
                                            }
                                        }
                                        else
                                        {
                                            this.PrintStatus = PrintKeyStatusEnum.Waiting;
                                        }
                                    }
                                    break;
                                case FeedStatusEnum.Feeding:
                                    {
                                        // The stop key only schedules Closeing; the data for this
                                        // interval is still sent below.
                                        if (this.MainControl.RA3100.RA3100Event.StopKey)
                                        {
                                            this.FeedStatus = FeedStatusEnum.Closeing;
                                            this.FeedStopType = PrintCtrlType.KEY;
                                        }

                                        int printerFeedLineCout = (int)(this.printSw.ElapsedMilliseconds - this.printPt) * 2;
                                        this.printPt = this.printSw.ElapsedMilliseconds;

                                        await this.MainControl.BuiltInPrinter.EmitteringData(Math.Min(printerFeedLineCout, Constant.FeedMaxLineCout));
                                    }
                                    break;
                                case FeedStatusEnum.Closeing:
                                    {
                                        // Stopping the stopwatch freezes ElapsedMilliseconds for
                                        // the final count. Because it is no longer running, the
                                        // next feed start resets it.
                                        if (this.printSw.IsRunning)
                                        {
                                            this.printSw.Stop();
                                        }

                                        int printerFeedLineCout = (int)(this.printSw.ElapsedMilliseconds - this.printPt) * 2;
                                        this.printPt = this.printSw.ElapsedMilliseconds;


                                        // The remaining lines are fed before the close, so paper
                                        // advanced during the last interval is not lost.
                                        await this.MainControl.BuiltInPrinter.EmitteringData(Math.Min(printerFeedLineCout, Constant.FeedMaxLineCout));
                                        // The close is requested only after the last data has been
                                        // sent, and it adds PrinterEndMargin.
                                        this.MainControl.BuiltInPrinter.SetPrintClose(null, Constant.PrinterEndMargin);
                                        await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                                        {
                                            this.FeedBtnBorderBrush = new SolidColorBrush(Constant.UnCheckedColor);
                                            this.FeedBtnBackground = new SolidColorBrush(Constant.UnCheckedBackgroundColor);
                                            this.FeedBtnForeground = new SolidColorBrush(Constant.UnCheckedForegroundColor);
                                        });

                                        // Reports the feed stop with the type recorded when
                                        // Closeing was chosen.
                                        this.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.E11, $"3,FEED STOP {FeedStopType.ToString()}");

                                        this.FeedStatus = FeedStatusEnum.Waiting;
                                        // Returning to Waiting lets a pending StartPenrec
                                        // reservation run on the next pass.
                                        this.PrintStatus = PrintKeyStatusEnum.Waiting;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        break;
                    case PrintKeyStatusEnum.TestPrinting:
                        // As with feeding, a printer error abandons the test print and resets the
                        // printer process.
                        if (this.PrinterError)
                        {
                            await this.MainControl.BuiltInPrinter.ResetPrintProcess();

                            this.testPrintStatus = TestPrintStatusEnum.Waiting;
                            this.PrintStatus = PrintKeyStatusEnum.Waiting;
                        }
                        else
                        {
                            switch (testPrintStatus)
                            {
                                case TestPrintStatusEnum.Waiting:
                                    // A refused error check cancels the test print instead of
                                    // waiting for the header.
                                    if (await this.PrintErrorDialog.CheckError() >= 0)
                                    {
                                        await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                                        {
                                            this.TestPrintStartIsChecked = true;
                                            this.TestPrintStartEnable = false;
                                        });
                                        // The next pass requests the header with I00; the reply
                                        // handler moves the state on.
                                        this.testPrintStatus = TestPrintStatusEnum.WaitHeaderInfo;
                                    }
                                    else
                                    {
                                        this.PrintStatus = PrintKeyStatusEnum.Waiting;
                                    }
                                    break;
                                case TestPrintStatusEnum.WaitHeaderInfo:
                                    {
                                        // Each pass in WaitHeaderInfo subscribes the handler and
                                        // sends I00 again. The handler unsubscribes itself on each
                                        // reply, so a NAK simply leads to another request.
                                        this.MainControl.ComRACentral.ComResI00Recieved += ComRACentral_ComResI00Recieved;
                                        await this.MainControl.ComRACentral.SendCmd(ComRACentral.CommandCode.I00, "");
                                    }
                                    break;
                                case TestPrintStatusEnum.HeaderPrinting:
                                    {
                                        // The state moves on before the header is printed, so the
                                        // following pass sends pattern data.
                                        this.testPrintStatus = TestPrintStatusEnum.TestPatternPrinting;
                                        string strHeader;
                                        // The header is the current short date, a space and the
                                        // long time, then a new line and the text from the I00
                                        // reply.
                                        strHeader = System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToLongTimeString() + System.Environment.NewLine
                                            + this.testPrintHeaderString;
                                        await this.MainControl.BuiltInPrinter.PrintTestPattern(strHeader);

                                        // Pattern timing starts once the header has been sent,
                                        // with printPt back at 0.
                                        printSw.Reset();
                                        printSw.Start();
                                        printPt = 0;
                                    }
                                    break;
                                case TestPrintStatusEnum.TestPatternPrinting:
                                    {
                                        // The data amount is 1.6 per elapsed millisecond,
                                        // truncated. For example, 105 ms gives 168.0, so ti is
                                        // 168. 101 ms gives 161.6, so ti is 161.
                                        var tv = this.printSw.ElapsedMilliseconds - this.printPt;

                                        double tf = (tv) * 1.6;
                                        int ti = (int)tf;
                                        double tp = tf - ti;

                                        long tzan = (long)(tp / 1.6);

                                        this.printPt = this.printSw.ElapsedMilliseconds - tzan;
                                        await this.MainControl.BuiltInPrinter.AddDataSequential(ti);

                                        // When a stop has been reserved, the close is queued after
                                        // this pass's data and the printer is then polled in
                                        // Closeing.
                                        if (reservedTestPrintStop)
                                        {
                                            this.MainControl.BuiltInPrinter.SetPrintClose(null, Constant.PrinterEndMargin);
                                            this.testPrintStatus = TestPrintStatusEnum.Closeing;
                                        }
                                    }
                                    break;
                                case TestPrintStatusEnum.Closeing:
                                    // The test print ends only once the printer reports
                                    // DeviceFound. Until then it stays in Closeing and is checked
                                    // again each pass.
                                    if (this.MainControl.BuiltInPrinter.Status == RAPrinter.PrinterFuncStatus.DeviceFound)
                                    {
                                        this.testPrintStatus = TestPrintStatusEnum.Waiting;
                                        this.PrintStatus = PrintKeyStatusEnum.Waiting;

                                        // Clears the stop request so the next test print is not
                                        // closed at once.
                                        this.reservedTestPrintStop = false;
                                        await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                                        {
                                            this.TestPrintStartIsChecked = false;
                                        });
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        break;
                    case PrintKeyStatusEnum.YTScrollCursorPrinting:
                        // The stop key moves cursor printing to its stop check only while the
                        // replay cursor manager is actually printing.
                        if (this.MainControl.RA3100.RA3100Event.StopKey && this.YtCursorManagerReplay.Printing == UserControls.YTCursorManager.PrintStatus.Printing)
                        {
                            this.PrintStatus = PrintKeyStatusEnum.YTCursorPrintStopChecking;
                        }
                        break;
                    // While PrintStatus is in one of the page modes, PrintAnotationPage is called
                    // on every pass with the matching page type.
                    case PrintKeyStatusEnum.HeaderPagePrinting:
                        this.PrintAnotationPage(PrintAnotationType.Header);
                        break;
                    case PrintKeyStatusEnum.AnotationPagePrinting:
                        this.PrintAnotationPage(PrintAnotationType.Anotation);
                        break;
                    case PrintKeyStatusEnum.FooterPagePrinting:
                        this.PrintAnotationPage(PrintAnotationType.Footer);
                        break;
                    case PrintKeyStatusEnum.HeaderPagePrintingSaisei:
                        this.PrintAnotationPage(PrintAnotationType.HeaderSaisei);
                        break;
                    case PrintKeyStatusEnum.AnotationPagePrintingSaisei:
                        this.PrintAnotationPage(PrintAnotationType.AnotationSaisei);
                        break;
                    case PrintKeyStatusEnum.FooterPagePrintingSaisei:
                        this.PrintAnotationPage(PrintAnotationType.FooterSaisei);
                        break;
                    default:
                        break;
                }

                // These checks run on every pass, in Maintenance as well, after the printer
                // handling.
                this.ZeroCancel.Check(this.MainControl);
                this.TEDSReading.Check(this.MainControl);
                this.BAL.Check(this.MainControl);
                this.Bridge.Check(this.MainControl);

                // The record status is updated last, after the device checks above.
                this.RecordStatusUpdate();
            }
            finally
            {
                // This stores the snapshot, which misses status changes made after the reservation
                // step, so the next pass sees those as a change.
                this.prePrintStatus = printStatus;//終了前にコピーする
                // Restarting here, even after an exception, keeps the timer running on its 100 ms
                // cycle.
                this.PrintLoopTimer.Start();
            }
        }
    }
}
