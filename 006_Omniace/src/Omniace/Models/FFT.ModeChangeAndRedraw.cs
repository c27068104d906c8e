/*
 * Reacts to FFT setting changes and record-control mode switches by resetting the analyze-range
 * and averaging ring buffers and clearing the charts. Changes to SamplingPoints or Ch1 first send
 * an R02 command carrying the sampling point count and a derived time, retrying while the device
 * reports busy. Switching to RandD subscribes to recording status events and starts two 0.25 s
 * periodic timers, and switching to MFG undoes that and clears both charts. Redraw_to_Timer runs
 * both analyzers over the shared samplingData on the UI dispatcher, then optionally redraws and
 * hands a new analyze range to a caller-chosen buffer.
 */
using BinaryDataHeader;
using static Omniace.Models.ComRACentral;
using Microsoft.Toolkit.Uwp.UI;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Threading.Tasks;
using UwpGBM;
using Windows.Storage.Streams;
using Windows.System.Threading;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml;

namespace Omniace.Models
{
    public partial class FFT : BindableBase
    {
        /// <summary>
        /// Chart1 is cleared after every property change, including names not listed in the switch.
        /// </summary>
        private async void MainPageModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Window":
                case "AVG":
                case "NumAdditions":
                case "Analyze":
                    InitializeAnalyzeRangeRingBuffer();
                    Analizer1Monitor.InitializeAVGRingBuffer();
                    Analizer2Monitor.InitializeAVGRingBuffer();
                    break;

                case "XAxis":
                case "YAxis":
                case "Ch2":
                    InitializeAnalyzeRangeRingBuffer();
                    Analizer1Monitor.InitializeAVGRingBuffer();
                    Analizer2Monitor.InitializeAVGRingBuffer();
                    break;

                case "SamplingPoints":
                // These two settings change what R02 sends, so the command is awaited before the
                // buffers are reset.
                case "Ch1":
                    // R0/R2変更のためのスレッドを走らせる
                    await ChangeR02Command();
                    InitializeAnalyzeRangeRingBuffer();
                    Analizer1Monitor.InitializeAVGRingBuffer();
                    Analizer2Monitor.InitializeAVGRingBuffer();
                    break;
            }


            Chart1.Clear(Mode);
        }

        /// <summary>
        /// Unlike the handler above, SamplingPoints here only resets buffers, and only Ch1 sends
        /// R02; Chart2 is cleared after every change.
        /// </summary>
        private async void MainPageModel_PropertyChanged_Saisei(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {

                case "SamplingPoints":
                case "Window":
                case "AVG":
                case "NumAdditions":
                case "Analyze":
                case "XAxis":
                case "YAxis":
                case "Ch2":
                    InitializeAnalyzeRangeRingBuffer();
                    Analizer1Monitor.InitializeAVGRingBuffer();
                    Analizer2Monitor.InitializeAVGRingBuffer();
                    break;
                case "Ch1":
                    // R0/R2変更のためのスレッドを走らせる
                    await ChangeR02Command();
                    InitializeAnalyzeRangeRingBuffer();
                    Analizer1Monitor.InitializeAVGRingBuffer();
                    Analizer2Monitor.InitializeAVGRingBuffer();
                    break;
            }
            Chart2.Clear(Mode);
        }

        private async Task RecordControlModeChanged(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            switch (controlMode)
            {
                case RA3100RecordParameter.ControlModeEnum.RandD:
                    // 記録中処理のイベントをバインド
                    MainControl.RA3100.RA3100Status.RecordStadbyEvent += RecordStandbyEvent;
                    MainControl.RA3100.RA3100Status.RecordClosingEvent += RecordFileChangeEvent;
                    MainControl.RA3100.RA3100Status.RecordEndEvent += RecordCloseCheckEvent;
                    MainControl.RA3100.RA3100Status.RecordClosingNotRecordEvent += RecordFileCloseEvent;
                    MainControl.RA3100.RA3100Status.RecordClosedEvent += RecordCloseCheck;
                    // pt is reset to the moment of each mode switch in both branches.
                    pt = DateTime.Now;
                    // Two independent timers tick every 0.25 s, one driving _updateTimerEvent and
                    // one driving _updateTimerSaiseiEvent.
                    _updateTimer = ThreadPoolTimer.CreatePeriodicTimer(_updateTimerEvent, TimeSpan.FromSeconds(0.25));
                    _updateTimerSaisei = ThreadPoolTimer.CreatePeriodicTimer(_updateTimerSaiseiEvent, TimeSpan.FromSeconds(0.25));
                    break;
                case RA3100RecordParameter.ControlModeEnum.MFG:
                    // 記録中処理のイベントをアンバインド
                    MainControl.RA3100.RA3100Status.RecordStadbyEvent -= RecordStandbyEvent;
                    MainControl.RA3100.RA3100Status.RecordClosingEvent -= RecordFileChangeEvent;
                    MainControl.RA3100.RA3100Status.RecordEndEvent -= RecordCloseCheckEvent;
                    MainControl.RA3100.RA3100Status.RecordClosingNotRecordEvent -= RecordFileCloseEvent;
                    MainControl.RA3100.RA3100Status.RecordClosedEvent -= RecordCloseCheck;
                    pt = DateTime.Now;

                    // These cancel the timers created in the RandD branch.
                    _updateTimer.Cancel();
                    _updateTimerSaisei.Cancel();
                    Chart1.Clear(Mode);
                    Chart2.Clear(Mode);

                    break;
            }
        }



        /// <summary>
        /// R0/R2を計算して送信するコマンド
        /// </summary>
        /// <returns></returns>
        private async Task ChangeR02Command()
        {
            long samplingTimeNs = GetSamplingTimeNs(1);
            double R0time;
            // A nonzero time is sent only when the sampling time is at least 1000 ns, measurement
            // is active, and either setting has Ch1 set; otherwise 0 is sent.
            if ((samplingTimeNs >= 1000) && MeasureActiveMonitor && (FftSetting1Monitor.Ch1 != null || FftSetting2Monitor.Ch1 != null))
            {
                // Dividing by 1,000,000 gives milliseconds per sample; for example 100000 ns and
                // 4096 points give 0.1 × 4096 = 409.6, truncated to 409, while 10000 ns gives
                // 40.96 → 40, raised to the 200 floor.
                R0time = samplingTimeNs / 1000000.0 * FftSetting1Monitor.SamplingPoints;
                R0time = (int)R0time;
                if (R0time < 200)
                {
                    R0time = 200;
                }
            }
            else
            {
                R0time = 0;
            }

            // Nothing is sent when both the time and point count match the last values recorded as
            // sent.
            if ((preTime == R0time) && (preSamplingPoints == FftSetting1Monitor.SamplingPoints))
            {
                return;
            }

            int count = 0;

            // At most 10 attempts are made, with a 100 ms wait after each busy reply; if all are
            // busy, preTime is left unchanged so the next call tries again.
            while (count < 10)
            {
                ComRACentral.CmdResult crd = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.R02, FftSetting1Monitor.SamplingPoints.ToString() + "," + R0time);
                // RA3100がBusy状態ならばwhileループを継続させる
                if (crd.Ret == ComRACentral.CmdResult.Result.NAK && crd.CmdCode == ComRACentral.CommandCode.BSY)
                {
                    // RA3100がビジー状態なので周期を遅らせる
                    ++count;
                    await Task.Delay(100);
                    continue;
                }
                else
                {
                    // Any reply other than a busy NAK, including other NAKs, records these values
                    // as sent.
                    preTime = R0time;
                    preSamplingPoints = FftSetting1Monitor.SamplingPoints;
                }

                break;
            }
        }

        private async Task RefreshRecordData()
        {
            // The record data file is reinitialized with an empty string argument.
            await InitializeRecordDataFile(string.Empty);
        }

        private async Task Redraw_to_Timer(FFTSetting fftSetting1, long samplingTimeNs, FftAnalyzer analizer1, FFTSetting fftSetting2, FftAnalyzer analizer2, bool updateDraw, int mode, bool updateAnalyzeRangeRingBuffer, AddAnalyzeRangeRingBufferDelegate addAnalyzeRangeRingBuffer)
        {
            // Any exception is caught and discarded, so a failed analysis or draw does not
            // propagate to the caller.
            try
            {
                // Both settings and analyzers receive the same sampling time before analyzing the
                // same samplingData on the dispatcher thread.
                await Dispatcher.RunAsync(
                    CoreDispatcherPriority.Normal,
                    () =>
                    {
                        fftSetting1.SamplingTimeNs = samplingTimeNs;
                        analizer1.SamplingTimeNs = samplingTimeNs;
                        analizer1.Analize(samplingData);
                        fftSetting2.SamplingTimeNs = samplingTimeNs;
                        analizer2.SamplingTimeNs = samplingTimeNs;
                        analizer2.Analize(samplingData);
                    });

                // Drawing happens only when updateDraw is set, and in modes 1 and 2 only while
                // PauseFlag is false.
                if (updateDraw == true && (mode != 1 && mode != 2 || PauseFlag == false))
                {
                    await Dispatcher.RunAsync(
                        CoreDispatcherPriority.Normal,
                        () =>
                        {
                            // The analyzer is assigned on the dispatcher, and Draw is awaited
                            // after that assignment completes.
                            Chart1.Analyzer = analizer1;
                        });

                    await Chart1.Draw(mode);

                    await Dispatcher.RunAsync(
                        CoreDispatcherPriority.Normal,
                        () =>
                        {
                            Chart2.Analyzer = analizer2;
                        });

                    await Chart2.Draw(mode);
                }

                if (updateAnalyzeRangeRingBuffer == true)
                {
                    FFTAnalyzeRange ar = new();
                    // Mode 0 takes the replay sampling count; every other mode takes the record
                    // sampling count.
                    if (mode == 0)
                    {
                        ar.EndSamplingCount = _TmpThumbnailCurrentSamplingCountForReplay;
                    }
                    else
                    {
                        ar.EndSamplingCount = _TmpThumbnailCurrentSamplingCountForRecord;
                    }
                    ar.SamplingPoints = fftSetting1.SamplingPoints;
                    // The delegate lets the caller decide which ring buffer receives the range.
                    addAnalyzeRangeRingBuffer(ar);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Signature for the callback that stores a finished analyze range.
        /// </summary>
        private delegate void AddAnalyzeRangeRingBufferDelegate(FFTAnalyzeRange ar);
    }
}
