/*
 * Draws one replay frame of the YT chart in two stages. Under frameRenderLock the waveforms are
 * rendered into the off-screen ytTmpFrameChart. Under renderLock, ytCurrentChart is cleared and
 * rebuilt in this order: grid, selection mask, time axis, trigger and search marks, the waveform
 * image, then cursors. Samples come from a byte ring buffer in which each sample takes sampleSize
 * bytes; a channel sits at its packet offset, with its minimum first and its maximum ByteWidth
 * bytes later. Channels of Type 5 are drawn bit by bit as logic lanes and all others as min/max
 * envelopes, both merged to one draw per pixel column. Every coordinate passes through the shared
 * moveMx, preMx and currentMx fields, so these must be set before the call.
 */
using Microsoft.Graphics.Canvas.UI.Xaml;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Geometry;
using Microsoft.Graphics.Canvas.Text;
using Microsoft.Toolkit.Uwp.UI.Controls;
using System;
using System.Linq;
using System.Numerics;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using Windows.Data.Xml.Dom;
using Windows.Foundation;
using Windows.Graphics.Printing;
using Windows.UI;
using Windows.UI.Popups;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Shapes;
using Omniace.Models;
using Omniace.Modules;
using Omniace.ViewModels;
using Microsoft.Graphics.Canvas.Brushes;
using Windows.Graphics.DirectX.Direct3D11;
using static Omniace.Models.RA3100Structure;
using Windows.UI.Xaml.Input;
using System.Runtime.InteropServices.WindowsRuntime;

// ユーザー コントロールの項目テンプレートについては、http://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlYt : UserControl
    {
        /// <summary>
        /// リプレイPPでの、YT波形 描画メソッド
        /// </summary>
        private void YTChartManualPP_ForReplay(
            RingBuffer<byte> sampleData, Sheet sheet, int sampleSize, bool monitorMode, bool drawTrg, SamplingTime samplingTime, Slot[] slots, bool rType, int dataXScale,
            long viewPos, int viewCount, int enableDataStartCount, int enableDataCount, long memTrgPos)
        {

            // This stopwatch reading marks the start of the pass over the non-selected channels.
            // Before the selected channel is drawn, the time spent since this point sets how long
            // the thread sleeps.
            long lastTimeStamp = sw.ElapsedMilliseconds;

            // 描画するサンプル数を算出
            int YTViewWidthDataPointNum = Math.Min(Math.Max(enableDataStartCount + enableDataCount - (viewCount - Constant.YTChartHztPoint), 0), Constant.YTChartHztPoint);

            // 描画開始するサンプル数を算出
            int YTViewStartDataPointNum = 0;

            // 波形区間の下限が有効範囲の場合は描画範囲を調整する
            YTViewWidthDataPointNum = Math.Max(YTViewWidthDataPointNum - YTViewStartDataPointNum, 0);

            // 描画する開始のピクセルを算出
            float YTViewStartPixel = -0.5f + Constant.YTChartHztPoint - viewCount;
            // When the enabled data begins after sample 0, drawing starts at enableDataStartCount
            // and the first x becomes enableDataStartCount - viewCount + YTChartHztPoint, without
            // the half-point offset used otherwise. With viewCount equal to YTChartHztPoint, a
            // start of 100 puts the first sample at x 100 instead of -0.5, so the area to its left
            // stays empty. x is counted in data points here; the view matrices turn it into
            // pixels.
            if (YTViewStartDataPointNum < enableDataStartCount) { YTViewStartDataPointNum = enableDataStartCount; YTViewStartPixel = (enableDataStartCount - viewCount) + Constant.YTChartHztPoint; }

            // サンプルデータ数とサンプルサイズの比較
            if (sampleData.Length < YTViewWidthDataPointNum * sampleSize || null == ViewModel.GraphSetting)
            {
                // The guard compares the buffer length with YTViewWidthDataPointNum samples of
                // sampleSize bytes. That width is the end of the enabled data
                // (enableDataStartCount + enableDataCount) minus the excess of viewCount over
                // YTChartHztPoint, clamped to 0..YTChartHztPoint. Taking YTChartHztPoint as 1000
                // for illustration, start 0, count 600 and viewCount 1200 give 400 samples. A
                // shorter buffer, or a null GraphSetting, ends the call before either canvas is
                // touched.
                return;
            }

            // CHカーソルの横位置取得
            Matrix3x2 mx = moveMx * preMx * currentMx;
            // Dividing the horizontal translation M31 by the horizontal scale M11 expresses the
            // current pan as a count of data points. For example, M31 = -200 at M11 = 2 gives
            // -100.
            var sampleCursorPos = mx.M31 / mx.M11;

            // This is the sample under the channel cursor at the right edge, taken from the
            // horizontal translation and the chart width of the combined view matrix, both divided
            // by its horizontal scale. It is capped at the last drawn sample. It can still be
            // negative, and then the pen value is not updated.
            int sampleCursorPoint = viewCount - 1 - (int)(sampleCursorPos + Constant.YTChartHztPoint - Constant.YTChartHztPoint / mx.M11);
            // With M11 = 1 and M31 = 0, sampleCursorPos is 0 and the expression reduces to
            // viewCount - 1. At M11 = 2 it becomes viewCount - 1 - YTChartHztPoint / 2, so with
            // both viewCount and YTChartHztPoint at 1000 the cursor sample is 499.
            if (sampleCursorPoint >= YTViewWidthDataPointNum)
            {
                // The cursor sample is held to the last index of the drawn width. When that width
                // is 0 this gives -1, which also keeps penWritable false for every channel.
                sampleCursorPoint = YTViewWidthDataPointNum - 1;
            }

            // 表示するサンプル数
            int DispNumOfVisibleData = Math.Min(Math.Max(enableDataStartCount + enableDataCount - YTViewStartDataPointNum, 0), Constant.YTChartHztPoint);

            // selectCh stays -1 unless a channel matches the selected Y-axis slot and channel. A
            // matching channel is skipped in the main loop and drawn alone afterwards, so it ends
            // up on top of the dimmed others.
            int selectCh = -1;
            // baseTranslate is the last factor in every transform chain. It stretches data points
            // to pixels by YTChartWidth / YTChartHztPoint horizontally and leaves the vertical
            // scale at 1. When the two constants are equal, the horizontal factor is 1.
            Matrix3x2 baseTranslate = Matrix3x2.CreateScale((float)Constant.YTChartWidth / Constant.YTChartHztPoint, 1);
            // Shifts everything down by the cursor strip height, so waveforms start beneath the
            // cursor area and never overlap it.
            baseTranslate.M32 = Constant.YTChartCursorHeight;

            // These are column flags for logic lanes, reset at the start of each lane and after
            // every column is drawn. This one records that a 1 bit was seen in the current pixel
            // column, which asks for the high-level line.
            var isLineStartCrossed = false;
            // Records that a 0 bit was seen in the current pixel column, which asks for the
            // low-level line across that column.
            var isLineEndCrossed = false;
            // Set by a bit change between consecutive bytes, or by a set bit in the byte read
            // ByteWidth * 2 bytes further. It stays set until the column is drawn and then
            // triggers the filled edge block.
            var isLineCrossed = false;

            // Pixel y of the lane's high (1) level. It is recomputed for each lane and clamped by
            // LimitDrawLogic before every column draw.
            float yLineStartPointY_forDigital = 0; // デジタルチャネルの場合の、線の始点Y位置
            // Pixel y of the lane's low (0) level. It is recomputed for each lane and clamped the
            // same way as the high level.
            float yLinepreEndPointY_forDigital = 0; //デジタルチャネルの場合の、線の終点Y位置

            // Holds the cursor y in pixels for each channel, indexed by the channel's position i.
            // Entries for channels without a cursor sample stay 0 because the array is new on each
            // call. ChannelCount must not exceed YTChartWaveNum, or amp[i] throws
            // IndexOutOfRangeException.
            float[] amp = new float[Constant.YTChartWaveNum];
            // データ数が描画範囲を超えている場合、波形を描画する
            lock (frameRenderLock)
            {

            // Waveforms are drawn to the off-screen ytTmpFrameChart while frameRenderLock is held.
            // They are stamped onto ytCurrentChart later with DrawImage, so the grid and marks can
            // be drawn beneath them.
            using (var ds = ytTmpFrameChart.CreateDrawingSession())
            {

                // Clearing to fully transparent lets the grid, drawn later on ytCurrentChart, show
                // between the waveforms when the image is composited.
                ds.Clear(new Vector4(0, 0, 0, 0));

                // DispNumOfVisibleData, computed above, is the enabled end minus the start sample,
                // clamped to 0..YTChartHztPoint; for example, start 100 and count 500 give 100 +
                // 500 - 100 = 500. It bounds every sample loop below. At 0 the frame stays empty
                // and only the grid, marks and cursors appear.
                if (DispNumOfVisibleData > 0)
                {
                    // The layer clips every draw to the chart band, from one pixel above
                    // YTChartCursorHeight to one pixel below the chart bottom. Lines mapped
                    // outside the vertical range are therefore cut off instead of spilling into
                    // the cursor strip.
                    using (var lay = ds.CreateLayer(1.0f, new Rect(0, Constant.YTChartCursorHeight - 1, Constant.YTChartWidth, Constant.YTChartHeight + 2)))
                    {
                        // Full transform of the current channel or lane, from model values to
                        // pixels: x = axsisCount * M11 + M31 and y = value * M22 + M32.
                        Matrix3x2 translate;

                        // Pass 1 draws every channel except the selected one in sheet order, so
                        // later channels paint over earlier ones where they overlap.
                        for (int i = 0; i < sheet.ChannelCount; i++)
                        {

                            // ラインの色を表示テーブルから設定する
                            Color uiColor;

                            // A selection counts only when both the slot number and the channel
                            // number are non-negative; otherwise all channels use plain colors.
                            if ((yAxsisSelectedSlotNo >= 0) && (yAxsisSelectedChNo >= 0))
                            {
                                if ((yAxsisSelectedSlotNo == sheet.DisplayChannels[i].SlotNo) && (yAxsisSelectedChNo == sheet.DisplayChannels[i].No))
                                {
                                    selectCh = i;
                                    // The matching channel is remembered and drawn after this loop
                                    // at full brightness, following the sleep.
                                    continue;
                                }
                                else
                                {
                                    HSVColor hsv = RA3100Structure.ConvertChannelColor(sheet.DisplayChannels[i].ChannelColorIndex).ToHSV();
                                    // Other channels are dimmed by scaling the HSV value with
                                    // YtDownColorBrightness while keeping hue and saturation, so
                                    // the selected channel stands out.
                                    hsv.V = hsv.V * Constant.YtDownColorBrightness;
                                    uiColor = hsv.ToRGB();
                                }
                            }
                            else
                            {
                                // With no selection, every channel uses its table color unchanged.
                                uiColor = RA3100Structure.ConvertChannelColor(sheet.DisplayChannels[i].ChannelColorIndex);
                            }

                            // Wave描画
                            float preAxsisX = 0.0f;
                            // axsisCount is the x position in data points. It starts at
                            // YTViewStartPixel, is incremented once per sample, and becomes pixel
                            // x as axsisCount * M11 + M31.
                            float axsisCount = 0.0f;
                            // maxAmp and minAmp hold the current sample's inverted and clamped
                            // values. preMaxAmp and preMinAmp hold the envelope of the column
                            // drawn last, which is used to bridge gaps to the next column.
                            float maxAmp = 0;
                            float minAmp = 0;
                            float preMaxAmp = 0;
                            float preMinAmp = 0;
                            overFlg[0] = 0; overFlg[1] = 0;

                            // Channels of Type 5 are drawn as up to eight one-bit logic lanes
                            // taken from one byte per sample. Every other type falls through to
                            // the min/max envelope branch.
                            if (sheet.DisplayChannels[i].Type == 5)
                            {
                                byte preData = 0;
                                byte currentData = 0;
                                byte nextData = 0;
                                int preBit = 0;
                                int currentBit = 0;
                                int nextBit = 0;

                                // Default lane height; both unit branches below replace it.
                                float dispScale = Constant.YTChartHeight / 8f;

                                // This is the channel's vertical transform: ViewScale scales, and
                                // the offset is YTTemptVtcPoint minus ViewZeropos ×
                                // YTTemptVtcPoint. So ViewZeropos 0 gives an offset of
                                // YTTemptVtcPoint and ViewZeropos 1 gives 0.
                                originalMx = new Matrix3x2(1, 0, 0, sheet.DisplayChannels[i].ViewScale, 0, -sheet.DisplayChannels[i].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint);

                                // Both unit branches rebuild translate for each lane. This
                                // channel-level value remains in use for the cursor y below only
                                // when no lane passes the visibility test.
                                translate = originalMx * moveMx * preMx * currentMx * baseTranslate;

                                Rect viewRange;
                                double realMin;
                                double realMax;

                                // Type 5 channels are read as ModuleRA30_105Channel. If the cast
                                // fails, chClass is null and the next call throws
                                // NullReferenceException.
                                ModuleRA30_105Channel chClass = sheet.DisplayChannels[i] as ModuleRA30_105Channel;
                                bool[] sig = new bool[8];

                                // The returned array replaces the one allocated above and must
                                // hold at least eight flags, one per bit.
                                sig = chClass.GetSignalVisibilityForYT();

                                // j is the bit index, with 0 as the least significant bit. Each
                                // visible bit becomes an independent lane read from the same
                                // bytes.
                                for (int j = 0; j < 8; j++)
                                {
                                    if (sig[j])
                                    {
                                        // Every lane restarts at the left edge of the drawn range.
                                        axsisCount = YTViewStartPixel;

                                        // monitorMode selects the channel's byte offset inside
                                        // each sample: PacketPosAllOnPP when true, PacketPosPP
                                        // otherwise. preData is the byte in sample 0 and
                                        // currentData the byte one sample later.
                                        if (monitorMode)
                                        {
                                            preData = sampleData[sheet.DisplayChannels[i].PacketPosAllOnPP];
                                            currentData = sampleData[sampleSize + sheet.DisplayChannels[i].PacketPosAllOnPP];
                                            nextData = sampleData[sheet.DisplayChannels[i].PacketPosAllOnPP + sheet.DisplayChannels[i].ByteWidth * 2];
                                        }
                                        else
                                        {
                                            preData = sampleData[sheet.DisplayChannels[i].PacketPosPP];
                                            currentData = sampleData[sampleSize + sheet.DisplayChannels[i].PacketPosPP];
                                            nextData = sampleData[sheet.DisplayChannels[i].PacketPosPP + sheet.DisplayChannels[i].ByteWidth * 2];
                                        }

                                        // 1bit単位表示ならば
                                        if (chClass.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                        {
                                            originalMx = new Matrix3x2(1, 0, 0, chClass.ChannelViewScale[j], 0, -chClass.ChannelViewZeropos[j] * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint);

                                            // The per-bit vertical transform is combined with the
                                            // shared view matrices and baseTranslate, in the same
                                            // order as for whole channels.
                                            translate = originalMx * moveMx * preMx * currentMx * baseTranslate;

                                            // Bits 0 to 7 map to ChannelCh1AssignedArea through
                                            // ChannelCh8AssignedArea. The rectangle is computed
                                            // with the view matrix but without baseTranslate, and
                                            // it later bounds the lane's y values through
                                            // LimitDrawLogic.
                                            switch (j)
                                            {
                                                case 0:
                                                    viewRange = GetChannelViewRange(chClass.ChannelCh1AssignedArea, moveMx * preMx * currentMx);
                                                    break;
                                                case 1:
                                                    viewRange = GetChannelViewRange(chClass.ChannelCh2AssignedArea, moveMx * preMx * currentMx);
                                                    break;
                                                case 2:
                                                    viewRange = GetChannelViewRange(chClass.ChannelCh3AssignedArea, moveMx * preMx * currentMx);
                                                    break;
                                                case 3:
                                                    viewRange = GetChannelViewRange(chClass.ChannelCh4AssignedArea, moveMx * preMx * currentMx);
                                                    break;
                                                case 4:
                                                    viewRange = GetChannelViewRange(chClass.ChannelCh5AssignedArea, moveMx * preMx * currentMx);
                                                    break;
                                                case 5:
                                                    viewRange = GetChannelViewRange(chClass.ChannelCh6AssignedArea, moveMx * preMx * currentMx);
                                                    break;
                                                case 6:
                                                    viewRange = GetChannelViewRange(chClass.ChannelCh7AssignedArea, moveMx * preMx * currentMx);
                                                    break;
                                                case 7:
                                                    viewRange = GetChannelViewRange(chClass.ChannelCh8AssignedArea, moveMx * preMx * currentMx);
                                                    break;
                                                default:
                                                    viewRange = GetChannelViewRange(chClass.ChannelCh1AssignedArea, moveMx * preMx * currentMx);
                                                    break;
                                            }

                                            // realMin and realMax place the lane on a 0..1 scale
                                            // that is used only by the visibility test below. For
                                            // example, ViewPosition 0.5, ViewRange 1 and DispAmp
                                            // 0.8 give 0 and 0.8; this overlaps 0..1, so the lane
                                            // is kept.
                                            realMin = chClass.ViewPosition - chClass.ViewRange / 2f;
                                            realMax = realMin + chClass.ViewRange * chClass.DispAmp;
                                            dispScale = Constant.YTChartHeight;
                                            // The low level is model value -1 and the high level
                                            // is -(YTChartHeight × DispAmp). Both are mapped to
                                            // pixels through the lane's vertical scale M22 and
                                            // offset M32.
                                            yLinepreEndPointY_forDigital = -translate.M22 + translate.M32;
                                            yLineStartPointY_forDigital = -(dispScale * (float)chClass.DispAmp) * translate.M22 + translate.M32;
                                        }
                                        // 8bit単位表示ならば
                                        else
                                        {
                                            originalMx = new Matrix3x2(1, 0, 0, sheet.DisplayChannels[i].ViewScale, 0, -sheet.DisplayChannels[i].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint);

                                            translate = originalMx * moveMx * preMx * currentMx * baseTranslate;

                                            // All eight lanes share the channel's own view range,
                                            // so LimitDrawLogic clamps them to the same rectangle.
                                            viewRange = GetChannelViewRange(sheet.DisplayChannels[i], moveMx * preMx * currentMx);

                                            // Each bit takes one eighth of ViewRange. With
                                            // ViewPosition 0.5, ViewRange 1 and DispAmp 1, bit 7
                                            // spans 0..0.125 and bit 0 spans 0.875..1.
                                            realMin = chClass.ViewPosition - chClass.ViewRange / 2f + chClass.ViewRange * (7 - j) / 8f;
                                            realMax = realMin + chClass.ViewRange * chClass.DispAmp / 8d;
                                            dispScale = Constant.YTChartHeight / 8;
                                            // The low level lies at -(7 - j) × dispScale and the
                                            // high level DispAmp × dispScale beyond it, both
                                            // mapped through M22 and M32.
                                            yLinepreEndPointY_forDigital = -((7 - j) * dispScale) * translate.M22 + translate.M32;
                                            yLineStartPointY_forDigital = -((7 - j) * dispScale + dispScale * (float)chClass.DispAmp) * translate.M22 + translate.M32;
                                        }

                                        // A lane is skipped unless its 0..1 range overlaps 0..1
                                        // and its pixels reach the chart band. The high-level y
                                        // must be at most YTChartHeight + YTChartCursorHeight, and
                                        // the low-level y at least YTChartCursorHeight.
                                        if (realMin <= 1 && realMax >= 0
                                           && yLineStartPointY_forDigital <= (Constant.YTChartHeight + Constant.YTChartCursorHeight)
                                           && yLinepreEndPointY_forDigital >= Constant.YTChartCursorHeight) // 処理高速化対応 表示幅外のものは処理しない
                                        {
                                            // Isolates bit j as 0 or 1. A byte of 0x0C gives 1 for
                                            // j = 2 and j = 3, and 0 for the other bits.
                                            preBit = (preData & (1 << j)) >> j;
                                            currentBit = (currentData & (1 << j)) >> j;
                                            nextBit = (nextData & (1 << j)) >> j;
                                            // Pixel x of the first sample and its whole-pixel
                                            // column. preLineAxisX marks the column whose flags
                                            // are currently being gathered.
                                            preAxsisX = (axsisCount * translate.M11) + translate.M31;
                                            var preLineAxisX = (int)preAxsisX;
                                            isLineStartCrossed = false;
                                            isLineEndCrossed = false;
                                            isLineCrossed = false;
                                            // Seeds the column flags from sample 0: a 1 bit asks
                                            // for the high line and a 0 bit for the low line.
                                            if (preBit != 0)
                                            {
                                                isLineStartCrossed = true;
                                            }
                                            else
                                            {
                                                isLineEndCrossed = true;
                                            }
                                            // The OR keeps any earlier mark in the column; the
                                            // flag can only be cleared after a column is drawn.
                                            isLineCrossed = isLineCrossed || (nextBit != 0) || (preBit != currentBit);

                                            // Moves to the next sample, so the loop starts with
                                            // sample 1 as the previous byte.
                                            preData = currentData;
                                            axsisCount++;
                                            // Each pass loads sample roopCount + 1. Samples whose
                                            // x stays in the same whole-pixel column only add to
                                            // the flags, and one set of lines is drawn when x
                                            // moves on. With M11 = 0.25, four samples share a
                                            // column and produce one draw instead of four.
                                            for (int roopCount = 0; roopCount < DispNumOfVisibleData; roopCount++)
                                            {
                                                if (monitorMode)
                                                {
                                                    currentData = sampleData[sampleSize * (roopCount + 1) + sheet.DisplayChannels[i].PacketPosAllOnPP];
                                                    nextData = sampleData[sampleSize * (roopCount + 1) + sheet.DisplayChannels[i].PacketPosAllOnPP + sheet.DisplayChannels[i].ByteWidth * 2];
                                                }
                                                else
                                                {
                                                    currentData = sampleData[sampleSize * (roopCount + 1) + sheet.DisplayChannels[i].PacketPosPP];
                                                    nextData = sampleData[sampleSize * (roopCount + 1) + sheet.DisplayChannels[i].PacketPosPP + sheet.DisplayChannels[i].ByteWidth * 2];
                                                }

                                                preBit = (preData & (1 << j)) >> j;
                                                currentBit = (currentData & (1 << j)) >> j;
                                                nextBit = (nextData & (1 << j)) >> j;

                                                // Same mapping as the first sample. Only the
                                                // whole-pixel part of the result decides whether a
                                                // column is finished.
                                                preAxsisX = (axsisCount * translate.M11) + translate.M31;

                                                // Column change: draw what was gathered for the span
                                                // from preLineAxisX to the new column start axsisX.
                                                if (preLineAxisX != (int)preAxsisX)
                                                {
                                                    float axsisX = (int)preAxsisX;
                                                    // Both level ys are clamped into the lane's assigned
                                                    // area before drawing. The clamped values are stored
                                                    // back, so later columns use them too.
                                                    yLinepreEndPointY_forDigital = LimitDrawLogic(yLinepreEndPointY_forDigital, viewRange);
                                                    yLineStartPointY_forDigital = LimitDrawLogic(yLineStartPointY_forDigital, viewRange);
                                                    // A segment is drawn when either end lies within
                                                    // 0..YTChartWidth, so a column that straddles an
                                                    // edge still appears.
                                                    if ((preLineAxisX >= 0 || axsisX >= 0f) && (preLineAxisX <= Constant.YTChartWidth || axsisX <= Constant.YTChartWidth))
                                                    {
                                                        // 線の始点
                                                        if (isLineEndCrossed)
                                                        {
                                                            // The low line across the column is drawn when any 0
                                                            // bit was seen there.
                                                            ds.DrawLine(
                                                                preLineAxisX,
                                                                yLinepreEndPointY_forDigital,
                                                                axsisX,
                                                                yLinepreEndPointY_forDigital,
                                                                uiColor);
                                                        }

                                                        if (isLineStartCrossed)
                                                        {
                                                            // The high line across the column is drawn when any
                                                            // 1 bit was seen; a column that saw both gets both
                                                            // lines.
                                                            ds.DrawLine(
                                                                  preLineAxisX,
                                                                  yLineStartPointY_forDigital,
                                                                  axsisX,
                                                                  yLineStartPointY_forDigital,
                                                                  uiColor);
                                                        }
                                                    }

                                                    // Waveの縦線描画 (LINE始点から要素点間の値をつなげて波形を描画するロジック）
                                                    if (isLineStartCrossed && isLineEndCrossed)
                                                    {
                                                        // Both levels in one column mean the bit toggled
                                                        // inside it, so a vertical stroke at the column
                                                        // start can join the two lines.
                                                        if ((preLineAxisX >= 0 || axsisX >= 0f) && (preLineAxisX <= Constant.YTChartWidth || axsisX <= Constant.YTChartWidth))
                                                        {
                                                            if (translate.M31 >= 2)
                                                            {
                                                                ds.DrawLine(preLineAxisX, yLinepreEndPointY_forDigital, preLineAxisX,
                                                                    yLineStartPointY_forDigital,
                                                                    uiColor);
                                                            }
                                                        }
                                                    }

                                                    // An edge, or a set bit in the byte read ByteWidth *
                                                    // 2 further, marks the column. When a sample spans
                                                    // two or more pixels (M11 >= 2), a block one sample
                                                    // wide is filled between the two level lines;
                                                    // otherwise a single vertical line is drawn.
                                                    if (isLineCrossed)
                                                    {
                                                        float preYLineRec = yLinepreEndPointY_forDigital;
                                                        float currentYLineRec = yLineStartPointY_forDigital;

                                                        // 要素点を塗りつぶし長方形で描画する
                                                        if ((preLineAxisX >= 0 || preLineAxisX + translate.M11 >= 0f) && (preLineAxisX <= Constant.YTChartWidth || preLineAxisX + translate.M11 <= Constant.YTChartWidth))
                                                        {
                                                            // M11 is the pixel width of one sample. Below 2, a
                                                            // filled block would be thinner than the one-pixel
                                                            // line drawn instead.
                                                            if (translate.M11 >= 2)
                                                            {
                                                                ds.FillRectangle(preLineAxisX
                                                                    , preYLineRec, translate.M11
                                                                    , currentYLineRec - preYLineRec
                                                                    , uiColor);
                                                            }
                                                            else
                                                            {
                                                                ds.DrawLine(preLineAxisX
                                                                , preYLineRec, preLineAxisX
                                                                , currentYLineRec
                                                                , uiColor);
                                                            }
                                                        }
                                                    }

                                                    // The new column starts at the current sample's
                                                    // pixel, and its flags are cleared so it collects
                                                    // only its own samples.
                                                    preLineAxisX = (int)preAxsisX;

                                                    isLineStartCrossed = false;
                                                    isLineEndCrossed = false;
                                                    isLineCrossed = false;
                                                }

                                                // This runs after any flush, so the sample that
                                                // opened a new column counts toward that column and
                                                // not the one just drawn.
                                                if (preBit != 0)
                                                {
                                                    isLineStartCrossed = true;
                                                }
                                                else
                                                {
                                                    isLineEndCrossed = true;
                                                }
                                                // Consecutive bytes with different bits set
                                                // isLineCrossed, which stays set until the column is
                                                // drawn.
                                                isLineCrossed = isLineCrossed || (nextBit != 0) || (preBit != currentBit);

                                                preData = currentData;

                                                // x advances by exactly one data point per sample,
                                                // whether or not a column was drawn.
                                                axsisCount++;
                                            }
                                        }
                                    }

                                }

                            }
                            else
                            {
                                // In the envelope branch, every sample carries a minimum and a
                                // maximum. Samples that fall in the same pixel column are merged
                                // into one pair (joinMinAmp, joinMaxAmp) and drawn as one bar,
                                // with a connector when consecutive bars do not overlap.
                                axsisCount = YTViewStartPixel;

                                // 拡大用アフィン変換
                                originalMx = new Matrix3x2(1, 0, 0, sheet.DisplayChannels[i].ViewScale, 0, -sheet.DisplayChannels[i].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint);
                                // Single transform for the whole channel. Unlike logic lanes, no
                                // per-bit variant exists here.
                                translate = originalMx * moveMx * preMx * currentMx * baseTranslate;

                                try
                                {
                                    // Both values are signed 16-bit reads at the first drawn
                                    // sample, YTViewStartDataPointNum × sampleSize bytes into the
                                    // buffer. The minimum is at the channel offset and the maximum
                                    // ByteWidth bytes later.
                                    minAmp = sampleData.ToInt16(YTViewStartDataPointNum * sampleSize + sheet.DisplayChannels[i].PacketPosPP);
                                    maxAmp = sampleData.ToInt16(YTViewStartDataPointNum * sampleSize + sheet.DisplayChannels[i].PacketPosPP + sheet.DisplayChannels[i].ByteWidth);
                                }
                                catch (Exception)
                                {
                                    throw;
                                }

                                // Inversion negates both values, and each is then clamped on its
                                // own into ViewMinWithGraph..ViewMaxWithGraph. With limits
                                // -20..20, a raw min of -5 and max of 30 become 5 and -30 when
                                // inverted, and -30 is raised to -20. After inversion minAmp can
                                // exceed maxAmp, which is why the merging below flips its
                                // comparisons.
                                minAmp = (sheet.DisplayChannels[i].WaveInversion ? -minAmp : minAmp);
                                maxAmp = (sheet.DisplayChannels[i].WaveInversion ? -maxAmp : maxAmp);
                                if (maxAmp > sheet.DisplayChannels[i].ViewMaxWithGraph) { maxAmp = sheet.DisplayChannels[i].ViewMaxWithGraph; }
                                if (maxAmp < sheet.DisplayChannels[i].ViewMinWithGraph) { maxAmp = sheet.DisplayChannels[i].ViewMinWithGraph; }
                                if (minAmp > sheet.DisplayChannels[i].ViewMaxWithGraph) { minAmp = sheet.DisplayChannels[i].ViewMaxWithGraph; }
                                if (minAmp < sheet.DisplayChannels[i].ViewMinWithGraph) { minAmp = sheet.DisplayChannels[i].ViewMinWithGraph; }

                                // The first sample opens the first column. Its values seed both
                                // the running column envelope (join) and the previous-column
                                // envelope (pre).
                                preAxsisX = (axsisCount * translate.M11) + translate.M31;
                                int preLineAxisX = (int)preAxsisX;
                                float joinMaxAmp = maxAmp;
                                float joinMinAmp = minAmp;
                                preMaxAmp = maxAmp;
                                preMinAmp = minAmp;

                                axsisCount++;

                                // The loop starts at 1 because sample 0 was read above. Sample
                                // roopCount is offset by YTViewStartDataPointNum in the same way
                                // as that first read.
                                for (int roopCount = 1; roopCount < DispNumOfVisibleData; roopCount++)
                                {
                                    minAmp = sampleData.ToInt16(sampleSize * (roopCount + YTViewStartDataPointNum) + sheet.DisplayChannels[i].PacketPosPP);
                                    maxAmp = sampleData.ToInt16(sampleSize * (roopCount + YTViewStartDataPointNum) + sheet.DisplayChannels[i].PacketPosPP + sheet.DisplayChannels[i].ByteWidth);

                                    minAmp = (sheet.DisplayChannels[i].WaveInversion ? -minAmp : minAmp);
                                    maxAmp = (sheet.DisplayChannels[i].WaveInversion ? -maxAmp : maxAmp);
                                    if (maxAmp > sheet.DisplayChannels[i].ViewMaxWithGraph) { maxAmp = sheet.DisplayChannels[i].ViewMaxWithGraph; }
                                    if (maxAmp < sheet.DisplayChannels[i].ViewMinWithGraph) { maxAmp = sheet.DisplayChannels[i].ViewMinWithGraph; }
                                    if (minAmp > sheet.DisplayChannels[i].ViewMaxWithGraph) { minAmp = sheet.DisplayChannels[i].ViewMaxWithGraph; }
                                    if (minAmp < sheet.DisplayChannels[i].ViewMinWithGraph) { minAmp = sheet.DisplayChannels[i].ViewMinWithGraph; }
                                    preAxsisX = (axsisCount * translate.M11) + translate.M31;
                                    
                                    // On a column change, the code bridges any gap to the previous
                                    // bar, draws the finished column's bar, and then opens a new
                                    // column with the current sample.
                                    if ((preLineAxisX) != (int)preAxsisX)
                                    {

                                        // Visibility controls only the drawing. The envelope
                                        // bookkeeping below runs either way, so hidden channels
                                        // still advance their columns in step.
                                        if (sheet.DisplayChannels[i].GetChannelVisibilityForYT())
                                        {
                                            if (preLineAxisX >= 0 && preLineAxisX <= Constant.YTChartWidth)
                                            {
                                                // When the previous bar and this column's envelope
                                                // do not overlap, a vertical line from the previous
                                                // max to this max closes the gap. For previous 0..10
                                                // and current 20..30, 10 < 20 holds, so a line joins
                                                // y(10) and y(30).
                                                if (preMinAmp > joinMaxAmp || preMaxAmp < joinMinAmp)
                                                {
                                                    ds.DrawLine(preLineAxisX, preMaxAmp * translate.M22 + translate.M32,
                                                    preLineAxisX, joinMaxAmp * translate.M22 + translate.M32
                                                        , uiColor, Constant.YTChartLienWidth);
                                                }
                                            }
                                        }

                                        // The finished column becomes the previous envelope for
                                        // the next bridge test.
                                        preMaxAmp = joinMaxAmp;
                                        preMinAmp = joinMinAmp;
                                        // The bar starts at the pixel y of joinMinAmp and is one
                                        // sample wide in pixels (M11).
                                        float ChartTop = joinMinAmp * translate.M22 + translate.M32;
                                        float ChartWidth = translate.M11;

                                        float ChartHeight;

                                        // The bar height is (joinMax - joinMin) × M22, forced to
                                        // at least one pixel in magnitude, with its sign fixed by
                                        // whether ViewMax >= ViewMin and by WaveInversion. A flat
                                        // column therefore still draws a one-pixel bar. For
                                        // example, not inverted with ViewMax >= ViewMin, a
                                        // computed -0.3 becomes -1 while -12 stays -12.
                                        if (sheet.DisplayChannels[i].ViewMax >= sheet.DisplayChannels[i].ViewMin)
                                        {

                                            if (sheet.DisplayChannels[i].WaveInversion)
                                            {
                                                ChartHeight = Math.Max((joinMaxAmp - joinMinAmp) * translate.M22, 1);
                                            }
                                            else
                                            {
                                                ChartHeight = Math.Min((joinMaxAmp - joinMinAmp) * translate.M22, -1);
                                            }

                                        }
                                        else
                                        {
                                            // With ViewMax below ViewMin the sign rules are
                                            // swapped relative to the branch above, for both
                                            // inverted and plain channels.
                                            if (sheet.DisplayChannels[i].WaveInversion)
                                            {
                                                ChartHeight = Math.Min((joinMaxAmp - joinMinAmp) * translate.M22, -1);
                                            }
                                            else
                                            {
                                                ChartHeight = Math.Max((joinMaxAmp - joinMinAmp) * translate.M22, 1);
                                            }
                                        }

                                        if (sheet.DisplayChannels[i].GetChannelVisibilityForYT())
                                        {
                                            // At two or more pixels per sample the bar is a filled
                                            // rectangle; narrower columns use a vertical line of
                                            // width YTChartLienWidth.
                                            if (translate.M11 >= 2)
                                            {
                                                if ((preLineAxisX >= 0 || (preLineAxisX + ChartWidth) >= 0f) && (preLineAxisX <= Constant.YTChartWidth || (preLineAxisX + ChartWidth) <= Constant.YTChartWidth))
                                                {
                                                    ds.FillRectangle(preLineAxisX, ChartTop, ChartWidth, ChartHeight, uiColor);
                                                }

                                            }
                                            else
                                            {
                                                if (preLineAxisX >= 0 && preLineAxisX <= Constant.YTChartWidth * 2)
                                                {
                                                    ds.DrawLine(preLineAxisX, ChartTop, preLineAxisX, ChartTop + ChartHeight, uiColor
                                                        , Constant.YTChartLienWidth);
                                                }
                                            }
                                        }

                                        // The current sample, which crossed into the new column,
                                        // opens that column's envelope.
                                        joinMaxAmp = maxAmp;
                                        joinMinAmp = minAmp;
                                        preLineAxisX = (int)preAxsisX;
                                    }
                                    else
                                    {
                                        // Within the same column the envelope is widened. Inverted
                                        // values are negated, so the widest range keeps the
                                        // smallest max and the largest min; for example, inverted
                                        // maxima -10 and -30 leave joinMaxAmp at -30.
                                        if (sheet.DisplayChannels[i].WaveInversion)
                                        {
                                            if (joinMaxAmp > maxAmp)
                                            {
                                                joinMaxAmp = maxAmp;
                                            }
                                            if (joinMinAmp < minAmp)
                                            {
                                                joinMinAmp = minAmp;
                                            }
                                        }
                                        else
                                        {
                                            // For non-inverted data, the column keeps the largest
                                            // max and the smallest min seen so far.
                                            if (joinMaxAmp < maxAmp)
                                            {
                                                joinMaxAmp = maxAmp;
                                            }
                                            if (joinMinAmp > minAmp)
                                            {
                                                joinMinAmp = minAmp;
                                            }
                                        }

                                    }

                                    // x advances one data point per sample, whether or not the
                                    // sample closed a column.
                                    axsisCount++;
                                }

                                // Columns are drawn only when x moves to a new column, so the last
                                // open column would otherwise never appear. This tail repeats the
                                // bridge and bar steps for it.
                                if (sheet.DisplayChannels[i].GetChannelVisibilityForYT())
                                {
                                    if (preLineAxisX >= 0 && preLineAxisX <= Constant.YTChartWidth)
                                    {
                                        if (preMinAmp > joinMaxAmp || preMaxAmp < joinMinAmp)
                                        {
                                            ds.DrawLine(preLineAxisX, preMaxAmp * translate.M22 + translate.M32,
                                                preLineAxisX, joinMaxAmp * translate.M22 + translate.M32, uiColor
                                                , Constant.YTChartLienWidth);
                                        }
                                    }
                                }

                                preMaxAmp = joinMaxAmp;
                                preMinAmp = joinMinAmp;

                                // The final bar uses the same top, width and height-sign rules as
                                // the bars inside the loop.
                                float ChartTop1 = (joinMinAmp * translate.M22) + translate.M32;
                                float ChartWidth1 = translate.M11;
                                float ChartHeight1;
                                if (sheet.DisplayChannels[i].ViewMax >= sheet.DisplayChannels[i].ViewMin)
                                {
                                    if (sheet.DisplayChannels[i].WaveInversion)
                                    {
                                        ChartHeight1 = Math.Max((joinMaxAmp - joinMinAmp) * translate.M22, 1);
                                    }
                                    else
                                    {
                                        ChartHeight1 = Math.Min((joinMaxAmp - joinMinAmp) * translate.M22, -1);
                                    }
                                }
                                else
                                {
                                    if (sheet.DisplayChannels[i].WaveInversion)
                                    {
                                        ChartHeight1 = Math.Min((joinMaxAmp - joinMinAmp) * translate.M22, -1);
                                    }
                                    else
                                    {
                                        ChartHeight1 = Math.Max((joinMaxAmp - joinMinAmp) * translate.M22, 1);
                                    }
                                }

                                // Same choice as in the loop: a filled rectangle at two or more
                                // pixels per sample, otherwise a vertical line.
                                if (sheet.DisplayChannels[i].GetChannelVisibilityForYT())
                                {
                                    if (translate.M11 >= 2)
                                    {

                                        if ((preLineAxisX >= 0 || (preLineAxisX + ChartWidth1) >= 0f) && (preLineAxisX <= Constant.YTChartWidth || (preLineAxisX + ChartWidth1) <= Constant.YTChartWidth))
                                        {
                                            ds.FillRectangle(preLineAxisX, ChartTop1, ChartWidth1, ChartHeight1, uiColor);
                                        }
                                    }
                                    else
                                    {
                                        if (preLineAxisX >= 0 && preLineAxisX <= Constant.YTChartWidth)
                                        {
                                            ds.DrawLine(preLineAxisX
                                                , ChartTop1, preLineAxisX, ChartTop1 + ChartHeight1
                                                , uiColor, Constant.YTChartLienWidth);
                                        }
                                    }
                                }

                            }

                            // The cursor sample is the same for every channel. Its min and max are
                            // read, inverted and clamped like the waveform data. The displayed
                            // value (min when inverted, max otherwise) is converted to pixel y
                            // with this channel's latest translate; for Type 5 that is the last
                            // visible lane's transform, or the channel transform if no lane was
                            // visible.
                            if (sampleCursorPoint >= 0)
                            {
                                if (monitorMode)
                                {
                                    minAmp = sampleData.ToInt16(sampleCursorPoint * sampleSize + sheet.DisplayChannels[i].PacketPosAllOnPP);
                                    maxAmp = sampleData.ToInt16(sampleCursorPoint * sampleSize + sheet.DisplayChannels[i].PacketPosAllOnPP + sheet.DisplayChannels[i].ByteWidth);
                                }
                                else
                                {
                                    minAmp = sampleData.ToInt16(sampleCursorPoint * sampleSize + sheet.DisplayChannels[i].PacketPosPP);
                                    maxAmp = sampleData.ToInt16(sampleCursorPoint * sampleSize + sheet.DisplayChannels[i].PacketPosPP + sheet.DisplayChannels[i].ByteWidth);
                                }

                                minAmp = (sheet.DisplayChannels[i].WaveInversion ? -minAmp : minAmp);
                                maxAmp = (sheet.DisplayChannels[i].WaveInversion ? -maxAmp : maxAmp);
                                if (maxAmp > sheet.DisplayChannels[i].ViewMaxWithGraph) { maxAmp = sheet.DisplayChannels[i].ViewMaxWithGraph; }
                                if (maxAmp < sheet.DisplayChannels[i].ViewMinWithGraph) { maxAmp = sheet.DisplayChannels[i].ViewMinWithGraph; }
                                if (minAmp > sheet.DisplayChannels[i].ViewMaxWithGraph) { minAmp = sheet.DisplayChannels[i].ViewMaxWithGraph; }
                                if (minAmp < sheet.DisplayChannels[i].ViewMinWithGraph) { minAmp = sheet.DisplayChannels[i].ViewMinWithGraph; }

                                amp[i] = sheet.DisplayChannels[i].WaveInversion ? (minAmp) : (maxAmp);
                                amp[i] = amp[i] * translate.M22 + translate.M32;//描画位置（線縦位置）修正、ただし、終点のみ（消し方不明）

                                // penWritable is written by each channel. Since sampleCursorPoint
                                // does not change between channels, they all write the same value.
                                penWritable = true;
                            }
                            else
                            {
                                penWritable = false;
                            }
                        }

                        // Pass 2 draws the selected channel alone, after all others, so it lies on
                        // top at full brightness. First the thread sleeps for the time pass 1
                        // took, scaled by YtChannelDrawIntervalScale; 20 ms of drawing with a
                        // scale of 0.5 gives a 10 ms sleep.
                        if (selectCh >= 0)
                        {
                            // ファイルI/Oの余裕を作る
                            Thread.Sleep((int)(Math.Max(sw.ElapsedMilliseconds - lastTimeStamp, 0) * Constant.YtChannelDrawIntervalScale));
                            lastTimeStamp = sw.ElapsedMilliseconds;

                            int i = selectCh;
                            // The selected channel keeps its undimmed table color.
                            Color uiColor = RA3100Structure.ConvertChannelColor(sheet.DisplayChannels[i].ChannelColorIndex);

                            // Wave描画
                            float preAxsisX = 0.0f;
                            // In pass 2, x starts at YTViewStartPixel here, before the branch, for
                            // both logic lanes and envelopes.
                            float axsisCount = YTViewStartPixel;
                            float maxAmp = 0;
                            float minAmp = 0;
                            float preMaxAmp = 0;
                            float preMinAmp = 0;
                            overFlg[0] = 0; overFlg[1] = 0;
                            // Logic-lane drawing for the selected channel follows the same steps
                            // as pass 1: per visible bit, level lines, toggle strokes and edge
                            // blocks, merged per pixel column. A change to lane drawing must be
                            // made in both passes to keep the selected channel consistent with the
                            // rest.
                            if (sheet.DisplayChannels[i].Type == 5)
                            {
                                byte preData = 0;
                                byte currentData = 0;
                                byte nextData = 0;
                                int preBit = 0;
                                int currentBit = 0;
                                int nextBit = 0;

                                float dispScale = Constant.YTChartHeight / 8f;

                                originalMx = new Matrix3x2(1, 0, 0, sheet.DisplayChannels[i].ViewScale, 0, -sheet.DisplayChannels[i].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint);

                                translate = originalMx * moveMx * preMx * currentMx * baseTranslate;

                                Rect viewRange;
                                double realMin;
                                double realMax;

                                // The same cast requirement applies: a Type 5 channel that is not
                                // a ModuleRA30_105Channel makes the next call throw.
                                ModuleRA30_105Channel chClass = sheet.DisplayChannels[i] as ModuleRA30_105Channel;
                                bool[] sig = new bool[8];

                                sig = chClass.GetSignalVisibilityForYT();

                                // One lane per visible bit, read from the same bytes as in pass 1.
                                for (int j = 0; j < 8; j++)
                                {
                                    if (sig[j])
                                    {
                                        axsisCount = YTViewStartPixel;

                                        if (monitorMode)
                                        {
                                            preData = sampleData[sheet.DisplayChannels[i].PacketPosAllOnPP];
                                            currentData = sampleData[sampleSize + sheet.DisplayChannels[i].PacketPosAllOnPP];
                                            nextData = sampleData[sheet.DisplayChannels[i].PacketPosAllOnPP + sheet.DisplayChannels[i].ByteWidth * 2];
                                        }
                                        else
                                        {
                                            preData = sampleData[sheet.DisplayChannels[i].PacketPosPP];
                                            currentData = sampleData[sampleSize + sheet.DisplayChannels[i].PacketPosPP];
                                            nextData = sampleData[sheet.DisplayChannels[i].PacketPosPP + sheet.DisplayChannels[i].ByteWidth * 2];
                                        }

                                        // 1bit単位表示ならば
                                        if (chClass.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                        {
                                            // In 1-bit units, each bit again uses its own scale
                                            // and zero position from the per-bit arrays.
                                            originalMx = new Matrix3x2(1, 0, 0, chClass.ChannelViewScale[j], 0, -chClass.ChannelViewZeropos[j] * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint);

                                            translate = originalMx * moveMx * preMx * currentMx * baseTranslate;

                                            switch (j)
                                            {
                                                case 0:
                                                    viewRange = GetChannelViewRange(chClass.ChannelCh1AssignedArea, moveMx * preMx * currentMx);
                                                    break;
                                                case 1:
                                                    viewRange = GetChannelViewRange(chClass.ChannelCh2AssignedArea, moveMx * preMx * currentMx);
                                                    break;
                                                case 2:
                                                    viewRange = GetChannelViewRange(chClass.ChannelCh3AssignedArea, moveMx * preMx * currentMx);
                                                    break;
                                                case 3:
                                                    viewRange = GetChannelViewRange(chClass.ChannelCh4AssignedArea, moveMx * preMx * currentMx);
                                                    break;
                                                case 4:
                                                    viewRange = GetChannelViewRange(chClass.ChannelCh5AssignedArea, moveMx * preMx * currentMx);
                                                    break;
                                                case 5:
                                                    viewRange = GetChannelViewRange(chClass.ChannelCh6AssignedArea, moveMx * preMx * currentMx);
                                                    break;
                                                case 6:
                                                    viewRange = GetChannelViewRange(chClass.ChannelCh7AssignedArea, moveMx * preMx * currentMx);
                                                    break;
                                                case 7:
                                                    viewRange = GetChannelViewRange(chClass.ChannelCh8AssignedArea, moveMx * preMx * currentMx);
                                                    break;
                                                default:
                                                    viewRange = GetChannelViewRange(chClass.ChannelCh1AssignedArea, moveMx * preMx * currentMx);
                                                    break;
                                            }

                                            // Same 0..1 placement as in pass 1, used only to
                                            // decide whether the lane is processed.
                                            realMin = chClass.ViewPosition - chClass.ViewRange / 2f;
                                            realMax = realMin + chClass.ViewRange * chClass.DispAmp;
                                            dispScale = Constant.YTChartHeight;
                                            yLinepreEndPointY_forDigital = -translate.M22 + translate.M32;
                                            yLineStartPointY_forDigital = -(dispScale * (float)chClass.DispAmp) * translate.M22 + translate.M32;
                                        }
                                        // 8bit単位表示ならば
                                        else
                                        {
                                            originalMx = new Matrix3x2(1, 0, 0, sheet.DisplayChannels[i].ViewScale, 0, -sheet.DisplayChannels[i].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint);

                                            translate = originalMx * moveMx * preMx * currentMx * baseTranslate;

                                            viewRange = GetChannelViewRange(sheet.DisplayChannels[i], moveMx * preMx * currentMx);

                                            // In 8-bit units, bit j again takes slot 7 - j, one
                                            // eighth of the range and one eighth of the height.
                                            realMin = chClass.ViewPosition - chClass.ViewRange / 2f + chClass.ViewRange * (7 - j) / 8f;
                                            realMax = realMin + chClass.ViewRange * chClass.DispAmp / 8d;
                                            dispScale = Constant.YTChartHeight / 8;
                                            yLinepreEndPointY_forDigital = -((7 - j) * dispScale) * translate.M22 + translate.M32;
                                            yLineStartPointY_forDigital = -((7 - j) * dispScale + dispScale * (float)chClass.DispAmp) * translate.M22 + translate.M32;
                                        }

                                        // Same skip test as in pass 1: the lane must overlap 0..1
                                        // and reach the chart band vertically.
                                        if (realMin <= 1 && realMax >= 0
                                           && yLineStartPointY_forDigital <= (Constant.YTChartHeight + Constant.YTChartCursorHeight)
                                           && yLinepreEndPointY_forDigital >= Constant.YTChartCursorHeight) // 処理高速化対応 表示幅外のものは処理しない
                                        {
                                            // Bit j of samples 0, 1 and the byte ByteWidth * 2
                                            // further seeds the first column.
                                            preBit = (preData & (1 << j)) >> j;
                                            currentBit = (currentData & (1 << j)) >> j;
                                            nextBit = (nextData & (1 << j)) >> j;
                                            preAxsisX = (axsisCount * translate.M11) + translate.M31;
                                            var preLineAxisX = (int)preAxsisX;
                                            isLineStartCrossed = false;
                                            isLineEndCrossed = false;
                                            isLineCrossed = false;

                                            if (preBit != 0)
                                            {
                                                isLineStartCrossed = true;
                                            }
                                            else
                                            {
                                                isLineEndCrossed = true;
                                            }
                                            isLineCrossed = isLineCrossed || (nextBit != 0) || (preBit != currentBit);

                                            preData = currentData;
                                            axsisCount++;
                                            // One set of lines per whole-pixel column, exactly as
                                            // in pass 1, bounded by DispNumOfVisibleData.
                                            for (int roopCount = 0; roopCount < DispNumOfVisibleData; roopCount++)
                                            {
                                                if (monitorMode)
                                                {
                                                    currentData = sampleData[sampleSize * (roopCount + 1) + sheet.DisplayChannels[i].PacketPosAllOnPP];
                                                    nextData = sampleData[sampleSize * (roopCount + 1) + sheet.DisplayChannels[i].PacketPosAllOnPP + sheet.DisplayChannels[i].ByteWidth * 2];
                                                }
                                                else
                                                {
                                                    currentData = sampleData[sampleSize * (roopCount + 1) + sheet.DisplayChannels[i].PacketPosPP];
                                                    nextData = sampleData[sampleSize * (roopCount + 1) + sheet.DisplayChannels[i].PacketPosPP + sheet.DisplayChannels[i].ByteWidth * 2];
                                                }

                                                preBit = (preData & (1 << j)) >> j;
                                                currentBit = (currentData & (1 << j)) >> j;
                                                nextBit = (nextData & (1 << j)) >> j;

                                                preAxsisX = (axsisCount * translate.M11) + translate.M31;

                                                // Column change: flush the gathered flags for the
                                                // span from preLineAxisX to the new column.
                                                if (preLineAxisX != (int)preAxsisX)
                                                {
                                                    float axsisX = (int)preAxsisX;
                                                    yLinepreEndPointY_forDigital = LimitDrawLogic(yLinepreEndPointY_forDigital, viewRange);
                                                    yLineStartPointY_forDigital = LimitDrawLogic(yLineStartPointY_forDigital, viewRange);

                                                    // Same horizontal test: either end of the segment
                                                    // inside 0..YTChartWidth.
                                                    if ((preLineAxisX >= 0 || axsisX >= 0f) && (preLineAxisX <= Constant.YTChartWidth || axsisX <= Constant.YTChartWidth))
                                                    {
                                                        // 線の始点
                                                        if (isLineEndCrossed)
                                                        {

                                                            ds.DrawLine(
                                                                preLineAxisX,
                                                                yLinepreEndPointY_forDigital,
                                                                axsisX,
                                                                yLinepreEndPointY_forDigital,
                                                                uiColor);
                                                        }

                                                        if (isLineStartCrossed)
                                                        {
                                                            ds.DrawLine(
                                                                  preLineAxisX,
                                                                  yLineStartPointY_forDigital,
                                                                  axsisX,
                                                                  yLineStartPointY_forDigital,
                                                                  uiColor);
                                                        }
                                                    }

                                                    // Waveの縦線描画 (LINE始点から要素点間の値をつなげて波形を描画するロジック）
                                                    if (isLineStartCrossed && isLineEndCrossed)
                                                    {
                                                        if ((preLineAxisX >= 0 || axsisX >= 0f) && (preLineAxisX <= Constant.YTChartWidth || axsisX <= Constant.YTChartWidth))
                                                        {
                                                            if (translate.M31 >= 2)
                                                            {
                                                                ds.DrawLine(preLineAxisX, yLinepreEndPointY_forDigital, preLineAxisX, yLineStartPointY_forDigital, uiColor);
                                                            }
                                                        }
                                                    }

                                                    // The edge block is filled one sample wide at two or
                                                    // more pixels per sample, otherwise drawn as one
                                                    // vertical line.
                                                    if (isLineCrossed)
                                                    {
                                                        float preYLineRec = yLinepreEndPointY_forDigital;
                                                        float currentYLineRec = yLineStartPointY_forDigital;

                                                        // 要素点を塗りつぶし長方形で描画する
                                                        if ((preLineAxisX >= 0 || preLineAxisX + translate.M11 >= 0f) && (preLineAxisX <= Constant.YTChartWidth || preLineAxisX + translate.M11 <= Constant.YTChartWidth))
                                                        {
                                                            if (translate.M11 >= 2)
                                                            {
                                                                ds.FillRectangle(preLineAxisX
                                                                    , preYLineRec, translate.M11
                                                                    , currentYLineRec - preYLineRec
                                                                    , uiColor);
                                                            }
                                                            else
                                                            {
                                                                ds.DrawLine(preLineAxisX
                                                                , preYLineRec, preLineAxisX
                                                                , currentYLineRec
                                                                , uiColor);

                                                            }
                                                        }
                                                    }

                                                    // The new column starts here with cleared flags.
                                                    preLineAxisX = (int)preAxsisX;

                                                    isLineStartCrossed = false;
                                                    isLineEndCrossed = false;
                                                    isLineCrossed = false;
                                                }

                                                // The sample that opened the new column counts
                                                // toward it.
                                                if (preBit != 0)
                                                {
                                                    isLineStartCrossed = true;
                                                }
                                                else
                                                {
                                                    isLineEndCrossed = true;
                                                }
                                                isLineCrossed = isLineCrossed || (nextBit != 0) || (preBit != currentBit);

                                                preData = currentData;

                                                axsisCount++;
                                            }
                                        }
                                    }

                                }
                            }
                            else
                            {
                                // In pass 2, the envelope branch merges samples per column into
                                // bars with gap connectors, as in pass 1.
                                var viewRange = GetChannelViewRange(sheet.DisplayChannels[i], moveMx * preMx * currentMx);

                                // 拡大用アフィン変換
                                originalMx = new Matrix3x2(1, 0, 0, sheet.DisplayChannels[i].ViewScale, 0, -sheet.DisplayChannels[i].ViewZeropos * Constant.YTTemptVtcPoint + Constant.YTTemptVtcPoint);
                                translate = originalMx * moveMx * preMx * currentMx * baseTranslate;

                                // Pass 2 reads the channel from sample 0 and picks the byte offset
                                // by monitorMode: PacketPosAllOnPP when true, PacketPosPP
                                // otherwise.
                                if (monitorMode)
                                {
                                    minAmp = sampleData.ToInt16(sheet.DisplayChannels[i].PacketPosAllOnPP);
                                    maxAmp = sampleData.ToInt16(sheet.DisplayChannels[i].PacketPosAllOnPP + sheet.DisplayChannels[i].ByteWidth);
                                }
                                else
                                {
                                    minAmp = sampleData.ToInt16(sheet.DisplayChannels[i].PacketPosPP);
                                    maxAmp = sampleData.ToInt16(sheet.DisplayChannels[i].PacketPosPP + sheet.DisplayChannels[i].ByteWidth);
                                }

                                // Inversion and independent clamping follow the same rule as in
                                // pass 1, so minAmp may exceed maxAmp afterwards.
                                minAmp = (sheet.DisplayChannels[i].WaveInversion ? -minAmp : minAmp);
                                maxAmp = (sheet.DisplayChannels[i].WaveInversion ? -maxAmp : maxAmp);
                                if (maxAmp > sheet.DisplayChannels[i].ViewMaxWithGraph) { maxAmp = sheet.DisplayChannels[i].ViewMaxWithGraph; }
                                if (maxAmp < sheet.DisplayChannels[i].ViewMinWithGraph) { maxAmp = sheet.DisplayChannels[i].ViewMinWithGraph; }
                                if (minAmp > sheet.DisplayChannels[i].ViewMaxWithGraph) { minAmp = sheet.DisplayChannels[i].ViewMaxWithGraph; }
                                if (minAmp < sheet.DisplayChannels[i].ViewMinWithGraph) { minAmp = sheet.DisplayChannels[i].ViewMinWithGraph; }

                                // The first sample seeds both the running column envelope and the
                                // previous-column envelope.
                                preAxsisX = (axsisCount * translate.M11) + translate.M31;
                                int preLineAxisX = (int)preAxsisX;
                                float joinMaxAmp = maxAmp;
                                float joinMinAmp = minAmp;
                                preMaxAmp = maxAmp;
                                preMinAmp = minAmp;

                                axsisCount++;

                                // Sample roopCount is read at sampleSize × roopCount, with the
                                // offset chosen by monitorMode as above.
                                for (int roopCount = 1; roopCount < DispNumOfVisibleData; roopCount++)
                                {
                                    if (monitorMode)
                                    {
                                        minAmp = sampleData.ToInt16(sampleSize * roopCount + sheet.DisplayChannels[i].PacketPosAllOnPP);
                                        maxAmp = sampleData.ToInt16(sampleSize * roopCount + sheet.DisplayChannels[i].PacketPosAllOnPP + sheet.DisplayChannels[i].ByteWidth);
                                    }
                                    else
                                    {
                                        minAmp = sampleData.ToInt16(sampleSize * roopCount + sheet.DisplayChannels[i].PacketPosPP);
                                        maxAmp = sampleData.ToInt16(sampleSize * roopCount + sheet.DisplayChannels[i].PacketPosPP + sheet.DisplayChannels[i].ByteWidth);
                                    }

                                    minAmp = (sheet.DisplayChannels[i].WaveInversion ? -minAmp : minAmp);
                                    maxAmp = (sheet.DisplayChannels[i].WaveInversion ? -maxAmp : maxAmp);
                                    if (maxAmp > sheet.DisplayChannels[i].ViewMaxWithGraph) { maxAmp = sheet.DisplayChannels[i].ViewMaxWithGraph; }
                                    if (maxAmp < sheet.DisplayChannels[i].ViewMinWithGraph) { maxAmp = sheet.DisplayChannels[i].ViewMinWithGraph; }
                                    if (minAmp > sheet.DisplayChannels[i].ViewMaxWithGraph) { minAmp = sheet.DisplayChannels[i].ViewMaxWithGraph; }
                                    if (minAmp < sheet.DisplayChannels[i].ViewMinWithGraph) { minAmp = sheet.DisplayChannels[i].ViewMinWithGraph; }

                                    preAxsisX = (axsisCount * translate.M11) + translate.M31;
                                    // Column change: bridge, draw the finished bar, then open a
                                    // new column with the current sample.
                                    if ((preLineAxisX) != (int)preAxsisX)
                                    {
                                        if (sheet.DisplayChannels[i].GetChannelVisibilityForYT())
                                        {
                                            if (preLineAxisX >= 0 && preLineAxisX <= Constant.YTChartWidth)
                                            {
                                                // The connector is drawn only when the previous bar
                                                // and this column's envelope are disjoint, running
                                                // from the previous max to this max.
                                                if (preMinAmp > joinMaxAmp || preMaxAmp < joinMinAmp)
                                                {
                                                    ds.DrawLine(preLineAxisX, preMaxAmp * translate.M22 + translate.M32,
                                                    preLineAxisX, joinMaxAmp * translate.M22 + translate.M32, uiColor
                                                    , Constant.YTChartLienWidth);
                                                }
                                            }
                                        }

                                        preMaxAmp = joinMaxAmp;
                                        preMinAmp = joinMinAmp;
                                        float ChartTop = joinMinAmp * translate.M22 + translate.M32;
                                        float ChartWidth = translate.M11;

                                        float ChartHeight;
                                        // The height sign depends on whether ViewMax >= ViewMin
                                        // and on WaveInversion, and its magnitude is forced to at
                                        // least one pixel.
                                        if (sheet.DisplayChannels[i].ViewMax >= sheet.DisplayChannels[i].ViewMin)
                                        {
                                            if (sheet.DisplayChannels[i].WaveInversion)
                                            {
                                                ChartHeight = Math.Max((joinMaxAmp - joinMinAmp) * translate.M22, 1);
                                            }
                                            else
                                            {
                                                ChartHeight = Math.Min((joinMaxAmp - joinMinAmp) * translate.M22, -1);
                                            }
                                        }
                                        else
                                        {
                                            if (sheet.DisplayChannels[i].WaveInversion)
                                            {
                                                ChartHeight = Math.Min((joinMaxAmp - joinMinAmp) * translate.M22, -1);
                                            }
                                            else
                                            {
                                                ChartHeight = Math.Max((joinMaxAmp - joinMinAmp) * translate.M22, 1);
                                            }
                                        }

                                        if (sheet.DisplayChannels[i].GetChannelVisibilityForYT())
                                        {
                                            if (translate.M11 >= 2
                                                )
                                            {
                                                if ((preLineAxisX >= 0 || (preLineAxisX + ChartWidth) >= 0f) && (preLineAxisX <= Constant.YTChartWidth || (preLineAxisX + ChartWidth) <= Constant.YTChartWidth))
                                                {
                                                    ds.FillRectangle(preLineAxisX, ChartTop, ChartWidth, ChartHeight, uiColor);
                                                }
                                            }
                                            else
                                            {
                                                if (preLineAxisX >= 0 && preLineAxisX <= Constant.YTChartWidth)
                                                {
                                                    ds.DrawLine(preLineAxisX
                                                        , ChartTop, preLineAxisX, ChartTop + ChartHeight, uiColor
                                                    , Constant.YTChartLienWidth);
                                                }
                                            }
                                        }

                                        // The current sample opens the next column's envelope.
                                        joinMaxAmp = maxAmp;
                                        joinMinAmp = minAmp;
                                        preLineAxisX = (int)preAxsisX;
                                    }
                                    else
                                    {
                                        // Inverted data keeps the smallest max and the largest min
                                        // within a column.
                                        if (sheet.DisplayChannels[i].WaveInversion)
                                        {
                                            if (joinMaxAmp > maxAmp)
                                            {
                                                joinMaxAmp = maxAmp;
                                            }
                                            if (joinMinAmp < minAmp)
                                            {
                                                joinMinAmp = minAmp;
                                            }
                                        }
                                        else
                                        {
                                            // Non-inverted data keeps the largest max and the
                                            // smallest min.
                                            if (joinMaxAmp < maxAmp)
                                            {
                                                joinMaxAmp = maxAmp;
                                            }
                                            if (joinMinAmp > minAmp)
                                            {
                                                joinMinAmp = minAmp;
                                            }
                                        }
                                    }

                                    axsisCount++;
                                }

                                // The last open column is drawn after the loop, since only a
                                // column change triggers a draw inside it.
                                if (sheet.DisplayChannels[i].GetChannelVisibilityForYT())
                                {
                                    if (preLineAxisX >= 0 && preLineAxisX <= Constant.YTChartWidth)
                                    {
                                        if (preMinAmp > joinMaxAmp || preMaxAmp < joinMinAmp)
                                        {
                                            ds.DrawLine(preLineAxisX, preMaxAmp * translate.M22 + translate.M32,
                                                preLineAxisX, joinMaxAmp * translate.M22 + translate.M32, uiColor
                                            , Constant.YTChartLienWidth);
                                        }
                                    }
                                }

                                preMaxAmp = joinMaxAmp;
                                preMinAmp = joinMinAmp;

                                // The final bar follows the same top, width and height rules as
                                // those in the loop.
                                float ChartTop1 = (joinMinAmp * translate.M22) + translate.M32;
                                float ChartWidth1 = translate.M11;
                                float ChartHeight1;
                                if (sheet.DisplayChannels[i].ViewMax >= sheet.DisplayChannels[i].ViewMin)
                                {
                                    if (sheet.DisplayChannels[i].WaveInversion)
                                    {
                                        ChartHeight1 = Math.Max((joinMaxAmp - joinMinAmp) * translate.M22, 1);
                                    }
                                    else
                                    {
                                        ChartHeight1 = Math.Min((joinMaxAmp - joinMinAmp) * translate.M22, -1);
                                    }
                                }
                                else
                                {
                                    if (sheet.DisplayChannels[i].WaveInversion)
                                    {
                                        ChartHeight1 = Math.Min((joinMaxAmp - joinMinAmp) * translate.M22, -1);
                                    }
                                    else
                                    {
                                        ChartHeight1 = Math.Max((joinMaxAmp - joinMinAmp) * translate.M22, 1);
                                    }
                                }

                                if (sheet.DisplayChannels[i].GetChannelVisibilityForYT())
                                {
                                    if (translate.M11 >= 2)
                                    {
                                        if ((preLineAxisX >= 0 || (preLineAxisX + ChartWidth1) >= 0f) && (preLineAxisX <= Constant.YTChartWidth || (preLineAxisX + ChartWidth1) <= Constant.YTChartWidth))
                                        {
                                            ds.FillRectangle(preLineAxisX, ChartTop1, ChartWidth1, ChartHeight1, uiColor);
                                        }
                                    }
                                    else
                                    {
                                        if (preLineAxisX >= 0 && preLineAxisX <= Constant.YTChartWidth)
                                        {
                                            ds.DrawLine(preLineAxisX
                                                , ChartTop1, preLineAxisX, ChartTop1 + ChartHeight1, uiColor
                                            , Constant.YTChartLienWidth);
                                        }
                                    }
                                }

                            }

                            // The cursor y of the selected channel is computed with its own
                            // transform, and it sets penWritable the same way as in pass 1.
                            if (sampleCursorPoint >= 0)
                            {
                                if (monitorMode)
                                {
                                    minAmp = sampleData.ToInt16(sampleCursorPoint * sampleSize + sheet.DisplayChannels[i].PacketPosAllOnPP);
                                    maxAmp = sampleData.ToInt16(sampleCursorPoint * sampleSize + sheet.DisplayChannels[i].PacketPosAllOnPP + sheet.DisplayChannels[i].ByteWidth);
                                }
                                else
                                {
                                    minAmp = sampleData.ToInt16(sampleCursorPoint * sampleSize + sheet.DisplayChannels[i].PacketPosPP);
                                    maxAmp = sampleData.ToInt16(sampleCursorPoint * sampleSize + sheet.DisplayChannels[i].PacketPosPP + sheet.DisplayChannels[i].ByteWidth);
                                }

                                minAmp = (sheet.DisplayChannels[i].WaveInversion ? -minAmp : minAmp);
                                maxAmp = (sheet.DisplayChannels[i].WaveInversion ? -maxAmp : maxAmp);
                                if (maxAmp > sheet.DisplayChannels[i].ViewMaxWithGraph) { maxAmp = sheet.DisplayChannels[i].ViewMaxWithGraph; }
                                if (maxAmp < sheet.DisplayChannels[i].ViewMinWithGraph) { maxAmp = sheet.DisplayChannels[i].ViewMinWithGraph; }
                                if (minAmp > sheet.DisplayChannels[i].ViewMaxWithGraph) { minAmp = sheet.DisplayChannels[i].ViewMaxWithGraph; }
                                if (minAmp < sheet.DisplayChannels[i].ViewMinWithGraph) { minAmp = sheet.DisplayChannels[i].ViewMinWithGraph; }

                                // The displayed value is the minimum for inverted channels and the
                                // maximum otherwise, then mapped to pixel y.
                                amp[i] = sheet.DisplayChannels[i].WaveInversion ? (minAmp) : (maxAmp);
                                amp[i] = amp[i] * translate.M22 + translate.M32;//描画位置（線縦位置）修正、ただし、終点のみ（消し方不明）

                                penWritable = true;
                            }
                            else
                            {
                                penWritable = false;
                            }

                        }
                    }
                }
            }
            }

            // ペン位置が有効な場合ペン位置を更新する
            if (penWritable)
            {
                // With a valid cursor sample, the pen value display is refreshed from the sample
                // under the cursor. This happens after the waveform lock has been released.
                UpdatePenPositionValueForReplay(sampleData, sampleCursorPoint, monitorMode, sampleSize);
            }
            // The copy into lastamp requires lastamp to be no longer than amp (YTChartWaveNum);
            // otherwise Array.Copy throws ArgumentException.
            Array.Copy(amp, lastamp, lastamp.Length);

            lock (renderLock)
            {

                // The visible chart is rebuilt from scratch under renderLock. The order of the
                // draws below sets the stacking, with the waveform image and cursors drawn last.
                using (var ds = ytCurrentChart.CreateDrawingSession())
                {
                    // Aliased drawing keeps one-pixel grid, scale and mark lines sharp.
                    ds.Antialiasing = CanvasAntialiasing.Aliased;

                    // 波形・グリッドデータクリア
                    ds.Clear(new Vector4(0, 0, 0, 0));

                    // グリッドが中央からの時間を基準に描画しているので、それによって変化する基準となる移動量を補正する
                    float timeAspect = CalcGridScale((int)(moveMx * preMx * currentMx).M11);
                    // Grid spacing follows the view zoom, with the horizontal and vertical scales
                    // truncated to integers first; a horizontal scale of 1.9 is passed as 1.
                    float voltageAspect = CalcGridScale((int)(moveMx * preMx * currentMx).M22);

                    // The grid is shifted left by (viewPos / dataXScale) modulo 100 points so that
                    // it scrolls with the data. The division is on long integers, so viewPos 12345
                    // with dataXScale 10 gives 1234 and a shift of 34 points.
                    Matrix3x2 transGrid = Matrix3x2.CreateTranslation((float)-((viewPos / dataXScale) % 100), 0) * moveMx * preMx * currentMx * baseTranslate;

                    // Dividing M11 by baseTranslate's factor removes the points-to-pixels stretch
                    // from the scale.
                    transGrid.M11 = transGrid.M11 / baseTranslate.M11;
                    // M32 drops the cursor strip offset because DrawGrid receives
                    // YTChartCursorHeight as the top of its area.
                    transGrid.M32 = transGrid.M32 - Constant.YTChartCursorHeight;

                    // DrawGrid covers the chart band below the cursor strip with the background
                    // and grid brushes, and adds auxiliary lines when YTGridAuxiliaryLineEnable is
                    // set.
                    ViewModel.GraphSetting.DrawGrid(ds
                        , 0, Constant.YTChartCursorHeight, Constant.YTChartWidth, Constant.YTChartHeight
                        , transGrid, (int)timeAspect, (int)voltageAspect, ytBackgroundBrush, gridLineBrush, ViewModel.YTGridAuxiliaryLineEnable);

                    if (yAxsisSelectedSlotNo >= 0 && yAxsisSelectedChNo >= 0)
                    {
                        // With a Y-axis selection, the mask marks the selected channel's view
                        // range beneath the waveforms.
                        DrawChannelViewRangeMask(ds, slots, yAxsisSelectedSlotNo, yAxsisSelectedChNo, moveMx * preMx * currentMx);
                    }

                    // 横軸の表示の切り替え
                    MainPageViewModel.XAxisNotationEnum xAxisNotation;

                    // Date notation falls back to Time while monitoring, or while recording with
                    // the Window preset, an active SSD record and a SamplingTime value above 12.
                    // Any other state uses the chosen notation unchanged.
                    if ((ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Monitor ||
                       (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record &&
                        ViewModel.MainControl.RA3100.RA3100RecordParameter.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window) &&
                        ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.RecordActive != 0 &&
                        (int)ViewModel.MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime.Value > 12)) &&
                        ViewModel.YTXAxisNotation == MainPageViewModel.XAxisNotationEnum.Date)
                    {
                        xAxisNotation = MainPageViewModel.XAxisNotationEnum.Time;
                    }
                    else
                    {
                        xAxisNotation = ViewModel.YTXAxisNotation;
                    }



                    // Draws the time axis scale for the current view position and zoom, using
                    // dataXScale to convert positions.
                    DrawManualXAxisScale_ForReplay(ds, viewPos, samplingTime, moveMx * preMx * currentMx, xAxisNotation, dataXScale);

                    if (drawTrg)
                    {
                        // Trigger marks found in the sample data are placed with the same start
                        // pixel as the waveforms, so they line up with the drawn samples.
                        DrawTriggerMark_ForReplay(
                            ds, sampleData, sampleSize, moveMx * preMx * currentMx * baseTranslate, viewPos, viewCount, enableDataStartCount, enableDataCount, YTViewStartPixel);
                    }

                    if (memTrgPos >= 0)
                    {
                        // A stored trigger position is drawn at (memTrgPos - viewPos) /
                        // DisplayRateX_Den + YTChartHztPoint points. memTrgPos equal to viewPos
                        // puts it at YTChartHztPoint; 500 below viewPos with a divisor of 5 puts
                        // it 100 points further left. A negative memTrgPos skips the mark.
                        DrawTriggerMark(ds, (memTrgPos - viewPos) / ViewModel.DisplayRateX_Den + Constant.YTChartHztPoint , moveMx * preMx * currentMx * baseTranslate);
                    }

                    // Search result marks are drawn before the waveform image, so the waveforms
                    // lie over them.
                    DrawSearchResultMarkForReplay(ds, moveMx * preMx * currentMx, moveMx * preMx * currentMx * baseTranslate, viewPos);

                    // The waveform image is drawn over the grid and marks at the origin. Its
                    // source rectangle is YTChartHztPoint wide and covers the cursor strip, the
                    // chart height and one extra row.
                    ds.DrawImage(ytTmpFrameChart
                        , 0, 0
                        , new Rect(0, 0, Constant.YTChartHztPoint, Constant.YTChartHeight + Constant.YTChartCursorHeight + 1));

                    YTCursorManager cm;

                    // SaiseiBtnChecked selects the replay cursor set; otherwise the monitor set is
                    // used.
                    if (ViewModel.SaiseiBtnChecked)
                    {
                        cm = CursorManagerReplay;
                    }
                    else
                    {
                        cm = CursorManagerMonitor;
                    }

                    // Cursors are drawn last, on top of the waveforms, and only when the footer
                    // cursor bar or the side-menu cursor control is visible.
                    if (ViewModel.VisibilityFotterCursor == Visibility.Visible || ViewModel.VisibilitySideMenuCursorControl == Visibility.Visible)
                    {
                        cm.CursorDraw(ds, viewPos, moveMx * preMx * currentMx * baseTranslate);
                    }

                }
            }
        }
    }
}
