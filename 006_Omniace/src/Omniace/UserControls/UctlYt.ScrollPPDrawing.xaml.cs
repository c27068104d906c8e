/*
 * Scrolls the YT waveform display by one batch of samples. The batch is drawn into a circular
 * off-screen strip, ytTmpChart, starting at the write position ytXPos, with one pixel column per
 * sample record. The visible window is then copied out of that strip into ytTmpChartSub, and the
 * grid, an optional range mask and that window are combined in ytCurrentChart. Compare-type
 * channels are drawn as up to eight square-wave bit traces, and every other channel as a line
 * through two values per record. All of this runs under renderLock in a fixed order: the strip
 * session is closed before the copy, and the grid and mask are drawn before the trace so the trace
 * lies on top. While a y-axis channel is selected, the other channels are dimmed and the selected
 * one is drawn last at full colour.
 */
using System;
using Windows.Foundation;
using Windows.Storage.Streams;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Omniace.Models;
using Omniace.ViewModels;
using Windows.Data.Xml.Dom;
using Omniace.Modules;
using Prism.Events;
using Windows.ApplicationModel.UserDataTasks;
using Windows.UI.ViewManagement;

namespace Omniace.UserControls
{
	public sealed partial class UctlYt : UserControl
	{
        #region YT描画処理

        /// <summary>
        /// YT波形を描画するとともにスクロールする
        /// </summary>
        /// <param name="sampleData">取込データ</param>
        /// <param name="sampleCount">1パケットあたりのサンプリング点数</param>
        /// <param name="sampleSize">1パケットあたりのサイズ</param>
        /// <param name="sheet">波形表示対象のSheet情報</param>
        /// <param name="monitorMode">モニタデータであるか</param>
        /// <param name="drawTrg">トリガマーク描画するか</param>
        /// <param name="scrollGrid">軸目盛状態のデータであるか</param>
        /// <param name="samplePos">サンプリングポジション</param>
        /// <param name="samplingTime">サンプリング時間</param>
        private void YTChartDrawScrollPP(byte[] sampleData, uint sampleCount, int sampleSize, Sheet sheet, bool monitorMode, bool drawTrg,
            bool scrollGrid, long samplePos, SamplingTime samplingTime, Slot[] slots)
        {
            // Rejects a buffer too short for sampleCount records of sampleSize bytes. The product
            // is uint times int, so C# computes it as long and it cannot wrap around 32 bits.
            if (sampleData.Length < sampleCount * sampleSize)
            {
                return;
            }
            // sampleCount is unsigned, so this only returns for zero; without it the per-channel
            // loops would draw nothing but the clearing and copying would still run.
            if (sampleCount <= 0)
            {
                return;
            }

            // Left edge, in strip columns, of the window that will be visible once this batch is
            // appended. It is declared outside the lock body because the copy into ytTmpChartSub
            // needs it after the drawing session is disposed.
            long copystartpos;
            // Index in sheet.DisplayChannels of the channel matching the selected y-axis slot and
            // channel, or -1. That channel is skipped in the main loop and drawn last so it sits
            // above all other traces.
            int selectedPos = -1;


            //5sec表示タイミングtop //20211130　レビュー指摘n番
            lock (renderLock)
            {
                // Every draw below goes into ytTmpChart, which is used as a ring of
                // YTTemptHztPoint columns. The session must be disposed before ytTmpChart is read
                // back by CopyPixelsFromBitmap further down.
                using (var renderSession = ytTmpChart.CreateDrawingSession())
                {
                    // Each channel restarts from ytXPos, so all channels of this batch occupy the
                    // same columns.
                    long startpos = ytXPos;
                    float nextpos, nextval, prev, curr;
                    // Shared by all non-compare channels and reassigned on every read.
                    float val = 0;

                    // 束ねた時、前坐標候補
                    copystartpos = startpos - Constant.YTChartHztPoint + sampleCount;
                    // The window is YTChartHztPoint columns wide and ends where this batch ends,
                    // at startpos + sampleCount. A negative start is wrapped into the ring: for
                    // example, with a ring of 3000 columns, a window of 1000, ytXPos 200 and
                    // sampleCount 50, the value is 200 - 1000 + 50 = -750, which becomes 2250.
                    if (copystartpos < 0)
                    {
                        copystartpos = Constant.YTTemptHztPoint + copystartpos;
                    }

                    // The region [copystartpos - sampleCount, copystartpos) is the sampleCount
                    // columns that have just scrolled off the left of the window. Clearing them
                    // leaves those columns empty for when the write position comes round to them
                    // again. When the region crosses column 0 it is cleared in two pieces.
                    if ((copystartpos - sampleCount) < 0)
                    {
                        if (copystartpos > 0)
                        {
                            // Clears the piece from column 0 up to copystartpos. A layer with a
                            // clip rectangle limits Clear, which otherwise wipes the whole target,
                            // to that rectangle.
                            using (var clearlayer = renderSession.CreateLayer(1.0f, new Rect(0.0f, 0.0f, copystartpos, ytTmpChart.Size.Height)))
                            {
                                renderSession.Clear(new System.Numerics.Vector4(0f, 0f, 0f, 0f));
                            }
                        }
                        // Clears the wrapped piece at the right end of the ring. The rectangle
                        // starts at YTTemptHztPoint plus the negative remainder, and its width
                        // reaches past the right edge, so the clip runs to the end of the bitmap.
                        using (var clearlayer = renderSession.CreateLayer(1.0f, new Rect(Constant.YTTemptHztPoint + (copystartpos - sampleCount), 0.0f, Constant.YTTemptHztPoint, ytTmpChart.Size.Height)))
                        {
                            renderSession.Clear(new System.Numerics.Vector4(0f, 0f, 0f, 0f));
                        }
                    }
                    else
                    {
                        // No wrap: a single clip rectangle sampleCount columns wide ending at
                        // copystartpos.
                        using (var clearlayer = renderSession.CreateLayer(1.0f, new Rect((copystartpos - sampleCount), 0.0f, sampleCount, ytTmpChart.Size.Height)))
                        {
                            renderSession.Clear(new System.Numerics.Vector4(0f, 0f, 0f, 0f));
                        }
                    }

                    // クリア部

                    // トリガマーク描画
                    if (drawTrg && trgMarkImageWide is not null)
                    {
                        // The last argument is true only when samplePos equals sampleCount. The
                        // mark is drawn only when a trigger mark image has been loaded.
                        DrawTriggerMarkForScroll(renderSession, sampleData, sampleCount, sampleSize, ytXPos, sampleCount - samplePos == 0);
                    }

                    //復旧_目盛区間対応 投入箇所
                    if (scrollGrid)
                    {
                        MainPageViewModel.XAxisNotationEnum xAxisNotaion;
                        // In the YTRND display state, a Date x-axis notation is replaced by Time
                        // for the scale drawn into the scrolling strip. Every other state and
                        // notation passes through unchanged.
                        if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.YTRND &&
                            ViewModel.YTXAxisNotation == MainPageViewModel.XAxisNotationEnum.Date)
                        {
                            xAxisNotaion = MainPageViewModel.XAxisNotationEnum.Time;
                        }
                        else
                        {
                            xAxisNotaion = ViewModel.YTXAxisNotation;
                        }
                        // The scale is drawn into the same strip session as the waveforms, so it
                        // scrolls with them and is copied out in the same window.
                        DrawScrollXAxisScale(renderSession, samplingTime, sampleCount, samplePos, ytXPos, xAxisNotaion);
                    }

                    // チャンネル描画
                    for (int sheetLoop = 0; sheetLoop < sheet.ChannelCount; sheetLoop++)
                    {
                        // Chosen per channel: full channel colour when no y-axis channel is
                        // selected, otherwise a dimmed colour for every channel except the
                        // selected one.
                        Color color;

                        //20200525_032軸選択で余分な点滅対応
                        //表示チャンネルが選択中の軸表示チャンネルと一致
                        //即ち、Selectedだった場合は色立ちやdiv調整しない。
                        if (yAxsisSelectedSlotNo >= 0 && yAxsisSelectedChNo >= 0)
                        {
                            // A selection is active only when both the slot number and the channel
                            // number are non-negative. A display channel counts as selected when
                            // both its SlotNo and No match.
                            if (yAxsisSelectedSlotNo == sheet.DisplayChannels[sheetLoop].SlotNo &&
                                yAxsisSelectedChNo == sheet.DisplayChannels[sheetLoop].No)
                            {
                                // Only the index is recorded and the channel is skipped here. If
                                // several display channels matched, only the last one would be
                                // drawn later in the final pass.
                                selectedPos = sheetLoop;
                                continue;
                            }
                            // Dims the colour by scaling the HSV value (brightness) by
                            // YtDownColorBrightness while keeping hue and saturation, so
                            // unselected traces stay recognisable but recede.
                            HSVColor hsvcolor = RA3100Structure.ConvertChannelColor(sheet.DisplayChannels[sheetLoop].ChannelColorIndex).ToHSV();
                            hsvcolor.V *= Constant.YtDownColorBrightness;
                            color = hsvcolor.ToRGB();
                        }
                        else
                        {
                            color = RA3100Structure.ConvertChannelColor(sheet.DisplayChannels[sheetLoop].ChannelColorIndex);
                        }

                        //アンド軸表示対応:04
                        //チャンネルデータをsheet.DisplayChannelsのNo順に並べ替えた
                        //これに伴い、並び替え前のアンドlogic 参照設定
                        startpos = ytXPos;
                        // Compare-type channels carry eight on/off signals in one byte per record,
                        // drawn as separate bit traces. All other channel types are drawn as an
                        // analogue line from 16- or 32-bit values.
                        if (sheet.DisplayChannels[sheetLoop].Type == ModuleRA30_105Channel.CompareChType)
                        {
                            byte sampled = 0;
                            byte sampled_cal = 0;
                            byte sampled_prev = 0;
                            float amp;
                            // Default lane height for the stacked layout, where the eight bits
                            // share the chart height as eight equal lanes; it is overwritten per
                            // bit below.
                            float height = Constant.YTChartHeight / 8;
                            ModuleRA30_105Channel ch = sheet.DisplayChannels[sheetLoop] as ModuleRA30_105Channel;
                            var sigvisble = new bool[8];
                            // One visibility flag per bit, indexed by the bit number i used below.
                            // The freshly allocated array is replaced by the returned one.
                            sigvisble = ch.GetSignalVisibilityForYT();

                            // Bit i of the packed byte is processed as a whole trace across all
                            // records before moving on to bit i + 1.
                            for (int i = 0; i < 8; i++)
                            {
                                Rect wavePos;
                                
                                //20211130　レビュー指摘k番
                                //各信号レンジをビューエリア相当に変更　
                                double viewbottom, viewtop;
                                // In the _1bit setting each bit has its own assigned area, scale
                                // and zero position and may use the full chart height. In the
                                // other setting the bits are stacked as eight lanes inside the
                                // channel's own view.
                                if (ch.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                {
                                    height = Constant.YTChartHeight;
                                    // Bit i maps to the i-th assigned area, ChannelCh1AssignedArea
                                    // for bit 0 up to ChannelCh8AssignedArea for bit 7; default is
                                    // not reached because i stays in 0 to 7.
                                    switch (i)
                                    {
                                        case 0:
                                            wavePos = GetChannelViewRange(ch.ChannelCh1AssignedArea);
                                            break;
                                        case 1:
                                            wavePos = GetChannelViewRange(ch.ChannelCh2AssignedArea);
                                            break;
                                        case 2:
                                            wavePos = GetChannelViewRange(ch.ChannelCh3AssignedArea);
                                            break;
                                        case 3:
                                            wavePos = GetChannelViewRange(ch.ChannelCh4AssignedArea);
                                            break;
                                        case 4:
                                            wavePos = GetChannelViewRange(ch.ChannelCh5AssignedArea);
                                            break;
                                        case 5:
                                            wavePos = GetChannelViewRange(ch.ChannelCh6AssignedArea);
                                            break;
                                        case 6:
                                            wavePos = GetChannelViewRange(ch.ChannelCh7AssignedArea);
                                            break;
                                        case 7:
                                            wavePos = GetChannelViewRange(ch.ChannelCh8AssignedArea);
                                            break;
                                        default:
                                            wavePos = GetChannelViewRange(ch.ChannelCh1AssignedArea);
                                            break;
                                    }
                                    // Vertical extent, in fractions of the view, used only for the
                                    // visibility test below. The range is centred on ViewPosition
                                    // and stretched by DispAmp.
                                    viewbottom = ch.ViewPosition - ch.ViewRange / 2;
                                    viewtop = viewbottom + ch.ViewRange * ch.DispAmp;
                                }
                                else
                                {
                                    height = Constant.YTChartHeight / 8;
                                    // Lane for bit i in the stacked layout: bit 7 is the bottom
                                    // lane and bit 0 the top one. For example, with ViewPosition
                                    // 0.5, ViewRange 1 and DispAmp 1, bit 7 spans 0 to 0.125 and
                                    // bit 0 spans 0.875 to 1.
                                    viewbottom = ch.ViewPosition - ch.ViewRange / 2 + ch.ViewRange * (7 - i) / 8;
                                    viewtop = viewbottom + ch.ViewRange * ch.DispAmp / 8;
                                    // In the stacked layout all eight bits share the view
                                    // rectangle of the channel itself.
                                    wavePos = GetChannelViewRange(sheet.DisplayChannels[sheetLoop]);
                                }

                                //20211130　レビュー指摘k番
                                //非表示チャンネルの対象外化
                                if (viewbottom > 1.0 || viewtop < 0.0)
                                {
                                    // Skips a bit whose extent lies wholly above 1 or wholly below
                                    // 0, meaning none of its trace would fall in view.
                                    continue;
                                }

                                //20211130　レビュー指摘k番
                                //使用するビット位置のみ取得
                                if (monitorMode)
                                {
                                    // Record 0 is not drawn as a column; its byte only supplies
                                    // the previous state, so the first drawn record can show an
                                    // edge when its bit differs. Monitor data uses
                                    // PacketPosAllOnPP as the channel offset and other data uses
                                    // PacketPosPP, and this choice repeats for every read below.
                                    sampled_prev = sampleData[sheet.DisplayChannels[sheetLoop].PacketPosAllOnPP];
                                }
                                else
                                {
                                    sampled_prev = sampleData[sheet.DisplayChannels[sheetLoop].PacketPosPP];
                                }

                                // On the first draw there is no earlier column, so a set marker
                                // bit in record 0 is shown as a thick vertical bar at the starting
                                // column.
                                if (firstYTDrawFlg)
                                {
                                    if (monitorMode)
                                    {
                                        // The marker byte of a record lies 2 × ByteWidth bytes
                                        // after the channel's state byte; bit i of it forces a
                                        // vertical bar for bit i.
                                        sampled_cal = sampleData[sheet.DisplayChannels[sheetLoop].PacketPosAllOnPP + sheet.DisplayChannels[sheetLoop].ByteWidth * 2];
                                    }
                                    else
                                    {
                                        sampled_cal = sampleData[sheet.DisplayChannels[sheetLoop].PacketPosPP + sheet.DisplayChannels[sheetLoop].ByteWidth * 2];
                                    }

                                    if (sigvisble[i])
                                    {
                                        // Extracts bit i as 0 or 1; for example, i = 3 and a byte
                                        // of 0b00001000 give 1.
                                        int cal = (sampled_cal & (1 << i)) >> i;

                                        if (ch.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                        {
                                            // curr and nextval are the lower and upper ends of a
                                            // vertical bar for this bit, computed with the bit's
                                            // own scale and zero position. The base term (1 - zero
                                            // position) × YTChartHeight + YTChartCursorHeight
                                            // places the zero level below the cursor band.
                                            curr = -ch.ChannelViewScale[i] + (1f - ch.ChannelViewZeropos[i]) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                            nextval = -(height * (float)ch.DispAmp) * ch.ChannelViewScale[i] + (1f - ch.ChannelViewZeropos[i]) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                        }
                                        else
                                        {
                                            // Stacked layout: the bar starts at the bottom of lane
                                            // (7 - i) and rises by height × DispAmp, all scaled by
                                            // the channel's ViewScale and placed by its
                                            // ViewZeropos.
                                            curr = -((7 - i) * height) * sheet.DisplayChannels[sheetLoop].ViewScale + (1f - sheet.DisplayChannels[sheetLoop].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                            nextval = -((7 - i) * height + height * (float)ch.DispAmp) * sheet.DisplayChannels[sheetLoop].ViewScale + (1f - sheet.DisplayChannels[sheetLoop].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                        }

                                        // Both bar ends are passed through LimitDrawLogic with the
                                        // view rectangle chosen for this bit, wavePos, before
                                        // drawing.
                                        curr = LimitDrawLogic(curr, wavePos);
                                        nextval = LimitDrawLogic(nextval, wavePos);

                                        // The bar is drawn at the first column of the batch.
                                        nextpos = startpos;
                                        if (cal == 1)
                                        {
                                            // Bars are drawn twice as thick as the level lines.
                                            // The second copy is shifted left by the ring width,
                                            // so anything drawn past the right edge of the ring
                                            // also appears at its left edge.
                                            renderSession.DrawLine((float)nextpos, curr, (float)nextpos, nextval, color, Constant.YTChartLienWidth * 2);
                                            renderSession.DrawLine((float)nextpos - Constant.YTTemptHztPoint, curr, (float)nextpos - Constant.YTTemptHztPoint, nextval, color, Constant.YTChartLienWidth * 2);
                                        }
                                    }
                                }

                                // Records 1 to sampleCount each advance the x position by one
                                // column, starting at this batch's first column.
                                nextpos = startpos;
                                for (uint i2 = 1; i2 <= sampleCount; i2++)
                                {
                                    // Right end of this record's one-column level segment.
                                    prev = nextpos + 1;

                                    //使用するビット位置のみ取得
                                    if (monitorMode)
                                    {
                                        // Record i2 starts sampleSize × i2 bytes into the buffer;
                                        // the state byte is at the channel's packet offset within
                                        // it.
                                        sampled = sampleData[sampleSize * i2 + sheet.DisplayChannels[sheetLoop].PacketPosAllOnPP];
                                    }
                                    else
                                    {
                                        sampled = sampleData[sampleSize * i2 + sheet.DisplayChannels[sheetLoop].PacketPosPP];
                                    }
                                    if (monitorMode)
                                    {
                                        // Marker byte for record i2, at the same 2 × ByteWidth
                                        // distance from the state byte as for record 0.
                                        sampled_cal = sampleData[sampleSize * i2 + sheet.DisplayChannels[sheetLoop].PacketPosAllOnPP + sheet.DisplayChannels[sheetLoop].ByteWidth * 2];
                                    }
                                    else
                                    {
                                        sampled_cal = sampleData[sampleSize * i2 + sheet.DisplayChannels[sheetLoop].PacketPosPP + sheet.DisplayChannels[sheetLoop].ByteWidth * 2];
                                    }

                                    if (sigvisble[i])
                                    {
                                        // Bit i of the current record, of its marker byte and of
                                        // the previous record are compared to decide whether to
                                        // draw a vertical edge.
                                        int sample = (sampled & (1 << i)) >> i;
                                        int cal = (sampled_cal & (1 << i)) >> i;
                                        int prev_sample = (sampled_prev & (1 << i)) >> i;

                                        if (ch.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                        {
                                            curr = -ch.ChannelViewScale[i] + (1f - ch.ChannelViewZeropos[i]) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                            nextval = -(height * (float)ch.DispAmp) * ch.ChannelViewScale[i] + (1f - ch.ChannelViewZeropos[i]) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                            // amp is the y of the level line: at sample 0 it sits
                                            // on the zero level and at sample 1 it is raised by
                                            // height × DispAmp times the bit's scale.
                                            amp = -(sample * height * (float)ch.DispAmp) * ch.ChannelViewScale[i] + (1f - ch.ChannelViewZeropos[i]) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                        }
                                        else
                                        {
                                            curr = -((7 - i) * height) * sheet.DisplayChannels[sheetLoop].ViewScale + (1f - sheet.DisplayChannels[sheetLoop].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                            nextval = -((7 - i) * height + height * (float)ch.DispAmp) * sheet.DisplayChannels[sheetLoop].ViewScale + (1f - sheet.DisplayChannels[sheetLoop].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                            // Stacked form of the level: lane bottom for 0, lane
                                            // bottom plus height × DispAmp for 1, scaled by the
                                            // channel's ViewScale.
                                            amp = -((7 - i) * height + sample * height * (float)ch.DispAmp) * sheet.DisplayChannels[sheetLoop].ViewScale + (1f - sheet.DisplayChannels[sheetLoop].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                        }

                                        //20211130　レビュー指摘k番
                                        curr = LimitDrawLogic(curr, wavePos);
                                        // All three values go through LimitDrawLogic with the same
                                        // wavePos, so the level line and its edge bar are adjusted
                                        // against the same rectangle.
                                        nextval = LimitDrawLogic(nextval, wavePos);
                                        amp = LimitDrawLogic(amp, wavePos);

                                        // Horizontal level segment from column nextpos to nextpos
                                        // + 1 at this record's bit level, followed by its copy
                                        // shifted by the ring width.
                                        renderSession.DrawLine((float)nextpos, amp, (float)prev, amp, color, Constant.YTChartLienWidth);
                                        renderSession.DrawLine((float)nextpos - Constant.YTTemptHztPoint, amp, (float)prev - Constant.YTTemptHztPoint, amp, color, Constant.YTChartLienWidth);
                                        // A vertical bar marks either a set marker bit or a change
                                        // of state from the previous record. For example, previous
                                        // 0 and current 1 draw the rising edge at this column.
                                        if (cal == 1 || sample != prev_sample)
                                        {
                                            renderSession.DrawLine((float)nextpos, curr, (float)nextpos, nextval, color, Constant.YTChartLienWidth * 2);
                                            renderSession.DrawLine((float)nextpos - Constant.YTTemptHztPoint, curr, (float)nextpos - Constant.YTTemptHztPoint, nextval, color, Constant.YTChartLienWidth * 2);
                                        }
                                    }

                                    // Advance one column and wrap to 0 at the ring width, so the
                                    // trace continues from the left edge of ytTmpChart.
                                    nextpos = prev;
                                    if (nextpos >= Constant.YTTemptHztPoint)
                                    {
                                        nextpos = 0.0f;
                                    }

                                    // The current byte becomes the previous one for the next
                                    // record's edge test.
                                    sampled_prev = sampled;
                                }
                                sampled = sampled_cal;
                            }
                            // Only the local startpos is advanced and wrapped here; it is reset to
                            // ytXPos for the next channel, and ytXPos itself is not changed in
                            // this method.
                            startpos += sampleCount;

                            //オーバーフローを超える場合は再計算
                            if (startpos >= Constant.YTTemptHztPoint)
                            {
                                startpos -= Constant.YTTemptHztPoint;
                            }



                        }
                        else
                        {
                            //アンド軸表示対応:07
                            //ViewMaxWithGraph/ViewMinWithGraph分岐ロジック追加。

                            GetChannelViewRange(sheet.DisplayChannels[sheetLoop]);

                            //値を取得
                            if (monitorMode == true)
                            {
                                // Each record of a non-compare channel holds two signed values of
                                // ByteWidth bytes, one at the packet offset and one ByteWidth
                                // after it. The second value of record 0 becomes the starting
                                // point of the line.
                                switch (sheet.DisplayChannels[sheetLoop].ByteWidth)
                                {
                                    case 2:
                                        // BitConverter reads in the machine's byte order;
                                        // ByteWidth 2 is read as Int16 and 4 as Int32.
                                        val = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[sheetLoop].PacketPosAllOnPP + sheet.DisplayChannels[sheetLoop].ByteWidth);
                                        break;
                                    case 4:
                                        val = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[sheetLoop].PacketPosAllOnPP + sheet.DisplayChannels[sheetLoop].ByteWidth);
                                        break;
                                }
                            }
                            else
                            {
                                switch (sheet.DisplayChannels[sheetLoop].ByteWidth)
                                {
                                    case 2:
                                        val = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[sheetLoop].PacketPosPP + sheet.DisplayChannels[sheetLoop].ByteWidth);
                                        break;
                                    case 4:
                                        val = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[sheetLoop].PacketPosPP + sheet.DisplayChannels[sheetLoop].ByteWidth);
                                        break;
                                }
                            }

                            //反転
                            val = sheet.DisplayChannels[sheetLoop].WaveInversion ? -val : val;

                            //描画MAXチェック
                            if (val > sheet.DisplayChannels[sheetLoop].ViewMaxWithGraph)
                            {
                                // After optional inversion, the value is clamped to the channel's
                                // graph range so its y never exceeds what the graph range maps to.
                                val = sheet.DisplayChannels[sheetLoop].ViewMaxWithGraph;
                            }

                            //描画MINチェック
                            if (val < sheet.DisplayChannels[sheetLoop].ViewMinWithGraph)
                            {
                                val = sheet.DisplayChannels[sheetLoop].ViewMinWithGraph;
                            }

                            // The line starts at this batch's first column.
                            nextpos = startpos;
                            // Maps a value to y: val × ViewScale, plus (1 - ViewZeropos) ×
                            // YTTemptVtcPoint, plus the cursor band height. For example, val 0
                            // with ViewZeropos 0.5 gives half of YTTemptVtcPoint plus
                            // YTChartCursorHeight.
                            curr = val * sheet.DisplayChannels[sheetLoop].ViewScale - sheet.DisplayChannels[sheetLoop].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint + Constant.YTChartCursorHeight;

                            // Per record: a one-column segment from the previous y to the record's
                            // first value, then a vertical segment at the new column from the
                            // first value to the second value.
                            for (int sampleLoop = 1; sampleLoop <= sampleCount; sampleLoop++)
                            {
                                if (monitorMode == true)
                                {
                                    switch (sheet.DisplayChannels[sheetLoop].ByteWidth)
                                    {
                                        case 2:
                                            // The first value of record sampleLoop, at offset
                                            // sampleSize × sampleLoop plus the channel's packet
                                            // position.
                                            val = BitConverter.ToInt16(sampleData, sampleSize * sampleLoop + sheet.DisplayChannels[sheetLoop].PacketPosAllOnPP);
                                            break;
                                        case 4:
                                            val = BitConverter.ToInt32(sampleData, sampleSize * sampleLoop + sheet.DisplayChannels[sheetLoop].PacketPosAllOnPP);
                                            break;
                                    }
                                }
                                else
                                {
                                    switch (sheet.DisplayChannels[sheetLoop].ByteWidth)
                                    {
                                        case 2:
                                            val = BitConverter.ToInt16(sampleData, sampleSize * sampleLoop + sheet.DisplayChannels[sheetLoop].PacketPosPP);
                                            break;
                                        case 4:
                                            val = BitConverter.ToInt32(sampleData, sampleSize * sampleLoop + sheet.DisplayChannels[sheetLoop].PacketPosPP);
                                            break;
                                    }
                                }
                                //反転
                                val = sheet.DisplayChannels[sheetLoop].WaveInversion ? -val : val;

                                //描画MAXチェック
                                if (val > sheet.DisplayChannels[sheetLoop].ViewMaxWithGraph)
                                {
                                    val = sheet.DisplayChannels[sheetLoop].ViewMaxWithGraph;
                                }

                                //描画MINチェック
                                if (val < sheet.DisplayChannels[sheetLoop].ViewMinWithGraph)
                                {
                                    val = sheet.DisplayChannels[sheetLoop].ViewMinWithGraph;
                                }

                                // Unlike the compare branch, nextpos is not wrapped separately
                                // here; it is reset together with startpos at the end of each
                                // record.
                                prev = nextpos + 1;
                                // Same value-to-y mapping as for the starting point.
                                nextval = val * sheet.DisplayChannels[sheetLoop].ViewScale - sheet.DisplayChannels[sheetLoop].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint + Constant.YTChartCursorHeight;

                                // Visibility only controls drawing: values are still read and
                                // lastamp is still updated for hidden channels.
                                if (sheet.DisplayChannels[sheetLoop].GetChannelVisibilityForYT())
                                {
                                    // The sloped segment, followed by its copy shifted left by the
                                    // ring width so a segment ending past the right edge continues
                                    // at column 0.
                                    renderSession.DrawLine(nextpos, curr, prev, nextval, color, Constant.YTChartLienWidth);
                                    renderSession.DrawLine(nextpos - Constant.YTTemptHztPoint, curr, prev - Constant.YTTemptHztPoint, nextval, color, Constant.YTChartLienWidth);
                                }

                                // From here both ends of the next segment share one column, so the
                                // second segment of the record is vertical.
                                nextpos = prev;
                                curr = nextval;

                                //値を取得
                                if (monitorMode == true)
                                {
                                    switch (sheet.DisplayChannels[sheetLoop].ByteWidth)
                                    {
                                        case 2:
                                            // The second value of the same record, ByteWidth bytes
                                            // after the first.
                                            val = BitConverter.ToInt16(sampleData, sampleSize * sampleLoop + sheet.DisplayChannels[sheetLoop].PacketPosAllOnPP + sheet.DisplayChannels[sheetLoop].ByteWidth);
                                            break;
                                        case 4:
                                            val = BitConverter.ToInt32(sampleData, sampleSize * sampleLoop + sheet.DisplayChannels[sheetLoop].PacketPosAllOnPP + sheet.DisplayChannels[sheetLoop].ByteWidth);
                                            break;
                                    }
                                }
                                else
                                {
                                    switch (sheet.DisplayChannels[sheetLoop].ByteWidth)
                                    {
                                        case 2:
                                            val = BitConverter.ToInt16(sampleData, sampleSize * sampleLoop + sheet.DisplayChannels[sheetLoop].PacketPosPP + sheet.DisplayChannels[sheetLoop].ByteWidth);
                                            break;
                                        case 4:
                                            val = BitConverter.ToInt32(sampleData, sampleSize * sampleLoop + sheet.DisplayChannels[sheetLoop].PacketPosPP + sheet.DisplayChannels[sheetLoop].ByteWidth);
                                            break;
                                    }
                                }

                                //反転
                                val = sheet.DisplayChannels[sheetLoop].WaveInversion ? -val : val;

                                //描画MAXチェック
                                if (val > sheet.DisplayChannels[sheetLoop].ViewMaxWithGraph)
                                {
                                    val = sheet.DisplayChannels[sheetLoop].ViewMaxWithGraph;
                                }

                                //描画MINチェック
                                if (val < sheet.DisplayChannels[sheetLoop].ViewMinWithGraph)
                                {
                                    val = sheet.DisplayChannels[sheetLoop].ViewMinWithGraph;
                                }

                                // y of the second value; it becomes the start of the next record's
                                // sloped segment.
                                nextval = val * sheet.DisplayChannels[sheetLoop].ViewScale - sheet.DisplayChannels[sheetLoop].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint + Constant.YTChartCursorHeight;


                                //20200526_03修正
                                //次回レンダリングの前値線を保存するための保管場所を。選択レンダリングが
                                //考慮するとswap分実施前のひと手間が必要そう

                                //色反転対象の前回コンテキスト転送先コード
                                if (sheet.DisplayChannels[sheetLoop].WaveInversion)
                                {
                                    // lastamp is indexed by position in DisplayChannels and
                                    // outlives this call. After the loop it holds the y of the
                                    // first value of the last record for an inverted channel, and
                                    // of the second value otherwise.
                                    lastamp[sheetLoop] = curr;
                                }
                                else
                                {
                                    lastamp[sheetLoop] = nextval;
                                }

                                // Vertical segment from the first value to the second value at
                                // column nextpos.
                                if (sheet.DisplayChannels[sheetLoop].GetChannelVisibilityForYT())
                                {
                                    renderSession.DrawLine(nextpos, curr, prev, nextval, color, Constant.YTChartLienWidth);
                                    renderSession.DrawLine(nextpos - Constant.YTTemptHztPoint, curr, prev - Constant.YTTemptHztPoint, nextval, color, Constant.YTChartLienWidth);
                                }

                                // Carry the second value forward as the start of the next record.
                                nextpos = prev;
                                curr = nextval;
                                // startpos tracks the column of the record just drawn.
                                startpos++;
                                if (startpos >= Constant.YTTemptHztPoint)
                                {
                                    // Both positions return to column 0 when the write column
                                    // reaches the ring width, so the next record draws at the left
                                    // edge.
                                    startpos = 0;
                                    nextpos = 0;
                                }
                            }
                           
                        }
                    }

                    // 選択中チャンネルがあれば最後に描画
                    if (selectedPos >= 0)
                    {
                        // The selected channel repeats the same drawing as the main loop after
                        // every other channel has been drawn, so its trace is painted over theirs.
                        int idx = selectedPos; //コード軽量化
                        // Always the undimmed channel colour, which is what makes the selected
                        // trace stand out from the dimmed ones.
                        Color color = RA3100Structure.ConvertChannelColor(sheet.DisplayChannels[idx].ChannelColorIndex);

                        //アンド軸表示対応:06
                        startpos = ytXPos;
                        // Same compare-type handling as in the main loop, with idx in place of
                        // sheetLoop.
                        if (sheet.DisplayChannels[idx].Type == ModuleRA30_105Channel.CompareChType)
                        {
                            byte sampled = 0;
                            byte sampled_cal = 0;
                            byte sampled_prev = 0;
                            float amp;
                            float height = Constant.YTChartHeight / 8;
                            ModuleRA30_105Channel ch = sheet.DisplayChannels[idx] as ModuleRA30_105Channel;
                            var sigvisble = new bool[8];
                            // One visibility flag per bit, as for the unselected channels.
                            sigvisble = ch.GetSignalVisibilityForYT();

                            for (int i = 0; i < 8; i++)
                            {
                                Rect wavePos;

                                //20211130　軸表示対応
                                //viewlimit非適用
                                double viewbottom, viewtop;
                                // Per-bit areas in the _1bit setting and stacked lanes otherwise,
                                // exactly as above.
                                if (ch.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                {
                                    height = Constant.YTChartHeight;
                                    switch (i)
                                    {
                                        case 0:
                                            wavePos = GetChannelViewRange(ch.ChannelCh1AssignedArea);
                                            break;
                                        case 1:
                                            wavePos = GetChannelViewRange(ch.ChannelCh2AssignedArea);
                                            break;
                                        case 2:
                                            wavePos = GetChannelViewRange(ch.ChannelCh3AssignedArea);
                                            break;
                                        case 3:
                                            wavePos = GetChannelViewRange(ch.ChannelCh4AssignedArea);
                                            break;
                                        case 4:
                                            wavePos = GetChannelViewRange(ch.ChannelCh5AssignedArea);
                                            break;
                                        case 5:
                                            wavePos = GetChannelViewRange(ch.ChannelCh6AssignedArea);
                                            break;
                                        case 6:
                                            wavePos = GetChannelViewRange(ch.ChannelCh7AssignedArea);
                                            break;
                                        case 7:
                                            wavePos = GetChannelViewRange(ch.ChannelCh8AssignedArea);
                                            break;
                                        default:
                                            wavePos = GetChannelViewRange(ch.ChannelCh1AssignedArea);
                                            break;
                                    }
                                    viewbottom = ch.ViewPosition - ch.ViewRange / 2;
                                    viewtop = viewbottom + ch.ViewRange * ch.DispAmp;
                                }
                                else
                                {
                                    height = Constant.YTChartHeight / 8;
                                    viewbottom = ch.ViewPosition - ch.ViewRange / 2 + ch.ViewRange * (7 - i) / 8;
                                    viewtop = viewbottom + ch.ViewRange * ch.DispAmp / 8;
                                    wavePos = GetChannelViewRange(sheet.DisplayChannels[idx]);
                                }

                                //非表示チャンネルの対象外化
                                if (viewbottom > 1.0 || viewtop < 0.0)
                                {
                                    // A bit lane that lies wholly outside 0 to 1 of the view is
                                    // skipped here too.
                                    continue;
                                }

                                //使用するビット位置のみ取得
                                if (monitorMode)
                                {
                                    sampled_prev = sampleData[sheet.DisplayChannels[idx].PacketPosAllOnPP];
                                }
                                else
                                {
                                    sampled_prev = sampleData[sheet.DisplayChannels[idx].PacketPosPP];
                                }

                                // The first-draw marker bar at the starting column, drawn only
                                // when bit i of record 0's marker byte is set.
                                if (firstYTDrawFlg)
                                {
                                    if (monitorMode)
                                    {
                                        sampled_cal = sampleData[sheet.DisplayChannels[idx].PacketPosAllOnPP + sheet.DisplayChannels[idx].ByteWidth * 2];
                                    }
                                    else
                                    {
                                        sampled_cal = sampleData[sheet.DisplayChannels[idx].PacketPosPP + sheet.DisplayChannels[idx].ByteWidth * 2];
                                    }

                                    if (sigvisble[i])
                                    {
                                        int cal = (sampled_cal & (1 << i)) >> i;

                                        if (ch.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                        {
                                            curr = -ch.ChannelViewScale[i] + (1f - ch.ChannelViewZeropos[i]) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                            nextval = -(height * (float)ch.DispAmp) * ch.ChannelViewScale[i] + (1f - ch.ChannelViewZeropos[i]) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                        }
                                        else
                                        {
                                            curr = -((7 - i) * height) * sheet.DisplayChannels[idx].ViewScale + (1f - sheet.DisplayChannels[idx].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                            nextval = -((7 - i) * height + height * (float)ch.DispAmp) * sheet.DisplayChannels[idx].ViewScale + (1f - sheet.DisplayChannels[idx].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                        }


                                        //20211130　軸表示対応
                                        //アシストライン表示
                                        curr = LimitDrawLogic(curr, wavePos);
                                        nextval = LimitDrawLogic(nextval, wavePos);

                                        nextpos = startpos;
                                        if (cal == 1)
                                        {
                                            //最下マスクのラスト補正分を太線補正
                                            renderSession.DrawLine((float)nextpos, curr, (float)nextpos, nextval, color, Constant.YTChartLienWidth * 2);
                                            renderSession.DrawLine((float)nextpos - Constant.YTTemptHztPoint, curr, (float)nextpos - Constant.YTTemptHztPoint, nextval, color, Constant.YTChartLienWidth * 2);
                                        }
                                    }
                                }

                                // Same per-record level and edge drawing as in the main loop.
                                nextpos = startpos;
                                for (uint i2 = 1; i2 <= sampleCount; i2++)
                                {
                                    prev = nextpos + 1;

                                    if (monitorMode)
                                    {
                                        sampled = sampleData[sampleSize * i2 + sheet.DisplayChannels[idx].PacketPosAllOnPP];
                                    }
                                    else
                                    {
                                        sampled = sampleData[sampleSize * i2 + sheet.DisplayChannels[idx].PacketPosPP];
                                    }
                                    if (monitorMode)
                                    {
                                        sampled_cal = sampleData[sampleSize * i2 + sheet.DisplayChannels[idx].PacketPosAllOnPP + sheet.DisplayChannels[idx].ByteWidth * 2];
                                    }
                                    else
                                    {
                                        sampled_cal = sampleData[sampleSize * i2 + sheet.DisplayChannels[idx].PacketPosPP + sheet.DisplayChannels[idx].ByteWidth * 2];
                                    }

                                    if (sigvisble[i])
                                    {
                                        int sample = (sampled & (1 << i)) >> i;
                                        int cal = (sampled_cal & (1 << i)) >> i;
                                        int prev_sample = (sampled_prev & (1 << i)) >> i;
                                        
                                        if (ch.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                        {
                                            curr = -ch.ChannelViewScale[i] + (1f - ch.ChannelViewZeropos[i]) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                            nextval = -(height * (float)ch.DispAmp) * ch.ChannelViewScale[i] + (1f - ch.ChannelViewZeropos[i]) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                            amp = -(sample * height * (float)ch.DispAmp) * ch.ChannelViewScale[i] + (1f - ch.ChannelViewZeropos[i]) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                        }
                                        else
                                        {
                                            curr = -((7 - i) * height) * sheet.DisplayChannels[idx].ViewScale + (1f - sheet.DisplayChannels[idx].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                            nextval = -((7 - i) * height + height * (float)ch.DispAmp) * sheet.DisplayChannels[idx].ViewScale + (1f - sheet.DisplayChannels[idx].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                            amp = -((7 - i) * height + sample * height * (float)ch.DispAmp) * sheet.DisplayChannels[idx].ViewScale + (1f - sheet.DisplayChannels[idx].ViewZeropos) * Constant.YTChartHeight + Constant.YTChartCursorHeight;
                                        }


                                        curr = LimitDrawLogic(curr, wavePos);
                                        nextval = LimitDrawLogic(nextval, wavePos);
                                        amp = LimitDrawLogic(amp, wavePos);

                                        // Level segment plus its copy shifted by the ring width.
                                        renderSession.DrawLine((float)nextpos, amp, (float)prev, amp, color, Constant.YTChartLienWidth);
                                        renderSession.DrawLine((float)nextpos - Constant.YTTemptHztPoint, amp, (float)prev - Constant.YTTemptHztPoint, amp, color, Constant.YTChartLienWidth);
                                        if (cal == 1 || sample != prev_sample)
                                        {
                                            renderSession.DrawLine((float)nextpos, curr, (float)nextpos, nextval, color, Constant.YTChartLienWidth * 2);
                                            renderSession.DrawLine((float)nextpos - Constant.YTTemptHztPoint, curr, (float)nextpos - Constant.YTTemptHztPoint, nextval, color, Constant.YTChartLienWidth * 2);
                                        }
                                    }

                                    nextpos = prev;
                                    if (nextpos >= Constant.YTTemptHztPoint)
                                    {
                                        nextpos = 0.0f;
                                    }

                                    sampled_prev = sampled;
                                }
                                sampled = sampled_cal;
                            }
                            // As in the main loop, this local advance is not carried past the
                            // method.
                            startpos += sampleCount;

                            //オーバーフローを超える場合は再計算
                            if (startpos >= Constant.YTTemptHztPoint)
                            {
                                startpos -= Constant.YTTemptHztPoint;
                            }



                        }
                        else
                        {
                            //アンド軸表示対応:07
                            //ViewMaxWithGraph/ViewMinWithGraph分岐ロジック追加。

                            GetChannelViewRange(sheet.DisplayChannels[idx]);

                            //アンド軸表示対応:valではなくprevを取得していたので修正
                            //値を取得
                            if (monitorMode == true)
                            {
                                // Starting point from the second value of record 0, as for
                                // unselected channels.
                                switch (sheet.DisplayChannels[idx].ByteWidth)
                                {
                                    case 2:
                                        val = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[idx].PacketPosAllOnPP + sheet.DisplayChannels[idx].ByteWidth);
                                        break;
                                    case 4:
                                        val = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[idx].PacketPosAllOnPP + sheet.DisplayChannels[idx].ByteWidth);
                                        break;
                                }
                            }
                            else
                            {
                                switch (sheet.DisplayChannels[idx].ByteWidth)
                                {
                                    case 2:
                                        val = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[idx].PacketPosPP + sheet.DisplayChannels[idx].ByteWidth);
                                        break;
                                    case 4:
                                        val = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[idx].PacketPosPP + sheet.DisplayChannels[idx].ByteWidth);
                                        break;
                                }
                            }

                            //反転
                            val = sheet.DisplayChannels[idx].WaveInversion ? -val : val;

                            //描画MAXチェック
                            if (val > sheet.DisplayChannels[idx].ViewMaxWithGraph)
                            {
                                val = sheet.DisplayChannels[idx].ViewMaxWithGraph;
                            }

                            //描画MINチェック
                            if (val < sheet.DisplayChannels[idx].ViewMinWithGraph)
                            {
                                val = sheet.DisplayChannels[idx].ViewMinWithGraph;
                            }

                            nextpos = startpos;
                            // Same value-to-y mapping as in the main loop.
                            curr = val * sheet.DisplayChannels[idx].ViewScale - sheet.DisplayChannels[idx].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint + Constant.YTChartCursorHeight;

                            // Two segments per record as in the main loop: a sloped one to the
                            // first value, then a vertical one to the second.
                            for (int sampleLoop = 1; sampleLoop <= sampleCount; sampleLoop++)
                            {


                                if (monitorMode == true)
                                {
                                    switch (sheet.DisplayChannels[idx].ByteWidth)
                                    {
                                        case 2:
                                            val = BitConverter.ToInt16(sampleData, sampleSize * sampleLoop + sheet.DisplayChannels[idx].PacketPosAllOnPP);
                                            break;
                                        case 4:
                                            val = BitConverter.ToInt32(sampleData, sampleSize * sampleLoop + sheet.DisplayChannels[idx].PacketPosAllOnPP);
                                            break;
                                    }
                                }
                                else
                                {
                                    switch (sheet.DisplayChannels[idx].ByteWidth)
                                    {
                                        case 2:
                                            val = BitConverter.ToInt16(sampleData, sampleSize * sampleLoop + sheet.DisplayChannels[idx].PacketPosPP);
                                            break;
                                        case 4:
                                            val = BitConverter.ToInt32(sampleData, sampleSize * sampleLoop + sheet.DisplayChannels[idx].PacketPosPP);
                                            break;
                                    }
                                }
                                //反転
                                val = sheet.DisplayChannels[idx].WaveInversion ? -val : val;

                                //描画MAXチェック
                                if (val > sheet.DisplayChannels[idx].ViewMaxWithGraph)
                                {
                                    val = sheet.DisplayChannels[idx].ViewMaxWithGraph;
                                }

                                //描画MINチェック
                                if (val < sheet.DisplayChannels[idx].ViewMinWithGraph)
                                {
                                    val = sheet.DisplayChannels[idx].ViewMinWithGraph;
                                }

                                prev = nextpos + 1;
                                // The first value's y; the sloped segment ends here.
                                nextval = val * sheet.DisplayChannels[idx].ViewScale - sheet.DisplayChannels[idx].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint + Constant.YTChartCursorHeight;

                                if (sheet.DisplayChannels[idx].GetChannelVisibilityForYT())
                                {
                                    renderSession.DrawLine(nextpos, curr, prev, nextval, color, Constant.YTChartLienWidth);
                                    renderSession.DrawLine(nextpos - Constant.YTTemptHztPoint, curr, prev - Constant.YTTemptHztPoint, nextval, color, Constant.YTChartLienWidth);
                                }

                                nextpos = prev;
                                curr = nextval;

                                //アンド軸表示対応:valではなくprevを取得していたので修正
                                //値を取得
                                if (monitorMode == true)
                                {
                                    switch (sheet.DisplayChannels[idx].ByteWidth)
                                    {
                                        case 2:
                                            val = BitConverter.ToInt16(sampleData, sampleSize * sampleLoop + sheet.DisplayChannels[idx].PacketPosAllOnPP + sheet.DisplayChannels[idx].ByteWidth);
                                            break;
                                        case 4:
                                            val = BitConverter.ToInt32(sampleData, sampleSize * sampleLoop + sheet.DisplayChannels[idx].PacketPosAllOnPP + sheet.DisplayChannels[idx].ByteWidth);
                                            break;
                                    }
                                }
                                else
                                {
                                    switch (sheet.DisplayChannels[idx].ByteWidth)
                                    {
                                        case 2:
                                            val = BitConverter.ToInt16(sampleData, sampleSize * sampleLoop + sheet.DisplayChannels[idx].PacketPosPP + sheet.DisplayChannels[idx].ByteWidth);
                                            break;
                                        case 4:
                                            val = BitConverter.ToInt32(sampleData, sampleSize * sampleLoop + sheet.DisplayChannels[idx].PacketPosPP + sheet.DisplayChannels[idx].ByteWidth);
                                            break;
                                    }
                                }

                                //反転
                                val = sheet.DisplayChannels[idx].WaveInversion ? -val : val;

                                //描画MAXチェック
                                if (val > sheet.DisplayChannels[idx].ViewMaxWithGraph)
                                {
                                    val = sheet.DisplayChannels[idx].ViewMaxWithGraph;
                                }

                                //描画MINチェック
                                if (val < sheet.DisplayChannels[idx].ViewMinWithGraph)
                                {
                                    val = sheet.DisplayChannels[idx].ViewMinWithGraph;
                                }
                                nextval = val * sheet.DisplayChannels[idx].ViewScale - sheet.DisplayChannels[idx].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint + Constant.YTChartCursorHeight;


                                //20200526_03修正
                                //次回レンダリングの前値線を保存するための保管場所を。選択レンダリングが
                                //考慮するとswap分実施前のひと手間が必要そう

                                //色反転対象の前回コンテキスト転送先コード
                                if (sheet.DisplayChannels[idx].WaveInversion)
                                {
                                    // Updates lastamp for the selected channel at its own index,
                                    // with the same rule on inversion.
                                    lastamp[idx] = curr;
                                }
                                else
                                {
                                    lastamp[idx] = nextval;
                                }

                                if (sheet.DisplayChannels[idx].GetChannelVisibilityForYT())
                                {
                                    renderSession.DrawLine(nextpos, curr, prev, nextval, color, Constant.YTChartLienWidth);
                                    renderSession.DrawLine(nextpos - Constant.YTTemptHztPoint, curr, prev - Constant.YTTemptHztPoint, nextval, color, Constant.YTChartLienWidth);
                                }

                                nextpos = prev;
                                curr = nextval;
                                // Advance and wrap the write column together with nextpos, as for
                                // unselected channels.
                                startpos++;
                                if (startpos >= Constant.YTTemptHztPoint)
                                {
                                    startpos = 0;
                                    nextpos = 0;
                                }
                            }
                        }
                    }
                }

                // Set after the strip has been drawn and before the pen position values are
                // updated from this batch.
                penWritable = true;
                // Receives the same raw batch, its record count as int, and the monitor flag that
                // chose the packet offsets above.
                UpdatePenPositionValue(sampleData, (int)sampleCount, monitorMode);

                // The window bitmap is cleared first so columns not covered by the copies below
                // stay transparent.
                using (var layer = ytTmpChartSub.CreateDrawingSession())
                {
                    layer.Clear(new System.Numerics.Vector4(0f, 0f, 0f, 0f));
                }

                // The window wraps when it would run past the end of the ring. It is then
                // assembled from two copies: the tail of the ring goes to the left part and the
                // head of the ring to the right part.
                if (copystartpos + Constant.YTChartHztPoint > Constant.YTTemptHztPoint)
                {
                    // Copies columns copystartpos up to YTTemptHztPoint into ytTmpChartSub
                    // starting at x 0. In the earlier example (ring 3000, window 1000, start 2250)
                    // that is columns 2250 to 2999 into 0 to 749.
                    ytTmpChartSub.CopyPixelsFromBitmap(ytTmpChart, 0, 0, (int)copystartpos, 0, Constant.YTTemptHztPoint - (int)copystartpos, (int)ytTmpChart.Size.Height);
                    // Copies the remaining columns from 0 of the ring to just after the first
                    // piece. In the example, 2250 + 1000 - 3000 = 250 columns land at 750 to 999.
                    ytTmpChartSub.CopyPixelsFromBitmap(ytTmpChart, Constant.YTTemptHztPoint - (int)copystartpos,
                        0, 0, 0, (int)copystartpos + Constant.YTChartHztPoint - Constant.YTTemptHztPoint, (int)ytTmpChart.Size.Height);
                }
                else
                {
                    // No wrap: the window is one contiguous run of YTChartHztPoint columns
                    // starting at copystartpos.
                    ytTmpChartSub.CopyPixelsFromBitmap(ytTmpChart, 0, 0, (int)copystartpos, 0, Constant.YTChartHztPoint, (int)ytTmpChart.Size.Height);
                }

                //end_5sec
                using (var layer2 = ytCurrentChart.CreateDrawingSession())
                {
                    //トリガが戻った時にゴミが残る
                    layer2.Clear(new System.Numerics.Vector4(0f, 0f, 0f, 0f));
                    //end_5sec

                    if (scrollGrid)
                    {
                        // Grid offset in chart pixels while the grid scrolls. samplePos modulo the
                        // points per division, negated and converted by Width / HztPoint. For
                        // example, with 100 points per division, samplePos 1234 gives -34 points,
                        // so the grid moves left and repeats every division.
                        gridXdiff = -(float)samplePos % (Constant.YTChartHztPoint / Constant.YTChartHztDiv) * ((float)Constant.YTChartWidth / Constant.YTChartHztPoint);
                    }
                    else
                    {
                        // Offset for a fixed grid: the right-side space is converted to points,
                        // reduced modulo one division, and converted back to pixels, so grid lines
                        // keep their alignment relative to the right edge.
                        gridXdiff = (float)(ViewModel.YTRightSideSpace * Constant.YTChartHztPoint / Constant.YTChartWidth)
                            % (float)(Constant.YTChartHztPoint / Constant.YTChartHztDiv)
                            * ((float)Constant.YTChartWidth / Constant.YTChartHztPoint);
                    }

                    //グリッドのエリア設定
                    Rect drawrect = chartRect;
                    // The grid is drawn from a source rectangle one and a half times the chart
                    // width, which leaves enough grid to fill the chart when it is drawn at the
                    // shifted x offset.
                    drawrect.Width = chartRect.Width * 1.5;
                    // Grid first, below the cursor band; the mask and the waveform are drawn over
                    // it.
                    layer2.DrawImage(ytgridCanvas, gridXdiff, (float)Constant.YTChartCursorHeight, drawrect);

                    //MouseEventによるアシスト表示 20191017_IF-001
                    if (yAxsisSelectedSlotNo >= 0 && yAxsisSelectedChNo >= 0)
                    {
                        //アンド軸表示改訂_mono:マスクは描画の前
                        DrawChannelViewRangeMask(layer2, slots, yAxsisSelectedSlotNo, yAxsisSelectedChNo);
                    }                    
                    //end_5sec
                    layer2.Transform = System.Numerics.Matrix3x2.CreateScale(
                        (float)Constant.YTChartWidth / Constant.YTChartHztPoint, 1.0f);
                    // Drawn under the scale set just above, so each strip column (one sample)
                    // becomes Width / HztPoint chart pixels. For example, 1000 points on an
                    // 800-pixel chart gives 0.8 pixels per sample.
                    layer2.DrawImage(ytTmpChartSub);
                    // Restores the identity transform so the scaling applies only to the waveform
                    // image.
                    layer2.Transform = System.Numerics.Matrix3x2.CreateScale(1.0f);

                }
            }
        }
        #endregion
    }
}
