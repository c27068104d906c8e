/*
 * Draws one block of packed samples onto the scrolling print canvas `printTmpCanvas`, with time
 * running down the Y axis and amplitude across X. Compare-type channels are drawn as eight
 * separate logic traces. Every other channel is drawn as a filled band between two values stored
 * per sample. After the waveforms, the method adds trigger and mark symbols, X-axis labels,
 * annotation text and page numbers. Most items are drawn twice: once at their position and once
 * shifted up by `Constant.PrintYTChartHeight`, so whatever runs off the bottom of the canvas
 * reappears at the top. The method reads `PrintYtXpos`, `PrintTotalSampleCount`,
 * `printStartSamplePos` and `printXRateNum` but never changes them. It writes `ReqPrintAnotation`
 * and `chMarkPosX/Y`, and in pdfMode it also fills `addInfoDrawList2` and `reDrawTrgMrkInfos2`.
 */
using MathNet.Numerics;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Brushes;
using Microsoft.Graphics.Canvas.Geometry;
using Microsoft.Graphics.Canvas.Text;
using Omniace.Models;
using Omniace.Modules;
using Omniace.ViewModels;
using Prism.Mvvm;
using System;
using System.Linq;
using System.Numerics;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    /// <summary>
    /// YTカーソル用
    /// </summary>
    public partial class YTCursorManager : BindableBase
    {
        /// <summary>
        /// Each sample is `sampleSize` bytes long, and a channel's fields sit at `PacketPosPP`, or
        /// at `PacketPosAllOnPP` when monitorMode is set. `tscale` multiplied by `printXRateNum` is
        /// the height in pixels of one sample step. When pdfMode is set, the brush is taken from
        /// the PDF colour table, and labels, channel marks and trigger marks are handed to lists
        /// instead of being fully drawn.
        /// </summary>
        private void PrintYTChartDrawScrollPP_ForEnlarge(byte[] sampleData, uint sampleCount, int sampleSize, Sheet sheet, bool monitorMode, float tscale, SamplingTime samplingTime, bool PrintXAxsis,
            long memTrgPos, bool trgMarkEnable, bool pdfMode = false)
        {
            // `sampleCount` is a uint and `sampleSize` is an int, so C# multiplies them as long
            // and the product cannot overflow. If `sampleCount` is zero, this check passes and the
            // next line returns.
            if (sampleData.Length < sampleCount * sampleSize) return;
            if (sampleCount <= 0) return;

            StartChMarkPrint(sheet);
            // The flag is read from the playback or the monitor setting, depending on `forSaisei`.
            // It gates the channel marks drawn in the reverse pass further down.
            chMarkPrinting = forSaisei ? ViewModel.PrintChMarkEnabledSaisei : ViewModel.PrintChMarkEnabledMonitor;

            // Only one holder of `PrintLock` draws at a time. Everything that uses the drawing
            // session stays inside this lock.
            lock (PrintLock)
            {
                // The drawing session is disposed at the end of the using block, which ends
                // drawing on `printTmpCanvas`. Every transform set on `ds` below must be reset
                // before that point.
                using (var ds = printTmpCanvas.CreateDrawingSession())
                {
                    //↓ここから印刷描画処理------------------------------------------------
                    float PrintPagePosition = 0;
                    // `tmpf` is shared by all channels and passes. If `ByteWidth` is neither 2 nor
                    // 4, the switch statements below leave it holding whatever value was read
                    // last.
                    float tmpf = 0;
                    float minf, maxf, startf, endf;
                    float baseVal = 0;

                    // Channels are drawn in `DisplayChannels` order, so a later channel paints
                    // over an earlier one where they overlap.
                    for (int ch = 0; ch < sheet.ChannelCount; ch++)
                    {
                        ICanvasBrush brush;
                        // In pdfMode, each channel gets a new solid brush in its PDF colour. In
                        // printer mode, all channels share `waveFillBrush`.
                        if (pdfMode) brush = new CanvasSolidColorBrush(device, RA3100Structure.ConvertChannelColorForPDF(sheet.DisplayChannels[ch].ChannelColorIndex)); else brush = waveFillBrush;//印刷するチャンネルのブラシを取得
                        // Compare-type channels hold eight logic signals in one byte. Each bit
                        // becomes its own stepped trace with its own position and scale.
                        if (sheet.DisplayChannels[ch].Type == ModuleRA30_105Channel.CompareChType) //Toggle
                        {
                            var dataModule = sheet.DisplayChannels[ch] as ModuleRA30_105Channel;
                            bool[] disp = new bool[8];
                            // The visibility array is indexed by bit number 0–7. A false entry
                            // skips that bit in the loop below.
                            disp = dataModule.GetSignalVisibilityForYT();//表示するのは①PrintHandlerで既に印刷してあるか②unchecked状態にあるか(7-8です

                            for (int i = 0; i < 8; i++)
                            {
                                double start, end;

                                // `start` and `end` are the bit band's lower and upper edges,
                                // measured in the same units as `ViewPosition` and `ViewRange`. In
                                // the 1bit setting, every bit uses the whole view range.
                                if (dataModule.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit) //1bitオフセット非対応：すべてrange/conv
                                {
                                    start = dataModule.ViewPosition - dataModule.ViewRange / 2;
                                    end = start + dataModule.ViewRange * dataModule.DispAmp;
                                }
                                else
                                {
                                    // Bit i is placed in slot (7 − i) of eight equal slices. For
                                    // example, with ViewPosition 0.5, ViewRange 1 and DispAmp 1,
                                    // bit 0 gets start = 0 + 7/8 = 0.875 and end = 1.0, and bit 7
                                    // gets start 0 and end 0.125.
                                    start = dataModule.ViewPosition - dataModule.ViewRange / 2 + dataModule.ViewRange * (7 - i) / 8;
                                    end = start + dataModule.ViewRange * dataModule.DispAmp / 8;
                                }
                                // A bit is skipped when it is hidden, or when its band lies
                                // completely above 1 or below 0, which means no part of it falls
                                // in the visible window.
                                if (!disp[i] || start > 1d || end < 0) continue;

                                // Each bit trace restarts at the page position of the block. The
                                // analog branch instead starts at 0 and applies `PrintYtXpos`
                                // through its geometry transform.
                                PrintPagePosition = PrintYtXpos;
                                byte rawVal = 0;
                                byte rawValCriteria = 0;
                                byte currBit = 0;
                                int prevVal;
                                // This is the width of one bit slot, one eighth of the printable
                                // image width. In the 1bit setting it is multiplied by the
                                // channel's `PrintScale`.
                                float signalAmp = Constant.PrintYTImageWidth / 8;

                                Area assignedArea = dataModule.AssignedArea;//印刷エリアの取得
                                // In the 1bit setting, each bit has its own assigned area.
                                // Otherwise all eight bits share the module's area. The default
                                // case cannot be reached because i only runs from 0 to 7.
                                if(dataModule.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                {
                                    switch (i)
                                    {
                                        case 0:assignedArea = dataModule.ChannelCh1AssignedArea;break;
                                        case 1: assignedArea = dataModule.ChannelCh2AssignedArea; break;
                                        case 2: assignedArea = dataModule.ChannelCh3AssignedArea; break;
                                        case 3: assignedArea = dataModule.ChannelCh4AssignedArea; break;
                                        case 4: assignedArea = dataModule.ChannelCh5AssignedArea; break;
                                        case 5: assignedArea = dataModule.ChannelCh6AssignedArea; break;
                                        case 6: assignedArea = dataModule.ChannelCh7AssignedArea; break;
                                        case 7: assignedArea = dataModule.ChannelCh8AssignedArea; break;
                                        default: assignedArea = dataModule.ChannelCh1AssignedArea;break;
                                    }
                                }
                                var assignedAreaWidth = assignedArea.RowNumber * Constant.PrintLineHeight + 2; //-2を+2に変更 20211018
                                // Rows are counted from the far edge of the text area. For
                                // example, RowRangeOffset 0 and RowNumber 2 give a start of
                                // (PrintTextLineCount − 2) line heights above the bottom margin,
                                // minus one pixel. That is one pixel earlier than the +2 in the
                                // width above, so the span extends one pixel past each side of its
                                // rows.
                                var assignedAreaPosition = (Constant.PrintTextLineCount - assignedArea.RowRangeOffset - assignedArea.RowNumber) * Constant.PrintLineHeight + Constant.PrintYTBottomMargin-1;
                                // The rectangle spans the whole chart height along time (X of the
                                // rect) and the area's span across amplitude (Y of the rect),
                                // matching the rotated layout used by the drawing calls.
                                Rect assignedAreaRect = new Rect(0, assignedAreaPosition, Constant.PrintYTChartHeight, assignedAreaWidth);
                                
                                // Sample 0's state byte for this channel is read here. Bit i of it
                                // is the signal's current level.
                                if (monitorMode)
                                {
                                    rawVal = sampleData[sheet.DisplayChannels[ch].PacketPosAllOnPP];
                                }
                                else
                                {
                                    rawVal = sampleData[sheet.DisplayChannels[ch].PacketPosPP];
                                }

                                // The criteria byte sits `2 × ByteWidth` bytes after the state
                                // byte within the same sample. When bit i of it is set, the whole
                                // band for that step is filled.
                                if (monitorMode)
                                {
                                    rawValCriteria = sampleData[sheet.DisplayChannels[ch].PacketPosAllOnPP + sheet.DisplayChannels[ch].ByteWidth * 2];
                                }
                                else
                                {
                                    rawValCriteria = sampleData[sheet.DisplayChannels[ch].PacketPosPP + sheet.DisplayChannels[ch].ByteWidth * 2];
                                }

                                // Only while `firstPrintFlg` is set is sample 0 drawn, as a
                                // half-height step. After that, sample 0 only provides the
                                // starting level for change detection.
                                if (firstPrintFlg)
                                {
                                    minf = PrintPagePosition;
                                    maxf = PrintPagePosition + tscale * printXRateNum;
                                    currBit = (byte)((rawVal & (1 << i)) >> (i)); ;
                                    int bitCriteria = (rawValCriteria & (1 << i)) >> (i);
                                    minf = PrintPagePosition;
                                    maxf = PrintPagePosition + tscale * printXRateNum / 2;

                                    if (dataModule.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                    {
                                        // `startf` and `endf` are the two amplitude edges of the
                                        // bit's slot, and `baseVal` is the edge that matches the
                                        // current bit. For example, with i = 0, signalAmp = S,
                                        // PrintScale 1, PrintZeropos 0 and DispAmp 1, startf = 7S
                                        // + margin and endf = 8S + margin, and a set bit puts
                                        // baseVal at 8S + margin.
                                        startf = (7 - i) * signalAmp * sheet.DisplayChannels[ch].PrintScale + sheet.DisplayChannels[ch].PrintZeropos * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
                                        endf = ((7 - i) * signalAmp + signalAmp * (float)dataModule.DispAmp) * sheet.DisplayChannels[ch].PrintScale + sheet.DisplayChannels[ch].PrintZeropos * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
                                        baseVal = ((7 - i) * signalAmp + (currBit) * signalAmp * (float)dataModule.DispAmp) * sheet.DisplayChannels[ch].PrintScale + sheet.DisplayChannels[ch].PrintZeropos * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
                                    }
                                    else
                                    {
                                        // Outside the 1bit setting, each bit has its own zero
                                        // position and scale, given as fractions of
                                        // `PrintYTImageWidth`. Bit i's slot runs from zeropos[i]
                                        // to zeropos[i] + DispAmp × scale[i].
                                        startf = (float)dataModule.ChannelPrintZeropos[i] * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
                                        endf = ((float)dataModule.ChannelPrintZeropos[i] + (float)dataModule.DispAmp * dataModule.ChannelPrintScale[i]) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
                                        baseVal = ((float)dataModule.ChannelPrintZeropos[i] + (float)dataModule.DispAmp * dataModule.ChannelPrintScale[i] * currBit)
                                            * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
                                    }

                                    // All three amplitude values are adjusted against the
                                    // assigned-area rectangle by `UctlYt.LimitDrawLogic` before
                                    // drawing, so every bit stays tied to its own rows.
                                    startf = UctlYt.LimitDrawLogic(startf, assignedAreaRect);
                                    endf = UctlYt.LimitDrawLogic(endf, assignedAreaRect);
                                    baseVal = UctlYt.LimitDrawLogic(baseVal, assignedAreaRect);

                                    // A 2-pixel line is drawn along the time axis at the bit's
                                    // level, covering the step from minf to maxf.
                                    ds.DrawLine((baseVal), minf, (baseVal), maxf, brush, 2);
                                    // The same segment is drawn again one chart height earlier, so
                                    // that a step crossing the bottom edge of the canvas also
                                    // appears at the top.
                                    ds.DrawLine((baseVal), minf - Constant.PrintYTChartHeight, (baseVal), maxf - Constant.PrintYTChartHeight, brush, 2);

                                    // When the criteria bit is set, a line as thick as one sample
                                    // step is drawn across the slot from startf to endf. This
                                    // fills the whole cell for the step.
                                    if (bitCriteria == 1)
                                    {
                                        ds.DrawLine((startf), minf, (endf), minf, brush, tscale * printXRateNum);
                                        ds.DrawLine((startf), minf - Constant.PrintYTChartHeight, (endf), minf - Constant.PrintYTChartHeight, brush, tscale * printXRateNum);
                                    }
                                }
                                // Moves past the half step of sample 0, so that sample 1 begins
                                // half a step below the block start.
                                PrintPagePosition += tscale * printXRateNum / 2;
                                prevVal = (rawVal & (1 << i)) >> (i);


                                // The loop runs from 1 to `sampleCount` inclusive, so it reads
                                // `sampleCount` samples after sample 0.
                                for (int i2 = 1; i2 <= sampleCount; i2++)//連結線の描画
                                {
                                    if (monitorMode)
                                    {
                                        rawVal = sampleData[sampleSize * i2 + sheet.DisplayChannels[ch].PacketPosAllOnPP];
                                    }
                                    else
                                    {
                                        rawVal = sampleData[sampleSize * i2 + sheet.DisplayChannels[ch].PacketPosPP];
                                    }

                                    if (monitorMode)
                                    {
                                        rawValCriteria = sampleData[sampleSize * i2 + sheet.DisplayChannels[ch].PacketPosAllOnPP + sheet.DisplayChannels[ch].ByteWidth * 2];
                                    }
                                    else
                                    {
                                        rawValCriteria = sampleData[sampleSize * i2 + sheet.DisplayChannels[ch].PacketPosPP + sheet.DisplayChannels[ch].ByteWidth * 2];
                                    }


                                    currBit = (byte)((rawVal & (1 << i)) >> (i)); ;
                                    int bitCriteria = (rawValCriteria & (1 << i)) >> (i);
                                    minf = PrintPagePosition;
                                    maxf = PrintPagePosition + tscale * printXRateNum;

                                    if (dataModule.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                    {
                                        startf = (7 - i) * signalAmp * sheet.DisplayChannels[ch].PrintScale + sheet.DisplayChannels[ch].PrintZeropos * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
                                        endf = ((7 - i) * signalAmp + signalAmp * (float)dataModule.DispAmp) * sheet.DisplayChannels[ch].PrintScale + sheet.DisplayChannels[ch].PrintZeropos * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
                                        baseVal = ((7 - i) * signalAmp + (currBit) * signalAmp * (float)dataModule.DispAmp) * sheet.DisplayChannels[ch].PrintScale + sheet.DisplayChannels[ch].PrintZeropos * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
                                    }
                                    else
                                    {
                                        startf = (float)dataModule.ChannelPrintZeropos[i] * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
                                        endf = ((float)dataModule.ChannelPrintZeropos[i] + (float)dataModule.DispAmp * dataModule.ChannelPrintScale[i]) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
                                        baseVal = ((float)dataModule.ChannelPrintZeropos[i] + (float)dataModule.DispAmp * dataModule.ChannelPrintScale[i] * currBit)
                                            * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
                                    }

                                    startf = UctlYt.LimitDrawLogic(startf, assignedAreaRect);
                                    endf = UctlYt.LimitDrawLogic(endf, assignedAreaRect);
                                    baseVal = UctlYt.LimitDrawLogic(baseVal, assignedAreaRect);
                                    ds.DrawLine((baseVal), minf, (baseVal), maxf, brush, 2);
                                    ds.DrawLine((baseVal), minf - Constant.PrintYTChartHeight, (baseVal), maxf - Constant.PrintYTChartHeight, brush, 2);

                                    // The cell is filled when the criteria bit is set, or when the
                                    // bit differs from the previous sample. A change therefore
                                    // shows up as a full-width bar across the slot. The bar is
                                    // centred on the step's midpoint and is one step thick.
                                    if (bitCriteria == 1 || currBit != prevVal)
                                    {
                                        ds.DrawLine((startf), PrintPagePosition + tscale * printXRateNum / 2, (endf), PrintPagePosition + tscale * printXRateNum / 2, brush, tscale * printXRateNum);
                                        ds.DrawLine((startf), PrintPagePosition + tscale * printXRateNum / 2 - Constant.PrintYTChartHeight, (endf), PrintPagePosition + tscale * printXRateNum / 2 - Constant.PrintYTChartHeight, brush, tscale * printXRateNum);
                                    }

                                    // Each sample after sample 0 takes one full step of `tscale ×
                                    // printXRateNum` pixels.
                                    PrintPagePosition += tscale * printXRateNum;

                                    prevVal = currBit;


                                    // When the position reaches the chart height, it is set back
                                    // to half a step instead of being reduced by the chart height.
                                    if (PrintPagePosition >= Constant.PrintYTChartHeight)
                                    {
                                        PrintPagePosition = tscale * printXRateNum / 2;
                                    }
                                }
                            }
                        }
                        else//Tggle以外
                        {
                            // Non-compare channels are drawn as a closed band. A forward pass
                            // traces the value at offset 0, and a reverse pass traces the value at
                            // offset `ByteWidth`. The outline is built in raw units: value along X
                            // and sample index along Y.
                            PrintPagePosition = 0;
                            int i;

                            // The path builder collects both passes into a single figure. It is
                            // converted to a geometry only if the channel is visible.
                            using (var ptb = new CanvasPathBuilder(printTmpCanvas))
                            {
                                //印刷。時間方向に跨がるごとに線かくのではなく、繋がった状態をシートに
                                if (monitorMode)
                                {
                                    // The value is read as a 2-byte or 4-byte integer, depending
                                    // on `ByteWidth`.
                                    switch (sheet.DisplayChannels[ch].ByteWidth)
                                    {
                                        case 2: tmpf = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[ch].PacketPosAllOnPP); break;//int
                                        case 4: tmpf = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[ch].PacketPosAllOnPP); break;//uint
                                    }
                                }
                                else
                                {
                                    switch (sheet.DisplayChannels[ch].ByteWidth)
                                    {
                                        case 2: tmpf = BitConverter.ToInt16(sampleData, sheet.DisplayChannels[ch].PacketPosPP); break;//int
                                        case 4: tmpf = BitConverter.ToInt32(sampleData, sheet.DisplayChannels[ch].PacketPosPP); break;//uint
                                    }
                                }

                                // The sign is flipped first and then the value is clamped. For
                                // example, a raw value of 500 with inversion on and
                                // ViewMinWithGraph −400 becomes −400.
                                tmpf = sheet.DisplayChannels[ch].WaveInversion ? -tmpf : tmpf;
                                if (tmpf > sheet.DisplayChannels[ch].ViewMaxWithGraph) tmpf = sheet.DisplayChannels[ch].ViewMaxWithGraph;
                                if (tmpf < sheet.DisplayChannels[ch].ViewMinWithGraph) tmpf = sheet.DisplayChannels[ch].ViewMinWithGraph;
                                // Sample 0 takes only the first half step (Y 0 to 0.5), which
                                // matches the half step used in the compare branch.
                                ptb.BeginFigure(tmpf, PrintPagePosition);
                                ptb.AddLine(tmpf, PrintPagePosition + 0.5f);
                                PrintPagePosition += 0.5f;

                                // Each sample adds a vertical run from its start row to one row
                                // later. For N = 2 the forward edge covers Y 0–0.5 with v0, Y
                                // 0.5–1.5 with v1 and Y 1.5–2.5 with v2.
                                for (i = 1; i <= sampleCount; i++)//連結線の描画
                                {
                                    if (monitorMode)
                                    {
                                        switch (sheet.DisplayChannels[ch].ByteWidth)
                                        {
                                            case 2: tmpf = BitConverter.ToInt16(sampleData, sampleSize * i + sheet.DisplayChannels[ch].PacketPosAllOnPP); break;//int
                                            case 4: tmpf = BitConverter.ToInt32(sampleData, sampleSize * i + sheet.DisplayChannels[ch].PacketPosAllOnPP); break;//uint
                                        }
                                    }
                                    else
                                    {
                                        switch (sheet.DisplayChannels[ch].ByteWidth)
                                        {
                                            case 2: tmpf = BitConverter.ToInt16(sampleData, sampleSize * i + sheet.DisplayChannels[ch].PacketPosPP); break;//int
                                            case 4: tmpf = BitConverter.ToInt32(sampleData, sampleSize * i + sheet.DisplayChannels[ch].PacketPosPP); break;//uint  
                                        }
                                    }


                                    tmpf = sheet.DisplayChannels[ch].WaveInversion ? -tmpf : tmpf;
                                    if (tmpf > sheet.DisplayChannels[ch].ViewMaxWithGraph) tmpf = sheet.DisplayChannels[ch].ViewMaxWithGraph;
                                    if (tmpf < sheet.DisplayChannels[ch].ViewMinWithGraph) tmpf = sheet.DisplayChannels[ch].ViewMinWithGraph;
                                    ptb.AddLine(tmpf, PrintPagePosition);
                                    ptb.AddLine(tmpf, PrintPagePosition + 1);
                                    PrintPagePosition += 1;
                                }

                                // The reverse pass walks back from `sampleCount` to 0 using the
                                // second value of each sample. For N = 2 it covers Y 2.5–1.5 with
                                // w2, Y 1.5–0.5 with w1 and Y 0.5–0 with w0, which returns the
                                // outline to its start.
                                for (i = (int)sampleCount; i >= 0; i--)
                                {
                                    float lineWidth = 1;
                                    // Sample 0 gets only half a step here as well, so the reverse
                                    // edge ends exactly at Y 0 where the figure began.
                                    if (i == 0) lineWidth = 0.5f;

                                    if (monitorMode)
                                    {
                                        switch (sheet.DisplayChannels[ch].ByteWidth)
                                        {
                                            case 2: tmpf = BitConverter.ToInt16(sampleData, sampleSize * i + sheet.DisplayChannels[ch].PacketPosAllOnPP + sheet.DisplayChannels[ch].ByteWidth); break;//int
                                            case 4: tmpf = BitConverter.ToInt32(sampleData, sampleSize * i + sheet.DisplayChannels[ch].PacketPosAllOnPP + sheet.DisplayChannels[ch].ByteWidth); break;//uint
                                        }
                                    }
                                    else
                                    {
                                        switch (sheet.DisplayChannels[ch].ByteWidth)
                                        {
                                            case 2: tmpf = BitConverter.ToInt16(sampleData, sampleSize * i + sheet.DisplayChannels[ch].PacketPosPP + sheet.DisplayChannels[ch].ByteWidth); break;//int
                                            case 4: tmpf = BitConverter.ToInt32(sampleData, sampleSize * i + sheet.DisplayChannels[ch].PacketPosPP + sheet.DisplayChannels[ch].ByteWidth); break;//uint  
                                        }
                                    }

                                    tmpf = sheet.DisplayChannels[ch].WaveInversion ? -tmpf : tmpf;
                                    if (tmpf > sheet.DisplayChannels[ch].ViewMaxWithGraph) tmpf = sheet.DisplayChannels[ch].ViewMaxWithGraph;
                                    if (tmpf < sheet.DisplayChannels[ch].ViewMinWithGraph) tmpf = sheet.DisplayChannels[ch].ViewMinWithGraph;
                                    ptb.AddLine(tmpf, PrintPagePosition);
                                    ptb.AddLine(tmpf, PrintPagePosition - lineWidth);

                                    //チャンネルマーク追加20180823
                                    if (chMarkPrinting && ChMarkChannelNo[ch] >= 0 && (PrintTotalSampleCount - AnnotationAdjustSampleCount + i - 1) % (Constant.PrintAnotaionInterval / printXRateNum) == ChMarkChannelNo[ch] * 50 / printXRateNum && i > 0)
                                    {
                                        // This runs when channel marks are enabled, the channel
                                        // has a mark number, i > 0, and the shifted sample count
                                        // (reduced by `AnnotationAdjustSampleCount`) lands on that
                                        // channel's offset within each annotation interval.
                                        // Because of the offset `ChMarkChannelNo × 50 /
                                        // printXRateNum`, marks for different channels are
                                        // staggered along the time axis.
                                        float sampleCurrentTmpf=0;
                                        //previous sample
                                        if (monitorMode)
                                        {
                                            switch (sheet.DisplayChannels[ch].ByteWidth)
                                            {
                                                case 2: sampleCurrentTmpf = BitConverter.ToInt16(sampleData, sampleSize * (i - 1) + sheet.DisplayChannels[ch].PacketPosAllOnPP + sheet.DisplayChannels[ch].ByteWidth); break;//int
                                                case 4: sampleCurrentTmpf = BitConverter.ToInt32(sampleData, sampleSize * (i - 1) + sheet.DisplayChannels[ch].PacketPosAllOnPP + sheet.DisplayChannels[ch].ByteWidth); break;//uint
                                            }
                                        }
                                        else
                                        {
                                            switch (sheet.DisplayChannels[ch].ByteWidth)
                                            {
                                                case 2: sampleCurrentTmpf = BitConverter.ToInt16(sampleData, sampleSize * (i - 1) + sheet.DisplayChannels[ch].PacketPosPP + sheet.DisplayChannels[ch].ByteWidth); break;//int
                                                case 4: sampleCurrentTmpf = BitConverter.ToInt32(sampleData, sampleSize * (i - 1) + sheet.DisplayChannels[ch].PacketPosPP + sheet.DisplayChannels[ch].ByteWidth); break;//uint
                                            }
                                        }
                                        sampleCurrentTmpf = sheet.DisplayChannels[ch].WaveInversion ? -sampleCurrentTmpf : sampleCurrentTmpf;
                                        if (sampleCurrentTmpf > sheet.DisplayChannels[ch].ViewMaxWithGraph) sampleCurrentTmpf = sheet.DisplayChannels[ch].ViewMaxWithGraph;
                                        if (sampleCurrentTmpf < sheet.DisplayChannels[ch].ViewMinWithGraph) sampleCurrentTmpf = sheet.DisplayChannels[ch].ViewMinWithGraph;


                                        // If the channel's offset divides evenly by the rate, the
                                        // mark uses sample i − 1's second value at that sample's
                                        // position. Otherwise it uses sample i's value, moved half
                                        // a rate step later.
                                        if (ChMarkChannelNo[ch] * 50 % printXRateNum == 0)
                                        {
                                            chMarkPosY = sampleCurrentTmpf; chMarkPosX = (i - 1) * printXRateNum + PrintYtXpos / tscale;
                                        }
                                        else
                                        {
                                            chMarkPosY = tmpf; chMarkPosX = (i - 1) * printXRateNum + PrintYtXpos / tscale + printXRateNum / 2;//前後を使って対象を決定
                                        }

                                        // The label is the one-based slot number, a hyphen and the
                                        // channel number. For example, SlotNo 0 and ChNoForView 3
                                        // give "1-3". The Y position on the next line is rounded
                                        // up to a multiple of `PrintLineSpacing`. For example, a
                                        // scaled value of 25 with a spacing of 10 snaps to 30,
                                        // plus the bottom margin.
                                        string chMarkText = (sheet.DisplayChannels[ch].SlotNo + 1).ToString() + "-" + sheet.DisplayChannels[ch].ChNoForView;
                                        //印刷マークの描画。見づらければこの分のY位置調整
                                        float chMarkPosYPrint = (float)(Math.Ceiling((chMarkPosY * sheet.DisplayChannels[ch].PrintScale + sheet.DisplayChannels[ch].PrintZeropos * (float)Constant.PrintYTImageWidth + Constant.PrintChMarkMarginY) / ((float)Constant.PrintLineSpacing))) * ((float)Constant.PrintLineSpacing) + Constant.PrintYTBottomMargin;
                                        // The X position is turned into page pixels by `tscale`
                                        // and centred on the mark's width, 25 units after
                                        // `chMarkPosX`.
                                        float chMarkPosXPrint = (chMarkPosX + 25 - Constant.PrintChMarkWidth / 2) * tscale;
                                        float chMarkWidthPrint = Constant.PrintChMarkWidth * tscale;

                                        // A mark is placed only if its snapped Y position falls
                                        // between the bottom margin and the chart width minus the
                                        // text top margin.
                                        if (chMarkPosYPrint >= Constant.PrintYTBottomMargin && chMarkPosYPrint < Constant.PrintYTChartWidth - Constant.PrintTextTopMargin)
                                        {
                                            if (pdfMode)
                                            {
                                                // In pdfMode only the position and text are
                                                // recorded. The box and the label are left to the
                                                // code that consumes `addInfoDrawList2`.
                                                addInfoDrawList2.Add(new AdditionalInfoDrawInfo(chMarkPosYPrint, chMarkPosXPrint, AdditionalInfoDrawInfo.TypeEnum.ChMark, chMarkText));
                                            }
                                            else
                                            {
                                                // The rounded box is drawn at the mark position and
                                                // again one chart height earlier, so that it also
                                                // shows up after wrapping.
                                                ds.DrawRoundedRectangle(chMarkPosYPrint, chMarkPosXPrint, Constant.PrintLineSpacing, chMarkWidthPrint, Constant.PrintChMarkRadius, Constant.PrintChMarkRadius * tscale / 0.8f /*横座標だけ縮尺補正ありを想定し、調整値が残ってしまっているため修正*/, Colors.Black);
                                                ds.DrawRoundedRectangle(chMarkPosYPrint, chMarkPosXPrint - Constant.PrintYTChartHeight, Constant.PrintLineSpacing, chMarkWidthPrint, Constant.PrintChMarkRadius, Constant.PrintChMarkRadius * tscale / 0.8f, Colors.Black);

                                                // The layout is created for each mark and disposed
                                                // right after both copies of the text have been
                                                // drawn.
                                                using (var chMarkTextLayout = new CanvasTextLayout(printTmpCanvas, chMarkText, printScaleFormat, 50, Constant.PrintYTChartWidth))
                                                {
                                                    Matrix3x2 scale = Matrix3x2.CreateScale(1, tscale);
                                                    Matrix3x2 rotation = Matrix3x2.CreateRotation((float)(Math.PI / 2));
                                                    Matrix3x2 transfer = Matrix3x2.CreateTranslation(1728, 0);

                                                    // System.Numerics multiplies row vectors, so points
                                                    // are rotated 90° first, then shifted by 1728 along
                                                    // X, then scaled by `tscale` along Y. A call at (u,
                                                    // v) therefore lands at X = 1728 − v and Y = u ×
                                                    // tscale. That is why X is divided by `tscale` and Y
                                                    // is given as 1728 minus the target position.
                                                    ds.Transform = rotation * transfer * scale;
                                                    ds.DrawTextLayout(chMarkTextLayout, (chMarkPosXPrint + (chMarkWidthPrint - (float)chMarkTextLayout.DrawBounds.Width * tscale) / 2 /*テキストの横幅広い場合用*/) / tscale, (1728 - chMarkPosYPrint - Constant.PrintTextPosAdj) + 1, Colors.Black);
                                                    ds.DrawTextLayout(chMarkTextLayout, (chMarkPosXPrint + (chMarkWidthPrint - (float)chMarkTextLayout.DrawBounds.Width * tscale) / 2 /*テキストの横幅広い場合用*/ - Constant.PrintYTChartHeight) / tscale, (1728 - chMarkPosYPrint - Constant.PrintTextPosAdj) + 1, Colors.Black);
                                                    // The identity transform is restored so that the
                                                    // band geometry drawn next is not rotated.
                                                    ds.Transform = Matrix3x2.CreateScale(1, 1);
                                                }
                                            }
                                        }
                                    }
                                    PrintPagePosition -= 1;
                                }

                                // Closing the figure joins the end of the reverse pass to the
                                // start of the forward pass, which produces a fillable band.
                                ptb.EndFigure(CanvasFigureLoop.Closed);
                                // The band is only filled when the channel is visible, but the
                                // channel marks above were placed regardless of this check.
                                if (sheet.DisplayChannels[ch].GetChannelVisibilityForYT())
                                {

                                    using (var geom = CanvasGeometry.CreatePath(ptb))
                                    {
                                        //印刷に対しフィットしていないので、sheetのゲイン等設定も加味して最終調整
                                        ds.FillGeometry(geom.Transform(new Matrix3x2((float)sheet.DisplayChannels[ch].PrintScale, 0, 0, tscale * printXRateNum, sheet.DisplayChannels[ch].PrintZeropos * (float)Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, PrintYtXpos)), brush);
                                        // The transform maps raw X to value × PrintScale + zero
                                        // offset, and raw Y to index × `tscale` × `printXRateNum`
                                        // + `PrintYtXpos`. It is filled first and then outlined
                                        // with `PrintLineBoldValue`, so even a flat band shows up
                                        // as a visible line.
                                        ds.DrawGeometry(geom.Transform(new Matrix3x2((float)sheet.DisplayChannels[ch].PrintScale, 0, 0, tscale * printXRateNum, sheet.DisplayChannels[ch].PrintZeropos * (float)Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, PrintYtXpos)), brush, (float)Constant.PrintLineBoldValue, strokeStyle);
                                        // A second copy is drawn only if the block ends at or past
                                        // the chart height. It is shifted up by the chart height
                                        // so that the part past the edge appears at the top. In
                                        // pdfMode no copy is drawn.
                                        if (PrintYtXpos + (float)sampleCount * tscale * printXRateNum >= Constant.PrintYTChartHeight && !pdfMode)
                                        {
                                            ds.FillGeometry(geom.Transform(new Matrix3x2((float)sheet.DisplayChannels[ch].PrintScale, 0, 0, tscale * printXRateNum, sheet.DisplayChannels[ch].PrintZeropos * (float)Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, PrintYtXpos - Constant.PrintYTChartHeight)), brush);
                                            ds.DrawGeometry(geom.Transform(new Matrix3x2((float)sheet.DisplayChannels[ch].PrintScale, 0, 0, tscale * printXRateNum, sheet.DisplayChannels[ch].PrintZeropos * (float)Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin, PrintYtXpos - Constant.PrintYTChartHeight)), brush, (float)Constant.PrintLineBoldValue, strokeStyle);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //トリガーマーク、印字マーク
                    var scale2 = Matrix3x2.CreateScale(1, tscale);
                    // This uses the same rotate, shift and scale transform as the channel-mark
                    // text, so mark positions below are given as page position ÷ `tscale`.
                    var rotation2 = Matrix3x2.CreateRotation((float)(Math.PI / 2));
                    var transfer2 = Matrix3x2.CreateTranslation(1728, 0);

                    // The rotated transform stays active for the trigger marks and the X-axis
                    // labels. It is reset only after both loops have finished.
                    ds.Transform = rotation2 * transfer2 * scale2;

                    // These marks loop over indices 0 to `sampleCount` − 1, which is one sample
                    // fewer than the waveform loops use.
                    for (int i = 0; i < sampleCount; i++)
                    {
                        if (ViewModel.PrintTriggerMarkEnable)
                        {
                            // The marker flags are read from the second-to-last byte of sample i,
                            // that is, from the last bytes of each sample record.
                            byte btn = sampleData[(i + 1) * sampleSize - 2];

                            // Bit 0 of the flag byte draws the trigger symbol with its text
                            // layout. Bit 1 draws the same symbol with the mark text.
                            if ((btn & 0x01) != 0)
                            {
                                // This is the sample's position along time in page pixels. It is
                                // divided by `tscale` because the transform multiplies by it
                                // again.
                                float markPosInPage = PrintYtXpos + (i) * tscale * printXRateNum;
                                ds.DrawGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), markPosInPage / tscale, (Constant.PrintLineSpacing) * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin-Constant.PrintTrgMarkPosAdj, Colors.Black);
                                ds.FillGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), markPosInPage / tscale, (Constant.PrintLineSpacing) * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin-Constant.PrintTrgMarkPosAdj, Colors.Black);
                                ds.DrawTextLayout(this.trgTextLayoutForPrint, (markPosInPage / tscale) + 7, (Constant.PrintLineSpacing) * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin-Constant.PrintTextPosAdj, Colors.Black);
                                // In pdfMode the first copy is drawn and the mark is also queued
                                // for redrawing. The wrapped copy one chart height earlier is
                                // drawn only in printer mode.
                                if (pdfMode) reDrawTrgMrkInfos2.Enqueue(new ReDrawTrgMrkInfo(ReDrawTrgMrkInfo.TypeEnum.Trigger, markPosInPage, ViewModel.PrintTriggerMarkPrintingLocation)); else
                                {
                                    ds.DrawGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), (markPosInPage - Constant.PrintYTChartHeight) / tscale, (Constant.PrintLineSpacing) * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                                    ds.FillGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), (markPosInPage - Constant.PrintYTChartHeight) / tscale, (Constant.PrintLineSpacing) * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                                    ds.DrawTextLayout(this.trgTextLayoutForPrint, ((markPosInPage - Constant.PrintYTChartHeight) / tscale) + 7, (Constant.PrintLineSpacing) * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj, Colors.Black);
                                }
                            }
                            // Bit 1 is tested separately from bit 0, so one sample can have both a
                            // trigger mark and a mark drawn at the same place.
                            if ((btn & 0x02) != 0)
                            {
                                float markPosInPage = PrintYtXpos + (i) * tscale * printXRateNum;
                                ds.DrawGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), markPosInPage / tscale, (Constant.PrintLineSpacing) * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                                ds.FillGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), markPosInPage / tscale, (Constant.PrintLineSpacing) * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                                ds.DrawTextLayout(this.markTextLayoutForPrint, (markPosInPage / tscale) + 7, (Constant.PrintLineSpacing) * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin-Constant.PrintTextPosAdj, Colors.Black);
                                if (pdfMode) reDrawTrgMrkInfos2.Enqueue(new ReDrawTrgMrkInfo(ReDrawTrgMrkInfo.TypeEnum.Mark, markPosInPage, ViewModel.PrintTriggerMarkPrintingLocation)); else
                                {
                                    ds.DrawGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), (markPosInPage - Constant.PrintYTChartHeight) / tscale, (Constant.PrintLineSpacing) * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                                    ds.FillGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), (markPosInPage - Constant.PrintYTChartHeight) / tscale, (Constant.PrintLineSpacing) * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                                    ds.DrawTextLayout(this.markTextLayoutForPrint, ((markPosInPage - Constant.PrintYTChartHeight) / tscale) + 7, (Constant.PrintLineSpacing) * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj, Colors.Black);
                                }
                            }
                        }
                        //トリガーポイント特別印刷
                        if (memTrgPos >= 0 && printStartSamplePos + PrintTotalSampleCount + i == memTrgPos && ViewModel.PrintTriggerMarkEnable)
                        {
                            // A trigger symbol is added when the absolute sample index
                            // (`printStartSamplePos` + `PrintTotalSampleCount` + i) equals
                            // `memTrgPos`. This is independent of the flag byte, and a negative
                            // `memTrgPos` turns it off.
                            float markPosInPage = PrintYtXpos + (i) * tscale * printXRateNum;
                            ds.DrawGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), markPosInPage / tscale, (Constant.PrintLineSpacing) * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                            ds.FillGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), markPosInPage / tscale, (Constant.PrintLineSpacing) * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                            ds.DrawTextLayout(this.trgTextLayoutForPrint, (markPosInPage / tscale) + 7, (Constant.PrintLineSpacing) * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin-Constant.PrintTextPosAdj, Colors.Black);
                            if (pdfMode) reDrawTrgMrkInfos2.Enqueue(new ReDrawTrgMrkInfo(ReDrawTrgMrkInfo.TypeEnum.Trigger, markPosInPage, ViewModel.PrintTriggerMarkPrintingLocation)); else
                            {
                                ds.DrawGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), (markPosInPage - Constant.PrintYTChartHeight) / tscale, (Constant.PrintLineSpacing) * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                                ds.FillGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), (markPosInPage - Constant.PrintYTChartHeight) / tscale, (Constant.PrintLineSpacing) * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Colors.Black);
                                ds.DrawTextLayout(this.trgTextLayoutForPrint, ((markPosInPage - Constant.PrintYTChartHeight) / tscale) + 7, (Constant.PrintLineSpacing) * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj, Colors.Black);
                            }
                        }
                    }

                    // X-axis labels appear every 500 ÷ `printXRateNum` samples of the running
                    // count. For example, a rate of 2 gives a label every 250 samples.
                    if (PrintXAxsis)
                    {
                        for (int i = 0; i < sampleCount; i++)
                        {
                            if ((PrintTotalSampleCount + i) % (int)(500 / printXRateNum) == 0)
                            {
                                float posInPage = PrintYtXpos + i * tscale * printXRateNum;
                                string xAxisScaleStr = String.Empty;
                                switch (ViewModel.YTXAxisNotation)
                                {
                                    case MainPageViewModel.XAxisNotationEnum.Time:
                                        // In Time notation the running sample index is formatted
                                        // with the sampling time and the rate pair. A default
                                        // DateTime is passed because this notation does not use a
                                        // date.
                                        xAxisScaleStr = MainPageViewModel.GetXAxisScaleStringForCursorPrint(samplingTime, PrintTotalSampleCount + i, 1L, false, new DateTime(), printXRateDen, printXRateNum, printStartSamplePos);
                                        break;
                                    case MainPageViewModel.XAxisNotationEnum.Date:
                                        // In Date notation, `dateTimeOffsetSamplePoints` is added
                                        // to the index and the value is formatted against
                                        // `RecordStartDateTime`.
                                        xAxisScaleStr = MainPageViewModel.GetXAxisScaleStringForCursorPrint(samplingTime, PrintTotalSampleCount + i + this.dateTimeOffsetSamplePoints, 1L, true, RecordStartDateTime, printXRateDen, printXRateNum, printStartSamplePos);
                                        break;
                                    case MainPageViewModel.XAxisNotationEnum.Point:
                                        // In Point notation the absolute sample number is shown:
                                        // the start position plus the running count multiplied by
                                        // `printXRateDen`.
                                        xAxisScaleStr = MainPageViewModel.GetXAxisScaleString(printStartSamplePos + (PrintTotalSampleCount + i) * printXRateDen);
                                        break;
                                }

                                var xAxisPosInPage = posInPage;
                                // The label row is a fixed number of line spacings below the top
                                // text margin, as set by `PrintXAxisPrintingLocation`, and it does
                                // not depend on the sample.
                                var xAxisScalePos = 0 + Constant.PrintTextTopMargin + (Constant.PrintLineSpacing) * ViewModel.PrintXAxisPrintingLocation-Constant.PrintTextPosAdj;

                                if (pdfMode)
                                {
                                    // In pdfMode the label is only recorded, with the page
                                    // position as the first argument.
                                    addInfoDrawList2.Add(new AdditionalInfoDrawInfo(xAxisPosInPage, xAxisScalePos, AdditionalInfoDrawInfo.TypeEnum.XAxis, xAxisScaleStr));
                                }
                                else
                                {
                                    // The label is drawn at its position and one chart height
                                    // earlier, both inside the rotated transform.
                                    ds.DrawText(xAxisScaleStr, xAxisPosInPage / tscale, xAxisScalePos, Colors.Black, this.printScaleFormat);
                                    ds.DrawText(xAxisScaleStr, (xAxisPosInPage - Constant.PrintYTChartHeight) / tscale, xAxisScalePos, Colors.Black, this.printScaleFormat);
                                }
                            }
                        }
                    }
                    // The identity transform is restored before annotations and page numbers,
                    // whose positions are given in page pixels without any rotation.
                    ds.Transform = Matrix3x2.CreateScale(1, 1);
                    //アノテーション・ページ番号（合成・PDFの時)
                    for (int i = 0; i < sampleCount; i++)
                    {
                        // An annotation slot comes every `PrintAnotaionInterval` ÷ `printXRateNum`
                        // samples, shifted by `AnnotationAdjustSampleCount`. A pending
                        // `ReqPrintAnotation` request forces a slot at the first sample.
                        if ((PrintTotalSampleCount - AnnotationAdjustSampleCount + i) % (Constant.PrintAnotaionInterval / printXRateNum) == 0 || ReqPrintAnotation)
                        {
                            float posInPage = PrintYtXpos + i * tscale * printXRateNum;
                            if ((forSaisei && ViewModel.PrintAnnotationTextEnableSaisei) || ((!forSaisei && ViewModel.PrintAnnotationTextEnableMonitor) || ReqPrintAnotation))//注釈印刷
                            {
                                // The request is cleared as soon as one annotation has been
                                // placed, so later samples in this block go back to the interval
                                // rule.
                                ReqPrintAnotation = false;

                                // The annotation lines are joined with newlines, and the text is
                                // taken from the playback list in every mode.
                                string printText = string.Join(Environment.NewLine, ViewModel.PrintAnnotationViewModel.PrintTextSaiseiList);//merge

                                if(pdfMode) addInfoDrawList2.Add(new AdditionalInfoDrawInfo(posInPage, 0, AdditionalInfoDrawInfo.TypeEnum.Annotation, printText));else
                                {
                                    // The text is drawn to an image, placed at the slot and one
                                    // chart height earlier, and disposed after both copies are
                                    // drawn.
                                    var textLayout = RAPrinter.DrawTextForPrint(tscale, printText, Constant.PrintYTChartHeight, true);
                                    ds.DrawImage(textLayout, 0, posInPage);
                                    ds.DrawImage(textLayout, 0, posInPage - Constant.PrintYTChartHeight);
                                    textLayout.Dispose();
                                }

                            }

                            // Page numbers at the interval start are drawn only in printer mode
                            // and only for the Left or Center setting.
                            if (!pdfMode)
                            {
                                if (ViewModel.PrintPageNumberSaisei == RAPrinter.PrintPageNumberType.Left || (int)ViewModel.PrintPageNumberSaisei == (int)RAPrinter.PrintPageNumberType.Center)
                                {
                                    // The page number is the integer part of (running count × rate
                                    // ÷ interval) plus 1. For example, a count times rate of 2.5
                                    // intervals gives page 3.
                                    RAPrinter.DrawPageNo(ds, (int)((PrintTotalSampleCount + i) * printXRateNum / Constant.PrintAnotaionInterval) + 1, 0, ViewModel.PrintPageNumberSaisei, ViewModel.PrintPageNumberPrintingLocationSaisei, (int)posInPage, Constant.PrintAnotaionInterval, tscale);
                                    RAPrinter.DrawPageNo(ds, (int)((PrintTotalSampleCount + i) * printXRateNum / Constant.PrintAnotaionInterval) + 1, 0, ViewModel.PrintPageNumberSaisei, ViewModel.PrintPageNumberPrintingLocationSaisei, (int)posInPage - Constant.PrintYTChartHeight, Constant.PrintAnotaionInterval, tscale);
                                }
                            }
                        }
                        // Right-side page numbers are drawn at a fixed offset of 2000 ÷
                        // `printXRateNum` samples into each interval.
                        if ((PrintTotalSampleCount + i) % (int)(Constant.PrintAnotaionInterval / printXRateNum) == ( 2000) / printXRateNum)
                        {
                            if (!pdfMode)
                            {
                                float posInPage = PrintYtXpos + i * tscale * printXRateNum;
                                if (ViewModel.PrintPageNumber == RAPrinter.PrintPageNumberType.Right)
                                {
                                    // The remaining length of the interval after that offset is
                                    // passed on. The call is made only when
                                    // `ViewModel.PrintPageNumber` is set to Right.
                                    RAPrinter.DrawPageNo(ds, (int)((PrintTotalSampleCount + i) * printXRateNum / Constant.PrintAnotaionInterval) + 1, 0, ViewModel.PrintPageNumberSaisei, ViewModel.PrintPageNumberPrintingLocationSaisei, (int)posInPage, Constant.PrintAnotaionInterval - ( 2000), tscale);
                                    RAPrinter.DrawPageNo(ds, (int)((PrintTotalSampleCount + i) * printXRateNum / Constant.PrintAnotaionInterval) + 1, 0, ViewModel.PrintPageNumberSaisei, ViewModel.PrintPageNumberPrintingLocationSaisei, (int)posInPage - Constant.PrintYTChartHeight, Constant.PrintAnotaionInterval - ( 2000), tscale);
                                }
                            }
                        }
                    }

                }
                //--------------------ここまで----------------------
            }
        }
    }
}
