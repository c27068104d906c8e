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

// Members of FFT.7.cs that nothing calls, subscribes or wires and that do not compile
// (written against another FFT interface, or calling such members); they stay out of the build (see README "Files left out of the build").
namespace Omniace.Models
{
    public partial class FFT
    {
        private async void UpdateMonitor()
        {
            // Serializes refreshes so a timer tick cannot start reading while a previous read or
            // analysis is still running.
            using (await updateLock.LockAsync())
            {
                try
                {
                    // Below 1000 ns of sampling time no replay refresh is attempted at all.
                    long samplingTime = GetSamplingTimeNs((int)FFTModel.Replay);

                    // Any exception during a refresh is swallowed below, so a failed read simply
                    // skips this frame.
                    if (samplingTime >= 1000 && this.MeasureActiveSaisei && (FftSetting1Saisei.Ch1 != null || FftSetting2Saisei.Ch1 != null))
                    {
                        ////サンプリングされたデータをThumbと再描画の間隔の分だけ読み込む
                        //このタイミングでは、実測サンプリングデータをFPGAから読み込まない

                        if (Mode == 0)
                        {//設定済み時
                            //再生時、停止がされている
                            if ((PauseFlagSaisei == true) && (RecordDataFileForReplay.SSDFolder != null))
                            {//停止時の処理
                                await AnalyzeAtPause();
                            }
                            else
                            {//再生時の処理
                                // Number of sampling blocks that have elapsed since the last
                                // refresh; under one block there is nothing new to draw.
                                double SamplingCount = JudgeIntervalSamplingCount((int)FFTModel.Replay);

                                if (SamplingCount >= 1) //Thumbのサンプリング間隔である1より大きい場合
                                {
                                    bool status;
                                    // Analysis runs only when a full block was read, so charts
                                    // never show a partial block.
                                    status = await UpdateSamplingDataAsync(0, SamplingCount);
                                    if (status == true)
                                    {
                                        await Update(0, true, true, samplingTime, FftSetting1Saisei, FftSetting2Saisei, Analizer1Saisei, Analizer2Saisei, AddAnalyzeRangeRingBufferSaisei);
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
                    // Blocks older than the newest are skipped rather than analysed. For example,
                    // 3.7 elapsed blocks floors to 2 skipped, then one block is read.
                    var skipSample = Math.Floor(elapsedCount - 1);
                    if (skipSample >= 1)
                    {
                        // The skip is in bytes: blocks times sampling points times bytes per
                        // sample. For 2 blocks of 1024 points at 8 bytes that is 16384 bytes.
                        await RecordDataFileForReplay.AddPositionAsync((ulong)(skipSample * FftSetting1.SamplingPoints * RecordDataFileForReplay.SampleDataSize));

                    }
                    var readCount = (uint)await RecordDataFileForReplay.ReadSSDRecordDataAtPlay(readdata, (uint)FftSetting1.SamplingPoints);
                    // The thumbnail count is rolled back whether or not the read succeeds.
                    _TmpThumbnailCurrentSamplingCountForReplay = _preThumbnailCurrentSamplingCountForReplay;
                    // A short read, as at end of file, rejects the whole block and leaves
                    // samplingData unchanged.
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
                    // Monitor mode reads the current live block straight from the buffer, with no
                    // position skipping and no read-count check.
                    gBMFFTBuffer.GBMReadCurrentSampleExEx(gBMFFTSampleDataArray, samplingDataSize * FftSetting1Monitor.SamplingPoints);
                    samplingData.Data = gBMFFTSampleDataArray.dVal;
                    samplingData.SamplingCount = FftSetting1Monitor.SamplingPoints;
                    samplingData.SizeOfOneSampling = samplingDataSize;
                    // When every monitor channel is active the block is tagged All so it is
                    // decoded with the all-channel layout.
                    samplingData.Type= (SamplingData.ContentDataType)(MainControl.RA3100.RA3100Status.SSDRecordStatus.MonitorActiveChType==RA3100Status.MonitorActiveChTypeEnum.AllOn ? SamplingData.ContentDataType.All : SamplingData.ContentDataType.Normal);
                    break;
                case 2://記録モード
                    if (RecordDataFileForRecord == null)
                    {
                        return false;
                    }
                    var skipSample2 = Math.Floor(elapsedCount - 1);
                    if (skipSample2 >= 1)
                    {
                        // Same byte arithmetic as replay, applied to the file being recorded.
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
                // An unknown mode leaves samplingData untouched but still reports success.
                default:
                    break;
            }
            status = true;
            return status;
        }

        public async void ChangeMode(PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Mode":
                    // Each chart is pointed at the analyser set of the current mode, so replay and
                    // monitor results are never mixed.
                    if (Mode == (int)FFTModel.Replay)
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
                        // Restarting measurement resets the thumbnail baseline so the first
                        // elapsed-count reads from zero.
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


    }
}
