/*
 * Renders one frame of a YT chart from a byte buffer of fixed-size sample records, in two stages.
 * Under frameRenderLock the channels are drawn into the offscreen target ytTmpFrameChart. Numeric
 * channels become per-pixel-column min/max envelopes and Type 5 channels become up to eight level
 * traces, with a pause before each channel. A channel selected on the Y axis is held back and
 * drawn last in full colour while the others are dimmed. The value at the right-edge record is
 * saved per row into lastamp and may update the pen position. Under renderLock the grid, mask,
 * axis, marks, that frame and cursors are then composed into ytCurrentChart.
 */
using System;
using System.Linq;
using System.Threading;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Microsoft.Graphics.Canvas;
using System.Numerics;
using Omniace.Models;
using SamplingPeriodEnum = Omniace.Models.SamplingTime.SamplingTimeSelect;
using Omniace.Modules;
using Prism.Windows.Mvvm;
using Omniace.ViewModels;

// ユーザー コントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlYt : UserControl
    {
        /// <summary>
        /// sampleData holds sampleCount records of sampleSize bytes each, and record i starts at
        /// byte i × sampleSize. A channel's fields sit at PacketPosAllOnPP within a record when
        /// monitorMode is true and at PacketPosPP otherwise. monitorMode or rType moves every
        /// sample one chart unit left. pos phases the grid and is passed to the axis, search-mark
        /// and cursor drawing. drawTrg turns the trigger marks on, and slots feeds the Y-axis range
        /// mask.
        /// </summary>
        private void YTChartManualPP(byte[] sampleData, int sampleCount, ulong pastSampleLength,ulong futureSampleLength,
            Sheet sheet,int sampleSize, bool monitorMode, bool drawTrg,long pos, SamplingTime samplingTime, Slot[] slots, bool rType = false)
        {
            // Starts the pacing clock. The time from here to the first channel, and then from one
            // channel to the next, sets how long the sleep inside the channel loops waits.
            long timer = this.sw.ElapsedMilliseconds;
            // Nothing is drawn, and neither chart target is cleared, when the buffer is shorter
            // than sampleCount records or no graph setting exists.
            if (sampleData.Length < sampleCount * sampleSize || ViewModel.GraphSetting == null) return;

            // Combined view transform in System.Numerics row-vector form: a chart-unit x maps to x
            // × M11 + M31 and a value y to y × M22 + M32. It is first used to find which samples
            // lie at the view edges. Later it is replaced, per channel and per bit, by transforms
            // that add the channel scaling and the pixel scaling.
            Matrix3x2 mx = this.moveMx * this.preMx * this.currentMx;            
            // Chart-unit x at the left edge of the view, found by solving x × M11 + M31 = 0. It is
            // clamped to 0..sampleCount and then shifted by pastSampleLength.
            int skipStart = (int)Math.Floor(-(mx.M31 / mx.M11));
            if (skipStart < 0) skipStart = 0;
            if (skipStart > sampleCount) skipStart = sampleCount;
            // Index of the record that lands at the right edge of the view; its value feeds
            // lastAmp and the pen. Example with an identity view (M11 = 1, M31 = 0),
            // YTChartHztPoint taken as 1000, sampleCount 400 and neither mode flag: (int)(1000 -
            // 0.5) + 0 - 600 = 399, the last record. Zoomed in to M11 = 2 it gives 499 - 600 =
            // -101, because the visible range 0..500 ends before the first sample. A negative
            // result turns the amplitude reading off below.
            int skipEnd = (int)((-mx.M31 + Constant.YTChartHztPoint) / mx.M11 - 0.5) + Convert.ToInt32(monitorMode | rType) - (Constant.YTChartHztPoint - sampleCount);
            // Only the upper end is clamped, so skipEnd can stay negative. With a mode flag set,
            // the identity example above gives 400, which is clamped to 399.
            if (skipEnd >= sampleCount) skipEnd = sampleCount - 1;

            // Chart-unit x of record 0, chosen so the records end at the right edge of the chart.
            // With YTChartHztPoint taken as 1000 and sampleCount 400 it is 600.5, placing records
            // at 600.5 through 999.5. monitorMode or rType subtracts one more, giving 599.5
            // through 998.5. Every loop below advances its x by exactly 1 per record.
            float packetPosOffset = Constant.YTChartHztPoint - sampleCount + 0.5f - Convert.ToInt32(monitorMode | rType);

            skipStart += (int)pastSampleLength;

            int lineNum = (int)Math.Ceiling(Constant.YTChartHztPoint/mx.M11);
            if (lineNum > Constant.YTChartHztPoint) lineNum = Constant.YTChartHztPoint;
            // Every loop below walks lineNum records, and lineNum ends up equal to sampleCount, so
            // all records are visited whatever the zoom. Records off screen are rejected by pixel
            // tests at each draw call instead.
            lineNum = sampleCount;
            int selectedChNo = -1;

            // Maps chart units to pixels. x is scaled by YTChartWidth / YTChartHztPoint so the
            // full point count spans the chart width, and y is left unscaled.
            Matrix3x2 scalingMx = Matrix3x2.CreateScale(
                (float)Constant.YTChartWidth / (float)Constant.YTChartHztPoint, 1);
            // Moves every trace down by the cursor strip height, so pixel row YTChartCursorHeight
            // is the top of the plot area. The clip layer and the range tests below depend on this
            // offset.
            scalingMx.M32 = Constant.YTChartCursorHeight;
            float lx = 0;
            bool waveDrawable = false;
            bool hatchDrawable = false;
            bool lineDrawable = false;
            float lastDrawWaveMin = 0;
            float lastDrawWaveMax = 0;
            int lastPosX = 0;
            // Pixel y of each channel's value at record skipEnd, indexed by row. Rows that are not
            // read keep 0. The array is copied into the lastamp field once drawing ends.
            float[] lastAmp = new float[Constant.YTChartWaveNum];
            // Guards ytTmpFrameChart while the waveforms are drawn into it. This lock is released
            // before renderLock is taken below, so the method never holds both at once.
            lock (this.frameRenderLock)
            {
                using (CanvasDrawingSession cdsTarget = this.ytTmpFrameChart.CreateDrawingSession())
                {
                    // Clears to fully transparent, so only the traces show where this frame is
                    // later drawn over the grid in ytCurrentChart.
                    cdsTarget.Clear(Color.FromArgb(0, 0, 0, 0));
                    // Clips all waveform strokes to the plot band, from one pixel above its top
                    // edge to one pixel below its bottom edge. Rectangles and lines computed
                    // outside that band are cut off and do not reach the cursor strip.
                    using (cdsTarget.CreateLayer(1, new Rect(0, Constant.YTChartCursorHeight - 1, Constant.YTChartWidth, Constant.YTChartHeight + 2)))
                    {

                        // Rows follow the order of sheet.DisplayChannels, and later rows paint
                        // over earlier ones. The selected Y-axis channel is skipped here and drawn
                        // after the loop, so it ends up on top.
                        for (int row = 0; row < sheet.ChannelCount; row++)
                        {
                            // Pauses in proportion to the time the previous channel took, scaled
                            // by YtChannelDrawIntervalScale; for row 0 the setup above counts
                            // instead. The elapsed time is floored at 0 and the timer restarts
                            // after every pause. Example: a channel that took 10 ms, with a scale
                            // of 0.5, is followed by a 5 ms sleep. All of this happens while
                            // frameRenderLock is held.
                            Thread.Sleep((int)(Math.Max(this.sw.ElapsedMilliseconds - timer, 0) * Constant.YtChannelDrawIntervalScale));
                            timer = this.sw.ElapsedMilliseconds;

                            Color color;
                            // Comparison colouring applies only when both a slot and a channel
                            // number are selected (0 or more). Otherwise every row is drawn in its
                            // own full colour.
                            if (yAxsisSelectedSlotNo >=0 && yAxsisSelectedChNo >= 0)
                            {
                                //元モジュールのチャネルかどうか
                                if (yAxsisSelectedSlotNo == sheet.DisplayChannels[row].SlotNo && yAxsisSelectedChNo == sheet.DisplayChannels[row].No)
                                {
                                    //波形描画せずに記憶
                                    selectedChNo = row;
                                    // The matching row's index is kept, and that row is drawn
                                    // after the loop. If several rows match, selectedChNo ends at
                                    // the last of them, and the earlier matches are not drawn in
                                    // this frame.
                                    continue;
                                }
                                // Non-selected rows keep their hue, but their HSV value is
                                // multiplied by YtDownColorBrightness, so the selected channel
                                // stands out when it is drawn afterwards.
                                var hsvcrl = RA3100Structure.ConvertChannelColor(sheet.DisplayChannels[row].ChannelColorIndex).ToHSV();
                                hsvcrl.V *= Constant.YtDownColorBrightness;
                                color = hsvcrl.ToRGB();
                            }
                            else
                            {
                                //比較モードディレイ表示用濃い色
                                color = RA3100Structure.ConvertChannelColor(sheet.DisplayChannels[row].ChannelColorIndex);
                            }
                            


                            // Each row starts again at record 0's x. overFlg, a field of the
                            // control, is also cleared for every channel.
                            float firstX = packetPosOffset;
                            float realmin = 0,realmax = 0,minNext=0,maxNext=0;
                            overFlg[0] = 0;
                            overFlg[1] = 0;
                            // Type 5 rows, which the region labels call Logic105, are drawn as up
                            // to eight separate level traces, one per bit of a state byte in each
                            // record. Every other type goes to the min/max envelope branch below.
                            if (sheet.DisplayChannels[row].Type == 5)
                            {
                                byte latestBits = 0b00000000;
                                byte currentBits = 0b00000000;
                                byte hatchBits = 0b00000000;
                                int latestBit = 0;
                                int currentBit = 0;
                                int hatchBit = 0;
                                float y, y2;
                                // Lane height used when the eight bits share the channel's height.
                                // The 1bit setting below replaces it with the full chart height.
                                float hahei = Constant.YTChartHeight / 8;

                                // Channel-level vertical transform. Values are scaled by ViewScale
                                // and shifted by (1 - ViewZeropos) × YTTemptVtcPoint, so a
                                // ViewZeropos of 1 gives no shift and 0 shifts by a full
                                // YTTemptVtcPoint. It is replaced per visible bit below, so the mx
                                // built from it only lasts when no bit is shown.
                                originalMx = new Matrix3x2(1, 0, 0, sheet.DisplayChannels[row].ViewScale, 0,
                                    -sheet.DisplayChannels[row].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint);

                                mx = originalMx * this.moveMx * this.preMx * this.currentMx * scalingMx;
                                Rect viewRange;                                

                                // The Type 5 row is read through ModuleRA30_105Channel for its
                                // per-bit settings. The bool[8] allocated first is replaced by the
                                // array GetSignalVisibilityForYT returns, which is indexed 0 to 7
                                // below.
                                ModuleRA30_105Channel ch =  sheet.DisplayChannels[row] as ModuleRA30_105Channel;
                                bool[] dispOnOff = new bool[8];
                                dispOnOff = ch.GetSignalVisibilityForYT();

                                double amplitudeLowerSide, viewHeigtUpperSide;
                                // j is the bit number within the state byte, with 0 the least
                                // significant bit. Hidden bits are skipped before any reading or
                                // drawing.
                                for (int j = 0; j < 8; j++)// Ch番号
                                {
                                    if(dispOnOff[j] == false) { continue; }

                                    firstX = packetPosOffset;
                                    
                                    // Seeds the trace. latestBits takes record 0's state byte and
                                    // currentBits takes record 1's. hatchBits takes the byte 2 ×
                                    // ByteWidth past the state byte in record 0. Reading record 1
                                    // here needs the buffer to hold at least two records.
                                    if (monitorMode)
                                    {
                                        latestBits = sampleData[sheet.DisplayChannels[row].PacketPosAllOnPP];
                                        currentBits = sampleData[sampleSize + sheet.DisplayChannels[row].PacketPosAllOnPP];
                                        hatchBits = sampleData[sheet.DisplayChannels[row].PacketPosAllOnPP + sheet.DisplayChannels[row].ByteWidth * 2];
                                    }
                                    else
                                    {
                                        latestBits = sampleData[sheet.DisplayChannels[row].PacketPosPP];
                                        currentBits = sampleData[sampleSize + sheet.DisplayChannels[row].PacketPosPP];
                                        hatchBits = sampleData[sheet.DisplayChannels[row].PacketPosPP + sheet.DisplayChannels[row].ByteWidth * 2];
                                    }

                                    // With the 1bit setting, each bit has its own scale, zero
                                    // position and assigned area, and its trace uses the full
                                    // chart height. Otherwise the eight bits share the channel's
                                    // scale and split its height into eight lanes.
                                    if (ch.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                    {
                                        originalMx = new Matrix3x2(1, 0, 0, ch.ChannelViewScale[j], 0,
                                            -ch.ChannelViewZeropos[j] * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint);

                                        mx = originalMx * this.moveMx * this.preMx * this.currentMx * scalingMx;


                                        switch (j)
                                        {
                                            // Picks the assigned area of bit j as the range passed
                                            // to LimitDrawLogic. The default branch cannot be
                                            // reached, because j stays within 0..7.
                                            case 0: viewRange = GetChannelViewRange(ch.ChannelCh1AssignedArea, this.moveMx * this.preMx * this.currentMx); break;
                                            case 1: viewRange = GetChannelViewRange(ch.ChannelCh2AssignedArea, this.moveMx * this.preMx * this.currentMx); break;
                                            case 2: viewRange = GetChannelViewRange(ch.ChannelCh3AssignedArea, this.moveMx * this.preMx * this.currentMx); break;
                                            case 3: viewRange = GetChannelViewRange(ch.ChannelCh4AssignedArea, this.moveMx * this.preMx * this.currentMx); break;
                                            case 4: viewRange = GetChannelViewRange(ch.ChannelCh5AssignedArea, this.moveMx * this.preMx * this.currentMx); break;
                                            case 5: viewRange = GetChannelViewRange(ch.ChannelCh6AssignedArea, this.moveMx * this.preMx * this.currentMx); break;
                                            case 6: viewRange = GetChannelViewRange(ch.ChannelCh7AssignedArea, this.moveMx * this.preMx * this.currentMx); break;
                                            case 7: viewRange = GetChannelViewRange(ch.ChannelCh8AssignedArea, this.moveMx * this.preMx * this.currentMx); break;
                                            default: viewRange = GetChannelViewRange(ch.ChannelCh1AssignedArea, this.moveMx * this.preMx * this.currentMx); break;
                                        }

                                        // Normalised bottom and top of the trace in the 1bit case.
                                        // The view window starts half a ViewRange below
                                        // ViewPosition, and the trace is ViewRange × DispAmp tall.
                                        // Example: ViewPosition 0.5, ViewRange 1 and DispAmp 0.5
                                        // give 0 to 0.5.
                                        amplitudeLowerSide = ch.ViewPosition - ch.ViewRange / 2;
                                        viewHeigtUpperSide = amplitudeLowerSide + ch.ViewRange * ch.DispAmp;
                                        hahei = Constant.YTChartHeight;
                                        // Pixel rows of the two levels, both mapped through this
                                        // bit's mx. y is the low level, one value unit off the
                                        // baseline, and y2 is the high level, hahei × DispAmp
                                        // units off it.
                                        y = -1 * mx.M22 + mx.M32;
                                        y2 = -(hahei * (float)ch.DispAmp) * mx.M22 + mx.M32;
                                    }
                                    else
                                    {
                                        // Shared-lane case: the channel-level transform applies to
                                        // all bits, and the range passed to LimitDrawLogic is the
                                        // channel's own.
                                        originalMx = new Matrix3x2(1, 0, 0, sheet.DisplayChannels[row].ViewScale, 0,
                                            -sheet.DisplayChannels[row].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint);

                                        mx = originalMx * this.moveMx * this.preMx * this.currentMx * scalingMx;

                                        viewRange = GetChannelViewRange(sheet.DisplayChannels[row], this.moveMx * this.preMx * this.currentMx);

                                        // Bit j occupies lane 7 - j, so bit 7 sits at lane offset
                                        // 0 and bit 0 at seven eighths of the channel range.
                                        // Example: ViewPosition 0.5, ViewRange 1 and DispAmp 1 put
                                        // bit 0 at 0.875 to 1.0 and bit 7 at 0 to 0.125.
                                        amplitudeLowerSide = ch.ViewPosition - ch.ViewRange / 2 + ch.ViewRange * (7 - j) / 8;
                                        viewHeigtUpperSide = amplitudeLowerSide + ch.ViewRange * ch.DispAmp / 8;
                                        hahei = Constant.YTChartHeight / 8;
                                        // Pixel rows of the low and high level in that lane, with
                                        // the high level DispAmp of a lane above the low one.
                                        y = -((7 - j) * hahei) * mx.M22 + mx.M32;
                                        y2 = -((7 - j) * hahei + hahei * (float)ch.DispAmp) * mx.M22 + mx.M32;
                                    }
                                    // The bit is skipped in three cases: its normalised span lies
                                    // wholly outside 0..1, y2 falls below the bottom of the plot,
                                    // or y lies above the top of the plot in the cursor strip.
                                    if (!(amplitudeLowerSide > 1 || viewHeigtUpperSide < 0
                                        || y2 > Constant.YTChartHeight + Constant.YTChartCursorHeight || y < Constant.YTChartCursorHeight))
                                    {
                                        // Each byte is reduced to its bit j, as 0 or 1, by masking
                                        // and shifting. For j = 3, 0b00001000 gives 1 and
                                        // 0b11110111 gives 0.
                                        latestBit = (latestBits & (1 << j)) >> j;
                                        currentBit = (currentBits & (1 << j)) >> j;
                                        hatchBit = (hatchBits & (1 << j)) >> j;
                                        // Pixel x of record 0. lastPosX is the left edge of the
                                        // pixel column whose flags are being gathered.
                                        lx = firstX * mx.M11 + mx.M31;
                                        lastPosX = (int)lx;
                                        lineDrawable = false;
                                        hatchDrawable = false;
                                        waveDrawable =false;
                                        // Flags for the current column. A set state bit asks for
                                        // the high line at y2 (lineDrawable), and a clear one asks
                                        // for the low line at y (hatchDrawable). Flags only
                                        // accumulate until the column is flushed.
                                        if (latestBit != 0)
                                        {
                                            lineDrawable = true;                                        
                                        }
                                        else
                                        {
                                            hatchDrawable = true;
                                        }

                                        // For the first record, only the hatch bit sets
                                        // waveDrawable. Inside the loop, a change of state between
                                        // neighbouring records also sets it.
                                        if (hatchBit != 0)
                                        {
                                            waveDrawable = true;
                                        }
                                        
                                        // latestBits now holds record 1's byte, which the first
                                        // loop pass reads again. From the second pass on, it
                                        // trails currentBits by one record, and that is how a
                                        // state change is detected.
                                        latestBits = currentBits;

                                        firstX += 1;

                                        // Sample i+1 is read on each pass while sampleData holds
                                        // that record. On the last pass it may not exist, and the
                                        // values read there are not drawn anyway.
                                        for (int i = 0; i < lineNum; i++)
                                        {
                                            if ((i + 2) * sampleSize <= sampleData.Length)
                                            {
                                                if (monitorMode)
                                                {
                                                    currentBits = sampleData[sampleSize * (i + 1) + sheet.DisplayChannels[row].PacketPosAllOnPP];
                                                    hatchBits = sampleData[sampleSize * (i + 1) + sheet.DisplayChannels[row].PacketPosAllOnPP + sheet.DisplayChannels[row].ByteWidth * 2];
                                                }
                                                else
                                                {
                                                    currentBits = sampleData[sampleSize * (i + 1) + sheet.DisplayChannels[row].PacketPosPP];
                                                    hatchBits = sampleData[sampleSize * (i + 1) + sheet.DisplayChannels[row].PacketPosPP + sheet.DisplayChannels[row].ByteWidth * 2];
                                                }
                                            }

                                            // latestBit and currentBit hold the state of two
                                            // neighbouring records; on the first pass both come
                                            // from the same record. lx is the pixel x of record i
                                            // + 1.
                                            latestBit = (latestBits & (1 << j)) >> j;
                                            currentBit = (currentBits & (1 << j)) >> j;
                                            hatchBit = (hatchBits & (1 << j)) >> j;
                                            lx = firstX * mx.M11 + mx.M31;
                                            // Records are merged per integer pixel column. Only
                                            // when lx crosses into a new column are the flags
                                            // gathered since lastPosX drawn, as strokes from
                                            // lastPosX to dx. At a wide zoom every record gets its
                                            // own column; at a narrow one many records share a
                                            // column and are drawn once.
                                            if (lastPosX != (int)lx)
                                            {
                                                int dx = (int)lx;

                                                // Both level rows are passed through LimitDrawLogic
                                                // with this bit's view range before drawing. The
                                                // results stay in y and y2 for the following
                                                // columns.
                                                y = LimitDrawLogic(y, viewRange);
                                                y2 = LimitDrawLogic(y2, viewRange);

                                                // The strokes are skipped only when both ends lie
                                                // left of 0, or both lie right of YTChartWidth. A
                                                // segment that crosses an edge is drawn, and the
                                                // layer clips it.
                                                if (!(lastPosX < 0 && dx < 0) && !(lastPosX > Constant.YTChartWidth && dx > Constant.YTChartWidth))
                                                {
                                                    if (hatchDrawable) cdsTarget.DrawLine(lastPosX, y, dx, y, color);
                                                    if (lineDrawable) cdsTarget.DrawLine(lastPosX, y2, dx, y2, color);
                                                }

                                                // When the column saw both levels, a vertical stroke
                                                // at lastPosX joins the low and high lines. This
                                                // stroke is further gated on mx.M31, the horizontal
                                                // offset, being at least 2.
                                                if (lineDrawable && hatchDrawable)
                                                {
                                                    if (!(lastPosX < 0 && dx < 0) && !(lastPosX > Constant.YTChartWidth && dx > Constant.YTChartWidth))
                                                        if (mx.M31 >= 2)
                                                            cdsTarget.DrawLine(lastPosX, y, lastPosX, y2, color);
                                                }

                                                // waveDrawable fills the span between the two levels
                                                // for one record's width (mx.M11 pixels) when that
                                                // width is at least 2 pixels. For narrower records
                                                // it falls back to a one-pixel vertical line.
                                                if (waveDrawable)
                                                {
                                                    float drawY = y;
                                                    float drawEndY = y2;

                                                    if (!(lastPosX < 0 && (lastPosX + mx.M11) < 0)
                                                        && !(lastPosX > Constant.YTChartWidth && (lastPosX + mx.M11) > Constant.YTChartWidth))
                                                    {
                                                        if (mx.M11 >= 2)
                                                            cdsTarget.FillRectangle(lastPosX, drawY, mx.M11, drawEndY - drawY, color);
                                                        else
                                                            cdsTarget.DrawLine(lastPosX, drawY, lastPosX, drawEndY, color);
                                                    }
                                                }

                                                // The flushed column's right end becomes the start
                                                // of the next column, and the flags are cleared so
                                                // the next column reflects only its own records.
                                                lastPosX = (int)lx;

                                                lineDrawable = false;
                                                hatchDrawable = false;
                                                waveDrawable = false;
                                            }
                                            // Flags are added after any flush, so this pass's
                                            // state goes to the column that starts at the current
                                            // lx.
                                            if (latestBit != 0)
                                            {
                                                lineDrawable = true;
                                            }
                                            else
                                            {
                                                hatchDrawable = true;
                                            }

                                            // A change of state between the two neighbouring
                                            // records, or a set hatch bit, marks the column for
                                            // the filled span. This keeps edges visible even when
                                            // many records share one pixel.
                                            if (hatchBit != 0 || latestBit != currentBit)
                                            {
                                                waveDrawable = true;
                                            }

                                            // Shifts the state byte forward one record and moves x
                                            // on by one chart unit.
                                            latestBits = currentBits;
                                            firstX += 1;
                                        }       
                                    }
                                }
                                
                            }
                            else
                            {
                                // Channel transform as in the Type 5 branch, combined with the
                                // view and pixel scaling. mx stays fixed for the whole row.
                                originalMx = new Matrix3x2(1, 0, 0, sheet.DisplayChannels[row].ViewScale, 0,
                                    -sheet.DisplayChannels[row].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint);

                                mx = originalMx * this.moveMx * this.preMx * this.currentMx * scalingMx;

                                // Each record carries two signed values: realmin at the channel
                                // offset and realmax ByteWidth bytes after it. Both are read as
                                // Int16 or Int32 in the platform byte order. A ByteWidth other
                                // than 2 or 4 matches no case and leaves both values unchanged,
                                // which is 0 for record 0.
                                if (monitorMode)
                                {
                                    switch (sheet.DisplayChannels[row].ByteWidth)
                                    {
                                        case 2: realmin = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[row].PacketPosAllOnPP); break;
                                        case 4: realmin = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[row].PacketPosAllOnPP); break;
                                    }
                                    switch (sheet.DisplayChannels[row].ByteWidth)
                                    {
                                        case 2: realmax = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[row].PacketPosAllOnPP + sheet.DisplayChannels[row].ByteWidth); break;
                                        case 4: realmax = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[row].PacketPosAllOnPP + sheet.DisplayChannels[row].ByteWidth); break;
                                    }
                                }
                                else
                                {
                                    switch (sheet.DisplayChannels[row].ByteWidth)
                                    {
                                        case 2: realmin = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[row].PacketPosPP); break;
                                        case 4: realmin = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[row].PacketPosPP); break;
                                    }
                                    switch (sheet.DisplayChannels[row].ByteWidth)
                                    {
                                        case 2: realmax = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[row].PacketPosPP + sheet.DisplayChannels[row].ByteWidth); break;
                                        case 4: realmax = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[row].PacketPosPP + sheet.DisplayChannels[row].ByteWidth); break;
                                    }
                                }

                                // Inversion negates both values before clamping, so the clamp
                                // limits are compared with the inverted values. The roles of min
                                // and max swap, and the merge below accounts for that.
                                realmin = sheet.DisplayChannels[row].WaveInversion ? -realmin : realmin;
                                realmax = sheet.DisplayChannels[row].WaveInversion ? -realmax : realmax;

                                // Each value is pulled into ViewMinWithGraph..ViewMaxWithGraph.
                                // The upper test runs first, so if the minimum exceeded the
                                // maximum a value would end at the minimum. Example: with limits
                                // -100..100, values -150 and 120 become -100 and 100.
                                if (realmax > sheet.DisplayChannels[row].ViewMaxWithGraph) realmax = sheet.DisplayChannels[row].ViewMaxWithGraph;
                                if (realmax < sheet.DisplayChannels[row].ViewMinWithGraph) realmax = sheet.DisplayChannels[row].ViewMinWithGraph;
                                if (realmin > sheet.DisplayChannels[row].ViewMaxWithGraph) realmin = sheet.DisplayChannels[row].ViewMaxWithGraph;
                                if (realmin < sheet.DisplayChannels[row].ViewMinWithGraph) realmin = sheet.DisplayChannels[row].ViewMinWithGraph;

                                // Opens the first column with record 0. The names are crossed:
                                // minNext carries the realmax side and maxNext the realmin side.
                                // lastDrawWaveMin and lastDrawWaveMax start as that same pair, so
                                // no connector is drawn for the first column.
                                lx = firstX * mx.M11 + mx.M31;
                                lastPosX = (int)lx;
                                lastDrawWaveMax = realmin;
                                lastDrawWaveMin = realmax;
                                minNext = realmax;
                                maxNext = realmin;

                                firstX += 1;

                                // Starts at record 1, because record 0 already seeded the column;
                                // firstX is at record 1's x here.
                                for (int i = 1; i < lineNum; i++)
                                {
                                    if (monitorMode)
                                    {
                                        switch (sheet.DisplayChannels[row].ByteWidth)
                                        {
                                            case 2: realmin = BitConverter.ToInt16(sampleData, sampleSize * i + sheet.DisplayChannels[row].PacketPosAllOnPP); break;
                                            case 4: realmin = BitConverter.ToInt32(sampleData, sampleSize * i + sheet.DisplayChannels[row].PacketPosAllOnPP); break;
                                        }
                                        switch (sheet.DisplayChannels[row].ByteWidth)
                                        {
                                            case 2: realmax = BitConverter.ToInt16(sampleData, sampleSize * i + sheet.DisplayChannels[row].PacketPosAllOnPP + sheet.DisplayChannels[row].ByteWidth); break;
                                            case 4: realmax = BitConverter.ToInt32(sampleData, sampleSize * i + sheet.DisplayChannels[row].PacketPosAllOnPP + sheet.DisplayChannels[row].ByteWidth); break;
                                        }
                                    }
                                    else
                                    {
                                        switch (sheet.DisplayChannels[row].ByteWidth)
                                        {
                                            case 2: realmin = BitConverter.ToInt16(sampleData, sampleSize * i + sheet.DisplayChannels[row].PacketPosPP); break;
                                            case 4: realmin = BitConverter.ToInt32(sampleData, sampleSize * i + sheet.DisplayChannels[row].PacketPosPP); break;
                                        }
                                        switch (sheet.DisplayChannels[row].ByteWidth)
                                        {
                                            case 2: realmax = BitConverter.ToInt16(sampleData, sampleSize * i + sheet.DisplayChannels[row].PacketPosPP + sheet.DisplayChannels[row].ByteWidth); break;
                                            case 4: realmax = BitConverter.ToInt32(sampleData, sampleSize * i + sheet.DisplayChannels[row].PacketPosPP + sheet.DisplayChannels[row].ByteWidth); break;
                                        }
                                    }
                                    realmin = sheet.DisplayChannels[row].WaveInversion ? -realmin : realmin;
                                    realmax = sheet.DisplayChannels[row].WaveInversion ? -realmax : realmax;

                                    if (realmax > sheet.DisplayChannels[row].ViewMaxWithGraph) realmax = sheet.DisplayChannels[row].ViewMaxWithGraph;
                                    if (realmax < sheet.DisplayChannels[row].ViewMinWithGraph) realmax = sheet.DisplayChannels[row].ViewMinWithGraph;
                                    if (realmin > sheet.DisplayChannels[row].ViewMaxWithGraph) realmin = sheet.DisplayChannels[row].ViewMaxWithGraph;
                                    if (realmin < sheet.DisplayChannels[row].ViewMinWithGraph) realmin = sheet.DisplayChannels[row].ViewMinWithGraph;

                                    lx = firstX * mx.M11 + mx.M31;

                                    // A new pixel column has started. The finished column at
                                    // lastPosX is drawn, and a new one is opened with this record.
                                    // Otherwise the record is merged into the open column.
                                    if (lastPosX != (int)lx)
                                    {
                                        if ((sheet.DisplayChannels[row].GetChannelVisibilityForYT()) && lastPosX >= 0 && lastPosX <= Constant.YTChartWidth)
                                            {
                                            // Draws a connector at lastPosX, with
                                            // YTChartLienWidth, when the column drawn before lies
                                            // entirely beyond the one being flushed, on either
                                            // side. Example without inversion: earlier column
                                            // 10..20 and flushed column 30..40 give
                                            // lastDrawWaveMin 20 < maxNext 30, so a line from 20
                                            // to 40 closes the gap. Overlapping ranges need no
                                            // connector.
                                            if (lastDrawWaveMax > minNext || lastDrawWaveMin < maxNext)
                                            {
                                                cdsTarget.DrawLine(lastPosX, lastDrawWaveMin * mx.M22 + mx.M32, lastPosX,
                                                minNext * mx.M22 + mx.M32, color, Constant.YTChartLienWidth);
                                            }
                                        }
                                        // The column being flushed becomes the reference for the
                                        // next connector test.
                                        lastDrawWaveMin = minNext;
                                        lastDrawWaveMax= maxNext;

                                        // Bar for the column, starting at maxNext. Its width is
                                        // one record plus one pixel, so neighbouring bars meet.
                                        float drawY = maxNext * mx.M22 + mx.M32;
                                        float drawWidth = mx.M11 + 1.0f;
                                        float drawHeight;
                                        // The sign of the height follows the axis direction and
                                        // the inversion, and its size is at least 1 pixel so a
                                        // flat signal still shows. Example for a normal axis
                                        // without inversion and M22 = -2: envelope 30..40 gives
                                        // (40 - 30) × -2 = -20, a 20-pixel bar. A flat value gives
                                        // 0, which becomes -1.
                                        if (sheet.DisplayChannels[row].ViewMax >= sheet.DisplayChannels[row].ViewMin)
                                        {
                                            if (sheet.DisplayChannels[row].WaveInversion)
                                            {
                                                drawHeight = Math.Max((minNext - maxNext) * mx.M22, 1);
                                            }
                                            else
                                            {
                                                drawHeight = Math.Min((minNext - maxNext) * mx.M22, -1);
                                            }
                                        }
                                        else
                                        {
                                            if (sheet.DisplayChannels[row].WaveInversion)
                                            {
                                                drawHeight = Math.Min((minNext - maxNext) * mx.M22, -1);                       
                                            }
                                            else
                                            {
                                                drawHeight = Math.Max((minNext - maxNext) * mx.M22, 1);
                                            }
                                        }

                                        // A channel hidden for YT gets no bar, but its envelope is
                                        // still tracked and its right-edge value is still read
                                        // below.
                                        if (sheet.DisplayChannels[row].GetChannelVisibilityForYT())
                                        {
                                            // At two or more pixels per record the bar is a filled
                                            // rectangle, culled only when it is wholly off one
                                            // side. Narrower records get a vertical line, drawn
                                            // only when lastPosX itself lies inside
                                            // 0..YTChartWidth.
                                            if (mx.M11 >= 2)
                                            {
                                                if (!(lastPosX < 0 && (lastPosX + drawWidth) < 0)
                                                && !(lastPosX > Constant.YTChartWidth && (lastPosX + drawWidth) > Constant.YTChartWidth))
                                                {
                                                    cdsTarget.FillRectangle(lastPosX, drawY, drawWidth, drawHeight, color);
                                                }
                                            }
                                            else
                                            {
                                                if (lastPosX >= 0 && lastPosX <= Constant.YTChartWidth)
                                                {
                                                    cdsTarget.DrawLine(lastPosX, drawY, lastPosX, drawY+drawHeight, color,Constant.YTChartLienWidth);
                                                }
                                            }
                                        }
                                        // The record that crossed into the new column opens it.
                                        minNext = realmax;
                                        maxNext = realmin;

                                        lastPosX = (int)lx;
                                    }
                                    else
                                    {
                                        //1pix幅取得のために最大/最小を取得する
                                        if (sheet.DisplayChannels[row].WaveInversion)
                                        {
                                            // Inverted values run the other way, so minNext keeps
                                            // the smallest realmax and maxNext the largest
                                            // realmin. Example: realmax -10 then -30 leaves
                                            // minNext at -30.
                                            if (minNext > realmax) minNext = realmax;
                                            if (maxNext < realmin) maxNext = realmin;
                                        }
                                        else
                                        {
                                            // Without inversion, minNext keeps the largest realmax
                                            // and maxNext the smallest realmin, so the column
                                            // spans every record in it. Example: records 5..8 then
                                            // 2..6 give minNext 8 and maxNext 2.
                                            if (minNext < realmax) minNext = realmax;
                                            if (maxNext > realmin) maxNext = realmin;
                                        }
                                    }
                                    // One chart unit per record, the spacing that packetPosOffset
                                    // assumes.
                                    firstX += 1;
                                    
                                }//for (int i = 1; i < lineNum; i++)

                                //最後のサンプルを描画する

                                if ((sheet.DisplayChannels[row].GetChannelVisibilityForYT()) && lastPosX >= 0 && lastPosX <= Constant.YTChartWidth)
                                {
                                    // The loop leaves the last column open, so it gets the same
                                    // connector and bar treatment here.
                                    if (lastDrawWaveMax > minNext || lastDrawWaveMin < maxNext)
                                    {
                                        cdsTarget.DrawLine(lastPosX, lastDrawWaveMin * mx.M22 + mx.M32, lastPosX,
                                        minNext * mx.M22 + mx.M32, color, Constant.YTChartLienWidth);
                                    }
                                }
                                lastDrawWaveMin = minNext;
                                lastDrawWaveMax = maxNext;

                                // Same sizing rules as inside the loop; drawWidth2 again spans one
                                // record plus one pixel.
                                float drawY2 = maxNext * mx.M22 + mx.M32;
                                float drawWidth2 = mx.M11 + 1.0f;
                                float drawHeight2;
                                if (sheet.DisplayChannels[row].ViewMax >= sheet.DisplayChannels[row].ViewMin)
                                {
                                    if (sheet.DisplayChannels[row].WaveInversion)
                                    {
                                        drawHeight2 = Math.Max((minNext - maxNext) * mx.M22, 1);
                                    }
                                    else
                                    {
                                        drawHeight2 = Math.Min((minNext - maxNext) * mx.M22, -1);
                                    }
                                }
                                else
                                {
                                    if (sheet.DisplayChannels[row].WaveInversion)
                                    {
                                        drawHeight2 = Math.Min((minNext - maxNext) * mx.M22, -1);
                                    }
                                    else
                                    {
                                        drawHeight2 = Math.Max((minNext - maxNext) * mx.M22, 1);
                                    }
                                }
                                if (sheet.DisplayChannels[row].GetChannelVisibilityForYT())
                                {
                                    if (mx.M11 >= 2)
                                    {
                                        if (!(lastPosX < 0 && (lastPosX + drawWidth2) < 0)
                                        && !(lastPosX > Constant.YTChartWidth && (lastPosX + drawWidth2) > Constant.YTChartWidth))
                                        {
                                            cdsTarget.FillRectangle(lastPosX, drawY2, drawWidth2, drawHeight2, color);
                                        }
                                    }
                                    else
                                    {
                                        if (lastPosX >= 0 && lastPosX <= Constant.YTChartWidth)
                                        {
                                            cdsTarget.DrawLine(lastPosX, drawY2, lastPosX, drawY2 + drawHeight2, color, Constant.YTChartLienWidth);
                                        }
                                    }
                                }
                            }//if (sheet.DisplayChannels[row].Type != "Logic105")
                                
                            #region 振幅値取得処理
                            // Right-edge reading. When skipEnd is 0 or more, the record there is
                            // read, inverted and clamped as in the envelope branch, then turned
                            // into a pixel row. Type 5 rows are read the same way from their state
                            // byte and the bytes after it. mx is whichever transform the row's
                            // branch assigned last.
                            if (skipEnd >= 0)
                            {
                              
                                if (monitorMode)
                                {
                                    switch (sheet.DisplayChannels[row].ByteWidth)
                                    {
                                        case 2: realmin = BitConverter.ToInt16(sampleData, skipEnd * sampleSize + sheet.DisplayChannels[row].PacketPosAllOnPP); break;
                                        case 4: realmin = BitConverter.ToInt32(sampleData, skipEnd * sampleSize + sheet.DisplayChannels[row].PacketPosAllOnPP); break;
                                    }
                                    switch (sheet.DisplayChannels[row].ByteWidth)
                                    {
                                        case 2: realmax = BitConverter.ToInt16(sampleData, skipEnd * sampleSize + sheet.DisplayChannels[row].PacketPosAllOnPP + sheet.DisplayChannels[row].ByteWidth); break;
                                        case 4: realmax = BitConverter.ToInt32(sampleData, skipEnd * sampleSize + sheet.DisplayChannels[row].PacketPosAllOnPP + sheet.DisplayChannels[row].ByteWidth); break;
                                    }
                                }
                                else
                                {
                                    switch (sheet.DisplayChannels[row].ByteWidth)
                                    {
                                        case 2: realmin = BitConverter.ToInt16(sampleData, skipEnd * sampleSize + sheet.DisplayChannels[row].PacketPosPP); break;
                                        case 4: realmin = BitConverter.ToInt32(sampleData, skipEnd * sampleSize + sheet.DisplayChannels[row].PacketPosPP); break;
                                    }
                                    switch (sheet.DisplayChannels[row].ByteWidth)
                                    {
                                        case 2: realmax = BitConverter.ToInt16(sampleData, skipEnd * sampleSize + sheet.DisplayChannels[row].PacketPosPP + sheet.DisplayChannels[row].ByteWidth); break;
                                        case 4: realmax = BitConverter.ToInt32(sampleData, skipEnd * sampleSize + sheet.DisplayChannels[row].PacketPosPP + sheet.DisplayChannels[row].ByteWidth); break;
                                    }
                                }

                                realmin = sheet.DisplayChannels[row].WaveInversion ? -realmin : realmin;
                                realmax = sheet.DisplayChannels[row].WaveInversion ? -realmax : realmax;

                                if (realmax > sheet.DisplayChannels[row].ViewMaxWithGraph) realmax = sheet.DisplayChannels[row].ViewMaxWithGraph;
                                if (realmax < sheet.DisplayChannels[row].ViewMinWithGraph) realmax = sheet.DisplayChannels[row].ViewMinWithGraph;
                                if (realmin > sheet.DisplayChannels[row].ViewMaxWithGraph) realmin = sheet.DisplayChannels[row].ViewMaxWithGraph;
                                if (realmin < sheet.DisplayChannels[row].ViewMinWithGraph) realmin = sheet.DisplayChannels[row].ViewMinWithGraph;

                                // Takes realmin when inverted and realmax otherwise, then maps it
                                // through mx to a pixel row. Example: value 50 with M22 = -2 and
                                // M32 = 300 gives 200.
                                lastAmp[row] = sheet.DisplayChannels[row].WaveInversion ? realmin : realmax;
                                lastAmp[row] = lastAmp[row] * mx.M22 +mx.M32;
                                // Every processed row rewrites penWritable, but skipEnd does not
                                // change within a call, so all rows agree. With no rows it keeps
                                // its value from earlier calls.
                                this.penWritable = true;
                            }
                            else
                            {
                                this.penWritable = false;
                            }
                            #endregion                            
                        }
                        #region YT画面　比較モードの差分描画用最新時刻の波形描画
                        // The held-back channel is drawn last, after the same pacing sleep, so it
                        // sits on top of the dimmed ones. The bit loop here uses i for the bit and
                        // j for the record, the reverse of the row loop.
                        if (selectedChNo >=0 )
                        {
                            Thread.Sleep((int)(Math.Max(this.sw.ElapsedMilliseconds - timer, 0) * Constant.YtChannelDrawIntervalScale));
                            timer = this.sw.ElapsedMilliseconds;
                            int row = selectedChNo;
                            // Full colour: the brightness factor applied to the other rows is not
                            // used here.
                            Color color = RA3100Structure.ConvertChannelColor(sheet.DisplayChannels[row].ChannelColorIndex);

                            float firstX = packetPosOffset;
                            float realmin = 0,realmax = 0,minNext=0,maxNext=0;
                            overFlg[0] = 0;
                            overFlg[1] = 0;
                            // Type 5 drawing follows the row loop step for step, including the
                            // 1bit and shared-lane cases and the visibility test.
                            if (sheet.DisplayChannels[row].Type == 5)
                            {
                            #region if (sheet.DisplayChannels[row].Type == "Logic105")
                                byte latestBits = 0b00000000;
                                byte currentBits = 0b00000000;
                                byte hatchBits = 0b00000000;
                                int latestBit = 0;
                                int currentBit = 0;
                                int hatchBit = 0;
                                float y, y2;
                                float hahei = Constant.YTChartHeight / 8;
                                originalMx = new Matrix3x2(1, 0, 0, sheet.DisplayChannels[row].ViewScale, 0,
                                    -sheet.DisplayChannels[row].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint);

                                mx = originalMx * this.moveMx * this.preMx * this.currentMx * scalingMx;
                                Rect viewRange;
                                double amplitudeLowerSide, viewHeigtUpperSide;
                                
                                ModuleRA30_105Channel ch = sheet.DisplayChannels[row] as ModuleRA30_105Channel;
                                bool[] dispOnOff = new bool[8];
                                dispOnOff = ch.GetSignalVisibilityForYT();

                                for (int i = 0; i < 8; i++)
                                {
                                    if (dispOnOff[i] == false) { continue; }

                                    firstX = packetPosOffset;
                                    
                                    if (monitorMode)
                                    {
                                        latestBits = sampleData[sheet.DisplayChannels[row].PacketPosAllOnPP];
                                        currentBits = sampleData[sampleSize + sheet.DisplayChannels[row].PacketPosAllOnPP];
                                        hatchBits = sampleData[sheet.DisplayChannels[row].PacketPosAllOnPP + sheet.DisplayChannels[row].ByteWidth * 2];
                                    }
                                    else
                                    {
                                        latestBits = sampleData[sheet.DisplayChannels[row].PacketPosPP];
                                        currentBits = sampleData[sampleSize + sheet.DisplayChannels[row].PacketPosPP];
                                        hatchBits = sampleData[sheet.DisplayChannels[row].PacketPosPP + sheet.DisplayChannels[row].ByteWidth * 2];
                                    }

                                    if (ch.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                    {
                                        originalMx = new Matrix3x2(1, 0, 0, ch.ChannelViewScale[i], 0,
                                            -ch.ChannelViewZeropos[i] * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint);

                                        mx = originalMx * this.moveMx * this.preMx * this.currentMx * scalingMx;


                                        switch (i)
                                        {
                                            case 0: viewRange = GetChannelViewRange(ch.ChannelCh1AssignedArea, this.moveMx * this.preMx * this.currentMx); break;
                                            case 1: viewRange = GetChannelViewRange(ch.ChannelCh2AssignedArea, this.moveMx * this.preMx * this.currentMx); break;
                                            case 2: viewRange = GetChannelViewRange(ch.ChannelCh3AssignedArea, this.moveMx * this.preMx * this.currentMx); break;
                                            case 3: viewRange = GetChannelViewRange(ch.ChannelCh4AssignedArea, this.moveMx * this.preMx * this.currentMx); break;
                                            case 4: viewRange = GetChannelViewRange(ch.ChannelCh5AssignedArea, this.moveMx * this.preMx * this.currentMx); break;
                                            case 5: viewRange = GetChannelViewRange(ch.ChannelCh6AssignedArea, this.moveMx * this.preMx * this.currentMx); break;
                                            case 6: viewRange = GetChannelViewRange(ch.ChannelCh7AssignedArea, this.moveMx * this.preMx * this.currentMx); break;
                                            case 7: viewRange = GetChannelViewRange(ch.ChannelCh8AssignedArea, this.moveMx * this.preMx * this.currentMx); break;
                                            default: viewRange = GetChannelViewRange(ch.ChannelCh1AssignedArea, this.moveMx * this.preMx * this.currentMx); break;
                                        }

                                        amplitudeLowerSide = ch.ViewPosition - ch.ViewRange / 2;
                                        viewHeigtUpperSide = amplitudeLowerSide + ch.ViewRange * ch.DispAmp;
                                        hahei = Constant.YTChartHeight;
                                        y = -1 * mx.M22 + mx.M32;
                                        y2 = -(hahei * (float)ch.DispAmp) * mx.M22 + mx.M32;
                                    }
                                    else
                                    {
                                        originalMx = new Matrix3x2(1, 0, 0, sheet.DisplayChannels[row].ViewScale, 0,
                                            -sheet.DisplayChannels[row].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint);

                                        mx = originalMx * this.moveMx * this.preMx * this.currentMx * scalingMx;

                                        viewRange = GetChannelViewRange(sheet.DisplayChannels[row], this.moveMx * this.preMx * this.currentMx);

                                        amplitudeLowerSide = ch.ViewPosition - ch.ViewRange / 2 + ch.ViewRange * (7 - i) / 8;
                                        viewHeigtUpperSide = amplitudeLowerSide + ch.ViewRange * ch.DispAmp / 8;
                                        hahei = Constant.YTChartHeight / 8;
                                        y = -((7 - i) * hahei) * mx.M22 + mx.M32;
                                        y2 = -((7 - i) * hahei + hahei * (float)ch.DispAmp) * mx.M22 + mx.M32;
                                    }

                                    if (!(amplitudeLowerSide > 1 || viewHeigtUpperSide < 0
                                        || y2 > Constant.YTChartHeight + Constant.YTChartCursorHeight || y < Constant.YTChartCursorHeight))
                                    {
                                        latestBit = (latestBits & (1 << i)) >> i;
                                        currentBit = (currentBits & (1 << i)) >> i;
                                        hatchBit = (hatchBits & (1 << i)) >> i;
                                        lx = firstX * mx.M11 + mx.M31;
                                        lastPosX = (int)lx;
                                        lineDrawable = false;
                                        hatchDrawable = false;
                                        waveDrawable = false;
                                        if (latestBit != 0)
                                        {
                                            lineDrawable = true;
                                        }
                                        else
                                        {
                                            hatchDrawable = true;
                                        }

                                        // Unlike the row loop, the first record here also sets
                                        // waveDrawable when records 0 and 1 differ in this bit.
                                        if (hatchBit != 0 || latestBit != currentBit)
                                        {
                                            waveDrawable = true;
                                        }

                                        latestBits = currentBits;

                                        firstX += 1;

                                        // Same per-column flushing as in the row loop, with the
                                        // record index in j.
                                        for (int j = 0; j < lineNum; j++)
                                        {
                                            if ((j + 2) * sampleSize <= sampleData.Length)
                                            {
                                                if (monitorMode)
                                                {
                                                    currentBits = sampleData[sampleSize * (j + 1) + sheet.DisplayChannels[row].PacketPosAllOnPP];
                                                    hatchBits = sampleData[sampleSize * (j + 1) + sheet.DisplayChannels[row].PacketPosAllOnPP + sheet.DisplayChannels[row].ByteWidth * 2];
                                                }
                                                else
                                                {
                                                    currentBits = sampleData[sampleSize * (j + 1) + sheet.DisplayChannels[row].PacketPosPP];
                                                    hatchBits = sampleData[sampleSize * (j + 1) + sheet.DisplayChannels[row].PacketPosPP + sheet.DisplayChannels[row].ByteWidth * 2];
                                                }
                                            }

                                            latestBit = (latestBits & (1 << i)) >> i;
                                            currentBit = (currentBits & (1 << i)) >> i;
                                            hatchBit = (hatchBits & (1 << i)) >> i;
                                            lx = firstX * mx.M11 + mx.M31;
                                            if (lastPosX != (int)lx)
                                            {
                                                int dx = (int)lx;

                                                y =LimitDrawLogic(y, viewRange);
                                                y2 =LimitDrawLogic(y2, viewRange);

                                                if (!(lastPosX < 0 && dx < 0) && !(lastPosX > Constant.YTChartWidth && dx > Constant.YTChartWidth))
                                                {
                                                    if (hatchDrawable) cdsTarget.DrawLine(lastPosX, y, dx, y, color);
                                                    if (lineDrawable) cdsTarget.DrawLine(lastPosX, y2, dx, y2, color);
                                                }

                                                if (lineDrawable && hatchDrawable)
                                                {
                                                    if (!(lastPosX < 0 && dx < 0) && !(lastPosX > Constant.YTChartWidth && dx > Constant.YTChartWidth))
                                                        if (mx.M31 >= 2)
                                                            cdsTarget.DrawLine(lastPosX, y, lastPosX, y2, color);
                                                }

                                                if (waveDrawable)
                                                {
                                                    float drawY = y;
                                                    float drawEndY = y2;

                                                    if (!(lastPosX < 0 && (lastPosX + mx.M11) < 0)
                                                        && !(lastPosX > Constant.YTChartWidth && (lastPosX + mx.M11) > Constant.YTChartWidth))
                                                    {
                                                        if (mx.M11 >= 2)
                                                            cdsTarget.FillRectangle(lastPosX, drawY, mx.M11, drawEndY - drawY, color);
                                                        else
                                                            cdsTarget.DrawLine(lastPosX, drawY, lastPosX, drawEndY, color);
                                                    }
                                                }

                                                lastPosX = (int)lx;
                                               
                                                lineDrawable = false;
                                                hatchDrawable = false;
                                                waveDrawable = false;
                                            }
                                            if (latestBit != 0)
                                            {
                                                lineDrawable = true;
                                            }
                                            else
                                            {
                                                hatchDrawable = true;
                                            }

                                            if (hatchBit != 0 || latestBit != currentBit)
                                            {
                                                waveDrawable = true;
                                            }

                                            latestBits = currentBits;
                                            firstX += 1;
                                        }
                                    }
                                }
                                #endregion //if (sheet.DisplayChannels[row].Type == "Logic105")
                            }
                            else
                            {
                                #region if (sheet.DisplayChannels[row].Type != "Logic105")
                                // Envelope drawing is the same as in the row loop's branch, but in
                                // this channel's full colour.
                                var viewRange  = GetChannelViewRange(sheet.DisplayChannels[row], this.moveMx * this.preMx * this.currentMx);
                                originalMx = new Matrix3x2(1, 0, 0, sheet.DisplayChannels[row].ViewScale, 0,
                                 -sheet.DisplayChannels[row].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint);

                                mx = originalMx * this.moveMx * this.preMx * this.currentMx * scalingMx;

                                if (monitorMode)
                                {
                                    switch (sheet.DisplayChannels[row].ByteWidth)
                                    {
                                        case 2: realmin = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[row].PacketPosAllOnPP); break;
                                        case 4: realmin = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[row].PacketPosAllOnPP); break;
                                    }
                                    switch (sheet.DisplayChannels[row].ByteWidth)
                                    {
                                        case 2: realmax = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[row].PacketPosAllOnPP + sheet.DisplayChannels[row].ByteWidth); break;
                                        case 4: realmax = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[row].PacketPosAllOnPP + sheet.DisplayChannels[row].ByteWidth); break;
                                    }
                                }
                                else
                                {
                                    switch (sheet.DisplayChannels[row].ByteWidth)
                                    {
                                        case 2: realmin = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[row].PacketPosPP); break;
                                        case 4: realmin = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[row].PacketPosPP); break;
                                    }
                                    switch (sheet.DisplayChannels[row].ByteWidth)
                                    {
                                        case 2: realmax = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[row].PacketPosPP + sheet.DisplayChannels[row].ByteWidth); break;
                                        case 4: realmax = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[row].PacketPosPP + sheet.DisplayChannels[row].ByteWidth); break;
                                    }
                                }

                                realmin = sheet.DisplayChannels[row].WaveInversion ? -realmin : realmin;
                                realmax = sheet.DisplayChannels[row].WaveInversion ? -realmax : realmax;

                                if (realmax > sheet.DisplayChannels[row].ViewMaxWithGraph) realmax = sheet.DisplayChannels[row].ViewMaxWithGraph;
                                if (realmax < sheet.DisplayChannels[row].ViewMinWithGraph) realmax = sheet.DisplayChannels[row].ViewMinWithGraph;
                                if (realmin > sheet.DisplayChannels[row].ViewMaxWithGraph) realmin = sheet.DisplayChannels[row].ViewMaxWithGraph;
                                if (realmin < sheet.DisplayChannels[row].ViewMinWithGraph) realmin = sheet.DisplayChannels[row].ViewMinWithGraph;

                                lx = firstX * mx.M11 + mx.M31;
                                lastPosX = (int)lx;
                                lastDrawWaveMax = realmin;
                                lastDrawWaveMin = realmax;
                                minNext = realmax;
                                maxNext = realmin;

                                firstX += 1;

                                for (int i = 1; i < lineNum; i++)
                                {
                                    if (monitorMode)
                                    {
                                        switch (sheet.DisplayChannels[row].ByteWidth)
                                        {
                                            case 2: realmin = BitConverter.ToInt16(sampleData, sampleSize * i + sheet.DisplayChannels[row].PacketPosAllOnPP); break;
                                            case 4: realmin = BitConverter.ToInt32(sampleData, sampleSize * i + sheet.DisplayChannels[row].PacketPosAllOnPP); break;
                                        }
                                        switch (sheet.DisplayChannels[row].ByteWidth)
                                        {
                                            case 2: realmax = BitConverter.ToInt16(sampleData, sampleSize * i + sheet.DisplayChannels[row].PacketPosAllOnPP + sheet.DisplayChannels[row].ByteWidth); break;
                                            case 4: realmax = BitConverter.ToInt32(sampleData, sampleSize * i + sheet.DisplayChannels[row].PacketPosAllOnPP + sheet.DisplayChannels[row].ByteWidth); break;
                                        }
                                    }
                                    else
                                    {
                                        switch (sheet.DisplayChannels[row].ByteWidth)
                                        {
                                            case 2: realmin = BitConverter.ToInt16(sampleData, sampleSize * i + sheet.DisplayChannels[row].PacketPosPP); break;
                                            case 4: realmin = BitConverter.ToInt32(sampleData, sampleSize * i + sheet.DisplayChannels[row].PacketPosPP); break;
                                        }
                                        switch (sheet.DisplayChannels[row].ByteWidth)
                                        {
                                            case 2: realmax = BitConverter.ToInt16(sampleData, sampleSize * i + sheet.DisplayChannels[row].PacketPosPP + sheet.DisplayChannels[row].ByteWidth); break;
                                            case 4: realmax = BitConverter.ToInt32(sampleData, sampleSize * i + sheet.DisplayChannels[row].PacketPosPP + sheet.DisplayChannels[row].ByteWidth); break;
                                        }
                                    }
                                    realmin = sheet.DisplayChannels[row].WaveInversion ? -realmin : realmin;
                                    realmax = sheet.DisplayChannels[row].WaveInversion ? -realmax : realmax;

                                    if (realmax > sheet.DisplayChannels[row].ViewMaxWithGraph) realmax = sheet.DisplayChannels[row].ViewMaxWithGraph;
                                    if (realmax < sheet.DisplayChannels[row].ViewMinWithGraph) realmax = sheet.DisplayChannels[row].ViewMinWithGraph;
                                    if (realmin > sheet.DisplayChannels[row].ViewMaxWithGraph) realmin = sheet.DisplayChannels[row].ViewMaxWithGraph;
                                    if (realmin < sheet.DisplayChannels[row].ViewMinWithGraph) realmin = sheet.DisplayChannels[row].ViewMinWithGraph;

                                    lx = firstX * mx.M11 + mx.M31;

                                    if (lastPosX != (int)lx)
                                    {
                                        if ((sheet.DisplayChannels[row].GetChannelVisibilityForYT()) && lastPosX >= 0 && lastPosX <= Constant.YTChartWidth)
                                        {
                                            if (lastDrawWaveMax > minNext || lastDrawWaveMin < maxNext)
                                            {
                                                cdsTarget.DrawLine(lastPosX, lastDrawWaveMin * mx.M22 + mx.M32, lastPosX,
                                                minNext * mx.M22 + mx.M32, color, Constant.YTChartLienWidth);
                                            }
                                        }
                                        lastDrawWaveMin = minNext;
                                        lastDrawWaveMax = maxNext;

                                        float drawY = maxNext * mx.M22 + mx.M32;
                                        float drawWidth = mx.M11 + 1.0f;
                                        float drawHeight;
                                        if (sheet.DisplayChannels[row].ViewMax >= sheet.DisplayChannels[row].ViewMin)
                                        {
                                            if (sheet.DisplayChannels[row].WaveInversion)
                                            {
                                                drawHeight = Math.Max((minNext - maxNext) * mx.M22, 1);
                                            }
                                            else
                                            {
                                                drawHeight = Math.Min((minNext - maxNext) * mx.M22, -1);
                                            }
                                        }
                                        else
                                        {
                                            if (sheet.DisplayChannels[row].WaveInversion)
                                            {
                                                drawHeight = Math.Min((minNext - maxNext) * mx.M22, -1);
                                            }
                                            else
                                            {
                                                drawHeight = Math.Max((minNext - maxNext) * mx.M22, 1);
                                            }
                                        }

                                        if (sheet.DisplayChannels[row].GetChannelVisibilityForYT())
                                        {
                                            if (mx.M11 >= 2)
                                            {
                                                if (!(lastPosX < 0 && (lastPosX + drawWidth) < 0)
                                                && !(lastPosX > Constant.YTChartWidth && (lastPosX + drawWidth) > Constant.YTChartWidth))
                                                {
                                                    cdsTarget.FillRectangle(lastPosX, drawY, drawWidth, drawHeight, color);
                                                }
                                            }
                                            else
                                            {
                                                if (lastPosX >= 0 && lastPosX <= Constant.YTChartWidth)
                                                {
                                                    cdsTarget.DrawLine(lastPosX, drawY, lastPosX, drawY + drawHeight, color, Constant.YTChartLienWidth);
                                                }
                                            }
                                        }
                                        minNext = realmax;
                                        maxNext = realmin;

                                        lastPosX = (int)lx;
                                    }
                                    else
                                    {
                                        //1pix幅取得のために最大/最小を取得する
                                        if (sheet.DisplayChannels[row].WaveInversion)
                                        {
                                            if (minNext > realmax) minNext = realmax;
                                            if (maxNext < realmin) maxNext = realmin;
                                        }
                                        else
                                        {
                                            if (minNext < realmax) minNext = realmax;
                                            if (maxNext > realmin) maxNext = realmin;
                                        }
                                    }
                                    
                                    firstX += 1;
                                }//for (int i = 1; i < lineNum; i++)

                                //最後のサンプルを描画する

                                

                                if ((sheet.DisplayChannels[row].GetChannelVisibilityForYT()) && lastPosX >= 0 && lastPosX <= Constant.YTChartWidth)
                                {
                                    if (lastDrawWaveMax > minNext || lastDrawWaveMin < maxNext)
                                    {
                                        cdsTarget.DrawLine(lastPosX, lastDrawWaveMin * mx.M22 + mx.M32, lastPosX,
                                        minNext * mx.M22 + mx.M32, color, Constant.YTChartLienWidth);
                                    }
                                }
                                lastDrawWaveMin = minNext;
                                lastDrawWaveMax = maxNext;

                                float drawY2 = maxNext * mx.M22 + mx.M32;
                                float drawWidth2 = mx.M11 + 1.0f;
                                float drawHeight2;
                                if (sheet.DisplayChannels[row].ViewMax >= sheet.DisplayChannels[row].ViewMin)
                                {
                                    if (sheet.DisplayChannels[row].WaveInversion)
                                    {
                                        drawHeight2 = Math.Max((minNext - maxNext) * mx.M22, 1);
                                    }
                                    else
                                    {
                                        drawHeight2 = Math.Min((minNext - maxNext) * mx.M22, -1);
                                    }
                                }
                                else
                                {
                                    if (sheet.DisplayChannels[row].WaveInversion)
                                    {
                                        drawHeight2 = Math.Min((minNext - maxNext) * mx.M22, -1);
                                    }
                                    else
                                    {
                                        drawHeight2 = Math.Max((minNext - maxNext) * mx.M22, 1);
                                    }
                                }
                                if (sheet.DisplayChannels[row].GetChannelVisibilityForYT())
                                {
                                    if (mx.M11 >= 2)
                                    {
                                        if (!(lastPosX < 0 && (lastPosX + drawWidth2) < 0)
                                        && !(lastPosX > Constant.YTChartWidth && (lastPosX + drawWidth2) > Constant.YTChartWidth))
                                        {
                                            cdsTarget.FillRectangle(lastPosX, drawY2, drawWidth2, drawHeight2, color);
                                        }
                                    }
                                    else
                                    {
                                        if (lastPosX >= 0 && lastPosX <= Constant.YTChartWidth)
                                        {
                                            cdsTarget.DrawLine(lastPosX, drawY2, lastPosX, drawY2 + drawHeight2, color, Constant.YTChartLienWidth);
                                        }
                                    }
                                }
                            }//if (sheet.DisplayChannels[row].Type != "Logic105")
                            #endregion
                            #region 振幅値取得処理
                            // The selected channel's right-edge value goes into lastAmp at its own
                            // row, which the row loop skipped. It sets penWritable by the same
                            // skipEnd test.
                            if (skipEnd >= 0)
                            {
                                
                                if (monitorMode)
                                {
                                    switch (sheet.DisplayChannels[row].ByteWidth)
                                    {
                                        case 2: realmin = BitConverter.ToInt16(sampleData, skipEnd * sampleSize + sheet.DisplayChannels[row].PacketPosAllOnPP); break;
                                        case 4: realmin = BitConverter.ToInt32(sampleData, skipEnd * sampleSize + sheet.DisplayChannels[row].PacketPosAllOnPP); break;
                                    }
                                    switch (sheet.DisplayChannels[row].ByteWidth)
                                    {
                                        case 2: realmax = BitConverter.ToInt16(sampleData, skipEnd * sampleSize + sheet.DisplayChannels[row].PacketPosAllOnPP + sheet.DisplayChannels[row].ByteWidth); break;
                                        case 4: realmax = BitConverter.ToInt32(sampleData, skipEnd * sampleSize + sheet.DisplayChannels[row].PacketPosAllOnPP + sheet.DisplayChannels[row].ByteWidth); break;
                                    }
                                }
                                else
                                {
                                    switch (sheet.DisplayChannels[row].ByteWidth)
                                    {
                                        case 2: realmin = BitConverter.ToInt16(sampleData, skipEnd * sampleSize + sheet.DisplayChannels[row].PacketPosPP); break;
                                        case 4: realmin = BitConverter.ToInt32(sampleData, skipEnd * sampleSize + sheet.DisplayChannels[row].PacketPosPP); break;
                                    }
                                    switch (sheet.DisplayChannels[row].ByteWidth)
                                    {
                                        case 2: realmax = BitConverter.ToInt16(sampleData, skipEnd * sampleSize + sheet.DisplayChannels[row].PacketPosPP + sheet.DisplayChannels[row].ByteWidth); break;
                                        case 4: realmax = BitConverter.ToInt32(sampleData, skipEnd * sampleSize + sheet.DisplayChannels[row].PacketPosPP + sheet.DisplayChannels[row].ByteWidth); break;
                                    }
                                }

                                realmin = sheet.DisplayChannels[row].WaveInversion ? -realmin : realmin;
                                realmax = sheet.DisplayChannels[row].WaveInversion ? -realmax : realmax;

                                if (realmax > sheet.DisplayChannels[row].ViewMaxWithGraph) realmax = sheet.DisplayChannels[row].ViewMaxWithGraph;
                                if (realmax < sheet.DisplayChannels[row].ViewMinWithGraph) realmax = sheet.DisplayChannels[row].ViewMinWithGraph;
                                if (realmin > sheet.DisplayChannels[row].ViewMaxWithGraph) realmin = sheet.DisplayChannels[row].ViewMaxWithGraph;
                                if (realmin < sheet.DisplayChannels[row].ViewMinWithGraph) realmin = sheet.DisplayChannels[row].ViewMinWithGraph;

                                lastAmp[row] = sheet.DisplayChannels[row].WaveInversion ? realmin : realmax;
                                lastAmp[row] = lastAmp[row] * mx.M22 + mx.M32;

                                this.penWritable = true;
                            }
                            else
                            {
                                this.penWritable = false;
                            }
                            #endregion                            
                            
                        }
                        #endregion //YT画面　比較モードの差分描画用最新時刻の波形描画
                    }
                }
            }
            // Pen values are updated after frameRenderLock is released and before the composite,
            // using the final penWritable and skipEnd.
            if (this.penWritable)
                UpdatePenPositionValue(sampleData, skipEnd, monitorMode);
            // Copies lastamp.Length entries from lastAmp into the lastamp field. Array.Copy throws
            // if lastAmp, which has YTChartWaveNum entries, is shorter than that.
            Array.Copy(lastAmp, lastamp, lastamp.Length);
            // Second stage: builds the visible chart in ytCurrentChart under renderLock, layer by
            // layer, with later draws covering earlier ones. The order is grid, range mask, X axis
            // scale, trigger marks, search marks, the waveform frame, then cursors.
            lock (this.renderLock)
            {
                using (CanvasDrawingSession cds = this.ytCurrentChart.CreateDrawingSession())
                {
                    // Aliased drawing keeps the grid and scale lines on whole pixels. The
                    // transparent clear drops the previous composite.
                    cds.Antialiasing = CanvasAntialiasing.Aliased;
                    cds.Clear(Color.FromArgb(0, 0, 0, 0));

                    // グリッド描画 
                    float scaleX = CalcGridScale((int)(this.moveMx * this.preMx * this.currentMx).M11);
                    // Grid spacing comes from the integer part of each zoom factor, so a zoom of
                    // 1.7 counts as 1.
                    float scaleY = CalcGridScale((int)(this.moveMx * this.preMx * this.currentMx).M22);
                    {
                        // Shifts the grid by -(pos % 100) chart units so it moves with pos. pos
                        // 1234 gives a shift of 34 to the left, and positions 100 apart share the
                        // same grid. A negative pos gives a shift to the right.
                        Matrix3x2 gridMx = Matrix3x2.CreateTranslation((float)(-pos % 100), 0) * this.moveMx * this.preMx * this.currentMx *scalingMx;
                        // Removes the width scaling from the horizontal factor only, while M31
                        // keeps its offset in pixels. The cursor-strip offset that scalingMx
                        // placed in M32 is taken out next, because the plot top is passed to
                        // DrawGrid as YTChartCursorHeight.
                        gridMx.M11 = gridMx.M11 / scalingMx.M11;
                        gridMx.M32 = gridMx.M32 -Constant.YTChartCursorHeight;
                        ViewModel.GraphSetting.DrawGrid(cds, 0, Constant.YTChartCursorHeight ,Constant.YTChartWidth, Constant.YTChartHeight
                            , gridMx, (int)scaleX, (int)scaleY, this.ytBackgroundBrush, this.gridLineBrush
                            , ViewModel.YTGridAuxiliaryLineEnable);
                    }
                    // When a Y-axis channel is selected, the view matrix without pixel scaling,
                    // together with slots, is handed to DrawChannelViewRangeMask.
                    if (yAxsisSelectedSlotNo >= 0 && yAxsisSelectedChNo >= 0) {

                        var baseMx = moveMx * preMx * currentMx; //変換前Matrix3x2
                        DrawChannelViewRangeMask(cds, slots, yAxsisSelectedSlotNo, yAxsisSelectedChNo, baseMx);
    
                    }
                    // X軸グリッド マニュアルサンプリング
                     MainPageViewModel.XAxisNotationEnum XAxisNotation; 

                    // During replay a date axis is shown as time (this unit has no sampling
                    // period above one hour, the other case).
                    if(ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay){

                        XAxisNotation = ViewModel.YTXAxisNotation == MainPageViewModel.XAxisNotationEnum.Date ? MainPageViewModel.XAxisNotationEnum.Time : ViewModel.YTXAxisNotation;
                    }else{

                        XAxisNotation = ViewModel.YTXAxisNotation;
                    }
                    // The X scale follows the effective notation just chosen and the view
                    // transform without pixel scaling.
                    DrawManualXAxisScale(cds,  pos, samplingTime,this.moveMx * this.preMx * this.currentMx, XAxisNotation);

                    // Trigger marks get the pixel transform and the same monitorMode | rType flag
                    // that moved the samples one unit left.
                    if (drawTrg)
                        DrawTriggerMark(cds, sampleData, (uint)sampleCount, sampleSize,
                            this.moveMx * this.preMx * this.currentMx * scalingMx,
                            monitorMode | rType);

                    // Search results get both the view transform and the pixel transform, plus
                    // pos. The waveform frame comes next. It is copied from (0,0) across
                    // YTChartHztPoint pixels and over the cursor strip plus the plot height plus
                    // one row, so the traces sit above the grid and marks.
                    DrawSearchResultMark(cds, 
                    this.moveMx * this.preMx * this.currentMx, this.moveMx * this.preMx * this.currentMx * scalingMx,pos);
                    //一時マップの転送
                    cds.DrawImage(ytTmpFrameChart, 0, 0,
                        new Rect(0, 0, Constant.YTChartHztPoint, Constant.YTChartHeight + Constant.YTChartCursorHeight + 1));

                    YTCursorManager cm;

                    // The replay cursor manager is used while SaiseiBtnChecked is set, and the
                    // monitor one otherwise.
                    if (ViewModel.SaiseiBtnChecked){
                        cm = CursorManagerReplay;
                    } else {
                        cm = CursorManagerMonitor;
                    }
                    // Cursors are drawn last, over the traces, and only while the footer cursor
                    // panel or the side-menu cursor control is visible.
                    if (ViewModel.VisibilityFotterCursor == Visibility.Visible ||
                        ViewModel.VisibilitySideMenuCursorControl == Visibility.Visible) 
                    {
                           cm.CursorDraw(cds, pos, this.moveMx * this.preMx * this.currentMx * scalingMx);
                        
                    }
                }
            }
        }//YTChartManualPP
        }//partial class
    }
