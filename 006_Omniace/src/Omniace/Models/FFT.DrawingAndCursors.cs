/*
 * Renders the FFT charts for screen and print, draws the measurement cursors and the thumbnail
 * range marks, and keeps the pan matrices and the cursor button enable flags up to date. A print
 * image is composed in an offscreen target and then rotated a quarter turn clockwise into a new
 * target with width and height swapped, which the caller receives. Panning goes through
 * UpdateMoveMx, which limits the translation so the zoomed chart keeps covering the view. The
 * result is then rebuilt as MoveMx * PreMx * CurrentMx into FftMx, FftMx1 or FftMx2. Timer
 * callbacks drive CalcFFT and UpdateMonitor, JudgeIntervalSamplingCount counts the sampling blocks
 * passed since a reference that ClearData resets, and UIGetCommandSetting turns the monitor
 * settings of both charts into one CSV reply.
 */
using Microsoft.Graphics.Canvas;
using Omniace.ViewModels;
using Omniace.Views;
using Prism.Mvvm;
using System;
using System.Numerics;
using System.Threading.Tasks;
using Windows.Graphics.Display;
using Windows.Storage;
using Windows.UI;
using Windows.UI.Core;

namespace Omniace.Models
{
    public partial class FFT : BindableBase
    {
        #region Print

        /// <summary>
        /// 印刷用解析画像作成
        /// </summary>
        public CanvasRenderTarget MakePrintImage1Window(Matrix3x2 mx, int index)
        {
            Microsoft.Graphics.Canvas.CanvasDrawingSession subDS;

            // mx is a struct passed by value, so this rescaling leaves the caller's matrix
            // unchanged. Only the translation M31/M32 is multiplied, by 1600/FftChartWidth times
            // FftPrintHRatio horizontally and the matching vertical factor, while the zoom terms
            // M11/M22 stay as they are. For example, with FftChartWidth 800 and a ratio of 1, an
            // M31 of -100 becomes -200.
            mx.M31 = (float)(mx.M31 * (1600d / Constant.FftChartWidth) * Constant.FftPrintHRatio);
            mx.M32 = (float)(mx.M32 * (1600d / Constant.FftChartHeight) * Constant.FftPrintVRatio);


            Color[] sourcePixels;
            Color[] destinationPixels;
            // The offscreen target and its session are disposed when this block ends, so the
            // pixels are read out inside it.
            using (var offscreen = new Microsoft.Graphics.Canvas.CanvasRenderTarget(Microsoft.Graphics.Canvas.CanvasDevice.GetSharedDevice(), Constant.FftPrintImageWidth, Constant.FftPrintImageHeight, Constant.Dpi))
            using (Microsoft.Graphics.Canvas.CanvasDrawingSession ds = offscreen.CreateDrawingSession())
            {

                // Clearing to white and drawing the frame first lets the charts drawn afterwards
                // sit on top of the scale.
                ds.Clear(Windows.UI.Colors.White);
                DrawPrintFrame(ds);
                // The sub target is the print chart size plus 20 extra rows of height, and both
                // charts draw into the same session on it.
                using (var sub = new Microsoft.Graphics.Canvas.CanvasRenderTarget(Microsoft.Graphics.Canvas.CanvasDevice.GetSharedDevice(), Constant.FftPrintChartWidth, Constant.FftPrintChartHeight + 20, Constant.Dpi))
                {

                    using (subDS = sub.CreateDrawingSession())
                    {
                        // The third argument is true only for the chart whose number matches index
                        // (0 for Chart1, 1 for Chart2). Any other index passes false to both
                        // charts.
                        Chart1.DrawPrintImage(subDS, mx, index == 0);
                        Chart2.DrawPrintImage(subDS, mx, index == 1);
                    }
                    // The sub session has been disposed by this point, so the finished chart image
                    // is composited at the chart margins.
                    ds.DrawImage(sub, Constant.FftPrintChartLeftMargin, Constant.FftPrintChartTopMargin);
                }

                sourcePixels = offscreen.GetPixelColors();
                destinationPixels = new Windows.UI.Color[sourcePixels.Length];

                // Each source pixel (x, y) goes to column H-1-y, row x of a target H pixels wide,
                // which is a clockwise quarter turn. For example, with W=4 and H=3, source (1, 0)
                // lands at index 2+1*3=5, which is row 1, column 2. The top-left corner therefore
                // ends up at the top-right.
                for (int y = 0; y < Constant.FftPrintImageHeight; y++)
                {
                    for (int x = 0; x < Constant.FftPrintImageWidth; x++)
                    {
                        destinationPixels[Constant.FftPrintImageHeight - 1 - y + x * Constant.FftPrintImageHeight] = sourcePixels[x + y * Constant.FftPrintImageWidth];
                    }
                }
            }

            // Width and height are swapped relative to the offscreen target so it can hold the
            // rotated pixels. The target is returned without being disposed, so the caller owns
            // it.
            var destination = new Microsoft.Graphics.Canvas.CanvasRenderTarget(Microsoft.Graphics.Canvas.CanvasDevice.GetSharedDevice(),
                                                 Constant.FftPrintImageHeight,
                                                 Constant.FftPrintImageWidth,
                                                 Constant.Dpi);
            // The array has W*H entries, which matches the swapped H*W size of this target.
            destination.SetPixelColors(destinationPixels);

            return destination;
        }

        /// <summary>
        /// Two-window layout: Chart1 is drawn in an upper half-height slot and Chart2 in a lower
        /// one, each with its own matrix, and both pass true as the third argument.
        /// </summary>
        public CanvasRenderTarget MakePrintImage2Window(Matrix3x2 mx1, Matrix3x2 mx2)
        {
            Microsoft.Graphics.Canvas.CanvasDrawingSession subDS;

            // Horizontal translation uses the same 1600 numerator as the single-window case,
            // divided by the half-chart width. Vertical translation uses 800 over the half-chart
            // height.
            mx1.M31 = (float)(mx1.M31 * (1600d / Constant.FftHalfChartWidth) * Constant.FftPrintHRatio);
            mx1.M32 = (float)(mx1.M32 * (800d / Constant.FftHalfChartHeight) * Constant.FftPrintVRatio);
            mx2.M31 = (float)(mx2.M31 * (1600d / Constant.FftHalfChartWidth) * Constant.FftPrintHRatio);
            mx2.M32 = (float)(mx2.M32 * (800d / Constant.FftHalfChartHeight) * Constant.FftPrintVRatio);

            Color[] sourcePixels;
            Color[] destinationPixels;
            using (var offscreen = new Microsoft.Graphics.Canvas.CanvasRenderTarget(Microsoft.Graphics.Canvas.CanvasDevice.GetSharedDevice(), Constant.FftPrintImageWidth, Constant.FftPrintImageHeight, Constant.Dpi))
            using (Microsoft.Graphics.Canvas.CanvasDrawingSession ds = offscreen.CreateDrawingSession())
            {

                ds.Clear(Windows.UI.Colors.White);
                DrawPrintFrame2Window(ds);
                // One half-height sub target is reused for both charts, drawn and composited once
                // for each.
                using (var sub = new Microsoft.Graphics.Canvas.CanvasRenderTarget(Microsoft.Graphics.Canvas.CanvasDevice.GetSharedDevice(), Constant.FftPrintHalfChartWidth, Constant.FftPrintHalfChartHeight + 20, Constant.Dpi))
                {

                    using (subDS = sub.CreateDrawingSession())
                    {
                        Chart1.DrawPrintImage(subDS, mx1, true);
                    }
                    ds.DrawImage(sub, Constant.FftPrintChartLeftMargin, Constant.FftPrintHalfChartTopMargin);
                    using (subDS = sub.CreateDrawingSession())
                    {
                        // The sub target still holds Chart1's pixels, so it is cleared to fully
                        // transparent before Chart2 draws. Without this, Chart1 would show through
                        // in the lower slot.
                        subDS.Clear(Windows.UI.Color.FromArgb((byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00));
                        Chart2.DrawPrintImage(subDS, mx2, true);
                    }
                    // The lower slot starts one half-chart height plus FftPrintHalfChartVSpace
                    // below the upper slot's top margin.
                    ds.DrawImage(sub, Constant.FftPrintChartLeftMargin, Constant.FftPrintHalfChartTopMargin + Constant.FftPrintHalfChartHeight + Constant.FftPrintHalfChartVSpace);
                }

                sourcePixels = offscreen.GetPixelColors();
                destinationPixels = new Windows.UI.Color[sourcePixels.Length];

                for (int y = 0; y < Constant.FftPrintImageHeight; y++)
                {
                    for (int x = 0; x < Constant.FftPrintImageWidth; x++)
                    {
                        // This is the same clockwise quarter-turn remap as in the single-window
                        // image.
                        destinationPixels[Constant.FftPrintImageHeight - 1 - y + x * Constant.FftPrintImageHeight] = sourcePixels[x + y * Constant.FftPrintImageWidth];
                    }
                }
            }

            var destination = new Microsoft.Graphics.Canvas.CanvasRenderTarget(Microsoft.Graphics.Canvas.CanvasDevice.GetSharedDevice(),
                                                 Constant.FftPrintImageHeight,
                                                 Constant.FftPrintImageWidth,
                                                 Constant.Dpi);
            destination.SetPixelColors(destinationPixels);
            return destination;
        }

        /// <summary>
        /// 印刷用目盛り作成
        /// </summary>
        public void DrawPrintFrame(Microsoft.Graphics.Canvas.CanvasDrawingSession ds)
        {
            FftChart.DrawPrintFrame(ds);
        }

        /// <summary>
        /// 印刷用目盛り作成2Window
        /// </summary>
        public void DrawPrintFrame2Window(Microsoft.Graphics.Canvas.CanvasDrawingSession ds)
        {
            FftChart.DrawPrintFrame2Window(ds);
        }

        #endregion

        /// <summary>
        /// Nothing is awaited, so Draw has finished by the time this returns, despite the async
        /// signature.
        /// </summary>
        public async void DrawGraph(Microsoft.Graphics.Canvas.CanvasDrawingSession ds, Matrix3x2 mx, int index)
        {
            Draw(ds, mx, index);
        }

        public async void DrawHalfGraph1(Microsoft.Graphics.Canvas.CanvasDrawingSession ds, Matrix3x2 mx)
        {
            Draw1(ds, mx);
        }

        public async void DrawHalfGraph2(Microsoft.Graphics.Canvas.CanvasDrawingSession ds, Matrix3x2 mx)
        {
            Draw2(ds, mx);
        }

        public void UpdatePeakText()
        {
            // Both charts are refreshed with the current Mode.
            Chart1.UpdatePeakText(Mode);
            Chart2.UpdatePeakText(Mode);
        }

        public void DrawFrame(Microsoft.Graphics.Canvas.CanvasDrawingSession ds)
        {
            FftChart.DrawFrame1Graph(ds);
        }

        public void DrawHalfFrame(Microsoft.Graphics.Canvas.CanvasDrawingSession ds)
        {
            FftChart.DrawFrame2Graph(ds);
        }

        public void DrawCursor(Microsoft.Graphics.Canvas.CanvasDrawingSession ds, Matrix3x2 mx, bool isFocus)
        {
            // Cursors are skipped only when neither chart has plots. In the single-window layout
            // the X range and axis always come from Chart1.
            if (Chart1.Plots == null && Chart2.Plots == null)
            {
                return;
            }

            // The width passed is the zoomed chart width (FftChartWidth times the X scale M11),
            // and -M31 is the scroll offset. With M11 = 2 and M31 = -300, for example, the cursor
            // is laid out across twice the chart width, shifted by 300.
            CursorManager.Draw(ds, Constant.FftChartWidth * mx.M11, Constant.FftChartFrameHeight, -mx.M31, Chart1.XMax, Chart1.XMin, Chart1.Setting.XAxis, isFocus);
        }

        public void DrawHalfCursor1(Microsoft.Graphics.Canvas.CanvasDrawingSession ds, Matrix3x2 mx, bool isFocus)
        {
            if (Chart1.Plots == null)
            {
                return;
            }

            // Only Chart1's plots, X range and axis matter here. DrawHalfCursor2 mirrors this for
            // Chart2 and calls DrawHalf2.
            CursorManager.DrawHalf1(ds, Constant.FftChartWidth * mx.M11, Constant.FftHalfChartFrameHeight, -mx.M31, Chart1.XMax, Chart1.XMin, Chart1.Setting.XAxis, isFocus);
        }

        public void DrawHalfCursor2(Microsoft.Graphics.Canvas.CanvasDrawingSession ds, Matrix3x2 mx, bool isFocus)
        {
            if (Chart2.Plots == null)
            {
                return;
            }

            CursorManager.DrawHalf2(ds, Constant.FftChartWidth * mx.M11, Constant.FftHalfChartFrameHeight, -mx.M31, Chart2.XMax, Chart2.XMin, Chart2.Setting.XAxis, isFocus);
        }

        public void UpdateCursorValue()
        {
            // The update is posted to the dispatcher and is not waited for. Chart1.Plots and
            // Chart2.Plots are read when the lambda runs, not when this method is called.
            Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                CursorManager.UpdateValue(Chart1.Plots, Chart2.Plots);
            });
        }

        /// <summary>
        /// カーソル位置を中央に表示
        /// </summary>
        public void MoveCenterToCursor(MainPageViewModel.FftWindowCursorEnum windowCursor)
        {

            // The layout is decided only by FftSetting1.NumGraphDisplay. In the two-chart layout,
            // windowCursor picks which half is recentred.
            if (FftSetting1.NumGraphDisplay == FFTSetting.NumGraphDisplayed.One)
            {
                // position is the screen x of the cursor's data index under the current FftMx.
                double position = Chart1.GetPositionFromIndex(CursorManager.GetIndex((int)FftCursorManager.CursorTargetChart.OneWindow), FftMx);
                // The pan needed to bring the cursor to mid-chart. If the chart were 800 wide and
                // the cursor at 650, the delta would be -250, shifting the content left.
                double deltaTranslationX = Constant.FftChartWidth / 2 - position;


                // The requested pan is passed through UpdateMoveMx, so near either end of the data
                // the cursor may not reach the exact centre.
                MoveMx = UpdateMoveMx(MoveMx, PreMx, CurrentMx, Constant.FftChartWidth, Constant.FftChartHeight, deltaTranslationX, 0d);


                // FftMx has to be rebuilt in this order after MoveMx changes, because drawing and
                // later position/index conversions read FftMx rather than its parts.
                FftMx = MoveMx * PreMx * CurrentMx;
            }
            else
            {
                if (windowCursor == MainPageViewModel.FftWindowCursorEnum.FirstWindowCursor)
                {
                    double position = Chart1.GetPositionFromIndex(CursorManager.GetIndex((int)FftCursorManager.CursorTargetChart.Chart1), FftMx1);
                    double deltaTranslationX = Constant.FftHalfChartWidth / 2 - position;

                    MoveMx1 = UpdateMoveMx(MoveMx1, PreMx1, CurrentMx1, Constant.FftHalfChartWidth, Constant.FftHalfChartHeight, deltaTranslationX, 0d);

                    FftMx1 = MoveMx1 * PreMx1 * CurrentMx1;
                }
                else
                {
                    double position = Chart2.GetPositionFromIndex(CursorManager.GetIndex((int)FftCursorManager.CursorTargetChart.Chart2), FftMx2);
                    double deltaTranslationX = Constant.FftHalfChartWidth / 2 - position;

                    MoveMx2 = UpdateMoveMx(MoveMx2, PreMx2, CurrentMx2, Constant.FftHalfChartWidth, Constant.FftHalfChartHeight, deltaTranslationX, 0d);

                    FftMx2 = MoveMx2 * PreMx2 * CurrentMx2;
                }
            }

        }

        /// <summary>
        /// Returns moveMx with its translation replaced. The new translation moves by the requested
        /// screen delta but is pinned so that the combined translation of trans * preMx * currentMx
        /// stays between -(scale-1)*chartWidth and 0, and likewise vertically. The scale terms of
        /// moveMx are kept.
        /// </summary>
        private Matrix3x2 UpdateMoveMx(Matrix3x2 moveMx, Matrix3x2 preMx, Matrix3x2 currentMx, int chartWidth, int chartHeight, double deltaTranslationX, double deltaTranslationY)
        {
            Matrix3x2 trans = new Matrix3x2();
            Matrix3x2 prevMatrix = new Matrix3x2();

            // The screen delta is divided by the preMx scale so it is expressed in moveMx units
            // before being added to the current translation.
            trans = Matrix3x2.CreateTranslation(moveMx.M31 + (float)deltaTranslationX / preMx.M11, moveMx.M32 + (float)deltaTranslationY / preMx.M22);

            prevMatrix = preMx * currentMx;

            float TranslationX = moveMx.M31;
            float TranslationY = moveMx.M32;


            // This check accepts the candidate when the combined translation leaves no gap at the
            // left edge (≤ 0) and none at the right edge (≥ -(scale-1)*width).
            if ((trans * prevMatrix).M31 <= 0 && -((trans * prevMatrix).M11 - 1) * chartWidth <= (trans * prevMatrix).M31)
            {
                TranslationX = trans.M31;
            }
            else if ((trans * prevMatrix).M31 > 0)
            {
                // Solves t*scale + prevMatrix.M31 = 0 for t, pinning the content's left edge to
                // the view's left edge.
                TranslationX = -prevMatrix.M31 / prevMatrix.M11;
            }
            else
            {
                // Pins to the other limit. With scale 2, width 800 and prevMatrix.M31 = 0, a
                // candidate of -1000 would give a combined -2000, so t becomes (-800-0)/2 = -400,
                // for a combined -800.
                TranslationX = (-(prevMatrix.M11 - 1) * chartWidth - prevMatrix.M31) / prevMatrix.M11;
            }

            // Vertical uses the same rule with M22 and chartHeight. Both callers pass a Y delta of
            // 0, so this only re-applies the limit to the current Y translation.
            if ((trans * prevMatrix).M32 <= 0 && -((trans * prevMatrix).M22 - 1) * chartHeight <= (trans * prevMatrix).M32)
            {
                TranslationY = trans.M32;
            }
            else if ((trans * prevMatrix).M32 > 0)
            {
                TranslationY = -prevMatrix.M32 / prevMatrix.M22;
            }
            else
            {
                TranslationY = (-(prevMatrix.M22 - 1) * chartHeight - prevMatrix.M32) / prevMatrix.M22;
            }

            moveMx = new Matrix3x2(moveMx.M11, moveMx.M12, moveMx.M21, moveMx.M22, TranslationX, TranslationY);
            return moveMx;
        }

        /// <summary>
        /// カーソルを中央に移動
        /// </summary>
        public void MoveCursorToCenter(MainPageViewModel.FftWindowCursorEnum windowCursor)
        {
            if (FftSetting1.NumGraphDisplay == FFTSetting.NumGraphDisplayed.One)
            {
                // This is the inverse of MoveCenterToCursor: the data index under mid-chart, under
                // the same matrix that is used for drawing, becomes the new cursor position.
                var pos = GetIndexFromPositionOfChart1(Constant.FftChartWidth / 2, FftMx);
                SetCursorIndex(pos, (int)FftCursorManager.CursorTargetChart.OneWindow);
            }
            else
            {
                if (windowCursor == MainPageViewModel.FftWindowCursorEnum.FirstWindowCursor)
                {
                    var pos = GetIndexFromPositionOfChart1(Constant.FftHalfChartWidth / 2, FftMx1);
                    SetCursorIndex(pos, (int)FftCursorManager.CursorTargetChart.Chart1);
                }
                else
                {
                    var pos = GetIndexFromPositionOfChart2(Constant.FftHalfChartWidth / 2, FftMx2);
                    SetCursorIndex(pos, (int)FftCursorManager.CursorTargetChart.Chart2);
                }
            }
        }

        public void SetCursorIndex(int index, int chartNum)
        {
            // chartNum is a FftCursorManager.CursorTargetChart value cast to int, as the callers
            // in this file pass it.
            CursorManager.SetIndex(index, chartNum);
        }

        public void MoveCursorIndex(int deltaIndex, int chartNum)
        {
            CursorManager.MoveIndex(deltaIndex, chartNum);
        }

        public int GetIndexFromPositionOfChart1(double xPosition, Matrix3x2 mx)
        {
            return Chart1.GetIndexFromPosition(xPosition, mx);
        }

        public int GetIndexFromPositionOfChart2(double xPosition, Matrix3x2 mx)
        {
            return Chart2.GetIndexFromPosition(xPosition, mx);
        }

        public void ClearData()
        {
            ClearData(Mode);
        }

        public void ClearData(int mode)
        {
            // pt is the reference time that JudgeIntervalSamplingCount measures from in mode 1, so
            // clearing restarts that measurement from now.
            pt = DateTime.Now;
            Chart1.Clear(mode);
            Chart2.Clear(mode);

            // ModeSaisei resets the replay ring buffers and counters. Any other mode value resets
            // the record-side ones.
            if (mode == Constant.ModeSaisei)    //解析モード
            {
                InitializeAnalyzeRangeRingBufferSaisei();

                Analizer1Saisei.InitializeAVGRingBuffer();

                Analizer2Saisei.InitializeAVGRingBuffer();

                // With the stored count back at 0, the next JudgeIntervalSamplingCount measures
                // from sampling count zero up to the current whole count.
                _TmpThumbnailCurrentSamplingCountForReplay = 0;
                _preThumbnailCurrentSamplingCountForReplay = 0;
            }
            else  //記録モード
            {
                InitializeAnalyzeRangeRingBuffer();

                Analizer1Monitor.InitializeAVGRingBuffer();

                Analizer2Monitor.InitializeAVGRingBuffer();

                _TmpThumbnailCurrentSamplingCountForRecord = 0;
                _preThumbnailCurrentSamplingCountForRecord = 0;
            }
        }

        public void UpdateCenterToCursorEnabled()
        {
            var isOperationPossible = true;
            // In the Replay display state the cursor operations stay disabled until
            // RA3100ForSaisei has loaded. The other Update*Enabled methods use the same gate.
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay && !MainControl.RA3100ForSaisei.Loaded)
            {
                isOperationPossible = false;
            }

            // Centering on the cursor also requires the cursor move mode to be something other
            // than AB, on top of the pause and load conditions.
            IsEbabledCenterToCursor = PauseFlag && CursorManager.MoveMode != FftCursorManager.CursorMoveMode.AB && isOperationPossible;
        }

        public void UpdateCursorToCenterEnabled()
        {
            var isOperationPossible = true;
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay && !MainControl.RA3100ForSaisei.Loaded)
            {
                isOperationPossible = false;
            }

            IsEbabledCursorToCenter = PauseFlag && isOperationPossible;
        }

        public void UpdateCursorSelectEnabled()
        {
            var isOperationPossible = true;
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay && !MainControl.RA3100ForSaisei.Loaded)
            {
                isOperationPossible = false;
            }

            IsEbabledCursorSelect = PauseFlag && isOperationPossible;
        }

        public void UpdateCursorTartgetEnabled()
        {
            var isOperationPossible = true;
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay && !MainControl.RA3100ForSaisei.Loaded)
            {
                isOperationPossible = false;
            }

            IsEbabledCursorTartget = PauseFlag && isOperationPossible;
        }



        /// <summary>
        /// Draws one outlined rectangle per analysis range over the footer thumbnail. Horizontal
        /// placement is linear, with w pixels spanning 2000 sampling counts.
        /// </summary>
        public void DrawThumbnail(Microsoft.Graphics.Canvas.CanvasDrawingSession ds, double width, double height, ulong wholeSamplingCount, Color color, YTThumbnail footerThnumbnail)
        {
            if (!footerThnumbnail.ImageDrew)
            {
                return;
            }

            // flag2 is cleared for the whole drawing and set again in finally. A call that arrives
            // while it is false draws nothing, and any exception only ends this frame's marks.
            if (flag2)
            {
                try
                {
                    flag2 = false;
                    // w is the image width divided by the thumbnail scale, and it is used as the
                    // pixel width of 2000 sampling counts.
                    float w = (float)(footerThnumbnail.ImageWidth / footerThnumbnail.Scale);
                    float endvalue;
                    // xvalue is the sampling count placed at the image's horizontal centre.
                    // Putting count = xvalue into the formula below gives exactly ImageWidth/2.
                    double xvalue = footerThnumbnail.CenterPos - ((double)footerThnumbnail.BorderScaleMatrix.M31 / footerThnumbnail.BorderScaleMatrix.M11 + 1000) + 2000d / footerThnumbnail.BorderScaleMatrix.M11 / 2;

                    // This is the starting x for ThumbnailViewSamplingCount. The paused-record
                    // branch subtracts from it, and the other branches overwrite it.
                    double thumbnailView_X = (footerThnumbnail.ImageWidth / 2) + (((long)ThumbnailViewSamplingCount - xvalue) / 2000) * w;



                    // Paused recording draws from the pause-time buffer instead of the live one.
                    if (Mode == Constant.RecordMode && PauseFlagMonitor) //停止の時はPauseフラグで白表示.
                    {
                        // Returning here still runs the finally, so flag2 is restored.
                        if (AnalyzeRangeRingBufferForKirokuPause == null) { return; }
                        foreach (var item in AnalyzeRangeRingBufferForKirokuPause)
                        {
                            if (item != null)
                            {
                                endvalue = w * ((float)item.SamplingPoints / 2000);
                                // When the view count is below the item's block size, x moves left
                                // by that count's width from its running value, so every such item
                                // moves it further. Otherwise x is placed from the item's start
                                // count (end minus points).
                                if (ThumbnailViewSamplingCount < (ulong)item.SamplingPoints)
                                {
                                    thumbnailView_X -= (w * (ThumbnailViewSamplingCount / 2000F));
                                }
                                else
                                {
                                    thumbnailView_X = footerThnumbnail.ImageWidth / 2 + ((float)item.EndSamplingCount - item.SamplingPoints - xvalue) / 2000 * w;
                                }
                                // A 3-wide black stroke is drawn first and then a 1-wide stroke in
                                // the given color on top, which gives each mark a dark outline.
                                ds.DrawRectangle((float)(0.5 + thumbnailView_X), Constant.ThumbnailMarkHeight + 0.5f, endvalue, (float)footerThnumbnail.ImageHeight + 1, Colors.Black, 3);
                                ds.DrawRectangle((float)(0.5 + thumbnailView_X), Constant.ThumbnailMarkHeight + 0.5f, endvalue, (float)footerThnumbnail.ImageHeight + 1, color, 1);
                            }
                        }
                    }
                    else if (Mode == Constant.RecordMode)
                    {
                        if (AnalyzeRangeRingBuffer == null) return;
                        foreach (var item in AnalyzeRangeRingBuffer)
                        {
                            if (item != null)
                            {
                                endvalue = w * ((float)item.SamplingPoints / 2000);
                                // Live recording always places each range from its own start
                                // count, relative to the centre value xvalue.
                                thumbnailView_X = footerThnumbnail.ImageWidth / 2 + ((float)item.EndSamplingCount - item.SamplingPoints - xvalue) / 2000 * w;
                                ds.DrawRectangle((float)(0.5 + thumbnailView_X), Constant.ThumbnailMarkHeight + 0.5f, endvalue, (float)footerThnumbnail.ImageHeight + 1, Colors.Black, 3);
                                ds.DrawRectangle((float)(0.5 + thumbnailView_X), Constant.ThumbnailMarkHeight + 0.5f, endvalue, (float)footerThnumbnail.ImageHeight + 1, color, 1);
                            }
                        }
                    }
                    else if (Mode == Constant.ModeSaisei)
                    {
                        if (AnalyzeRangeRingBufferSaisei == null) return;
                        // The replay buffer is enumerated while holding lockobject, and all of
                        // this branch's placement happens inside the lock.
                        lock (lockobject)
                        {
                            // Replay placement starts from the left edge (x = count/2000*w), with
                            // no ImageWidth/2 centre offset and no xvalue.
                            thumbnailView_X = (double)(ThumbnailViewSamplingCount / 2000F * w);
                            foreach (var item in AnalyzeRangeRingBufferSaisei)
                            {
                                if (item != null)
                                {
                                    endvalue = w * ((float)item.SamplingPoints / 2000);
                                    if (ThumbnailViewSamplingCount < (ulong)item.SamplingPoints)
                                    {
                                        thumbnailView_X -= (w * ((double)ThumbnailViewSamplingCount / 2000F));
                                    }
                                    else
                                    {
                                        // The item's start count, measured from the image's left
                                        // edge rather than its centre.
                                        thumbnailView_X = (double)((double)((double)item.EndSamplingCount - (double)item.SamplingPoints) / 2000 * w);
                                    }
                                    ds.DrawRectangle((float)(0.5 + thumbnailView_X), Constant.ThumbnailMarkHeight + 0.5f, endvalue, (float)footerThnumbnail.ImageHeight + 1, Colors.Black, 3);
                                    ds.DrawRectangle((float)(0.5 + thumbnailView_X), Constant.ThumbnailMarkHeight + 0.5f, endvalue, (float)footerThnumbnail.ImageHeight + 1, color, 1);
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    flag2 = true;
                    return;
                }
                finally
                {
                    flag2 = true;
                }
            }
        }


        private void UpdateCh()
        {
            // Any mode other than ModeSaisei updates the monitor settings from RA3100's slots.
            // ModeSaisei uses RA3100ForSaisei. Both charts' settings read the same slot list.
            if (Mode != Constant.ModeSaisei)
            {
                FftSetting1Monitor.UpdateCh(MainControl.RA3100.Slot);
                FftSetting2Monitor.UpdateCh(MainControl.RA3100.Slot);
            }
            else
            {
                FftSetting1Saisei.UpdateCh(MainControl.RA3100ForSaisei.Slot);
                FftSetting2Saisei.UpdateCh(MainControl.RA3100ForSaisei.Slot);
            }
        }
        /// <summary>
        /// 10ms周期で呼ばれる
        /// </summary>
        private async void _updateTimerEvent(Windows.System.Threading.ThreadPoolTimer timer)
        {
            if (Mode == Constant.RecordMode)
            {
                // In record mode the timer does nothing until acquisition is enabled.
                if (!recordPreProcEnd)
                {
                    return;
                }
            }
            // In any mode other than RecordMode, CalcFFT runs on every tick without a gate.
            CalcFFT();
        }
        private async void _updateTimerSaiseiEvent(Windows.System.Threading.ThreadPoolTimer timer)
        {
            // ThreadPoolTimer callbacks run on a thread-pool thread, so UpdateMonitor is called
            // off the UI thread.
            UpdateMonitor();
        }

        /// <summary>
        /// Returns how many blocks of SamplingPoints samples have passed since the stored
        /// reference, fractional part included, and moves the reference forward by whole blocks
        /// only, so the remainder carries into the next call. Any mode other than 1, ModeSaisei or
        /// RecordMode returns 0.
        /// </summary>
        private double JudgeIntervalSamplingCount(int mode)
        {
            var elapsedCount = 0D;
            // Mode 1 measures wall-clock time between ct and the pt that ClearData resets, using
            // the sample interval in nanoseconds from GetSamplingTimeNs.
            if (mode == 1)
            {
                ct = DateTime.Now;
                var intervalTime = GetSamplingTimeNs(mode);
                {
                    elapsedCount = JudgeInterval(ct, pt, FftSetting1Monitor.SamplingPoints, intervalTime);
                }
                if (elapsedCount >= 1)
                {
                    // The nanosecond interval is divided by 1e6 to get milliseconds for the
                    // TimeSpan. For example, with 100000 ns, 1000 points and 2.7 elapsed, pt
                    // advances by 2 × 0.1 × 1000 = 200 ms. Sub-millisecond parts are truncated by
                    // the int cast.
                    pt += new TimeSpan(0, 0, 0, 0, (int)(Math.Floor(elapsedCount) * (intervalTime / 1000000D) * FftSetting1Monitor.SamplingPoints));
                }

            }
            else if (mode == Constant.ModeSaisei || mode == Constant.RecordMode)
            {
                ulong currentWholeSamplingCount;
                ulong preWholeSamplingCount;

                if (mode == Constant.ModeSaisei)
                {
                    currentWholeSamplingCount = (ulong)mainVM.ThumbnailSSDCurrentSamplingCountSaisei;
                    preWholeSamplingCount = _preThumbnailCurrentSamplingCountForReplay;
                }
                else
                {
                    currentWholeSamplingCount = (ulong)mainVM.ThumbnailSSDCurrentSamplingCountMonitor;
                    preWholeSamplingCount = _preThumbnailCurrentSamplingCountForRecord;
                }

                // The count difference is unsigned, so this expects the current whole count to be
                // at least the stored one. The divisor comes from FftSetting1, not
                // FftSetting1Monitor.
                elapsedCount = (double)(currentWholeSamplingCount - preWholeSamplingCount) / (double)FftSetting1.SamplingPoints;

                if (elapsedCount >= 1)
                {
                    if (mode == Constant.ModeSaisei)
                    {
                        // For example, 25000 current, 20000 stored and 2000 points gives 2.5, so
                        // the stored count becomes 24000 and the remaining 1000 samples carry
                        // over.
                        _preThumbnailCurrentSamplingCountForReplay += (ulong)Math.Floor(elapsedCount) * (ulong)FftSetting1.SamplingPoints;
                    }
                    else
                    {
                        _preThumbnailCurrentSamplingCountForRecord += (ulong)Math.Floor(elapsedCount) * (ulong)FftSetting1.SamplingPoints;
                    }
                }
            }

            return elapsedCount;
        }

        /// <summary>
        /// Builds the reply with the monitor settings of both charts. Layout, sampling, window,
        /// averaging and addition come only from FftSetting1Monitor, and the second chart
        /// contributes from Analyze onward.
        /// </summary>
        public (ComRACentral.UICommandMode mode, ComRACentral.UICommandErr err, string paramArrayCsv, int ackWaitTimeMs) UIGetCommandSetting(string[] paramArray)
        {
            int numGraph = (int)FftSetting1Monitor.NumGraphDisplay;
            int smapng = (int)Constant.FftSetting1Monitor_Sampling.Sampling10000;
            // A sampling point count other than the four listed keeps the Sampling10000 default.
            switch (FftSetting1Monitor.SamplingPoints)
            {
                case 1000:
                    smapng = (int)Constant.FftSetting1Monitor_Sampling.Sampling1000;
                    break;
                case 2000:
                    smapng = (int)Constant.FftSetting1Monitor_Sampling.Sampling2000;
                    break;
                case 5000:
                    smapng = (int)Constant.FftSetting1Monitor_Sampling.Sampling5000;
                    break;
                case 10000:
                    smapng = (int)Constant.FftSetting1Monitor_Sampling.Sampling10000;
                    break;
            }

            int window = (int)Constant.FftSetting1Monitor_Window.Hanning;
            // Hamming maps to the Hanming constant, and any window type not listed keeps the
            // Hanning default.
            switch (FftSetting1Monitor.Window)
            {
                case FFTSetting.WindowType.Hanning:
                    window = (int)Constant.FftSetting1Monitor_Window.Hanning;
                    break;
                case FFTSetting.WindowType.Hamming:
                    window = (int)Constant.FftSetting1Monitor_Window.Hanming;
                    break;
                case FFTSetting.WindowType.None:
                    window = (int)Constant.FftSetting1Monitor_Window.Nothing;
                    break;
            }

            int avg = (int)FftSetting1Monitor.AVG;
            int Addition = FftSetting1Monitor.NumAdditions;
            int Factor = (int)FftSetting1Monitor.Analyze;
            int xaxis = (int)FftSetting1Monitor.XAxis;
            int yaxis = (int)FftSetting1Monitor.YAxis;
            int manualscale = Convert.ToInt32(FftSetting1Monitor.ManualScale);
            float UPValue = FftSetting1Monitor.ManualScaleUpperLimit;
            float DownValue = FftSetting1Monitor.ManualScaleLowerLimit;
            string ChNum1 = String.Empty;
            string ChName1 = String.Empty;
            // With no channel assigned, its number and name stay empty, which leaves adjacent
            // empty CSV fields while keeping the field count fixed.
            if (FftSetting1Monitor.Ch1 != null)
            {
                ChNum1 = FftSetting1Monitor.Ch1SlotNo.ToString();
                ChName1 = FftSetting1Monitor.Ch1.ChNoForView;
            }
            string ChNum2 = String.Empty;
            string ChName2 = String.Empty;
            if (FftSetting1Monitor.Ch2 != null)
            {
                ChNum2 = FftSetting1Monitor.Ch2SlotNo.ToString();
                ChName2 = FftSetting1Monitor.Ch2.ChNoForView;
            }
            int peak = (int)FftSetting1Monitor.Peak;


            var factor2 = (int)FftSetting2Monitor.Analyze;
            var xaxi2 = (int)FftSetting2Monitor.XAxis;
            var yaxi2 = (int)FftSetting2Monitor.YAxis;
            var manual2 = Convert.ToInt32(FftSetting2Monitor.ManualScale);
            var UPValue2 = FftSetting2Monitor.ManualScaleUpperLimit;
            var DownValue2 = FftSetting2Monitor.ManualScaleLowerLimit;
            string ChNum12 = String.Empty;
            string ChName12 = String.Empty;
            if (FftSetting2Monitor.Ch1 != null)
            {
                ChNum12 = FftSetting2Monitor.Ch1SlotNo.ToString();
                ChName12 = FftSetting2Monitor.Ch1.ChNoForView;
            }
            string ChNum22 = String.Empty;
            string ChName22 = String.Empty;
            if (FftSetting2Monitor.Ch2 != null)
            {
                ChNum22 = FftSetting2Monitor.Ch2SlotNo.ToString();
                ChName22 = FftSetting2Monitor.Ch2.ChNoForView;
            }
            int peak2 = (int)FftSetting2Monitor.Peak;

            // 27 comma-separated fields in a fixed order. Limits use scientific notation with one
            // to eight fractional digits and a signed exponent, so 1500 becomes "1.5E+3" and 0.25
            // becomes "2.5E-1".
            var array = $"{numGraph.ToString()},{smapng},{window},{avg},{Addition},{Factor},{xaxis},{yaxis},{manualscale},{UPValue.ToString("0.0#######E+0#")},{DownValue.ToString("0.0#######E+0#")},{ChNum1},{ChName1},{ChNum2},{ChName2},{peak},{factor2},{xaxi2},{yaxi2},{manual2},{UPValue2.ToString("0.0#######E+0#")},{DownValue2.ToString("0.0#######E+0#")},{ChNum12},{ChName12},{ChNum22},{ChName22},{peak2}";

            // The reply is always an ACK with no error. paramArray does not affect the result.
            return (ComRACentral.UICommandMode.ACK, ComRACentral.UICommandErr.None, array, -1);
        }
    }
}
