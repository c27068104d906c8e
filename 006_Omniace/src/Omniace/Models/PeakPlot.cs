/*
 * Draws a peak marker as a circle at a plot's chart position. The X column is worked out like the
 * cursor columns for linear, log and octave axes, and Y is scaled from the value range with canvas
 * Y growing downward. CompareTo orders peaks by ValueY descending, so sorting them puts the
 * largest peak first.
 */
using Microsoft.Graphics.Canvas;
using System;
using Windows.Foundation;

namespace Omniace.Models
{
    public class PeakPlot: Plot, IComparable
    {
        public int CompareTo(object obj)
        {
            // Returns +1 when the other peak is higher, so a larger ValueY sorts earlier: this 3
            // against other 5 gives Sign(2) = 1, and equal values give 0. obj must be a PeakPlot,
            // because the as-cast yields null otherwise.
            return Math.Sign((obj as PeakPlot).ValueY - ValueY);
        }

        /// <summary>
        /// 単一のピークデータをジャストで描画
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="wholeWidth"></param>
        /// <param name="wholeHeight"></param>
        /// <param name="horizontalOffset"></param>
        /// <param name="verticalOffset"></param>
        /// <param name="wholeXMax"></param>
        /// <param name="wholeXMin"></param>
        /// <param name="wholeYMax"></param>
        /// <param name="wholeYMin"></param>
        public void Draw(CanvasDrawingSession ds, double wholeWidth, double wholeHeight, double horizontalOffset, double verticalOffset, double wholeXMax, double wholeXMin, double wholeYMax, double wholeYMin, int plotsLength, FFTSetting.XAxisType xAxis)
        {
            // An axis type not listed draws nothing; plotsLength is only used on octave axes.
            switch (xAxis)
            {
                case FFTSetting.XAxisType.Time:
                case FFTSetting.XAxisType.LinearHz:
                    DrawLinear(ds, wholeWidth, wholeHeight, horizontalOffset, verticalOffset, wholeXMax, wholeXMin, wholeYMax, wholeYMin);
                    break;
                case FFTSetting.XAxisType.LogHz:
                    DrawLog(ds, wholeWidth, wholeHeight, horizontalOffset, verticalOffset, wholeXMax, wholeXMin, wholeYMax, wholeYMin);
                    break;
                case FFTSetting.XAxisType.Oct:
                case FFTSetting.XAxisType.OneThirdOct:
                    DrawOct(ds, wholeWidth, wholeHeight, horizontalOffset, verticalOffset, wholeXMax, wholeXMin, wholeYMax, wholeYMin, plotsLength);
                    break;
            }
        }

        private void DrawLinear(CanvasDrawingSession ds, double wholeWidth, double wholeHeight, double horizontalOffset, double verticalOffset, double wholeXMax, double wholeXMin, double wholeYMax, double wholeYMin)
        {
            double xRatio = wholeWidth / (wholeXMax - wholeXMin);
            double xPoint = (ValueX - wholeXMin) * xRatio - horizontalOffset;
            double yRatio = wholeHeight / (wholeYMax - wholeYMin);
            // Canvas Y grows downward, so the value is measured up from the bottom: height 200,
            // range −100..0 and ValueY −50 give 2 px per unit and yPoint 100 before the offset.
            double yPoint = wholeHeight - (ValueY - wholeYMin) * yRatio - verticalOffset;
            ds.DrawCircle((float)xPoint, (float)yPoint - 0.5f, Constant.FftPeakCircleSize, Constant.FftPeakCircleColor, 1);
        }
        private void DrawLog(CanvasDrawingSession ds, double wholeWidth, double wholeHeight, double horizontalOffset, double verticalOffset, double wholeXMax, double wholeXMin, double wholeYMax, double wholeYMin)
        {
            // Log10 of a non-positive minimum is undefined, so no marker is drawn.
            if (wholeXMin <= 0)
            {
                return;
            }
            double wholeXMaxLog = Math.Log10(wholeXMax);
            double wholeXMinLog = Math.Log10(wholeXMin);
            double wholeXRatio = wholeWidth / (wholeXMaxLog - wholeXMinLog);
            double xPoint;
            // ValueX of zero has no logarithm and is placed at the left edge.
            if (ValueX == 0)
            {
                xPoint = (Math.Log10(wholeXMin) - wholeXMinLog) * wholeXRatio;
            }
            else
            {
                xPoint = (Math.Log10(ValueX) - wholeXMinLog) * wholeXRatio;
            }
            double drawPointX = (float)(xPoint - horizontalOffset);
            double yRatio = wholeHeight / (wholeYMax - wholeYMin);
            double yPoint = wholeHeight - (ValueY - wholeYMin) * yRatio - verticalOffset;

            ds.DrawCircle((float)drawPointX, (float)yPoint , Constant.FftPeakCircleSize, Constant.FftPeakCircleColor, 1);
        }
        private void DrawOct(CanvasDrawingSession ds, double wholeWidth, double wholeHeight, double horizontalOffset, double verticalOffset, double wholeXMax, double wholeXMin, double wholeYMax, double wholeYMin, int plotsLength)
        {
            //実測値(Index)から座標を算出
            double xRatio = wholeWidth / plotsLength;
            // Bin width is wholeWidth / plotsLength and the marker sits at the centre of the bin
            // for the plot's Index, as the cursor does on octave axes.
            double drawPointX = Index * xRatio + xRatio / 2 - horizontalOffset;
            double yRatio = wholeHeight / (wholeYMax - wholeYMin);
            double yPoint = wholeHeight - (ValueY - wholeYMin) * yRatio - verticalOffset;
            ds.DrawCircle((float)drawPointX, (float)yPoint - 0.5f, Constant.FftPeakCircleSize, Constant.FftPeakCircleColor, 1);
        }
    }
}
