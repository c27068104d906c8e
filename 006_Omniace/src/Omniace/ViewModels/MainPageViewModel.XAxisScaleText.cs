/*
 * Turns X-axis sample positions of the recording graph into time or sample-count labels, and
 * builds print annotations and replies to text commands for the main page view model. The time
 * formatters multiply a sample index by the sampling period in nanoseconds and split the result
 * into ns, μs and whole-ms TimeSpan parts. They then either hand these parts to DateTimeToString
 * for an absolute clock label or build a relative label one unit at a time; external sampling
 * shows a plain sample count instead. The print methods fill an AnnotationInfo from the monitor or
 * replay header and footer settings and pass it to the built-in printer. The command methods check
 * string parameter arrays and return ACK or NAK tuples.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using Omniace.Models;
using Omniace.Modules;
using Omniace.UserControls;

using Prism.Windows.Mvvm;

using Windows.ApplicationModel.Core;
using Windows.Foundation.Metadata;
using Windows.Networking.Connectivity;
using Windows.Networking.Sockets;
using Windows.Storage;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;

#endregion Using Directives

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        /*
         * 記録データリストを取得
         */



        // グラフ右側の余白を更新
        private void UpdateYTRighitSideSpace()
        {
            // The margin is the sum of both panels: with both toggles on it is GraphScaleWidth +
            // SideMenuWidth, and with both off it is 0.
            YTRightSideSpace = (ScaleBtnChecked ? Constant.GraphScaleWidth : 0) + (ChBtnChecked ? Constant.SideMenuWidth : 0);
        }


        // 指定時間における横軸の目盛を文字列にして返す
        public static string GetXAxisScaleString(SamplingTime samplingTime, long samplePoint, long horizontalScale)
        {
            // Relative label: dateTimeEnable is false, so the default DateTime is never read, and
            // the display base rate defaults to 1 through the next overload.
            return GetXAxisScaleString(samplingTime, samplePoint, horizontalScale, false, new DateTime());
        }

        public static string GetXAxisScaleString(SamplingTime samplingTime, long samplePoint, long horizontalScale, bool dateTimeEnable, DateTime dateTime)
        {
            return GetXAxisScaleString(samplingTime, samplePoint, horizontalScale, dateTimeEnable, dateTime, 1);
        }

        /// <summary>
        /// Relative label with a display base rate, which multiplies the step and so changes which
        /// unit the label starts at.
        /// </summary>
        public static string GetXAxisScaleString(SamplingTime samplingTime, long samplePoint, long horizontalScale, int displayBaseRateY)
        {
            return GetXAxisScaleString(samplingTime, samplePoint, horizontalScale, false, new DateTime(), displayBaseRateY);
        }

        public static string GetXAxisScaleString(SamplingTime samplingTime, long samplePoint, long horizontalScale, bool dateTimeEnable, DateTime dateTime, int displayBaseRateY)
        {
            string result = string.Empty;

            // A negative sample point gives an empty label in both relative and absolute mode.
            long lpos = samplePoint;
            if (lpos < 0)
            {
                return string.Empty;
            }

            // External sampling has no fixed period, so the else branch shows the sample index
            // itself.
            if (samplingTime.Value != SamplingTime.SamplingTimeSelect.EXTERNAL)
            {
                bool isNotZero = false;     // 最初の0以外の数値に達したかどうか

                // A non-positive scale would divide by zero in the step calculation, so it is
                // replaced by 100. isNotZero is set as well, so every higher unit with a nonzero
                // elapsed amount is printed from the start.
                if (horizontalScale <= 0)
                {
                    horizontalScale = 100;
                    isNotZero = true;
                }

                // wp is the elapsed time in ns. For example, sample 1500 at 1000 ns per sample
                // gives 1,500,000.
                long wp = lpos * samplingTime.GetNs();
                // step is the label spacing in ns. 500 / horizontalScale is an integer division
                // done first: a scale of 100 gives 5, which at 1000 ns per sample and rate 1 gives
                // a step of 5000 ns, while any scale above 500 gives a step of 0.
                long step = 500 / horizontalScale * samplingTime.GetNs() * displayBaseRateY;

                // n is the ns within the current μs (0–999), ss is the μs within the current ms,
                // and timeSpan holds whole ms. For 1,500,000 ns this gives n=0, ss=500 and a
                // timeSpan of 1 ms.
                long n = wp % 1000;
                long ss = (wp / 1000) % 1000;
                TimeSpan timeSpan = TimeSpan.FromMilliseconds(wp / 1000000);

                if (dateTimeEnable)
                {
                    // 絶対表示
                    DateTime dt = dateTime.Add(timeSpan);
                    // timeSpan was built from whole milliseconds, so the sub-millisecond parts are
                    // passed separately from the DateTime.
                    result = DateTimeToString.GetString(dt, timeSpan.Milliseconds, (int)ss, (int)n, DateTimeToString.Paragraph.two);
                }
                else
                {
                    // The step is split the same way as wp. Its lowest nonzero unit decides which
                    // unit the label starts at, so fine spacing starts at ns and coarse spacing at
                    // ms or seconds.
                    long step_n = step % 1000;
                    long step_ss = (step / 1000) % 1000;
                    step /= 1000000;
                    TimeSpan timeSpanStep = TimeSpan.FromMilliseconds(step);

                    // Once a unit is written, the step parts are zeroed and isNotZero is set. From
                    // then on, each higher unit is added only if the elapsed time has a nonzero
                    // whole amount at that level.
                    if (step_n != 0)
                    {
                        // A unit is padded to full width only when a larger unit is nonzero, e.g.
                        // "3μs 007ns". A label that is only nanoseconds is not padded.
                        if (ss != 0 || timeSpan.TotalMilliseconds != 0.0)
                        {
                            result = n.ToString("000") + "ns";
                        }
                        else
                        {
                            result = n.ToString("F0") + "ns";
                        }

                        isNotZero = true;
                        step_n = 0;
                        step_ss = 0;
                        timeSpanStep = TimeSpan.FromSeconds(0.0);
                    }

                    // Tracing the example: step_ss is 5, so this block gives "500μs " with a
                    // trailing space because result was still empty. The ms block then adds "1ms"
                    // through isNotZero, and the seconds block is skipped because TotalSeconds is
                    // 0, giving "1ms 500μs ".
                    if (step_ss != 0 || (isNotZero && (ss != 0 || timeSpan.TotalMilliseconds != 0.0)))
                    {
                        if ((int)timeSpan.TotalMilliseconds != 0)
                        {
                            result = $"{ss:000}μs {result}";
                        }
                        else
                        {
                            result = $"{ss}μs {result}";
                        }

                        step_n = 0;
                        step_ss = 0;
                        timeSpanStep = TimeSpan.FromSeconds(0.0);
                        isNotZero = true;
                    }

                    // Milliseconds, Seconds and the other step members are components, not totals.
                    // A step of exactly 1 s has Milliseconds 0 and Seconds 1, so the label starts
                    // at seconds.
                    if (timeSpanStep.Milliseconds != 0 || (isNotZero && ((int)timeSpan.TotalMilliseconds != 0)))
                    {
                        if ((int)timeSpan.TotalSeconds != 0)
                        {
                            result = $"{timeSpan.Milliseconds:000}ms {result}";
                        }
                        else
                        {
                            result = $"{timeSpan.Milliseconds}ms {result}";
                        }

                        step_n = 0;
                        step_ss = 0;
                        timeSpanStep = TimeSpan.FromSeconds(0.0);
                        isNotZero = true;
                    }

                    if (timeSpanStep.Seconds != 0 || (isNotZero && ((int)timeSpan.TotalSeconds != 0)))
                    {
                        if ((int)timeSpan.TotalMinutes != 0)
                        {
                            result = $"{timeSpan.Seconds:00}s {result}";
                        }
                        else
                        {
                            result = $"{timeSpan.Seconds}s {result}";
                        }

                        step_n = 0;
                        step_ss = 0;
                        timeSpanStep = TimeSpan.FromSeconds(0.0);
                        isNotZero = true;
                    }

                    if (timeSpanStep.Minutes != 0 || (isNotZero && ((int)timeSpan.TotalMinutes != 0)))
                    {
                        if ((int)timeSpan.TotalHours != 0)
                        {
                            result = $"{timeSpan.Minutes:00}min {result}";
                        }
                        else
                        {
                            result = $"{timeSpan.Minutes}min {result}";
                        }

                        step_n = 0;
                        step_ss = 0;
                        timeSpanStep = TimeSpan.FromSeconds(0.0);
                        isNotZero = true;
                    }

                    if (timeSpanStep.Hours != 0 || (isNotZero && ((int)timeSpan.TotalHours != 0)))
                    {
                        if ((int)timeSpan.TotalDays != 0)
                        {
                            result = $"{timeSpan.Hours:00}h {result}";
                        }
                        else
                        {
                            result = $"{timeSpan.Hours}h {result}";
                        }

                        step_n = 0;
                        step_ss = 0;
                        timeSpanStep = TimeSpan.FromSeconds(0.0);
                        isNotZero = true;
                    }

                    // Days are prepended whenever they are nonzero, whatever the step, and are
                    // never padded.
                    if (timeSpan.Days != 0)
                    {
                        result = $"{timeSpan.Days}d " + result;
                        isNotZero = true;
                    }
                }
            }
            else
            {
                // N0 uses the current culture's group separators, e.g. 12345 becomes "12,345" in
                // en-US.
                result = $"{lpos:N0}";
            }
            return result;
        }

        /*
         * カーソル印字用 時刻取得
         * teji_print関数をコピー
         */
        public static string GetXAxisScaleStringForCursorPrint(SamplingTime samplingTime,
                                                                long samplePoint,
                                                                long horizontalScale,
                                                                bool dateTimeEnable,
                                                                DateTime dateTime,
                                                                int displayBaseRateYDen,
                                                                int displayBaseRateYNum,
                                                                long printStartSamplePoint)
        {
            string result = string.Empty;

            long lpos = samplePoint;
            if (lpos < 0)
            {
                return string.Empty;
            }

            if (samplingTime.Value != SamplingTime.SamplingTimeSelect.EXTERNAL)
            {
                bool isNotZero = false;     // 最初の0以外の数値に達したかどうか

                if (horizontalScale <= 0)
                {
                    horizontalScale = 100;
                    isNotZero = true;
                }

                // Elapsed time includes the print start offset, so cursor position 0 stands for
                // printStartSamplePoint samples into the data.
                long wp = (lpos + printStartSamplePoint) * samplingTime.GetNs();
                // Two steps are computed, with offsets of 500 and 1000 scaled by Den/Num. The
                // arithmetic is integer and runs left to right, so 500 * Den / Num truncates
                // before the addition, and a Num of 0 throws DivideByZeroException. With
                // printStart 0, Den and Num 1, scale 100 and 1000 ns per sample, step_start is
                // 5000 and step_end is 10000.
                long step_start = ((long)printStartSamplePoint + 500 * displayBaseRateYDen / displayBaseRateYNum) / horizontalScale * samplingTime.GetNs();
                long step_end = ((long)printStartSamplePoint + 1000 * displayBaseRateYDen / displayBaseRateYNum) / horizontalScale * samplingTime.GetNs();

                long n = wp % 1000;
                long ss = (wp / 1000) % 1000;
                TimeSpan timeSpan = TimeSpan.FromMilliseconds(wp / 1000000);

                if (dateTimeEnable)
                {
                    // 絶対表示
                    DateTime dt = dateTime.Add(timeSpan);
                    result = DateTimeToString.GetString(dt, timeSpan.Milliseconds, (int)ss, (int)n, DateTimeToString.Paragraph.two);
                }
                else
                {
                    long step_n_start = step_start % 1000;
                    long step_ss_start = (step_start / 1000) % 1000;
                    step_start /= 1000000;
                    TimeSpan timeSpanStep_start = TimeSpan.FromMilliseconds(step_start);

                    long step_n_end = step_end % 1000;
                    long step_ss_end = (step_end / 1000) % 1000;
                    step_end /= 1000000;
                    TimeSpan timeSpanStep_end = TimeSpan.FromMilliseconds(step_end);

                    // A unit is started if either step is nonzero at that unit, so the label
                    // begins at the finer of the two steps' lowest units. The higher units then
                    // follow the same rules as the single-step formatter.
                    if (step_n_start != 0 || step_n_end != 0)
                    {
                        if (ss != 0 || timeSpan.TotalMilliseconds != 0.0)
                        {
                            result = n.ToString("000") + "ns";
                        }
                        else
                        {
                            result = n.ToString("F0") + "ns";
                        }

                        isNotZero = true;
                        step_n_start = 0;
                        step_ss_start = 0;
                        timeSpanStep_start = TimeSpan.FromSeconds(0.0);
                    step_n_end = 0;
                    step_ss_end = 0;
                    timeSpanStep_end = TimeSpan.FromSeconds(0.0);
                }

                if (step_ss_start != 0 || step_ss_end != 0 || (isNotZero && (ss != 0 || timeSpan.TotalMilliseconds != 0.0)))
                {
                    if ((int)timeSpan.TotalMilliseconds != 0)
                    {
                        result = $"{ss:000}μs {result}";
                    }
                    else
                    {
                        result = $"{ss}μs {result}";
                    }

                    step_n_start = 0;
                    step_ss_start = 0;
                    timeSpanStep_start = TimeSpan.FromSeconds(0.0);
                    step_n_end = 0;
                    step_ss_end = 0;
                    timeSpanStep_end = TimeSpan.FromSeconds(0.0);
                    isNotZero = true;
                }

                if (timeSpanStep_start.Milliseconds != 0 || timeSpanStep_end.Milliseconds != 0 || (isNotZero && ((int)timeSpan.TotalMilliseconds != 0)))
                {
                    if ((int)timeSpan.TotalSeconds != 0)
                    {
                        result = $"{timeSpan.Milliseconds:000}ms {result}";
                    }
                    else
                    {
                        result = $"{timeSpan.Milliseconds}ms {result}";
                    }

                    step_n_start = 0;
                    step_ss_start = 0;
                    timeSpanStep_start = TimeSpan.FromSeconds(0.0);
                    step_n_end = 0;
                    step_ss_end = 0;
                    timeSpanStep_end = TimeSpan.FromSeconds(0.0);
                    isNotZero = true;
                }

                if (timeSpanStep_start.Seconds != 0 || timeSpanStep_end.Seconds != 0 || (isNotZero && ((int)timeSpan.TotalSeconds != 0)))
                {
                    if ((int)timeSpan.TotalMinutes != 0)
                    {
                        result = $"{timeSpan.Seconds:00}s {result}";
                    }
                    else
                    {
                        result = $"{timeSpan.Seconds}s {result}";
                    }

                    step_n_start = 0;
                    step_ss_start = 0;
                    timeSpanStep_start = TimeSpan.FromSeconds(0.0);
                    step_n_end = 0;
                    step_ss_end = 0;
                    timeSpanStep_end = TimeSpan.FromSeconds(0.0);
                    isNotZero = true;
                }

                if (timeSpanStep_start.Minutes != 0 || timeSpanStep_end.Minutes != 0 || (isNotZero && ((int)timeSpan.TotalMinutes != 0)))
                {
                    if ((int)timeSpan.TotalHours != 0)
                    {
                        result = $"{timeSpan.Minutes:00}min {result}";
                    }
                    else
                    {
                        result = $"{timeSpan.Minutes}min {result}";
                    }

                    step_n_start = 0;
                    step_ss_start = 0;
                    timeSpanStep_start = TimeSpan.FromSeconds(0.0);
                    step_n_end = 0;
                    step_ss_end = 0;
                    timeSpanStep_end = TimeSpan.FromSeconds(0.0);
                    isNotZero = true;
                }

                if (timeSpanStep_start.Hours != 0 || timeSpanStep_end.Hours != 0 || (isNotZero && ((int)timeSpan.TotalHours != 0)))
                {
                    if ((int)timeSpan.TotalDays != 0)
                    {
                        result = $"{timeSpan.Hours:00}h {result}";
                    }
                    else
                    {
                        result = $"{timeSpan.Hours}h {result}";
                    }

                    step_n_start = 0;
                    step_ss_start = 0;
                    timeSpanStep_start = TimeSpan.FromSeconds(0.0);
                    step_n_end = 0;
                    step_ss_end = 0;
                    timeSpanStep_end = TimeSpan.FromSeconds(0.0);
                    isNotZero = true;
                }

                if (timeSpan.Days != 0)
                {
                    result = $"{timeSpan.Days}d " + result;
                    isNotZero = true;
                }
            }
            }
            else
            {
                // External sampling prints the absolute sample index, offset by the print start.
                result = $"{lpos + printStartSamplePoint:N0}";
            }
            return result;
        }

        // 指定サンプル点における数値を文字列にして返す
        public static string GetXAxisScaleString(long samplePoint)
        {
            // Unlike the two-string overload further down, this one turns a negative sample point
            // into an empty string.
            if (samplePoint < 0)
            {
                return string.Empty;
            }

            return $@"{samplePoint:N0}";
        }

        public static void GetXAxisScaleStringAllItem(SamplingTime samplingTime, long samplePoint, ref string string1, ref string string2)
        {
            // Relative two-line form: dateTimeEnable is false, so the default DateTime is ignored.
            GetXAxisScaleStringAllItem(samplingTime, samplePoint, ref string1, ref string2, false, new DateTime());
        }
        public static void GetXAxisScaleStringAllItem(SamplingTime samplingTime, long samplePoint, ref string string1, ref string string2, bool dateTimeEnable, DateTime dateTime)
        {
            string result = string.Empty;

            if (samplingTime.Value != SamplingTime.SamplingTimeSelect.EXTERNAL)
            {
                // Uses the same ns split as the single-line formatters, but there is no
                // negative-sample check before it.
                long wp = samplePoint * samplingTime.GetNs();

                long n = wp % 1000;
                long ss = (wp / 1000) % 1000;
                TimeSpan timeSpan = TimeSpan.FromMilliseconds(wp / 1000000);

                if (dateTimeEnable)
                {
                    // 絶対表示
                    DateTime dt = dateTime.Add(timeSpan);
                    // The ms argument here is dt.Millisecond, which includes the base dateTime's
                    // own milliseconds, whereas the single-line formatters pass
                    // timeSpan.Milliseconds. The formatted text is split into lines on
                    // Environment.NewLine.
                    string[] dtString = DateTimeToString.GetString(dt, dt.Millisecond, 
                        (int)ss, (int)n, DateTimeToString.Paragraph.two).Split(Environment.NewLine);
                    // With fewer than two lines, string1 and string2 keep whatever values the
                    // caller passed in, since they are ref parameters.
                    if (dtString.Length >= 2)
                    {
                        string1 = dtString[0];
                        string2 = dtString[1];
                    }
                }
                else
                {
                    // Zero and negative sample points get a fixed all-zero label of the same width
                    // as the formatted one.
                    if (samplePoint <= 0)
                    {
                        string1 = "000d 00h 00min 00s";
                        string2 = "000ms 000μs 000ns";
                    }
                    else
                    {
                        // Each field has a fixed minimum width. For example, 3,723,004,005,006 ns
                        // gives "000d 01h 02min 03s" and "004ms 005μs 006ns"; a day count above
                        // 999 widens the first field.
                        string1 = $"{timeSpan.Days:D3}d {timeSpan.Hours:D2}h {timeSpan.Minutes:D2}min {timeSpan.Seconds:D2}s";
                        string2 = $"{timeSpan.Milliseconds:D3}ms {ss:D3}μs {n:d3}ns";
                    }
                }
            }
            else
            {
                // External sampling has no time value, so the first line holds the grouped sample
                // count and the second line is empty.
                string1 = $"{samplePoint:N0}";
                string2 = string.Empty;
            }
        }


        // 指定サンプル点における数値を文字列にして返す
        public static void GetXAxisScaleStringAllItem(long samplePoint, ref string string1, ref string string2)
        {
            // There is no negative check here, so -5 gives "-5" rather than an empty string.
            string1 = $"{samplePoint:N0}";
            string2 = string.Empty;
        }



        public void SettingChListUnitEditButton_Click(object sender, RoutedEventArgs e)
        {
            //入力チャンネル名設定のViewを作成してWindowを表示する。
            var vm = new UctlSettingUnitListEdit();
            // The unit list editor gets this view model through Initialize before AddControl shows
            // it.
            vm.Initialize(this);
            AddControl(vm);
        }

        public void SettingChListAllChoiceButton_Click(object sender, RoutedEventArgs e)
        {
            // Replay mode raises the _Saisei event and every other state raises the _Monitor
            // event. With no subscribers, the null-conditional invoke does nothing.
            if (GUIDisplayState == GUIDisplayStateEnum.Replay)
            {
                SettingChListAllChoiceButtonClickEvent_Saisei?.Invoke(sender, new EventArgs());

            }
            else
            {
                SettingChListAllChoiceButtonClickEvent_Monitor?.Invoke(sender, new EventArgs());

            }
        }

        public void SettingChListAllReleaseButton_Click(object sender, RoutedEventArgs e)
        {
            // Routed by display state in the same way as the select-all handler.
            if (GUIDisplayState == GUIDisplayStateEnum.Replay)
            {
                SettingChListAllReleaseButtonClickEvent_Saisei?.Invoke(sender, new EventArgs());
            }
            else
            {
                SettingChListAllReleaseButtonClickEvent_Monitor?.Invoke(sender, new EventArgs());
            }
        }

        // メインページ開始時（モニタ）にリアルタイム記録設定を送信
        public void PrintYTStartReadyMonitor(RAPrinter.DataSpeed dataSpeed, Sheet sheetSetting)
        {
            // Slot 0 of Ordering holds the header text and slot 1 holds the channel name position.
            // A slot that is not set keeps the default that AnnotationInfo gives it.
            AnnotationInfo annotationInfo = new AnnotationInfo();

            // ReadyCommand プリント ヘッダ文字列編集
            if (PrintHeaderTextEnableMonitor)
            {
                annotationInfo.Ordering[0] = AnnotationInfo.AnnotationType.Text;
                // All header text lines are joined into one string, separated by
                // Environment.NewLine.
                annotationInfo.Text = string.Join(Environment.NewLine, PrintHeaderViewModel.PrintTextMonitorList);
            }

            if (PrintHeaderChannelNameEnableMonitor)
            {
                // A position other than Center or ZeroPoint leaves slot 1 unset, but Sheet is
                // still assigned. The sheet is attached only when channel names are enabled.
                switch (PrintChNamePositionMonitor)
                {
                    case ChNamePrintPositionEnum.Center:
                        annotationInfo.Ordering[1] = AnnotationInfo.AnnotationType.ChannelNameCenter;
                        break;
                    case ChNamePrintPositionEnum.ZeroPoint:
                        annotationInfo.Ordering[1] = AnnotationInfo.AnnotationType.ChannelNameZeroPosition;
                        break;
                }
                annotationInfo.Sheet = sheetSetting;
            }

            MainControl.BuiltInPrinter.SetYTScrollPrintReady(dataSpeed, annotationInfo);
        }

        // メインページ終了時（モニタ）にリアルタイム記録設定を送信
        public void PrintYTStopMonitor(Sheet sheetSetting)
        {
            AnnotationInfo annotationInfo = new AnnotationInfo();

            // The footer order differs from the header: slot 0 holds the scale, with its sheet,
            // and slot 1 holds the footer text.
            if (_PrintFooterScaleEnableMonitor == true)
            {
                annotationInfo.Ordering[0] = AnnotationInfo.AnnotationType.Scale;
                annotationInfo.Sheet = sheetSetting;
            }

            // FooterCommand プリント フッタ文字列編集
            if (PrintFooterTextEnableMonitor)
            {
                annotationInfo.Ordering[1] = AnnotationInfo.AnnotationType.Text;
                annotationInfo.Text = string.Join(Environment.NewLine, PrintFooterViewModel.PrintTextMonitorList);
            }

            // プリント フッタ情報
            MainControl.BuiltInPrinter.SetPrintClose(annotationInfo, FeedLengthMonitor);
        }

        // メインページ開始時（再生）にリアルタイム記録設定を送信
        public void PrintYTStartReadySaisei(RAPrinter.DataSpeed dataSpeed)
        {
            // The AnnotationInfo sent here is the one returned by the public SetHeaderInfoSaisei.
            AnnotationInfo annotationInfo = SetHeaderInfoSaisei();

            MainControl.BuiltInPrinter.SetYTScrollPrintReady(dataSpeed, annotationInfo);
        }

        /// <summary>
        /// Same layout as the monitor header, but it reads the replay flags and list and uses
        /// SheetSettingReplay instead of a parameter.
        /// </summary>
        public AnnotationInfo SetHeaderInfoSaisei()
        {
            AnnotationInfo annotationInfo = new AnnotationInfo();

            // ReadyCommand プリント ヘッダ文字列編集
            if (PrintHeaderTextEnableSaisei)
            {
                annotationInfo.Ordering[0] = AnnotationInfo.AnnotationType.Text;
                annotationInfo.Text = string.Join(Environment.NewLine, PrintHeaderViewModel.PrintTextSaiseiList);
            }

            if (PrintHeaderChannelNameEnableSaisei)
            {
                switch (PrintChNamePositionSaisei)
                {
                    case ChNamePrintPositionEnum.Center:
                        annotationInfo.Ordering[1] = AnnotationInfo.AnnotationType.ChannelNameCenter;
                        break;
                    case ChNamePrintPositionEnum.ZeroPoint:
                        annotationInfo.Ordering[1] = AnnotationInfo.AnnotationType.ChannelNameZeroPosition;
                        break;
                }
                annotationInfo.Sheet = SheetSettingReplay;

            }
            return annotationInfo;
        }


        // メインページ終了時（再生）にリアルタイム記録設定を送信
        public void PrintYTStopSaisei()
        {
            AnnotationInfo annotationInfo = SetFooterInfoSaisei();

            // アノテーション情報
            // プリント フッタ情報
            MainControl.BuiltInPrinter.SetPrintClose(annotationInfo, FeedLengthSaisei, 1);
        }


        /// <summary>
        /// Replay footer: the scale goes in slot 0 with SheetSettingReplay, and the replay footer
        /// text goes in slot 1.
        /// </summary>
        public AnnotationInfo SetFooterInfoSaisei()
        {
            AnnotationInfo annotationInfo = new AnnotationInfo();

            if (_PrintFooterScaleEnableSaisei == true)
            {
                annotationInfo.Ordering[0] = AnnotationInfo.AnnotationType.Scale;
                annotationInfo.Sheet = SheetSettingReplay;
            }

            // FooterCommand プリント フッタ文字列編集
            if (PrintFooterTextEnableSaisei)
            {
                annotationInfo.Ordering[1] = AnnotationInfo.AnnotationType.Text;
                annotationInfo.Text = string.Join(Environment.NewLine, PrintFooterViewModel.PrintTextSaiseiList);
            }
            return annotationInfo;
        }

        /// <summary>
        /// Walks every slot index below Constant.SlotNum, so rA3100.Slot must have at least that
        /// many entries. Null slots, slots not Inserted or NewInserted, and null channels are
        /// skipped.
        /// </summary>
        public void UpdateChannelView(RA3100Structure rA3100)
        {
            {
                // スロットを調べてチャンネルのViewを更新する。
                for (int SlotNo = 0; SlotNo < Constant.SlotNum; SlotNo++)
                {
                    Slot slot = rA3100.Slot[SlotNo];

                    // スロットの空き状態を画面表示
                    if (slot is not null)
                    {
                        if (slot.Status == Slot.SlotStatus.Inserted
                            || slot.Status == Slot.SlotStatus.NewInserted)
                        {
                            {
                                // Reads ChannelNum entries, so Channels must hold at least that
                                // many.
                                for (int x = 0; x < slot.Module.ChannelNum; x++)
                                {
                                    Channel channel = slot.Module.Channels[x];
                                    channel?.UpdateView();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 自動削除が有効になったら警告ダイアログを出す (BackGroundSearch が 2 秒まで状態を待って表示する)。
        /// </summary>
        public async Task ShowDialogAsyncAutoDeleteActive()
        {
            await BackGroundSearch();
        }

        /// <summary>
        /// Returns mode, error, reply text and the index of the failing parameter. On success the
        /// index is -1.
        /// </summary>
        public static (Models.ComRACentral.UICommandMode, Models.ComRACentral.UICommandErr, string, int) UIGetCommandAnnotationTextSetting(string[] paramArray, RA3100Structure rA3100, MainPageViewModel viewModel)
        {
            int selectIndex;
            int rowIndex;
            int index = 0;
            // A missing or empty first parameter gives ParamDefect. A non-number, or a value
            // outside 0–2, gives RangeOver.
            if (paramArray.Length <= index || paramArray[index] == string.Empty)
            {
                // パラメータ欠落
                return (Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.ParamDefect, "", index);
            }
            else if (!int.TryParse(paramArray[index], out selectIndex) || selectIndex < 0 || selectIndex > 2)
            {
                // 指定範囲外
                return (Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, "", index);
            }
            index = 1;
            // The second parameter is a 1-based row from 1 to 86 and is checked the same way.
            if (paramArray.Length <= index || paramArray[index] == string.Empty)
            {
                // パラメータ欠落
                return (Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.ParamDefect, "", index);
            }
            else if (!int.TryParse(paramArray[index], out rowIndex) || rowIndex < 1 || rowIndex > 86)
            {
                // 指定範囲外
                return (Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, "", index);
            }

            string getdata = string.Empty;

            switch (selectIndex)
            {
                case 0:
                    // ヘッダ文字列
                    getdata = viewModel.PrintHeaderViewModel.PrintTextMonitorList[rowIndex - 1];
                    break;
                case 1:
                    // アノテーション
                    getdata = viewModel.PrintAnnotationViewModel.PrintTextMonitorList[rowIndex - 1];
                    break;
                case 2:
                    // フッタ文字列
                    getdata = viewModel.PrintFooterViewModel.PrintTextMonitorList[rowIndex - 1];
                    break;
            }

            // The reply echoes both parameters as received, then the text wrapped in char 2 and
            // char 3. For example, "1" and "3" give "1,3," followed by the wrapped text.
            string retData = paramArray[0] + "," + paramArray[1] + "," + (char)2 +
                                getdata + (char)3;

            return (Models.ComRACentral.UICommandMode.ACK, Models.ComRACentral.UICommandErr.None, retData, -1);
        }


        /// <summary>
        /// Validates an annotation text set command without applying it. The bool is false on every
        /// NAK and true on success.
        /// </summary>
        public static (bool, Models.ComRACentral.UICommandMode, Models.ComRACentral.UICommandErr, string, int) UICommandAnnotationTextSettingCheck(
            string[] paramArray, RA3100Structure rA3100)
        {
            int selectIndex;
            int rowIndex;
            int index = 0;
            int optionIndex = 0;

            index = 0;
            if (paramArray.Length <= index || paramArray[index + optionIndex] == string.Empty)
            {
                // パラメータ欠落
                return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.ParamDefect, "", index);

            }
            else if (paramArray[index + optionIndex] != "F")
            {
                if (!int.TryParse(paramArray[index + optionIndex], out selectIndex) || selectIndex < 0 || selectIndex > 2)
                {
                    // 指定範囲外
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, "", index);
                }
            }
            index = 1;
            if (paramArray.Length <= index || paramArray[index + optionIndex] == string.Empty)
            {
                // パラメータ欠落
                return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.ParamDefect, "", index);
            }
            else if (paramArray[index + optionIndex] != "F")
            {
                if (!int.TryParse(paramArray[index + optionIndex], out rowIndex) || rowIndex < 1 || rowIndex > 86)
                {
                    // 指定範囲外
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, "", index);
                }
            }

            index = 2;
            // A command with only two parameters is accepted, and so is one with an empty third
            // parameter.
            if (paramArray.Length <= index)
            {
                return (true, Models.ComRACentral.UICommandMode.ACK, Models.ComRACentral.UICommandErr.None, "", 0);
            }
            else if (paramArray[index] != string.Empty)
            {
                string getdata = string.Empty;

                // A non-empty text parameter must start with char 0x02.
                if (paramArray[index][0] != 0x02)
                {
                    // 指定範囲外
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, "", index);
                }

                bool endFlag = false;
                // 改行が付加している可能性があるのでパラメータ数分を取得
                int i = 0;
                for (i = index; i < paramArray.Length; i++)
                {
                    for (int c = 0; c < paramArray[i].Length; c++)
                    {
                        if (paramArray[i][c] == 0x03)
                        {
                            getdata += paramArray[i][c];
                            endFlag = true;
                            break;
                        }
                        getdata += paramArray[i][c];
                    }
                    if (endFlag)
                    {
                        break;
                    }
                    else
                    {
                        getdata += ",";
                    }
                }

                // If no terminating char 0x03 is found in any element, the command is rejected
                // with RangeOver.
                if (!endFlag)
                {
                    // 指定範囲外
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, "", index);

                }

                // The 62-character limit counts both wrapper characters, leaving room for 60
                // characters of text.
                if (getdata.Length > 62)
                {
                    // 指定範囲外
                    return (false, Models.ComRACentral.UICommandMode.NAK, Models.ComRACentral.UICommandErr.RangeOver, "", index);
                }
                optionIndex = i - index;
            }
            return (true, Models.ComRACentral.UICommandMode.ACK, Models.ComRACentral.UICommandErr.None, "", 0);
        }

        /*
         * カラーバーの縮小率変更 for PC
         * 1：横幅50％　2：75％（未使用）　3：100％　4：125％（標準）　5：デフォルト125％
         */
        public (Models.ComRACentral.UICommandMode, Models.ComRACentral.UICommandErr, string, int) UIGetCommandThumbnailSetting(string[] paramArray)
        {
            String channelName = string.Empty;
            String unit = string.Empty;
            // Without a target channel, both fields stay empty and the reply is ",," followed by
            // the scale index. The slot number is reported 1-based.
            if (FooterThumbnail.TargetChannel != null)
            {
                channelName = (FooterThumbnail.TargetChannel.SlotNo + 1).ToString();
                unit = FooterThumbnail.TargetChannel.ChNoForView;
            }
            String retData = channelName + "," + unit + "," + _ThumbnailSelectScaleIndex;
            return (Models.ComRACentral.UICommandMode.ACK, Models.ComRACentral.UICommandErr.None, retData, -1);
        }
    }
}
