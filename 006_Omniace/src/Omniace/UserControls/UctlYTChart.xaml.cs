/*
 * Draws one frame of the YT chart from a packed sample buffer and composes the visible image from
 * it. YTChartFrameNormal first draws every channel into the off-screen bitmap ytTmpFrameChart
 * while it holds frameRenderLock. Analog channels are drawn as clamped polylines, and type-5
 * channels as one step trace per visible bit. It then sets penWritable, calls
 * UpdatePenPositionValue, and copies each channel's end height into lastamp. Under renderLock it
 * copies a band of columns from ytTmpFrameChart into ytTmpChart. Last, it rebuilds ytCurrentChart
 * from a scrolling grid, an optional range mask and ytTmpChart stretched to the chart width.
 */
using System;
using System.Linq;
using System.Numerics;
using System.Threading;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Graphics.Imaging;
using Windows.Storage.Streams;
using Windows.UI;
using Windows.UI.Input.Inking;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Geometry;
using Microsoft.Graphics.Canvas.Text;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Omniace.Models;
using Omniace.ViewModels;
using Omniace.Modules;
using Microsoft.Toolkit.Uwp.UI;
using Windows.UI.Xaml.Shapes;
using Windows.Graphics.DirectX;
using System.ComponentModel.Design;

namespace Omniace.UserControls
{
    public sealed partial class UctlYt
    {

        /// <summary>
        /// sampleData holds sampleCount records of sampleSize bytes each, and every channel reads
        /// its value at a fixed packet offset inside each record. When trgSyncMode is 1 or 2, the
        /// trigger position is read from the bytes directly after the last record. samplePos is the
        /// sample position used for the trigger mark, the grid scroll and the x-axis scale. slots
        /// is used only when a Y-axis channel is selected.
        /// </summary>
        private void YTChartFrameNormal(byte[] sampleData, int sampleCount, int sampleSize, Sheet sheet, bool monitorMode, bool drawTrg, bool drawXAxis, int trgSyncMode, long samplePos, SamplingTime samplingTime, bool rightAlignment, Slot[] slots)
        {
            // Marks when the current drawing interval began. The per-channel sleeps below compare
            // sw against this mark and then reset it.
            long intervalStartTime = sw.ElapsedMilliseconds;
            // Collects the on-screen y of each analog channel's last point, indexed by
            // display-channel position. The sheet therefore must not hold more channels than
            // YTChartWaveNum. Entries for type-5 channels are never written and stay 0.
            float[] lastTemptAmp = new float[Constant.YTChartWaveNum];

            // A buffer too short for the stated records ends the call before any lock is taken or
            // anything is drawn. The bitmaps, lastamp and the pen state then keep their previous
            // contents. For example, 100 records of 16 bytes need at least 1600 bytes.
            if (sampleData.Length < sampleCount * sampleSize)
            {
                return;
            }

            // ytShift is the x column of the first sample. Without right alignment the trace
            // starts at column 0.
            int ytShift = 0;
            if (rightAlignment)
            {
                // The shift pushes the last sample onto the rightmost column. For example, if
                // YTChartHztPoint were 1000 and 600 samples arrived, the trace would start at
                // column 400 and end at column 999.
                ytShift = Constant.YTChartHztPoint - sampleCount;
            }

            // Display index of the channel matching the Y-axis selection, or -1 when none matches.
            // The first loop sets it so that this channel can be drawn separately after all the
            // others.
            int selectedIndex = -1;

            //ぼやけ回避なし用データ作成
            lock (frameRenderLock)
            {
                // The whole frame bitmap is written under frameRenderLock. The drawing session is
                // disposed before the lock is released.
                using (var ds = ytTmpFrameChart.CreateDrawingSession())
                {
                    // Clears to fully transparent black, so the frame holds only what this call
                    // draws.
                    ds.Clear(new Vector4(0f, 0f, 0f, 0f));

                    // DrawTriggerMarkForFrame runs only when trigger drawing is requested and
                    // trgMarkImageWide exists.
                    if (drawTrg && trgMarkImageWide != null)
                    {
                        DrawTriggerMarkForFrame(ds, sampleData, (uint)sampleCount, sampleSize);
                    }

                    // This marker is independent of drawTrg. It is placed from the trigger
                    // position stored after the sample records.
                    if (trgMarkImageWide != null)
                    {
                        long trgx = 0;
                        // Only sync modes 1 and 2 carry a trigger position. For any other value
                        // trgx stays 0 and no marker is drawn.
                        if (trgSyncMode >= 1 && trgSyncMode <= 2)
                        {
                            if (trgSyncMode == 1)
                            {
                                // Mode 1 reads four bytes after the last record, least significant
                                // byte first, as the trigger's sample position. The marker column
                                // is the chart width in samples minus the trigger's age. For
                                // example, with samplePos 5000 and a stored position of 4800, the
                                // trigger is 200 samples old, so trgx = YTChartHztPoint - 200.
                                trgx = Constant.YTChartHztPoint - ((samplePos - ((sampleData[(sampleCount) * sampleSize + 3] << 24) | (sampleData[(sampleCount) * sampleSize + 2] << 16) | (sampleData[(sampleCount) * sampleSize + 1] << 8) | (sampleData[(sampleCount) * sampleSize]))));
                            }
                            else
                            {
                                // Mode 2 is the same, but only two bytes are stored. The position
                                // is therefore taken as a 16-bit value, low byte first.
                                trgx = Constant.YTChartHztPoint - ((samplePos - ((sampleData[(sampleCount) * sampleSize + 1] << 8) | (sampleData[(sampleCount) * sampleSize]))));
                            }

                            DrawTriggerMark(ds, trgx);
                        }
                    }

                    // With no samples, the channel traces are skipped, but the trigger marker and
                    // the x-axis scale are still drawn.
                    if (sampleCount > 0)
                    {
                        for (int i = 0; i < sheet.ChannelCount; i++)
                        {
                            // Sleeps for the time the previous step took, multiplied by
                            // YtChannelDrawIntervalScale, which spreads the drawing over time. For
                            // example, if the previous channel took 4 ms and the scale were 0.5,
                            // the thread sleeps 2 ms. The product is truncated to int, and
                            // Math.Max keeps the argument from going negative.
                            Thread.Sleep((int)(Math.Max(sw.ElapsedMilliseconds - intervalStartTime, 0) * Constant.YtChannelDrawIntervalScale));
                            intervalStartTime = sw.ElapsedMilliseconds;

                            // Here ch is the x column in sample units, starting at ytShift, and
                            // not a channel index.
                            int ch = ytShift;
                            float tampt = 0;

                            // overFlg is a shared field. It is reset for every channel so that one
                            // channel's overflow state does not decide how the next channel's
                            // first segments are drawn.
                            overFlg[0] = 0;
                            overFlg[1] = 0;

                            Windows.UI.Color penColor;
                            //選択されたチャンネル以外を描画する（descで選択されたチャンネルを最後に描画するため)
                            //チャンネル数だけループ。これがicsChannel.Countの範囲内で動かないといけない。
                            if (yAxsisSelectedSlotNo >= 0 && yAxsisSelectedChNo >= 0)
                            {
                                // The selected channel is found by matching both slot number and
                                // channel number. It is skipped here and remembered in
                                // selectedIndex. If several channels matched, only the last one
                                // would be drawn later.
                                if (yAxsisSelectedSlotNo == sheet.DisplayChannels[i].SlotNo && yAxsisSelectedChNo == sheet.DisplayChannels[i].No)
                                {
                                    selectedIndex = i;
                                    continue;
                                }
                                // Unselected channels are dimmed by scaling only the HSV value
                                // (brightness) by YtDownColorBrightness. This keeps their hue and
                                // lets the selected channel stand out.
                                HSVColor hsvColor = RA3100Structure.ConvertChannelColor(sheet.DisplayChannels[i].ChannelColorIndex).ToHSV();
                                hsvColor.V = hsvColor.V * Constant.YtDownColorBrightness;
                                penColor = hsvColor.ToRGB();
                            }
                            else
                            {
                                // With no Y-axis selection, every channel is drawn in its own
                                // unmodified colour.
                                penColor = RA3100Structure.ConvertChannelColor(sheet.DisplayChannels[i].ChannelColorIndex);
                            }

                            // Type 5 is treated as a ModuleRA30_105Channel carrying eight bit
                            // signals in one byte per record. The "as" cast yields null for any
                            // other class.
                            if (sheet.DisplayChannels[i].Type == 5)
                            {
                                byte packetArrayNormal = 0;
                                byte packetArrayAllOn = 0;
                                int bitstate1 = 0;
                                int bitstate2 = 0;
                                float x1, x2, y1, y2;
                                float iiUnit = Constant.YTChartHeight / 8;
                                // module is used for the per-bit settings, while
                                // sheet.DisplayChannels[i] still supplies packet offsets and, in
                                // the 8-lane layout, scale and zero position.
                                ModuleRA30_105Channel module = sheet.DisplayChannels[i] as ModuleRA30_105Channel;
                                bool[] presentSignalVisibility = new bool[8];
                                // The visibility array is indexed by bit number 0 to 7, so it must
                                // hold at least eight entries. The freshly allocated array is
                                // simply replaced by the returned one.
                                presentSignalVisibility = module.GetSignalVisibilityForYT();
                                double minViewPos, maxViewPos;
                                // Each visible bit is drawn as its own step trace across the whole
                                // sample span.
                                for (int bit = 0; bit < 8; bit++)
                                {
                                    if (presentSignalVisibility[bit])
                                    {
                                        // Every bit starts again at ytShift, so all eight traces
                                        // line up on the same columns.
                                        ch = ytShift;
                                        // In monitor mode the byte is read at
                                        // PacketPosAllOnNormal, otherwise at PacketPosNormal. The
                                        // first two records seed the first segment.
                                        if (monitorMode)
                                        {
                                            packetArrayNormal = sampleData[sheet.DisplayChannels[i].PacketPosAllOnNormal];
                                            packetArrayAllOn = sampleData[sampleSize + sheet.DisplayChannels[i].PacketPosAllOnNormal];
                                        }
                                        else
                                        {
                                            packetArrayNormal = sampleData[sheet.DisplayChannels[i].PacketPosNormal];
                                            packetArrayAllOn = sampleData[sampleSize + sheet.DisplayChannels[i].PacketPosNormal];
                                        }
                                        // Isolates one bit as 0 or 1. For example, a byte of
                                        // 0b00000101 gives bit 0 = 1, bit 1 = 0 and bit 2 = 1.
                                        bitstate1 = (packetArrayNormal & (1 << bit)) >> bit;
                                        bitstate2 = (packetArrayAllOn & (1 << bit)) >> bit;

                                        x1 = ch;
                                        x2 = ch + 1;

                                        Rect viewRange;
                                        // Two layouts exist. In the 1bit setting each bit fills
                                        // the full chart height with its own scale, zero position
                                        // and assigned area. Otherwise the eight bits share the
                                        // channel's height in eight lanes.
                                        if (module.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                        {
                                            iiUnit = Constant.YTChartHeight;
                                            // A low bit sits at (1 - zero position) ×
                                            // YTChartHeight below the cursor strip, and a high bit
                                            // rises by YTChartHeight × DispAmp × scale. For
                                            // example, with height 200, zero position 0.5, scale 1
                                            // and DispAmp 0.5, a low bit is at y = 100 +
                                            // YTChartCursorHeight and a high bit at y =
                                            // YTChartCursorHeight.
                                            y1 = -1 * (bitstate1 * iiUnit * (float)module.DispAmp) * module.ChannelViewScale[bit] + (1 - module.ChannelViewZeropos[bit]) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                            y2 = -1 * (bitstate2 * iiUnit * (float)module.DispAmp) * module.ChannelViewScale[bit] + (1 - module.ChannelViewZeropos[bit]) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                            //descで描画
                                            switch (bit)
                                            {
                                                case 0:
                                                    viewRange = GetChannelViewRange(module.ChannelCh1AssignedArea);
                                                    break;
                                                case 1:
                                                    viewRange = GetChannelViewRange(module.ChannelCh2AssignedArea);
                                                    break;
                                                case 2:
                                                    viewRange = GetChannelViewRange(module.ChannelCh3AssignedArea);
                                                    break;
                                                case 3:
                                                    viewRange = GetChannelViewRange(module.ChannelCh4AssignedArea);
                                                    break;
                                                case 4:
                                                    viewRange = GetChannelViewRange(module.ChannelCh5AssignedArea);
                                                    break;
                                                case 5:
                                                    viewRange = GetChannelViewRange(module.ChannelCh6AssignedArea);
                                                    break;
                                                case 6:
                                                    viewRange = GetChannelViewRange(module.ChannelCh7AssignedArea);
                                                    break;
                                                case 7:
                                                    viewRange = GetChannelViewRange(module.ChannelCh8AssignedArea);
                                                    break;
                                                default:
                                                    viewRange = GetChannelViewRange(module.ChannelCh1AssignedArea);
                                                    break;
                                            }
                                            // The bit's span in normalised view coordinates,
                                            // centred on ViewPosition and stretched by DispAmp. It
                                            // is used only for the visibility test below.
                                            minViewPos = module.ViewPosition - module.ViewRange / 2f;
                                            maxViewPos = minViewPos + module.ViewRange * module.DispAmp;
                                        }
                                        else
                                        {
                                            iiUnit = Constant.YTChartHeight / 8;//DispAmpはdigitizingの[1/8 or full]で決まるため、ここで再定義
                                            // Lane offsets run from 7 units for bit 0 down to 0
                                            // for bit 7, which puts bit 0 highest on screen and
                                            // bit 7 lowest. For example, with height 160 (unit
                                            // 20), scale 1, zero position 0 and DispAmp 1, bit 7
                                            // spans y = 160 to 140 and bit 0 spans y = 20 to 0,
                                            // each plus YTChartCursorHeight.
                                            y1 = -1 * ((7 - bit) * iiUnit + bitstate1 * iiUnit * (float)module.DispAmp) * sheet.DisplayChannels[i].ViewScale + (1 - sheet.DisplayChannels[i].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                            y2 = -1 * ((7 - bit) * iiUnit + bitstate2 * iiUnit * (float)module.DispAmp) * sheet.DisplayChannels[i].ViewScale + (1 - sheet.DisplayChannels[i].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                            // The lane's slice of the channel's view range: it
                                            // starts (7 - bit) eighths above the bottom and is one
                                            // eighth × DispAmp tall. For example, with
                                            // ViewPosition 0.5, ViewRange 1.0 and DispAmp 1, bit 7
                                            // covers 0 to 0.125 and bit 0 covers 0.875 to 1.0.
                                            minViewPos = module.ViewPosition - module.ViewRange / 2f + module.ViewRange * (7 - bit) / 8;
                                            maxViewPos = minViewPos + module.ViewRange * module.DispAmp / 8;
                                            // In the 8-lane layout all bits share the channel's
                                            // own view rectangle.
                                            viewRange = GetChannelViewRange(sheet.DisplayChannels[i]);
                                        }
                                        // A bit whose slice lies wholly below 0 or above 1 is
                                        // skipped entirely. The range is computed once per bit and
                                        // is not rechecked inside the sample loop.
                                        if (minViewPos <= 1 && maxViewPos >= 0)
                                        {
                                            // Both levels are passed through LimitDrawLogic with
                                            // the view rectangle chosen above, both before the
                                            // first segment and again at every later step.
                                            y1 = LimitDrawLogic(y1, viewRange);
                                            y2 = LimitDrawLogic(y2, viewRange);

                                            // The first horizontal step spans records 0 to 1 at
                                            // record 0's level.
                                            ds.DrawLine(x1, y1, x2, y1, penColor, (float)Constant.YTChartLienWidth);

                                            // A vertical edge is drawn at the boundary only when
                                            // the bit changed between the two records.
                                            if (bitstate1 != bitstate2)
                                            {
                                                ds.DrawLine(x2, y1, x2, y2, penColor, (float)Constant.YTChartLienWidth);
                                            }
                                            // The newer byte becomes the "previous" byte, so the
                                            // next step compares it with the following record.
                                            packetArrayNormal = packetArrayAllOn;
                                            ch++;

                                            // Runs until record sampleCount - 1 has been compared.
                                            // With n records the bit gets n - 1 steps: for
                                            // example, with n = 4 the first step covers records
                                            // 0→1 and p = 1 and 2 cover 2 and 3.
                                            for (int p = 1; p < sampleCount - 1; p++)
                                            {
                                                if (monitorMode)
                                                {
                                                    // Step p reads record p + 1, because the previous
                                                    // byte is already carried in packetArrayNormal.
                                                    packetArrayAllOn = sampleData[sampleSize * (p + 1) + sheet.DisplayChannels[i].PacketPosAllOnNormal];
                                                }
                                                else
                                                {
                                                    packetArrayAllOn = sampleData[sampleSize * (p + 1) + sheet.DisplayChannels[i].PacketPosNormal];
                                                }

                                                bitstate1 = (packetArrayNormal & (1 << bit)) >> bit;
                                                bitstate2 = (packetArrayAllOn & (1 << bit)) >> bit;
                                                x1 = ch;
                                                x2 = ch + 1;
                                                // Level and view rectangle are recomputed at every
                                                // step with the same formulas as the first step, so
                                                // any change to one must be mirrored in the other.
                                                if (module.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                                {
                                                    iiUnit = Constant.YTChartHeight;
                                                    y1 = -1 * (bitstate1 * iiUnit * (float)module.DispAmp) * module.ChannelViewScale[bit] + (1 - module.ChannelViewZeropos[bit]) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                                    y2 = -1 * (bitstate2 * iiUnit * (float)module.DispAmp) * module.ChannelViewScale[bit] + (1 - module.ChannelViewZeropos[bit]) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                                    //descで描画
                                                    switch (bit)
                                                    {
                                                        case 0:
                                                            viewRange = GetChannelViewRange(module.ChannelCh1AssignedArea);
                                                            break;
                                                        case 1:
                                                            viewRange = GetChannelViewRange(module.ChannelCh2AssignedArea);
                                                            break;
                                                        case 2:
                                                            viewRange = GetChannelViewRange(module.ChannelCh3AssignedArea);
                                                            break;
                                                        case 3:
                                                            viewRange = GetChannelViewRange(module.ChannelCh4AssignedArea);
                                                            break;
                                                        case 4:
                                                            viewRange = GetChannelViewRange(module.ChannelCh5AssignedArea);
                                                            break;
                                                        case 5:
                                                            viewRange = GetChannelViewRange(module.ChannelCh6AssignedArea);
                                                            break;
                                                        case 6:
                                                            viewRange = GetChannelViewRange(module.ChannelCh7AssignedArea);
                                                            break;
                                                        case 7:
                                                            viewRange = GetChannelViewRange(module.ChannelCh8AssignedArea);
                                                            break;
                                                        default:
                                                            viewRange = GetChannelViewRange(module.ChannelCh1AssignedArea);
                                                            break;
                                                    }
                                                }
                                                else
                                                {
                                                    iiUnit = Constant.YTChartHeight / 8;//DispAmpはdigitizingの[1/8 or full]で決まるため、ここで再定義
                                                    y1 = -1 * ((7 - bit) * iiUnit + bitstate1 * iiUnit * (float)module.DispAmp) * sheet.DisplayChannels[i].ViewScale + (1 - sheet.DisplayChannels[i].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                                    y2 = -1 * ((7 - bit) * iiUnit + bitstate2 * iiUnit * (float)module.DispAmp) * sheet.DisplayChannels[i].ViewScale + (1 - sheet.DisplayChannels[i].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                                    viewRange = GetChannelViewRange(sheet.DisplayChannels[i]);
                                                }

                                                y1 = LimitDrawLogic(y1, viewRange);
                                                y2 = LimitDrawLogic(y2, viewRange);

                                                // Horizontal step at the previous record's level,
                                                // one column wide.
                                                ds.DrawLine(x1, y1, x2, y1, penColor, (float)Constant.YTChartLienWidth);

                                                // On a change, the vertical edge is stretched one
                                                // pixel past both levels, so it overlaps the
                                                // horizontal steps it joins. The comparison of y1
                                                // and y2 picks which end extends upward.
                                                if (bitstate1 != bitstate2)
                                                {
                                                    if (y1 > y2)
                                                    {
                                                        ds.DrawLine(x2, y1 + 1, x2, y2 - 1, penColor, (float)Constant.YTChartLienWidth);
                                                    }
                                                    else
                                                    {
                                                        ds.DrawLine(x2, y1 - 1, x2, y2 + 1, penColor, (float)Constant.YTChartLienWidth);
                                                    }
                                                }

                                                // Carry the newer byte forward and advance one
                                                // column.
                                                packetArrayNormal = packetArrayAllOn;
                                                ch++;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Analog channels read a signed integer at their packet offset. In
                                // monitor mode the offset is PacketPosAllOnNormal, otherwise
                                // PacketPosNormal.
                                if (monitorMode)
                                {
                                    switch (sheet.DisplayChannels[i].ByteWidth)
                                    {
                                        case 2:
                                            // BitConverter reads in the machine's byte order. A
                                            // ByteWidth other than 2 or 4 leaves tampt unchanged:
                                            // 0 for the first record, or the previous sample's
                                            // value inside the loop.
                                            tampt = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[i].PacketPosAllOnNormal);
                                            break;
                                        case 4:
                                            tampt = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[i].PacketPosAllOnNormal);
                                            break;

                                    }

                                }
                                else
                                {
                                    switch (sheet.DisplayChannels[i].ByteWidth)
                                    {
                                        case 2:
                                            tampt = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[i].PacketPosNormal);
                                            break;
                                        case 4:
                                            tampt = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[i].PacketPosNormal);
                                            break;
                                    }
                                }

                                // Inversion is applied before clamping, so the view limits act on
                                // the value as it is displayed.
                                tampt = sheet.DisplayChannels[i].WaveInversion ? -tampt : tampt;
                                // The starting value is clamped into ViewMinWithGraph to
                                // ViewMaxWithGraph, so the polyline always starts inside the
                                // drawable range.
                                if (tampt > sheet.DisplayChannels[i].ViewMaxWithGraph)
                                {
                                    tampt = sheet.DisplayChannels[i].ViewMaxWithGraph;
                                }
                                if (tampt < sheet.DisplayChannels[i].ViewMinWithGraph)
                                {
                                    tampt = sheet.DisplayChannels[i].ViewMinWithGraph;
                                }

                                // preX and preY are the open end of the polyline. Each segment
                                // runs from them to the current sample.
                                float preX = ch;
                                // The value becomes a y position: value × ViewScale, shifted by (1
                                // - ViewZeropos) × YTTemptVtcPoint, below the cursor strip. For
                                // example, with scale 0.1, zero position 0.5, YTTemptVtcPoint 100
                                // and cursor height 10, a value of 200 maps to 20 - 50 + 100 + 10
                                // = 80.
                                float preY = tampt * sheet.DisplayChannels[i].ViewScale - sheet.DisplayChannels[i].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint + Constant.YTChartCursorHeight;
                                overFlg[0] = 0;

                                //描画ループ
                                for (int p = 1; p < sampleCount; p++)
                                {
                                    // Record p is read fresh, and the column is advanced before
                                    // drawing, so each segment ends at that record's column.
                                    if (monitorMode)
                                    {
                                        switch (sheet.DisplayChannels[i].ByteWidth)
                                        {
                                            case 2:
                                                tampt = BitConverter.ToInt16(sampleData, sampleSize * (p) + sheet.DisplayChannels[i].PacketPosAllOnNormal);
                                                break;
                                            case 4:
                                                tampt = BitConverter.ToInt32(sampleData, sampleSize * (p) + sheet.DisplayChannels[i].PacketPosAllOnNormal);
                                                break;

                                        }

                                    }
                                    else
                                    {
                                        switch (sheet.DisplayChannels[i].ByteWidth)
                                        {
                                            case 2:
                                                tampt = BitConverter.ToInt16(sampleData, sampleSize * (p) + sheet.DisplayChannels[i].PacketPosNormal);
                                                break;
                                            case 4:
                                                tampt = BitConverter.ToInt32(sampleData, sampleSize * (p) + sheet.DisplayChannels[i].PacketPosNormal);
                                                break;
                                        }
                                    }
                                    ch++;

                                    // Same inversion as for the starting point, applied before the
                                    // range test.
                                    tampt = sheet.DisplayChannels[i].WaveInversion ? -tampt : tampt;
                                    // overFlg[0] tracks the previous sample's state: 0 inside the
                                    // range, 1 above the maximum, 2 below the minimum. An
                                    // over-range value is clamped to the maximum. A run of
                                    // over-range samples is drawn at double width along the limit,
                                    // while the segment that enters it is drawn at normal width.
                                    if (tampt > sheet.DisplayChannels[i].ViewMaxWithGraph)
                                    {
                                        tampt = sheet.DisplayChannels[i].ViewMaxWithGraph;
                                        if (sheet.DisplayChannels[i].GetChannelVisibilityForYT())   //チャンネルが見えないときはここで計算を省略して軽くする
                                        {
                                            float y = tampt * sheet.DisplayChannels[i].ViewScale - sheet.DisplayChannels[i].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint + Constant.YTChartCursorHeight; //最大値の場合
                                            // The previous sample was also above the maximum, so
                                            // this is a continued overflow and is drawn with twice
                                            // the line width.
                                            if (overFlg[0] == 1)
                                            {
                                                ds.DrawLine(preX, preY, ch, y, penColor, (float)(Constant.YTChartLienWidth * 2)); //上部溢れ連続描画
                                                preX = ch;
                                                preY = y;
                                            }
                                            else if (overFlg[0] == 2)
                                            {
                                                // Crossing straight from below the minimum to above
                                                // the maximum is drawn as an ordinary line.
                                                ds.DrawLine(preX, preY, ch, y, penColor, (float)Constant.YTChartLienWidth); //下部溢れから上部溢れへの通常描画
                                                preX = ch;
                                                preY = y;
                                            }
                                            else
                                            {
                                                // Entering the overflow from inside the range also
                                                // uses normal width.
                                                ds.DrawLine(preX, preY, ch, y, penColor, (float)Constant.YTChartLienWidth); //最大値溢れから通常描画
                                                preX = ch;
                                                preY = y;
                                            }
                                        }
                                        // The state is recorded whether or not the channel is
                                        // visible. The next sample therefore always knows it
                                        // follows an over-range sample.
                                        overFlg[0] = 1;
                                    }
                                    else if (tampt < sheet.DisplayChannels[i].ViewMinWithGraph)
                                    {
                                        // Mirrors the over-range case: the value is clamped to the
                                        // minimum, and only a run of consecutive under-range
                                        // samples gets a double-width line.
                                        tampt = sheet.DisplayChannels[i].ViewMinWithGraph;
                                        if (sheet.DisplayChannels[i].GetChannelVisibilityForYT())   //チャンネルが見えないときはここで計算を省略して軽くする
                                        {
                                            float y = (tampt * sheet.DisplayChannels[i].ViewScale - sheet.DisplayChannels[i].ViewZeropos * Constant.YTTemptVtcPoint) + Constant.YTTemptVtcPoint + Constant.YTChartCursorHeight;
                                            if (overFlg[0] == 1)
                                            {
                                                // Coming from above the maximum, the drop to the
                                                // minimum is an ordinary line.
                                                ds.DrawLine(preX, preY, ch, y, penColor, (float)Constant.YTChartLienWidth); //上部溢れから下部溢れへの通常描画
                                                preX = ch;
                                                preY = y;
                                            }
                                            else if (overFlg[0] == 2)
                                            {
                                                // Previous sample was also below the minimum, so
                                                // this is a continued underflow and gets double
                                                // width.
                                                ds.DrawLine(preX, preY, ch, y, penColor, (float)(Constant.YTChartLienWidth * 2)); //下部溢れ連続描画
                                                preX = ch;
                                                preY = y;
                                            }
                                            else
                                            {
                                                ds.DrawLine(preX, preY, ch, y, penColor, (float)Constant.YTChartLienWidth); //最小値溢れから通常描画
                                                preX = ch;
                                                preY = y;
                                            }
                                        }
                                        // Marks this sample as under-range for the next
                                        // iteration's width choice.
                                        overFlg[0] = 2;
                                    }
                                    else
                                    {
                                        //通常（表示レンジ内）の描画
                                        if (sheet.DisplayChannels[i].GetChannelVisibilityForYT()) //チャンネルが見えないときはここで計算を省略して軽くする
                                        {
                                            // In-range samples always draw a normal-width segment
                                            // from the previous point.
                                            float y = (tampt * sheet.DisplayChannels[i].ViewScale - sheet.DisplayChannels[i].ViewZeropos * Constant.YTTemptVtcPoint) + Constant.YTTemptVtcPoint + Constant.YTChartCursorHeight;
                                            ds.DrawLine(preX, preY, ch, y, penColor, (float)Constant.YTChartLienWidth);
                                            preX = ch;
                                            preY = y;
                                        }
                                        // Clearing the flag means the next out-of-range sample is
                                        // treated as newly entering an overflow.
                                        overFlg[0] = 0;
                                    }
                                }

                                //最終位置の表示は表示倍率とオフセット位置を反映しているので、Y軸保持
                                lastTemptAmp[i] = tampt * sheet.DisplayChannels[i].ViewScale - sheet.DisplayChannels[i].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint + Constant.YTChartCursorHeight;
                            }
                        }

                        // The selected channel is drawn after every other channel so that it lies
                        // on top of them. Its drawing repeats the first loop's type-5 and analog
                        // logic, so changes must be made in both places.
                        if (selectedIndex >= 0)
                        {
                            // The same proportional pause as between the other channels, using the
                            // time the last of them took.
                            Thread.Sleep((int)(Math.Max(sw.ElapsedMilliseconds - intervalStartTime, 0) * Constant.YtChannelDrawIntervalScale));
                            intervalStartTime = sw.ElapsedMilliseconds;

                            // In this block ch is the display index of the selected channel and
                            // ch2 is the x column, unlike the first loop, where ch was the column.
                            int ch = selectedIndex;
                            int ch2 = ytShift;
                            float tampt = 0;

                            // The overflow state is cleared so that the last dimmed channel's
                            // state does not affect this trace.
                            overFlg[0] = 0;
                            overFlg[1] = 0;

                            // The selected channel keeps its full colour; only the others were
                            // dimmed.
                            Windows.UI.Color penColor = RA3100Structure.ConvertChannelColor(sheet.DisplayChannels[ch].ChannelColorIndex);
                            // Type-5 bit traces for the selected channel, identical in layout and
                            // visibility tests to the first loop.
                            if (sheet.DisplayChannels[ch].Type == 5)
                            {
                                byte packetArrayNormal = 0;
                                byte packetArrayAllOn = 0;
                                int bitstate1 = 0;
                                int bitstate2 = 0;
                                float x1, x2, y1, y2;
                                float iiUnit = Constant.YTChartHeight / 8;
                                // The selected channel's module supplies the per-bit scale, zero
                                // position, assigned areas and visibility.
                                ModuleRA30_105Channel module = sheet.DisplayChannels[ch] as ModuleRA30_105Channel;
                                bool[] presentSignalVisibility = new bool[8];
                                presentSignalVisibility = module.GetSignalVisibilityForYT();
                                double minViewPos, maxViewPos;
                                for (int bit = 0; bit < 8; bit++)
                                {
                                    if (presentSignalVisibility[bit])
                                    {
                                        // Each visible bit restarts at ytShift so it lines up with
                                        // the other traces.
                                        ch2 = ytShift;
                                        if (monitorMode)
                                        {
                                            packetArrayNormal = sampleData[sheet.DisplayChannels[ch].PacketPosAllOnNormal];
                                            packetArrayAllOn = sampleData[sampleSize + sheet.DisplayChannels[ch].PacketPosAllOnNormal];
                                        }
                                        else
                                        {
                                            packetArrayNormal = sampleData[sheet.DisplayChannels[ch].PacketPosNormal];
                                            packetArrayAllOn = sampleData[sampleSize + sheet.DisplayChannels[ch].PacketPosNormal];
                                        }
                                        bitstate1 = (packetArrayNormal & (1 << bit)) >> bit;
                                        bitstate2 = (packetArrayAllOn & (1 << bit)) >> bit;

                                        x1 = ch2;
                                        x2 = ch2 + 1;
                                        Rect viewRange;
                                        if (module.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                        {
                                            iiUnit = Constant.YTChartHeight;
                                            y1 = -1 * (bitstate1 * iiUnit * (float)module.DispAmp) * module.ChannelViewScale[bit] + (1 - module.ChannelViewZeropos[bit]) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                            y2 = -1 * (bitstate2 * iiUnit * (float)module.DispAmp) * module.ChannelViewScale[bit] + (1 - module.ChannelViewZeropos[bit]) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                            //descで描画
                                            switch (bit)
                                            {
                                                case 0:
                                                    viewRange = GetChannelViewRange(module.ChannelCh1AssignedArea);
                                                    break;
                                                case 1:
                                                    viewRange = GetChannelViewRange(module.ChannelCh2AssignedArea);
                                                    break;
                                                case 2:
                                                    viewRange = GetChannelViewRange(module.ChannelCh3AssignedArea);
                                                    break;
                                                case 3:
                                                    viewRange = GetChannelViewRange(module.ChannelCh4AssignedArea);
                                                    break;
                                                case 4:
                                                    viewRange = GetChannelViewRange(module.ChannelCh5AssignedArea);
                                                    break;
                                                case 5:
                                                    viewRange = GetChannelViewRange(module.ChannelCh6AssignedArea);
                                                    break;
                                                case 6:
                                                    viewRange = GetChannelViewRange(module.ChannelCh7AssignedArea);
                                                    break;
                                                case 7:
                                                    viewRange = GetChannelViewRange(module.ChannelCh8AssignedArea);
                                                    break;
                                                default:
                                                    viewRange = GetChannelViewRange(module.ChannelCh1AssignedArea);
                                                    break;
                                            }
                                            minViewPos = module.ViewPosition - module.ViewRange / 2f;
                                            maxViewPos = minViewPos + module.ViewRange * module.DispAmp;
                                        }
                                        else
                                        {
                                            iiUnit = Constant.YTChartHeight / 8;//DispAmpはdigitizingの[1/8 or full]で決まるため、ここで再定義
                                            y1 = -1 * ((7 - bit) * iiUnit + bitstate1 * iiUnit * (float)module.DispAmp) * sheet.DisplayChannels[ch].ViewScale + (1 - sheet.DisplayChannels[ch].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                            y2 = -1 * ((7 - bit) * iiUnit + bitstate2 * iiUnit * (float)module.DispAmp) * sheet.DisplayChannels[ch].ViewScale + (1 - sheet.DisplayChannels[ch].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                            minViewPos = module.ViewPosition - module.ViewRange / 2f + module.ViewRange * (7 - bit) / 8;
                                            maxViewPos = minViewPos + module.ViewRange * module.DispAmp / 8;
                                            viewRange = GetChannelViewRange(sheet.DisplayChannels[ch]);
                                        }
                                        // As in the first loop, a bit whose slice lies wholly
                                        // outside 0 to 1 is not drawn at all.
                                        if (minViewPos <= 1 && maxViewPos >= 0)
                                        {
                                            y1 = LimitDrawLogic(y1, viewRange);
                                            y2 = LimitDrawLogic(y2, viewRange);


                                            ds.DrawLine(x1, y1, x2, y1, penColor, (float)Constant.YTChartLienWidth);

                                            if (bitstate1 != bitstate2)
                                            {
                                                ds.DrawLine(x2, y1, x2, y2, penColor, (float)Constant.YTChartLienWidth);
                                            }
                                            packetArrayNormal = packetArrayAllOn;
                                            ch2++;

                                            // Same step loop: step p reads record p + 1 and
                                            // compares it with the carried byte.
                                            for (int p = 1; p < sampleCount - 1; p++)
                                            {
                                                if (monitorMode)
                                                {
                                                    packetArrayAllOn = sampleData[sampleSize * (p + 1) + sheet.DisplayChannels[ch].PacketPosAllOnNormal];
                                                }
                                                else
                                                {
                                                    packetArrayAllOn = sampleData[sampleSize * (p + 1) + sheet.DisplayChannels[ch].PacketPosNormal];
                                                }

                                                bitstate1 = (packetArrayNormal & (1 << bit)) >> bit;
                                                bitstate2 = (packetArrayAllOn & (1 << bit)) >> bit;
                                                x1 = ch2;
                                                x2 = ch2 + 1;
                                                if (module.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                                {
                                                    iiUnit = Constant.YTChartHeight;
                                                    y1 = -1 * (bitstate1 * iiUnit * (float)module.DispAmp) * module.ChannelViewScale[bit] + (1 - module.ChannelViewZeropos[bit]) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                                    y2 = -1 * (bitstate2 * iiUnit * (float)module.DispAmp) * module.ChannelViewScale[bit] + (1 - module.ChannelViewZeropos[bit]) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                                    //descで描画
                                                    switch (bit)
                                                    {
                                                        case 0:
                                                            viewRange = GetChannelViewRange(module.ChannelCh1AssignedArea);
                                                            break;
                                                        case 1:
                                                            viewRange = GetChannelViewRange(module.ChannelCh2AssignedArea);
                                                            break;
                                                        case 2:
                                                            viewRange = GetChannelViewRange(module.ChannelCh3AssignedArea);
                                                            break;
                                                        case 3:
                                                            viewRange = GetChannelViewRange(module.ChannelCh4AssignedArea);
                                                            break;
                                                        case 4:
                                                            viewRange = GetChannelViewRange(module.ChannelCh5AssignedArea);
                                                            break;
                                                        case 5:
                                                            viewRange = GetChannelViewRange(module.ChannelCh6AssignedArea);
                                                            break;
                                                        case 6:
                                                            viewRange = GetChannelViewRange(module.ChannelCh7AssignedArea);
                                                            break;
                                                        case 7:
                                                            viewRange = GetChannelViewRange(module.ChannelCh8AssignedArea);
                                                            break;
                                                        default:
                                                            viewRange = GetChannelViewRange(module.ChannelCh1AssignedArea);
                                                            break;
                                                    }
                                                }
                                                else
                                                {
                                                    iiUnit = Constant.YTChartHeight / 8;//DispAmpはdigitizingの[1/8 or full]で決まるため、ここで再定義
                                                    y1 = -1 * ((7 - bit) * iiUnit + bitstate1 * iiUnit * (float)module.DispAmp) * sheet.DisplayChannels[ch].ViewScale + (1 - sheet.DisplayChannels[ch].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                                    y2 = -1 * ((7 - bit) * iiUnit + bitstate2 * iiUnit * (float)module.DispAmp) * sheet.DisplayChannels[ch].ViewScale + (1 - sheet.DisplayChannels[ch].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                                    viewRange = GetChannelViewRange(sheet.DisplayChannels[ch]);
                                                }

                                                y1 = LimitDrawLogic(y1, viewRange);
                                                y2 = LimitDrawLogic(y2, viewRange);


                                                ds.DrawLine(x1, y1, x2, y1, penColor, (float)Constant.YTChartLienWidth);

                                                if (bitstate1 != bitstate2)
                                                {
                                                    // Vertical edges again overlap the horizontal steps
                                                    // by one pixel at each end.
                                                    if (y1 > y2)
                                                    {
                                                        ds.DrawLine(x2, y1 + 1, x2, y2 - 1, penColor, (float)Constant.YTChartLienWidth);
                                                    }
                                                    else
                                                    {
                                                        ds.DrawLine(x2, y1 - 1, x2, y2 + 1, penColor, (float)Constant.YTChartLienWidth);
                                                    }
                                                }

                                                packetArrayNormal = packetArrayAllOn;
                                                ch2++;
                                            }
                                        }
                                    }

                                }
                            }
                            else
                            {
                                // Analog path for the selected channel, using the same offset
                                // choice and width handling as above.
                                if (monitorMode)
                                {
                                    switch (sheet.DisplayChannels[ch].ByteWidth)
                                    {
                                        case 2:
                                            tampt = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[ch].PacketPosAllOnNormal);
                                            break;
                                        case 4:
                                            tampt = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[ch].PacketPosAllOnNormal);
                                            break;

                                    }

                                }
                                else
                                {
                                    switch (sheet.DisplayChannels[ch].ByteWidth)
                                    {
                                        case 2:
                                            tampt = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[ch].PacketPosNormal);
                                            break;
                                        case 4:
                                            tampt = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[ch].PacketPosNormal);
                                            break;
                                    }
                                }

                                // Inversion before clamping, as for the other channels.
                                tampt = sheet.DisplayChannels[ch].WaveInversion ? -tampt : tampt;
                                if (tampt > sheet.DisplayChannels[ch].ViewMaxWithGraph)
                                {
                                    tampt = sheet.DisplayChannels[ch].ViewMaxWithGraph;
                                }
                                if (tampt < sheet.DisplayChannels[ch].ViewMinWithGraph)
                                {
                                    tampt = sheet.DisplayChannels[ch].ViewMinWithGraph;
                                }

                                // The polyline starts at ytShift, not at the channel index held in
                                // ch.
                                float preX = ch2;
                                float preY = tampt * sheet.DisplayChannels[ch].ViewScale - sheet.DisplayChannels[ch].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint + Constant.YTChartCursorHeight;
                                overFlg[0] = 0;

                                //描画ループ
                                for (int p = 1; p < sampleCount; p++)
                                {
                                    if (monitorMode)
                                    {
                                        switch (sheet.DisplayChannels[ch].ByteWidth)
                                        {
                                            case 2:
                                                tampt = BitConverter.ToInt16(sampleData, sampleSize * (p) + sheet.DisplayChannels[ch].PacketPosAllOnNormal);
                                                break;
                                            case 4:
                                                tampt = BitConverter.ToInt32(sampleData, sampleSize * (p) + sheet.DisplayChannels[ch].PacketPosAllOnNormal);
                                                break;

                                        }

                                    }
                                    else
                                    {
                                        switch (sheet.DisplayChannels[ch].ByteWidth)
                                        {
                                            case 2:
                                                tampt = BitConverter.ToInt16(sampleData, sampleSize * (p) + sheet.DisplayChannels[ch].PacketPosNormal);
                                                break;
                                            case 4:
                                                tampt = BitConverter.ToInt32(sampleData, sampleSize * (p) + sheet.DisplayChannels[ch].PacketPosNormal);
                                                break;
                                        }
                                    }
                                    // Advance the column before drawing so the segment ends at
                                    // record p.
                                    ch2++;

                                    tampt = sheet.DisplayChannels[ch].WaveInversion ? -tampt : tampt;
                                    // The same three-state overflow rule decides line width:
                                    // double width only for a run of samples beyond the same
                                    // limit.
                                    if (tampt > sheet.DisplayChannels[ch].ViewMaxWithGraph)
                                    {
                                        tampt = sheet.DisplayChannels[ch].ViewMaxWithGraph;
                                        if (sheet.DisplayChannels[ch].GetChannelVisibilityForYT())   //チャンネルが見えないときはここで計算を省略して軽くする
                                        {
                                            float y = tampt * sheet.DisplayChannels[ch].ViewScale - sheet.DisplayChannels[ch].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint + Constant.YTChartCursorHeight; //最大値の場合
                                            if (overFlg[0] == 1)
                                            {
                                                ds.DrawLine(preX, preY, ch2, y, penColor, (float)(Constant.YTChartLienWidth * 2)); //上部溢れ連続描画
                                                preX = ch2;
                                                preY = y;
                                            }
                                            else if (overFlg[0] == 2)
                                            {
                                                ds.DrawLine(preX, preY, ch2, y, penColor, (float)Constant.YTChartLienWidth); //下部溢れから上部溢れへの通常描画
                                                preX = ch2;
                                                preY = y;
                                            }
                                            else
                                            {
                                                ds.DrawLine(preX, preY, ch2, y, penColor, (float)Constant.YTChartLienWidth); //最大値溢れから通常描画
                                                preX = ch2;
                                                preY = y;
                                            }
                                        }
                                        overFlg[0] = 1;
                                    }
                                    else if (tampt < sheet.DisplayChannels[ch].ViewMinWithGraph)
                                    {
                                        tampt = sheet.DisplayChannels[ch].ViewMinWithGraph;
                                        if (sheet.DisplayChannels[ch].GetChannelVisibilityForYT())   //チャンネルが見えないときはここで計算を省略して軽くする
                                        {
                                            float y = (tampt * sheet.DisplayChannels[ch].ViewScale - sheet.DisplayChannels[ch].ViewZeropos * Constant.YTTemptVtcPoint) + Constant.YTTemptVtcPoint + Constant.YTChartCursorHeight;
                                            if (overFlg[0] == 1)
                                            {
                                                ds.DrawLine(preX, preY, ch2, y, penColor, (float)Constant.YTChartLienWidth); //上部溢れから下部溢れへの通常描画
                                                preX = ch2;
                                                preY = y;
                                            }
                                            else if (overFlg[0] == 2)
                                            {
                                                ds.DrawLine(preX, preY, ch2, y, penColor, (float)(Constant.YTChartLienWidth * 2)); //下部溢れ連続描画
                                                preX = ch2;
                                                preY = y;
                                            }
                                            else
                                            {
                                                ds.DrawLine(preX, preY, ch2, y, penColor, (float)Constant.YTChartLienWidth); //最小値溢れから通常描画
                                                preX = ch2;
                                                preY = y;
                                            }
                                        }
                                        overFlg[0] = 2;
                                    }
                                    else
                                    {
                                        //通常（表示レンジ内）の描画
                                        if (sheet.DisplayChannels[ch].GetChannelVisibilityForYT()) //チャンネルが見えないときはここで計算を省略して軽くする
                                        {
                                            float y = (tampt * sheet.DisplayChannels[ch].ViewScale - sheet.DisplayChannels[ch].ViewZeropos * Constant.YTTemptVtcPoint) + Constant.YTTemptVtcPoint + Constant.YTChartCursorHeight;
                                            ds.DrawLine(preX, preY, ch2, y, penColor, (float)Constant.YTChartLienWidth);
                                            preX = ch2;
                                            preY = y;
                                        }
                                        overFlg[0] = 0;
                                    }
                                }

                                //最終位置の表示は表示倍率とオフセット位置を反映しているので、Y軸保持
                                lastTemptAmp[ch] = tampt * sheet.DisplayChannels[ch].ViewScale - sheet.DisplayChannels[ch].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint + Constant.YTChartCursorHeight;
                            }
                        }
                    }

                    // The x-axis scale is also drawn into the frame bitmap. In monitor state a
                    // Date notation is shown as Time instead; every other combination uses the
                    // view model's notation unchanged.
                    if (drawXAxis)
                    {
                        MainPageViewModel.XAxisNotationEnum dispXAxisNotation;
                        if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor && ViewModel.YTXAxisNotation == MainPageViewModel.XAxisNotationEnum.Date)
                        {
                            dispXAxisNotation = MainPageViewModel.XAxisNotationEnum.Time;
                        }
                        else
                        {
                            dispXAxisNotation = ViewModel.YTXAxisNotation;
                        }
                        // Uses the same samplePos and samplingTime as the traces, so the scale and
                        // the waveform refer to the same positions.
                        DrawFrameXAxisScale2(ds, samplePos, samplingTime, dispXAxisNotation);
                    }
                }
            }
            // Set only after the frame bitmap is complete and frameRenderLock has been released.
            penWritable = true;

            // Passes the index of the last record, sampleCount - 1, which is -1 when sampleCount
            // is 0.
            UpdatePenPositionValue(sampleData, sampleCount - 1, monitorMode);

            // Publishes the end heights. lastamp must not be longer than YTChartWaveNum, or
            // Array.Copy throws ArgumentException.
            Array.Copy(lastTemptAmp, lastamp, lastamp.Length);

            // Under renderLock the frame is merged into ytTmpChart. slideShift is the last column
            // index. With x0 = ytXPos + readCntForFrame - slideShift, columns x0 up to slideShift
            // - 1 are copied from the frame bitmap to the same place in ytTmpChart. For example,
            // if YTChartHztPoint were 1000 and ytXPos + readCntForFrame were 1500, columns 501 to
            // 998 would be copied (width 498).
            lock (renderLock)   //ポインターのレンダリングスレッド排他
            {
                //ぼやけないやつ
                int slideShift = Constant.YTChartHztPoint - 1;

                //表描画
                ytTmpChart.CopyPixelsFromBitmap(ytTmpFrameChart, (int)(ytXPos + readCntForFrame) - slideShift, 0, (int)(ytXPos + readCntForFrame) - slideShift, 0, slideShift - ((int)(ytXPos + readCntForFrame) - slideShift), (int)ytTmpChart.Size.Height);
                // This session does not clear, so the pixels just copied are kept and the x-axis
                // scale is drawn over them.
                using (var ds = ytTmpChart.CreateDrawingSession()) //ビジュアルをクリアしてすべてを描きなおす
                {
                    if (drawXAxis)
                    {
                        MainPageViewModel.XAxisNotationEnum dispXAxisNotation;
                        // Same notation rule as for the frame bitmap: Date becomes Time in monitor
                        // state.
                        if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor && ViewModel.YTXAxisNotation == MainPageViewModel.XAxisNotationEnum.Date)
                        {
                            dispXAxisNotation = MainPageViewModel.XAxisNotationEnum.Time;
                        }
                        else
                        {
                            dispXAxisNotation = ViewModel.YTXAxisNotation;
                        }
                        DrawFrameXAxisScale2(ds, samplePos, samplingTime, dispXAxisNotation);
                    }
                }

                // ytCurrentChart is rebuilt from scratch on every frame.
                using (var ds = ytCurrentChart.CreateDrawingSession()) //ビジュアルをクリアしてすべてを描きなおす
                {
                    // Transparent clear, so nothing from the previous frame remains.
                    ds.Clear(new Vector4(0f, 0f, 0f, 0f));

                    // Grid offset in pixels: the sample position, widened by the right-side space
                    // only in monitor state, is taken modulo one grid division, then scaled by
                    // pixels per sample. For example, with a 100-sample division and samplePos
                    // 1234 outside monitor state, -1234 % 100 = -34 (C# keeps the dividend's
                    // sign), so the grid shifts left by 34 samples' worth of pixels.
                    gridXdiff = ((-samplePos + ViewModel.YTRightSideSpace * Constant.YTChartHztPoint / Constant.YTChartWidth * Convert.ToInt32(ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor)) % (Constant.YTChartHztPoint / Constant.YTChartHztDiv)) * ((float)Constant.YTChartWidth / (float)Constant.YTChartHztPoint);

                    Rect partGridRect = chartRect;
                    // The grid's source rectangle is 1.5 chart widths wide, so after shifting left
                    // by up to a division the grid still reaches the right edge.
                    partGridRect.Width = chartRect.Width * 1.5;
                    // The grid is drawn below the cursor strip, at y = YTChartCursorHeight.
                    ds.DrawImage(ytgridCanvas, gridXdiff, Constant.YTChartCursorHeight, partGridRect);

                    if (yAxsisSelectedSlotNo >= 0 && yAxsisSelectedChNo >= 0)
                    {
                        // With a Y-axis selection, DrawChannelViewRangeMask is drawn over the grid
                        // before the traces are added.
                        DrawChannelViewRangeMask(ds, slots, yAxsisSelectedSlotNo, yAxsisSelectedChNo);
                    }

                    // Scales x by chart width over YTChartHztPoint and leaves y unscaled, so each
                    // sample column of ytTmpChart maps to its pixel position across the chart.
                    ds.Transform = new Matrix3x2((float)Constant.YTChartWidth / (float)Constant.YTChartHztPoint, 0, //X scale plus offset to enable partial copy later
                                  0, 1,
                                  0, 0);

                    // Only the first YTChartHztPoint columns of ytTmpChart are shown; after the
                    // transform they fill the chart width.
                    ds.DrawImage(ytTmpChart, 0, 0, new Rect(0, 0, Constant.YTChartHztPoint, ytTmpChart.Size.Height));
                }
            }

            return;

        }


    }
}
