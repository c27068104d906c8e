/*
 * Reacts to external print signals, paper-feed motor changes and over-range changes for the main
 * page. The print and feed handlers each take printControlLock and then branch on the current
 * PrintStatus. Each records what should happen next in ReservedPenRecFeed and marks the matching
 * PenrecStartType, PenrecStopType, FeedStartType or FeedStopType as SIG. SetPrintStartState can
 * also run PrintErrorDialog.CheckError, and on paths without an early return it finishes with
 * UpdatePrintEnable. SetFeedStatus restarts printSw and zeroes printPt when it reserves a feed
 * start in the general or scroll-record states, and stops printSw when the motor stops during
 * Feeding. SetOverRange only pushes the over-range flag onto the UI dispatcher.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

using Omniace.Models;
using Prism.Commands;
using Prism.Windows.Mvvm;
using Windows.UI.Core;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Windows.UI.ViewManagement;

using Windows.Storage;
using Windows.UI.Xaml.Media.Imaging;
using Windows.Graphics.Display;
using Windows.Storage.Streams;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Handles an ExtPrint event while a print is active or pending. Under the lock it either
        /// withdraws a pending append-record start (StartPenrec becomes OFF) or, in
        /// YTScrollMonitorPrinting, reserves StopPenrec. Unlike SetPrintStartState, it never calls
        /// UpdatePrintEnable.
        /// </summary>
        private async void SetPrintState( object sender, ExtPrintEventArgs e )
        {
            SamplingTime st = MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime;

            // All three print/feed handlers serialize on printControlLock, so their reads and
            // writes of PrintStatus and ReservedPenRecFeed cannot interleave. Leaving the using
            // block releases the lock on every exit path.
            using (await printControlLock.LockAsync())
            {
                switch (PrintStatus)
                {
                    // The listed states share one body. States with no case here, such as
                    // YTScrollRecordPrinting and YTRecordPrintStopChecking, leave the reservation
                    // untouched.
                    case PrintKeyStatusEnum.Waiting:
                    case PrintKeyStatusEnum.JudgingLongShortPress:
                    case PrintKeyStatusEnum.LongPressed:
                    case PrintKeyStatusEnum.ShortPressed:

                    case PrintKeyStatusEnum.YTScrollCursorPrinting:
                    case PrintKeyStatusEnum.YTFramePrinting:
                    case PrintKeyStatusEnum.XYPrinting:
                    case PrintKeyStatusEnum.FFTPrinting:
                    case PrintKeyStatusEnum.ScreenShotPrinting:
                    case PrintKeyStatusEnum.YTCursorPrintStopChecking:

                    case PrintKeyStatusEnum.TestPrinting:
                    case PrintKeyStatusEnum.SpecifiedLengthFeeding:
                    case PrintKeyStatusEnum.HeaderPagePrinting:
                    case PrintKeyStatusEnum.AnotationPagePrinting:
                    case PrintKeyStatusEnum.FooterPagePrinting:
                    case PrintKeyStatusEnum.HeaderPagePrintingSaisei:
                    case PrintKeyStatusEnum.AnotationPagePrintingSaisei:
                    case PrintKeyStatusEnum.FooterPagePrintingSaisei:
                        {
                            // Only a pending append-record start is cancelled; any other
                            // reservation, such as StartFeed or StopPenrec, is kept.
                            if (ReservedPenRecFeed == ReservedPenRecFeedEnum.StartPenrec)
                            {
                                // 追記記録予約済み
                                ReservedPenRecFeed = ReservedPenRecFeedEnum.OFF;
                            }
                        }
                        break;

                    case PrintKeyStatusEnum.YTScrollMonitorPrinting:
                        {
                            // While the GUI is in Record display, nothing is reserved in this
                            // state.
                            if (GUIDisplayState != GUIDisplayStateEnum.Record) // T5.4
                            {
                                // A print-in signal counts only when GetNs of the sampling time
                                // exceeds PrintStartSelectThresholdMin or sampling is EXTERNAL. A
                                // Command source counts regardless of sampling, and so does any
                                // source when OneSampleDataSize is zero.
                                if ((e.Source == ExtPrintEventArgs.SourceEnum.RA30_112_PrintIn &&
                                        (st.GetNs() > Constant.PrintStartSelectThresholdMin ||
                                        st.Value == SamplingTime.SamplingTimeSelect.EXTERNAL)) ||
                                    e.Source == ExtPrintEventArgs.SourceEnum.Command ||
                                    MainControl.RA3100.RA3100Status.PrinterRecordStatus.OneSampleDataSize == 0)
                                {
                                    // This overwrites whatever was pending, including StartFeed.
                                    // If the feed motor then starts, SetFeedStatus turns
                                    // StopPenrec into StopPenrecNextFeed.
                                    ReservedPenRecFeed = ReservedPenRecFeedEnum.StopPenrec;
                                    PenrecStopType = PrintCtrlType.SIG;
                                }
                            }
                        }
                        break;

                    case PrintKeyStatusEnum.YTMonitorPrintStopChecking:
                        {
                            if (ReservedPenRecFeed == ReservedPenRecFeedEnum.StartPenrec)
                            {
                                // 追記記録予約済み
                                ReservedPenRecFeed = ReservedPenRecFeedEnum.OFF;
                            }
                        }
                        break;

                    // The two checks are independent. After the first rewrites StopFeedNextPenrec
                    // to StopFeed, the second cannot match, so StopFeedNextPenrec becomes
                    // StopFeed, StartPenrec becomes OFF and every other value stays.
                    case PrintKeyStatusEnum.Feeding:
                        {
                            if (ReservedPenRecFeed == ReservedPenRecFeedEnum.StopFeedNextPenrec)
                            {
                                ReservedPenRecFeed = ReservedPenRecFeedEnum.StopFeed;
                            }
                            if (ReservedPenRecFeed == ReservedPenRecFeedEnum.StartPenrec) // 2020/3/11 セット漏れ追加
                            {
                                ReservedPenRecFeed = ReservedPenRecFeedEnum.OFF;
                            }
                        }
                        break;

                }

            }
        }

        /// <summary>
        /// 外部記録開始が入ったときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void SetPrintStartState( object sender, ExtPrintEventArgs e )
        {
            // Uses the same sampling and source test as SetPrintState, but in the general states a
            // Maintenance record status also qualifies. In YTMonitorPrintStopChecking and Feeding
            // only the print-in source qualifies. Each path that reaches the end of the switch
            // calls UpdatePrintEnable while still holding the lock; the early returns skip it.
            SamplingTime st = MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime;

            using (await printControlLock.LockAsync())
            {
                switch (PrintStatus)
                {
                    case PrintKeyStatusEnum.Waiting:
                    case PrintKeyStatusEnum.JudgingLongShortPress:
                    case PrintKeyStatusEnum.LongPressed:
                    case PrintKeyStatusEnum.ShortPressed:

                    case PrintKeyStatusEnum.YTScrollCursorPrinting:
                    case PrintKeyStatusEnum.YTFramePrinting:
                    case PrintKeyStatusEnum.XYPrinting:
                    case PrintKeyStatusEnum.FFTPrinting:
                    case PrintKeyStatusEnum.ScreenShotPrinting:
                    case PrintKeyStatusEnum.YTCursorPrintStopChecking:

                    case PrintKeyStatusEnum.TestPrinting:
                    case PrintKeyStatusEnum.SpecifiedLengthFeeding:
                    case PrintKeyStatusEnum.HeaderPagePrinting:
                    case PrintKeyStatusEnum.AnotationPagePrinting:
                    case PrintKeyStatusEnum.FooterPagePrinting:
                    case PrintKeyStatusEnum.HeaderPagePrintingSaisei:
                    case PrintKeyStatusEnum.AnotationPagePrintingSaisei:
                    case PrintKeyStatusEnum.FooterPagePrintingSaisei:
                        {
                            // Here a Command source or Maintenance status is enough even when the
                            // sampling time is below the threshold. Example: source Command,
                            // display not Record, OneSampleDataSize 4 and no StartFeed pending
                            // gives StartPenrec with PenrecStartType SIG.
                            if (GUIDisplayState != GUIDisplayStateEnum.Record &&
                                ((e.Source == ExtPrintEventArgs.SourceEnum.RA30_112_PrintIn &&
                                    (st.GetNs() > Constant.PrintStartSelectThresholdMin ||
                                    st.Value == SamplingTime.SamplingTimeSelect.EXTERNAL)) ||
                                 e.Source == ExtPrintEventArgs.SourceEnum.Command ||
                                 MainControl.RA3100.RA3100Status.RecordStatus == RA3100Status.Status.Maintenance))
                            {
                                // With no sample data there is nothing to record. The key state is
                                // reset to Waiting and the method returns before
                                // UpdatePrintEnable runs.
                                if (MainControl.RA3100.RA3100Status.PrinterRecordStatus.OneSampleDataSize == 0)
                                {
                                    PrintStatus = PrintKeyStatusEnum.Waiting;
                                    return;
                                }

                                // A reserved feed start wins: with StartFeed pending, the print
                                // start is dropped and PenrecStartType is left as it was.
                                if (ReservedPenRecFeed != ReservedPenRecFeedEnum.StartFeed)
                                {
                                    // 追記記録予約
                                    ReservedPenRecFeed = ReservedPenRecFeedEnum.StartPenrec;
                                    PenrecStartType = PrintCtrlType.SIG;
                                }
                            }
                        }
                        break;

                    case PrintKeyStatusEnum.YTMonitorPrintStopChecking:
                        {
                            // In this state a Command source or Maintenance status does not
                            // qualify. Only the print-in terminal with a long enough or EXTERNAL
                            // sampling time does.
                            if (GUIDisplayState != GUIDisplayStateEnum.Record &&
                                e.Source == ExtPrintEventArgs.SourceEnum.RA30_112_PrintIn &&
                                (st.GetNs() > Constant.PrintStartSelectThresholdMin ||
                                 st.Value == SamplingTime.SamplingTimeSelect.EXTERNAL))
                            {
                                if (MainControl.RA3100.RA3100Status.PrinterRecordStatus.OneSampleDataSize == 0)
                                {
                                    PrintStatus = PrintKeyStatusEnum.Waiting;
                                    return;
                                }

                                // A negative result from CheckError leaves the reservation
                                // unchanged and also skips UpdatePrintEnable.
                                if ((await PrintErrorDialog.CheckError()) < 0)
                                {
                                    return;
                                }

                                if (ReservedPenRecFeed != ReservedPenRecFeedEnum.StartFeed)
                                {
                                    ReservedPenRecFeed = ReservedPenRecFeedEnum.StartPenrec;
                                    PenrecStartType = PrintCtrlType.SIG;
                                }
                            }
                        }
                        break;

                    case PrintKeyStatusEnum.Feeding:
                        {
                            // While RA3100Event.ExtFeed is set, the start signal is ignored
                            // entirely and UpdatePrintEnable still runs.
                            if (!MainControl.RA3100.RA3100Event.ExtFeed &&
                                GUIDisplayState != GUIDisplayStateEnum.Record &&
                                e.Source == ExtPrintEventArgs.SourceEnum.RA30_112_PrintIn &&
                                (st.GetNs() > Constant.PrintStartSelectThresholdMin ||
                                 st.Value == SamplingTime.SamplingTimeSelect.EXTERNAL))
                            {
                                if (MainControl.RA3100.RA3100Status.PrinterRecordStatus.OneSampleDataSize == 0)
                                {
                                    PrintStatus = PrintKeyStatusEnum.Waiting;
                                    return;
                                }

                                if ((await PrintErrorDialog.CheckError()) < 0)
                                {
                                    return;
                                }

                                // This is set before the reservation checks, so the start type
                                // becomes SIG even when a pending StartFeed leaves the reservation
                                // unchanged.
                                PenrecStartType = PrintCtrlType.SIG;
                                // Example: OFF during Feeding becomes StopFeedNextPenrec, meaning
                                // stop the feed, then record. A later SetPrintState reduces it to
                                // StopFeed, and a motor-off in SetFeedStatus keeps it.
                                if (ReservedPenRecFeed == ReservedPenRecFeedEnum.OFF ||
                                    ReservedPenRecFeed == ReservedPenRecFeedEnum.StopFeed)
                                {
                                    // フィード停止後に追記記録
                                    ReservedPenRecFeed = ReservedPenRecFeedEnum.StopFeedNextPenrec;
                                }
                                else if (ReservedPenRecFeed != ReservedPenRecFeedEnum.StartFeed)
                                {
                                    // Any other value except StartFeed, including an existing
                                    // StopFeedNextPenrec or StopPenrec, becomes StartPenrec.
                                    ReservedPenRecFeed = ReservedPenRecFeedEnum.StartPenrec;
                                }
                            }
                        }
                        break;
                }

                // Reached after every case, including states with no case such as
                // YTScrollMonitorPrinting, as long as no early return fired.
                await UpdatePrintEnable();
            }
        }


        /// <summary>
        /// 排紙状態が変わったときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void SetFeedStatus( object sender, ExtFeedChangedEventArgs e )
        {
            // Reacts to the feed motor turning on (e.Status true) or off. Unlike the print
            // handlers, it also covers YTScrollRecordPrinting and YTRecordPrintStopChecking and
            // never calls UpdatePrintEnable. In the Feeding case it makes no CheckError call.
            using (await printControlLock.LockAsync())
            {
                switch (PrintStatus)
                {
                    case PrintKeyStatusEnum.Waiting:
                    case PrintKeyStatusEnum.JudgingLongShortPress:
                    case PrintKeyStatusEnum.LongPressed:
                    case PrintKeyStatusEnum.ShortPressed:

                    case PrintKeyStatusEnum.YTScrollRecordPrinting:
                    case PrintKeyStatusEnum.YTScrollCursorPrinting:
                    case PrintKeyStatusEnum.YTFramePrinting:
                    case PrintKeyStatusEnum.XYPrinting:
                    case PrintKeyStatusEnum.FFTPrinting:
                    case PrintKeyStatusEnum.ScreenShotPrinting:
                    case PrintKeyStatusEnum.YTRecordPrintStopChecking:
                    case PrintKeyStatusEnum.YTCursorPrintStopChecking:

                    case PrintKeyStatusEnum.TestPrinting:
                    case PrintKeyStatusEnum.SpecifiedLengthFeeding:
                    case PrintKeyStatusEnum.HeaderPagePrinting:
                    case PrintKeyStatusEnum.AnotationPagePrinting:
                    case PrintKeyStatusEnum.FooterPagePrinting:
                    case PrintKeyStatusEnum.HeaderPagePrintingSaisei:
                    case PrintKeyStatusEnum.AnotationPagePrintingSaisei:
                    case PrintKeyStatusEnum.FooterPagePrintingSaisei:
                        {
                            // A negative CheckError result breaks out of the whole switch, so the
                            // motor change leaves the reservation, printSw and printPt as they
                            // were.
                            if ((await PrintErrorDialog.CheckError()) < 0)
                            {
                                break;
                            }
                            if (e.Status)
                            {
                                // During record printing, a feed start is reserved only while
                                // RecordStatus is RecordClosing or WaitRecordProhibite; at any
                                // other time the motor start is ignored.
                                if (PrintStatus == PrintKeyStatusEnum.YTScrollRecordPrinting ||
                                    PrintStatus == PrintKeyStatusEnum.YTRecordPrintStopChecking)
                                {
                                    // 記録停止処理中のみフィード開始
                                    if (MainControl.RA3100.RA3100Status.RecordStatus == RA3100Status.Status.RecordClosing ||
                                        MainControl.RA3100.RA3100Status.RecordStatus == RA3100Status.Status.WaitRecordProhibite)
                                    {
                                        // The stopwatch and printPt restart from zero each time a
                                        // feed start is reserved here. The Feeding case stops
                                        // printSw when the motor turns off.
                                        printSw.Reset();
                                        printSw.Start();
                                        printPt = 0;

                                        ReservedPenRecFeed = ReservedPenRecFeedEnum.StartFeed;
                                        FeedStartType = PrintCtrlType.SIG;
                                    }
                                }
                                else if (ReservedPenRecFeed != ReservedPenRecFeedEnum.StartPenrec)
                                {
                                    // Reached only when no StartPenrec is pending, because a
                                    // pending append-record start takes priority over the feed.
                                    printSw.Reset();
                                    printSw.Start();
                                    printPt = 0;

                                    ReservedPenRecFeed = ReservedPenRecFeedEnum.StartFeed;
                                    FeedStartType = PrintCtrlType.SIG;
                                }
                            }
                            else
                            {
                                // Motor off withdraws a feed start that is still only reserved;
                                // other reservations remain.
                                if (ReservedPenRecFeed == ReservedPenRecFeedEnum.StartFeed)
                                {
                                    ReservedPenRecFeed = ReservedPenRecFeedEnum.OFF;
                                }
                            }
                        }
                        break;

                    case PrintKeyStatusEnum.YTScrollMonitorPrinting:
                        {
                            // These breaks come before CheckError, so no error check runs while an
                            // append start is pending or the ExtPrint flag is set.
                            if (ReservedPenRecFeed == ReservedPenRecFeedEnum.StartPenrec ||
                                MainControl.RA3100.RA3100Event.ExtPrint)
                            {
                                // 予約済みの場合はそのまま
                                // 外部スタートが入ったときもそのまま
                                break;
                            }

                            if ((await PrintErrorDialog.CheckError()) < 0)
                            {
                                break;
                            }
                            // On motor on, a pending StopPenrec becomes StopPenrecNextFeed and any
                            // other value becomes StartFeed. FeedStartType is set to SIG in both
                            // cases, but printSw and printPt are not reset here.
                            if (e.Status)
                            {
                                // 排紙モータ回転開始時（アップ表示開始要求時）
                                FeedStartType = PrintCtrlType.SIG;

                                // フィード停止待ち
                                if (ReservedPenRecFeed == ReservedPenRecFeedEnum.StopPenrec)
                                {
                                    // 追記記録待ち中のため、追記スタートした場合に合わせて停止
                                    ReservedPenRecFeed = ReservedPenRecFeedEnum.StopPenrecNextFeed;
                                }
                                else
                                {
                                    // 追記モノモニ開始中の回転開始
                                    ReservedPenRecFeed = ReservedPenRecFeedEnum.StartFeed;
                                }
                            }
                            else
                            {
                                // Motor off undoes the pairing: StopPenrecNextFeed returns to
                                // StopPenrec, and a StartFeed not yet acted on becomes OFF. The
                                // second check cannot match the first one's result.
                                if ( ReservedPenRecFeed == ReservedPenRecFeedEnum.StopPenrecNextFeed)
                                {
                                    ReservedPenRecFeed = ReservedPenRecFeedEnum.StopPenrec;
                                }

                                // 排紙モータ回転開始中の回転停止
                                if ( ReservedPenRecFeed == ReservedPenRecFeedEnum.StartFeed)
                                {
                                    // フィードモータ回転停止指示前
                                    ReservedPenRecFeed = ReservedPenRecFeedEnum.OFF;
                                }
                            }
                        }

                        break;

                    case PrintKeyStatusEnum.YTMonitorPrintStopChecking:
                        {
                            // A pending append-record start is left alone, and no error check is
                            // made.
                            if (ReservedPenRecFeed == ReservedPenRecFeedEnum.StartPenrec)
                                break;  // 追記中

                            // The error check gates both reserving StartFeed on motor on and
                            // withdrawing it on motor off. A negative result leaves everything
                            // unchanged.
                            if ((await PrintErrorDialog.CheckError()) >= 0)
                            {
                                if (e.Status)
                                {
                                    if (ReservedPenRecFeed != ReservedPenRecFeedEnum.StartPenrec)
                                    {
                                        ReservedPenRecFeed = ReservedPenRecFeedEnum.StartFeed;
                                        FeedStartType = PrintCtrlType.SIG;
                                    }
                                }
                                else
                                {
                                    if (ReservedPenRecFeed == ReservedPenRecFeedEnum.StartFeed)
                                    {
                                        ReservedPenRecFeed = ReservedPenRecFeedEnum.OFF;
                                    }
                                }
                            }
                        }
                        break;

                    case PrintKeyStatusEnum.Feeding:
                        {
                            // On motor off, StopFeedNextPenrec is kept so the pending record start
                            // survives, StartFeed becomes OFF, and any other value becomes
                            // StopFeed with FeedStopType SIG. Example: OFF turns into StopFeed.
                            if (!e.Status)
                            {
                                // 排紙モータ回転開始から停止まで
                                if (ReservedPenRecFeed != ReservedPenRecFeedEnum.StopFeedNextPenrec)
                                {
                                    if (ReservedPenRecFeed == ReservedPenRecFeedEnum.StartFeed)
                                    {
                                        // 1),2)
                                        ReservedPenRecFeed = ReservedPenRecFeedEnum.OFF;
                                    }
                                    else
                                    {
                                        // 3),4)
                                        ReservedPenRecFeed = ReservedPenRecFeedEnum.StopFeed;
                                        FeedStopType = PrintCtrlType.SIG;
                                    }
                                }
                                // printSw is stopped on every motor-off in Feeding, whichever
                                // reservation branch ran.
                                printSw.Stop();
                            }
                            else
                            {
                                // 排紙停止待ち
                                if (FeedStatus == FeedStatusEnum.Closeing)
                                {
                                    // 以下の場合には、外部起動は行われていない。
                                    // GUIで停止⇒停止待ち中の処理を一回外部起動の扱いにする。
                                    // ・フィードのみで最大時間停止待ち中
                                    // ・フィードと記録で排出待ち停止以外の停止待ち中

                                    ReservedPenRecFeed = ReservedPenRecFeedEnum.StartFeed;
                                    // On motor on, StartFeed is reserved again only while
                                    // FeedStatus is Closeing; printSw and printPt are not reset on
                                    // this path.
                                    FeedStartType = PrintCtrlType.SIG;
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// オーバーRange状態が変わったときの処理
        /// </summary>
        /// <param name="sender"></param>
        public async void SetOverRange( object sender, OverRangeChangedEventArgs e )
        {
            // This handler takes no printControlLock and touches no print reservation. With no
            // Dispatcher, the change is dropped.
            if (Dispatcher != null)
            {
                // RunAsync runs the assignment on the dispatcher's thread at Normal priority. The
                // await finishes once the lambda has run.
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    // True shows the over-range indicator; false collapses it, so it takes no
                    // layout space.
                    OverRangeVisibility = e.Status ? Visibility.Visible : Visibility.Collapsed;
                });
            }
        }
    }
}
