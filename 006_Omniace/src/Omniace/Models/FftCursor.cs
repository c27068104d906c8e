/*
 * Keeps one chart cursor: an index into a chart's plot array, clamped to that chart's index range,
 * plus the X/Y values and texts copied from the plot at that index. UpdateValue must run after the
 * index changes so that the values follow it. Draw and GetCursorPointForUI then turn ValueX
 * (linear and log axes) or Index (octave axes) into a pixel column. Chart has to be assigned
 * before Index is set, because the clamp asks Chart for its bounds. Draw and GetCursorPointForUI
 * repeat the same column arithmetic, so the position reported to the UI matches the drawn line.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Text;
using Prism.Mvvm;
using System;
using Windows.UI;

namespace Omniace.Models
{
    public class FftCursor : BindableBase
    {
        /// <summary>
        /// Head letter whose name is drawn as the label above the line; set once by the
        /// constructor.
        /// </summary>
        FftCursorManager.CursorHead cursorHead;
        public FftChart Chart { get; set; }
        private int _Index;
        /// <summary>
        /// Every assignment is clamped into Chart.GetIndexMin()..Chart.GetIndexMax(); e.g. with
        /// bounds 0..511, setting 600 stores 511 and setting -3 stores 0. No change notification is
        /// raised.
        /// </summary>
        public int Index
        {
            get { return _Index; }
            set {
                if (value < Chart.GetIndexMin())
                {
                    _Index = Chart.GetIndexMin();
                }
                else if(value > Chart.GetIndexMax())
                {
                    _Index = Chart.GetIndexMax();
                }
                else
                {
                    _Index = value;
                }
            }
        }
        /// <summary>
        /// ValueX and ValueY raise no change notification; only the two text properties below
        /// notify bindings.
        /// </summary>
        public float ValueX { get; set; }
        public float ValueY { get; set; }
        private string _ValueXText;
        public string ValueXText
        {
            get { return _ValueXText; }
            set { SetProperty(ref _ValueXText, value); }
        }

        private string _ValueYText;
        public string ValueYText
        {
            get { return _ValueYText; }
            set { SetProperty(ref _ValueYText, value); }
        }

        public bool DragState { get; set; }
        public FftCursor(FftCursorManager.CursorHead cursorHead)
        {
            this.cursorHead = cursorHead;
        }
        /// <summary>
        /// Indexからこのカーソルが持っている値(ValueX, ValueY)をひとつのPlotから取得する
        /// </summary>
        /// <param name="plots"></param>
        public void UpdateValue(Plot[] plots)
        {
            // Null plots clear both values to zero and both texts to empty, so the cursor reads as
            // blank.
            if (plots == null)
            {
                ValueX = 0.0f;
                ValueY = 0.0f;
                ValueXText = string.Empty;
                ValueYText = string.Empty;
                return;
            }
            // Reassigning Index to itself runs the setter's clamp again, pulling the index back
            // into the chart's bounds before the array is read.
            if (Index < 0 || Index >= plots.Length)
            {
                Index = Index;
            }
            ValueX = plots[Index].ValueX;
            ValueY = plots[Index].ValueY;
            // Texts are copied as the plot formats them at this moment; a plot whose own Index is
            // negative yields its not-set text.
            ValueXText = plots[Index].ValueXText;
            ValueYText = plots[Index].ValueYText;
        }

        public void Draw(CanvasDrawingSession ds, float wholeWidth, float wholeHeight, float horizontalOffset, float wholeXMax, float wholeXMin, FFTSetting.XAxisType xAxis, Color color)
        {
            // Picks the column arithmetic by axis type; an axis value not listed here draws
            // nothing.
            switch (xAxis)
            {
                case FFTSetting.XAxisType.Time:
                case FFTSetting.XAxisType.LinearHz:
                    DrawLinear(ds, wholeWidth, wholeHeight, horizontalOffset, wholeXMax, wholeXMin, color);
                    break;
                case FFTSetting.XAxisType.LogHz:
                    DrawLog(ds, wholeWidth, wholeHeight, horizontalOffset, wholeXMax, wholeXMin, color);
                    break;
                case FFTSetting.XAxisType.Oct:
                case FFTSetting.XAxisType.OneThirdOct:
                    DrawOct(ds, wholeWidth, wholeHeight, horizontalOffset, wholeXMax, wholeXMin, color);
                    break;
            }
        }
        private void DrawLinear(CanvasDrawingSession ds, float wholeWidth, float wholeHeight, float horizontalOffset, float wholeXMax, float wholeXMin, Color color)
        {
            // ValueX is capped at wholeXMax but not raised to wholeXMin, so values left of the
            // range give negative columns. Example: width 1000, range 0..500, ValueX 250, offset 0
            // gives 2 px per unit, xPoint 500 and the line at column 501.5.
            float x = ValueX > wholeXMax ? wholeXMax : ValueX;
            double xRatio = wholeWidth / (wholeXMax - wholeXMin);
            double xPoint = (x - wholeXMin) * xRatio - horizontalOffset;
            CanvasTextFormat format = new CanvasTextFormat() { FontFamily = Constant.PrintFontFamily };
            // The label starts 6 px left of the line and 4 px above the top; the line starts below
            // the head area and is shifted by 0.5 px so a 1 px stroke covers a single pixel
            // column.
            ds.DrawText(cursorHead.ToString(), (float)(Math.Floor(xPoint + 1 - 6)), -4, color, format);
            ds.DrawLine((float)(Math.Floor(xPoint + 1)) + 0.5f, Constant.FftCursorHeadHeight + 0.5f, (float)(Math.Floor(xPoint + 1)) + 0.5f, wholeHeight + Constant.FftCursorHeadHeight + 0.5f, color, 1);
        }
        private void DrawLog(CanvasDrawingSession ds, float wholeWidth, float wholeHeight, float horizontalOffset, float wholeXMax, float wholeXMin, Color color)
        {
            // Log10 of a non-positive minimum is undefined, so nothing is drawn then.
            if (wholeXMin <= 0) return;
            double wholeXMaxLog = Math.Log10(wholeXMax);
            double wholeXMinLog = Math.Log10(wholeXMin);
            // Pixels per decade; e.g. range 10..10000 over 300 px gives 100 px per decade, so
            // ValueX 100 lands at 100 px before the offset.
            double wholeXRatio = wholeWidth / (wholeXMaxLog - wholeXMinLog);
            double xPoint;
            // ValueX of zero has no logarithm, so it is placed at the left edge, where the
            // difference is zero.
            if (ValueX == 0)
            {
                xPoint = (Math.Log10(wholeXMin) - wholeXMinLog) * wholeXRatio;
            }
            else
            {
                xPoint = (Math.Log10(ValueX) - wholeXMinLog) * wholeXRatio;
            }
            float drawPoint = (float)(xPoint - horizontalOffset);
            CanvasTextFormat format = new CanvasTextFormat() { FontFamily = Constant.PrintFontFamily };
            ds.DrawText(cursorHead.ToString(), (float)(Math.Floor(drawPoint + 1 - 6)), -4, color, format);
            ds.DrawLine((float)(Math.Floor(drawPoint + 1)) + 0.5f, Constant.FftCursorHeadHeight + 0.5f, (float)(Math.Floor(drawPoint + 1)) + 0.5f, wholeHeight + Constant.FftCursorHeadHeight + 0.5f, color, 1);
        }
        private void DrawOct(CanvasDrawingSession ds, float wholeWidth, float wholeHeight, float horizontalOffset, float wholeXMax, float wholeXMin, Color color)
        {
            //実測値(Index)から座標を算出
            float xRatio = wholeWidth / Chart.Plots.Length;
            // Octave axes give every plot an equal bin and put the cursor at its bin's centre:
            // width 300 with 30 plots gives 10 px bins, so Index 4 sits at 45 px.
            float xPoint = Index * xRatio + xRatio / 2 - horizontalOffset;
            CanvasTextFormat format = new CanvasTextFormat() { FontFamily = Constant.PrintFontFamily };
            ds.DrawText(cursorHead.ToString(), (float)(Math.Floor(xPoint + 1 - 6)), -4, color, format);
            ds.DrawLine((float)(Math.Floor(xPoint + 1)) + 0.5f, Constant.FftCursorHeadHeight + 0.5f, (float)(Math.Floor(xPoint + 1)) + 0.5f, wholeHeight + Constant.FftCursorHeadHeight + 0.5f, color, 1);

        }

        /// <summary>
        /// Returns the column the line is drawn at, Math.Floor(x + 1) + 0.5, or 0 for an axis type
        /// not listed.
        /// </summary>
        public double GetCursorPointForUI(float wholeWidth, float wholeHeight, float horizontalOffset, float wholeXMax, float wholeXMin, FFTSetting.XAxisType xAxis)
        {
            double x = 0.0d;
            switch (xAxis)
            {
                case FFTSetting.XAxisType.Time:
                case FFTSetting.XAxisType.LinearHz:
                    x = GetCursorPointLinear(wholeWidth, wholeHeight, horizontalOffset, wholeXMax, wholeXMin);
                    break;
                case FFTSetting.XAxisType.LogHz:
                    x = GetCursorPointLog(wholeWidth, wholeHeight, horizontalOffset, wholeXMax, wholeXMin);
                    break;
                case FFTSetting.XAxisType.Oct:
                case FFTSetting.XAxisType.OneThirdOct:
                    x = GetCursorPointOct(wholeWidth, wholeHeight, horizontalOffset, wholeXMax, wholeXMin);
                    break;
            }
            return x;
        }
        private double GetCursorPointLinear(float wholeWidth, float wholeHeight, float horizontalOffset, float wholeXMax, float wholeXMin)
        {
            float x = ValueX > wholeXMax ? wholeXMax : ValueX;
            double xRatio = wholeWidth / (wholeXMax - wholeXMin);
            double xPoint = (x - wholeXMin) * xRatio - horizontalOffset;
            return Math.Floor(xPoint + 1) + 0.5;
        }
        private double GetCursorPointLog(float wholeWidth, float wholeHeight, float horizontalOffset, float wholeXMax, float wholeXMin)
        {
            // Where DrawLog draws nothing for a non-positive minimum, this returns column 0.
            if (wholeXMin <= 0) return 0;
            double wholeXMaxLog = Math.Log10(wholeXMax);
            double wholeXMinLog = Math.Log10(wholeXMin);
            double wholeXRatio = wholeWidth / (wholeXMaxLog - wholeXMinLog);
            double xPoint;
            if (ValueX == 0)
            {
                xPoint = (Math.Log10(wholeXMin) - wholeXMinLog) * wholeXRatio;
            }
            else
            {
                xPoint = (Math.Log10(ValueX) - wholeXMinLog) * wholeXRatio;
            }
            float drawPoint = (float)(xPoint - horizontalOffset);
            return Math.Floor(drawPoint + 1) + 0.5;
        }
        private double GetCursorPointOct(float wholeWidth, float wholeHeight, float horizontalOffset, float wholeXMax, float wholeXMin)
        {
            //実測値(Index)から座標を算出
            float xRatio = wholeWidth / Chart.Plots.Length;
            // Uses Index and Chart.Plots.Length rather than ValueX, the same way DrawOct does.
            float xPoint = Index * xRatio + xRatio / 2 - horizontalOffset;
            return Math.Floor(xPoint + 1) + 0.5;
        }
    }
}
