/*
 * Draws the YT chart's overlays and feeds the built-in printer. Text, header lines and grid
 * refills go onto printTmpCanvas, which is used as a ring of PrintYTChartHeight rows. printYtXpos
 * tracks how far drawing has reached and sendPrtYTXpos how far rows have been sent;
 * PrintYTChartSendImage2Printer reads the rows between them, packs them into 1-bit bytes and
 * repaints them with the grid. PrintInitialize repaints both print canvases and zeroes those
 * positions and counters, so it belongs before a print run, and every canvas access holds
 * printLock. The other methods turn sample positions into x coordinates and place trigger, mark
 * and search-result images and lines, and x-axis scale labels, on the screen chart.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Brushes;
using Microsoft.Graphics.Canvas.Text;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Numerics;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.UI;

using Windows.Foundation.Collections;
using Microsoft.Graphics.Canvas.Geometry;
using Omniace.Models;
using Omniace.ViewModels;
using Microsoft.Toolkit.Uwp.UI.Controls;

namespace Omniace.UserControls
{
    public sealed partial class UctlYt
    {
        #region  印刷:共通

        /// <summary>
        /// 任意コメントを印刷
        /// </summary>
        private void PrintTextByCommand(CanvasDrawingSession ds, Omniace.Models.SamplingTime samplingTime)
        {
            //print text annotation
            if (ViewModel.ReqPrintAnotation != MainPageViewModel.PrintAnotationType.None)
            {
                CanvasRenderTarget trgtxt;
                ObservableCollection<string> list;

                // Picks which text list to print; any value other than Header or Footer falls back
                // to the annotation list.
                switch (ViewModel.ReqPrintAnotation)
                {
                    case MainPageViewModel.PrintAnotationType.Header:
                        list = ViewModel.PrintHeaderViewModel.PrintTextMonitorList;
                        break;
                    case MainPageViewModel.PrintAnotationType.Anotation:
                        list = ViewModel.PrintAnnotationViewModel.PrintTextMonitorList;
                        break;
                    case MainPageViewModel.PrintAnotationType.Footer:
                        list = ViewModel.PrintFooterViewModel.PrintTextMonitorList;
                        break;
                    default:
                        list = ViewModel.PrintAnnotationViewModel.PrintTextMonitorList;
                        break;
                }

                // The request is cleared before drawing, so one request prints the text once.
                ViewModel.ReqPrintAnotation = MainPageViewModel.PrintAnotationType.None;
                
                // The text is rendered at printer scale into a target PrintYTChartHeight rows
                // tall. It is drawn at the current print row and again one full height higher, so
                // any part that runs past the bottom of the ring shows up at the top. For example,
                // text starting 20 rows before the bottom has its remaining rows appear from row
                // 0.
                trgtxt = Models.RAPrinter.DrawTextForPrint(samplingTime.GetPrintScale(), string.Join(Environment.NewLine, list), Constant.PrintYTChartHeight, true);
                long xpos = printYtXpos;
                ds.DrawImage(trgtxt, 0, xpos);
                ds.DrawImage(trgtxt, 0, xpos - Constant.PrintYTChartHeight);
                // The render target holds a graphics resource, so it is released right after both
                // copies are drawn.
                trgtxt.Dispose();
                trgtxt = null;
            }
        }
        #endregion

        #region 印刷　YT

        /// <summary>
        /// Sends up to sendSampleCount samples, each tscale rows tall, from printTmpCanvas to the
        /// printer. The count is cut so sending never passes the rows already drawn, and
        /// sendPrtYTXpos then advances around the ring.
        /// </summary>
        private void PrintYTChartSendImage2Printer(int sendSampleCount, int tscale)
        {
            // A zero or negative request sends nothing and leaves every position and counter as it
            // was.
            if (sendSampleCount <= 0)
            {
                return;
            }

            int expSendSampleCount = sendSampleCount;

            // Drawing is ahead of sending without a wrap. If the requested rows would pass
            // printYtXpos, only whole samples up to it are kept. Example: send 100, draw 150,
            // tscale 2, request 40 needs 80 rows to reach 180, so it is cut to (150-100)/2 = 25.
            if (printYtXpos > sendPrtYTXpos)
            {
                if (printYtXpos < sendPrtYTXpos + expSendSampleCount * tscale)
                {
                    expSendSampleCount = (int)(printYtXpos - sendPrtYTXpos) / tscale;
                }
            }
            else if (printYtXpos < sendPrtYTXpos)
            {
                // Drawing has wrapped to the top while sending has not. Example with a height of
                // 1000: send 900, draw 50, tscale 1, request 200 would end at row 100 of the next
                // lap, past 50, so it is cut to 1000-900+50 = 150. When both positions are equal,
                // nothing is cut.
                if (printYtXpos < sendPrtYTXpos + expSendSampleCount * tscale - Constant.PrintYTChartHeight)
                {
                    expSendSampleCount = (int)(Constant.PrintYTChartHeight - sendPrtYTXpos + printYtXpos) / tscale;
                }
            }

            lock (printLock)
            {
                // The repaint below starts this many rows above the send position: half of
                // PrintLineBoldValue, rounded up.
                int padding = (int)Math.Ceiling(Constant.PrintLineBoldValue / 2d);

                // The rows to send run past the bottom of the ring, so they are read in two
                // pieces: from the send position to the bottom, then from row 0.
                if (sendPrtYTXpos + expSendSampleCount * tscale >= Constant.PrintYTChartHeight)
                {
                    int len = (int)(Constant.PrintYTChartHeight - sendPrtYTXpos);
                    if (len > 0)
                    {
                        // Reads len full-width rows at 4 bytes per pixel into subimagebuf, then
                        // copies them to the front of imagebuf.
                        printTmpCanvas.GetPixelBytes(subimagebuf.AsBuffer(), 0, (int)sendPrtYTXpos,
                            Constant.PrintYTChartWidth, len);
                        Array.Copy(subimagebuf, imagebuf,
                            Constant.PrintYTChartWidth * len * 4);
                    }


                    int len2 = (int)(sendPrtYTXpos + expSendSampleCount * tscale - Constant.PrintYTChartHeight);
                    if (len2 > 0)
                    {
                        printTmpCanvas.GetPixelBytes(subimagebuf.AsBuffer(), 0, 0,
                            Constant.PrintYTChartWidth, len2);
                        // The rows from the top are placed right after the first piece, so
                        // imagebuf holds the rows in send order.
                        Array.Copy(subimagebuf, 0, imagebuf, Constant.PrintYTChartWidth * len * 4, Constant.PrintYTChartWidth * len2 * 4);
                    }

                    // Sent rows are painted white and then filled with the grid brush, leaving
                    // them ready to be drawn on again on the next lap. This is done for both
                    // pieces, the first one widened upward by padding.
                    using (CanvasDrawingSession ds = printTmpCanvas.CreateDrawingSession())
                    {
                        ds.FillRectangle(0, (int)sendPrtYTXpos - padding, Constant.PrintYTChartWidth, len + padding, Colors.White);
                        ds.FillRectangle(0, 0, Constant.PrintYTChartWidth, len2, Colors.White);

                        ds.FillRectangle(0, (int)sendPrtYTXpos - padding, Constant.PrintYTChartWidth, len + padding, this.imageBrush);
                        ds.FillRectangle(0, 0, Constant.PrintYTChartWidth, len2, this.imageBrush);
                    }
                }
                else
                {
                    // No wrap: the rows are read in one call straight into imagebuf.
                    printTmpCanvas.GetPixelBytes(imagebuf.AsBuffer(), 0, (int)sendPrtYTXpos,
                        Constant.PrintYTChartWidth, expSendSampleCount * tscale);
                    using (CanvasDrawingSession ds = printTmpCanvas.CreateDrawingSession())
                    {
                        ds.FillRectangle(0, (int)sendPrtYTXpos - padding, Constant.PrintYTChartWidth, expSendSampleCount * tscale + padding, Colors.White);
                        ds.FillRectangle(0, (int)sendPrtYTXpos - padding, Constant.PrintYTChartWidth, expSendSampleCount * tscale + padding, this.imageBrush);
                    }
                }
            }

            int cnt = 0;
            // Packs each row into 216 bytes, 8 pixels per byte, so a row is treated as 1728
            // pixels.
            for (int s = 0; s < expSendSampleCount * tscale; s++)
            {
                for (int bits = 0; bits < 216; bits++)
                {
                    int color = 0;
                    for (int b = 0; b < 8; b++)
                    {
                        // Each pixel is 4 bytes, and only its first byte is tested.
                        int pb = (s * 1728 + bits * 8 + b) * 4;  //RGBA
                        byte data = imagebuf[pb];

                        // Any pixel whose tested byte is not 0xff becomes a dot, with the lowest
                        // bit standing for the leftmost pixel of the group. Example: if only
                        // pixels 0 and 2 of a group are dark, the byte is 1 + 4 = 5.
                        if (data != (byte)0xff)
                        {
                            color += 1 << b;
                        }
                    }
                    printbuf[bits] = (byte)(color);
                }
                // Packed rows are laid end to end in writebuf, 216 bytes apart.
                System.Array.Copy(printbuf, 0, writebuf, cnt, 216);
                cnt += 216;
            }

            // The row count passed is samples times tscale, matching the rows packed above.
            ViewModel.MainControl.BuiltInPrinter.SendData(writebuf, expSendSampleCount * tscale);

            // The send position advances by the rows sent and wraps by one ring height. Example
            // with a height of 1000: 950 plus 100 rows becomes 50.
            sendPrtYTXpos += expSendSampleCount * tscale;

            if (sendPrtYTXpos >= Constant.PrintYTChartHeight)
            {
                sendPrtYTXpos -= Constant.PrintYTChartHeight;
            }

            // This total counts samples, not rows.
            sendTotalSampleCount += expSendSampleCount;
        }

        /// <summary>
        /// 印刷初期化
        /// </summary>
        private void PrintInitialize(Omniace.Models.SamplingTime samplingTime, string date, string recordName, Omniace.Models.RAPrinter.PrintDataSpeedType printDataSpeedType, Omniace.Models.GraphSetting graph, bool anySpeedActive)
        {
            // Uses the same sampling time for drawing and for the header text, with the start
            // sample position at 0.
            PrintInitialize(samplingTime, samplingTime, 0, date, recordName, printDataSpeedType, graph, anySpeedActive);
        }
        private void PrintInitialize(Omniace.Models.SamplingTime samplingTime, Omniace.Models.SamplingTime printSamplingTime, long startSamplePos, string date, string recordName, Omniace.Models.RAPrinter.PrintDataSpeedType printDataSpeedType, Omniace.Models.GraphSetting graph, bool anySpeedActive)
        {
            // The canvases are cleared first, so the header text is drawn on a fresh grid. The
            // positions and counters are reset here as well, because ClearPrintImage returns early
            // without resetting them when there is no brush.
            ClearPrintImage(samplingTime, startSamplePos, graph);
            PrintDateRecordNamePrintSpeed(samplingTime, printSamplingTime, date, recordName, printDataSpeedType, anySpeedActive);
            printYtXpos = 0;
            sendPrtYTXpos = 0;
            printTotalSampleCount = 0;
            sendTotalSampleCount = 0;
        }

        private void ClearPrintImage(Omniace.Models.SamplingTime samplingTime, long startSamplePos, Omniace.Models.GraphSetting graph)
        {
            // The grid brush is rebuilt for the current print scale, grid pattern and graph
            // setting, passing the old brush in. Without an existing brush, nothing is cleared and
            // no position changes.
            if (this.imageBrush != null)
            {
                this.imageBrush = Models.RAPrinter.CreateGridPatternBrush(device, samplingTime.GetPrintScale(), ViewModel.PrintGridPattern, graph, imageBrush);
            }
            else
            {
                return;
            }

            if (printGridCanvas != null)
            {
                // Both canvases are repainted under printLock so sending never reads a
                // half-cleared image.
                lock (printLock)
                {
                    using (CanvasDrawingSession ds = printGridCanvas.CreateDrawingSession())
                    {
                        ds.Clear(Colors.White);
                        ds.FillRectangle(0, 0, Constant.PrintYTChartWidth, Constant.PrintYTChartHeight, this.imageBrush);
                    }
                    // The print start position is recorded only when the grid canvas exists.
                    printStartSamplePos = startSamplePos;
                }
            }

            if (printTmpCanvas != null)
            {
                lock (printLock)
                {
                    using (CanvasDrawingSession ds = printTmpCanvas.CreateDrawingSession())
                    {
                        ds.Clear(Colors.White);
                        ds.FillRectangle(0, 0, Constant.PrintYTChartWidth, Constant.PrintYTChartHeight, this.imageBrush);
                    }
                }
            }
            // Zeroing both positions restarts drawing and sending at row 0 of the ring.
            printYtXpos = 0;
            sendPrtYTXpos = 0;
            printTotalSampleCount = 0;
            sendTotalSampleCount = 0;
        }

        private void PrintDateRecordNamePrintSpeed(Omniace.Models.SamplingTime samplingTime, Omniace.Models.SamplingTime printSamplingTime, string date, string recordName, Omniace.Models.RAPrinter.PrintDataSpeedType printDataSpeedType, bool anySpeedActive)
        {
            if (printTmpCanvas != null)
            {
                lock (printLock)
                {
                    using (CanvasDrawingSession ds = printTmpCanvas.CreateDrawingSession())
                    {
                        // Builds one string from the date, record name and data-speed settings and
                        // their printing locations.
                        string datestr = RAPrinter.GetNotIndepenteceText(ViewModel.PrintDateEnableMonitor, ViewModel.PrintRecordNameEnableMonitor, ViewModel.PrintDateRecordNamePrintingLocationMonitor, ViewModel.PrintDataSpeedPrintingLocationMonitor, date, recordName, printDataSpeedType, printSamplingTime, anySpeedActive, ViewModel.SamplingDisplayModeMonitor, 1, 1);

                        // The header is drawn at the canvas origin. After initialization, those
                        // are the first rows sent to the printer.
                        CanvasRenderTarget trgDateRecord = Models.RAPrinter.DrawTextForPrint(samplingTime.GetPrintScale(), datestr, Constant.PrintYTChartHeight, true);

                        ds.DrawImage(trgDateRecord);
                        trgDateRecord.Dispose();
                    }
                }
            }
        }

        #endregion

        #region マーク描画

        /// <summary>
        /// トリガーテストマーク描画　波形スクロール時(ポイント表示を含む)
        /// </summary>
        private void DrawTriggerMarkForScroll(CanvasDrawingSession ds, byte[] sampleData, uint sampleCount, int sampleSize, long startPos, bool enableFirstData)
        {
            // The buffer must hold sampleCount records of sampleSize bytes, and a sample size
            // below 1 draws nothing.
            if (sampleData.Length < sampleCount * sampleSize)
            {
                return;
            }

            if (sampleSize < 1)
            {
                return;
            }

            float x1;
            float x2;
            float y1;
            float y2;

            // The first sample is skipped unless enableFirstData is set. The loop runs through
            // sampleCount inclusive.
            int i = 1;
            if (enableFirstData)
            {
                i = 0;
            }

            for (; i <= sampleCount; i++)
            {
                // The mark flags sit in the second-to-last byte of each sample record: bit 0 is a
                // trigger and bit 1 is a user mark. Both can be set on the same sample.
                byte mark = sampleData[(i + 1) * sampleSize - 2];

                if ((mark & 0x01) != 0)
                {
                    // The x position is startPos plus the sample index plus half a pixel, which
                    // centers the line on its column.
                    x1 = startPos + i + 0.5f;
                    y1 = Constant.YTChartCursorHeight + 1;
                    x2 = x1;
                    y2 = Constant.YTChartCursorHeight + Constant.YTChartHeight;

                    // The wide mark image goes at the top of the strip (y 0). The optional 2-pixel
                    // line spans the chart height below the cursor band.
                    ds.DrawImage(this.trgMarkImageWide, x1, 0);
                    if (this.ViewModel.YTTriggerLineEnable)
                    {
                        ds.DrawLine(x1, y1, x2, y2, Constant.TriggerLineColor, 2);
                    }

                    // The same mark is drawn again YTTemptHztPoint to the left, the same pairing
                    // DrawScrollXAxisScale uses for its labels, so both copies of the strip carry
                    // it.
                    ds.DrawImage(this.trgMarkImageWide, x1 - Constant.YTTemptHztPoint, 0);
                    if (this.ViewModel.YTTriggerLineEnable)
                    {
                        ds.DrawLine(x1 - Constant.YTTemptHztPoint, y1, x2 - Constant.YTTemptHztPoint, y2, Constant.TriggerLineColor, 2);
                    }
                }

                // A user mark is placed exactly like a trigger, using its own image, color and
                // enable flag.
                if ((mark & 0x02) != 0)
                {
                    x1 = startPos + i + 0.5f;
                    y1 = Constant.YTChartCursorHeight + 1;
                    x2 = x1;
                    y2 = Constant.YTChartCursorHeight + Constant.YTChartHeight;

                    ds.DrawImage(this.markImageWide, x1, 0);
                    if (this.ViewModel.YTMarkLineEnable)
                    {
                        ds.DrawLine(x1, y1, x2, y2, Constant.MarkLineColor, 2);
                    }

                    ds.DrawImage(this.markImageWide, x1 - Constant.YTTemptHztPoint, 0);
                    if (this.ViewModel.YTMarkLineEnable)
                    {
                        ds.DrawLine(x1 - Constant.YTTemptHztPoint, y1, x2 - Constant.YTTemptHztPoint, y2, Constant.MarkLineColor, 2);
                    }
                }
            }
        }

        private void StartChMarkPrint(Sheet sheet)
        {
            // Channel-mark printing starts enabled only if the monitored setting allows it, and
            // both counters restart at 0.
            chMarkPrinting = ViewModel.PrintChMarkEnabledMonitor;
            chMarkCount = 0;
            chMarkIndex = 0;
            int i;
            // A channel counts only if its area maps to a graph index below this division number.
            int maxDivN = this.ViewModel.GraphSetting_Monitor.DivisionNumber;

            for (i = 0; i < sheet.ChannelCount; i++)
            {
                GraphSetting.GraphName gName;
                // The first channel that is shown in an area below the current division count and is
                // visible gives the channel mark (this unit has no output channels).
                if (GraphSetting.ConvertAreaName2GraphName(sheet.DisplayChannels[i].AssignedAreaName, out gName) &&
                    sheet.DisplayChannels[i].ChannelVisibility &&
                    (int)gName < maxDivN)
                {//指定エリアに表示している
                    chMarkIndex = i;
                    break;
                }
            }
            // The loop leaves early through break when it finds a match, so reaching ChannelCount
            // means no channel qualified. Printing is then disabled and chMarkIndex stays 0.
            if (i == sheet.ChannelCount)
            {
                chMarkPrinting = false;
            }
        }

        /// <summary>
        /// トリガーテストマーク印刷用
        /// </summary>
        private void DrawTriggerMarkForFrame(CanvasDrawingSession ds, byte[] sampleData, uint sampleCount, int sampleSize)
        {
            // Same size checks as the scroll version. Here every sample from index 0 to
            // sampleCount-1 is examined.
            if (sampleData.Length < sampleCount * sampleSize)
            {
                return;
            }

            if (sampleSize < 1)
            {
                return;
            }

            for (int i = 0; i < sampleCount; i++)
            {
                byte mark = sampleData[(i + 1) * sampleSize - 2];

                if ((mark & 0x01) != 0)
                {
                    // Samples are aligned to the right edge of the chart. With sampleCount 3,
                    // samples 0, 1 and 2 land at YTChartHztPoint-3, -2 and -1, with no half-pixel
                    // offset.
                    float x1 = Constant.YTChartHztPoint - (int)sampleCount + i;
                    float y1 = Constant.YTChartCursorHeight + 1;
                    float x2 = x1;
                    float y2 = Constant.YTChartCursorHeight + Constant.YTChartHeight;

                    ds.DrawImage(this.trgMarkImageWide, x1, 0);
                    if (this.ViewModel.YTTriggerLineEnable)
                    {
                        ds.DrawLine(x1, y1, x2, y2, Constant.TriggerLineColor, 2);
                    }

                    // As in the scroll version, a second copy is drawn YTTemptHztPoint to the
                    // left.
                    ds.DrawImage(this.trgMarkImageWide, x1 - Constant.YTTemptHztPoint, 0);
                    if (this.ViewModel.YTTriggerLineEnable)
                    {
                        ds.DrawLine(x1 - Constant.YTTemptHztPoint, y1, x2 - Constant.YTTemptHztPoint, y2, Constant.TriggerLineColor, 2);
                    }
                }

                if ((mark & 0x02) != 0)
                {
                    float x1 = Constant.YTChartHztPoint - (int)sampleCount + i;
                    float y1 = Constant.YTChartCursorHeight + 1;
                    float x2 = x1;
                    float y2 = Constant.YTChartCursorHeight + Constant.YTChartHeight;

                    ds.DrawImage(this.markImageWide, x1, 0);
                    if (this.ViewModel.YTMarkLineEnable)
                    {
                        ds.DrawLine(x1, y1, x2, y2, Constant.MarkLineColor, 2);
                    }

                    ds.DrawImage(this.markImageWide, x1 - Constant.YTTemptHztPoint, 0);
                    if (this.ViewModel.YTMarkLineEnable)
                    {
                        ds.DrawLine(x1 - Constant.YTTemptHztPoint, y1, x2 - Constant.YTTemptHztPoint, y2, Constant.MarkLineColor, 2);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// スケール値をを描画
        /// </summary>
        private void DrawScrollXAxisScale(CanvasDrawingSession ds, Omniace.Models.SamplingTime samplingTime, long sampleCount, long samplePos, long drawPoint, MainPageViewModel.XAxisNotationEnum xAxisNotation)
        {
            //スケールを書く
            string scaleStr = string.Empty;
            // When samplePos equals sampleCount, one extra step lets i reach sampleCount. Sample 0
            // then gets its label at drawPoint instead of being left out.
            int fitNum = 0;
            if (sampleCount - samplePos == 0)
            {
                // 早見えのとき、最後のスケールがクリップされてしまうことの対策
                fitNum = 1;
            }
            for (long i = 0; i < sampleCount + fitNum; i++)
            {
                // Labels go only on sample positions that are multiples of 500.
                if ((samplePos - i) % 500 == 0)
                {//500ポイント毎
                    // The newest sample (i 0) sits at drawPoint + sampleCount and older samples
                    // move left. Example: samplePos 1200, sampleCount 300 puts label 1000 (i 200)
                    // at drawPoint + 100.
                    float spos = drawPoint + (sampleCount - i);
                    float textY = Constant.YTChartHeight + Constant.YTChartCursorHeight + (float)this.scaleTextFormat.LineSpacing;

                    // 表示位置補正;
                    switch (xAxisNotation)
                    {
                        case MainPageViewModel.XAxisNotationEnum.Time:
                            scaleStr = MainPageViewModel.GetXAxisScaleString(samplingTime, (samplePos - i), 1, this.ViewModel.DisplayRateX_Den);
                            // The translation runs before the scale, so the text lands at x = spos
                            // while its glyphs are squeezed horizontally by YTChartHztPoint /
                            // YTChartWidth.
                            ds.Transform = Matrix3x2.CreateTranslation(spos / ((float)Constant.YTChartHztPoint / (float)Constant.YTChartWidth), textY)
                                * Matrix3x2.CreateScale(((float)Constant.YTChartHztPoint / (float)Constant.YTChartWidth), 1f);
                            ds.DrawText(scaleStr, 0f, 0f, Colors.White, this.scaleTextFormat);

                            // A second label is drawn YTTemptHztPoint to the left, matching the
                            // duplicated trigger marks.
                            ds.Transform = Matrix3x2.CreateTranslation((spos - Constant.YTTemptHztPoint) / ((float)Constant.YTChartHztPoint / (float)Constant.YTChartWidth), textY)
                                * Matrix3x2.CreateScale(((float)Constant.YTChartHztPoint / (float)Constant.YTChartWidth), 1f);
                            ds.DrawText(scaleStr, 0f, 0f, Colors.White, this.scaleTextFormat);
                            break;

                        case MainPageViewModel.XAxisNotationEnum.Date:
                            // Date labels add dateTimeOffsetSamplePoints and count from
                            // RecordStartDateTime. They are raised 3 pixels above the other
                            // notations.
                            scaleStr = MainPageViewModel.GetXAxisScaleString(samplingTime, (samplePos - i) + dateTimeOffsetSamplePoints, 1, true, this.RecordStartDateTime, this.ViewModel.DisplayRateX_Den);
                            ds.Transform = Matrix3x2.CreateTranslation(spos / ((float)Constant.YTChartHztPoint / (float)Constant.YTChartWidth), textY - 3)
                                * Matrix3x2.CreateScale(((float)Constant.YTChartHztPoint / (float)Constant.YTChartWidth), 1f);
                            ds.DrawText(scaleStr, 0f, 0f, Colors.White, this.scaleTextFormat);

                            ds.Transform = Matrix3x2.CreateTranslation((spos - Constant.YTTemptHztPoint) / ((float)Constant.YTChartHztPoint / (float)Constant.YTChartWidth), textY - 3)
                                * Matrix3x2.CreateScale(((float)Constant.YTChartHztPoint / (float)Constant.YTChartWidth), 1f);
                            ds.DrawText(scaleStr, 0f, 0f, Colors.White, this.scaleTextFormat);
                            break;

                        case MainPageViewModel.XAxisNotationEnum.Point:
                            scaleStr = MainPageViewModel.GetXAxisScaleString((samplePos - i));
                            ds.Transform = Matrix3x2.CreateTranslation(spos / ((float)Constant.YTChartHztPoint / (float)Constant.YTChartWidth), textY)
                                * Matrix3x2.CreateScale(((float)Constant.YTChartHztPoint / (float)Constant.YTChartWidth), 1f);
                            ds.DrawText(scaleStr, 0f, 0f, Colors.White, this.scaleTextFormat);

                            ds.Transform = Matrix3x2.CreateTranslation((spos - Constant.YTTemptHztPoint) / ((float)Constant.YTChartHztPoint / (float)Constant.YTChartWidth), textY)
                                * Matrix3x2.CreateScale(((float)Constant.YTChartHztPoint / (float)Constant.YTChartWidth), 1f);
                            ds.DrawText(scaleStr, 0f, 0f, Colors.White, this.scaleTextFormat);
                            break;
                    }

                }
            }
            // The transform is reset to identity so later drawing on this session is not scaled or
            // shifted.
            ds.Transform = Matrix3x2.CreateScale(1f);
        }

        /// <summary>
        /// トリガーテスト検出箇所にマーク描画　表示幅ぴったりまでのデータが読み込まれたとき
        /// </summary>
        private void DrawTriggerMark(CanvasDrawingSession ds, byte[] sampleData, uint sampleCount, int sampleSize, Matrix3x2 matrix, bool monitorMode)
        {
            // Only the buffer length is checked here; sampleSize is not range-checked in this
            // overload.
            if (sampleData.Length < sampleCount * sampleSize)
            {
                return;
            }

            float x1;
            float x2;
            float y1;
            float y2;

            // Samples are right-aligned: the last one lands at YTChartHztPoint, or one point left
            // of it in monitor mode (the bool converts to 1 or 0). Example: sampleCount equal to
            // YTChartHztPoint gives startPoint 1, or 0 in monitor mode.
            float startPoint = (float)(Constant.YTChartHztPoint - sampleCount + 1 - Convert.ToInt32(monitorMode));

            for (long i = 0; i < sampleCount; i++)
            {
                byte mark = sampleData[(i + 1) * sampleSize - 2];

                if ((mark & 0x01) != 0)
                {
                    // Only the x scale (M11) and x offset (M31) of the matrix are applied, and
                    // only to the position. The images and lines themselves are drawn unscaled.
                    x1 = (i + startPoint) * matrix.M11 + matrix.M31;
                    y1 = Constant.YTChartCursorHeight;
                    x2 = x1;
                    y2 = Constant.YTChartCursorHeight + Constant.YTChartHeight;

                    // These normal-width images are drawn once, with lines starting at the cursor
                    // band height itself rather than one pixel below it.
                    ds.DrawImage(this.trgMarkImage, x1, 0);
                    if (this.ViewModel.YTTriggerLineEnable)
                    {
                        ds.DrawLine(x1, y1, x2, y2, Constant.TriggerLineColor, 2);
                    }
                }

                if ((mark & 0x02) != 0)
                {
                    x1 = (i + startPoint) * matrix.M11 + matrix.M31;
                    y1 = Constant.YTChartCursorHeight;
                    x2 = x1;
                    y2 = Constant.YTChartCursorHeight + Constant.YTChartHeight;

                    ds.DrawImage(this.markImage, x1, 0);
                    if (this.ViewModel.YTMarkLineEnable)
                    {
                        ds.DrawLine(x1, y1, x2, y2, Constant.MarkLineColor, 2);
                    }
                }
            }
        }

        /// <summary>
        /// テストトリガーマーク描画　ポイント表示
        /// </summary>
        private void DrawTriggerMark(CanvasDrawingSession ds, long samplePos)
        {
            float x1;
            float x2;
            float y1;
            float y2;

            // Point display: the sample position is used directly as the x coordinate, with the
            // wide image.
            x1 = samplePos;
            y1 = Constant.YTChartCursorHeight + 1;
            x2 = x1;
            y2 = Constant.YTChartCursorHeight + Constant.YTChartHeight;

            ds.DrawImage(this.trgMarkImageWide, x1, 0);

            if (this.ViewModel.YTTriggerLineEnable)
            {
                ds.DrawLine(x1, y1, x2, y2, Constant.TriggerLineColor, 2);
            }
        }

        /// <summary>
        /// テストトリガーマーク描画　通常
        /// </summary>
        private void DrawTriggerMark(CanvasDrawingSession ds, long samplePos, Matrix3x2 matrix)
        {
            float x1;
            float x2;
            float y1;
            float y2;

            // The same manual x mapping as the frame overload: position times M11 plus M31.
            x1 = samplePos * matrix.M11 + matrix.M31;
            y1 = Constant.YTChartCursorHeight + 1;
            x2 = x1;
            y2 = Constant.YTChartCursorHeight + Constant.YTChartHeight;

            ds.DrawImage(this.trgMarkImage, x1, 0);
            if (this.ViewModel.YTTriggerLineEnable)
            {
                ds.DrawLine(x1, y1, x2, y2, Constant.TriggerLineColor, 2);
            }
        }

        /// <summary>
        /// トリガーテスト、マーク描画　リプレイ用
        /// </summary>
        private void DrawTriggerMark_ForReplay(CanvasDrawingSession ds, RingBuffer<byte> sampleData, int sampleSize, Matrix3x2 matrix,
            long pos, int viewCount, long enableDataStartCount, long enableDataCount, float diff)
        {
            //現状表示しているデータのトリガーを探す

            int sampleCount = (int)Math.Max(Math.Min(enableDataStartCount + enableDataCount - (viewCount - Constant.YTChartHztPoint) + (int)moveMx.M31, Constant.YTChartHztPoint), 0);
            // The first sample to check lies before the last YTChartHztPoint samples of viewCount,
            // moved by moveMx.M31. Example with a chart width of H: viewCount H+100 and M31 0
            // start at 100. With enableDataStartCount 0 and enableDataCount H+100, sampleCount
            // becomes H, clamped to the range 0 to H.
            int startSampleCount = Math.Max(0, viewCount - Constant.YTChartHztPoint - (int)moveMx.M31);
            if (sampleData.Length < (startSampleCount + sampleCount) * sampleSize)
            {
                return;
            }

            for (int i = 0; i < sampleCount; i++)
            {
                // Indexes the ring buffer from startSampleCount. The flags are in the
                // second-to-last byte of each record, as in the other mark methods.
                byte mark = sampleData[(startSampleCount + i + 1) * sampleSize - 2];

                float x1;
                float x2;
                float y1;
                float y2;

                if ((mark & 0x01) != 0)
                {
                    // diff shifts every sample by the same fractional amount before the matrix
                    // mapping is applied.
                    x1 = (i + diff) * matrix.M11 + matrix.M31;
                    y1 = Constant.YTChartCursorHeight;
                    x2 = x1;
                    y2 = Constant.YTChartCursorHeight + Constant.YTChartHeight;

                    ds.DrawImage(this.trgMarkImage, x1, 0);
                    if (this.ViewModel.YTTriggerLineEnable)
                    {
                        ds.DrawLine(x1, y1, x2, y2, Constant.TriggerLineColor, 2);
                    }
                }

                if ((mark & 0x02) != 0)
                {
                    x1 = (i + diff) * matrix.M11 + matrix.M31;
                    y1 = Constant.YTChartCursorHeight;
                    x2 = x1;
                    y2 = Constant.YTChartCursorHeight + Constant.YTChartHeight;

                    ds.DrawImage(this.markImage, x1, 0);
                    if (this.ViewModel.YTMarkLineEnable)
                    {
                        ds.DrawLine(x1, y1, x2, y2, Constant.MarkLineColor, 2);
                    }
                }
            }
        }

        /// <summary>
        /// サーチ結果箇所にマークを描画
        /// </summary>
        private void DrawSearchResultMark(CanvasDrawingSession ds, Matrix3x2 originalMx, Matrix3x2 dispMatrix, long dispSamplePos)
        {
            //表示しているデータをマーク
            long min = dispSamplePos - Constant.YTChartHztPoint - (long)(originalMx.M31 / originalMx.M11) - 1;
            // The window covers the visible samples under originalMx, with one extra sample on
            // each side. Example: dispSamplePos 5000, M11 1, M31 0 gives 5000-H-1 through 5001.
            long max = min + (long)(Constant.YTChartHztPoint / originalMx.M11) + 2;

            // Only the first DisplaySNumber entries of the result array are checked.
            for (int i = 0; i < ViewModel.Search.Result.DisplaySNumber; i++)
            {
                long cursorpoint = ViewModel.Search.Result.SearchResultSamplePosArray[i];

                if (cursorpoint >= min && cursorpoint <= max)
                {
                    //変換　カーソル移動前の設定から、移動後の設定に変換
                    cursorpoint -= (dispSamplePos - Constant.YTChartHztPoint);

                    // The kept position is made relative to the left edge of the view, then mapped
                    // with dispMatrix.
                    ds.DrawImage(this.searchMarkImage, cursorpoint * dispMatrix.M11 + dispMatrix.M31, 0);
                    if (this.ViewModel.YTSearchResultLineEnable)
                    {
                        ds.DrawLine(cursorpoint * dispMatrix.M11 + dispMatrix.M31,
                        Constant.YTChartCursorHeight + 1,
                        cursorpoint * dispMatrix.M11 + dispMatrix.M31,
                        Constant.YTChartCursorHeight + Constant.YTChartHeight
                        , Constant.SearchResultLineColor, 2);
                    }
                }
            }
        }
        /// <summary>
        /// Replay version: positions are spaced DisplayRateX_Den samples per chart point, and the
        /// window ends exactly at dispSamplePos.
        /// </summary>
        private void DrawSearchResultMarkForReplay(CanvasDrawingSession ds, Matrix3x2 originalMx, Matrix3x2 dispMatrix, long dispSamplePos)
        {
            //表示しているデータをマーク
            long min = dispSamplePos - ((long)Constant.YTChartHztPoint - (long)(originalMx.M31 / originalMx.M11)) * (int)ViewModel.DisplayRateX_Den;
            long max = dispSamplePos;

            for (int i = 0; i < ViewModel.Search.Result.DisplaySNumber; i++)
            {
                long cursorpoint = ViewModel.Search.Result.SearchResultSamplePosArray[i];

                if (cursorpoint >= min && cursorpoint <= max)
                {
                    //変換　カーソル移動前の設定から、移動後の設定に変換
                    cursorpoint = (cursorpoint - (dispSamplePos - Constant.YTChartHztPoint * (int)ViewModel.DisplayRateX_Den)) / (int)ViewModel.DisplayRateX_Den;

                    ds.DrawImage(this.searchMarkImage, cursorpoint * dispMatrix.M11 + dispMatrix.M31, 0);
                    if (this.ViewModel.YTSearchResultLineEnable)
                    {
                        ds.DrawLine(cursorpoint * dispMatrix.M11 + dispMatrix.M31,
                        Constant.YTChartCursorHeight + 1,
                        cursorpoint * dispMatrix.M11 + dispMatrix.M31,
                        Constant.YTChartCursorHeight + Constant.YTChartHeight
                        , Constant.SearchResultLineColor, 2);
                    }
                }
            }
        }
    }
}
