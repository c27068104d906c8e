/*
 * Runs waveform searches over recorded data and keeps their settings and results as bindable state
 * for the view. StartSearchExecute copies the record type, memory block and cursor sample
 * positions into Parameters and calls SearchExecute. SearchExecute checks the channel selection,
 * picks a routine from SearchModeSelectIndex (reversing the direction for inverted channels) and
 * then sets Result.SearchStatus. Most routines take their range from GetReadPoint, read chunks
 * through ReadEachChWaveData into the shared DataBuffer, and scan each chunk with a per-mode
 * matcher that writes absolute hit positions into Result.SearchResultSamplePosArray.
 * Result.RecordDataCheckSampleNumber carries the resume point, so StartNextSearchExecute reruns
 * the saved parameters from just after the previous hit. CheckAbort is polled between chunks and
 * samples so that a stop request or a change of recording state ends the loops early.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Prism.Mvvm;

namespace Omniace.Models
{
    // MainPageクラスに依存しています
    public partial class Search : BindableBase
    {
        /// <summary>
        /// Main view model set by Initialize. Every search reads the record source, record type,
        /// memory block and measurement state through it, so Initialize must run before the first
        /// search.
        /// </summary>
        private ViewModels.MainPageViewModel MainViewModel;
        public Windows.UI.Core.CoreDispatcher Dispatcher;

        /// <summary>
        /// File reader created on the first read and then reused for every chunk of every search.
        /// DisposeFile releases its file at the end of each SearchExecute.
        /// </summary>
        LargeDataReadFromRecordData recData;
        /// <summary>
        /// Set at the start of SearchExecute and cleared in its finally block, so it also drops
        /// back to false after an error, an abort or a closed MinMax dialog.
        /// </summary>
        public bool DuringSearch { get; set; }

        /// <summary>
        /// 検索前初期化
        /// </summary>
        /// <param name="mainViewModel"></param>
        public void Initialize(ViewModels.MainPageViewModel mainViewModel)
        {
            MainViewModel = mainViewModel;
        }

        /// <summary>
        /// 連記録データ更新イベント
        /// </summary>
        public event EventHandler RecordDataUpdateEvent;
        /// <summary>
        /// Clears the previous result before raising the event, so handlers see an idle, empty
        /// result. The resume point is not reset here.
        /// </summary>
        public void RecordDataUpdate(EventArgs e)
        {
            InitializeSearchResult();
            if (RecordDataUpdateEvent != null)
            {
                this.RecordDataUpdateEvent(this, e);
            }
        }

        /// <summary>
        /// パラメータ変数を別のパラメータ変数にコピーします
        /// </summary>
        /// <param name="From">コピー元</param>
        /// <param name="To">コピー先</param>
        private void CopyParameters(SearchParameters From, ref SearchParameters To)
        {
            //チャンネルリストからはクラス自体を渡します
            To.AnalogChannelSelectItem = From.AnalogChannelSelectItem;
            // Copies everything a search depends on, including record type, memory block and
            // cursor positions, so a next search runs on the same data range. AllChannelSelectItem
            // and StopFlag are not copied.
            To.LogicChannelSelectItem = From.LogicChannelSelectItem;
            To.CursorInterlockingSelectIndex = From.CursorInterlockingSelectIndex;
            To.SearchAreaSelectIndex = From.SearchAreaSelectIndex;
            To.SearchMaxNumber = From.SearchMaxNumber;
            To.SearchModeSelectIndex = From.SearchModeSelectIndex;
            To.SearchFilterSelectIndex = From.SearchFilterSelectIndex;
            To.SearchThresholdADCount = From.SearchThresholdADCount;
            To.SearchUpperThresholdADCount = From.SearchUpperThresholdADCount;
            To.SearchLowerThresholdADCount = From.SearchLowerThresholdADCount;
            To.SearchHysteresis = From.SearchHysteresis;
            // Writes the two fields into To's existing BitPatternCh objects rather than replacing
            // them, so anything bound to those entries keeps its reference. The loop relies on
            // both arrays holding eight entries.
            for (int i = 0; i < 8; i++)
            {
                To.BitPatternChs[i].BitActive = From.BitPatternChs[i].BitActive;
                To.BitPatternChs[i].BitPattern = From.BitPatternChs[i].BitPattern;
            }
            // The record source and cursor positions are the values captured when the search
            // started, not values read again from the main view model.
            To.SelectedRecordType = From.SelectedRecordType;
            To.MemoryBlockViewNo = From.MemoryBlockViewNo;
            To.CursorAPos = From.CursorAPos;
            To.CursorBPos = From.CursorBPos;
        }

        /// <summary>
        /// パラメータ変数のみを初期化します
        /// </summary>
        /// <param name="Param"></param>
        private void InitializeParameters(ref SearchParameters Param)
        {
            // Resets only the search settings to their field defaults, with SearchMaxNumber back
            // at 1. Channel selections, record type, memory block and cursor positions keep their
            // values.
            Param.CursorInterlockingSelectIndex = 0;
            Param.SearchAreaSelectIndex = 0;
            Param.SearchMaxNumber = 1;
            Param.SearchModeSelectIndex = 0;
            Param.SearchFilterSelectIndex = 0;
            Param.SearchThresholdADCount = 0;
            Param.SearchUpperThresholdADCount = 0;
            Param.SearchLowerThresholdADCount = 0;
            Param.SearchHysteresis = 0;
            for (int i = 0; i < 8; i++)
            {
                Param.BitPatternChs[i].BitActive = 0;
                Param.BitPatternChs[i].BitPattern = 0;
            }
        }
        public void InitParameters()
        {
            // Resets the bound Parameters instance in place, so bindings to it stay valid.
            InitializeParameters(ref Parameters);
        }

        /// <summary>
        /// パラメータ変数中の閾値情報のみを初期化します
        /// </summary>
        private void InitializeThresholdParameters(ref SearchParameters Param)
        {
            // Clears only the three threshold counts; hysteresis, filter and mode keep their
            // values.
            Param.SearchThresholdADCount = 0;
            Param.SearchUpperThresholdADCount = 0;
            Param.SearchLowerThresholdADCount = 0;
        }
        public void InitThresholdParameters()
        {
            InitializeThresholdParameters(ref Parameters);
        }

        /// <summary>
        /// 検索結果変数のみを初期化します
        /// </summary>
        private void InitializeSearchResult()
        {
            // RecordDataCheckSampleNumber and the position array are not cleared, so the resume
            // point of a next search survives this reset. StartSearchExecute zeroes the resume
            // point itself when a fresh search starts.
            Result.SearchStatus = SearchResult.SearchStatusEnum.Idle;
            Result.SearchResultNumber = 0;
            Result.SearchResultSelectNumber = 0;
            Result.TotalSampleCount = 0;
            Result.ProgressValue = 0;
            Result.IsSearchedToEndPoint = false;
            // An argument of 0 makes StartDisplayS show zero results in every mode.
            StartDisplayS(0);
        }

        /// <summary>
        /// Selects which value of each PP sample ReadEachChWaveData writes. MinOnly takes the value
        /// at PacketPosPP, MaxOnly the value ByteWidth bytes further on, and Both writes the two
        /// values in that order. Normal data ignores it.
        /// </summary>
        enum PPOutDataTypeEnum
        {
            MaxOnly,
            MinOnly,
            Both
        }

        /// <summary>
        /// Turns the filter index into the number of consecutive samples a level, window or
        /// bit-pattern hit must last. The local-extreme search uses the same number as the
        /// half-width of the neighbourhood it checks. OFF maps to 1, so a single sample is enough.
        /// An unknown index maps to 0, which ExtremeSamplePos rejects as a range below 1.
        /// </summary>
        private int GetSearchFilterCount(SearchParameters.SearchFilterEnum inFilterEnum)
        {
            switch (inFilterEnum)
            {
                case SearchParameters.SearchFilterEnum.OFF:
                    return 1;
                case SearchParameters.SearchFilterEnum.Sample10:
                    return 10;
                case SearchParameters.SearchFilterEnum.Sample20:
                    return 20;
                case SearchParameters.SearchFilterEnum.Sample50:
                    return 50;
                case SearchParameters.SearchFilterEnum.Sample100:
                    return 100;
                case SearchParameters.SearchFilterEnum.Sample200:
                    return 200;
                case SearchParameters.SearchFilterEnum.Sample500:
                    return 500;
                case SearchParameters.SearchFilterEnum.Sample1000:
                    return 1000;
                case SearchParameters.SearchFilterEnum.Sample2000:
                    return 2000;
                case SearchParameters.SearchFilterEnum.Sample5000:
                    return 5000;
                case SearchParameters.SearchFilterEnum.Sample10000:
                    return 10000;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// 検索実行結果の正常可否を返します
        /// </summary>
        /// <returns></returns>
        private SearchResult.ErrorEnum CheckResultNumber()
        {
            // Runs only after a mode routine returned None, so a search that ran cleanly but found
            // nothing becomes NotEvenOne.
            if (Result.SearchResultNumber > 0)
            {
                return SearchResult.ErrorEnum.None;
            }
            return SearchResult.ErrorEnum.NotEvenOne;
        }

        /// <summary>
        /// 検索ポイントを取得
        /// </summary>
        private void GetReadPoint(ref long startPoint, ref long endPoint)
        {
            // Index 0 searches the whole recording, from sample 0 to its last sample. Any other
            // index searches between the cursors, ordered so that start is not after end. Example:
            // cursor A at 500 and B at 200 give start 200 and end 500.
            if (Parameters.SearchAreaSelectIndex == 0)
            {
                // 全域
                startPoint = 0;
                // The whole-area length comes from the main view model, so it follows the
                // recording that is currently selected there.
                endPoint = Utility.GetSampleCount(this.MainViewModel) - 1;
            }
            else
            {
                // カーソル間
                if (Parameters.CursorAPos <= Parameters.CursorBPos)
                {
                    startPoint = Parameters.CursorAPos;
                    endPoint = Parameters.CursorBPos;
                }
                else
                {
                    startPoint = Parameters.CursorBPos;
                    endPoint = Parameters.CursorAPos;
                }
            }

            // A nonzero resume point from an earlier search replaces the start and leaves the end
            // as it is. Continuing the example from 350 gives start 350 and TotalSampleCount 151
            // instead of 301.
            if (Result.RecordDataCheckSampleNumber != 0)
            {
                startPoint = Result.RecordDataCheckSampleNumber;
            }
            Result.TotalSampleCount = endPoint - startPoint + 1;
        }

        /// <summary>
        /// 読み込みポイントを取得
        /// </summary>
        /// <param name="startPoint">基礎点</param>
        /// <param name="endPoint">終点</param>
        /// <param name="readCount">取得したい数量</param>
        private void GetReadCount(long startPoint, long endPoint, ref int readCount)
        {
            // Limits a chunk to the buffer length and counts the end sample as included. With a
            // 1000-entry buffer, start 0 and end 499 give 500, and start 0 and end 5000 give 1000.
            // Once start is past end the result is zero or negative, which callers take as the end
            // of the range.
            if (endPoint - startPoint < DataBuffer.Length)
            { // 取得したい数量分の分からない
                readCount = (int)(endPoint - startPoint + 1);
            }
            else
            {
                readCount = DataBuffer.Length;
            }
        }

        /// <summary>
        /// 読み込みポイントを取得
        /// </summary>
        /// <param name="startPoint">基礎点</param>
        /// <param name="endPoint">終点</param>
        /// <param name="readCount">取得したい数量</param>
        /// <param name="dataType">データタイプ</param>
        private void GetReadCount(long startPoint, long endPoint, ref int readCount, RA3100RecordParameter.SampleDataType dataType)
        {
            // 通常モード
            if (dataType == RA3100RecordParameter.SampleDataType.Normal)
            {
                // Normal data uses the single-value limit. The other formats are read here as two
                // values per sample, so the limit below is half the buffer.
                GetReadCount(startPoint, endPoint, ref readCount);
                return;
            }
            // PPモード
            if (endPoint - startPoint < DataBuffer.Length / 2)
            { // 取得したい数量分の分からない
                // Same inclusive count as the other overload, capped at half the buffer. With 1000
                // entries, start 0 and end 5000 give 500 samples, which fill all 1000 entries.
                readCount = (int)(endPoint - startPoint + 1);
            }
            else
            {
                readCount = DataBuffer.Length / 2;
            }
        }

        /// <summary>
        /// 最小値＆最大値を求める処理
        /// </summary>
        private async Task<SearchResult.ErrorEnum> CalcExtremeSamplePos(ExtremeMode mode)
        {
            // Finds local maxima or minima on the analog channel. ExtremeSamplePos can only test
            // positions that have filterCount neighbours on both sides inside the chunk, so
            // consecutive chunks overlap by twice filterCount samples.
            SearchResult.ErrorEnum result = SearchResult.ErrorEnum.None;
            try
            {
                int dataSize;
                // filterCount is passed to ExtremeSamplePos as its range, the half-width of the
                // neighbourhood around each candidate.
                int filterCount = GetSearchFilterCount((SearchParameters.SearchFilterEnum)Parameters.SearchFilterSelectIndex);
                long startPoint = 0L;
                long endPoint = 0L;
                int readCount = 0;

                // For PP data only the relevant value of each sample is read: the max value for
                // maxima and the min value for minima.
                PPOutDataTypeEnum ppOutDataType;
                if (mode == ExtremeMode.Max)
                    ppOutDataType = PPOutDataTypeEnum.MaxOnly;
                else
                    ppOutDataType = PPOutDataTypeEnum.MinOnly;

                GetReadPoint(ref startPoint, ref endPoint);
                // The first and last filterCount samples of the range can never be tested, so both
                // margins are removed from the total used for progress.
                Result.TotalSampleCount -= filterCount * 2;
                GetReadCount(startPoint, endPoint, ref readCount);
                dataSize = await ReadEachChWaveData(startPoint, readCount, Parameters.AnalogChannelSelectItem.Ch, false,
                    MainViewModel.MainControl.RA3100ForSaisei, MainViewModel.SelectedRecordType, MainViewModel.MemoryBlockViewNo, DataBuffer, 0, ppOutDataType);

                // A chunk no longer than the two margins has no testable position, so the scan is
                // skipped.
                if ((0 < dataSize) && (dataSize > filterCount * 2))
                {
                    // Every slot starts at -1 because the duplicate check in ExtremeSamplePos also
                    // compares the empty slot at index searchResultNumber, and -1 never blocks a
                    // candidate there.
                    for (long i = 0; i < Result.SearchResultSamplePosArray.Length; i++)
                    {
                        Result.SearchResultSamplePosArray[i] = -1;
                    }
                    int searchResultNumber = 0;

                    do
                    {
                        // A nonzero return means a chunk larger than the buffer or a range below
                        // 1. It ends the search and keeps the hits already stored.
                        if (ExtremeSamplePos(DataBuffer, dataSize, filterCount, Parameters.SearchMaxNumber, mode, startPoint, ref searchResultNumber, ref Result.SearchResultSamplePosArray) != 0)
                        {
                            break;
                        }
                        // Publishes the running count after every chunk and stops as soon as the
                        // requested number of hits exists.
                        if ((Result.SearchResultNumber = searchResultNumber) >= Parameters.SearchMaxNumber)
                        {
                            break;
                        }
                        if (CheckAbort())
                        {
                            break;
                        }
                        // Advances by the chunk minus both margins, so the next chunk reads the
                        // last 2 × filterCount samples again. With filterCount 10 and 1000 samples
                        // read, indexes 10 to 989 were tested. The next chunk starts 980 samples
                        // later, so its first tested index, 10, is the old index 990.
                        Result.ProgressValue += dataSize - filterCount * 2;
                        startPoint += dataSize - (filterCount * 2);

                        GetReadCount(startPoint, endPoint, ref readCount);
                        // When no more than the two margins remain, nothing more can be tested, so
                        // the range counts as searched to its end.
                        if (readCount <= filterCount * 2)
                        {
                            Result.IsSearchedToEndPoint = true;
                            break;
                        }

                        dataSize = await ReadEachChWaveData(startPoint, readCount, Parameters.AnalogChannelSelectItem.Ch, false,
                            MainViewModel.MainControl.RA3100ForSaisei, MainViewModel.SelectedRecordType, MainViewModel.MemoryBlockViewNo, DataBuffer, 0, ppOutDataType);
                    } while ((0 < dataSize) && (dataSize > filterCount * 2));
                }
            }
            catch
            {
                // Any exception, including one from a read, becomes Fail. Hits already written to
                // Result stay there.
                result = SearchResult.ErrorEnum.Fail;
            }

            return result;
        }

        /// <summary>
        /// 該当サンプル位置を検索する処理
        /// </summary>
        /// <returns></returns>
        private int ExtremeSamplePos(
            short[] data,
            int datasize,
            int range,
            int searchMaxNumber,
            ExtremeMode mode,
            long offset,
            ref int searchResultNumber,
            ref long[] searchResultSamplePosArray
            )
        {
            // Scans one chunk for local extremes, testing indexes from range to datasize - range -
            // 1 so that i ± range stays inside the chunk. Hits are stored as absolute positions,
            // offset + i, starting at slot searchResultNumber. A chunk larger than the buffer or a
            // range below 1 returns -1 with the count set to 0.
            if (datasize > data.Length)
            {
                searchResultNumber = 0;
                return (-1);
            }

            if (range < 1)
            {
                searchResultNumber = 0;
                return (-1);
            }

            for (long i = range; i < datasize - range; i++)
            {
                // Same recording-state test as CheckAbort, but it does not set a status. It only
                // ends this scan, and the CheckAbort call in the caller then records the stop.
                if (((int)App.UIFMode.Mode == (int)UIFMode.mode.Standalone)
                    && (MainViewModel.MeasureState != Omniace.ViewModels.MainPageViewModel.MeasureStateEnum.Idle
                    || MainViewModel.MainControl.RA3100.RA3100Status.RecordStatus != RA3100Status.Status.Monitoring
                    || MainViewModel.RecDataSelectedFolderName == string.Empty))
                {
                    break;
                }

                // Stops when the result array is full, whatever SearchMaxNumber asks for.
                if (searchResultSamplePosArray.Length <= searchResultNumber)
                {
                    break;
                }

                bool valid = true;
                if (mode == ExtremeMode.Max)
                {
                    // A maximum candidate must rise into i and not rise out of it, and no sample
                    // within ±range may be greater. Equal neighbours are allowed, so on the
                    // plateau 5, 7, 7, 5 the first 7 is taken: it rises from 5, the next step is 0
                    // and no neighbour is larger.
                    if ((data[i] - data[i - 1] > 0) && (data[i + 1] - data[i] <= 0))
                    {
                        for (long j = i - range; j <= i + range; j++)
                        {
                            if (((int)App.UIFMode.Mode == (int)UIFMode.mode.Standalone)
                                && (MainViewModel.MeasureState != Omniace.ViewModels.MainPageViewModel.MeasureStateEnum.Idle
                                || MainViewModel.MainControl.RA3100.RA3100Status.RecordStatus != RA3100Status.Status.Monitoring
                                || MainViewModel.RecDataSelectedFolderName == string.Empty))
                            {
                                break;
                            }
                            if (j != i)
                            {
                                if (data[i] < data[j])
                                {
                                    valid = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A sample that is not a candidate skips the Min test and the duplicate
                        // check.
                        continue;
                    }
                }
                if (mode == ExtremeMode.Min)
                {
                    // Mirror of the maximum test: the signal falls into i, does not fall out of
                    // it, and no sample within ±range is lower.
                    if ((data[i] - data[i - 1] < 0) && (data[i + 1] - data[i] >= 0))
                    {
                        for (long j = i - range; j <= i + range; j++)
                        {
                            if (((int)App.UIFMode.Mode == (int)UIFMode.mode.Standalone)
                                && (MainViewModel.MeasureState != Omniace.ViewModels.MainPageViewModel.MeasureStateEnum.Idle
                                || MainViewModel.MainControl.RA3100.RA3100Status.RecordStatus != RA3100Status.Status.Monitoring
                                || MainViewModel.RecDataSelectedFolderName == string.Empty))
                            {
                                break;
                            }
                            if (j != i)
                            {
                                if (data[i] > data[j])
                                {
                                    valid = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
                // Rejects a candidate that equals a stored hit or lies no more than range samples
                // after one, so the overlap between chunks cannot report the same peak twice. With
                // range 10 and a stored hit at 100, candidates up to 110 are rejected and 111 is
                // accepted.
                for (long k = 0; k <= searchResultNumber; k++)
                {
                    if (((int)App.UIFMode.Mode == (int)UIFMode.mode.Standalone)
                        && (MainViewModel.MeasureState != Omniace.ViewModels.MainPageViewModel.MeasureStateEnum.Idle
                        || MainViewModel.MainControl.RA3100.RA3100Status.RecordStatus != RA3100Status.Status.Monitoring
                        || MainViewModel.RecDataSelectedFolderName == string.Empty))
                    {
                        break;
                    }
                    if (searchResultSamplePosArray[k] == i + offset)
                    {
                        valid = false;
                        break;
                    }
                    if ((searchResultSamplePosArray[k]) + range >= i + offset)
                    {
                        valid = false;
                        break;
                    }
                }
                // On acceptance the resume point becomes the sample after the hit, so a next
                // search starts just past it.
                if (valid)
                {
                    searchResultSamplePosArray[searchResultNumber] = i + offset;
                    searchResultNumber++;
                    Result.RecordDataCheckSampleNumber = i + offset + 1;

                    if (searchResultNumber >= Parameters.SearchMaxNumber)
                    {
                        break;
                    }
                    // Skips range samples ahead, on top of the loop's own step, because the
                    // duplicate check would reject any candidate within that distance anyway.
                    i = i + range;
                }
            }
            return 0;
        }

        /// <summary>
        /// マルチチャンネル最小値＆最大値を求める処理
        /// </summary>
        private async Task<SearchResult.ErrorEnum> CalcMultiMostSamplePos()
        {
            // Finds the minimum and maximum of every channel in MinMaxInfoList in one pass over
            // the range. Unlike the other modes, it requests the whole range at once instead of
            // buffer-sized chunks.
            SearchResult.ErrorEnum result = SearchResult.ErrorEnum.None;
            try
            {
                long startPoint = 0L;
                long endPoint = 0L;
                long readCount;
                GetReadPoint(ref startPoint, ref endPoint);
                readCount = endPoint - startPoint + 1;

                // -1 means no sample has been processed yet. ReadMultiChMinMaxData sets it at
                // every sample it handles, so a value of 0 or more afterwards shows that the
                // statistics hold real data.
                Result.RecordDataCheckSampleNumber = -1;
                await ReadMultiChMinMaxData(startPoint, readCount, MainViewModel.MainControl.RA3100ForSaisei, MainViewModel.SelectedRecordType, MainViewModel.MemoryBlockViewNo);
                if (Result.RecordDataCheckSampleNumber >= 0)
                {
                    // Shows channel 0 first. InputResult turns that channel's maximum and minimum
                    // positions into two hits.
                    MinMaxInfoList.InputResult(Result, 0);
                }
            }
            catch
            {
                result = SearchResult.ErrorEnum.Fail;
            }
            return result;
        }

        /// <summary>
        /// 最小値 or 最大値を求める処理
        /// </summary>
        private async Task<SearchResult.ErrorEnum> CalcMostSamplePos(MostMode mode)
        {
            // Finds the single largest or smallest sample of the analog channel. The result holds
            // exactly one position: where the extreme first occurs in scan order.
            SearchResult.ErrorEnum result = SearchResult.ErrorEnum.None;
            try
            {
                int dataSize = 0;
                short comparisonVal;
                long startPoint = 0L;
                long endPoint = 0L;
                int readCount = 0;

                PPOutDataTypeEnum ppOutDataType;
                if (mode == MostMode.Max)
                    ppOutDataType = PPOutDataTypeEnum.MaxOnly;
                else
                    ppOutDataType = PPOutDataTypeEnum.MinOnly;

                GetReadPoint(ref startPoint, ref endPoint);
                // Chunks do not overlap here, because each sample only needs to be compared with
                // the running extreme.
                GetReadCount(startPoint, endPoint, ref readCount);

                dataSize = await ReadEachChWaveData(startPoint, readCount, Parameters.AnalogChannelSelectItem.Ch, false,
                    MainViewModel.MainControl.RA3100ForSaisei, MainViewModel.SelectedRecordType, MainViewModel.MemoryBlockViewNo, DataBuffer, 0, ppOutDataType);

                if (0 < dataSize)
                {
                    // Slot 0 is seeded with the first sample of the range, so that sample is the
                    // answer when nothing later beats it; a constant signal, for example, yields
                    // the start of the range.
                    Result.SearchResultSamplePosArray[0] = startPoint;  // 初期値
                    int searchResultNumber = 1;                         // 初期値
                    comparisonVal = DataBuffer[0];                      //最小値or最大値を求めるにしたがって更新

                    do
                    {
                        // comparisonVal and slot 0 carry over between chunks through ref, so the
                        // extreme found is the one for the whole range.
                        if (MostSamplePos(DataBuffer, dataSize, mode, startPoint, ref comparisonVal, ref searchResultNumber, ref Result.SearchResultSamplePosArray) != 0)
                        {
                            break;
                        }

                        Result.SearchResultNumber = searchResultNumber;
                        if (CheckAbort())
                        {
                            break;
                        }
                        Result.ProgressValue += dataSize;
                        startPoint += dataSize;
                        GetReadCount(startPoint, endPoint, ref readCount);
                        // Zero or less means the range is used up. GetReadCount returns 0 once
                        // startPoint has moved one past endPoint.
                        if (readCount <= 0)
                        {
                            Result.IsSearchedToEndPoint = true;
                            break;
                        }
                        dataSize = await ReadEachChWaveData(startPoint, readCount, Parameters.AnalogChannelSelectItem.Ch, false,
                            MainViewModel.MainControl.RA3100ForSaisei, MainViewModel.SelectedRecordType, MainViewModel.MemoryBlockViewNo, DataBuffer, 0, ppOutDataType);
                    } while (0 < dataSize);
                }
            }
            catch
            {
                result = SearchResult.ErrorEnum.Fail;
            }

            return result;
        }

        /// <summary>
        /// 該当サンプル位置を検索する処理
        /// </summary>
        /// <returns></returns>
        private int MostSamplePos(
            short[] data,
            int datasize,
            MostMode mode,
            long offset,
            ref short comparisonVal,
            ref int searchResultNumber,
            ref long[] searchResultSamplePosArray
            )
        {
            // Updates the running extreme with one chunk. The comparison is strict, so a later
            // equal value never replaces an earlier one: for 3, 8, 8 in Max mode the hit stays at
            // the first 8. The resume point is set to the extreme itself. A chunk larger than the
            // buffer returns -1 with the count set to 0.
            if (datasize > data.Length)
            {
                searchResultNumber = 0;
                return (-1);
            }

            for (long i = 0; i < datasize; i++)
            {
                if (searchResultSamplePosArray.Length <= searchResultNumber)
                {
                    break;
                }

                bool IsMostData = false;

                // 最大値を求める場合
                if (mode == MostMode.Max && data[i] > comparisonVal)
                {
                    IsMostData = true;
                }
                // 最小値を求める場合
                if (mode == MostMode.Min && data[i] < comparisonVal)
                {
                    IsMostData = true;
                }

                // 最大値 or 最小値である場合
                if (IsMostData)
                {
                    searchResultSamplePosArray[0] = i + offset;
                    searchResultNumber = 1;
                    Result.RecordDataCheckSampleNumber = i + offset;
                    comparisonVal = data[i];
                }
            }
            return 0;
        }

        /// <summary>
        /// ステータス状態を求める処理
        /// </summary>
        /// <returns></returns>
        private async Task<SearchResult.ErrorEnum> CalcStatusSamplePos(StatusMode mode)
        {
            // Searches the status word of each sample for the trigger or mark flag. Passing no
            // channel and targetStatus true makes ReadEachChWaveData read the status word, and in
            // that case ppOutDataType has no effect.
            SearchResult.ErrorEnum result = SearchResult.ErrorEnum.None;
            try
            {
                int dataSize = 0;
                var ppOutDataType = PPOutDataTypeEnum.MaxOnly;
                long startPoint = 0L;
                long endPoint = 0L;
                int readCount = 0;

                GetReadPoint(ref startPoint, ref endPoint);
                GetReadCount(startPoint, endPoint, ref readCount);
                dataSize = await ReadEachChWaveData(startPoint, readCount, null, true,
                    MainViewModel.MainControl.RA3100ForSaisei, MainViewModel.SelectedRecordType, MainViewModel.MemoryBlockViewNo, DataBuffer, 0, ppOutDataType);

                if (0 < dataSize)
                {
                    int searchResultNumber = 0;
                    do
                    {
                        if (StatusSamplePos(DataBuffer, dataSize, Parameters.SearchMaxNumber, mode, startPoint, ref searchResultNumber, ref Result.SearchResultSamplePosArray) != 0)
                        {
                            break;
                        }

                        Result.SearchResultNumber = searchResultNumber;
                        // Stops after any chunk once the requested number of hits exists or
                        // CheckAbort reports a stop.
                        if ((Result.SearchResultNumber >= Parameters.SearchMaxNumber) || CheckAbort())
                        {
                            break;
                        }
                        Result.ProgressValue += dataSize;
                        startPoint += dataSize;
                        GetReadCount(startPoint, endPoint, ref readCount);
                        if (readCount <= 0)
                        {
                            Result.IsSearchedToEndPoint = true;
                            break;
                        }
                        dataSize = await ReadEachChWaveData(startPoint, readCount, null, true,
                            MainViewModel.MainControl.RA3100ForSaisei, MainViewModel.SelectedRecordType, MainViewModel.MemoryBlockViewNo, DataBuffer, 0, ppOutDataType);
                    } while (0 < dataSize);
                }
                else
                {
                    // When no status data could be read, a trigger search on a memory block uses
                    // the block's pre-trigger size minus one as the trigger position. The block
                    // number is used 1-based here, which is why 1 is subtracted to index the block
                    // list. The position counts only if it lies inside the search range.
                    if ((mode == StatusMode.Trigger) && (MainViewModel.SelectedRecordType == ViewModels.MainPageViewModel.RecordType.Memory) && (MainViewModel.MemoryBlockViewNo > 0))
                    {
                        //トリガー検索かつメモリの応答トリガー位置を取得する処理
                        Int64 MemoryTriggerPoint = MainViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.MemoryRecordBlocks[MainViewModel.MemoryBlockViewNo - 1].PreTriggerBlockSize - 1;
                        if ((MemoryTriggerPoint >= startPoint) && (MemoryTriggerPoint <= endPoint))
                        {
                            Result.SearchResultSamplePosArray[0] = MemoryTriggerPoint;
                            Result.SearchResultNumber = 1;
                        }
                    }
                }
            }
            catch
            {
                result = SearchResult.ErrorEnum.Fail;
            }
            return result;
        }

        /// <summary>
        /// 該当サンプル位置を検索する処理
        /// </summary>
        /// <returns></returns>
        private int StatusSamplePos(
            short[] data,
            int datasize,
            int searchMaxNumber,
            StatusMode mode,
            long offset,
            ref int searchResultNumber,
            ref long[] searchResultSamplePosArray
            )
        {
            // Records every sample whose status word has the wanted flag: bit 0 for Trigger and
            // bit 1 for Mark. Each flagged sample is its own hit, so a flag held over several
            // samples gives one hit per sample. The resume point is the sample after the last hit.
            // A chunk larger than the buffer returns -1 with the count set to 0.
            if (datasize > data.Length)
            {
                searchResultNumber = 0;
                return (-1);
            }

            for (long i = 0; i < datasize; i++)
            {
                if (searchResultSamplePosArray.Length <= searchResultNumber)
                {
                    break;
                }
                bool valid = false;

                // トリガの場合
                if (mode == StatusMode.Trigger && (data[i] & 0x0001) == 1)
                {
                    valid = true;
                }
                // マークの場合
                if (mode == StatusMode.Mark && (data[i] & 0x0002) == 2)
                {
                    valid = true;
                }
                // 該当する場合
                if (valid)
                {
                    searchResultSamplePosArray[searchResultNumber] = i + offset;
                    searchResultNumber++;
                    Result.RecordDataCheckSampleNumber = i + offset + 1;

                    if (searchResultNumber >= Parameters.SearchMaxNumber)
                    {
                        break;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// ビットパターンの取得(ANDかORか)
        /// </summary>
        /// <returns></returns>
        private async Task<SearchResult.ErrorEnum> CalcBitPatternSamplePos(BitPatternMode mode)
        {
            // Searches the logic channel for the point where the selected bit pattern has held for
            // filterCount samples after it started to hold.
            SearchResult.ErrorEnum result = SearchResult.ErrorEnum.None;
            try
            {
                int dataSize = 0;
                int filterCount = GetSearchFilterCount((SearchParameters.SearchFilterEnum)Parameters.SearchFilterSelectIndex);
                var ppOutDataType = PPOutDataTypeEnum.MaxOnly;
                long startPoint = 0L;
                long endPoint = 0L;
                int readCount = 0;

                // Printer records and SSD records in PP format are not searched. The method
                // returns None with no hits, which SearchExecute then reports as NotEvenOne.
                if ((MainViewModel.SelectedRecordType == ViewModels.MainPageViewModel.RecordType.Printer)
                    || ((MainViewModel.SelectedRecordType == ViewModels.MainPageViewModel.RecordType.SSD)
                    && (MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter.DataType
                    == RA3100RecordParameter.SampleDataType.PP)))
                {
                    // PP or SSD PPモード
                    return result;
                }
                GetReadPoint(ref startPoint, ref endPoint);
                GetReadCount(startPoint, endPoint, ref readCount);
                dataSize = await ReadEachChWaveData(startPoint, readCount, Parameters.LogicChannelSelectItem.Ch, false,
                    MainViewModel.MainControl.RA3100ForSaisei, MainViewModel.SelectedRecordType, MainViewModel.MemoryBlockViewNo, DataBuffer, 0, ppOutDataType);

                if (0 < dataSize)
                {
                    int searchResultNumber = 0;
                    int comparisonVal = DataBuffer[0];
                    int enableBitPattern = 0;
                    long enableCount = 0;

                    // On a next search the resume point is the previous hit itself. Starting
                    // enableCount at filterCount means the first, unchanged sample can only push
                    // it past filterCount, so that hit is not reported a second time.
                    if (Result.RecordDataCheckSampleNumber != 0)
                    {
                        enableCount = filterCount;
                    }

                    // Builds a mask with bit i set for each of the eight entries whose state is
                    // not Off. Entries 0 and 2 active give 0b101 = 5.
                    for (int i = 0; i < Parameters.BitPatternChs.Length; i++)
                    {
                        if (Parameters.BitPatternChs[i].BitState != ViewModels.BitPatternCh.BitStateEnum.Off)
                        {
                            enableBitPattern |= (int)Math.Pow(2, i);
                        }
                    }
                    // The first sample of the first chunk becomes the reference value, so it never
                    // counts as a change.
                    comparisonVal &= enableBitPattern;
                    do
                    {
                        // comparisonVal and enableCount are passed by ref, so a pattern that
                        // starts near the end of one chunk goes on being counted in the next.
                        if (BitPatternSamplePos(DataBuffer, dataSize
                            , Parameters.SearchMaxNumber, filterCount, mode, startPoint, enableBitPattern
                            , ref comparisonVal, ref enableCount, ref searchResultNumber, ref Result.SearchResultSamplePosArray) != 0)
                        {
                            break;
                        }

                        Result.SearchResultNumber = searchResultNumber;
                        if ((Result.SearchResultNumber >= Parameters.SearchMaxNumber) || CheckAbort())
                        {
                            break;
                        }
                        Result.ProgressValue += dataSize;
                        startPoint += dataSize;

                        GetReadCount(startPoint, endPoint, ref readCount);
                        if (readCount <= 0)
                        {
                            Result.IsSearchedToEndPoint = true;
                            break;
                        }
                        dataSize = await ReadEachChWaveData(startPoint, readCount, Parameters.LogicChannelSelectItem.Ch, false,
                            MainViewModel.MainControl.RA3100ForSaisei, MainViewModel.SelectedRecordType, MainViewModel.MemoryBlockViewNo, DataBuffer, 0, ppOutDataType);
                    } while (0 < dataSize);
                }
            }
            catch
            {
                result = SearchResult.ErrorEnum.Fail;
            }

            return result;
        }

        public enum BitPatternMode
        {
            OR,
            AND
        }

        public enum CursorEnum
        {
            A,
            B
        }

        public enum ExtremeMode
        {
            Max,
            Min
        }

        public enum MostMode
        {
            Max,
            Min
        }

        public enum StatusMode
        {
            Trigger,
            Mark
        }

        /// <summary>
        /// 該当サンプル位置を検索する処理
        /// </summary>
        /// <returns></returns>
        private int BitPatternSamplePos(
            short[] data,
            int datasize,
            int searchMaxNumber,
            int filterCount,
            BitPatternMode mode,
            long offset,
            int enableBitPattern,
            ref int comparisonVal,
            ref long enableCount,
            ref int searchResultNumber,
            ref long[] searchResultSamplePosArray
            )
        {
            // For each sample, counts how long the pattern has held since it last became true. The
            // pattern is evaluated only when the masked value changes; while the value stays the
            // same, an active count keeps growing. A hit is recorded when the count equals
            // filterCount, so each matching stretch gives at most one hit. A chunk larger than the
            // buffer returns -1 with the count set to 0.
            if (datasize > data.Length)
            {
                searchResultNumber = 0;
                return (-1);
            }

            for (long i = 0; i < datasize; i++)
            {
                if (searchResultSamplePosArray.Length <= searchResultNumber)
                {
                    break;
                }

                // Bits of entries set to Off are masked out, so their changes are ignored.
                int val = (data[i] & enableBitPattern);
                if ((comparisonVal ^ val) != 0)
                {
                    // bits[j] is 1 when entry j matches its state: L needs the bit clear and H
                    // needs it set.
                    int[] bits = new int[8];
                    for (int j = 0; j < Parameters.BitPatternChs.Length; j++)
                    {
                        //検索条件として有効な回線のみ演算
                        if ((enableBitPattern & (int)Math.Pow(2, j)) == ((int)Math.Pow(2, j)))
                        {
                            if ((Parameters.BitPatternChs[j].BitState == ViewModels.BitPatternCh.BitStateEnum.L) && ((val & (int)Math.Pow(2, j)) != (int)Math.Pow(2, j)))
                            {
                                bits[j] = 1;
                            }
                            if ((Parameters.BitPatternChs[j].BitState == ViewModels.BitPatternCh.BitStateEnum.H) && ((val & (int)Math.Pow(2, j)) == (int)Math.Pow(2, j)))
                            {
                                bits[j] = 1;
                            }
                        }
                    }
                    // OR adds the matches and is nonzero when any enabled entry matches. AND
                    // starts at 1 and multiplies, so a single enabled entry that does not match
                    // makes it 0.
                    int allBit = 0;

                    if (mode == BitPatternMode.AND)
                    {
                        allBit = 1;
                    }

                    for (int j = 0; j < Parameters.BitPatternChs.Length; j++)
                    {
                        if ((enableBitPattern & (int)Math.Pow(2, j)) == (int)Math.Pow(2, j))
                        {
                            if (mode == BitPatternMode.OR)
                            {
                                allBit += bits[j];
                            }
                            if (mode == BitPatternMode.AND)
                            {
                                allBit *= bits[j];
                            }
                        }
                    }
                    // A change that matches extends the count; a change that does not match resets
                    // it to 0.
                    if (allBit != 0)
                    {
                        enableCount++;
                    }
                    else
                    {
                        enableCount = 0;
                    }
                }
                else
                {
                    // Without a change the pattern's truth cannot change either, so an active
                    // count simply grows by one.
                    if (enableCount != 0)
                    {
                        enableCount++;
                    }
                }

                // With filter OFF (count 1) the hit is the changing sample itself. With Sample10
                // it is the ninth sample after the change, provided no non-matching change comes
                // in between. The resume point is the hit position.
                if (enableCount == filterCount)
                {
                    searchResultSamplePosArray[searchResultNumber] = i + offset;
                    searchResultNumber++;
                    Result.RecordDataCheckSampleNumber = i + offset;

                    if (searchResultNumber >= Parameters.SearchMaxNumber)
                    {
                        break;
                    }
                }
                comparisonVal = val;
            }
            return 0;
        }

        /// <summary>
        /// ビットパターン - OR
        /// </summary>
        /// <returns></returns>
        private async Task<SearchResult.ErrorEnum> BitSearch_OR()
        {
            // This wrapper and the ones below only fix the mode argument. Their catch turns any
            // exception that escapes the called routine into Fail.
            SearchResult.ErrorEnum result = SearchResult.ErrorEnum.None;
            try
            {
                result = await CalcBitPatternSamplePos(BitPatternMode.OR);
            }
            catch
            {
                result = SearchResult.ErrorEnum.Fail;
            }
            return result;
        }

        /// <summary>
        /// ビットパターン - AND
        /// </summary>
        /// <returns></returns>
        private async Task<SearchResult.ErrorEnum> BitSearch_AND()
        {
            SearchResult.ErrorEnum result = SearchResult.ErrorEnum.None;
            try
            {
                result = await CalcBitPatternSamplePos(BitPatternMode.AND);
            }
            catch
            {
                result = SearchResult.ErrorEnum.Fail;
            }
            return result;
        }

        /// <summary>
        /// ピーク - 最小最大
        /// </summary>
        /// <returns></returns>
        private async Task<SearchResult.ErrorEnum> PeakSearch_MinMax()
        {
            // The channels searched come from MinMaxInfoList, not from the analog selection.
            SearchResult.ErrorEnum result = SearchResult.ErrorEnum.None;
            try
            {
                result = await CalcMultiMostSamplePos();
            }
            catch
            {
                result = SearchResult.ErrorEnum.Fail;
            }
            return result;
        }

        /// <summary>
        /// ピーク - 最大
        /// </summary>
        /// <returns></returns>
        private async Task<SearchResult.ErrorEnum> PeakSearch_Max()
        {
            SearchResult.ErrorEnum result = SearchResult.ErrorEnum.None;
            try
            {
                result = await CalcMostSamplePos(MostMode.Max);
            }
            catch
            {
                result = SearchResult.ErrorEnum.Fail;
            }
            return result;
        }

        /// <summary>
        /// ピーク - 最小
        /// </summary>
        /// <returns></returns>
        private async Task<SearchResult.ErrorEnum> PeakSearch_Min()
        {
            SearchResult.ErrorEnum result = SearchResult.ErrorEnum.None;
            try
            {
                result = await CalcMostSamplePos(MostMode.Min);
            }
            catch
            {
                result = SearchResult.ErrorEnum.Fail;
            }
            return result;
        }

        /// <summary>
        /// ピーク - 極大
        /// </summary>
        /// <returns></returns>
        private async Task<SearchResult.ErrorEnum> PeakSearch_Maximum()
        {
            // Maximum and Minimum look for local extremes, unlike Max and Min, which look for the
            // single extreme of the whole range.
            SearchResult.ErrorEnum result = SearchResult.ErrorEnum.None;
            try
            {
                result = await CalcExtremeSamplePos(ExtremeMode.Max);
            }
            catch
            {
                result = SearchResult.ErrorEnum.Fail;
            }
            return result;
        }

        /// <summary>
        /// ピーク - 極小
        /// </summary>
        /// <returns></returns>
        private async Task<SearchResult.ErrorEnum> PeakSearch_Minimum()
        {
            SearchResult.ErrorEnum result = SearchResult.ErrorEnum.None;
            try
            {
                result = await CalcExtremeSamplePos(ExtremeMode.Min);
            }
            catch
            {
                result = SearchResult.ErrorEnum.Fail;
            }
            return result;
        }

        /// <summary>
        /// レベル - 立ち上がり
        /// </summary>
        /// <returns></returns>
        private async Task<SearchResult.ErrorEnum> LevelSearch_Up()
        {
            // SearchExecute swaps Up and Down for inverted channels before these wrappers run.
            SearchResult.ErrorEnum result = SearchResult.ErrorEnum.None;
            try
            {
                result = await CalcLevelSerch(SearchParameters.SearchModeEnum.Up);
            }
            catch
            {
                result = SearchResult.ErrorEnum.Fail;
            }
            return result;
        }
        /// <summary>
        /// レベル - 立ち下がり
        /// </summary>
        /// <returns></returns>
        private async Task<SearchResult.ErrorEnum> LevelSearch_Down()
        {
            SearchResult.ErrorEnum result = SearchResult.ErrorEnum.None;
            try
            {
                result = await CalcLevelSerch(SearchParameters.SearchModeEnum.Down);
            }
            catch
            {
                result = SearchResult.ErrorEnum.Fail;
            }
            return result;
        }

        /// <summary>
        /// 該当サンプル位置を検索する処理
        /// </summary>
        /// <returns></returns>
        private async Task<SearchResult.ErrorEnum> CalcLevelSerch(SearchParameters.SearchModeEnum mode)
        {
            // Finds threshold crossings in the chosen direction that are followed by at least
            // filterCount samples which do not fall back past the hysteresis level. Every sample
            // passes through three steps: detect a crossing, confirm it over filterCount samples,
            // and re-arm detection only after the signal has moved back beyond the hysteresis
            // level.
            var result = SearchResult.ErrorEnum.None;
            try
            {
                long startPoint = 0L;
                long endPoint = 0L;
                // Starting as if the signal were already past the threshold means a signal that
                // begins the range beyond the threshold does not count as a crossing.
                bool isAfterThreshold = true;
                // Position of the crossing being confirmed, or -1 when there is none.
                long searchedStartPoint = -1;
                int dataSize = 0;
                int filterCount = GetSearchFilterCount((SearchParameters.SearchFilterEnum)Parameters.SearchFilterSelectIndex);
                // Set by a crossing and cleared when the signal moves back beyond the hysteresis
                // level. While it is set, no new crossing is looked for.
                bool reTestFlag = false;

                // All thresholds below are derived from this channel's scaling and its
                // WaveInversion flag.
                var targetChannel = Parameters.AnalogChannelSelectItem.Ch;

                int hysteresisADCount;
                PPOutDataTypeEnum ppOutDataType;
                Func<int, bool> equalCompareFunc;
                Func<int, bool> notEqualCompareFunc;
                Func<int, bool> beyondHysteresisFunc;

                // 不要な処理を削減
                switch (mode)
                {
                    case SearchParameters.SearchModeEnum.Up:
                        // For Up, the hysteresis level lies below the threshold by
                        // SearchHysteresis percent of the AD span from 0 to the channel's maximum
                        // input range. Example: threshold 1000, hysteresis 10 and a span of 20000
                        // give 1000 - 2000 = -1000. Both the level and the threshold are negated
                        // for inverted channels.
                        hysteresisADCount = (Parameters.SearchThresholdADCount - (int)(Parameters.SearchHysteresis / 100.0 * (targetChannel.MeasueredValueToADCount(double.Parse(targetChannel.GetOriginalInputRangeValueMax().ToString())) - targetChannel.MeasueredValueToADCount(0))))
                            * (targetChannel.WaveInversion ? -1 : 1);
                        ppOutDataType = PPOutDataTypeEnum.MaxOnly;
                        // For Up a sample is past the threshold when strictly above it, and it
                        // cancels or re-arms when strictly below the hysteresis level. Down
                        // mirrors both comparisons.
                        equalCompareFunc = (i) => Parameters.SearchThresholdADCount * (targetChannel.WaveInversion ? -1 : 1) < DataBuffer[i];
                        notEqualCompareFunc = (i) => DataBuffer[i] < hysteresisADCount;
                        beyondHysteresisFunc = (i) => DataBuffer[i] < hysteresisADCount;
                        break;

                    case SearchParameters.SearchModeEnum.Down:
                        hysteresisADCount = (Parameters.SearchThresholdADCount + (int)(Parameters.SearchHysteresis / 100.0 * (targetChannel.MeasueredValueToADCount(double.Parse(targetChannel.GetOriginalInputRangeValueMax().ToString())) - targetChannel.MeasueredValueToADCount(0))))
                            * (targetChannel.WaveInversion ? -1 : 1);
                        ppOutDataType = PPOutDataTypeEnum.MinOnly;
                        equalCompareFunc = (i) => Parameters.SearchThresholdADCount * (targetChannel.WaveInversion ? -1 : 1) > DataBuffer[i];
                        notEqualCompareFunc = (i) => DataBuffer[i] > hysteresisADCount;
                        beyondHysteresisFunc = (i) => DataBuffer[i] > hysteresisADCount;
                        break;

                    default:
                        // Only Up and Down are handled here; any other mode fails.
                        result = SearchResult.ErrorEnum.Fail;
                        return result;
                }

                GetReadPoint(ref startPoint, ref endPoint);

                do
                {
                    // dataSize first holds the request size and is then replaced by the number of
                    // samples actually read.
                    GetReadCount(startPoint, endPoint, ref dataSize);
                    dataSize = await ReadEachChWaveData(startPoint, dataSize, targetChannel, false,
                        MainViewModel.MainControl.RA3100ForSaisei, Parameters.SelectedRecordType, Parameters.MemoryBlockViewNo, DataBuffer, 0, ppOutDataType);

                    // An empty or failed read is treated as a failure, even if hits were already
                    // found in earlier chunks.
                    if (dataSize <= 0)
                    {
                        result = SearchResult.ErrorEnum.Fail;
                        break;
                    }

                    // startPoint moves on by one per sample, so at each step it is the absolute
                    // position of DataBuffer[i].
                    for (int i = 0; i < dataSize; i++)
                    {
                        // 第一関数 - 検索終点を超えるまで実行
                        // （処理速度低下するが、封じ込め対応）
                        if (!reTestFlag)
                        {
                            // 1.閾値以上(設定されているならば)
                            // 2.閾値以下(設定されているならば)
                            // - を満たした時に有効なデータ
                            if (equalCompareFunc(i))
                            {
                                // 前回条件は閾値範囲内でなかった場合
                                if (!isAfterThreshold)
                                {
                                    searchedStartPoint = startPoint;    //ここから先の操作ではstartPointは変更しません
                                    reTestFlag = true;
                                }
                                isAfterThreshold = true;
                            }
                            else
                            { // 有効でないデータ
                                isAfterThreshold = false;
                            }
                        }

                        // 第二関数 - 指定したサンプル数以上継続して検索条件を満たしているか
                        if ((searchedStartPoint != -1))
                        {
                            // A sample back past the hysteresis level during confirmation drops
                            // the candidate. The same test clears reTestFlag in the third step, so
                            // a new crossing can be detected straight away.
                            if (notEqualCompareFunc(i))//毎回確認する認識
                            {
                                searchedStartPoint = -1;
                            }
                            // 取得データ集合が含まれるかサンプル番号分を減算してチェック
                            else if (startPoint == searchedStartPoint + (filterCount - 1))
                            {
                                // The hit is recorded at the filterCount-th sample of the
                                // candidate: at the crossing itself with filterCount 1, and nine
                                // samples later with 10. The candidate then stays set, but this
                                // equality cannot hold again.
                                Result.SearchResultSamplePosArray[Result.SearchResultNumber] = startPoint; //ここから先の操作ではstartPointは変更しません
                                Result.SearchResultNumber++;
                            }
                        }

                        // 第三関数 - 二つの閾値をまたいだか
                        if (reTestFlag)
                        {
                            // Moving back beyond the hysteresis level re-arms crossing detection.
                            // isAfterThreshold is set false so that the next sample past the
                            // threshold counts as a new crossing.
                            if (beyondHysteresisFunc(i))
                            {
                                reTestFlag = false;
                                isAfterThreshold = false; //設定されていない場合にかわすために組み込み
                            }
                        }


                        // 次回の取得数を超えた場合は終了
                        if (Result.SearchResultNumber == Parameters.SearchMaxNumber)
                        {
                            // After the last wanted hit, the scan goes on within the current chunk
                            // until detection has re-armed or the range end is reached. When that
                            // happens, it stores the resume point there and stops.
                            if (!reTestFlag || startPoint == endPoint)
                            {
                                Result.RecordDataCheckSampleNumber = startPoint;
                                break;
                            }
                        }
                        // 検索した数量が検索終点に達したら検索完了
                        if (startPoint == endPoint)
                        {
                            // Marks the end as reached but does not stop the scan; the outer loop
                            // condition ends it once startPoint has passed endPoint.
                            Result.IsSearchedToEndPoint = true;
                        }
                        startPoint++;

                        if (CheckAbort())
                        {
                            break;
                        }
                    }
                    // Progress adds the whole chunk, even when the scan stopped inside it.
                    if (!CheckAbort())
                    {
                        Result.ProgressValue += dataSize;
                    }
                    else
                    {
                        break;
                    }
                } while (startPoint <= endPoint && Result.SearchResultNumber < Parameters.SearchMaxNumber);

                // A read failure keeps Fail even with zero hits; only a scan that finished without
                // hits becomes NotEvenOne.
                if (0 == Result.SearchResultNumber)
                {
                    result = SearchResult.ErrorEnum.NotEvenOne;
                }
            }
            catch
            {
                result = SearchResult.ErrorEnum.Fail;
            }
            return result;
        }


        /// <summary>
        /// ウインドウ - WinIn
        /// </summary>
        /// <returns></returns>
        private async Task<SearchResult.ErrorEnum> WindowSearch_WinIn()
        {
            SearchResult.ErrorEnum result = SearchResult.ErrorEnum.None;
            try
            {
                // The data format follows the record source: SSD uses its configured format,
                // memory is read as normal data and printer as PP. Any other record type leaves
                // the result at None, which SearchExecute turns into NotEvenOne because there are
                // no hits.
                switch (Parameters.SelectedRecordType)
                {
                    case ViewModels.MainPageViewModel.RecordType.SSD:
                        result = await CalcWindowSerach_WinIn(MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter.DataType);
                        break;

                    case ViewModels.MainPageViewModel.RecordType.Memory:
                        result = await CalcWindowSerach_WinIn(RA3100RecordParameter.SampleDataType.Normal);
                        break;

                    case ViewModels.MainPageViewModel.RecordType.Printer: //プリンタモード
                        result = await CalcWindowSerach_WinIn(RA3100RecordParameter.SampleDataType.PP);
                        break;
                }
            }
            catch
            {
                result = SearchResult.ErrorEnum.Fail;
            }
            return result;
        }

        /// <summary>
        /// 該当サンプル位置を検索する処理
        /// </summary>
        /// <returns></returns>
        public async Task<SearchResult.ErrorEnum> CalcWindowSerach_WinIn(RA3100RecordParameter.SampleDataType dataType)
        {
            // Finds entries into the window between the lower and upper thresholds that stay
            // inside for filterCount samples. It uses the same crossing, confirmation and re-arm
            // steps as the level search. Leaving a window widened by the hysteresis margin on both
            // sides cancels a candidate and re-arms detection.
            SearchResult.ErrorEnum result = SearchResult.ErrorEnum.None;
            var targetChannel = Parameters.AnalogChannelSelectItem.Ch;

            try
            {
                // Equal thresholds leave an empty window, in which no hit is possible.
                if (Parameters.SearchUpperThresholdADCount == Parameters.SearchLowerThresholdADCount)
                {
                    result = SearchResult.ErrorEnum.NotEvenOne;
                    return result;
                }

                long startPoint = 0;
                long endPoint = 0;
                long searchedStartPoint = -1;
                bool isAfterThreshold = true;
                int filterCount = GetSearchFilterCount((SearchParameters.SearchFilterEnum)Parameters.SearchFilterSelectIndex);
                int dataSize = 0;
                bool reTestFlag = false;

                int upperThresADcout;
                int lowerThresADCout;
                int upperHysteresisADCount;
                int lowerHysteresisADCount;
                Func<int, bool> condition_greater_one;
                Func<int, bool> condition_less_one;
                Func<int, bool> condition_yet_two;
                Func<int, bool> condition_satisfied_two;

                // For inverted channels the thresholds swap roles before they are negated, so the
                // lower bound stays the smaller one in the raw data. Example: upper 1000 and lower
                // 200 become a raw window from -1000 to -200.
                if (targetChannel.WaveInversion)
                {
                    upperThresADcout = Parameters.SearchLowerThresholdADCount;
                    lowerThresADCout = Parameters.SearchUpperThresholdADCount;
                }
                else
                {
                    upperThresADcout = Parameters.SearchUpperThresholdADCount;
                    lowerThresADCout = Parameters.SearchLowerThresholdADCount;
                }

                // The margin is SearchHysteresis percent of the channel's AD span from 0 to its
                // maximum input. It is added above the upper threshold and taken off the lower
                // one. Example: thresholds 200 and 1000, hysteresis 5 and span 20000 give re-arm
                // levels 2000 and -800.
                upperHysteresisADCount = (upperThresADcout + (int)(Parameters.SearchHysteresis / 100.0 * (targetChannel.MeasueredValueToADCount(double.Parse(targetChannel.GetOriginalInputRangeValueMax().ToString())) - targetChannel.MeasueredValueToADCount(0))))
                    * (targetChannel.WaveInversion ? -1 : 1);
                lowerHysteresisADCount = (lowerThresADCout - (int)(Parameters.SearchHysteresis / 100.0 * (targetChannel.MeasueredValueToADCount(double.Parse(targetChannel.GetOriginalInputRangeValueMax().ToString())) - targetChannel.MeasueredValueToADCount(0))))
                    * (targetChannel.WaveInversion ? -1 : 1);

                if (dataType == RA3100RecordParameter.SampleDataType.Normal)
                {
                    // Normal data: a sample is inside when it lies strictly between the two
                    // thresholds.
                    condition_greater_one = (i) =>
                    DataBuffer[i] < upperThresADcout * (targetChannel.WaveInversion ? -1 : 1);

                    condition_less_one = (i) =>
                        lowerThresADCout * (targetChannel.WaveInversion ? -1 : 1) < DataBuffer[i];

                    // A sample has left when it is below the lower re-arm level or above the upper
                    // one. The two functions are identical; one serves confirmation and the other
                    // re-arming.
                    condition_yet_two = (i) =>
                        DataBuffer[i] < lowerHysteresisADCount
                        || upperHysteresisADCount < DataBuffer[i];

                    condition_satisfied_two = (i) =>
                        DataBuffer[i] < lowerHysteresisADCount
                        || upperHysteresisADCount < DataBuffer[i];
                }
                else
                {
                    // PP data holds two entries per sample, the min value at i * 2 and the max
                    // value at i * 2 + 1. A sample is inside when its min is below the upper
                    // threshold and its max is above the lower one. It has left when its max is
                    // below the lower re-arm level or its min is above the upper one.
                    condition_greater_one = (i) =>
                        DataBuffer[i * 2] < upperThresADcout * (targetChannel.WaveInversion ? -1 : 1);

                    condition_less_one = (i) =>
                        lowerThresADCout * (targetChannel.WaveInversion ? -1 : 1) < DataBuffer[i * 2 + 1];

                    condition_yet_two = (i) =>
                        DataBuffer[i * 2 + 1] < lowerHysteresisADCount
                        || upperHysteresisADCount < DataBuffer[i * 2];

                    condition_satisfied_two = (i) =>
                        DataBuffer[i * 2 + 1] < lowerHysteresisADCount
                        || upperHysteresisADCount < DataBuffer[i * 2];
                }
                GetReadPoint(ref startPoint, ref endPoint);
                do
                {
                    // The request is counted in samples. PP samples take two buffer entries each,
                    // and both this GetReadCount overload and ReadEachChWaveData account for that.
                    GetReadCount(startPoint, endPoint, ref dataSize, dataType);
                    dataSize = await ReadEachChWaveData(startPoint, dataSize, targetChannel, false,
                        MainViewModel.MainControl.RA3100ForSaisei, Parameters.SelectedRecordType, Parameters.MemoryBlockViewNo, DataBuffer, 0, PPOutDataTypeEnum.Both);
                    // An empty or failed read returns Fail at once, even if hits were already
                    // found in earlier chunks.
                    if (dataSize <= 0)
                    {
                        result = SearchResult.ErrorEnum.Fail;
                        return result;
                    }
                    // i counts samples, not buffer entries, which is why the PP conditions index
                    // the value pairs with i * 2.
                    for (int i = 0; i < dataSize; i++)
                    {
                        // 終了処理へ誘導されないので、検索数が満たされて終了しても処理数量は異常値ではない
                        if (!reTestFlag)
                        {
                            // 境界値を超えると検索終点までは実行され続けることが分かったので、このように対応
                            if (condition_greater_one(i) && condition_less_one(i))
                            {
                                // 1.上限閾値範囲内 - 下限閾値範囲内を満たした時
                                // 3.前回条件は閾値範囲内でなかった場合
                                if (!isAfterThreshold)
                                {
                                    searchedStartPoint = startPoint;    //ここから先の操作ではstartPointは変更しません
                                    reTestFlag = true;
                                }
                                isAfterThreshold = true;
                            }
                            else
                            { // 4.上限 - 下限閾値範囲外を満たした時
                                isAfterThreshold = false;
                            }
                        }

                        // 指定したサンプル数以上継続して検索条件を満たしているか
                        if ((searchedStartPoint != -1))
                        {
                            // Leaving the widened window during confirmation drops the candidate,
                            // and the same test re-arms detection in the step below.
                            if (condition_yet_two(i))
                            {
                                searchedStartPoint = -1;
                            }
                            // 取得データ集合が含まれるかサンプル番号分を減算してチェック
                            else if (startPoint == searchedStartPoint + (filterCount - 1))
                            {
                                Result.SearchResultSamplePosArray[Result.SearchResultNumber] = startPoint;
                                Result.SearchResultNumber++;
                            }
                        }

                        // 7.上限 - 下限閾値範囲内を満たした時
                        if (reTestFlag)
                        {
                            if (condition_satisfied_two(i))
                            {
                                reTestFlag = false;
                                isAfterThreshold = condition_greater_one(i) && condition_less_one(i);
                            }
                        }

                        // 次回の取得数を超えた場合は終了
                        if (Result.SearchResultNumber == Parameters.SearchMaxNumber)
                        {
                            // As in the level search, the last wanted hit is kept and the resume
                            // point stored once detection has re-armed or the range has ended
                            // within the current chunk.
                            if (!reTestFlag || startPoint == endPoint)
                            {
                                Result.RecordDataCheckSampleNumber = startPoint;
                                break;
                            }
                        }
                        // 検索終点まで
                        if (startPoint == endPoint)
                        {
                            Result.IsSearchedToEndPoint = true;
                        }
                        startPoint++;

                        if (CheckAbort())
                        {
                            break;
                        }
                    }
                    if (!CheckAbort())
                    {
                        // Progress adds the whole chunk, even when the scan stopped inside it.
                        Result.ProgressValue += dataSize;
                    }
                    else
                    {
                        break;
                    }
                } while (startPoint <= endPoint && Result.SearchResultNumber < Parameters.SearchMaxNumber);

                if (0 == Result.SearchResultNumber)
                {
                    // A clean scan without hits becomes NotEvenOne; an early return for a failed
                    // read keeps Fail.
                    result = SearchResult.ErrorEnum.NotEvenOne;
                }

            }
            catch
            {
                result = SearchResult.ErrorEnum.Fail;
            }

            return result;
        }

        /// <summary>
        /// ウインドウ - WinOut
        /// </summary>
        /// <returns></returns>
        private async Task<SearchResult.ErrorEnum> WindowSearch_WinOut()
        {
            var result = SearchResult.ErrorEnum.None;
            try
            {
                // Chooses the data format from the record source in the same way as the window-in
                // search.
                switch (Parameters.SelectedRecordType)
                {
                    case ViewModels.MainPageViewModel.RecordType.SSD:
                        result = await CalcWindowSerach_WinOut(MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter.DataType);
                        break;

                    case ViewModels.MainPageViewModel.RecordType.Memory:
                        result = await CalcWindowSerach_WinOut(RA3100RecordParameter.SampleDataType.Normal);
                        break;

                    case ViewModels.MainPageViewModel.RecordType.Printer: //プリンタモード
                        result = await CalcWindowSerach_WinOut(RA3100RecordParameter.SampleDataType.PP);
                        break;
                }
            }
            catch
            {
                result = SearchResult.ErrorEnum.Fail;
            }
            return result;
        }

        /// <summary>
        /// 該当サンプル位置を検索する処理
        /// </summary>
        /// <returns></returns>
        public async Task<SearchResult.ErrorEnum> CalcWindowSerach_WinOut(RA3100RecordParameter.SampleDataType dataType)
        {
            // Mirror of the window-in search: a hit is an exit from the window, below the lower or
            // above the upper threshold. Detection re-arms once the signal is back strictly inside
            // a window narrowed by the hysteresis margin.
            var result = SearchResult.ErrorEnum.None;
            var targetChannel = Parameters.AnalogChannelSelectItem.Ch;
            try
            {
                long startPoint = 0L;
                long endPoint = 0L;
                long searchedStartPoint = -1L;
                bool isAfterThreshold = true;
                int filterCount = GetSearchFilterCount((SearchParameters.SearchFilterEnum)Parameters.SearchFilterSelectIndex);
                int dataSize = 0;
                bool reTestFlag = false;

                int upperThresADcout;
                int lowerThresADCout;
                int upperHysteresisADCount;
                int lowerHysteresisADCount;
                Func<int, bool> condition_greater_one;
                Func<int, bool> condition_less_one;
                Func<int, bool> condition_yet_two;
                Func<int, bool> condition_satisfied_two;

                if (targetChannel.WaveInversion)
                {
                    upperThresADcout = Parameters.SearchLowerThresholdADCount;
                    lowerThresADCout = Parameters.SearchUpperThresholdADCount;
                }
                else
                {
                    upperThresADcout = Parameters.SearchUpperThresholdADCount;
                    lowerThresADCout = Parameters.SearchLowerThresholdADCount;
                }

                // The margin is taken off the upper threshold and added to the lower one. Example:
                // thresholds -1000 and 1000 with a margin of 200 re-arm inside (-800, 800).
                upperHysteresisADCount = (upperThresADcout - (int)(Parameters.SearchHysteresis / 100.0 * (targetChannel.MeasueredValueToADCount(double.Parse(targetChannel.GetOriginalInputRangeValueMax().ToString())) - targetChannel.MeasueredValueToADCount(0))))
                    * (targetChannel.WaveInversion ? -1 : 1);
                lowerHysteresisADCount = (lowerThresADCout + (int)(Parameters.SearchHysteresis / 100.0 * (targetChannel.MeasueredValueToADCount(double.Parse(targetChannel.GetOriginalInputRangeValueMax().ToString())) - targetChannel.MeasueredValueToADCount(0))))
                    * (targetChannel.WaveInversion ? -1 : 1);

                if (dataType == RA3100RecordParameter.SampleDataType.Normal)
                {
                    // Normal data: a sample is outside when strictly below the lower threshold or
                    // strictly above the upper one.
                    condition_greater_one = (i) =>
                        DataBuffer[i] < lowerThresADCout * (targetChannel.WaveInversion ? -1 : 1);

                    condition_less_one = (i) =>
                        upperThresADcout * (targetChannel.WaveInversion ? -1 : 1) < DataBuffer[i];

                    // A sample is back inside when it lies strictly within the narrowed window.
                    // This drops a candidate during confirmation and re-arms detection.
                    condition_yet_two = (i) =>
                        lowerHysteresisADCount < DataBuffer[i]
                        && DataBuffer[i] < upperHysteresisADCount;

                    condition_satisfied_two = (i) =>
                        lowerHysteresisADCount < DataBuffer[i]
                        && DataBuffer[i] < upperHysteresisADCount;
                }
                else
                {
                    // PP pairs: a sample is outside when its min is below the lower threshold or
                    // its max is above the upper one. It is back inside when both min and max lie
                    // within the narrowed window.
                    condition_greater_one = (i) =>
                        DataBuffer[i * 2] < lowerThresADCout * (targetChannel.WaveInversion ? -1 : 1);

                    condition_less_one = (i) =>
                        upperThresADcout * (targetChannel.WaveInversion ? -1 : 1) < DataBuffer[i * 2 + 1];

                    condition_yet_two = (i) =>
                        lowerHysteresisADCount < DataBuffer[i * 2]
                        && DataBuffer[i * 2 + 1] < upperHysteresisADCount;

                    condition_satisfied_two = (i) =>
                        lowerHysteresisADCount < DataBuffer[i * 2]
                        && DataBuffer[i * 2 + 1] < upperHysteresisADCount;
                }
                GetReadPoint(ref startPoint, ref endPoint);
                do
                {
                    GetReadCount(startPoint, endPoint, ref dataSize, dataType);
                    dataSize = await ReadEachChWaveData(startPoint, dataSize, targetChannel, false,
                        MainViewModel.MainControl.RA3100ForSaisei, Parameters.SelectedRecordType, Parameters.MemoryBlockViewNo, DataBuffer, 0, PPOutDataTypeEnum.Both);
                    // An empty or failed read returns Fail at once, including when earlier chunks
                    // already produced hits.
                    if (dataSize <= 0)
                    {
                        result = SearchResult.ErrorEnum.Fail;
                        return result;
                    }
                    for (int i = 0; i < dataSize; i++)
                    {
                        // 終了処理へ誘導されないので、検索数が満たされて終了しても処理数量は異常値ではない
                        if (!reTestFlag)
                        {
                            // 境界値を超えると検索終点までは実行され続けることが分かったので、このように対応
                            if (condition_greater_one(i) || condition_less_one(i))
                            {
                                // 1.下限閾値範囲内 - 上限閾値範囲内を満たした時
                                // 3.前回条件は閾値範囲内でなかった場合
                                if (!isAfterThreshold)
                                {
                                    searchedStartPoint = startPoint;    //ここから先の操作ではstartPointは変更しません
                                    reTestFlag = true;
                                }
                                isAfterThreshold = true;
                            }
                            else
                            { // 4.上限 - 下限閾値範囲外を満たした時
                                isAfterThreshold = false;
                            }
                        }

                        // 指定したサンプル数以上継続して検索条件を満たしているか
                        if ((searchedStartPoint != -1))
                        {
                            if (condition_yet_two(i))
                            {
                                searchedStartPoint = -1;
                            }
                            // 取得データ集合が含まれるかサンプル番号分を減算してチェック
                            else if (startPoint == searchedStartPoint + (filterCount - 1))
                            {
                                Result.SearchResultSamplePosArray[Result.SearchResultNumber] = startPoint;
                                Result.SearchResultNumber++;
                            }
                        }

                        // 7.下限 - 上限閾値範囲内を満たした時
                        if (reTestFlag)
                        {
                            if (condition_satisfied_two(i))
                            {
                                reTestFlag = false;
                                isAfterThreshold = condition_greater_one(i) || condition_less_one(i);    //設定されていない場合にかわすために組み込み
                            }
                        }


                        // 次回の取得数を超えた場合は終了
                        if (Result.SearchResultNumber == Parameters.SearchMaxNumber)
                        {
                            // The last wanted hit is kept and the resume point stored once
                            // detection has re-armed or the range has ended within the current
                            // chunk.
                            if (!reTestFlag || startPoint == endPoint)
                            {
                                Result.RecordDataCheckSampleNumber = startPoint;
                                break;
                            }
                        }
                        // 検索終点まで
                        if (startPoint == endPoint)
                        {
                            Result.IsSearchedToEndPoint = true;
                        }
                        startPoint++;

                        if (CheckAbort())
                        {
                            break;
                        }
                    }
                    if (!CheckAbort())
                    {
                        Result.ProgressValue += dataSize;
                    }
                    else
                    {
                        break;
                    }
                } while (startPoint <= endPoint && Result.SearchResultNumber < Parameters.SearchMaxNumber);

                if (0 == Result.SearchResultNumber)
                {
                    // A clean scan without hits becomes NotEvenOne.
                    result = SearchResult.ErrorEnum.NotEvenOne;
                }
            }
            catch
            {
                result = SearchResult.ErrorEnum.Fail;
            }
            return result;
        }

        /// <summary>
        /// トリガー
        /// </summary>
        /// <returns></returns>
        private async Task<SearchResult.ErrorEnum> TriggerSearch()
        {
            // Trigger and Mark need no channel selection; SearchExecute lets them through its
            // checks unchanged.
            SearchResult.ErrorEnum result = SearchResult.ErrorEnum.None;
            try
            {
                result = await CalcStatusSamplePos(StatusMode.Trigger);
            }
            catch
            {
                result = SearchResult.ErrorEnum.Fail;
            }
            return result;
        }

        /// <summary>
        /// マーキング
        /// </summary>
        /// <returns></returns>
        private async Task<SearchResult.ErrorEnum> MarkSearch()
        {
            SearchResult.ErrorEnum result = SearchResult.ErrorEnum.None;
            try
            {
                result = await CalcStatusSamplePos(StatusMode.Mark);
            }
            catch
            {
                result = SearchResult.ErrorEnum.Fail;
            }
            return result;
        }

        /// <summary>
        /// 検索実行
        /// </summary>
        private async Task SearchExecute()
        {
            try
            {
                // Order matters: the flag is set, the result cleared, the status set to Doing and
                // StopFlag cleared before any data is read, so CheckAbort reacts only to stop
                // requests made during this search.
                DuringSearch = true;
                InitializeSearchResult();
                Result.SearchStatus = SearchResult.SearchStatusEnum.Doing;
                Parameters.StopFlag = false;
                var searchResultError = SearchResult.ErrorEnum.None;

                // First point where control returns to the caller, with the Doing status already
                // set.
                await Task.Delay(10);

                // The mode decides which channel selection must be present. A missing item, or one
                // whose text is "---", ends with Done_Err before any data is read. A mode index
                // outside the enum also ends with Done_Err.
                switch (Parameters.SearchModeSelectIndex)
                {
                    case (int)SearchParameters.SearchModeEnum.MinMax:
                        if (Parameters.AllChannelSelectItem == null || Parameters.AllChannelSelectItem.ChText == "---")
                        {
                            Result.SearchStatus = SearchResult.SearchStatusEnum.Done_Err;
                            return;
                        }
                        else
                        {
                            searchResultError = SearchResult.ErrorEnum.None;
                        }
                        break;

                    case (int)SearchParameters.SearchModeEnum.Max:
                    case (int)SearchParameters.SearchModeEnum.Min:
                    case (int)SearchParameters.SearchModeEnum.Maximum:
                    case (int)SearchParameters.SearchModeEnum.Minimum:
                    case (int)SearchParameters.SearchModeEnum.Up:
                    case (int)SearchParameters.SearchModeEnum.Down:
                    case (int)SearchParameters.SearchModeEnum.WinIn:
                    case (int)SearchParameters.SearchModeEnum.WinOut:
                        if (Parameters.AnalogChannelSelectItem == null || Parameters.AnalogChannelSelectItem.ChText == "---")
                        {
                            Result.SearchStatus = SearchResult.SearchStatusEnum.Done_Err;
                            return;
                        }
                        else
                        {
                            searchResultError = SearchResult.ErrorEnum.None;
                        }
                        break;

                    case (int)SearchParameters.SearchModeEnum.OR:
                    case (int)SearchParameters.SearchModeEnum.AND:
                        if (Parameters.LogicChannelSelectItem == null || Parameters.LogicChannelSelectItem.ChText == "---")
                        {
                            Result.SearchStatus = SearchResult.SearchStatusEnum.Done_Err;
                            return;
                        }
                        else
                        {
                            searchResultError = SearchResult.ErrorEnum.None;
                        }
                        break;

                    case (int)SearchParameters.SearchModeEnum.Trigger:
                    case (int)SearchParameters.SearchModeEnum.Mark:
                        break;

                    default:
                        Result.SearchStatus = SearchResult.SearchStatusEnum.Done_Err;
                        return;
                }

                // Max runs the min search, Maximum the local-minimum search, Up the falling-edge
                // search and so on. MinMax, the bit patterns, the windows and the status modes are
                // not swapped here; the window routines apply inversion to their thresholds
                // themselves.
                if (searchResultError == SearchResult.ErrorEnum.None)
                {
                    // 波形反転時は逆方向の検索を行う
                    switch (Parameters.SearchModeSelectIndex)
                    {
                        case (int)SearchParameters.SearchModeEnum.MinMax:
                            searchResultError = await PeakSearch_MinMax();
                            break;

                        case (int)SearchParameters.SearchModeEnum.Max:
                            if (Parameters.AnalogChannelSelectItem.Ch.WaveInversion)
                                searchResultError = await PeakSearch_Min();
                            else
                                searchResultError = await PeakSearch_Max();
                            break;

                        case (int)SearchParameters.SearchModeEnum.Min:
                            if (Parameters.AnalogChannelSelectItem.Ch.WaveInversion)
                                searchResultError = await PeakSearch_Max();
                            else
                                searchResultError = await PeakSearch_Min();
                            break;

                        case (int)SearchParameters.SearchModeEnum.Maximum:
                            if (Parameters.AnalogChannelSelectItem.Ch.WaveInversion)
                                searchResultError = await PeakSearch_Minimum();
                            else
                                searchResultError = await PeakSearch_Maximum();
                            break;

                        case (int)SearchParameters.SearchModeEnum.Minimum:
                            if (Parameters.AnalogChannelSelectItem.Ch.WaveInversion)
                                searchResultError = await PeakSearch_Maximum();
                            else
                                searchResultError = await PeakSearch_Minimum();
                            break;

                        case (int)SearchParameters.SearchModeEnum.Up:
                            if (Parameters.AnalogChannelSelectItem.Ch.WaveInversion)
                                searchResultError = await LevelSearch_Down();
                            else
                                searchResultError = await LevelSearch_Up();
                            break;

                        case (int)SearchParameters.SearchModeEnum.Down:
                            if (Parameters.AnalogChannelSelectItem.Ch.WaveInversion)
                                searchResultError = await LevelSearch_Up();
                            else
                                searchResultError = await LevelSearch_Down();
                            break;

                        case (int)SearchParameters.SearchModeEnum.OR:
                            searchResultError = await BitSearch_OR();
                            break;

                        case (int)SearchParameters.SearchModeEnum.AND:
                            searchResultError = await BitSearch_AND();
                            break;

                        case (int)SearchParameters.SearchModeEnum.WinIn:
                            searchResultError = await WindowSearch_WinIn();
                            break;

                        case (int)SearchParameters.SearchModeEnum.WinOut:
                            searchResultError = await WindowSearch_WinOut();
                            break;

                        case (int)SearchParameters.SearchModeEnum.Trigger:
                            searchResultError = await TriggerSearch();
                            break;

                        case (int)SearchParameters.SearchModeEnum.Mark:
                            searchResultError = await MarkSearch();
                            break;
                    }
                    if (searchResultError == SearchResult.ErrorEnum.None)
                    {
                        // A search that ran cleanly with no hits becomes NotEvenOne.
                        searchResultError = CheckResultNumber();
                    }
                }

                // Releases the record file that the reads above opened.
                DisposeFile();

                await Task.Delay(100);


                // A search stopped through CheckAbort keeps its Stop or StopByRecord status and
                // any partial hits. Only a search that was not stopped gets a final status here.
                if (((Result.SearchStatus != SearchResult.SearchStatusEnum.StopByRecord)) && (Result.SearchStatus != SearchResult.SearchStatusEnum.Stop))
                {
                    switch (searchResultError)
                    {
                        case SearchResult.ErrorEnum.None:
                            StartDisplayS(Result.SearchResultNumber);
                            Result.SearchStatus = SearchResult.SearchStatusEnum.Done;
                            // Only a successful search saves its parameters for
                            // StartNextSearchExecute. An empty or failed search leaves the earlier
                            // copy as it was.
                            CopyParameters(Parameters, ref RunTimeParameters);
                            if (Parameters.SearchModeSelectIndex != (int)SearchParameters.SearchModeEnum.MinMax)
                            {
                                // Selects the first hit. MinMax keeps the 0 that
                                // InitializeSearchResult set.
                                Result.SearchResultSelectNumber = 1;
                            }

                            //特殊：MinMax表示
                            if (Parameters.SearchModeSelectIndex == (int)SearchParameters.SearchModeEnum.MinMax)
                            {
                                // Formats each channel's positions for the current axis notation,
                                // then waits for the MinMax dialog to close. DuringSearch
                                // therefore stays true while the dialog is open.
                                MinMaxInfoList.UpdateViewData(MainViewModel.YTXAxisNotationSaisei, MainViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.GetStartDateTimeClass());

                                using (var UctlSearchMaxMinDialog = new UserControls.UctlSearchMaxMinDialog(this.MainViewModel))
                                {
                                    await UctlSearchMaxMinDialog.ShowDialogAsync();
                                }
                            }
                            break;

                        case SearchResult.ErrorEnum.NotEvenOne:
                            Result.SearchStatus = SearchResult.SearchStatusEnum.Done_NotEvenOne;
                            break;

                        case SearchResult.ErrorEnum.Fail:
                            Result.SearchStatus = SearchResult.SearchStatusEnum.Done_Err;
                            break;
                    }
                }

            }
            catch
            {
            }
            finally
            {
                DuringSearch = false;
            }
        }

        /// <summary>
        /// 検索の中断要否を判定します
        /// </summary>
        private bool CheckAbort()
        {
            // In standalone mode, a measurement that is no longer idle, a recorder that is no
            // longer monitoring, or an empty record folder selection stops the search as
            // StopByRecord. This test is checked before the user's StopFlag. Returning true also
            // sets the status, which SearchExecute then leaves as it is.
            if ((int)App.UIFMode.Mode == (int)UIFMode.mode.Standalone)
            {
                if (MainViewModel.MeasureState != Omniace.ViewModels.MainPageViewModel.MeasureStateEnum.Idle
                    || MainViewModel.MainControl.RA3100.RA3100Status.RecordStatus != RA3100Status.Status.Monitoring
                    || MainViewModel.RecDataSelectedFolderName == string.Empty)
                {
                    Result.SearchStatus = SearchResult.SearchStatusEnum.StopByRecord;
                    return true;
                }
            }
            if (Parameters.StopFlag)
            {
                Result.SearchStatus = SearchResult.SearchStatusEnum.Stop;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fresh search: captures the record source and the cursor sample positions from the main
        /// view model. It zeroes the resume point so that GetReadPoint starts at the beginning of
        /// the area, and sets the MinMax channel selection to -1.
        /// </summary>
        public async Task StartSearchExecute()
        {
            try
            {
                Parameters.SelectedRecordType = MainViewModel.SelectedRecordType;
                Parameters.MemoryBlockViewNo = MainViewModel.MemoryBlockViewNo;
                Parameters.CursorAPos = Utility.GetCursorSamplePos(CursorEnum.A, MainViewModel);
                Parameters.CursorBPos = Utility.GetCursorSamplePos(CursorEnum.B, MainViewModel);
                Result.RecordDataCheckSampleNumber = 0;
                Result.MinMaxSelectChannelIndex = -1;
                await SearchExecute();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Continues the last successful search. It restores the saved parameters into Parameters
        /// and keeps Result.RecordDataCheckSampleNumber, so the scan resumes where the previous one
        /// left off.
        /// </summary>
        public async Task StartNextSearchExecute()
        {
            try
            {
                GetRunTimeParameters();
                await SearchExecute();
            }
            catch
            {
            }
        }

        /// <summary>
        /// RunTime保存域の情報をビュー側に反映
        /// </summary>
        public void GetRunTimeParameters()
        {
            //チャンネルリストからはクラス自体を渡します
            CopyParameters(RunTimeParameters, ref this.Parameters);
        }

        /// <summary>
        /// RunTime保存域の情報を機能主体の方に反映
        /// </summary>
        public void GetRunTimeMainParameters()
        {
            //記録データの選択部分に関わる情報のみを連動させます
            switch (Parameters.SelectedRecordType)
            {
                // Sends the saved record source back to the main view model by checking the
                // matching button; for memory records it also restores the block number.
                case ViewModels.MainPageViewModel.RecordType.Printer:
                    MainViewModel.PrinterBtnChecked = true;
                    break;

                case ViewModels.MainPageViewModel.RecordType.SSD:
                    MainViewModel.SsdBtnChecked = true;
                    break;

                case ViewModels.MainPageViewModel.RecordType.Memory:
                    MainViewModel.MemoryBtnChecked = true;
                    MainViewModel.MemoryBlockViewNo = Parameters.MemoryBlockViewNo;
                    break;
            }
        }

        /// <summary>
        /// 検索の他クリックとの相互関係情報を設定します
        /// </summary>
        public void SetCursorInterlocking()
        {
            //更新チェックボタンが押されるまえに変更されるため、先行更新させます
            RunTimeParameters.CursorInterlockingSelectIndex = Parameters.CursorInterlockingSelectIndex;
        }

        /// <summary>
        /// Sets the displayed count to inValidNumber, except in these cases, which show 0: the
        /// channel a mode needs is missing or its Ch is null, MinMax has no channels, or the mode
        /// is Trigger or Mark. A mode index outside the enum shows inValidNumber.
        /// </summary>
        public void StartDisplayS(int inValidNumber)
        {
            switch (Parameters.SearchModeSelectIndex)
            {
                case (int)SearchParameters.SearchModeEnum.MinMax:
                    if ((MinMaxInfoList == null) || (MinMaxInfoList.Count == 0))
                    {
                        Result.DisplaySNumber = 0;
                        return;
                    }
                    break;

                case (int)SearchParameters.SearchModeEnum.Max:
                case (int)SearchParameters.SearchModeEnum.Min:
                case (int)SearchParameters.SearchModeEnum.Maximum:
                case (int)SearchParameters.SearchModeEnum.Minimum:
                case (int)SearchParameters.SearchModeEnum.Up:
                case (int)SearchParameters.SearchModeEnum.Down:
                case (int)SearchParameters.SearchModeEnum.WinIn:
                case (int)SearchParameters.SearchModeEnum.WinOut:
                    if ((Parameters.AnalogChannelSelectItem == null) || (Parameters.AnalogChannelSelectItem.Ch == null))
                    {
                        Result.DisplaySNumber = 0;
                        return;
                    }
                    break;

                case (int)SearchParameters.SearchModeEnum.OR:
                case (int)SearchParameters.SearchModeEnum.AND:
                    if ((Parameters.LogicChannelSelectItem == null) || (Parameters.LogicChannelSelectItem.Ch == null))
                    {
                        Result.DisplaySNumber = 0;
                        return;
                    }
                    break;

                case (int)SearchParameters.SearchModeEnum.Trigger:
                case (int)SearchParameters.SearchModeEnum.Mark:
                    Result.DisplaySNumber = 0;
                    return;
            }
            Result.DisplaySNumber = inValidNumber;
        }

        /// <summary>
        /// 記録データファイルの開放
        /// </summary>
        public void DisposeFile()
        {
            if (recData != null)
            {
                recData.DisposeFile();
            }
        }

        /// <summary>
        /// Shared buffer for one chunk of channel data. Its length limits every chunk, and the
        /// limit is halved when PP data is read as pairs. Every chunked mode writes into this same
        /// array.
        /// </summary>
        private short[] DataBuffer = new short[Constant.SEARCH_DATA_BUFFER_SIZE];
        /// <summary>
        /// Live settings bound to the view. The search routines read them directly while they run.
        /// </summary>
        public SearchParameters Parameters = new SearchParameters();
        /// <summary>
        /// Copy of the settings from the last successful search, restored by GetRunTimeParameters.
        /// </summary>
        private SearchParameters RunTimeParameters = new SearchParameters();
        /// <summary>
        /// Result state that the routines write during a search and the view reads.
        /// </summary>
        public SearchResult Result = new SearchResult();

        /// <summary>
        /// 指定チャンネル(またはステータス)の波形データを読み込みます
        /// </summary>
        /// <param name="startPoint">基礎点</param>
        /// <param name="readCount">取得したい数量</param>
        /// <param name="targetChannel">検索対象チャンネル(ステータス時はnull)</param>
        /// <param name="targetStatus">対象がステータスか</param>
        private async Task<int> ReadEachChWaveData(long startPoint, int readCount, Omniace.Modules.Channel targetChannel, bool targetStatus, RA3100Structure rA3100, ViewModels.MainPageViewModel.RecordType recordType, int memoryBlockNo, short[] data, int writeIndex, PPOutDataTypeEnum outDataType)
        {
            // Reads readCount samples of one channel, or of the status word, from startPoint into
            // data at writeIndex, and returns the number of samples read. It returns -1 when the
            // record info is invalid, when a channel read has no channel, when the request is
            // empty or when nothing could be read, so callers take any value below 1 as the end.
            // For PP data read as Both, each sample fills two entries.
            if (writeIndex >= data.Length)
            {
                return 0;
            }

            if (recData == null)
            {
                recData = new LargeDataReadFromRecordData(MainViewModel);
            }

            string recordDataFolderName = rA3100.RecordDataFolderName;
            string fileName = string.Empty;
            int fileTotalNum = 0;
            int dataSizeFromInfo = 0;
            ViewModels.MainPageViewModel.RecDataPointRead.DataTypeEnum dataType = ViewModels.MainPageViewModel.RecDataPointRead.DataTypeEnum.Normar;
            long totalPoint = 0;
            int memBlockNo = -1;
            {
                // The record info comes as a tuple: validity, folder, file name, file count, bytes
                // per sample, data format and total samples, with the memory block number in Rest.
                var result = Utility.GetRecordDataInfo(recordType, rA3100, targetStatus, memoryBlockNo);
                bool valid = result.Item1;
                recordDataFolderName = result.Item2;
                fileName = result.Item3;
                fileTotalNum = result.Item4;
                dataSizeFromInfo = result.Item5;
                dataType = result.Item6;
                totalPoint = result.Item7;
                memBlockNo = result.Rest.Item1;
                if (!valid)
                {
                    return -1;
                }
            }
            // 検索数量を記録しているサンプル数に調整
            long readSampleCount = 0L;
            long requestCnt = readCount;
            if (targetChannel == null && !targetStatus)
            {
                return -1;
            }
            // Clamps the request to the samples left in the recording. At or past the end the
            // request becomes 0 or less, the read loop does not run and the method returns -1.
            if (totalPoint - startPoint < readCount)
            {
                requestCnt = totalPoint - startPoint;
            }

            // The factor is 2 only for PP data read as Both, and the free buffer space is divided
            // by it. Example: 1000 free entries allow at most 500 samples.
            int multiple = 1; //倍率
            if (dataType == ViewModels.MainPageViewModel.RecDataPointRead.DataTypeEnum.PP && outDataType == PPOutDataTypeEnum.Both)
            {
                multiple = 2;
            }

            int dataSizeLeft = (data.Length - writeIndex) / multiple;
            if (dataSizeLeft < requestCnt)
            {
                requestCnt = dataSizeLeft;
            }

            int cidx = writeIndex;

            // 実際読み込まれた数量
            int readLength = 0;
            // The reading runs on a worker thread. The callback copies each chunk out of the
            // reader's shared buffer before the loop asks for the next chunk.
            await Task.Run(async () =>
            {
                // 一度に取得できる数量は20万までなので20万までに制限する
                while (readSampleCount < requestCnt)
                {
                    // A change of recording state ends the read with readLength 0, so the method
                    // returns -1 even if earlier chunks were already copied.
                    if (((int)App.UIFMode.Mode == (int)UIFMode.mode.Standalone)
                        && (MainViewModel.MeasureState != Omniace.ViewModels.MainPageViewModel.MeasureStateEnum.Idle
                        || MainViewModel.MainControl.RA3100.RA3100Status.RecordStatus != RA3100Status.Status.Monitoring
                        || MainViewModel.RecDataSelectedFolderName == string.Empty))
                    {
                        readLength = 0;
                        break;
                    }

                    long cnt = requestCnt - readSampleCount;
                    if (cnt > 200000L)
                    {
                        cnt = 200000L;
                    }
                    await recData.ExecuteSyncMethodAfterReadingFile(
                        (ulong)(startPoint + readSampleCount), (ulong)cnt, recordDataFolderName, fileName,
                        fileTotalNum, dataSizeFromInfo, memBlockNo, () =>
                        {
                            // Holds the length of the latest chunk; a chunk of 0 ends the loop
                            // below.
                            readLength = LargeDataReadFromRecordData.RetReadLength;
                            if (LargeDataReadFromRecordData.RetReadLength > 0)
                            {
                                for (int i = 0; i < LargeDataReadFromRecordData.RetReadLength; i++)
                                {
                                    if (((int)App.UIFMode.Mode == (int)UIFMode.mode.Standalone)
                                        && (MainViewModel.MeasureState != Omniace.ViewModels.MainPageViewModel.MeasureStateEnum.Idle
                                        || MainViewModel.MainControl.RA3100.RA3100Status.RecordStatus != RA3100Status.Status.Monitoring
                                        || MainViewModel.RecDataSelectedFolderName == string.Empty))
                                    {
                                        break;
                                    }
                                    short tmp = 0;
                                    short tmp2 = 0;

                                    // ステータスだったら
                                    if (targetStatus)
                                    {
                                        // The status word is the last two bytes of each sample
                                        // record. With 20 bytes per sample, sample 3's status is
                                        // read at offset 20 × 4 − 2 = 78.
                                        tmp = System.BitConverter.ToInt16(LargeDataReadFromRecordData.ReadData, (dataSizeFromInfo * (i + 1)) - 2);
                                        data[cidx++] = tmp;
                                    }
                                    else
                                    {
                                        // 通常モードだったら
                                        if (dataType == ViewModels.MainPageViewModel.RecDataPointRead.DataTypeEnum.Normar)
                                        {
                                            // Normal data: the channel's value sits at
                                            // PacketPosNormal inside each record. With 20 bytes
                                            // per sample and position 4, sample 3 is read at
                                            // offset 64.
                                            tmp = System.BitConverter.ToInt16(LargeDataReadFromRecordData.ReadData, (dataSizeFromInfo * i) + targetChannel.PacketPosNormal);
                                            data[cidx++] = tmp;
                                        }
                                        else
                                        {
                                            // PPモードだったら
                                            tmp2 = System.BitConverter.ToInt16(LargeDataReadFromRecordData.ReadData, (dataSizeFromInfo * i) + targetChannel.PacketPosPP);
                                            // PP data: tmp2 is read at PacketPosPP and tmp
                                            // ByteWidth bytes further on. MinOnly keeps tmp2,
                                            // MaxOnly keeps tmp, and Both writes tmp2 and then
                                            // tmp.
                                            tmp = System.BitConverter.ToInt16(LargeDataReadFromRecordData.ReadData, (dataSizeFromInfo * i) + targetChannel.PacketPosPP + targetChannel.ByteWidth);
                                            switch (outDataType)
                                            {
                                                case PPOutDataTypeEnum.MaxOnly:
                                                    data[cidx++] = tmp;
                                                    break;
                                                case PPOutDataTypeEnum.MinOnly:
                                                    data[cidx++] = tmp2;
                                                    break;
                                                case PPOutDataTypeEnum.Both:
                                                    data[cidx++] = tmp2;
                                                    data[cidx++] = tmp;
                                                    break;
                                            }
                                        }
                                    }
                                }
                                readSampleCount += LargeDataReadFromRecordData.RetReadLength;
                            }
                        });
                    if (readLength <= 0)
                    {
                        break;
                    }
                }
            }
            );
            return ((readLength <= 0) ? -1 : (int)readSampleCount);
        }

        /// <summary>
        /// 全チャンネルの最小値・最大値を読み込みます
        /// </summary>
        /// <param name="startPoint">基礎点</param>
        /// <param name="readCount">取得したい数量</param>
        private async Task ReadMultiChMinMaxData(long startPoint, long readCount, RA3100Structure rA3100, ViewModels.MainPageViewModel.RecordType recordType, int memoryBlockNo)
        {
            // Reads every sample of the range in chunks of up to 200000 samples and updates each
            // channel's maximum and minimum, with their positions, in MinMaxInfoList. Values are
            // taken directly from the reader's buffer; DataBuffer is not used.
            if (recData == null)
            {
                recData = new LargeDataReadFromRecordData(MainViewModel);
            }

            string recordDataFolderName = rA3100.RecordDataFolderName;
            string fileName = string.Empty;
            int fileTotalNum = 0;
            int dataSizeFromInfo = 0;
            ViewModels.MainPageViewModel.RecDataPointRead.DataTypeEnum dataType = ViewModels.MainPageViewModel.RecDataPointRead.DataTypeEnum.Normar;
            long totalPoint = 0;
            int memBlockNo = -1;

            // Reads channel records rather than the status word. Rest.Item2 supplies the sampling
            // time that UpdateViewData later uses to format positions.
            var recordDataInfo = Utility.GetRecordDataInfo(recordType, rA3100, false, memoryBlockNo);
            bool valid = recordDataInfo.Item1;
            recordDataFolderName = recordDataInfo.Item2;
            fileName = recordDataInfo.Item3;
            fileTotalNum = recordDataInfo.Item4;
            dataSizeFromInfo = recordDataInfo.Item5;
            dataType = recordDataInfo.Item6;
            totalPoint = recordDataInfo.Item7;
            memBlockNo = recordDataInfo.Rest.Item1;
            SamplingTime sampleData = recordDataInfo.Rest.Item2;

            //チャンネル数だけ最小・最大が必要
            MinMaxInfoList.SamplingTime = sampleData;
            if (valid)
            {
                // With no channels there is nothing to compute. The resume point stays -1, so
                // CalcMultiMostSamplePos leaves the result empty.
                if ((MinMaxInfoList == null) || (MinMaxInfoList.Count == 0))
                {
                    return;
                }
                // 検索数量を記録してるサンプルに調整
                long requestCnt = readCount;
                if (totalPoint - startPoint < readCount)
                {
                    requestCnt = totalPoint - startPoint;
                }

                // 実際読み込まれた数量
                long readSampleCount = 0;
                short value = 0;
                short max = 0;
                short min = 0;
                long loopCount = 0;
                long maxReadCount = 200000L;

                while ((readSampleCount) < requestCnt)
                {
                    // Checked once per chunk. A stop returns with partial statistics and without
                    // the inversion swap.
                    if (CheckAbort())
                    {
                        return;
                    }
                    long cnt = requestCnt - readSampleCount;
                    if (cnt > maxReadCount)
                    {
                        cnt = maxReadCount;
                    }
                    await Task.Run(async () =>
                    {
                        await recData.ExecuteSyncMethodAfterReadingFile(
                            (ulong)(startPoint + readSampleCount), (ulong)cnt, recordDataFolderName, fileName,
                            fileTotalNum, dataSizeFromInfo, memBlockNo, () =>
                            {
                                if (LargeDataReadFromRecordData.RetReadLength > 0)
                                {
                                    for (int i = 0; i < LargeDataReadFromRecordData.RetReadLength; i++)
                                    {
                                        if (((int)App.UIFMode.Mode == (int)UIFMode.mode.Standalone)
                                            && (MainViewModel.MeasureState != Omniace.ViewModels.MainPageViewModel.MeasureStateEnum.Idle
                                            || MainViewModel.MainControl.RA3100.RA3100Status.RecordStatus != RA3100Status.Status.Monitoring
                                            || MainViewModel.RecDataSelectedFolderName == string.Empty))
                                        {
                                            break;
                                        }
                                        for (int j = 0; j < MinMaxInfoList.Count; j++)
                                        {
                                            MinMaxData.Result minMaxData = MinMaxInfoList[j];
                                            Omniace.Modules.Channel ch = minMaxData.ChannelItem.Ch;
                                            if (dataType == ViewModels.MainPageViewModel.RecDataPointRead.DataTypeEnum.Normar)
                                            {
                                                value = System.BitConverter.ToInt16(LargeDataReadFromRecordData.ReadData, (dataSizeFromInfo * i) + ch.PacketPosNormal);
                                                // The first sample of the first chunk seeds every
                                                // channel's maximum and minimum. A position is
                                                // startPoint plus 200000 for each earlier chunk plus
                                                // i; start 100, the second chunk and i 5 give
                                                // 200105.
                                                if (loopCount == 0 && i == 0)
                                                    this.MinMaxInfoList[j].SetMinMaxInit(value, startPoint + (loopCount * maxReadCount) + i);
                                                else
                                                    MinMaxData.UpdateMinimumMaximumValue(this.MinMaxInfoList[j], value, startPoint + (loopCount * maxReadCount) + i);
                                            }
                                            else
                                            {
                                                // PP records supply two values: the first goes into
                                                // the minimum and the one ByteWidth bytes further on
                                                // goes into the maximum.
                                                min = System.BitConverter.ToInt16(LargeDataReadFromRecordData.ReadData, (dataSizeFromInfo * i) + ch.PacketPosPP);
                                                max = System.BitConverter.ToInt16(LargeDataReadFromRecordData.ReadData, (dataSizeFromInfo * i) + ch.PacketPosPP + ch.ByteWidth);
                                                if (loopCount == 0 && i == 0)
                                                    this.MinMaxInfoList[j].SetMinMaxInit(min, max, startPoint + (loopCount * maxReadCount) + i);
                                                else
                                                    MinMaxData.UpdateMinimumMaximumValue(this.MinMaxInfoList[j], min, max, startPoint + (loopCount * maxReadCount) + i);
                                            }
                                        }
                                        // Updated at every sample so that CalcMultiMostSamplePos
                                        // can tell at least one sample was processed.
                                        Result.RecordDataCheckSampleNumber = startPoint + (loopCount * maxReadCount) + i;
                                    }
                                    readSampleCount += LargeDataReadFromRecordData.RetReadLength;
                                }
                            });
                    }
                    );
                    // Progress is set to the total read so far instead of being added to.
                    Result.ProgressValue = readSampleCount;
                    loopCount++;
                }
                // Reached only after the whole range has been read without a stop.
                MinMaxInfoList.WaveinversionMinMax();
            }
        }

        /// <summary>
        /// Per-channel min/max list for the MinMax mode, filled through MinMaxData.Add.
        /// StartDisplayS and ReadMultiChMinMaxData treat an empty list as having no result.
        /// </summary>
        public MinMaxData MinMaxInfoList = new MinMaxData(); //!<最小最大情報
    }
}
