/*
 * Renders one frame of peak-to-peak samples into the scrolling YT chart of UctlYt. It works in two
 * locked stages. Under frameRenderLock, every display channel of the sheet is drawn into the
 * transparent scratch bitmap ytTmpFrameChart: analog channels as a vertical span between two
 * values per sample, joined to the next sample, and type 5 channels as up to eight bit traces
 * built from path geometry. A channel picked by yAxsisSelectedSlotNo and yAxsisSelectedChNo is
 * held back and drawn last in full colour, while the others are dimmed. Between the stages the pen
 * state and the per-channel peak positions are handed on. Under renderLock, the new columns are
 * copied into ytTmpChart, the X axis is added, and ytCurrentChart is rebuilt from the shifted
 * grid, an optional range mask and ytTmpChart scaled to the chart width.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Geometry;
using Omniace.Models;
using Omniace.Modules;
using Omniace.ViewModels;
using System;
using System.Linq;
using System.Numerics;
using System.Threading;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    /// <summary>
    /// YTのグラフ部分を表示するユーザーコントロール
    /// </summary>
    public sealed partial class UctlYt : UserControl
    {
        /// <summary>
        /// Draws sampleCount samples, each sampleSize bytes long, read at sampleSize * i plus a
        /// channel's packet position; monitorMode picks PacketPosAllOnPP instead of PacketPosPP as
        /// that position. Each sample takes one horizontal point, so x advances by one per sample
        /// starting from YTextraWidth. drawTrg and drawXAxis switch the trigger marks and the axis
        /// labels on. samplePos feeds both the axis and the grid offset, samplingTime only the
        /// axis, and slots is used only for the range mask of a selected channel.
        /// </summary>
        private void YTChartFramePP(byte[] sampleData, int sampleCount, int sampleSize, Sheet sheet, bool monitorMode,
    bool drawTrg, bool drawXAxis, long samplePos, SamplingTime samplingTime, bool rightAlignment, Slot[] slots)
        {
            // This check covers only sampleCount whole samples. The reads of the last sample stay
            // inside sampleData only while every channel's packet position, plus ByteWidth for the
            // second analog value or ByteWidth * 2 for the bit flag byte, lies within the
            // sampleSize bytes of one sample.
            if (sampleData.Length < (sampleCount * sampleSize))
            {
                // Nothing is cleared, copied or recomposed on this path, so every chart bitmap
                // keeps its previous content.
                return;
            }

            int YTextraWidth = 0;
            // With rightAlignment the trace starts at YTChartHztPoint - sampleCount so that the
            // last analog sample lands in column YTChartHztPoint - 1. For example, 1000 points and
            // 250 samples start x at 750 and end it at 999. More samples than YTChartHztPoint give
            // a negative start, which puts the oldest samples left of column 0.
            if (rightAlignment)
            {
                YTextraWidth = Constant.YTChartHztPoint - sampleCount;
            }

            // wx1/wy1 is the previous point of a segment and wx2/wy2 the new one. wly1 and wly2
            // hold the y of a bit's high and low level; they are used only when the bit's flag in
            // the data2 byte is set for a column.
            float wx1, wy1, wx2, wy2, wly1, wly2;

            // チャンネル描画キャンセル対象チャンネル検査結果：-1 対象無し, 0..(sheet.ChannelCount-1) 対象チャンネルインデクス
            int drawCancelCh = -1;

            // リフレッシュスピード計測
            // システムタイマー取得
            long st = sw.ElapsedMilliseconds;

            // ローカルトリガで使用するチャンネルのピーク値位置記録
            float[] localTrigPeakPos = new float[Constant.YTChartWaveNum];

            // frameRenderLock is held for the whole drawing pass, including the Thread.Sleep
            // before the selected channel, so other code taking the same lock waits out that delay
            // too. Only ytTmpFrameChart is drawn inside it; ytTmpChart serves here just as the
            // resource creator for the path builders.
            lock (frameRenderLock)
            {

                // 一時フレームに描画開始
                using (var session = ytTmpFrameChart.CreateDrawingSession())
                {
                    // CopyPixelsFromBitmap later replaces pixels instead of blending them, so
                    // inside the copied range anything not drawn in this frame becomes transparent
                    // in ytTmpChart rather than keeping an older trace.
                    session.Clear(new Vector4(0, 0, 0, 0));

                    // Trigger marks go in before any trace so that the channel lines are painted
                    // over them. When trgMarkImageWide is null the marks are skipped even if
                    // drawTrg is set.
                    if (drawTrg && trgMarkImageWide != null)
                    {
                        DrawTriggerMarkForFrame(session, sampleData, (uint)sampleCount, sampleSize);
                    }

                    // With no samples, the channel loop and the deferred channel are skipped, but
                    // the cleared frame is still copied and the chart is still recomposed below.
                    if (sampleCount > 0)
                    {
                        // ベクトルの描画を全チャンネルで行っていく
                        for (int ch = 0; ch < sheet.ChannelCount; ch++)
                        {
                            // システムタイマー更新
                            st = sw.ElapsedMilliseconds;

                            // 描画位置をリセット
                            int x = YTextraWidth;

                            // amp holds the value being mapped, as a float. When ByteWidth is
                            // neither 2 nor 4, the switches below never assign it, so it stays 0
                            // apart from inversion and clamping.
                            float amp = 0;

                            // サイン色の設定  UWP用
                            Color channelColor;
                            // A selection is active only when both numbers are non-negative. The
                            // matching channel is found by SlotNo and No and skipped here, so its
                            // samples are not read in this pass. It is drawn after the loop and
                            // ends up on top of every other trace. If several channels match, only
                            // the last one is kept in drawCancelCh.
                            if (yAxsisSelectedSlotNo >= 0 && yAxsisSelectedChNo >= 0)
                            {
                                if (yAxsisSelectedSlotNo == sheet.DisplayChannels[ch].SlotNo && yAxsisSelectedChNo == sheet.DisplayChannels[ch].No)
                                {
                                    // 対象チャンネルは後で描く
                                    drawCancelCh = ch;
                                    continue;
                                }
                                else
                                {
                                    var hsv = ColorExtension.ToHSV(RA3100Structure.ConvertChannelColor(sheet.DisplayChannels[ch].ChannelColorIndex));
                                    // Non-selected channels keep their hue and saturation, but
                                    // their HSV value is multiplied by YtDownColorBrightness. For
                                    // example, a factor of 0.5 turns a value of 1.0 into 0.5,
                                    // which dims them behind the selected trace.
                                    hsv.V = hsv.V * Constant.YtDownColorBrightness;
                                    channelColor = hsv.ToRGB();
                                }
                            }
                            else
                            {
                                // Without a selection, every channel is drawn in its palette
                                // colour unchanged.
                                channelColor = RA3100Structure.ConvertChannelColor(sheet.DisplayChannels[ch].ChannelColorIndex);
                            }

                            // Type 5 channels are drawn as bit traces, one bit per trace, from one
                            // level byte per sample. They must be ModuleRA30_105Channel instances,
                            // because the as cast yields null otherwise and the first member
                            // access on lch throws.
                            if (sheet.DisplayChannels[ch].Type == 5)
                            {
                                byte data1Low = 0;
                                byte data1High = 0;
                                byte data2High = 0;
                                int data1LowBit = 0;
                                int data1HighBit = 0;
                                int data2HighBit = 0;
                                float wh = Constant.YTChartHeight / 8;
                                var lch = sheet.DisplayChannels[ch] as ModuleRA30_105Channel;
                                // 最初の信号はローかハイかわからないので表示するかどうかの判定ができない。手前のデータが見える分には気にしないものとする

                                bool[] signalVisibility = new bool[8];
                                // The visibility flags are indexed by bitPos from 0 to 7 below, so
                                // the returned array needs at least eight entries.
                                signalVisibility = lch.GetSignalVisibilityForYT();
                                double limit = 1.0;
                                for (int bitPos = 0; bitPos < 8; bitPos++)
                                {
                                    double sigV, sigH;
                                    // sigV and sigH are the lower and upper ends of the bit's
                                    // trace in view units, which are compared below with 0 and
                                    // limit. In 1bit unit every bit spans ViewRange * DispAmp from
                                    // ViewPosition - ViewRange / 2, whatever its position.
                                    // Otherwise the range is split into eighths, and bit 0 gets
                                    // the highest eighth. Example: ViewPosition 0.5, ViewRange 1,
                                    // DispAmp 0.8 and bitPos 0 give sigV 0 + 7/8 = 0.875 and sigH
                                    // 0.875 + 0.1 = 0.975.
                                    if (lch.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                    {
                                        sigV = lch.ViewPosition - lch.ViewRange / 2f;
                                        sigH = sigV + lch.ViewRange * lch.DispAmp;
                                    }
                                    else
                                    {
                                        sigV = lch.ViewPosition - lch.ViewRange / 2f + lch.ViewRange * (7 - bitPos) / 8f;
                                        sigH = sigV + (lch.ViewRange * lch.DispAmp / 8d);
                                    }

                                    // A bit is drawn only when its visibility flag is set and its
                                    // span sigV..sigH overlaps 0..limit. A bit that fails this
                                    // test adds no path; the next bit resets x anyway.
                                    if (signalVisibility[bitPos]
                                        && signalVisibility[bitPos]
                                        && sigV <= limit && sigH >= 0.0)
                                    {
                                        // x is reset for every bit because each bit is its own
                                        // path walking the same columns from YTextraWidth.
                                        x = YTextraWidth;

                                        // A path builder is made per bit and disposed after its
                                        // geometry is stroked, so each bit becomes one open figure
                                        // in the channel colour.
                                        using (CanvasPathBuilder pathBuilder = new(ytTmpChart))
                                        {
                                            // Byte 0 of the channel's packet holds the bit levels
                                            // (data1). The byte ByteWidth * 2 further holds a
                                            // second set of bit flags (data2), whose set bits make
                                            // the path draw vertical strokes in that column. Only
                                            // the first sample's two bytes are read here, to seed
                                            // the figure.
                                            if (monitorMode)
                                            {
                                                data1Low = sampleData[sheet.DisplayChannels[ch].PacketPosAllOnPP];
                                                data2High = sampleData[sheet.DisplayChannels[ch].PacketPosAllOnPP + (sheet.DisplayChannels[ch].ByteWidth * 2)];
                                            }
                                            else
                                            {
                                                data1Low = sampleData[sheet.DisplayChannels[ch].PacketPosPP];
                                                data2High = sampleData[sheet.DisplayChannels[ch].PacketPosPP + (sheet.DisplayChannels[ch].ByteWidth * 2)];
                                            }

                                            data1LowBit = (data1Low & (1 << bitPos)) >> bitPos;
                                            // data1HighBit is seeded as the inverse of the first
                                            // level. That lets the figure begin at the opposite
                                            // level when the data2 bit is set, and so draw an edge
                                            // at the first column.
                                            if (data1LowBit == 0)
                                            {
                                                data1HighBit = 1;
                                            }
                                            else
                                            {
                                                data1HighBit = 0;
                                            }

                                            data2HighBit = (data2High & (1 << bitPos)) >> bitPos;

                                            // Each sample covers one column from wx1 = x to wx2 =
                                            // x + 1, so a bit trace reaches one column further
                                            // right than an analog trace of the same length.
                                            wx1 = x;
                                            wx2 = x + 1;

                                            Rect r;

                                            // In 1bit unit each bit uses the full chart height.
                                            // The level is 0 or YTChartHeight * DispAmp, scaled by
                                            // the bit's ChannelViewScale and placed above a zero
                                            // line at (1 - ChannelViewZeropos) * YTChartHeight +
                                            // YTChartCursorHeight; smaller y is higher on the
                                            // canvas. Example: height 400, cursor height 20,
                                            // DispAmp 0.5, scale 1 and zero position 0.5 give y
                                            // 220 for a low bit and 20 for a high bit.
                                            if (lch.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                            {
                                                wh = Constant.YTChartHeight;
                                                wy1 = -(data1LowBit * wh * (float)lch.DispAmp) * lch.ChannelViewScale[bitPos]
                                                    + ((1.0f - lch.ChannelViewZeropos[bitPos]) * Constant.YTChartHeight + Constant.YTChartCursorHeight);
                                                wy2 = -(data1HighBit * wh * (float)lch.DispAmp) * lch.ChannelViewScale[bitPos]
                                                    + ((1.0f - lch.ChannelViewZeropos[bitPos]) * Constant.YTChartHeight + Constant.YTChartCursorHeight);
                                                // In 1bit unit the area passed with every y of this
                                                // bit comes from that bit's own assigned area:
                                                // ChannelCh1AssignedArea for bit 0 through
                                                // ChannelCh8AssignedArea for bit 7.
                                                r = bitPos switch
                                                {
                                                    0 => GetChannelViewRange(lch.ChannelCh1AssignedArea),
                                                    1 => GetChannelViewRange(lch.ChannelCh2AssignedArea),
                                                    2 => GetChannelViewRange(lch.ChannelCh3AssignedArea),
                                                    3 => GetChannelViewRange(lch.ChannelCh4AssignedArea),
                                                    4 => GetChannelViewRange(lch.ChannelCh5AssignedArea),
                                                    5 => GetChannelViewRange(lch.ChannelCh6AssignedArea),
                                                    6 => GetChannelViewRange(lch.ChannelCh7AssignedArea),
                                                    7 => GetChannelViewRange(lch.ChannelCh8AssignedArea),
                                                    _ => GetChannelViewRange(lch.ChannelCh1AssignedArea),
                                                };
                                            }
                                            else
                                            {
                                                // ロジックの8分割された1領域に対する位置の計算
                                                wh = Constant.YTChartHeight / 8;
                                                // In the eight-way unit a bit's band starts (7 -
                                                // bitPos) * wh above the channel's zero line, so bit
                                                // 7 is lowest and bit 0 highest. The channel's
                                                // single ViewScale and ViewZeropos apply to all
                                                // eight bits. Example: height 400 gives wh 50, so
                                                // bit 2 low sits 250 * ViewScale above the zero
                                                // line, and high adds 50 * DispAmp * ViewScale more.
                                                wy1 = -((7 - bitPos) * wh
                                                    + data1LowBit * wh * (float)(lch.DispAmp)) * sheet.DisplayChannels[ch].ViewScale
                                                    + ((1.0f - sheet.DisplayChannels[ch].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight);
                                                wy2 = -((7 - bitPos) * wh
                                                    + data1HighBit * wh * (float)lch.DispAmp) * sheet.DisplayChannels[ch].ViewScale
                                                    + ((1.0f - sheet.DisplayChannels[ch].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight);
                                                // Here a single area, that of the whole channel,
                                                // goes with every bit.
                                                r = GetChannelViewRange(sheet.DisplayChannels[ch]);
                                            }

                                            // LimitDrawLogic receives each level together with r,
                                            // and the path is built only from what it returns, not
                                            // from the raw positions.
                                            wy1 = LimitDrawLogic(wy1, r);
                                            wy2 = LimitDrawLogic(wy2, r);

                                            // When the first sample's data2 bit is set, the figure
                                            // starts at the opposite level wy2, moves vertically
                                            // to wy1 at the first column, and then runs across it,
                                            // whatever the first level is. Otherwise the first
                                            // column is a plain horizontal run at wy1.
                                            if (data1LowBit == 1 && data2HighBit == 1)
                                            {
                                                pathBuilder.BeginFigure(wx1, wy2);
                                                pathBuilder.AddLine(wx1, wy1);
                                                pathBuilder.AddLine(wx2, wy1);
                                            }
                                            else if (data1LowBit == 0 && data2HighBit == 1)
                                            {
                                                pathBuilder.BeginFigure(wx1, wy2);
                                                pathBuilder.AddLine(wx1, wy1);
                                                pathBuilder.AddLine(wx2, wy1);
                                            }
                                            else
                                            {
                                                pathBuilder.BeginFigure(wx1, wy1);
                                                pathBuilder.AddLine(wx2, wy1);
                                            }

                                            // x now points at the second sample's column. The loop
                                            // pairs the previous level byte, data1Low, with the
                                            // next sample's byte, data1High.
                                            x++;

                                            // The loop runs sampleCount - 1 times and reads sample
                                            // i + 1 on each pass, so with a single sample only the
                                            // seeded first column is drawn.
                                            for (int i = 0; i < sampleCount - 1; i++)
                                            {
                                                if (monitorMode)
                                                {
                                                    // The next sample's level byte and flag byte come
                                                    // from the same offsets as the seed, moved on by
                                                    // sampleSize * (i + 1).
                                                    data1High = sampleData[sampleSize * (i + 1) + sheet.DisplayChannels[ch].PacketPosAllOnPP];
                                                    data2High = sampleData[sampleSize * (i + 1) + sheet.DisplayChannels[ch].PacketPosAllOnPP + (sheet.DisplayChannels[ch].ByteWidth * 2)];
                                                }
                                                else
                                                {
                                                    data1High = sampleData[sampleSize * (i + 1) + sheet.DisplayChannels[ch].PacketPosPP];
                                                    data2High = sampleData[sampleSize * (i + 1) + sheet.DisplayChannels[ch].PacketPosPP + (sheet.DisplayChannels[ch].ByteWidth * 2)];
                                                }

                                                // Each bit is isolated by masking and shifting,
                                                // which gives 0 or 1. For example, byte 0x24 with
                                                // bitPos 2 gives (0x24 & 0x04) >> 2 = 1.
                                                data1LowBit = (data1Low & (1 << bitPos)) >> bitPos;
                                                data1HighBit = (data1High & (1 << bitPos)) >> bitPos;
                                                data2HighBit = (data2High & (1 << bitPos)) >> bitPos;

                                                wx1 = x;
                                                wx2 = x + 1;

                                                if (lch.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                                {
                                                    wh = Constant.YTChartHeight;
                                                    wy1 = -(data1LowBit * wh * (float)lch.DispAmp) * lch.ChannelViewScale[bitPos]
                                                        + ((1.0f - lch.ChannelViewZeropos[bitPos]) * Constant.YTChartHeight + Constant.YTChartCursorHeight);
                                                    wy2 = -(data1HighBit * wh * (float)lch.DispAmp) * lch.ChannelViewScale[bitPos]
                                                        + ((1.0f - lch.ChannelViewZeropos[bitPos]) * Constant.YTChartHeight + Constant.YTChartCursorHeight);
                                                    // wly1 and wly2 are this bit's high and low
                                                    // positions, worked out like wy1 and wy2 but with
                                                    // the bit value fixed at 1 and 0. This lets a stroke
                                                    // reach the other level within a column.
                                                    wly1 = -(wh * (float)lch.DispAmp) * lch.ChannelViewScale[bitPos]
                                                        + ((1.0f - lch.ChannelViewZeropos[bitPos]) * Constant.YTChartHeight + Constant.YTChartCursorHeight);
                                                    wly2 = (0 * wh * (float)lch.DispAmp) * lch.ChannelViewScale[bitPos]
                                                        + ((1.0f - lch.ChannelViewZeropos[bitPos]) * Constant.YTChartHeight + Constant.YTChartCursorHeight);

                                                }
                                                else
                                                {
                                                    wh = Constant.YTChartHeight / 8;
                                                    wy1 = -((7 - bitPos) * wh
                                                        + data1LowBit * wh * (float)lch.DispAmp) * sheet.DisplayChannels[ch].ViewScale
                                                        + ((1.0f - sheet.DisplayChannels[ch].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight);
                                                    wy2 = -((7 - bitPos) * wh
                                                        + data1HighBit * wh * (float)lch.DispAmp) * sheet.DisplayChannels[ch].ViewScale
                                                        + ((1.0f - sheet.DisplayChannels[ch].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight);
                                                    // The eight-way high and low positions: low is the
                                                    // band offset alone, and high adds wh * DispAmp,
                                                    // both scaled by the channel's ViewScale.
                                                    wly1 = -((7 - bitPos) * wh
                                                        + wh * (float)lch.DispAmp) * sheet.DisplayChannels[ch].ViewScale
                                                        + ((1.0f - sheet.DisplayChannels[ch].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight);
                                                    wly2 = -((7 - bitPos) * wh) * sheet.DisplayChannels[ch].ViewScale
                                                        + ((1.0f - sheet.DisplayChannels[ch].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight);
                                                }

                                                // All four positions go through LimitDrawLogic with
                                                // the same r as the seed column, since r is fixed
                                                // per bit before this loop.
                                                wy1 = LimitDrawLogic(wy1, r);
                                                wy2 = LimitDrawLogic(wy2, r);
                                                wly2 = LimitDrawLogic(wly2, r);
                                                wly1 = LimitDrawLogic(wly1, r);

                                                // With the data2 bit set, a column whose previous
                                                // and new levels match gets a vertical stroke to the
                                                // other level and back: to wly2 when both are high,
                                                // to wly1 when both are low. A column whose levels
                                                // differ gets a single vertical edge from wy1 to
                                                // wy2. Without the flag, one point is added at the
                                                // right edge, at the previous level when the new bit
                                                // is 0 and at the new level when it is 1.
                                                if (data2HighBit == 1)
                                                {
                                                    if (data1HighBit == 1 && data1LowBit == 1)
                                                    {
                                                        pathBuilder.AddLine(wx2, wy1);
                                                        pathBuilder.AddLine(wx2, wly2);
                                                        pathBuilder.AddLine(wx2, wy2);
                                                    }
                                                    else if (data1HighBit == 1 && data1LowBit == 0)
                                                    {
                                                        pathBuilder.AddLine(wx2, wy1);
                                                        pathBuilder.AddLine(wx2, wy2);
                                                    }
                                                    else if (data1HighBit == 0 && data1LowBit == 1)
                                                    {
                                                        pathBuilder.AddLine(wx2, wy1);
                                                        pathBuilder.AddLine(wx2, wy2);
                                                    }
                                                    else
                                                    {
                                                        pathBuilder.AddLine(wx2, wy1);
                                                        pathBuilder.AddLine(wx2, wly1);
                                                        pathBuilder.AddLine(wx2, wy2);
                                                    }
                                                }
                                                else
                                                {
                                                    if (data1HighBit == 0)
                                                    {
                                                        pathBuilder.AddLine(wx2, wy1);
                                                    }
                                                    else
                                                    {
                                                        pathBuilder.AddLine(wx2, wy2);
                                                    }
                                                }

                                                // The new byte becomes the previous one for the next
                                                // column, so each column compares neighbouring
                                                // samples.
                                                data1Low = data1High;
                                                x++;
                                            }

                                            // The figure is left open, so no closing segment is
                                            // stroked back to the first column. It is stroked 2
                                            // units wide with strokeStyle in either unit.
                                            pathBuilder.EndFigure(CanvasFigureLoop.Open);
                                            using (CanvasGeometry geometry = CanvasGeometry.CreatePath(pathBuilder))
                                            {
                                                if (lch.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                                {
                                                    session.DrawGeometry(geometry, channelColor, 2f, strokeStyle);
                                                }
                                                else
                                                {
                                                    session.DrawGeometry(geometry, channelColor, 2f, strokeStyle);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                // This continue keeps type 5 channels out of the analog drawing
                                // below, whether or not any bit was drawn.
                                continue;
                            }

                            // An analog channel stores two signed values per sample: the first at
                            // its packet position and the second ByteWidth bytes after it.
                            // ByteWidth 2 reads Int16 and ByteWidth 4 reads Int32, in the machine
                            // byte order that BitConverter uses.
                            if (monitorMode)
                            {
                                switch (sheet.DisplayChannels[ch].ByteWidth)
                                {
                                    case 2:
                                        amp = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[ch].PacketPosAllOnPP);
                                        break;
                                    case 4:
                                        amp = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[ch].PacketPosAllOnPP);
                                        break;
                                }
                            }
                            else
                            {
                                switch (sheet.DisplayChannels[ch].ByteWidth)
                                {
                                    case 2:
                                        amp = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[ch].PacketPosPP);
                                        break;
                                    case 4:
                                        amp = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[ch].PacketPosPP);
                                        break;
                                }
                            }

                            // ViewMin/ViewMaxの範囲外の場合はWaveArea.ViewMin/ViewMaxにクランプする
                            amp = (sheet.DisplayChannels[ch].WaveInversion) ? -amp : amp;

                            // Inversion is applied before the clamp, so ViewMinWithGraph and
                            // ViewMaxWithGraph bound the value as it is displayed, not as it was
                            // read.
                            if (amp > sheet.DisplayChannels[ch].ViewMaxWithGraph)
                            {
                                amp = sheet.DisplayChannels[ch].ViewMaxWithGraph;
                            }
                            if (amp < sheet.DisplayChannels[ch].ViewMinWithGraph)
                            {
                                amp = sheet.DisplayChannels[ch].ViewMinWithGraph;
                            }

                            // A value maps to a canvas row as amp * ViewScale - ViewZeropos *
                            // YTTemptVtcPoint + YTTemptVtcPoint + YTChartCursorHeight. Example:
                            // amp 200, ViewScale -0.5, ViewZeropos 0.5, YTTemptVtcPoint 400 and
                            // cursor height 20 give -100 - 200 + 400 + 20 = 120.
                            wx1 = x;
                            wy1 = amp * sheet.DisplayChannels[ch].ViewScale -
                                sheet.DisplayChannels[ch].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint
                                + Constant.YTChartCursorHeight;


                            // The first sample's second value is mapped at the same x, so the
                            // first segment drawn is a vertical line between the two values of one
                            // sample.
                            if (monitorMode)
                            {
                                switch (sheet.DisplayChannels[ch].ByteWidth)
                                {
                                    case 2:
                                        amp = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[ch].PacketPosAllOnPP + sheet.DisplayChannels[ch].ByteWidth);
                                        break;
                                    case 4:
                                        amp = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[ch].PacketPosAllOnPP + sheet.DisplayChannels[ch].ByteWidth);
                                        break;
                                }
                            }
                            else
                            {
                                switch (sheet.DisplayChannels[ch].ByteWidth)
                                {
                                    case 2:
                                        amp = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[ch].PacketPosPP + sheet.DisplayChannels[ch].ByteWidth);
                                        break;
                                    case 4:
                                        amp = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[ch].PacketPosPP + sheet.DisplayChannels[ch].ByteWidth);
                                        break;
                                }
                            }

                            // ViewMin/ViewMaxの範囲外の場合はWaveArea.ViewMin/ViewMaxにクランプする
                            amp = (sheet.DisplayChannels[ch].WaveInversion) ? -amp : amp;

                            if (amp > sheet.DisplayChannels[ch].ViewMaxWithGraph)
                            {
                                amp = sheet.DisplayChannels[ch].ViewMaxWithGraph;
                            }
                            if (amp < sheet.DisplayChannels[ch].ViewMinWithGraph)
                            {
                                amp = sheet.DisplayChannels[ch].ViewMinWithGraph;
                            }

                            wx2 = x;
                            wy2 = amp * sheet.DisplayChannels[ch].ViewScale -
                                sheet.DisplayChannels[ch].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint
                                + Constant.YTChartCursorHeight;

                            // Visibility is checked per segment only. Positions, x and the peak
                            // record are updated for hidden channels as well.
                            if (sheet.DisplayChannels[ch].GetChannelVisibilityForYT())
                            {
                                session.DrawLine(wx1, wy1, wx2, wy2, channelColor, Constant.YTChartLienWidth);
                            }


                            // The second value becomes the start of the next segment, and x moves
                            // one column right for the next sample.
                            wx1 = wx2; wy1 = wy2;
                            x++;

                            // バッファに積まれたデータを取り出し、論理値に変換して描画を連続で行っていく                    
                            for (int i = 1; i < sampleCount; i++)
                            {
                                // From the second sample on, each pass draws two segments. The
                                // first runs from the previous sample's second value to this
                                // sample's first value at the next x; the second is vertical, from
                                // that first value to this sample's second value. With one sample
                                // the body never runs.
                                if (monitorMode)
                                {
                                    switch (sheet.DisplayChannels[ch].ByteWidth)
                                    {
                                        case 2:
                                            amp = BitConverter.ToInt16(sampleData, sampleSize * i + sheet.DisplayChannels[ch].PacketPosAllOnPP);
                                            break;
                                        case 4:
                                            amp = BitConverter.ToInt32(sampleData, sampleSize * i + sheet.DisplayChannels[ch].PacketPosAllOnPP);
                                            break;
                                    }
                                }
                                else
                                {
                                    switch (sheet.DisplayChannels[ch].ByteWidth)
                                    {
                                        case 2:
                                            amp = BitConverter.ToInt16(sampleData, sampleSize * i + sheet.DisplayChannels[ch].PacketPosPP);
                                            break;
                                        case 4:
                                            amp = BitConverter.ToInt32(sampleData, sampleSize * i + sheet.DisplayChannels[ch].PacketPosPP);
                                            break;
                                    }
                                }

                                // ViewMin/ViewMaxの範囲外の場合はWaveArea.ViewMin/ViewMaxにクランプする
                                amp = (sheet.DisplayChannels[ch].WaveInversion) ? -amp : amp;

                                if (amp > sheet.DisplayChannels[ch].ViewMaxWithGraph)
                                {
                                    amp = sheet.DisplayChannels[ch].ViewMaxWithGraph;
                                }
                                if (amp < sheet.DisplayChannels[ch].ViewMinWithGraph)
                                {
                                    amp = sheet.DisplayChannels[ch].ViewMinWithGraph;
                                }

                                wx2 = x;
                                wy2 = amp * sheet.DisplayChannels[ch].ViewScale -
                                    sheet.DisplayChannels[ch].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint
                                    + Constant.YTChartCursorHeight;

                                if (sheet.DisplayChannels[ch].GetChannelVisibilityForYT())
                                {
                                    session.DrawLine(wx1, wy1, wx2, wy2, channelColor, Constant.YTChartLienWidth);
                                }

                                // wy1 now holds this sample's mapped first value, at the same x as
                                // the second value read next.
                                wx1 = wx2; wy1 = wy2;

                                if (monitorMode)
                                {
                                    switch (sheet.DisplayChannels[ch].ByteWidth)
                                    {
                                        case 2:
                                            amp = BitConverter.ToInt16(sampleData, sampleSize * i + sheet.DisplayChannels[ch].PacketPosAllOnPP + sheet.DisplayChannels[ch].ByteWidth);
                                            break;
                                        case 4:
                                            amp = BitConverter.ToInt32(sampleData, sampleSize * i + sheet.DisplayChannels[ch].PacketPosAllOnPP + sheet.DisplayChannels[ch].ByteWidth);
                                            break;
                                    }
                                }
                                else
                                {
                                    switch (sheet.DisplayChannels[ch].ByteWidth)
                                    {
                                        case 2:
                                            amp = BitConverter.ToInt16(sampleData, sampleSize * i + sheet.DisplayChannels[ch].PacketPosPP + sheet.DisplayChannels[ch].ByteWidth);
                                            break;
                                        case 4:
                                            amp = BitConverter.ToInt32(sampleData, sampleSize * i + sheet.DisplayChannels[ch].PacketPosPP + sheet.DisplayChannels[ch].ByteWidth);
                                            break;
                                    }
                                }

                                // ViewMin/ViewMaxの範囲外の場合はWaveArea.ViewMin/ViewMaxにクランプする
                                amp = (sheet.DisplayChannels[ch].WaveInversion) ? -amp : amp;

                                if (amp > sheet.DisplayChannels[ch].ViewMaxWithGraph)
                                {
                                    amp = sheet.DisplayChannels[ch].ViewMaxWithGraph;
                                }
                                if (amp < sheet.DisplayChannels[ch].ViewMinWithGraph)
                                {
                                    amp = sheet.DisplayChannels[ch].ViewMinWithGraph;
                                }

                                wx2 = x;
                                wy2 = amp * sheet.DisplayChannels[ch].ViewScale -
                                    sheet.DisplayChannels[ch].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint
                                    + Constant.YTChartCursorHeight;

                                // localTrigPeakPos keeps, per channel index, the mapped first
                                // value when the wave is inverted and the second one otherwise. It
                                // is overwritten on every pass, so only the last sample's value
                                // survives. It stays 0 for a type 5 channel or one with fewer than
                                // two samples. ch must stay below Constant.YTChartWaveNum, the
                                // length of the array.
                                if (sheet.DisplayChannels[ch].WaveInversion)
                                {
                                    localTrigPeakPos[ch] = wy1;
                                }
                                else
                                {
                                    localTrigPeakPos[ch] = wy2;
                                }

                                if (sheet.DisplayChannels[ch].GetChannelVisibilityForYT())
                                {
                                    session.DrawLine(wx1, wy1, wx2, wy2, channelColor, Constant.YTChartLienWidth);
                                }
                                wx1 = wx2; wy1 = wy2;
                                x++;
                            }
                        }

                        // 対象チャンネルは遅れて描く
                        if (drawCancelCh >= 0)
                        {
                            // st was last set when the final channel of the loop began, so the
                            // pause is the sw.ElapsedMilliseconds time since then times
                            // YtChannelDrawIntervalScale, with negative time floored at 0 and the
                            // product truncated to whole milliseconds. Example: 8 ms elapsed with
                            // a scale of 0.3 sleeps 2 ms. frameRenderLock stays held during the
                            // sleep.
                            Thread.Sleep((int)(Math.Max(sw.ElapsedMilliseconds - st, 0) * Constant.YtChannelDrawIntervalScale));

                            // ちょっと時間あいた
                            st = sw.ElapsedMilliseconds;
                            // From here the selected channel, index d, is drawn in its undimmed
                            // palette colour, with the same per-channel steps as the loop and d in
                            // place of ch.
                            int d = drawCancelCh;

                            // 描画位置をリセット
                            int x = YTextraWidth;

                            float amp = 0;

                            // サイン色の設定  UWP用
                            Color channelColor = RA3100Structure.ConvertChannelColor(sheet.DisplayChannels[d].ChannelColorIndex);

                            // Type 5 handling follows the loop's bit drawing; since nothing is
                            // drawn after it, the analog path is the else branch rather than being
                            // skipped with continue.
                            if (sheet.DisplayChannels[d].Type == 5)
                            {
                                byte data1Low = 0;
                                byte data1High = 0;
                                byte data2High = 0;
                                int data1LowBit = 0;
                                int data1HighBit = 0;
                                int data2HighBit = 0;

                                float wh = Constant.YTChartHeight / 8;
                                // The selected channel is cast the same way, so a type 5 selection
                                // must also be a ModuleRA30_105Channel for lch to be non-null.
                                var lch = sheet.DisplayChannels[d] as ModuleRA30_105Channel;
                                // 最初の信号はローかハイかわからないので表示するかどうかの判定ができない。手前のデータが見える分には気にしないものとする

                                bool[] signalVisibility = new bool[8];
                                signalVisibility = lch.GetSignalVisibilityForYT();
                                double limit = 1.0;

                                // Each bit of the selected channel gets its own visibility test
                                // and its own open path, stroked in the full palette colour
                                // instead of the dimmed one.
                                for (int bitPos = 0; bitPos < 8; bitPos++)
                                {
                                
                                    double sigV, sigH;
                                    if (lch.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                    {
                                        sigV = lch.ViewPosition - lch.ViewRange / 2f;
                                        sigH = sigV + lch.ViewRange * lch.DispAmp;
                                    }
                                    else
                                    {
                                        sigV = lch.ViewPosition - lch.ViewRange / 2f + lch.ViewRange * (7 - bitPos) / 8f;
                                        sigH = sigV + (lch.ViewRange * lch.DispAmp / 8d);
                                    }

                                    if (signalVisibility[bitPos]
                                        && signalVisibility[bitPos]
                                        && sigV <= limit && sigH >= 0.0)
                                    {
                                        x = YTextraWidth;
                                        // The path builder is created from ytTmpChart as in the
                                        // loop and disposed after each bit's geometry is stroked.
                                        using (CanvasPathBuilder pathBuilder = new CanvasPathBuilder(ytTmpChart))
                                        {
                                            if (monitorMode)
                                            {
                                                data1Low = sampleData[sheet.DisplayChannels[d].PacketPosAllOnPP];
                                                data2High = sampleData[sheet.DisplayChannels[d].PacketPosAllOnPP + (sheet.DisplayChannels[d].ByteWidth * 2)];
                                            }
                                            else
                                            {
                                                data1Low = sampleData[sheet.DisplayChannels[d].PacketPosPP];
                                                data2High = sampleData[sheet.DisplayChannels[d].PacketPosPP + (sheet.DisplayChannels[d].ByteWidth * 2)];
                                            }

                                            data1LowBit = (data1Low & (1 << bitPos)) >> bitPos;
                                            if (data1LowBit == 0)
                                            {
                                                data1HighBit = 1;
                                            }
                                            else
                                            {
                                                data1HighBit = 0;
                                            }

                                            data2HighBit = (data2High & (1 << bitPos)) >> bitPos;

                                            wx1 = x;
                                            wx2 = x + 1;

                                            Rect r;
                                            // Areas for the selected channel are picked per bit in
                                            // 1bit unit and once for the whole channel otherwise,
                                            // just as for the dimmed channels.
                                            if (lch.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                            {
                                                wh = Constant.YTChartHeight;
                                                wy1 = -(data1LowBit * wh * (float)lch.DispAmp) * lch.ChannelViewScale[bitPos]
                                                    + ((1.0f - lch.ChannelViewZeropos[bitPos]) * Constant.YTChartHeight + Constant.YTChartCursorHeight);
                                                wy2 = -(data1HighBit * wh * (float)lch.DispAmp) * lch.ChannelViewScale[bitPos]
                                                    + ((1.0f - lch.ChannelViewZeropos[bitPos]) * Constant.YTChartHeight + Constant.YTChartCursorHeight);
                                                r = bitPos switch
                                                {
                                                    0 => GetChannelViewRange(lch.ChannelCh1AssignedArea),
                                                    1 => GetChannelViewRange(lch.ChannelCh2AssignedArea),
                                                    2 => GetChannelViewRange(lch.ChannelCh3AssignedArea),
                                                    3 => GetChannelViewRange(lch.ChannelCh4AssignedArea),
                                                    4 => GetChannelViewRange(lch.ChannelCh5AssignedArea),
                                                    5 => GetChannelViewRange(lch.ChannelCh6AssignedArea),
                                                    6 => GetChannelViewRange(lch.ChannelCh7AssignedArea),
                                                    7 => GetChannelViewRange(lch.ChannelCh8AssignedArea),
                                                    _ => GetChannelViewRange(lch.ChannelCh1AssignedArea),
                                                };
                                            }
                                            else
                                            {
                                                wh = Constant.YTChartHeight / 8;
                                                wy1 = -((7 - bitPos) * wh
                                                    + data1LowBit * wh * (float)(lch.DispAmp)) * sheet.DisplayChannels[d].ViewScale
                                                    + ((1.0f - sheet.DisplayChannels[d].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight);
                                                wy2 = -((7 - bitPos) * wh
                                                    + data1HighBit * wh * (float)lch.DispAmp) * sheet.DisplayChannels[d].ViewScale
                                                    + ((1.0f - sheet.DisplayChannels[d].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight);
                                                r = GetChannelViewRange(sheet.DisplayChannels[d]);
                                            }

                                            wy1 = LimitDrawLogic(wy1, r);
                                            wy2 = LimitDrawLogic(wy2, r);

                                            if (data1LowBit == 1 && data2HighBit == 1)
                                            {
                                                pathBuilder.BeginFigure(wx1, wy2);
                                                pathBuilder.AddLine(wx1, wy1);
                                                pathBuilder.AddLine(wx2, wy1);
                                            }
                                            else if (data1LowBit == 0 && data2HighBit == 1)
                                            {
                                                pathBuilder.BeginFigure(wx1, wy2);
                                                pathBuilder.AddLine(wx1, wy1);
                                                pathBuilder.AddLine(wx2, wy1);
                                            }
                                            else
                                            {
                                                pathBuilder.BeginFigure(wx1, wy1);
                                                pathBuilder.AddLine(wx2, wy1);
                                            }

                                            x++;

                                            // Each pass consumes sample i + 1 and advances one
                                            // column, keeping data1Low as the previous level byte
                                            // for the stroke decisions.
                                            for (int i = 0; i < sampleCount - 1; i++)
                                            {
                                                if (monitorMode)
                                                {
                                                    data1High = sampleData[sampleSize * (i + 1) + sheet.DisplayChannels[d].PacketPosAllOnPP];
                                                    data2High = sampleData[sampleSize * (i + 1) + sheet.DisplayChannels[d].PacketPosAllOnPP + (sheet.DisplayChannels[d].ByteWidth * 2)];
                                                }
                                                else
                                                {
                                                    data1High = sampleData[sampleSize * (i + 1) + sheet.DisplayChannels[d].PacketPosPP];
                                                    data2High = sampleData[sampleSize * (i + 1) + sheet.DisplayChannels[d].PacketPosPP + (sheet.DisplayChannels[d].ByteWidth * 2)];
                                                }

                                                data1LowBit = (data1Low & (1 << bitPos)) >> bitPos;
                                                data1HighBit = (data1High & (1 << bitPos)) >> bitPos;
                                                data2HighBit = (data2High & (1 << bitPos)) >> bitPos;

                                                wx1 = x;
                                                wx2 = x + 1;

                                                if (lch.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                                {
                                                    wh = Constant.YTChartHeight;
                                                    wy1 = -(data1LowBit * wh * (float)lch.DispAmp) * lch.ChannelViewScale[bitPos]
                                                        + ((1.0f - lch.ChannelViewZeropos[bitPos]) * Constant.YTChartHeight + Constant.YTChartCursorHeight);
                                                    wy2 = -(data1HighBit * wh * (float)lch.DispAmp) * lch.ChannelViewScale[bitPos]
                                                        + ((1.0f - lch.ChannelViewZeropos[bitPos]) * Constant.YTChartHeight + Constant.YTChartCursorHeight);
                                                    wly1 = -(wh * (float)lch.DispAmp) * lch.ChannelViewScale[bitPos]
                                                        + ((1.0f - lch.ChannelViewZeropos[bitPos]) * Constant.YTChartHeight + Constant.YTChartCursorHeight);
                                                    wly2 = (0 * wh * (float)lch.DispAmp) * lch.ChannelViewScale[bitPos]
                                                        + ((1.0f - lch.ChannelViewZeropos[bitPos]) * Constant.YTChartHeight + Constant.YTChartCursorHeight);

                                                }
                                                else
                                                {
                                                    wh = Constant.YTChartHeight / 8;
                                                    wy1 = -((7 - bitPos) * wh
                                                        + data1LowBit * wh * (float)lch.DispAmp) * sheet.DisplayChannels[d].ViewScale
                                                        + ((1.0f - sheet.DisplayChannels[d].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight);
                                                    wy2 = -((7 - bitPos) * wh
                                                        + data1HighBit * wh * (float)lch.DispAmp) * sheet.DisplayChannels[d].ViewScale
                                                        + ((1.0f - sheet.DisplayChannels[d].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight);
                                                    wly1 = -((7 - bitPos) * wh
                                                        + wh * (float)lch.DispAmp) * sheet.DisplayChannels[d].ViewScale
                                                        + ((1.0f - sheet.DisplayChannels[d].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight);
                                                    wly2 = -((7 - bitPos) * wh) * sheet.DisplayChannels[d].ViewScale
                                                        + ((1.0f - sheet.DisplayChannels[d].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight);

                                                }

                                                wy1 = LimitDrawLogic(wy1, r);
                                                wy2 = LimitDrawLogic(wy2, r);
                                                wly2 = LimitDrawLogic(wly2, r);
                                                wly1 = LimitDrawLogic(wly1, r);

                                                // The data2 bit decides between vertical strokes
                                                // inside the column and a single point at its right
                                                // edge, with the same cases as for the dimmed
                                                // channels.
                                                if (data2HighBit == 1)
                                                {
                                                    if (data1HighBit == 1 && data1LowBit == 1)
                                                    {
                                                        pathBuilder.AddLine(wx2, wy1);
                                                        pathBuilder.AddLine(wx2, wly2);
                                                        pathBuilder.AddLine(wx2, wy2);
                                                    }
                                                    else if (data1HighBit == 1 && data1LowBit == 0)
                                                    {
                                                        pathBuilder.AddLine(wx2, wy1);
                                                        pathBuilder.AddLine(wx2, wy2);
                                                    }
                                                    else if (data1HighBit == 0 && data1LowBit == 1)
                                                    {
                                                        pathBuilder.AddLine(wx2, wy1);
                                                        pathBuilder.AddLine(wx2, wy2);
                                                    }
                                                    else
                                                    {
                                                        pathBuilder.AddLine(wx2, wy1);
                                                        pathBuilder.AddLine(wx2, wly1);
                                                        pathBuilder.AddLine(wx2, wy2);
                                                    }
                                                }
                                                else
                                                {
                                                    if (data1HighBit == 0)
                                                    {
                                                        pathBuilder.AddLine(wx2, wy1);
                                                    }
                                                    else
                                                    {
                                                        pathBuilder.AddLine(wx2, wy2);
                                                    }
                                                }

                                                data1Low = data1High;
                                                x++;
                                            }

                                            // The open figure is stroked once per bit, and the
                                            // geometry is disposed right after.
                                            pathBuilder.EndFigure(CanvasFigureLoop.Open);
                                            using (CanvasGeometry geometry = CanvasGeometry.CreatePath(pathBuilder))
                                            {
                                                if (lch.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                                {
                                                    session.DrawGeometry(geometry, channelColor, 2f, strokeStyle);
                                                }
                                                else
                                                {
                                                    session.DrawGeometry(geometry, channelColor, 2f, strokeStyle);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            }
                            else
                            {
                                // For an analog selection the two values per sample are read,
                                // inverted, clamped and mapped just as for the other channels.
                                if (monitorMode)
                                {
                                    switch (sheet.DisplayChannels[d].ByteWidth)
                                    {
                                        case 2:
                                            amp = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[d].PacketPosAllOnPP);
                                            break;
                                        case 4:
                                            amp = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[d].PacketPosAllOnPP);
                                            break;
                                    }
                                }
                                else
                                {
                                    switch (sheet.DisplayChannels[d].ByteWidth)
                                    {
                                        case 2:
                                            amp = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[d].PacketPosPP);
                                            break;
                                        case 4:
                                            amp = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[d].PacketPosPP);
                                            break;
                                    }
                                }

                                // ViewMin/ViewMaxの範囲外の場合はWaveArea.ViewMin/ViewMaxにクランプする
                                amp = (sheet.DisplayChannels[d].WaveInversion) ? -amp : amp;

                                if (amp > sheet.DisplayChannels[d].ViewMaxWithGraph)
                                {
                                    amp = sheet.DisplayChannels[d].ViewMaxWithGraph;
                                }
                                if (amp < sheet.DisplayChannels[d].ViewMinWithGraph)
                                {
                                    amp = sheet.DisplayChannels[d].ViewMinWithGraph;
                                }

                                wx1 = x;
                                wy1 = amp * sheet.DisplayChannels[d].ViewScale -
                                    sheet.DisplayChannels[d].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint
                                    + Constant.YTChartCursorHeight;


                                if (monitorMode)
                                {
                                    switch (sheet.DisplayChannels[d].ByteWidth)
                                    {
                                        case 2:
                                            amp = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[d].PacketPosAllOnPP + sheet.DisplayChannels[d].ByteWidth);
                                            break;
                                        case 4:
                                            amp = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[d].PacketPosAllOnPP + sheet.DisplayChannels[d].ByteWidth);
                                            break;
                                    }
                                }
                                else
                                {
                                    switch (sheet.DisplayChannels[d].ByteWidth)
                                    {
                                        case 2:
                                            amp = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[d].PacketPosPP + sheet.DisplayChannels[d].ByteWidth);
                                            break;
                                        case 4:
                                            amp = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[d].PacketPosPP + sheet.DisplayChannels[d].ByteWidth);
                                            break;
                                    }
                                }

                                // ViewMin/ViewMaxの範囲外の場合はWaveArea.ViewMin/ViewMaxにクランプする
                                amp = (sheet.DisplayChannels[d].WaveInversion) ? -amp : amp;

                                if (amp > sheet.DisplayChannels[d].ViewMaxWithGraph)
                                {
                                    amp = sheet.DisplayChannels[d].ViewMaxWithGraph;
                                }
                                if (amp < sheet.DisplayChannels[d].ViewMinWithGraph)
                                {
                                    amp = sheet.DisplayChannels[d].ViewMinWithGraph;
                                }

                                wx2 = x;
                                wy2 = amp * sheet.DisplayChannels[d].ViewScale -
                                    sheet.DisplayChannels[d].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint
                                    + Constant.YTChartCursorHeight;

                                // The selected channel is drawn only when
                                // GetChannelVisibilityForYT allows it. Its dimmed copy was already
                                // skipped in the loop, so a hidden selection leaves no trace at
                                // all.
                                if (sheet.DisplayChannels[d].GetChannelVisibilityForYT())
                                {
                                    session.DrawLine(wx1, wy1, wx2, wy2, channelColor, Constant.YTChartLienWidth);
                                }


                                wx1 = wx2; wy1 = wy2;
                                x++;

                                // バッファに積まれたデータを取り出し、論理値に変換して描画を連続で行っていく                    
                                for (int i = 1; i < sampleCount; i++)
                                {
                                    if (monitorMode)
                                    {
                                        switch (sheet.DisplayChannels[d].ByteWidth)
                                        {
                                            case 2:
                                                amp = BitConverter.ToInt16(sampleData, sampleSize * i + sheet.DisplayChannels[d].PacketPosAllOnPP);
                                                break;
                                            case 4:
                                                amp = BitConverter.ToInt32(sampleData, sampleSize * i + sheet.DisplayChannels[d].PacketPosAllOnPP);
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        switch (sheet.DisplayChannels[d].ByteWidth)
                                        {
                                            case 2:
                                                amp = BitConverter.ToInt16(sampleData, sampleSize * i + sheet.DisplayChannels[d].PacketPosPP);
                                                break;
                                            case 4:
                                                amp = BitConverter.ToInt32(sampleData, sampleSize * i + sheet.DisplayChannels[d].PacketPosPP);
                                                break;
                                        }
                                    }

                                    // ViewMin/ViewMaxの範囲外の場合はWaveArea.ViewMin/ViewMaxにクランプする
                                    amp = (sheet.DisplayChannels[d].WaveInversion) ? -amp : amp;

                                    if (amp > sheet.DisplayChannels[d].ViewMaxWithGraph)
                                    {
                                        amp = sheet.DisplayChannels[d].ViewMaxWithGraph;
                                    }
                                    if (amp < sheet.DisplayChannels[d].ViewMinWithGraph)
                                    {
                                        amp = sheet.DisplayChannels[d].ViewMinWithGraph;
                                    }

                                    wx2 = x;
                                    wy2 = amp * sheet.DisplayChannels[d].ViewScale -
                                        sheet.DisplayChannels[d].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint
                                        + Constant.YTChartCursorHeight;


                                    if (sheet.DisplayChannels[d].GetChannelVisibilityForYT())
                                    {
                                        session.DrawLine(wx1, wy1, wx2, wy2, channelColor, Constant.YTChartLienWidth);
                                    }

                                    wx1 = wx2; wy1 = wy2;

                                    if (monitorMode)
                                    {
                                        switch (sheet.DisplayChannels[d].ByteWidth)
                                        {
                                            case 2:
                                                amp = BitConverter.ToInt16(sampleData, sampleSize * i + sheet.DisplayChannels[d].PacketPosAllOnPP + sheet.DisplayChannels[d].ByteWidth);
                                                break;
                                            case 4:
                                                amp = BitConverter.ToInt32(sampleData, sampleSize * i + sheet.DisplayChannels[d].PacketPosAllOnPP + sheet.DisplayChannels[d].ByteWidth);
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        switch (sheet.DisplayChannels[d].ByteWidth)
                                        {
                                            case 2:
                                                amp = BitConverter.ToInt16(sampleData, sampleSize * i + sheet.DisplayChannels[d].PacketPosPP + sheet.DisplayChannels[d].ByteWidth);
                                                break;
                                            case 4:
                                                amp = BitConverter.ToInt32(sampleData, sampleSize * i + sheet.DisplayChannels[d].PacketPosPP + sheet.DisplayChannels[d].ByteWidth);
                                                break;
                                        }
                                    }

                                    // ViewMin/ViewMaxの範囲外の場合はWaveArea.ViewMin/ViewMaxにクランプする
                                    amp = (sheet.DisplayChannels[d].WaveInversion) ? -amp : amp;

                                    if (amp > sheet.DisplayChannels[d].ViewMaxWithGraph)
                                    {
                                        amp = sheet.DisplayChannels[d].ViewMaxWithGraph;
                                    }
                                    if (amp < sheet.DisplayChannels[d].ViewMinWithGraph)
                                    {
                                        amp = sheet.DisplayChannels[d].ViewMinWithGraph;
                                    }

                                    wx2 = x;
                                    wy2 = amp * sheet.DisplayChannels[d].ViewScale -
                                        sheet.DisplayChannels[d].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint
                                        + Constant.YTChartCursorHeight;

                                    // The selected channel's peak record is written here, because
                                    // its turn in the main loop ended before any sample was read.
                                    if (sheet.DisplayChannels[d].WaveInversion)
                                    {
                                        localTrigPeakPos[d] = wy1;
                                    }
                                    else
                                    {
                                        localTrigPeakPos[d] = wy2;
                                    }

                                    if (sheet.DisplayChannels[d].GetChannelVisibilityForYT())
                                    {
                                        session.DrawLine(wx1, wy1, wx2, wy2, channelColor, Constant.YTChartLienWidth);
                                    }
                                    wx1 = wx2; wy1 = wy2;
                                    x++;

                                }
                            }
                        }
                    }

                }
            }



            // These steps run after frameRenderLock is released and before renderLock is taken.
            // UpdatePenPositionValue gets the index of the last sample, sampleCount - 1, and the
            // same monitorMode choice of packet position.
            penWritable = true;
            UpdatePenPositionValue(sampleData, sampleCount - 1, monitorMode);
            // Array.Copy takes lastamp.Length entries, so lastamp must not be longer than
            // localTrigPeakPos, which has Constant.YTChartWaveNum entries, or ArgumentException is
            // thrown. Channels not drawn in this frame are copied as 0.
            Array.Copy(localTrigPeakPos, lastamp, lastamp.Length);

            // 座標系変換してグローバルスコープ内の座標系に合わせる
            // メインフレームバッファを更新
            lock (renderLock)
            {
                // renderLock covers the rewrite of both ytTmpChart and ytCurrentChart. shiftWidth
                // is the index of the last horizontal point.
                int shiftWidth = Constant.YTChartHztPoint - 1;
                // With p = (int)(ytXPos + readCntForFrame), the copy moves frame columns starting
                // at p - shiftWidth to the same x in ytTmpChart, full height, with width 2 *
                // shiftWidth - p, so it ends just before column shiftWidth. Example: 1000 points
                // give shiftWidth 999, and p = 1200 copies 798 columns, from 201 through 998.
                ytTmpChart.CopyPixelsFromBitmap(ytTmpFrameChart, (int)(ytXPos + readCntForFrame) - shiftWidth,
                    0, (int)(ytXPos + readCntForFrame) - shiftWidth, 0,
                    shiftWidth - ((int)(ytXPos + readCntForFrame) - shiftWidth), (int)ytTmpChart.Size.Height);
                // X axis labels are drawn straight onto ytTmpChart after the copy, so they sit
                // over the traces and are scaled with them below.
                using (CanvasDrawingSession session2 = ytTmpChart.CreateDrawingSession())
                {
                    //X軸描画
                    if (drawXAxis)
                    {
                        MainPageViewModel.XAxisNotationEnum notationStatus;
                        // In the Offline display state a Date notation setting is shown as Time;
                        // every other combination uses ViewModel.YTXAxisNotation as it is.
                        if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Offline && ViewModel.YTXAxisNotation == MainPageViewModel.XAxisNotationEnum.Date)
                        {
                            notationStatus = MainPageViewModel.XAxisNotationEnum.Time;
                        }
                        else
                        {
                            notationStatus = ViewModel.YTXAxisNotation;
                        }
                        // The labels are placed from samplePos and samplingTime in the chosen
                        // notation.
                        DrawFrameXAxisScale2(session2, samplePos, samplingTime, notationStatus);
                    }
                }

                // Imageに格子付きの描画を行う
                using (CanvasDrawingSession session = ytCurrentChart.CreateDrawingSession())
                {
                    // ytCurrentChart is rebuilt from scratch each frame, in this order: clear,
                    // grid, optional mask, then the trace bitmap.
                    session.Clear(new Vector4(0, 0, 0, 0));
                    // gridXdiff moves the grid by -samplePos modulo one grid division of
                    // YTChartHztPoint / YTChartHztDiv points, converted to pixels. In Monitor
                    // state the right-side space, converted to points, is added first, because
                    // Convert.ToInt32 turns the state test into 1 or 0. C# % keeps the dividend's
                    // sign, so a negative sum yields an offset between minus one division and 0.
                    // Example: 1000 points, 10 divisions, 800 px and samplePos 1234 outside
                    // Monitor give -1234 % 100 = -34 points, times 0.8 = -27.2 px.
                    gridXdiff = (-samplePos + ViewModel.YTRightSideSpace * Constant.YTChartHztPoint / Constant.YTChartWidth * Convert.ToInt32(ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor)) % (Constant.YTChartHztPoint / Constant.YTChartHztDiv) * ((float)Constant.YTChartWidth / Constant.YTChartHztPoint);
                    // The grid's source rectangle is 1.5 times as wide as chartRect, which gives
                    // spare grid to the right of chartRect's width when it is drawn shifted left
                    // by gridXdiff.
                    Rect chartArea = chartRect;
                    chartArea.Width = chartRect.Width * 1.5;
                    session.DrawImage(ytgridCanvas, gridXdiff, (float)Constant.YTChartCursorHeight, chartArea);
                    // The range mask of the selected channel is drawn over the grid but under the
                    // traces, and only while a selection is active.
                    if (yAxsisSelectedSlotNo >= 0 && yAxsisSelectedChNo >= 0)
                    {
                        DrawChannelViewRangeMask(session, slots, yAxsisSelectedSlotNo, yAxsisSelectedChNo);
                    }
                    // The transform scales x by YTChartWidth / YTChartHztPoint and leaves y
                    // unchanged, so the trace bitmap, one column per sample point, is fitted to
                    // the pixel width; for example, 800 px over 1000 points gives 0.8. It is set
                    // after the grid and the mask, so those are drawn unscaled.
                    session.Transform = new Matrix3x2(((float)Constant.YTChartWidth / Constant.YTChartHztPoint), 0,
                                                       0, 1, 0, 0);
                    // Only the first YTChartHztPoint columns of ytTmpChart are shown, at the
                    // height of ytTmpFrameChart.
                    session.DrawImage(ytTmpChart, 0, 0,
                        new Rect(0, 0, Constant.YTChartHztPoint, ytTmpFrameChart.Size.Height));
                }
            }
        }
    }
}
