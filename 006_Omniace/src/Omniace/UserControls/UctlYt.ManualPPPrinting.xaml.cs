/*
 * Renders one printed slice of a paused YT chart onto PrintPauseCanvas from a packed buffer in
 * which each sample takes sampleSize bytes. A first pass walks every sheet channel and builds a
 * pair of path geometries per plotted trace, storing them in PrintPauseYTGeometries and
 * PrintPauseYToverGeometries at a running index. Compare-type channels yield one pair per bit
 * signal that is visible and in range, and every other channel yields one pair. During that pass
 * it also records where channel-number marks go, using the class-level chMarkPrinting, chMarkIndex
 * and chMarkCount, which keep their values between calls. A second pass, under printLock, replays
 * the same channel order and index to draw those geometries through a 90-degree page rotation. It
 * then adds channel marks, trigger and event marks, and optional X-axis labels.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Geometry;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Microsoft.Graphics.Canvas.Text;
using Omniace.Models;
using Omniace.Modules;
using Omniace.ViewModels;
using System;
using System.Numerics;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    public sealed partial class UctlYt : UserControl
    {
        // 一時停止画像作成メソッド
        private void PrintYTChartManualPP(byte[] sampleData, int sampleCount, ulong pastSampleLength, ulong futureSampleLength, Sheet sheet, int sampleSize, bool monitorMode, bool drawTrg, long pos, SamplingTime samplingTime, bool printXAxsis) {
            // Returns without drawing when the buffer holds fewer than sampleCount whole samples;
            // every offset below assumes sample k starts at byte k * sampleSize.
            if (sampleData.Length < sampleCount * sampleSize) return;

            // With no samples there is nothing to build, and processShift below would equal the
            // full chart width.
            if (sampleCount == 0) return;

            // viewMx is an identity scale, so M31 is 0 and M11 is 1: startindex works out to 0 and
            // the first endindex bound to YTChartHztPoint.
            Matrix3x2 viewMx = Matrix3x2.CreateScale(1);
            int startindex = (int)Math.Floor(-(viewMx.M31 / viewMx.M11));
            if (startindex < 0) startindex = 0;                                                // グラフの左端から飛び出している部分は無視
            if (startindex > sampleCount) startindex = sampleCount;                            // 画面に表示しようとしている部分が0件のときにstartindexがsampleCountを超える場合は調整（sheetChangingのときに起きる）

            float zoomX = Constant.YTChartHztPoint / viewMx.M11;                                // viewMxには逆数が格納されているので逆数にする
            // Right-aligns the trace. If YTChartHztPoint were 1024 and sampleCount 1000,
            // processShift is 24, so sample 0 is drawn at x = 24 and the last band ends at x =
            // 1024. Trigger marks below use the same offset.
            int processShift = Constant.YTChartHztPoint - sampleCount;                          // 読み込みサンプル数に対して、1024点になるまで前詰めする分
            startindex += (int)pastSampleLength;                                                // 保存サンプル数分ずらす

            int endindex = (int)Math.Ceiling(Constant.YTChartHztPoint / viewMx.M11);           // (0 + グラフ横幅 / viewMx.M11)を四捨五入した値がグラフの範囲に入りうる最大インデクス
            if (endindex > Constant.YTChartHztPoint) endindex = Constant.YTChartHztPoint;       // 1024点を超える分で + 1とか + 2となっていれば1024点に丸める
            // Both sample loops below are bounded by endindex, so here it is set to the number of
            // samples held in the buffer.
            endindex = sampleCount;                                                              // とりあえずfor文回し切る

            // Running slot index into PrintPauseYTGeometries and PrintPauseYToverGeometries. The
            // drawing pass resets it to 0 and must advance it under exactly the same conditions,
            // or traces are drawn with another trace's geometry.
            int printYTgeo = 0;
            int areaTop;
            int areaHeight;
            // Positions and channels for channel marks recorded during the build pass, indexed by
            // chMarkCount and read back when the marks are drawn.
            float[] ch_pos_y = new float[Constant.SlotNum * Constant.MaxChNum];
            float[] ch_pos_x = new float[Constant.SlotNum * Constant.MaxChNum];
            Channel[] markchannel = new Channel[Constant.SlotNum * Constant.MaxChNum];

            // Build pass: compare-type channels are split into bit signals drawn as square waves,
            // and all other channels are drawn as per-sample min/max bands.
            for (int c = 0; c < sheet.ChannelCount; c++) {
                float xpos = processShift;
                float minValue = 0;
                float maxValue = 0;
                float prevValue = 0;
                overFlg[0] = 0; overFlg[1] = 0;

                // 描画要領
                // PauseCanvasにFigure内に有効点が無くなるまで線を追加する描画を繰り返し、1逸脱で終了する
                // PrintPauseCanvasの塗りつぶし（FillGeometry）は1PauseCanvas分書いてから次に移行

                if (sheet.DisplayChannels[c].Type == ModuleRA30_105Channel.CompareChType) {

                    int ch1 = 0; int ch2 = 0; int tmp = 0; int bit1 = 0; int bit2 = 0; int markBit = 0; int i = 0;
                    float w;
                    xpos = -0.5F;
                    ModuleRA30_105Channel rafuCh = sheet.DisplayChannels[c] as ModuleRA30_105Channel;
                    bool[] chFlgs = new bool[Constant.maxDisplayChCountInOneRafuCh];
                    // Per-signal visibility flags; a hidden signal gets no geometry and takes no
                    // slot.
                    chFlgs = rafuCh.GetSignalVisibilityForYT();

                    for (int signalIndexInRafuCh = 0; signalIndexInRafuCh < Constant.maxDisplayChCountInOneRafuCh; signalIndexInRafuCh++) {
                        // RA3000-105 1bitモードの時は(1)で、8bitモードの時は(2)にする。
                        double rDispViewMin; double rDispViewMax;
                        // Vertical extent of the signal in view units. In 1-bit mode every signal
                        // shares the full range; in 8-bit mode the range is cut into
                        // maxDisplayChCountInOneRafuCh bands with signal 0 at the top. With 8
                        // signals, ViewPosition 0.5, ViewRange 1.0 and DispAmp 1, signal 0 spans
                        // 0.875 to 1.0 and signal 7 spans 0 to 0.125.
                        if (rafuCh.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit) { rDispViewMin = rafuCh.ViewPosition - rafuCh.ViewRange / 2; rDispViewMax = rDispViewMin + rafuCh.ViewRange * rafuCh.DispAmp; } // (1)
                        else { rDispViewMin = rafuCh.ViewPosition - rafuCh.ViewRange / 2 + rafuCh.ViewRange * (Constant.maxDisplayChCountInOneRafuCh - 1 - signalIndexInRafuCh) / Constant.maxDisplayChCountInOneRafuCh; rDispViewMax = rDispViewMin + rafuCh.ViewRange * rafuCh.DispAmp / Constant.maxDisplayChCountInOneRafuCh; } // (2)

                        // Signals that are hidden or lie wholly outside 0..1 are skipped before a
                        // slot is used; the drawing pass tests the opposite condition to stay
                        // aligned.
                        if (!chFlgs[signalIndexInRafuCh] || rDispViewMin > 1.0 || rDispViewMax < 0.0) continue;
                        // The high builder collects the stepped logic trace and the low builder
                        // the mark blocks; both become geometries at the end and are released by
                        // the using blocks.
                        using (CanvasPathBuilder HighPathBuilder_YT = new CanvasPathBuilder(PrintPauseCanvas))
                        using (CanvasPathBuilder LowPathBuilder_YT = new CanvasPathBuilder(PrintPauseCanvas)) {
                            float overmaxpos;
                            float overminpos;
                            // Each signal restarts at the same right-aligned x, so all signals of
                            // one channel share a time axis.
                            xpos = processShift;

                            if (monitorMode) {
                                // First step: ch1 and ch2 are the bytes of samples 1 and 2 at the
                                // channel's packet offset, and tmp is the byte ByteWidth * 2
                                // further on, which carries the mark bits. Monitor mode uses
                                // PacketPosAllOnPP and other modes use PacketPosPP.
                                ch1 = sampleData[sampleSize + sheet.DisplayChannels[c].PacketPosAllOnPP];
                                ch2 = sampleData[sampleSize + sampleSize + sheet.DisplayChannels[c].PacketPosAllOnPP];                                                              // 2ch目から2byteで + ch1byteで16bit区切り分、さらに1ch分のPacketPosまで読み込んで、相対位置にする
                                tmp = sampleData[sampleSize + sampleSize + sheet.DisplayChannels[c].PacketPosAllOnPP + sheet.DisplayChannels[c].ByteWidth * 2];
                            }
                            else {
                                ch1 = sampleData[sampleSize + sheet.DisplayChannels[c].PacketPosPP];
                                ch2 = sampleData[sampleSize + sampleSize + sheet.DisplayChannels[c].PacketPosPP];
                                tmp = sampleData[sampleSize + sampleSize + sheet.DisplayChannels[c].PacketPosPP + sheet.DisplayChannels[c].ByteWidth * 2];
                            }
                            // Isolates this signal's bit as 0 or 1. For example, signal 3 with ch1
                            // 0x0C gives (0x0C & 0x08) >> 3 = 1.
                            bit1 = (ch1 & (0x01 << signalIndexInRafuCh)) >> signalIndexInRafuCh;
                            bit2 = (ch2 & (0x01 << signalIndexInRafuCh)) >> signalIndexInRafuCh;
                            markBit = (tmp & (0x01 << signalIndexInRafuCh)) >> signalIndexInRafuCh;

                            // Each sample occupies one x unit, from p1x to p2x.
                            float p1x = xpos;
                            float p2x = xpos + 1;
                            // Raw logic level before print scaling. In 8-bit mode the signal sits
                            // in its own band of height w, offset by (N - 1 - index) * w, and a
                            // high bit adds w * DispAmp. In 1-bit mode the level is just bit * w *
                            // DispAmp measured from zero.
                            if (rafuCh.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._8bit) { w = Constant.PrintYTImageWidth / Constant.maxDisplayChCountInOneRafuCh; overmaxpos = (Constant.maxDisplayChCountInOneRafuCh - 1 - signalIndexInRafuCh) * w + bit1 * w * (float)rafuCh.DispAmp; overminpos = (Constant.maxDisplayChCountInOneRafuCh - 1 - signalIndexInRafuCh) * w + bit2 * w * (float)rafuCh.DispAmp; } // RA3000-105 8bitモードの時
                            else { w = Constant.PrintYTImageWidth; overmaxpos = bit1 * w * (float)rafuCh.DispAmp; overminpos = bit2 * w * (float)rafuCh.DispAmp; } // RA3000-105 1bitモードの時

                            Area lrtb; // 印刷す時はeLine_Divに依存しない。LineDivはレイアウト要素だから。
                            float print_scale;
                            float print_zeropos;
                            // 8-bit mode takes scale, zero position and area from the channel as a
                            // whole, while 1-bit mode looks them up per signal.
                            if (rafuCh.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._8bit) {
                                // 8bitモードでは信号アサインはCh単位でされるが、出力する信号はFAM単位であるため、各CHごとの
                                // アサインエリアは使用できない。FAMを構成する2つのCHのうち先頭のCHのアサインエリアを参照する。
                                // ピンジャック基板のみ挿した状態ではFAM構成CHが単体で動作するので、FAMを構成する各CHの
                                // アサインエリア変更は意味がないので、wavedata側で8bitモードにした時に以下ルールでアサインを変更する
                                // FAM構成CHAが奇数CHの時は偶数CH側にアサイン、FAM構成CHAが偶数CHの時に奇数CH側にアサイン、
                                // アサインが変わった側のCHをニックネームをNONEにする
                                // サンプル数によっては、表示１サンプルが印刷0.5サンプルになる事もあるけど、それでよい

                                print_scale = rafuCh.PrintScale;
                                print_zeropos = rafuCh.PrintZeropos;
                                lrtb = rafuCh.AssignedArea;
                            }
                            else {
                                // Each 1-bit signal has its own print scale and zero position,
                                // indexed by signal number.
                                print_scale = rafuCh.ChannelPrintScale[signalIndexInRafuCh];
                                print_zeropos = rafuCh.ChannelPrintZeropos[signalIndexInRafuCh];
                                // Selects the signal's assigned print area; an index outside 0..7
                                // falls back to the first signal's area.
                                switch (signalIndexInRafuCh) {
                                    case 0: lrtb = rafuCh.ChannelCh1AssignedArea; break;
                                    case 1: lrtb = rafuCh.ChannelCh2AssignedArea; break;
                                    case 2: lrtb = rafuCh.ChannelCh3AssignedArea; break;
                                    case 3: lrtb = rafuCh.ChannelCh4AssignedArea; break;
                                    case 4: lrtb = rafuCh.ChannelCh5AssignedArea; break;
                                    case 5: lrtb = rafuCh.ChannelCh6AssignedArea; break;
                                    case 6: lrtb = rafuCh.ChannelCh7AssignedArea; break;
                                    case 7: lrtb = rafuCh.ChannelCh8AssignedArea; break;
                                    default: lrtb = rafuCh.ChannelCh1AssignedArea; break;
                                }
                            }

                            // Vertical clip band in print points, starting one point above the row
                            // offset. With RowRangeOffset 2 and RowNumber 3 it covers rows 2 to 4,
                            // widened by one point at each edge.
                            areaTop = lrtb.RowRangeOffset * Constant.PrintLineHeight + (int)Constant.PrintYTBottomMargin - 1;
                            areaHeight = lrtb.RowNumber * Constant.PrintLineHeight + 2; // 2pointから2行分（ContentMarginの切りしろ）、それを1行ごとに何行分か
                            // x spans 0 to PrintYTChartHeight along the sample axis, and y spans
                            // the signal's row band.
                            Windows.Foundation.Rect ab_rect = new Windows.Foundation.Rect(0, areaTop, Constant.PrintYTChartHeight, areaHeight);
                            // Maps a level to print y as level * -print_scale + (1 -
                            // print_zeropos) * PrintYTImageWidth + PrintYTBottomMargin, so higher
                            // levels get smaller y, and then passes the result with ab_rect to
                            // LimitDrawLogic. The drawing pass applies the same mapping to
                            // non-compare channels through originalMx.
                            overmaxpos = LimitDrawLogic(overmaxpos * -print_scale + (1 - print_zeropos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, ab_rect);
                            overminpos = LimitDrawLogic(overminpos * -print_scale + (1 - print_zeropos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, ab_rect);
                            // Opens the stepped trace with a horizontal run at the first level,
                            // plus a vertical edge at p2x only when the bit differs between the
                            // two samples.
                            HighPathBuilder_YT.BeginFigure(p1x, overmaxpos);
                            HighPathBuilder_YT.AddLine(p2x, overmaxpos);
                            if (bit1 != bit2) HighPathBuilder_YT.AddLine(p2x, overminpos);
                            // A set mark bit adds a closed block one unit wide, rising from the
                            // base of the signal's band to its full high level.
                            if (markBit == 1) {
                                // Convert.ToInt32 of the mode test is 1 in 8-bit mode and 0 in
                                // 1-bit mode, so the band offset applies only in 8-bit mode.
                                float tmpmin1bit = (Constant.maxDisplayChCountInOneRafuCh - 1 - signalIndexInRafuCh) * w * Convert.ToInt32(rafuCh.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._8bit);
                                float tmpmax1bit = (Constant.maxDisplayChCountInOneRafuCh - 1 - signalIndexInRafuCh) * w * Convert.ToInt32(rafuCh.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._8bit) + w * (float)rafuCh.DispAmp;
                                tmpmin1bit = LimitDrawLogic(tmpmin1bit * -print_scale + (1 - print_zeropos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, ab_rect);
                                tmpmax1bit = LimitDrawLogic(tmpmax1bit * -print_scale + (1 - print_zeropos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, ab_rect);
                                LowPathBuilder_YT.BeginFigure(p2x, tmpmin1bit);
                                LowPathBuilder_YT.AddLine(p2x, tmpmax1bit);
                                LowPathBuilder_YT.AddLine(p2x + 1f, tmpmax1bit);
                                LowPathBuilder_YT.AddLine(p2x + 1f, tmpmin1bit);
                                LowPathBuilder_YT.EndFigure(CanvasFigureLoop.Closed);
                            }
                            // The current sample becomes the previous one, so the next step
                            // compares neighbouring samples for an edge.
                            ch1 = ch2;
                            xpos++;

                            // Each step reads sample i + 1. The high path stays one open figure,
                            // so the whole signal is stroked as one continuous line.
                            for (i = 1; i < endindex - 1; i++) {
                                if (monitorMode) {
                                    // monitorMode picks PacketPosAllOnPP as the channel's byte
                                    // offset inside each sample, and PacketPosPP otherwise.
                                    ch2 = sampleData[sampleSize * (i + 1) + sheet.DisplayChannels[c].PacketPosAllOnPP];
                                    tmp = sampleData[sampleSize * (i + 1) + sheet.DisplayChannels[c].PacketPosAllOnPP + sheet.DisplayChannels[c].ByteWidth * 2];
                                }
                                else {
                                    ch2 = sampleData[sampleSize * (i + 1) + sheet.DisplayChannels[c].PacketPosPP];
                                    tmp = sampleData[sampleSize * (i + 1) + sheet.DisplayChannels[c].PacketPosPP + sheet.DisplayChannels[c].ByteWidth * 2];
                                }
                                bit1 = (ch1 & (0x01 << signalIndexInRafuCh)) >> signalIndexInRafuCh;
                                bit2 = (ch2 & (0x01 << signalIndexInRafuCh)) >> signalIndexInRafuCh;
                                markBit = (tmp & (0x01 << signalIndexInRafuCh)) >> signalIndexInRafuCh;
                                p1x = xpos;
                                p2x = xpos + 1;
                                // Same level formula as the first step, with the mode branch
                                // folded into the Convert.ToInt32 factor.
                                overmaxpos = (Constant.maxDisplayChCountInOneRafuCh - 1 - signalIndexInRafuCh) * w * Convert.ToInt32(rafuCh.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._8bit) + bit1 * w * (float)rafuCh.DispAmp;
                                overminpos = (Constant.maxDisplayChCountInOneRafuCh - 1 - signalIndexInRafuCh) * w * Convert.ToInt32(rafuCh.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._8bit) + bit2 * w * (float)rafuCh.DispAmp;
                                overmaxpos = LimitDrawLogic(overmaxpos * -print_scale + (1 - print_zeropos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, ab_rect);
                                overminpos = LimitDrawLogic(overminpos * -print_scale + (1 - print_zeropos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, ab_rect);
                                // The trace extends horizontally to p2x at the previous bit's
                                // level, then rises or drops at p2x on a change, which gives a
                                // square-wave outline.
                                HighPathBuilder_YT.AddLine(p2x, overmaxpos);
                                if (bit1 != bit2) HighPathBuilder_YT.AddLine(p2x, overminpos);
                                if (markBit == 1) {
                                    float tmpmin1bit = (Constant.maxDisplayChCountInOneRafuCh - 1 - signalIndexInRafuCh) * w * Convert.ToInt32(rafuCh.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._8bit);
                                    float tmpmax1bit = (Constant.maxDisplayChCountInOneRafuCh - 1 - signalIndexInRafuCh) * w * Convert.ToInt32(rafuCh.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._8bit) + w * (float)rafuCh.DispAmp;
                                    tmpmin1bit = LimitDrawLogic(tmpmin1bit * -print_scale + (1 - print_zeropos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, ab_rect);
                                    tmpmax1bit = LimitDrawLogic(tmpmax1bit * -print_scale + (1 - print_zeropos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, ab_rect);
                                    LowPathBuilder_YT.BeginFigure(p2x, tmpmin1bit);
                                    LowPathBuilder_YT.AddLine(p2x, tmpmax1bit);
                                    LowPathBuilder_YT.AddLine(p2x + 1f, tmpmax1bit);
                                    LowPathBuilder_YT.AddLine(p2x + 1f, tmpmin1bit);
                                    LowPathBuilder_YT.EndFigure(CanvasFigureLoop.Closed);
                                }
                                ch1 = ch2;
                                xpos++;
                            }

                            // Ends the trace as an open figure, so no closing line is drawn back
                            // to its start.
                            HighPathBuilder_YT.EndFigure(CanvasFigureLoop.Open);
                            // An empty figure at the origin gives the low path a figure even when
                            // no sample carried a mark bit.
                            LowPathBuilder_YT.BeginFigure(0, 0);
                            LowPathBuilder_YT.EndFigure(CanvasFigureLoop.Open);

                            // Geometries left at this slot by an earlier call are disposed before
                            // being replaced, because the arrays are class members that outlive
                            // each call.
                            PrintPauseYTGeometries[printYTgeo]?.Dispose();
                            PrintPauseYTGeometries[printYTgeo] = CanvasGeometry.CreatePath(HighPathBuilder_YT);
                            PrintPauseYToverGeometries[printYTgeo]?.Dispose();
                            PrintPauseYToverGeometries[printYTgeo] = CanvasGeometry.CreatePath(LowPathBuilder_YT);
                            // Advanced only for signals that passed the visibility and range test
                            // above.
                            printYTgeo++;
                        }
                    }
                } else {
                    // Non-compare channel: each sample adds a min/max band one unit wide to the
                    // low builder and a vertical connector from the previous min to the current
                    // min to the high builder.
                    using (CanvasPathBuilder HighPathBuilder_YT = new CanvasPathBuilder(PrintPauseCanvas))
                    using (CanvasPathBuilder LowPathBuilder_YT = new CanvasPathBuilder(PrintPauseCanvas)) {
                        {
                            // 該当するIndexの線分を追加
                            if (monitorMode) {
                                // Reads the min at the packet offset and the max ByteWidth bytes
                                // after it, as 16- or 32-bit signed integers. Any other width
                                // leaves both values as they were. Monitor mode reads from the
                                // start of the buffer, and other modes start one sample in.
                                switch (sheet.DisplayChannels[c].ByteWidth) {
                                    case 2: minValue = System.BitConverter.ToInt16(sampleData, sheet.DisplayChannels[c].PacketPosAllOnPP); break;
                                    case 4: minValue = System.BitConverter.ToInt32(sampleData, sheet.DisplayChannels[c].PacketPosAllOnPP); break;
                                }
                                switch (sheet.DisplayChannels[c].ByteWidth) {
                                    case 2: maxValue = System.BitConverter.ToInt16(sampleData, sheet.DisplayChannels[c].PacketPosAllOnPP + sheet.DisplayChannels[c].ByteWidth); break;
                                    case 4: maxValue = System.BitConverter.ToInt32(sampleData, sheet.DisplayChannels[c].PacketPosAllOnPP + sheet.DisplayChannels[c].ByteWidth); break;
                                }

                            } else {
                                switch (sheet.DisplayChannels[c].ByteWidth) {
                                    case 2: minValue = System.BitConverter.ToInt16(sampleData, sampleSize + sheet.DisplayChannels[c].PacketPosPP); break;
                                    case 4: minValue = System.BitConverter.ToInt32(sampleData, sampleSize + sheet.DisplayChannels[c].PacketPosPP); break;
                                }
                                switch (sheet.DisplayChannels[c].ByteWidth) {
                                    case 2: maxValue = System.BitConverter.ToInt16(sampleData, sampleSize + sheet.DisplayChannels[c].PacketPosPP + sheet.DisplayChannels[c].ByteWidth); break;
                                    case 4: maxValue = System.BitConverter.ToInt32(sampleData, sampleSize + sheet.DisplayChannels[c].PacketPosPP + sheet.DisplayChannels[c].ByteWidth); break;
                                }
                            }
                        }
                        // Inversion is applied before clamping, so the view limits hold for the
                        // inverted values.
                        minValue = sheet.DisplayChannels[c].WaveInversion ? -minValue : minValue;
                        maxValue = sheet.DisplayChannels[c].WaveInversion ? -maxValue : maxValue;
                        // Clamps both values into ViewMinWithGraph..ViewMaxWithGraph. A reading of
                        // 5000 with a maximum of 4000 is drawn at 4000.
                        if (minValue > sheet.DisplayChannels[c].ViewMaxWithGraph) minValue = sheet.DisplayChannels[c].ViewMaxWithGraph;
                        if (minValue < sheet.DisplayChannels[c].ViewMinWithGraph) minValue = sheet.DisplayChannels[c].ViewMinWithGraph;
                        if (maxValue > sheet.DisplayChannels[c].ViewMaxWithGraph) maxValue = sheet.DisplayChannels[c].ViewMaxWithGraph;
                        if (maxValue < sheet.DisplayChannels[c].ViewMinWithGraph) maxValue = sheet.DisplayChannels[c].ViewMinWithGraph;
                        // A flat sample would give a band of zero height, so the max is lowered by
                        // one unit, which leaves the band one unit tall before print scaling.
                        if (minValue == maxValue) maxValue = maxValue - 1;

                        // The band is built in raw value units; print scale and offset are applied
                        // later through originalMx.
                        LowPathBuilder_YT.BeginFigure(xpos, minValue);
                        LowPathBuilder_YT.AddLine(xpos, maxValue);
                        LowPathBuilder_YT.AddLine(xpos + 1, maxValue);
                        LowPathBuilder_YT.AddLine(xpos + 1, minValue);
                        LowPathBuilder_YT.EndFigure(CanvasFigureLoop.Closed);

                        // prevValue keeps the last min, so the next connector starts there.
                        prevValue = minValue;
                        // The first mark goes to sample 0 of the channel at chMarkIndex, and only
                        // while chMarkCount is still 0.
                        if (chMarkPrinting) {
                            if ((c == chMarkIndex) && (chMarkCount == 0)) {// ch指定があるとき
                                ch_pos_y[chMarkCount] = (minValue);
                                ch_pos_x[chMarkCount] = xpos;
                                markchannel[chMarkCount] = sheet.DisplayChannels[c];
                                chMarkCount++;
                                chMarkIndex++;
                                // After recording a mark, chMarkIndex moves to the next channel
                                // that maps to a graph name, is visible, is not compare-type and
                                // has a graph index below DivisionNumber.
                                int m = chMarkIndex;
                                for (; m < sheet.ChannelCount; m++) {
                                    if (GraphSetting.ConvertAreaName2GraphName(sheet.DisplayChannels[m].AssignedAreaName, out GraphSetting.GraphName graphName) &&
                                        sheet.DisplayChannels[m].ChannelVisibility && sheet.DisplayChannels[m].Type != ModuleRA30_105Channel.CompareChType &&
                                        (int)graphName < ViewModel.GraphSetting_Monitor.DivisionNumber) {
                                        chMarkIndex = m;
                                        break;
                                    }
                                }
                                // m reaching ChannelCount means no later channel qualifies, so
                                // mark recording stops for the rest of the run.
                                if (m == sheet.ChannelCount) {
                                    chMarkPrinting = false;
                                }
                            }
                        }

                        // xposを動かして、該当するIndexの線分を追加していく
                        xpos++;
                        // The remaining samples are read at offset sampleSize * index, advancing
                        // one x unit per sample.
                        for (int index = 1; index < endindex; index++) {
                            if (monitorMode) {
                                switch (sheet.DisplayChannels[c].ByteWidth) {
                                    case 2: minValue = System.BitConverter.ToInt16(sampleData, sampleSize * index + sheet.DisplayChannels[c].PacketPosAllOnPP); break;
                                    case 4: minValue = System.BitConverter.ToInt32(sampleData, sampleSize * index + sheet.DisplayChannels[c].PacketPosAllOnPP); break;
                                }
                                switch (sheet.DisplayChannels[c].ByteWidth) {
                                    case 2: maxValue = System.BitConverter.ToInt16(sampleData, sampleSize * index + sheet.DisplayChannels[c].PacketPosAllOnPP + sheet.DisplayChannels[c].ByteWidth); break;
                                    case 4: maxValue = System.BitConverter.ToInt32(sampleData, sampleSize * index + sheet.DisplayChannels[c].PacketPosAllOnPP + sheet.DisplayChannels[c].ByteWidth); break;
                                }
                            } else {
                                switch (sheet.DisplayChannels[c].ByteWidth) {
                                    case 2: minValue = System.BitConverter.ToInt16(sampleData, sampleSize * index + sheet.DisplayChannels[c].PacketPosPP); break;
                                    case 4: minValue = System.BitConverter.ToInt32(sampleData, sampleSize * index + sheet.DisplayChannels[c].PacketPosPP); break;
                                }
                                switch (sheet.DisplayChannels[c].ByteWidth) {
                                    case 2: maxValue = System.BitConverter.ToInt16(sampleData, sampleSize * index + sheet.DisplayChannels[c].PacketPosPP + sheet.DisplayChannels[c].ByteWidth); break;
                                    case 4: maxValue = System.BitConverter.ToInt32(sampleData, sampleSize * index + sheet.DisplayChannels[c].PacketPosPP + sheet.DisplayChannels[c].ByteWidth); break;
                                }
                            }

                            minValue = sheet.DisplayChannels[c].WaveInversion ? -minValue : minValue;
                            maxValue = sheet.DisplayChannels[c].WaveInversion ? -maxValue : maxValue;
                            if (minValue > sheet.DisplayChannels[c].ViewMaxWithGraph) minValue = sheet.DisplayChannels[c].ViewMaxWithGraph;
                            if (minValue < sheet.DisplayChannels[c].ViewMinWithGraph) minValue = sheet.DisplayChannels[c].ViewMinWithGraph;
                            if (maxValue > sheet.DisplayChannels[c].ViewMaxWithGraph) maxValue = sheet.DisplayChannels[c].ViewMaxWithGraph;
                            if (maxValue < sheet.DisplayChannels[c].ViewMinWithGraph) maxValue = sheet.DisplayChannels[c].ViewMinWithGraph;
                            if (minValue == maxValue) maxValue = maxValue - 1;

                            // 線を確定したらprevValueを更新
                            HighPathBuilder_YT.BeginFigure(xpos, prevValue);
                            // Each connector is its own open figure, drawn at the left edge of the
                            // current band.
                            HighPathBuilder_YT.AddLine(xpos, minValue);
                            HighPathBuilder_YT.EndFigure(CanvasFigureLoop.Open);

                            // Band for this sample, from xpos to xpos + 1 between min and max.
                            LowPathBuilder_YT.BeginFigure(xpos, minValue);
                            LowPathBuilder_YT.AddLine(xpos, maxValue);
                            LowPathBuilder_YT.AddLine(xpos + 1, maxValue);
                            LowPathBuilder_YT.AddLine(xpos + 1, minValue);
                            LowPathBuilder_YT.EndFigure(CanvasFigureLoop.Closed);

                            prevValue = minValue;

                            //Chマーク描く
                            if (chMarkPrinting) {
                                // Later marks are staggered: the mark numbered n is placed at
                                // sample 50 * n. With two marks already recorded, the next chosen
                                // channel gets its mark at index 100, so marks spread along the
                                // time axis instead of stacking at one x.
                                if ((c == chMarkIndex) && (chMarkCount * 50) == index) {// ch指定があるとき
                                    ch_pos_y[chMarkCount] = (minValue);
                                    ch_pos_x[chMarkCount] = xpos;
                                    markchannel[chMarkCount] = sheet.DisplayChannels[c];
                                    chMarkCount++;
                                    chMarkIndex++;
                                    // Same search for the next eligible channel as after the first
                                    // mark.
                                    int mm = chMarkIndex;
                                    for (; mm < sheet.ChannelCount; mm++) {
                                        if (GraphSetting.ConvertAreaName2GraphName(sheet.DisplayChannels[mm].AssignedAreaName, out GraphSetting.GraphName graphName) &&
                                            sheet.DisplayChannels[mm].ChannelVisibility && sheet.DisplayChannels[mm].Type != ModuleRA30_105Channel.CompareChType &&
                                            (int)graphName < ViewModel.GraphSetting_Monitor.DivisionNumber) {
                                            chMarkIndex = mm;
                                            break;
                                        }
                                    }
                                    if (mm == sheet.ChannelCount) {
                                        chMarkPrinting = false;
                                    }
                                }
                            }
                            // 何事も無ければインクリメントする
                            xpos++;
                        }

                        // The band geometry goes into PrintPauseYTGeometries and the connectors
                        // into PrintPauseYToverGeometries, the reverse of the compare branch. For
                        // these channels the drawing pass reads only PrintPauseYTGeometries.
                        PrintPauseYTGeometries[printYTgeo]?.Dispose();
                        PrintPauseYTGeometries[printYTgeo] = CanvasGeometry.CreatePath(LowPathBuilder_YT);
                        PrintPauseYToverGeometries[printYTgeo]?.Dispose();
                        PrintPauseYToverGeometries[printYTgeo] = CanvasGeometry.CreatePath(HighPathBuilder_YT);
                        // Every non-compare channel takes a slot here, whether visible or not, and
                        // the drawing pass does the same.
                        printYTgeo++;
                    }
                }
            }

            Matrix3x2 switchmirrormx = Matrix3x2.CreateScale(-1, 1);

            // Drawing pass: the whole session on PrintPauseCanvas runs while printLock is held.
            lock (printLock) {
                using (CanvasDrawingSession clds = PrintPauseCanvas.CreateDrawingSession()) {
                    Matrix3x2 drawMx = originalMx * moveMx * preMx * currentMx * switchmirrormx;                                                // mutiply changes the meaning and result !
                    Matrix3x2 mx0 = Matrix3x2.CreateScale(1, 1);
                    // The base transform rotates by 90 degrees and then shifts by 1728 along x. A
                    // point (x, y) lands at (1728 - y, x), so sample position runs down the page
                    // and values run leftward from x = 1728.
                    Matrix3x2 mx1 = Matrix3x2.CreateRotation((float)Math.PI / 2);
                    Matrix3x2 mx2 = Matrix3x2.CreateTranslation(1728f, 0);
                    clds.Transform = mx1 * mx2 * mx0;

                    // Restarts the slot index so the slots are walked in the order the build pass
                    // filled them.
                    printYTgeo = 0;

                    for (int c = 0; c < sheet.ChannelCount; c++) {
                        if (sheet.DisplayChannels[c].Type == ModuleRA30_105Channel.CompareChType) {
                            ModuleRA30_105Channel rafuCh = sheet.DisplayChannels[c] as ModuleRA30_105Channel;
                            bool[] chFlgs = new bool[Constant.maxDisplayChCountInOneRafuCh];
                            chFlgs = rafuCh.GetSignalVisibilityForYT();
                            // Recomputes each signal's band and visibility with the same formulas
                            // as the build pass, so a signal uses a slot only if it was given one
                            // there.
                            for (int j = 0; j < Constant.maxDisplayChCountInOneRafuCh; j++) {
                                // RA3000-105 1bitモードの時は(1)で、8bitモードの時は(2)にする。
                                double rDispViewMin; double rDispViewMax;
                                if (rafuCh.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit) { rDispViewMin = rafuCh.ViewPosition - rafuCh.ViewRange / 2; rDispViewMax = rDispViewMin + rafuCh.ViewRange * rafuCh.DispAmp; } // (1)
                                else { rDispViewMin = rafuCh.ViewPosition - rafuCh.ViewRange / 2 + rafuCh.ViewRange * (Constant.maxDisplayChCountInOneRafuCh - 1 - j) / Constant.maxDisplayChCountInOneRafuCh; rDispViewMax = rDispViewMin + rafuCh.ViewRange * rafuCh.DispAmp / Constant.maxDisplayChCountInOneRafuCh; } // (2)
                                if (chFlgs[j] && rDispViewMin <= 1.0 && rDispViewMax >= 0.0) {
                                    // Compare geometries already hold print coordinates, so they
                                    // are stroked as they are under the page rotation; the mark
                                    // blocks are outlined, not filled.
                                    clds.DrawGeometry(PrintPauseYTGeometries[printYTgeo], Colors.Black, (float)Constant.YTChartLienWidth, strokeStyle);
                                    clds.DrawGeometry(PrintPauseYToverGeometries[printYTgeo], Colors.Black, (float)Constant.YTChartLienWidth, strokeStyle);
                                    printYTgeo++;
                                }
                            }
                        } else {
                            // Non-compare channels always advance the slot index, matching the
                            // build pass, but are drawn only when visible.
                            if (sheet.DisplayChannels[c].GetChannelVisibilityForYT()) {
                                // mirrorはPrintPauseCanvas全体に対してかけたいので、originalMxにはmirrorを含めない
                                originalMx = new Matrix3x2(1, 0, 0, -sheet.DisplayChannels[c].PrintScale, 0, (1 - sheet.DisplayChannels[c].PrintZeropos) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin);
                                drawMx = originalMx;
                                // Each band is filled and then outlined with a 0.5-wide stroke.
                                clds.FillGeometry(PrintPauseYTGeometries[printYTgeo].Transform(drawMx), Colors.Black);
                                clds.DrawGeometry(PrintPauseYTGeometries[printYTgeo].Transform(drawMx), Colors.Black, 0.5f, strokeStyle);
                            }
                            printYTgeo++;
                        }
                    }
                    // ここからCHマークの描画
                    if (chMarkCount > 0) {
                        // Each recorded mark becomes a rounded box with a slot-channel label. For
                        // example, SlotNo 0 with ChNoForView 3 prints as "1-3".
                        for (int k = 0; k < chMarkCount; k++) {
                            int printzoom = 1;
                            chMarkPosY = ch_pos_y[k];
                            // printzoom is fixed at 1, so the divisions and products by it leave
                            // values unchanged. The mark's x is offset by the class-level
                            // printYtXpos.
                            chMarkPosX = ch_pos_x[k] + printYtXpos / printzoom;

                            Channel chtmp1 = markchannel[k];
                            String Text2 = (chtmp1.SlotNo + 1).ToString() + "-" + chtmp1.ChNoForView.ToString();

                            //　chMarkPosY・・・縦に調整されたlogic max, min位置　

                            float width_car = (float)Math.Ceiling((double)((chMarkPosY * chtmp1.PrintScale + chtmp1.PrintZeropos * Constant.PrintYTImageWidth + Constant.PrintChMarkMarginY) / Constant.PrintLineSpacing)) * Constant.PrintLineSpacing + (float)Constant.PrintYTBottomMargin;
                            // The box of width PrintChMarkWidth is centred 25 units after the
                            // recorded x. A start at or past PrintYTChartHeight wraps back by
                            // subtracting it once.
                            float width_CM = (chMarkPosX + 25 - Constant.PrintChMarkWidth / 2) * printzoom;
                            if (width_CM >= Constant.PrintYTChartHeight)        //越えた部分は、
                                width_CM -= (float)Constant.PrintYTChartHeight; // 18 - 19 - 20 -21 - 22 - 0 - pos のように進む
                            float length_CM = (float)Constant.PrintChMarkWidth * printzoom;

                            // width_car is the mark's value position rounded up to the next
                            // multiple of PrintLineSpacing, plus PrintYTBottomMargin; a raw
                            // position of 130 with a spacing of 24 rounds to 144. A mark is drawn
                            // only when width_car lies from PrintYTBottomMargin up to
                            // PrintYTChartWidth - PrintTextTopMargin.
                            if (width_car >= Constant.PrintYTBottomMargin && width_car < Constant.PrintYTChartWidth - Constant.PrintTextTopMargin) {
                                // ここはPrintYTPause.pngの絵に合わせて、PrintYTTextTopMarginを使っている。値自体は同じ。
                                clds.Transform = Matrix3x2.CreateScale(1, 1);
                                // Drawn with an identity transform, so the box is placed directly
                                // in page coordinates: x runs from width_car across one line
                                // spacing, and y runs from width_CM along the mark length.
                                clds.DrawRoundedRectangle((float)width_car, width_CM, (float)Constant.PrintLineSpacing, length_CM, (float)Constant.PrintChMarkRadius, (float)Constant.PrintChMarkRadius * printzoom / 0.8f, Colors.Black);
                                // The label is drawn under the rotated transform. Its y argument
                                // 1728 - width_car - PrintTextPosAdj + 1 maps back to page x =
                                // width_car + PrintTextPosAdj - 1, and its x centres the text
                                // within length_CM.
                                using (CanvasTextLayout textLayout = new CanvasTextLayout(printTmpCanvas, Text2, printScaleFormat, 50.0f, (float)Constant.PrintYTChartWidth)) {
                                    Matrix3x2 scalemx = Matrix3x2.CreateScale(1, printzoom);
                                    mx1 = Matrix3x2.CreateRotation((float)Math.PI / 2);
                                    mx2 = Matrix3x2.CreateTranslation(1728f, 0);
                                    clds.Transform = mx1 * mx2 * scalemx;
                                    clds.DrawTextLayout(textLayout, (width_CM + (float)(length_CM - textLayout.DrawBounds.Width * printzoom) / 2) / printzoom, 1728f - width_car - (float)Constant.PrintTextPosAdj + 1, Colors.Black);
                                    // Restores the base rotated transform for the next mark and
                                    // for the trigger marks that follow.
                                    clds.Transform = mx1 * mx2 * mx0;
                                }
                            }
                        }
                    }
                    // ここまでCHマークの描画

                    // TriggerMarkの描画
                    if (drawTrg && ViewModel.PrintTriggerMarkEnableMonitor) {
                        // Scans each sample's status byte, which is the second-to-last byte of the
                        // sample: for sample k it sits at (k + 1) * sampleSize - 2.
                        for (int k = 0; k < sampleCount; k++) {
                            byte dio32 = sampleData[((k + 1) * sampleSize) - 2];
                            // Bit 0 draws the mark shape with trgTextLayoutForPrint, and bit 1
                            // draws the same shape with markTextLayoutForPrint. Both sit at x = k
                            // + processShift, level with the waveform, with the text 7 units
                            // further on. A sample with both bits set gets both at the same spot.
                            if ((dio32 & (0x1)) != 0) {
                                // The shared mark shape is scaled to 1.25 wide and 0.8 tall,
                                // outlined and then filled, at the cross-page position set by
                                // PrintTriggerMarkPrintingLocation.
                                clds.DrawGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), k + Constant.YTChartHztPoint - sampleCount, (float)(Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj), Colors.Black);
                                clds.FillGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), k + Constant.YTChartHztPoint - sampleCount, (float)(Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj), Colors.Black);
                                clds.DrawTextLayout(trgTextLayoutForPrint, (float)(k + Constant.YTChartHztPoint - sampleCount + 7), (float)(Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj), Colors.Black);
                            }
                            if ((dio32 & (0x2)) != 0) {
                                clds.DrawGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), k + Constant.YTChartHztPoint - sampleCount, (float)(Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj), Colors.Black);
                                clds.FillGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), k + Constant.YTChartHztPoint - sampleCount, (float)(Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj), Colors.Black);
                                clds.DrawTextLayout(markTextLayoutForPrint, (float)(k + Constant.YTChartHztPoint - sampleCount + 7), (float)(Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj), Colors.Black);
                            }
                        }
                    }
                    // X-axis labels: the extra scale is applied after the rotation and stretches
                    // the sample axis, and the label text with it, by 1.25 on the page.
                    if(printXAxsis){
                        clds.Transform = Matrix3x2.Multiply(clds.Transform, Matrix3x2.CreateScale(1.0f, 1.25f));
                        for (int k = 0; k < Constant.YTChartHztPoint; k++) {
                            // A label is drawn wherever the running total printTotalSampleCount +
                            // k is a multiple of 500. With printTotalSampleCount 1200, that is k =
                            // 300 and k = 800 within the chart width.
                            if((printTotalSampleCount + k) % 500 == 0){
                                // The x argument is divided by 1.25 so that after the scale it
                                // lands at k - pos % 100; for pos 250 that is 50 units before k.
                                clds.DrawText(MainPageViewModel.GetXAxisScaleString(samplingTime, k, 1, ViewModel.DisplayRateX_Den), (float)(k - (pos % 100)) / 1.25f, (float)(Constant.PrintTextTopMargin + Constant.PrintLineSpacing * ViewModel.PrintXAxisPrintingLocation - Constant.PrintTextPosAdj), Colors.Black, printScaleFormat);
                            }
                        }
                    }
                }
            }
        
        }
    }
}
