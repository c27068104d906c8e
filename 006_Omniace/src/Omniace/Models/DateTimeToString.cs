/*
 * Converts DateTime values to and from the text shown in measurement fields. The pattern is chosen
 * by the current UI culture name: ja and zh-CN use a 24-hour, year-first pattern. ko and zh-TW use
 * a year-first pattern with an AM/PM marker. Every other culture uses a month-first, 12-hour
 * pattern. The public GetString overloads map their options onto one private formatter, which can
 * also append the seconds with millisecond, microsecond and nanosecond groups on the same line or
 * on a new line. StringtoDateTime parses the minute and second patterns back, and the string
 * overload first decodes three compact timestamp layouts before formatting.
 */
using System;
using Windows.ApplicationModel.Resources;
using Windows.Globalization;

namespace Omniace.Models
{
    /// <summary>
    /// 時刻情報を計測欄表示用に整形した文字列に変換する機能を提供します。
    /// </summary>
    public static class DateTimeToString
    {
        /// <summary>
        /// 整形後の文字列に秒情報を含むか
        /// </summary>
        public enum DisplayUpTo
        {
            /// <summary>
            /// 【年/月/日 時分】
            /// </summary>
            Minutes = 0,

            /// <summary>
            /// 【年/月/日 時分秒】
            /// </summary>
            Seconds = 1,
        }

        /// <summary>
        /// 分以下まで表示する
        /// </summary>
        private enum NanoDisplayUpTo
        {
            /// <summary>
            /// 【年/月/日 時分】
            /// </summary>
            Minutes = 0,

            /// <summary>
            /// 【年/月/日 時分秒】
            /// </summary>
            Seconds = 1,

            /// <summary>
            /// 【年/月/日 時分】 秒.ミリ秒 マイクロ秒 ナノ秒 s
            /// </summary>
            NanoOneParagraph = 2,

            /// <summary>
            /// 【年/月/日 時分<改行>秒.ミリ秒 マイクロ秒 ナノ秒】 s
            /// </summary>
            NanoTwoParagraph = 3,
        }

        /// <summary>
        /// 分以下まで表示する
        /// </summary>
        public enum Paragraph
        {
            /// <summary>
            /// 【年/月/日 時分】 秒.ミリ秒 マイクロ秒 ナノ秒 s
            /// </summary>
            one = 0,

            /// <summary>
            /// 【年/月/日 時分<改行>秒.ミリ秒 マイクロ秒 ナノ秒】 s
            /// </summary>
            two = 1,
        }

        /// <summary>
        /// -UwpApp.YearZeroMarginを加味していないDateTimeを、計測欄に表示する
        ///  yyyy/MM/dd HH:mm:ss  表示
        /// </summary>
        /// <param name="dt">変換対象の時刻(UTCなど)</param>
        /// <param name="dut">表示する時刻(分/秒)</param>
        /// <returns>整形された文字列</returns>
        public static string GetString(DateTime dt, DisplayUpTo dut)
        {
            string str = string.Empty;

            // The sub-second parts are passed as zero because they are printed only by the nano
            // modes. Minutes and Seconds output therefore never shows them. An undefined
            // DisplayUpTo value reaches default and the method returns an empty string.
            switch (dut)
            {
                case DisplayUpTo.Minutes:
                    {
                        str = DateTimeToString.GetString(dt, 0, 0, 0, NanoDisplayUpTo.Minutes);
                        break;
                    }

                case DisplayUpTo.Seconds:
                    {
                        str = DateTimeToString.GetString(dt, 0, 0, 0, NanoDisplayUpTo.Seconds);
                        break;
                    }

                default:
                    break;
            }

            return str;
        }

        /// <summary>
        /// 秒まで表示。秒以下が設定されているとき、それが表示できるようにParagraphを用いる。
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="ms"></param>
        /// <param name="us"></param>
        /// <param name="ns"></param>
        /// <param name="paragraph">改行の使い方</param>
        /// <returns></returns>
        public static string GetString(DateTime dt, int ms, int us, int ns, Paragraph paragraph)
        {
            string str = string.Empty;

            // Paragraph.one puts the seconds group after a space and two puts it after
            // Environment.NewLine. Any other value leaves str empty.
            switch (paragraph)
            {
                case Paragraph.one:
                    {
                        str = GetString(dt, ms, us, ns, NanoDisplayUpTo.NanoOneParagraph);
                        break;
                    }

                case Paragraph.two:
                    {
                        str = GetString(dt, ms, us, ns, NanoDisplayUpTo.NanoTwoParagraph);
                        break;
                    }

                default:
                    break;
            }

            return str;
        }

        /// <summary>
        /// -UwpApp.YearZeroMarginを加味していないDateTimeを、計測欄に表示する
        ///  yyyy/MM/dd HH:mm:ss  ミリ秒 マイクロ秒 ナノ秒  表示
        /// </summary>
        /// <param name="dt">変換対象の時刻(UTCなど)</param>
        /// <param name="ms">ミリ秒 n %   1000</param>
        /// <param name="us">マイクロ秒 ns %   1000</param>
        /// <param name="ns">ナノ秒 (ns %   1000</param>
        /// <param name="dut">表示する時刻の設定</param>
        /// <returns>整形された文字列</returns>
        private static string GetString(DateTime dt, int ms, int us, int ns, NanoDisplayUpTo dut)
        {
            string str = string.Empty;
            _ = string.Empty;
            // This is the separator between the minute part and the seconds group. Only the nano
            // modes use it, and they overwrite it below.
            string br = " ";
            // The pattern is selected by exact match on the UI culture name, so any name not
            // listed here, including other regional variants, falls to the month-first default. In
            // these custom patterns .NET replaces '/' and ':' with the current culture's
            // separators and tt with its AM/PM designator.
            string resourceCode = System.Globalization.CultureInfo.CurrentUICulture.Name;
            string language = ApplicationLanguages.Languages[0];
            bool zone = false;

            switch (resourceCode)
            {
                case "ja":
                case "ja-JP":
                    {
                        if (dut == NanoDisplayUpTo.Minutes)
                        {
                            str = dt.ToString("yyyy/MM/dd HH:mm");
                        }
                        else if (dut == NanoDisplayUpTo.Seconds)
                        {
                            str = dt.ToString("yyyy/MM/dd HH:mm:ss");
                        }
                        else if ((dut == NanoDisplayUpTo.NanoOneParagraph) || (dut == NanoDisplayUpTo.NanoTwoParagraph))
                        {
                            // The nano modes stop at minutes here because the seconds are appended
                            // later together with the sub-second groups.
                            str = dt.ToString("yyyy/MM/dd HH:mm");
                        }

                        break;
                    }

                case "ko":
                case "ko-KR":
                    {
                        if (dut == NanoDisplayUpTo.Minutes)
                        {
                            // tt precedes the hour, so the AM/PM marker comes before the time,
                            // followed by a 12-hour clock.
                            str = dt.ToString("yyyy-MM-dd tt hh:mm");
                        }
                        else if (dut == NanoDisplayUpTo.Seconds)
                        {
                            str = dt.ToString("yyyy-MM-dd tt hh:mm:ss");
                        }
                        else if ((dut == NanoDisplayUpTo.NanoOneParagraph) || (dut == NanoDisplayUpTo.NanoTwoParagraph))
                        {
                            str = dt.ToString("yyyy-MM-dd tt hh:mm");
                        }

                        break;
                    }

                case "zh-CN":
                    {
                        if (dut == NanoDisplayUpTo.Minutes)
                        {
                            str = dt.ToString("yyyy/MM/dd HH:mm");
                        }
                        else if (dut == NanoDisplayUpTo.Seconds)
                        {
                            str = dt.ToString("yyyy/MM/dd HH:mm:ss");
                        }
                        else if ((dut == NanoDisplayUpTo.NanoOneParagraph) || (dut == NanoDisplayUpTo.NanoTwoParagraph))
                        {
                            str = dt.ToString("yyyy/MM/dd HH:mm");
                        }

                        break;
                    }

                case "zh-TW":
                    {
                        if (dut == NanoDisplayUpTo.Minutes)
                        {
                            str = dt.ToString("yyyy/MM/dd tt hh:mm");
                        }
                        else if (dut == NanoDisplayUpTo.Seconds)
                        {
                            str = dt.ToString("yyyy/MM/dd tt hh:mm:ss");
                        }
                        else if ((dut == NanoDisplayUpTo.NanoOneParagraph) || (dut == NanoDisplayUpTo.NanoTwoParagraph))
                        {
                            str = dt.ToString("yyyy/MM/dd tt hh:mm");
                        }

                        break;
                    }

                default:
                    // Marks that this culture's pattern puts tt after the time. The nano branch
                    // below leaves tt out of the minute part and appends it after the seconds
                    // group, so the marker still ends the string.
                    zone = true;
                    {
                        if (dut == NanoDisplayUpTo.Minutes)
                        {
                            str = dt.ToString("MM/dd/yyyy hh:mm tt");
                        }
                        else if (dut == NanoDisplayUpTo.Seconds)
                        {
                            str = dt.ToString("MM/dd/yyyy hh:mm:ss tt");
                        }
                        else if ((dut == NanoDisplayUpTo.NanoOneParagraph) || (dut == NanoDisplayUpTo.NanoTwoParagraph))
                        {
                            str = dt.ToString("MM/dd/yyyy hh:mm");
                        }

                        break;
                    }
            }

            // Example: 2020/03/28 16:45:48 with ms 5, us 12, ns 300 under ja and NanoOneParagraph
            // gives "2020/03/28 16:45 48.005 012 300s". NanoTwoParagraph puts a line break where
            // the space before 48 is.
            if ((dut == NanoDisplayUpTo.NanoOneParagraph) || (dut == NanoDisplayUpTo.NanoTwoParagraph))
            {
                if (dut == NanoDisplayUpTo.NanoOneParagraph)
                {
                    br = " ";
                }
                else if (dut == NanoDisplayUpTo.NanoTwoParagraph)
                {
                    br = Environment.NewLine;
                }

                // dt.Second is not zero-padded, while each sub-second group is padded to three
                // digits. With second 7, ms 5, us 12 and ns 300 the tail is "7.005 012 300s". D3
                // sets only a minimum width, so a value above 999 is printed in full.
                str = str + br + dt.Second.ToString() + "." + ms.ToString("D3") + " " + us.ToString("D3") + " " + ns.ToString("D3") + "s";

                if (zone)
                {
                    // For en-US and NanoTwoParagraph, the 16:45:48 example becomes "03/28/2020
                    // 04:45", a new line, then "48.005 012 300s PM".
                    str += dt.ToString(" tt");
                }
            }

            return str;
        }

        /// <summary>
        /// 計測欄表示用に整形した文字列を逆変換する
        /// </summary>
        /// <param name="str">計測欄表示用に整形した文字列</param>
        /// <param name="dut">整形された文字列に含まれる情報(分/秒)</param>
        /// <returns></returns>
        public static DateTime StringtoDateTime(string str, DisplayUpTo dut)
        {
            // The culture switch mirrors the formatter's Minutes and Seconds patterns so that its
            // output parses back. ParseExact with a null provider takes the separators and AM/PM
            // designators from the current culture. Strings from the nano modes carry extra text
            // and match none of these patterns.
            string resourceCode = System.Globalization.CultureInfo.CurrentUICulture.Name;
            DateTime dateTime;
            // new DateTime() equals DateTime.MinValue, so an undefined dut returns the same value
            // as a failed parse.
            dateTime = new DateTime();
            try
            {

                switch (resourceCode)
                {
                    case "ja":
                    case "ja-JP":
                        {
                            if (dut == DisplayUpTo.Minutes)
                            {
                                dateTime = DateTime.ParseExact(str, "yyyy/MM/dd HH:mm", null);
                            }
                            else if (dut == DisplayUpTo.Seconds)
                            {
                                dateTime = DateTime.ParseExact(str, "yyyy/MM/dd HH:mm:ss", null);
                            }

                            break;
                        }

                    case "ko":
                    case "ko-KR":
                        {
                            if (dut == DisplayUpTo.Minutes)
                            {
                                dateTime = DateTime.ParseExact(str, "yyyy-MM-dd tt hh:mm", null);
                            }
                            else if (dut == DisplayUpTo.Seconds)
                            {
                                dateTime = DateTime.ParseExact(str, "yyyy-MM-dd tt hh:mm:ss", null);
                            }

                            break;
                        }

                    case "zh-CN":
                        {
                            if (dut == DisplayUpTo.Minutes)
                            {
                                dateTime = DateTime.ParseExact(str, "yyyy/MM/dd HH:mm", null);
                            }
                            else if (dut == DisplayUpTo.Seconds)
                            {
                                dateTime = DateTime.ParseExact(str, "yyyy/MM/dd HH:mm:ss", null);
                            }

                            break;
                        }

                    case "zh-TW":
                        {
                            if (dut == DisplayUpTo.Minutes)
                            {
                                dateTime = DateTime.ParseExact(str, "yyyy/MM/dd tt hh:mm", null);
                            }
                            else if (dut == DisplayUpTo.Seconds)
                            {
                                dateTime = DateTime.ParseExact(str, "yyyy/MM/dd tt hh:mm:ss", null);
                            }

                            break;
                        }

                    default:
                        {
                            if (dut == DisplayUpTo.Minutes)
                            {
                                dateTime = DateTime.ParseExact(str, "MM/dd/yyyy hh:mm tt", null);
                            }
                            else if (dut == DisplayUpTo.Seconds)
                            {
                                dateTime = DateTime.ParseExact(str, "MM/dd/yyyy hh:mm:ss tt", null);
                            }

                            break;
                        }
                }
            }
            catch
            {
                // Any parse failure, including a null or mismatching string, comes back as
                // DateTime.MinValue instead of an exception, so callers must test for that value.
                return DateTime.MinValue;
            }

            return dateTime;
        }

        /// <summary>
        /// 日時文字列取得機能
        /// </summary>
        public enum DateTimeStrType
        {
            /// <summary>
            /// 数字のみ 20200328164548
            /// </summary>
            NumOnly = 0,

            /// <summary>
            /// デリミタあり 2020/03/28 16:45:48
            /// </summary>
            WithDelimiter = 1,

            /// <summary>
            /// ハイフンあり 20200328-164548
            /// </summary>
            WithHyphen = 2
        }

        /// <summary>
        /// -UwpApp.YearZeroMarginを加味していないDateTimeを、計測欄に表示する
        ///  yyyy/MM/dd HH:mm:ss  表示
        /// </summary>
        /// <param name="dateTime">変換対象の時刻(UTCなど)</param>
        /// <param name="strType">指定する時刻文字列の種類</param>
        /// <param name="displayUpTo">表示する時刻(分/秒)</param>
        /// <returns>文字列変換結果</returns>
        public static string GetString(string dateTime, DateTimeStrType strType, DisplayUpTo displayUpTo)
        {
            string dtStr;
            try
            {
                // Each layout is first decoded into a DateTime and then formatted with the culture
                // pattern from the first GetString overload.
                switch (strType)
                {
                    case DateTimeStrType.NumOnly:
                        dtStr = GetString(GetDateTimeFromNumOnly(dateTime), displayUpTo);
                        break;
                    case DateTimeStrType.WithDelimiter:
                        // GetDateTimeFromWithDelimiter catches its own errors. A malformed
                        // delimited string therefore yields DateTime.MinValue formatted as a date,
                        // not the fallback text.
                        dtStr = GetString(GetDateTimeFromWithDelimiter(dateTime), displayUpTo);
                        break;
                    case DateTimeStrType.WithHyphen:
                        dtStr = GetString(GetDateTimeFromWithHyphen(dateTime), displayUpTo);
                        break;
                    default:
                        // An undefined strType gets the localized text stored under the resource
                        // key UnspecifiedDatetimeString.
                        dtStr = ResourceLoader.GetForViewIndependentUse().GetString("UnspecifiedDatetimeString");
                        break;
                }
            }
            catch
            {
                // The NumOnly and WithHyphen decoders throw on short or non-numeric input or an
                // impossible date. This catch turns any such failure into the localized
                // unspecified-date text.
                dtStr = ResourceLoader.GetForViewIndependentUse().GetString("UnspecifiedDatetimeString");
            }
            return dtStr;
        }

        /// <summary>
        /// Splits on one space, then on '/' and ':'. For example, "2020/03/28 16:45:48" gives
        /// 2020-03-28 16:45:48, and the parts need not be zero-padded. Missing parts, a doubled
        /// space or out-of-range values return DateTime.MinValue.
        /// </summary>
        public static DateTime GetDateTimeFromWithDelimiter(string dateTime)
        {
            try
            {
                string[] dt = dateTime.Split(' ');
                string[] date = dt[0].Split('/');
                string[] time = dt[1].Split(':');
                return new DateTime(int.Parse(date[0]), int.Parse(date[1]), int.Parse(date[2]),
                    int.Parse(time[0]), int.Parse(time[1]), int.Parse(time[2]));
            }
            catch
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Reads fixed positions of a 14-digit string. For "20200328164548" the year is at 0–3
        /// (2020), month 4–5 (03), day 6–7 (28), hour 8–9 (16), minute 10–11 (45) and second 12–13
        /// (48). Characters after index 13 are ignored, and shorter input or invalid values throw
        /// to the caller.
        /// </summary>
        private static DateTime GetDateTimeFromNumOnly(string dateTime) => new DateTime(
            int.Parse(dateTime.Substring(0, 4)),
            int.Parse(dateTime.Substring(4, 2)),
            int.Parse(dateTime.Substring(6, 2)),
            int.Parse(dateTime.Substring(8, 2)),
            int.Parse(dateTime.Substring(10, 2)),
            int.Parse(dateTime.Substring(12, 2))
            );

        /// <summary>
        /// Same as NumOnly, but the time offsets shift by one to skip the character at index 8. For
        /// "20200328-164548" the hour is read from 9, the minute from 11 and the second from 13.
        /// The character at index 8 is not checked.
        /// </summary>
        private static DateTime GetDateTimeFromWithHyphen(string dateTime) => new DateTime(
            int.Parse(dateTime.Substring(0, 4)),
            int.Parse(dateTime.Substring(4, 2)),
            int.Parse(dateTime.Substring(6, 2)),
            int.Parse(dateTime.Substring(9, 2)),
            int.Parse(dateTime.Substring(11, 2)),
            int.Parse(dateTime.Substring(13, 2))
            );

    }
}
