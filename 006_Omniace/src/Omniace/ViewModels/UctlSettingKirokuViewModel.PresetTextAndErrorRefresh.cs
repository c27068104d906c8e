/*
 * Turns the recording settings held by this view model into display text and derived state. It
 * picks a localized label for the current preset flags; for a custom preset, it asks the main view
 * model to classify the six custom-function switches and joins the matching labels. It sets an
 * extended-mode flag from the printer and SSD sampling frequencies. It converts memory sample
 * count times sampling period into a day-to-microsecond duration string. It also copies thumbnail
 * scale choices according to the replay state and tests whether a time value is whole at a coarser
 * unit, while the error-refresh methods only forward to UpdateViewError* methods.
 */
using System.Text;
using Windows.UI.Xaml;
using Windows.Storage.Pickers;

using Omniace.Models;
using Prism.Windows.Validation;

namespace Omniace.ViewModels
{
    public partial class UctlSettingKirokuViewModel : ValidatableBindableBase
    {
        #region <Public function>
        /// <summary>
        /// Sets SettingKirokuPresetText from SettingKirokuPreset by testing flags in a fixed order,
        /// from three-part combinations down to single flags, and stops at the first match. When no
        /// branch matches, the text keeps its previous value.
        /// </summary>
        public void UpdateSettingKirokuPresetText()
        {
            // Each test passes when every bit of the flag is also set in SettingKirokuPreset, so a
            // flag whose bits are contained in another flag must stay below that flag in this
            // chain or it would win first.
            if ((SettingKirokuPreset & MainPageViewModel.PresetType.StartTimeStartTriggerIntervalTime) == MainPageViewModel.PresetType.StartTimeStartTriggerIntervalTime)
            {
                this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_TimeTriggerInterval_");
            }
            else if ((SettingKirokuPreset & MainPageViewModel.PresetType.StartTimeStartTrigger) == MainPageViewModel.PresetType.StartTimeStartTrigger)
            {
                this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_TimeTrigger_");
            }
            else if ((SettingKirokuPreset & MainPageViewModel.PresetType.StartTriggerIntervalTime) == MainPageViewModel.PresetType.StartTriggerIntervalTime)
            {
                this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_TriggerInterval_");
            }
            else if ((SettingKirokuPreset & MainPageViewModel.PresetType.StartTimeIntervalTime) == MainPageViewModel.PresetType.StartTimeIntervalTime)
            {
                this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_TimeInterval_");
            }
            else if ((SettingKirokuPreset & MainPageViewModel.PresetType.Normal) == MainPageViewModel.PresetType.Normal)
            {
                this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Nomal_");
            }
            else if ((SettingKirokuPreset & MainPageViewModel.PresetType.StartTime) == MainPageViewModel.PresetType.StartTime)
            {
                this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Time_");
            }
            else if ((SettingKirokuPreset & MainPageViewModel.PresetType.StartTrigger) == MainPageViewModel.PresetType.StartTrigger)
            {
                this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_");
            }
            else if ((SettingKirokuPreset & MainPageViewModel.PresetType.IntervalTime) == MainPageViewModel.PresetType.IntervalTime)
            {
                this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Interval_");
            }
            else if ((SettingKirokuPreset & MainPageViewModel.PresetType.WindowRecord) == MainPageViewModel.PresetType.WindowRecord)
            {
                this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Window_");
            }
            else if ((SettingKirokuPreset & MainPageViewModel.PresetType.Custom) == MainPageViewModel.PresetType.Custom)
            {
                // The pattern is seeded with NumberOfCustomPattern before being passed by
                // reference. If CheckCustomPresetPattern does not overwrite it, no case below
                // matches and the default branch shows only the custom label.
                var pattern = MainPageViewModel.CustomPatternEnum.NumberOfCustomPattern;

                // The six custom switches are passed in a fixed order: start trigger, stop
                // trigger, repeat record, interval, start time, window record.
                this.ViewModel.CheckCustomPresetPattern(ref pattern, this.SettingCustomFunctionStartTrig, this.SettingCustomFunctionStopTrig, this.SettingCustomFunctionRepeatRecord, this.SettingCustomFunctionInterval, this.SettingCustomFunctionStartTime, this.SettingCustomFunctionWindowRecord);

                // Each case builds the custom label, a CRLF line break, then the labels for the
                // active parts inside " [ ... ]", joined by " + ". For example,
                // Normal_StartTrig_StopTrig yields "<Custom>\r\n [ <Trigger> + <StopTrigger> ]".
                switch (pattern)
                {
                    case MainPageViewModel.CustomPatternEnum.Normal:
                        this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + "\r\n [ " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Nomal_") + " ]";
                        break;
                    // The plain Normal label is dropped once a start trigger is present, so only
                    // the trigger label appears inside the brackets.
                    case MainPageViewModel.CustomPatternEnum.Normal_StartTrig:
                        this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + "\r\n [ " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_") + " ]";
                        break;
                    case MainPageViewModel.CustomPatternEnum.Normal_StopTrig:
                        this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + "\r\n [ " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_StopTrigger_") + " ]";
                        break;
                    case MainPageViewModel.CustomPatternEnum.Normal_RepeatRecord:
                        this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + "\r\n [ " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_RepeatRecord_") + " ]";
                        break;
                    case MainPageViewModel.CustomPatternEnum.Normal_StartTrig_StopTrig:
                        this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + "\r\n [ " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_") + " + " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_StopTrigger_") + " ]";
                        break;
                    case MainPageViewModel.CustomPatternEnum.Normal_StartTrig_RepeatRecord:
                        this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + "\r\n [ " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_") + " + " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_RepeatRecord_") + " ]";
                        break;
                    case MainPageViewModel.CustomPatternEnum.Normal_StopTrig_RepeatRecord:
                        this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + "\r\n [ " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_StopTrigger_") + " + " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_RepeatRecord_") + " ]";
                        break;
                    case MainPageViewModel.CustomPatternEnum.Normal_StartTrig_StopTrig_RepeatRecord:
                        this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + "\r\n [ " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_") + " + " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_StopTrigger_") + " + " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_RepeatRecord_") + " ]";
                        break;
                    case MainPageViewModel.CustomPatternEnum.Interval:
                        this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + "\r\n [ " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Interval_") + " ]";
                        break;
                    // In the interval combination the trigger label comes before the interval
                    // label, whereas every StartTime_ case puts the time label first.
                    case MainPageViewModel.CustomPatternEnum.Interval_StartTrig:
                        this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + "\r\n [ " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_") + " + " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Interval_") + " ]";
                        break;
                    case MainPageViewModel.CustomPatternEnum.StartTime:
                        this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + "\r\n [ " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Time_") + " ]";
                        break;
                    case MainPageViewModel.CustomPatternEnum.StartTime_StartTrig:
                        this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + "\r\n [ " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Time_") + " + " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_") + " ]";
                        break;
                    case MainPageViewModel.CustomPatternEnum.StartTime_StopTrig:
                        this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + "\r\n [ " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Time_") + " + " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_StopTrigger_") + " ]";
                        break;
                    case MainPageViewModel.CustomPatternEnum.StartTime_StartTrig_StopTrig:
                        this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + "\r\n [ " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Time_") + " + " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_") + " + " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_StopTrigger_") + " ]";
                        break;
                    case MainPageViewModel.CustomPatternEnum.StartTime_Interval:
                        this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + "\r\n [ " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Time_") + " + " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Interval_") + " ]";
                        break;
                    case MainPageViewModel.CustomPatternEnum.StartTime_StartTrig_Interval:
                        this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + "\r\n [ " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Time_") + " + " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Trigger_") + " + " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Interval_") + " ]";
                        break;
                    case MainPageViewModel.CustomPatternEnum.WindowRecord:
                        this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_") + "\r\n [ " + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Window_") + " ]";
                        break;
                    // Reached for any pattern not listed above, including the
                    // NumberOfCustomPattern seed.
                    default:
                        this.SettingKirokuPresetText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("RecordMode_Custom_");
                        break;
                }
            }
            else
            {
                //Nothing to do
            }
        }
        #endregion

        #region <Private function>
        /// <summary>
        /// IsExtMode is true when either the printer or the SSD sampling frequency, cast to int, is
        /// 63 or more. The printer check runs first, and a null frequency skips its check. The
        /// memory sampling frequency is not consulted, and IsExtMode is written on every path.
        /// </summary>
        private void UpdateExtMode()
        {
            if (this.SettingKirokuPrinterSamplingFreq != null && (int)this.SettingKirokuPrinterSamplingFreq.Value >= 63)
            {
                IsExtMode = true;
            }
            else if (this.SettingKirokuSsdSamplingFreq != null && (int)this.SettingKirokuSsdSamplingFreq.Value >= 63)
            {
                IsExtMode = true;
            }
            else
            {
                IsExtMode = false;
            }
        }

        /// <summary>
        /// Builds MemoryRecordTerm, the duration text for a memory recording, from the selected
        /// sample count and the memory sampling period. An enum value not listed below leaves
        /// sampleSize at 0, which leads to the "0" seconds text.
        /// </summary>
        private void UpdateMemoryRecordTerm()
        {
            ulong sampleSize = 0;
            // Maps each sample-size enum value to its literal count, for example S20k to 20000 and
            // S2G to 2000000000.
            switch (SettingKirokuMemorySize)
            {
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S2k: sampleSize = 2000; break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S5k: sampleSize = 5000; break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S10k: sampleSize = 10000; break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S20k: sampleSize = 20000; break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S50k: sampleSize = 50000; break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S100k: sampleSize = 100000; break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S200k: sampleSize = 200000; break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S500k: sampleSize = 500000; break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S1M: sampleSize = 1000000; break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S2M: sampleSize = 2000000; break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S5M: sampleSize = 5000000; break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S10M: sampleSize = 10000000; break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S20M: sampleSize = 20000000; break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S50M: sampleSize = 50000000; break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S100M: sampleSize = 100000000; break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S200M: sampleSize = 200000000; break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S500M: sampleSize = 500000000; break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S1G: sampleSize = 1000000000; break;
                case RA3100RecordParameter.MemRecordSampleSizeEnum.S2G: sampleSize = 2000000000; break;
            }

            // Multiplies the GetNs period by the sample count and divides by 1000; the divisors
            // below count 1,000,000 units per second, so allSum is handled as microseconds and any
            // remainder of that division is dropped. For example, 1,000,000 × 2,000,000 / 1000 =
            // 2,000,000,000 units, which is 33 minutes and 20 seconds.
            var allSum = ((ulong)this.SettingKirokuMemorySamplingFreq.GetNs() * sampleSize)/1000;
            // The (ulong)1000 factor makes the product 64-bit; one day is 86,400,000,000 units,
            // which does not fit in an int.
            int days = (int)(allSum / (24 * 3600 * 1000 * (ulong)1000));
            // Each step below divides the remaining units by the next smaller unit size and
            // subtracts what was taken. For the 2,000,000,000 example, hours is 0, minutes is 33,
            // leaving 20,000,000, then seconds is 20 and milliseconds and microseconds are 0.
            var allTemp = (long)allSum - days * (24 * 3600 * 1000 * (long)1000);
            int hours = (int)((ulong)allTemp / (3600 * 1000 * (ulong)1000));
            var hoursTemp = allTemp - hours * (3600 * 1000 * (long)1000);
            int minutes = (int)((ulong)hoursTemp / (60 * 1000 * (ulong)1000));
            var minutesTemp = hoursTemp - minutes * (60 * 1000 * (long)1000);
            int seconds = (int)((ulong)minutesTemp / (1000 * (ulong)1000));
            var secondsTemp = minutesTemp - seconds * (1000 * (long)1000);
            int milliseconds = (int)((ulong)secondsTemp / 1000);
            // What is left after whole milliseconds is below 1000, so it is the microsecond count.
            int microseconds = (int)(secondsTemp - milliseconds * (long)1000);

            // A unit is appended when it is nonzero. A zero hours, minutes or seconds value is
            // also appended when a larger unit is nonzero and a smaller one is too, so gaps show
            // as 0; for example, 1 day and 5 seconds yields day, 0 hours, 0 minutes, 5 seconds.
            string term = string.Empty;
            if (days != 0)
            {
                // The resource string follows the number directly, so any spacing comes from the
                // localized text.
                term += string.Format("{0}" + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Day_"), days);
            }
            // For example, 2 days and 3 minutes shows "0" hours, while an exact 2 days shows days
            // alone.
            if (hours != 0 || (days != 0 && (minutes != 0 || seconds != 0 || milliseconds != 0 || microseconds != 0)))
            {
                term += string.Format("{0}" + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Hour_"), hours);
            }
            if (minutes != 0 || ((days != 0 || hours != 0) && (seconds != 0 || milliseconds != 0 || microseconds != 0)))
            {
                // The whole field list is passed and the placeholder index picks the value: {2} is
                // minutes, and {3}, {4} and {5} below are seconds, milliseconds and microseconds.
                term += string.Format("{2}" + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Minutes_"), days, hours, minutes, seconds, milliseconds, microseconds);
            }
            if (seconds != 0 || ((days != 0 || hours != 0 || minutes != 0) && (milliseconds != 0 || microseconds != 0)))
            {
                term += string.Format("{3}" + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Seconds_"), days, hours, minutes, seconds, milliseconds, microseconds);
            }
            // Both clauses require milliseconds != 0, so a zero millisecond field is never shown,
            // even between nonzero seconds and microseconds.
            if (milliseconds != 0 || ((days != 0 || hours != 0 || minutes != 0 || seconds != 0) && milliseconds != 0))
            {
                term += string.Format("{4}" + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("MilliSeconds_"), days, hours, minutes, seconds, milliseconds, microseconds);
            }
            if (microseconds != 0)
            {
                term += string.Format("{5}" + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("MicroSeconds_"), days, hours, minutes, seconds, milliseconds, microseconds);
            }
            // An all-zero duration, including the unmatched sample-size case, replaces whatever
            // was built with "0" and the seconds suffix.
            if (days == 0 && hours == 0 && minutes == 0 && seconds == 0 && milliseconds == 0 && microseconds == 0)
            {
                term = 0 + Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Seconds_");
            }

            this.MemoryRecordTerm = term;
        }
        #endregion

        #region <Thumbnail function>
        /// <summary>
        /// Selects the thumbnail scale list and index from the main view model. In the Replay
        /// display state it uses the ForSaisei pair, otherwise the normal pair; then it calls
        /// UpdateViewThumbnaiInfo after the pair is assigned.
        /// </summary>
        private void UpdateThumbnail()
        {
            if (this.ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                this.ThumbnailScaleItems = this.ViewModel.ThumbnailScaleItemsForSaisei;
                this.ThumbnailSelectScaleIndex = this.ViewModel.ThumbnailSelectScaleIndexForSaisei;
            }
            else
            {
                this.ThumbnailScaleItems = this.ViewModel.ThumbnailScaleItems;
                this.ThumbnailSelectScaleIndex = this.ViewModel.ThumbnailSelectScaleIndex;
            }
            UpdateViewThumbnaiInfo();
        }
        /// <summary>
        /// Returns whether time, counted in nowScale units, is a whole number of afterScale units.
        /// The first switch sets how many nowScale units make each larger unit. Units no larger
        /// than nowScale stay 1, so tests against them always pass. For example, with nowScale Min
        /// and afterScale Hours, hours is 60: a time of 120 gives true and a time of 90 gives
        /// false.
        /// </summary>
        private bool ValidateIsJustScale(long time, TimeScale nowScale, TimeScale afterScale)
        {
            long day = 1;
            long hours = 1;
            long min = 1;
            long sec = 1;
            long milli = 1;
            long micro = 1;
            // A nowScale of Day, or any value not listed, leaves every divisor at 1, so the result
            // is always true.
            switch (nowScale)
            {
                case TimeScale.Hours: day = 24; break;
                case TimeScale.Min: day = 1440; hours = 60; break;
                case TimeScale.Sec: day = 86400; hours = 3600; min = 60; break;
                // 86400 * 1000 is 86,400,000, which still fits in an int.
                case TimeScale.Millisec: day = 86400 * 1000; hours = 3600 * 1000; min = 60 * 1000; sec = 1000; break;
                // The L suffix makes the day (86,400,000,000) and hour (3,600,000,000) microsecond
                // counts 64-bit; the minute and second counts fit in an int.
                case TimeScale.Microsec: day = 86400L * 1000 * 1000; hours = 3600L * 1000 * 1000; min = 60 * 1000 * 1000; sec = 1000 * 1000; milli = 1000; break;
            }
            switch (afterScale)
            {
                // C# % keeps the sign of time, so a negative multiple such as -120 % 60 still
                // gives 0 and passes.
                case TimeScale.Day: return time % day == 0;
                case TimeScale.Hours: return time % hours == 0;
                case TimeScale.Min: return time % min == 0;
                case TimeScale.Sec: return time % sec == 0;
                case TimeScale.Millisec: return time % milli == 0;
                case TimeScale.Microsec: return time % micro == 0;
                // An afterScale value not listed is treated as whole.
                default: return true;
            }
        }
        #endregion

        #region <Error check>
        /// <summary>
        /// Each Refresh method below forwards to the matching UpdateViewError method. The combined
        /// ones call several in the order written.
        /// </summary>
        private void RefreshErrorRecordTerm()
        {
            UpdateViewErrorRecordTerm();
        }

        private void RefreshErrorRecordSampleCount()
        {
            UpdateViewErrorRecordSampleCount();
        }

        private void RefreshErrorRecordStartTimer()
        {
            UpdateViewErrorRecordStartTimer();
        }

        private void RefreshErrorIntervalTerm()
        {
            UpdateViewErrorIntervalTerm();
        }

        private void RefreshErrorIntervalNum()
        {
            UpdateViewErrorIntervalNum();
        }

        private void RefreshErrorPrinterActive()
        {
            UpdateViewErrorPrinterActive();
        }

        private void RefreshErrorPrinterSamplingFreq()
        {
            UpdateViewErrorPrinterSamplingFreq();
        }

        private void RefreshErrorSSDActive()
        {
            UpdateViewErrorSSDActive();
        }

        private void RefreshErrorSSDSamplingFreq()
        {
            UpdateViewErrorSSDSamplingFreq();
        }

        private void RefreshErrorMemoryActive()
        {
            UpdateViewErrorMemoryActive();
        }

        private void RefreshErrorMemorySamplingFreq()
        {
            UpdateViewErrorMemorySamplingFreq();
        }

        private void RefreshErrorMemSize()
        {
            UpdateViewErrorMemSize();
        }

        private void RefreshErrorMemBlockNum()
        {
            UpdateViewErrorMemBlockNum();
        }

        /// <summary>
        /// Refreshes the system error first, then the printer and SSD sampling-frequency errors.
        /// </summary>
        private void RefreshErrorSystemErrorAndSamplingFreq()
        {
            UpdateViewErrorSystemError();
            UpdateViewErrorPrinterSamplingFreq();
            UpdateViewErrorSSDSamplingFreq();
        }

        private void RefreshErrorSystemError()
        {
            UpdateViewErrorSystemError();
        }

        private void RefreshErrorRecordMode()
        {
            UpdateViewErrorRecordMode();
        }

        /// <summary>
        /// Refreshes the system error, then the memory CSV output error.
        /// </summary>
        private void RefreshErrorSystemErrorAndMemoryCsvOutput()
        {
            UpdateViewErrorSystemError();
            UpdateViewErrorMemoryCsvOutput();
        }
        #endregion
    }
}
