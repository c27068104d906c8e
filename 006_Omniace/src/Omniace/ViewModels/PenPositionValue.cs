/*
 * Holds per-slot, per-channel pen-position data as a grid of ChannelValue cells, each bound to its
 * own slot and channel index. A caller feeds a cell through UpdateValue with a max and min AD
 * count and the current structure. Every count change reruns StatusCheck, which derives OverRange,
 * LogicChannel and NotSupport. The getters read those flags and, when the channel qualifies,
 * convert the stored counts into measured and converted values and units. They fall back to 0 or
 * an empty string when it does not, or when a conversion throws.
 */
using System;
using Omniace.Models;
using Omniace.Modules;
namespace Omniace.ViewModels
{
    public class PenPositionValue
    {
        /// <summary>
        /// Indexed as [slot, channel]. The constructor fills every cell, so no entry is null
        /// afterwards.
        /// </summary>
        public ChannelValue[,] ChannelValues;

        /// <summary>
        /// Builds slotNum × maxChNum cells, each given its own indices and the view model it reads
        /// display state from. For example, 4 slots and 8 channels give 32 cells, and cell [2,5]
        /// reads slot 2, channel 5.
        /// </summary>
        public PenPositionValue(int slotNum, int maxChNum, MainPageViewModel mainPageView)
        {
            ChannelValues = new ChannelValue[slotNum, maxChNum];
            for (int i = 0; i < slotNum; i++)
            {
                for (int j = 0; j < maxChNum; j++)
                {
                    ChannelValues[i, j] = new ChannelValue(i, j, mainPageView);
                }
            }
        }

        /************************************************/
        /*        ペン位置：チャンネル毎の情報          */
        /************************************************/
        public class ChannelValue
        {
            /// <summary>
            /// Only stores the indices and view model. The cell stays unsupported, with zero
            /// values, until UpdateValue supplies a structure.
            /// </summary>
            public ChannelValue(int slotNo, int chNo, MainPageViewModel mainPageView)
            {
                this.slotNo = slotNo;
                this.chNo = chNo;
                this.mainVM = mainPageView;
            }

            private int _CountValueMax;
            /// <summary>
            /// Setting either count reruns StatusCheck, so OverRange follows the latest counts.
            /// </summary>
            public int CountValueMax { 
                get => _CountValueMax; 
                private set 
                { 
                    _CountValueMax = value; 
                    StatusCheck(); 
                }
            }

            private int _CountValueMin;
            public int CountValueMin
            {
                get => _CountValueMin;
                private set
                {
                    _CountValueMin = value;
                    StatusCheck();
                }
            }


            /// <summary>
            /// Stays null until the first UpdateValue. While it is null, every getter below returns
            /// 0 or an empty string.
            /// </summary>
            private RA3100Structure rA3100;
            private int slotNo;
            private int chNo;
            private MainPageViewModel mainVM;
            /// <summary>
            /// Each getter applies the same gate in order: no structure, or replay mode with the
            /// replay structure not loaded or without a folder name; then an empty slot; then a
            /// logic or unsupported channel, or chNo past the channel array; then a null channel.
            /// Any of these yields 0, and so does an exception thrown inside the try block. Only
            /// after that is the max count converted through ADCountToMeasueredValue.
            /// </summary>
            public double MeasuredValueMax
            {
                get => 
                    (rA3100 == null || (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay
                                           && (!mainVM.MainControl.RA3100ForSaisei.Loaded || mainVM.MainControl.RA3100ForSaisei.RecordDataFolderName == string.Empty)))
                    ? 0 :
                    rA3100.Slot[slotNo] != null ?
                                    LogicChannel || NotSupport || (rA3100.Slot[slotNo].Module.Channels.Length <= chNo) ? 0 :
                    (rA3100.Slot[slotNo].Module.Channels[chNo] != null) ?
                    
                            ((Func<Channel, double>)(ch => { try { return ch.ADCountToMeasueredValue(CountValueMax); } catch (Exception) { return 0; } }))(rA3100.Slot[slotNo].Module.Channels[chNo]) : 0 : 0;
            }

            public double MeasuredValueMin
            {
                // Unlike MeasuredValueMax this maps the count itself with a straight line through
                // the original input range. For example, with range max 10, BaseMax 1000, range
                // min -10 and BaseMin 0, gain is 0.02, offset is -10, and count 500 gives 0.
                get =>
                    (rA3100 == null || (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay
                                           && (!mainVM.MainControl.RA3100ForSaisei.Loaded || mainVM.MainControl.RA3100ForSaisei.RecordDataFolderName == string.Empty)))
                    ? 0 :
                    rA3100.Slot[slotNo] != null ?
                                    LogicChannel || NotSupport || (rA3100.Slot[slotNo].Module.Channels.Length <= chNo) ? 0 :
                    (rA3100.Slot[slotNo].Module.Channels[chNo] != null) ?
                    ((Func<Channel, double>)(ch => { try { var gain = (ch.GetOriginalInputRangeValueMax() - ch.GetOriginalInputRangeValueMin()) / (ch.ConversionSetting.BaseMax - ch.ConversionSetting.BaseMin); var offset = ch.GetOriginalInputRangeValueMin() - gain * ch.ConversionSetting.BaseMin; return gain * CountValueMin + offset; } catch (Exception) { return 0; } }))(rA3100.Slot[slotNo].Module.Channels[chNo])
                                                : 0 : 0;
            }

            /// <summary>
            /// The measured unit comes from the conversion setting's BaseUnitText, while
            /// ConvertValueUnit below uses the channel's own UnitText.
            /// </summary>
            public string MeasuredValueUnit
            {
                get =>
                    (rA3100 == null || (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay
                                           && (!mainVM.MainControl.RA3100ForSaisei.Loaded || mainVM.MainControl.RA3100ForSaisei.RecordDataFolderName == string.Empty)))
                    ? string.Empty : rA3100.Slot[slotNo] != null ?
                                    LogicChannel || NotSupport || (rA3100.Slot[slotNo].Module.Channels.Length <= chNo) ? string.Empty :
                    (rA3100.Slot[slotNo].Module.Channels[chNo] != null) ?
                    ((Func<Channel, string>)(ch => { try { return ch.ConversionSetting.BaseUnitText; } catch (Exception) { return string.Empty; } }))(rA3100.Slot[slotNo].Module.Channels[chNo])
                                                : string.Empty : string.Empty;
            }

            /// <summary>
            /// ConvertValueMax and ConvertValueMin pass the raw counts through ADCountToAnalog,
            /// behind the same gate as the measured values.
            /// </summary>
            public double ConvertValueMax
            {
                get =>
                    (rA3100 == null || (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay
                                           && (!mainVM.MainControl.RA3100ForSaisei.Loaded || mainVM.MainControl.RA3100ForSaisei.RecordDataFolderName == string.Empty)))
                    ? 0 : rA3100.Slot[slotNo] != null ?
                                    LogicChannel || NotSupport || (rA3100.Slot[slotNo].Module.Channels.Length <= chNo) ? 0 :
                    (rA3100.Slot[slotNo].Module.Channels[chNo] != null) ?
                    ((Func<Channel, double>)(ch => { try { return ch.ADCountToAnalog(CountValueMax); } catch (Exception) { return 0; } }))(rA3100.Slot[slotNo].Module.Channels[chNo])
                                                : 0 : 0;
            }

            public double ConvertValueMin
            {
                get =>
                    (rA3100 == null || (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay
                                           && (!mainVM.MainControl.RA3100ForSaisei.Loaded || mainVM.MainControl.RA3100ForSaisei.RecordDataFolderName == string.Empty)))
                    ? 0 : rA3100.Slot[slotNo] != null ?
                                    LogicChannel || NotSupport || (rA3100.Slot[slotNo].Module.Channels.Length <= chNo) ? 0 :
                    (rA3100.Slot[slotNo].Module.Channels[chNo] != null) ?
                    ((Func<Channel, double>)(ch => { try { return ch.ADCountToAnalog(CountValueMin); } catch (Exception) { return 0; } }))(rA3100.Slot[slotNo].Module.Channels[chNo])
                                                : 0 : 0;
            }

            public string ConvertValueUnit
            {
                get =>
                    (rA3100 == null || (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay
                                           && (!mainVM.MainControl.RA3100ForSaisei.Loaded || mainVM.MainControl.RA3100ForSaisei.RecordDataFolderName == string.Empty)))
                    ? string.Empty : rA3100.Slot[slotNo] != null ?
                                    LogicChannel || NotSupport || (rA3100.Slot[slotNo].Module.Channels.Length <= chNo) ? string.Empty :
                    (rA3100.Slot[slotNo].Module.Channels[chNo] != null) ?
                    ((Func<Channel, string>)(ch => { try { return ch.UnitText; } catch (Exception) { return string.Empty; } }))(rA3100.Slot[slotNo].Module.Channels[chNo])
                                                : string.Empty : string.Empty;
            }

            /// <summary>
            /// Set only by StatusCheck. WithIn also covers logic channels and every unsupported
            /// case.
            /// </summary>
            public OverRangeEnum OverRange { get; private set; }

            /// <summary>
            /// LogicChannel and NotSupport are written by StatusCheck, and the getters read them
            /// rather than re-deriving the channel state.
            /// </summary>
            public bool LogicChannel { get; private set; } = false;

            /// <summary>
            /// Starts true, so a cell counts as unsupported until StatusCheck finds an active
            /// channel. Unlike the other flags, it has a public setter.
            /// </summary>
            public bool NotSupport { get; set; } = true;

            /// <summary>
            /// StatusCheck runs three times here: first with the new structure and the old counts,
            /// then once after each count assignment. The last run, after CountValueMin, is the
            /// only one that sees both new counts, so its result is the state left behind.
            /// </summary>
            public void UpdateValue(int newMaxCntValue, int newMinCntValue, RA3100Structure rA3100)
            {
                this.rA3100 = rA3100;
                StatusCheck();
                CountValueMax = newMaxCntValue;
                CountValueMin = newMinCntValue;
            }

            /// <summary>
            /// Sets OverRange, LogicChannel and NotSupport together and returns at the first case
            /// that fits. Every path assigns all three.
            /// </summary>
            private void StatusCheck()
            {
                // This is the same gate the getters use: with no structure yet, or in replay
                // without a loaded, named replay data set, the channel is marked unsupported.
                if (rA3100 == null || (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay
                                           && (!mainVM.MainControl.RA3100ForSaisei.Loaded || mainVM.MainControl.RA3100ForSaisei.RecordDataFolderName == string.Empty)))
                {
                    OverRange = OverRangeEnum.WithIn;
                    LogicChannel = false;
                    NotSupport = true;
                    return;
                }

                if (rA3100.Slot[slotNo] != null)
                {
                    // Only an Inserted or NewInserted slot is examined. Any other status falls
                    // through to the unsupported defaults at the end.
                    if (rA3100.Slot[slotNo].Status == Slot.SlotStatus.Inserted || rA3100.Slot[slotNo].Status == Slot.SlotStatus.NewInserted)
                    {
                        // An active channel on a module of Type 5 is treated as logic. It gets no
                        // over-range and is not unsupported, yet the getters still return 0 for
                        // it.
                        if (rA3100.Slot[slotNo].Module.Type == 5 && rA3100.Slot[slotNo].Module.Channels[chNo].Active) // ロジック
                        {
                            OverRange = OverRangeEnum.WithIn;
                            LogicChannel = true;
                            NotSupport = false;
                            return;
                        }
                        else if (rA3100.Slot[slotNo].Module.Channels[chNo] != null)
                        {
                            var channel = rA3100.Slot[slotNo].Module.Channels[chNo];
                            // A channel is supported only if it is active and its index is below
                            // the module's ChannelNum, even when the array holds more entries.
                            if (channel.Active && chNo < rA3100.Slot[slotNo].Module.ChannelNum)
                            {
                                // The limits are strict and the max is tested first. With a max
                                // over-range count of 1000 and a min of -1000, counts 1001 and
                                // -1001 give MaxOver, while 1000 and -1000 give WithIn.
                                if (CountValueMax > channel.GetMaxOverrangeADCount())
                                {
                                    OverRange = OverRangeEnum.MaxOver;
                                }
                                else if(CountValueMin < channel.GetMinOverrangeADCount())
                                {
                                    OverRange = OverRangeEnum.MinOver;
                                }
                                else
                                {
                                    OverRange = OverRangeEnum.WithIn;
                                }

                                LogicChannel = false;
                                NotSupport = false;
                                return;
                            }
                        }
                    }
                }

                //見つからなかった場合（スロットが無い場合）
                OverRange = OverRangeEnum.WithIn;
                LogicChannel = false;
                NotSupport = true;
            }

            /// <summary>
            /// WithIn is 0, the enum default, so a new cell reads as within range before any check.
            /// </summary>
            public enum OverRangeEnum
            { 
                WithIn = 0,
                MaxOver = 1,
                MinOver = 2
            }
        }
    }
    
}
