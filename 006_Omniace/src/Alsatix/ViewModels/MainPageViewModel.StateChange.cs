/*
 * Drives the page's measurement state machine and prepares reading of recorded data when a
 * recording begins. stateChanged runs on the UI dispatcher, stores the requested state and
 * refreshes it through UpdateMeasurState. When a new recording starts, it then calls
 * RecordPreProc. RecordPreProc runs on the thread pool: it waits for the printer and SSD pre-read
 * timers to reach StopingRead, resets their read counters and file handles, reopens the recorded
 * files, restarts the timers, and finally sets YTRecordStandbyEvent and recordPreProcEnd.
 * numberOfRecordStart is the shared value that lets stateChanged tell a new recording from a
 * continuing one.
 */
using Prism.Windows.Mvvm;
using System;
using Omniace.Models;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.UI.Xaml;
using System.Threading;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.UI.Popups;
using Windows.ApplicationModel.Core;
using Windows.UI.Core;
using Windows.UI.Xaml.Media;
using Windows.Media.Devices;
using Windows.UI.Xaml.Shapes;
using Windows.System;
using Windows.UI.ViewManagement;


namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Moves MeasureState to next by a fixed table: from a recording-family state (header,
        /// waits, record, saving, footer) or from Monitor, to any of those or to Monitor. A current
        /// state outside these, or a next value the inner switch lacks, changes nothing. Exceptions
        /// thrown during the transition end it without being rethrown.
        /// </summary>
        public async Task stateChanged(MeasureStateEnum next)
        {
            // The whole transition runs on the UI dispatcher, so MeasureState and the display
            // change on the UI thread; ConfigureAwait(false) lets the caller resume on any thread.
            await Dispatcher.RunTaskAsync(async () =>
             {
                 try
                 {
                     switch (MeasureState)
                     {
                         case MeasureStateEnum.HeaderPrinting:
                         case MeasureStateEnum.RecordWait:
                         case MeasureStateEnum.RecordTriggerWait:
                         case MeasureStateEnum.Record:
                         case MeasureStateEnum.Saving:
                         case MeasureStateEnum.FooterPrinting:
                             switch (next)
                             {
                                 case MeasureStateEnum.Monitor:
                                     // Leaving a recording for Monitor needs no read preparation,
                                     // so the stored record-start counter is left as it was.
                                     MeasureState = next;
                                     await UpdateMeasurState();
                                     break;
                                 case MeasureStateEnum.HeaderPrinting:
                                 case MeasureStateEnum.RecordWait:
                                 case MeasureStateEnum.RecordTriggerWait:
                                 case MeasureStateEnum.Record:
                                 case MeasureStateEnum.Saving:
                                 case MeasureStateEnum.FooterPrinting:
                                     MeasureState = next;
                                     await UpdateMeasurState();

                                     // Within the recording states, a changed device start counter
                                     // means a new recording began without passing through
                                     // Monitor. Example: numberOfRecordStart is 3 and the device
                                     // reports 4, so 4 is stored and RecordPreProc reopens the
                                     // recorded files.
                                     if (numberOfRecordStart != MainControl.RA3100.RA3100Status.NumberOfRecordStart)
                                     {
                                         numberOfRecordStart = MainControl.RA3100.RA3100Status.NumberOfRecordStart;
                                         await RecordPreProc();
                                     }
                                     break;
                             }
                             break;

                         // Idle is Monitor under another name.
                         case MeasureStateEnum.Monitor:
                             switch (next)
                             {
                                 case MeasureStateEnum.HeaderPrinting:
                                 case MeasureStateEnum.RecordWait:
                                 case MeasureStateEnum.RecordTriggerWait:
                                 case MeasureStateEnum.Record:
                                 case MeasureStateEnum.FooterPrinting:
                                     MeasureState = next;
                                     await UpdateMeasurState();

                                     // Entering any listed recording state from Monitor runs
                                     // RecordPreProc every time. The counter is stored first so
                                     // that a later move between recording states with the same
                                     // count does not repeat it.
                                     numberOfRecordStart = MainControl.RA3100.RA3100Status.NumberOfRecordStart;
                                     await RecordPreProc();
                                     break;
                                 case MeasureStateEnum.Monitor:
                                 // Saving entered straight from Monitor only updates the state,
                                 // without preparing any reading.
                                 case MeasureStateEnum.Saving:
                                     MeasureState = next;
                                     await UpdateMeasurState();
                                     break;
                             }
                             break;
                     }
                 }
                 catch
                 {
                 }
             }, CoreDispatcherPriority.Normal).ConfigureAwait(false);

        }

        /// <summary>
        /// Applies MeasureState to the page on the UI dispatcher. State-specific resets come first,
        /// then the general GUI state, the XY and FFT views, the record and footer information and
        /// the UI sampling parameters.
        /// </summary>
        async Task UpdateDisplayState(MeasureStateEnum next)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                switch (MeasureState)
                {
                    case MeasureStateEnum.Monitor:
                        // Returning to Monitor clears the pause and marks the folder as changed so
                        // UpdateRecordDataInfos reloads the record list.
                        MonitorPauseChecked = false;
                        folderchanged = true;
                        UpdateRecordDataInfos(false);
                        break;
                    case MeasureStateEnum.HeaderPrinting:
                    case MeasureStateEnum.RecordWait:
                        // A preMeasureState of 0 (Monitor, also the state before the first
                        // transition) or a previous header/wait state means the display is already
                        // set up for this recording. Only coming from another
                        // state clears the pause and, when RecordEndNumber > 0, reloads the record
                        // data list.
                        switch (preMeasureState)
                        {
                            case 0:
                            case MeasureStateEnum.HeaderPrinting:
                            case MeasureStateEnum.RecordWait:
                                break;
                            default:
                                MonitorPauseChecked = false;

                                if (MainControl.RA3100.RA3100Status.RecordEndNumber > 0)
                                {
                                    folderchanged = true;
                                    UpdateRecordDataInfos(false);
                                }
                                break;
                        }
                        break;

                    case MeasureStateEnum.Saving:
                    case MeasureStateEnum.FooterPrinting:
                        // Saving and footer printing reset the SSD thumbnail sampling count to 0.
                        ThumbnailSSDCurrentSamplingCountMonitor = 0;
                        break;
                }

                UpdateGUIDisplayState();

                // The XY and FFT views get the same state value as the page.
                XyBase.MeasureState = MeasureState;
                FFT.MeasureState = MeasureState;

                //記録結果を更新
                UpdateRecordDataInfo();
                UpdateFooterRecordInfo();
                //UIへのFs,Seghmentパラメータを設定
                UpdateUIFsParameter();
            });
        }

        /// <summary>
        /// Prepares printer and SSD recorded-data reading for a new recording on the thread pool.
        /// Each reader goes through the same order: stop its pre-read timer, wait for StopingRead,
        /// reset counters and handles, then reopen its file and restart the timer when its
        /// recording is active.
        /// </summary>
        async Task RecordPreProc()
        {
            var recStatus = MainControl.RA3100.RA3100Status;
            var recParam = MainControl.RA3100.RA3100RecordParameter;

            await Task.Run(async () =>
            {
                // A stop is requested only when the reader is not already stopped. The loop then
                // polls every 10 ms, with no limit, until the status reaches StopingRead, so the
                // counters below are not reset while a pre-read is still running.
                if (PrtPreReadStatus != RecodDataPreReadStatus.StopingRead)
                    StopPrtPreReadTimer();
                while (true)
                {
                    if (PrtPreReadStatus == RecodDataPreReadStatus.StopingRead)
                        break;
                    await Task.Delay(10);

                }
                //ファイル初期化処理
                PrinterRecordReadSize = 0;
                PrinterRecordYTReadSize = 0;
                // File indices restart at 1 and read positions at 0, matching P1.bin, the first
                // printer file opened below.
                prtRecDataFileIndex = 1;
                prtRecDataIndex = 0;
                prtRecReadIndex = 0;
                prtPos = 0;
                prtFile?.Dispose(); prtFile2?.Dispose();
                PrtPreReadFinishFlg = false;
                prtPreReadEndWatiCount = 0;

                // Same stop-and-wait as for the printer, here for the SSD pre-read.
                if (SsdPreReadStatus != RecodDataPreReadStatus.StopingRead)
                    StopSsdPreReadTimer();
                while (true)
                {
                    if (SsdPreReadStatus == RecodDataPreReadStatus.StopingRead)
                        break;
                    await Task.Delay(10);
                }

                SSDRecordReadSize = 0;
                SSDRecordYTReadSize = 0;
                ssdRecDataFileIndex = 1;
                ssdRecDataIndex = 0;
                ssdRecReadIndex = 0;
                ssdPos = 0;
                ssdFile?.Dispose(); ssdFile2?.Dispose();
                SsdPreReadFinishFlg = false;

                {
                    // プリンタ記録チェック
                    if (recParam.PrinterRecordParameter.RecordActive == 1)
                    {
                        // Up to 500 attempts to open Printer\P1.bin in the record folder, 10 ms
                        // apart, about 5 seconds of waiting. After the 500th failure a message
                        // goes to UIErrorFile and the loop ends; the pre-read timer below is
                        // started in either case.
                        for (int i = 0; i < 500; i++)
                        {
                            bool openOk = await prtFile.OpenRecordedDataFile(recStatus.RecordFolderName + "\\Printer", "P1.bin");

                            if (openOk) break;

                            if (i == 499)
                            {
                                await UIErrorFile.OutputText("プリンタ記録ファイルオープン失敗");
                                break;
                            }

                            await Task.Delay(10);

                        }

                        // The printer pre-read uses the one-sample size reported in the device
                        // status for this recording.
                        prtDataSize = recStatus.PrinterRecordStatus.OneSampleDataSize;

                        ReqPrtPreReadStop = false;
                        PrinterRecordDataPreReadTimer.Start();

                        PrinterRecordDataPreReadTimer_Stop = false;
                    }
                }

                // SSD記録は2つの記録ファイル
                // SSD記録がWindow以外だったら
                if (recParam.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window) == false)
                {
                    // Reached only when no Window preset is set. With one, the SSD files stay
                    // closed and the SSD pre-read timer is not restarted.
                    if (recParam.SSDRecordParameter.RecordActive == 1)
                    {
                        //SSD記録開始ファイル
                        for (int i = 0; i < 500; i++)
                        {
                            bool openOk = await ssdFile.OpenRecordedDataFile(recStatus.RecordFolderName + "\\Storage", "S1.bin");

                            if (openOk) break;

                            if (i == 499)
                            {
                                await UIErrorFile.OutputText("SSD記録ファイルオープン失敗1");
                                break;
                            }

                            await Task.Delay(10);

                        }

                        // ssdFile2 is opened on the same Storage\S1.bin, with the same 500 × 10 ms
                        // retry and its own error text.
                        for (int i = 0; i < 500; i++)
                        {
                            bool openOk = await ssdFile2.OpenRecordedDataFile(recStatus.RecordFolderName + "\\Storage", "S1.bin");

                            if (openOk) break;

                            if (i == 499)
                            {
                                await UIErrorFile.OutputText("SSD記録ファイルオープン失敗2");
                                break;
                            }

                            await Task.Delay(10);

                        }
                        {

                            ssdDataSize = recStatus.SSDRecordStatus.OneSampleDataSize;

                            ReqSsdPreReadStop = false;
                            SSDRecordDataPreReadTimer.Start();


                            SSDRecordDataPreReadTimer_Stop = false;

                            // ssdPreReadFileSize starts again at 0 for the new recording.
                            ssdPreReadFileSize = 0;
                        }
                    }
                }
                // Set only after both readers have been prepared, whether or not their files
                // opened.
                YTRecordStandbyEvent = true;
                // The record-close handlers (MainPageViewModel.Events.cs) wait for this.
                recordPreProcEnd = true;
            }).ConfigureAwait(false);
        }
    }
}
