/*
 * Models one sampling-rate setting for chart recording. An enum value picks one of 26 fixed rates,
 * a user-defined rate or an external clock, and the other members derive their results from it by
 * switching on Value. GetNs turns the choice into a sample period in nanoseconds. The private
 * SamplingTimeConvertDisplayScale reuses that period to keep DisplayUnit and
 * DisplayConvertScaleFromSample current, and only the parameterless constructor and the Value
 * setter call it. The remaining methods map the same choice to localized resource strings or
 * literal text for screens, buttons, Excel sheets, prints and CSV, and also to a print scale and
 * an AnySpeed chart feed, reading the AnySpeed property and UserSamplingTime when the mode is
 * USER.
 */
using System;
using System.Text;

using Prism.Mvvm;
using System.ComponentModel;
using Windows.System.Profile;

namespace Omniace.Models
{
    /// <summary>
    /// Only the Value setter raises a change notification. DisplayUnit and
    /// DisplayConvertScaleFromSample are updated before it fires, and every string and number
    /// method reads Value afresh on each call, so none of them holds a stale copy of the rate.
    /// </summary>
    public class SamplingTime : BindableBase
    {
        /// <summary>
        /// Codes 0 to 25 are consecutive and run from the slowest rate to the fastest. Each
        /// Description shows the per-division time with the sampling rate in brackets. The non-rate
        /// modes sit at 48 and 63 to 65, so code that casts integers to this enum or loops over
        /// codes must not assume a contiguous range.
        /// </summary>
        public enum SamplingTimeSelect
        {
            /// <summary>
            /// For every fixed rate the two numbers in the Description give 100 samples per
            /// division. For example, 10 S/min × 10 min/div = 100, and at the other end 20 MS/s × 5
            /// μs/div = 100.
            /// </summary>
            [Description("10min/div(10S/min)")]
            S0_167Hz = 0, //10min/10divs 

            [Description("5min/div(20S/min)")]
            S0_333Hz = 1, //5min/5divs

            [Description("2min/div(50S/min)")]
            S0_833Hz = 2, //2min/2divs

            /// <summary>
            /// The Descriptions switch here from per-minute to per-second rates. GetNs gives
            /// 1,000,000,000 ns for this member, and 100 samples of 1 s fill the 100 s division.
            /// </summary>
            [Description("100s/div(1S/s)")]
            S1Hz = 3, //100s/divs

            [Description("50s/div(2S/s)")]
            S2Hz = 4, //50s/div 

            [Description("20s/div(5S/s)")]
            S5Hz = 5, //20s/div 

            [Description("10s/div(10S/s)")]
            S10Hz = 6, //10s/10divs

            [Description("5s/div(20S/s)")]
            S20Hz = 7, //5s/5divs 

            [Description("2s/div(50S/s)")]
            S50Hz = 8, //2s/2divs

            [Description("1s/div(100S/s)")]
            S100Hz = 9,

            [Description("500ms/div(200S/s)")]
            S200Hz = 10,

            [Description("200ms/div(500S/s)")]
            S500Hz = 11,//200ms/div

            [Description("100ms/div(1kS/s)")]
            S1kHz = 12,//100ms/div

            [Description("50ms/div(2kS/s)")]
            S2kHz = 13,//50ms/div

            [Description("20ms/div(5kS/s)")]
            S5kHz = 14, //20ms/div

            [Description("10ms/div(10kS/s)")]
            S10kHz = 15,//10ms/div

            [Description("5ms/div(20kS/s)")]
            S20kHz = 16,//5ms/div

            [Description("2ms/div(50kS/s)")]
            S50kHz = 17,//2ms/div

            [Description("1ms/div(100kS/s)")]
            S100kHz = 18,//1ms/div

            [Description("500μs/div(200kS/s)")]
            S200kHz = 19,//500μs/div

            [Description("200μs/div(500kS/s)")]
            S500kHz = 20,//200μs/div

            [Description("100μs/div(1MS/s)")]
            S1MHz = 21,//100μs/div

            [Description("50μs/div(2MS/s)")]
            S2MHz = 22,//50μs/div

            [Description("20μs/div(5MS/s)")]
            S5MHz = 23,//20μs/div

            [Description("10μs/div(10MS/s)")]
            S10MHz = 24,//10μs/div

            [Description("5μs/div(20MS/s)")]
            S20MHz = 25,//5μs/div

            /// <summary>
            /// USER takes its period from UserSamplingTime in GetNs. It takes its feed text and its
            /// print scale from the AnySpeed property instead of from a fixed table.
            /// </summary>
            [Description("User")]
            USER = 48,

            /// <summary>
            /// EXTERNAL is the only external mode that SamplingTimeConvertDisplayScale handles, and
            /// the only one with a resource text in the string methods.
            /// </summary>
            [Description("Ext")]
            EXTERNAL = 63,

            /// <summary>
            /// EXTERNALSSD and EXTERNALPRT carry a Description with no text argument. Every string
            /// method in this class returns String.Empty for them, and GetPeriodForCsv returns its
            /// unset pair.
            /// </summary>
            [Description]
            EXTERNALSSD = 64,

            [Description]
            EXTERNALPRT = 65,
        }

        /// <summary>
        /// Holds the user-defined chart speed read by GetPrintScale and by the text methods when
        /// Value is USER. It starts as a new AnySpeed and has a public setter, so callers can
        /// replace it as a whole or change its fields.
        /// </summary>
        public AnySpeed AnySpeed { get; set; } = new AnySpeed();

        /// <summary>
        /// Both constructors run this body first, so a new instance never has an unset display
        /// scale. After it, DisplayUnit is "min" and the scale is 6,000,000,000 / 60,000,000,000 =
        /// 0.1.
        /// </summary>
        public SamplingTime()
        {
            // The field starts at S0_167Hz, which the setter skips: its display scale is set here.
            SamplingTimeConvertDisplayScale();
        }

        /// <summary>
        /// The constructor routes the value through the property setter, so the display unit and
        /// scale are filled in.
        /// </summary>
        public SamplingTime(SamplingTimeSelect select) : this()
        {
            // Runs after this() has already set the S0_167Hz scale. For USER, EXTERNALSSD or
            // EXTERNALPRT the scale helper changes nothing, so such an instance keeps "min" and
            // 0.1 from the S0_167Hz defaults.
            Value = select;
        }

        /// <summary>
        /// Defaults to 0, which is S0_167Hz. Assigning the field directly would skip both the scale
        /// update and the notification, so changes should go through Value.
        /// </summary>
        private SamplingTimeSelect _Value;
        /// <summary>
        /// サンプリング速度
        /// ※途中で変倍変更できる。
        /// </summary>
        public SamplingTimeSelect Value
        {
            get
            {
                return this._Value;
            }
            set
            {
                // Assigning the rate that is already set neither recomputes the scale nor raises
                // PropertyChanged.
                if (this._Value != value)
                {
                    this._Value = value;
                    // The scale is recomputed before the notification, so a handler that reacts to
                    // Value already sees the matching DisplayUnit and
                    // DisplayConvertScaleFromSample.
                    SamplingTimeConvertDisplayScale();
                    RaisePropertyChanged(nameof(Value));
                }
            }
        }

        private string _FeedSpeedText;
        /// <summary>
        /// チャート送りの速さ
        /// </summary>
        public string FeedSpeedText
        {
            // Computed on every read, with no stored value behind it. A fresh ResourceLoader
            // lookup runs each time the property is read.
            get
            {
                var speedText = String.Empty;
                // Only the thirteen rates up to S1kHz and EXTERNAL look up a resource. The faster
                // rates, USER and the two other external modes fall through and return
                // String.Empty.
                switch (Value)
                {
                    case SamplingTimeSelect.S0_167Hz:
                        // GetForViewIndependentUse loads the default resource map without tying it
                        // to a view. The key names follow the chart feed that
                        // ConvertSelectSpeed2AnySpeed pairs with each rate, for example 1 mm/min
                        // for S0_167Hz and 6 mm/min for S1Hz.
                        speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedText_1mm/min");
                        break;
                    case SamplingTimeSelect.S0_333Hz:
                        speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedText_2mm/min");
                        break;
                    case SamplingTimeSelect.S0_833Hz:
                        speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedText_5mm/min");
                        break;
                    case SamplingTimeSelect.S1Hz:
                        speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedText_6mm/min");
                        break;
                    case SamplingTimeSelect.S2Hz:
                        speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedText_12mm/min");
                        break;
                    case SamplingTimeSelect.S5Hz:
                        speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedText_30mm/min");
                        break;
                    case SamplingTimeSelect.S10Hz:
                        // The key switches from mm/min to mm/s at S10Hz, matching the unit change
                        // in ConvertSelectSpeed2AnySpeed: 10 S/s × 0.1 mm per sample = 1 mm/s.
                        speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedText_1mm/s");
                        break;
                    case SamplingTimeSelect.S20Hz:
                        speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedText_2mm/s");
                        break;
                    case SamplingTimeSelect.S50Hz:
                        speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedText_5mm/s");
                        break;
                    case SamplingTimeSelect.S100Hz:
                        speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedText_10mm/s");
                        break;
                    case SamplingTimeSelect.S200Hz:
                        speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedText_20mm/s");
                        break;
                    case SamplingTimeSelect.S500Hz:
                        speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedText_50mm/s");
                        break;
                    case SamplingTimeSelect.S1kHz:
                        speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedText_100mm/s");
                        break;
                    case SamplingTimeSelect.S2kHz:
                    // The fast rates have no chart-feed text in this property. GetFeedSpeedString
                    // and the print methods show them as sample-rate text instead.
                    case SamplingTimeSelect.S5kHz:
                    case SamplingTimeSelect.S10kHz:
                    case SamplingTimeSelect.S20kHz:
                    case SamplingTimeSelect.S50kHz:
                    case SamplingTimeSelect.S100kHz:
                    case SamplingTimeSelect.S200kHz:
                    case SamplingTimeSelect.S500kHz:
                    case SamplingTimeSelect.S1MHz:
                    case SamplingTimeSelect.S2MHz:
                    case SamplingTimeSelect.S5MHz:
                    case SamplingTimeSelect.S10MHz:
                    case SamplingTimeSelect.S20MHz:
                        break;
                    case SamplingTimeSelect.USER:
                        break;
                    case SamplingTimeSelect.EXTERNAL:
                        speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("EXT");
                        break;
                    case SamplingTimeSelect.EXTERNALSSD:
                        break;
                    case SamplingTimeSelect.EXTERNALPRT:
                        break;
                }
                return speedText;
            }
        }

        /// <summary>
        /// Sample period in nanoseconds for USER, which GetNs returns unchanged. It stays 0 until
        /// set. Setting it does not update DisplayUnit or the scale, because the scale helper
        /// ignores USER.
        /// </summary>
        public long UserSamplingTime { get; set; } = 0;

        /// <summary>
        /// Unit text for DisplayConvertScaleFromSample: "min", "s", "ms", "μs", or "S" for
        /// EXTERNAL. USER and the other external modes keep whatever the previous Value left here.
        /// </summary>
        public string DisplayUnit { get; private set; }
        /// <summary>
        /// Length of one sample period expressed in DisplayUnit, so a sample count times this value
        /// gives time in that unit. For example, S10Hz gives 100,000,000 / 1,000,000,000 = 0.1 s,
        /// so 50 samples span 5 s.
        /// </summary>
        public double DisplayConvertScaleFromSample { get; private set; }

        /// <summary>
        /// サンプリング速度からサンプリング回数[ns]に変換する
        /// </summary>
        /// <returns></returns>
        public long GetNs()
        {
            // Stays 0 for any code not listed, such as an integer cast to the enum outside the
            // defined values. USER also yields 0 while UserSamplingTime is unset.
            long samplingTimeNs = 0;
            // Each fixed rate maps to 1,000,000,000 divided by the rate in samples per second. For
            // example, S20MHz gives 50, S1kHz gives 1,000,000 and S1Hz gives 1,000,000,000. The
            // period times 100 equals the per-division time in the enum Description.
            switch (Value)
            {
                case SamplingTimeSelect.USER:
                    samplingTimeNs = UserSamplingTime;
                    break;
                // All three external modes return the same 50 ns as the fastest fixed rate. That
                // makes them the shortest period this method reports apart from a smaller user
                // value.
                case SamplingTimeSelect.EXTERNALPRT:
                    samplingTimeNs = 50;
                    break;
                case SamplingTimeSelect.EXTERNALSSD:
                    samplingTimeNs = 50;
                    break;
                case SamplingTimeSelect.EXTERNAL:
                    samplingTimeNs = 50;
                    break;
                case SamplingTimeSelect.S20MHz:
                    samplingTimeNs = 50; // 100ns / 2
                    break;
                case SamplingTimeSelect.S10MHz:
                    samplingTimeNs = 10 * 2 * 5; // 100ns
                    break;
                case SamplingTimeSelect.S5MHz:
                    samplingTimeNs = 10 * 2 * 5 * 2; // 200ns
                    break;
                case SamplingTimeSelect.S2MHz:
                    samplingTimeNs = 50 * 10; // 500ns
                    break;
                case SamplingTimeSelect.S1MHz:
                    samplingTimeNs = 100 * 10; // 1us
                    break;
                case SamplingTimeSelect.S500kHz:
                    samplingTimeNs = 200 * 10; // 2us
                    break;
                case SamplingTimeSelect.S200kHz:
                    samplingTimeNs = 500 * 10; // 5us
                    break;
                case SamplingTimeSelect.S100kHz:
                    samplingTimeNs = 1000 * 10; // 10us
                    break;
                case SamplingTimeSelect.S50kHz:
                    samplingTimeNs = 2000 * 10; // 20us
                    break;
                case SamplingTimeSelect.S20kHz:
                    samplingTimeNs = 5000 * 10; // 50us
                    break;
                case SamplingTimeSelect.S10kHz:
                    samplingTimeNs = 10000 * 10; // 100us
                    break;
                case SamplingTimeSelect.S5kHz:
                    samplingTimeNs = 20000 * 10; // 200us
                    break;
                case SamplingTimeSelect.S2kHz:
                    samplingTimeNs = 50000 * 10; // 500us
                    break;
                case SamplingTimeSelect.S1kHz:
                    samplingTimeNs = 100000 * 10; // 1ms
                    break;



                case SamplingTimeSelect.S500Hz:
                    samplingTimeNs = 200000 * 10; // 2ms
                    break;
                case SamplingTimeSelect.S200Hz:
                    samplingTimeNs = 500000 * 10; // 5ms
                    break;
                case SamplingTimeSelect.S100Hz:
                    samplingTimeNs = 1000000 * 10; // 10ms
                    break;
                case SamplingTimeSelect.S50Hz:
                    samplingTimeNs = 2000000 * 10; // 20ms
                    break;
                case SamplingTimeSelect.S20Hz:
                    samplingTimeNs = 5000000 * 10; // 50ms
                    break;
                case SamplingTimeSelect.S10Hz:
                    samplingTimeNs = 10000000 * 10; // 100ms
                    break;
                case SamplingTimeSelect.S5Hz:
                    samplingTimeNs = 20000000 * 10; // 200ms
                    break;
                case SamplingTimeSelect.S2Hz:
                    samplingTimeNs = 50000000 * 10; // 500ms
                    break;
                case SamplingTimeSelect.S1Hz:
                    samplingTimeNs = 100000000 * 10; // 1000ms
                    break;

                // 120000000 * 10 is evaluated as int and equals 1,200,000,000, below int.MaxValue
                // of 2,147,483,647. So it compiles, and the cast only widens the result.
                case SamplingTimeSelect.S0_833Hz:
                    samplingTimeNs = (long)(120000000 * 10); // 1200ms
                    break;
                case SamplingTimeSelect.S0_333Hz:
                    // The L suffix makes this multiplication long. 3,000,000,000 exceeds
                    // int.MaxValue, and an int constant product this large is a compile-time
                    // overflow error in C#. Any slower rate added here needs the same suffix.
                    samplingTimeNs = 300000000L * 10; // 3000ms
                    break;
                case SamplingTimeSelect.S0_167Hz:
                    samplingTimeNs = 600000000L * 10; // 6000ms
                    break;

            }
            // The result is nanoseconds as a long. The 6,000,000,000 of S0_167Hz would not fit in
            // an int, so callers must not narrow it.
            return samplingTimeNs;
        }

        /// <summary>
        /// 印刷用のスケールを取得する。
        /// 1ページあたりの表示ポイント数の倍数値である。
        /// 20ポイント表示の場合は32が、10ポイント表示の場合は16が返る。
        /// </summary>
        /// <returns></returns>
        public int GetPrintScale()
        {
            // Slower fixed rates give larger values: 8 up to S200Hz, 4 for S500Hz, 2 for S1kHz and
            // 1 above that. The EXTERNAL modes give 4, and USER is graded by its feed speed.
            switch (Value)
            {
                case SamplingTimeSelect.USER:
                    // A speed in mm/s is multiplied by 60 and a speed in mm/min is used as is. For
                    // example, 50 mm/s gives 3000 and 20 mm/min gives 20.
                    var userSelectSec = AnySpeed.SpeedValue * ((AnySpeed.SpeedUnit == AnySpeed.Unit.mm_s) ? 60 : 1) ;
                    // Above 3000 up to 6000 gives 2, above 1500 up to 3000 gives 4. Everything
                    // else gives 8, including values above 6000. For example, 50 mm/s gives
                    // 3000, which returns 4, as the fixed 50 mm/s rate (S500Hz) does.
                    if (userSelectSec > 3000 && userSelectSec <= 6000)
                    {
                        // 6000 mm/min is 100 mm/s, so a user speed equal to the S1kHz feed gets
                        // the same 2 as S1kHz.
                        return 2;
                    }else if (userSelectSec > 1500 && userSelectSec <= 3000)
                    {
                        return 4;
                    }
                    else
                    {
                        // A user speed of 20 mm/s gives 1200 and lands here, matching the 8 of
                        // S200Hz, whose feed in ConvertSelectSpeed2AnySpeed is also 20 mm/s. Zero
                        // and negative speeds also land here.
                        return 8;
                    }

                case SamplingTimeSelect.S0_167Hz:
                case SamplingTimeSelect.S0_333Hz:
                case SamplingTimeSelect.S0_833Hz:
                case SamplingTimeSelect.S1Hz:
                case SamplingTimeSelect.S2Hz:
                case SamplingTimeSelect.S5Hz:
                case SamplingTimeSelect.S10Hz:
                case SamplingTimeSelect.S20Hz:
                case SamplingTimeSelect.S50Hz:
                case SamplingTimeSelect.S100Hz:
                case SamplingTimeSelect.S200Hz:
                    return 8; // 1pageに6ページ以上を出力する
                case SamplingTimeSelect.S500Hz:
                    return 4; // 1pageに6ページ以内を出力する
                case SamplingTimeSelect.S1kHz:
                    return 2; // 1pageに6ページ以内を出力する
                case SamplingTimeSelect.S2kHz:
                case SamplingTimeSelect.S5kHz:
                case SamplingTimeSelect.S10kHz:
                case SamplingTimeSelect.S20kHz:
                case SamplingTimeSelect.S50kHz:
                case SamplingTimeSelect.S100kHz:
                case SamplingTimeSelect.S200kHz:
                case SamplingTimeSelect.S500kHz:
                case SamplingTimeSelect.S1MHz:
                case SamplingTimeSelect.S2MHz:
                case SamplingTimeSelect.S5MHz:
                case SamplingTimeSelect.S10MHz:
                case SamplingTimeSelect.S20MHz:
                // default sits among the fast rates, so an undefined code also returns 1. C#
                // matches the EXTERNAL labels below by value, not by position, so those modes
                // still return 4.
                default: // 高速。接続異常検知。出力しない設定は32ページを選択したため、非周期データと合わせて1ページ毎に区切る。
                    return 1; // 1pageに4ページ出力する
                case SamplingTimeSelect.EXTERNAL:
                case SamplingTimeSelect.EXTERNALSSD:
                case SamplingTimeSelect.EXTERNALPRT:
                    return 4; // 外部サンプリングの場合は不明だが、いずれにせよ1pageに6ページ以内を出力するので、文字のポイントはへらさない
            }
        }

        /// <summary>
        /// サンプリング周期を単位変換する。
        /// 周期この値を1divにあてはめる
        /// </summary>
        private void SamplingTimeConvertDisplayScale()
        {
            // Picks a unit that suits the period size. The three slowest rates use minutes, S1Hz
            // to S10kHz use seconds, S20kHz to S10MHz use milliseconds, and S20MHz uses
            // microseconds.
            switch (Value)
            {
                case SamplingTimeSelect.S0_167Hz:
                case SamplingTimeSelect.S0_333Hz:
                case SamplingTimeSelect.S0_833Hz:
                    DisplayUnit = "min";
                    // The cast to double before the division keeps the fraction, where a long
                    // division would truncate it to 0. For example, S0_833Hz gives 1,200,000,000 /
                    // 60,000,000,000 = 0.02 min per sample, and S0_333Hz gives 0.05.
                    DisplayConvertScaleFromSample = ((double)GetNs()) / 60000000000.0;//min
                    break;

                case SamplingTimeSelect.S1Hz:
                case SamplingTimeSelect.S2Hz:
                case SamplingTimeSelect.S5Hz:
                case SamplingTimeSelect.S10Hz:
                case SamplingTimeSelect.S20Hz:
                case SamplingTimeSelect.S50Hz:
                case SamplingTimeSelect.S100Hz:
                case SamplingTimeSelect.S200Hz:
                case SamplingTimeSelect.S500Hz:
                case SamplingTimeSelect.S1kHz:
                case SamplingTimeSelect.S2kHz:
                case SamplingTimeSelect.S5kHz:
                case SamplingTimeSelect.S10kHz:
                    DisplayUnit = "s";
                    // This group ranges from S1Hz at 1,000,000,000 / 1,000,000,000 = 1 s down to
                    // S10kHz at 100,000 / 1,000,000,000 = 0.0001 s per sample.
                    DisplayConvertScaleFromSample = ((double)GetNs()) / 1000000000.0;//s
                    break;

                case SamplingTimeSelect.S20kHz:
                case SamplingTimeSelect.S50kHz:
                case SamplingTimeSelect.S100kHz:
                case SamplingTimeSelect.S200kHz:
                case SamplingTimeSelect.S500kHz:
                case SamplingTimeSelect.S1MHz:
                case SamplingTimeSelect.S2MHz:
                case SamplingTimeSelect.S5MHz:
                case SamplingTimeSelect.S10MHz:
                    DisplayUnit = "ms";
                    // S20kHz gives 50,000 / 1,000,000 = 0.05 ms per sample, and S10MHz gives 100 /
                    // 1,000,000 = 0.0001 ms.
                    DisplayConvertScaleFromSample = ((double)GetNs()) / 1000000.0;//ms
                    break;

                case SamplingTimeSelect.S20MHz:
                    DisplayUnit = "μs";
                    // 50 / 1000 gives 0.05 μs per sample.
                    DisplayConvertScaleFromSample = ((double)GetNs()) / 1000.0;//us
                    break;
                case SamplingTimeSelect.EXTERNAL:
                    // For EXTERNAL the axis counts samples instead of time, with unit "S" and 1
                    // per sample, even though GetNs reports 50 ns for this mode.
                    DisplayUnit = "S";
                    DisplayConvertScaleFromSample = 1;
                    break;

                // USER, EXTERNALSSD and EXTERNALPRT reach here and leave both display properties
                // as they were.
                default:
                    break;
            }
        }

        /// <summary>
        /// EXCEL帳票用
        /// </summary>
        /// <returns></returns>
        public string GetFeedSpeedString()
        {
            var speedText = String.Empty;
            // The mapping has four parts. Rates up to S1kHz use FeedSpeedString_ resource keys.
            // Faster rates use literal text with the sample rate first and the division time in
            // brackets. USER uses the AnySpeed text, and EXTERNAL uses the shared EXT resource.
            switch (Value)
            {
                case SamplingTimeSelect.S0_167Hz:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedString_1mm/min");
                    break;
                case SamplingTimeSelect.S0_333Hz:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedString_2mm/min");
                    break;
                case SamplingTimeSelect.S0_833Hz:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedString_5mm/min");
                    break;
                case SamplingTimeSelect.S1Hz:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedString_6mm/min");
                    break;
                case SamplingTimeSelect.S2Hz:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedString_12mm/min");
                    break;
                case SamplingTimeSelect.S5Hz:
                    // This key is named in mm/s, while FeedSpeedText and GetFeedSpeedStringForBtn
                    // use the 30 mm/min key for S5Hz. The two speeds are equal, since 30 mm/min is
                    // 0.5 mm/s.
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedString_0_5mm/s");
                    break;
                case SamplingTimeSelect.S10Hz:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedString_1mm/s");
                    break;
                case SamplingTimeSelect.S20Hz:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedString_2mm/s");
                    break;
                case SamplingTimeSelect.S50Hz:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedString_5mm/s");
                    break;
                case SamplingTimeSelect.S100Hz:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedString_10mm/s");
                    break;
                case SamplingTimeSelect.S200Hz:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedString_20mm/s");
                    break;
                case SamplingTimeSelect.S500Hz:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedString_50mm/s");
                    break;
                case SamplingTimeSelect.S1kHz:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedString_100mm/s");
                    break;
                case SamplingTimeSelect.S2kHz:
                    // From here on, the texts are the same as those returned by
                    // GetSamplingSpeedStringFrequencyForPrint for the same rates.
                    speedText = "2 kS/s (50 ms/div)";break;
                case SamplingTimeSelect.S5kHz:
                    speedText = "5 kS/s (20 ms/div)";
                    break;
                case SamplingTimeSelect.S10kHz:
                    speedText = "10 kS/s (10 ms/div)";
                    break;
                case SamplingTimeSelect.S20kHz:
                    speedText = "20 kS/s (5 ms/div)";
                    break;
                case SamplingTimeSelect.S50kHz:
                    speedText = "50 kS/s (2 ms/div)";
                    break;
                case SamplingTimeSelect.S100kHz:
                    speedText = "100 kS/s (1 ms/div)";
                    break;
                case SamplingTimeSelect.S200kHz:
                    speedText = "200 kS/s (500 μs/div)";
                    break;
                case SamplingTimeSelect.S500kHz:
                    speedText = "500 kS/s (200 μs/div)";
                    break;
                case SamplingTimeSelect.S1MHz:
                    speedText = "1 MS/s (100 μs/div)";
                    break;
                case SamplingTimeSelect.S2MHz:
                    speedText = "2 MS/s (50 μs/div)";
                    break;
                case SamplingTimeSelect.S5MHz:
                    speedText = "5 MS/s (20 μs/div)";
                    break;
                case SamplingTimeSelect.S10MHz:
                    speedText = "10 MS/s (10 μs/div)";
                    break;
                case SamplingTimeSelect.S20MHz:
                    speedText = "20 MS/s (5 μs/div)";
                    break;
                case SamplingTimeSelect.USER:
                    // A single space is passed to AnySpeed.ToString here, where
                    // GetFeedSpeedStringForBtn passes Environment.NewLine.
                    speedText = AnySpeed.ToString(" ");
                    break;
                case SamplingTimeSelect.EXTERNAL:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("EXT");
                    break;
                case SamplingTimeSelect.EXTERNALSSD:
                    break;
                case SamplingTimeSelect.EXTERNALPRT:
                    break;
            }
            return speedText;
        }

        /// <summary>
        /// 周期、周波による印刷文字列を返す
        /// </summary>
        /// <param name="mode">0なら周波数、それ以外なら周期</param>
        /// <returns></returns>
        public string GetSamplingSpeedStringForPrint(int mode)
        {
            var speedText = String.Empty;
            // Only mode 0 selects the frequency text; every other value, including 2, selects the
            // period text. ToString(int) maps the same numbers differently: there 2 gives the feed
            // text, and other unknown values give the frequency text.
            if (mode == 0)
            {
                speedText = GetSamplingSpeedStringFrequencyForPrint();
            }
            else
            {
                speedText = GetSamplingSpeedStringPeriodForPrint();
            }
            return speedText;
        }

        /// <summary>
        /// 周波数による表現
        /// </summary>
        /// <returns></returns>
        private string GetSamplingSpeedStringFrequencyForPrint()
        {
            var speedText = String.Empty;
            // Each fixed rate's text is its enum Description with the two parts swapped and
            // spaced. For example, "10min/div(10S/min)" becomes "10 S/min (10 min/div)".
            switch (Value)
            {
                case SamplingTimeSelect.S0_167Hz:
                    speedText = "10 S/min (10 min/div)";
                    break;
                case SamplingTimeSelect.S0_333Hz:
                    speedText = "20 S/min (5 min/div)";
                    break;
                case SamplingTimeSelect.S0_833Hz:
                    speedText = "50 S/min (2 min/div)";
                    break;
                case SamplingTimeSelect.S1Hz:
                    speedText = "1 S/s (100 s/div)";
                    break;
                case SamplingTimeSelect.S2Hz:
                    speedText = "2 S/s (50 s/div)";
                    break;
                case SamplingTimeSelect.S5Hz:
                    speedText = "5 S/s (20 s/div)";
                    break;
                case SamplingTimeSelect.S10Hz:
                    speedText = "10 S/s (10 s/div)";
                    break;
                case SamplingTimeSelect.S20Hz:
                    speedText = "20 S/s (5 s/div)";
                    break;
                case SamplingTimeSelect.S50Hz:
                    speedText = "50 S/s (2 s/div)";
                    break;
                case SamplingTimeSelect.S100Hz:
                    speedText = "100 S/s (1 s/div)";
                    break;
                case SamplingTimeSelect.S200Hz:
                    speedText = "200 S/s (500 ms/div)";
                    break;
                case SamplingTimeSelect.S500Hz:
                    speedText = "500 S/s (200 ms/div)";
                    break;
                case SamplingTimeSelect.S1kHz:
                    speedText = "1 kS/s (100 ms/div)";
                    break;
                case SamplingTimeSelect.S2kHz:
                    speedText = "2 kS/s (50 ms/div)";
                    break;
                case SamplingTimeSelect.S5kHz:
                    speedText = "5 kS/s (20 ms/div)";
                    break;
                case SamplingTimeSelect.S10kHz:
                    speedText = "10 kS/s (10 ms/div)";
                    break;
                case SamplingTimeSelect.S20kHz:
                    speedText = "20 kS/s (5 ms/div)";
                    break;
                case SamplingTimeSelect.S50kHz:
                    speedText = "50 kS/s (2 ms/div)";
                    break;
                case SamplingTimeSelect.S100kHz:
                    speedText = "100 kS/s (1 ms/div)";
                    break;
                case SamplingTimeSelect.S200kHz:
                    speedText = "200 kS/s (500 μs/div)";
                    break;
                case SamplingTimeSelect.S500kHz:
                    speedText = "500 kS/s (200 μs/div)";
                    break;
                case SamplingTimeSelect.S1MHz:
                    speedText = "1 MS/s (100 μs/div)";
                    break;
                case SamplingTimeSelect.S2MHz:
                    speedText = "2 MS/s (50 μs/div)";
                    break;
                case SamplingTimeSelect.S5MHz:
                    speedText = "5 MS/s (20 μs/div)";
                    break;
                case SamplingTimeSelect.S10MHz:
                    speedText = "10 MS/s (10 μs/div)";
                    break;
                case SamplingTimeSelect.S20MHz:
                    speedText = "20 MS/s (5 μs/div)";
                    break;
                case SamplingTimeSelect.USER:
                    // USER shows the user feed speed here rather than a sample rate, because no
                    // fixed rate text exists for it.
                    speedText = AnySpeed.ToString(" ");
                    break;
                case SamplingTimeSelect.EXTERNAL:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("EXT");
                    break;
                case SamplingTimeSelect.EXTERNALSSD:
                    break;
                case SamplingTimeSelect.EXTERNALPRT:
                    break;
            }
            return speedText;
        }

        /// <summary>
        /// 周期による表現
        /// </summary>
        /// <returns></returns>
        private string GetSamplingSpeedStringPeriodForPrint()
        {
            var speedText = String.Empty;
            // Each text is the GetNs period in a readable unit followed by the division time, and
            // the period × 100 gives that division. For example, 6 s × 100 = 600 s = 10 min, and
            // 50 ns × 100 = 5 μs.
            switch (Value)
            {
                case SamplingTimeSelect.S0_167Hz:
                    speedText = "6 s (10 min/div)";
                    break;
                case SamplingTimeSelect.S0_333Hz:
                    speedText = "3 s (5 min/div)";
                    break;
                case SamplingTimeSelect.S0_833Hz:
                    speedText = "1.2s (2 min/div)";
                    break;
                case SamplingTimeSelect.S1Hz:
                    speedText = "1s (100 s/div)";
                    break;
                case SamplingTimeSelect.S2Hz:
                    speedText = "500 ms (50 s/div)";
                    break;
                case SamplingTimeSelect.S5Hz:
                    speedText = "200 ms (20 s/div)";
                    break;
                case SamplingTimeSelect.S10Hz:
                    speedText = "100 ms (10 s/div)";
                    break;
                case SamplingTimeSelect.S20Hz:
                    speedText = "50 ms (5 s/div)";
                    break;
                case SamplingTimeSelect.S50Hz:
                    speedText = "20 ms (2 s/div)";
                    break;
                case SamplingTimeSelect.S100Hz:
                    speedText = "10 ms (1 s/div)";
                    break;
                case SamplingTimeSelect.S200Hz:
                    speedText = "5 ms (500 ms/div)";
                    break;
                case SamplingTimeSelect.S500Hz:
                    speedText = "2 ms (200 ms/div)";
                    break;
                case SamplingTimeSelect.S1kHz:
                    speedText = "1 ms (100 ms/div)";
                    break;
                case SamplingTimeSelect.S2kHz:
                    speedText = "500 μs (50 ms/div)";
                    break;
                case SamplingTimeSelect.S5kHz:
                    speedText = "200 μs (20 ms/div)";
                    break;
                case SamplingTimeSelect.S10kHz:
                    speedText = "100 μs (10 ms/div)";
                    break;
                case SamplingTimeSelect.S20kHz:
                    speedText = "50 μs (5 ms/div)";
                    break;
                case SamplingTimeSelect.S50kHz:
                    speedText = "20 μs (2 ms/div)";
                    break;
                case SamplingTimeSelect.S100kHz:
                    speedText = "10 μs (1 ms/div)";
                    break;
                case SamplingTimeSelect.S200kHz:
                    speedText = "5 μs (500 μs/div)";
                    break;
                case SamplingTimeSelect.S500kHz:
                    speedText = "2 μs (200 μs/div)";
                    break;
                case SamplingTimeSelect.S1MHz:
                    speedText = "1 μs (100 μs/div)";
                    break;
                case SamplingTimeSelect.S2MHz:
                    speedText = "500 ns (50 μs/div)";
                    break;
                case SamplingTimeSelect.S5MHz:
                    speedText = "200 ns (20 μs/div)";
                    break;
                case SamplingTimeSelect.S10MHz:
                    speedText = "100 ns (10 μs/div)";
                    break;
                case SamplingTimeSelect.S20MHz:
                    speedText = "50 ns (5 μs/div)";
                    break;
                case SamplingTimeSelect.USER:
                    speedText = AnySpeed.ToString(" ");
                    break;
                case SamplingTimeSelect.EXTERNAL:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("EXT");
                    break;
                case SamplingTimeSelect.EXTERNALSSD:
                    break;
                case SamplingTimeSelect.EXTERNALPRT:
                    break;
            }
            return speedText;
        }

        /// <summary>
        /// チャート送り速度による表現、ただし到達不可能な早さのものは表現しない
        /// </summary>
        /// <returns></returns>
        private string GetSamplingSpeedStringFeedForPrint()
        {
            var speedText = String.Empty;
            // Only the thirteen rates up to S1kHz have a chart feed, and each works out to 0.1 mm
            // per sample. For example, 1 mm/min at 10 S/min, 6 mm/min at 1 S/s, and 100 mm/s at 1
            // kS/s. Faster rates fall back to sample-rate text.
            switch (Value)
            {
                case SamplingTimeSelect.S0_167Hz:
                    speedText = "1 mm/min";
                    break;
                case SamplingTimeSelect.S0_333Hz:
                    speedText = "2 mm/min";
                    break;
                case SamplingTimeSelect.S0_833Hz:
                    speedText = "5 mm/min";
                    break;
                case SamplingTimeSelect.S1Hz:
                    speedText = "6 mm/min";
                    break;
                case SamplingTimeSelect.S2Hz:
                    speedText = "12 mm/min ";
                    break;
                case SamplingTimeSelect.S5Hz:
                    speedText = "30 mm/min";
                    break;
                case SamplingTimeSelect.S10Hz:
                    speedText = "1 mm/s";
                    break;
                case SamplingTimeSelect.S20Hz:
                    speedText = "2 mm/s";
                    break;
                case SamplingTimeSelect.S50Hz:
                    speedText = "5 mm/s";
                    break;
                case SamplingTimeSelect.S100Hz:
                    speedText = "10 mm/s";
                    break;
                case SamplingTimeSelect.S200Hz:
                    speedText = "20 mm/s";
                    break;
                case SamplingTimeSelect.S500Hz:
                    speedText = "50 mm/s";
                    break;
                case SamplingTimeSelect.S1kHz:
                    speedText = "100 mm/s";
                    break;
                case SamplingTimeSelect.S2kHz:
                    // From S2kHz on, this method returns the same sample-rate text as the
                    // frequency form, since these rates have no feed speed.
                    speedText = "2 kS/s (50 ms/div)";
                    break;
                case SamplingTimeSelect.S5kHz:
                    speedText = "5 kS/s (20 ms/div)";
                    break;
                case SamplingTimeSelect.S10kHz:
                    speedText = "10 kS/s (10 ms/div)";
                    break;
                case SamplingTimeSelect.S20kHz:
                    speedText = "20 kS/s (5 ms/div)";
                    break;
                case SamplingTimeSelect.S50kHz:
                    speedText = "50 kS/s (2 ms/div)";
                    break;
                case SamplingTimeSelect.S100kHz:
                    speedText = "100 kS/s (1 ms/div)";
                    break;
                case SamplingTimeSelect.S200kHz:
                    speedText = "200 kS/s (500 μs/div)";
                    break;
                case SamplingTimeSelect.S500kHz:
                    speedText = "500 kS/s (200 μs/div)";
                    break;
                case SamplingTimeSelect.S1MHz:
                    speedText = "1 MS/s (100 μs/div)";
                    break;
                case SamplingTimeSelect.S2MHz:
                    speedText = "2 MS/s (50 μs/div)";
                    break;
                case SamplingTimeSelect.S5MHz:
                    speedText = "5 MS/s (20 μs/div)";
                    break;
                case SamplingTimeSelect.S10MHz:
                    speedText = "10 MS/s (10 μs/div)";
                    break;
                case SamplingTimeSelect.S20MHz:
                    speedText = "20 MS/s (5 μs/div)";
                    break;
                case SamplingTimeSelect.USER:
                    speedText = AnySpeed.ToString(" ");
                    break;
                case SamplingTimeSelect.EXTERNAL:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("EXT");
                    break;
                case SamplingTimeSelect.EXTERNALSSD:
                    break;
                case SamplingTimeSelect.EXTERNALPRT:
                    break;
            }
            return speedText;
        }

        /// <summary>
        /// Uses the same mapping as GetFeedSpeedString, but with FeedSpeedList_ resource keys. The
        /// fast-rate text is split over two lines, with the rate above the bracketed division time.
        /// </summary>
        public string GetFeedSpeedStringForBtn()
        {
            var speedText = String.Empty;
            switch (Value)
            {
                case SamplingTimeSelect.S0_167Hz:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedList_1mm/min");
                    break;
                case SamplingTimeSelect.S0_333Hz:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedList_2mm/min");
                    break;
                case SamplingTimeSelect.S0_833Hz:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedList_5mm/min");
                    break;
                case SamplingTimeSelect.S1Hz:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedList_6mm/min");
                    break;
                case SamplingTimeSelect.S2Hz:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedList_12mm/min");
                    break;
                case SamplingTimeSelect.S5Hz:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedList_30mm/min");
                    break;
                case SamplingTimeSelect.S10Hz:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedList_1mm/s");
                    break;
                case SamplingTimeSelect.S20Hz:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedList_2mm/s");
                    break;
                case SamplingTimeSelect.S50Hz:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedList_5mm/s");
                    break;
                case SamplingTimeSelect.S100Hz:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedList_10mm/s");
                    break;
                case SamplingTimeSelect.S200Hz:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedList_20mm/s");
                    break;
                case SamplingTimeSelect.S500Hz:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedList_50mm/s");
                    break;
                case SamplingTimeSelect.S1kHz:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FeedSpeedList_100mm/s");
                    break;
                case SamplingTimeSelect.S2kHz:
                    // Environment.NewLine puts the platform line break between the rate and the
                    // division time. The @ verbatim prefix has no effect on these strings, since
                    // they contain no escapes.
                    speedText = @"2 kS/s" + Environment.NewLine + @"(50 ms/div)";
                    break;
                case SamplingTimeSelect.S5kHz:
                    speedText = @"5 kS/s" + Environment.NewLine + @"(20 ms/div)";
                    break;
                case SamplingTimeSelect.S10kHz:
                    speedText = @"10 kS/s" + Environment.NewLine + @"(10 ms/div)";
                    break;
                case SamplingTimeSelect.S20kHz:
                    speedText = @"20 kS/s" + Environment.NewLine + @"(5 ms/div)";
                    break;
                case SamplingTimeSelect.S50kHz:
                    speedText = @"50 kS/s" + Environment.NewLine + @"(2 ms/div)";
                    break;
                case SamplingTimeSelect.S100kHz:
                    speedText = @"100 kS/s" + Environment.NewLine + @"(1 ms/div)";
                    break;
                case SamplingTimeSelect.S200kHz:
                    speedText = @"200 kS/s" + Environment.NewLine + @"(500 μs/div)";
                    break;
                case SamplingTimeSelect.S500kHz:
                    speedText = @"500 kS/s" + Environment.NewLine + @"(200 μs/div)";
                    break;
                case SamplingTimeSelect.S1MHz:
                    speedText = @"1 MS/s" + Environment.NewLine + @"(100 μs/div)";
                    break;
                case SamplingTimeSelect.S2MHz:
                    speedText = @"2 MS/s" + Environment.NewLine + @"(50 μs/div)";
                    break;
                case SamplingTimeSelect.S5MHz:
                    speedText = @"5 MS/s" + Environment.NewLine + @"(20 μs/div)";
                    break;
                case SamplingTimeSelect.S10MHz:
                    speedText = @"10 MS/s" + Environment.NewLine + @"(10 μs/div)";
                    break;
                case SamplingTimeSelect.S20MHz:
                    speedText = @"20 MS/s" + Environment.NewLine + @"(5 μs/div)";
                    break;
                case SamplingTimeSelect.USER:
                    // USER passes the same line break to AnySpeed.ToString, so its separator
                    // matches the fixed-rate layout used on the button.
                    speedText = AnySpeed.ToString(Environment.NewLine);
                    break;
                case SamplingTimeSelect.EXTERNAL:
                    speedText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("EXT");
                    break;
                case SamplingTimeSelect.EXTERNALSSD:
                    break;
                case SamplingTimeSelect.EXTERNALPRT:
                    break;
            }
            return speedText;
        }

        /// <summary>
        /// AnySpeedをこのモデルの状態に加味して、AnySpeed 形式で返す。
        /// </summary>
        /// <returns></returns>
        public AnySpeed ConvertSelectSpeed2AnySpeed()
        {
            // A new AnySpeed is returned on every call, so the caller may change it without
            // touching this model's AnySpeed property.
            var anySpeed = new AnySpeed();
            // The values match GetSamplingSpeedStringFeedForPrint. Each fixed rate up to S1kHz
            // maps to a feed of 0.1 mm per sample, so S1Hz gives 6 mm/min and S500Hz gives 50
            // mm/s.
            switch (Value)
            {
                case SamplingTimeSelect.S0_167Hz:
                    anySpeed.SpeedValue = 1;
                    anySpeed.SpeedUnit = AnySpeed.Unit.mm_min;
                    break;
                case SamplingTimeSelect.S0_333Hz:
                    anySpeed.SpeedValue = 2;
                    anySpeed.SpeedUnit = AnySpeed.Unit.mm_min;
                    break;
                case SamplingTimeSelect.S0_833Hz:
                    anySpeed.SpeedValue = 5;
                    anySpeed.SpeedUnit = AnySpeed.Unit.mm_min;
                    break;
                case SamplingTimeSelect.S1Hz:
                    anySpeed.SpeedValue = 6;
                    anySpeed.SpeedUnit = AnySpeed.Unit.mm_min;
                    break;
                case SamplingTimeSelect.S2Hz:
                    anySpeed.SpeedValue = 12;
                    anySpeed.SpeedUnit = AnySpeed.Unit.mm_min;
                    break;
                case SamplingTimeSelect.S5Hz:
                    anySpeed.SpeedValue = 30;
                    anySpeed.SpeedUnit = AnySpeed.Unit.mm_min;
                    break;
                // The unit switches to mm/s from S10Hz on: 10 S/s × 0.1 mm = 1 mm/s.
                case SamplingTimeSelect.S10Hz:
                    anySpeed.SpeedValue = 1;
                    anySpeed.SpeedUnit = AnySpeed.Unit.mm_s;
                    break;
                case SamplingTimeSelect.S20Hz:
                    anySpeed.SpeedValue = 2;
                    anySpeed.SpeedUnit = AnySpeed.Unit.mm_s;
                    break;
                case SamplingTimeSelect.S50Hz:
                    anySpeed.SpeedValue = 5;
                    anySpeed.SpeedUnit = AnySpeed.Unit.mm_s;
                    break;
                case SamplingTimeSelect.S100Hz:
                    anySpeed.SpeedValue = 10;
                    anySpeed.SpeedUnit = AnySpeed.Unit.mm_s;
                    break;
                case SamplingTimeSelect.S200Hz:
                    anySpeed.SpeedValue = 20;
                    anySpeed.SpeedUnit = AnySpeed.Unit.mm_s;
                    break;
                case SamplingTimeSelect.S500Hz:
                    anySpeed.SpeedValue = 50;
                    anySpeed.SpeedUnit = AnySpeed.Unit.mm_s;
                    break;
                case SamplingTimeSelect.S1kHz:
                    anySpeed.SpeedValue = 100;
                    anySpeed.SpeedUnit = AnySpeed.Unit.mm_s;
                    break;
                // All three external modes get 1 mm/min, the same feed as the slowest fixed rate.
                case SamplingTimeSelect.EXTERNAL:
                    anySpeed.SpeedValue = 1;
                    anySpeed.SpeedUnit = AnySpeed.Unit.mm_min;
                    break;
                case SamplingTimeSelect.EXTERNALSSD:
                    anySpeed.SpeedValue = 1;
                    anySpeed.SpeedUnit = AnySpeed.Unit.mm_min;
                    break;
                case SamplingTimeSelect.EXTERNALPRT:
                    anySpeed.SpeedValue = 1;
                    anySpeed.SpeedUnit = AnySpeed.Unit.mm_min;
                    break;


                // The fast rates and USER leave the new instance with AnySpeed's own initial
                // values. For USER, nothing is copied from the AnySpeed property.
                case SamplingTimeSelect.S2kHz:
                case SamplingTimeSelect.S5kHz:
                case SamplingTimeSelect.S10kHz:
                case SamplingTimeSelect.S20kHz:
                case SamplingTimeSelect.S50kHz:
                case SamplingTimeSelect.S100kHz:
                case SamplingTimeSelect.S200kHz:
                case SamplingTimeSelect.S500kHz:
                case SamplingTimeSelect.S1MHz:
                case SamplingTimeSelect.S2MHz:
                case SamplingTimeSelect.S5MHz:
                case SamplingTimeSelect.S10MHz:
                case SamplingTimeSelect.S20MHz:
                    break;

                case SamplingTimeSelect.USER:
                    break;
            }
            // A result for a slow rate gives the same print scale as that rate when used as the
            // user speed. For example, 50 mm/s from S500Hz gives 3000 in GetPrintScale and returns
            // 4, as S500Hz does.
            return anySpeed;
        }

        /// <summary>
        /// This is an overload taking an int, not an override of object.ToString. Mode 0 gives the
        /// frequency text, 1 the period text, 2 the chart-feed text, and any other value the
        /// frequency text.
        /// </summary>
        public String ToString(int mode)
        {
            switch (mode)
            {
                case 0:
                    return GetSamplingSpeedStringFrequencyForPrint();
                case 1:
                    return GetSamplingSpeedStringPeriodForPrint();
                case 2:
                    return GetSamplingSpeedStringFeedForPrint();
                default:
                    return GetSamplingSpeedStringFrequencyForPrint();
            }
        }

        /// <summary>
        /// CSVファイル出力に使う
        /// </summary>
        /// <returns></returns>
        public (float Period, string Unit) GetPeriodForCsv()
        {
            // A period of -1 with an empty unit marks a mode without a fixed period. USER,
            // EXTERNALSSD and EXTERNALPRT return this pair untouched, and EXTERNAL keeps -1 but
            // gets a localized unit text.
            var period = -1f;
            var unit = String.Empty;
            // Period and unit agree with GetNs: S2kHz is 500 us = 500,000 ns, and S1Hz is 1 s =
            // 1,000,000,000 ns. Units here use the ASCII "us", unlike the μs in the print strings.
            switch (Value)
            {
                case SamplingTimeSelect.S0_167Hz:
                    period = 6;
                    unit = "s"; 
                    break;
                case SamplingTimeSelect.S0_333Hz:
                    period = 3;
                    unit = "s";
                    break;
                case SamplingTimeSelect.S0_833Hz:
                    // 1.2f is stored as the nearest float, slightly above 1.2, so formatting it
                    // with full precision can show extra digits.
                    period = 1.2f;
                    unit = "s";
                    break;
                case SamplingTimeSelect.S1Hz:
                    period = 1;
                    unit = "s";
                    break;
                case SamplingTimeSelect.S2Hz:
                    // The unit steps down to ms here, so the number jumps from 1 to 500. Consumers
                    // must read the unit together with the period.
                    period = 500; 
                    unit = "ms";
                    break;
                case SamplingTimeSelect.S5Hz:
                    period = 200;
                    unit = "ms";
                    break;
                case SamplingTimeSelect.S10Hz:
                    period = 100;
                    unit = "ms";
                    break;
                case SamplingTimeSelect.S20Hz:
                    period = 50;
                    unit = "ms";
                    break;
                case SamplingTimeSelect.S50Hz:
                    period = 20;
                    unit = "ms";
                    break;
                case SamplingTimeSelect.S100Hz:
                    period = 10;
                    unit = "ms";
                    break;
                case SamplingTimeSelect.S200Hz:
                    period = 5;
                    unit = "ms";
                    break;
                case SamplingTimeSelect.S500Hz:
                     period = 2;
                    unit = "ms";
                    break;
                case SamplingTimeSelect.S1kHz:
                    period = 1;
                    unit = "ms";
                    break;
                case SamplingTimeSelect.S2kHz:
                    period = 500;
                    unit = "us";
                    break;
                case SamplingTimeSelect.S5kHz:
                    period = 200;
                    unit = "us";
                    break;
                case SamplingTimeSelect.S10kHz:
                    period = 100;
                    unit = "us";
                    break;
                case SamplingTimeSelect.S20kHz:
                    period = 50;
                    unit = "us";
                    break;
                case SamplingTimeSelect.S50kHz:
                    period = 20;
                    unit = "us";
                    break;
                case SamplingTimeSelect.S100kHz:
                    period = 10;
                    unit = "us";
                    break;
                case SamplingTimeSelect.S200kHz:
                    period = 5;
                    unit = "us";
                    break;
                case SamplingTimeSelect.S500kHz:
                    period = 2;
                    unit = "us";
                    break;
                case SamplingTimeSelect.S1MHz:
                    period = 1; unit = "us";
                    break;
                case SamplingTimeSelect.S2MHz:
                    period = 500;
                    unit = "ns";
                    break;
                case SamplingTimeSelect.S5MHz:
                    period = 200;
                    unit = "ns";
                    break;
                case SamplingTimeSelect.S10MHz:
                    period = 100;
                    unit = "ns";
                    break;
                case SamplingTimeSelect.S20MHz:
                    period = 50;
                    unit = "ns";
                    break;
                case SamplingTimeSelect.EXTERNAL:
                    // EXTERNAL has no period, so the unit slot carries a localized label while the
                    // period stays -1.
                    unit = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("ExtarnalSampling");
                    break;
                //USERはわかりません
                case SamplingTimeSelect.USER:
                    break;
                case SamplingTimeSelect.EXTERNALSSD:
                    break;
                case SamplingTimeSelect.EXTERNALPRT:
                    break;
            }
            // The tuple elements are named, so callers can read Period and Unit by name.
            return (period, unit);
        }
    }
 }
