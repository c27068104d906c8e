/*
 * Renders one block of YT samples onto the shared print canvas printTmpCanvas, with time running
 * down the canvas and amplitude across it. Each displayed channel is drawn in one of two ways:
 * type-5 channels get one step trace per visible bit, and the others get a polyline path built
 * from 16- or 32-bit values that is clamped to the graph range and then mapped to print
 * coordinates by a matrix. Trigger and mark symbols, X-axis labels, annotation text and page
 * numbers are then laid over the traces. Drawing that can run past PrintYTChartHeight is repeated
 * shifted up by that height, so the overflow shows at the top. In PDF mode, channel marks, axis
 * labels, annotations and the second copy of each trigger mark are queued in addInfoDrawList2 or
 * reDrawTrgMrkInfos2 instead of drawn. Positions come from shared fields such as PrintYtXpos,
 * PrintTotalSampleCount, printXRateNum and printStartSamplePos.
 */
using System;
using System.Linq;
using System.Numerics;
using System.Runtime.InteropServices.WindowsRuntime;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Brushes;
using Microsoft.Graphics.Canvas.Geometry;
using Microsoft.Graphics.Canvas.Text;
using Omniace.Models;
using Prism.Mvvm;
using Windows.Storage;
using Windows.UI;
using System.Collections.Concurrent;
using Omniace.ViewModels;
using Omniace.Modules;

namespace Omniace.UserControls
{
    /// <summary>
    /// YT波形を印刷するクラス
    /// </summary>
    public partial class YTCursorManager : BindableBase
    {
        /// <summary>
        /// YT波形通常印刷
        /// </summary>
        /// <param name="sampleData">サンプルデータ</param>
        /// <param name="sampleCount">サンプル数</param>
        /// <param name="sampleSize">1サンプル分のサイズ</param>
        private void PrintYTChartDrawScrollNormal(byte[] sampleData, uint sampleCount, int sampleSize, Sheet sheet, bool monitorMode, float tscale, bool drawTrg, SamplingTime samplingTime, long memTrgPos, bool printXAxsis,bool pdfMode = false)
        {
            // sampleCount is unsigned, so this only returns when it is zero; nothing is drawn and
            // no channel-mark state is started. sampleData is read as sampleCount + 1 records of
            // sampleSize bytes: record 0 gives the starting point and records 1..sampleCount give
            // the plotted steps.
            if (sampleCount <= 0)
                return;

            // Runs outside PrintLock, before any drawing, so the channel-mark state for this sheet
            // is prepared first.
            StartChMarkPrint(sheet);

            // Chooses the playback or monitor setting through forSaisei; chMarkPrinting later
            // gates the channel-mark block inside the path loop.
            chMarkPrinting = forSaisei ? ViewModel.PrintChMarkEnabledSaisei : ViewModel.PrintChMarkEnabledMonitor;

            // All drawing this method does to printTmpCanvas happens while PrintLock is held.
            lock (PrintLock)
            {
                // The drawing session is disposed at the end of the using block, which ends
                // drawing on printTmpCanvas for this block.
                using (var ds = printTmpCanvas.CreateDrawingSession())
                {
                    ICanvasBrush waveDrawBrush;

                    // Running position along the time axis. Bit traces use it in canvas units
                    // starting at PrintYtXpos, while path channels reset it to 0 and count in
                    // sample steps, with the offset added later by the matrix.
                    float sampleData_x = PrintYtXpos;

                    float v, v2, y1, y2;

                    float wavePlotData = 0;
                    // 波形描画
                    for (int ch = 0; ch < sheet.ChannelCount; ch++)
                    {
                        // In PDF mode each channel strokes with its own colour, converted from
                        // ChannelColorIndex; otherwise every channel shares waveFillBrush.
                        if (pdfMode)
                        {
                            waveDrawBrush = new CanvasSolidColorBrush(device, RA3100Structure.ConvertChannelColorForPDF(sheet.DisplayChannels[ch].ChannelColorIndex));
                        }
                        else
                        {
                            waveDrawBrush = waveFillBrush;
                        }

                        // Type-5 channels are drawn as eight separate on/off traces, one for each
                        // bit of the channel's byte.
                        if (sheet.DisplayChannels[ch].Type == 5)
                        {
                            byte sampleData_bit0 = 0;
                            byte sampleData_bit1 = 0;
                            int bit0;
                            int bit1;

                            // Splits the image width into eight lanes used by the 1-bit layout;
                            // for example, a width of 1600 gives 200 per lane.
                            var widthUnit = (float)(Constant.PrintYTImageWidth / 8);

                            var modCh = sheet.DisplayChannels[ch] as ModuleRA30_105Channel;
                            var chVisibleData = new bool[8];
                            chVisibleData = modCh.GetSignalVisibilityForYT();

                            // ii is the bit index, where 0 is the least significant bit; in the
                            // 1-bit layout bit 0 gets the highest lane (7 - ii).
                            for (int ii = 0; ii < 8; ii++)
                            {
                                double post_chPosition;
                                double post_chRange;
                                // Builds each bit's vertical window in normalized 0..1 units. In
                                // the 1-bit layout every bit uses the whole view range; otherwise
                                // each bit gets one eighth of the range. Example: ViewPosition
                                // 0.5, ViewRange 1, DispAmp 1 gives 0.875..1.0 for ii=0 and
                                // 0..0.125 for ii=7.
                                if (modCh.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                {
                                    post_chPosition = modCh.ViewPosition - modCh.ViewRange / 2f;
                                    post_chRange = post_chPosition + modCh.ViewRange * modCh.DispAmp;
                                }
                                else
                                {
                                    post_chPosition = modCh.ViewPosition - modCh.ViewRange / 2f + modCh.ViewRange * (7 - ii) / 8f;
                                    post_chRange = post_chPosition + modCh.ViewRange * modCh.DispAmp / 8d;
                                }

                                // Skips a bit that is hidden or whose window lies wholly off the
                                // chart, that is, it starts above 1 or ends below 0.
                                if (chVisibleData[ii] == false || post_chPosition > 1 || post_chRange < 0)
                                { continue; }
                                else
                                {
                                    // Reset for every bit so that each bit trace starts at the
                                    // same time position as the block.
                                    sampleData_x = PrintYtXpos;
                                    // The starting byte comes from record 0; the packet offset
                                    // depends on whether monitor or normal packet layout is in
                                    // use.
                                    if (monitorMode)
                                        sampleData_bit0 = sampleData[sheet.DisplayChannels[ch].PacketPosAllOnNormal];
                                    else
                                        sampleData_bit0 = sampleData[sheet.DisplayChannels[ch].PacketPosNormal];

                                    // By default the whole channel's assigned area is used; the
                                    // 1-bit layout swaps in the area assigned to this bit.
                                    var assignedArea = modCh.AssignedArea;
                                    if (modCh.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                    {
                                        // ii is always 0–7 here, so the default branch only
                                        // repeats bit 0's area.
                                        switch (ii)
                                        {
                                            case 0:
                                                assignedArea = modCh.ChannelCh1AssignedArea;
                                                break;

                                            case 1:
                                                assignedArea = modCh.ChannelCh2AssignedArea;
                                                break;

                                            case 2:
                                                assignedArea = modCh.ChannelCh3AssignedArea;
                                                break;

                                            case 3:
                                                assignedArea = modCh.ChannelCh4AssignedArea;
                                                break;

                                            case 4:
                                                assignedArea = modCh.ChannelCh5AssignedArea;
                                                break;

                                            case 5:
                                                assignedArea = modCh.ChannelCh6AssignedArea;
                                                break;

                                            case 6:
                                                assignedArea = modCh.ChannelCh7AssignedArea;
                                                break;

                                            case 7:
                                                assignedArea = modCh.ChannelCh8AssignedArea;
                                                break;

                                            default:
                                                assignedArea = modCh.ChannelCh1AssignedArea;
                                                break;
                                        }
                                    }

                                    // pw is the area height, rows × line height + 2. py places the
                                    // area by counting rows down from PrintTextLineCount after
                                    // removing the row offset and the row count, then adds the
                                    // bottom margin.
                                    var pw = assignedArea.RowNumber * Constant.PrintLineHeight + 2;
                                    var py = (Constant.PrintTextLineCount - assignedArea.RowRangeOffset - assignedArea.RowNumber) * Constant.PrintLineHeight + Constant.PrintYTBottomMargin - 1;

                                    // The clamp rectangle spans the whole time axis (0 to
                                    // PrintYTChartHeight) and only the area's band across the
                                    // amplitude axis.
                                    var rect = new Windows.Foundation.Rect(0, py, Constant.PrintYTChartHeight, pw);
                                    // Record i is the current sample. The previous byte is carried
                                    // in sampleData_bit0, so each step draws from the old level to
                                    // the new one.
                                    for (int i = 1; i <= sampleCount; i++)
                                    {
                                        {
                                            if (monitorMode)
                                                sampleData_bit1 = sampleData[sampleSize * i + sheet.DisplayChannels[ch].PacketPosAllOnNormal];
                                            else
                                                sampleData_bit1 = sampleData[sampleSize * i + sheet.DisplayChannels[ch].PacketPosNormal];

                                            // Isolates bit ii as 0 or 1; for example, a byte of
                                            // 0b00000100 with ii=2 gives (4 & 4) >> 2 = 1.
                                            bit0 = (sampleData_bit0 & 1 << ii) >> ii;
                                            bit1 = (sampleData_bit1 & 1 << ii) >> ii;
                                            // One sample step covers tscale × printXRateNum canvas
                                            // units along time.
                                            y1 = sampleData_x;
                                            y2 = sampleData_x + tscale * printXRateNum;
                                            if (modCh.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                            {
                                                // 1-bit layout: the lane base (7 - ii) × widthUnit
                                                // is raised by one DispAmp-scaled lane when the bit
                                                // is set, then scaled by the channel's PrintScale
                                                // and shifted by its zero position. Example: ii=0,
                                                // bit 1, widthUnit 200, DispAmp 1, PrintScale 1,
                                                // PrintZeropos 0 gives 1600 + PrintYTBottomMargin.
                                                v = (((7 - ii) * widthUnit) + bit0 * widthUnit * (float)modCh.DispAmp) * sheet.DisplayChannels[ch].PrintScale + sheet.DisplayChannels[ch].PrintZeropos * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
                                                v2 = (((7 - ii) * widthUnit) + bit1 * widthUnit * (float)modCh.DispAmp) * sheet.DisplayChannels[ch].PrintScale + sheet.DisplayChannels[ch].PrintZeropos * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
                                            }
                                            else
                                            {
                                                // Otherwise each bit has its own normalized zero
                                                // position and scale, which are multiplied by the
                                                // image width.
                                                v = (modCh.ChannelPrintZeropos[ii] + (float)modCh.DispAmp * modCh.ChannelPrintScale[ii] * bit0) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
                                                v2 = (modCh.ChannelPrintZeropos[ii] + (float)modCh.DispAmp * modCh.ChannelPrintScale[ii] * bit1) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
                                            }
                                            // Both levels are passed with the area rectangle to
                                            // UctlYt.LimitDrawLogic before they are drawn.
                                            v = UctlYt.LimitDrawLogic((float)v, rect);
                                            v2 = UctlYt.LimitDrawLogic((float)v2, rect);
                                            // Draws the level held during this step, followed by a
                                            // copy shifted up by PrintYTChartHeight for the part
                                            // past the canvas end.
                                            ds.DrawLine(v, y1, v, y2, Windows.UI.Colors.Black, 2);
                                            ds.DrawLine(v, y1 - Constant.PrintYTChartHeight, v, y2 - Constant.PrintYTChartHeight, waveFillBrush, 2);
                                            // A crossing line between the two levels is drawn at
                                            // the step's end only when the bit changed; its
                                            // thickness is tscale.
                                            if (bit0 != bit1)
                                            {
                                                ds.DrawLine(v, y2, v2, y2, Windows.UI.Colors.Black, (float)tscale);
                                                ds.DrawLine(v, y2 - Constant.PrintYTChartHeight, v2, y2 - Constant.PrintYTChartHeight, waveFillBrush, (float)tscale);
                                            }
                                            // Advance one step; once the position reaches the
                                            // chart height it wraps to 0, so later steps draw from
                                            // the top of the canvas.
                                            sampleData_x = sampleData_x + (float)tscale * printXRateNum;
                                            // The current byte becomes the previous byte for the
                                            // next step.
                                            sampleData_bit0 = sampleData_bit1;

                                            if (sampleData_x >= Constant.PrintYTChartHeight)
                                            {
                                                sampleData_x = 0;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Path channels work in sample-index units: the path's y is the sample
                            // number and x is the raw value, and the matrix further down scales
                            // both.
                            sampleData_x = 0;
                            int i;
                            // 波形をPathで描画する
                            using (var path_builder = new CanvasPathBuilder(printTmpCanvas))
                            {
                                // Record 0 gives the figure's start value. A ByteWidth other than
                                // 2 or 4 matches neither case, so wavePlotData keeps whatever
                                // value it held before.
                                if (monitorMode)
                                {
                                    switch (sheet.DisplayChannels[ch].ByteWidth)
                                    {
                                        case 2:
                                            wavePlotData = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[ch].PacketPosAllOnNormal);
                                            break;
                                        case 4:
                                            wavePlotData = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[ch].PacketPosAllOnNormal);
                                            break;
                                    }
                                }
                                else
                                {
                                    switch (sheet.DisplayChannels[ch].ByteWidth)
                                    {
                                        case 2:
                                            wavePlotData = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[ch].PacketPosNormal);
                                            break;
                                        case 4:
                                            wavePlotData = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[ch].PacketPosNormal);
                                            break;
                                    }
                                }

                                // Inversion negates the raw value before clamping, so the graph
                                // limits apply to the inverted value.
                                wavePlotData = sheet.DisplayChannels[ch].WaveInversion ? -wavePlotData : wavePlotData;    // MaskするとpivotPositionが使えない

                                // Limit StartPoint
                                if (wavePlotData > sheet.DisplayChannels[ch].ViewMaxWithGraph) wavePlotData = sheet.DisplayChannels[ch].ViewMaxWithGraph;
                                // After both clamps the value lies within
                                // ViewMinWithGraph..ViewMaxWithGraph; for example, with a max of
                                // 1000 a value of 1500 becomes 1000.
                                if (wavePlotData < sheet.DisplayChannels[ch].ViewMinWithGraph) wavePlotData = sheet.DisplayChannels[ch].ViewMinWithGraph;

                                // The figure starts at (value, 0): x is amplitude and y is time,
                                // matching the canvas orientation used for bit traces.
                                path_builder.BeginFigure(wavePlotData, sampleData_x);
                                // The loop index i is both the record number and the path's y
                                // coordinate, since sampleData_x is incremented to equal i.
                                for (i = 1; i <= sampleCount; i++)
                                {
                                    sampleData_x++;
                                    if (monitorMode)
                                    {
                                        switch (sheet.DisplayChannels[ch].ByteWidth)
                                        {
                                            case 2:
                                                wavePlotData = BitConverter.ToInt16(sampleData, sampleSize * i + sheet.DisplayChannels[ch].PacketPosAllOnNormal);
                                                break;
                                            case 4:
                                                wavePlotData = BitConverter.ToInt32(sampleData, sampleSize * i + sheet.DisplayChannels[ch].PacketPosAllOnNormal);
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        switch (sheet.DisplayChannels[ch].ByteWidth)
                                        {
                                            case 2:
                                                wavePlotData = BitConverter.ToInt16(sampleData, sampleSize * i + sheet.DisplayChannels[ch].PacketPosNormal);
                                                break;
                                            case 4:
                                                wavePlotData = BitConverter.ToInt32(sampleData, sampleSize * i + sheet.DisplayChannels[ch].PacketPosNormal);
                                                break;
                                        }
                                    }

                                    wavePlotData = sheet.DisplayChannels[ch].WaveInversion ? -wavePlotData : wavePlotData;    // MaskするとpivotPositionが使えない


                                    // Limit
                                    if (wavePlotData > sheet.DisplayChannels[ch].ViewMaxWithGraph) wavePlotData = sheet.DisplayChannels[ch].ViewMaxWithGraph;
                                    if (wavePlotData < sheet.DisplayChannels[ch].ViewMinWithGraph) wavePlotData = sheet.DisplayChannels[ch].ViewMinWithGraph;

                                    // Adds the clamped vertex (value, i) to the open polyline.
                                    path_builder.AddLine(wavePlotData, sampleData_x);

                                    // チャンネルマーク描画                                    
                                    if (chMarkPrinting)
                                    {
                                        // A negative ChMarkChannelNo disables marks for the
                                        // channel. Otherwise a mark falls where the previous
                                        // sample's global index, taken modulo
                                        // PrintAnotaionInterval / printXRateNum, equals the
                                        // channel's phase ChMarkChannelNo × 50 / printXRateNum.
                                        // For example, an interval of 600 samples and a phase of
                                        // 100 put the mark at global indices 100, 700, 1300 and so
                                        // on.
                                        if (ChMarkChannelNo[ch] >= 0 && (PrintTotalSampleCount + i - 1) % (Constant.PrintAnotaionInterval / printXRateNum) == ChMarkChannelNo[ch] * 50 / printXRateNum)
                                        {
                                            // Re-reads the previous record (i - 1) with the same
                                            // decode, inversion and clamp as the trace, so the
                                            // mark sits on the drawn line.
                                            float plotData = 0;
                                            if (monitorMode)
                                            {
                                                switch (sheet.DisplayChannels[ch].ByteWidth)
                                                {
                                                    case 2:
                                                        plotData = BitConverter.ToInt16(sampleData, sampleSize * (i - 1) + sheet.DisplayChannels[ch].PacketPosAllOnNormal);
                                                        break;
                                                    case 4:
                                                        plotData = BitConverter.ToInt32(sampleData, sampleSize * (i - 1) + sheet.DisplayChannels[ch].PacketPosAllOnNormal);
                                                        break;
                                                }
                                            }
                                            else
                                            {
                                                switch (sheet.DisplayChannels[ch].ByteWidth)
                                                {
                                                    case 2:
                                                        plotData = BitConverter.ToInt16(sampleData, sampleSize * (i - 1) + sheet.DisplayChannels[ch].PacketPosNormal);
                                                        break;
                                                    case 4:
                                                        plotData = BitConverter.ToInt32(sampleData, sampleSize * (i - 1) + sheet.DisplayChannels[ch].PacketPosNormal);
                                                        break;
                                                }
                                            }

                                            plotData = sheet.DisplayChannels[ch].WaveInversion ? -plotData : plotData;    // MaskするとpivotPositionが使えない

                                            // Limit
                                            if (plotData > sheet.DisplayChannels[ch].ViewMaxWithGraph) plotData = sheet.DisplayChannels[ch].ViewMaxWithGraph;
                                            if (plotData < sheet.DisplayChannels[ch].ViewMinWithGraph) plotData = sheet.DisplayChannels[ch].ViewMinWithGraph;

                                            // If ChMarkChannelNo × 50 divides evenly by
                                            // printXRateNum, the mark sits on the previous sample.
                                            // Otherwise it sits halfway between the previous and
                                            // current values, half a step later in time. For
                                            // example, ChMarkChannelNo 1 with printXRateNum 4
                                            // leaves 50 % 4 = 2, so the midpoint is used.
                                            if (ChMarkChannelNo[ch] * 50 % printXRateNum == 0)
                                            {
                                                chMarkPosY = plotData;
                                                // Converts the step position to canvas time units
                                                // divided by tscale; chNameY multiplies by tscale
                                                // again.
                                                chMarkPosX = (sampleData_x - 1) * printXRateNum + PrintYtXpos / tscale;
                                            }
                                            else
                                            {
                                                chMarkPosY = (plotData + wavePlotData) / 2;
                                                chMarkPosX = (sampleData_x - 1) * printXRateNum + PrintYtXpos / tscale + printXRateNum / 2;
                                            }

                                            // Label is the one-based slot number and the view
                                            // channel number; for example, SlotNo 0 and
                                            // ChNoForView "3" give "1-3".
                                            string chName = (sheet.DisplayChannels[ch].SlotNo + 1).ToString() + "-" + sheet.DisplayChannels[ch].ChNoForView;

                                            // Maps the value to a canvas position across the
                                            // amplitude axis, adds the mark margin, rounds up to a
                                            // multiple of PrintLineSpacing and then adds the
                                            // bottom margin, which keeps marks on the text-line
                                            // grid.
                                            float chNameX = (float)Math.Ceiling((chMarkPosY * sheet.DisplayChannels[ch].PrintScale + sheet.DisplayChannels[ch].PrintZeropos * Constant.PrintYTImageWidth + Constant.PrintChMarkMarginY) / Constant.PrintLineSpacing) * Constant.PrintLineSpacing + Constant.PrintYTBottomMargin;
                                            // Centres a mark of PrintChMarkWidth on chMarkPosX +
                                            // 25 along time, then scales it by tscale.
                                            float chNameY = (chMarkPosX + 25 - Constant.PrintChMarkWidth / 2) * (float)tscale;
                                            float chNameWidth = Constant.PrintChMarkWidth * (float)tscale;

                                            // Marks are emitted only when the snapped position
                                            // lies between the bottom margin and the chart width
                                            // minus the top text margin.
                                            if (chNameX >= Constant.PrintYTBottomMargin && chNameX < Constant.PrintYTChartWidth - Constant.PrintTextTopMargin)
                                            {
                                                // 印刷用の波形を生成しているキャンバスにマーク描画では重くなるため回避

                                                if (pdfMode)
                                                {
                                                    // PDF mode queues the mark with its position and
                                                    // label for later drawing instead of drawing it
                                                    // here.
                                                    addInfoDrawList2.Add(new AdditionalInfoDrawInfo(chNameX, chNameY, AdditionalInfoDrawInfo.TypeEnum.ChMark, chName));
                                                }
                                                else
                                                {
                                                    // Frame drawn at the mark position, plus a copy
                                                    // shifted up by PrintYTChartHeight for the wrapped
                                                    // part.
                                                    ds.DrawRoundedRectangle(chNameX, chNameY, Constant.PrintLineSpacing, chNameWidth, Constant.PrintChMarkRadius, Constant.PrintChMarkRadius * (float)tscale / 0.8f, Windows.UI.Colors.Black);
                                                    ds.DrawRoundedRectangle(chNameX, chNameY - Constant.PrintYTChartHeight, Constant.PrintLineSpacing, chNameWidth, Constant.PrintChMarkRadius, Constant.PrintChMarkRadius * (float)tscale / 0.8f, Windows.UI.Colors.Black);
                                                    // A new text layout is built for each mark and
                                                    // disposed after both copies of the label are drawn.
                                                    using (CanvasTextLayout drawTextLayout = new CanvasTextLayout(printTmpCanvas, chName, printScaleFormat, 50, Constant.PrintYTChartWidth))       // 余白カットしてる
                                                    {
                                                        var mat = Matrix3x2.CreateScale(1, (float)tscale);
                                                        // 90度時計方向回転
                                                        var matR = Matrix3x2.CreateRotation((float)(Math.PI / 2));
                                                        // 平行移動
                                                        var matT = Matrix3x2.CreateTranslation(1728f, 0);

                                                        // System.Numerics applies these left to right:
                                                        // rotate, then translate, then scale y by tscale. A
                                                        // text point (tx, ty) therefore lands on the canvas
                                                        // at (1728 - ty, tx × tscale), which makes text run
                                                        // down the canvas along the time axis.
                                                        ds.Transform = matR * matT * mat;

                                                        // With that transform, passing 1728 - chNameX -
                                                        // PrintTextPosAdj + 1 puts the text at canvas x =
                                                        // chNameX + PrintTextPosAdj - 1. Dividing the time
                                                        // position by tscale undoes the transform's scale,
                                                        // and the (chNameWidth - text width × tscale) / 2
                                                        // term centres the label inside the frame.
                                                        ds.DrawTextLayout(drawTextLayout, (chNameY + (float)(chNameWidth - drawTextLayout.DrawBounds.Width * (float)tscale) / 2) / (float)tscale, 1728f - chNameX - Constant.PrintTextPosAdj + 1, Windows.UI.Colors.Black);
                                                        ds.DrawTextLayout(drawTextLayout, (chNameY + (float)(chNameWidth - drawTextLayout.DrawBounds.Width * (float)tscale) / 2 - Constant.PrintYTChartHeight) / (float)tscale, 1728f - chNameX - Constant.PrintTextPosAdj + 1, Windows.UI.Colors.Black);

                                                        // Restores the identity transform, because the path
                                                        // geometry and the next channel are drawn in plain
                                                        // canvas coordinates.
                                                        ds.Transform = Matrix3x2.CreateScale(1f);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // The polyline is left open and not joined back to its start.
                                path_builder.EndFigure(CanvasFigureLoop.Open);

                                // The path is built even for a hidden channel, since channel marks
                                // above do not check visibility; only the stroke depends on
                                // visibility.
                                if (sheet.DisplayChannels[ch].GetChannelVisibilityForYT())
                                {
                                    using (CanvasGeometry geom = CanvasGeometry.CreatePath(path_builder))
                                    {
                                        // The matrix maps (value, index) to canvas x = value ×
                                        // PrintScale + PrintZeropos × PrintYTImageWidth +
                                        // PrintYTBottomMargin and y = index × tscale ×
                                        // printXRateNum + PrintYtXpos. Example: value 200,
                                        // PrintScale 0.5, PrintZeropos 0.1, width 1000, margin 20
                                        // gives x = 220; index 3, tscale 1, printXRateNum 2,
                                        // PrintYtXpos 500 gives y = 506.
                                        ds.DrawGeometry(geom.Transform(new Matrix3x2(sheet.DisplayChannels[ch].PrintScale, 0, 0, (float)tscale * printXRateNum, sheet.DisplayChannels[ch].PrintZeropos * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, PrintYtXpos)), waveDrawBrush, 1, strokeStyle);

                                        // When the block's end passes the chart height, the same
                                        // path is drawn again shifted up by PrintYTChartHeight so
                                        // the overflow appears from the top.
                                        if (PrintYtXpos + (float)sampleCount * (float)tscale * printXRateNum >= Constant.PrintYTChartHeight)
                                        {
                                            ds.DrawGeometry(geom.Transform(new Matrix3x2(sheet.DisplayChannels[ch].PrintScale, 0, 0, (float)tscale * printXRateNum, sheet.DisplayChannels[ch].PrintZeropos * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, PrintYtXpos - Constant.PrintYTChartHeight)), waveDrawBrush, 1, strokeStyle);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Same rotated text transform as the channel labels: (tx, ty) maps to (1728 -
                    // ty, tx × tscale). That is why time positions below are passed as p / tscale.
                    var mat2 = Matrix3x2.CreateScale(1f, (float)tscale);
                    // 90度時計方向回転
                    var matR2 = Matrix3x2.CreateRotation((float)(Math.PI / 2));
                    // 平行移動
                    var matT2 = Matrix3x2.CreateTranslation(1728f, 0);
                    ds.Transform = matR2 * matT2 * mat2;

                    // トリガマーク、任意トリガマーク描画
                    for (int i = 0; i < sampleCount; i++)
                    {
                        // Trigger flags are only read when triggers are requested for this block
                        // and trigger marks are enabled in the view model.
                        if (drawTrg && ViewModel.PrintTriggerMarkEnable)
                        {
                            // The flag byte is the second-to-last byte of record i. Bit 0 marks a
                            // trigger and bit 1 an arbitrary mark; both can be set at once and
                            // draw two symbols.
                            byte trg = sampleData[(i + 1) * sampleSize - 2];
                            if ((trg & 0x01) != 0)
                            {
                                // p is the sample's canvas position along time, in the same units
                                // as the path's y after its matrix.
                                float p = PrintYtXpos + i * (float)tscale * printXRateNum;
                                var pos = ViewModel.PrintTriggerMarkPrintingLocation;
                                // The mark shape is scaled 1.25 × 0.8 in text space and placed on
                                // the row chosen by PrintTriggerMarkPrintingLocation; the label
                                // sits 7 units later along time.
                                ds.DrawGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), p / (float)tscale, Constant.PrintLineSpacing * pos + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                                ds.FillGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), p / (float)tscale, Constant.PrintLineSpacing * pos + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                                ds.DrawTextLayout(trgTextLayoutForPrint, p / (float)tscale + 7, Constant.PrintLineSpacing * pos + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj, Colors.Black);

                                // In PDF mode the first copy is still drawn here, and the wrapped
                                // copy is replaced by a queued entry holding p and the row.
                                if (pdfMode)
                                {
                                    reDrawTrgMrkInfos2.Enqueue(new ReDrawTrgMrkInfo(ReDrawTrgMrkInfo.TypeEnum.Trigger, p, pos));
                                }
                                else
                                {
                                    ds.DrawGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), (p - Constant.PrintYTChartHeight) / (float)tscale, Constant.PrintLineSpacing * pos + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                                    ds.FillGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), (p - Constant.PrintYTChartHeight) / (float)tscale, Constant.PrintLineSpacing * pos + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                                    ds.DrawTextLayout(trgTextLayoutForPrint, (p - Constant.PrintYTChartHeight) / (float)tscale + 7, Constant.PrintLineSpacing * pos + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj, Colors.Black);
                                }
                            }
                            // Arbitrary marks use the same shape and placement as triggers but
                            // take their text from markTextLayoutForPrint.
                            if ((trg & 0x02) != 0)   // 任意トリガマーク
                            {
                                float p = PrintYtXpos + i * (float)tscale * printXRateNum;
                                var pos = ViewModel.PrintTriggerMarkPrintingLocation;
                                ds.DrawGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), p / (float)tscale, Constant.PrintLineSpacing * pos + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                                ds.FillGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), p / (float)tscale, Constant.PrintLineSpacing * pos + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                                ds.DrawTextLayout(markTextLayoutForPrint, p / (float)tscale + 7, Constant.PrintLineSpacing * pos + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj, Colors.Black);
                                if (pdfMode)
                                {
                                    reDrawTrgMrkInfos2.Enqueue(new ReDrawTrgMrkInfo(ReDrawTrgMrkInfo.TypeEnum.Mark, p, pos));
                                }
                                else
                                {
                                    ds.DrawGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), (p - Constant.PrintYTChartHeight) / (float)tscale, Constant.PrintLineSpacing * pos + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                                    ds.FillGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), (p - Constant.PrintYTChartHeight) / (float)tscale, Constant.PrintLineSpacing * pos + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                                    ds.DrawTextLayout(markTextLayoutForPrint, (p - Constant.PrintYTChartHeight) / (float)tscale + 7, Constant.PrintLineSpacing * pos + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj, Colors.Black);
                                }
                            }
                        }
                        // A memory trigger is drawn at the sample whose absolute index,
                        // printStartSamplePos + PrintTotalSampleCount + i, equals memTrgPos; for
                        // example, 1000 + 200 + 5 = 1205. A negative memTrgPos disables it.
                        if (memTrgPos >= 0 && printStartSamplePos + PrintTotalSampleCount + i == memTrgPos && ViewModel.PrintTriggerMarkEnable)   // メモリトリガマーク
                        {
                            float p = PrintYtXpos + i * (float)tscale * printXRateNum;
                            var pos = ViewModel.PrintTriggerMarkPrintingLocation;
                            ds.DrawGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), p / (float)tscale, Constant.PrintLineSpacing * pos + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                            ds.FillGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), p / (float)tscale, Constant.PrintLineSpacing * pos + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                            ds.DrawTextLayout(trgTextLayoutForPrint, p / (float)tscale + 7, Constant.PrintLineSpacing * pos + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj, Colors.Black);
                            if (pdfMode)
                            {
                                reDrawTrgMrkInfos2.Enqueue(new ReDrawTrgMrkInfo(ReDrawTrgMrkInfo.TypeEnum.Trigger, p, pos));
                            }
                            else
                            {
                                ds.DrawGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), (p - Constant.PrintYTChartHeight) / (float)tscale, Constant.PrintLineSpacing * pos + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                                ds.FillGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), (p - Constant.PrintYTChartHeight) / (float)tscale, Constant.PrintLineSpacing * pos + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                                ds.DrawTextLayout(trgTextLayoutForPrint, (p - Constant.PrintYTChartHeight) / (float)tscale + 7, Constant.PrintLineSpacing * pos + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj, Colors.Black);
                            }
                        }
                    }

                    // X軸メモリ
                    if (printXAxsis)
                    {
                        // A tick goes on each sample whose global index is a multiple of 500 /
                        // printXRateNum; for example, printXRateNum 5 gives a label every 100
                        // samples.
                        for (int i = 0; i < sampleCount; i++)
                        {

                            if ((PrintTotalSampleCount + i) % (500 / printXRateNum) == 0)
                            {
                                float p = PrintYtXpos + i * (float)tscale * printXRateNum;
                                string str = string.Empty;

                                // Label text depends on the notation; a notation not listed leaves
                                // the label empty.
                                switch (ViewModel.YTXAxisNotation)
                                {
                                    case MainPageViewModel.XAxisNotationEnum.Time:
                                        // Time notation passes the global index with a default
                                        // DateTime and false, so no calendar date is used.
                                        str = MainPageViewModel.GetXAxisScaleStringForCursorPrint(samplingTime,
                                                PrintTotalSampleCount + i,
                                                1,
                                                false, new DateTime(),
                                                printXRateDen,
                                                printXRateNum,
                                                printStartSamplePos);
                                        break;

                                    case MainPageViewModel.XAxisNotationEnum.Date:
                                        // Date notation shifts the index by
                                        // dateTimeOffsetSamplePoints and passes
                                        // RecordStartDateTime with true.
                                        str = MainPageViewModel.GetXAxisScaleStringForCursorPrint(samplingTime,
                                                PrintTotalSampleCount + i + dateTimeOffsetSamplePoints,
                                                1,
                                                true,
                                                RecordStartDateTime,
                                                printXRateDen,
                                                printXRateNum,
                                                printStartSamplePos);
                                        break;

                                    case MainPageViewModel.XAxisNotationEnum.Point:
                                        // Point notation prints the raw sample number, start +
                                        // global index × printXRateDen; for example, 0 + 100 × 10
                                        // gives 1000.
                                        str = MainPageViewModel.GetXAxisScaleString(printStartSamplePos + (PrintTotalSampleCount + i) * printXRateDen);
                                        break;
                                }

                                // rectTop is the time position, and rectBottom is the text row
                                // chosen by PrintXAxisPrintingLocation.
                                float rectTop = p;
                                float rectBottom = Constant.PrintTextTopMargin + Constant.PrintLineSpacing * ViewModel.PrintXAxisPrintingLocation - Constant.PrintTextPosAdj;

                                if (pdfMode)
                                {
                                    addInfoDrawList2.Add(new AdditionalInfoDrawInfo(rectTop, rectBottom, AdditionalInfoDrawInfo.TypeEnum.XAxis, str));
                                }
                                else
                                {
                                    // Label drawn at its position and again shifted up by the
                                    // chart height, in transformed text coordinates.
                                    ds.DrawText(str, rectTop / (float)tscale, rectBottom, Windows.UI.Colors.Black, printScaleFormat);
                                    ds.DrawText(str, (rectTop - Constant.PrintYTChartHeight) / (float)tscale, rectBottom, Windows.UI.Colors.Black, printScaleFormat);
                                }
                            }
                        }
                    }

                    // Identity again: annotation images and page numbers are placed in plain
                    // canvas coordinates.
                    ds.Transform = Matrix3x2.CreateScale(1f);

                    for (int i = 0; i < sampleCount; i++)
                    {
                        // 5分ごとにMemo欄を印刷
                        if ((PrintTotalSampleCount + i) % (Constant.PrintAnotaionInterval / printXRateNum) == 0 || ReqPrintAnotation)
                        {                             

                            // The same canvas time position as for the marks, used untransformed
                            // here.
                            float p = PrintYtXpos + i * (float)tscale * printXRateNum;

                            #region 追記テキストの印刷

                            // Annotation text prints when it is enabled for the current mode or
                            // forced by ReqPrintAnotation. Clearing the flag on its first use
                            // means a forced request prints once, at the first sample of the
                            // block.
                            if ((forSaisei && ViewModel.PrintAnnotationTextEnableSaisei) || (!forSaisei && ViewModel.PrintAnnotationTextEnableMonitor) || ReqPrintAnotation)
                            {
                                ReqPrintAnotation = false;

                                // 追加情報印刷
                                // テキストファイルの入力を取得                                
                                string testOutput = string.Join(Environment.NewLine, ViewModel.PrintAnnotationViewModel.PrintTextSaiseiList);
                                // The annotation lines come from PrintTextSaiseiList in both
                                // monitor and playback modes.
                                if (pdfMode)
                                {
                                    addInfoDrawList2.Add(new AdditionalInfoDrawInfo(p, 0, AdditionalInfoDrawInfo.TypeEnum.Annotation, testOutput));
                                }
                                else
                                {
                                    // The text is rendered to a bitmap, drawn at p and at p minus
                                    // the chart height, then disposed.
                                    var bmpText = RAPrinter.DrawTextForPrint(tscale, testOutput, Constant.PrintYTChartHeight, true);
                                    ds.DrawImage(bmpText, 0, p);
                                    ds.DrawImage(bmpText, 0, p - Constant.PrintYTChartHeight); // チャンネルが切り替わるときのために2つめを作っておく
                                    bmpText.Dispose();
                                }
                            }

                            #endregion 追記テキストの印刷
                            // Page numbers at an annotation boundary: Left is only honoured in
                            // playback, and Center is skipped in PDF mode. The number is global
                            // index × printXRateNum / PrintAnotaionInterval + 1; for example, 1200
                            // × 1 / 600 + 1 gives 3.
                            if ((forSaisei && ViewModel.PrintPageNumberSaisei == RAPrinter.PrintPageNumberType.Left) 
                                || (ViewModel.PrintPageNumberSaisei == RAPrinter.PrintPageNumberType.Center && !pdfMode)
                                )
                            {
                                RAPrinter.DrawPageNo(ds, (int)(((PrintTotalSampleCount + i) * printXRateNum / Constant.PrintAnotaionInterval) + 1), 0, ViewModel.PrintPageNumberSaisei, ViewModel.PrintPageNumberPrintingLocationSaisei,
                                (float)(int)p, (float)Constant.PrintAnotaionInterval, tscale);
                                RAPrinter.DrawPageNo(ds, (int)(((PrintTotalSampleCount + i) * printXRateNum / Constant.PrintAnotaionInterval) + 1), 0, ViewModel.PrintPageNumberSaisei, ViewModel.PrintPageNumberPrintingLocationSaisei,
                                    (float)((int)p - Constant.PrintYTChartHeight), (float)Constant.PrintAnotaionInterval, tscale);
                            }
                        }

                        // 5分ごとにPage
                        if ((PrintTotalSampleCount + i) % (Constant.PrintAnotaionInterval / printXRateNum) == 2000 / printXRateNum)   // 2000 = 200ms
                        {
                            // Fires at a fixed phase, 2000 / printXRateNum samples into each
                            // annotation interval, rather than at the boundary.
                            float p = PrintYtXpos + i * (float)tscale * printXRateNum;

                            #region ページNo.印刷

                            // Right-side page numbers are drawn only outside PDF mode, at this
                            // offset point.
                            if (ViewModel.PrintPageNumber == RAPrinter.PrintPageNumberType.Right && !pdfMode)
                            {
                                // The span passed is the interval less 2000, which matches the
                                // offset this point sits at.
                                RAPrinter.DrawPageNo(ds, (int)(((PrintTotalSampleCount + i) * printXRateNum / Constant.PrintAnotaionInterval) + 1), 0, ViewModel.PrintPageNumberSaisei, ViewModel.PrintPageNumberPrintingLocationSaisei,
                                    (float)(int)p, (float)(Constant.PrintAnotaionInterval - 2000), tscale);
                                RAPrinter.DrawPageNo(ds, (int)(((PrintTotalSampleCount + i) * printXRateNum / Constant.PrintAnotaionInterval) + 1), 0, ViewModel.PrintPageNumberSaisei, ViewModel.PrintPageNumberPrintingLocationSaisei,
                                    (float)((int)p - Constant.PrintYTChartHeight), (float)(Constant.PrintAnotaionInterval - 2000), tscale);
                            }

                            #endregion ページNo.印刷
                        }
                    }
                }
            }
        }
    }
}
