/*
 * Computes per-channel statistics over a range of recorded data, reporting progress and status
 * through bindable properties. Execute adds one Result per selected channel. ReadAndCalc then
 * picks the range, and ReadMultiChData streams it in chunks, passing each raw 16-bit sample to
 * Result.AddValue. If rise/fall is requested, a second read over the span between each channel's
 * minimum and maximum calls RiseFallSearch instead, switched by the shared RiseFallFlag. Values
 * stay in raw AD counts until UpdateViewData converts them and derives RMS and SD at the end. The
 * constructor links the instance to the main view model for channel refresh and profile save and
 * load.
 */
using Prism.Mvvm;
using PeterO.Numbers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Omniace.Modules;
using Omniace.Views;

namespace Omniace.Models
{
    /// <summary>
    /// Derives from Prism's BindableBase, so every property set through SetProperty raises
    /// PropertyChanged for the bound view; plain public fields such as AllChannels raise no
    /// notification.
    /// </summary>
    public class StatisticalCalculation : BindableBase
    {
        #region Enum
        /// <summary>
        /// Range choices that GetReadPoint turns into a first and last sample; the Description
        /// strings are attribute text and are not read in this class.
        /// </summary>
        public enum RangeEnum
        {
            [Description("CsvOutputRange_BetweenCursors")]
            BetweenCursors,
            [Description("CsvOutputRange_Whole")]
            Whole,
            [Description("CsvOutputRange_TriggerPointCriteria")]
            TriggerPointCriteria,
        }
        /// <summary>
        /// Chooses the list UpdateDataList takes channels from: ALL uses AllChannels, CUSTOM uses
        /// CustomChannels.
        /// </summary>
        public enum ChannelEnum
        {
            ALL,
            CUSTOM,
        }

        /// <summary>
        /// Each member is a separate bit, so several calculations can be requested at once and each
        /// is tested with a bitwise AND against zero; UpdateArea and UpdateSD keep the three area
        /// bits and the two SD bits mutually exclusive.
        /// </summary>
        [Flags]
        public enum OperationItemEnum
        {
            Max = 0b_0000_0000_0001,
            Min = 0b_0000_0000_0010,
            PP = 0b_0000_0000_0100,
            Average = 0b_0000_0000_1000,
            RMS = 0b_0000_0001_0000,
            RiseFall = 0b_0000_0010_0000,
            AreaAll = 0b_0000_0100_0000,
            AreaPlus = 0b_0000_1000_0000,
            AreaMinus = 0b_0001_0000_0000,
            SDn = 0b_0010_0000_0000,
            SDn1 = 0b_0100_0000_0000,
        }

        public enum AreaTypeEnum
        {
            [Description("AreaAll_")]
            All,
            [Description("AreaPositiveSide_")]
            Plus,
            [Description("AreaNagativeSide_")]
            Minus,
        }

        public enum SDTypeEnum
        {
            [Description("N")]
            N,
            [Description("N - 1")]
            N1,
        }

        /// <summary>
        /// Idle is the default; Execute sets Doing, then Done on normal completion or Done_Err when
        /// an exception escapes, while CheckAbort sets StopByRecord or Stop, which Execute leaves
        /// unchanged.
        /// </summary>
        public enum StatisticalCalculationStatusEnum
        {
            Idle,
            Doing,
            Done,
            Done_Err,
            StopByRecord,
            Stop
        }
        #endregion

        #region field
        Omniace.ViewModels.MainPageViewModel MainViewModel;
        LargeDataReadFromRecordData recData;

        #region データ読み込みスレッド用
        /// <summary>
        /// Selects the per-sample work in ReadMultiChData: false accumulates with AddValue, true
        /// runs RiseFallSearch; ReadAndCalc sets it only around the second read and clears it
        /// afterwards, so the next run starts with AddValue.
        /// </summary>
        bool RiseFallFlag;
        short[] DataBuffer = new short[Constant.SEARCH_DATA_BUFFER_SIZE];
        #endregion
        #region 進捗表示用
        /// <summary>
        /// Sample count of the current pass; ReadAndCalc overwrites it with the window size before
        /// the rise/fall pass.
        /// </summary>
        long TotalSampleCountToRead;
        /// <summary>
        /// First-pass sample count divided by rise/fall-pass sample count, so the second pass
        /// scales its progress to fill the remaining half of the bar.
        /// </summary>
        double ProgressValueRatio;
        #endregion

        #region 表示用
        private long _ProgressValueMax = 0;
        private double _ProgressValue = 0;
        private RangeEnum _Range;
        private int _TriggerPointCriteriaValue = 100;
        private ChannelEnum _ChannelSelectItem;
        /// <summary>
        /// Binary 1001111111 sets Max, Min, PP, Average, RMS, RiseFall, AreaAll and SDn, leaving
        /// AreaPlus, AreaMinus and SDn1 clear.
        /// </summary>
        private OperationItemEnum _OperationItems = (OperationItemEnum)Convert.ToInt32("1001111111", 2);
        private StatisticalCalculationStatusEnum _StatisticalCalculationStatus;
        #endregion
        #endregion

        #region property
        /// <summary>
        /// Set from outside to request a stop; CheckAbort reads it between chunks and after each
        /// pass, and Execute clears it at the start of every run.
        /// </summary>
        public bool StopFlag { get; set; } = false;
        public long ProgressValueMax { get { return _ProgressValueMax; } set { SetProperty(ref _ProgressValueMax, value); } }
        public double ProgressValue { get { return _ProgressValue; } set { SetProperty(ref _ProgressValue, value); } }

        public RangeEnum Range { get { return _Range; } set { SetProperty(ref _Range, value); } }
        public int TriggerPointCriteriaValue { get { return _TriggerPointCriteriaValue; } set { SetProperty(ref _TriggerPointCriteriaValue, value); } }
        public ChannelEnum ChannelSelectItem { get { return _ChannelSelectItem; } set { SetProperty(ref _ChannelSelectItem, value); } }
        /// <summary>
        /// Both lists are rebuilt together by UpdateTargetChs and start out holding the same
        /// channels.
        /// </summary>
        public List<Channel> AllChannels = new List<Channel>();
        public List<Channel> CustomChannels = new List<Channel>();
        public OperationItemEnum OperationItems { get { return _OperationItems; } set { SetProperty(ref _OperationItems, value); } }
        public StatisticalCalculationData DataList { get; set; } = new StatisticalCalculationData();
        public StatisticalCalculationStatusEnum Status { get { return _StatisticalCalculationStatus; } set { SetProperty(ref _StatisticalCalculationStatus, value); } }
        #endregion

        /// <summary>
        /// Holds one Result per channel in the order UpdateDataList added them, plus the sampling
        /// time that ReadMultiChData stores for formatting the rise/fall time.
        /// </summary>
        public class StatisticalCalculationData
        {
            #region property
            public Result this[int i]
            {
                get { return ChannelList[i]; }
                set { ChannelList[i] = value; }
            }
            public List<Result> ChannelList { get; private set; } = new List<Result>();
            public int Count { get { return ChannelList.Count; } }
            public SamplingTime SamplingTime { get; set; }
            #endregion

            #region public method
            public void Clear()
            {
                ChannelList.Clear();
            }

            public void Add(Omniace.ViewModels.ChannelItem ch)
            {
                ChannelList.Add(new Result() { ChannelItem = ch });
            }

            /// <summary>
            /// Runs once after all passes: fills name and unit, then lets each Result convert its
            /// raw counts and finish RMS and SD. Results without a channel object are skipped and
            /// keep their raw values.
            /// </summary>
            public void UpdateViewData(OperationItemEnum opeItem, Omniace.ViewModels.MainPageViewModel.XAxisNotationEnum xAxisNotation)
            {
                foreach (Result res in ChannelList)
                {
                    Channel ch = res.ChannelItem.Ch;
                    if (ch is null == false)
                    {
                        // An empty channel name falls back to a 1-based slot label, for example
                        // slot 0 with view number 3 gives S1-CH3.
                        res.ChannelName = (ch.Name == string.Empty) ? $"S{ch.SlotNo + 1}-CH{ch.ChNoForView}" : res.ChannelName = ch.Name;
                        res.Unit = ch.UnitText;
                        res.UpdateResult(opeItem, xAxisNotation, this.SamplingTime);
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Accumulates one channel's statistics sample by sample; values stay in raw AD counts
        /// until UpdateResult converts them in place, so UpdateResult must run only once per
        /// calculation or the conversion is applied twice.
        /// </summary>
        public class Result
        {
            /// <summary>
            /// Records which threshold RiseFallSearch saw crossed last: Over is set after a sample
            /// below the 10% level, Under after a sample above the 90% level.
            /// </summary>
            private enum RiseFallTerminationCondition
            {
                Non,        // 초기 상태·검색 진행중 
                Over,
                Under
            }
            /// <summary>
            /// Samples passed to AddValue so far; it is incremented last, so inside AddValue it
            /// still counts only the earlier samples.
            /// </summary>
            public long Count;
            /// <summary>
            /// Scratch value holding the current sample converted to an analog decimal for the area
            /// sums.
            /// </summary>
            private decimal tmpValue;
            /// <summary>
            /// Running mean of the raw counts, held as decimal to limit rounding over many samples.
            /// </summary>
            private decimal tmpAverageValue { get; set; }
            /// <summary>
            /// Raw-count sum and sum of squares, accumulated only when RMS or either SD is
            /// requested; UpdateResult scales them to analog units.
            /// </summary>
            private decimal sum;
            private decimal sumOfSquares;
            private RiseFallTerminationCondition TerminateCondition;
            /// <summary>
            /// Set once the edge has been measured, or straight away for a flat signal; after that
            /// RiseFallSearch ignores every sample.
            /// </summary>
            private bool RiseFallEnd;

            public Omniace.ViewModels.ChannelItem ChannelItem { get; set; }
            public string ChannelName { get; set; }
            public string Unit { get; set; }

            /// <summary>
            /// Raw AD count during the passes, analog value after UpdateResult.
            /// </summary>
            public double MaximumValue { get; set; }
            /// <summary>
            /// Casting to float before the G format limits the shown digits to single precision.
            /// </summary>
            public string MaximumValueString => ((float)MaximumValue).ToString("G");
            public long MaximumPos { get; set; }
            public double MinimumValue { get; set; }
            public string MinimumValueString => ((float)MinimumValue).ToString("G");
            public long MinimumPos { get; set; }
            public double PpValue { get; set; }
            public string PpValueString => ((float)PpValue).ToString("G");
            public double AverageValue { get; set; }
            public string AverageValueString => ((float)AverageValue).ToString("G");
            public double RmsValue { get; set; }
            public string RmsValueString => ((float)RmsValue).ToString("G");
            /// <summary>
            /// Number of samples spanned by the rise or fall, not a time; UpdateRiseFallValueString
            /// formats it for display.
            /// </summary>
            public long RiseFallValue { get; set; }
            public string RiseFallValueString { get; set; }
            public double TenPercentValue { get; set; }
            public double NinetyPercentValue { get; set; }
            public long MinMaxRangeStartPos { get; set; }
            public long MinMaxRangeEndPos { get; set; }
            public decimal AreaValue { get; set; }
            public string AreaValueString => ((float)((float)AreaValue)).ToString("G");
            public double SdValue { get; set; }
            public string SdValueString => ((float)SdValue).ToString("G");

            /// <summary>
            /// Called for every first-pass sample. Minimum and maximum are updated whatever flags
            /// are set. The average is an incremental mean: for samples 10 then 20 it goes 0 +
            /// (10-0)/1 = 10, then 10 + (20-10)/2 = 15. Area adds one analog value per sample with
            /// no time weighting; AreaAll is tested first, so if several area bits were set only
            /// the total absolute area would be summed.
            /// </summary>
            public void AddValue(short value, long pos, OperationItemEnum opeItem)
            {
                UpdateMinMax(value, pos);
                if ((opeItem & OperationItemEnum.RMS) != 0
                    || (opeItem & OperationItemEnum.SDn) != 0
                    || (opeItem & OperationItemEnum.SDn1) != 0)
                {
                    sum += value;
                    sumOfSquares += Utility.Pow2((decimal)value);
                }
                if ((opeItem & OperationItemEnum.Average) != 0)
                {
                    tmpAverageValue += (value - tmpAverageValue) / (Count + 1);
                }
                if ((opeItem & OperationItemEnum.AreaAll) != 0
                    || (opeItem & OperationItemEnum.AreaPlus) != 0
                    || (opeItem & OperationItemEnum.AreaMinus) != 0)
                {
                    tmpValue = ChannelItem.Ch.ADCountToAnalogDecimal(value);
                    if ((opeItem & OperationItemEnum.AreaAll) != 0)
                    {
                        AreaValue += Math.Abs(tmpValue);
                    }
                    else if ((opeItem & OperationItemEnum.AreaPlus) != 0)
                    {
                        if (tmpValue > 0M)
                        {
                            AreaValue += tmpValue;
                        }
                    }
                    else if ((opeItem & OperationItemEnum.AreaMinus) != 0)
                    {
                        if (tmpValue < 0M)
                        {
                            AreaValue += -tmpValue;
                        }
                    }
                }
                Count += 1;
            }

            /// <summary>
            /// Must run after the first pass and before the rise/fall read. With min 0 and max 100
            /// counts the levels are 10 and 90, and the search window runs from whichever of the
            /// minimum and maximum positions comes first to the other. A flat signal has no edge,
            /// so the search is disabled and RiseFallValue stays 0.
            /// </summary>
            public void RiseFallPreProc()
            {
                double diff = MaximumValue - MinimumValue;
                if (diff == 0)
                {
                    RiseFallEnd = true;
                    return;
                }

                TenPercentValue = MinimumValue + diff / 10.0;
                NinetyPercentValue = MaximumValue - diff / 10.0;

                MinMaxRangeStartPos = Math.Min(MinimumPos, MaximumPos);
                MinMaxRangeEndPos = Math.Max(MinimumPos, MaximumPos);
            }

            /// <summary>
            /// Counts samples from the last one beyond one level to the first one beyond the other.
            /// With levels 10 and 90 and window samples 5, 50, 60, 95: 5 sets Over with count 0, 50
            /// and 60 raise it to 2, and 95 sees Over and ends at 3. The window starts on an
            /// extreme sample, so its first sample always sets a condition; comparisons use raw
            /// counts, like the levels.
            /// </summary>
            public void RiseFallSearch(short value, long pos)
            {
                if (RiseFallEnd == false)
                {
                    if (pos >= MinMaxRangeStartPos && pos <= MinMaxRangeEndPos)
                    {
                        if (value < TenPercentValue)
                        {
                            if (TerminateCondition == RiseFallTerminationCondition.Under)
                            {
                                ++RiseFallValue;
                                RiseFallEnd = true;
                            }
                            else if (TerminateCondition == RiseFallTerminationCondition.Over)
                            {
                                // Another sample below 10% before the upward crossing means the
                                // edge has not started yet, so counting restarts.
                                RiseFallValue = 0;
                            }
                            TerminateCondition = RiseFallTerminationCondition.Over;
                        }
                        else if (TenPercentValue <= value && value <= NinetyPercentValue)
                        {
                            ++RiseFallValue;
                        }
                        else if (NinetyPercentValue < value)
                        {
                            if (TerminateCondition == RiseFallTerminationCondition.Over)
                            {
                                ++RiseFallValue;
                                RiseFallEnd = true;
                            }
                            else if (TerminateCondition == RiseFallTerminationCondition.Under)
                            {
                                // Another sample above 90% before the downward crossing restarts
                                // the count in the same way.
                                RiseFallValue = 0;
                            }
                            TerminateCondition = RiseFallTerminationCondition.Under;
                        }
                    }
                }
            }

            /// <summary>
            /// Converts the raw results in place and derives RMS and SD from the raw sums with
            /// 50-digit EDecimal arithmetic rounded down. Example with analog values 1 and 3:
            /// scaled sum of squares 10 and scaled sum 4 give RMS = sqrt(10/2) ≈ 2.236, SD (N) =
            /// sqrt((10 - 16/2)/2) = 1 and SD (N-1) = sqrt(2/1) ≈ 1.414. SDn is tested before SDn1.
            /// </summary>
            public void UpdateResult(OperationItemEnum opeItem, Omniace.ViewModels.MainPageViewModel.XAxisNotationEnum xAxisNotation, SamplingTime samplingTime)
            {
                // Maximum and minimum are converted before PP is taken, so PP is in analog units.
                MaximumValue = ChannelItem.Ch.ADCountToAnalog((decimal)MaximumValue);
                MinimumValue = ChannelItem.Ch.ADCountToAnalog((decimal)MinimumValue);
                PpValue = MaximumValue - MinimumValue;
                AverageValue = ChannelItem.Ch.ADCountToAnalog(tmpAverageValue);
                // The decimal values reach EDecimal through their string form.
                EDecimal tmpVal1 = EDecimal.FromString(sumOfSquares.ToString());
                EDecimal tmpVal2 = EDecimal.FromString(sum.ToString());
                EDecimal scale = EDecimal.FromString(ChannelItem.Ch.ConversionScale.ToString());
                EDecimal offset = EDecimal.FromString(ChannelItem.Ch.ConversionOffset.ToString());
                EContext context = EContext.ForPrecisionAndRounding(50, ERounding.Down);
                // Expands the sum of squares of scaled values from raw AD counts: sum((s*x+o)^2) =
                // s^2*sum(x^2) + 2*s*o*sum(x) + n*o^2.
                tmpVal1 = tmpVal1.Multiply(scale.Pow(2, context), context).Add(tmpVal2.Multiply(EDecimal.FromInt32(2), context).Multiply(scale, context).Multiply(offset, context), context).Add(offset.Pow(2, context).Multiply(Count), context);
                // Sum of the scaled values: s*sum(x) + n*o.
                tmpVal2 = tmpVal2.Multiply(scale, context).Add(offset.Multiply(Count), context);
                RmsValue = tmpVal1.Divide(EDecimal.FromInt64(Count), context).Sqrt(context).ToDouble();
                if ((opeItem & OperationItemEnum.SDn) != 0)
                {
                    SdValue = tmpVal1.Subtract(tmpVal2.Pow(2, context).Divide(EDecimal.FromInt64(Count), context)).Divide(EDecimal.FromInt64(Count), context).Sqrt(context).ToDouble();
                }
                else if ((opeItem & OperationItemEnum.SDn1) != 0)
                {
                    // With a single sample the N-1 divisor would be zero, so SD is reported as 0.
                    if (Count == 1)
                    {
                        SdValue = 0;
                    }
                    else
                    {
                        SdValue = tmpVal1.Subtract(tmpVal2.Pow(2, context).Divide(EDecimal.FromInt64(Count), context)).Divide(EDecimal.FromInt64(Count - 1), context).Sqrt(context).ToDouble();
                    }
                }

                UpdateRiseFallValueString(xAxisNotation, samplingTime);
            }

            /// <summary>
            /// Count == 0 seeds both extremes from the first sample; later only a strictly larger
            /// or smaller value moves them, so ties keep the earliest position.
            /// </summary>
            private void UpdateMinMax(double value, long pos)
            {
                if (MaximumValue < value || Count == 0)
                {
                    MaximumValue = value;
                    MaximumPos = pos;
                }
                if (MinimumValue > value || Count == 0)
                {
                    MinimumValue = value;
                    MinimumPos = pos;
                }
            }

            /// <summary>
            /// Time, Date and Div show the sample count converted through the sampling time as a
            /// time line over a division line; Point shows the plain count. Any other notation
            /// leaves the previous string.
            /// </summary>
            private void UpdateRiseFallValueString(Omniace.ViewModels.MainPageViewModel.XAxisNotationEnum xAxisNotation, SamplingTime samplingTime)
            {
                string strTime = string.Empty;
                string strDiv = string.Empty;
                switch(xAxisNotation)
                {
                    case Omniace.ViewModels.MainPageViewModel.XAxisNotationEnum.Time:
                    case Omniace.ViewModels.MainPageViewModel.XAxisNotationEnum.Date:
                    case Omniace.ViewModels.MainPageViewModel.XAxisNotationEnum.Div:
                        Omniace.ViewModels.MainPageViewModel.GetXAxisScaleStringAllItem(samplingTime, RiseFallValue, ref strTime, ref strDiv);
                        RiseFallValueString = strTime + Environment.NewLine + strDiv;
                        break;
                    case Omniace.ViewModels.MainPageViewModel.XAxisNotationEnum.Point:
                        RiseFallValueString = RiseFallValue.ToString("G");
                        break;
                }
            }
        }

        /// <summary>
        /// Registers this instance's profile save and load handlers on the view model and listens
        /// for record-folder changes; the event subscription keeps the view model holding a
        /// reference to this object.
        /// </summary>
        public StatisticalCalculation(Omniace.ViewModels.MainPageViewModel viewModel)
        {
            MainViewModel = viewModel;
            MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
            MainViewModel.SaveStatisticalCalculation = SaveFile;
            MainViewModel.LoadStatisticalCalculation = LoadFile;
        }

        private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Each change of the record folder rebuilds the channel lists from the slots of
                // RA3100ForSaisei.
                case nameof(MainViewModel.RecDataSelectedFolderName):
                    UpdateTargetChs();
                    break;
            }
        }
        /// <summary>
        /// Writes the Statistical profile section; the keys must match the ones LoadFile reads.
        /// </summary>
        private void SaveFile(StringBuilder sb)
        {
            sb.Append("[Statistical]" + "\n")
                .Append("Range=" + Range.ToString() + "\n")
                .Append("TriggerPointCriteriaValue=" + TriggerPointCriteriaValue.ToString() + "\n")
                .Append("AutoFolderName=" + MainViewModel.CsvOutput.AutoNamingForStatistical.ToString() + "\n");   // プロファイル書込み
        }

        /// <summary>
        /// Missing keys fall back to BetweenCursors, 100 and true; Enum.Parse throws on a stored
        /// name that is not a RangeEnum member.
        /// </summary>
        private void LoadFile(Profile file)
        {
            Range = (RangeEnum)Enum.Parse(typeof(RangeEnum), file.GetProfileStringValue("Statistical", "Range", nameof(RangeEnum.BetweenCursors)));
            TriggerPointCriteriaValue = file.GetProfileIntValue("Statistical", "TriggerPointCriteriaValue", 100);

            MainViewModel.CsvOutput.AutoNamingForStatistical = file.GetProfileBoolValue("Statistical", "AutoFolderName", true);
        }

        /// <summary>
        /// Rebuilds both lists from inserted and newly inserted slots, keeping only active
        /// channels, and resets the selection to ALL, so a custom choice does not survive a folder
        /// change.
        /// </summary>
        private void UpdateTargetChs()
        {
            AllChannels.Clear();
            CustomChannels.Clear();
            ChannelSelectItem = ChannelEnum.ALL;
            foreach (Slot slot in MainViewModel.MainControl.RA3100ForSaisei.Slot)
            {
                if (slot.Status is Slot.SlotStatus.Inserted or Slot.SlotStatus.NewInserted)
                {
                    //動的モジュールは追加しない (the remote RA30-112 records no data; RA30-105 channels are on/off signals)
                    if (slot.Module.Type != (int)Constant.ModuleType.RA30_112)
                    {
                        foreach (Channel ch in slot.Module.Channels)
                        {
                            if (ch.Type != (int)Constant.ModuleType.RA30_105 && ch.Active)
                            {
                                AllChannels.Add(ch);
                                CustomChannels.Add(ch);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Appends rather than replaces, so the caller clears DataList first, as Execute does; slot
        /// numbers in the label are 1-based.
        /// </summary>
        private void UpdateDataList()
        {
            List<Channel> chs = (ChannelSelectItem == ChannelEnum.ALL) ? AllChannels : CustomChannels;
            foreach (Channel ch in chs)
            {
                string slotNo = (ch.SlotNo + 1).ToString();
                string chNo = ch.ChNoForView;
                Omniace.ViewModels.ChannelItem item = new Omniace.ViewModels.ChannelItem();
                item.ChText = Channel.MakeChNumberText(slotNo, chNo);
                item.SlotNo = ch.SlotNo;
                item.Ch = ch;
                DataList.Add(item);
            }
        }

        /// <summary>
        /// Sets the chosen area bit and clears the other two while keeping every other operation
        /// bit, then assigns once so a single change notification is raised.
        /// </summary>
        public void UpdateArea(AreaTypeEnum areaType)
        {
            OperationItemEnum item = OperationItems;
            switch(areaType)
            {
                case AreaTypeEnum.All:
                    item |= OperationItemEnum.AreaAll;
                    item &= ~OperationItemEnum.AreaPlus;
                    item &= ~OperationItemEnum.AreaMinus;
                    break;
                case AreaTypeEnum.Plus:
                    item &= ~OperationItemEnum.AreaAll;
                    item |= OperationItemEnum.AreaPlus;
                    item &= ~OperationItemEnum.AreaMinus;
                    break;
                case AreaTypeEnum.Minus:
                    item &= ~OperationItemEnum.AreaAll;
                    item &= ~OperationItemEnum.AreaPlus;
                    item |= OperationItemEnum.AreaMinus;
                    break;

            }
            OperationItems = item;
        }

        /// <summary>
        /// Same pattern for standard deviation: exactly one of SDn and SDn1 is left set.
        /// </summary>
        public void UpdateSD(SDTypeEnum sdType)
        {
            OperationItemEnum item = OperationItems;
            switch (sdType)
            {
                case SDTypeEnum.N:
                    item |= OperationItemEnum.SDn;
                    item &= ~OperationItemEnum.SDn1;
                    break;
                case SDTypeEnum.N1:
                    item &= ~OperationItemEnum.SDn;
                    item |= OperationItemEnum.SDn1;
                    break;

            }
            OperationItems = item;
        }
        /// <summary>
        /// Runs one complete calculation. DuringStatisicalCalculation stays raised for the whole
        /// run and is cleared in finally, even after an error. A stopped run returns keeping Stop
        /// or StopByRecord; otherwise Status becomes Done. Exceptions are written to the UI error
        /// file and set Status to Done_Err.
        /// </summary>
        public async Task Execute()
        {
            try
            {
                StopFlag = false;
                ProgressValueMax = 0;
                ProgressValue = 0;
                MainViewModel.DuringStatisicalCalculation = true;
                Status = StatisticalCalculationStatusEnum.Doing;

                // Starts from an empty DataList, so rows left by a stopped run are not listed
                // again, then adds results for the selected channels.
                DataList.Clear();
                UpdateDataList();

                await ReadAndCalc();

                await Task.Delay(100);

                switch (Status)
                {
                    case StatisticalCalculationStatusEnum.StopByRecord:
                    case StatisticalCalculationStatusEnum.Stop:
                        return;
                    default:
                        Status = StatisticalCalculationStatusEnum.Done;
                        break;
                }

            }
            catch (Exception ex)
            {
                await UIErrorFile.OutputText($"{ex.Message}{Environment.NewLine}{ex.StackTrace}");
                Status = StatisticalCalculationStatusEnum.Done_Err;
            }
            finally
            {
                MainViewModel.DuringStatisicalCalculation = false;
            }
        }

        /// <summary>
        /// Checked between chunks and after each pass. In standalone mode, leaving the stopped and
        /// monitoring state, or clearing the record folder, aborts with StopByRecord; this is
        /// tested before StopFlag, so it takes precedence over a user stop.
        /// </summary>
        private bool CheckAbort()
        {
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                if (MainViewModel.MeasureState != Omniace.ViewModels.MainPageViewModel.MeasureStateEnum.Stop
                     || MainViewModel.MainControl.RA3100.RA3100Status.RecordStatus != RA3100Status.Status.Monitoring
                     || MainViewModel.RecDataSelectedFolderName == string.Empty)
                {
                    Status = StatisticalCalculationStatusEnum.StopByRecord;
                    return true;
                }
            }

            if(StopFlag)
            {
                Status = StatisticalCalculationStatusEnum.Stop;
                return true;
            }

            return false;
        }

        /// <summary>
        /// The first pass accumulates every requested statistic over the chosen range, the optional
        /// second pass measures rise/fall, and results are converted only if neither pass was
        /// aborted.
        /// </summary>
        private async Task ReadAndCalc()
        {
            #region 演算
            #region 演算範囲セット
            long startPoint = 0, endPoint = 0;
            GetReadPoint(ref startPoint, ref endPoint);
            // The end point is inclusive, hence the +1: samples 100 to 199 give 100.
            TotalSampleCountToRead = endPoint - startPoint + 1;
            // With rise/fall the bar covers two passes, the first filling half of it.
            ProgressValueMax = (OperationItems & StatisticalCalculation.OperationItemEnum.RiseFall) != 0 ? TotalSampleCountToRead * 2 : TotalSampleCountToRead;
            #endregion
            await ReadMultiChData(startPoint, TotalSampleCountToRead, MainViewModel.MainControl.RA3100ForSaisei, MainViewModel.SelectedRecordType, MainViewModel.MemoryBlockViewNo);
            if (CheckAbort())
            {
                return;
            }
            #region 立上り立下り下り測定
            if ((OperationItems & OperationItemEnum.RiseFall) != 0)
            {
                // currentWhole ends as the smallest window start and startPoint as the largest
                // window end, so one read covers every channel's window; each Result filters its
                // own window by position.
                long currentWhole = endPoint;
                startPoint = 0;
                foreach (Result item in DataList.ChannelList)
                {
                    item.RiseFallPreProc();
                    //まとめて読む為に最大範囲を探す
                    currentWhole = Math.Min(currentWhole, item.MinMaxRangeStartPos);
                    startPoint = Math.Max(startPoint, item.MinMaxRangeEndPos);
                }
                double tmpCount = TotalSampleCountToRead;
                TotalSampleCountToRead = startPoint - currentWhole + 1;
                // For 1000 first-pass samples and a 250-sample window the ratio is 4, so after 100
                // window samples progress is 1000 + 400 = 1400 of 2000.
                ProgressValueRatio = tmpCount / TotalSampleCountToRead;
                RiseFallFlag = true;
                await ReadMultiChData(currentWhole, TotalSampleCountToRead, MainViewModel.MainControl.RA3100ForSaisei, MainViewModel.SelectedRecordType, MainViewModel.MemoryBlockViewNo);
                RiseFallFlag = false;
            }
            if (CheckAbort())
            {
                return;
            }
            #endregion
            #endregion

            #region 結果表示
            DataList.UpdateViewData(OperationItems, MainViewModel.YTXAxisNotationSaisei);
            #endregion
        }
        private void GetReadPoint(ref long startPoint, ref long endPoint)
        {
            switch (Range)
            {
                case RangeEnum.Whole:
                    startPoint = 0;
                    endPoint = Utility.GetSampleCount(MainViewModel);
                    break;
                case RangeEnum.BetweenCursors:
                    long tmpA = Utility.GetCursorSamplePos(Search.CursorEnum.A, MainViewModel);
                    long tmpB = Utility.GetCursorSamplePos(Search.CursorEnum.B, MainViewModel);
                    // The cursors may be in either order; the range is always made ascending.
                    if (tmpA < tmpB)
                    {
                        startPoint = tmpA;
                        endPoint = tmpB;
                    }
                    else
                    {
                        startPoint = tmpB;
                        endPoint = tmpA;
                    }
                    break;
                case RangeEnum.TriggerPointCriteria:
                    long sampleCount = Utility.GetSampleCount(MainViewModel);
                    // MemoryBlockViewNo is 1-based, hence the -1 index.
                    long pretrigSize = MainViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.MemoryRecordBlocks[MainViewModel.MemoryBlockViewNo - 1].PreTriggerBlockSize;
                    // TriggerPointCriteriaValue is the percentage of data taken on each side of
                    // the trigger. With pre-trigger 1000, 5000 samples and 50, start is 1000 - 500
                    // = 500 and end is 1000 + 4000*0.5 - 1 = 2999; at 100 the range is 0 to
                    // sampleCount - 1.
                    startPoint = (long)Math.Truncate((double)(pretrigSize - pretrigSize * (TriggerPointCriteriaValue / 100.0)));
                    endPoint = (long)Math.Truncate((double)(pretrigSize + (sampleCount - pretrigSize) * (TriggerPointCriteriaValue / 100.0)) - 1);
                    break;
            }

        }

        #region 読み込み＋演算＋進捗スレッド用
        /// <summary>
        /// Reads readCount samples from startPoint in chunks of at most 200000 and passes each
        /// channel's value to the current pass. The reader is created on first use and reused by
        /// both passes. Nothing is read if the record-data lookup fails or no channels are listed.
        /// </summary>
        private async Task ReadMultiChData(long startPoint , long readCount , RA3100Structure rA3100 , Omniace.ViewModels.MainPageViewModel.RecordType recordType, int memoryBlockNo)
        {
            string directryPath;
            string fileName;
            int fileTotalNum;
            int dataSize;
            Omniace.ViewModels.MainPageViewModel.RecDataPointRead.DataTypeEnum dataType;
            long endPoint;
            int memBlockNo;

            bool ret = true;
            if (recData == null)
            {
                recData = new LargeDataReadFromRecordData(MainViewModel);
            }

            directryPath = rA3100.RecordDataFolderName;
            fileName = string.Empty;
            fileTotalNum = 0;
            dataSize = 0;
            dataType = Omniace.ViewModels.MainPageViewModel.RecDataPointRead.DataTypeEnum.Normar;
            endPoint = 0L;
            memBlockNo = -1;

            var dataList = DataList;

            (ret, directryPath, fileName, fileTotalNum, dataSize, dataType, endPoint, memBlockNo, dataList.SamplingTime) = Utility.GetRecordDataInfo(recordType, rA3100, false, memoryBlockNo);

            if (ret)
            {
                if (DataList != null && DataList.Count > 0)
                {
                    long tmpReadCount = readCount;
                    // The request is clipped so it does not run past the recorded end point.
                    if (endPoint - startPoint < readCount)
                    {
                        tmpReadCount = endPoint - startPoint;
                    }
                    long readSampleCount = 0;
                    short value = 0;
                    long loopCount = 0L;
                    long maxReadCount = 200000;
                    while (readSampleCount < tmpReadCount)
                    {
                        if (CheckAbort())
                        {
                            break;
                        }

                        long cnt = tmpReadCount - readSampleCount;
                        if (cnt > maxReadCount)
                        {
                            cnt = maxReadCount;
                        }

                        #region 読込みデータ解析
                        // Reading and parsing run on the thread pool; readSampleCount is advanced
                        // inside the callback, so the progress code below sees it after the await.
                        await Task.Run(async () =>
                        {
                            await recData.ExecuteSyncMethodAfterReadingFile((ulong)(startPoint + readSampleCount), (ulong)cnt, directryPath, fileName, fileTotalNum, dataSize, memBlockNo, () =>
                            {
                                // ReadData holds RetReadLength sample records of dataSize bytes
                                // each, with a channel's 16-bit value at its PacketPosNormal
                                // offset; record 2 with dataSize 32 and offset 6 starts at byte
                                // 70.
                                if (LargeDataReadFromRecordData.RetReadLength > 0)
                                {
                                    for (int i = 0; i < LargeDataReadFromRecordData.RetReadLength; i++)
                                    {
                                        // Stops parsing the rest of this chunk; the next loop
                                        // iteration's CheckAbort then sets the status and ends the
                                        // read.
                                        if (App.UIFMode.Mode == UIFMode.mode.Standalone
                                         && (MainViewModel.MeasureState != Omniace.ViewModels.MainPageViewModel.MeasureStateEnum.Stop
                                            || MainViewModel.MainControl.RA3100.RA3100Status.RecordStatus != RA3100Status.Status.Monitoring
                                            || MainViewModel.RecDataSelectedFolderName == string.Empty))
                                        {
                                            break;//記憶中 or データ再生中じゃない場合 or 表示フォルダが未選択の場合
                                        }

                                        for (int j = 0; j < DataList.Count; j++)
                                        {
                                            var data = DataList[j];
                                            var ch = data.ChannelItem.Ch;
                                            //サンプリングデータ読込み
                                            switch (dataType)
                                            {
                                                // Only the Normar data type is parsed; for any other
                                                // type samples are counted as read but no values
                                                // reach the results.
                                                case Omniace.ViewModels.MainPageViewModel.RecDataPointRead.DataTypeEnum.Normar:
                                                    value = System.BitConverter.ToInt16(LargeDataReadFromRecordData.ReadData, dataSize * i + ch.PacketPosNormal);
                                                    if (RiseFallFlag == false)
                                                    {
                                                        // The absolute position is the chunk index times the
                                                        // chunk size plus the index within the chunk.
                                                        DataList[j].AddValue(value, startPoint + loopCount * maxReadCount + i, OperationItems);
                                                    }
                                                    else
                                                    {
                                                        DataList[j].RiseFallSearch(value, startPoint + loopCount * maxReadCount + i);
                                                    }
                                                    break;
                                            }
                                        }
                                    }
                                }
                                readSampleCount += LargeDataReadFromRecordData.RetReadLength;
                            });
                        });
                        #endregion

                        // In the rise/fall pass progress starts at half the maximum and is set to
                        // the maximum on completion; the first pass just reports samples read.
                        if (RiseFallFlag)
                        {
                            if (readSampleCount >= tmpReadCount)
                            {
                                ProgressValue = ProgressValueMax;
                            }
                            else
                            {
                                ProgressValue = (ProgressValueMax / 2) + (readSampleCount * ProgressValueRatio);
                            }
                        }
                        else
                        {
                            ProgressValue = readSampleCount;
                        }
                        loopCount++;
                    }
                }
            }
        }
        #endregion
    }
}
