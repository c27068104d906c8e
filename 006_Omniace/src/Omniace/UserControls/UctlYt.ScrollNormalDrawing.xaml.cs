/*
 * Appends a batch of sampled records to a continuously scrolling YT chart, using a ring bitmap,
 * ytTmpChart, that is wider than the visible window. YTChartDrawScrollNormal first clears the
 * strip that has just left the window and can draw trigger marks and a scrolling time axis. It
 * then draws each display channel from the shared write column ytXPos, either as eight digital bit
 * traces (Type 5) or as a clamped analog polyline. A channel selected on the Y axis is skipped in
 * that pass and drawn last at full color over the dimmed others. The visible window is then copied
 * out of the ring into ytTmpChartSub, in two pieces when it wraps, and composed with the shifted
 * grid into ytCurrentChart, all under renderLock. The GetChannelViewRange overloads resolve a
 * channel or area to its pixel rectangle through an identity transform.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.Modules;
using Omniace.ViewModels;
using System;
using System.Numerics;
using Windows.ApplicationModel;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using static Omniace.Models.RA3100Structure;
namespace Omniace.UserControls
{
    /// <summary>
    /// YTチャート描画用のユーザーコントロール
    /// </summary>
    public sealed partial class UctlYt : UserControl
    {
        /// <summary>
        /// YT表示用 0x7f(log file、DL対策)
        /// </summary>
        /// <param name="sampleData">From Module</param>
        /// <param name="sampleCount">Draw Count</param>
        /// <param name="sampleSize">1sample byte Count</param>
        private void YTChartDrawScrollNormal(byte[] sampleData, uint sampleCount, int
            sampleSize, Sheet sheet, bool monitorMode, bool drawTrg, bool scrollGrid,
            long samplePos, SamplingTime samplingTime, Slot[] slots)
        {
            // Returns without drawing when the buffer holds fewer than sampleCount records of
            // sampleSize bytes. Record 0 is the starting point each trace continues from, and the
            // loops below read records 1 through sampleCount, at sampleSize * j, as the new
            // columns.
            if (sampleData.Length < sampleCount * sampleSize) { return; }
            // A zero count draws, copies and composes nothing, so ytCurrentChart keeps the
            // previous frame.
            if (sampleCount > 0)
            {
                // Left edge, in ring columns, of the window that will be visible once this batch
                // is appended. It is used again after drawing to copy that window out of the ring.
                long tmpXpos;
                // Index into sheet.DisplayChannels of the channel selected on the Y axis, or -1
                // when none matched. That channel is skipped in the channel loop and drawn
                // afterwards.
                int overFlgChNo = -1;

                // The ring bitmap, the sub bitmap and the composed chart are all written inside
                // this lock, so other code taking renderLock sees them only between whole batches.
                lock (renderLock)
                {
                    // All trace drawing goes into the ring bitmap, whose width is YTTemptHztPoint
                    // columns, one column per sample.
                    using (var ds = ytTmpChart.CreateDrawingSession())
                    {
                        // ytXPos is read but not written here. xPos is a working copy that each
                        // channel rewinds to, so every channel's batch starts in the same column.
                        var xPos = ytXPos;
                        float drawXpos, last, pre, pre2, pre3;
                        float tmp = 0;

                        // Example, assuming a ring of 3000 columns and a window (YTChartHztPoint)
                        // of 1000: with ytXPos 1800 and 50 samples, the window after appending
                        // ends at column 1850 and starts at 1800 - 1000 + 50 = 850.
                        tmpXpos = xPos - Constant.YTChartHztPoint + sampleCount;
                        if (tmpXpos < 0)     //チャート左はみ出しは右に回り込み
                        {
                            // Wraps a negative start back into the ring. With ytXPos 200 and 50
                            // samples under the same sizes, 200 - 1000 + 50 = -750 becomes 3000 -
                            // 750 = 2250, so the window runs from 2250 to the ring's end and
                            // continues from column 0.
                            tmpXpos = Constant.YTTemptHztPoint + tmpXpos;
                        }

                        // 今回描く波形より前の波形を削除
                        if ((tmpXpos - sampleCount) < 0)
                        {
                            // The strip from tmpXpos - sampleCount to tmpXpos has just left the
                            // window on the left. When it straddles column 0, the part from 0 to
                            // tmpXpos is cleared here if it is non-empty, and the part that wraps
                            // to the ring's right end is cleared next.
                            if (tmpXpos > 0)
                            {
                                // Clearing inside a layer with a clip rectangle confines Clear to
                                // that rectangle; a bare Clear would wipe the whole ring.
                                // Transparent black leaves those columns empty for when the write
                                // position reaches them again.
                                using (var layer = ds.CreateLayer(1, new Rect(0, 0, tmpXpos,
                                    ytTmpChart.Size.Height)))
                                {
                                    ds.Clear(Color.FromArgb(0, 0, 0, 0));
                                }
                            }
                            // Clears from the wrapped start of the strip onward. The rectangle is
                            // YTTemptHztPoint wide, so it runs past the bitmap and covers every
                            // column from that start to the right edge.
                            using (var layer = ds.CreateLayer(1, new Rect(Constant.YTTemptHztPoint + (tmpXpos - sampleCount), 0, Constant.YTTemptHztPoint, ytTmpChart.Size.Height)))
                            {
                                ds.Clear(Color.FromArgb(0, 0, 0, 0));
                            }
                        }
                        else
                        {
                            // Non-wrapping case: exactly sampleCount columns ending at tmpXpos are
                            // cleared. In the 850 example, columns 800 to 849 are emptied.
                            using (var layer = ds.CreateLayer(1, new Rect(tmpXpos - sampleCount, 0, sampleCount, ytTmpChart.Size.Height)))
                            {
                                ds.Clear(Color.FromArgb(0, 0, 0, 0));
                            }
                        }
                        // The trigger mark needs its image to be loaded.
                        if (drawTrg && trgMarkImageWide != null)
                        {
                            // The last argument is true only when samplePos equals sampleCount.
                            DrawTriggerMarkForScroll(ds, sampleData, sampleCount, sampleSize, ytXPos, (sampleCount - samplePos) == 0);
                        }
                        if (scrollGrid)
                        {

                            // While GUIDisplayState is 0, a Date notation is drawn as Time on the
                            // scrolling scale. Every other combination uses the view model's
                            // notation unchanged.
                            var axs = ViewModel.GUIDisplayState == 0 && ViewModel.YTXAxisNotation == MainPageViewModel.XAxisNotationEnum.Date ?
                                MainPageViewModel.XAxisNotationEnum.Time : ViewModel.YTXAxisNotation;
                            DrawScrollXAxisScale(ds, samplingTime, sampleCount, samplePos, ytXPos, axs);
                        }
                        // チャンネル・スロットループ
                        for (int i = 0; i < sheet.ChannelCount; i++)
                        {
                            // overFlg is shared across channels. Index 0 holds the clamp state of
                            // the previous point and index 1 that of the current point: 0 means
                            // inside the range, 1 clamped to the maximum and 2 clamped to the
                            // minimum. Resetting it keeps one channel's state out of the next.
                            overFlg[0] = overFlg[1] = 0;
                            xPos = ytXPos;
                            Color col;
                            // When a channel is selected on the Y axis, that channel is deferred
                            // and all others are dimmed. With no selection, every channel keeps
                            // its own color.
                            if (yAxsisSelectedSlotNo >= 0 && yAxsisSelectedChNo >= 0)
                            {
                                if (yAxsisSelectedSlotNo == sheet.DisplayChannels[i].SlotNo && yAxsisSelectedChNo == sheet.DisplayChannels[i].No)
                                {
                                    // Remembers the selected channel for the pass after this loop
                                    // and skips it here, so it is drawn only once and over the
                                    // others.
                                    overFlgChNo = i;
                                    continue;
                                }
                                else
                                {
                                    var cHsv = ConvertChannelColor(sheet.DisplayChannels[i].ChannelColorIndex).ToHSV();
                                    // Only the HSV value is scaled, by YtDownColorBrightness, so
                                    // hue and saturation stay and the dimmed trace still matches
                                    // its channel's color.
                                    cHsv.V *= Constant.YtDownColorBrightness;
                                    col = cHsv.ToRGB();
                                }
                            }
                            else
                            {
                                col = ConvertChannelColor(sheet.DisplayChannels[i].ChannelColorIndex);
                            }
                            // 31-105、11-105 デジタル入力モシュールの処理
                            if (sheet.DisplayChannels[i].Type == 5)
                            {
                                // A Type 5 channel carries one byte per sample, and each of its
                                // eight bits is drawn as a separate logic trace.
                                const int BIT_COUNT = 8;    // 32-105 or 12-105 ... 8bit per channel
                                byte bit8;
                                byte tmpBit8 = 0;
                                int currentBit;
                                int prevBit;
                                // Starting lane height is the chart height split into eight equal
                                // lanes. It is set again for each bit below, according to the
                                // setting unit.
                                Single tmpBitHeight = Constant.YTChartHeight / BIT_COUNT;
                                var ch105 = sheet.DisplayChannels[i] as ModuleRA30_105Channel;
                                bool[] signalVisibilities = new bool[8];
                                // Visibilities are indexed by bitPosition and only gate the
                                // drawing. A hidden bit still walks its columns, so drawXpos and
                                // bit8 stay in step.
                                signalVisibilities = ch105.GetSignalVisibilityForYT();
                                for (int bitPosition = 0; bitPosition < BIT_COUNT; bitPosition++)
                                {
                                    if (monitorMode)
                                    {
                                        // bit8 is reloaded from record 0 for each bit because the
                                        // sample loop below overwrites it. Monitor mode reads at
                                        // PacketPosAllOnNormal, otherwise at PacketPosNormal.
                                        bit8 = sampleData[sheet.DisplayChannels[i].PacketPosAllOnNormal];
                                    }
                                    else
                                    {
                                        bit8 = sampleData[sheet.DisplayChannels[i].PacketPosNormal];
                                    }

                                    double viewRangeStart;
                                    double viewRangeEnd;
                                    Rect pixelViewRange;

                                    // In 1bit mode each bit has its own assigned area and a full
                                    // chart height. Its visible span starts at ViewPosition -
                                    // ViewRange / 2 and is ViewRange * DispAmp long.
                                    if (ch105.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                    {
                                        tmpBitHeight = Constant.YTChartHeight;
                                        switch (bitPosition)
                                        {
                                            case 0:
                                                pixelViewRange = GetChannelViewRange(ch105.ChannelCh1AssignedArea);
                                                break;
                                            case 1:
                                                pixelViewRange = GetChannelViewRange(ch105.ChannelCh2AssignedArea);
                                                break;
                                            case 2:
                                                pixelViewRange = GetChannelViewRange(ch105.ChannelCh3AssignedArea);
                                                break;
                                            case 3:
                                                pixelViewRange = GetChannelViewRange(ch105.ChannelCh4AssignedArea);
                                                break;
                                            case 4:
                                                pixelViewRange = GetChannelViewRange(ch105.ChannelCh5AssignedArea);
                                                break;
                                            case 5:
                                                pixelViewRange = GetChannelViewRange(ch105.ChannelCh6AssignedArea);
                                                break;
                                            case 6:
                                                pixelViewRange = GetChannelViewRange(ch105.ChannelCh7AssignedArea);
                                                break;
                                            case 7:
                                                pixelViewRange = GetChannelViewRange(ch105.ChannelCh8AssignedArea);
                                                break;
                                            // bitPosition stays within 0 to 7 in this loop, so
                                            // this default is not reached from here.
                                            default:
                                                pixelViewRange = GetChannelViewRange(ch105.ChannelCh1AssignedArea);
                                                break;
                                        }
                                        viewRangeStart = ch105.ViewPosition - (ch105.ViewRange / 2.0f);
                                        viewRangeEnd = (viewRangeStart + (ch105.ViewRange * ch105.DispAmp));
                                    }
                                    else
                                    {
                                        // In the stacked mode all eight bits share the channel's
                                        // own area, and each takes one eighth of the range. With
                                        // ViewPosition 0.5, ViewRange 1 and DispAmp 1, bit 7 spans
                                        // 0 to 0.125 and bit 0 spans 0.875 to 1.
                                        tmpBitHeight = Constant.YTChartHeight / BIT_COUNT;
                                        pixelViewRange = GetChannelViewRange(sheet.DisplayChannels[i]);
                                        viewRangeStart = ch105.ViewPosition - (ch105.ViewRange / 2.0f) + (ch105.ViewRange * (7 - bitPosition) / 8.0f);
                                        viewRangeEnd = (viewRangeStart + (ch105.ViewRange * ch105.DispAmp / 8.0));
                                    }

                                    //全ビットを描く必要はない

                                    drawXpos = xPos;
                                    // Skips a bit whose span lies wholly outside the normalized 0
                                    // to 1 view. A span that only touches either edge is still
                                    // drawn.
                                    if (viewRangeStart <= 1 && viewRangeEnd >= 0)
                                    {
                                        // j starts at 1 because record 0 only supplies the
                                        // starting byte. Each j adds one column, from drawXpos to
                                        // pre2.
                                        for (int j = 1; j <= sampleCount; j++)
                                        {
                                            // pre2 is the right edge of this sample's column, one
                                            // unit after drawXpos.
                                            pre2 = drawXpos + 1;
                                            if (monitorMode)
                                            {
                                                tmpBit8 = (byte)sampleData[sampleSize * j + sheet.DisplayChannels[i].PacketPosAllOnNormal];
                                            }
                                            else
                                            {
                                                tmpBit8 = (byte)sampleData[sampleSize * j + sheet.DisplayChannels[i].PacketPosNormal];
                                            }
                                            // currentBit comes from the older byte (bit8) and
                                            // prevBit from the newer byte (tmpBit8). So pre3 is
                                            // the level before the step and last is the level
                                            // after it.
                                            currentBit = (bit8 & (1 << bitPosition)) >> bitPosition;
                                            prevBit = (tmpBit8 & (1 << bitPosition)) >> bitPosition;
                                            //描かないこともある
                                            if (signalVisibilities[bitPosition])
                                            {
                                                // In 1bit mode the trace rests at (1 -
                                                // ChannelViewZeropos[b]) of the chart height below
                                                // the cursor strip. A set bit moves it up by
                                                // tmpBitHeight * DispAmp * ChannelViewScale[b]. With
                                                // height 400, zero position 0.25, DispAmp 1 and
                                                // scale 0.5, a low bit sits at 300 plus the cursor
                                                // height and a high bit at 100 plus it.
                                                if (ch105.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                                {
                                                    //描く#RA30-105Description
                                                    pre3 = (-((currentBit) * tmpBitHeight * (float)ch105.DispAmp)) * ch105.ChannelViewScale[bitPosition] + (1.0f - ch105.ChannelViewZeropos[bitPosition]) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                                    last = (-((prevBit) * tmpBitHeight * (float)ch105.DispAmp)) * ch105.ChannelViewScale[bitPosition] + (1.0f - ch105.ChannelViewZeropos[bitPosition]) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                                }
                                                else
                                                {
                                                    // In stacked mode, bit b is lifted by 7 - b lanes
                                                    // before its own step, and then the channel's common
                                                    // ViewScale and ViewZeropos apply. With lanes of 50,
                                                    // DispAmp 1, ViewScale 1 and ViewZeropos 0, bit 2
                                                    // sits 250 above the chart bottom when low and 300
                                                    // above it when high.
                                                    pre3 = (-((7 - bitPosition) * tmpBitHeight + (currentBit) * tmpBitHeight * (float)ch105.DispAmp)) * sheet.DisplayChannels[i].ViewScale  + (1.0f - sheet.DisplayChannels[i].ViewZeropos ) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                                    last = (-((7 - bitPosition) * tmpBitHeight + (prevBit) * tmpBitHeight * (float)ch105.DispAmp)) * sheet.DisplayChannels[i].ViewScale + (1.0f - sheet.DisplayChannels[i].ViewZeropos ) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                                }

                                                // Both ends go through LimitDrawLogic with the bit's
                                                // pixel rectangle from GetChannelViewRange before
                                                // any line is drawn.
                                                pre3 = LimitDrawLogic(pre3, pixelViewRange);
                                                last = LimitDrawLogic(last, pixelViewRange);

                                                // On a change the column becomes a step. A
                                                // double-width horizontal runs at the old level
                                                // across the column, then a normal-width vertical at
                                                // its right edge goes from the old level to the new
                                                // one.
                                                if (currentBit != prevBit)
                                                {
                                                    ds.DrawLine(drawXpos, pre3, pre2, pre3, col, Constant.YTChartLienWidth*2);
                                                    // Every segment is drawn a second time, shifted left
                                                    // by the ring width. For most columns that copy
                                                    // lands at negative x and paints nothing. For the
                                                    // last column before the wrap it lands at x -1 to 0,
                                                    // so the stroke that overhangs the ring's right edge
                                                    // also appears at its left edge.
                                                    ds.DrawLine(drawXpos - Constant.YTTemptHztPoint, pre3, pre2 - Constant.YTTemptHztPoint, pre3, col, Constant.YTChartLienWidth*2);
                                                    ds.DrawLine(pre2, pre3, pre2, last, col, Constant.YTChartLienWidth);
                                                    ds.DrawLine(pre2- Constant.YTTemptHztPoint, pre3, pre2- Constant.YTTemptHztPoint, last, col, Constant.YTChartLienWidth);
                                                }
                                                else
                                                {
                                                    // Without a change, pre3 and last share one level,
                                                    // so this is a plain horizontal line of normal
                                                    // width.
                                                    ds.DrawLine(drawXpos, pre3, pre2, last, col, Constant.YTChartLienWidth);
                                                    ds.DrawLine(drawXpos - Constant.YTTemptHztPoint, pre3, pre2- Constant.YTTemptHztPoint, last, col, Constant.YTChartLienWidth);
                                                }
                                            }

                                            // The column advances even when the bit is hidden.
                                            drawXpos = pre2;

                                            // Wrapping to 0 at the ring width matches the shifted
                                            // copies drawn above, which already carried the
                                            // overhang across the seam.
                                            if (drawXpos >= Constant.YTTemptHztPoint)
                                            {
                                                drawXpos = 0;
                                            }
                                            // After each column the sample just drawn becomes
                                            // the old byte, so the next column compares against
                                            // it.
                                            bit8 = tmpBit8;
                                        }                                        
                                    }
                                }
                            }
                            else //#RA30-105Description
                            {
                                // For an analog channel the starting value comes from record 0,
                                // read as a signed 16-bit or 32-bit integer in the machine's byte
                                // order. Any other ByteWidth leaves tmp holding its earlier value.
                                if (monitorMode)
                                {
                                    switch (sheet.DisplayChannels[i].ByteWidth)
                                    {
                                        case 2:
                                            tmp = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[i].PacketPosAllOnNormal);
                                            break;
                                        case 4:
                                            tmp = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[i].PacketPosAllOnNormal);
                                            break;
                                    }
                                }
                                else
                                {
                                    switch (sheet.DisplayChannels[i].ByteWidth)
                                    {
                                        case 2:
                                            tmp = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[i].PacketPosNormal);
                                            break;
                                        case 4:
                                            tmp = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[i].PacketPosNormal);
                                            break;
                                    }
                                }

                                // Inversion negates the value before clamping, so the limits apply
                                // to the displayed sign.
                                tmp = ((sheet.DisplayChannels[i].WaveInversion == true) ? -tmp : tmp);
                                // Out-of-range values are pinned to ViewMaxWithGraph or
                                // ViewMinWithGraph, and the flag records which side. The minimum
                                // test runs second, so it wins if both limits match.
                                if (tmp > sheet.DisplayChannels[i].ViewMaxWithGraph)
                                {
                                    tmp = sheet.DisplayChannels[i].ViewMaxWithGraph;
                                    overFlg[0] = 1;
                                }
                                if (tmp < sheet.DisplayChannels[i].ViewMinWithGraph)
                                {
                                    tmp = sheet.DisplayChannels[i].ViewMinWithGraph;
                                    overFlg[0] = 2;
                                }

                                drawXpos = xPos;
                                // Pixel y is the value times ViewScale, offset by (1 -
                                // ViewZeropos) of YTTemptVtcPoint, plus the cursor strip. With
                                // ViewScale -0.5, ViewZeropos 0.5, YTTemptVtcPoint 400 and a value
                                // of 100, y is -50 - 200 + 400 = 150 plus the cursor height.
                                pre = tmp * sheet.DisplayChannels[i].ViewScale - sheet.DisplayChannels[i].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint + Constant.YTChartCursorHeight;


                                // Each pass turns one new record into last, joins it to pre with
                                // one column of line, and then makes last the next starting point.
                                for (int j = 1; j <= sampleCount; j++)
                                {
                                    // Only the current point's flag is reset here. overFlg[0]
                                    // keeps the state carried over from the previous pass.
                                    overFlg[1] = 0;

                                    if (monitorMode)
                                    {
                                        switch (sheet.DisplayChannels[i].ByteWidth)
                                        {
                                            case 2:
                                                tmp = BitConverter.ToInt16(sampleData, sampleSize * j + sheet.DisplayChannels[i].PacketPosAllOnNormal);
                                                break;
                                            case 4:
                                                tmp = BitConverter.ToInt32(sampleData, sampleSize * j + sheet.DisplayChannels[i].PacketPosAllOnNormal);
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        switch (sheet.DisplayChannels[i].ByteWidth)
                                        {
                                            case 2:
                                                tmp = BitConverter.ToInt16(sampleData, sampleSize * j + sheet.DisplayChannels[i].PacketPosNormal);
                                                break;
                                            case 4:
                                                tmp = BitConverter.ToInt32(sampleData, sampleSize * j + sheet.DisplayChannels[i].PacketPosNormal);
                                                break;
                                        }
                                    }

                                    // Each new record gets the same inversion and clamping as the
                                    // starting value, so pre and last are always comparable.
                                    tmp = ((sheet.DisplayChannels[i].WaveInversion == true) ? -tmp : tmp);
                                    pre2 = drawXpos + 1;
                                    if (tmp > sheet.DisplayChannels[i].ViewMaxWithGraph)
                                    {
                                        tmp = sheet.DisplayChannels[i].ViewMaxWithGraph;
                                        overFlg[1] = 1;
                                    }
                                    if (tmp < sheet.DisplayChannels[i].ViewMinWithGraph)
                                    {
                                        tmp = sheet.DisplayChannels[i].ViewMinWithGraph;
                                        overFlg[1] = 2;
                                    }
                                    last = tmp * sheet.DisplayChannels[i].ViewScale - sheet.DisplayChannels[i].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint + Constant.YTChartCursorHeight;
                                    lastamp[i] = last;//↑をまとめた。レンジオーバでも値を更新する
                                    // Hidden channels still compute positions and update lastamp,
                                    // and their columns still advance.
                                    if (sheet.DisplayChannels[i].GetChannelVisibilityForYT())
                                    {
                                        // A segment with both ends pinned to the same limit runs
                                        // along that limit and is drawn at double width. A segment
                                        // crossing into or out of range, or staying inside it,
                                        // uses normal width.
                                        if ((overFlg[0] == 1 && overFlg[1] == 1) || (overFlg[0] == 2 && overFlg[1] == 2))
                                        {
                                            ds.DrawLine(drawXpos, pre, pre2, last, col, Constant.YTChartLienWidth*2);
                                            // The shifted copy carries the stroke across the ring
                                            // seam, in the same way as for the bit traces.
                                            ds.DrawLine(drawXpos - Constant.YTTemptHztPoint, pre, pre2 - Constant.YTTemptHztPoint, last, col, Constant.YTChartLienWidth * 2);

                                        }
                                        else
                                        {
                                            ds.DrawLine(drawXpos, pre, pre2, last, col, Constant.YTChartLienWidth);
                                            ds.DrawLine(drawXpos - Constant.YTTemptHztPoint, pre, pre2 - Constant.YTTemptHztPoint, last, col, Constant.YTChartLienWidth);
                                        }
                                    }
                                    // pre and overFlg[0] take over the current point's y and flag,
                                    // so the next segment starts where this one ended.
                                    drawXpos = pre2;
                                    pre = last;
                                    overFlg[0] = overFlg[1];

                                    xPos++;

                                    // xPos and drawXpos advance together and both return to column
                                    // 0 at the ring width, so the trace continues from the ring's
                                    // left edge.
                                    if (xPos >= Constant.YTTemptHztPoint)
                                    {
                                        xPos = 0;
                                        drawXpos = 0;
                                    }
                                }
                            }
                        }

                        // This second pass draws the channel selected on the Y axis after all the
                        // others, so it lies on top in its undimmed color.
                        if (overFlgChNo >= 0)
                        {
                            var i = overFlgChNo;
                            // Flags and xPos are reset as for any channel, because the last
                            // channel of the loop left them changed.
                            overFlg[0] = overFlg[1] = 0;
                            xPos = ytXPos;
                            var col = ConvertChannelColor(sheet.DisplayChannels[i].ChannelColorIndex);

                            // 31-105、11-105 デジタル入力モシュールの処理
                            if (sheet.DisplayChannels[i].Type == 5)
                            {
                                // Same per-bit drawing as in the first pass. Here currentBit and
                                // prevBit are computed only for visible bits, which gives the same
                                // lines because bit8 is still advanced for every column.
                                const int BIT_COUNT = 8;    // 32-105 or 12-105 ... 8bit per channel
                                byte bit8;
                                byte tmpBit8 = 0;
                                int currentBit;
                                int prevBit;
                                Single tmpBitHeight = Constant.YTChartHeight / BIT_COUNT;
                                var ch105 = sheet.DisplayChannels[i] as ModuleRA30_105Channel;
                                bool[] signalVisibilities = new bool[8];
                                signalVisibilities = ch105.GetSignalVisibilityForYT();
                                for (int bitPosition = 0; bitPosition < BIT_COUNT; bitPosition++)
                                {
                                    if (monitorMode)
                                    {
                                        bit8 = (byte)sampleData[sheet.DisplayChannels[i].PacketPosAllOnNormal];
                                    }
                                    else
                                    {
                                        bit8 = (byte)sampleData[sheet.DisplayChannels[i].PacketPosNormal];
                                    }

                                    double viewRangeStart;
                                    double viewRangeEnd;

                                    Rect pixelViewRange;
                                    if (ch105.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                    {
                                        tmpBitHeight = Constant.YTChartHeight;
                                        switch (bitPosition)
                                        {
                                            case 0:
                                                pixelViewRange = GetChannelViewRange(ch105.ChannelCh1AssignedArea);
                                                break;
                                            case 1:
                                                pixelViewRange = GetChannelViewRange(ch105.ChannelCh2AssignedArea);
                                                break;
                                            case 2:
                                                pixelViewRange = GetChannelViewRange(ch105.ChannelCh3AssignedArea);
                                                break;
                                            case 3:
                                                pixelViewRange = GetChannelViewRange(ch105.ChannelCh4AssignedArea);
                                                break;
                                            case 4:
                                                pixelViewRange = GetChannelViewRange(ch105.ChannelCh5AssignedArea);
                                                break;
                                            case 5:
                                                pixelViewRange = GetChannelViewRange(ch105.ChannelCh6AssignedArea);
                                                break;
                                            case 6:
                                                pixelViewRange = GetChannelViewRange(ch105.ChannelCh7AssignedArea);
                                                break;
                                            case 7:
                                                pixelViewRange = GetChannelViewRange(ch105.ChannelCh8AssignedArea);
                                                break;
                                            default:
                                                pixelViewRange = GetChannelViewRange(ch105.ChannelCh1AssignedArea);
                                                break;
                                        }
                                        viewRangeStart = ch105.ViewPosition - (ch105.ViewRange / 2.0f);
                                        viewRangeEnd = (viewRangeStart + (ch105.ViewRange * ch105.DispAmp));
                                    }
                                    else
                                    {
                                        tmpBitHeight = Constant.YTChartHeight / BIT_COUNT;
                                        viewRangeStart = ch105.ViewPosition - (ch105.ViewRange / 2.0f) + (ch105.ViewRange * (7 - bitPosition) / 8.0f);
                                        viewRangeEnd = (viewRangeStart + (ch105.ViewRange * ch105.DispAmp / 8.0));
                                        pixelViewRange = GetChannelViewRange(sheet.DisplayChannels[i]);
                                    }

                                    //全ビットを描く必要はない
                                    if (viewRangeStart <= 1 && viewRangeEnd >= 0)
                                    {
                                        // drawXpos is set only for bits inside the view, since
                                        // skipped bits never use it.
                                        drawXpos = xPos;
                                        for (int j = 1; j <= sampleCount; j++)
                                        {
                                            pre2 = drawXpos + 1;
                                            if (monitorMode)
                                            {
                                                tmpBit8 = (byte)sampleData[sampleSize * j + sheet.DisplayChannels[i].PacketPosAllOnNormal];
                                            }
                                            else
                                            {
                                                tmpBit8 = (byte)sampleData[sampleSize * j + sheet.DisplayChannels[i].PacketPosNormal];
                                            }
                                            //描かないこともある
                                            if (signalVisibilities[bitPosition])
                                            {
                                                // As in the first pass, currentBit is taken from the
                                                // older byte and prevBit from the newer one.
                                                currentBit = (bit8 & (1 << bitPosition)) >> bitPosition;
                                                prevBit = (tmpBit8 & (1 << bitPosition)) >> bitPosition;
                                                if (ch105.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                                {
                                                    //描く#RA30-105Description
                                                    pre3 = (-((currentBit) * tmpBitHeight * (float)ch105.DispAmp)) * ch105.ChannelViewScale[bitPosition] + (1.0f - ch105.ChannelViewZeropos[bitPosition]) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                                    last = (-((prevBit) * tmpBitHeight * (float)ch105.DispAmp)) * ch105.ChannelViewScale[bitPosition] + (1.0f - ch105.ChannelViewZeropos[bitPosition]) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                                }
                                                else
                                                {
                                                    pre3 = (-((7 - bitPosition) * tmpBitHeight + (currentBit) * tmpBitHeight * (float)ch105.DispAmp)) * sheet.DisplayChannels[i].ViewScale + (1.0f - sheet.DisplayChannels[i].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                                    last = (-((7 - bitPosition) * tmpBitHeight + (prevBit) * tmpBitHeight * (float)ch105.DispAmp)) * sheet.DisplayChannels[i].ViewScale + (1.0f - sheet.DisplayChannels[i].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                                }
                                                pre3 = LimitDrawLogic(pre3, pixelViewRange);
                                                last = LimitDrawLogic(last, pixelViewRange);
                                                if (currentBit != prevBit)
                                                {
                                                    ds.DrawLine(drawXpos, pre3, pre2, pre3, col, Constant.YTChartLienWidth * 2);
                                                    ds.DrawLine(drawXpos - Constant.YTTemptHztPoint, pre3, pre2 - Constant.YTTemptHztPoint, pre3, col, Constant.YTChartLienWidth * 2);
                                                    ds.DrawLine(pre2, pre3, pre2, last, col, Constant.YTChartLienWidth);
                                                    ds.DrawLine(pre2 - Constant.YTTemptHztPoint, pre3, pre2 - Constant.YTTemptHztPoint, last, col, Constant.YTChartLienWidth);
                                                }
                                                else
                                                {
                                                    ds.DrawLine(drawXpos, pre3, pre2, last, col, Constant.YTChartLienWidth);
                                                    ds.DrawLine(drawXpos - Constant.YTTemptHztPoint, pre3, pre2 - Constant.YTTemptHztPoint, last, col, Constant.YTChartLienWidth);
                                                }
                                            }
                                            drawXpos = pre2;

                                            if (drawXpos >= Constant.YTTemptHztPoint)
                                            {
                                                drawXpos = 0;
                                            }
                                            bit8 = tmpBit8;
                                        }
                                    }                                    
                                }
                                // Advances by the whole batch and wraps once. For example, 2980 +
                                // 50 in a 3000-column ring becomes 30.
                                xPos += sampleCount;
                                if (xPos >= Constant.YTTemptHztPoint)
                                {
                                    xPos -= Constant.YTTemptHztPoint;
                                }
                            }
                            else
                            {
                                //#RA30-105Description
                                if (monitorMode)
                                {
                                    switch (sheet.DisplayChannels[i].ByteWidth)
                                    {
                                        case 2:
                                            tmp = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[i].PacketPosAllOnNormal);
                                            break;
                                        case 4:
                                            tmp = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[i].PacketPosAllOnNormal);
                                            break;
                                    }
                                }
                                else
                                {
                                    switch (sheet.DisplayChannels[i].ByteWidth)
                                    {
                                        case 2:
                                            tmp = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[i].PacketPosNormal);
                                            break;
                                        case 4:
                                            tmp = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[i].PacketPosNormal);
                                            break;
                                    }
                                }

                                // From here the selected analog channel follows the same read,
                                // invert, clamp and scale steps as in the first pass.
                                tmp = ((sheet.DisplayChannels[i].WaveInversion == true) ? -tmp : tmp);
                                if (tmp > sheet.DisplayChannels[i].ViewMaxWithGraph)
                                {
                                    tmp = sheet.DisplayChannels[i].ViewMaxWithGraph;
                                    overFlg[0] = 1;
                                }
                                if (tmp < sheet.DisplayChannels[i].ViewMinWithGraph)
                                {
                                    tmp = sheet.DisplayChannels[i].ViewMinWithGraph;
                                    overFlg[0] = 2;
                                }

                                drawXpos = xPos;
                                pre = tmp * sheet.DisplayChannels[i].ViewScale - sheet.DisplayChannels[i].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint + Constant.YTChartCursorHeight;


                                for (int j = 1; j <= sampleCount; j++)
                                {
                                    overFlg[1] = 0;
                                    if (monitorMode)
                                    {
                                        switch (sheet.DisplayChannels[i].ByteWidth)
                                        {
                                            case 2:
                                                tmp = BitConverter.ToInt16(sampleData, sampleSize * j + sheet.DisplayChannels[i].PacketPosAllOnNormal);
                                                break;
                                            case 4:
                                                tmp = BitConverter.ToInt32(sampleData, sampleSize * j + sheet.DisplayChannels[i].PacketPosAllOnNormal);
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        switch (sheet.DisplayChannels[i].ByteWidth)
                                        {
                                            case 2:
                                                tmp = BitConverter.ToInt16(sampleData, sampleSize * j + sheet.DisplayChannels[i].PacketPosNormal);
                                                break;
                                            case 4:
                                                tmp = BitConverter.ToInt32(sampleData, sampleSize * j + sheet.DisplayChannels[i].PacketPosNormal);
                                                break;
                                        }
                                    }

                                    tmp = ((sheet.DisplayChannels[i].WaveInversion == true) ? -tmp : tmp);
                                    pre2 = drawXpos + 1;
                                    if (tmp > sheet.DisplayChannels[i].ViewMaxWithGraph)
                                    {
                                        tmp = sheet.DisplayChannels[i].ViewMaxWithGraph;
                                        overFlg[1] = 1;
                                    }
                                    if (tmp < sheet.DisplayChannels[i].ViewMinWithGraph)
                                    {
                                        tmp = sheet.DisplayChannels[i].ViewMinWithGraph;
                                        overFlg[1] = 2;
                                    }
                                    last = tmp * sheet.DisplayChannels[i].ViewScale - sheet.DisplayChannels[i].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint + Constant.YTChartCursorHeight;
                                    // lastamp is updated for the selected channel too, so it holds
                                    // every channel's most recent y.
                                    lastamp[i] = last;//↑をまとめた。レンジオーバでも値を更新する
                                    if (sheet.DisplayChannels[i].GetChannelVisibilityForYT())
                                    {
                                        if ((overFlg[0] == 1 && overFlg[1] == 1) || (overFlg[0] == 2 && overFlg[1] == 2))
                                        {
                                            ds.DrawLine(drawXpos, pre, pre2, last, col, Constant.YTChartLienWidth * 2);
                                            ds.DrawLine(drawXpos - Constant.YTTemptHztPoint, pre, pre2 - Constant.YTTemptHztPoint, last, col, Constant.YTChartLienWidth * 2);
                                        }
                                        else
                                        {
                                            ds.DrawLine(drawXpos, pre, pre2, last, col, Constant.YTChartLienWidth);
                                            ds.DrawLine(drawXpos - Constant.YTTemptHztPoint, pre, pre2 - Constant.YTTemptHztPoint, last, col, Constant.YTChartLienWidth);
                                        }
                                    }
                                    // The same hand-over of y and flag as in the first pass keeps
                                    // the selected trace continuous from column to column.
                                    drawXpos = pre2;
                                    pre = last;
                                    overFlg[0] = overFlg[1];
                                    xPos++;
                                    if (xPos >= Constant.YTTemptHztPoint)
                                    {
                                        xPos = 0;
                                        drawXpos = 0;
                                    }
                                }
                            }
                        }
                    }
                    // Set once every channel has been drawn, and before the pen positions are
                    // updated from the same records and count.
                    penWritable = true;
                    UpdatePenPositionValue(sampleData, (int)sampleCount, monitorMode);
                    using (var ds = ytTmpChartSub.CreateDrawingSession())
                    {
                        // The sub bitmap is cleared first, so columns not covered by the copies
                        // below show nothing from an earlier frame.
                        ds.Clear(Color.FromArgb(0, 0, 0, 0));
                    }


                    // The window wraps when tmpXpos plus the window width passes the ring's end.
                    // With tmpXpos 2500, a window of 1000 and a ring of 3000, ring columns 2500 to
                    // 2999 are copied to sub columns 0 to 499, and ring columns 0 to 499 follow at
                    // sub column 500.
                    if ((tmpXpos + Constant.YTChartHztPoint) > Constant.YTTemptHztPoint)
                    {
                        ytTmpChartSub.CopyPixelsFromBitmap(ytTmpChart, 0, 0, (int)tmpXpos, 0, Constant.YTTemptHztPoint - (int)tmpXpos, (int)ytTmpChart.Size.Height);
                        ytTmpChartSub.CopyPixelsFromBitmap(ytTmpChart, Constant.YTTemptHztPoint - (int)tmpXpos, 0, 0, 0, (int)tmpXpos + Constant.YTChartHztPoint - Constant.YTTemptHztPoint, (int)ytTmpChart.Size.Height);
                    }
                    else
                    {
                        // Otherwise the window is one contiguous block, copied from tmpXpos to the
                        // sub bitmap's left edge.
                        ytTmpChartSub.CopyPixelsFromBitmap(ytTmpChart, 0, 0, (int)tmpXpos, 0, Constant.YTChartHztPoint, (int)ytTmpChart.Size.Height);
                    }
                    // gridCanvas-YTChart合成
                    using (var ds = ytCurrentChart.CreateDrawingSession())
                    {
                        // The composed chart is rebuilt from scratch on every batch, so nothing
                        // from the previous composition survives.
                        ds.Clear(Color.FromArgb(0, 0, 0, 0));
                        if (scrollGrid)
                        {
                            // The scrolling grid moves left with the samples: samplePos is reduced
                            // to its offset within one division and converted to chart pixels.
                            // With a window of 1000 columns in 10 divisions, a chart 800 wide and
                            // samplePos 250, the offset is -(250 % 100) * 0.8 = -40.
                            gridXdiff = -(float)samplePos % (Constant.YTChartHztPoint / Constant.YTChartHztDiv) * ((float)Constant.YTChartWidth / (float)Constant.YTChartHztPoint);
                        }
                        else
                        {
                            // A fixed grid is offset by YTRightSideSpace converted into sample
                            // columns, reduced to within one division, and converted back to chart
                            // pixels.
                            gridXdiff = ((float)(ViewModel.YTRightSideSpace * Constant.YTChartHztPoint / Constant.YTChartWidth) % (float)(Constant.YTChartHztPoint / Constant.YTChartHztDiv) * ((float)Constant.YTChartWidth / (float)Constant.YTChartHztPoint));

                        }
                        var cr = chartRect;
                        // The source rectangle takes 1.5 times the chart width from the grid
                        // image. That extra half width is what fills the right edge once the image
                        // is shifted left.
                        cr.Width = chartRect.Width * 1.5;
                        // The grid goes down first, below the cursor strip, then the optional
                        // mask, then the traces, so the traces are drawn over both.
                        ds.DrawImage(ytgridCanvas, gridXdiff, Constant.YTChartCursorHeight, cr);
                        if (yAxsisSelectedSlotNo >= 0 && yAxsisSelectedChNo >= 0)
                        {
                            // The mask is drawn only while a channel is selected on the Y axis,
                            // using the same slot and channel numbers that chose the top-drawn
                            // channel.
                            DrawChannelViewRangeMask(ds, slots, yAxsisSelectedSlotNo, yAxsisSelectedChNo);
                        }

                        // Stretches the sample columns horizontally to the chart width and keeps y
                        // in pixels. With 1000 columns and a chart 800 wide, each column becomes
                        // 0.8 wide.
                        ds.Transform = Matrix3x2.CreateScale((float)Constant.YTChartWidth / (float)Constant.YTChartHztPoint, 1);
                        // The transform applies only to this last image, because the grid and mask
                        // were drawn before it was set.
                        ds.DrawImage(ytTmpChartSub);
                    }
                }
            }
        }

        /// <summary>
        /// 各ビュー内にあるプロット領域のピクセル値を得る
        /// </summary>
        /// <param name="channel">プロット領域を持つビューのhCH</param>
        /// <returns></returns>
        private Rect GetChannelViewRange(Channel channel)
        {
            // Matrix3x2.CreateScale(1) is the identity, so the rectangle comes back unscaled. The
            // channel is resolved through its AssignedArea by the next overload.
            return GetChannelViewRange(channel, Matrix3x2.CreateScale(1));
        }

        /// <summary>
        /// 各ビュー内にあるプロット領域のピクセル値を得る
        /// </summary>
        /// <param name="channel">プロット領域を持つビューのhCH</param>
        /// <param name="mx"><see cref="Common.UctlTwd"/>に埋め込まれているCanvasに書かれたデータを返還する行列</param>
        /// <returns></returns>
        private Rect GetChannelViewRange(Channel channel, Matrix3x2 mx)
        {
            // Only the channel's AssignedArea is used, so two channels that share an area get the
            // same rectangle.
            return GetChannelViewRange(channel.AssignedArea, mx);
        }

        /// <summary>
        /// 各ビュー内にあるプロット領域のピクセル値を得る
        /// </summary>
        /// <param name="area">プロット領域を持つビューのhCH</param>
        /// <returns></returns>
        private Rect GetChannelViewRange(Area area)
        {
            // Identity transform again. In 1bit mode, a Type 5 channel calls this overload with a
            // separate assigned area for each bit.
            return GetChannelViewRange(area, Matrix3x2.CreateScale(1));
        }

        /// <summary>
        /// 各ビュー内にあるプロット領域のピクセル値を得る
        /// </summary>
        /// <param name="area">プロット領域を持つビューのhCH</param>
        /// <param name="viewMx"><see cref="Common.UctlTwd"/>に埋め込まれているCanvasに書かれたデータを返還する行列</param>
        /// <returns></returns>
        private Rect GetChannelViewRange(Area area, Matrix3x2 viewMx)
        {
            // Every overload shown here ends in this three-argument form, which passes true as the
            // last argument.
            return GetChannelViewRange(area, viewMx, true);
        }
    }
}
