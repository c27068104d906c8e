/*
 * Drives the FFT view's data feed and the record start/stop handshake. On each monitor tick,
 * UpdateMonitor uses UpdateSamplingDataAsync to read one frame of samples from the replay file
 * into the shared samplingData/readdata buffers, then redraws the replay analyzers from them.
 * UpdateSamplingDataAsync can also read from the live monitor buffer (mode 1) or the record file
 * (mode 2). The record events coordinate through two flags: RecordStandbyEvent sets
 * recordPreProcEnd, the closing handlers wait for it and then set RecordCloseEnd, and
 * RecordCloseCheck waits for that before raising mainVM.FFTRecordCloedEvent.
 */
using Microsoft.Graphics.Canvas;
using MathNet.Numerics;
using MathNet.Numerics.IntegralTransforms;
using Omniace.Models;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Windows.Mvvm;
using System;
using System.ComponentModel;
using System.Linq;
using System.Numerics;
using System.Threading.Tasks;
using Windows.UI.Popups;

namespace Omniace.Models
{
    public partial class FFT: BindableBase
    {
        /// <summary>
        /// Runs as fire-and-forget async void, so the updateLock serializes overlapping ticks. Any
        /// exception inside is caught and discarded, which leaves the lock released and the tick
        /// skipped.
        /// </summary>
        private async void UpdateMonitor()
        {
            using (await updateLock.LockAsync())
            {
                try
                {
                    long samplingTime = GetSamplingTimeNs((int)ModeType.Thumbnail);

                    // Work happens only if three conditions hold: the thumbnail sampling time is
                    // at least 1000, replay measurement is active, and at least one replay FFT
                    // setting has a Ch1 configured.
                    if (samplingTime >= 1000 && this.MeasureActiveSaisei && (FftSetting1Saisei.Ch1 != null || FftSetting2Saisei.Ch1 != null))
                    {
                        ////サンプリングされたデータをThumbと再描画の間隔の分だけ読み込む
                        //このタイミングでは、実測サンプリングデータをFPGAから読み込まない

                        if (Mode == 0)
                        {//設定済み時
                            //再生時、停止がされている
                            if ((PauseFlagSaisei == true) && (RecordDataFileForReplay.SSDFolder != null))
                            {//停止時の処理
                                // While replay is paused with a replay folder set, only the replay
                                // position is captured and no samples are read.
                                await CaptureReplayPosition();
                            }
                            else
                            {//再生時の処理
                                // The count is the number of thumbnail sampling intervals that
                                // have elapsed; below 1 nothing has advanced and the redraw is
                                // skipped.
                                double SamplingCount = JudgeIntervalSamplingCount((int)ModeType.Thumbnail);

                                if (SamplingCount >= 1) //Thumbのサンプリング間隔である1より大きい場合
                                {
                                    bool status;
                                    // Mode 0 reads from the replay file; the redraw runs only when
                                    // a full frame was read.
                                    status = await UpdateSamplingDataAsync(0, SamplingCount);
                                    if (status == true)
                                    {
                                        await Redraw_to_Timer(FftSetting1Saisei, samplingTime, Analizer1Saisei, FftSetting2Saisei, Analizer2Saisei, true, 0, true, AddAnalyzeRangeRingBufferSaisei);
                                    }
                                }
                            }
                        }

                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Active時にRA3100のサンプリングタイム包含到達時に取得するデータの為のもの
        /// </summary>
        private async Task<bool> UpdateSamplingDataAsync(int mode, double elapsedCount)
        {
            bool status = false;
            switch (mode)
            {
                case 0://再生モード
                    if (RecordDataFileForReplay == null)
                    {
                        return false;
                    }
                    // Only the newest frame is drawn, so all but one elapsed frame is skipped. For
                    // example, elapsedCount 3.7 gives floor(2.7) = 2, and with 1024 points of size
                    // 4 the position advances 2*1024*4 = 8192. An elapsedCount of 1.5 gives 0, so
                    // there is no skip.
                    var skipSample = Math.Floor(elapsedCount - 1);
                    if (skipSample >= 1)
                    {
                        await RecordDataFileForReplay.AddPositionAsync((ulong)(skipSample * FftSetting1.SamplingPoints * RecordDataFileForReplay.SampleDataSize));

                    }
                    // Reads exactly one frame of SamplingPoints samples into the shared readdata
                    // buffer, which samplingData then references rather than copies.
                    var readCount = (uint)await RecordDataFileForReplay.ReadSSDRecordDataAtPlay(readdata, (uint)FftSetting1.SamplingPoints);
                    // The thumbnail count is carried over before the length check, so it is
                    // updated even when the read comes up short.
                    _TmpThumbnailCurrentSamplingCountForReplay = _preThumbnailCurrentSamplingCountForReplay;
                    // A short read, such as at the end of the file, returns false before
                    // samplingData is touched, so the previous frame stays in place.
                    if (readCount != FftSetting1.SamplingPoints)
                    {
                        return false;
                    }

                    samplingData.Data = readdata;
                    samplingData.SamplingCount = FftSetting1.SamplingPoints;
                    samplingData.SizeOfOneSampling = (int)RecordDataFileForReplay.SampleDataSize;
                    samplingData.Type = SamplingData.ContentDataType.Normal;
                    
                    break;
                case 1://モニタモード
                    // The monitor path reads the current samples from the live buffer without
                    // skipping. Its type becomes AllOnNormal only when the RA3100 reports all
                    // monitor channels active.
                    gBMFFTBuffer.GBMReadCurrentSampleExEx(gBMFFTSampleDataArray, samplingDataSize * FftSetting1Monitor.SamplingPoints);
                    samplingData.Data = gBMFFTSampleDataArray.dVal;
                    samplingData.SamplingCount = FftSetting1Monitor.SamplingPoints;
                    samplingData.SizeOfOneSampling = samplingDataSize;
                    samplingData.Type= (SamplingData.ContentDataType)(MainControl.RA3100.RA3100Status.SSDRecordStatus.MonitorActiveChType==RA3100Status.MonitorActiveChTypeEnum.AllOn ? SamplingData.ContentDataType.AllOnNormal : SamplingData.ContentDataType.Normal);
                    break;
                case 2://記録モード
                    if (RecordDataFileForRecord == null)
                    {
                        return false;
                    }
                    // Same skip-then-read logic as the replay case, applied to the record file and
                    // its own thumbnail counter.
                    var skipSample2 = Math.Floor(elapsedCount - 1);
                    if (skipSample2 >= 1)
                    {
                        await RecordDataFileForRecord.AddPositionAsync((ulong)(skipSample2 * FftSetting1.SamplingPoints * RecordDataFileForRecord.SampleDataSize));

                    }
                    var readCount2 = (uint)await RecordDataFileForRecord.ReadSSDRecordDataAtRecord(readdata, (uint)FftSetting1.SamplingPoints);
                    _TmpThumbnailCurrentSamplingCountForRecord = _preThumbnailCurrentSamplingCountForRecord;
                    if (readCount2 != FftSetting1.SamplingPoints)
                    {
                        return false;
                    }

                    samplingData.Data = readdata;
                    samplingData.SamplingCount = FftSetting1.SamplingPoints;
                    samplingData.SizeOfOneSampling = (int)RecordDataFileForRecord.SampleDataSize;
                    samplingData.Type = SamplingData.ContentDataType.Normal;
                    break;
                default:
                    break;
            }
            // Any mode other than 0, 1 or 2 also reaches here and returns true, leaving
            // samplingData unchanged.
            status = true;
            return status;
        }
        public async Task GetSamplingDataMonitor(string[] paramArray)
        {
            // Both settings arrays are always 16 long; slots with no matching parameter stay null.
            string[] setting1 = new string[16];
            string[] setting2 = new string[16];
            if (paramArray.Length != 0)
            {

                Array.Copy(paramArray, 0, setting1, 0, Math.Min(16, paramArray.Length));
                // The first five parameters are shared by both settings. Setting 2's own values
                // start at index 16 of the input and fill its slots 5 to 15. For example, 27
                // parameters give setting2 = p[0..4] followed by p[16..26]. With 20 parameters,
                // slots 9 to 15 stay null.
                Array.Copy(paramArray, 0, setting2, 0, Math.Min(5, paramArray.Length));
                if (paramArray.Length > 16)
                {   //初期値でないときの看守
                    Array.Copy(paramArray, 16, setting2, 5, Math.Min(11, paramArray.Length - 16));
                }
            }
            // The settings are applied through the dispatcher because they update UI-bound monitor
            // settings.
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                FftSetting1Monitor.UICommandSetting(setting1, MainControl.RA3100.Slot);
                FftSetting2Monitor.UICommandSetting(setting2, MainControl.RA3100.Slot);
            }); ;

        }
        public async void ChangeMode(PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Mode":
                    // The charts are re-pointed so the same two charts show either the replay or
                    // the monitor analyzers.
                    if (Mode == Constant.ModeSaisei)
                    {
                        Chart1.Analyzer = Analizer1Saisei;
                        Chart2.Analyzer = Analizer2Saisei;
                    }
                    else
                    {
                        Chart1.Analyzer = Analizer1Monitor;
                        Chart2.Analyzer = Analizer2Monitor;
                    }
                    break;
                case "MeasureActive":
                    if (MeasureActive)
                    {
                        // Starting measurement resets the thumbnail sampling count, while stopping
                        // it clears the accumulated data.
                        PreThumbnailViewSamplingCount = 0;
                    }
                    else
                    {
                        ClearData();
                    }
                    break;
                case "MeasureActiveMonitor":
                    await ChangeR02Command();
                    break;
                default:
                    break;
            }
        }

        public async void RecordCloseCheckEvent(object sender, RA3100Status.RecordClosingEventArgs e)
        {
            // Clears the closed flag first, so listeners see it go false until RecordCloseCheck
            // sets it again.
            mainVM.FFTRecordCloedEvent = false;
            // Polls every 100 ms until RecordStandbyEvent has finished preparing the record file;
            // if standby never completes, this loops indefinitely.
            while(this.recordPreProcEnd==false)
            {
                await Task.Delay(100);
            }
            await RefreshRecordData();
            this.RecordCloseEnd = true;
        }
        public async void RecordFileChangeEvent(object sender, RA3100Status.RecordClosingEventArgs e)
        {
            mainVM.FFTRecordCloedEvent = false;
            while (this.recordPreProcEnd == false)
            {
                await Task.Delay(100);
            }
            // Unlike the plain close check, this resets the standby flag, so the next file change
            // waits for a fresh RecordStandbyEvent.
            this.recordPreProcEnd = false;
            await RefreshRecordData();
            this.RecordCloseEnd = true;
        }
        public async void RecordFileCloseEvent(object sender, RA3100Status.RecordClosingEventArgs e)
        {
            mainVM.FFTRecordCloedEvent = false;
            while (this.recordPreProcEnd == false)
            {
                await Task.Delay(100);
            }
            // Close-out is only signalled here; RefreshRecordData is not run.
            this.RecordCloseEnd = true;
        }
        /// <summary>
        /// 記録停止
        /// </summary>
        private async void RecordCloseCheck(object sender, RA3100Status.RecordClosedEventArgs e)
        {
            // Waits until one of the closing handlers has finished its refresh. It then clears
            // RecordCloseEnd so the next stop waits again, and finally raises the closed flag on
            // the main view model.
            while (this.RecordCloseEnd == false)
            {
                await Task.Delay(100);
            }
            RecordCloseEnd = false;
            mainVM.FFTRecordCloedEvent = true;
        }

        public async void RecordStandbyEvent(object sender, RA3100Status.RecordStandbyEventArgs e)
        {
            await FFTSettingForm1ForRecord(e.RecordFolderPath);
            // Set only after the analyzers are cleared and the record data file is initialized,
            // which releases any closing handler waiting on it.
            this.recordPreProcEnd = true;
        }

        public async Task FFTSettingForm1ForRecord(string recordFolderPath)
        {
            Analizer1Monitor.Clear();
            Analizer2Monitor.Clear();
            // Clears the monitor analyzers and the record-side data (ClearData with 2, the same
            // value as the record-mode case above) before the new record folder's data file is
            // opened.
            ClearData(2);
            await InitializeRecordDataFile(recordFolderPath);
        }
    }
}
