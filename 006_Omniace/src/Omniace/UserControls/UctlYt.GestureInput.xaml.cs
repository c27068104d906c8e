/*
 * Handles touch pan and pinch zoom on the YT chart, and draws the x-axis tick labels from the
 * resulting view transform. PointerEntered tracks two-finger contacts and picks the zoom axes and
 * the zoom centre. ManipulationDelta turns each touch delta into a pan or into currentMx, which is
 * the zoom in progress on top of the committed preMx; DisplayPointLimit then clamps moveMx to keep
 * the view in bounds. When one finger of a pair leaves, PointerExited folds currentMx into preMx,
 * and the label drawer reads the same moveMx * preMx * currentMx product.
 */
using Omniace.Models;
using Omniace.ViewModels;
using System;
using System.Linq;
using Windows.Devices.Input;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Microsoft.Graphics.Canvas.Text;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Microsoft.Graphics.Canvas;
using System.Numerics;

namespace Omniace.UserControls
{
    public sealed partial class UctlYt : UserControl
    {
        /// <summary>
        /// Rounds a positive value down to a 1-2-5 step: the power of ten below num, times 1, 2 or
        /// 5 chosen from the leading digit. For example, 37 gives 20, 7 gives 5 and 150 gives 100.
        /// Zero returns 1.
        /// </summary>
        public int CalcGridScale(int num)
        {
            int nketa = 0;
            if (num == 0) return 1;
            // nketa is the digit count minus one, and up3X below is the leading digit.
            nketa = (int)MathF.Log10(num);
            int up3X = num / (int)Math.Pow(10, nketa);
            if (up3X <= 1)
                return (int)Math.Pow(10, nketa);
            else if ((up3X >= 2) && (up3X <= 4))
                return 2 * (int)Math.Pow(10, nketa);
            else if ((up3X >= 5) && (up3X <= 9))
                return 5 * (int)Math.Pow(10, nketa);
            else
                return 1;
        }

        //データサンプル点が刻む「分解能」ごとに、 目盛を刻んで
        void DrawManualXAxisScale_ForReplay(
            CanvasDrawingSession ds,//メイン
            long viewSamplingCount,
            SamplingTime samplingTime,
            Matrix3x2 mx,//ビューマトリクス
            MainPageViewModel.XAxisNotationEnum xAxisNotation,//時刻表示の場合、Time,日時表示の場合は、Date
            int dataXScale)
        {
            // Draws division labels, 500 transformed sample units apart, below the chart and
            // cursor band. The first label's sample number is the view's left edge rounded down to
            // a multiple of chosen, and each later label adds chosen. Screen x comes from mx2,
            // whose offset is wrapped into one tick spacing so the labels slide as the view pans.
            float gridPt = 0.0f;//目盛位置
            float textLabelY = (float)Constant.YTChartHeight + (float)Constant.YTChartCursorHeight + this.scaleTextFormat.LineSpacing;

            //メモリの刻み数（光と影のぶんの数を差し引いた個数）
            int division = (int)(Constant.YTChartHztDiv / 5 + 1);

            //点と点の視覚的な距離（20pxが等分に狭まる）
            float cycle;
            cycle = 500;

            //目盛の日付ラベル
            string dataXScaleLabel;

            //目盛
            long sampCount = 0;

            // Converts samples to pixels, with YTChartWidth pixels spanning YTChartHztPoint
            // samples horizontally and the vertical scale left unchanged.
            Matrix3x2 scaleMx = Matrix3x2.CreateScale((float)Constant.YTChartWidth / (float)Constant.YTChartHztPoint, 1.0f);

            // Zoom factors rounded to 1-2-5 steps. Dividing by them in dataScaleMx keeps the pixel
            // gap between labels roughly constant while chosen shrinks; at zoom 2, dataScaleX is
            // 2, so each tick covers half as many samples.
            float dataScaleX = CalcGridScale((int)(this.moveMx * this.preMx * this.currentMx).M11);
            float dataScaleY = CalcGridScale((int)(this.moveMx * this.preMx * this.currentMx).M22);

            //文字見切れ防止のために500増やしてた分を戻す。
            Matrix3x2 transMx = Matrix3x2.CreateTranslation(-((viewSamplingCount / dataXScale) % 500), 0);

            Matrix3x2 dataScaleMx = new Matrix3x2(1 / dataScaleX, 0, 0, 1 / dataScaleY, 0, 0);//この倍率はデータサンプリング点が大きくなりすぎた時対策
            Matrix3x2 mx2 = transMx * this.moveMx * this.preMx * this.currentMx * scaleMx;
            mx2 = dataScaleMx * mx2;

            mx2.M11 = float.Parse(mx2.M11+"");
            // Wraps the horizontal offset into one tick spacing (500 * M11 pixels), so the first
            // label falls within a tick of the left edge and sampCount supplies its value; the
            // vertical offset below wraps into one vertical division.
            mx2.M31 = mx2.M31 % (500 * mx2.M11);
            mx2.M32 = mx2.M32%((Constant.YTChartHeight / Constant.YTChartVtcDiv) * (this.moveMx * this.preMx * this.currentMx).M22 / dataScaleY);

            Matrix3x2 displayPtMx = this.moveMx * this.preMx * this.currentMx;
            // Samples between labels; with dataXScale 1, dataScaleX 1 gives 500 and dataScaleX 2
            // gives 250.
            int chosen = (int)(500 * dataXScale) / ((int)dataScaleX);
            // The left edge in samples is viewSamplingCount minus (HztPoint plus the pan in
            // samples) times dataXScale. When that edge is negative, Math.Floor is used because
            // integer division rounds toward zero: -700 with chosen 500 becomes -1000, not -500.
            if (viewSamplingCount - (Constant.YTChartHztPoint * (dataXScale)) < 0)
                sampCount = (long)Math.Floor(((double)(viewSamplingCount - (Constant.YTChartHztPoint * dataXScale)) - (displayPtMx.M31 / displayPtMx.M11) * dataXScale) / (chosen)) * (chosen);
            else
            {
                // Same edge for non-negative values, with the pan truncated to long first; e.g.
                // viewSamplingCount 3000, HztPoint taken as 1000, dataXScale 1, no pan and chosen
                // 500 give 2000.
                sampCount = ((viewSamplingCount - (Constant.YTChartHztPoint + (long)(displayPtMx.M31 / displayPtMx.M11)) * dataXScale) / chosen) * chosen;

                //sampCountにYtのサンプル数を加算
                if (ViewModel.ChBtnChecked && viewSamplingCount - ((long)(displayPtMx.M31 / displayPtMx.M11) * dataXScale) > Constant.YTChartHztPoint * dataXScale)
                {
                    // When ChBtnChecked is set and the edge lies more than one screen back, both
                    // viewSamplingCount and the panned start are rounded down to multiples of 500.
                    // If the former is larger, the first label moves one tick later.
                    long wStartThumbNail = (viewSamplingCount - ((long)(displayPtMx.M31 / displayPtMx.M11))) / 500 * 500;
                    long wSamplingCountOverThumbNail = viewSamplingCount / 500 * 500 - wStartThumbNail;
                    if (wSamplingCountOverThumbNail > 0)
                    {
                        sampCount = sampCount + (chosen);
                    }
                }
            }
            // sampCount and gridPt step together with ticCount on each pass.
            for (int ticCount = 0; ticCount < division;
                     //メモリ間隔がカウンター処理が入った変数にだんだん迫っていく描画する時
                     sampCount = sampCount + (chosen),
                     gridPt = gridPt + cycle, ticCount++)
            {
                switch (xAxisNotation)
                {
                    case MainPageViewModel.XAxisNotationEnum.Time:
                        dataXScaleLabel = MainPageViewModel.GetXAxisScaleString(
                            samplingTime,
                            sampCount,
                            (long)dataScaleX, ViewModel.DisplayRateX_Den
                            );//文字算出
                        // Label x is ticCount * 500 * mx2.M11 + mx2.M31.
                        ds.DrawText(dataXScaleLabel, (float)ticCount * cycle * mx2.M11 + mx2.M31, textLabelY, Colors.White, scaleTextFormat);//文字を描く
                        break;

                    case MainPageViewModel.XAxisNotationEnum.Date:

                        // Date labels shift sampCount by dateTimeOffsetSamplePoints and format it
                        // against RecordStartDateTime; they are drawn 3 pixels higher than the
                        // others.
                        dataXScaleLabel = MainPageViewModel.GetXAxisScaleString(
                        samplingTime,
                        sampCount + this.dateTimeOffsetSamplePoints,
                        (long)dataScaleX,
                        true,
                        this.RecordStartDateTime,ViewModel.DisplayRateX_Den);

                        ds.DrawText(dataXScaleLabel, (float)ticCount * cycle * mx2.M11 + mx2.M31, textLabelY - 3, Colors.White, scaleTextFormat);//文字を描く
                        break;

                    case MainPageViewModel.XAxisNotationEnum.Point:
                        // Point labels show only the raw sample number.
                        dataXScaleLabel = MainPageViewModel.GetXAxisScaleString(
                        sampCount
                        );
                        ds.DrawText(dataXScaleLabel, (float)ticCount * cycle * mx2.M11 + mx2.M31, textLabelY, Colors.White, scaleTextFormat);//文字を描く
                        break;
                        default:
                        break;
                }

            }
        }

        /// <summary>
        /// Acts only on touch input, while paused and with no cursor drag. A delta whose Scale is
        /// exactly 1 is a pan; any other delta rebuilds currentMx from the cumulative pinch scale.
        /// Afterwards the view is clamped, a NaN offset resets all three matrices to identity, and
        /// manualModeUpdateFlg is set.
        /// </summary>
        private void ChartYT_ManipulationDelta(object sender, ManipulationDeltaRoutedEventArgs e)
        {
            Matrix3x2 translateMx = new Matrix3x2();

            if (e.PointerDeviceType != PointerDeviceType.Touch)
            {
                return;
            }

            if (!pauseButton)//一時停止ボタンが押されていなかったら拡大縮小できないようにする
            {
                return;
            }

            if (cursorDrag)
            {
                return;
            }

            if (e.Delta.Scale == 1)//トランスレート処理
            {
                Matrix3x2 translateAfterMx = new Matrix3x2();
                translateAfterMx = preMx * currentMx;
                float TX;
                float TY;
                // Dividing by pixels per sample and by the committed zoom turns the pixel delta
                // into samples; e.g. 20 px at 0.5 px per sample with zoom 2 is a 20-sample shift.
                // Y is divided only by the zoom.
                TX = (float)e.Delta.Translation.X / ((float)Constant.YTChartWidth / (float)Constant.YTChartHztPoint) / translateAfterMx.M11;
                TY = (float)e.Delta.Translation.Y / translateAfterMx.M22;
                translateMx = Matrix3x2.CreateTranslation(TX, TY);
                ManipulationMove(translateMx);
            }

            else//拡大縮小処理
            {
                // In Replay, zoom is allowed only when DisplayRateX_Index is 6.
                if (this.ViewModel.DisplayRateX_Index != 6 && this.ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    return;

                Matrix3x2 scalingMx = new Matrix3x2(1, 0, 0, 1, 0, 0);

                //ツマミのY軸方向のベクトルが90度付近のときは、拡大を無効にする。
                if (sxEnablFlg)
                {
                    // The cumulative scale is relative to the gesture start, so its product with
                    // preMx.M11 is clamped to 1..100. For example, preMx.M11 of 40 with a pinch of
                    // 3 would give 120, so M11 becomes 100/40 = 2.5; below 1 it becomes
                    // 1/preMx.M11, which returns to unzoomed.
                    sx = Math.Abs(e.Cumulative.Scale);
                    if (sx * preMx.M11 >= 1 && sx * preMx.M11 <= 100)
                    {
                        scalingMx.M11 = sx;
                    }
                    else if (sx * preMx.M11 < 1)
                    {
                        scalingMx.M11 = (1 / preMx.M11);
                    }
                    else
                    {
                        scalingMx.M11 = (100 / preMx.M11);
                    }
                }

                //ツマミのY軸方向のベクトルが０度付近、180度付近のときは、拡大を無効にする。
                if (syEnableFlg)
                {
                    // Same clamp for the vertical zoom.
                    sy = Math.Abs(e.Cumulative.Scale);
                    if (sy * preMx.M22 >= 1 && sy * preMx.M22 <= 100)//最大と最小
                    {
                        scalingMx.M22 = sy;
                    }
                    else if (sy * preMx.M22 < 1)
                    {
                        scalingMx.M22 = (1 / preMx.M22);
                    }
                    else
                    {
                        scalingMx.M22 = (100 / preMx.M22);
                    }
                }

                // Translating by -tx,-ty, scaling, then translating back scales about the pinch
                // midpoint. In System.Numerics row-vector order, the leftmost matrix applies
                // first.
                Matrix3x2 touchCenterMx = new Matrix3x2(1, 0, 0, 1, -tx, -ty);
                Matrix3x2 touchCenterMx2 = new Matrix3x2(1, 0, 0, 1, tx, ty);
                currentMx = touchCenterMx * scalingMx * touchCenterMx2;
            }
            DisplayPointLimit();

            // Resets everything if an offset has become NaN, e.g. after dividing by a zero zoom.
            if (float.IsNaN(preMx.M31) || float.IsNaN(preMx.M32) || float.IsNaN(currentMx.M31) || float.IsNaN(currentMx.M32))
            {
                preMx = Matrix3x2.CreateScale(1, 1);
                currentMx = Matrix3x2.CreateScale(1, 1);
                moveMx = Matrix3x2.CreateScale(1, 1);
            }

            manualModeUpdateFlg = true;
        }

        /// <summary>
        /// Clamps the pan so the combined view moveMx * preMx * currentMx stays in range, mostly by
        /// rewriting moveMx. With no shear, setting moveMx.M31 to (target - mtxCalc.M31) /
        /// mtxCalc.M11 makes the combined offset equal the target. The horizontal offset may not
        /// exceed the right-side space converted from pixels to samples.
        /// </summary>
        private void DisplayPointLimit()
        {
            Matrix3x2 mtxCalc = this.preMx * this.currentMx;
            Matrix3x2 mtxCalc2 = this.moveMx;
            if (this.ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                // Whole sampling count of the selected record type; it stays 0 for any other type.
                long SamplingCounter = 0;
                switch (ViewModel.SelectedRecordType)
                {
                    case MainPageViewModel.RecordType.Printer:
                        {
                            SamplingCounter = ViewModel.ThumbnailPrtWholeSamplingCountSaisei;
                            break;
                        }
                    case MainPageViewModel.RecordType.SSD:
                        {
                            SamplingCounter = ViewModel.ThumbnailSSDWholeSamplingCountSaisei;
                            break;
                        }
                    case MainPageViewModel.RecordType.Memory:
                        {
                            SamplingCounter = ViewModel.ThumbnailMemWholeSamplingCountSaisei;
                            break;
                        }
                }
                // With DisplayRateX_Den above 1, the lower check is displayPos minus the offset
                // staying within SamplingCounter. Going past it zeroes the horizontal offsets of
                // moveMx and preMx, and any failed check that is not past the right limit sets
                // displayPos to SamplingCounter.
                if (this.ViewModel.DisplayRateX_Den > 1)
                {
                    if (!((mtxCalc2 * mtxCalc).M31 <= (this.ViewModel.YTRightSideSpace * ((float)Constant.YTChartHztPoint / (float)Constant.YTChartWidth)) &&
                        this.displayPos - (mtxCalc2 * mtxCalc).M31 <= SamplingCounter))
                    {
                        if ((mtxCalc2 * mtxCalc).M31 > (this.ViewModel.YTRightSideSpace * ((float)Constant.YTChartHztPoint / (float)Constant.YTChartWidth)))
                        {
                            this.moveMx.M31 = (-mtxCalc.M31 + (this.ViewModel.YTRightSideSpace * ((float)Constant.YTChartHztPoint / (float)Constant.YTChartWidth))) / mtxCalc.M11;
                        }
                        else
                        {
                            if (this.displayPos - (mtxCalc2 * mtxCalc).M31 > SamplingCounter)
                            {
                                this.moveMx.M31 = 0;
                                this.preMx.M31 = 0;
                            }
                            this.displayPos = SamplingCounter;
                        }
                    }
                }
                else
                {
                    // The lower bound -(M11 - 1) * HztPoint keeps the zoomed content's right end
                    // at the right edge; e.g. zoom 3 with HztPoint 1000 allows offsets down to
                    // -2000.
                    if (!((mtxCalc2 * mtxCalc).M31 <= (this.ViewModel.YTRightSideSpace * ((float)Constant.YTChartHztPoint / (float)Constant.YTChartWidth)) &&
                        -((mtxCalc2 * mtxCalc).M11 - 1) * Constant.YTChartHztPoint <= (mtxCalc2 * mtxCalc).M31))
                    {
                        if ((mtxCalc2 * mtxCalc).M31 > (this.ViewModel.YTRightSideSpace * ((float)Constant.YTChartHztPoint / (float)Constant.YTChartWidth)))
                        {
                            this.moveMx.M31 = (-mtxCalc.M31 + (this.ViewModel.YTRightSideSpace * ((float)Constant.YTChartHztPoint / (float)Constant.YTChartWidth))) / mtxCalc.M11;
                        }
                        else
                        if (-((mtxCalc2 * mtxCalc).M11 - 1) * Constant.YTChartHztPoint > (mtxCalc2 * mtxCalc).M31)
                        {
                            this.moveMx.M31 = (-((mtxCalc2 * mtxCalc).M11 - 1) * Constant.YTChartHztPoint - mtxCalc.M31) / mtxCalc.M11;
                        }
                    }
                }
            }
            else
            {
                // Outside Replay the same right-space and zoom-based bounds apply.
                float RightSideSpace;
                RightSideSpace = (this.ViewModel.YTRightSideSpace * ((float)Constant.YTChartHztPoint / (float)Constant.YTChartWidth));
                
                if (!((mtxCalc2 * mtxCalc).M31 <= RightSideSpace &&
                    -((mtxCalc2 * mtxCalc).M11 - 1) * Constant.YTChartHztPoint <= (mtxCalc2 * mtxCalc).M31))
                {
                    if ((mtxCalc2 * mtxCalc).M31 > RightSideSpace)
                    {
                        this.moveMx.M31 = (-mtxCalc.M31 + RightSideSpace) / mtxCalc.M11;
                    }
                    else
                    if (-((mtxCalc2 * mtxCalc).M11 - 1) * Constant.YTChartHztPoint > (mtxCalc2 * mtxCalc).M31)
                    {
                        this.moveMx.M31 = (-((mtxCalc2 * mtxCalc).M11 - 1) * Constant.YTChartHztPoint - mtxCalc.M31) / mtxCalc.M11;
                    }
                }
            }

            // Vertical offset must lie between -(M22 - 1) * YTChartHeight and 0; e.g. zoom 2 on a
            // 400-pixel chart allows -400 to 0.
            float rectY = Constant.YTChartHeight;
            if (!((mtxCalc2 * mtxCalc).M32 <= 0
                && -((mtxCalc2 * mtxCalc).M22 - 1) * rectY <= (mtxCalc2 * mtxCalc).M32))
            {
                if ((mtxCalc2 * mtxCalc).M32 > 0)
                {
                    this.moveMx.M32 = (-mtxCalc.M32) / (mtxCalc.M22);
                }
                else
                if (-((mtxCalc2 * mtxCalc).M22 - 1) * rectY > (mtxCalc2 * mtxCalc).M32)
                {
                    this.moveMx.M32 = -((((mtxCalc2 * mtxCalc).M22 - 1) * rectY + mtxCalc.M32) / (mtxCalc.M22));
                }
            }
        }

        /// <summary>
        /// Keeps the last two touch contacts, dropping the oldest. The angle between them, 0 to 180
        /// degrees, chooses the axes: X zoom unless within 22.5 degrees of vertical, Y zoom unless
        /// within 22.5 degrees of horizontal. So 0 degrees gives X only, 90 gives Y only and 45
        /// gives both.
        /// </summary>
        private void ChartYT_PointerEntered(object sender, PointerRoutedEventArgs e)
        {
            if (e.Pointer.PointerDeviceType != PointerDeviceType.Touch)
            {
                return;
            }

            if (!pauseButton)//一時停止ボタンが押されていなかったら拡大縮小できないようにする
            {
                return;
            }

            toutchPoint.Add(e.GetCurrentPoint(sender as UIElement));
            if (toutchPoint.Count > 2) { toutchPoint.RemoveAt(0); }

            //ツーフィンガー情報確定
            if (toutchPoint.Count == 2)//タッチポイントが2点の時
            {
                //二点間のアークタンジェント計算
                double theta = Math.Abs(Math.Atan2(toutchPoint[0].Position.Y - toutchPoint[1].Position.Y, toutchPoint[0].Position.X - toutchPoint[1].Position.X) * 180.0 / Math.PI);

                //67.5度～112.5度 y軸方向のベクトルの時は、拡大を無効にする
                sxEnablFlg = (theta < 67.5 || 112.5 < theta) ? true : false;

                if (sxEnablFlg)//初回
                {
                    // Midpoint X plus the right-side space, converted from pixels to samples; ty
                    // below stays in pixels.
                    tx = (float)((toutchPoint[0].Position.X + toutchPoint[1].Position.X) / 2 + ViewModel.YTRightSideSpace) / Constant.YTChartWidth * Constant.YTChartHztPoint;
                }

                //22.5度  -  157.5度 x軸方向のベクトルの時は、拡大を無効にする
                syEnableFlg = (22.5 < theta && theta < 157.5) ? true : false;

                if (syEnableFlg)//初回
                {
                    ty = (float)(toutchPoint[0].Position.Y + toutchPoint[1].Position.Y) / 2;
                }
            }
            manualModeUpdateFlg = true;
        }

        /// <summary>
        /// mouseBtnState and cursorDrag are cleared for every pointer type; the rest applies to
        /// touch only.
        /// </summary>
        private void ChartYT_PointerExited(object sender, PointerRoutedEventArgs e)
        {
            mouseBtnState = false;
            cursorDrag = false;
            if (e.Pointer.PointerDeviceType != PointerDeviceType.Touch)
            {
                return;
            }

            if (toutchPoint.Count > 0 && (2 >= toutchPoint.Count))
            {
                int index = toutchPoint.FindIndex((item) => (item.PointerId == e.Pointer.PointerId));
                // When one of two fingers leaves, the pinch is committed: preMx absorbs currentMx,
                // currentMx returns to identity and sx, sy to 1. The next cumulative scale then
                // builds on the committed zoom.
                if (toutchPoint.Count == 2)
                {
                    preMx = preMx * currentMx;
                    currentMx.M11 = 1;
                    currentMx.M12 = 0;
                    currentMx.M21 = 0;
                    currentMx.M22 = 1;
                    currentMx.M31 = 0;
                    currentMx.M32 = 0;
                    sx = 1.0f;
                    sy = 1.0f;
                }
                // A pointer not in the list clears it; otherwise only the leaving contact is
                // removed.
                if (index < 0) { toutchPoint.Clear(); }

                if (0 <= index && index < toutchPoint.Count)
                {
                    toutchPoint.RemoveAt(index);
                }
            }
            else if (toutchPoint.Count > 2) { toutchPoint.Clear(); }
        }
    }
}
