/*
 * Renders one frame of the YT chart from a buffer of fixed-size sample records, in three passes.
 * The first pass turns each display channel's samples into Win2D path geometries and stores them
 * in PauseYTGeometries and PauseYToverGeometries under a running slot index. A packed bit channel
 * (Type 5) gets eight step traces; a 16- or 32-bit channel gets an in-range trace and a clamped
 * trace. The second pass, under frameRenderLock, draws those geometries into ytTmpFrameChart
 * through the shared zoom matrices, dimming unselected channels and drawing the selected one last.
 * The third pass, under renderLock, composes grid, range mask, time axis, trigger marks, that
 * frame image, search marks and cursors into ytCurrentChart.
 */
using System;
using Windows.Foundation;
using Windows.System;
using Windows.UI;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Omniace.Models;
using System.Numerics;
using MathNet.Numerics.LinearAlgebra;
using Microsoft.Graphics.Canvas.Geometry;
using System.Threading;
using Microsoft.Graphics.Canvas;
using Omniace.Modules;
using Omniace.ViewModels;
using Microsoft.Graphics.Canvas.Text;

namespace Omniace.UserControls
{
    public sealed partial class UctlYt : UserControl
    {
        /// <summary>
        /// Expects sampleData to hold sampleCount records of sampleSize bytes. Each channel's value
        /// sits at PacketPosAllOnNormal in monitor mode, otherwise at PacketPosNormal. With
        /// trigSyncMode, two further bytes after the records give a trigger position. pos is the
        /// absolute sample position matched to the chart's right edge (x = YTChartHztPoint) by the
        /// axis, grid and memory-trigger math. A negative memTrgPos draws no memory trigger mark.
        /// </summary>
        private void YTChartManualNormal(byte[] sampleData, int sampleCount, Sheet sheet, int sampleSize, bool monitorMode, bool drawTrg, bool trigSyncMode, long pos,
            long memTrgPos, SamplingTime samplingTime, Slot[] slots, bool rType = false)
        {
            // Checkpoint for the pacing sleeps. Each Thread.Sleep below waits for the time spent
            // since the last checkpoint, scaled by YtChannelDrawIntervalScale, and then resets it,
            // so a channel that took longer to build is followed by a longer pause.
            var SwElapsedMilliseconds = sw.ElapsedMilliseconds;

            // Leaves without touching any geometry or image when the buffer holds fewer than
            // sampleCount whole records or no graph setting exists, so the previously rendered
            // frame stays on screen.
            if (sampleData.Length < sampleCount * sampleSize || ViewModel.GraphSetting is null) { return; }

            // Horizontal zoom and pan transform. System.Numerics multiplies row vectors, so moveMx
            // is applied first and currentMx last. Only M11 (scale) and M31 (offset) matter for
            // the edge sample math below.
            var currentHztMatrix = moveMx * preMx * currentMx;

            int spos = sampleCount;
            // Chart x of the first sample, chosen so the last sample lands on YTChartHztPoint, or
            // one point left of it in monitor or rType mode. Example taking 1000 for
            // YTChartHztPoint and 200 samples: cpos is 801 and samples cover x 801..1000; with
            // monitorMode, 800..999.
            int cpos = Constant.YTChartHztPoint - (sampleCount - 1) - Convert.ToInt32(monitorMode | rType);
            // Offset from epos to the earlier sample used for edge interpolation; it becomes 0
            // when epos is clamped so both reads hit the same sample.
            int bpadj = 1;

            // Sample index under the chart's right edge after zoom, found by inverting x' = M11·x
            // + M31 at x' = YTChartHztPoint. Example with 1000 points, 200 samples, M11 = 2, M31 =
            // -800, not monitor mode: (800 + 1000) / 2 = 900, then 900 - (1000 - 200) = 100. With
            // an identity transform the result is sampleCount or more and is clamped below.
            int epos = (int)((-currentHztMatrix.M31 + Constant.YTChartHztPoint) / currentHztMatrix.M11) + Convert.ToInt32(monitorMode | rType) - (Constant.YTChartHztPoint - sampleCount);

            if (epos >= sampleCount)
            {
                // Clamps to the last sample; bpadj 0 makes the interpolated edge value equal that
                // sample's value.
                epos = sampleCount - 1;
                bpadj = 0;
            }

            float point = 0;
            float point1 = 0;
            float point2 = 0;

            // Index of the channel picked on the Y axis, or -1 when none matched; the final draw
            // pass reuses it as a geometry slot index.
            int pstate = -1;

            // Running geometry slot. A Type 5 channel uses eight consecutive slots and any other
            // channel uses one; the draw pass must advance it the same way to pick the matching
            // geometries.
            int yTCh = 0;
            // Per-channel value at the right edge, indexed by channel number, so ChannelCount must
            // not exceed YTChartWaveNum. It ends up copied into lastamp.
            float[] nowBuff = new float[Constant.YTChartWaveNum];


            //信号分描画部(S)
            for (int i = 0; i < sheet.ChannelCount; i++)
            {
                // Pacing sleep before each channel's geometry is built.
                Thread.Sleep((int)(Math.Max(sw.ElapsedMilliseconds - SwElapsedMilliseconds, 0) * Constant.YtChannelDrawIntervalScale));
                SwElapsedMilliseconds = sw.ElapsedMilliseconds;

                int cnt = cpos;
                // Per-channel clamp state for the analog state machine: 0 in range, 1 clamped at
                // the maximum, 2 clamped at the minimum.
                overFlg[0] = 0;
                overFlg[1] = 0;

                // Type 5 channels pack eight one-bit signals into one byte per sample, and each
                // bit j becomes its own step trace in its own slot.
                if (sheet.DisplayChannels[i].Type == 5)
                {//4bit 
                    byte buff = 0;
                    byte buff2 = 0;
                    int b = 0;
                    int b2 = 0;

                    float binaryDrawHeight = Constant.YTChartHeight / 8;

                    //1bit分のジオメトリを2bit分作成
                    for (int j = 0; j < 8; j++)
                    {
                        // Only pathBuilderWave receives the step trace. pathBuilderLine gets a
                        // single-point figure so the thick-stroke slot still holds a valid,
                        // empty-looking geometry.
                        using (var pathBuilderLine = new CanvasPathBuilder(ytTmpChart))
                        using (var pathBuilderWave = new CanvasPathBuilder(ytTmpChart))
                        {
                            // Relies on Type 5 channels being ModuleRA30_105Channel instances; the
                            // bit settings, scales and zero positions come from that type.
                            var channel = sheet.DisplayChannels[i] as ModuleRA30_105Channel;

                            cnt = cpos;

                            // Reads the channel byte of sample 0 and sample 1; the packet offset
                            // differs between monitor mode and normal mode.
                            if (monitorMode)
                            {
                                buff = sampleData[sheet.DisplayChannels[i].PacketPosAllOnNormal];
                                buff2 = sampleData[sampleSize + sheet.DisplayChannels[i].PacketPosAllOnNormal];
                            }
                            else
                            {
                                buff = sampleData[sheet.DisplayChannels[i].PacketPosNormal];
                                buff2 = sampleData[sampleSize + sheet.DisplayChannels[i].PacketPosNormal];
                            }

                            // Isolates bit j as 0 or 1. For example, byte 0b00000100 with j = 2
                            // gives 1, and with j = 3 gives 0.
                            b = (buff & (1 << j)) >> j;
                            b2 = (buff2 & (1 << j)) >> j;
                            var startPos = cnt;
                            var endPos = cnt + 1;

                            Rect clipRect;

                            // In 1-bit unit each bit has its own assigned area, scale and zero
                            // position and uses the full chart height. Otherwise all eight bits
                            // share the channel's area as eight stacked lanes of YTChartHeight/8.
                            if (channel.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                            {
                                switch (j)
                                {
                                    case 0: clipRect = GetChannelViewRange(channel.ChannelCh1AssignedArea); break;
                                    case 1: clipRect = GetChannelViewRange(channel.ChannelCh2AssignedArea); break;
                                    case 2: clipRect = GetChannelViewRange(channel.ChannelCh3AssignedArea); break;
                                    case 3: clipRect = GetChannelViewRange(channel.ChannelCh4AssignedArea); break;
                                    case 4: clipRect = GetChannelViewRange(channel.ChannelCh5AssignedArea); break;
                                    case 5: clipRect = GetChannelViewRange(channel.ChannelCh6AssignedArea); break;
                                    case 6: clipRect = GetChannelViewRange(channel.ChannelCh7AssignedArea); break;
                                    case 7: clipRect = GetChannelViewRange(channel.ChannelCh8AssignedArea); break;
                                    default: clipRect = GetChannelViewRange(channel.ChannelCh1AssignedArea); break;
                                }

                                binaryDrawHeight = Constant.YTChartHeight;
                                point = -((b) * binaryDrawHeight * (float)channel.DispAmp) * channel.ChannelViewScale[j] + (1 - channel.ChannelViewZeropos[j]) * Constant.YTChartHeight;
                                point1 = -((b2) * binaryDrawHeight * (float)channel.DispAmp) * channel.ChannelViewScale[j] + (1 - channel.ChannelViewZeropos[j]) * Constant.YTChartHeight;
                            }
                            else
                            {
                                clipRect = GetChannelViewRange(sheet.DisplayChannels[i]);

                                binaryDrawHeight = Constant.YTChartHeight / 8;
                                // Lane formula: bit 7 sits at the bottom lane and bit 0 at the
                                // top. With scale 1, zero position 0 and DispAmp 1, bit 0 high
                                // gives -(7h + h) + 8h = 0, the top edge; bit 7 low gives 8h, the
                                // bottom edge.
                                point = -(((7 - j) * binaryDrawHeight) + (b * binaryDrawHeight * (float)channel.DispAmp)) * channel.ViewScale + (1 - channel.ViewZeropos) * Constant.YTChartHeight;
                                point1 = -(((7 - j) * binaryDrawHeight) + (b2 * binaryDrawHeight * (float)channel.DispAmp)) * channel.ViewScale + (1 - channel.ViewZeropos) * Constant.YTChartHeight;
                            }

                            //書き込み領域の上端と下端を空け、ひとつ下のREC/REFビット (大分類が信号) の領域へ食い込まないようにクリップ! 
                            clipRect.Y -= Constant.YTChartCursorHeight;

                            // Both levels are limited against the clip band before they enter the
                            // path, so a scaled-up bit cannot draw outside its area.
                            point = (float)LimitDrawLogic(point, clipRect);
                            point1 = (float)LimitDrawLogic(point1, clipRect);

                            #region Magic number
                            //Magic number...
                            //ViewScaleはそのまま残し、直接ジオメトリ描画時に変動させるようにした
                            #endregion
                            pathBuilderWave.BeginFigure(startPos, point);
                            pathBuilderWave.AddLine(endPos, point);            // Draw horizntal L
                            if (b != b2)
                            {
                                pathBuilderWave.AddLine(endPos, point1);
                            }

                            // Slides the window forward: the byte just compared becomes the left
                            // sample of the next step.
                            buff = buff2;
                            cnt += 1;

                            // Each pass reads sample k+1, so with 200 samples k runs 1..198 and
                            // reads samples 2..199. Together with the first step this gives one
                            // step per sample gap, spanning x cpos to cpos+199.
                            for (int k = 1; k < spos - 1; k++)
                            {
                                if (monitorMode)
                                {
                                    buff2 = sampleData[sampleSize * (k + 1) + sheet.DisplayChannels[i].PacketPosAllOnNormal];
                                }
                                else
                                {
                                    buff2 = sampleData[sampleSize * (k + 1) + sheet.DisplayChannels[i].PacketPosNormal];
                                }
                                b = (buff & (1 << j)) >> j;
                                b2 = (buff2 & (1 << j)) >> j;

                                startPos = cnt;
                                endPos = cnt + 1;

                                if (channel.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                {
                                    point = -((b) * binaryDrawHeight * (float)channel.DispAmp) * channel.ChannelViewScale[j] + (1 - channel.ChannelViewZeropos[j]) * Constant.YTChartHeight;
                                    point1 = -((b2) * binaryDrawHeight * (float)channel.DispAmp) * channel.ChannelViewScale[j] + (1 - channel.ChannelViewZeropos[j]) * Constant.YTChartHeight;
                                }
                                else
                                {
                                    point = -(((7 - j) * binaryDrawHeight) + (b * binaryDrawHeight * (float)channel.DispAmp)) * channel.ViewScale + (1 - channel.ViewZeropos) * Constant.YTChartHeight;
                                    point1 = -(((7 - j) * binaryDrawHeight) + (b2 * binaryDrawHeight * (float)channel.DispAmp)) * channel.ViewScale + (1 - channel.ViewZeropos) * Constant.YTChartHeight;
                                }

                                //書き込み領域の上端と下端を空け、ひとつ下のREC/REFビット (大分類が信号) の領域へ食い込まないようにクリップ! 
                                point = (float)LimitDrawLogic(point, clipRect);
                                point1 = (float)LimitDrawLogic(point1, clipRect);

                                #region Magic number
                                //Magic number...
                                //ViewScaleはそのまま残し、直接ジオメトリ描画時に変動させるようにした
                                #endregion
                                pathBuilderWave.AddLine(endPos, point);

                                if (b != b2)
                                {
                                    pathBuilderWave.AddLine(endPos, point1);
                                }

                                buff = buff2;
                                cnt += 1;
                            }

                            // The trace is left open; it is a polyline, not a closed shape.
                            pathBuilderWave.EndFigure(CanvasFigureLoop.Open);

                            pathBuilderLine.BeginFigure(0, 0);
                            pathBuilderLine.EndFigure(CanvasFigureLoop.Open);

                            // Disposes the geometry from the previous frame in this slot before
                            // replacing it, since each slot keeps its geometry until the next call
                            // overwrites it.
                            PauseYTGeometries[yTCh]?.Dispose();
                            PauseYTGeometries[yTCh] = CanvasGeometry.CreatePath(pathBuilderWave);

                            PauseYToverGeometries[yTCh]?.Dispose();
                            PauseYToverGeometries[yTCh] = CanvasGeometry.CreatePath(pathBuilderLine);
                        }

                        // One slot per bit, eight per Type 5 channel.
                        yTCh += 1;
                    }

                }
                else
                {//2byte 4byte 
                    // Analog channels are split into two path sets. pathBuilderLine takes samples
                    // inside the view range and the segments that cross its limits;
                    // pathBuilderWave takes runs held at a limit, which are later stroked four
                    // times thicker.
                    using (CanvasPathBuilder pathBuilderWave = new CanvasPathBuilder(ytTmpChart), pathBuilderLine = new CanvasPathBuilder(ytTmpChart))
                    {
                        if (monitorMode)
                        {
                            // Only 2- and 4-byte widths are decoded, as signed
                            // little-endian-per-platform integers; the raw count itself is the y
                            // coordinate until originalMx scales it.
                            switch (sheet.DisplayChannels[i].ByteWidth)
                            {
                                case 2: point = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[i].PacketPosAllOnNormal); break;
                                case 4: point = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[i].PacketPosAllOnNormal); break;
                            }
                        }
                        else
                        {
                            switch (sheet.DisplayChannels[i].ByteWidth)
                            {
                                case 2: point = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[i].PacketPosNormal); break;
                                case 4: point = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[i].PacketPosNormal); break;
                            }
                        }

                        // Inversion is applied before clamping, so the limits compare against the
                        // displayed polarity.
                        point = sheet.DisplayChannels[i].WaveInversion ? (point * -1) : point;

                        // Classifies sample 0 and opens the first figure in the matching builder.
                        // point1 and point2 now remember the last vertex so a later transition can
                        // start a figure from it.
                        if (point > sheet.DisplayChannels[i].ViewMaxWithGraph)
                        {
                            point = sheet.DisplayChannels[i].ViewMaxWithGraph;
                            pathBuilderWave.BeginFigure(cnt, point);//対象とする信号(描画中の点数)、最大振幅から以上、0を通るケース
                            point1 = cnt; point2 = point;
                            overFlg[0] = 1;
                        }
                        else if (point < sheet.DisplayChannels[i].ViewMinWithGraph)
                        {
                            point = sheet.DisplayChannels[i].ViewMinWithGraph;
                            pathBuilderWave.BeginFigure(cnt, point);//対象とする信号(描画中の点数)、最大振幅から以上、0を通るケース
                            point1 = cnt; point2 = point;
                            overFlg[0] = 2;
                        }
                        else
                        {
                            pathBuilderLine.BeginFigure(cnt, point);//対象とする信号(描画中の点数)、最大振幅から以下かつ0を通ったのちケース
                            point1 = cnt; point2 = point;
                            overFlg[0] = 0;
                        }

                        //Spos(表示波形の数)が表示領域以上の時を書いている
                        for (int k = 1; k < spos; k++)
                        {
                            try
                            {
                                if (monitorMode)
                                {
                                    switch (sheet.DisplayChannels[i].ByteWidth)
                                    {
                                        case 2: point = BitConverter.ToInt16(sampleData, sampleSize * k + sheet.DisplayChannels[i].PacketPosAllOnNormal); break;
                                        case 4: point = BitConverter.ToInt32(sampleData, sampleSize * k + sheet.DisplayChannels[i].PacketPosAllOnNormal); break;
                                    }
                                }
                                else
                                {
                                    switch (sheet.DisplayChannels[i].ByteWidth)
                                    {
                                        case 2: point = BitConverter.ToInt16(sampleData, sampleSize * k + sheet.DisplayChannels[i].PacketPosNormal); break;
                                        case 4: point = BitConverter.ToInt32(sampleData, sampleSize * k + sheet.DisplayChannels[i].PacketPosNormal); break;
                                    }
                                }

                                point = sheet.DisplayChannels[i].WaveInversion ? (point * -1) : point;

                                cnt += 1;

                                if (point > sheet.DisplayChannels[i].ViewMaxWithGraph)
                                {
                                    point = sheet.DisplayChannels[i].ViewMaxWithGraph;
                                    if (overFlg[0] == 1)
                                    {
                                        pathBuilderWave.AddLine(cnt, point);
                                        point1 = cnt; point2 = point;
                                    }
                                    else if (overFlg[0] == 2)
                                    {
                                        // Jump from the minimum to the maximum: the clamped-low
                                        // run ends, the jump itself is drawn as a one-segment line
                                        // figure, and a new clamped-high run starts at the current
                                        // point.
                                        pathBuilderWave.EndFigure(CanvasFigureLoop.Open);
                                        pathBuilderLine.BeginFigure(point1, point2);
                                        pathBuilderLine.AddLine(cnt, point);
                                        pathBuilderLine.EndFigure(CanvasFigureLoop.Open);

                                        pathBuilderWave.BeginFigure(cnt, point);//ずっと上
                                        point1 = cnt; point2 = point;
                                    }
                                    else
                                    {
                                        // Entering the maximum from range: the in-range figure
                                        // gets its last segment up to the limit and closes, and
                                        // the clamped figure starts at that same vertex so the two
                                        // connect.
                                        pathBuilderLine.AddLine(cnt, point);
                                        pathBuilderLine.EndFigure(CanvasFigureLoop.Open);
                                        pathBuilderWave.BeginFigure(cnt, point);//ずっと上
                                        point1 = cnt; point2 = point;
                                    }

                                    overFlg[0] = 1;
                                }
                                else if (point < sheet.DisplayChannels[i].ViewMinWithGraph)
                                {
                                    point = sheet.DisplayChannels[i].ViewMinWithGraph;
                                    if (overFlg[0] == 1)
                                    {
                                        pathBuilderWave.EndFigure(CanvasFigureLoop.Open);
                                        pathBuilderLine.BeginFigure(point1, point2);
                                        pathBuilderLine.AddLine(cnt, point);
                                        pathBuilderLine.EndFigure(CanvasFigureLoop.Open);

                                        pathBuilderWave.BeginFigure(cnt, point);
                                        point1 = cnt; point2 = point;
                                    }
                                    else if (overFlg[0] == 2)
                                    {
                                        pathBuilderWave.AddLine(cnt, point);
                                        point1 = cnt; point2 = point;
                                    }
                                    else
                                    {
                                        pathBuilderLine.AddLine(cnt, point);
                                        pathBuilderLine.EndFigure(CanvasFigureLoop.Open);

                                        pathBuilderWave.BeginFigure(cnt, point);
                                        point1 = cnt; point2 = point;
                                    }

                                    overFlg[0] = 2;
                                }
                                else
                                {
                                    if (overFlg[0] == 1)
                                    {
                                        // Leaving a clamp: the clamped run ends, and a line figure
                                        // starts from its last vertex and stays open for the
                                        // following in-range samples.
                                        pathBuilderWave.EndFigure(CanvasFigureLoop.Open);
                                        pathBuilderLine.BeginFigure(point1, point2);
                                        pathBuilderLine.AddLine(cnt, point);
                                        point1 = cnt; point2 = point;
                                    }
                                    else if (overFlg[0] == 2)
                                    {
                                        pathBuilderWave.EndFigure(CanvasFigureLoop.Open);
                                        pathBuilderLine.BeginFigure(point1, point2);
                                        pathBuilderLine.AddLine(cnt, point);
                                        point1 = cnt; point2 = point;
                                    }
                                    else
                                    {
                                        pathBuilderLine.AddLine(cnt, point);
                                        point1 = cnt; point2 = point;
                                    }

                                    overFlg[0] = 0;
                                }
                            }
                            catch (Exception)
                            {
                                throw;
                            }
                        }

                        // Ends whichever single figure is still open, keyed by the state of the
                        // last sample.
                        if (overFlg[0] != 0)
                        {
                            pathBuilderWave.EndFigure(CanvasFigureLoop.Open);
                        }
                        else
                        {
                            pathBuilderLine.EndFigure(CanvasFigureLoop.Open);
                        }

                        // The in-range path goes to PauseYTGeometries (thin stroke) and the
                        // clamped path to PauseYToverGeometries (thick stroke), the reverse of the
                        // builder names' use in the Type 5 branch.
                        PauseYTGeometries[yTCh]?.Dispose();
                        PauseYTGeometries[yTCh] = CanvasGeometry.CreatePath(pathBuilderLine);

                        PauseYToverGeometries[yTCh]?.Dispose();
                        PauseYToverGeometries[yTCh] = CanvasGeometry.CreatePath(pathBuilderWave);
                    }
                    yTCh += 1;
                }

                // Computes the channel's value at the right edge by linear interpolation between
                // samples epos-bpadj and epos. For a Type 5 channel neither width case matches, so
                // both values stay 0.
                if (epos >= 1)
                {
                    var currentValue = 0.0;
                    var previousValue = 0.0;

                    if (monitorMode)
                    {
                        switch (sheet.DisplayChannels[i].ByteWidth)
                        {
                            case 2:
                                currentValue = BitConverter.ToInt16(sampleData, epos * sampleSize + sheet.DisplayChannels[i].PacketPosAllOnNormal);
                                previousValue = BitConverter.ToInt16(sampleData, (epos - bpadj) * sampleSize + sheet.DisplayChannels[i].PacketPosAllOnNormal);
                                break;
                            case 4:
                                currentValue = BitConverter.ToInt32(sampleData, epos * sampleSize + sheet.DisplayChannels[i].PacketPosAllOnNormal);
                                previousValue = BitConverter.ToInt32(sampleData, (epos - bpadj) * sampleSize + sheet.DisplayChannels[i].PacketPosAllOnNormal);
                                break;
                        }
                    }
                    else
                    {
                        switch (sheet.DisplayChannels[i].ByteWidth)
                        {
                            case 2:
                                currentValue = BitConverter.ToInt16(sampleData, epos * sampleSize + sheet.DisplayChannels[i].PacketPosNormal);
                                previousValue = BitConverter.ToInt16(sampleData, (epos - bpadj) * sampleSize + sheet.DisplayChannels[i].PacketPosNormal);
                                break;
                            case 4:
                                currentValue = BitConverter.ToInt32(sampleData, epos * sampleSize + sheet.DisplayChannels[i].PacketPosNormal);
                                previousValue = BitConverter.ToInt32(sampleData, (epos - bpadj) * sampleSize + sheet.DisplayChannels[i].PacketPosNormal);
                                break;
                        }
                    }

                    // Fraction = ((-modNumber - M31) mod M11) / M11, where C# % keeps the
                    // dividend's sign. Example with 1000 points, M11 = 2, M31 = -801: modNumber =
                    // 2, (799 % 2) / 2 = 0.5, giving the midpoint of the two samples. With M31 =
                    // -800 the fraction is 0, giving previousValue.
                    double modNumber = currentHztMatrix.M11 - Constant.YTChartHztPoint % currentHztMatrix.M11;


                    point = (float)((currentValue - previousValue) * (((-modNumber - currentHztMatrix.M31) % currentHztMatrix.M11) / currentHztMatrix.M11) + previousValue);


                // The edge value gets the same inversion and view-range clamp as the drawn trace.
                point = sheet.DisplayChannels[i].WaveInversion ? (point * -1) : point;
                    if (point > sheet.DisplayChannels[i].ViewMaxWithGraph){
                        point = sheet.DisplayChannels[i].ViewMaxWithGraph;
                    }
                    if (point < sheet.DisplayChannels[i].ViewMinWithGraph){
                        point = sheet.DisplayChannels[i].ViewMinWithGraph;
                    }


                    nowBuff[i] = point;
                    // epos does not depend on the channel, so every channel sets the same flag and
                    // the last one decides it.
                    penWritable = true;
                }
                else
                {
                    penWritable = false;
                }
            }
            //信号描画部(E)

            if (penWritable){
                // Runs once after all channels, and only when the right edge lies past the first
                // sample.
                UpdatePenPositionValue(sampleData, epos, monitorMode);
            }

            // Maps sample points to pixels horizontally and shifts everything down below the
            // cursor band. Example: 1000 points on a 500-pixel chart scale x by 0.5.
            Matrix3x2 adjustMx = Matrix3x2.CreateScale((float)Constant.YTChartWidth / Constant.YTChartHztPoint, 1);

            adjustMx.M32 = Constant.YTChartCursorHeight;

            // Clips the frame to the waveform band, with one pixel of slack above and below.
            Rect layerRect = new Rect(0, Constant.YTChartCursorHeight - 1, Constant.YTChartWidth, Constant.YTChartHeight + 2);

            int localCPos = 0;

            // Holds frameRenderLock while ytTmpFrameChart is cleared and redrawn; it is read under
            // renderLock below.
            lock (frameRenderLock)
            {
                using (var session = ytTmpFrameChart.CreateDrawingSession())
                {
                    session.Clear(Color.FromArgb(0, 0, 0, 0));
                    using (session.CreateLayer(1, layerRect))
                    {
                        // Restarts slot numbering so each channel finds the geometries built for
                        // it above.
                        yTCh = 0;

                        for (int i = 0; i < sheet.ChannelCount; i++)
                        {//後から生成したジオメトリが上の方に書かれるので気をつける
                            Thread.Sleep((int)(Math.Max(sw.ElapsedMilliseconds - SwElapsedMilliseconds, 0) * Constant.YtChannelDrawIntervalScale));
                            SwElapsedMilliseconds = sw.ElapsedMilliseconds;

                            Color currentColor;

                            // When a channel is picked on the Y axis it is skipped here and drawn
                            // last with full colour, so it sits above the others. Its slots are
                            // still counted: eight for Type 5, one otherwise.
                            if (yAxsisSelectedSlotNo >= 0 && yAxsisSelectedChNo >= 0)
                            {
                                if (yAxsisSelectedSlotNo == sheet.DisplayChannels[i].SlotNo && yAxsisSelectedChNo == sheet.DisplayChannels[i].No)
                                {
                                    pstate = i;
                                    localCPos = yTCh;

                                    if (sheet.DisplayChannels[i].Type == 5)
                                    {
                                        yTCh += 8;
                                        continue;
                                    }

                                    yTCh += 1;
                                    continue;
                                }
                                else
                                {
                                    // Unselected channels are dimmed by scaling the HSV value by
                                    // YtDownColorBrightness.
                                    var hsvColor = RA3100Structure.ConvertChannelColor(sheet.DisplayChannels[i].ChannelColorIndex).ToHSV();
                                    hsvColor.V = hsvColor.V * Constant.YtDownColorBrightness;
                                    currentColor = hsvColor.ToRGB();
                                }
                            }
                            else
                            {
                                currentColor = RA3100Structure.ConvertChannelColor(sheet.DisplayChannels[i].ChannelColorIndex);
                            }

                            if (sheet.DisplayChannels[i].Type == 5)
                            {//4bit
                             //Magic number...
                             //ViewScaleはそのまま残し、直接ジオメトリ描画時に変動させるようにした

                                var channel = sheet.DisplayChannels[i] as ModuleRA30_105Channel;

                                var writeAfterList = new bool[8];

                                writeAfterList = channel.GetSignalVisibilityForYT();

                                for (int j = 0; j < 8; j++)
                                {
                                    // Draws a bit only if the bit is marked visible and its
                                    // vertical span overlaps the 0..1 view. Example: ViewPosition
                                    // 0.5, ViewRange 1, DispAmp 1 gives the span 0..1, which is
                                    // drawn; ViewPosition 2 gives 1.5..2.5, which is skipped.
                                    if (channel.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                    {
                                        var beforeRange = channel.ViewPosition - channel.ViewRange / 2;
                                        var afterRange = beforeRange + channel.ViewRange * channel.DispAmp;

                                        if (writeAfterList[j] && beforeRange <= 1 && afterRange >= 0)
                                        {
                                            // Bit geometry already contains its scale and zero
                                            // offset, so only the horizontal transforms and
                                            // adjustMx are applied.
                                            var tmpMatrix = moveMx * preMx * currentMx * adjustMx;

                                            session.DrawGeometry(PauseYTGeometries[yTCh].Transform(tmpMatrix), currentColor, Constant.YTChartLienWidth / 2, strokeStyle);
                                            session.DrawGeometry(PauseYToverGeometries[yTCh].Transform(tmpMatrix), currentColor, Constant.YTChartLienWidth * 2, strokeStyle);
                                        }
                                    }
                                    else
                                    {
                                        originalMx = new Matrix3x2(1, 0, 0, channel.ViewScale, 0, (1 - channel.ViewZeropos) * Constant.YTChartHeight);

                                        // Lane j covers an eighth of the channel range, offset by
                                        // (7-j)/8 of it, matching the bottom-to-top lane order
                                        // used when the path was built.
                                        var beforeRange = channel.ViewPosition - channel.ViewRange / 2 + channel.ViewRange * (7 - j) / 8;
                                        var afterRange = beforeRange + channel.ViewRange * channel.DispAmp / 8;

                                        if (writeAfterList[j] && beforeRange <= 1 && afterRange >= 0)
                                        {
                                            var tmpMatrix = moveMx * preMx * currentMx * adjustMx;

                                            session.DrawGeometry(PauseYTGeometries[yTCh].Transform(tmpMatrix), currentColor, Constant.YTChartLienWidth / 2, strokeStyle);
                                            session.DrawGeometry(PauseYToverGeometries[yTCh].Transform(tmpMatrix), currentColor, Constant.YTChartLienWidth * 2, strokeStyle);
                                        }
                                    }

                                    yTCh += 1;
                                }
                            }
                            else
                            {
                                //Magic number...
                                //ViewScaleはそのまま残し、直接ジオメトリ描画時に変動させるようにした
                                originalMx = new Matrix3x2(1, 0, 0,
                                    sheet.DisplayChannels[i].ViewScale, 0, -sheet.DisplayChannels[i].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint);

                                if (sheet.DisplayChannels[i].GetChannelVisibilityForYT())
                                {
                                    // originalMx maps raw counts to chart y using ViewScale and
                                    // ViewZeropos against YTTemptVtcPoint; it is applied before
                                    // the zoom matrices and adjustMx.
                                    var tmpMatrix = originalMx * moveMx * preMx * currentMx * adjustMx;

                                    session.DrawGeometry(PauseYTGeometries[yTCh].Transform(tmpMatrix), currentColor, Constant.YTChartLienWidth / 2, strokeStyle);
                                    session.DrawGeometry(PauseYToverGeometries[yTCh].Transform(tmpMatrix), currentColor, Constant.YTChartLienWidth * 2, strokeStyle);

                                    // Converts the stored edge value to canvas y with the same
                                    // vertical scale and offset as the drawn trace. Hidden
                                    // channels keep their clamped raw value.
                                    nowBuff[i] = (nowBuff[i] * tmpMatrix.M22) + tmpMatrix.M32;
                                }

                                yTCh += 1;
                            }
                        }

                        // Draws the selected channel last so it is not covered by the others.
                        if (pstate >= 0)
                        {
                            Thread.Sleep((int)(Math.Max(sw.ElapsedMilliseconds - SwElapsedMilliseconds, 0) * Constant.YtChannelDrawIntervalScale));
                            SwElapsedMilliseconds = sw.ElapsedMilliseconds;

                            var currentCh = pstate;
                            // pstate switches from a channel index to that channel's first
                            // geometry slot, remembered as localCPos when it was skipped.
                            pstate = localCPos;

                            // The selected channel keeps its undimmed colour.
                            var color = RA3100Structure.ConvertChannelColor(sheet.DisplayChannels[currentCh].ChannelColorIndex);

                            if (sheet.DisplayChannels[currentCh].Type == 5)
                            {//4bit
                                var channel = sheet.DisplayChannels[currentCh] as ModuleRA30_105Channel;

                                var writeAfterList = new bool[8];

                                writeAfterList = channel.GetSignalVisibilityForYT();

                                for (int j = 0; j < 8; j++)
                                {
                                    if (channel.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                    {
                                        var beforeRange = channel.ViewPosition - channel.ViewRange / 2;
                                        var afterRange = beforeRange + channel.ViewRange * channel.DispAmp;

                                        if (writeAfterList[j] && beforeRange <= 1 && afterRange >= 0)
                                        {
                                            var tmpMatrix = moveMx * preMx * currentMx * adjustMx;

                                            session.DrawGeometry(PauseYTGeometries[pstate].Transform(tmpMatrix), color, Constant.YTChartLienWidth / 2, strokeStyle);
                                            session.DrawGeometry(PauseYToverGeometries[pstate].Transform(tmpMatrix), color, Constant.YTChartLienWidth * 2, strokeStyle);
                                        }
                                    }
                                    else
                                    {
                                        //Magic number...
                                        //ViewScaleはそのまま残し、直接ジオメトリ描画時に変動させるようにした
                                        originalMx = new Matrix3x2(1, 0, 0, channel.ViewScale, 0, (1 - channel.ViewZeropos) * Constant.YTChartHeight);

                                        var beforeRange = channel.ViewPosition - channel.ViewRange / 2 + channel.ViewRange * (7 - j) / 8;
                                        var afterRange = beforeRange + channel.ViewRange * channel.DispAmp / 8;

                                        if (writeAfterList[j] && beforeRange <= 1 && afterRange >= 0)
                                        {
                                            var tmpMatrix = moveMx * preMx * currentMx * adjustMx;

                                            session.DrawGeometry(PauseYTGeometries[pstate].Transform(tmpMatrix), color, Constant.YTChartLienWidth / 2, strokeStyle);
                                            session.DrawGeometry(PauseYToverGeometries[pstate].Transform(tmpMatrix), color, Constant.YTChartLienWidth * 2, strokeStyle);
                                        }
                                    }

                                    pstate += 1;
                                }
                            }
                            else
                            {
                                // Same transform chain as the normal analog pass, applied to the
                                // selected channel's slot.
                                originalMx = new Matrix3x2(1, 0, 0, sheet.DisplayChannels[currentCh].ViewScale, 0, -sheet.DisplayChannels[currentCh].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint);

                                if (sheet.DisplayChannels[currentCh].GetChannelVisibilityForYT())
                                {
                                    var tmpMatrix = originalMx * moveMx * preMx * currentMx * adjustMx;

                                    session.DrawGeometry(PauseYTGeometries[pstate].Transform(tmpMatrix), color, Constant.YTChartLienWidth / 2, strokeStyle);
                                    session.DrawGeometry(PauseYToverGeometries[pstate].Transform(tmpMatrix), color, Constant.YTChartLienWidth * 2, strokeStyle);


                                    nowBuff[currentCh] = (nowBuff[currentCh] * tmpMatrix.M22) + tmpMatrix.M32;
                                }

                                pstate += 1;
                            }
                        }
                    }
                }
            }

            // Publishes the edge values to lastamp; only lastamp.Length entries are copied, so
            // lastamp must be no longer than YTChartWaveNum.
            Array.Copy(nowBuff, lastamp, lastamp.Length);

            //復帰線描画部(S)
            lock (renderLock)
            {
                // Holds renderLock while the composed chart is rebuilt from scratch on a
                // transparent background.
                using (var session2 = ytCurrentChart.CreateDrawingSession())
                {
                    // Aliased drawing keeps the grid and marks at pixel edges.
                    session2.Antialiasing = CanvasAntialiasing.Aliased;

                    session2.Clear(Color.FromArgb(0, 0, 0, 0));

                    // Grid spacing is derived from the current zoom factors truncated to integers.
                    var axisX = CalcGridScale((int)(moveMx * preMx * currentMx).M11);
                    var axisY = CalcGridScale((int)(moveMx * preMx * currentMx).M22);

                    // Shifts the grid by pos modulo 100 so it scrolls with the data and repeats
                    // every 100 points. Example: pos 12345 shifts it by -45.
                    Matrix3x2 hztMx = Matrix3x2.CreateTranslation((float)(-(pos % 100)), 0);

                    var tempMx = hztMx * moveMx * preMx * currentMx * adjustMx;

                    // Undoes the width scaling on x and removes the cursor-band shift, because
                    // DrawGrid receives the chart's width and its top offset YTChartCursorHeight
                    // as separate arguments.
                    tempMx.M11 /= adjustMx.M11;
                    tempMx.M32 -= Constant.YTChartCursorHeight;

                    ViewModel.GraphSetting.DrawGrid(session2, 0, Constant.YTChartCursorHeight, Constant.YTChartWidth, Constant.YTChartHeight, tempMx, (int)axisX, (int)axisY, ytBackgroundBrush, gridLineBrush, ViewModel.YTGridAuxiliaryLineEnable);

                    //着目諸量時間枠レンジ表示
                    if (yAxsisSelectedSlotNo >= 0 && yAxsisSelectedChNo >= 0)
                    {
                        Matrix3x2 tmpMatrix = moveMx * preMx * currentMx;
                        // Masks the selected channel's view range using the zoom matrices without
                        // adjustMx.
                        DrawChannelViewRangeMask(session2, slots, yAxsisSelectedSlotNo, yAxsisSelectedChNo, tmpMatrix);
                    }

                    var xAxisViewMode = ViewModel.YTXAxisNotation;

                    // In Display state, or while recording with the Window preset, an active SSD
                    // record and a sampling time value above 12, Date notation on the x axis is
                    // replaced by Time.
                    if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Display ||
                        (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record
                        && ViewModel.MainControl.RA3100.RA3100RecordParameter.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window) && ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.RecordActive != 0
                        && (int)ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime.Value > 12))
                    {
                        xAxisViewMode = ViewModel.YTXAxisNotation == MainPageViewModel.XAxisNotationEnum.Date ?
                            MainPageViewModel.XAxisNotationEnum.Time : ViewModel.YTXAxisNotation;
                    }

                    DrawManualXAxisScale(session2, pos, samplingTime, moveMx * preMx * currentMx, xAxisViewMode);

                    if (drawTrg){
                        // Trigger marks found in the sample data, placed through the same
                        // transform as the traces.
                        DrawTriggerMark(session2, sampleData, (uint)sampleCount, sampleSize, moveMx * preMx * currentMx * adjustMx, monitorMode | rType);
                    }

                    //一時波形
                    session2.DrawImage(ytTmpFrameChart, 0, 0, new Rect(0, 0, Constant.YTChartHztPoint, Constant.YTChartHeight + Constant.YTChartCursorHeight + 1));

                    // Converts the memory trigger's absolute position to chart x. Example: pos
                    // 5000, 1000 points, memTrgPos 4500 gives x 500.
                    if (memTrgPos >= 0)
                    {
                        DrawTriggerMark(session2, memTrgPos - (pos - Constant.YTChartHztPoint), moveMx * preMx * currentMx * adjustMx);
                    }

                    if (trigSyncMode)
                    {
                        // Reads a two-byte trigger position stored after the last record, low byte
                        // first. For example, low 52 and high 18 give 18·256 + 52 = 4660.
                        long val = (sampleData[sampleCount * sampleSize + 1] * 256) + sampleData[sampleCount * sampleSize];

                        DrawTriggerMark(session2, val, moveMx * preMx * currentMx * adjustMx);
                    }

                    DrawSearchResultMark(session2, moveMx * preMx * currentMx, moveMx * preMx * currentMx * adjustMx, pos);

                    // Replay and monitor keep separate cursor managers; SaiseiBtnChecked selects
                    // the replay one.
                    YTCursorManager _cursorManager = ViewModel.SaiseiBtnChecked ? CursorManagerReplay : CursorManagerMonitor;

                    if (ViewModel.VisibilityFotterCursor == Visibility.Visible || ViewModel.VisibilitySideMenuCursorControl == Visibility.Visible)
                    {
                        // Cursors are drawn only while the footer cursor or the side-menu cursor
                        // control is visible.
                        _cursorManager.CursorDraw(session2, pos, moveMx * preMx * currentMx * adjustMx);
                    }
                }
            }
            //復帰線描画部(E)
        }
    }
}
