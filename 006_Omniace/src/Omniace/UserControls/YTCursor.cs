/*
 * Cursor marker on the YT chart whose sample position is clamped at zero. Three text layouts are
 * built once from the head string: plain, with a trailing ≫ and with a leading ≪. Draw picks a
 * colour from the focus state. If the position is outside the visible edges, Draw shows only the
 * matching overflow marker at the chart's side. Otherwise it maps the position to an x coordinate
 * and draws the centred label and a vertical line, recording the label's x and width in DrowPos
 * and DrowWidth.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Text;
using Omniace.Models;
using Omniace.ViewModels;
using Prism.Mvvm;
using Prism.Windows.Navigation;
using System.Numerics;
using Windows.UI;
namespace Omniace.UserControls {
    public class YTCursor : BindableBase {
        public enum ForcusStatusEnum { UnFocus, Forcus }

        public long SamplePos {
            get { return _SamplePos; }
            set {
                // The clamp runs before SetProperty, so change notification carries the clamped
                // value; setting -5 stores 0.
                if (value < 0) { value = 0; }
                SetProperty(ref _SamplePos, value);
            }
        }
        public string HeadString { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public string XString1 { get; set; }
        public string XString2 { get; set; }
        public string YString { get; set; }

        public ForcusStatusEnum Forcus { get; set; }

        public float DrowPos { get; set; }
        public float DrowWidth { get; set; }
        public double[] YList = new double[36];

        private long _SamplePos;
        private CanvasTextLayout textlayout;
        private CanvasTextLayout rightOverlayout;
        private CanvasTextLayout leftOverlayout;
        private YTCursorManager manager;
        /// <summary>
        /// Label text is fixed here, so assigning HeadString later does not change what Draw
        /// renders.
        /// </summary>
        public YTCursor(ICanvasResourceCreator resource, string headString) {
            HeadString = headString;
            var form = new CanvasTextFormat() {
                FontFamily = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FontFamily1-" + "Normal_"),
                FontWeight = Windows.UI.Text.FontWeights.Normal,
            };
            textlayout = new CanvasTextLayout(resource, HeadString, form, Constant.YTChartCursorHeight, Constant.YTChartCursorHeight);
            // Overflow layouts are twice as wide to fit the head plus the chevrons.
            rightOverlayout = new CanvasTextLayout(resource, headString + "≫", form, Constant.YTChartCursorHeight * 2, Constant.YTChartCursorHeight);
            leftOverlayout = new CanvasTextLayout(resource, "≪" + headString, form, Constant.YTChartCursorHeight * 2, Constant.YTChartCursorHeight);
        }

        public void Draw(CanvasDrawingSession ds, long StartPos, Matrix3x2 mx, MainPageViewModel viewModel) {
            Color lineColor = default(Color);
            switch (Forcus) {
                case ForcusStatusEnum.UnFocus: lineColor = Constant.FftCursorAColor; break;
                case ForcusStatusEnum.Forcus: lineColor = Constant.ForcusBorderColor; break;
                default: break;
            }

            // Past the right edge, with a 0.01 tolerance, no line is drawn; the ≫ marker sits at
            // the chart's right border with a fixed width.
            if (SamplePos > viewModel.YTRightEdgePos + 0.01) {
                DrowWidth = 30.76f;
                DrowPos = (float)(Constant.YTChartWidth - DrowWidth - 1);
                ds.DrawTextLayout(rightOverlayout, DrowPos, -6, lineColor);
                return;
            } else if (SamplePos < viewModel.YTLefEdgePos - 0.01) {
                DrowWidth = 30.76f;
                DrowPos = viewModel.YTRightSideSpace;
                ds.DrawTextLayout(leftOverlayout, DrowPos, -6, lineColor);
                return;
            }
            // Offset from the chart's leftmost sample, in display points; with StartPos 1000,
            // YTChartHztPoint*DisplayRateX_Den 400 and Den 2, SamplePos 800 gives (800-600)/2 =
            // 100.
            float Ypos = (SamplePos
                - (StartPos - Constant.YTChartHztPoint * viewModel.DisplayRateX_Den)) / viewModel.DisplayRateX_Den;
            DrowWidth = (float)textlayout.DrawBounds.Width;
            // M11 scales and M31 shifts the point to pixels, and half the label width centres the
            // label on the line.
            DrowPos = Ypos * mx.M11 + mx.M31 - DrowWidth / 2 - 1;

            ds.DrawTextLayout(textlayout, DrowPos, -6, lineColor);
            ds.DrawLine(Ypos * mx.M11 + mx.M31, Constant.YTChartCursorHeight + 0.5f,
                Ypos * mx.M11 + mx.M31, Constant.YTChartCursorHeight + Constant.YTChartHeight, lineColor);
        }
    }
}
