/*
 * Holds the state of one FFT chart and turns an FftAnalyzer's plots into Win2D geometry, grid
 * lines, peak marks and axis-label text, both for the screen and for printing. Draw(int mode)
 * produces that state. On the dispatcher it copies CurrentSetting into Setting, then takes the
 * analyzer's X and Y ranges (or the manual Y limits), its peak values and its plots, and builds a
 * path in unzoomed chart coordinates for the current axis type. Draw(CanvasDrawingSession, ...)
 * consumes it: it recomputes the label text from the zoom/scroll matrix, may draw the grid, then
 * strokes the stored geometry transformed by that matrix. Mode 0 and the other modes keep separate
 * axis ranges, geometry and peak arrays, and the monitor side also keeps a pause snapshot that
 * PauseCopy fills. The grid, scale-label and index/position helpers repeat the per-axis scaling of
 * DrawTime, DrawLinear, DrawLog and DrawOct, so they line up only while those formulas agree.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Geometry;
using Microsoft.Graphics.Canvas.Text;
using Prism.Mvvm;
using System;
using System.Linq;
using System.Numerics;
using System.Text;
using System.Threading.Tasks;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml.Media;

namespace Omniace.Models
{
    /// <summary>
    /// チャート1の表示
    /// </summary>
    public class FftChart : BindableBase
    {
        /// <summary>
        /// Window
        /// </summary>
        private CoreDispatcher dispatcher;
        /// <summary>
        /// CanvasDevice
        /// </summary>
        private CanvasDevice device;
        /// <summary>
        /// 波形ジオメトリ
        /// </summary>
        private CanvasGeometry lineGeometry;
        /// <summary>
        /// 停止用波形ジオメトリ
        /// </summary>
        private CanvasGeometry lineGeometryPause;
        /// <summary>
        /// 再生用波形ジオメトリ
        /// </summary>
        private CanvasGeometry lineGeometrySaisei;
        /// <summary>
        /// グリッドジオメトリ
        /// </summary>
        private CanvasGeometry GridGeometry;
        /// <summary>
        /// ポーズ
        /// </summary>
        private bool _PauseFlagMonitor;
        /// <summary>
        /// ポーズ
        /// </summary>
        public bool PauseFlagMonitor
        {
            // This is a plain backing field: unlike Plots, Setting, Peaks and ChColor, the flag is
            // assigned without SetProperty, so bindings get no change notification when it flips.
            get => _PauseFlagMonitor;
            set
            {
                _PauseFlagMonitor = value;
                // PauseCopy runs on every assignment, but it copies only when the new value is
                // true and Mode is 1. Setting false leaves lineGeometryPause and peaksMonitorPause
                // untouched; GetLineGeometry and UpdatePeakText simply stop choosing them.
                this.PauseCopy();
            }
        }

        /// <summary>
        /// グラフの横軸の最大値
        /// </summary>
        public float XMax
        {
            get
            {
                // Mode 0 reads the Saisei range and every other Mode value reads the Monitor
                // range, so the path builders, grids and scale labels work on whichever range set
                // matches the current frame. For example, with Mode 2 this returns XMaxMonitor.
                if (this.Mode == 0)
                {
                    return this.XMaxSaisei;
                }
                else
                {
                    return this.XMaxMonitor;
                }
            }
            set
            {
                // Writes go to the same set the getter reads, so assigning XMax while Mode is 0
                // leaves XMaxMonitor as it was.
                if (this.Mode == 0)
                {
                    this.XMaxSaisei = value;
                }
                else
                {
                    this.XMaxMonitor = value;
                }
            }
        }

        /// <summary>
        /// グラフの横軸の最小値
        /// </summary>
        public float XMin
        {
            get
            {
                // DrawLog, DrawGridLog, DrawPrintGridLog and UpdateScaleXLog take log10 of this
                // value and return early when it is zero or below. A range zeroed by Clear
                // therefore draws no log curve or log grid until Draw(int) reloads it.
                if (this.Mode == 0)
                {
                    return this.XMinSaisei;
                }
                else
                {
                    return this.XMinMonitor;
                }
            }
            set
            {
                // Like the getter, this switches on Mode, not on any mode argument passed to Clear
                // or Draw.
                if (this.Mode == 0)
                {
                    this.XMinSaisei = value;
                }
                else
                {
                    this.XMinMonitor = value;
                }
            }
        }


        /// <summary>
        /// グラフの縦軸の最大値
        /// </summary>
        public float YMax
        {
            get
            {
                // DrawTime, DrawLinear, DrawLog and DrawOct map YMax to y = 0 at the top of the
                // chart and YMin to y = height at the bottom.
                if (this.Mode == 0)
                {
                    return this.YMaxSaisei;
                }
                else
                {
                    return this.YMaxMonitor;
                }
            }
            set
            {
                // Same split as the getter: Mode 0 writes YMaxSaisei and every other Mode writes
                // YMaxMonitor.
                if (this.Mode == 0)
                {
                    this.YMaxSaisei = value;
                }
                else
                {
                    this.YMaxMonitor = value;
                }
            }
        }

        /// <summary>
        /// グラフの縦軸の最小値
        /// </summary>
        public float YMin
        {
            get
            {
                // YMin is subtracted from each plotted value before vertical scaling, so a value
                // equal to YMin lands exactly on the bottom edge.
                if (this.Mode == 0)
                {
                    return this.YMinSaisei;
                }
                else
                {
                    return this.YMinMonitor;
                }
            }
            set
            {
                // Same split as the getter.
                if (this.Mode == 0)
                {
                    this.YMinSaisei = value;
                }
                else
                {
                    this.YMinMonitor = value;
                }
            }
        }

        /// <summary>
        /// 横軸の表示Max
        /// </summary>
        public float XMaxMonitor { set; get; }

        /// <summary>
        /// 横軸の表示Min
        /// </summary>
        public float XMinMonitor { set; get; }

        /// <summary>
        /// 縦軸の表示Max
        /// </summary>
        public float YMaxMonitor { set; get; }

        /// <summary>
        /// 縦軸の表示Min
        /// </summary>
        public float YMinMonitor { set; get; }

        /// <summary>
        /// 横軸の表示Max
        /// </summary>
        public float XMaxSaisei { set; get; }

        /// <summary>
        /// 横軸の表示Min
        /// </summary>
        public float XMinSaisei { set; get; }

        /// <summary>
        /// 縦軸の表示Max
        /// </summary>
        public float YMaxSaisei { set; get; }

        /// <summary>
        /// 縦軸の表示Min
        /// </summary>
        public float YMinSaisei { set; get; }

        /// <summary>
        /// 波形の点配列
        /// </summary>
        private Plot[] _Plots;
        /// <summary>
        /// 波形の点配列
        /// </summary>
        public Plot[] Plots { get => _Plots; set => SetProperty(ref _Plots, value); }

        /// <summary>
        /// ピークの点
        /// </summary>
        public PeakPlot[] Peaks { get => this._Peaks; set => SetProperty(ref _Peaks, value); }

        /// <summary>
        ///波形表示に使用された新設定値（ON設定時の値が格納されます。）
        /// </summary>
        private FFTSetting CurrentSetting { get; set; }

        /// <summary>
        /// 新設定値
        /// </summary>
        private FFTSetting _Setting;
        /// <summary>
        /// 新設定値
        /// </summary>
        public FFTSetting Setting { get => _Setting; set => SetProperty(ref _Setting, value); }

        /// <summary>
        /// Analyzerを設定する
        /// </summary>
        public FftAnalyzer Analyzer
        {
            set
            {
                // The setter replaces CurrentSetting with the analyzer's FftSetting, then sets
                // Setting and Plots straight from the analyzer. Setting becomes a deep copy again
                // only when Draw(int) next runs its dispatcher step.
                this._Analyzer = value;
                // CurrentSetting must be assigned before Setting because Setting is taken from it
                // on the next line.
                CurrentSetting = value.FftSetting;
                this.Setting = this.CurrentSetting;
                // Plots goes through SetProperty, so a binding on Plots is notified as soon as a
                // new analyzer is assigned.
                this.Plots = value.Plots;
            }
            get
            {
                return _Analyzer;
            }
        }
        /// <summary>
        /// Analyzer
        /// </summary>
        private FftAnalyzer _Analyzer;

        /// <summary>
        /// スケールの横軸の最大値のテキスト
        /// </summary>
        public String ScaleXMaxText
        {
            // This is a plain auto-property with no notification. UpdateScaleXLinear,
            // UpdateScaleXLog and UpdateScaleXOct overwrite it on each on-screen Draw, and
            // DrawPrintImage prints whatever value the last of those left.
            get;
            set;
        }

        /// <summary>
        /// スケールの横軸の最小値のテキスト
        /// </summary>
        public String ScaleXMinText
        {
            // Written together with ScaleXMaxText by the same X-axis scale method. For octave axes
            // it is left unchanged when the plot at the left-most visible index is null.
            get;
            set;
        }

        /// <summary>
        /// スケールの縦軸の最大値のテキスト
        /// </summary>
        public String ScaleYMaxText
        {
            // UpdateScaleY writes this on every on-screen Draw, whatever the axis type, from YMax
            // and the vertical scroll offset.
            get;
            set;
        }

        /// <summary>
        /// スケールの縦軸の最小値のテキスト
        /// </summary>
        public String ScaleYMinText
        {
            // UpdateScaleY writes this together with ScaleYMaxText; DrawPrintImage prints it at
            // the bottom right of the chart.
            get;
            set;
        }

        /// <summary>
        /// 色
        /// </summary>
        private SolidColorBrush _ChColor;
        /// <summary>
        /// 色
        /// </summary>
        public SolidColorBrush ChColor { get => _ChColor; set => SetProperty(ref _ChColor, value); }

        /// <summary>
        /// 表示フレーム（1,2,サブ窓,リピート,横２窓,リピート２窓）
        /// </summary>
        public int Mode { get; set; } = 1;

        /// <summary>
        /// ピーク
        /// </summary>
        private PeakPlot[] _Peaks = new PeakPlot[Constant.FftPeakCount];
        /// <summary>
        /// ピーク
        /// </summary>
        private PeakPlot[] peaksMonitor = new PeakPlot[Constant.FftPeakCount];
        /// <summary>
        /// ピーク
        /// </summary>
        private PeakPlot[] peaksSaisei = new PeakPlot[Constant.FftPeakCount];
        /// <summary>
        /// ピーク
        /// </summary>
        private PeakPlot[] peaksMonitorPause = new PeakPlot[Constant.FftPeakCount];

        /// <summary>
        /// インスタンス生成
        /// </summary>
        /// <param name="fftAnalyzer">Analyzer</param>
        /// <param name="coreDispatcher">CoreDispatcher</param>
        public FftChart(FftAnalyzer fftAnalyzer, CoreDispatcher coreDispatcher)
        {
            // Draw(int) uses this dispatcher to run the copy of CurrentSetting into Setting and
            // awaits that before reading Setting.
            this.dispatcher = coreDispatcher;
            // Setting first receives a deep copy here. The Analyzer setter on the next line then
            // sets CurrentSetting again from the same analyzer and replaces Setting with it, and
            // it also loads Plots.
            CurrentSetting = fftAnalyzer.FftSetting;
            this.Setting = (FFTSetting)CurrentSetting.DeepCopy();
            this.Analyzer = fftAnalyzer;
            // The shared device backs every CanvasPathBuilder and CanvasTextLayout this class
            // creates.
            device = CanvasDevice.GetSharedDevice();
            // At this point Peaks refers to _Peaks, whose length is Constant.FftPeakCount, the
            // same as the three arrays filled here. _Peaks' own entries are not created; Peaks
            // points at one of the filled arrays only once UpdatePeakText has run.
            for (int i = 0; i < this.Peaks.Length; i++)
            {
                this.peaksMonitor[i] = new PeakPlot();
                this.peaksSaisei[i] = new PeakPlot();
                this.peaksMonitorPause[i] = new PeakPlot();
            }
        }

        /// <summary>
        /// クリア
        /// </summary>
        /// <param name="mode">表示フレーム</param>
        public void Clear(int mode)
        {
            // Clearing mode 0 drops only the playback geometry. Any other mode drops both the live
            // and the paused monitor geometry, so a cleared monitor draws nothing even while
            // paused.
            if (mode == 0)
            {
                this.lineGeometrySaisei = null;
            }
            else
            {
                this.lineGeometry = null;
                this.lineGeometryPause = null;
            }
            // Plots is shared by both sides, so it is cleared only when the cleared mode is the
            // one the chart currently shows. Otherwise the grid, peaks and index conversions of
            // the current mode keep their data.
            if (mode == this.Mode)
            {
                this.Plots = null;
            }
            // ピークのクリア
            PeakPlot[] peaks;
            // This uses the same selection rule as Draw(int): the paused array is chosen only for
            // mode 2 while paused. Clearing mode 1 while paused resets peaksMonitor and leaves the
            // snapshot alone.
            if (mode == 0)
            {
                peaks = this.peaksSaisei;
            }
            else if (mode == 2 && this.PauseFlagMonitor)
            {
                peaks = this.peaksMonitorPause;
            }
            else
            {
                peaks = this.peaksMonitor;
            }
            for (int i = 0; i < peaks.Length; i++)
            {
                // Index -1 marks a peak slot as empty. ValueX and ValueY keep their old numbers,
                // so code reading a peak has to check the index first.
                peaks[i].Index = -1;
            }

            // 表示幅
            if (mode == 0)
            {
                // With these ranges at zero, the log paths return early and the linear ones get a
                // zero span until Draw(int) copies fresh ranges from the analyzer.
                this.XMinSaisei = 0;
                this.XMaxSaisei = 0;
                this.YMinSaisei = 0;
                this.YMaxSaisei = 0;
            }
            else
            {
                this.XMinMonitor = 0;
                this.XMaxMonitor = 0;
                this.YMinMonitor = 0;
                this.YMaxMonitor = 0;
            }
        }

        /// <summary>
        /// 枠の描画（1窓）
        /// </summary>
        /// <param name="ds">CanvasDrawingSession</param>
        public static void DrawFrame1Graph(CanvasDrawingSession ds)
        {
            // All three screen frame methods use this same color and draw only the outer edges.
            // The grid methods draw the interior lines.
            Color color = Color.FromArgb(255, 78, 179, 210);
            // Coordinates sit on half pixels so that a 1-pixel stroke covers exactly one row or
            // column instead of being anti-aliased across two.
            ds.DrawLine(0.5f, 0.5f,
                Constant.FftChartFrameWidth - 0.5f, 0.5f,
                color);
            // This line separates the cursor head area at the top from the chart below it. It
            // spans FftCursorHeadAreaWidth rather than the full frame width.
            ds.DrawLine(0.5f, Constant.FftCursorHeadAreaHeight - 0.5f,
                Constant.FftCursorHeadAreaWidth - 0.5f, Constant.FftCursorHeadAreaHeight - 0.5f,
                color);

            // The bottom edge sits at head height plus frame height minus 1.5. With 20 and 300 it
            // lies at y = 318.5, which fills pixel row 318.
            ds.DrawLine(0.5f, Constant.FftCursorHeadAreaHeight + Constant.FftChartFrameHeight - 1 - 0.5f,
                Constant.FftCursorHeadAreaWidth - 0.5f, Constant.FftCursorHeadAreaHeight + Constant.FftChartFrameHeight - 1f - 0.5f,
                color);

            // The left and right edges run from the top line down to the bottom edge, so the
            // cursor head area is enclosed as well as the chart.
            ds.DrawLine(0.5f, 0.5f,
                0.5f, Constant.FftCursorHeadAreaHeight + Constant.FftChartFrameHeight - 1f - 0.5f,
                color);
            ds.DrawLine(Constant.FftChartFrameWidth - 0.5f, 0.5f,
                Constant.FftChartFrameWidth - 0.5f, Constant.FftCursorHeadAreaHeight + Constant.FftChartFrameHeight - 1f - 0.5f,
                color);
        }

        /// <summary>
        /// 枠の描画（2窓上側）
        /// </summary>
        /// <param name="ds">CanvasDrawingSession</param>
        public static void DrawFrame2Graph(CanvasDrawingSession ds)
        {
            // Same layout as DrawFrame1Graph, but the chart part uses FftHalfChartFrameHeight so
            // that two frames fit in the space of one.
            Color color = Color.FromArgb(255, 78, 179, 210);
            ds.DrawLine(0.5f, 0.5f,
                Constant.FftChartFrameWidth - 0.5f, 0.5f,
                color);
            ds.DrawLine(0.5f, Constant.FftCursorHeadAreaHeight - 0.5f,
                Constant.FftCursorHeadAreaWidth - 0.5f, Constant.FftCursorHeadAreaHeight - 0.5f,
                color);

            // The bottom edge of the upper half frame uses the same minus 1.5 offset as the
            // full-height frame.
            ds.DrawLine(0.5f, Constant.FftCursorHeadAreaHeight + Constant.FftHalfChartFrameHeight - 1 - 0.5f,
                Constant.FftCursorHeadAreaWidth - 0.5f, Constant.FftCursorHeadAreaHeight + Constant.FftHalfChartFrameHeight - 1f - 0.5f,
                color);

            ds.DrawLine(0.5f, 0.5f,
                0.5f, Constant.FftCursorHeadAreaHeight + Constant.FftHalfChartFrameHeight - 1f - 0.5f,
                color);
            ds.DrawLine(Constant.FftChartFrameWidth - 0.5f, 0.5f,
                Constant.FftChartFrameWidth - 0.5f, Constant.FftCursorHeadAreaHeight + Constant.FftHalfChartFrameHeight - 1f - 0.5f,
                color);
        }

        /// <summary>
        /// 枠の描画（印刷用スナップショット）
        /// </summary>
        /// <param name="ds">CanvasDrawingSession</param>
        public static void DrawPrintFrame(CanvasDrawingSession ds)
        {
            // The print frame is drawn as dotted black lines, not solid strokes: the verticals
            // have a dot every 4 units and the horizontals one every 5.
            DrawPrintVerticalLine(ds,
                0, Constant.FftPrintFrameTopMargin,
                Constant.FftPrintFrameTopMargin + Constant.FftPrintChartHeight,
                Colors.Black);
            // The right edge sits 2 units inside FftPrintFrameWidth.
            DrawPrintVerticalLine(ds,
                Constant.FftPrintFrameWidth - 2, Constant.FftPrintFrameTopMargin,
                Constant.FftPrintFrameTopMargin + Constant.FftPrintChartHeight,
                Colors.Black);
            // The top edge lies at FftPrintFrameTopMargin and the bottom edge one print chart
            // height below it.
            DrawPrintHorizontalLine(ds,
                0, Constant.FftPrintFrameWidth,
                Constant.FftPrintFrameTopMargin,
                Colors.Black);
            DrawPrintHorizontalLine(ds,
                0, Constant.FftPrintFrameWidth,
                Constant.FftPrintFrameTopMargin + Constant.FftPrintChartHeight,
                Colors.Black);
        }

        /// <summary>
        /// 枠の描画2窓用（印刷用スナップショット）
        /// </summary>
        /// <param name="ds">CanvasDrawingSession</param>
        public static void DrawPrintFrame2Window(CanvasDrawingSession ds)
        {
            // These calls draw two stacked dotted frames. The upper one starts at
            // FftPrintHalfFrameTopMargin.
            DrawPrintVerticalLine(ds,
                0, Constant.FftPrintHalfFrameTopMargin,
                Constant.FftPrintHalfFrameTopMargin + Constant.FftPrintHalfChartHeight,
                Colors.Black);
            // The upper frame's right edge is measured from FftPrintImageWidth, while the lower
            // frame's right edge on the later call uses FftPrintHalfFrameWidth.
            DrawPrintVerticalLine(ds,
                Constant.FftPrintImageWidth - 2, Constant.FftPrintHalfFrameTopMargin,
                Constant.FftPrintHalfFrameTopMargin + Constant.FftPrintHalfChartHeight,
                Colors.Black);
            DrawPrintHorizontalLine(ds,
                0, Constant.FftPrintHalfFrameWidth,
                Constant.FftPrintHalfFrameTopMargin,
                Colors.Black);
            DrawPrintHorizontalLine(ds,
                0, Constant.FftPrintHalfFrameWidth,
                Constant.FftPrintHalfFrameTopMargin + Constant.FftPrintHalfChartHeight,
                Colors.Black);
            // The lower frame starts one half-frame height plus FftPrintHalfFrameVSpace below the
            // upper frame's top margin.
            DrawPrintVerticalLine(ds,
                0, Constant.FftPrintHalfFrameTopMargin + Constant.FftPrintHalfFrameHeight + Constant.FftPrintHalfFrameVSpace,
                Constant.FftPrintHalfFrameTopMargin + Constant.FftPrintHalfFrameHeight + Constant.FftPrintHalfFrameVSpace + Constant.FftPrintHalfChartHeight,
                Colors.Black);
            DrawPrintVerticalLine(ds,
                Constant.FftPrintHalfFrameWidth - 2, Constant.FftPrintHalfFrameTopMargin + Constant.FftPrintHalfFrameHeight + Constant.FftPrintHalfFrameVSpace,
                Constant.FftPrintHalfFrameTopMargin + Constant.FftPrintHalfFrameHeight + Constant.FftPrintHalfFrameVSpace + Constant.FftPrintHalfChartHeight,
                Colors.Black);
            DrawPrintHorizontalLine(ds,
                0, Constant.FftPrintHalfFrameWidth,
                Constant.FftPrintHalfFrameTopMargin + Constant.FftPrintHalfFrameHeight + Constant.FftPrintHalfFrameVSpace,
                Colors.Black);
            DrawPrintHorizontalLine(ds,
                0, Constant.FftPrintHalfFrameWidth,
                Constant.FftPrintHalfFrameTopMargin + Constant.FftPrintHalfFrameHeight + Constant.FftPrintHalfFrameVSpace + Constant.FftPrintHalfChartHeight,
                Colors.Black);
        }

        /// <summary>
        /// 縦線の描画
        /// </summary>
        /// <param name="ds">CanvasDrawingSession</param>
        /// <param name="x">x</param>
        /// <param name="y0">y</param>
        /// <param name="y1">y1</param>
        /// <param name="color">color</param>
        private static void DrawPrintVerticalLine(CanvasDrawingSession ds, float x, float y0, float y1, Color color)
        {
            // Dots start at the smaller end and stop 2 units short of the larger one. For y0 = 0
            // and y1 = 10, ymax is 8 and dots fall at 0, 4 and 8; swapped arguments give the same
            // result.
            var ymax = Math.Max(y0, y1) - 2;
            for (var y = Math.Min(y0, y1); y <= ymax; y += 4f)
            {
                // DrawRectangle strokes the outline of a 1-by-1 rectangle offset by half a pixel,
                // which serves as one dot.
                ds.DrawRectangle(x + 0.5f, y + 0.5f, 1, 1, color);
            }
        }

        /// <summary>
        /// 横線の描画
        /// </summary>
        /// <param name="ds">CanvasDrawingSession</param>
        /// <param name="x0">x</param>
        /// <param name="x1">x1</param>
        /// <param name="y">y</param>
        /// <param name="color">color</param>
        private static void DrawPrintHorizontalLine(CanvasDrawingSession ds, float x0, float x1, float y, Color color)
        {
            var xmax = Math.Max(x0, x1) - 2;
            // The step here is 5 units. For x0 = 0 and x1 = 12, xmax is 10 and dots fall at 0, 5
            // and 10.
            for (var x = Math.Min(x0, x1); x <= xmax; x += 5f)
            {
                ds.DrawRectangle(x + 0.5f, y + 0.5f, 1, 1, color);
            }
        }

        /// <summary>
        /// 枠の描画（2窓下側）
        /// </summary>
        /// <param name="ds">CanvasDrawingSession</param>
        public static void DrawFrame2Graph2(CanvasDrawingSession ds)
        {
            // The lower half frame has no cursor head area: its top edge is the first line at y =
            // 0.5 and its bottom edge sits at FftHalfChartFrameHeight minus 1.5.
            Color color = Color.FromArgb(255, 78, 179, 210);
            ds.DrawLine(0.5f, 0.5f,
                Constant.FftChartFrameWidth - 0.5f, 0.5f,
                color);

            // The bottom edge spans FftHalfChartFrameWidth, while the top edge above spans
            // FftChartFrameWidth.
            ds.DrawLine(0.5f, Constant.FftHalfChartFrameHeight - 1 - 0.5f,
                Constant.FftHalfChartFrameWidth - 0.5f, Constant.FftHalfChartFrameHeight - 1f - 0.5f,
                color);

            ds.DrawLine(0.5f, 0.5f,
                0.5f, Constant.FftHalfChartFrameHeight - 1f - 0.5f,
                color);
            ds.DrawLine(Constant.FftChartFrameWidth - 0.5f, 0.5f,
                Constant.FftChartFrameWidth - 0.5f, Constant.FftHalfChartFrameHeight - 1f - 0.5f,
                color);
        }

        /// <summary>
        /// 印刷用グリッド描画
        /// </summary>
        /// <param name="ds">ds</param>
        /// <param name="mx">mx</param>
        public void DrawPrintGrid(CanvasDrawingSession ds, Matrix3x2 mx)
        {
            // Time and LinearHz share the linear grid, and Oct and OneThirdOct share the bar grid.
            // An XAxis value outside these cases draws no print grid.
            switch (this.Setting.XAxis)
            {
                case FFTSetting.XAxisType.Time:
                case FFTSetting.XAxisType.LinearHz:
                    this.DrawPrintGridLinear(ds, mx);
                    break;
                case FFTSetting.XAxisType.LogHz:
                    this.DrawPrintGridLog(ds, mx);
                    break;
                case FFTSetting.XAxisType.Oct:
                case FFTSetting.XAxisType.OneThirdOct:
                    this.DrawPrintGridOct(ds, mx);
                    break;
            }
        }

        /// <summary>
        /// グリッド描画
        /// </summary>
        /// <param name="ds">ds</param>
        /// <param name="mx">mx</param>
        public void DrawGrid(CanvasDrawingSession ds, Matrix3x2 mx)
        {
            // This is the screen counterpart of DrawPrintGrid, with the same grouping. An unlisted
            // axis type draws no grid.
            switch (this.Setting.XAxis)
            {
                case FFTSetting.XAxisType.Time:
                case FFTSetting.XAxisType.LinearHz:
                    this.DrawGridLinear(ds, mx);
                    break;
                case FFTSetting.XAxisType.LogHz:
                    this.DrawGridLog(ds, mx);
                    break;
                case FFTSetting.XAxisType.Oct:
                case FFTSetting.XAxisType.OneThirdOct:
                    this.DrawGridOct(ds, mx);
                    break;
            }
        }

        /// <summary>
        /// 印刷用グリッドの描画 線形
        /// </summary>
        /// <param name="ds">ds</param>
        /// <param name="mx">mx</param>
        public void DrawPrintGridLinear(CanvasDrawingSession ds, Matrix3x2 mx)
        {
            // The print grid takes the divisions straight from the settings. Unlike
            // DrawGridLinear, it does not adjust them with CalcDiv from the plot count.
            int vDiv = Setting.GetChartVDiv();
            int hDiv = Setting.GetChartHDiv();

            // The print size is chosen from the screen chart height. A chart taller than
            // FftHalfChartHeight prints at full size; otherwise it prints at half size.
            var chartWidth = Setting.GetChartHeight() > Constant.FftHalfChartHeight
                ? Constant.FftPrintChartWidth
                : Constant.FftPrintHalfChartWidth;
            var chartHeight = Setting.GetChartHeight() > Constant.FftHalfChartHeight
                ? Constant.FftPrintChartHeight
                : Constant.FftPrintHalfChartHeight;

            // In mx, M11 and M22 are the zoom factors and M31 and M32 the translation. The negated
            // translation is how far the zoomed chart is scrolled right and down.
            double wholeWidth = chartWidth * mx.M11;
            double wholeHeight = chartHeight * mx.M22;
            double horizontalOffset = -mx.M31;
            double verticalOffset = -mx.M32;
            // For example, chartHeight 200, M22 1 and vDiv 4 give vPitch 50, so the lines below
            // land at y = 49, 99 and 149 before scrolling.
            var vPitch = wholeHeight / vDiv;
            var hPitch = wholeWidth / hDiv;
            // Only the interior lines i = 1 through vDiv - 1 are drawn, because the frame methods
            // already draw the edges.
            for (int i = 1; i < vDiv; i++)
            {
                DrawPrintHorizontalLine(ds,
                    4, chartWidth,
                    (float)Math.Floor(i * vPitch - verticalOffset) - 1,
                    Colors.Black);
            }
            for (int i = 1; i < hDiv; i++)
            {
                // Vertical print grid lines start at y = 3, and horizontal ones at x = 4, which
                // keeps the dots off the frame corners.
                DrawPrintVerticalLine(ds,
                    (float)Math.Floor(i * hPitch - horizontalOffset) - 1,
                    3, chartHeight,
                    Colors.Black);
            }
        }

        /// <summary>
        /// グリッドの描画 線形
        /// </summary>
        /// <param name="ds">ds</param>
        /// <param name="mx">mx</param>
        public void DrawGridLinear(CanvasDrawingSession ds, Matrix3x2 mx)
        {
            int vDiv = Setting.GetChartVDiv();
            int hDiv = Setting.GetChartHDiv();
            // The screen grid works in the chart size from Setting, the same size Draw(int) uses
            // to build the curve.
            int width = Setting.GetChartWidth();
            int height = Setting.GetChartHeight();
            double wholeWidth = width * mx.M11;
            double wholeHeight = height * mx.M22;
            double horizontalOffset = -mx.M31;
            double verticalOffset = -mx.M32;
            // plotNum stays 0 when there are no plots, and then the divisions from the settings
            // are used unchanged.
            int plotNum = 0;

            // データ個数からグリッドの分割数を調整する
            if (this.Plots != null)
            {
                // plotNum counts the intervals between plots. For example, 1025 plots give 1024.
                plotNum = Plots.Length - 1;
                // Both division counts are recomputed from the same plot count, each with its own
                // zoom factor, so zooming in adds grid lines in steps that divide the data evenly.
                vDiv = CalcDiv(vDiv, mx.M22, plotNum);
                hDiv = CalcDiv(hDiv, mx.M11, plotNum);
            }

            var vPitch = wholeHeight / vDiv;
            // For LinearHz, width / (Length - 1) * plotNum equals width, so the pitch reduces to
            // wholeWidth / hDiv. For Time, the divisor Length - 2 matches DrawTime's point
            // spacing. With Length 1025, hDiv 4, width 1000 and M11 1, LinearHz gives 250 and Time
            // gives about 250.24.
            var hPitch = Plots == null ? wholeWidth / hDiv : //横分割は作った都合から(width/表示点数)*表示点数になるようにしないと、バーの高さがずれたり化ける。
                Setting.XAxis == FFTSetting.XAxisType.Time ?
                ((double)width / (double)(Plots.Length - 2) * ((double)plotNum / (double)hDiv) * mx.M11) :
                ((double)width / (double)(Plots.Length - 1) * ((double)plotNum / (double)hDiv) * mx.M11);

            for (int i = 1; i < vDiv; i++)
            {
                // Math.Floor followed by +0.5 puts each line on a pixel center after scrolling, so
                // the lines stay one pixel wide at any offset.
                ds.DrawLine(0, (float)Math.Floor(i * vPitch - verticalOffset) + 0.5f, width, (float)Math.Floor(i * vPitch - verticalOffset) + 0.5f, Constant.GridLineColor, 1f);
            }
            // When CalcDiv returns 0 or 1, this loop draws no vertical lines.
            for (int i = 1; i < hDiv; i++)
            {
                ds.DrawLine((float)Math.Floor(i * hPitch - horizontalOffset) + 0.5f, 0, (float)Math.Floor(i * hPitch - horizontalOffset) + 0.5f, height, Constant.GridLineColor, 1f);
            }
        }

        /// <summary>
        /// 表示倍率とデータ個数からグリッドの分割数を算出する
        /// </summary>
        /// <param name="baseDiv">基本の分割数</param>
        /// <param name="num">表示倍率</param>
        /// <param name="plotCount">データ個数</param>
        /// <returns>分割数</returns>
        public int CalcDiv(int baseDiv, float num, int plotCount)
        {
            // A zoom factor of zero returns a single division, which draws no interior grid lines.
            if (num == 0)
            {
                return 1;
            }
            else
            {
                // num * baseDiv is the number of grid cells at this zoom level, and tempResult is
                // the number of plots per cell.
                double costumFftFrequencyRangeCofficient = num * baseDiv;
                double tempResult = plotCount / costumFftFrequencyRangeCofficient;
                // The ladder chooses a step of 1000, 500, 250, 125, 100, 50, 25, 10, 5, 2 or 1
                // plots and returns plotCount divided by it. For example, plotCount 1024, num 1
                // and baseDiv 8 give tempResult 128, step 250 and 4 divisions. At num 4,
                // tempResult is 32, the step is 50 and there are 20 divisions.
                if (tempResult > 500)
                {
                    // This is integer division, so a plot count smaller than the chosen step
                    // returns 0, and the callers' loops then draw no lines.
                    return plotCount / 1000;
                }
                else if (tempResult > 250)
                {
                    return plotCount / 500;
                }
                else if (tempResult > 125)
                {
                    return plotCount / 250;
                }
                else if (tempResult > 100)
                {
                    return plotCount / 125;
                }
                else if (tempResult > 50)
                {
                    return plotCount / 100;
                }
                else if (tempResult > 25)
                {
                    return plotCount / 50;
                }
                else if (tempResult > 10)
                {
                    return plotCount / 25;
                }
                else if (tempResult > 5)
                {
                    return plotCount / 10;
                }
                else if (tempResult > 2)
                {
                    return plotCount / 5;
                }
                else if (tempResult > 1)
                {
                    return plotCount / 2;
                }
                else
                {
                    return plotCount;
                }
            }
        }

        /// <summary>
        /// 印刷用グリッドの描画 対数
        /// </summary>
        /// <param name="ds">ds</param>
        /// <param name="mx">mx</param>
        public void DrawPrintGridLog(CanvasDrawingSession ds, Matrix3x2 mx)
        {
            // The X axis is logarithmic, so a minimum at or below zero has no position and no grid
            // is drawn.
            if (this.XMin <= 0)
            {
                return;
            }

            int vDiv = Setting.GetChartVDiv();
            int hDiv = Setting.GetChartHDiv();
            var chartWidth = Setting.GetChartHeight() > Constant.FftHalfChartHeight
                ? Constant.FftPrintChartWidth
                : Constant.FftPrintHalfChartWidth;
            var chartHeight = Setting.GetChartHeight() > Constant.FftHalfChartHeight
                ? Constant.FftPrintChartHeight
                : Constant.FftPrintHalfChartHeight;
            var wholeWidth = chartWidth * mx.M11;
            var wholeHeight = chartHeight * mx.M22;
            var verticalOffset = -mx.M32;

            // The horizontal dotted lines are evenly spaced, exactly as in the linear print grid.
            var vPitch = wholeHeight / vDiv;
            for (int i = 1; i < vDiv; i++)
            {
                DrawPrintHorizontalLine(ds,
                    4, chartWidth,
                    (float)Math.Floor((i * vPitch - verticalOffset)) - 1,
                    Colors.Black);
            }

            // The loop works in decades. XMin 20 and XMax 20000 give 1.301 and 4.301, so the span
            // is 3 decades.
            double xMin = Math.Log10(this.XMin);
            double xMax = Math.Log10(this.XMax);
            double horizontalRange = xMax - xMin;
            var horizontalOffset = -mx.M31;
            // hPitch is the number of pixels per decade. Continuing the example with a zoomed
            // width of 600, it is 200.
            var hPitch = wholeWidth / horizontalRange;
            // j starts at the decade at or below XMin, so that decade's subsidiary lines above
            // XMin are still drawn.
            int j = (int)Math.Floor(xMin);
            for (; j < xMax; j++)
            {
                // A decade line is drawn only when it lies right of XMin. In the example, j = 2
                // gives a line at (2 - 1.301) * 200 ≈ 139.8. A decade exactly at XMin would sit on
                // the frame and is skipped.
                if (j > xMin)
                {
                    DrawPrintVerticalLine(ds,
                        (float)Math.Floor((j - xMin) * hPitch - horizontalOffset) - 1,
                        3, chartHeight,
                        Colors.Black);
                }

                // The subsidiary lines for decade j are drawn even when that decade starts left of
                // XMin or runs past XMax. Those positions fall outside the chart width.
                DrawPrintSubsidiaryGridLog(ds, j, xMin, hPitch, chartHeight, horizontalOffset);
            }
        }

        /// <summary>
        /// グリッドの描画 対数
        /// </summary>
        /// <param name="ds">ds</param>
        /// <param name="mx">mx</param>
        public void DrawGridLog(CanvasDrawingSession ds, Matrix3x2 mx)
        {
            // Same early return as the print version: log10 needs a minimum above zero.
            if (this.XMin <= 0)
            {
                return;
            }

            int vDiv = Setting.GetChartVDiv();
            int hDiv = Setting.GetChartHDiv();
            int width = Setting.GetChartWidth();
            int height = Setting.GetChartHeight();
            var wholeWidth = width * mx.M11;
            var wholeHeight = height * mx.M22;
            var verticalOffset = -mx.M32;

            // The horizontal lines are spaced evenly by vDiv and are not adjusted with CalcDiv the
            // way the linear screen grid is.
            var vPitch = wholeHeight / vDiv;
            for (int i = 1; i < vDiv; i++)
            {
                ds.DrawLine(0, (float)Math.Floor((i * vPitch - verticalOffset)) + 0.5f, width, (float)Math.Floor((i * vPitch - verticalOffset)) + 0.5f, Constant.GridLineColor, 1f);
            }

            // Same decade arithmetic as DrawPrintGridLog, but drawn with solid 1-pixel lines in
            // Constant.GridLineColor.
            double xMin = Math.Log10(this.XMin);
            double xMax = Math.Log10(this.XMax);
            double horizontalRange = xMax - xMin;
            var horizontalOffset = -mx.M31;
            var hPitch = wholeWidth / horizontalRange;
            int j = (int)Math.Floor(xMin);
            for (; j < xMax; j++)
            {
                if (j > xMin)
                {
                    // The decade line uses the same floor-plus-half-pixel placement as the linear
                    // grid.
                    ds.DrawLine((float)Math.Floor((j - xMin) * hPitch - horizontalOffset) + 0.5f, 0, (float)Math.Floor((j - xMin) * hPitch - horizontalOffset) + 0.5f, height, Constant.GridLineColor, 1f);
                }

                // Lines for 2 through 9 times the decade follow. The whole loop stops once j
                // reaches log10(XMax).
                DrawSubsidiaryGridLog(ds, j, xMin, hPitch, height, horizontalOffset);
            }
        }

        /// <summary>
        /// 印刷用グリッドの描画 対数
        /// </summary>
        /// <param name="ds">ds</param>
        /// <param name="j">j</param>
        /// <param name="min">min</param>
        /// <param name="hp">横軸分割数</param>
        /// <param name="height">高さ</param>
        /// <param name="horizontalOffset">移動量</param>
        public void DrawPrintSubsidiaryGridLog(CanvasDrawingSession ds, int j, double min, double hp, int height, float horizontalOffset)
        {
            {
                // The lines fall at j + log10(i), that is at 2 through 9 times 10 to the power j.
                // For j = 2 they mark 200 through 900, spaced more tightly toward the end of the
                // decade.
                for (int i = 2; i < 10; i++)
                {
                    var value = Math.Log10(i);
                    DrawPrintVerticalLine(ds,
                        (float)Math.Floor((j + value - min) * hp - horizontalOffset) - 1,
                        3, height,
                        Colors.Black);
                }
            }
        }

        /// <summary>
        /// グリッドの描画 対数
        /// </summary>
        /// <param name="ds">ds</param>
        /// <param name="j">j</param>
        /// <param name="min">min</param>
        /// <param name="hp">横軸分割数</param>
        /// <param name="height">高さ</param>
        /// <param name="horizontalOffset">移動量</param>
        public void DrawSubsidiaryGridLog(CanvasDrawingSession ds, int j, double min, double hp, int height, float horizontalOffset)
        {
            {
                // Same positions as the print version, drawn solid. hp is pixels per decade, not a
                // division count.
                for (int i = 2; i < 10; i++)
                {
                    var value = Math.Log10(i);
                    ds.DrawLine((float)Math.Floor(((j + value - min) * hp) - horizontalOffset) + 0.5f, 0, (float)Math.Floor(((j + value - min) * hp) - horizontalOffset) + 0.5f, height, Constant.GridLineColor, 1f);
                }
            }
        }

        /// <summary>
        /// 印刷用グリッドの描画 オクターブ
        /// </summary>
        /// <param name="ds">ds</param>
        /// <param name="mx">mx</param>
        public void DrawPrintGridOct(CanvasDrawingSession ds, Matrix3x2 mx)
        {
            // The bar grid needs the plot count to place bar boundaries, so nothing is drawn
            // before plots exist.
            if (this.Plots == null)
            {
                return;
            }

            int vDiv = Setting.GetChartVDiv();
            int hDiv = Setting.GetChartHDiv();
            var chartWidth = Setting.GetChartHeight() > Constant.FftHalfChartHeight
                ? Constant.FftPrintChartWidth
                : Constant.FftPrintHalfChartWidth;
            var chartHeight = Setting.GetChartHeight() > Constant.FftHalfChartHeight
                ? Constant.FftPrintChartHeight
                : Constant.FftPrintHalfChartHeight;
            var wholeWidth = chartWidth * mx.M11;
            var wholeHeight = chartHeight * mx.M22;
            var verticalOffset = -mx.M32;

            var vPitch = wholeHeight / vDiv;
            for (int i = 1; i < vDiv; i++)
            {
                DrawPrintHorizontalLine(ds,
                    4, chartWidth,
                    (float)Math.Floor((i * vPitch - verticalOffset)) - 1,
                    Colors.Black);
            }

            var horizontalOffset = -mx.M31;
            // Each plot owns one bar of equal width, matching DrawOct, and the lines mark the
            // boundaries between bars.
            var hPitch = wholeWidth / Plots.Length;
            // Length - 1 separators are drawn. For example, 10 plots over a zoomed width of 500
            // give lines at 50, 100 and so on up to 450.
            for (int i = 0; i < Plots.Length - 1; i++)
            {
                DrawPrintVerticalLine(ds,
                    (float)Math.Floor((i + 1) * hPitch - horizontalOffset) -1,
                    3, chartHeight,
                    Colors.Black);
            }
        }

        /// <summary>
        /// グリッドの描画 オクターブ
        /// </summary>
        /// <param name="ds">ds</param>
        /// <param name="mx">mx</param>
        public void DrawGridOct(CanvasDrawingSession ds, Matrix3x2 mx)
        {
            // The screen bar grid also returns when there are no plots, because its bar width
            // comes from Plots.Length.
            if (this.Plots == null)
            {
                return;
            }

            int vDiv = Setting.GetChartVDiv();
            int hDiv = Setting.GetChartHDiv();
            int width = Setting.GetChartWidth();
            int height = Setting.GetChartHeight();
            double wholeWidth = width * mx.M11;
            double wholeHeight = height * mx.M22;
            double verticalOffset = -mx.M32;

            var vPitch = wholeHeight / vDiv;
            for (int i = 1; i < vDiv; i++)
            {
                ds.DrawLine(0, (float)Math.Floor(i * vPitch - verticalOffset) + 0.5f, width, (float)Math.Floor(i * vPitch - verticalOffset) + 0.5f, Constant.GridLineColor, 1f);
            }

            double horizontalOffset = -mx.M31;
            // The pitch uses Plots.Length, while GetIndexFromPositionOct and
            // GetPositionFromIndexOct use Setting.GetPlotNum(). Bars and cursor positions line up
            // only while the two are equal.
            var hPitch = wholeWidth / Plots.Length;
            for (int i = 0; i < Plots.Length - 1; i++)
            {
                ds.DrawLine((float)Math.Floor((i + 1) * hPitch - horizontalOffset) + 0.5f, 0, (float)Math.Floor((i + 1) * hPitch - horizontalOffset) + 0.5f, height, Constant.GridLineColor, 1f);
            }
        }

        /// <summary>
        /// スケール値を更新する
        /// </summary>
        /// <param name="mx">行列(オフセット量を算出するため)</param>
        private void UpdateScale(Matrix3x2 mx)
        {
            // The zoomed chart size and the scroll offsets come from mx, in the same way as in the
            // grid methods, so the labels describe the part of the chart that is visible.
            var wholeHeight = Setting.GetChartHeight() * mx.M22;
            var wholeWidth = Setting.GetChartWidth() * mx.M11;
            var horizontalOffset = -mx.M31;
            var verticalOffset = -mx.M32;
            // Only the X label method depends on the axis type. For octave axes it reads labels
            // from the plots themselves rather than computing values.
            switch (this.Setting.XAxis)
            {
                case FFTSetting.XAxisType.Time:
                case FFTSetting.XAxisType.LinearHz:
                    this.UpdateScaleXLinear(wholeWidth, horizontalOffset, mx);
                    break;
                case FFTSetting.XAxisType.LogHz:
                    this.UpdateScaleXLog(wholeWidth, horizontalOffset);
                    break;
                case FFTSetting.XAxisType.Oct:
                case FFTSetting.XAxisType.OneThirdOct:
                    this.UpdateScaleXOct(wholeWidth, horizontalOffset);
                    break;
            }

            // The Y axis is always linear, so a single method covers every axis type.
            this.UpdateScaleY(wholeHeight, verticalOffset);
        }

        /// <summary>
        /// チャンネル色を更新する
        /// </summary>
        private void UpdateChColor()
        {
            // The channel color is refreshed from Setting on every frame. SetProperty raises a
            // notification only when the brush reference changes.
            ChColor = Setting.ChColor;
        }

        /// <summary>
        /// グラフを描画する
        /// </summary>
        /// <param name="ds">ds</param>
        /// <param name="mx">mx</param>
        /// <param name="ViewGrid">グリッドを表示するなら真、表示しないなら偽</param>
        /// <param name="mode">表示フレーム</param>
        public void Draw(CanvasDrawingSession ds, Matrix3x2 mx, bool ViewGrid, int mode)
        {
            // The labels and the color are refreshed before any drawing so that they follow the mx
            // passed for this frame, even when no geometry is drawn.
            UpdateScale(mx);
            UpdateChColor();

            if (ViewGrid)
            {
                this.DrawGrid(ds, mx);
            }
            // Nothing is drawn when the geometry for this mode is missing or when the setting has
            // no Ch1. GetLineGeometry picks the pause snapshot only for mode 1 while paused.
            if (this.GetLineGeometry(mode) != null && this.Setting.Ch1 != null)
            {
                // The stored geometry is in unzoomed chart coordinates. Transform(mx) applies the
                // zoom and scroll at draw time, so zooming or scrolling does not need Draw(int) to
                // rebuild the path.
                ds.DrawGeometry(this.GetLineGeometry(mode).Transform(mx),
                    RA3100Structure.ConvertChannelColor(this.Setting.Ch1.ChannelColorIndex),
                    1f);
                // The pause geometry stays while Draw(int) drops the plots for lack of data, so
                // peak marks are drawn only while there are plots.
                for (var i = 0; this.Plots != null && i < this.Peaks.Length; i++)
                {
                    // Each peak receives the same zoomed size, scroll offset and axis ranges as
                    // the curve, so its mark lines up with the transformed geometry.
                    Peaks[i].Draw(ds, Setting.GetChartWidth() * mx.M11, Setting.GetChartHeight() * mx.M22,
                        -mx.M31, -mx.M32,
                        XMax, XMin,
                        YMax, YMin,
                        Plots.Length, Setting.XAxis);
                }
            }

        }

        /// <summary>
        /// グラフを描画する
        /// </summary>
        /// <param name="ds">ds</param>
        /// <param name="mx">mx</param>
        /// <param name="ViewGrid">グリッドを表示するなら真、表示しないなら偽</param>
        public void DrawPrintImage(CanvasDrawingSession ds, Matrix3x2 mx, bool ViewGrid)
        {
            // Printing needs both a setting and plots. The stored screen geometry alone is not
            // enough, because it was built for the screen chart size.
            if (this.Setting == null)
            {
                return;
            }
            if (this.Plots == null)
            {
                return;
            }

            // The path is rebuilt here at print size from the current plots, using the same
            // per-axis builders as Draw(int).
            var builder = new CanvasPathBuilder(this.device);
            int width;
            int height;
            if (Setting.GetChartHeight() > Constant.FftHalfChartHeight)
            {
                width = Constant.FftPrintChartWidth;
                height = Constant.FftPrintChartHeight;
            }
            else
            {
                width = Constant.FftPrintHalfChartWidth;
                height = Constant.FftPrintHalfChartHeight;
            }
            // An axis type not listed here leaves the builder empty, and an empty path is then
            // created below.
            switch (this.Setting.XAxis)
            {
                case FFTSetting.XAxisType.Time:
                    this.DrawTime(builder, this.Plots, width, height);
                    break;
                case FFTSetting.XAxisType.LinearHz:
                    this.DrawLinear(builder, this.Plots, width, height);
                    break;
                case FFTSetting.XAxisType.LogHz:
                    this.DrawLog(builder, this.Plots, width, height);
                    break;
                case FFTSetting.XAxisType.Oct:
                case FFTSetting.XAxisType.OneThirdOct:
                    this.DrawOct(builder, this.Plots, width, height);
                    break;
            }
            var geometry = CanvasGeometry.CreatePath(builder);
            // The grid and the curve are rendered into an offscreen target of the print size at
            // Constant.Dpi, and that image is then drawn onto ds at its origin.
            using (var surface = new CanvasRenderTarget(
                CanvasDevice.GetSharedDevice(),
                width,
                height,
                Constant.Dpi))
            {
                using (var dr = surface.CreateDrawingSession())
                {
                    if (ViewGrid)
                    {
                        this.DrawPrintGrid(dr, mx);
                    }
                    if (geometry != null && this.Setting.Ch1 != null)
                    {
                        // The print curve is always black rather than the channel color, and it
                        // uses the same mx as the print grid.
                        dr.DrawGeometry(geometry.Transform(mx), Colors.Black, 1f);
                    }
                }
                ds.DrawImage(surface);
            }

            // The labels are drawn only with the grid. They are the scale strings from the last
            // on-screen Draw, because this method does not call UpdateScale.
            if (ViewGrid)
            {
                //文字の引き延ばし率採用
                ds.Transform = new Matrix3x2(
                    Constant.FftPrintHRatio, 0,
                    0, Constant.FftPrintVRatio,
                    0, 0);

                using (var textFormat = new CanvasTextFormat())
                {
                    textFormat.FontFamily = Constant.PrintFontFamily;
                    textFormat.FontSize = Constant.FftPrintFontSize;

                    textFormat.HorizontalAlignment = CanvasHorizontalAlignment.Left;
                    // The X minimum label sits at the bottom left, starting at the chart height,
                    // just below the curve area.
                    ds.DrawText(this.ScaleXMinText + this.Setting.XAxisUnitString, 1, height, Colors.Gray, textFormat);
                    textFormat.HorizontalAlignment = CanvasHorizontalAlignment.Right;
                    // The right-aligned labels use a 300-wide layout box placed at width /
                    // FftPrintHRatio - 300. Once the session transform scales X by FftPrintHRatio,
                    // the right end of the text meets the right edge of the print chart.
                    float layoutWidth = 300;
                    using (var tl = new CanvasTextLayout(device, this.ScaleXMaxText + this.Setting.XAxisUnitString, textFormat, layoutWidth, 20))
                    {
                        ds.DrawTextLayout(tl, width / Constant.FftPrintHRatio - layoutWidth, height, Colors.Gray);
                    }
                    using (var tl = new CanvasTextLayout(device, this.ScaleYMaxText + this.Setting.YAxisUnitString, textFormat, layoutWidth, 20))
                    {
                        // The Y maximum label sits at the top right of the chart.
                        ds.DrawTextLayout(tl, width / Constant.FftPrintHRatio - layoutWidth, 1, Colors.Gray);
                    }
                    using (var tl = new CanvasTextLayout(device, this.ScaleYMinText + this.Setting.YAxisUnitString, textFormat, layoutWidth, 20))
                    {
                        // This box starts 20 units above the chart height, and 20 is the layout
                        // height, so the Y minimum label ends at the bottom of the curve area.
                        ds.DrawTextLayout(tl, width / Constant.FftPrintHRatio - layoutWidth, (height - 20), Colors.Gray);
                    }
                }

                // The transform is set to identity afterwards, so later drawing on ds is not
                // stretched by the text ratios.
                ds.Transform = new Matrix3x2(
                     1, 0,
                     0, 1,
                     0, 0);
            }
        }

        /// <summary>
        /// ピークを更新する
        /// </summary>
        /// <param name="mode">表示フレーム</param>
        public void UpdatePeakText(int mode)
        {
            // For nonzero modes the pause array is chosen whenever PauseFlagMonitor is set,
            // including mode 1. Clear and Draw(int) pick the pause array only for mode 2.
            if (mode == 0)
            {
                if (this.Peaks != this.peaksSaisei)
                {
                    this.Peaks = this.peaksSaisei;
                }
            }
            else
            {
                if (this.PauseFlagMonitor)
                {
                    if (this.Peaks != this.peaksMonitorPause)
                    {
                        this.Peaks = this.peaksMonitorPause;
                    }
                }
                else
                {
                    if (this.Peaks != this.peaksMonitor)
                    {
                        this.Peaks = this.peaksMonitor;
                    }
                }
            }
            // Each peak refreshes its own display text from the values that Draw(int) or PauseCopy
            // copied into it.
            for (int i = 0; i < this.Peaks.Length; i++)
            {
                this.Peaks[i].UpdateText();
            }
        }

        /// <summary>
        /// 指定したX座標位置からデータインデックスに変換する。
        /// </summary>
        /// <param name="xPosition">X座標位置</param>
        /// <param name="mx">行列(オフセット量を算出するため)</param>
        /// <returns>指定したX座標位置からデータインデックス</returns>
        public int GetIndexFromPosition(double xPosition, Matrix3x2 mx)
        {
            // Every conversion switches on the current axis type. An unlisted type returns -1,
            // which callers can use to detect that no index is available.
            switch (this.Setting.XAxis)
            {
                case FFTSetting.XAxisType.Time:
                case FFTSetting.XAxisType.LinearHz:
                    return this.GetIndexFromPositionLinear(xPosition, mx);
                case FFTSetting.XAxisType.LogHz:
                    return this.GetIndexFromPositionLog(xPosition, mx);
                case FFTSetting.XAxisType.Oct:
                case FFTSetting.XAxisType.OneThirdOct:
                    return this.GetIndexFromPositionOct(xPosition, mx);
                default:
                    return -1;
            }
        }

        /// <summary>
        /// 指定したX座標位置からデータインデックスに変換する。(X軸:線形)
        /// </summary>
        /// <param name="xPosition">X座標位置</param>
        /// <param name="mx">行列(オフセット量を算出するため)</param>
        /// <returns>指定したX座標位置からデータインデックス</returns>
        public int GetIndexFromPositionLinear(double xPosition, Matrix3x2 mx)
        {
            // Pixels are converted back to axis units, then divided by Setting.Resolution to get a
            // plot index. For example, XMin 0, XMax 1000, a zoomed width of 500, offset 0 and x =
            // 250 give a value of 500; with resolution 10 the index is 50.
            var wholeWidth = Setting.GetChartWidth() * mx.M11;
            var horizontalOffset = -mx.M31;
            var ppb = (double)(XMax - XMin) / wholeWidth;
            // The rounding is AwayFromZero, so a position exactly halfway between two plots picks
            // the higher index.
            return (int)Math.Round((((horizontalOffset + xPosition) * (ppb)) + this.XMin) / Setting.Resolution, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 指定したX座標位置からデータインデックスに変換する。(X軸:対数)
        /// </summary>
        /// <param name="xPosition">X座標位置</param>
        /// <param name="mx">行列(オフセット量を算出するため)</param>
        /// <returns>指定したX座標位置からデータインデックス</returns>
        public int GetIndexFromPositionLog(double xPosition, Matrix3x2 mx)
        {
            // Same steps in log space. With XMin 10, XMax 10000, a zoomed width of 600, offset 0
            // and x = 200, the log value is 1 + 200 * 0.005 = 2, that is 100; with resolution 10
            // the index is 10.
            var wholeWidth = Setting.GetChartWidth() * mx.M11;
            var min = Math.Log10(this.XMin);
            var range = Math.Log10(this.XMax) - min;
            var horizontalOffset = -mx.M31;
            var ppb = range / wholeWidth;
            var x = (horizontalOffset + xPosition) * ppb + min;
            return (int)Math.Round((Math.Pow(10, x) / this.Setting.Resolution), MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 指定したX座標位置からデータインデックスに変換する。(X軸:オクターブ)
        /// </summary>
        /// <param name="xPosition">X座標位置</param>
        /// <param name="mx">行列(オフセット量を算出するため)</param>
        /// <returns>指定したX座標位置からデータインデックス</returns>
        public int GetIndexFromPositionOct(double xPosition, Matrix3x2 mx)
        {
            // The cast truncates, so any position inside a bar returns that bar's index. With a
            // pitch of 50, x = 120 gives index 2.
            var wholeWidth = Setting.GetChartWidth() * mx.M11;
            var horizontalOffset = -mx.M31;
            var pitch = wholeWidth / Setting.GetPlotNum();
            return (int)((horizontalOffset + xPosition) / pitch);
        }

        /// <summary>
        /// 指定したデータインデックスからX座標位置に変換する。
        /// </summary>
        /// <param name="index">データインデックス</param>
        /// <param name="mx">行列(オフセット量を算出するため)</param>
        /// <returns>指定したデータインデックスからX座標位置</returns>
        public double GetPositionFromIndex(int index, Matrix3x2 mx)
        {
            // Same grouping and -1 fallback as GetIndexFromPosition. The callers place cursors and
            // peak marks with these values.
            switch (this.Setting.XAxis)
            {
                case FFTSetting.XAxisType.Time:
                case FFTSetting.XAxisType.LinearHz:
                    return this.GetPositionFromIndexLinear(index, mx);
                case FFTSetting.XAxisType.LogHz:
                    return this.GetPositionFromIndexLog(index, mx);
                case FFTSetting.XAxisType.Oct:
                case FFTSetting.XAxisType.OneThirdOct:
                    return this.GetPositionFromIndexOct(index, mx);
                default:
                    return -1;
            }
        }

        /// <summary>
        /// 指定したデータインデックスからX座標位置に変換する。(X軸：線形)
        /// </summary>
        /// <param name="index">データインデックス</param>
        /// <param name="mx">行列(オフセット量を算出するため)</param>
        /// <returns>指定したデータインデックスからX座標位置</returns>
        public double GetPositionFromIndexLinear(int index, Matrix3x2 mx)
        {
            // Without plots, the spacing cannot be computed and position 0 is returned.
            if (this.Plots == null)
            {
                return 0.0;
            }
            var wholeWidth = Setting.GetChartWidth() * mx.M11;
            var horizontalOffset = -mx.M31;
            // The divisor matches the point spacing of DrawTime (Length - 2) and of DrawLinear
            // (Length - 1). With 1025 plots, a zoomed width of 1024 and LinearHz, index 10 lands
            // at x = 10 before scrolling.
            int divisor = Setting.XAxis == FFTSetting.XAxisType.Time ?
                Plots.Length - 2 : Plots.Length - 1;
            return ((wholeWidth /
                divisor) *
                index) - horizontalOffset;
        }

        /// <summary>
        /// 指定したデータインデックスからX座標位置に変換する。(X軸：対数)
        /// </summary>
        /// <param name="index">データインデックス</param>
        /// <param name="mx">行列(オフセット量を算出するため)</param>
        /// <returns>指定したデータインデックスからX座標位置</returns>
        public double GetPositionFromIndexLog(int index, Matrix3x2 mx)
        {
            var wholeWidth = Setting.GetChartWidth() * mx.M11;
            var horizontalOffset = -mx.M31;
            var min = Math.Log10(this.XMin);
            var range = (Math.Log10(this.XMax) - min) / wholeWidth;
            // Index 0 is moved to 1 because log10 of 0 Hz has no position. DrawLog likewise draws
            // its first two plots at x = 0.
            if (index == 0)
            {
                index = 1;
            }
            // The index is turned into a frequency with Resolution, the same as in DrawLog, then
            // placed relative to log10(XMin).
            return (Math.Log10(this.Setting.Resolution * index) - min) / range - horizontalOffset;
        }

        /// <summary>
        /// 指定したデータインデックスからX座標位置に変換する。(X軸：オクターブ)
        /// </summary>
        /// <param name="index">データインデックス</param>
        /// <param name="mx">行列(オフセット量を算出するため)</param>
        /// <returns>指定したデータインデックスからX座標位置</returns>
        public double GetPositionFromIndexOct(int index, Matrix3x2 mx)
        {
            var wholeWidth = Setting.GetChartWidth() * mx.M11;
            var horizontalOffset = -mx.M31;
            // This returns the center of the bar rather than its left edge. With a pitch of 50,
            // index 2 lands at 125 before scrolling.
            var pitch = wholeWidth / Setting.GetPlotNum();
            return index * pitch + pitch / 2 - horizontalOffset;
        }

        /// <summary>
        /// 描画を行う
        /// </summary>
        /// <param name="mode">表示フレーム</param>
        /// <returns>タスク</returns>
        public async Task Draw(int mode)
        {
            // UIスレッドから呼び出すこと(UIスレッドで行うこと)
            // Analyzerから設定をコピーする
            await this.dispatcher?.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(() =>
            {
                // The copy runs on the dispatcher and is awaited, so every later line in this
                // method reads the fresh Setting and the binding sees the change on the UI thread.
                this.Setting = (FFTSetting)this.CurrentSetting.DeepCopy();
            }));
            if (this.Setting == null)
            {
                return;
            }
            // The ranges go to the set matching the mode argument. The Y range comes from the
            // manual limits when ManualScale is on, and from the analyzer otherwise.
            if (mode == 0)
            {
                this.XMaxSaisei = this.Analyzer.XMax;
                this.XMinSaisei = this.Analyzer.XMin;

                if (this.Setting.ManualScale)
                {
                    this.YMaxSaisei = this.Setting.ManualScaleUpperLimit;
                    this.YMinSaisei = this.Setting.ManualScaleLowerLimit;
                }
                else
                {
                    this.YMaxSaisei = this.Analyzer.YMax;
                    this.YMinSaisei = this.Analyzer.YMin;
                }
            }
            else
            {
                this.XMaxMonitor = this.Analyzer.XMax;
                this.XMinMonitor = this.Analyzer.XMin;

                if (this.Setting.ManualScale)
                {
                    this.YMaxMonitor = this.Setting.ManualScaleUpperLimit;
                    this.YMinMonitor = this.Setting.ManualScaleLowerLimit;
                }
                else
                {
                    this.YMaxMonitor = this.Analyzer.YMax;
                    this.YMinMonitor = this.Analyzer.YMin;
                }
            }
            // With no analyzer data, the geometry for this mode and the shared Plots are cleared,
            // but the ranges just set and lineGeometryPause are kept.
            if (this.Analyzer.Plots == null)
            {
                if (mode == 0)
                {
                    this.lineGeometrySaisei = null;
                }
                else
                {
                    this.lineGeometry = null;
                }
                this.Plots = null;
                return;
            }
            // Same peak-array choice as Clear, so a paused mode 2 writes into the snapshot array
            // while mode 1 keeps updating peaksMonitor.
            PeakPlot[] peaks;
            if (mode == 0)
            {
                peaks = this.peaksSaisei;
            }
            else if (mode == 2 && this.PauseFlagMonitor)
            {
                peaks = this.peaksMonitorPause;
            }
            else
            {
                peaks = this.peaksMonitor;
            }
            // Index and values are copied one slot at a time from the analyzer's peaks, which
            // needs Analyzer.Peaks to hold at least Constant.FftPeakCount entries.
            for (int i = 0; i < peaks.Length; i++)
            {
                peaks[i].Index = this.Analyzer.Peaks[i].Index;
                peaks[i].ValueX = this.Analyzer.Peaks[i].ValueX;
                peaks[i].ValueY = this.Analyzer.Peaks[i].ValueY;
            }

            // The curve is built at the unzoomed chart size. Zoom and scroll are applied later by
            // Transform(mx) in the on-screen Draw.
            var width = this.Setting.GetChartWidth();
            var height = this.Setting.GetChartHeight();
            // UIスレッドから呼び出すこと(UIスレッドで行うこと)
            this.Plots = this.Analyzer.Plots;
            // The path builders read XMax, XMin, YMax and YMin, which follow this.Mode rather than
            // the mode argument. The ranges just stored are used only when the two agree.
            var builder = new CanvasPathBuilder(this.device);
            switch (this.Setting.XAxis)
            {
                case FFTSetting.XAxisType.Time:
                    this.DrawTime(builder, this.Plots, width, height);
                    break;
                case FFTSetting.XAxisType.LinearHz:
                    this.DrawLinear(builder, this.Plots, width, height);
                    break;
                case FFTSetting.XAxisType.LogHz:
                    this.DrawLog(builder, this.Plots, width, height);
                    break;
                case FFTSetting.XAxisType.Oct:
                case FFTSetting.XAxisType.OneThirdOct:
                    this.DrawOct(builder, this.Plots, width, height);
                    break;
            }
            // Each build assigns a new geometry object, so a pause snapshot that refers to the
            // previous lineGeometry keeps showing the old frame.
            if (mode == 0)
            {
                this.lineGeometrySaisei = CanvasGeometry.CreatePath(builder);
            }
            else
            {
                this.lineGeometry = CanvasGeometry.CreatePath(builder);
            }
        }

        /// <summary>
        /// 横軸の最大リミットを取得する
        /// </summary>
        /// <returns>横軸の最大リミット</returns>
        public int GetIndexMax()
        {
            // Time allows indexes up to SamplingPoints, and octave axes up to the last bar. The
            // linear and log frequency axes allow SamplingPoints divided by
            // Constant.FftFrequencyRangeCofficient.
            switch (this.Setting.XAxis)
            {
                case FFTSetting.XAxisType.Time:
                    return Setting.SamplingPoints;
                case FFTSetting.XAxisType.OneThirdOct:
                case FFTSetting.XAxisType.Oct:
                    return Setting.GetPlotNum() - 1;
                case FFTSetting.XAxisType.LinearHz:
                case FFTSetting.XAxisType.LogHz:
                    return (int)(Setting.SamplingPoints / Constant.FftFrequencyRangeCofficient);
                default:
                    return -1;
            }
        }

        /// <summary>
        /// 横軸の最小リミットを取得する
        /// </summary>
        /// <returns>横軸の最小リミット</returns>
        public int GetIndexMin()
        {
            // Every known axis type starts at index 0, and an unknown type returns -1 just as
            // GetIndexMax does.
            switch (this.Setting.XAxis)
            {
                case FFTSetting.XAxisType.Time:
                case FFTSetting.XAxisType.LinearHz:
                case FFTSetting.XAxisType.LogHz:
                case FFTSetting.XAxisType.OneThirdOct:
                case FFTSetting.XAxisType.Oct:
                    return 0;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// 拡大/縮小を制御するための指標を得る
        /// </summary>
        /// <returns>拡大/縮小を制御するための指標</returns>
        public float GetExpansionLimit()//log, linear, octで個別対応
        {
            // Time allows zooming down to SamplingPoints / 20 and LinearHz down to SamplingPoints
            // / 40. The log and octave axes use a fixed 10, and any other type uses 1.
            switch (this.Setting.XAxis)
            {
                case FFTSetting.XAxisType.Time:
                    return Setting.SamplingPoints / 20;
                case FFTSetting.XAxisType.LinearHz:
                    return Setting.SamplingPoints / 40;
                case FFTSetting.XAxisType.LogHz:
                case FFTSetting.XAxisType.Oct:
                case FFTSetting.XAxisType.OneThirdOct:
                    return 10;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// 時間特性の描画
        /// </summary>
        /// <param name="pathBuilder">パスビルダー</param>
        /// <param name="plots">プロット</param>
        /// <param name="width">横幅</param>
        /// <param name="height">高さ</param>
        private void DrawTime(CanvasPathBuilder pathBuilder, Plot[] plots, int width, int height)
        {
            // The vertical mapping is y = height - (value - YMin) * height / (YMax - YMin). With
            // YMin -100, YMax 0 and height 200, a value of -50 lands at y = 100.
            var verticalRange = YMax - YMin;
            var vPpb = height / verticalRange;
            // Spacing is width / (Length - 2), and the loop stops before the last plot. Point
            // Length - 2 therefore lands at x = width and the final plot is not drawn.
            var hPpb = (float)width / (float)(plots.Length - 2);

            pathBuilder.BeginFigure(0, height - (plots[0].ValueY - YMin) * vPpb);
            // With 1026 plots there are 1024 intervals: i runs from 1 to 1024, and i = 1024 lands
            // at the right edge.
            for (int i = 1; i < plots.Length - 1; i++)
            {
                pathBuilder.AddLine(i * hPpb, height - (plots[i].ValueY - YMin) * vPpb);
            }
            pathBuilder.EndFigure(CanvasFigureLoop.Open);
        }

        /// <summary>
        /// 線形特性の描画
        /// </summary>
        /// <param name="pathBuilder">パスビルダー</param>
        /// <param name="plots">プロット</param>
        /// <param name="width">横幅</param>
        /// <param name="height">高さ</param>
        private void DrawLinear(CanvasPathBuilder pathBuilder, Plot[] plots, int width, int height)
        {
            // Same vertical mapping as DrawTime.
            var verticalRange = YMax - YMin;
            var vPpb = height / verticalRange;
            //横分割は作った都合から(width/表示点数)*表示点数になるようにしないと、バーの高さがずれたり化ける。
            var hPpb = (float)width / (float)(plots.Length - 1);

            // Every plot is drawn here: with Length - 1 intervals, the first sits at x = 0 and the
            // last at x = width.
            pathBuilder.BeginFigure(0, height - 0 - (plots[0].ValueY - YMin) * vPpb);
            for (int i = 1; i < plots.Length; i++)
            {
                pathBuilder.AddLine(i * hPpb + 0, height - 0 - (plots[i].ValueY - YMin) * vPpb);
            }

            pathBuilder.EndFigure(CanvasFigureLoop.Open);
        }

        /// <summary>
        /// 対数特性の描画
        /// </summary>
        /// <param name="pathBuilder">パスビルダー</param>
        /// <param name="plots">プロット</param>
        /// <param name="width">横幅</param>
        /// <param name="height">高さ</param>
        private void DrawLog(CanvasPathBuilder pathBuilder, Plot[] plots, int width, int height)
        {
            // A log axis needs a minimum above zero. Returning leaves the builder empty, so the
            // caller creates an empty path and draws no curve.
            if (this.XMin <= 0)
            {
                return;
            }

            var verticalRange = YMax - YMin;
            var vPpb = height / verticalRange;

            var maxNum = Math.Log10(XMax);
            var minNum = Math.Log10(XMin);
            var hRange = maxNum - minNum;
            var hPpb = (float)width / hRange;
            // This needs at least two plots, because plots[0] and plots[1] are both placed at x =
            // 0 as a vertical segment.
            pathBuilder.BeginFigure(0, height - 0 - (plots[0].ValueY - YMin) * vPpb);
            pathBuilder.AddLine(0, height - 0 - (plots[1].ValueY - YMin) * vPpb);//0はlogが計算できないから回避
            // From index 2 on, each plot is placed at log10(i * Resolution) measured from
            // log10(XMin), the same spacing as GetPositionFromIndexLog.
            for (int i = 2; i < plots.Length; i++)
            {
                var tmpLog = Math.Log10(i * Setting.Resolution);//Hzに変換して（22.77Hzとか）それをlogにして差を計算(0.2xとか)
                pathBuilder.AddLine((float)((tmpLog - minNum) * hPpb), height - 0 - (plots[i].ValueY - YMin) * vPpb);
            }

            pathBuilder.EndFigure(CanvasFigureLoop.Open);
        }

        /// <summary>
        /// 1/3オクターブ特性/オクターブ特性の描画
        /// </summary>
        /// <param name="pathBuilder">パスビルダー</param>
        /// <param name="plots">プロット</param>
        /// <param name="width">横幅</param>
        /// <param name="height">高さ</param>
        private void DrawOct(CanvasPathBuilder pathBuilder, Plot[] plots, int width, int height)
        {
            double verticalRange = YMax - YMin;
            double vPpb = height / verticalRange;
            // Each plot gets one bar of width / Length, matching the octave grid and
            // UpdateScaleXOct.
            double hPitch = (double)width / plots.Length;

            double horizontal = 0d;
            // Values above YMax would give a negative y, so they are clamped to the top edge.
            // Values below YMin are not clamped.
            float vertical = (float)(height - (plots[0].ValueY - YMin) * vPpb) - 0;
            if (vertical <= 0)
            {
                vertical = 0;
            }
            // The path is a staircase. With 3 plots and width 300 it goes (0,v0), (100,v0),
            // (100,v1), (200,v1), (200,v2), (300,v2).
            pathBuilder.BeginFigure((float)horizontal, vertical);//0番目の尖塔をBeginにセット
            horizontal += hPitch;
            pathBuilder.AddLine((float)horizontal, vertical);
            for (int i = 1; i < plots.Length; i++)
            {
                vertical = (float)(height - (plots[i].ValueY - YMin) * vPpb) - 0;
                if (vertical <= 0)
                {
                    vertical = 0;
                }
                // This first line is the vertical riser at the left edge of bar i, and the line
                // after it is the bar's flat top.
                pathBuilder.AddLine((float)horizontal, vertical);
                horizontal += hPitch;
                pathBuilder.AddLine((float)horizontal, vertical);
            }
            pathBuilder.EndFigure(CanvasFigureLoop.Open);
        }

        /// <summary>
        /// スケール値を更新する(X軸:線形)
        /// </summary>
        /// <param name="wholeWidth">横幅全体</param>
        /// <param name="horizontalOffset">横オフセット</param>
        /// <param name="mx">行列</param>
        private void UpdateScaleXLinear(float wholeWidth, float horizontalOffset, Matrix3x2 mx)
        {
            float max = this.XMax;
            float min = this.XMin;
            // pitch is the number of axis units per zoomed pixel. With min 0, max 20000 and a
            // zoomed width of 1000, it is 20.
            double pitch = (max - min) / wholeWidth;

            float xMin;
            float xMax;
            // When the centre of the visible window lies left of the middle of the zoomed chart,
            // the labels are computed from the left end; otherwise from the right end.
            if (wholeWidth / 2 > horizontalOffset + Setting.GetChartWidth() / 2)
            {
                xMin = (float)(pitch * horizontalOffset + min);
                // The visible span is taken as max * width / wholeWidth, not (max - min) * width /
                // wholeWidth. With width 500 and offset 0 in the example above, the labels are 0
                // and 10000.
                xMax = xMin + max * Setting.GetChartWidth() / wholeWidth;
            }
            else
            {
                // Continuing the example with offset 500: nothing remains to the right, so xMax is
                // 20000 and xMin is 20000 - 10000 = 10000.
                xMax = (float)(max - (wholeWidth - (horizontalOffset + Setting.GetChartWidth())) * pitch);
                xMin = xMax - max * Setting.GetChartWidth() / wholeWidth;
            }

            // Both values are formatted with a metric prefix by the converter, and the strings
            // stay in place for DrawPrintImage.
            this.ScaleXMaxText = Converters.ValueToStringWithMetricPrefixConverter.Convert(xMax);
            this.ScaleXMinText = Converters.ValueToStringWithMetricPrefixConverter.Convert(xMin);
        }

        /// <summary>
        /// スケール値を更新する(X軸：対数)
        /// </summary>
        /// <param name="wholeWidth">横幅全体</param>
        /// <param name="horizontalOffset">横オフセット</param>
        private void UpdateScaleXLog(float wholeWidth, float horizontalOffset)
        {
            // Returning early leaves the previous label text in place.
            if (this.XMin <= 0)
            {
                return;
            }
            double max = Math.Log10(this.XMax);
            double min = Math.Log10(this.XMin);
            var pitch = (max - min) / wholeWidth;

            // The visible ends are computed in log space and raised back to values. With XMin 10,
            // XMax 10000, a zoomed width of 600, width 600 and offset 0, the labels are 10 and
            // 10000.
            float xMin = (float)Math.Pow(10, pitch * horizontalOffset + min);
            float xMax = (float)Math.Pow(10, max - (wholeWidth - (horizontalOffset + Setting.GetChartWidth())) * pitch);

            this.ScaleXMaxText = Converters.ValueToStringWithMetricPrefixConverter.Convert(xMax);
            this.ScaleXMinText = Converters.ValueToStringWithMetricPrefixConverter.Convert(xMin);
        }

        /// <summary>
        /// スケール値を更新する(X軸：オクターブ)
        /// </summary>
        /// <param name="wholeWidth">横幅全体</param>
        /// <param name="horizontalOffset">横オフセット</param>
        private void UpdateScaleXOct(float wholeWidth, float horizontalOffset)
        {
            if (this.Plots == null)
            {
                return;
            }
            // barWidth matches DrawOct after zoom. The visible bar range comes from the scroll
            // offset and the chart width.
            float barWidth = wholeWidth / Plots.Length;
            int minIndex = (int)(horizontalOffset / barWidth);
            if (minIndex < 0)
            {
                minIndex = 0;
            }
            // With 10 plots, a zoomed width of 1000, width 500 and offset 250, barWidth is 100,
            // minIndex is 2 and maxIndex is ceil(7.5) - 1 = 7.
            int maxIndex = (int)Math.Ceiling((horizontalOffset + Setting.GetChartWidth()) / barWidth) - 1;
            if (maxIndex >= Plots.Length)
            {
                maxIndex = Plots.Length - 1;
            }
            // A null plot entry stops the update and leaves the earlier label text. The maximum
            // label is written before the minimum plot is checked.
            if (Plots[maxIndex] == null)
            {
                return;
            }
            ScaleXMaxText = Plots[maxIndex].ValueXText;
            if (Plots[minIndex] == null)
            {
                return;
            }
            ScaleXMinText = Plots[minIndex].ValueXText;
        }

        /// <summary>
        /// スケール値を更新する
        /// </summary>
        /// <param name="wholeHeight">高さ全体</param>
        /// <param name="verticalOffset">縦オフセット</param>
        private void UpdateScaleY(float wholeHeight, float verticalOffset)
        {
            float max = this.YMax;
            float min = this.YMin;
            // Despite its name, this is Y units per zoomed pixel.
            double horizontalRange = (max - min) / wholeHeight;

            float yMin;
            float yMax;
            // Screen y grows downward, so scrolling down by verticalOffset lowers the top label.
            // With YMin -100, YMax 0, a zoomed height of 400 and offset 100, the labels are -25
            // and -100 + (400 - 300) * 0.25 = -75.
            yMax = (float)(max - horizontalRange * verticalOffset);
            yMin = (float)(min + (wholeHeight - (verticalOffset + Setting.GetChartHeight())) * horizontalRange);

            this.ScaleYMaxText = Converters.ValueToStringWithMetricPrefixConverter.Convert(yMax);
            this.ScaleYMinText = Converters.ValueToStringWithMetricPrefixConverter.Convert(yMin);
        }

        /// <summary>
        /// 波形ジオメトリを取得する。
        /// </summary>
        /// <param name="mode">表示フレーム</param>
        /// <returns>波形ジオメトリ</returns>
        private CanvasGeometry GetLineGeometry(int mode)
        {
            // Mode 0 always gets the playback geometry. Other modes get the snapshot only when
            // paused and mode is exactly 1; mode 2 draws lineGeometry even while paused.
            if (mode == 0)
            {
                return this.lineGeometrySaisei;
            }
            else
            {
                if (this.PauseFlagMonitor && mode == 1)
                {
                    return this.lineGeometryPause;
                }
                else
                {
                    return this.lineGeometry;
                }
            }
        }

        /// <summary>
        /// 時間データの描画停止の際の動作
        /// </summary>
        private void PauseCopy()
        {
            // The snapshot is taken only when the flag is being turned on while Mode is 1. It
            // copies the live geometry and the live peak values so the paused view keeps showing
            // the last frame while live drawing goes on updating lineGeometry and peaksMonitor.
            if (this.Mode == 1 && this.PauseFlagMonitor)
            {
                // This holds the same geometry object rather than a copy. Draw(int) assigns a new
                // object to lineGeometry on each build, so the snapshot stays on the old frame;
                // only Clear sets it to null.
                lineGeometryPause = this.lineGeometry;
                // The three values are copied into the snapshot's own PeakPlot objects, so later
                // Draw(int) writes into peaksMonitor do not reach them.
                for (int i = 0; i < this.peaksMonitor.Length; i++)
                {
                    this.peaksMonitorPause[i].Index = this.peaksMonitor[i].Index;
                    this.peaksMonitorPause[i].ValueX = this.peaksMonitor[i].ValueX;
                    this.peaksMonitorPause[i].ValueY = this.peaksMonitor[i].ValueY;
                }
            }
        }
    }   
}
