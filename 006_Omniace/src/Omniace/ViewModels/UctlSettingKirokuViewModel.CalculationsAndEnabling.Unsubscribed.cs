// Left out of the build: the device senders of UctlSettingKirokuViewModel moved here from UctlSettingKirokuViewModel.CalculationsAndEnabling.cs.
// They are written for another device model (RA3000/RA3100Family system kinds, RA3100RecordParameter.CsvOutput, SamplingFreq,
// SharedMemory* ..., none of which exists here), and only unsubscribed handlers call them (UctlSettingKirokuViewModel.PropertyChangedHandlers.cs,
// Alsatix/ViewModels/UctlSettingKirokuViewModel.Unsubscribed.cs). This model sends its settings with the S01-S04 setters
// in UctlSettingKirokuViewModel.DeviceSenders.cs.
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
    public partial class UctlSettingKirokuViewModel : ValidatableBindableBase
    {
        /// <summary>
        /// 記録時間が変更された時の処理を行う。
        /// </summary>
        /// <param name="propertyName">対象プロパティ名</param>
        private async Task SettingKirokuTimeChanged(string propertyName)
        {
            // Whatever property changed, the whole record time is rebuilt from its parts and sent
            // again. The await keeps the caller's Task pending until the send and any log write
            // are finished.
            await SendCmdKirokuTime();
        }

        /// <summary>
        /// インターバル時間が変更された時の処理を行う。
        /// </summary>
        /// <param name="propertyName">対象プロパティ名</param>
        private async Task SettingKirokuIntervalTimeChanged(string propertyName)
        {
            // As with the record time, the full interval time is resent from all of its parts,
            // whatever property triggered the change. The caller's Task completes only after the
            // send and the log write.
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
                // The system kind is read fresh on each call, so a change of connected device
                // takes effect on the next send without any cached state. RA3000 gets a single
                // number. RA3100Family gets a concatenated field string.
                case Models.RA3100.SystemKind.RA3000:
                    {
                        // RA3000 takes the record time in microseconds, as max mode sends it.
                        // Example: 1500 ms is sent as 1500000.
                        var res = await SendCmd(CommandCode.WriteRecordStartSamplingCount, ConvertTime(GetKirokuTime(), TimeScale.Millisec, TimeScale.Microsec).ToString());
                        // A log entry is written only on success. A failed send leaves no trace
                        // here and is not retried.
                        if (res == CmdResult.Success)
                        {
                            // The log line follows the shape used throughout this class: item
                            // name, "=[", the send-command message, "]", the command code, then
                            // ",[prameter]" and the parameter. The conversion is computed again
                            // here rather than reused from the send, so the logged value reflects
                            // state at log time.
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteRecordStartSamplingCount},[prameter]{ConvertTime(GetKirokuTime(), TimeScale.Millisec, TimeScale.Microsec)}"
                            );
                        }
                        // Leaving the case block without a default log means a failed RA3000 send
                        // returns quietly, and the caller sees a completed Task either way.
                        break;
                    }
                // RA3100Family builds its parameter from the five record-time properties instead
                // of converting to a single microsecond count as RA3000 does.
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
                        // The result is compared only against Success. Any other CmdResult skips
                        // logging and is not reported to the caller.
                        if (res == CmdResult.Success)
                        {
                            // The interpolation format specifiers :00 and :00000 match the
                            // ToString formats used for the send, so the logged parameter reads
                            // the same as the string that went out.
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteRecordStartTime},[prameter]{SettingKirokuTimeDay:00}{SettingKirokuTimeHour:00}{SettingKirokuTimeMinute:00}{SettingKirokuTimeSecond:00}{SettingKirokuTimeMillisecond:00000}"
                            );
                        }
                        // After RA3100Family has been handled, control leaves the switch, and the
                        // method ends with nothing further to do.
                        break;
                    }
                // Kinds other than RA3000 and RA3100Family reach here and send nothing, which also
                // means no log entry is written for them.
                default:
                    break;
            }
        }

        /// <summary>
        /// Sends the record time in the finer unit requested, along with the sampling settings.
        /// </summary>
        private async Task SendCmdKirokuSamplingCount()
        {
            // Both handled kinds use the WriteSamplingCount command code. They differ only in
            // whether sampling fields follow the time.
            switch (ViewModel.GetSystemKind())
            {
                // The RA3000 parameter is colon-separated: record time in microseconds, sampling
                // index, then sampling fields 1 to 3. Example shape: "1500000:2:a:b:c".
                case Models.RA3100.SystemKind.RA3000:
                    {
                        // The sampling value string is split on ":" and fields 1 to 3 are reused.
                        // It must hold at least four fields, or the indexing throws. Field 0 is
                        // replaced by the index from GetSamplingIndex.
                        string[] prm = RA3100.RA3100RecordParameter.SamplingFreq[0].Value.ToString().Split(":");
                        // Fields 1 to 3 come from SamplingFreq entry 0, while the index is
                        // computed from the SamplingFreq entry at Target.Memoty. The two sources
                        // are separate reads of the parameter set.
                        var res = await SendCmd(
                            CommandCode.WriteSamplingCount,
                            ConvertTime(
                                GetKirokuTime(),
                                TimeScale.Millisec,
                                TimeScale.Microsec) + ":" +
                                GetSamplingIndex(Target.Memoty, RA3100.RA3100RecordParameter.SamplingFreq[(int)Target.Memoty]).ToString() +
                                ":" + prm[1] + ":" + prm[2] + ":" + prm[3]
                                );
                        // As elsewhere in this class, only a Success result leads to a log entry.
                        // Failure is silent and is not retried.
                        if (res == CmdResult.Success)
                        {
                            // The logged parameter recomputes the time and the sampling index,
                            // then appends the same prm fields used in the send, separated by
                            // colons.
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO,
                                new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteSamplingCount},[prameter]{ConvertTime(GetKirokuTime(), TimeScale.Millisec, TimeScale.Microsec)}:{GetSamplingIndex(Target.Memoty, RA3100.RA3100RecordParameter.SamplingFreq[(int)Target.Memoty])}:{prm[1]}:{prm[2]}:{prm[3]}"
                                );
                        }
                        // The split array prm is local to this case block and is discarded here.
                        break;
                    }
                // For RA3100Family this method sends the time alone, with no sampling fields
                // appended.
                case Models.RA3100.SystemKind.RA3100Family:
                    {
                        // The parameter is just the record time in microseconds. For example, a
                        // 2000 ms record time is sent as "2000000".
                        var res = await SendCmd(CommandCode.WriteSamplingCount, ConvertTime(GetKirokuTime(), TimeScale.Millisec, TimeScale.Microsec).ToString());
                        // Logging is again tied to a Success result. Any other result leaves no
                        // record.
                        if (res == CmdResult.Success)
                        {
                            // The logged value is recomputed with the same conversion as the send.
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteSamplingCount},[prameter]{ConvertTime(GetKirokuTime(), TimeScale.Millisec, TimeScale.Microsec)}"
                            );
                        }
                        // Once the RA3100Family send completes, control leaves the switch.
                        break;
                    }
                // Any other system kind sends no sampling-count command.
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
                // Breaking out here makes RA3000 an explicit no-op rather than leaving it to fall
                // into default.
                case Models.RA3100.SystemKind.RA3000:
                    {
                        break;
                    }
                // RA3100Family takes the interval as four two-digit fields. Example: 0 d 1 h 30
                // min 0 s gives "00013000".
                case Models.RA3100.SystemKind.RA3100Family:
                    {
                        // Same fixed-width layout as the record time, without milliseconds: DD HH
                        // MM SS.
                        var res = await SendCmd(CommandCode.WriteIntervalTime, SettingKirokuIntervalTimeDay.ToString("00")
                                + SettingKirokuIntervalTimeHour.ToString("00")
                                + SettingKirokuIntervalTimeMinute.ToString("00")
                                + SettingKirokuIntervalTimeSecond.ToString("00"));
                        // Only a Success result is logged. A failed interval send is not reported.
                        if (res == CmdResult.Success)
                        {
                            // The :00 specifiers in the log match the "00" ToString formats of the
                            // send, so both strings are identical.
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteIntervalTime},[prameter]{SettingKirokuIntervalTimeDay:00}{SettingKirokuIntervalTimeHour:00}{SettingKirokuIntervalTimeMinute:00}{SettingKirokuIntervalTimeSecond:00}"
                            );
                        }
                        // After the RA3100Family send, control leaves the switch.
                        break;
                    }
                // Any kind other than RA3000 and RA3100Family sends nothing for the interval time.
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
                // These cases share one block by stacking their case labels. RA3100Family is not
                // among them, so it falls to default and sends no interval count.
                case Models.RA3100.SystemKind.RA3700:
                // Stacked with RA3700 and RA3100, so all three run the same send.
                case Models.RA3100.SystemKind.RA3786:
                // RA3100 is a case label of its own here, separate from RA3100Family.
                case Models.RA3100.SystemKind.RA3100:
                    {
                        // The count is zero-padded to five digits.
                        var res = await SendCmd(CommandCode.WriteIntervalCount, RA3100.RA3100RecordParameter.IntervalTimesPreset.ToString("00000"));
                        // The five-digit padding turns 42 into "00042". A value of more than five
                        // digits is sent in full and is not truncated.
                        if (res == CmdResult.Success)
                        {
                            // The log uses the same 00000 specifier, so it mirrors the sent
                            // string.
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteIntervalCount},[prameter]{RA3100.RA3100RecordParameter.IntervalTimesPreset:00000}"
                            );
                        }
                        // The shared block exits the switch for all three kinds.
                        break;
                    }
                // Every kind not listed above, including RA3100Family and RA3000, ends here
                // without sending.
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
                // Every path through this switch is followed by UpdateEnable, so the enable states
                // are refreshed even when nothing is sent.
                case Models.RA3100.SystemKind.RA3000:
                    {
                        // RA3000 sends the maximum time only when the memory record-time check
                        // passes. Otherwise, nothing is sent.
                        if (await ViewModel.CheckMemoryRecordTime())
                        {
                            // The maximum record time is requested directly in microseconds,
                            // matching the unit RA3000 uses for WriteRecordStartSamplingCount in
                            // SendCmdKirokuTime.
                            long value = ViewModel.GetMaxRecordTime(TimeScale.Microsec);
                            // This uses the same command code as the ordinary record-time send, so
                            // on RA3000 max mode and manual mode write the same setting, just with
                            // different values.
                            var res = await SendCmd(CommandCode.WriteRecordStartSamplingCount, value.ToString());
                            // As elsewhere, only a Success result is logged.
                            if (res == CmdResult.Success)
                            {
                                // The D format prints the long without padding, giving the same
                                // digits as the ToString used in the send.
                                MainPageViewModel.WriteLogDefault(
                                    LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                    $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteRecordStartSamplingCount},[prameter]{value:D}"
                                );
                            }
                        }
                        // A false memory record-time check also exits here, skipping the send but
                        // not UpdateEnable.
                        break;
                    }
                // The flag is chosen from KirokuMaxMode: the MaxMode enum value when true, the
                // ManualSetting value when false.
                case Models.RA3100.SystemKind.RA3100Family:
                    {
                        // RA3100Family sends a single-digit mode flag instead of a time.
                        var res = await SendCmd(CommandCode.WriteRecordTimeMaxMode, RA3100.RA3100RecordParameter.KirokuMaxMode ? ((uint)RA3100RecordParameter.KirokuMaxModeItemEnum.MaxMode).ToString("D1") : ((uint)RA3100RecordParameter.KirokuMaxModeItemEnum.ManualSetting).ToString("D1"));
                        // D1 gives at least one digit, so each enum value is sent as its plain
                        // number.
                        if (res == CmdResult.Success)
                        {
                            // The log repeats the true/false choice with an int cast, which prints
                            // the same digits as the uint formatting used in the send.
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteRecordTimeMaxMode},[prameter]{(RA3100.RA3100RecordParameter.KirokuMaxMode ? (int)RA3100RecordParameter.KirokuMaxModeItemEnum.MaxMode : (int)RA3100RecordParameter.KirokuMaxModeItemEnum.ManualSetting):D1}"
                            );
                        }
                        // Once the flag is sent, control leaves the switch and reaches
                        // UpdateEnable.
                        break;
                    }
                // Unhandled kinds send nothing but still reach UpdateEnable after the switch.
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
            // Each kind packs the printer setting differently. RA3000 gets a single flag, while
            // RA3100Family gets a colon-separated record with sampling data.
            switch (ViewModel.GetSystemKind())
            {
                // RA3000 uses WritePrinterRecording, a command code that differs from the one
                // RA3100Family uses.
                case Models.RA3100.SystemKind.RA3000:
                    {
                        // The initial 0 is overwritten on the next line, so the flag alone decides
                        // the value.
                        int value = 0;
                        // RA3000 takes a plain 1 or 0 for printer on or off.
                        value = RA3100.RA3100RecordParameter.PrinterActive ? 1 : 0;

                        // The parameter is "1" or "0".
                        var res = await SendCmd(CommandCode.WritePrinterRecording, value.ToString());
                        // Only Success is logged.
                        if (res == CmdResult.Success)
                        {
                            // This message has no comma before [prameter], unlike most other
                            // messages in this class.
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WritePrinterRecording}[prameter]{value:D1}"
                            );
                        }
                        // After the RA3000 send, control leaves the switch.
                        break;
                    }
                // The sampling string for the printer target must hold at least four
                // colon-separated fields, or indexing sampling[3] throws.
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
                        // Logging depends only on a Success result.
                        if (res == CmdResult.Success)
                        {
                            // The logged parameter lists active, sampling index and sampling
                            // fields 1 to 3. It leaves out the chart speed and chart mode that
                            // were sent.
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.SetPrinterOutput},[prameter]{(RA3100.RA3100RecordParameter.PrinterActive ? 1 : 0)}:{GetSamplingIndex(Target.Printer, RA3100.RA3100RecordParameter.SamplingFreq[(int)Target.Printer])}:{sampling[1]}:{sampling[2]}:{sampling[3]}"
                            );
                        }
                        // The split sampling array is local to this case block.
                        break;
                    }
                // Other kinds send no printer setting.
                default:
                    break;
            }
        }

        /// <summary>
        /// プリンタ印刷ON/OFF設定値を書き込む
        /// </summary>
        private async Task SendCmdPrinterPrintActive()
        {
            // Only RA3100Family has a send here.
            switch (ViewModel.GetSystemKind())
            {
                // RA3000 has no separate print on/off command.
                case Models.RA3100.SystemKind.RA3000:
                    {
                        // The RA3000 case is an explicit no-op.
                        break;
                    }
                // The print on/off value is sent as produced by the ToString of
                // PrinterOutputActive, with no formatting applied.
                case Models.RA3100.SystemKind.RA3100Family:
                    {
                        // No padding is applied here, unlike the D1 or D5 formats used in several
                        // neighbouring commands.
                        var res = await SendCmd(CommandCode.WritePrinterOutput, RA3100.RA3100RecordParameter.PrinterOutputActive.ToString());
                        // Only Success is logged.
                        if (res == CmdResult.Success)
                        {
                            // Default interpolation formatting matches the plain ToString used in
                            // the send.
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WritePrinterOutput},[prameter]{RA3100.RA3100RecordParameter.PrinterOutputActive}"
                            );
                        }
                        // After this send, control leaves the switch.
                        break;
                    }
                // Any other kind sends no print on/off command.
                default:
                    break;
            }
        }

        /// <summary>
        /// プリンタ1枚シート印刷枚数設定値を書き込む
        /// </summary>
        private async Task SendCmdPrinterSheetNo()
        {
            // The choice of source property depends on the kind, while the command code stays the
            // same.
            switch (ViewModel.GetSystemKind())
            {
                // RA3000 sends NumberOfPrintPages, while RA3100Family sends
                // PrinterContinuedFaultSheetnum under the same command code. Both are zero-padded
                // to five digits.
                case Models.RA3100.SystemKind.RA3000:
                    {
                        // D5 pads the value to five digits, so 3 becomes "00003". A negative value
                        // keeps its minus sign in front of the digits.
                        var res = await SendCmd(CommandCode.WriteNumberOfPrintPages, RA3100.RA3100RecordParameter.NumberOfPrintPages.ToString("D5"));
                        // Only Success is logged.
                        if (res == CmdResult.Success)
                        {
                            // The log uses the same D5 format as the send.
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteNumberOfPrintPages},[prameter]{RA3100.RA3100RecordParameter.NumberOfPrintPages:D5}"
                            );
                        }
                        // After the RA3000 send, control leaves the switch.
                        break;
                    }
                // RA3100Family reads a different property but uses the same padding.
                case Models.RA3100.SystemKind.RA3100Family:
                    {
                        // For example, a sheet count of 12 is sent as "00012".
                        var res = await SendCmd(CommandCode.WriteNumberOfPrintPages, RA3100.RA3100RecordParameter.PrinterContinuedFaultSheetnum.ToString("D5"));
                        // Only Success is logged.
                        if (res == CmdResult.Success)
                        {
                            // The D5 log format matches the send.
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteNumberOfPrintPages},[prameter]{RA3100.RA3100RecordParameter.PrinterContinuedFaultSheetnum:D5}"
                            );
                        }
                        // After this send, control leaves the switch.
                        break;
                    }
                // Any other kind sends no sheet count.
                default:
                    break;
            }
        }

        /// <summary>
        /// SSD記録機能 アクティブ設定値を書き込む
        /// </summary>
        private async Task SendCmdSSDActive()
        {
            // Only RA3100Family sends an SSD setting.
            switch (ViewModel.GetSystemKind())
            {
                // RA3000 has no SSD recording command.
                case Models.RA3100.SystemKind.RA3000:
                    {
                        // RA3000 is an explicit no-op here.
                        break;
                    }
                // The parameter layout follows the printer record, with the SSD data type in place
                // of the chart fields.
                case Models.RA3100.SystemKind.RA3100Family:
                    {
                        // The SSD sampling string must have at least four colon-separated fields,
                        // or indexing sampling[3] throws.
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
                        // Only Success is logged.
                        if (res == CmdResult.Success)
                        {
                            // The logged parameter leaves out the SSD data type, so it has one
                            // field fewer than the sent string.
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.SetSSDRecording},[prameter]{(RA3100.RA3100RecordParameter.SSDActive ? 1 : 0)}:{GetSamplingIndex(Target.SSD, RA3100.RA3100RecordParameter.SamplingFreq[(int)Target.SSD])}:{sampling[1]}:{sampling[2]}:{sampling[3]}"
                            );
                        }
                        // After the SSD send, control leaves the switch.
                        break;
                    }
                // Any other kind sends no SSD setting.
                default:
                    break;
            }
        }

        /// <summary>
        /// 共有メモリ機能 アクティブ設定値を書き込む
        /// </summary>
        private async Task SendCmdMemoryActive()
        {
            // RA3000 sends a signed flag, while RA3100Family sends a nine-field record.
            switch (ViewModel.GetSystemKind())
            {
                // Only this RA3000 branch checks ControlMode. The RA3100Family branch ignores it.
                case Models.RA3100.SystemKind.RA3000:
                    {
                        // The 0 is replaced on the next line, so the active flag alone sets the
                        // starting value.
                        int value = 0;
                        // The value starts as 1 or 0 from MemoryActive before any sign change.
                        value = RA3100.RA3100RecordParameter.MemoryActive ? 1 : 0;
                        // In RDC control mode, the flag is negated, so "on" is sent as -1 and
                        // "off" stays 0.
                        if (ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.RDC)
                        {
                            // Multiplying 0 by -1 leaves 0, so an inactive setting is sent as "0"
                            // in either control mode.
                            value *= -1;
                        }
                        // The parameter is therefore "1", "0" or "-1".
                        var res = await SendCmd(CommandCode.WriteSharedMemoryRecording, value.ToString());
                        // Only Success is logged.
                        if (res == CmdResult.Success)
                        {
                            // D1 prints -1 as "-1", so the log shows the same signed value that
                            // was sent.
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteSharedMemoryRecording}[prameter]{value:D1}"
                            );
                        }
                        // After the RA3000 send, control leaves the switch.
                        break;
                    }
                // Both the sampling string and the block option string are split on ":" before
                // use.
                case Models.RA3100.SystemKind.RA3100Family:
                    {
                        // As with the other targets, this sampling string needs at least four
                        // fields for the indexing that follows.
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
                        // Only Success is logged.
                        if (res == CmdResult.Success)
                        {
                            // Here the booleans are written as 1 or 0 through conditionals. The
                            // send uses ToString on the same properties.
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteSharedMemoryRecording},[prameter]{(RA3100.RA3100RecordParameter.MemoryActive ? 1 : 0)}:{GetSamplingIndex(Target.Memoty, RA3100.RA3100RecordParameter.SamplingFreq[(int)Target.Memoty])}:{sampling[1]}:{sampling[2]}:{sampling[3]}:{prm[0]}:{(RA3100.RA3100RecordParameter.SharedMemoryComprateSampleData ? 1 : 0)}:{RA3100.RA3100RecordParameter.SharedMemoryBlockNum}:{(RA3100.RA3100RecordParameter.SharedMemoryOutputCSVMode ? 1 : 0)}"
                            );
                        }
                        // After this send, control leaves the switch.
                        break;
                    }
                // Any other kind sends no shared-memory setting.
                default:
                    break;
            }

        }

        /// <summary>
        /// 共有メモリ ブロックサイズ設定値を書き込む
        /// </summary>
        private async Task SendCmdMemoryBlockSize()
        {
            // The two kinds take the block size in different forms.
            switch (ViewModel.GetSystemKind())
            {
                // RA3000 takes the block size as a preset number.
                case Models.RA3100.SystemKind.RA3000:
                    {
                        // RA3000 sends the block size preset as its enum number.
                        var res = await SendCmd(CommandCode.WriteBlockDataSize, ((int)RA3100.RA3100RecordParameter.BlockSizePreset).ToString());
                        // Only Success is logged.
                        if (res == CmdResult.Success)
                        {
                            // D1 on the int cast prints the same number as the send.
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteBlockDataSize},[prameter]{(int)RA3100.RA3100RecordParameter.BlockSizePreset:D1}"
                            );
                        }
                        // After the RA3000 send, control leaves the switch.
                        break;
                    }
                // RA3100Family sends the whole block option string, every colon field included,
                // while SendCmdMemoryActive forwards only field 0.
                case Models.RA3100.SystemKind.RA3100Family:
                    {
                        // The string is sent unchanged, with no splitting or validation.
                        var res = await SendCmd(CommandCode.WriteSharedMemoryBlockOption, RA3100.RA3100RecordParameter.SharedMemoryBlockOption.Value.ToString());
                        // Only Success is logged.
                        if (res == CmdResult.Success)
                        {
                            // The log prints the same Value that was sent.
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteSharedMemoryBlockOption},[prameter]{RA3100.RA3100RecordParameter.SharedMemoryBlockOption.Value}"
                            );
                        }
                        // After this send, control leaves the switch.
                        break;
                    }
                // Any other kind sends no block size.
                default:
                    break;
            }
        }

        /// <summary>
        /// 共有メモリ ブロック数設定値を書き込む
        /// </summary>
        private async Task SendCmdMemoryBlockNum()
        {
            // Only RA3100Family sends a block count.
            switch (ViewModel.GetSystemKind())
            {
                // RA3000 has no block-count command.
                case Models.RA3100.SystemKind.RA3000:
                    {
                        // RA3000 is an explicit no-op.
                        break;
                    }
                // The block count is also sent as a field inside SendCmdMemoryActive. This command
                // sends it on its own.
                case Models.RA3100.SystemKind.RA3100Family:
                    {
                        // No padding is applied to the count.
                        var res = await SendCmd(CommandCode.WriteSharedMemoryBlockNum, RA3100.RA3100RecordParameter.SharedMemoryBlockNum.ToString());
                        // Only Success is logged.
                        if (res == CmdResult.Success)
                        {
                            // The log uses default formatting, matching the send.
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteSharedMemoryBlockNum},[prameter]{RA3100.RA3100RecordParameter.SharedMemoryBlockNum}"
                            );
                        }
                        // After this send, control leaves the switch.
                        break;
                    }
                // Any other kind sends no block count.
                default:
                    break;
            }
        }

        /// <summary>
        /// プレトリガ設定値を書き込む
        /// </summary>
        private async Task SendCmdPreTrigger()
        {

            // Both handled kinds use the same command code and differ only in padding width.
            switch (ViewModel.GetSystemKind())
            {
                // For example, a pre-trigger of 5 is sent as "05" here.
                case Models.RA3100.SystemKind.RA3000:
                    {
                        // The pre-trigger is padded to two digits for RA3000 and one digit for
                        // RA3100Family.
                        var res = await SendCmd(CommandCode.WritePreTrigger, RA3100.RA3100RecordParameter.PreTrig.ToString("D2"));
                        // Only Success is logged.
                        if (res == CmdResult.Success)
                        {
                            // The D2 log format matches the send.
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WritePreTrigger},[prameter]{RA3100.RA3100RecordParameter.PreTrig:D2}"
                            );
                        }
                        // After the RA3000 send, control leaves the switch.
                        break;
                    }
                // For RA3100Family, the same value 5 is sent as "5".
                case Models.RA3100.SystemKind.RA3100Family:
                    {
                        // D1 gives at least one digit, so 12 would still be sent as "12".
                        var res = await SendCmd(CommandCode.WritePreTrigger, RA3100.RA3100RecordParameter.PreTrig.ToString("D1"));
                        // Only Success is logged.
                        if (res == CmdResult.Success)
                        {
                            // The D1 log format matches the send.
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WritePreTrigger},[prameter]{RA3100.RA3100RecordParameter.PreTrig:D1}"
                            );
                        }
                        // After this send, control leaves the switch.
                        break;
                    }
                // Any other kind sends no pre-trigger.
                default:
                    break;
            }
        }

        /// <summary>
        /// CSV出力機能 アクティブ設定値を書き込む
        /// </summary>
        private async Task SendCmdCsvOutput()
        {
            // The RA3000 and RA3100 kinds send a single flag. RA3100Family sends an eleven-field
            // record.
            switch (ViewModel.GetSystemKind())
            {
                // RA3000 shares this block with RA3100.
                case Models.RA3100.SystemKind.RA3000:
                // RA3100 is separate from RA3100Family and takes the single-flag form.
                case Models.RA3100.SystemKind.RA3100:
                    {
                        // The 0 is replaced on the next line.
                        int value = 0;
                        // The value is 1 when the format is BDF or combined output is on,
                        // otherwise 0.
                        value = RA3100.RA3100RecordParameter.RecordDataFormat == RA3100RecordParameter.RecordDataFormatEnum.BDF || RA3100.RA3100RecordParameter.GetCombinedOutput() ? 1 : 0;
                        // The switch state is updated before the send, so the screen reflects the
                        // value even if the send fails.
                        ArmSwitchChanged(value, nameof(RA3100.RA3100RecordParameter.CsvOutput));

                        // The parameter is "1" or "0".
                        var res = await SendCmd(CommandCode.WriteCsvOutput, value.ToString());
                        // Only Success is logged.
                        if (res == CmdResult.Success)
                        {
                            // This message has no comma before [prameter].
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteCsvOutput}[prameter]{value:D1}"
                            );
                        }
                        // The block exits the switch for both RA3000 and RA3100.
                        break;
                    }
                // RA3100Family sends eleven colon-separated fields built from CsvOutput flags and
                // two getter calls.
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
                        // Only Success is logged.
                        if (res == CmdResult.Success)
                        {
                            // The log rebuilds each field with the same expressions, calling
                            // GetCombinedOutput and GetSharedMemoryCsvOutput again.
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteCsvOutput},[prameter]1:{(RA3100.RA3100RecordParameter.RecordDataFormat == RA3100RecordParameter.RecordDataFormatEnum.BDF || RA3100.RA3100RecordParameter.GetCombinedOutput() ? 0 : 1)}:{RA3100.RA3100RecordParameter.CsvOutput.AutoConvSpecified}:{RA3100.RA3100RecordParameter.GetSharedMemoryCsvOutput()}:{(RA3100.RA3100RecordParameter.CsvOutput.OutputCsvThumDataFlag ? 1 : 0)}:{(RA3100.RA3100RecordParameter.CsvOutput.OutputCsvMonitor ? 1 : 0)}:{(RA3100.RA3100RecordParameter.CsvOutput.OutputCsvPrint ? 1 : 0)}:{(RA3100.RA3100RecordParameter.CsvOutput.OutputCsvWaveBand ? 1 : 0)}:{(RA3100.RA3100RecordParameter.CsvOutput.OutputBdfMoni ? 1 : 0)}:{(RA3100.RA3100RecordParameter.CsvOutput.OutputBdfPrint ? 1 : 0)}:{(RA3100.RA3100RecordParameter.CsvOutput.OutputBdfSsd ? 1 : 0)}"
                            );
                        }
                        // After this send, control leaves the switch.
                        break;
                    }
                // Any other kind sends no CSV setting.
                default:
                    break;
            }
        }

        /// <summary>
        /// CSV出力範囲機能 アクティブ設定値を書き込む
        /// </summary>
        private async Task SendCmdCsvOutputRange()
        {
            // Only RA3100Family sends a CSV range.
            switch (ViewModel.GetSystemKind())
            {
                // RA3000 has no CSV output range command.
                case Models.RA3100.SystemKind.RA3000:
                    {
                        // RA3000 is an explicit no-op.
                        break;
                    }
                // The range method is sent as produced by its own ToString.
                case Models.RA3100.SystemKind.RA3100Family:
                    {
                        // No padding is applied in the send, although the log uses D1.
                        var res = await SendCmd(CommandCode.WriteCsvOutputRange, RA3100.RA3100RecordParameter.CsvOutputWidthRageMethod.ToString());
                        // Only Success is logged.
                        if (res == CmdResult.Success)
                        {
                            // This log entry uses the D1 format on the range method.
                            MainPageViewModel.WriteLogDefault(
                                LoggerWrapper.LoggingType.INFO, new PageInfo(),
                                $"{Resources.ItemRecordSetting}=[{Resources.MessageSendCommand}]{CommandCode.WriteCsvOutputRange},[prameter]{RA3100.RA3100RecordParameter.CsvOutputWidthRageMethod:D1}"
                            );
                        }
                        // After this send, control leaves the switch.
                        break;
                    }
                // Any other kind sends no CSV range.
                default:
                    break;
            }
        }

        /// <summary>
        /// ログに書く項目名と文言 (リソースから読む)
        /// </summary>
        private static class Resources
        {
            /// <summary>
            /// Each read calls ResourceLoader again, so the string is looked up on every log write
            /// and nothing is cached. GetForViewIndependentUse does not tie the lookup to a
            /// particular view.
            /// </summary>
            public static string ItemRecordSetting => Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("ItemRecordSetting");
            /// <summary>
            /// This works like ItemRecordSetting: it is computed on every access and supplies the
            /// bracketed message part of each log line.
            /// </summary>
            public static string MessageSendCommand => Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("MessageSendCommand");
        }
    }
}
