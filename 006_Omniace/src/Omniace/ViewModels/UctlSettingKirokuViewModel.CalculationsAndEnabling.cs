/*
 * Computes recording data sizes, time conversions and start-time fields for the recording settings
 * view model. It also copies setting values between the view model and the RA3100 model, and
 * refreshes enabled states, colours and visibility. CalcOneSecDataSize builds on
 * CalcSamplingDataSize, which sums the byte widths of active channels across every slot.
 * ContainsPreset decides whether the selected preset, or a Custom preset's function flags,
 * includes a given record mode, and UpdateEnable uses it to enable the start-time, interval and
 * CSV-output controls. UpdateViewPreset copies the model's preset into the view model, plus the
 * six function flags for Custom, before refreshing the preset text.
 */
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Omniace.Views;
using Prism.Windows.Validation;
using System;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;

namespace Omniace.ViewModels
{
    /// <summary>
    /// 記録コントローラビューモデル
    /// </summary>
    public partial class UctlSettingKirokuViewModel : ValidatableBindableBase
    {
        /// <summary>
        /// 記録データサイズ（1サンプル分）
        /// </summary>
        /// <param name="target">記録対象</param>
        /// <returns>記録データサイズ</returns>
        private static ulong CalcSamplingDataSize(Target target, UctlSettingKirokuViewModel viewModel)
        {
            // With no active channel the loop adds nothing, so the result is just the final 2.
            ulong ret = 0;

            // Walks every slot and, within each, only the first ChannelNum channels of its module,
            // adding ByteWidth for each channel marked Active.
            for (int i = 0; i < viewModel.RA3100.Slot.Length; i++)
            {
                for (int j = 0; j < viewModel.RA3100.Slot[i].Module.ChannelNum; j++)
                {
                    if (viewModel.RA3100.Slot[i].Module.Channels[j].Active)
                    {
                        ret += (ulong)viewModel.RA3100.Slot[i].Module.Channels[j].ByteWidth;
                    }
                }
            }
            // A memory target always doubles the sum, an SSD target only with the PP sample data
            // type, and a printer target never. Example: two active 2-byte channels give 4,
            // doubled for memory to 8, returned as 10.
            if ((target == Target.SSD && viewModel.SettingKirokuSsdDataType == RA3100RecordParameter.SampleDataType.PP) || target == Target.Memoty)
            {
                ret *= 2;
            }
            return ret + 2;
        }

        /// <summary>
        /// 時間を変換する
        /// </summary>
        /// <param name="time">時間</param>
        /// <param name="oldScale">変換する時間単位</param>
        /// <param name="newScale">変換される時間単位</param>
        /// <returns>変換された時間</returns>
        private static long ConvertTime(long time, TimeScale oldScale, TimeScale newScale)
        {
            // Uses rounding up at every step when converting to a coarser unit.
            return ConvertTime(time, oldScale, newScale, true);
        }

        private static long ConvertTime(long time, TimeScale oldScale, TimeScale newScale, bool isCeiling)
        {
            // Converts one adjacent unit per call by stepping the enum value by one and recursing.
            // The TimeScale members must therefore be consecutive, with a larger value meaning a
            // finer unit (Day, Hours, Min, Sec, Millisec, and so on).
            if (oldScale == newScale)
            {
                // A matching unit returns the value unchanged and ends the recursion.
                return time;
            }
            else if (oldScale < newScale)
            {
                // Moving to a finer unit multiplies with no range check. Example: 2 Hours to Sec
                // becomes 120 Min, then 7200 Sec.
                switch (oldScale)
                {
                    case TimeScale.Day:
                        {
                            time *= 24;
                            break;
                        }
                    case TimeScale.Hours:
                        {
                            time *= 60;
                            break;
                        }
                    case TimeScale.Min:
                        {
                            time *= 60;
                            break;
                        }
                    case TimeScale.Sec:
                        {
                            time *= 1000;
                            break;
                        }
                    case TimeScale.Millisec:
                        {
                            time *= 1000;
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
                // Each call moves one unit finer until oldScale reaches newScale.
                return ConvertTime(time, (TimeScale)((int)oldScale + 1), newScale, isCeiling);
            }
            else
            {
                // Moving to a coarser unit divides once per step. With isCeiling each step rounds
                // up on its own, so rounding compounds: 3601 Sec becomes 61 Min, then 2 Hours.
                // Without it, integer division gives 60 Min, then 1 Hour.
                switch (oldScale)
                {
                    case TimeScale.Hours:
                        {
                            if (isCeiling) time = (long)Math.Ceiling((double)time / 24.0); else time /= 24;
                            break;
                        }
                    case TimeScale.Min:
                        {
                            if (isCeiling) time = (long)Math.Ceiling((double)time / 60.0); else time /= 60;
                            break;
                        }
                    case TimeScale.Sec:
                        {
                            if (isCeiling) time = (long)Math.Ceiling((double)time / 60.0); else time /= 60;
                            break;
                        }
                    case TimeScale.Millisec:
                        {
                            if (isCeiling) time = (long)Math.Ceiling((double)time / 1000.0); else time /= 1000;
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
                // Each call moves one unit coarser until oldScale reaches newScale.
                return ConvertTime(time, (TimeScale)((int)oldScale - 1), newScale, isCeiling);
            }
        }

        /// <summary>
        /// 1秒あたりのデータサイズを算出する
        /// </summary>
        /// <param name="target">記録対象</param>
        /// <returns></returns>
        private static ulong CalcOneSecDataSize(Target target, UctlSettingKirokuViewModel viewModel)
        {
            // Stays 0 when the target's sampling frequency is null or the target has no case
            // below.
            ulong ret = 0;

            switch (target)
            {
                case Target.Memoty:
                    {
                        if (viewModel.SettingKirokuMemorySamplingFreq != null)
                        {
                            // Divides 1e9 by GetNs() in double, multiplies by the per-sample size
                            // and truncates to ulong. Example: GetNs() of 1000000 gives 1000, and
                            // a 10-byte sample size gives 10000.
                            ret = (ulong)(1000000000.0 / viewModel.SettingKirokuMemorySamplingFreq.GetNs() * CalcSamplingDataSize(target, viewModel));
                        }
                        break;
                    }
                case Target.SSD:
                    {
                        if (viewModel.SettingKirokuSsdSamplingFreq != null)
                        {
                            ret = (ulong)(1000000000.0 / viewModel.SettingKirokuSsdSamplingFreq.GetNs() * CalcSamplingDataSize(target, viewModel));
                        }
                        break;
                    }
                case Target.Printer:
                    {
                        if (viewModel.SettingKirokuPrinterSamplingFreq != null)
                        {
                            // CalcSamplingDataSize never doubles the size for the printer target.
                            ret = (ulong)(1000000000.0 / viewModel.SettingKirokuPrinterSamplingFreq.GetNs() * CalcSamplingDataSize(target, viewModel));
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// プレットを含んでいるか
        /// </summary>
        /// <param name="flag">判定するプリセット</param>
        /// <param name="viewModel">ビューモデル</param>
        /// <returns>判定結果</returns>
        private static bool ContainsPreset(RA3100RecordParameter.RecordModeItemEnum flag, UctlSettingKirokuViewModel viewModel)
        {
            // A mode counts as present when the selected preset is a fixed preset that includes
            // it, or when the preset is Custom and the matching function flag is set. The flags
            // are read only under Custom.
            switch (flag)
            {
                case RA3100RecordParameter.RecordModeItemEnum.Normal:  // 通常記録モード
                    // Custom counts as Normal only when all six function flags are off.
                    return viewModel.SettingKirokuPreset == MainPageViewModel.PresetType.Normal ||
                        (viewModel.SettingKirokuPreset == MainPageViewModel.PresetType.Custom &&
                        !viewModel.SettingCustomFunctionInterval && !viewModel.SettingCustomFunctionRepeatRecord && !viewModel.SettingCustomFunctionStartTime &&
                        !viewModel.SettingCustomFunctionStartTrig && !viewModel.SettingCustomFunctionStopTrig && !viewModel.SettingCustomFunctionWindowRecord);
                case RA3100RecordParameter.RecordModeItemEnum.StartTime:  // 時刻指定モード
                    return viewModel.SettingKirokuPreset == MainPageViewModel.PresetType.StartTime ||
                        viewModel.SettingKirokuPreset == MainPageViewModel.PresetType.StartTimeIntervalTime ||
                        viewModel.SettingKirokuPreset == MainPageViewModel.PresetType.StartTimeStartTrigger ||
                        viewModel.SettingKirokuPreset == MainPageViewModel.PresetType.StartTimeStartTriggerIntervalTime ||
                        (viewModel.SettingKirokuPreset == MainPageViewModel.PresetType.Custom && viewModel.SettingCustomFunctionStartTime);
                case RA3100RecordParameter.RecordModeItemEnum.StartTrigger:  // スタートトリガモード
                    return viewModel.SettingKirokuPreset == MainPageViewModel.PresetType.StartTrigger ||
                        viewModel.SettingKirokuPreset == MainPageViewModel.PresetType.StartTimeStartTrigger ||
                        viewModel.SettingKirokuPreset == MainPageViewModel.PresetType.StartTriggerIntervalTime ||
                        viewModel.SettingKirokuPreset == MainPageViewModel.PresetType.StartTimeStartTriggerIntervalTime ||
                        (viewModel.SettingKirokuPreset == MainPageViewModel.PresetType.Custom && viewModel.SettingCustomFunctionStartTrig);
                case RA3100RecordParameter.RecordModeItemEnum.Interval:  // インターバルモード
                    return viewModel.SettingKirokuPreset == MainPageViewModel.PresetType.IntervalTime ||
                        viewModel.SettingKirokuPreset == MainPageViewModel.PresetType.StartTimeIntervalTime ||
                        viewModel.SettingKirokuPreset == MainPageViewModel.PresetType.StartTriggerIntervalTime ||
                        viewModel.SettingKirokuPreset == MainPageViewModel.PresetType.StartTimeStartTriggerIntervalTime ||
                        (viewModel.SettingKirokuPreset == MainPageViewModel.PresetType.Custom && viewModel.SettingCustomFunctionInterval);
                case RA3100RecordParameter.RecordModeItemEnum.Window:  // ウインド記録モード
                    return viewModel.SettingKirokuPreset == MainPageViewModel.PresetType.WindowRecord ||
                        (viewModel.SettingKirokuPreset == MainPageViewModel.PresetType.Custom && viewModel.SettingCustomFunctionWindowRecord);
                case RA3100RecordParameter.RecordModeItemEnum.StopTrigger:  // ストップトリガ
                    // Stop trigger and repeat record belong to no fixed preset, so only Custom
                    // with its flag set can include them.
                    return viewModel.SettingKirokuPreset == MainPageViewModel.PresetType.Custom && viewModel.SettingCustomFunctionStopTrig;
                case RA3100RecordParameter.RecordModeItemEnum.RepeatRecord:  // リピート記録モード
                    return viewModel.SettingKirokuPreset == MainPageViewModel.PresetType.Custom && viewModel.SettingCustomFunctionRepeatRecord;
                default:
                    return false;
            }
        }

        /// <summary>
        /// 記録時間取得
        /// </summary>
        /// <returns>記録時間</returns>
        private long GetKirokuTime()
        {
            // Returns the total in milliseconds. The 86400000L literal makes the day term and the
            // sum long. Example: 1 day 2 hours 30 seconds gives 86400000 + 7200000 + 30000 =
            // 93630000.
            return SettingKirokuTimeDay * 86400000L + SettingKirokuTimeHour * 3600000 + SettingKirokuTimeMinute * 60000 + SettingKirokuTimeSecond * 1000 + SettingKirokuTimeMillisecond;
        }

        /// <summary>
        /// インターバル時間取得
        /// </summary>
        /// <returns>インターバル時間(秒)</returns>
        private int GetIntervalTime()
        {
            // Returns the total in seconds using int arithmetic. Example: 1 day 1 minute 5 seconds
            // gives 86400 + 60 + 5 = 86465.
            return (SettingKirokuIntervalTimeDay * 86400) + (SettingKirokuIntervalTimeHour * 3600) + (SettingKirokuIntervalTimeMinute * 60) + SettingKirokuIntervalTimeSecond;
        }

        /// <summary>
        /// 記録開始時間を取得する。
        /// </summary>
        /// <returns></returns>
        private (int hour, int minute, int second, int milliSec, int microSec, int nanoSec) GetStartTime()
        {
            // RecordStartTimer packs the fields as decimal digits: the hour above 10^10, then two
            // digits each for minute, second, millisecond, microsecond and nanosecond. The code
            // peels them off from the top by division and subtraction. Example: 123456789012 gives
            // hour 12, minute 34, second 56, milliSec 78, microSec 90, nanoSec 12.
            long time = RA3100.RA3100RecordParameter.RecordStartTimer;
            int hour = (int)(time / 10000000000);
            long remain = time - hour * 10000000000;

            int minute = (int)(remain / 100000000);
            remain -= minute * 100000000L;

            int second = (int)(remain / 1000000);
            remain -= second * 1000000;

            int milliSec = (int)(remain / 10000);
            remain -= milliSec * 10000;

            int microSec = (int)(remain / 100);

            int nanoSec = (int)(remain - microSec * 100);

            return (hour, minute, second, milliSec, microSec, nanoSec);
        }

        /// <summary>
        /// サンプリング周波数のインデックスを取得する。
        /// </summary>
        /// <param name="target">記録先</param>
        /// <param name="samplingTime">サンプリング周波数</param>
        /// <returns></returns>
        private int GetSamplingIndex(Target target, SamplingTime samplingTime)
        {
            // The three external selections map to fixed indices, 13 for memory and 22 for SSD.
            // For any other target they fall through to the enum's own value.
            if (samplingTime.Value == SamplingTime.SamplingTimeSelect.EXTERNAL ||
                samplingTime.Value == SamplingTime.SamplingTimeSelect.EXTERNALPRT ||
                samplingTime.Value == SamplingTime.SamplingTimeSelect.EXTERNALSSD)
            {
                if (target == Target.Memoty)
                {
                    return 13;
                }
                else if (target == Target.SSD)
                {
                    return 22;
                }
            }
            else if (target == Target.Memoty && samplingTime.Value == SamplingTime.SamplingTimeSelect.USER)
            {
                // USER is remapped only for the memory target; other targets use its enum value.
                return 14;
            }

            return (int)samplingTime.Value;
        }

        /// <summary>
        /// ピボットヘッダーテキスト色の更新
        /// </summary>
        private void UpdatePivotHeaderTextColor()
        {
            // Only the header whose position equals KirokuPivotSelectedIndex (0 to 4) gets the
            // highlight colour. An index outside that range leaves all five headers in the common
            // colour. Every call creates new brushes.
            KirokuTextColor = ViewModel.KirokuPivotSelectedIndex == 0 ? new SolidColorBrush(Constant.HilightTextColor) : new SolidColorBrush(Constant.CommonTextColor);
            ChannelListTextColor = ViewModel.KirokuPivotSelectedIndex == 1 ? new SolidColorBrush(Constant.HilightTextColor) : new SolidColorBrush(Constant.CommonTextColor);
            SheetTextColor = ViewModel.KirokuPivotSelectedIndex == 2 ? new SolidColorBrush(Constant.HilightTextColor) : new SolidColorBrush(Constant.CommonTextColor);
            PrintTextColor = ViewModel.KirokuPivotSelectedIndex == 3 ? new SolidColorBrush(Constant.HilightTextColor) : new SolidColorBrush(Constant.CommonTextColor);
            OtherTextColor = ViewModel.KirokuPivotSelectedIndex == 4 ? new SolidColorBrush(Constant.HilightTextColor) : new SolidColorBrush(Constant.CommonTextColor);
        }

        /// <summary>
        /// 名称の更新
        /// </summary>
        private void UpdateName()
        {
            // Writes the view value directly into the model's record data info, with no validation
            // here.
            RA3100.RecordDataInfo.BaseName = SettingKirokuName;
        }

        /// <summary>
        /// 自動ナンバリングフラグの更新
        /// </summary>
        private void UpdateAutoNumbering()
        {
            // Copies the view flag into the model's record data info.
            RA3100.RecordDataInfo.IsAutoNumbering = SettingKirokuAutoNumbering;
        }

        /// <summary>
        /// 自動ナンバリング番号の更新
        /// </summary>
        private void UpdateAutoNumberingNo()
        {
            // Copies the view number into the model's record data info.
            RA3100.RecordDataInfo.AutoNumberingNo = SettingKirokuAutoNumberingNo;
        }

        /// <summary>
        /// 使用可否の更新
        /// </summary>
        private void UpdateEnable()
        {
            // Record time input is disabled while max mode is selected.
            RecordTimeEnabled = !SettingKirokuTimeIsMaxMode;

            // 記録スタート時間
            StartTimeEnabled = ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.StartTime, this);

            // インターバル記録
            IntervalRecordEnabled = ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Interval, this);

            // サンプリング周波数の使用可否
            UpdateViewSamplingFreqIsEnabled();

            // 共有メモリ記録
            MemoryRecordEnabled = ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD;
            // Memory recording is usable only in RandD control mode. Its text colour follows the
            // same test, using a new common-colour brush when enabled and the shared
            // Constant.DisableColor otherwise.
            MemoryRecordTextColor = ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD ? new SolidColorBrush(Constant.CommonTextColor) : Constant.DisableColor;

            // サムネール設定
            ThumbnailEnabled = ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD;
            // Thumbnail settings follow the same RandD-only rule and colour choice as memory
            // recording.
            ThumbnailTextColor = ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD ? new SolidColorBrush(Constant.CommonTextColor) : Constant.DisableColor;

            // 共有メモリ記録CSV出力
            SettingKirokuMemoryCsvOutputEnabled = !ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Interval, this) &&
                !ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window, this) && MemoryRecordEnabled && SettingKirokuMemoryIsActive;
            // CSV output needs MemoryRecordEnabled, so that flag must be assigned first. It also
            // needs an active memory setting and neither interval nor window mode. The colour is
            // derived from the CSV result, so it must come after it.
            MemoryRecordCsvTextColor = SettingKirokuMemoryCsvOutputEnabled ? new SolidColorBrush(Constant.CommonTextColor) : Constant.DisableColor;
            // Hit testing is on only in the Monitor display state.
            IsHitTestVisible = ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor;
        }

        /// <summary>
        /// 表示の更新
        /// </summary>
        private void UpdateVisible()
        {
            // Collapses the view only in Replay state with an empty selected folder name; every
            // other combination shows it.
            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay && ViewModel.RecDataSelectedFolderName == string.Empty)
            {
                Visible = Visibility.Collapsed;
            }
            else
            {
                Visible = Visibility.Visible;
            }
        }

        /// <summary>
        /// プリセットの更新
        /// </summary>
        private void UpdateViewPreset()
        {
            // Maps the model's preset onto the view's preset type. A value without a case leaves
            // SettingKirokuPreset unchanged.
            switch (RA3100.RA3100RecordParameter.Preset)
            {
                case RA3100RecordParameter.PresetEnum.Normal:
                    {
                        SettingKirokuPreset = MainPageViewModel.PresetType.Normal;
                        break;
                    }
                case RA3100RecordParameter.PresetEnum.StartTime:
                    {
                        SettingKirokuPreset = MainPageViewModel.PresetType.StartTime;
                        break;
                    }
                case RA3100RecordParameter.PresetEnum.StartTrigger:
                    {
                        SettingKirokuPreset = MainPageViewModel.PresetType.StartTrigger;
                        break;
                    }
                case RA3100RecordParameter.PresetEnum.Interval:
                    {
                        SettingKirokuPreset = MainPageViewModel.PresetType.IntervalTime;
                        break;
                    }
                case RA3100RecordParameter.PresetEnum.StartTime_StartTrigger:
                    {
                        SettingKirokuPreset = MainPageViewModel.PresetType.StartTimeStartTrigger;
                        break;
                    }
                case RA3100RecordParameter.PresetEnum.StartTrigger_Interval:
                    {
                        SettingKirokuPreset = MainPageViewModel.PresetType.StartTriggerIntervalTime;
                        break;
                    }
                case RA3100RecordParameter.PresetEnum.StartTime_Interval:
                    {
                        SettingKirokuPreset = MainPageViewModel.PresetType.StartTimeIntervalTime;
                        break;
                    }
                case RA3100RecordParameter.PresetEnum.StartTime_StartTrigger_Interval:
                    {
                        SettingKirokuPreset = MainPageViewModel.PresetType.StartTimeStartTriggerIntervalTime;
                        break;
                    }
                case RA3100RecordParameter.PresetEnum.Window:
                    {
                        SettingKirokuPreset = MainPageViewModel.PresetType.WindowRecord;
                        break;
                    }
                case RA3100RecordParameter.PresetEnum.Custom:
                    {
                        SettingKirokuPreset = MainPageViewModel.PresetType.Custom;
                        // Only Custom copies the six function flags; other presets leave them as
                        // they were. ContainsPreset ignores those leftover values because it reads
                        // the flags only under Custom.
                        SettingCustomFunctionStartTrig = RA3100.RA3100RecordParameter.CustomFunctionStartTrig;
                        SettingCustomFunctionStopTrig = RA3100.RA3100RecordParameter.CustomFunctionStopTrig;
                        SettingCustomFunctionRepeatRecord = RA3100.RA3100RecordParameter.CustomFunctionRepeatRecord;
                        SettingCustomFunctionInterval = RA3100.RA3100RecordParameter.CustomFunctionInterval;
                        SettingCustomFunctionStartTime = RA3100.RA3100RecordParameter.CustomFunctionStartTime;
                        SettingCustomFunctionWindowRecord = RA3100.RA3100RecordParameter.CustomFunctionWindowRecord;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            // Runs after every branch, including an unmatched preset, so the preset text always
            // reflects the current SettingKirokuPreset.
            UpdateSettingKirokuPresetText();
        }

    }
}
