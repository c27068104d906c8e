/*
 * Rendering helpers for printing and on-screen preview. They draw a page-number label onto a
 * drawing session and format the Y-axis end value for a channel's view window. They rasterize a
 * test-print header into packed one-bit rows and send it, and build tiling image brushes by
 * writing raw BGRA bytes into render targets. They also compose the multi-line header text block.
 * Only PrintTestPrintHeader touches instance state (WaitSendData, SendData, sendRowNo); every
 * other method is static. Both page-number methods overwrite ds.Transform and leave it at
 * identity, so callers must set their own transform again afterwards. A grid brush can be passed
 * back in so its render target is reused.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Brushes;
using Microsoft.Graphics.Canvas.Text;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using Omniace.Modules;
using System;
using System.Diagnostics;
using System.Linq;
using System.Numerics;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Networking.Sockets;
using Windows.Storage;
using Windows.Storage.AccessCache;
using Windows.Storage.Streams;
using Windows.UI;
using Windows.UI.Text;
using Omniace.ViewModels;
using static Omniace.Models.Constant;
using static System.Math;

namespace Omniace.Models
{
    public partial class RAPrinter
    {
        /// <summary>
        /// Printer path: the same drawing as below, with the rotated print transform rather than
        /// the preview transform.
        /// </summary>
        public static void DrawPageNo(CanvasDrawingSession ds, int currentPageNo, int totalPanges, PrintPageNumberType mode, int printRow, float currentPosition, float imageWidth, float scale)
        {
            DrawPageNo(ds, currentPageNo, totalPanges, mode, printRow, currentPosition, imageWidth, scale, false);
        }

        /// <summary>
        /// Builds the label text and picks the horizontal alignment from mode. It then sets a
        /// preview or print transform, lays the text out in a box imageWidth wide and
        /// PrintYTChartWidth tall, and draws it in black. Afterwards the transform is reset to
        /// identity. A null session or mode OFF returns without drawing.
        /// </summary>
        public static void DrawPageNo(CanvasDrawingSession ds, int currentPageNo, int totalPanges, PrintPageNumberType mode, int printRow, float currentPosition, float imageWidth, float scale,bool preViewMode)
        {

            if (ds == null)
            {
                return;
            }

            // Page 3 of 10 gives "[Page 3/10]". A totalPanges of zero or less drops the total,
            // giving "[Page 3]".
            string text = "[Page " + currentPageNo.ToString();
            if (totalPanges > 0)
            {
                text = text + "/" + totalPanges.ToString();
            }

            text += "]";


            CanvasHorizontalAlignment ha = CanvasHorizontalAlignment.Left;

            // OFF returns before ds.Transform is touched, so no reset is needed on that path.
            // Unknown values keep left alignment.
            switch (mode)
            {
                case PrintPageNumberType.OFF:
                    return;
                case PrintPageNumberType.Left:
                    break;
                case PrintPageNumberType.Center:
                    ha = CanvasHorizontalAlignment.Center;
                    break;
                case PrintPageNumberType.Right:
                    ha = CanvasHorizontalAlignment.Right;
                    break;
                default:
                    break;
            }

            // Preview draws unrotated, narrowed to 80% horizontally and shifted down 4.5 units.
            if (preViewMode)
            {
                ds.Transform =
               Matrix3x2.CreateScale(0.8f, 1f) * Matrix3x2.CreateTranslation(0, 4.5f);
            }
            else
            {
                // System.Numerics multiplies row vectors, so the leftmost matrix applies first. A
                // text point (x, y) is rotated to (-y, x), shifted to (1728 - y, x) and then
                // scaled to (1728 - y, x * scale). The text therefore runs along the device Y
                // axis, and rows step leftward from x = 1728.
                Matrix3x2 t_matrix_trans_src = Matrix3x2.CreateScale(1f, scale);
                Matrix3x2 t_matrix_rotate = Matrix3x2.CreateRotation((float)(90 * PI / 180.0));
                Matrix3x2 t_matrix_move = Matrix3x2.CreateTranslation(1728, 0);

                ds.Transform = t_matrix_rotate * t_matrix_move * t_matrix_trans_src;
            }

            using (CanvasTextFormat textFormat = new CanvasTextFormat()
            {
                FontSize = (float)PrintFontSize,
                FontFamily = PrintFontFamily,
                FontWeight = Constant.PrintFontWeight,
                LineSpacing = (float)PrintFontSize,
                HorizontalAlignment = ha
            })
            using (CanvasTextLayout textLayout = new CanvasTextLayout(ds, text, textFormat, imageWidth, (float)Constant.PrintYTChartWidth))
            {
                // printRow is 1-based, and 0 is treated like 1. Row 3 gives an offset of 2 *
                // PrintLineHeight, and rows 0 and 1 both give 0.
                float yp = Math.Max(printRow - 1, 0) * Constant.PrintLineHeight;
                // Dividing by scale cancels the Y scaling in the transform. A text x of
                // currentPosition / scale lands at device y = currentPosition.
                float xp = currentPosition / scale;
                textLayout.WordWrapping = CanvasWordWrapping.NoWrap;
                // The baseline sits one line spacing plus the top margin, minus the adjustment,
                // below the row offset. After rotation this becomes a distance leftward from x =
                // 1728.
                ds.DrawTextLayout(textLayout, xp, textFormat.LineSpacing + PrintTextTopMargin - Constant.PrintTextPosAdj + yp, Windows.UI.Colors.Black);
            }

            // CreateScale(1, 1) is the identity matrix; any transform the caller had set before
            // the call is not restored.
            ds.Transform = Matrix3x2.CreateScale(1f, 1f);

        }

        /// <summary>
        /// PDF出力時はplNo用
        /// </summary>
        public static void DrawPageNoForPDF(CanvasDrawingSession ds, int currentPageNo, int totalPanges, PrintPageNumberType mode, int printRow, float currentPosition, float imageWidth, float scale)
        {

            // Differs from DrawPageNo in two ways: the rotated transform is always used, and the
            // layout box and x offset are set so text sits at negative device Y, as the comments
            // at 147 and 160 describe.
            if (ds == null)
            {
                return;
            }

            string text = "[Page " + currentPageNo.ToString();
            if (totalPanges > 0)
            {
                text = text + "/" + totalPanges.ToString();
            }

            text += "]";


            CanvasHorizontalAlignment ha = CanvasHorizontalAlignment.Left;

            switch (mode)
            {
                case PrintPageNumberType.OFF:
                    return;
                case PrintPageNumberType.Left:
                    break;
                case PrintPageNumberType.Center:
                    ha = CanvasHorizontalAlignment.Center;
                    break;
                case PrintPageNumberType.Right:
                    ha = CanvasHorizontalAlignment.Right;
                    break;
                default:
                    break;
            }

            Matrix3x2 t_matrix_trans_src = Matrix3x2.CreateScale(1f, scale);
            Matrix3x2 t_matrix_rotate = Matrix3x2.CreateRotation((float)(90 * PI / 180.0));
            Matrix3x2 t_matrix_move = Matrix3x2.CreateTranslation(1728, 0);

            ds.Transform = t_matrix_rotate * t_matrix_move * t_matrix_trans_src;

            // The layout width imageWidth / scale becomes exactly imageWidth after the Y scaling
            // in the transform. Center and Right alignment are therefore measured across the full
            // image width in device units.
            using (CanvasTextFormat textFormat = new CanvasTextFormat()
            {
                FontSize = (float)PrintFontSize,
                FontFamily = PrintFontFamily,
                FontWeight = Constant.PrintFontWeight,
                LineSpacing = (float)PrintFontSize,
                HorizontalAlignment = ha
            })
            using (CanvasTextLayout textLayout = new CanvasTextLayout(ds, text, textFormat, imageWidth / scale, (float)Constant.PrintYTChartWidth))
            {
                float yp = Math.Max(printRow - 1, 0) * Constant.PrintLineHeight;
                float xp = currentPosition / scale;
                textLayout.WordWrapping = CanvasWordWrapping.NoWrap;
                // Drawing at -xp maps the box start to device y = -currentPosition, so the box
                // spans device Y from -currentPosition to imageWidth - currentPosition.
                ds.DrawTextLayout(textLayout, -xp, textFormat.LineSpacing + PrintTextTopMargin - Constant.PrintTextPosAdj + yp, Windows.UI.Colors.Black);
            }

            ds.Transform = Matrix3x2.CreateScale(1f, 1f);


        }


        /// <summary>
        /// Returns the analog value shown at one end of the channel's Y axis: the bottom end when
        /// mode is 0, the top end otherwise. max and min are the analog values of ViewMin and
        /// ViewMax with no wave inversion. When the view window extends past 0 or 1, the end value
        /// is extrapolated along the same linear scale.
        /// </summary>
        private static String GetYAxisScaleText(Channel channel, int mode)
        {
            String str = string.Empty;
            // Position and range are converted to double through their string form. This happens
            // before the zero-range check below.
            double pos = double.Parse(channel.ViewPosition.ToString());
            double range = double.Parse(channel.ViewRange.ToString());
            double max = channel.ADCountToAnalogWithoutWaveInversion(channel.ViewMax);
            double min = channel.ADCountToAnalogWithoutWaveInversion(channel.ViewMin);
            // A zero range returns empty, which also keeps the 2 * range divisor below from being
            // zero.
            if (channel.ViewRange == 0)
            {
                return string.Empty;
            }
            if (mode == 0)
            {
                // The window's lower edge is pos - range / 2. With pos 0.25, range 1, min 0 and
                // max 100, the lower edge is -0.25, and the value is 0 - ((0.5 - 1) * 100 / 2) =
                // 25.
                if (pos - (range / 2) < 0)
                {
                    str = Utility.GetDisplayNumText((double)min - (((2 * pos) - range) * ((double)max - (double)min) / (2 * range)), Constant.MeasuredValueDisplayFormat);
                }
                else
                {
                    str = Utility.GetDisplayNumText((double)min, Constant.MeasuredValueDisplayFormat);
                }
            }
            else if (channel.ViewPosition + (channel.ViewRange / 2) > 1)
            {
                // The upper edge is pos + range / 2. With pos 0.75, range 1, min 0 and max 100,
                // the value is ((1 - 1.5 + 2) * 100) / 2 + 0 = 75.
                str = Utility.GetDisplayNumText(((((2 * range) - (2 * pos) - range + 2) * ((double)max - (double)min)) / (2 * range)) + (double)min, Constant.MeasuredValueDisplayFormat);
            }
            else
            {
                // The window stays inside the top edge, so the plain maximum is shown.
                str = Utility.GetDisplayNumText((double)max, Constant.MeasuredValueDisplayFormat);
            }

            return str;
        }



        /// <summary>
        /// Draws printText into an offscreen target and reads its pixels back. Each run of 8 pixels
        /// is packed into one byte per output column, giving LINESIZE bytes per row. The rows go
        /// through SendData, and the method waits for the send handshake before returning.
        /// </summary>
        private void PrintTestPrintHeader(int scale, string printText)
        {
            // Holds TestPrintHeaderHeight * scale * 10 packed rows of LINESIZE bytes each.
            byte[] line = new byte[LINESIZE * Constant.TestPrintHeaderHeight * scale * 10];
            // Holds four bytes per pixel for the same number of rows, each TestPrintWidth pixels
            // wide.
            byte[] headerData = new byte[Constant.TestPrintHeaderHeight * Constant.TestPrintWidth * 4 * scale * 10];

            using (var target = new CanvasRenderTarget(CanvasDevice.GetSharedDevice(), Constant.PrintYTChartWidth, Constant.PrintTextHeight * scale, (float)Constant.Dpi))
            using (var textFormat2 = new CanvasTextFormat()
            {
                FontSize = 40,
                FontFamily = Constant.PrintFontFamily,
                FontWeight = new FontWeight() { Weight = 250 },
          
            })
            {
                using (CanvasDrawingSession ds = target.CreateDrawingSession())
                {
                    ds.Clear(Colors.White);
                    // Stretches the text vertically by scale before drawing it at x = 160. The
                    // transform is returned to identity before the session closes.
                    ds.Transform = Matrix3x2.CreateScale(1f, scale);
                    ds.DrawText(printText, 160, 0, Colors.Black, textFormat2);
                    ds.Transform = Matrix3x2.CreateScale(1f);
                }
                // Copies the header region from the top-left corner into headerData. The region is
                // TestPrintWidth pixels wide and the same row count as the line buffer.
                target.GetPixelBytes(headerData.AsBuffer(), 0, 0, Constant.TestPrintWidth, Constant.TestPrintHeaderHeight * scale * 10);
                for (int y = 0; y < Constant.TestPrintHeaderHeight * scale * 10; y++)
                {
                    for (int x = 0; x < LINESIZE; x++)
                    {
                        int result = 0;
                        for (int b = 0; b < 8; b++)
                        {
                            // Rows are addressed with a stride of 216 * 8 pixels of 4 bytes. This
                            // must match the TestPrintWidth rows copied above for each y to land
                            // on the right row.
                            int p0_index = (y * 216 * 8 + x * 8 + b) * 4; // 4バイト(RGBA)以上の範囲
                            int p0_b = headerData[p0_index];
                            // The first byte of each pixel is tested; in the default B8G8R8A8
                            // layout of a render target, that byte is the blue channel. Any value
                            // below 255 counts as ink. Pixel b of the group sets bit b, so the
                            // leftmost pixel becomes the least significant bit.
                            result += Convert.ToInt32(p0_b != 255) << b;
                        }
                        line[y * LINESIZE + x] = (byte)result;
                    }
                }

                // Resetting before sending keeps a signal left from an earlier transfer from
                // ending the wait early. The Wait result is not checked, so the method continues
                // after PrintDataRevWaitTimeout either way. The second Reset leaves the event
                // clear for the next sender.
                WaitSendData.Reset();
                SendData(line, Constant.TestPrintHeaderHeight * scale * 10);
                WaitSendData.Wait(Constant.PrintDataRevWaitTimeout);
                WaitSendData.Reset();
            }
            // Clears the row counter shared with the class's other send paths.
            sendRowNo = 0;
        }

        /// <summary>
        /// Black grid lines; see the overload below for gray.
        /// </summary>
        public static CanvasImageBrush CreateGridPatternBrush(ICanvasResourceCreator resourceCreator, double scale, GridPatterTypeEnum gridPattern, GraphSetting graph, CanvasImageBrush imageBrush)
        {
            return CreateGridPatternBrush(resourceCreator, scale, gridPattern, graph, imageBrush, false);
        }

        /// <summary>
        /// Builds or refreshes a tile PrintYTChartWidth wide and round(scale * 100) tall; for
        /// example, scale 0.8 gives 80 and scale 2 gives 200. Each tile row is one of four prepared
        /// row templates, chosen by the row's position within the tile. The brush wraps in both
        /// directions, so the tile repeats over the chart. A passed-in brush backed by a render
        /// target keeps that target unless the height changed, and is returned itself; otherwise a
        /// new brush is returned.
        /// </summary>
        public static CanvasImageBrush CreateGridPatternBrush(ICanvasResourceCreator resourceCreator, double scale, GridPatterTypeEnum gridPattern, GraphSetting graph, CanvasImageBrush imageBrush, bool gray)
        {
            // 現状はグリッド座標の基本単位を1mm=8dotとして、補間することで様々な倍率あるグリッドを表示印刷している。
            // 4dot間隔の細かいグリッド座標が必要になり、補間で対応できない場合はロジック含め設計を変更する必要あり。

            int trunedScale = (int)Math.Round(scale * 100);
            CanvasImageBrush newImageBrush;
            CanvasRenderTarget target;

            //以下はイメージを必要時に再生成し、2回のcreateを防ぐコード。
            if (imageBrush != null && imageBrush.Image is CanvasRenderTarget)
            {
                // Reuses the brush's own target. Its pixels are still fully rewritten below, so a
                // changed pattern, graph or color takes effect even when the size matches.
                target = imageBrush.Image as CanvasRenderTarget;
                var sz = target.Size;
                // A size change disposes the old target and attaches a new one to the same brush
                // object.
                if (sz.Height != trunedScale)
                {
                    target.Dispose();
                    target = new CanvasRenderTarget(resourceCreator, (float)PrintYTChartWidth, trunedScale, (float)Dpi);
                    imageBrush.Image = target;
                }
            }
            else
            {
                // A brush whose image is not a render target is disposed and cleared, so a fresh
                // brush is made over the new target at the end.
                if (imageBrush != null)
                {
                    imageBrush.Dispose();
                    imageBrush = null;
                }
                target = new CanvasRenderTarget(resourceCreator, (float)PrintYTChartWidth, trunedScale, (float)Dpi);
            }

            // SetPixelBytesによって書き出しを行うのだが、これだとAPI署名上アルファチャネル対応するしかない模様。
            byte[] lineMarker = new byte[PrintYTChartWidth * 4];          //線
            byte[] spaceMarker = new byte[PrintYTChartWidth * 4];         //空白
            byte[] gridMarker = new byte[PrintYTChartWidth * 4];          //1cm間隔
            byte[] gridMarker5mm = new byte[PrintYTChartWidth * 4];
            // SetPixelBytes needs exactly width * height * 4 bytes; this buffer holds one full
            // tile.
            byte[] bufData = new byte[trunedScale * PrintYTChartWidth * 4];
            // Bytes follow the target's BGRA order, with alpha last. gray replaces black with
            // opaque mid-gray.
            byte[] blkByte = new byte[4] { 0x00, 0x00, 0x00, 0xff };
            byte[] whtByte = new byte[4] { 0xff, 0xff, 0xff, 0xff };
            if (gray)
            {
                blkByte[0] = 0x80;
                blkByte[1] = 0x80;
                blkByte[2] = 0x80;
                blkByte[3] = 0xFF;
            }

            //線、空白の準備
            for (int i = 0; i < PrintYTChartWidth; i++)
            {
                // Every template starts as an opaque white row. gridMarker5mm is never marked
                // afterwards, so it stays a blank row for rows that carry no line.
                Array.Copy(whtByte, 0, lineMarker, i * 4, 4);
                Array.Copy(whtByte, 0, spaceMarker, i * 4, 4);
                Array.Copy(whtByte, 0, gridMarker, i * 4, 4);
                Array.Copy(whtByte, 0, gridMarker5mm, i * 4, 4);
            }

            //マーカーの準備すべてのグラフ領域を調べて、グリッド表示エリアの場合マーカーを設定する。
            //マーカー行の左右端には一番上と一番下にマーカー線を引く。(エリアの上下端にマーカーが見えるように)
            int channelMarkerIndex = 0;
            // Pixels 0 to 3 are left white, and the first area starts at pixel 4, so its left
            // boundary at pixel 3 stays in range.
            channelMarkerIndex += 4;
            // Areas are laid out from the last to the first, so the last area takes the leftmost
            // pixels. Each area is RowNumber * PrintLineHeight pixels wide.
            for (int i = graph.Areas.Count - 1; i >= 0; i--)
            {
                var area = graph.Areas[i];
                if (area.GridView)
                {
                    // Marks the pixel just before the area as its left boundary in three
                    // templates.
                    Array.Copy(blkByte, 0, lineMarker, (channelMarkerIndex - 1) * 4, 4);
                    Array.Copy(blkByte, 0, spaceMarker, (channelMarkerIndex - 1) * 4, 4);
                    Array.Copy(blkByte, 0, gridMarker, (channelMarkerIndex - 1) * 4, 4);
                    for (int j = 0; j < area.RowNumber * PrintLineHeight; j++, channelMarkerIndex++)
                    {
                        // Pixels where j % 4 is 0 or 3 are set, which gives two-pixel pairs at
                        // each 4-pixel boundary. An area 16 pixels wide starting at 4 gets pixels
                        // 4, 7, 8, 11, 12, 15, 16 and 19.
                        if ((0 == j % 4) || (3 == j % 4))
                        {
                            Array.Copy(blkByte, 0, lineMarker, channelMarkerIndex * 4, 4);
                        }
                        // Pairs at each 8-pixel boundary; the same 16-pixel area gets pixels 4,
                        // 11, 12 and 19.
                        if ((0 == j % 8) || (7 == j % 8))
                        {
                            Array.Copy(blkByte, 0, spaceMarker, channelMarkerIndex * 4, 4);
                        }
                        switch (gridPattern)
                        {
                            case GridPatterTypeEnum.OFF:
                                break;
                            case GridPatterTypeEnum.P10mmSTD:
                            case GridPatterTypeEnum.P10mm:
                                // 10 mm patterns mark pairs every 80 pixels, and 5 mm patterns
                                // every 40. OFF marks nothing here, but its tile rows are all
                                // blank anyway.
                                if ((0 == j % 80) || (79 == j % 80))
                                {
                                    Array.Copy(blkByte, 0, gridMarker, channelMarkerIndex * 4, 4);
                                }
                                break;
                            case GridPatterTypeEnum.P5mmSTD:
                            case GridPatterTypeEnum.P5mm:
                                if ((0 == j % 40) || (39 == j % 40))
                                {
                                    Array.Copy(blkByte, 0, gridMarker, channelMarkerIndex * 4, 4);
                                }
                                break;
                        }
                    }
                    // Closes the area on the pixel after its last one, and on that last pixel too
                    // in spaceMarker and gridMarker. No bounds check is made: a grid area ending
                    // at or beyond PrintYTChartWidth makes Array.Copy throw ArgumentException.
                    Array.Copy(blkByte, 0, lineMarker, channelMarkerIndex * 4, 4);
                    Array.Copy(blkByte, 0, spaceMarker, (channelMarkerIndex - 1) * 4, 4);
                    Array.Copy(blkByte, 0, spaceMarker, channelMarkerIndex * 4, 4);
                    Array.Copy(blkByte, 0, gridMarker, (channelMarkerIndex - 1) * 4, 4);
                    Array.Copy(blkByte, 0, gridMarker, channelMarkerIndex * 4, 4);
                }
                else
                {
                    // Areas without a grid only move the start position, leaving their pixels
                    // white.
                    channelMarkerIndex += (area.RowNumber * PrintLineHeight);
                }
            }

            //Y軸のマーカーラインの周期の拡大率によって、出力されないラインがあるためその対応。
            //何mmごとのマーカーかを拡大率から検索する。
            int mmDot = 0;
            // Exact double matches. Scale 1, 2, 4 and 8 give 1, 2, 3 and 4, and any other scale,
            // 0.8 included, gives 1. Each horizontal line then covers mmDot * 2 consecutive tile
            // rows, so it stays visible when the tile is scaled.
            switch (scale * 10)            //この値はscaleの値から取られるためスムーズに値は増加するはず。
            {
                case 10d:
                    mmDot = 1;
                    break;
                case 20d:
                    mmDot = 2;
                    break;
                case 40d:
                    mmDot = 3;
                    break;
                case 80d:
                    mmDot = 4;
                    break;
                case 8d:
                    mmDot = 1;
                    break;
                default:
                    mmDot = 1;
                    break;
            }

            // Each tile row gets one whole template. The >= 0 tests always hold for these
            // non-negative rows, so each condition reduces to remainder < mmDot * 2.
            for (int i = 0; i < trunedScale; i++)
            {
                switch (gridPattern)
                {
                    // OFF fills every row with the blank template, so the tile is plain white.
                    case GridPatterTypeEnum.OFF:
                        Array.Copy(gridMarker5mm, 0, bufData, i * PrintYTChartWidth * 4, PrintYTChartWidth * 4);
                        break;
                    case GridPatterTypeEnum.P10mmSTD:
                    case GridPatterTypeEnum.P5mmSTD:
                        // With scale 1 and mmDot 1, the tile is 100 rows. Rows 0 and 1 take
                        // lineMarker, since i % 100 is just i inside the tile. Rows 10, 11, 20, 21
                        // and so on up to 90, 91 take spaceMarker. Rows 5, 6, 15, 16 and so on
                        // take gridMarker, and the rest are blank. A scale under 0.1 rounds 5 *
                        // scale to 0, and the modulo then throws DivideByZeroException.
                        if (((i % (int)Math.Round(100 * scale)) >= 0) && ((i % (int)Math.Round(100 * scale)) < mmDot * 2))
                        {
                            //Y軸1cmのライン
                            Array.Copy(lineMarker, 0, bufData, i * PrintYTChartWidth * 4, PrintYTChartWidth * 4);
                        }
                        else if (((i % (int)Math.Round(10 * scale)) >= 0) && ((i % (int)Math.Round(10 * scale)) < mmDot * 2))
                        {
                            //Y軸1mmのライン
                            Array.Copy(spaceMarker, 0, bufData, i * PrintYTChartWidth * 4, PrintYTChartWidth * 4);
                        }
                        else if (((i % (int)Math.Round(5 * scale)) >= 0) && ((i % (int)Math.Round(5 * scale)) < mmDot * 2))
                        {
                            //Y軸0.5mmのライン
                            Array.Copy(gridMarker, 0, bufData, i * PrintYTChartWidth * 4, PrintYTChartWidth * 4);
                        }
                        else
                        {
                            Array.Copy(gridMarker5mm, 0, bufData, i * PrintYTChartWidth * 4, PrintYTChartWidth * 4);
                        }
                        break;
                    case GridPatterTypeEnum.P10mm:
                    case GridPatterTypeEnum.P5mm:
                        // The non-STD patterns skip the 1 mm step. With scale 1 and mmDot 1, rows
                        // 0 and 1 take lineMarker, rows 5, 6, 10, 11 and so on take gridMarker,
                        // and the rest are blank.
                        if (((i % (int)Math.Round(100 * scale)) >= 0) && ((i % (int)Math.Round(100 * scale)) < mmDot * 2))
                        {
                            //Y軸1cmのライン
                            Array.Copy(lineMarker, 0, bufData, i * PrintYTChartWidth * 4, PrintYTChartWidth * 4);
                        }
                        else if (((i % (int)Math.Round(5 * scale)) >= 0) && ((i % (int)Math.Round(5 * scale)) < mmDot * 2))
                        {
                            //Y軸0.5mmのライン
                            Array.Copy(gridMarker, 0, bufData, i * PrintYTChartWidth * 4, PrintYTChartWidth * 4);
                        }
                        else
                        {
                            Array.Copy(gridMarker5mm, 0, bufData, i * PrintYTChartWidth * 4, PrintYTChartWidth * 4);
                        }
                        break;
                }
            }

            // The target is not disposed here. The returned brush keeps drawing from it, and a
            // later call may reuse or replace it.
            target.SetPixelBytes(bufData);

            // Nearest-neighbor sampling keeps the one-pixel lines sharp when the brush is scaled,
            // and wrapping repeats the tile in both directions.
            if (imageBrush == null)
            {
                var newStyleImageBrush = new CanvasImageBrush(resourceCreator, target);
                newStyleImageBrush.ExtendX = CanvasEdgeBehavior.Wrap;
                newStyleImageBrush.ExtendY = CanvasEdgeBehavior.Wrap;
                newStyleImageBrush.Interpolation = CanvasImageInterpolation.NearestNeighbor;
                newImageBrush = newStyleImageBrush;
            }
            else
            {
                // The passed brush already refers to the refreshed target, so it is returned
                // as-is.
                newImageBrush = imageBrush;
            }

            return newImageBrush;                      //ブラシが渡されていれば、CreateGridPatternBrush内部でブラシのImageは上書きされ
                                                       //他に新たなブラシは返却されないため、渡されたブラシはそのまま返却されることになる。
        }
        
        /// <summary>
        /// Builds a 100 x 80 tile with a transparent background and opaque black dots, for
        /// overlaying an XY grid. Lines are 10 pixels apart horizontally and 8 vertically. Each is
        /// two pixels thick once tiles wrap, because pixels 9 and 10 sit side by side and so do
        /// pixel 99 and the next tile's pixel 0.
        /// </summary>
        public static CanvasImageBrush CreateGridPatternBrushForXy(ICanvasResourceCreator resourceCreator)
        {
            int height = 80;
            int width = 100;

            using (var target = new CanvasRenderTarget(resourceCreator, width, height, (float)Dpi))
            {

                // SetPixelBytesによって書き出しを行うのだが、これだとアルファチャネル必須。
                byte[] lineLg = new byte[width * 4];     //Y軸1cmの線
                byte[] lineSm = new byte[width * 4];     //Y軸1cmの空白
                byte[] bufData = new byte[height * width * 4];

                //Y軸用のラインの調整 1cmごと
                for (int i = 0; i < width; i++)
                {
                    // Opaque black at columns 0, 9, 10, 19 and so on up to 90 and 99; every other
                    // pixel is fully transparent.
                    if ((i % 10 == 0) || (i % 10 == 9))
                    {
                        lineLg[i * 4] = 0x00;
                        lineLg[i * 4 + 1] = 0x00;
                        lineLg[i * 4 + 2] = 0x00;
                        lineLg[i * 4 + 3] = 0xff;
                    }
                    else
                    {
                        lineLg[i * 4] = 0x00;
                        lineLg[i * 4 + 1] = 0x00;
                        lineLg[i * 4 + 2] = 0x00;
                        lineLg[i * 4 + 3] = 0x00;
                    }
                    // This template is all zeros, a fully transparent row.
                    lineSm[i * 4] = 0x00;
                    lineSm[i * 4 + 1] = 0x00;
                    lineSm[i * 4 + 2] = 0x00;
                    lineSm[i * 4 + 3] = 0x00;
                }

                for (int i = 0; i < height; i++)
                {
                    // Rows 0, 7, 8, 15 and so on up to 72 and 79 take the dotted template. Row 79
                    // next to the next tile's row 0 gives the pair at the tile seam.
                    if (i % 8 == 0 || (i % 8 == 7))
                    {
                        System.Array.Copy(lineLg, 0, bufData, i * width * 4, width * 4);
                    }
                    else
                    {
                        System.Array.Copy(lineSm, 0, bufData, i * width * 4, width * 4);
                    }
                }
                target.SetPixelBytes(bufData);
                var imageBrush = new CanvasImageBrush(resourceCreator, target);
                imageBrush.ExtendX = CanvasEdgeBehavior.Wrap;
                imageBrush.ExtendY = CanvasEdgeBehavior.Wrap;
                imageBrush.Interpolation = CanvasImageInterpolation.NearestNeighbor;

                return imageBrush;
            }
        }

        /// <summary>
        /// Builds an 8 x 8 tile of opaque black with 16 transparent pixels. Each column has two
        /// transparent pixels four rows apart, and columns x and x + 4 match, so the pattern
        /// repeats every 4 pixels both ways.
        /// </summary>
        public static CanvasImageBrush CreateFillPatternBrush(ICanvasResourceCreator resourceCreator)
        {
            using (var target = new CanvasRenderTarget(resourceCreator, 8, 8, (float)Dpi))
            {
                // SetPixelBytesによって書き出しを行うのだが、これだとアルファチャネル必須。
                byte[] ptn = new byte[8 * 8 * 4];     //斜め縦線
                // Every fourth byte is alpha; setting only alpha to 255 makes each pixel opaque
                // black.
                for (int i = 0; i < ptn.Length; i++)
                {
                    if (i % 4 == 3) {
                        ptn[i] = 255;
                    }
                    else
                    {
                        ptn[i] = 0;
                    }
                }

                // Coordinates are (column, row). The transparent rows per column run 1/5, 2/6, 0/4
                // and 3/7, then repeat for columns 4 to 7.
                FillPatternSetWhite(ptn, 0, 1, 8, 8);
                FillPatternSetWhite(ptn, 0, 5, 8, 8);
                FillPatternSetWhite(ptn, 1, 2, 8, 8);
                FillPatternSetWhite(ptn, 1, 6, 8, 8);
                FillPatternSetWhite(ptn, 2, 0, 8, 8);
                FillPatternSetWhite(ptn, 2, 4, 8, 8);
                FillPatternSetWhite(ptn, 3, 3, 8, 8);
                FillPatternSetWhite(ptn, 3, 7, 8, 8);
                FillPatternSetWhite(ptn, 4, 1, 8, 8);
                FillPatternSetWhite(ptn, 4, 5, 8, 8);
                FillPatternSetWhite(ptn, 5, 2, 8, 8);
                FillPatternSetWhite(ptn, 5, 6, 8, 8);
                FillPatternSetWhite(ptn, 6, 0, 8, 8);
                FillPatternSetWhite(ptn, 6, 4, 8, 8);
                FillPatternSetWhite(ptn, 7, 3, 8, 8);
                FillPatternSetWhite(ptn, 7, 7, 8, 8);
                target.SetPixelBytes(ptn);
                var imageBrush = new CanvasImageBrush(resourceCreator, target);
                imageBrush.ExtendX = CanvasEdgeBehavior.Wrap;
                imageBrush.ExtendY = CanvasEdgeBehavior.Wrap;
                imageBrush.Interpolation = CanvasImageInterpolation.NearestNeighbor;
                return imageBrush;
            }
        }

        /// <summary>
        /// Writes four zero bytes at pixel (xPos, yPos) of a row-major BGRA tile, which makes that
        /// pixel fully transparent. The byte offset is (yPos * width + xPos) * 4.
        /// </summary>
        private static void FillPatternSetWhite(byte[] tile, int xPos, int yPos, int width, int height)
        {
            byte[] whiteNumber = { 0x00,0x00,0x00,0x00};
            int j = yPos * width * 4 + xPos * 4;
            Array.Copy(whiteNumber, 0, tile, j, 4);
        }

        /// <summary>
        /// Builds an 80-pixel-wide tile scale * 100 rows tall. Most rows are solid opaque black,
        /// and every 8th row alternates black and white pixels.
        /// </summary>
        public static CanvasImageBrush CreateTestPatternBrush(ICanvasResourceCreator resourceCreator, int scale)
        {
            // 倍率を反映させるため実際利用されるグリッド倍率を算出
            int trunedScale = scale * 100;

            using (var target = new CanvasRenderTarget(resourceCreator, 80, trunedScale, (float)Dpi))
            {

                // SetPixelBytesによって書き出しを行うのだが、これだとアルファチャネル必須。
                byte[] line16 = new byte[80 * 4];     //Y軸8mmの線
                byte[] line8 = new byte[80 * 4];      //Y軸16mmの線
                byte[] space = new byte[80 * 4];

                byte[] bufData = new byte[trunedScale * 80 * 4];      //Yは1cmのラインのみ描くことになる。

                //Y軸用のラインの調整 1mmごと
                for (int i = 0; i < 80; i++)
                {
                    // line16 is black on even columns and white on odd; line8 is the reverse.
                    if (i % 2 == 0)
                    {
                        line16[i * 4] = 0x00; line16[i * 4 + 1] = 0x00; line16[i * 4 + 2] = 0x00; line16[i * 4 + 3] = 0xff;
                        line8[i * 4] = 0xff; line8[i * 4 + 1] = 0xff; line8[i * 4 + 2] = 0xff; line8[i * 4 + 3] = 0xff;
                    }
                    else
                    {
                        line16[i * 4] = 0xff; line16[i * 4 + 1] = 0xff; line16[i * 4 + 2] = 0xff; line16[i * 4 + 3] = 0xff;
                        line8[i * 4] = 0x00; line8[i * 4 + 1] = 0x00; line8[i * 4 + 2] = 0x00; line8[i * 4 + 3] = 0xff;
                    }
                    // space is opaque black on every pixel, not white.
                    space[i * 4] = 0x00; space[i * 4 + 1] = 0x00; space[i * 4 + 2] = 0x00; space[i * 4 + 3] = 0xff;
                }


                // Rows 0, 16, 32 and so on take line16, and rows 8, 24, 40 and so on take line8.
                // With scale 1 the tile is 100 rows, not a multiple of 16, so after row 96 the
                // sequence restarts at the next tile's row 0, four rows later.
                for (int i = 0; i < trunedScale; i++)
                {
                    if (i % 16 == 0)
                    { Array.Copy(line16, 0, bufData, i * 80 * 4, 80 * 4); }
                    else if (i % 16 == 8)
                    { Array.Copy(line8, 0, bufData, i * 80 * 4, 80 * 4); }
                    else
                    { Array.Copy(space, 0, bufData, i * 80 * 4, 80 * 4); }
                }

                target.SetPixelBytes(bufData);
                var imageBrush = new CanvasImageBrush(resourceCreator, target);
                imageBrush.ExtendX = CanvasEdgeBehavior.Wrap;
                imageBrush.ExtendY = CanvasEdgeBehavior.Wrap;
                imageBrush.Interpolation = CanvasImageInterpolation.NearestNeighbor;

                return imageBrush;
            }
        }

        /// <summary>
        /// Returns PrintTextLineCount lines, each ending in Environment.NewLine, and an empty line
        /// when nothing is assigned to it. The two location arguments are 1-based line numbers; a
        /// value outside 1 to PrintTextLineCount means that item is never written.
        /// </summary>
        public static String GetNotIndepenteceText(bool printDateEnable, bool printRecordNameEnable,
                               int printDateRecordNamePrintingLocation, int printDataSpeedPrintingLocation,
                               string date, string recordName,
                               PrintDataSpeedType printDataSpeedType, SamplingTime printSamplingTime,
                               bool anySpeedActive, MainPageViewModel.SamplingDisplayModeEnum samplingDisplayMode,
                               int xRateNum, int xRateDen)
        {
            String strTitle = String.Empty;

            for (int i = 0; i < PrintTextLineCount; i++)
            {
                // Date comes before the record name when both share a line, each followed by a
                // space.
                if ((printDateEnable == true) && (printDateRecordNamePrintingLocation == (i + 1)))
                {
                    strTitle = strTitle + date + " ";
                }
                if ((printRecordNameEnable == true) && (printDateRecordNamePrintingLocation == (i + 1)))
                {
                    strTitle = strTitle + recordName + " ";
                }
                if (printDataSpeedPrintingLocation == (i + 1))
                {
                    String xRateStr = String.Empty;
                    // xRateNum takes priority. Numerator 10 gives " (X-axis = x10)". If only the
                    // denominator exceeds 1, denominator 4 gives " (X-axis = x1/4)". When both are
                    // 1 or less, nothing is added. N0 adds the current culture's group separators,
                    // such as 1,000.
                    if (xRateNum > 1)  // x1/1表示は削除
                    {
                        xRateStr = " (X-axis = x" + xRateNum.ToString("N0") + ")";
                    }
                    else if (xRateDen > 1)
                    {
                        xRateStr = " (X-axis = x1/" + xRateDen.ToString("N0") + ")";
                    }

                    // This test holds only for ON. The x-rate suffix is still appended when speed
                    // printing is off.
                    if (printDataSpeedType != PrintDataSpeedType.OFF && printDataSpeedType == PrintDataSpeedType.ON)
                    {
                        if (anySpeedActive)
                        {
                            strTitle = strTitle + "Chart speed = " + printSamplingTime.ToString(2) + " ";
                        }
                        else
                        {
                            // Kilo-SPS display mode passes 0 to SamplingTime.ToString; every other
                            // mode passes 1.
                            strTitle = strTitle + "Sampling speed = " + printSamplingTime.ToString((samplingDisplayMode == MainPageViewModel.SamplingDisplayModeEnum.KILO_SPS) ? 0 : 1) + " ";
                        }
                    }
                    strTitle += xRateStr;
                }
                // Every line is terminated, including the last, so the result always holds
                // PrintTextLineCount line breaks.
                strTitle += Environment.NewLine;
            }
            return strTitle;
        }

    }
}
