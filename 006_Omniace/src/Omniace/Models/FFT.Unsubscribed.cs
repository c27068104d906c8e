/*
 * Prepares an FFT analysis range against the main view model and loads its analysis settings from
 * a file. Initialize stores the view model, control and dispatcher, refreshes channels and data,
 * and takes the sensor sampling data. It then sets up a byte sample array with one buffer. Only
 * when the view model's Ver is 100 does it go on to place the monitor and continuous-playback
 * start points, using a sample count worked out from the channel-zero time. LoadSettingFile reads
 * one FFTSetting and copies the same fields into both FftSetting1 and FftSetting2.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.System.Threading;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media.Imaging;
using Omniace.ViewModels;
using UwpGBM;
using Prism.Mvvm;
using Microsoft.Toolkit.Uwp.UI.Controls;
using System.Runtime;

// Members of FFT.cs that nothing calls, subscribes or wires and that do not compile
// (written against another FFT interface, or calling such members); they stay out of the build (see README "Files left out of the build").
namespace Omniace.Models
{
    partial class FFTAnalyzeRange
    {
        /// <summary>
        /// Being async void, it hands control back to the caller at the first await, and the caller
        /// can neither wait for the Ver 100 setup to finish nor catch its exceptions.
        /// </summary>
        public async void Initialize(MainPageViewModel viewModel, MainControl mainControl, CoreDispatcher dispatcher)
        {
            mainVM = viewModel;
            MainControl = mainControl;
            Dispatcher = dispatcher;
            UpdateCh();
            InitializeData();

            samplingData = mainVM.GetSensorSampligData();

            gBMFFTBuffer = new GlobalBufferManagerEx(3, 1);
            gBMFFTSampleDataArray = new GBMSampleDataArray<byte>(samplingDataSize, gBMFFTBuffer);
            await gBMFFTSampleDataArray.SetBufferCountAsync(1);
            // pt is written out before it is reset, so the trace shows the time left by the
            // previous setting of pt.
            System.Diagnostics.Trace.WriteLine("pt=" + pt);
            pt = DateTime.Now;

            System.Diagnostics.Trace.WriteLine("Acore: " + Environment.ProcessorCount);

            var czs = samplingData.GetChZeroSampleIndexAsUint64TimeNs();

            if (mainVM.Ver == 100)
            {
                var now = czs.AddNanoseconds(mainVM.MonitorTimeNs);
                System.Diagnostics.Trace.WriteLine("monitorSamplingTimeNS =" + mainVM.MonitorTimeNs);
                // tek is at least 1, so the division by tek below never divides by zero; e.g.
                // monitorSamplingTimeNs 1000 and SamplingCount 2 give 2000/4000 = 0, which is
                // clamped to 1.
                var tek = Math.Clamp(monitorSamplingTimeNs * mainVM.SamplingCount / 4000, 1, long.MaxValue);
                var tekSamplingTimeNs = (samplingDataSize * tek) - 1 + mainVM.MonitorTimeNs;
                var drawStart = now.AddNanoseconds(-tekSamplingTimeNs);

                // sc is the gap between drawStart and the channel-zero time, scaled by 4000/tek,
                // less MonitorTimeNs/250, then cast to unsigned; TargetSetMonitor and
                // InitializeDataSaisei both take this value.
                var sc = (UInt64)((drawStart.ToFileTime() - czs.ToFileTime()) * (long)4000 / (long)tek - mainVM.MonitorTimeNs / 250);
                // 4 * 25 * 1000000 is 100,000,000, so the monitor target is set only for monitor
                // sampling times above that; InitializeDataMonitor and InitializeDataSaisei run
                // either way.
                if (monitorSamplingTimeNs > 4 * 25 * 1000000)
                {
                    await TargetSetMonitor(sc);
                }
                InitializeDataMonitor(mainVM.SamplingCount - 400);//監視スタート時の初期化
                await InitializeDataSaisei(sc);                 //連続記録再生の終点をスタートに設定
                ct = DateTime.Now;
                System.Diagnostics.Trace.WriteLine("ct='" + ct);
            }
        }

        /// <summary>
        /// 解析設定ファイルをロードする
        /// </summary>
        /// <returns></returns>
        public async Task LoadSettingFile(StorageFolder folder, int tartget, StorageFolder secondFolder)
        {
            FFTSetting fse = await FFTSettingFileManager.ReadAsync(folder, secondFolder);
            // The target only picks which trace line is written; the copies below go to both
            // settings whatever its value.
            if (tartget == 0)
            {
                System.Diagnostics.Trace.WriteLine("load: FftSetting1");
                System.Diagnostics.Trace.WriteLine("this.FftSetting1=" + this.FftSetting1 != null);
            }
            else
            {
                System.Diagnostics.Trace.WriteLine("load: FftSetting2");
            }
            this.FftSetting1.Frequency = fse.Frequency;
            this.FftSetting1.Logarithm = fse.Logarithm;
            this.FftSetting1.ViewRangeType = fse.ViewRangeType;
            this.FftSetting1.TimeSpanSelectedIndex = fse.TimeSpanSelectedIndex;
            this.FftSetting1.TimeSpanVal = fse.TimeSpanVal;
            this.FftSetting1.OctPoint = fse.OctPoint;
            this.FftSetting1.FlowFrequency = fse.FlowFrequency;
            this.FftSetting1.HighFrequency = fse.HighFrequency;
            this.FftSetting1.ScalingFactor = fse.ScalingFactor;
            this.FftSetting1.SelectedChannel.Modes = fse.SelectedChannel.Modes;
            this.FftSetting2.Frequency = fse.Frequency;
            this.FftSetting2.Logarithm = fse.Logarithm;
            this.FftSetting2.ViewRangeType = fse.ViewRangeType;
            this.FftSetting2.TimeSpanSelectedIndex = fse.TimeSpanSelectedIndex;
            this.FftSetting2.TimeSpanVal = fse.TimeSpanVal;
            this.FftSetting2.OctPoint = fse.OctPoint;
            this.FftSetting2.FlowFrequency = fse.FlowFrequency;
            this.FftSetting2.HighFrequency = fse.HighFrequency;
            this.FftSetting2.ScalingFactor = fse.ScalingFactor;
            this.FftSetting2.SelectedChannel.Modes = fse.SelectedChannel.Modes;
        }
    }
}
