/*
 * Renders one block of sample records into the shared print canvas as the next strip of a YT chart
 * printout, with time running down the canvas (y) and amplitude across it (x). The sheet's display
 * channels are drawn in order: channels of the compare type become eight per-bit logic traces, and
 * every other channel becomes a band built from two values per record. After the waveforms, the
 * same block gets trigger and mark symbols, a one-time start-of-input mark, X-axis labels,
 * annotation text and page numbers. The strip's start position, the running sample total and
 * several one-shot flags are fields shared with the rest of the class, and all drawing runs while
 * PrintLock is held. The chart is circular, so items are also drawn one chart height earlier; in
 * PDF mode several items are queued into lists for later drawing instead.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Numerics;
using Omniace.Models;
using Omniace.Modules;
using Omniace.ViewModels;
using Prism.Mvvm;

namespace Omniace.UserControls
{
    /// <summary>
    /// YTグラフ用の径方向カーソル、時間軸方向カーソルの管理を担当するクラスです。
    /// 
    /// このクラスでやっていること：
    /// １）YTカーソルのライン座標、ラベル座標、測定ダイアログ座標の更新
    /// ２）YTグラフの印刷処理
    /// </summary>
    public partial class YTCursorManager : BindableBase
    {
        #region YT用印刷処理
        /// <summary>
        /// Reads records 0 through sampleCount of sampleData, each sampleSize bytes long; record 0
        /// supplies the starting level or point, and records 1..sampleCount are plotted. tscale is
        /// the y length per sample (multiplied by printXRateNum for waveforms), and PrintYtXpos is
        /// where the block starts on the chart. monitorMode makes every read use a channel's
        /// PacketPosAllOnPP instead of PacketPosPP as its byte offset inside a record. pdfMode
        /// routes wrap-around copies and several labels to addInfoDrawList2 and reDrawTrgMrkInfos2.
        /// </summary>
        private void PrintYTChartDrawScrollPP(
            byte[] sampleData,
            uint sampleCount,
            int sampleSize,
            Sheet sheet,
            bool monitorMode,
            float tscale,
            SamplingTime samplingTime,
            bool PrintXAxsis,
            long memTrgPos,
            bool trgMarkEnable,
            bool pdfMode = false)
        {
            // Returns without drawing unless the buffer holds at least sampleCount full records.
            // The product is computed as long so a large count times record size cannot overflow
            // int; for example, 1000 records of 16 bytes need 16000 bytes.
            if (sampleData.Length < ((long)sampleCount * sampleSize))
                return;

            // sampleCount is unsigned, so this only rejects a block with no samples.
            if (sampleCount <= 0)
                return;

            // 発色の準備
            StartChMarkPrint(sheet);
            // chMarkPrinting takes the Saisei or the Monitor channel-mark setting according to
            // forSaisei, and gates the per-channel marks drawn during the analog pass below.
            chMarkPrinting = forSaisei ? ViewModel.PrintChMarkEnabledSaisei : ViewModel.PrintChMarkEnabledMonitor;

            // Canvas drawing and every update of the shared print fields in this method
            // (memTrgPrinted, ReqPrintAnotation, addInfoDrawList2, reDrawTrgMrkInfos2) happen
            // inside this lock.
            lock (PrintLock)
            {
                // PDF印刷対応のために色分けのために別途ブラシを確保（モノクロLED発色モードなど）
                Microsoft.Graphics.Canvas.Brushes.ICanvasBrush tmpBrush;


                // One drawing session serves all channels and overlays of the block, and drawing
                // ends when the using block disposes it.
                using (var drawingSession = printTmpCanvas.CreateDrawingSession())
                {
                    // tGraphPos tracks the y of the current sample. MAX is reused: it holds a y
                    // position in the logic path and a sample value in the analog path.
                    float tGraphPos = PrintYtXpos;
                    float MAX = 0;

                    // Channels are drawn in DisplayChannels order up to sheet.ChannelCount, so
                    // later channels paint over earlier ones where they overlap.
                    for (int i = 0; i < sheet.ChannelCount; i++)
                    {
                        // In PDF mode each channel gets a new solid brush in its PDF colour;
                        // otherwise every channel uses the shared waveFillBrush.
                        if (pdfMode)
                        {
                            // PDF印刷の場合は、チャネルの色で印字
                            tmpBrush = new Microsoft.Graphics.Canvas.Brushes.CanvasSolidColorBrush(device, Omniace.Models.RA3100Structure.ConvertChannelColorForPDF(sheet.DisplayChannels[i].ChannelColorIndex));
                        }
                        else
                        {
                            tmpBrush = waveFillBrush;
                        }

                        // 入力方式1,4ch時
                        if (sheet.DisplayChannels[i].Type == ModuleRA30_105Channel.CompareChType)
                        {
                            // The cast matches the Type check above. The channel's data byte is
                            // handled as eight separate bits, each tested with a mask of 1 <<
                            // bitNo.
                            var tmpCh = sheet.DisplayChannels[i] as Omniace.Modules.ModuleRA30_105Channel;
                            bool[] bitVisivility = new bool[8];
                            // One visibility flag per bit; a bit whose flag is false is skipped
                            // entirely.
                            bitVisivility = tmpCh.GetSignalVisibilityForYT();
                            // 多ビットチャンネル
                            for (int bitNo = 0; bitNo < 8; bitNo++)
                            {
                                // start and end are used only in the visibility test below, which
                                // treats 0..1 as the visible window of the channel's view.
                                double start;
                                double end;
                                // In 1-bit unit, start and end do not depend on bitNo, so all
                                // eight bits pass or fail the window test together.
                                if (tmpCh.SettingUnit == Omniace.Modules.ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                {
                                    // どのbitNoであってもチャネル全体のレンジを使う(RT3と同じ挙動）
                                    start = tmpCh.ViewPosition - tmpCh.ViewRange / 2;
                                    end = start + tmpCh.ViewRange * tmpCh.DispAmp;
                                }
                                else
                                {
                                    // Each bit gets one eighth of ViewRange, with bit 7 lowest.
                                    // With ViewPosition 0.5, ViewRange 1 and DispAmp 1, bit 7
                                    // spans 0 to 0.125 and bit 0 spans 0.875 to 1.0.
                                    start = tmpCh.ViewPosition - tmpCh.ViewRange / 2 + tmpCh.ViewRange * (7 - bitNo) / 8;
                                    end = start + tmpCh.ViewRange * tmpCh.DispAmp / 8;
                                }

                                // A bit is drawn only when it is visible and its span overlaps
                                // 0..1. In the example above, a ViewPosition of 2.0 gives every
                                // bit a start of 1.5 or more, so nothing is drawn.
                                if (
                                    bitVisivility[bitNo]
                                    & !(start > 1 | end < 0)
                                    )
                                {
                                    // Each bit restarts at the block's starting y, so all eight
                                    // traces cover the same time span.
                                    tGraphPos = PrintYtXpos;
                                    int n;
                                    byte currentData = 0;
                                    byte beforePosi = 0;
                                    byte beforeTrigMark = 0;
                                    int trigData;
                                    int markData;
                                    int tMarkData;
                                    // tZeroStep is one eighth of the image width. In 1-bit unit,
                                    // bit b sits (7 - b) of these lanes beyond the channel's zero
                                    // position, scaled by PrintScale.
                                    float tZeroStep = (Constant.PrintYTImageWidth / 8);
                                    Area printingArea = tmpCh.AssignedArea;

                                    // In 1-bit unit, each bit has its own assigned area chosen by
                                    // bit number; in other units, the channel's AssignedArea is
                                    // used for all eight bits.
                                    if (tmpCh.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                    {
                                        switch (bitNo)
                                        {
                                            case 0:
                                                printingArea = tmpCh.ChannelCh1AssignedArea;
                                                break;
                                            case 1:
                                                printingArea = tmpCh.ChannelCh2AssignedArea;
                                                break;
                                            case 2:
                                                printingArea = tmpCh.ChannelCh3AssignedArea;
                                                break;
                                            case 3:
                                                printingArea = tmpCh.ChannelCh4AssignedArea;
                                                break;
                                            case 4:
                                                printingArea = tmpCh.ChannelCh5AssignedArea;
                                                break;
                                            case 5:
                                                printingArea = tmpCh.ChannelCh6AssignedArea;
                                                break;
                                            case 6:
                                                printingArea = tmpCh.ChannelCh7AssignedArea;
                                                break;
                                            case 7:
                                                printingArea = tmpCh.ChannelCh8AssignedArea;
                                                break;
                                            // bitNo stays within 0..7 in this loop, so this case
                                            // is not reached.
                                            default:
                                                printingArea = tmpCh.ChannelCh1AssignedArea;
                                                break;
                                        }
                                    }


                                    // 実際の印刷
                                    int height = (int)printingArea.RowNumber * Constant.PrintLineHeight + 2;
                                    // The area's rows are turned into pixels: RowNumber 2 with
                                    // PrintLineHeight 10 gives height 22. With PrintTextLineCount
                                    // 20, RowRangeOffset 3 and PrintYTBottomMargin 5, bottom is
                                    // (20 - 3 - 2) * 10 + 5 - 1 = 154.
                                    int bottom = (int)(Constant.PrintTextLineCount - printingArea.RowRangeOffset - printingArea.RowNumber) *
                                        Constant.PrintLineHeight + Constant.PrintYTBottomMargin - 1;
                                    // This rectangle is what LimitDrawLogic receives alongside
                                    // each x position computed for this bit.
                                    var rect = new Windows.Foundation.Rect(0, bottom, Constant.PrintYTChartHeight, height);

                                    if (monitorMode)
                                    {
                                        // Record 0 provides the previous level byte, so the
                                        // level-change test has a reference for the first plotted
                                        // record.
                                        beforePosi = sampleData[sheet.DisplayChannels[i].PacketPosAllOnPP];
                                    }
                                    else
                                    {
                                        beforePosi = sampleData[sheet.DisplayChannels[i].PacketPosPP];
                                    }


                                    // 入力開始線
                                    if (monitorMode)
                                    {
                                        // The byte two ByteWidths after the channel's offset holds
                                        // the per-bit flags read into beforeTrigMark; record 0's
                                        // copy is used only for the first-print check.
                                        beforeTrigMark = sampleData[sheet.DisplayChannels[i].PacketPosAllOnPP + (sheet.DisplayChannels[i].ByteWidth * 2)];
                                    }
                                    else
                                    {
                                        beforeTrigMark = sampleData[sheet.DisplayChannels[i].PacketPosPP + (sheet.DisplayChannels[i].ByteWidth * 2)];
                                    }

                                    // While firstPrintFlg is set, a flag bit in record 0 draws the
                                    // bit's guide line at the first step, both in place and one
                                    // chart height earlier.
                                    if (firstPrintFlg)
                                    {
                                        // Extracts the bit as 0 or 1: with beforeTrigMark
                                        // 0b00000100 and bitNo 2, (4 & 4) >> 2 = 1.
                                        trigData = (beforeTrigMark & (1 << bitNo)) >> bitNo;
                                        MAX = tGraphPos;
                                        // dy is the end of the first step. A step is tscale *
                                        // printXRateNum long, so tscale 2 and printXRateNum 3 give
                                        // 6.
                                        var dy = MAX + (tscale * printXRateNum);
                                        var tmpStart = (7 - bitNo) * tZeroStep * sheet.DisplayChannels[i].PrintScale + sheet.DisplayChannels[i].PrintZeropos * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
                                        var tmpEnd = ((7 - bitNo) * tZeroStep + tZeroStep * (float)tmpCh.DispAmp) * sheet.DisplayChannels[i].PrintScale + sheet.DisplayChannels[i].PrintZeropos * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
                                        // Units other than 1-bit take positions from the per-bit
                                        // ChannelPrintZeropos and ChannelPrintScale arrays instead
                                        // of the eight-lane layout, and the recomputed start and
                                        // end replace the lane values.
                                        if (tmpCh.SettingUnit != ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                        {
                                            tmpStart = (tmpCh.ChannelPrintZeropos[bitNo]) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
                                            tmpEnd = (tmpCh.ChannelPrintZeropos[bitNo] + (float)tmpCh.DispAmp * tmpCh.ChannelPrintScale[bitNo]) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
                                        }
                                        tmpStart = UctlYt.LimitDrawLogic(tmpStart, rect);
                                        tmpEnd = UctlYt.LimitDrawLogic(tmpEnd, rect);


                                        if (trigData == 1)
                                        {
                                            // The second line is the same segment shifted up by
                                            // PrintYTChartHeight, so a segment past the chart's
                                            // end also shows at its top.
                                            drawingSession.DrawLine(tmpStart, dy - tscale / 2, tmpEnd, dy - tscale / 2, tmpBrush, tscale);
                                            drawingSession.DrawLine(tmpStart, dy - tscale / 2 - Constant.PrintYTChartHeight, tmpEnd, dy - tscale / 2 - Constant.PrintYTChartHeight, tmpBrush, tscale);
                                        }
                                    }

                                    // n runs 1..sampleCount inclusive and reads record n; record 0
                                    // was only the starting state.
                                    for (n = 1; n <= (int)sampleCount; n++)
                                    {
                                        // Each read chooses between the two packet offsets with
                                        // monitorMode, like the record-0 reads above.
                                        if (monitorMode)
                                        {
                                            currentData = sampleData[sampleSize * n + sheet.DisplayChannels[i].PacketPosAllOnPP];
                                        }
                                        else
                                        {
                                            currentData = sampleData[sampleSize * n + sheet.DisplayChannels[i].PacketPosPP];
                                        }


                                        if (monitorMode)
                                        {
                                            beforeTrigMark = sampleData[sampleSize * n + sheet.DisplayChannels[i].PacketPosAllOnPP + (sheet.DisplayChannels[i].ByteWidth * 2)];
                                        }
                                        else
                                        {
                                            beforeTrigMark = sampleData[sampleSize * n + sheet.DisplayChannels[i].PacketPosPP + (sheet.DisplayChannels[i].ByteWidth * 2)];
                                        }

                                        // trigData is the bit's flag in record n, markData its
                                        // current level, and tMarkData its level in the previous
                                        // record.
                                        trigData = (beforeTrigMark & (1 << bitNo)) >> bitNo;
                                        markData = (currentData & (1 << bitNo)) >> bitNo;
                                        tMarkData = (beforePosi & (1 << bitNo)) >> bitNo;

                                        // MAX is the y where this step begins, and dy is where it
                                        // ends.
                                        MAX = tGraphPos;

                                        var dy = MAX + (tscale * printXRateNum);

                                        // ベースラインからの距離をmarkData = 0ならLOW, markData=1ならHIGH
                                        float tripPoint;
                                        // tmpStart and tmpEnd are the bit's low and high x
                                        // positions. tripPoint picks one by level: with markData 0
                                        // the expression reduces to tmpStart's, and with markData
                                        // 1 to tmpEnd's.
                                        var tmpStart = (7 - bitNo) * tZeroStep * sheet.DisplayChannels[i].PrintScale + sheet.DisplayChannels[i].PrintZeropos * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
                                        var tmpEnd = ((7 - bitNo) * tZeroStep + tZeroStep * (float)tmpCh.DispAmp) * sheet.DisplayChannels[i].PrintScale + sheet.DisplayChannels[i].PrintZeropos * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
                                        tripPoint = ((7 - bitNo) * tZeroStep + markData * tZeroStep * (float)tmpCh.DispAmp) * sheet.DisplayChannels[i].PrintScale + sheet.DisplayChannels[i].PrintZeropos * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
                                        if (tmpCh.SettingUnit != ModuleRA30_105Channel.SettingUnitEnum._1bit)
                                        {
                                            tmpStart = (tmpCh.ChannelPrintZeropos[bitNo]) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
                                            tmpEnd = (tmpCh.ChannelPrintZeropos[bitNo] + (float)tmpCh.DispAmp * tmpCh.ChannelPrintScale[bitNo]) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
                                            // In per-bit units, the same choice is made with
                                            // ChannelPrintScale: markData 0 leaves only
                                            // ChannelPrintZeropos, which gives tmpStart.
                                            tripPoint = (tmpCh.ChannelPrintZeropos[bitNo] + (float)tmpCh.DispAmp * tmpCh.ChannelPrintScale[bitNo] * markData) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
                                        }
                                        // All three x positions pass through LimitDrawLogic with
                                        // the area's rectangle before anything is drawn.
                                        tmpStart = UctlYt.LimitDrawLogic(tmpStart, rect);
                                        tmpEnd = UctlYt.LimitDrawLogic(tmpEnd, rect);
                                        tripPoint = UctlYt.LimitDrawLogic(tripPoint, rect);

                                        //点線の描き込み
                                        drawingSession.DrawLine(tripPoint, MAX, tripPoint, dy, tmpBrush, 2);
                                        // A 2-unit-wide vertical line at the level's x covers this
                                        // step. It is drawn again one chart height earlier for the
                                        // wrap.
                                        drawingSession.DrawLine(tripPoint, MAX - Constant.PrintYTChartHeight, tripPoint, dy - Constant.PrintYTChartHeight, tmpBrush, 2);

                                        //ガイドライン
                                        if (trigData == 1 || markData != tMarkData)
                                        {
                                            // When the flag is set or the level changed from the
                                            // previous record, a line spanning the bit's full
                                            // low-to-high width is drawn. It is centred at dy -
                                            // tscale / 2 with thickness tscale, so it fills the
                                            // last tscale of the step.
                                            drawingSession.DrawLine(tmpStart, dy - tscale / 2, tmpEnd, dy - tscale / 2, tmpBrush, tscale);
                                            drawingSession.DrawLine(tmpStart, dy - tscale / 2 - Constant.PrintYTChartHeight, tmpEnd, dy - tscale / 2 - Constant.PrintYTChartHeight, tmpBrush, tscale);
                                        }

                                        // Advances by one step; with PrintYtXpos 100, tscale 2 and
                                        // printXRateNum 1, steps end at 102, 104 and so on.
                                        tGraphPos += tscale * printXRateNum;

                                        // The current level becomes the previous level for the
                                        // next record's change test.
                                        beforePosi = currentData;

                                        // Once the position reaches PrintYTChartHeight, the
                                        // following samples start again from y 0.
                                        if (tGraphPos >= Constant.PrintYTChartHeight)
                                            tGraphPos = 0;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // For analog channels, a closed path is built in sample units (x is
                            // the raw value, y is the record index) and then scaled into chart
                            // coordinates by one matrix.
                            using (var Builder = new Microsoft.Graphics.Canvas.Geometry.CanvasPathBuilder(printTmpCanvas))
                            {
                                // YTアナログ波形描画開始
                                // YT波形データ取得
                                tGraphPos = 0;
                                var b = 0;

                                if (monitorMode)
                                {
                                    // ByteWidth 2 decodes an Int16 and 4 an Int32 at the channel's
                                    // offset. Any other width matches no case and leaves MAX
                                    // holding its earlier value.
                                    switch (sheet.DisplayChannels[i].ByteWidth)
                                    {
                                        case 2:
                                            MAX = System.BitConverter.ToInt16(sampleData, sheet.DisplayChannels[i].PacketPosAllOnPP);
                                            break;
                                        case 4:
                                            MAX = System.BitConverter.ToInt32(sampleData, sheet.DisplayChannels[i].PacketPosAllOnPP);
                                            break;
                                    }
                                }
                                else
                                {
                                    switch (sheet.DisplayChannels[i].ByteWidth)
                                    {
                                        case 2:
                                            MAX = System.BitConverter.ToInt16(sampleData, sheet.DisplayChannels[i].PacketPosPP);
                                            break;
                                        case 4:
                                            MAX = System.BitConverter.ToInt32(sampleData, sheet.DisplayChannels[i].PacketPosPP);
                                            break;
                                    }
                                }
                                // Inversion happens before clamping, so the view limits bound the
                                // value as plotted: raw 500 inverted is -500, which is plotted at
                                // -300 when ViewMinWithGraph is -300.
                                MAX = sheet.DisplayChannels[i].WaveInversion ? (-MAX) : MAX;
                                // 画面の最大値制限
                                if (MAX > sheet.DisplayChannels[i].ViewMaxWithGraph)
                                {
                                    MAX = sheet.DisplayChannels[i].ViewMaxWithGraph;
                                }
                                // 画面の最小値制限
                                if (MAX < sheet.DisplayChannels[i].ViewMinWithGraph)
                                {
                                    MAX = sheet.DisplayChannels[i].ViewMinWithGraph;
                                }
                                // The figure starts at record 0 with y 0.
                                Builder.BeginFigure(MAX, tGraphPos);

                                // The forward pass adds records 1..sampleCount at y
                                // 1..sampleCount, using the value at the channel's offset.
                                for (b = 1; b <= (int)sampleCount; b++)
                                {
                                    tGraphPos += 1;

                                    if (monitorMode)
                                    {
                                        switch (sheet.DisplayChannels[i].ByteWidth)
                                        {
                                            case 2:
                                                MAX = System.BitConverter.ToInt16(sampleData, sampleSize * b + sheet.DisplayChannels[i].PacketPosAllOnPP);
                                                break;
                                            case 4:
                                                MAX = System.BitConverter.ToInt32(sampleData, sampleSize * b + sheet.DisplayChannels[i].PacketPosAllOnPP);
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        switch (sheet.DisplayChannels[i].ByteWidth)
                                        {
                                            case 2:
                                                MAX = System.BitConverter.ToInt16(sampleData, sampleSize * b + sheet.DisplayChannels[i].PacketPosPP);
                                                break;
                                            case 4:
                                                MAX = System.BitConverter.ToInt32(sampleData, sampleSize * b + sheet.DisplayChannels[i].PacketPosPP);
                                                break;
                                        }
                                    }
                                    MAX = sheet.DisplayChannels[i].WaveInversion ? (-MAX) : MAX;
                                    // 画面の最大値制限
                                    if (MAX > sheet.DisplayChannels[i].ViewMaxWithGraph)
                                    {
                                        MAX = sheet.DisplayChannels[i].ViewMaxWithGraph;
                                    }
                                    // 画面の最小値制限
                                    if (MAX < sheet.DisplayChannels[i].ViewMinWithGraph)
                                    {
                                        MAX = sheet.DisplayChannels[i].ViewMinWithGraph;
                                    }

                                    // Each forward point joins the previous one, which forms one
                                    // edge of the band.
                                    Builder.AddLine(MAX, tGraphPos);
                                }

                                // The backward pass runs from record sampleCount down to 0 and
                                // reads the value ByteWidth bytes further on. Closing the figure
                                // then encloses the area between each record's two values.
                                // tGraphPos equals sampleCount on entry and drops by one per
                                // point, so it always matches b.
                                for (b = (int)sampleCount; b >= 0; b--)
                                {
                                    if (monitorMode)
                                    {
                                        switch (sheet.DisplayChannels[i].ByteWidth)
                                        {
                                            case 2:
                                                MAX = System.BitConverter.ToInt16(sampleData, sampleSize * b + sheet.DisplayChannels[i].PacketPosAllOnPP + sheet.DisplayChannels[i].ByteWidth);
                                                break;
                                            case 4:
                                                MAX = System.BitConverter.ToInt32(sampleData, sampleSize * b + sheet.DisplayChannels[i].PacketPosAllOnPP + sheet.DisplayChannels[i].ByteWidth);
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        switch (sheet.DisplayChannels[i].ByteWidth)
                                        {
                                            case 2:
                                                MAX = System.BitConverter.ToInt16(sampleData, sampleSize * b + sheet.DisplayChannels[i].PacketPosPP + sheet.DisplayChannels[i].ByteWidth);
                                                break;
                                            case 4:
                                                MAX = System.BitConverter.ToInt32(sampleData, sampleSize * b + sheet.DisplayChannels[i].PacketPosPP + sheet.DisplayChannels[i].ByteWidth);
                                                break;
                                        }
                                    }
                                    MAX = sheet.DisplayChannels[i].WaveInversion ? (-MAX) : MAX;
                                    // 画面の最大値制限
                                    if (MAX > sheet.DisplayChannels[i].ViewMaxWithGraph)
                                    {
                                        MAX = sheet.DisplayChannels[i].ViewMaxWithGraph;
                                    }
                                    // 画面の最小値制限
                                    if (MAX < sheet.DisplayChannels[i].ViewMinWithGraph)
                                    {
                                        MAX = sheet.DisplayChannels[i].ViewMinWithGraph;
                                    }

                                    // Each backward point forms the band's second edge, returning
                                    // toward y 0.
                                    Builder.AddLine(MAX, tGraphPos);


                                    // アノテ印刷
                                    if (chMarkPrinting && ChMarkChannelNo[i] >= 0 && (PrintTotalSampleCount - AnnotationAdjustSampleCount + b) % Constant.PrintAnotaionInterval == (ChMarkChannelNo[i] * 50))
                                    {
                                        // The enclosing test places channel marks once per
                                        // PrintAnotaionInterval records, offset by 50 records per
                                        // ChMarkChannelNo; with ChMarkChannelNo 2, the mark falls
                                        // where the adjusted count leaves remainder 100. A
                                        // negative ChMarkChannelNo gives no mark.
                                        chMarkPosY = MAX; // 印刷範囲内に補正しなくても問題ない

                                        // chMarkPosX is in sample units: tGraphPos plus the block
                                        // start divided by tscale. Multiplying by tscale below
                                        // turns it into chart y.
                                        chMarkPosX = tGraphPos + PrintYtXpos / tscale; // 現在の画面位置から印刷位置に補正

                                        // The label is the one-based slot number, a hyphen, and
                                        // ChNoForView; slot 0 with channel text "3" gives "1-3".
                                        string text = (sheet.DisplayChannels[i].SlotNo + 1) + "-" + sheet.DisplayChannels[i].ChNoForView;

                                        // xPlay converts the value into chart x plus a margin and
                                        // rounds up to a multiple of PrintLineSpacing before
                                        // adding the bottom margin; with spacing 10, 37 becomes
                                        // 40.
                                        float xPlay = (float)System.Math.Ceiling((chMarkPosY * sheet.DisplayChannels[i].PrintScale + sheet.DisplayChannels[i].PrintZeropos * Constant.PrintYTImageWidth + Constant.PrintChMarkMarginY) / Constant.PrintLineSpacing) * Constant.PrintLineSpacing + Constant.PrintYTBottomMargin;
                                        // The mark starts 25 sample steps ahead, less half its
                                        // width, so it is centred on that point.
                                        float yPlay = (chMarkPosX + 25 - Constant.PrintChMarkWidth / 2) * tscale;

                                        // 折り返しを考慮
                                        if (yPlay >= Constant.PrintYTChartHeight)
                                        {
                                            // A single subtraction wraps a position past the
                                            // chart's end back to its top.
                                            yPlay -= Constant.PrintYTChartHeight;
                                        }

                                        // オーバー用落としこみ
                                        if (pdfMode)
                                        {
                                            // In PDF mode the mark is only queued in
                                            // addInfoDrawList2 and is not drawn here.
                                            addInfoDrawList2.Add(new AdditionalInfoDrawInfo(xPlay, yPlay, AdditionalInfoDrawInfo.TypeEnum.ChMark, text));
                                        }
                                        else
                                        {
                                            // w is the mark's length along the time axis. The mark
                                            // is drawn only when xPlay is at least
                                            // PrintYTBottomMargin and below PrintYTChartWidth -
                                            // PrintTextTopMargin.
                                            float w = Constant.PrintChMarkWidth * tscale;
                                            if (xPlay >= Constant.PrintYTBottomMargin &&
                                                xPlay < Constant.PrintYTChartWidth - Constant.PrintTextTopMargin)
                                            {
                                                drawingSession.DrawRoundedRectangle(xPlay, yPlay, Constant.PrintLineSpacing, w, Constant.PrintChMarkRadius, Constant.PrintChMarkRadius * tscale / 0.8f, Windows.UI.Colors.Black);

                                                using (var textForMark = new Microsoft.Graphics.Canvas.Text.CanvasTextLayout(printTmpCanvas, text, printScaleFormat, 50, Constant.PrintYTChartWidth))
                                                {
                                                    // System.Numerics multiplies row vectors, so r * t *
                                                    // s applies rotation, then translation, then scale:
                                                    // a point (u, v) lands at (1728 - v, u * tscale).
                                                    // Text x therefore runs along the time axis divided
                                                    // by tscale, and text y counts back from x 1728.
                                                    var s = System.Numerics.Matrix3x2.CreateScale(1, tscale);
                                                    var r = System.Numerics.Matrix3x2.CreateRotation((float)(Math.PI / 2));
                                                    var t = System.Numerics.Matrix3x2.CreateTranslation(1728, 0);
                                                    drawingSession.Transform = r * t * s;

                                                    // x = (yPlay + (w - textWidth * tscale) / 2) /
                                                    // tscale maps back to yPlay plus half the spare
                                                    // length, which centres the label in the mark. y =
                                                    // 1728 - xPlay - PrintTextPosAdj + 1 maps to device
                                                    // x = xPlay + PrintTextPosAdj - 1.
                                                    drawingSession.DrawTextLayout(textForMark, (yPlay + (w - (float)textForMark.DrawBounds.Width * tscale) / 2) / tscale, 1728 - xPlay - Constant.PrintTextPosAdj + 1, Windows.UI.Colors.Black);

                                                    // Resets to identity so the remaining band points
                                                    // and later fills use unrotated chart coordinates.
                                                    drawingSession.Transform = Matrix3x2.CreateScale(1, 1);
                                                }
                                            }
                                        }
                                    }
                                    // Keeps y equal to the record index b for the next backward
                                    // point.
                                    tGraphPos -= 1;
                                }

                                Builder.EndFigure(Microsoft.Graphics.Canvas.Geometry.CanvasFigureLoop.Closed);

                                // チャネルが描画表示ON
                                if (sheet.DisplayChannels[i].GetChannelVisibilityForYT())
                                {
                                    // Only channels visible for YT are filled and outlined. The
                                    // path and any channel marks above are produced either way.
                                    using (var geometry = Microsoft.Graphics.Canvas.Geometry.CanvasGeometry.CreatePath(Builder))
                                    {
                                        // The matrix maps (value, index) to (value * PrintScale +
                                        // PrintZeropos * PrintYTImageWidth + PrintYTBottomMargin,
                                        // index * tscale * printXRateNum + PrintYtXpos). For
                                        // example, value 1000 with PrintScale 0.1 and offset 300
                                        // gives x 400, and index 10 with tscale 2, rate 1 and
                                        // PrintYtXpos 50 gives y 70.
                                        drawingSession.FillGeometry(geometry.Transform(new Matrix3x2(sheet.DisplayChannels[i].PrintScale, 0, 0, tscale * printXRateNum, (sheet.DisplayChannels[i].PrintZeropos * Constant.PrintYTImageWidth) + Constant.PrintYTBottomMargin, PrintYtXpos)), tmpBrush);
                                        drawingSession.DrawGeometry(geometry.Transform(new Matrix3x2(sheet.DisplayChannels[i].PrintScale, 0, 0, tscale * printXRateNum, (sheet.DisplayChannels[i].PrintZeropos * Constant.PrintYTImageWidth) + Constant.PrintYTBottomMargin, PrintYtXpos)), tmpBrush, Constant.PrintLineBoldValue, strokeStyle);

                                        // 環状グラフなので、特殊な処理
                                        if (PrintYtXpos + (float)sampleCount * tscale >= Constant.PrintYTChartHeight && !pdfMode)
                                        {
                                            // When the block reaches the chart's end outside PDF
                                            // mode, the band is drawn again shifted up by
                                            // PrintYTChartHeight so the overflow shows at the top.
                                            drawingSession.FillGeometry(geometry.Transform(new Matrix3x2(sheet.DisplayChannels[i].PrintScale, 0, 0, tscale * printXRateNum, (sheet.DisplayChannels[i].PrintZeropos * Constant.PrintYTImageWidth) + Constant.PrintYTBottomMargin, PrintYtXpos - Constant.PrintYTChartHeight)), tmpBrush);
                                            drawingSession.DrawGeometry(geometry.Transform(new Matrix3x2(sheet.DisplayChannels[i].PrintScale, 0, 0, tscale * printXRateNum, (sheet.DisplayChannels[i].PrintZeropos * Constant.PrintYTImageWidth) + Constant.PrintYTBottomMargin, PrintYtXpos - Constant.PrintYTChartHeight)), tmpBrush, Constant.PrintLineBoldValue, strokeStyle);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    #region 入力開始制御の印刷
                    //　回転したので文字を書くときは定着に回転しなくてならない
                    var scale = System.Numerics.Matrix3x2.CreateScale(1, tscale);
                    var rotate = System.Numerics.Matrix3x2.CreateRotation((float)(Math.PI / 2));
                    var convert = System.Numerics.Matrix3x2.CreateTranslation(1728, 0);
                    // This is the same rotate-translate-scale as for the channel labels, and it
                    // stays active through the trigger and X-axis sections.
                    drawingSession.Transform = rotate * convert * scale;


                    // 入力挙動は入力開始線とマークを印刷するようにする
                    if (ViewModel.PrintTriggerMarkEnable)
                    {
                        // (j + 1) * sampleSize - 2 is the second-to-last byte of record j. Bit 0
                        // prints the trigger symbol and text, and bit 1 prints the mark text; both
                        // require trgMarkEnable.
                        for (var j = 0; j < (int)sampleCount; j++)
                        {
                            var trgInfo = sampleData[(j + 1) * sampleSize - 2];

                            // 入力開始と入力挙動の印刷
                            if ((trgInfo & 1) != 0 && trgMarkEnable)
                            {
                                // posY is chart y and is divided by tscale under the transform:
                                // PrintYtXpos 100, j 5 and tscale 2 give posY 110 and text x 55.
                                var posY = PrintYtXpos + j * tscale;
                                var printingPosi = ViewModel.PrintTriggerMarkPrintingLocation;
                                // The symbol geometry is scaled 1.25 by 0.8, then outlined and
                                // filled in black. Its text sits 7 units further along the time
                                // axis, and PrintTriggerMarkPrintingLocation line spacings set its
                                // place across the page.
                                drawingSession.DrawGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), posY / tscale, Constant.PrintLineSpacing * printingPosi + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Windows.UI.Colors.Black);
                                drawingSession.FillGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), posY / tscale, Constant.PrintLineSpacing * printingPosi + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Windows.UI.Colors.Black);

                                drawingSession.DrawTextLayout(trgTextLayoutForPrint, (posY) / tscale + 7, Constant.PrintLineSpacing * printingPosi + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj, Windows.UI.Colors.Black);

                                // 上方向にオーバーする分を落とし込む
                                // 下方向にオーバーした分は、グラフ描画時に値を丸めているので落とし込み不要
                                if (pdfMode)
                                {
                                    // あとで落とし込む機能へ渡す
                                    reDrawTrgMrkInfos2.Enqueue(new ReDrawTrgMrkInfo(ReDrawTrgMrkInfo.TypeEnum.Trigger, posY, printingPosi));
                                }
                                else
                                {
                                    // Outside PDF mode, a second copy one chart height earlier
                                    // covers the wrap. In PDF mode the position is queued as a
                                    // Trigger entry instead.
                                    drawingSession.DrawGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), (posY - Constant.PrintYTChartHeight) / tscale, Constant.PrintLineSpacing * printingPosi + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Windows.UI.Colors.Black);
                                    drawingSession.FillGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), (posY - Constant.PrintYTChartHeight) / tscale, Constant.PrintLineSpacing * printingPosi + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Windows.UI.Colors.Black);

                                    drawingSession.DrawTextLayout(trgTextLayoutForPrint, (posY - Constant.PrintYTChartHeight) / tscale + 7, Constant.PrintLineSpacing * printingPosi + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj, Windows.UI.Colors.Black);
                                }
                            }

                            // A record with both bits set gets both symbols at the same position,
                            // each with its own text layout.
                            if ((trgInfo & 2) != 0 && trgMarkEnable)
                            {
                                var posY = PrintYtXpos + j * tscale;
                                var printingPosi = ViewModel.PrintTriggerMarkPrintingLocation;
                                drawingSession.DrawGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), posY / tscale, Constant.PrintLineSpacing * printingPosi + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Windows.UI.Colors.Black);
                                drawingSession.FillGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), posY / tscale, Constant.PrintLineSpacing * printingPosi + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Windows.UI.Colors.Black);

                                drawingSession.DrawTextLayout(markTextLayoutForPrint, (posY) / tscale + 7, Constant.PrintLineSpacing * printingPosi + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj, Windows.UI.Colors.Black);


                                // 上方向にオーバーする分を落とし込む
                                // 下方向にオーバーした分は、グラフ描画時に値を丸めているので落とし込み不要
                                if (pdfMode)
                                {
                                    // あとで落とし込む機能へ渡す
                                    reDrawTrgMrkInfos2.Enqueue(new ReDrawTrgMrkInfo(ReDrawTrgMrkInfo.TypeEnum.Mark, posY, printingPosi));
                                }
                                else
                                {
                                    // グラフに表示されているなら、それと同じ場所に「マーク」を書く）
                                    drawingSession.DrawGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), (posY - Constant.PrintYTChartHeight) / tscale, Constant.PrintLineSpacing * printingPosi + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Windows.UI.Colors.Black);
                                    // The mark's wrap copy follows the same rule as the trigger's;
                                    // in PDF mode the position is queued as a Mark entry instead.
                                    drawingSession.FillGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), (posY - Constant.PrintYTChartHeight) / tscale, Constant.PrintLineSpacing * printingPosi + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Windows.UI.Colors.Black);
                                    drawingSession.DrawTextLayout(markTextLayoutForPrint, (posY - Constant.PrintYTChartHeight) / tscale + 7, Constant.PrintLineSpacing * printingPosi + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj, Windows.UI.Colors.Black);
                                }
                            }

                            // 入力開始
                            if (memTrgPos >= 0 && (printStartSamplePos + ((PrintTotalSampleCount + j) * printXRateDen) >= memTrgPos) && ViewModel.PrintTriggerMarkEnable && memTrgPrinted == false)
                            {
                                // 入力開始マーク
                                var posY = PrintYtXpos + j * tscale;
                                // The start-of-input mark goes at the first record whose absolute
                                // position, printStartSamplePos + (PrintTotalSampleCount + j) *
                                // printXRateDen, reaches memTrgPos. With 0, 4000 and 2, and
                                // memTrgPos 8010, that is j = 5.
                                var printingPosi = ViewModel.PrintTriggerMarkPrintingLocation;
                                // Setting memTrgPrinted fails the test above for later records
                                // and, because it is a field, for later blocks while it stays set.
                                memTrgPrinted = true;
                                drawingSession.DrawGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), posY / tscale, Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Windows.UI.Colors.Black);
                                drawingSession.FillGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), posY / tscale, Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Windows.UI.Colors.Black);

                                drawingSession.DrawTextLayout(trgTextLayoutForPrint, (posY) / tscale + 7, Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj, Windows.UI.Colors.Black);

                                // 上方向にオーバーする分を落とし込む
                                // 下方向にオーバーした分は、グラフ描画時に値を丸めているので落とし込み不要
                                if (pdfMode)
                                {
                                    // The PDF queue entry for this mark uses the Trigger type, the
                                    // same as bit-0 triggers.
                                    reDrawTrgMrkInfos2.Enqueue(new ReDrawTrgMrkInfo(ReDrawTrgMrkInfo.TypeEnum.Trigger, posY, printingPosi));
                                }
                                else
                                {
                                    drawingSession.DrawGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), (posY - Constant.PrintYTChartHeight) / tscale, Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Windows.UI.Colors.Black);
                                    drawingSession.FillGeometry(printMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), (posY - Constant.PrintYTChartHeight) / tscale, Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj, Windows.UI.Colors.Black);

                                    drawingSession.DrawTextLayout(trgTextLayoutForPrint, (posY - Constant.PrintYTChartHeight) / tscale + 7, Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocation + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj, Windows.UI.Colors.Black);
                                }
                            }
                        }
                    }
                    #endregion

                    #region Xガイドラインの等間隔の線
                    // X-axis labels come at every record whose running count is a multiple of 500;
                    // with PrintTotalSampleCount 4800, the label falls at j = 200.
                    if (PrintXAxsis)
                    {
                        for (var j = 0; j < (int)sampleCount; j++)
                        {
                            if (((PrintTotalSampleCount + j) % (500)) == 0)
                            {
                                var posY = PrintYtXpos + j * tscale;
                                string xStr = string.Empty;
                                switch (ViewModel.YTXAxisNotation)
                                {
                                    case MainPageViewModel.XAxisNotationEnum.Time:
                                        // Time and Date both pass the record count scaled by
                                        // printXRateDen. Date also adds dateTimeOffsetSamplePoints
                                        // and anchors to RecordStartDateTime, while Point shows
                                        // the absolute position including printStartSamplePos.
                                        xStr = MainPageViewModel.GetXAxisScaleStringForCursorPrint(samplingTime, ((PrintTotalSampleCount + j) * printXRateDen), 1, false, default(DateTime), printXRateDen, printXRateNum, printStartSamplePos);
                                        break;
                                    case MainPageViewModel.XAxisNotationEnum.Date:
                                        xStr = MainPageViewModel.GetXAxisScaleStringForCursorPrint(samplingTime, ((PrintTotalSampleCount + j) * printXRateDen) + dateTimeOffsetSamplePoints, 1, true, RecordStartDateTime, printXRateDen, printXRateNum, printStartSamplePos);
                                        break;
                                    case MainPageViewModel.XAxisNotationEnum.Point:
                                        xStr = MainPageViewModel.GetXAxisScaleString(printStartSamplePos + ((PrintTotalSampleCount + j) * printXRateDen));
                                        break;
                                }

                                float xPlay = posY;
                                // yPlay is across the page, PrintXAxisPrintingLocation lines below
                                // the top margin. xPlay runs along time and is divided by tscale
                                // when drawn.
                                float yPlay = Constant.PrintTextTopMargin + Constant.PrintLineSpacing * ViewModel.PrintXAxisPrintingLocation - Constant.PrintTextPosAdj;

                                if (pdfMode)
                                {
                                    addInfoDrawList2.Add(new AdditionalInfoDrawInfo(xPlay, yPlay, AdditionalInfoDrawInfo.TypeEnum.XAxis, xStr));
                                }
                                else
                                {
                                    // The label is drawn in place and one chart height earlier;
                                    // PDF mode queues it instead.
                                    drawingSession.DrawText(xStr, xPlay / tscale, yPlay, Windows.UI.Colors.Black, printScaleFormat);
                                    drawingSession.DrawText(xStr, (xPlay - Constant.PrintYTChartHeight) / tscale, yPlay, Windows.UI.Colors.Black, printScaleFormat);
                                }
                            }
                        }
                    }
                    #endregion

                    #region アノテーションの表示
                    // Resets the transform so annotation bitmaps and page numbers use plain chart
                    // coordinates.
                    drawingSession.Transform = Matrix3x2.CreateScale(1, 1);
                    for (var j = 0; j < (int)sampleCount; j++)
                    {
                        // Annotationを印刷するかどうか
                        if (((PrintTotalSampleCount - AnnotationAdjustSampleCount + j) % Constant.PrintAnotaionInterval) == 0 || ReqPrintAnotation)
                        {
                            // Annotations and left or centre page numbers fall every
                            // PrintAnotaionInterval records, shifted by
                            // AnnotationAdjustSampleCount. A set ReqPrintAnotation matches the
                            // block's first record and is cleared inside, so a forced annotation
                            // prints once even when annotation text is disabled.
                            var posY = PrintYtXpos + j * tscale;

                            // Annotationテキストの表示
                            if ((forSaisei && ViewModel.PrintAnnotationTextEnableSaisei) || ((!forSaisei && ViewModel.PrintAnnotationTextEnableMonitor) || ReqPrintAnotation))
                            {
                                ReqPrintAnotation = false;

                                string s = string.Empty;
                                if (forSaisei)
                                {
                                    // The Saisei or Monitor text list is joined with
                                    // Environment.NewLine into a single text block.
                                    s = string.Join(Environment.NewLine, ViewModel.PrintAnnotationViewModel.PrintTextSaiseiList);
                                }
                                else
                                {
                                    s = string.Join(Environment.NewLine, ViewModel.PrintAnnotationViewModel.PrintTextMonitorList);
                                }

                                // text印刷位置を補正する
                                float yPlay = posY;
                                float wPlay = 0;

                                if (pdfMode)
                                {
                                    // For PDF, the y position goes first and wPlay 0 second in the
                                    // queued entry.
                                    addInfoDrawList2.Add(new AdditionalInfoDrawInfo(yPlay, wPlay, AdditionalInfoDrawInfo.TypeEnum.Annotation, s));
                                }
                                else
                                {
                                    // The text is rendered into a bitmap for the chart height,
                                    // drawn at x 0 in place and one chart height earlier, then
                                    // disposed.
                                    var textBmp = Omniace.Models.RAPrinter.DrawTextForPrint(tscale, s, Constant.PrintYTChartHeight, true);

                                    drawingSession.DrawImage(textBmp, 0, yPlay);
                                    drawingSession.DrawImage(textBmp, 0, yPlay - Constant.PrintYTChartHeight);

                                    textBmp.Dispose();
                                }
                            }

                            // Page numbers are drawn only outside PDF mode.
                            if (!pdfMode)
                            {
                                // ページ番号表示
                                if (forSaisei)
                                {
                                    if (ViewModel.PrintPageNumberSaisei == RAPrinter.PrintPageNumberType.Left || ViewModel.PrintPageNumberSaisei == RAPrinter.PrintPageNumberType.Center)
                                    {
                                        // Page number = (PrintTotalSampleCount + j) /
                                        // PrintAnotaionInterval + 1 with integer division: if the
                                        // interval were 4000, record 8000 would print page 3. Left
                                        // and Center numbers appear at the interval start.
                                        Omniace.Models.RAPrinter.DrawPageNo(drawingSession, (int)(PrintTotalSampleCount + j) / Constant.PrintAnotaionInterval + 1, 0, ViewModel.PrintPageNumberSaisei, ViewModel.PrintPageNumberPrintingLocationSaisei, (int)posY, Constant.PrintAnotaionInterval, tscale);
                                        Omniace.Models.RAPrinter.DrawPageNo(drawingSession, (int)(PrintTotalSampleCount + j) / Constant.PrintAnotaionInterval + 1, 0, ViewModel.PrintPageNumberSaisei, ViewModel.PrintPageNumberPrintingLocationSaisei, (int)posY - Constant.PrintYTChartHeight, Constant.PrintAnotaionInterval, tscale);
                                    }
                                }
                                else
                                {
                                    if (ViewModel.PrintPageNumberMonitor == RAPrinter.PrintPageNumberType.Left || ViewModel.PrintPageNumberMonitor == RAPrinter.PrintPageNumberType.Center)
                                    {
                                        Omniace.Models.RAPrinter.DrawPageNo(drawingSession, (int)(PrintTotalSampleCount + j) / Constant.PrintAnotaionInterval + 1, 0, ViewModel.PrintPageNumberMonitor, ViewModel.PrintPageNumberPrintingLocationMonitor, (int)posY, Constant.PrintAnotaionInterval, tscale);
                                        Omniace.Models.RAPrinter.DrawPageNo(drawingSession, (int)(PrintTotalSampleCount + j) / Constant.PrintAnotaionInterval + 1, 0, ViewModel.PrintPageNumberMonitor, ViewModel.PrintPageNumberPrintingLocationMonitor, (int)posY - Constant.PrintYTChartHeight, Constant.PrintAnotaionInterval, tscale);
                                    }
                                }
                            }
                        }

                        // 前半後半分けではない場合
                        if (((PrintTotalSampleCount + j) % Constant.PrintAnotaionInterval) == 2000 && !pdfMode)
                        {
                            // Right-side page numbers are drawn 2000 records into the interval
                            // instead of at its start, with PrintAnotaionInterval - 2000 as the
                            // span. The same division gives the page number begun at the interval
                            // start.
                            var posY = PrintYtXpos + j * tscale;
                            if (forSaisei)
                            {
                                if (ViewModel.PrintPageNumberSaisei == RAPrinter.PrintPageNumberType.Right)
                                {
                                    Omniace.Models.RAPrinter.DrawPageNo(drawingSession, (int)(PrintTotalSampleCount + j) / Constant.PrintAnotaionInterval + 1, 0, ViewModel.PrintPageNumberSaisei, ViewModel.PrintPageNumberPrintingLocationSaisei, (int)posY, Constant.PrintAnotaionInterval - 2000, tscale);
                                    Omniace.Models.RAPrinter.DrawPageNo(drawingSession, (int)(PrintTotalSampleCount + j) / Constant.PrintAnotaionInterval + 1, 0, ViewModel.PrintPageNumberSaisei, ViewModel.PrintPageNumberPrintingLocationSaisei, (int)posY - Constant.PrintYTChartHeight, Constant.PrintAnotaionInterval - 2000, tscale);
                                }
                            }
                            else
                            {
                                if (ViewModel.PrintPageNumberMonitor == RAPrinter.PrintPageNumberType.Right)
                                {
                                    Omniace.Models.RAPrinter.DrawPageNo(drawingSession, (int)(PrintTotalSampleCount + j) / Constant.PrintAnotaionInterval + 1, 0, ViewModel.PrintPageNumberMonitor, ViewModel.PrintPageNumberPrintingLocationMonitor, (int)posY, Constant.PrintAnotaionInterval - 2000, tscale);
                                    Omniace.Models.RAPrinter.DrawPageNo(drawingSession, (int)(PrintTotalSampleCount + j) / Constant.PrintAnotaionInterval + 1, 0, ViewModel.PrintPageNumberMonitor, ViewModel.PrintPageNumberPrintingLocationMonitor, (int)posY - Constant.PrintYTChartHeight, Constant.PrintAnotaionInterval - 2000, tscale);
                                }
                            }
                        }
                    }
                    #endregion

                }
            }
        }
        #endregion
    }
}
