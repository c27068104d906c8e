/*
 * Checks SamplingTime against the rate written in each SamplingTimeSelect description. The first
 * test parses that rate and requires GetNs, the CSV period and the display scale to each equal one
 * sample period once they are converted to nanoseconds through the unit table. The second test
 * compares the print scale at user paper speeds with the print scale of fixed rates.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Text.RegularExpressions;
using Omniace.Models;
using Xunit;
using static Omniace.Models.SamplingTime;

namespace Omniace.Tests
{
    // The sampling rate drives record lengths (GetNs), CSV headers (GetPeriodForCsv) and cursor
    // times (DisplayConvertScaleFromSample); each table must give the rate its name shows.
    public class SamplingTimeTests
    {
        /// <summary>
        /// Nanoseconds per unit name; "us" and "μs" both map to 1e3, so either spelling of a
        /// returned unit is accepted.
        /// </summary>
        private static readonly (string unit, double ns)[] Units =
        {
            ("min", 60e9), ("s", 1e9), ("ms", 1e6), ("us", 1e3), ("μs", 1e3), ("ns", 1),
        };

        private static double NsOf(string unit)
        {
            foreach (var u in Units)
            {
                if (u.unit == unit) return u.ns;
            }
            // An unknown unit gives NaN, and a NaN makes each Math.Abs comparison false, so the
            // assertion fails rather than passing.
            return double.NaN;
        }

        [Fact]
        public void EveryFixedRate_GivesThePeriodOfItsSampleRateInEachTable()
        {
            foreach (SamplingTimeSelect select in Enum.GetValues(typeof(SamplingTimeSelect)))
            {
                string text = typeof(SamplingTimeSelect).GetField(select.ToString()).GetCustomAttribute<DescriptionAttribute>().Description;
                // For a description such as "(10kS/s)", group 1 is the number, group 2 an optional
                // k or M multiplier and group 3 the time base; a null description becomes empty
                // and does not match.
                Match m = Regex.Match(text ?? "", @"\((\d+)([kM]?)S/(s|min)\)");
                if (!m.Success)
                {
                    continue; // USER and the external clocks have no fixed rate
                }
                // "(10kS/s)" gives 10 × 1e3 / 1 = 10,000 per second; "(30S/min)" gives 30 / 60 =
                // 0.5 per second.
                double perSecond = double.Parse(m.Groups[1].Value) * (m.Groups[2].Value == "k" ? 1e3 : m.Groups[2].Value == "M" ? 1e6 : 1)
                    / (m.Groups[3].Value == "min" ? 60 : 1);
                SamplingTime time = new SamplingTime(select);
                long ns = time.GetNs();
                (float period, string unit) = time.GetPeriodForCsv();

                // Each check is a relative error: at 10,000 per second GetNs must be 100,000,
                // since 100,000 × 10,000 / 1e9 = 1. The CSV check allows 1e-6 because its period
                // is a float.
                Assert.True(Math.Abs(ns * perSecond / 1e9 - 1) < 1e-9, $"{select}: GetNs {ns}");
                Assert.True(Math.Abs(period * NsOf(unit) / ns - 1) < 1e-6, $"{select}: csv {period} {unit}");
                Assert.True(Math.Abs(time.DisplayConvertScaleFromSample * NsOf(time.DisplayUnit) / ns - 1) < 1e-9,
                    $"{select}: display {time.DisplayConvertScaleFromSample} {time.DisplayUnit}");
            }
        }

        [Fact]
        public void UserSpeed_GivesThePrintScaleOfTheFixedRateAtTheSameSpeed()
        {
            // The fixed rates run 10 samples per mm of paper: 100 mm/s is S1kHz and 50 mm/s is S500Hz.
            SamplingTime time = new SamplingTime(SamplingTimeSelect.USER);
            time.AnySpeed.SpeedUnit = AnySpeed.Unit.mm_s;
            time.AnySpeed.SpeedValue = 100;
            Assert.Equal(new SamplingTime(SamplingTimeSelect.S1kHz).GetPrintScale(), time.GetPrintScale());
            time.AnySpeed.SpeedValue = 50;
            Assert.Equal(new SamplingTime(SamplingTimeSelect.S500Hz).GetPrintScale(), time.GetPrintScale());
            time.AnySpeed.SpeedUnit = AnySpeed.Unit.mm_min;
            Assert.Equal(new SamplingTime(SamplingTimeSelect.S5Hz).GetPrintScale(), time.GetPrintScale()); // 50 mm/min: between 30 mm/min and 1 mm/s
        }
    }
}
