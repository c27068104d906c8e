/*
 * Renders one block of sampled records onto PrintPauseCanvas as a Y-T chart page.
 * PrintYTChartManualNormal works in two passes. The first pass turns each displayed channel's
 * samples into Win2D path geometries and stores them by a running index in PrintPauseYTGeometries
 * and PrintPauseYToverGeometries. The second pass, under printLock, walks the channels in the same
 * order and strokes those geometries through a rotated page transform. Compare channels become up
 * to eight stepped bit traces, and other channels become a polyline split into in-range and
 * clamped parts. Channel marks, trigger marks and X axis labels follow, using fields such as
 * chMarkPrinting, chMarkIndex, chMarkCount and printTotalSampleCount that persist between calls.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Brushes;
using Microsoft.Graphics.Canvas.Geometry;
using Microsoft.Graphics.Canvas.Text;
using Microsoft.Graphics.Canvas.UI;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Omniace.Models;
using Omniace.Modules;
using Omniace.ViewModels;
using System;
using System.Numerics;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Graphics.Display;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.UI;
using Windows.UI.Text;
using Windows.UI.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    public sealed partial class UctlYt : UserControl
    {
        /// <summary>
        /// Each record in sampleData is sampleSize bytes long. A channel's value sits at its
        /// PacketPosNormal offset, or at PacketPosAllOnNormal when monitorMode is set. Sample n is
        /// drawn at x = YTChartHztPoint - sampleCount + n, so the block is right-aligned: with 600
        /// samples the first lands at YTChartHztPoint - 600 and the last at YTChartHztPoint - 1.
        /// </summary>
        private void PrintYTChartManualNormal(byte[] sampleData, int sampleCount, Sheet sheet, int sampleSize, bool monitorMode, bool drawTrg, bool trigSyncMode, long pos, long memTrgPos, SamplingTime samplingTime, bool printXAxsis)
        {
            // A buffer too short for the announced records, or an empty block, returns before any
            // geometry is replaced or drawn, so the canvas keeps its previous content.
            if (sampleData.Length < sampleCount * sampleSize) return;
            if (sampleCount == 0) return;

            Matrix3x2 chMarkMatrix = moveMx * preMx * currentMx;
            // Smallest sample index whose x under chMarkMatrix is not negative when M11 is
            // positive, kept within 0..sampleCount.
            int start = (int)Math.Ceiling(-chMarkMatrix.M31 / chMarkMatrix.M11);
            if (start < 0) start = 0;
            if (start > sampleCount) start = sampleCount;

            int end = sampleCount;
            // q is the running x position of the current trace; it is reset for every channel and
            // every bit so all traces start at the same column.
            int q = Constant.YTChartHztPoint - sampleCount;
            float k;

            k = Constant.YTChartHztPoint / chMarkMatrix.M11;

            // Channel-mark positions are collected while geometries are built and drawn after the
            // traces; each array has room for one entry per possible slot channel.
            float[] chMarkPosYArray = new float[Constant.SlotNum * Constant.MaxChNum];
            int[] chMarkPosXArray = new int[Constant.SlotNum * Constant.MaxChNum];
            Channel[] chMarkChannelArray = new Channel[Constant.SlotNum * Constant.MaxChNum];

            float value = 0;

            // In the ordinary-channel branch, upperPos holds the x and lowerPos the y of the last
            // point added, so a new figure can restart exactly where the previous one stopped.
            float upperPos = 0, lowerPos = 0;
            int currentIndex = 0;
            Rect valueRect;
 
            // Channels are processed in DisplayChannels order up to ChannelCount, and currentIndex
            // advances in step so each channel's geometries occupy consecutive slots.
            for (int i = 0; i < sheet.ChannelCount; i++)
            {
                q = Constant.YTChartHztPoint - sampleCount;
                // overFlg[0] records whether the last point was in range (0), clamped at the
                // maximum (1) or clamped at the minimum (2); it must start at 0 for each channel.
                overFlg[0] = 0;
                overFlg[1] = 0;
                // Compare channels carry eight one-bit signals in one byte per record; each
                // visible bit gets its own stepped trace.
                if (sheet.DisplayChannels[i].Type == ModuleRA30_105Channel.CompareChType)
                {
                    byte upperData = 0, lowerData = 0;
                    int upperBitValue = 0, lowerBitValue = 0;
                    float bitWidth = Constant.PrintYTImageWidth / 8;
                    ModuleRA30_105Channel ch = sheet.DisplayChannels[i] as ModuleRA30_105Channel;
                    bool[] v = new bool[8] { false, false, false, false, false, false, false, false };
                    // The returned visibility array is indexed by bit 0..7 below.
                    v = ch.GetSignalVisibilityForYT();
                    float scale = 0;
                    float zeroPos = 0;

                    for (int b = 0; b < 8; b++)
                    {
                        double viewMin;
                        double viewMax;
                        // Window of bit b in view units: in 1-bit mode every bit spans the whole
                        // range; in 8-bit mode bit b takes the eighth starting at (7 - b)/8. With
                        // ViewPosition 0.5, ViewRange 1 and DispAmp 1, bit 7 gets 0..0.125 and bit
                        // 0 gets 0.875..1. A bit is traced only when visible and its window
                        // overlaps 0..1; the drawing pass repeats this exact test so currentIndex
                        // lines up.
                        if (ch.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                        {
                            viewMin = ch.ViewPosition - ch.ViewRange / 2;
                            viewMax = viewMin + ch.ViewRange * ch.DispAmp;
                        }
                        else
                        {
                            viewMin = ch.ViewPosition - ch.ViewRange / 2 + ch.ViewRange * (7 - b) / 8;
                            viewMax = viewMin + ch.ViewRange * ch.DispAmp / 8;
                        }

                        if (v[b] && !(viewMin > 1 || viewMax < 0))
                        {
                            // DummyPath becomes a one-point figure stored in the over-geometry
                            // slot, so both arrays get a fresh entry at each index; for compare
                            // channels the drawing pass strokes only the main geometry.
                            using (CanvasPathBuilder DummyPath = new CanvasPathBuilder(PrintPauseCanvas))
                            {
                                using (CanvasPathBuilder builder = new CanvasPathBuilder(PrintPauseCanvas))
                                {

                                    q = Constant.YTChartHztPoint - sampleCount;


                                    if (monitorMode)
                                    {
                                        // The first two records are read up front: upperData is
                                        // sample 0 and lowerData sample 1, and each loop step
                                        // slides this pair forward by one record.
                                        upperData = (byte)(sampleData[sheet.DisplayChannels[i].PacketPosAllOnNormal]);
                                        lowerData = (byte)(sampleData[sampleSize + sheet.DisplayChannels[i].PacketPosAllOnNormal]);
                                    }
                                    else
                                    {
                                        upperData = (byte)(sampleData[sheet.DisplayChannels[i].PacketPosNormal]);
                                        lowerData = (byte)(sampleData[sampleSize + sheet.DisplayChannels[i].PacketPosNormal]);
                                    }
                                    // Isolates bit b as 0 or 1; for example data 0b00000101 with b
                                    // = 2 gives (5 & 4) >> 2 = 1.
                                    upperBitValue = (upperData & (1 << b)) >> b;
                                    lowerBitValue = (lowerData & (1 << b)) >> b;

                                    float xValue = q;
                                    float xNextValue = q + 1;

                                    // In 8-bit mode the bit gets its own band of height
                                    // PrintYTImageWidth / 8, offset by (7 - b) bands, and the
                                    // channel-level PrintScale, PrintZeropos and AssignedArea
                                    // apply. In 1-bit mode the bit uses the full width, and b
                                    // selects its own scale, zero position and assigned area.
                                    if (ch.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._8bit)
                                    {
                                        bitWidth = Constant.PrintYTImageWidth / 8;
                                        upperPos = (7 - b) * bitWidth + upperBitValue * bitWidth * (float)ch.DispAmp;
                                        lowerPos = (7 - b) * bitWidth + lowerBitValue * bitWidth * (float)ch.DispAmp;
                                        scale = ch.PrintScale;
                                        zeroPos = ch.PrintZeropos;
                                        // valueRect covers the channel's assigned rows, widened by
                                        // one pixel above and below, and is passed to
                                        // LimitDrawLogic with each computed position.
                                        valueRect = new Rect(0, ch.AssignedArea.RowRangeOffset * Constant.PrintLineHeight + Constant.PrintYTBottomMargin - 1, Constant.PrintYTChartHeight, ch.AssignedArea.RowNumber * Constant.PrintLineHeight + 2);
                                        // Maps a band position to a page coordinate as position *
                                        // -scale + (1 - zeroPos) * PrintYTImageWidth +
                                        // PrintYTBottomMargin, the same mapping originalMx applies
                                        // to ordinary channels at draw time.
                                        upperPos = LimitDrawLogic(upperPos * -scale + (1 - zeroPos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, valueRect);
                                        lowerPos = LimitDrawLogic(lowerPos * -scale + (1 - zeroPos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, valueRect);
                                    }
                                    else
                                    {
                                        bitWidth = Constant.PrintYTImageWidth;
                                        upperPos = upperBitValue * bitWidth * (float)ch.DispAmp;
                                        lowerPos = lowerBitValue * bitWidth * (float)ch.DispAmp;
                                        scale = ch.ChannelPrintScale[b];
                                        zeroPos = ch.ChannelPrintZeropos[b];

                                        switch (b)
                                        {
                                            case 0:
                                            default:
                                                valueRect = new Rect(0, ch.ChannelCh1AssignedArea.RowRangeOffset * Constant.PrintLineHeight + Constant.PrintYTBottomMargin - 1, Constant.PrintYTChartHeight, ch.ChannelCh1AssignedArea.RowNumber * Constant.PrintLineHeight + 2);
                                                upperPos = LimitDrawLogic(upperPos * -scale + (1 - zeroPos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, valueRect);
                                                lowerPos = LimitDrawLogic(lowerPos* -scale + (1 - zeroPos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, valueRect);
                                                break;
                                            case 1:
                                                valueRect = new Rect(0, ch.ChannelCh2AssignedArea.RowRangeOffset * Constant.PrintLineHeight + Constant.PrintYTBottomMargin - 1, Constant.PrintYTChartHeight, ch.ChannelCh2AssignedArea.RowNumber * Constant.PrintLineHeight + 2);
                                                upperPos = LimitDrawLogic(upperPos * -scale + (1 - zeroPos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, valueRect);
                                                lowerPos = LimitDrawLogic(lowerPos * -scale + (1 - zeroPos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, valueRect);
                                                break;
                                            case 2:
                                                valueRect = new Rect(0, ch.ChannelCh3AssignedArea.RowRangeOffset * Constant.PrintLineHeight + Constant.PrintYTBottomMargin - 1, Constant.PrintYTChartHeight, ch.ChannelCh3AssignedArea.RowNumber * Constant.PrintLineHeight + 2);
                                                upperPos = LimitDrawLogic(upperPos * -scale + (1 - zeroPos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, valueRect);
                                                lowerPos = LimitDrawLogic(lowerPos * -scale + (1 - zeroPos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, valueRect);
                                                break;
                                            case 3:
                                                valueRect = new Rect(0, ch.ChannelCh4AssignedArea.RowRangeOffset * Constant.PrintLineHeight + Constant.PrintYTBottomMargin - 1, Constant.PrintYTChartHeight, ch.ChannelCh4AssignedArea.RowNumber * Constant.PrintLineHeight + 2);
                                                upperPos = LimitDrawLogic(upperPos * -scale + (1 - zeroPos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, valueRect);
                                                lowerPos = LimitDrawLogic(lowerPos * -scale + (1 - zeroPos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, valueRect);
                                                break;
                                            case 4:
                                                valueRect = new Rect(0, ch.ChannelCh5AssignedArea.RowRangeOffset * Constant.PrintLineHeight + Constant.PrintYTBottomMargin - 1, Constant.PrintYTChartHeight, ch.ChannelCh5AssignedArea.RowNumber * Constant.PrintLineHeight + 2);
                                                upperPos = LimitDrawLogic(upperPos * -scale + (1 - zeroPos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, valueRect);
                                                lowerPos = LimitDrawLogic(lowerPos * -scale + (1 - zeroPos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, valueRect);
                                                break;
                                            case 5:
                                                valueRect = new Rect(0, ch.ChannelCh6AssignedArea.RowRangeOffset * Constant.PrintLineHeight + Constant.PrintYTBottomMargin - 1, Constant.PrintYTChartHeight, ch.ChannelCh6AssignedArea.RowNumber * Constant.PrintLineHeight + 2);
                                                upperPos = LimitDrawLogic(upperPos * -scale + (1 - zeroPos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, valueRect);
                                                lowerPos = LimitDrawLogic(lowerPos * -scale + (1 - zeroPos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, valueRect);
                                                break;
                                            case 6:
                                                valueRect = new Rect(0, ch.ChannelCh7AssignedArea.RowRangeOffset * Constant.PrintLineHeight + Constant.PrintYTBottomMargin - 1, Constant.PrintYTChartHeight, ch.ChannelCh7AssignedArea.RowNumber * Constant.PrintLineHeight + 2);
                                                upperPos = LimitDrawLogic(upperPos * -scale + (1 - zeroPos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, valueRect);
                                                lowerPos = LimitDrawLogic(lowerPos * -scale + (1 - zeroPos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, valueRect);
                                                break;
                                            case 7:
                                                valueRect = new Rect(0, ch.ChannelCh8AssignedArea.RowRangeOffset * Constant.PrintLineHeight + Constant.PrintYTBottomMargin - 1, Constant.PrintYTChartHeight, ch.ChannelCh8AssignedArea.RowNumber * Constant.PrintLineHeight + 2);
                                                upperPos = LimitDrawLogic(upperPos * -scale + (1 - zeroPos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, valueRect);
                                                lowerPos = LimitDrawLogic(lowerPos * -scale + (1 - zeroPos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, valueRect);
                                                break;
                                        }
                                    }

                                    // Each sample becomes a one-pixel horizontal step at the old
                                    // level, plus a vertical edge at the step's right end only
                                    // when the bit differs in the next sample.
                                    builder.BeginFigure(xValue, upperPos);
                                    builder.AddLine(xNextValue, upperPos);
                                    if (upperBitValue != lowerBitValue) builder.AddLine(xNextValue, lowerPos);
                                    // Shifting the pair makes this record the old level for the
                                    // next step.
                                    upperData = lowerData;
                                    q++;
                                    // The loop reads record j + 1 and stops at end - 2, so records
                                    // 0 through sampleCount - 1 are each visited once and
                                    // sampleCount - 1 steps are drawn.
                                    for (int j = 1; j < end - 1; j++)
                                    {
                                        if (monitorMode)
                                        {
                                            lowerData = (byte)sampleData[sampleSize * (j + 1) + sheet.DisplayChannels[i].PacketPosAllOnNormal];
                                        }
                                        else
                                        {
                                            lowerData = (byte)sampleData[sampleSize * (j + 1) + sheet.DisplayChannels[i].PacketPosNormal];
                                        }
                                        upperBitValue = (upperData & (1 << b)) >> b;
                                        lowerBitValue = (lowerData & (1 << b)) >> b;


                                        xValue = q;
                                        xNextValue = q + 1;

                                        // scale, zeroPos, bitWidth and valueRect are not
                                        // recomputed here; they keep the values set for this bit
                                        // before the loop, so that setup must stay ahead of the
                                        // loop.
                                        if (ch.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._8bit)
                                        {
                                            upperPos = (7 - b) * bitWidth + upperBitValue * bitWidth * (float)ch.DispAmp;
                                            lowerPos = (7 - b) * bitWidth + lowerBitValue * bitWidth * (float)ch.DispAmp;
                                        }
                                        else
                                        {
                                            upperPos = upperBitValue * bitWidth * (float)ch.DispAmp;
                                            lowerPos = lowerBitValue * bitWidth * (float)ch.DispAmp;
                                        }

                                        upperPos = LimitDrawLogic(upperPos * -scale + (1 - zeroPos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, valueRect);
                                        lowerPos = LimitDrawLogic(lowerPos * -scale + (1 - zeroPos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, valueRect);

                                        builder.AddLine(xNextValue, upperPos);
                                        if (upperBitValue != lowerBitValue) builder.AddLine(xNextValue, lowerPos);

                                        upperData = lowerData;
                                        q++;
                                    }
                                    // CanvasFigureLoop.Open leaves the trace unclosed, so no
                                    // segment joins its last point back to its first.
                                    builder.EndFigure(CanvasFigureLoop.Open);

                                    DummyPath.BeginFigure(0, 0);
                                    DummyPath.EndFigure(CanvasFigureLoop.Open);
                                    // Slots are reused across calls, so the previous geometry is
                                    // disposed before being replaced.
                                    PrintPauseYTGeometries[currentIndex]?.Dispose();
                                    PrintPauseYTGeometries[currentIndex] = CanvasGeometry.CreatePath(builder);

                                    PrintPauseYToverGeometries[currentIndex]?.Dispose();
                                    PrintPauseYToverGeometries[currentIndex] = CanvasGeometry.CreatePath(DummyPath);

                                    // currentIndex advances only for bits that were traced,
                                    // matching the drawing pass.
                                    currentIndex++;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // builder collects stretches clamped at ViewMaxWithGraph or ViewMinWithGraph
                    // and ends up in the over-geometry slot; builder2 collects in-range stretches
                    // and ends up in the main slot.
                    using (CanvasPathBuilder builder = new CanvasPathBuilder(PrintPauseCanvas))
                    {
                        using (CanvasPathBuilder builder2 = new CanvasPathBuilder(PrintPauseCanvas))
                        {
                            if (monitorMode)
                            {
                                // Only 2- and 4-byte widths are decoded, as signed integers in
                                // machine byte order starting at the channel's offset.
                                switch (sheet.DisplayChannels[i].ByteWidth)
                                {
                                    case 2: value = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[i].PacketPosAllOnNormal); break;
                                    case 4: value = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[i].PacketPosAllOnNormal); break;
                                    default: break;
                                }
                            }
                            else
                            {
                                switch (sheet.DisplayChannels[i].ByteWidth)
                                {
                                    case 2: value = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[i].PacketPosNormal); break;
                                    case 4: value = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[i].PacketPosNormal); break;
                                    default: break;
                                }
                            }

                            // Inversion is applied before the range test, so clamping works on the
                            // inverted value.
                            value = sheet.DisplayChannels[i].WaveInversion ? -value : value;

                            // The first point opens a figure in whichever builder matches its
                            // range state.
                            if (value > sheet.DisplayChannels[i].ViewMaxWithGraph)
                            {
                                value = sheet.DisplayChannels[i].ViewMaxWithGraph;
                                builder.BeginFigure(q, value);
                                upperPos = q;
                                lowerPos = value;
                                overFlg[0] = 1;
                            }
                            else if (value < sheet.DisplayChannels[i].ViewMinWithGraph)
                            {
                                value = sheet.DisplayChannels[i].ViewMinWithGraph;
                                builder.BeginFigure(q, value);
                                upperPos = q;
                                lowerPos = value;
                                overFlg[0] = 2;
                            }
                            else
                            {
                                builder2.BeginFigure(q, value);
                                upperPos = q;
                                lowerPos = value;
                                overFlg[0] = 0;
                            }

                            // The first channel mark of a block goes to sample 0 of the channel at
                            // chMarkIndex, and only while no mark has been recorded yet.
                            if (chMarkPrinting && i == chMarkIndex && chMarkCount == 0)
                            {
                                chMarkPosYArray[chMarkCount] = value;
                                chMarkPosXArray[chMarkCount] = q;
                                chMarkChannelArray[chMarkCount] = sheet.DisplayChannels[i];
                                chMarkCount++;

                                // chMarkIndex moves to the next channel that maps to a graph name,
                                // is visible, is not a compare channel and lies in a graph below
                                // the monitor division count. If none remains, channel marks stop.
                                // Later channels are processed afterwards in this same outer loop,
                                // so the next mark can land within this block.
                                chMarkIndex++;
                                int k2 = chMarkIndex;
                                for (; k2 < sheet.ChannelCount; k2++)
                                {
                                    GraphSetting.GraphName gName;
                                    if (GraphSetting.ConvertAreaName2GraphName(sheet.DisplayChannels[k2].AssignedAreaName, out gName) && sheet.DisplayChannels[k2].ChannelVisibility && sheet.DisplayChannels[k2].Type != ModuleRA30_105Channel.CompareChType)
                                    {
                                        if ((int)gName < ViewModel.GraphSetting_Monitor.DivisionNumber)
                                        {
                                            chMarkIndex = k2;
                                            break;
                                        }
                                    }
                                }
                                if (k2 == sheet.ChannelCount) chMarkPrinting = false;

                            }

                            // Each further sample moves one column right. Staying in a state
                            // extends the current figure. Entering a clamp from in range extends
                            // builder2 to the clamped point, ends it and starts builder there.
                            // Leaving a clamp ends builder and starts builder2 at the last clamped
                            // point. With ViewMaxWithGraph 100 and samples 50, 150, 60, builder2
                            // gets (q,50)-(q+1,100), builder starts at (q+1,100), then builder2
                            // gets (q+1,100)-(q+2,60).
                            for (int j = 1; j < end; j++)
                            {
                                try
                                {
                                    if (monitorMode)
                                    {
                                        switch (sheet.DisplayChannels[i].ByteWidth)
                                        {
                                            case 2: value = BitConverter.ToInt16(sampleData, sampleSize * j + sheet.DisplayChannels[i].PacketPosAllOnNormal); break;
                                            case 4: value = BitConverter.ToInt32(sampleData, sampleSize * j + sheet.DisplayChannels[i].PacketPosAllOnNormal); break;
                                            default: break;
                                        }
                                    }
                                    else
                                    {
                                        switch (sheet.DisplayChannels[i].ByteWidth)
                                        {
                                            case 2: value = BitConverter.ToInt16(sampleData, sampleSize * j + sheet.DisplayChannels[i].PacketPosNormal); break;
                                            case 4: value = BitConverter.ToInt32(sampleData, sampleSize * j + sheet.DisplayChannels[i].PacketPosNormal); break;
                                            default: break;
                                        }
                                    }
                                    value = sheet.DisplayChannels[i].WaveInversion ? -value : value;

                                    q++;
                                    if (value > sheet.DisplayChannels[i].ViewMaxWithGraph)
                                    {
                                        value = sheet.DisplayChannels[i].ViewMaxWithGraph;
                                        if (overFlg[0] == 1)
                                        {
                                            builder.AddLine(q, value);
                                            upperPos = q;
                                            lowerPos = value;
                                        }
                                        else if (overFlg[0] == 2)
                                        {
                                            // A jump straight from the minimum clamp to the
                                            // maximum is drawn as its own short in-range segment
                                            // in builder2, then a new clamped figure starts at the
                                            // maximum.
                                            builder.EndFigure(CanvasFigureLoop.Open);
                                            builder2.BeginFigure(upperPos, lowerPos);
                                            builder2.AddLine(q, value);
                                            builder2.EndFigure(CanvasFigureLoop.Open);
                                            builder.BeginFigure(q, value);
                                            upperPos = q;
                                            lowerPos = value;
                                        }
                                        else
                                        {
                                            builder2.AddLine(q, value);
                                            builder2.EndFigure(CanvasFigureLoop.Open);
                                            builder.BeginFigure(q, value);
                                            upperPos = q;
                                            lowerPos = value;
                                        }
                                        overFlg[0] = 1;
                                    }
                                    else if (value < sheet.DisplayChannels[i].ViewMinWithGraph)
                                    {
                                        value = sheet.DisplayChannels[i].ViewMinWithGraph;
                                        if (overFlg[0] == 1)
                                        {
                                            // The mirror case: a jump from the maximum clamp to
                                            // the minimum gets its own builder2 segment before a
                                            // new clamped figure starts.
                                            builder.EndFigure(CanvasFigureLoop.Open);
                                            builder2.BeginFigure(upperPos, lowerPos);
                                            builder2.AddLine(q, value);
                                            builder2.EndFigure(CanvasFigureLoop.Open);
                                            builder.BeginFigure(q, value);
                                            upperPos = q;
                                            lowerPos = value;
                                        }
                                        else if (overFlg[0] == 2)
                                        {
                                            builder.AddLine(q, value);
                                            upperPos = q;
                                            lowerPos = value;
                                        }
                                        else
                                        {
                                            builder2.AddLine(q, value);
                                            builder2.EndFigure(CanvasFigureLoop.Open);
                                            builder.BeginFigure(q, value);
                                            upperPos = q;
                                            lowerPos = value;
                                        }
                                        overFlg[0] = 2;
                                    }
                                    else
                                    {
                                        if (overFlg[0] == 1)
                                        {
                                            // builder2 restarts at the last clamped point so the
                                            // return into range is drawn without a gap; that
                                            // figure stays open for following samples.
                                            builder.EndFigure(CanvasFigureLoop.Open);
                                            builder2.BeginFigure(upperPos, lowerPos);
                                            builder2.AddLine(q, value);
                                            upperPos = q;
                                            lowerPos = value;
                                        }
                                        else if (overFlg[0] == 2)
                                        {
                                            builder.EndFigure(CanvasFigureLoop.Open);
                                            builder2.BeginFigure(upperPos, lowerPos);
                                            builder2.AddLine(q, value);
                                            upperPos = q;
                                            lowerPos = value;
                                        }
                                        else
                                        {
                                            builder2.AddLine(q, value);
                                            upperPos = q;
                                            lowerPos = value;
                                        }
                                        overFlg[0] = 0;
                                    }

                                    // Later marks fall every 50 samples: mark number n is recorded
                                    // at j = 50 * n on the channel chMarkIndex points to, so
                                    // successive marks step across channels and along the time
                                    // axis.
                                    if (chMarkPrinting && i == chMarkIndex && chMarkCount * 50 == j)
                                    {
                                        chMarkPosYArray[chMarkCount] = value;
                                        chMarkPosXArray[chMarkCount] = q;
                                        chMarkChannelArray[chMarkCount] = sheet.DisplayChannels[i];
                                        chMarkCount++;

                                        chMarkIndex++;
                                        int k2 = chMarkIndex;
                                        for (; k2 < sheet.ChannelCount; k2++)
                                        {
                                            GraphSetting.GraphName gName;
                                            if (GraphSetting.ConvertAreaName2GraphName(sheet.DisplayChannels[k2].AssignedAreaName, out gName) && sheet.DisplayChannels[k2].ChannelVisibility && sheet.DisplayChannels[k2].Type != ModuleRA30_105Channel.CompareChType)
                                            {
                                                if ((int)gName < ViewModel.GraphSetting_Monitor.DivisionNumber)
                                                {
                                                    chMarkIndex = k2;
                                                    break;
                                                }
                                            }
                                        }
                                        if (k2 == sheet.ChannelCount) chMarkPrinting = false;

                                    }
                                }
                                catch (Exception)
                                {
                                    // The handler only rethrows, so an exception such as an
                                    // out-of-range read propagates unchanged.
                                    throw;
                                }
                            }
                            // Whichever builder holds the still-open last figure is ended;
                            // overFlg[0] says which one.
                            if (overFlg[0] != 0)
                            {
                                builder.EndFigure(CanvasFigureLoop.Open);
                            }
                            else
                            {
                                builder2.EndFigure(CanvasFigureLoop.Open);
                            }

                            // The y values in these geometries are raw sample values; scaling to
                            // the page happens only when drawing, through originalMx.
                            PrintPauseYTGeometries[currentIndex]?.Dispose();
                            PrintPauseYTGeometries[currentIndex] = CanvasGeometry.CreatePath(builder2);

                            PrintPauseYToverGeometries[currentIndex]?.Dispose();
                            PrintPauseYToverGeometries[currentIndex] = CanvasGeometry.CreatePath(builder);

                            // currentIndex advances for every ordinary channel, visible or not,
                            // matching the drawing pass.
                            currentIndex++;

                        }
                    }

                }
            }
            Matrix3x2 reverseMatrix = Matrix3x2.CreateScale(-1, 1);


            // Drawing to PrintPauseCanvas is serialized with any other code holding printLock.
            lock (printLock)
            {
                using (CanvasDrawingSession session = PrintPauseCanvas.CreateDrawingSession())
                {
                    Matrix3x2 chMarkRevMatrix = originalMx * moveMx * preMx * currentMx * reverseMatrix;

                    Matrix3x2 scaleMx = Matrix3x2.CreateScale(1, 1);
                    // Together these map a chart point (x, y) to page point (1728 - y, x). The
                    // quarter turn sends (x, y) to (-y, x) and the translation adds 1728 to the
                    // first coordinate, so samples advance along the page's second axis and values
                    // run across the first; scaleMx is the identity.
                    Matrix3x2 rotateMx = Matrix3x2.CreateRotation((float)Math.PI / 2);
                    Matrix3x2 posMx = Matrix3x2.CreateTranslation(1728, 0);
                    session.Transform = (rotateMx * posMx * scaleMx);

                    //チャートデータの描画
                    currentIndex = 0;
                    // This pass must visit channels and bits in exactly the order of the building
                    // pass, since geometries are fetched by the same running index.
                    for (int i = 0; i < sheet.ChannelCount; i++)
                    {
                        if (sheet.DisplayChannels[i].Type == ModuleRA30_105Channel.CompareChType)
                        {
                            ModuleRA30_105Channel ch = sheet.DisplayChannels[i] as ModuleRA30_105Channel;
                            bool[] v = new bool[8] { false, false, false, false, false, false, false, false };
                            v = ch.GetSignalVisibilityForYT();
                            for (int b = 0; b < 8; b++)
                            {
                                double viewMin;
                                double viewMax;
                                if (ch.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                {
                                    viewMin = ch.ViewPosition - ch.ViewRange / 2;
                                    viewMax = viewMin + ch.ViewRange * ch.DispAmp;
                                }
                                else
                                {
                                    viewMin = ch.ViewPosition - ch.ViewRange / 2 + ch.ViewRange * (7 - b) / 8;
                                    viewMax = viewMin + ch.ViewRange * ch.DispAmp / 8;
                                }

                                if (v[b] && !(viewMin > 1 || viewMax < 0))
                                {
                                    // Compare geometries already hold page coordinates and are
                                    // stroked without an extra transform, at YTChartLienWidth.
                                    session.DrawGeometry(PrintPauseYTGeometries[currentIndex], Colors.Black, (float)Constant.YTChartLienWidth, strokeStyle);
                                    currentIndex++;
                                }
                            }
                        }
                        else
                        {
                            if (sheet.DisplayChannels[i].GetChannelVisibilityForYT())
                            {
                                // originalMx maps (x, v) to (x, -PrintScale * v + (1 -
                                // PrintZeropos) * PrintYTImageWidth + PrintYTBottomMargin),
                                // matching the compare-bit mapping. It is a field, so the last
                                // drawn channel's matrix remains after this call.
                                originalMx = new Matrix3x2(1, 0, 0, -sheet.DisplayChannels[i].PrintScale, 0, (1 - sheet.DisplayChannels[i].PrintZeropos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin);
                                chMarkRevMatrix = originalMx;
                                session.DrawGeometry(PrintPauseYTGeometries[currentIndex].Transform(chMarkRevMatrix), Colors.Black, 1, strokeStyle);
                                session.DrawGeometry(PrintPauseYToverGeometries[currentIndex].Transform(chMarkRevMatrix), Colors.Black, 1, strokeStyle);
                            }
                            // Hidden channels still consume their index, matching the building
                            // pass.
                            currentIndex++;
                        }
                    }


                    //チャートマークの表示
                    if (chMarkCount > 0)
                    {
                        for (int i = 0; i < chMarkCount; i++)
                        {
                            // With mult at 1, each multiply or divide by it leaves the value
                            // unchanged.
                            int mult = 1;
                            chMarkPosY = chMarkPosYArray[i];
                            // The mark's sample column is offset by printYtXpos.
                            chMarkPosX = chMarkPosXArray[i] + printYtXpos / mult;

                            Channel ch = chMarkChannelArray[i];
                            // The label is the one-based slot number and the channel's view
                            // number; SlotNo 0 and ChNoForView 3 give "1-3".
                            string name = (ch.SlotNo + 1).ToString() + "-" + ch.ChNoForView.ToString();
                            // x is the mark's position across the page: the sample value times
                            // PrintScale, plus the zero position and PrintChMarkMarginY, rounded
                            // up to a whole multiple of PrintLineSpacing, then shifted by
                            // PrintYTBottomMargin. With a spacing of 8, a raw sum of 21 rounds up
                            // to 24.
                            float x = (float)Math.Ceiling((chMarkPosY * ch.PrintScale + ch.PrintZeropos * Constant.PrintYTImageWidth + Constant.PrintChMarkMarginY)/ Constant.PrintLineSpacing) * Constant.PrintLineSpacing + Constant.PrintYTBottomMargin;
                            // y starts the mark of length PrintChMarkWidth so it is centred 25
                            // pixels past the sample's column, and wraps back by one chart height
                            // when it runs past the end.
                            float y = (chMarkPosX + 25 - Constant.PrintChMarkWidth / 2) * mult;
                            if (y >= Constant.PrintYTChartHeight) y -= Constant.PrintYTChartHeight;
                            float h = Constant.PrintChMarkWidth * mult;

                            // Marks that would fall outside the chart band across the page are
                            // skipped.
                            if (x >= Constant.PrintYTBottomMargin && x < Constant.PrintYTChartWidth - Constant.PrintTextTopMargin)
                            {
                                // The rounded rectangle is drawn untransformed. The label is drawn
                                // with the rotated page transform, and the page transform is then
                                // restored so later drawing is not affected.
                                session.Transform = Matrix3x2.CreateScale(1f, 1f);
                                session.DrawRoundedRectangle(x, y, (float)Constant.PrintLineSpacing, h, (float)Constant.PrintChMarkRadius, Constant.PrintChMarkRadius * mult / 0.8f, Colors.Black);
                                using (CanvasTextLayout markTextLayoutForPrint = new CanvasTextLayout(printTmpCanvas, name, printScaleFormat, 50, Constant.PrintYTChartWidth))
                                {
                                    Matrix3x2 textScaleMx = Matrix3x2.CreateScale(1, mult);
                                    Matrix3x2 textRotateMx = Matrix3x2.CreateRotation((float)Math.PI / 2);
                                    Matrix3x2 textPosMx = Matrix3x2.CreateTranslation(1728, 0);
                                    session.Transform = textRotateMx * textPosMx * textScaleMx;
                                    // Under the rotated transform a text point (tx, ty) lands on
                                    // page point (1728 - ty, tx), so these arguments put the label
                                    // at x + PrintTextPosAdj - 1 across the page and centre it
                                    // along the mark's length.
                                    session.DrawTextLayout(markTextLayoutForPrint, (y + (float)(h - markTextLayoutForPrint.DrawBounds.Width * mult) / 2) / mult, 1728 - x - Constant.PrintTextPosAdj + 1, Colors.Black);
                                    session.Transform = (rotateMx * posMx * scaleMx);
                                }
                            }
                        }
                    }


                    //IM測定のトリガーマークを描画する
                    if (drawTrg && ViewModel.PrintTriggerMarkEnableMonitor)
                    {
                        // Trigger flags come from the second-to-last byte of each record: bit 0
                        // draws the mark with trgTextLayoutForPrint and bit 1 with
                        // markTextLayoutForPrint. When both bits are set, both are drawn at the
                        // same place, in the sample's chart column and the row chosen by
                        // PrintTriggerMarkPrintingLocation.
                        for (int i = 0; i < sampleCount; i++)
                        {
                            int checkPos = sampleData[(i + 1) * sampleSize - 2];
                            if ((checkPos & 1) != 0)
                            {
                                // The mark shape is stretched 1.25 along the time axis and 0.8
                                // across it, then stroked and filled.
                                session.DrawGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), i + Constant.YTChartHztPoint - sampleCount, Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                                session.FillGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), i + Constant.YTChartHztPoint - sampleCount, Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                                session.DrawTextLayout(trgTextLayoutForPrint, i + Constant.YTChartHztPoint - sampleCount + 7, Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj, Colors.Black);
                            }
                            if ((checkPos & 2) != 0)
                            {
                                session.DrawGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), i + Constant.YTChartHztPoint - sampleCount, Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                                session.FillGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), i + Constant.YTChartHztPoint - sampleCount, Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                                session.DrawTextLayout(markTextLayoutForPrint, i + Constant.YTChartHztPoint - sampleCount + 7, Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj, Colors.Black);
                            }
                        }
                    }

                    //OM測定のトリガーマークを描画する
                    if (trigSyncMode && ViewModel.PrintTriggerMarkEnableMonitor)
                    {
                        // The synchronized trigger column is a 16-bit little-endian value in the
                        // two bytes just after the last record; bytes 0x34, 0x12 give 0x1234. The
                        // guard at the top counts only the records, so the caller must supply
                        // these two bytes.
                        long positionMem = sampleData[sampleCount * sampleSize + 1] * 0x100 + sampleData[sampleCount * sampleSize];
                        session.DrawGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), positionMem, Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                        session.FillGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), positionMem, Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                        session.DrawTextLayout(trgTextLayoutForPrint, positionMem, Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj, Colors.Black);
                    }

                    //YTチャートのX軸を描画
                    if (printXAxsis)
                    {
                        // Appending a 1.25 scale after the page transform stretches the text along
                        // the time axis; dividing the position by 1.25 cancels it for placement,
                        // so each label lands at column i - pos % 100.
                        session.Transform = session.Transform * Matrix3x2.CreateScale(1, 1.25f);
                        for (int i = 0; i < Constant.YTChartHztPoint; i++)
                        {
                            // A label is drawn wherever the running total sample count plus i is a
                            // multiple of 500; with printTotalSampleCount 1200 that is i = 300 and
                            // i = 800.
                            if ((printTotalSampleCount + i) % 500 == 0)
                            {
                                session.DrawText(MainPageViewModel.GetXAxisScaleString(samplingTime, i, 1, ViewModel.DisplayRateX_Den), (i - pos % 100) / 1.25f, Constant.PrintTextTopMargin + Constant.PrintLineSpacing * ViewModel.PrintXAxisPrintingLocation - Constant.PrintTextPosAdj, Colors.Black, printScaleFormat);
                            }
                        }
                    }
                }
            }
        }
    }
}
