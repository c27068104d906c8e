/*
 * Handles property-change and record-closed notifications for the main page view model. USB and SD
 * storage count changes update the removable-media indicator on the UI thread. Record status and
 * printer parameter changes refresh the measurement state and the print header flags sent to GBM.
 * SetControlModeAsync runs on the dispatcher under SaveFileLock; it closes the settings views and,
 * outside RandD mode, returns to the measure screen before refreshing the buttons and parameters.
 * RecordClosedEvent runs its post-record steps in a fixed order: it waits for
 * recordClosingEventEnd, updates the UIF parameters, writes the optional binary header, waits for
 * the YT/XY/FFT closed flags, may show the CSV dialog, then bumps RecordPostProcessNum and sets
 * RecordClosedEventEnd.
 */
using Prism.Windows.Mvvm;
using System;
using System.Xml.Serialization;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Windows.UI.Xaml.Navigation;
using Windows.Storage;
using Windows.Storage.Search;
using System.Threading.Tasks;
using Windows.Storage.AccessCache;
using Windows.UI.Xaml.Media;
using Windows.Graphics.Imaging;
using Windows.Storage.Streams;
using Windows.UI;
using Prism.Mvvm;
using Windows.UI.Input;
using Windows.UI.Xaml;
using Windows.UI.Core;
using MathNet.Numerics;
using static Omniace.Models.RA3100RecordParameter;
using static Omniace.Models.Constant.GBMStructure;
using Windows.UI.Popups;
using Omniace.Views;
using static Omniace.Models.RA3100Status;
using RA3100FileConverterWPF;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {

        /// <summary>
        /// Only the USB and SD storage counts are acted on. The visibility and text setters run
        /// inside Dispatcher.RunAsync so the bound properties change on the UI thread.
        /// </summary>
        private async void MainPageViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(PortableStorageManager.USBStorageCount):
                case nameof(PortableStorageManager.SDStorageCount):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        // メディア
                        if ((PortableStorageManager.USBStorageCount <= 0) && (PortableStorageManager.SDStorageCount <= 0))
                        {
                            // With no USB and no SD storage, the indicator is hidden and its text
                            // cleared.
                            RemovableMediaVisibility = Visibility.Collapsed;
                            RemovableMediaText = string.Empty;
                        }
                        else
                        {
                            RemovableMediaVisibility = Visibility.Visible;
                            // Examples: USB=1 and SD=0 gives "USB"; USB=0 and SD=2 gives "SD";
                            // both above zero gives "SD / USB".
                            if (PortableStorageManager.SDStorageCount <= 0)
                            {
                                RemovableMediaText = "USB";
                            }
                            else if (PortableStorageManager.USBStorageCount <= 0)
                            {
                                RemovableMediaText = "SD";
                            }
                            else
                            {
                                RemovableMediaText = "SD / USB";
                            }
                        }
                    });
                    break;

                default:
                    break;
            }
        }

        // UI_F PlotFieldOfView 情報更新
        private async void RecordPropertyChanged_Status(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // 新規記録開始
                case nameof(RA3100Status.RecordStatus):
                    // The measure state transition runs only in MFG control mode, while the play
                    // range forwarding below runs in every mode.
                    if (MainControl.RA3100.RA3100Status.ControlModeStatus == RA3100RecordParameter.ControlModeEnum.MFG)
                    {
                        ProcTransitionMeasureState();

                    }

                    // UI_F PlotFieldOfView に記録時データ再生範囲情報転送
                    UpdateUIFsParameter_Status();

                    break;

                default:
                    break;
            }
        }

        private async void RecordPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The sender is the PrinterRecordParameter whose property changed, and its
            // RecordActive and PrintActive values drive the print header update.
            PrinterRecordParameter p_recordParam = sender as PrinterRecordParameter;
            switch (e.PropertyName)
            {

                case nameof(PrinterRecordParameter.PrintActive):
                    //印字ON/OFFで再生動作を変更
                    if (GUIDisplayState == GUIDisplayStateEnum.Record)
                    {
                        // The first argument is true only when RecordActive is above zero; for
                        // example, RecordActive 0 gives false. The third argument is true only in
                        // MFG control mode.
                        UpdatePrintHeaderEnableForGBM((p_recordParam.RecordActive > 0),
                            p_recordParam.PrintActive,
                            (MainControl.RA3100.RA3100RecordParameter.ControlMode == ControlModeEnum.MFG));
                    }
                    break;

                case nameof(PrinterRecordParameter.AnySpeedActive):
                    //Div.Secの時分割モニターのオン/オフ
                    UpdateDivSecMonitor();
                    break;

                case nameof(PrinterRecordParameter.RecordActive):
                    if (GUIDisplayState == GUIDisplayStateEnum.Record)
                    {
                        // The dispatcher call is awaited, so parameters are reloaded from GBM
                        // before the print header flags are written.
                        await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                        {
                            UpdateParameterFromGBM();
                        });
                        UpdatePrintHeaderEnableForGBM((p_recordParam.RecordActive > 0),
                            p_recordParam.PrintActive,
                            (MainControl.RA3100.RA3100RecordParameter.ControlMode == ControlModeEnum.MFG));

                    }
                    break;


                default:
                    break;

            }
        }

        /// <summary>
        /// The whole body runs on the dispatcher while holding SaveFileLock, so it cannot
        /// interleave with other code that takes the same lock.
        /// </summary>
        private async Task SetControlModeAsync(ControlModeEnum controlMode)
        {
            await Dispatcher.RunTaskAsync(async () =>
            {
                using (await SaveFileLock.LockAsync())
                {
                    CloseSetting();
                    CloseFftSetting();

                    // The main page is navigated to only when the setting list is not already
                    // visible.
                    if (VisibilitySettingList != Visibility.Visible)
                    {
                        NavigateMainPage();
                    }

                    // For every mode except RandD, the selected record data folder is cleared and
                    // the buttons are switched back to measurement. RandD keeps the current
                    // screen.
                    if (controlMode != ControlModeEnum.RandD)
                    {
                        // 記録データ系を閉じる(デーモンで記録リスト表示ここまで)
                        // (コールバックでNavigateMainPageが処理されるので memo)
                        if (RecDataSelectedFolderName != string.Empty)
                        {
                            await SetRecDataSelectedFolderName(string.Empty , false);
                        }

                        // 測定画面に戻る
                        SaiseiBtnChecked = false;
                        MeasureBtnChecked = true;
                        PauseChecked = false;
                        // When memory recording is selected, the printer button is also switched
                        // on.
                        if (MemoryBtnChecked)
                        {
                            PrinterBtnChecked = true;
                        }
                    }
                    UpdateSaiseiBtnEnabled();
                    UpdatePauseBtnEnabled();
                    RecordTypeBtnControl();
                    UpdateParameterFromGBM();
                    UpdateXyFftBtnIsEnabled();
                    folderchanged = true;

                    // The record-prohibited value is recomputed for the ControlMode target with 0
                    // and written to GBM as a UIF parameter.
                    MainControl.ComRACentral.WriteUIFParameter(GBMUIFParameter.RecordProhibitedActive,
                        MainControl.ComRACentral.UpdateRecordProhibitedActive(ComRACentral.RecordProhibitedActiveTarget.ControlMode, 0));

                    // Printヘッダ(表示回路)
                    UpdatePrintHeaderEnableForGBM(
                        (MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.RecordActive > 0),
                        MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.PrintActive,
                        (MainControl.RA3100.RA3100RecordParameter.ControlMode == ControlModeEnum.MFG));
                }

            }, CoreDispatcherPriority.Normal);
        }

        /// <summary>
        /// RecordClosedイベントまで
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void RecordClosedEvent(object sender, RA3100Status.RecordClosedEventArgs e)
        {
            // Polls every 10 ms until recordClosingEventEnd becomes true, with no timeout at this
            // point.
            while (!recordClosingEventEnd)
            {
                await Task.Delay(10);
            }

            // Each post-record step has its own try/catch that logs to UIErrorFile, so a failure
            // in one step does not skip the later ones.
            try
            {
                UpdateUIFsParameter(e.RecordFolderPath);
            }
            catch (Exception ex) {
                await UIErrorFile.OutputText("RecordClosedEvent toSaisei: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }


            notRecord = false;

            try
            {
                // The binary header file is built and written into Constant.RecordFolder plus the
                // record folder path only when IsOutputBinaryDataHeaderFile is set.
                if (IsOutputBinaryDataHeaderFile)
                {
                    BinaryDataHeaderFile binaryDataHeaderFile = new BinaryDataHeaderFile();
                    await binaryDataHeaderFile.DataConstraction(Constant.RecordFolder + e.RecordFolderPath, MainControl.RA3100);
                    await binaryDataHeaderFile.OutputFile(Constant.RecordFolder + e.RecordFolderPath);
                    binaryDataHeaderFile = null;
                }
            }
            catch (Exception ex)
            {
                await UIErrorFile.OutputText("RecordClosedEvent Xml: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }

            // cnt counts 10 ms waits. Passing 6000 means about 60 seconds, after which the three
            // flags are logged and the method continues anyway.
            cnt = 0;
            try
            {
                // Loops until the YT, XY and FFT closed flags are all true.
                while (!YTRecordClosedEvent || !XYRecordCloedEvent || !FFTRecordCloedEvent)
                {
                    if (cnt > 6000)
                    {
                        await UIErrorFile.OutputText("RecordClosedEvent TimeOut: YT=" + YTRecordClosedEvent.ToString() + ", XY=" + XYRecordCloedEvent.ToString() + ", FFT=" + FFTRecordCloedEvent.ToString());
                        break;
                    }
                    cnt++;

                    await Task.Delay(10);
                }

            }
            catch (Exception ex)
            {
                await UIErrorFile.OutputText("RecordClosedEvent : " + ex.Message + Environment.NewLine + ex.StackTrace);

            }

            

            try
            {
                // When an Interval or Window preset is present, no CSV output is offered.
                if (MainControl.RA3100.RA3100RecordParameter.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Interval) ||
                    MainControl.RA3100.RA3100RecordParameter.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window))
                {


                }

                else
                {
                    if (MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.CsvOutput)
                    {
                        // The CSV dialog appears only when CSV output and memory recording are
                        // both on. After UpdateMemStatus refreshes the status, at least one record
                        // block must exist or the first block must be triggered.
                        if (MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive > 0)
                        {
                            MainControl.ComRACentral.UpdateMemStatus(true);
                            if (MainControl.RA3100.RA3100MemStatus.RecordBlock > 0 ||
                                MainControl.RA3100.RA3100MemStatus.MemoryRecordBlocks[0].TriggerStatus == true)
                            {
                                await Dispatcher.RunTaskAsync(async () =>
                        {
                            // The cancellation source is shared with the dialog and is disposed
                            // once ShowDialogAsync returns.
                            using (var cToken = new System.Threading.CancellationTokenSource())
                            {
                                var pbvvViewData = new ProgressBarValView { ProBarWholeMaximum = 2 };
                                var dlgCsvOutput = new UserControls.UctlCsvOutputDialog(this, pbvvViewData, cToken, Models.CsvOutput.FunctionEnum.CsvOutput);
                                await dlgCsvOutput.ShowDialogAsync(e.RecordFolderPath, MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.CsvOutputRange);
                            }
                        });
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                await UIErrorFile.OutputText("RecordClosedEvent CSV: " + ex.Message + Environment.NewLine + ex.StackTrace); ;
            }

            // Cleared so that the next RecordClosedEvent waits again at the loop above.
            recordClosingEventEnd = false;


            // Reads the GBM post-process counter and writes it back plus one. For example, a read
            // of 4 writes 5.
            long num = MainControl.ComRACentral.GetUIFParameter(GBMUIFParameter.RecordPostProcessNum) + 1;
            MainControl.ComRACentral.WriteUIFParameter(GBMUIFParameter.RecordPostProcessNum, num);



            // Rewrites the counter every 100 ms, logging each mismatch, until reading it back
            // returns the value just written.
            while (MainControl.ComRACentral.GetUIFParameter(GBMUIFParameter.RecordPostProcessNum) != num)
            {
                await UIErrorFile.OutputText("RecordClosedEvent NotEqualRecordPstProcessNum: " + num);

                MainControl.ComRACentral.WriteUIFParameter(GBMUIFParameter.RecordPostProcessNum, num);

                await Task.Delay(100);
            }

            // Marks the whole post-record sequence as finished.
            RecordClosedEventEnd = true;



        }
    }
}
