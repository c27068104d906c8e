/*
 * Holds the enums behind the recording-settings screen and four handlers that each send one edited
 * setting through SendCmd. Each sampling choice comes as a frequency enum and a period enum with
 * the same member names in the same order, so a member has the same numeric value in both and only
 * its label differs. The handlers build a comma-separated argument string with one filled field
 * and await SendCmd. On a non-zero Ret they refresh the matching value on screen. The three item
 * classes at the end wrap enum values for list binding and read their labels through
 * Enum2TextConverter.GetEnumDescription.
 */
using Omniace.Converters;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Prism.Commands;
using Prism.Windows.Validation;
using System;
using System.ComponentModel;


namespace Omniace.ViewModels
{
    public partial class UctlSettingKirokuViewModel : ValidatableBindableBase
    {
        /// <summary>
        /// Recording destinations, with default values 0, 1 and 2 in the order listed.
        /// </summary>
        public enum Target
        {
            Printer,
            SSD,
            Memoty
        }

        /// <summary>
        /// Printer sheet choices; each Description is the label SettingKirokuPrinterSheetNoItem
        /// shows for that sheet.
        /// </summary>
        public enum SheetEnum
        {
            [Description("SHEET 1")]
            Sheet1,
            [Description("SHEET 2")]
            Sheet2,
            [Description("SHEET 3")]
            Sheet3,
        }

        /// <summary>
        /// Time units ordered from largest to smallest, with default values 0 for Day through 5 for
        /// Microsec.
        /// </summary>
        public enum TimeScale
        {
            Day,
            Hours,
            Min,
            Sec,
            Millisec,
            Microsec
        }

        #region サンプリング周波数

        // printer
        public enum PrinterSamplingFreq
        {
            /// <summary>
            /// Members take values 0 upward in list order, so S0_167Hz is 0 and S1kHz is 12. Each
            /// label uses \r\n to put the time per division and the sample rate on two lines, and
            /// every pair works out to 100 samples per division: 1s/div at 100S/s, or 10min/div at
            /// 10S/min.
            /// </summary>
            [Description("10min/div\r\n(10S/min)")]
            S0_167Hz,
            [Description("5min/div\r\n(20S/min)")]
            S0_333Hz,
            [Description("2min/div\r\n(50S/min)")]
            S0_833Hz,
            [Description("100s/div\r\n(1S/s)")]
            S1Hz,
            [Description("50s/div\r\n(2S/s)")]
            S2Hz,
            [Description("20s/div\r\n(5S/s)")]
            S5Hz,
            [Description("10s/div\r\n(10S/s)")]
            S10Hz,
            [Description("5s/div\r\n(20S/s)")]
            S20Hz,
            [Description("2s/div\r\n(50S/s)")]
            S50Hz,
            [Description("1s/div\r\n(100S/s)")]
            S100Hz,
            [Description("500ms/div\r\n(200S/s)")]
            S200Hz,
            [Description("200ms/div\r\n(500S/s)")]
            S500Hz,
            [Description("100ms/div\r\n(1kS/s)")]
            S1kHz,

            /// <summary>
            /// EXTERNAL is pinned to 63 instead of following S1kHz at 13, so no member uses the
            /// values 13 to 62.
            /// </summary>
            [Description("Ext")]
            EXTERNAL = 63  // # & H3F
        };

        /// <summary>
        /// Uses the same names and values as PrinterSamplingFreq, but each label gives the sample
        /// interval, which is the inverse of the rate. For example, S10Hz is labelled 10S/s there
        /// and 100ms here.
        /// </summary>
        public enum PrinterSamplingPeriod
        {
            [Description("10min/div\r\n(6s)")]
            S0_167Hz,
            [Description("5min/div\r\n(3s)")]
            S0_333Hz,
            [Description("2min/div\r\n(1.2s)")]
            S0_833Hz,
            [Description("100s/div\r\n(1s)")]
            S1Hz,
            [Description("50s/div\r\n(500ms)")]
            S2Hz,
            [Description("20s/div\r\n(200ms)")]
            S5Hz,
            [Description("10s/div\r\n(100ms)")]
            S10Hz,
            [Description("5s/div\r\n(50ms)")]
            S20Hz,
            [Description("2s/div\r\n(20ms)")]
            S50Hz,
            [Description("1s/div\r\n(10ms)")]
            S100Hz,
            [Description("500ms/div\r\n(5ms)")]
            S200Hz,
            [Description("200ms/div\r\n(2ms)")]
            S500Hz,
            [Description("100ms/div\r\n(1ms)")]
            S1kHz,

            /// <summary>
            /// EXTERNAL is 63 here as well, matching PrinterSamplingFreq.EXTERNAL.
            /// </summary>
            [Description("Ext")]
            EXTERNAL = 63  // # & H3F
        }

        // SSD
        public enum SSDSamplingFreq
        {
            /// <summary>
            /// Extends the printer list with nine faster rates, from S2kHz up to S1MHz. The first
            /// thirteen members match the printer enum value for value, so S1kHz is still 12 and
            /// S1MHz is 21.
            /// </summary>
            [Description("10min/div\r\n(10S/min)")]
            S0_167Hz,
            [Description("5min/div\r\n(20S/min)")]
            S0_333Hz,
            [Description("2min/div\r\n(50S/min)")]
            S0_833Hz,
            [Description("100s/div\r\n(1S/s)")]
            S1Hz,
            [Description("50s/div\r\n(2S/s)")]
            S2Hz,
            [Description("20s/div\r\n(5S/s)")]
            S5Hz,
            [Description("10s/div\r\n(10S/s)")]
            S10Hz,
            [Description("5s/div\r\n(20S/s)")]
            S20Hz,
            [Description("2s/div\r\n(50S/s)")]
            S50Hz,
            [Description("1s/div\r\n(100S/s)")]
            S100Hz,
            [Description("500ms/div\r\n(200S/s)")]
            S200Hz,
            [Description("200ms/div\r\n(500S/s)")]
            S500Hz,
            [Description("100ms/div\r\n(1kS/s)")]
            S1kHz,
            [Description("50ms/div\r\n(2kS/s)")]
            S2kHz,
            [Description("20ms/div\r\n(5kS/s)")]
            S5kHz,
            [Description("10ms/div\r\n(10kS/s)")]
            S10kHz,
            [Description("5ms/div\r\n(20kS/s)")]
            S20kHz,
            [Description("2ms/div\r\n(50kS/s)")]
            S50kHz,
            [Description("1ms/div\r\n(100kS/s)")]
            S100kHz,
            [Description("500μs/div\r\n(200kS/s)")]
            S200kHz,
            [Description("200μs/div\r\n(500kS/s)")]
            S500kHz,
            [Description("100μs/div\r\n(1MS/s)")]
            S1MHz,

            /// <summary>
            /// EXTERNAL stays at 63 above S1MHz at 21, so it has the same number in the printer
            /// enums and the SSD enums.
            /// </summary>
            [Description("Ext")]
            EXTERNAL = 63  // # & H3F
        };

        /// <summary>
        /// Interval counterpart of SSDSamplingFreq with identical names and values; its fastest
        /// entry, S1MHz, is labelled with a 1μs interval.
        /// </summary>
        public enum SSDSamplingPeriod
        {
            [Description("10min/div\r\n(6s)")]
            S0_167Hz,
            [Description("5min/div\r\n(3s)")]
            S0_333Hz,
            [Description("2min/div\r\n(1.2s)")]
            S0_833Hz,
            [Description("100s/div\r\n(1s)")]
            S1Hz,
            [Description("50s/div\r\n(500ms)")]
            S2Hz,
            [Description("20s/div\r\n(200ms)")]
            S5Hz,
            [Description("10s/div\r\n(100ms)")]
            S10Hz,
            [Description("5s/div\r\n(50ms)")]
            S20Hz,
            [Description("2s/div\r\n(20ms)")]
            S50Hz,
            [Description("1s/div\r\n(10ms)")]
            S100Hz,
            [Description("500ms/div\r\n(5ms)")]
            S200Hz,
            [Description("200ms/div\r\n(2ms)")]
            S500Hz,
            [Description("100ms/div\r\n(1ms)")]
            S1kHz,
            [Description("50ms/div\r\n(500μs)")]
            S2kHz,
            [Description("20ms/div\r\n(200μs)")]
            S5kHz,
            [Description("10ms/div\r\n(100μs)")]
            S10kHz,
            [Description("5ms/div\r\n(50μs)")]
            S20kHz,
            [Description("2ms/div\r\n(20μs)")]
            S50kHz,
            [Description("1ms/div\r\n(10μs)")]
            S100kHz,
            [Description("500μs/div\r\n(5μs)")]
            S200kHz,
            [Description("200μs/div\r\n(2μs)")]
            S500kHz,
            [Description("100μs/div\r\n(1μs)")]
            S1MHz,

            [Description("Ext")]
            EXTERNAL = 63  // # & H3F
        }

        // Memory
        public enum MemorySamplingFreq
        {
            /// <summary>
            /// Runs up to S20MHz at value 25 and, unlike the printer and SSD lists, has no EXTERNAL
            /// member. Casting 63 to this type therefore gives an unnamed value.
            /// </summary>
            [Description("10min/div\r\n(10S/min)")]
            S0_167Hz,
            [Description("5min/div\r\n(20S/min)")]
            S0_333Hz,
            [Description("2min/div\r\n(50S/min)")]
            S0_833Hz,
            [Description("100s/div\r\n(1S/s)")]
            S1Hz,
            [Description("50s/div\r\n(2S/s)")]
            S2Hz,
            [Description("20s/div\r\n(5S/s)")]
            S5Hz,
            [Description("10s/div\r\n(10S/s)")]
            S10Hz,
            [Description("5s/div\r\n(20S/s)")]
            S20Hz,
            [Description("2s/div\r\n(50S/s)")]
            S50Hz,
            [Description("1s/div\r\n(100S/s)")]
            S100Hz,
            [Description("500ms/div\r\n(200S/s)")]
            S200Hz,
            [Description("200ms/div\r\n(500S/s)")]
            S500Hz,
            [Description("100ms/div\r\n(1kS/s)")]
            S1kHz,
            [Description("50ms/div\r\n(2kS/s)")]
            S2kHz,
            [Description("20ms/div\r\n(5kS/s)")]
            S5kHz,
            [Description("10ms/div\r\n(10kS/s)")]
            S10kHz,
            [Description("5ms/div\r\n(20kS/s)")]
            S20kHz,
            [Description("2ms/div\r\n(50kS/s)")]
            S50kHz,
            [Description("1ms/div\r\n(100kS/s)")]
            S100kHz,
            [Description("500μs/div\r\n(200kS/s)")]
            S200kHz,
            [Description("200μs/div\r\n(500kS/s)")]
            S500kHz,
            [Description("100μs/div\r\n(1MS/s)")]
            S1MHz,
            /// <summary>
            /// The four entries past S1MHz go down to 5μs/div and still work out to 100 samples per
            /// division.
            /// </summary>
            [Description("50μs/div\r\n(2MS/s)")]
            S2MHz,
            [Description("20μs/div\r\n(5MS/s)")]
            S5MHz,
            [Description("10μs/div\r\n(10MS/s)")]
            S10MHz,
            [Description("5μs/div\r\n(20MS/s)")]
            S20MHz,
        };

        /// <summary>
        /// Interval counterpart of MemorySamplingFreq; past 1μs the labels switch to nanoseconds,
        /// ending at 50ns for S20MHz.
        /// </summary>
        public enum MemorySamplingPeriod
        {
            [Description("10min/div\r\n(6s)")]
            S0_167Hz,
            [Description("5min/div\r\n(3s)")]
            S0_333Hz,
            [Description("2min/div\r\n(1.2s)")]
            S0_833Hz,
            [Description("100s/div\r\n(1s)")]
            S1Hz,
            [Description("50s/div\r\n(500ms)")]
            S2Hz,
            [Description("20s/div\r\n(200ms)")]
            S5Hz,
            [Description("10s/div\r\n(100ms)")]
            S10Hz,
            [Description("5s/div\r\n(50ms)")]
            S20Hz,
            [Description("2s/div\r\n(20ms)")]
            S50Hz,
            [Description("1s/div\r\n(10ms)")]
            S100Hz,
            [Description("500ms/div\r\n(5ms)")]
            S200Hz,
            [Description("200ms/div\r\n(2ms)")]
            S500Hz,
            [Description("100ms/div\r\n(1ms)")]
            S1kHz,
            [Description("50ms/div\r\n(500μs)")]
            S2kHz,
            [Description("20ms/div\r\n(200μs)")]
            S5kHz,
            [Description("10ms/div\r\n(100μs)")]
            S10kHz,
            [Description("5ms/div\r\n(50μs)")]
            S20kHz,
            [Description("2ms/div\r\n(20μs)")]
            S50kHz,
            [Description("1ms/div\r\n(10μs)")]
            S100kHz,
            [Description("500μs/div\r\n(5μs)")]
            S200kHz,
            [Description("200μs/div\r\n(2μs)")]
            S500kHz,
            [Description("100μs/div\r\n(1μs)")]
            S1MHz,
            [Description("50μs/div\r\n(500ns)")]
            S2MHz,
            [Description("20μs/div\r\n(200ns)")]
            S5MHz,
            [Description("10μs/div\r\n(100ns)")]
            S10MHz,
            [Description("5μs/div\r\n(50ns)")]
            S20MHz,
        }
        #endregion
        #region Command
        /// <summary>
        /// Sends the interval term as the sixth of thirteen comma-separated S01 fields and leaves
        /// the other fields empty. Because the method is async void, it returns to its caller at
        /// the await, and callers can neither await it nor catch its exceptions.
        /// </summary>
        public async void UpdateViewIntervalTerm()
        {
            string val = string.Empty;
            val = GetIntervalTime().ToString();

            var result = await SendCmd(CommandCode.S01, ",,,,," + val + ",,,,,,,");

            // A non-zero Ret passes the stored RA3100.RA3100RecordParameter.IntervaTerm to the
            // one-argument overload and sends nothing further.
            if (result.Ret != 0)
            {
                // Update view
                UpdateViewIntervalTerm(RA3100.RA3100RecordParameter.IntervaTerm);
            }
        }

        public async void SetMemoryBlockNum()
        {
            // SettingKirokuMemoryBlockNum fills the fourth of eight S02 fields, and the other
            // seven are sent empty.
            var result = await SendCmd(CommandCode.S02, ",,," + SettingKirokuMemoryBlockNum + ",,,,");

            // A non-zero result puts the device's value back on screen (.PropertiesAndViewUpdates's refresher).
            if (result.Ret != 0)
            {
                // Update view
                UpdateViewMemoryBlockNum();
            }
        }

        public async void SetPreTrigger()
        {
            // The pre-trigger value fills the sixth of the same eight S02 fields that
            // SetMemoryBlockNum uses.
            var result = await SendCmd(CommandCode.S02, ",,,,," + SettingKirokuPreTrigger + ",,");

            // A non-zero result puts the device's value back on screen (.PropertiesAndViewUpdates's refresher).
            if (result.Ret != 0)
            {
                //コンボボックス更新
                UpdateViewPreTrigger();
            }
        }

        public async void SetTriggerPointCriteriaValue()
        {
            // The criteria value is the tenth field with nothing after it, so this S02 string has
            // ten fields, while the other two S02 senders build eight.
            var result = await SendCmd(CommandCode.S02, ",,,,,,,,," + SettingKirokuTriggerPointCriteriaValue);

            // A non-zero result puts the device's value back on screen (.PropertiesAndViewUpdates's refresher).
            if (result.Ret != 0)
            {
                //コンボボックス更新
                UpdateViewTriggerPointCriteriaValue();
            }
        }
        #endregion
    }

    /// <summary>
    /// Wraps a SheetEnum for list binding. DisplayText is recomputed from the Description on every
    /// read, and the class raises no change notifications, so a bound label is not told to refresh
    /// if Sheet is replaced.
    /// </summary>
    public class SettingKirokuPrinterSheetNoItem
    {
        public UctlSettingKirokuViewModel.SheetEnum Sheet { get; set; }

        public string DisplayText
        {
            get
            {
                return Enum2TextConverter.GetEnumDescription(Sheet);
            }
        }
    }

    /// <summary>
    /// Same wrapper pattern, here for the record sample count enum declared on
    /// RA3100RecordParameter.
    /// </summary>
    public class RecordSampleCountItem
    {
        public RA3100RecordParameter.RecordSampleCountEnum RecordSampleCount { get; set; }

        public string DisplayText
        {
            get { return Enum2TextConverter.GetEnumDescription(RecordSampleCount); }
        }
    }

    /// <summary>
    /// Same wrapper pattern, here for the memory record sample size enum.
    /// </summary>
    public class MemRecordSampleSizeItem
    {
        public RA3100RecordParameter.MemRecordSampleSizeEnum MemRecordSampleSize { get; set; }

        public string DisplayText
        {
            get { return Enum2TextConverter.GetEnumDescription(MemRecordSampleSize); }
        }
    }
}
