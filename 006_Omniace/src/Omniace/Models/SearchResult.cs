/*
 * Defines the result side of a search. SearchResult holds the status, hit count and positions,
 * resume point and progress that the search routines write and the view binds to. MinMaxData keeps
 * one minimum/maximum record per channel for the MinMax mode. ReadMultiChMinMaxData fills it
 * through SetMinMaxInit and UpdateMinimumMaximumValue, WaveinversionMinMax then swaps the pair for
 * inverted channels, InputResult copies one channel's positions into SearchResult, and
 * UpdateViewData formats them for display.
 */
using Omniace.ViewModels;
using System;
using System.Collections.Generic;

namespace Omniace.Models
{
    /// <summary>
    /// 検索結果
    /// </summary>
    public partial class Search : Prism.Mvvm.BindableBase
    {
        /// <summary>
        /// The search routines write these members directly. Properties raise change notifications,
        /// while RecordDataCheckSampleNumber and the position array are plain fields that do not.
        /// </summary>
        public class SearchResult : Prism.Mvvm.BindableBase
        {
            #region データクラス

            #region ステータス

            /// <summary>
            /// 検索状態
            /// </summary>
            public enum SearchStatusEnum
            {
                Idle = 0,       //未検索
                Doing,          //検索中
                Done,           //検索成功
                Done_NotEvenOne,//該当サンプルが存在しなかったために終了
                Done_Err,       //検索失敗
                StopByRecord,   //記録停止による検索中断
                Stop,           //中断ボタン押下による検索中断
            }

            /// <summary>
            /// 検索状態
            /// </summary>
            public SearchStatusEnum SearchStatus
            {
                get { return _SearchStatus; }
                set { SetProperty(ref _SearchStatus, value); }
            }
            private SearchStatusEnum _SearchStatus;

            #endregion

            #region 検索結果

            /// <summary>
            /// 連絡用：記録ポイント確認
            /// </summary>
            public Int64 RecordDataCheckSampleNumber;


            /// <summary>
            /// 検索結果の個数
            /// </summary>
            public int SearchResultNumber
            {
                // Number of valid entries at the start of SearchResultSamplePosArray. MinMax sets
                // it to 2, and the Max and Min searches to 1.
                get { return _SearchResultNumber; }
                set { SetProperty(ref _SearchResultNumber, value); }
            }
            private int _SearchResultNumber;

            /// <summary>
            /// 検索結果の表示個数
            /// </summary>
            public int DisplaySNumber
            {
                // Set only through StartDisplayS, which may show 0 while SearchResultNumber is
                // larger.
                get { return _DisplaySNumber; }
                set { SetProperty(ref _DisplaySNumber, value); }
            }
            private int _DisplaySNumber;

            /// <summary>
            /// 検索結果のうち選択中の結果の順番
            /// </summary>
            public int SearchResultSelectNumber
            {
                // 1 by default. InitializeSearchResult sets it to 0, and a successful search in
                // any mode other than MinMax sets it back to 1.
                get { return _SearchResultSelectNumber; }
                set { SetProperty(ref _SearchResultSelectNumber, value); }
            }
            private int _SearchResultSelectNumber = 1;

            /// <summary>
            /// 検索結果のサンプル番号
            /// </summary>
            public long[] SearchResultSamplePosArray = new long[Constant.MAX_SEARCH_SIZE];

            /// <summary>
            /// MinMaxにおける検索結果のチャンネル番号
            /// </summary>
            public int MinMaxSelectChannelIndex
            {
                // Index into MinMaxInfoList of the channel last passed to InputResult;
                // StartSearchExecute sets it to -1.
                get { return _MinMaxSelectChannelIndex; }
                set { SetProperty(ref _MinMaxSelectChannelIndex, value); }
            }
            private int _MinMaxSelectChannelIndex;

            /// <summary>
            /// 検索対象サンプルの総数
            /// </summary>
            public long TotalSampleCount
            {
                // Set by GetReadPoint to the inclusive length of the range still to search. The
                // local-extreme search subtracts its two margins from it.
                get { return _TotalReadSampleCount; }
                set { SetProperty(ref _TotalReadSampleCount, value); }
            }
            private long _TotalReadSampleCount;

            /// <summary>
            /// 検索進捗数量
            /// </summary>
            public long ProgressValue
            {
                // Grows with each processed chunk, except in the MinMax read, which assigns the
                // total read so far. It is measured in samples, like TotalSampleCount.
                get { return _ProgressValue; }
                set { SetProperty(ref _ProgressValue, value); }
            }
            private long _ProgressValue;

            /// <summary>
            /// 検索最後尾まで実行したか
            /// </summary>
            public bool IsSearchedToEndPoint
            {
                // Set when a scan reached the end of its range instead of stopping at
                // SearchMaxNumber or on an abort.
                get { return _IsSearchedToEndPoint; }
                set { SetProperty(ref _IsSearchedToEndPoint, value); }
            }
            private bool _IsSearchedToEndPoint;
            #endregion

            /// <summary>
            /// 検索結果
            /// </summary>
            public enum ErrorEnum
            {
                /// <summary>
                /// Outcome of a mode routine. SearchExecute maps None to Done, NotEvenOne to
                /// Done_NotEvenOne and Fail to Done_Err.
                /// </summary>
                None = 0,
                NotEvenOne = 1,
                Fail = 2,
            }

            /// <summary>
            /// Selected min/max result: SearchResultSelectNumber is 1-based into SearchResultSamplePosArray, where MinMaxInfoList.InputResult puts the maximum in slot 0 and the minimum in slot 1.
            /// </summary>
            public enum SelectResultEnum
            {
                None = 0,
                Max = 1,
                Min = 2,
            }
            #endregion
        }

        /// <summary>
        /// 最小最大情報
        /// </summary>
        public class MinMaxData
        {

            /// <summary>
            /// Indexes ChannelList in the order the channels were added.
            /// </summary>
            public Result this[int i]
            {

                get { return this.ChannelList[i]; }
                set { this.ChannelList[i] = value; }
            }

            public int Count { get { return this.ChannelList.Count; } }
            /// <summary>
            /// Set by ReadMultiChMinMaxData from the record info; UpdateViewData needs it for the
            /// Time and Date notations.
            /// </summary>
            public SamplingTime SamplingTime { get; set; }
            /// <summary>
            /// The setter is private, so the list object stays the same and only its contents
            /// change through Add and Clear.
            /// </summary>
            public List<Result> ChannelList { get; private set; } = new List<Result>();

            /// <summary>
            /// クリア
            /// </summary>
            public void Clear()
            {
                ChannelList.Clear();
            }

            /// <summary>
            /// 追加
            /// </summary>
            /// <param name="ch">追加するチャンネル</param>
            public void Add(Omniace.ViewModels.ChannelItem ch)
            {
                // A new entry holds zero values and positions until SetMinMaxInit seeds it.
                ChannelList.Add(new Result()
                {
                    ChannelItem = ch
                });
            }

            /// <summary>
            /// 当該チャンネルの結果を検索結果に設定する
            /// </summary>
            public void InputResult(SearchResult result, int channelIndex)
            {
                // Overwrites the count and the first two slots, whatever an earlier search left
                // there.
                result.SearchResultNumber = 2;
                result.SearchResultSamplePosArray[0] = this.ChannelList[channelIndex].MaximumAddress;
                result.SearchResultSamplePosArray[1] = this.ChannelList[channelIndex].MinimumAddress;
                result.MinMaxSelectChannelIndex = channelIndex;
            }

            /// <summary>
            /// ビュー対象データに通して更新する
            /// </summary>
            /// <param name="xAxisNotation"></param>
            /// <param name="recordStartDateTime"></param>
            public void UpdateViewData(MainPageViewModel.XAxisNotationEnum xAxisNotation, DateTime recordStartDateTime)
            {
                // Entries whose channel item has no Ch are skipped and keep their previous
                // strings.
                foreach (var result in ChannelList)
                {
                    if (result.ChannelItem.Ch != null)
                    {
                        var ch = result.ChannelItem.Ch;
                        // A channel without a name is shown by slot and channel number; SlotNo 0
                        // with ChNoForView 3, for example, gives S1-CH3.
                        result.ChannelName = ch.Name == string.Empty ? "S" + (ch.SlotNo + 1) + "-CH" + ch.ChNoForView : result.ChannelName = ch.Name;

                        string dummyMarkFormat = string.Empty;
                        string dummySampleNoFormat = string.Empty;
                        string dummyMarkTriggerPointFormat = string.Empty;
                        string dummySampleNoTriggerPointFormat = string.Empty;

                        // Time and Date produce two strings per position, which are joined on two
                        // lines below. Point produces one string.
                        switch (xAxisNotation)
                        {
                            case MainPageViewModel.XAxisNotationEnum.Time:
                                MainPageViewModel.GetXAxisScaleStringAllItem(SamplingTime, result.MaximumAddress, ref dummyMarkFormat, ref dummySampleNoFormat);
                                MainPageViewModel.GetXAxisScaleStringAllItem(SamplingTime, result.MinimumAddress, ref dummyMarkTriggerPointFormat, ref dummySampleNoTriggerPointFormat);
                                break;

                            case MainPageViewModel.XAxisNotationEnum.Date:
                                MainPageViewModel.GetXAxisScaleStringAllItem(SamplingTime, result.MaximumAddress, ref dummyMarkFormat, ref dummySampleNoFormat, true, recordStartDateTime);
                                MainPageViewModel.GetXAxisScaleStringAllItem(SamplingTime, result.MinimumAddress, ref dummyMarkTriggerPointFormat, ref dummySampleNoTriggerPointFormat, true, recordStartDateTime);
                                break;

                            case MainPageViewModel.XAxisNotationEnum.Point:
                                MainPageViewModel.GetXAxisScaleStringAllItem(result.MaximumAddress, ref dummyMarkFormat, ref dummySampleNoFormat);
                                MainPageViewModel.GetXAxisScaleStringAllItem(result.MinimumAddress, ref dummyMarkTriggerPointFormat, ref dummySampleNoTriggerPointFormat);
                                break;
                        }
                        switch (xAxisNotation)
                        {
                            case MainPageViewModel.XAxisNotationEnum.Time:
                            case MainPageViewModel.XAxisNotationEnum.Date:
                                {
                                    result.MaximumAddressString = dummyMarkFormat + System.Environment.NewLine + dummySampleNoFormat;
                                    result.MinimumAddressString = dummyMarkTriggerPointFormat + System.Environment.NewLine + dummySampleNoTriggerPointFormat;
                                    break;
                                }
                            case MainPageViewModel.XAxisNotationEnum.Point:
                                {
                                    result.MaximumAddressString = dummyMarkFormat;
                                    result.MinimumAddressString = dummyMarkTriggerPointFormat;
                                    break;
                                }
                        }
                        result.Unit = ch.UnitText;
                    }
                }
            }

            /// <summary>
            /// 波形反転を考慮した最大最小値への変換を行う
            /// </summary>
            public void WaveinversionMinMax()
            {
                // For channels with WaveInversion, the stored extremes are swapped, value and
                // position together. This matches the sign flip the other search modes apply to
                // inverted channels.
                short dummyV;
                long dummyL;

                foreach (var result in this.ChannelList)
                {
                    if (result.ChannelItem.Ch != null && result.ChannelItem.Ch.WaveInversion)
                    {
                        dummyV = result.MaximumValue;
                        dummyL = result.MaximumAddress;
                        result.MaximumValue = result.MinimumValue;
                        result.MaximumAddress = result.MinimumAddress;
                        result.MinimumValue = dummyV;
                        result.MinimumAddress = dummyL;
                    }
                }
            }

            /// <summary>
            /// 最小最大数の記録 
            /// 個別版
            /// </summary>
            public static void UpdateMinimumMaximumValue(Result targetResult, short comparerMin, short comparerMax, long address)
            {
                // Strict comparisons keep the earliest position on ties: values 5, 9, 9 keep the
                // maximum at the first 9. Maximum and minimum are checked separately, so one
                // sample can update both.
                if (targetResult.MaximumValue < comparerMax)
                {
                    targetResult.MaximumValue = comparerMax;
                    targetResult.MaximumAddress = address;
                }
                if (targetResult.MinimumValue > comparerMin)
                {
                    targetResult.MinimumValue = comparerMin;
                    targetResult.MinimumAddress = address;
                }
            }

            /// <summary>
            /// 最小最大数の記録
            /// </summary>
            public static void UpdateMinimumMaximumValue(Result targetResult, short comparerValue, long address)
            {
                // Normal data passes a single value as both the min and the max candidate.
                UpdateMinimumMaximumValue(targetResult, comparerValue, comparerValue, address);
            }
            public class Result
            {
                /// <summary>
                /// 対象チャンネル情報
                /// </summary>
                public ViewModels.ChannelItem ChannelItem { get; set; }
                /// <summary>
                /// Filled by UpdateViewData.
                /// </summary>
                public string ChannelName { get; set; }
                public short MaximumValue { get; set; }
                public string MaximumValueString
                {
                    // Converts the stored AD count to the channel's measured value and formats it
                    // with the shared display format.
                    get { return Utility.GetDisplayNumText(ChannelItem.Ch.ADCountToAnalog(MaximumValue), Constant.MeasuredValueDisplayFormat); }
                }
                /// <summary>
                /// Absolute sample position of the maximum, as assigned in ReadMultiChMinMaxData.
                /// </summary>
                public Int64 MaximumAddress { get; set; }
                public string MaximumAddressString { get; set; }
                public short MinimumValue { get; set; }
                public string MinimumValueString
                {
                    get { return Utility.GetDisplayNumText(ChannelItem.Ch.ADCountToAnalog(MinimumValue), Constant.MeasuredValueDisplayFormat); }
                }

                public Int64 MinimumAddress { get; set; }
                public string MinimumAddressString { get; set; }
                public string Unit { get; set; }

                /// <summary>
                /// 最大・最小の最初の値を定義します
                /// </summary>
                public void SetMinMaxInit(short value, Int64 address)
                {
                    // A single value seeds both extremes at the same position.
                    SetMinMaxInit(value, value, address);
                }

                public void SetMinMaxInit(short minValue, short maxValue, Int64 address)
                {
                    // Both positions start at the seeding sample, so a channel whose value never
                    // changes reports its first sample for both.
                    this.MaximumValue = maxValue;
                    this.MaximumAddress = address;
                    this.MinimumValue = minValue;
                    this.MinimumAddress = address;
                }
            }
        }
    }
}
