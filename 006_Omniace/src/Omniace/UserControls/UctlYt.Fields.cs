using System;
using Windows.UI.Xaml.Controls;
using Omniace.Models;
using Omniace.ViewModels;

namespace Omniace.UserControls
{
    /// <summary>
    /// Values that one part of the Y-T chart sets and another reads (the replay drawing in .8, its
    /// reduction and frame update in .23, the zoom change in .21).
    /// </summary>
    public sealed partial class UctlYt : UserControl
    {
        // Pages of the side-menu pivots by index: UctlSideMenuTrg.xaml (memory block, stop, start,
        // memory trigger) and UctlSideMenuTools.xaml (PDF, CSV, statistics, jump, search).
        private enum TriggerModeEnum { Stop = 1, Start = 2, Memory = 3 }
        private enum VisTabToolsNoEnum { Search = 4 }

        // The print LED modes MainPageViewModel.UpdatePrintLED writes: the idle display (0), printing
        // (1) and the blinking stop check (2).
        private enum UpdatePrintLEDColor { ON_NORMAL = 0, ON_OPR = 1, ON_BLINK = 2 }

        // The replayed record's parameters and status, read afresh from the replay structure.
        private PrinterRecordParameter prtRecParam => ViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter;
        private SSDRecordParameter ssdRecParam => ViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter;
        private MemRecordParameter memRecParam => ViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter;
        private RA3100MemStatus memBlockStatus => ViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus;
        private int prtdataSize => ViewModel.MainControl.RA3100ForSaisei.RA3100Status.PrinterRecordStatus.OneSampleDataSize;
        private int ssddataSize => ViewModel.MainControl.RA3100ForSaisei.RA3100Status.SSDRecordStatus.OneSampleDataSize;
        private int memdataSize => ViewModel.MainControl.RA3100ForSaisei.RA3100Status.MemoryRecordStatus.OneSampleDataSize;

        // What ChartYT_Replay_Draw chooses for a reduction (record files, sizes, the view position)
        // and YTDataReducingForSaiseiAsync reads them back.
        private ulong startPoint;
        private ulong futureLength;
        private int sampleSize;
        private string folderPath = string.Empty;
        private string fileHeader = string.Empty;
        private LargeDataReadFromRecordData reduceYTData;
        private int fileNum;
        private long viewPos;
        private long wholeSampleCount;
        private int blockNo;
        // Byte offset of startPoint within the page the reduction read.
        private int read_pos;

        // Time span (in the chart's time unit) that the last reduction laid out: the window from
        // ChartStart to ChartEnd, and the tenth of it shown at the current cycle index.
        private double ChartStart;
        private double ChartEnd;
        private double ChartViewRangeStart;
        private double ChartViewRangeEnd;
        private int YTCycleIndex;
        private double YTSpan => ChartEnd - ChartStart;
        private double lastOpenYTSpanReplay;

        // Replay window limits (sample counts) per record type, set when the zoom changes: LX is
        // the last sample of the file, RX one screen width before it.
        private long prtWindowViewLimitLXReplay;
        private long prtWindowViewLimitRXReplay;
        private long ssdWindowViewLimitLXReplay;
        private long ssdWindowViewLimitRXReplay;
        private long memWindowViewLimitLXReplay;
        private long memWindowViewLimitRXReplay;
        // The replay right limit that a zoom-out jumps back from.
        private long grapRangeLimitRXReplay
        {
            get
            {
                switch (ViewModel.SelectedRecordType)
                {
                    case MainPageViewModel.RecordType.SSD: return ssdWindowViewLimitRXReplay;
                    case MainPageViewModel.RecordType.Memory: return memWindowViewLimitRXReplay;
                    default: return prtWindowViewLimitRXReplay;
                }
            }
        }
        // Width of one horizontal division (samples) and the samples drawn per division.
        private long prtxDivSizeReplay;
        private long ssdxDivSizeReplay;
        private long memxDivSizeReplay;
        private long prtDisplayGraphInterval;
        private long ssdDisplayGraphInterval;
        private long memDisplayGraphInterval;
        // The window is split into yDivCountTotalNumMax * 2 = YTChartHztDiv divisions.
        private readonly long yDivCountTotalNumMax = Constant.YTChartHztDiv / 2;
        // Sampling interval of the replayed record in microseconds (at least 1).
        private long sampleInterval_usec
        {
            get
            {
                SamplingTime samplingTime;
                switch (ViewModel.SelectedRecordType)
                {
                    case MainPageViewModel.RecordType.SSD: samplingTime = ssdRecParam.SamplingTime; break;
                    case MainPageViewModel.RecordType.Memory: samplingTime = memRecParam.SamplingTime; break;
                    default: samplingTime = prtRecParam.SamplingTime; break;
                }
                return Math.Max(1, samplingTime.GetNs() / 1000);
            }
        }

        /// <summary>
        /// Draws the next replay frame (raw points at 1:1, the reduced chart otherwise) and tells
        /// whether there was anything to draw, so that the caller invalidates the canvas.
        /// </summary>
        private bool NextFrameReplay(ReplayYTChartData chart)
        {
            bool hasData = ViewModel.DisplayRateX_Den == 1 || (chart != null && chart.EnableDataCount > 0);
            SaiseiViewUpdate();
            return hasData;
        }

        /// <summary>
        /// Sample counts at the graph's display point of the selected record (replay or monitor),
        /// and one screen width before it at the current display rate.
        /// </summary>
        private (long, long) GetDataSampleCountFromGraphDisplayPoint(bool replay)
        {
            long viewCount;
            switch (ViewModel.SelectedRecordType)
            {
                case MainPageViewModel.RecordType.SSD:
                    viewCount = replay ? ViewModel.ThumbnailSSDViewSamplingCountSaisei : ViewModel.ThumbnailSSDViewSamplingCount;
                    break;
                case MainPageViewModel.RecordType.Memory:
                    viewCount = replay ? ViewModel.ThumbnailMemViewSamplingCountSaisei : ViewModel.ThumbnailMemViewSamplingCount;
                    break;
                default:
                    viewCount = replay ? ViewModel.ThumbnailPrtViewSamplingCountSaisei : ViewModel.ThumbnailPrtViewSamplingCount;
                    break;
            }
            return (viewCount, viewCount - (long)(Constant.YTChartHztPoint * ViewModel.DisplayRateX_Den / (double)ViewModel.DisplayRateX_Num));
        }
    }
}
