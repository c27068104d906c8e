/*
 * Replays recorded sample data into the FFT analyzers and runs the periodic FFT update for the FFT
 * model. CalcFFT performs one update pass under updateLock. It picks a sampling time for the
 * current mode, resets state when that time changes, then reads fresh samples and redraws for the
 * monitor path or the record path. While recording is paused, CalcFFT calls CaptureReplayPosition.
 * Like the thumbnail replay path, that method seeks back from the thumbnail view position by the
 * averaging count of blocks and re-analyzes them. UpdateReplayFileSelection consumes the
 * DifferentFileSelected and SameFileSelected flags to reopen or restart the replay file.
 */
using Prism.Mvvm;
using System;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.UI.Core;

namespace Omniace.Models
{
    public partial class FFT : BindableBase
    {

        /// <summary>
        /// Mode holds one of these values as an int, so each check casts the member to int.
        /// </summary>
        public enum ModeType
        {
            Thumbnail,//サムネイルモード
            Monitor,//モニタモード
            Record,//レコードモード
        }


        /// <summary>
        /// Re-analyzes the recorded data ending at the thumbnail view position, once for each new
        /// ThumbnailViewSamplingCount; any exception ends the call silently.
        /// </summary>
        public async Task CaptureReplayPosition()
        {
            try
            {
                if (ThumbnailViewSamplingCount == PreThumbnailViewSamplingCount)
                    return;

                //サンプリングが終わった瞬間に値を保持する（FFTが遅延しても同じデータを解析するため）
                PreThumbnailViewSamplingCount = ThumbnailViewSamplingCount;

                // The count is stored above, before these checks, so a position skipped by an
                // early return below is not processed again until the count changes.
                if (Mode == (int)ModeType.Thumbnail)
                {
                    if (!PauseFlagSaisei)
                        return;

                    // Replay needs record parameters from the replay device object, and data of
                    // type PP is not analyzed here.
                    if (MainControl.RA3100ForSaisei.RA3100RecordParameter == null)
                        return;

                    if (MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter.DataType == RA3100RecordParameter.SampleDataType.PP)
                        return;



                    // Results are cleared and the replay file restarted before AddPositionAsync
                    // below moves it forward by a computed offset.
                    ClearData();

                    RecordDataFileForReplay.Restart();

                    int add;

                    // add is the number of blocks to read: one without averaging, otherwise
                    // NumAdditions, so averaging gets a full set of blocks.
                    if (FftSetting1Saisei.AVG == FFTSetting.AVGType.None)
                        add = 1;
                    else
                        add = (int)FftSetting1Saisei.NumAdditions;

                    // Positions below one block are raised to SamplingPoints, so the backward walk
                    // lands on sample 0 instead of stopping short; e.g. count 500 with 1024 points
                    // becomes 1024, then 0.
                    if (ThumbnailViewSamplingCount >= (ulong)FftSetting1Saisei.SamplingPoints)
                    {
                        _TmpThumbnailCurrentSamplingCountForReplay = ThumbnailViewSamplingCount;
                    }
                    else
                    {
                        _TmpThumbnailCurrentSamplingCountForReplay = (ulong)FftSetting1Saisei.SamplingPoints;

                    }

                    // Steps back one block per averaging pass and stops when less than a block
                    // remains. With 1024 points, add 4 and count 5000 it goes 3976, 2952, 1928,
                    // 904, so samples 904 to 5000 are read. With count 2500 it stops at 452, and
                    // the read window runs to 4548, past the view position.
                    for (int m = 0; m < add; m++)
                    {
                        if (_TmpThumbnailCurrentSamplingCountForReplay < (ulong)FftSetting1Saisei.SamplingPoints)
                            break;

                        _TmpThumbnailCurrentSamplingCountForReplay -= (ulong)FftSetting1Saisei.SamplingPoints;
                    }


                    // The offset is the sample count multiplied by SampleDataSize, one
                    // SampleDataSize unit per sample.
                    await RecordDataFileForReplay.AddPositionAsync(RecordDataFileForReplay.SampleDataSize * _TmpThumbnailCurrentSamplingCountForReplay);

                    for (int m = 0; m < add; m++)
                    {
                        // Only a full block is analyzed; a short read skips the block without
                        // advancing the counter.
                        if ((uint)(await RecordDataFileForReplay.ReadSSDRecordDataAtPlay(readdata, (uint)FftSetting1Saisei.SamplingPoints)) == FftSetting1Saisei.SamplingPoints)
                        {
                            //分析モード
                            samplingData.Data = readdata;

                            samplingData.SamplingCount = FftSetting1Saisei.SamplingPoints;

                            samplingData.SizeOfOneSampling = (int)RecordDataFileForReplay.SampleDataSize;
                            samplingData.Type = SamplingData.ContentDataType.Normal;

                            // The counter advances by one block, so it tracks the end of the data
                            // already handed to Redraw_to_Timer.
                            _TmpThumbnailCurrentSamplingCountForReplay += (ulong)FftSetting1Saisei.SamplingPoints;

                            await Redraw_to_Timer(FftSetting1Saisei, GetSamplingTimeNs(0), Analizer1Saisei, FftSetting2Saisei, Analizer2Saisei, true, 0, true, AddAnalyzeRangeRingBufferSaisei);
                        }
                    }

                    // Keeps the position where this replay read ended.
                    _preThumbnailCurrentSamplingCountForReplay = _TmpThumbnailCurrentSamplingCountForReplay;

                }
                else if (Mode == (int)ModeType.Record)
                {
                    // The record branch runs only while monitoring is paused, and it uses the live
                    // device's record parameters.
                    if (!PauseFlagMonitor)
                        return;

                    if (MainControl.RA3100.RA3100RecordParameter == null)
                        return;

                    if (MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.DataType == RA3100RecordParameter.SampleDataType.PP)
                        return;

                    // A separate RecordData is read from the record folder for this pass, leaving
                    // RecordDataFileForReplay untouched.
                    var RecordDataFileForReplayForIndividual = new RecordData();

                    RecordDataFileForReplayForIndividual.RA3100 = MainControl.RA3100;

                    RecordDataFileForReplayForIndividual.SampleDataSize = (uint)MainControl.RA3100.RA3100Status.SSDRecordStatus.OneSampleDataSize;

                    await RecordDataFileForReplayForIndividual.ReadAsync(await mainVM.RecordFolder.GetFolderAsync(RecordDataFolderPathForRecord));


                    // Ranges logged below go into a freshly initialized temporary ring buffer.
                    InitializeTmpAnalyzeRangeRingBuffer();

                    int add;

                    if (FftSetting1Monitor.AVG == FFTSetting.AVGType.None)
                        add = 1;
                    else
                        add = (int)FftSetting1Monitor.NumAdditions;
                    // Unlike the thumbnail branch, the position is not raised to one block first:
                    // a count below SamplingPoints leaves the start at that count instead of 0.
                    ulong _TmpThumbnailCurrentSamplingCount = ThumbnailViewSamplingCount;

                    for (int m = 0; m < add; m++)
                    {
                        //最後の平均回数分だけ中途半端に取り込めないデータで切り捨て
                        if (_TmpThumbnailCurrentSamplingCount < (ulong)FftSetting1Monitor.SamplingPoints)
                            break;

                        _TmpThumbnailCurrentSamplingCount -= (ulong)FftSetting1Monitor.SamplingPoints;
                    }


                    await RecordDataFileForReplayForIndividual.AddPositionAsync(RecordDataFileForReplayForIndividual.SampleDataSize * _TmpThumbnailCurrentSamplingCount);

                    //周波数分析の初期化
                    var analyzer1 = new FftAnalyzer();
                    // Both analyzers are local, take the monitor settings and sampling time index
                    // 2, and start with empty averaging buffers on each call, so earlier live
                    // averages do not mix into this result.
                    analyzer1.FftSetting = FftSetting1Monitor;
                    analyzer1.SamplingTimeNs = GetSamplingTimeNs(2);
                    analyzer1.InitializeAVGRingBuffer();

                    var analyzer2 = new FftAnalyzer();
                    analyzer2.FftSetting = FftSetting2Monitor;
                    analyzer2.SamplingTimeNs = GetSamplingTimeNs(2);
                    analyzer2.InitializeAVGRingBuffer();
                    for (int m = 0; m < add; m++)
                    {
                        if ((uint)(await RecordDataFileForReplayForIndividual.ReadSSDRecordDataAtPlay(readdata, (uint)FftSetting1Monitor.SamplingPoints)) == FftSetting1Monitor.SamplingPoints)
                        {
                            //分析モード
                            samplingData.Data = readdata;

                            samplingData.SamplingCount = FftSetting1Monitor.SamplingPoints;

                            samplingData.SizeOfOneSampling = (int)RecordDataFileForReplayForIndividual.SampleDataSize;
                            samplingData.Type = SamplingData.ContentDataType.Normal;

                            _TmpThumbnailCurrentSamplingCount += (ulong)FftSetting1Monitor.SamplingPoints;

                            // Analize runs on the UI dispatcher. The point-count check skips data
                            // whose block size differs from the analyzer's setting, and an invalid
                            // averaged array resets the ring buffer so averaging starts over.
                            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                            {


                                //サンプリング点数の違うFTTが混ざっていた場合は、処理せず次にすすむ。
                                if (analyzer1.FftSetting.SamplingPoints == samplingData.SamplingCount)
                                {
                                    analyzer1.Analize(samplingData);

                                    //平均回数分ためて、一致しなかったら、やり直し
                                    if (!analyzer1.IsValidArrayData)
                                    {
                                        analyzer1.InitializeAVGRingBuffer();

                                    }


                                }

                            });


                            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                            {


                                //サンプリング点数の違うFTTが混ざっていた場合は、処理せず次にすすむ。
                                if (analyzer2.FftSetting.SamplingPoints == samplingData.SamplingCount)
                                {
                                    analyzer2.Analize(samplingData);

                                    //平均回数分ためて、一致しなかったら、やり直し
                                    if (!analyzer2.IsValidArrayData)
                                    {
                                        analyzer2.InitializeAVGRingBuffer();
                                    }
                                }

                            });


                            // Both charts are redrawn after every block, so intermediate averages
                            // appear while the loop runs.
                            await Chart1.Draw(2);

                            await Chart2.Draw(2);


                            var analyzeRange = new FFTAnalyzeRange();

                            // Each analyzed block is logged as a range ending at the advanced
                            // counter; e.g. 904 + 1024 = 1928 for the first block in the example
                            // above.
                            analyzeRange.EndSamplingCount = _TmpThumbnailCurrentSamplingCount;


                            analyzeRange.SamplingPoints = FftSetting1Monitor.SamplingPoints;


                            AddTmpAnalyzeRangeRingBuffer(analyzeRange);

                        }

                    }

                }
            }
            catch
            {
            }

        }


        /// <summary>
        /// Applies pending file-selection changes signalled by the two flags; each flag is cleared
        /// after handling, so a selection is processed once.
        /// </summary>
        public async Task UpdateReplayFileSelection()
        {
            if (DifferentFileSelected)
            {
                // An empty folder path means no file: settings are reset, data cleared, and the
                // replay file initialized with an empty name.
                if (RecordDataFolderPathForReplay == string.Empty)
                {
                    FftSetting1Saisei.Initialize();
                    FftSetting2Saisei.Initialize();

                    ClearData(0);

                    await InitializeRecordDataFileForReplay(string.Empty);
                }
                else
                {
                    await InitializeRecordDataFileForReplay(MainControl.RA3100ForSaisei.RecordDataFolderName);
                }

                // Resets the stored replay view position to 0 for the newly opened file.
                _preThumbnailViewSamplingCountForReplay = 0;

                DifferentFileSelected = false;
            }

            if (SameFileSelected)
            {
                // Reselecting the same file only restarts the existing replay file.
                RecordDataFileForReplay.Restart();

                SameFileSelected = false;
            }
        }


        /// <summary>
        /// Being async void, callers cannot await it or observe errors, and the catch below
        /// swallows them. updateLock makes overlapping calls run one after another, and the using
        /// releases it on every return.
        /// </summary>
        public async void CalcFFT()
        {

            using (await updateLock.LockAsync())
            {


                try
                {
                    double requiredTimeSamplingCount;

                    long samplingTimeNs;

                    //サンプリングの時間の設定

                    if (Mode == (int)ModeType.Record)
                    {
                        // Record mode with the Window preset item skips the FFT pass entirely;
                        // otherwise sampling time index 2 is used.
                        if (MainControl.RA3100.RA3100RecordParameter.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window))
                            return;

                        samplingTimeNs = GetSamplingTimeNs(2); //録音モード
                    }
                    else
                    {
                        // Other modes use index 1 and copy it into both monitor settings on the UI
                        // dispatcher.
                        samplingTimeNs = GetSamplingTimeNs(1);

                        await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                        {
                            FftSetting1Monitor.SamplingTimeNs = samplingTimeNs;
                            FftSetting2Monitor.SamplingTimeNs = samplingTimeNs;

                        });
                    }



                    // A changed sampling time sends ChangeR02Command and clears data once; storing
                    // the new value stops this repeating on the next pass.
                    if (samplingTimeNs != monitorSamplingTimeNs)
                    {
                        await ChangeR02Command();

                        ClearData();
                        monitorSamplingTimeNs = samplingTimeNs;
                    }

                    // Sampling times below 1000 ns skip analysis.
                    if (samplingTimeNs >= 1000)
                    {
                        if (MeasureActiveMonitor)
                        {
                            // With both settings disabled and monitoring running, there is nothing
                            // to analyze: data is cleared except in thumbnail mode, and the pass
                            // ends.
                            if (!FftSetting1Monitor.SettingEnable() && !FftSetting2Monitor.SettingEnable() && !PauseFlagMonitor)
                            {
                                if (Mode != (int)ModeType.Thumbnail)
                                    ClearData();

                                return;
                            }


                            // Recomputed on every pass, so it follows the current settings.
                            samplingDataSize = CalcSamplingDataSize();


                            // Path 1 feeds the monitor view outside record mode, and only while
                            // idle. JudgeIntervalSamplingCount returns a count, and nothing is
                            // read unless it is at least 1. Redraw_to_Timer gets a flag that is
                            // true only when not paused and in monitor mode.
                            if (Mode != (int)ModeType.Record && MeasureState == ViewModels.MainPageViewModel.MeasureStateEnum.Idle)
                            {
                                requiredTimeSamplingCount = JudgeIntervalSamplingCount(1);

                                if (requiredTimeSamplingCount >= 1)
                                {
                                    if (await UpdateSamplingDataAsync(1, requiredTimeSamplingCount))
                                        await Redraw_to_Timer(FftSetting1Monitor, samplingTimeNs, Analizer1Monitor, FftSetting2Monitor, Analizer2Monitor, !PauseFlagMonitor && Mode == (int)ModeType.Monitor, 1, false, null);

                                }
                            }


                            if (Mode == (int)ModeType.Record)
                            {

                                // While paused in record mode with an SSD folder set, the view
                                // position is re-analyzed through CaptureReplayPosition, whose own
                                // PauseFlagMonitor check matches this one.
                                if (PauseFlagMonitor)
                                {

                                    if (RecordDataFileForRecord.SSDFolder != null)
                                        await CaptureReplayPosition();

                                }


                                // Path 2 then reads live data as path 1 does, passing
                                // AddAnalyzeRangeRingBuffer so ranges go to the main ring buffer
                                // rather than the temporary one.
                                requiredTimeSamplingCount = JudgeIntervalSamplingCount(2);

                                if (requiredTimeSamplingCount >= 1)
                                {
                                    if (await UpdateSamplingDataAsync(2, requiredTimeSamplingCount))
                                        await Redraw_to_Timer(FftSetting1Monitor, samplingTimeNs, Analizer1Monitor, FftSetting2Monitor, Analizer2Monitor, !PauseFlagMonitor, 2, true, AddAnalyzeRangeRingBuffer);


                                }


                            }

                        }

                    }



                }
                catch { }

            }

        }

    }

}
