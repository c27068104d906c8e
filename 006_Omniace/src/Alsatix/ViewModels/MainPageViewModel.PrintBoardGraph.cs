/*
 * Handles the print key of the main page: a short press starts or stops printing of whichever
 * graph is shown, and a long press fetches a screen copy through the clipboard. PrintBoardGraph
 * reads the shared PrintStatus, PauseChecked and display state, moves PrintStatus to the next
 * state and starts the matching print routine, and refused or failed presses put PrintStatus back
 * to Waiting. A long press sends command E10 with its response handler subscribed. An ACK leads to
 * LongPressedEnded, which shows the clipboard bitmap in a screenshot dialog, or subscribes and
 * sends E10 again when the clipboard holds no bitmap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Omniace.UserControls;
using Prism.Windows.Mvvm;
using Windows.Storage.Streams;
using Windows.UI.Xaml;
using Microsoft.Graphics.Canvas;
using Windows.ApplicationModel.DataTransfer;

namespace Omniace.ViewModels
{
    /// <summary>
    /// main-page-view-model
    /// </summary>
    public partial class MainPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Board grpah printing.
        /// </summary>
        public async Task<int> PrintBoardGraph()
        {
            // Printing prohibited. -> Unnecessary to print.
            if (PrintProhibit == true)
            {
                // When printing is prohibited, the press is dropped and the key state is reset so
                // the next press is handled normally.
                PrintStatus = PrintKeyStatusEnum.Waiting;
                return 0;
            }
            // Wait until the scroll printing has stopped (at most 1000 times).
            if (PrintStatus == PrintKeyStatusEnum.YTScrollMonitorPrinting)
            {
                // A press during scroll monitor printing is a stop request: StopPenrec asks for
                // the stop, then the loop polls every 50 ms until PrintStatus becomes Waiting. The
                // count runs from 1000 down to 1, so it gives up after about 1000 × 50 ms = 50 s.
                ReservedPenRecFeed = ReservedPenRecFeedEnum.StopPenrec;
                for (int i = 1000; ; --i)
                {
                    await Task.Delay(50);
                    if (PrintStatus == PrintKeyStatusEnum.Waiting
                        || i <= 1)
                    {
                        break;
                    }
                }
                // Returns 2 whether or not the stop was seen within the wait.
                return 2;
            }

            // YT chart shown.
            if (VisibilityYT == Visibility.Visible)
            {
                // In replay, the key toggles cursor printing: the first press starts it, and a
                // press while it runs moves to stop checking with the key recorded as the stop
                // cause.
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    // The error check comes before both the start and the stop of cursor printing.
                    if (await PrintErrorDialog.CheckError() < 0)
                    {
                        PrintStatus = PrintKeyStatusEnum.Waiting;
                        return 0;
                    }

                    if (PrintStatus == PrintKeyStatusEnum.YTScrollCursorPrinting)
                    {
                        PrintStatus = PrintKeyStatusEnum.YTCursorPrintStopChecking;
                        PenrecStopType = PrintCtrlType.KEY;
                    }
                    else
                    {
                        PrintStatus = PrintKeyStatusEnum.YTScrollCursorPrinting;
                        YtCursorManagerReplay.StartYtCursor2();
                    }
                }
                else if (GUIDisplayState == GUIDisplayStateEnum.Record)
                {
                    // In record, a press while cursor printing runs asks for the stop, without an
                    // error check.
                    if (PrintStatus == PrintKeyStatusEnum.YTScrollCursorPrinting)
                    {
                        PrintStatus = PrintKeyStatusEnum.YTCursorPrintStopChecking;
                    }
                    else
                    {
                        // Paused while recording or printing is inactive: print at the cursor.
                        if (PauseChecked && (MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive != 1 || !MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.PrintActive))
                        {
                            PrintStatus = PrintKeyStatusEnum.YTScrollCursorPrinting;
                            YtCursorManagerMonitor.StartYtCursor2();
                        }
                        else
                        {
                            // While recording and printing are both active, or when not paused,
                            // the key does nothing.
                            PrintStatus = PrintKeyStatusEnum.Waiting;
                            return 0;
                        }
                    }
                }
                else
                {
                    // Manual print is clicked
                    if (PauseChecked)
                    {
                        // Outside replay and record, a paused chart is printed as one frame and
                        // the method returns at once.
                        PrintStatus = PrintKeyStatusEnum.YTFramePrinting;
                        PrintPauseYTChart();
                        return 0;
                    }

                    // PenRec OFF. (Start PenRec) 
                    if (await PrintErrorDialog.CheckError() < 0)
                    {
                        PrintStatus = PrintKeyStatusEnum.Waiting;
                        return 0;
                    }
                    // I don't start monitoring if there's no sample data.
                    if (MainControl.RA3100.RA3100Status.PrinterRecordStatus.OneSampleDataSize > 0)
                    {
                        // Starts scroll monitor printing with the key as the start cause, then
                        // polls every 50 ms until the external print-in stop flag is set or about
                        // 50 s pass, returning 1 in both cases. PrintStatus stays
                        // YTScrollMonitorPrinting, so the next press takes the stop branch above.
                        PrintStatus = PrintKeyStatusEnum.YTScrollMonitorPrinting;
                        PenrecStartType = PrintCtrlType.KEY;
                        for (int i = 1000; ; --i)
                        {
                            await Task.Delay(50);
                            if (PrintStopByExtPrintInEnable || i <= 1)
                            {
                                return 1;
                            }
                        }
                    }
                    // No sample data means nothing to print, so the key state is reset.
                    PrintStatus = PrintKeyStatusEnum.Waiting;
                    return 0;
                }
                return 0;
            }

            // XY-graph printing.
            if (VisibilityXYBase == Visibility.Visible)
            {
                // The views are checked in the order YT, XY, FFT, so only the first visible one is
                // printed. XY and FFT print only a paused graph; an unpaused press just resets to
                // Waiting.
                if (PauseChecked)
                {
                    if (await PrintErrorDialog.CheckError() < 0)
                    {
                        PrintStatus = PrintKeyStatusEnum.Waiting;
                        return 0;
                    }
                    PrintStatus = PrintKeyStatusEnum.XYPrinting;
                    MakePrintImagexy();
                }
                else
                {
                    PrintStatus = PrintKeyStatusEnum.Waiting;
                }
                return 0;
            }

            // FFT-graph printing.
            if (VisibilityFFT == Visibility.Visible)
            {
                if (PauseChecked)
                {
                    if (await PrintErrorDialog.CheckError() < 0)
                    {
                        PrintStatus = PrintKeyStatusEnum.Waiting;
                        return 0;
                    }
                    PrintStatus = PrintKeyStatusEnum.FFTPrinting;
                    MakePrintImagefft();
                }
                else
                {
                    PrintStatus = PrintKeyStatusEnum.Waiting;
                }
            }

            return 0;
        }

        /// <summary>
        /// Long-Pressed.
        /// </summary>
        public async void LongPressed()
        {
            // LongPressed keeps short-press handling out while the screen copy is in progress.
            PrintStatus = PrintKeyStatusEnum.LongPressed;

            // The handler is subscribed before the command is sent so that the E10 response cannot
            // arrive unhandled.
            MainControl.ComRACentral.ComResE10Recieved += ComRACentral_ComResE10Recieved;
            CmdResult cmdRes = await MainControl.ComRACentral.SendCmdRet(CommandCode.E10, "");
            // If sending E10 is not acknowledged, the long press ends here.
            if (cmdRes.Ret != CmdResult.Result.ACK)
            {
                PrintStatus = PrintKeyStatusEnum.Waiting;
            }
        }

        /// <summary>
        /// E10 (画面コピー) の応答。ACK なら画面コピーを取りに行き、NAK なら長押しを終えて待機に戻す。
        /// </summary>
        private void ComRACentral_ComResE10Recieved(object sender, RecieveCmdResponseEventArgs e)
        {
            // On ACK, LongPressedEnded takes over and unsubscribes this handler itself.
            if (e.Ret == RecieveCmdResponseEventArgs.Result.ACK)
            {
                LongPressedEnded();
            }
            else
            {
                // A non-ACK ends the long press, and unsubscribing keeps later E10 responses from
                // reaching this handler.
                MainControl.ComRACentral.ComResE10Recieved -= ComRACentral_ComResE10Recieved;
                PrintStatus = PrintKeyStatusEnum.Waiting;
            }
        }

        /// <summary>
        /// Long-Pressed-Ended.
        /// </summary>
        public async void LongPressedEnded()
        {
            // Unsubscribing first means a later E10 response does not run this again, unless the
            // retry below subscribes anew.
            MainControl.ComRACentral.ComResE10Recieved -= ComRACentral_ComResE10Recieved;
            await Task.Delay(100);
            CanvasDevice device = CanvasDevice.GetSharedDevice();
            CanvasRenderTarget screenShotImage = null;
            // Clipboard access and the dialog run on the UI thread through the dispatcher.
            await Dispatcher.RunTaskAsync(async () =>
            {
                DataPackageView clipV;
                try
                {
                    // The program's own entry, read from its own package, brings it to the front
                    // so that the clipboard can be read.
                    IReadOnlyList<Windows.ApplicationModel.Core.AppListEntry> entries = await Windows.ApplicationModel.Package.Current.GetAppListEntriesAsync().AsTask();
                    // If the package has no entry, FirstOrDefault gives null and the call throws,
                    // which is caught below like a clipboard failure.
                    await entries.FirstOrDefault().LaunchAsync().AsTask();
                    clipV = Windows.ApplicationModel.DataTransfer.Clipboard.GetContent();
                }
                catch (Exception ex)
                {
                    // Any failure to bring the program forward or read the clipboard ends the long
                    // press and logs the message and stack trace.
                    PrintStatus = PrintKeyStatusEnum.Waiting;
                    await UIErrorFile.OutputText("Clipboard.GetContent() Exception : UIF inactive " + Environment.NewLine + ex.Message + ex.StackTrace);
                    return;
                }

                if (clipV.Contains(StandardDataFormats.Bitmap))
                {
                    RandomAccessStreamReference imageReference = null;
                    // GetBitmapAsync is tried up to Constant.RetryTimes times with exceptions
                    // swallowed; if every try fails, imageReference stays null and no dialog is
                    // shown.
                    for (int i = 0; i < Constant.RetryTimes; i++)
                    {
                        try
                        {
                            imageReference = await clipV.GetBitmapAsync();
                            break;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    try
                    {
                        try
                        {
                            if (imageReference != null)
                            {
                                using (IRandomAccessStreamWithContentType imageStream = await imageReference.OpenReadAsync())
                                {
                                    CanvasBitmap canvasBitmap = await CanvasBitmap.LoadAsync(device, imageStream);
                                    // The bitmap is copied into a render target of the same size
                                    // at Constant.Dpi, which is what the dialog receives; the
                                    // loaded bitmap is disposed after the dialog closes.
                                    screenShotImage = new CanvasRenderTarget(device, (float)canvasBitmap.Size.Width, (float)canvasBitmap.Size.Height, (float)Constant.Dpi);
                                    using (CanvasDrawingSession ds = screenShotImage.CreateDrawingSession())
                                    {
                                        ds.DrawImage(canvasBitmap);
                                    }
                                    UctlScreenShotDialog uctlScreenShotDialog = new UctlScreenShotDialog(this, screenShotImage);
                                    // Awaiting the dialog keeps PrintStatus at LongPressed until
                                    // the user closes it.
                                    await uctlScreenShotDialog.ShowDialogAsync();
                                    canvasBitmap.Dispose();
                                    canvasBitmap = null;
                                }
                            }
                        }
                        catch { }
                    }
                    finally
                    {
                        // Waiting is restored whether the dialog was shown, skipped for lack of a
                        // bitmap, or stopped by an error the inner catch swallowed.
                        PrintStatus = PrintKeyStatusEnum.Waiting;
                    }
                    imageReference = null;
                }
                else
                {
                    // With no bitmap on the clipboard yet, E10 is sent again with the handler
                    // resubscribed and PrintStatus left at LongPressed. The cycle repeats until a
                    // bitmap appears or E10 is answered with a non-ACK.
                    MainControl.ComRACentral.ComResE10Recieved += ComRACentral_ComResE10Recieved;
                    CmdResult cmdRes = await MainControl.ComRACentral.SendCmdRet(CommandCode.E10, "");
                }
            });
        }
    }
}
