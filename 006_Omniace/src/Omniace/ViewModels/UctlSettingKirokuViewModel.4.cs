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
            // Adds the byte width of every active channel in every slot. Inactive channels add
            // nothing, so with no active channel the result is just the final 2.
            ulong ret = 0;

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
            // Memory recording always doubles the per-sample size. SSD doubles it only when the
            // SSD data type is PP. Printer never doubles it.
            if ((target == Target.SSD && viewModel.SettingKirokuSsdDataType == RA3100RecordParameter.SampleDataType.PP) || target == Target.Memoty)
            {
                ret *= 2;
            }
            // Example: four active channels of 2 bytes give 8. Memory doubles that to 16 and
            // returns 18, while printer returns 10.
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
            // Shorthand that rounds up whenever a conversion goes to a coarser unit.
            return ConvertTime(time, oldScale, newScale, true);
        }

        /// <summary>
        /// Converts one unit step per recursive call. This relies on TimeScale being ordered from
        /// coarse (Day) to fine, so a smaller enum value is a larger unit. Reordering the enum
        /// would break every conversion.
        /// </summary>
        private static long ConvertTime(long time, TimeScale oldScale, TimeScale newScale, bool isCeiling)
        {
            // Recursion ends here. Each call moves oldScale one step toward newScale, so it always
            // terminates.
            if (oldScale == newScale)
            {
                return time;
            }
            else if (oldScale < newScale)
            {
                // Going to a finer unit multiplies by the factor for the step. Example: 2 Min to
                // Sec gives 120.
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
                    default:
                        {
                            break;
                        }
                }
                // Moves one step finer and recurses with the scaled value.
                return ConvertTime(time, (TimeScale)((int)oldScale + 1), newScale, isCeiling);
            }
            else
            {
                // Going to a coarser unit divides by the factor for the step. With isCeiling, any
                // remainder rounds up, so 61 Sec to Min gives 2; without it, the remainder is
                // truncated, giving 1.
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
                // Moves one step coarser and recurses with the reduced value.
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
            // Stays 0 when the chosen target has no sampling frequency set, or when the target is
            // not one of the three handled.
            ulong ret = 0;

            switch (target)
            {
                case Target.Memoty:
                    {
                        if (viewModel.SettingKirokuMemorySamplingFreq != null)
                        {
                            // GetNs is the sampling period in nanoseconds, so 1e9 / GetNs is
                            // samples per second. Example: 1,000,000 ns gives 1000 samples; at 18
                            // bytes per sample that is 18000 bytes per second. The product is
                            // truncated to an integer.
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
            // Tells whether a record-mode feature is active under the current preset. Each fixed
            // preset stands for a set combination of features, and Custom uses its own function
            // flags.
            switch (flag)
            {
                case RA3100RecordParameter.RecordModeItemEnum.Normal:  // 通常記録モード
                    // Custom counts as Normal only when every custom function flag is off.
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
                    // StopTrigger and RepeatRecord have no fixed preset, so only Custom can turn
                    // them on.
                    return viewModel.SettingKirokuPreset == MainPageViewModel.PresetType.Custom && viewModel.SettingCustomFunctionStopTrig;
                case RA3100RecordParameter.RecordModeItemEnum.RepeatRecord:  // リピート記録モード
                    return viewModel.SettingKirokuPreset == MainPageViewModel.PresetType.Custom && viewModel.SettingCustomFunctionRepeatRecord;
                default:
                    // Any other mode is reported as not active.
                    return false;
            }
        }

        /// <summary>
        /// 記録時間取得
        /// </summary>
        /// <returns>記録時間</returns>
        private long GetKirokuTime()
        {
            // Returns the total record time in milliseconds. The L suffix makes the day term long,
            // and the whole sum is widened to long. Example: 1 day 2 h equals 86,400,000 +
            // 7,200,000 = 93,600,000 ms.
            return SettingKirokuTimeDay * 86400000L + SettingKirokuTimeHour * 3600000 + SettingKirokuTimeMinute * 60000 + SettingKirokuTimeSecond * 1000 + SettingKirokuTimeMillisecond;
        }

        /// <summary>
        /// インターバル時間取得
        /// </summary>
        /// <returns>インターバル時間(秒)</returns>
        private int GetIntervalTime()
        {
            // Returns the interval in whole seconds as an int. Example: 1 h 1 min 5 s equals 3665.
            return (SettingKirokuIntervalTimeDay * 86400) + (SettingKirokuIntervalTimeHour * 3600) + (SettingKirokuIntervalTimeMinute * 60) + SettingKirokuIntervalTimeSecond;
        }

        /// <summary>
        /// 記録開始時間を取得する。
        /// </summary>
        /// <returns></returns>
        private (int hour, int minute, int second, int milliSec, int microSec, int nanoSec) GetStartTime()
        {
            // RecordStartTimer packs the start time as decimal digits in the order HH MM SS, then
            // two digits each for the millisecond, microsecond and nanosecond fields. Example:
            // 123456789012 unpacks as 12 h 34 min 56 s, 78, 90, 12.
            long time = RA3100.RA3100RecordParameter.RecordStartTimer;
            int hour = (int)(time / 10000000000);
            // hour is an int, but multiplying by the long literal keeps the product in long.
            long remain = time - hour * 10000000000;

            int minute = (int)(remain / 100000000);
            remain -= minute * 100000000L;

            int second = (int)(remain / 1000000);
            remain -= second * 1000000;

            int milliSec = (int)(remain / 10000);
            remain -= milliSec * 10000;

            int microSec = (int)(remain / 100);

            // Whatever is left below 100 is the nanosecond field.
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
            // The three external selections map to fixed indices that depend on the target. The
            // printer target falls through and sends the raw enum value.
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
                // USER gets its own index only for memory; other targets send the enum value.
                return 14;
            }

            // Otherwise, the index sent is the numeric value of the selection itself.
            return (int)samplingTime.Value;
        }

        /// <summary>
        /// 記録時間が変更された時の処理を行う。
        /// </summary>
        /// <param name="propertyName">対象プロパティ名</param>
        private async Task SettingKirokuTimeChanged(string propertyName)
        {
            await SendCmdKirokuTime();
        }

        /// <summary>
        /// インターバル時間が変更された時の処理を行う。
        /// </summary>
        /// <param name="propertyName">対象プロパティ名</param>
        private async Task SettingKirokuIntervalTimeChanged(string propertyName)
        {
            await SendCmdIntervalTime();
        }

        /// <summary>
        /// 総記録時間を書き込む
        /// </summary>
        private async Task SendCmdKirokuTime()
        {

            // The command and its format depend on the connected system kind. Any other kind sends
            // nothing.
            switch (ViewModel.GetSystemKind())
            {
                case Models.RA3100.SystemKind.RA3000:
                    {
                        // RA3000 takes the record time in seconds, rounded up from milliseconds.
                        // Example: 1500 ms is sent as 2.
                        var res = await SendCmd(CommandCode.WriteRecordStartSamplingCount, ConvertTime(GetKirokuTime(), TimeScale.Millisec, TimeScale.Sec).ToString());
                        // A log entry is written only on success. A failed send leaves no trace
                        // here and is not retried.
                        if (res == CmdResult.Success)
                        {
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteRecordStartSamplingCount},[prameter]{ConvertTime(GetKirokuTime(), TimeScale.Millisec, TimeScale.Sec)}"
                            );
                        }
                        break;
                    }
                case Models.RA3100.SystemKind.RA3100Family:
                    {
                        // RA3100Family takes fixed-width fields DD HH MM SS and 5-digit
                        // milliseconds. Example: 1 d 2 h 3 min 4 s 5 ms gives "0102030400005". A
                        // value above the field width widens its field.
                        var res = await SendCmd(CommandCode.WriteRecordStartTime, SettingKirokuTimeDay.ToString("00")
                                + SettingKirokuTimeHour.ToString("00")
                                + SettingKirokuTimeMinute.ToString("00")
                                + SettingKirokuTimeSecond.ToString("00")
                                + SettingKirokuTimeMillisecond.ToString("00000"));
                        if (res == CmdResult.Success)
                        {
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteRecordStartTime},[prameter]{SettingKirokuTimeDay:00}{SettingKirokuTimeHour:00}{SettingKirokuTimeMinute:00}{SettingKirokuTimeSecond:00}{SettingKirokuTimeMillisecond:00000}"
                            );
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Sends the record time in the finer unit requested, along with the sampling settings.
        /// </summary>
        private async Task SendCmdKirokuSamplingCount()
        {
            switch (ViewModel.GetSystemKind())
            {
                case Models.RA3100.SystemKind.RA3000:
                    {
                        // The sampling value string is split on ":" and fields 1 to 3 are reused.
                        // It must hold at least four fields, or the indexing throws. Field 0 is
                        // replaced by the index from GetSamplingIndex.
                        string[] prm = RA3100.RA3100RecordParameter.SamplingFreq[0].Value.ToString().Split(":");
                        var res = await SendCmd(
                            CommandCode.WriteSamplingCount,
                            ConvertTime(
                                GetKirokuTime(),
                                TimeScale.Millisec,
                                TimeScale.Microsec) + ":" +
                                GetSamplingIndex(Target.Memoty, RA3100.RA3100RecordParameter.SamplingFreq[(int)Target.Memoty]).ToString() +
                                ":" + prm[1] + ":" + prm[2] + ":" + prm[3]
                                );
                        if (res == CmdResult.Success)
                        {
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO,
                                new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteSamplingCount},[prameter]{ConvertTime(GetKirokuTime(), TimeScale.Millisec, TimeScale.Microsec)}:{GetSamplingIndex(Target.Memoty, RA3100.RA3100RecordParameter.SamplingFreq[(int)Target.Memoty])}:{prm[1]}:{prm[2]}:{prm[3]}"
                                );
                        }
                        break;
                    }
                case Models.RA3100.SystemKind.RA3100Family:
                    {
                        var res = await SendCmd(CommandCode.WriteSamplingCount, ConvertTime(GetKirokuTime(), TimeScale.Millisec, TimeScale.Microsec).ToString());
                        if (res == CmdResult.Success)
                        {
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteSamplingCount},[prameter]{ConvertTime(GetKirokuTime(), TimeScale.Millisec, TimeScale.Microsec)}"
                            );
                        }
                        break;
                    }
                default:
                    break;
            }

        }

        /// <summary>
        /// インターバル時間を書き込む
        /// </summary>
        private async Task SendCmdIntervalTime()
        {

            // RA3000 has no interval-time command, so nothing is sent for it.
            switch (ViewModel.GetSystemKind())
            {
                case Models.RA3100.SystemKind.RA3000:
                    {
                        break;
                    }
                case Models.RA3100.SystemKind.RA3100Family:
                    {
                        // Same fixed-width layout as the record time, without milliseconds: DD HH
                        // MM SS.
                        var res = await SendCmd(CommandCode.WriteIntervalTime, SettingKirokuIntervalTimeDay.ToString("00")
                                + SettingKirokuIntervalTimeHour.ToString("00")
                                + SettingKirokuIntervalTimeMinute.ToString("00")
                                + SettingKirokuIntervalTimeSecond.ToString("00"));
                        if (res == CmdResult.Success)
                        {
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteIntervalTime},[prameter]{SettingKirokuIntervalTimeDay:00}{SettingKirokuIntervalTimeHour:00}{SettingKirokuIntervalTimeMinute:00}{SettingKirokuIntervalTimeSecond:00}"
                            );
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// インターバル記録設定値を書き込む
        /// </summary>
        private async Task SendCmdIntervalNum()
        {

            // Only these three kinds send the interval count. Every other kind, including RA3000,
            // sends nothing.
            switch (ViewModel.GetSystemKind())
            {
                case Models.RA3100.SystemKind.RA3700:
                case Models.RA3100.SystemKind.RA3786:
                case Models.RA3100.SystemKind.RA3100:
                    {
                        // The count is zero-padded to five digits.
                        var res = await SendCmd(CommandCode.WriteIntervalCount, RA3100.RA3100RecordParameter.IntervalTimesPreset.ToString("00000"));
                        if (res == CmdResult.Success)
                        {
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteIntervalCount},[prameter]{RA3100.RA3100RecordParameter.IntervalTimesPreset:00000}"
                            );
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// 計測時間(MAXモード)設定値を書き込む
        /// </summary>
        private async void SendCmdMaxKirokuMode()
        {
            // This method is async void, so callers cannot await it or observe its exceptions.
            // UpdateEnable below runs only after the sends complete.
            switch (ViewModel.GetSystemKind())
            {
                case Models.RA3100.SystemKind.RA3000:
                    {
                        // RA3000 sends the maximum time only when the memory record-time check
                        // passes. Otherwise, nothing is sent.
                        if (await ViewModel.CheckMemoryRecordTime())
                        {
                            long value = ViewModel.GetMaxRecordTime(TimeScale.Microsec);
                            var res = await SendCmd(CommandCode.WriteRecordStartSamplingCount, value.ToString());
                            if (res == CmdResult.Success)
                            {
                                MainPageViewModel.WriteLogDefault(
                                    LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                    $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteRecordStartSamplingCount},[prameter]{value:D}"
                                );
                            }
                        }
                        break;
                    }
                case Models.RA3100.SystemKind.RA3100Family:
                    {
                        // RA3100Family sends a single-digit mode flag instead of a time.
                        var res = await SendCmd(CommandCode.WriteRecordTimeMaxMode, RA3100.RA3100RecordParameter.KirokuMaxMode ? ((uint)RA3100RecordParameter.KirokuMaxModeItemEnum.MaxMode).ToString("D1") : ((uint)RA3100RecordParameter.KirokuMaxModeItemEnum.ManualSetting).ToString("D1"));
                        if (res == CmdResult.Success)
                        {
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteRecordTimeMaxMode},[prameter]{(RA3100.RA3100RecordParameter.KirokuMaxMode ? (int)RA3100RecordParameter.KirokuMaxModeItemEnum.MaxMode : (int)RA3100RecordParameter.KirokuMaxModeItemEnum.ManualSetting):D1}"
                            );
                        }
                        break;
                    }
                default:
                    break;
            }

            // 記録時間有効無効切換
            UpdateEnable();
        }

        /// <summary>
        /// プリンタ機能 アクティブ設定値を書き込む
        /// </summary>
        private async Task SendCmdPrinterActive()
        {
            switch (ViewModel.GetSystemKind())
            {
                case Models.RA3100.SystemKind.RA3000:
                    {
                        int value = 0;
                        // RA3000 takes a plain 1 or 0 for printer on or off.
                        value = RA3100.RA3100RecordParameter.PrinterActive ? 1 : 0;

                        var res = await SendCmd(CommandCode.WritePrinterRecording, value.ToString());
                        if (res == CmdResult.Success)
                        {
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WritePrinterRecording}[prameter]{value:D1}"
                            );
                        }
                        break;
                    }
                case Models.RA3100.SystemKind.RA3100Family:
                    {
                        // Sampling fields 1 to 3 are reused as in the other sampling commands.
                        // Field 0 is replaced by the index.
                        string[] sampling = RA3100.RA3100RecordParameter.SamplingFreq[(int)Target.Printer].Value.ToString().Split(":");

                        // Field order: active, chart speed, chart mode, sampling index, then
                        // sampling fields 1 to 3.
                        var res = await SendCmd(
                            CommandCode.SetPrinterOutput,
                            (RA3100.RA3100RecordParameter.PrinterActive ? 1 : 0) +
                            ":" + RA3100.RA3100RecordParameter.ChartPrintSpeed.ToString() +
                            ":" + RA3100.RA3100RecordParameter.ChartPrintMode.ToString() +
                            ":" + GetSamplingIndex(Target.Printer, RA3100.RA3100RecordParameter.SamplingFreq[(int)Target.Printer]) +
                            ":" + sampling[1] +
                            ":" + sampling[2] +
                            ":" + sampling[3]
                            );
                        if (res == CmdResult.Success)
                        {
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.SetPrinterOutput},[prameter]{(RA3100.RA3100RecordParameter.PrinterActive ? 1 : 0)}:{GetSamplingIndex(Target.Printer, RA3100.RA3100RecordParameter.SamplingFreq[(int)Target.Printer])}:{sampling[1]}:{sampling[2]}:{sampling[3]}"
                            );
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// プリンタ印刷ON/OFF設定値を書き込む
        /// </summary>
        private async Task SendCmdPrinterPrintActive()
        {
            switch (ViewModel.GetSystemKind())
            {
                // RA3000 has no separate print on/off command.
                case Models.RA3100.SystemKind.RA3000:
                    {
                        break;
                    }
                case Models.RA3100.SystemKind.RA3100Family:
                    {
                        var res = await SendCmd(CommandCode.WritePrinterOutput, RA3100.RA3100RecordParameter.PrinterOutputActive.ToString());
                        if (res == CmdResult.Success)
                        {
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WritePrinterOutput},[prameter]{RA3100.RA3100RecordParameter.PrinterOutputActive}"
                            );
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// プリンタ1枚シート印刷枚数設定値を書き込む
        /// </summary>
        private async Task SendCmdPrinterSheetNo()
        {
            switch (ViewModel.GetSystemKind())
            {
                // RA3000 sends NumberOfPrintPages, while RA3100Family sends
                // PrinterContinuedFaultSheetnum under the same command code. Both are zero-padded
                // to five digits.
                case Models.RA3100.SystemKind.RA3000:
                    {
                        var res = await SendCmd(CommandCode.WriteNumberOfPrintPages, RA3100.RA3100RecordParameter.NumberOfPrintPages.ToString("D5"));
                        if (res == CmdResult.Success)
                        {
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteNumberOfPrintPages},[prameter]{RA3100.RA3100RecordParameter.NumberOfPrintPages:D5}"
                            );
                        }
                        break;
                    }
                case Models.RA3100.SystemKind.RA3100Family:
                    {
                        var res = await SendCmd(CommandCode.WriteNumberOfPrintPages, RA3100.RA3100RecordParameter.PrinterContinuedFaultSheetnum.ToString("D5"));
                        if (res == CmdResult.Success)
                        {
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteNumberOfPrintPages},[prameter]{RA3100.RA3100RecordParameter.PrinterContinuedFaultSheetnum:D5}"
                            );
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// SSD記録機能 アクティブ設定値を書き込む
        /// </summary>
        private async Task SendCmdSSDActive()
        {
            switch (ViewModel.GetSystemKind())
            {
                // RA3000 has no SSD recording command.
                case Models.RA3100.SystemKind.RA3000:
                    {
                        break;
                    }
                case Models.RA3100.SystemKind.RA3100Family:
                    {
                        string[] sampling = RA3100.RA3100RecordParameter.SamplingFreq[(int)Target.SSD].Value.ToString().Split(":");

                        // Field order: active, SSD data type as its enum value, sampling index,
                        // then sampling fields 1 to 3.
                        var res = await SendCmd(
                            CommandCode.SetSSDRecording,
                            (RA3100.RA3100RecordParameter.SSDActive ? 1 : 0) +
                            ":" + ((int)SettingKirokuSsdDataType) +
                            ":" + GetSamplingIndex(Target.SSD, RA3100.RA3100RecordParameter.SamplingFreq[(int)Target.SSD]) +
                            ":" + sampling[1] +
                            ":" + sampling[2] +
                            ":" + sampling[3]
                            );
                        if (res == CmdResult.Success)
                        {
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.SetSSDRecording},[prameter]{(RA3100.RA3100RecordParameter.SSDActive ? 1 : 0)}:{GetSamplingIndex(Target.SSD, RA3100.RA3100RecordParameter.SamplingFreq[(int)Target.SSD])}:{sampling[1]}:{sampling[2]}:{sampling[3]}"
                            );
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// 共有メモリ機能 アクティブ設定値を書き込む
        /// </summary>
        private async Task SendCmdMemoryActive()
        {
            switch (ViewModel.GetSystemKind())
            {
                case Models.RA3100.SystemKind.RA3000:
                    {
                        int value = 0;
                        value = RA3100.RA3100RecordParameter.MemoryActive ? 1 : 0;
                        // In RDC control mode, the flag is negated, so "on" is sent as -1 and
                        // "off" stays 0.
                        if (ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RDC)
                        {
                            value *= -1;
                        }
                        var res = await SendCmd(CommandCode.WriteSharedMemoryRecording, value.ToString());
                        if (res == CmdResult.Success)
                        {
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteSharedMemoryRecording}[prameter]{value:D1}"
                            );
                        }
                        break;
                    }
                case Models.RA3100.SystemKind.RA3100Family:
                    {
                        string[] sampling = RA3100.RA3100RecordParameter.SamplingFreq[(int)Target.Memoty].Value.ToString().Split(":");
                        // Only field 0 of the block option string is sent here.
                        string[] prm = RA3100.RA3100RecordParameter.SharedMemoryBlockOption.Value.ToString().Split(":");
                        // Field order: active, sampling index, sampling fields 1 to 3, block
                        // option field 0, compare flag, block count, CSV mode.
                        var res = await SendCmd(
                            CommandCode.WriteSharedMemoryRecording,
                            (RA3100.RA3100RecordParameter.MemoryActive ? 1 : 0) +
                            ":" + GetSamplingIndex(Target.Memoty, RA3100.RA3100RecordParameter.SamplingFreq[(int)Target.Memoty]) +
                            ":" + sampling[1] +
                            ":" + sampling[2] +
                            ":" + sampling[3] +
                            ":" + prm[0] +
                            ":" + RA3100.RA3100RecordParameter.SharedMemoryComprateSampleData.ToString() +
                            ":" + RA3100.RA3100RecordParameter.SharedMemoryBlockNum.ToString() +
                            ":" + RA3100.RA3100RecordParameter.SharedMemoryOutputCSVMode.ToString()
                            );
                        if (res == CmdResult.Success)
                        {
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteSharedMemoryRecording},[prameter]{(RA3100.RA3100RecordParameter.MemoryActive ? 1 : 0)}:{GetSamplingIndex(Target.Memoty, RA3100.RA3100RecordParameter.SamplingFreq[(int)Target.Memoty])}:{sampling[1]}:{sampling[2]}:{sampling[3]}:{prm[0]}:{(RA3100.RA3100RecordParameter.SharedMemoryComprateSampleData ? 1 : 0)}:{RA3100.RA3100RecordParameter.SharedMemoryBlockNum}:{(RA3100.RA3100RecordParameter.SharedMemoryOutputCSVMode ? 1 : 0)}"
                            );
                        }
                        break;
                    }
                default:
                    break;
            }

        }

        /// <summary>
        /// 共有メモリ ブロックサイズ設定値を書き込む
        /// </summary>
        private async Task SendCmdMemoryBlockSize()
        {
            switch (ViewModel.GetSystemKind())
            {
                case Models.RA3100.SystemKind.RA3000:
                    {
                        // RA3000 sends the block size preset as its enum number.
                        var res = await SendCmd(CommandCode.WriteBlockDataSize, ((int)RA3100.RA3100RecordParameter.BlockSizePreset).ToString());
                        if (res == CmdResult.Success)
                        {
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteBlockDataSize},[prameter]{(int)RA3100.RA3100RecordParameter.BlockSizePreset:D1}"
                            );
                        }
                        break;
                    }
                case Models.RA3100.SystemKind.RA3100Family:
                    {
                        var res = await SendCmd(CommandCode.WriteSharedMemoryBlockOption, RA3100.RA3100RecordParameter.SharedMemoryBlockOption.Value.ToString());
                        if (res == CmdResult.Success)
                        {
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteSharedMemoryBlockOption},[prameter]{RA3100.RA3100RecordParameter.SharedMemoryBlockOption.Value}"
                            );
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// 共有メモリ ブロック数設定値を書き込む
        /// </summary>
        private async Task SendCmdMemoryBlockNum()
        {
            switch (ViewModel.GetSystemKind())
            {
                // RA3000 has no block-count command.
                case Models.RA3100.SystemKind.RA3000:
                    {
                        break;
                    }
                case Models.RA3100.SystemKind.RA3100Family:
                    {
                        var res = await SendCmd(CommandCode.WriteSharedMemoryBlockNum, RA3100.RA3100RecordParameter.SharedMemoryBlockNum.ToString());
                        if (res == CmdResult.Success)
                        {
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteSharedMemoryBlockNum},[prameter]{RA3100.RA3100RecordParameter.SharedMemoryBlockNum}"
                            );
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// プレトリガ設定値を書き込む
        /// </summary>
        private async Task SendCmdPreTrigger()
        {

            switch (ViewModel.GetSystemKind())
            {
                case Models.RA3100.SystemKind.RA3000:
                    {
                        // The pre-trigger is padded to two digits for RA3000 and one digit for
                        // RA3100Family.
                        var res = await SendCmd(CommandCode.WritePreTrigger, RA3100.RA3100RecordParameter.PreTrig.ToString("D2"));
                        if (res == CmdResult.Success)
                        {
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WritePreTrigger},[prameter]{RA3100.RA3100RecordParameter.PreTrig:D2}"
                            );
                        }
                        break;
                    }
                case Models.RA3100.SystemKind.RA3100Family:
                    {
                        var res = await SendCmd(CommandCode.WritePreTrigger, RA3100.RA3100RecordParameter.PreTrig.ToString("D1"));
                        if (res == CmdResult.Success)
                        {
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WritePreTrigger},[prameter]{RA3100.RA3100RecordParameter.PreTrig:D1}"
                            );
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// CSV出力機能 アクティブ設定値を書き込む
        /// </summary>
        private async Task SendCmdCsvOutput()
        {
            switch (ViewModel.GetSystemKind())
            {
                case Models.RA3100.SystemKind.RA3000:
                case Models.RA3100.SystemKind.RA3100:
                    {
                        int value = 0;
                        // The value is 1 when the format is BDF or combined output is on,
                        // otherwise 0.
                        value = RA3100.RA3100RecordParameter.RecordDataFormat == RA3100RecordParameter.RecordDataFormatEnum.BDF || RA3100.RA3100RecordParameter.GetCombinedOutput() ? 1 : 0;
                        // The switch state is updated before the send, so the screen reflects the
                        // value even if the send fails.
                        ArmSwitchChanged(value, nameof(RA3100.RA3100RecordParameter.CsvOutput));

                        var res = await SendCmd(CommandCode.WriteCsvOutput, value.ToString());
                        if (res == CmdResult.Success)
                        {
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteCsvOutput}[prameter]{value:D1}"
                            );
                        }
                        break;
                    }
                case Models.RA3100.SystemKind.RA3100Family:
                    {
                        // The first field is always "1". The second field is the inverse of the
                        // RA3000 value: 0 for BDF or combined output, 1 otherwise.
                        var res = await SendCmd(
                            CommandCode.WriteCsvOutput,
                            "1" +
                            ":" + (RA3100.RA3100RecordParameter.RecordDataFormat == RA3100RecordParameter.RecordDataFormatEnum.BDF || RA3100.RA3100RecordParameter.GetCombinedOutput() ? 0 : 1) +
                            ":" + RA3100.RA3100RecordParameter.CsvOutput.AutoConvSpecified.ToString() +
                            ":" + RA3100.RA3100RecordParameter.GetSharedMemoryCsvOutput() +
                            ":" + (RA3100.RA3100RecordParameter.CsvOutput.OutputCsvThumDataFlag ? 1 : 0).ToString() +
                            ":" + (RA3100.RA3100RecordParameter.CsvOutput.OutputCsvMonitor ? 1 : 0).ToString() +
                            ":" + (RA3100.RA3100RecordParameter.CsvOutput.OutputCsvPrint ? 1 : 0).ToString() +
                            ":" + (RA3100.RA3100RecordParameter.CsvOutput.OutputCsvWaveBand ? 1 : 0).ToString() +
                            ":" + (RA3100.RA3100RecordParameter.CsvOutput.OutputBdfMoni ? 1 : 0).ToString() +
                            ":" + (RA3100.RA3100RecordParameter.CsvOutput.OutputBdfPrint ? 1 : 0).ToString() +
                            ":" + (RA3100.RA3100RecordParameter.CsvOutput.OutputBdfSsd ? 1 : 0).ToString()
                            );
                        if (res == CmdResult.Success)
                        {
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteCsvOutput},[prameter]1:{(RA3100.RA3100RecordParameter.RecordDataFormat == RA3100RecordParameter.RecordDataFormatEnum.BDF || RA3100.RA3100RecordParameter.GetCombinedOutput() ? 0 : 1)}:{RA3100.RA3100RecordParameter.CsvOutput.AutoConvSpecified}:{RA3100.RA3100RecordParameter.GetSharedMemoryCsvOutput()}:{(RA3100.RA3100RecordParameter.CsvOutput.OutputCsvThumDataFlag ? 1 : 0)}:{(RA3100.RA3100RecordParameter.CsvOutput.OutputCsvMonitor ? 1 : 0)}:{(RA3100.RA3100RecordParameter.CsvOutput.OutputCsvPrint ? 1 : 0)}:{(RA3100.RA3100RecordParameter.CsvOutput.OutputCsvWaveBand ? 1 : 0)}:{(RA3100.RA3100RecordParameter.CsvOutput.OutputBdfMoni ? 1 : 0)}:{(RA3100.RA3100RecordParameter.CsvOutput.OutputBdfPrint ? 1 : 0)}:{(RA3100.RA3100RecordParameter.CsvOutput.OutputBdfSsd ? 1 : 0)}"
                            );
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// CSV出力範囲機能 アクティブ設定値を書き込む
        /// </summary>
        private async Task SendCmdCsvOutputRange()
        {
            switch (ViewModel.GetSystemKind())
            {
                // RA3000 has no CSV output range command.
                case Models.RA3100.SystemKind.RA3000:
                    {
                        break;
                    }
                case Models.RA3100.SystemKind.RA3100Family:
                    {
                        var res = await SendCmd(CommandCode.WriteCsvOutputRange, RA3100.RA3100RecordParameter.CsvOutputWidthRageMethod.ToString());
                        if (res == CmdResult.Success)
                        {
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteCsvOutputRange},[prameter]{RA3100.RA3100RecordParameter.CsvOutputWidthRageMethod:D1}"
                            );
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// ピボットヘッダーテキスト色の更新
        /// </summary>
        private void UpdatePivotHeaderTextColor()
        {
            // Exactly one header is highlighted, matching the selected pivot index 0 to 4. Any
            // other index leaves all five in the common colour.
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
            RA3100.RecordDataInfo.BaseName = SettingKirokuName;
        }

        /// <summary>
        /// 自動ナンバリングフラグの更新
        /// </summary>
        private void UpdateAutoNumbering()
        {
            RA3100.RecordDataInfo.IsAutoNumbering = SettingKirokuAutoNumbering;
        }

        /// <summary>
        /// 自動ナンバリング番号の更新
        /// </summary>
        private void UpdateAutoNumberingNo()
        {
            RA3100.RecordDataInfo.AutoNumberingNo = SettingKirokuAutoNumberingNo;
        }

        /// <summary>
        /// 使用可否の更新
        /// </summary>
        private void UpdateEnable()
        {
            // The record time can be edited only when max mode is off.
            RecordTimeEnabled = !SettingKirokuTimeIsMaxMode;

            // 記録スタート時間
            StartTimeEnabled = ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.StartTime, this);

            // インターバル記録
            IntervalRecordEnabled = ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Interval, this);

            // サンプリング周波数の使用可否
            UpdateViewSamplingFreqIsEnabled();

            // 共有メモリ記録
            MemoryRecordEnabled = ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD;
            // MemoryRecordEnabled must be set before the CSV-output flag below, because that flag
            // reads it.
            MemoryRecordTextColor = ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RDC ? new SolidColorBrush(Constant.CommonTextColor) : (SolidColorBrush)Constant.DisableColor;

            // サムネール設定
            ThumbnailEnabled = ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RandD;
            ThumbnailTextColor = ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RDC ? new SolidColorBrush(Constant.CommonTextColor) : (SolidColorBrush)Constant.DisableColor;

            // 共有メモリ記録CSV出力
            SettingKirokuMemoryCsvOutputEnabled = !ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Interval, this) &&
                !ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window, this) && MemoryRecordEnabled && SettingKirokuMemoryIsActive;
            MemoryRecordCsvTextColor = SettingKirokuMemoryCsvOutputEnabled ? new SolidColorBrush(Constant.CommonTextColor) : (SolidColorBrush)Constant.DisableColor;
            // The controls accept input only in Monitor display state.
            IsHitTestVisible = ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor;
        }

        /// <summary>
        /// 表示の更新
        /// </summary>
        private void UpdateVisible()
        {
            // In Replay with no folder selected, the whole control is hidden.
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
            // Maps the device preset onto the view preset type. An unknown value leaves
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
                        // Custom function flags are copied only for Custom. Under any other
                        // preset, they keep their previous values.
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
            // The preset text is refreshed even when the preset did not change.
            UpdateSettingKirokuPresetText();
        }

        /// <summary>
        /// ログに書く項目名と文言 (リソースから読む)
        /// </summary>
        private static class Resources
        {
            public static string ItemRecordSetting => Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("ItemRecordSetting");
            public static string MessageSendCommand => Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("MessageSendCommand");
        }
    }
}
