/*
 * Draws trigger and mark symbols, annotations, axis labels and channel marks onto the shared print
 * canvas, then turns canvas rows into packed one-bit lines for the built-in printer. The canvas
 * works as a ring of PrintYTChartHeight rows along the time axis. PrintYtXpos holds the next row
 * to send: each send reads rows from there, blanks them, advances the position and wraps it at the
 * chart height. Every drawing pass and canvas read holds PrintLock, so drawing and sending do not
 * overlap on the canvas. The file also holds the cursor move-mode cycle, the jogdial cursor event
 * and the channel mark numbering used while printing.
 */
using Omniace.Models;
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Runtime.InteropServices.WindowsRuntime;
using Prism.Mvvm;
using Windows.Foundation;
using Windows.UI;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Brushes;
using Microsoft.Graphics.Canvas.Geometry;
using Microsoft.Graphics.Canvas.Text;
using Omniace.ViewModels;

namespace Omniace.UserControls
{
    public partial class YTCursorManager : BindableBase
    {
        /// <summary>
        /// One queued print decoration: a position, which of three kinds it is, and its text (used
        /// by annotations, axis labels and channel marks).
        /// </summary>
        private class AdditionalInfoDrawInfo
        {
            public float X { get; set; }
            public float Y { get; set; }
            public TypeEnum Type { get; set; }
            public string Text { get; set; }

            public AdditionalInfoDrawInfo(float x, float y, TypeEnum type, string text)
            {
                this.X = x;
                this.Y = y;
                this.Type = type;
                this.Text = text;
            }

            public enum TypeEnum
            {
                Annotation,
                XAxis,
                ChMark,
            }
        }

        /// <summary>
        /// A trigger or mark position waiting to be printed. X is along the time axis and Y is a
        /// line index that PrintYTChartDrawTrigger scales by PrintLineSpacing.
        /// </summary>
        public class ReDrawTrgMrkInfo
        {
            public TypeEnum Type { get; set; }
            public float X { get; set; }
            public float Y { get; set; }

            public ReDrawTrgMrkInfo(TypeEnum type, float x, float y)
            {
                Type = type;
                X = x;
                Y = y;
            }

            public enum TypeEnum
            {
                Trigger,
                Mark
            }
        }

        /// <summary>
        /// A queue capped at 100 entries; once full, each new entry pushes out the oldest.
        /// </summary>
        private class ReDrawTriggerMarkQueue : Queue<ReDrawTrgMrkInfo>
        {
            private readonly int _maxSize = 100;

            /// <summary>
            /// This method hides Queue.Enqueue, so the cap applies only when the call is made
            /// through this type.
            /// </summary>
            public void Enqueue(ReDrawTrgMrkInfo item)
            {
                if (Count >= _maxSize)
                {
                    // If the queue is full, remove the oldest item
                    Dequeue();
                }
                base.Enqueue(item);
            }

            /// <summary>
            /// Replaces the contents with a copy of source. Iteration runs oldest first, so the
            /// order is kept; the cap can only drop entries if source holds more than 100.
            /// </summary>
            public void CopyFrom(ReDrawTriggerMarkQueue source)
            {
                this.Clear();
                foreach (var item in source)
                {
                    this.Enqueue(item);
                }
            }
        }

        public event EventHandler CursorMovedByJogdialEvent;
        public void OnCursorMovedByJogdialEvent()
        {
            CursorMovedByJogdialEvent?.Invoke(this, EventArgs.Empty);
        }
        #region 印刷
        /// <summary>
        /// Draws queued triggers and marks on the print canvas, consuming the queue. If
        /// PrintTriggerMarkEnable is off, the queue is left untouched. preImageWidth shifts the
        /// stored X into the canvas's current frame.
        /// </summary>
        private void PrintYTChartDrawTrigger(float tscale, ReDrawTriggerMarkQueue q, float preImageWidth)
        {
            if (q.Count == 0)
            {
                return;
            }
            lock (PrintLock)
            {
                using (var ds = printTmpCanvas.CreateDrawingSession())
                {
                    // Row-vector matrices apply in order r, t, s1, so a drawing point (x, y) lands
                    // on canvas (1728 − y, x·tscale). Drawing X is therefore divided by tscale to
                    // hit canvas row xpos. Example: tscale 2, X 500, preImageWidth 100 gives
                    // drawing x 200 and canvas row 400.
                    var s1 = Matrix3x2.CreateScale(1.0f, tscale);
                    var r = Matrix3x2.CreateRotation((float)3.141592653589 / 2);
                    var t = Matrix3x2.CreateTranslation(1728f, 0);
                    ds.Transform = r * t * s1;

                    if (ViewModel.PrintTriggerMarkEnable)
                    {
                        //トリガーマークの印刷
                        while (q.Count > 0)
                        {
                            var info = q.Dequeue();
                            if (info.Type == ReDrawTrgMrkInfo.TypeEnum.Trigger)
                            {
                                var xpos = info.X - preImageWidth;
                                var ypos = info.Y;
                                // Y is a line index, so the symbol sits at Y·PrintLineSpacing plus
                                // the top margin. Trigger and mark use the same geometry, scaled
                                // 1.25 by 0.8, stroked and then filled; only the label differs.
                                ds.DrawGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), xpos / tscale, Constant.PrintLineSpacing * ypos + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                                ds.FillGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), xpos / tscale, Constant.PrintLineSpacing * ypos + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                                // The label starts 7 drawing units past the symbol, which is
                                // 7·tscale canvas rows.
                                ds.DrawTextLayout(trgTextLayoutForPrint, xpos / tscale + 7.0f, Constant.PrintLineSpacing * ypos + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj, Colors.Black);

                            }
                            else if (info.Type == ReDrawTrgMrkInfo.TypeEnum.Mark)
                            {
                                var xpos = info.X - preImageWidth;
                                var ypos = info.Y;
                                ds.DrawGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), xpos / tscale, Constant.PrintLineSpacing * ypos + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                                ds.FillGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), xpos / tscale, Constant.PrintLineSpacing * ypos + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                                ds.DrawTextLayout(markTextLayoutForPrint, xpos / tscale + 7.0f, Constant.PrintLineSpacing * ypos + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj, Colors.Black);
                            }
                        }
                    }

                    //戻す
                    ds.Transform = Matrix3x2.CreateScale(1.0f, 1.0f);
                }
            }
        }
        /// <summary>
        /// Draws the additional-info list in order. adjustXposition moves each stored X onto a
        /// canvas row. In pdfMode, annotations and all channel marks are drawn a second time one
        /// chart height lower, so a position past the end of the canvas also shows at its wrapped
        /// place.
        /// </summary>
        private void PrintYTChartDrawOther(
            float tscale,
            List<AdditionalInfoDrawInfo> addInfoList,
            bool pdfMode,
            float adjustXposition)
        {
            lock (PrintLock)
            {
                using (var ds = printTmpCanvas.CreateDrawingSession())
                {
                    for (int i = 0; i < addInfoList.Count; i++)
                    {
                        var info = addInfoList[i];
                        switch (info.Type)
                        {
                            case AdditionalInfoDrawInfo.TypeEnum.Annotation:
                                {
                                    //アノテーションを描く
                                    var s = info.Text;
                                    // The annotation is rendered to its own canvas and drawn at
                                    // canvas row xpos with x 0. It is disposed after use.
                                    var markCanvas = RAPrinter.DrawTextForPrint(tscale, s, Constant.PrintYTChartHeight, true);
                                    var xpos = info.X - adjustXposition;
                                    ds.DrawImage(markCanvas, 0, xpos);

                                    ////グラフがPDFになる場合
                                    if (pdfMode)
                                    {
                                        ds.DrawImage(markCanvas, 0, xpos - Constant.PrintYTChartHeight);
                                    }

                                    markCanvas.Dispose();
                                }
                                break;
                            case AdditionalInfoDrawInfo.TypeEnum.XAxis:
                                {
                                    //縦方向に戻して印刷
                                    var s1 = Matrix3x2.CreateScale(1.0f, tscale);
                                    var r = Matrix3x2.CreateRotation((float)3.141592653589 / 2);
                                    var t = Matrix3x2.CreateTranslation(1728f, 0);
                                    // Same rotation as trigger marks, so the label's canvas row is
                                    // xpos and its canvas column is 1728 − Y. Here Y is in pixels,
                                    // not a line index.
                                    ds.Transform = r * t * s1;

                                    var s = info.Text;

                                    //ずれ補正
                                    var xpos = info.X - adjustXposition;
                                    var ypos = info.Y;
                                    ds.DrawText(s, xpos / tscale, ypos, Colors.Black, printScaleFormat);

                                    //戻す
                                    ds.Transform = Matrix3x2.CreateScale(1.0f, 1.0f);
                                }
                                break;
                            case AdditionalInfoDrawInfo.TypeEnum.ChMark:
                                {
                                    var xpos = info.X - adjustXposition;
                                    var ypos = info.Y;
                                    var s = info.Text;
                                    // Here xpos is the canvas column and ypos the canvas row. The
                                    // rectangle spans PrintLineSpacing across and
                                    // PrintChMarkWidth·tscale along time. The vertical corner
                                    // radius is scaled by tscale/0.8 to match.
                                    var drawWidth = Constant.PrintChMarkWidth * tscale;
                                    ds.DrawRoundedRectangle(xpos, ypos, Constant.PrintLineSpacing, drawWidth, Constant.PrintChMarkRadius, Constant.PrintChMarkRadius * tscale / 0.8f, Colors.Black);
                                    ds.DrawRoundedRectangle(xpos, ypos - Constant.PrintYTChartHeight, Constant.PrintLineSpacing, drawWidth, Constant.PrintChMarkRadius, Constant.PrintChMarkRadius * tscale / 0.8f, Colors.Black);

                                    // The layout is 50 wide and PrintYTChartWidth tall. Its
                                    // DrawBounds width gives the text's extent along the time
                                    // axis.
                                    using (var tl = new CanvasTextLayout(printTmpCanvas, s, printScaleFormat, 50f, Constant.PrintYTChartWidth))
                                    {

                                        var s1 = Matrix3x2.CreateScale(1.0f, tscale);
                                        var r = Matrix3x2.CreateRotation((float)3.141592653589 / 2);
                                        var t = Matrix3x2.CreateTranslation(1728f, 0);
                                        ds.Transform = r * t * s1;

                                        // The first argument centres the text within the
                                        // rectangle's length. Example: drawWidth 40, text width
                                        // 10, tscale 2 gives 20 canvas rows, starting (40 − 20)/2
                                        // = 10 rows into the rectangle. The second argument puts
                                        // the text at canvas column xpos + PrintTextPosAdj − 1.
                                        ds.DrawTextLayout(tl, (ypos + (drawWidth - (float)(tl.DrawBounds.Width * tscale)) / 2) / tscale, 1728f - xpos - Constant.PrintTextPosAdj + 1, Colors.Black);
                                        ds.DrawTextLayout(tl, (ypos + (drawWidth - (float)(tl.DrawBounds.Width * tscale)) / 2 - Constant.PrintYTChartHeight) / tscale, 1728f - xpos - Constant.PrintTextPosAdj + 1, Colors.Black);

                                        //戻す
                                        ds.Transform = Matrix3x2.CreateScale(1.0f, 1.0f);
                                    }


                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends the canvas rows starting at startPoint, rather than at PrintYtXpos, with no wrap
        /// handling. It still advances PrintYtXpos and the sample total the same way
        /// SendPrintImageData does.
        /// </summary>
        private void SendPrintImageData_SpecicyPoints(uint sampleCount, int tscale, int startPoint, int length)
        {
            lock (PrintLock)
            {
                //画像送信用データの生成
                var offset = (int)Math.Ceiling(Constant.PrintLineBoldValue / 2.0);

                // Pixel bytes are 4 per pixel. Only Constant.PrintYTChartWidth × length × 4 bytes
                // are kept in imagebuf.
                printTmpCanvas.GetPixelBytes(subimagebuf.AsBuffer(), 0, startPoint, Constant.PrintYTChartWidth, length);
                Array.Copy(subimagebuf, imagebuf, Constant.PrintYTChartWidth * length * 4);

                using (var ds = printTmpCanvas.CreateDrawingSession())
                {
                    ds.FillRectangle(0, startPoint - offset, Constant.PrintYTChartWidth, length + offset, Colors.White);
                }

            }

            //グラフ描画
            var m = 0;
            // Each of the sampleCount·tscale rows becomes 216 bytes (1728 pixels / 8). Bit k of
            // byte j is set when the first byte of pixel j·8+k is not 255. Example: only pixels 0
            // and 3 of a group non-white gives 0b1001 = 9.
            for (var i = 0; i < sampleCount * tscale; i++)
            {
                // 1画素に8サンプルづつ設定
                //1728/8
                for (var j = 0; j < 216; j++)
                {
                    var b = 0;
                    for (var k = 0; k < 8; k++)
                    {
                        var pixelpos = ((i * 1728) + (j * 8) + k) * 4;
                        var red = imagebuf[pixelpos];

                        b += Convert.ToInt32((red != 255)) << k;// RGB値が255(白)以外の場合
                    }
                    printbuf[j] = (byte)b;
                }
                Array.Copy(printbuf, 0, writebuf, m, 216);
                m += 216;
            }
            // The row count passed is sampleCount·tscale. For example, 5 samples at tscale 2 send
            // 10 rows, or 2160 bytes.
            ViewModel.MainControl.BuiltInPrinter.SendData(writebuf, (int)(sampleCount * tscale));

            // Wraps by subtracting the chart height once. Example: height 1000, position 995, 10
            // rows gives 1005, then 5.
            PrintYtXpos = (int)(PrintYtXpos + sampleCount * tscale);
            if (PrintYtXpos >= Constant.PrintYTChartHeight)
            {
                PrintYtXpos -= Constant.PrintYTChartHeight;
            }

            // Counts samples, not canvas rows, so tscale is not applied here.
            PrintTotalSampleCount += sampleCount;
        }
        /// <summary>
        /// Sends the next sampleCount·tscale rows from PrintYtXpos, wrapping around the end of the
        /// canvas when needed. It then blanks those rows and repaints them with imageBrush, so the
        /// ring is ready for new drawing.
        /// </summary>
        private void SendPrintImageData(uint sampleCount, int tscale)
        {

            lock (PrintLock)
            {
                //画像送信用データの生成
                var offset = (int)Math.Ceiling(Constant.PrintLineBoldValue / 2.0);

                //はみ出すようなら一旦画像データを作って結合
                if (PrintYtXpos + sampleCount * tscale >= Constant.PrintYTChartHeight)
                {
                    var remainLength = (int)(Constant.PrintYTChartHeight - PrintYtXpos);
                    if (remainLength > 0)
                    {
                        printTmpCanvas.GetPixelBytes(subimagebuf.AsBuffer(), 0, (int)PrintYtXpos, Constant.PrintYTChartWidth, remainLength);
                        Array.Copy(subimagebuf, imagebuf, Constant.PrintYTChartWidth * remainLength * 4);
                    }

                    var remainLength2 = (int)(PrintYtXpos + sampleCount * tscale - Constant.PrintYTChartHeight);
                    if (remainLength2 > 0)
                    {
                        printTmpCanvas.GetPixelBytes(subimagebuf.AsBuffer(), 0, 0, Constant.PrintYTChartWidth, remainLength2);
                        // The second block is appended right after the first block's bytes in
                        // imagebuf, so the packing loop sees continuous rows.
                        Array.Copy(subimagebuf, 0, imagebuf, Constant.PrintYTChartWidth * remainLength * 4, Constant.PrintYTChartWidth * remainLength2 * 4);
                    }


                    using (var ds = printTmpCanvas.CreateDrawingSession())
                    {
                        // Each region is first filled white and then filled with imageBrush. The
                        // first region also covers the offset rows before PrintYtXpos.
                        ds.FillRectangle(0, (int)PrintYtXpos - offset, Constant.PrintYTChartWidth, remainLength + offset, Colors.White);
                        ds.FillRectangle(0, 0, Constant.PrintYTChartWidth, remainLength2, Colors.White);

                        ds.FillRectangle(0, (int)PrintYtXpos - offset, Constant.PrintYTChartWidth, remainLength + offset, imageBrush);
                        ds.FillRectangle(0, 0, Constant.PrintYTChartWidth, remainLength2, imageBrush);
                    }
                }
                else
                {

                    // No wrap, so a single read goes straight into imagebuf.
                    printTmpCanvas.GetPixelBytes(imagebuf.AsBuffer(), 0, (int)PrintYtXpos, Constant.PrintYTChartWidth, (int)(sampleCount * tscale));

                    using (var ds = printTmpCanvas.CreateDrawingSession())
                    {
                        ds.FillRectangle(0, (int)PrintYtXpos - offset, Constant.PrintYTChartWidth, (int)(sampleCount * tscale) + offset, Colors.White);
                        ds.FillRectangle(0, (int)PrintYtXpos - offset, Constant.PrintYTChartWidth, (int)(sampleCount * tscale) + offset, imageBrush);
                    }
                }

            }

            //グラフ描画
            var m = 0;
            for (var i = 0; i < sampleCount * tscale; i++)
            {
                // 1画素に8サンプルづつ設定
                //1728/8
                for (var j = 0; j < 216; j++)
                {
                    var b = 0;
                    for (var k = 0; k < 8; k++)
                    {
                        var pixelpos = ((i * 1728) + (j * 8) + k) * 4;
                        var red = imagebuf[pixelpos];

                        b += Convert.ToInt32((red != 255)) << k;// RGB値が255(白)以外の場合
                    }
                    printbuf[j] = (byte)b;
                }
                Array.Copy(printbuf, 0, writebuf, m, 216);
                m += 216;
            }
            ViewModel.MainControl.BuiltInPrinter.SendData(writebuf, (int)(sampleCount * tscale));

            PrintYtXpos = (int)(PrintYtXpos + sampleCount * tscale);
            if (PrintYtXpos >= Constant.PrintYTChartHeight)
            {
                PrintYtXpos -= Constant.PrintYTChartHeight;
            }

            PrintTotalSampleCount += sampleCount;

        }
        /// <summary>
        /// Rebuilds channel mark numbering for the current print sheet.
        /// </summary>
        public void StartChMarkPrint()
        {
            StartChMarkPrint(this.printSheet);
        }
        /// <summary>
        /// Adds one entry to ChMarkChannelNo per sheet channel. A channel gets the next mark number
        /// from 0 only if its area name converts, its Type is not 5, it is visible, and its graph
        /// index is below the division count. Every other channel gets −1. Example: visible,
        /// visible with Type 5, visible gives [0, −1, 1].
        /// </summary>
        private void StartChMarkPrint(Sheet sheet)
        {
            //印刷時チャンネルマーク生成
            int markcnt = 0;

            ChMarkChannelNo.Clear();

            for (var j = 0; j < sheet.ChannelCount; j++)
            {
                // The division count comes from the playback or the monitor graph settings,
                // depending on forSaisei.
                var divCount = this.forSaisei ?
                    ViewModel.GraphSetting_Saisei.DivisionNumber :
                    ViewModel.GraphSetting_Monitor.DivisionNumber;
                if (GraphSetting.ConvertAreaName2GraphName(sheet.DisplayChannels[j].AssignedAreaName, out GraphSetting.GraphName displayGraph) == false)
                {
                    //指定されているエリアの定義がおかしい
                    ChMarkChannelNo.Add(-1);
                }
                else if ((sheet.DisplayChannels[j].Type != 5) && (sheet.DisplayChannels[j].ChannelVisibility == true) && ((int)displayGraph < divCount))
                {
                    ChMarkChannelNo.Add(markcnt++);
                }
                else
                {
                    ChMarkChannelNo.Add(-1);
                }
            }
        }
        #endregion

        /// <summary>
        /// Cycles None → A → B → AB → A, so None is never returned to. Any other value is left
        /// unchanged.
        /// </summary>
        public void ChangeCursorMoveMode()
        {
            switch (this.MoveMode)
            {
                case YTCursorManager.CursorMoveMode.None:
                    this.MoveMode = CursorMoveMode.A; break;
                case YTCursorManager.CursorMoveMode.A:
                    this.MoveMode = CursorMoveMode.B; break;
                case YTCursorManager.CursorMoveMode.B:
                    this.MoveMode = CursorMoveMode.AB; break;
                case YTCursorManager.CursorMoveMode.AB:
                    this.MoveMode = CursorMoveMode.A; break;
                default:
                    return;
            }
        }
        /// <summary>
        /// All five SetPrintStatusWaiting methods set PrintStatus to Waiting in the same way.
        /// </summary>
        private void SetPrintStatusWaiting1()
        {
            this.ViewModel.PrintStatus = MainPageViewModel.PrintKeyStatusEnum.Waiting;
        }
        private void SetPrintStatusWaiting2()
        {
            this.ViewModel.PrintStatus = MainPageViewModel.PrintKeyStatusEnum.Waiting;
        }
        private void SetPrintStatusWaiting3()
        {
            this.ViewModel.PrintStatus = MainPageViewModel.PrintKeyStatusEnum.Waiting;
        }
        private void SetPrintStatusWaiting4()
        {
            this.ViewModel.PrintStatus = MainPageViewModel.PrintKeyStatusEnum.Waiting;
        }
        private void SetPrintStatusWaiting5()
        {
            this.ViewModel.PrintStatus = MainPageViewModel.PrintKeyStatusEnum.Waiting;
        }
    }
}
