/*
 * Checks that a paused monitor FFT keeps showing the peaks captured at pause. The chart is made
 * without a constructor, its peak arrays are set by reflection, and a live change after pausing
 * must not reach Peaks.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using Omniace.Models;
using Xunit;

namespace Omniace.Tests
{
    // Pausing the monitor FFT freezes the shown peaks while live drawing goes on.
    public class FftChartPauseTests
    {
        [Fact]
        public void PausedPeaks_StayFrozen_WhileLivePeaksChange()
        {
            var chart = (FftChart)RuntimeHelpers.GetUninitializedObject(typeof(FftChart));
            var live = new[] { new PeakPlot { Index = 3, ValueX = 10, ValueY = 1 } };
            SetField(chart, "peaksMonitor", live);
            SetField(chart, "peaksMonitorPause", new[] { new PeakPlot() });
            chart.Mode = 1;

            // The paused array starts as a blank PeakPlot, so reading ValueY 1 afterwards shows
            // that pausing copied the live values.
            chart.PauseFlagMonitor = true;
            live[0].ValueY = 2; // what Draw(1) does to the live peaks
            chart.UpdatePeakText(1);

            Assert.Equal(1, chart.Peaks[0].ValueY);
        }

        private static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
