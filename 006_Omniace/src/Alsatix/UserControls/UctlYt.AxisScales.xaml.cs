#define ENABLE_TXL_DRAW


using Omniace.Modules;
using System;
using System.Linq;
using System.Numerics;
using Windows.Foundation;
using Windows.Storage.Streams;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Microsoft.Graphics.Canvas.Text;
using Omniace.Models;
using populus = System.Collections.ObjectModel;
using Windows.UI.Xaml.Controls;
using Prism.Mvvm;
using Point = Windows.Foundation.Point;
using System.Runtime.CompilerServices;



// ユーザー コントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    /// <summary>
    /// Y-Tグラフの描画を実装したユーザー コントロールです。
    /// </summary>
    public sealed partial class UctlYt : UserControl
    {
        /// <summary>
        /// <para>Y軸目盛を描画</para>
        /// <para>channel データを参照して、標準位置に描画または移動、マウスドラッグの動きを反映する</para>
        ///</summary>
        /// <param name="resourceCreator">リソース作成者</param>
        /// <param name="ds">コンテキスト リソース管理</param>
        /// <param name="channel">対象とするチャンネルの情報</param>
        /// <param name="mx">拡大縮小の割合表示</param>
        private void DrawYAxisScale(ICanvasResourceCreator resourceCreator, CanvasDrawingSession ds, Channel channel, Matrix3x2 mx)
        {
            decimal maxValue, minValue, viewPosition, viewRange;
            try
            {
                maxValue = Convert.ToDecimal(channel.ADCountToAnalogWithoutWaveInversion(channel.ViewMax).ToString());
                minValue = Convert.ToDecimal(channel.ADCountToAnalogWithoutWaveInversion(channel.ViewMin).ToString());
                viewPosition = Convert.ToDecimal(channel.ViewPosition.ToString());
                viewRange = Convert.ToDecimal(channel.ViewRange.ToString());
            }
            catch (Exception)
            {
                maxValue = Convert.ToDecimal(Convert.ToDouble(channel.ADCountToAnalogWithoutWaveInversion(channel.ViewMax).ToString()));
                minValue = Convert.ToDecimal(Convert.ToDouble(channel.ADCountToAnalogWithoutWaveInversion(channel.ViewMin).ToString()));
                viewPosition = Convert.ToDecimal(Convert.ToDouble(channel.ViewPosition.ToString()));
                viewRange = Convert.ToDecimal(Convert.ToDouble(channel.ViewRange.ToString()));
            }
            decimal dY = (maxValue + minValue) / 2 - ((maxValue - minValue) * viewPosition / viewRange);

            float perGridHztPoint = (float)Constant.YTChartWidth / (float)Constant.YTChartHztPoint;//一点の横座標
            Matrix3x2 transform = Matrix3x2.CreateScale(perGridHztPoint, 1);
            transform.M32 = Constant.YTChartCursorHeight;
            Matrix3x2 mXAxisScale = mx * transform;

            float gridXScale = this.CalcGridScale((int)mx.M11);
            float gridYScale = this.CalcGridScale((int)mx.M22);
            if (gridYScale == 0)
            {
                return;
            }

            mXAxisScale = new Matrix3x2(1 / gridXScale, 0, 0, 1 / gridYScale, 0, 0) * mXAxisScale;
            mXAxisScale.M31 %= (100 * mx.M11) / gridXScale * ((float)Constant.YTChartWidth / (float)Constant.YTChartHztPoint);
            mXAxisScale.M32 %= (Constant.YTChartHeight / Constant.YTChartVtcDiv) * mx.M22 / gridYScale;

            if (mx.M22 == 0)
            {
                return;
            }

            try
            {

                int rowNumber = Constant.PrintTextLineCount;
                int rowRangeOffset = 0;

                if (!this.ViewModel.GraphSetting.YTDispTSPBPSEnable)
                {
                    rowNumber = Constant.PrintTextLineCount - ViewModel.GraphSetting.GetArea(GraphSetting.AreaName.TSP).RowNumber - ViewModel.GraphSetting.GetArea(GraphSetting.AreaName.BSP).RowNumber;
                    rowRangeOffset = ViewModel.GraphSetting.GetArea(GraphSetting.AreaName.TSP).RowNumber;
                }

                float perDivVtcPoint = Constant.YTChartHeight / rowNumber;

                float graphTopMargin = Constant.YTChartCursorHeight;
                float graphHeight = Constant.YTChartHeight;
                float graphWidth = Constant.YTChartWidth;

                int gridCount = (int)gridYScale;                       //floatで渡すと0.99999=>-1になるのでここでintにする

                Matrix3x2 mx2 = mx;
                float perDivXVtcPoint = (float)graphHeight / rowNumber * 4 * mx2.M22 / gridCount;  //1divの描画y座標
                float zeroPositionY;

                Area area = channel.AssignedArea;
                Color color = Colors.White;

                if ((area != null) && area.GridView)
                {
                    zeroPositionY = (float)(area.RowRangeOffset - rowRangeOffset) / (float)rowNumber * graphHeight * mx2.M22
                                    + mx2.M32 + graphTopMargin + (float)area.RowNumber / (float)rowNumber * graphHeight * mx2.M22;


                    float dataMaxPositionY = (float)Math.Round(zeroPositionY - (float)area.RowNumber / (float)rowNumber * graphHeight * mx2.M22 * (float)(viewPosition - (viewRange / 2)), 2);
                    float dataMinPositionY = (float)Math.Round(zeroPositionY - (float)area.RowNumber / (float)rowNumber * graphHeight * mx2.M22 * (float)(viewPosition + (viewRange / 2)), 2);


                    int divNumber = (int)Math.Floor((float)area.RowNumber / 4d * gridCount) + 1;

                    //表示しているデータの一番大きい値
                    double dataMaxValue = Math.Clamp((double)(viewPosition + (viewRange / 2)), 0, 1);
                    //表示しているデータの一番小さい値
                    double dataMinValue = Math.Clamp((double)(viewPosition - (viewRange / 2)), 0, 1);

                    bool isDrawDataMaximumText = Utility.CheckGridAlignment(dataMaxValue, area.RowNumber, (ViewModel.YTGridAuxiliaryLineEnable ? 2 : 4)) ||
                                                   ((viewPosition + (viewRange / 2)) >= 1);
                    bool isDrawDataMinimumText = Utility.CheckGridAlignment(dataMinValue, area.RowNumber, (ViewModel.YTGridAuxiliaryLineEnable ? 2 : 4)) ||
                                                    ((viewPosition - (viewRange / 2)) <= 0);


                    float topTextHeight = 0;       //最大値のテキストの高さ
                    float lowesrTextHeight = 0;    //最小値のテキストの高さ
                    //最大値テキストを描画
                    using (CanvasTextLayout textLayout = new CanvasTextLayout(resourceCreator,
                           Utility.GetDisplayNumText(minValue, Constant.MeasuredValueDisplayFormat) + " " + channel.UnitText,
                           scaleTextFormatY,
                           (float)Constant.YTChartWidth,
                           100))
                    {
                        topTextHeight = (float)textLayout.LayoutBounds.Height;

                        if (dataMaxPositionY >= graphTopMargin && dataMaxPositionY <= (graphTopMargin + graphHeight) && channel.ViewPosition - (channel.ViewRange / 2) >= 0)
                        {
                            color = isDrawDataMinimumText ? Constant.ScaleNormalColor : Constant.ScaleErrColor;
                            ds.DrawTextLayout(textLayout,
                                          (float)(Constant.YTChartWidth - textLayout.LayoutBounds.Width),
                                          dataMaxPositionY - topTextHeight,
                                          color);
                            lowesrTextHeight = topTextHeight;
                        }
                    }

                    //最小値のテキストを描画
                    bool lowestDrawed = false;
                    if (channel.ViewPosition + (channel.ViewRange / 2) <= 1 &&
                        dataMinPositionY >= graphTopMargin && dataMinPositionY <= (graphTopMargin + graphHeight) && dataMinPositionY < dataMaxPositionY - lowesrTextHeight)
                    {
                        using (CanvasTextLayout textLayout = new CanvasTextLayout(resourceCreator,
                           Utility.GetDisplayNumText(maxValue, Constant.MeasuredValueDisplayFormat) + " " + channel.UnitText,
                           scaleTextFormatY,
                           (float)Constant.YTChartWidth,
                           100))
                        {
                            color = isDrawDataMaximumText ? Constant.ScaleNormalColor : Constant.ScaleErrColor;
                            ds.DrawTextLayout(textLayout,
                                          (float)(Constant.YTChartWidth - textLayout.LayoutBounds.Width),
                                          dataMinPositionY - (float)textLayout.LayoutBounds.Height,
                                          color);
                            lowestDrawed = true;
                        }
                    }

                    //グリッド線の値を描画
                    double divPoint = (1d / (divNumber - 1));
                    color = Constant.ScaleNormalColor;
                    //グリッド線の値を描画
                    for (int i = 0; i < divNumber; i++)
                    {
                        float graphPosY = zeroPositionY - i * perDivXVtcPoint;
                        double nowDivPoint = i * divPoint;
                        if ((nowDivPoint > channel.ViewPosition - (channel.ViewRange / 2)) &&
                            (nowDivPoint <= channel.ViewPosition + (channel.ViewRange / 2)) &&
                             (graphPosY >= graphTopMargin && graphPosY <= (graphTopMargin + graphHeight) && graphPosY <= (dataMaxPositionY - lowesrTextHeight)) &&
                            (!lowestDrawed || !(graphPosY - topTextHeight < dataMinPositionY)))
                        {
                            decimal actualValue = (maxValue - minValue) * i / ((viewRange * area.RowNumber / 4) * gridCount) + dY;
                            using (CanvasTextLayout textLayout = new CanvasTextLayout(resourceCreator,
                           Utility.GetDisplayNumText(actualValue, Constant.MeasuredValueDisplayFormat) + " " + channel.UnitText,
                           scaleTextFormatY,
                           (float)Constant.YTChartWidth,
                           100))
                            {
                                ds.DrawTextLayout(textLayout,
                                              (float)(Constant.YTChartWidth - textLayout.LayoutBounds.Width),
                                              graphPosY - (float)textLayout.LayoutBounds.Height,
                                              color);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 縦目盛モードの時、Y軸目盛を描画
        /// </summary>
        /// <param name="resourceCreator">リソース作成者</param>
        /// <param name="ds">グリッド表示</param>
        /// <param name="mx">拡大縮小の割合表示</param>
        private void DrawYAxisGraphScale(ICanvasResourceCreator resourceCreator, CanvasDrawingSession ds, Matrix3x2 mx)
        {
            int currentSheet = ViewModel.SelectedSheetNumber;
            if (currentSheet < 0 || currentSheet > Constant.SheetCount) { return; }
            if (ViewModel.ScaleSetting.Sheet[currentSheet].Graph == null) { return; }

            RA3100Structure ra3100;
            //リプレイ表示の時は運転データのRA3100
            if (ViewModel.GUIDisplayState == Omniace.ViewModels.MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                ra3100 = ViewModel.MainControl.RA3100ForSaisei;
            }
            else
            {
                ra3100 = ViewModel.MainControl.RA3100;
            }
            for (int iGraphIndex = 0;
                 iGraphIndex < ViewModel.ScaleSetting.Sheet[currentSheet].Graph.Length && iGraphIndex < ViewModel.GraphSetting.DivisionNumber;
                 iGraphIndex++)
            {
                //各グラフ情報
                ScaleSetting.GraphInfo graphInfo = ViewModel.ScaleSetting.Sheet[currentSheet].Graph[iGraphIndex];

                int slotNo = graphInfo.Scale.SlotNo;
                int ch = graphInfo.Scale.ChNo;
                Channel channel = null;

                if (slotNo >= 0 && slotNo < Constant.SlotNum && ch >= 0 &&
                    ch < ra3100.Slot[slotNo].Module.ChannelNum)
                {
                    channel = ra3100.Slot[slotNo].Module.Channels[ch];
                }

                if (channel != null)
                {
                    if (channel.Type != 5 &&
                        channel.Type != 12 &&
                        channel.GetChannelVisibilityForYT())
                    {
                        decimal maxValue, minValue, dY, viewPosition, viewRange;
                        try
                        {
                            maxValue = Convert.ToDecimal(channel.ADCountToAnalogWithoutWaveInversion(channel.ViewMax).ToString());
                            minValue = Convert.ToDecimal(channel.ADCountToAnalogWithoutWaveInversion(channel.ViewMin).ToString());
                            dY = (maxValue + minValue) / 2;
                            viewPosition = Convert.ToDecimal(channel.ViewPosition.ToString());
                            viewRange = Convert.ToDecimal(channel.ViewRange.ToString());
                        }
                        catch (Exception)
                        {
                            maxValue = Convert.ToDecimal(Convert.ToDouble(channel.ADCountToAnalogWithoutWaveInversion(channel.ViewMax).ToString()));
                            minValue = Convert.ToDecimal(Convert.ToDouble(channel.ADCountToAnalogWithoutWaveInversion(channel.ViewMin).ToString()));
                            dY = (maxValue + minValue) / 2;
                            viewPosition = Convert.ToDecimal(Convert.ToDouble(channel.ViewPosition.ToString()));
                            viewRange = Convert.ToDecimal(Convert.ToDouble(channel.ViewRange.ToString()));
                        }

                        decimal dYTop = (maxValue + minValue) / 2 - ((maxValue - minValue) * viewPosition / viewRange);
                        decimal dYlow = (maxValue + minValue) / 2 + ((maxValue - minValue) * (1 - viewPosition) / viewRange);


                        float perGridHztPoint = (float)Constant.YTChartWidth / (float)Constant.YTChartHztPoint;//一点の横座標
                        Matrix3x2 transform = Matrix3x2.CreateScale(perGridHztPoint, 1);
                        transform.M32 = Constant.YTChartCursorHeight;
                        Matrix3x2 mXAxisScale = mx * transform;

                        float gridXScale = this.CalcGridScale((int)mx.M11);
                        float gridYScale = this.CalcGridScale((int)mx.M22);
                        if (gridYScale == 0)
                        {
                            return;
                        }

                        mXAxisScale = new Matrix3x2(1 / gridXScale, 0, 0, 1 / gridYScale, 0, 0) * mXAxisScale;
                        mXAxisScale.M31 %= (100 * mx.M11) / gridXScale * ((float)Constant.YTChartWidth / (float)Constant.YTChartHztPoint);
                        mXAxisScale.M32 %= (Constant.YTChartHeight / Constant.YTChartVtcDiv) * mx.M22 / gridYScale;

                        if (mx.M22 == 0)
                        {
                            return;
                        }

                        try
                        {

                            int rowNumber = Constant.PrintTextLineCount;
                            int rowRangeOffset = 0;

                            if (!this.ViewModel.GraphSetting.YTDispTSPBPSEnable)
                            {
                                rowNumber = Constant.PrintTextLineCount - ViewModel.GraphSetting.GetArea(GraphSetting.AreaName.TSP).RowNumber - ViewModel.GraphSetting.GetArea(GraphSetting.AreaName.BSP).RowNumber;
                                rowRangeOffset = ViewModel.GraphSetting.GetArea(GraphSetting.AreaName.TSP).RowNumber;
                            }

                            float perDivVtcPoint = Constant.YTChartHeight / rowNumber;

                            float graphTopMargin = Constant.YTChartCursorHeight;
                            float graphHeight = Constant.YTChartHeight;
                            float graphWidth = Constant.YTChartWidth;

                            int gridCount = (int)gridYScale;                       //floatで渡すと0.99999=>-1になるのでここでintにする

                            Matrix3x2 mx2 = mx;
                            float perDivXVtcPoint = (float)graphHeight / rowNumber * 4 * mx2.M22 / gridCount;  //1divの描画y座標
                            float zeroPositionY;
                            float maxPositionY;

                            Area area = channel.AssignedArea;
                            Color color = RA3100Structure.ConvertChannelColor(channel.ChannelColorIndex);

                            if (area != null)
                            {
                                zeroPositionY = (float)Math.Round((double)(area.RowRangeOffset - rowRangeOffset) / (double)rowNumber * graphHeight * mx2.M22
                                                + mx2.M32 + graphTopMargin, 2);
                                maxPositionY = (float)(zeroPositionY + Math.Round((double)area.RowNumber / (double)rowNumber * graphHeight * mx2.M22, 2));


                                float dataMaxPositionY = maxPositionY - (float)area.RowNumber / (float)rowNumber * graphHeight * mx2.M22 * (float)(viewPosition - (viewRange / 2));
                                float dataMinPositionY = maxPositionY - (float)area.RowNumber / (float)rowNumber * graphHeight * mx2.M22 * (float)(viewPosition + (viewRange / 2));
                                float channelPosY = (dataMaxPositionY + dataMinPositionY) / 2;


                                int divNumber = (int)Math.Ceiling((float)area.RowNumber / 4d * gridCount);

#if ENABLE_TXL_DRAW
                                //top text

                                float topHeight = Constant.YTChartHeight * 2;
                                float lowerHeight = Constant.YTChartHeight * 2;

#endif

                                //上端・下端が可視域内にあるかを検証
                                if (!((dataMaxPositionY) < graphTopMargin || (dataMinPositionY) > graphTopMargin + graphHeight))
                                {
#if ENABLE_TXL_DRAW
                                    String channelName = (channel.Name == "" ? "S" + (channel.SlotNo + 1).ToString() + "-CH" + channel.ChNoForView : channel.Name);

                                    //top text(chanel name / unit)
                                    using (CanvasTextLayout textLayout = new CanvasTextLayout(resourceCreator,
                                                                                       channelName,
                                                                                       this.graphScaleNameFormat,
                                                                                       (float)Constant.SignalNameMaxwidth,
                                                                                       100))
                                    using (CanvasTextLayout textLayout2 = new CanvasTextLayout(resourceCreator,
                                                                                       channel.UnitText,
                                                                                       this.graphScaleNameFormat,
                                                                                       (float)Constant.SignalNameMaxwidth,
                                                                                       100))
                                    {
                                        var TepmWidth = Math.Max(textLayout.LayoutBounds.Width, textLayout2.LayoutBounds.Width) / 2;
                                        float targetY = (channelPosY - (float)(textLayout.DrawBounds.Height + textLayout.DrawBounds.Y)) - 1;
                                        float calcU = (float)Math.Round(targetY + textLayout.DrawBounds.Y, 2);
                                        float calcD = (float)Math.Round(targetY + textLayout.DrawBounds.Y + textLayout.DrawBounds.Height);

                                        if (graphTopMargin <= calcU && calcD <= graphTopMargin + graphHeight)
                                        {

                                            ds.DrawTextLayout(textLayout,
                                                          (float)(Constant.YTChartWidth + 33 + TepmWidth - textLayout.LayoutBounds.Width / 2),
                                                          targetY,
                                                          color);
                                        }

                                        targetY = (channelPosY - (float)textLayout2.DrawBounds.Y) + 1;
                                        calcU = (float)Math.Round(targetY + textLayout2.DrawBounds.Y, 2);
                                        calcD = (float)Math.Round(targetY + (float)(textLayout2.DrawBounds.Y + textLayout2.DrawBounds.Height), 2);
                                        if (graphTopMargin <= calcU && calcD <= graphTopMargin + graphHeight)
                                        {

                                            ds.DrawTextLayout(textLayout2,
                                                          (float)(float)(Constant.YTChartWidth + 33 + TepmWidth - textLayout2.LayoutBounds.Width / 2),
                                                          targetY,
                                                          color);
                                        }
                                    }

#endif
                                    decimal topValue;
                                    float topViewSpace;
                                    if (dataMaxPositionY > maxPositionY)
                                    {
                                        topValue = dYTop;
                                        topViewSpace = maxPositionY;
                                    }
                                    else
                                    {
                                        topValue = minValue;
                                        topViewSpace = dataMaxPositionY;
                                    }


                                    //上端テキストを描画
                                    using (CanvasTextLayout textLayout = new CanvasTextLayout(resourceCreator,
                               Utility.GetDisplayNumText(topValue, Constant.MeasuredValueDisplayFormat),
                               scaleTextFormatY,
                               (float)Constant.YTChartWidth,
                               100))
                                    {
                                        var topTextH = topViewSpace - (float)(textLayout.DrawBounds.Height + textLayout.DrawBounds.Y);//降下設定開始座標 - (描画高さ + 調整開始座標)
                                        topHeight = (float)Math.Round(topTextH + (float)textLayout.DrawBounds.Y);
                                        lowerHeight = (float)Math.Round(topTextH + (float)(textLayout.DrawBounds.Y + textLayout.DrawBounds.Height), 2);

                                        if (graphTopMargin <= topHeight &&
                                            lowerHeight <= graphTopMargin + graphHeight)
                                        {
                                            float drawX = (float)(Constant.YTChartWidth - textLayout.LayoutBounds.Width + Constant.GraphScaleWidth + 30);
                                            float drawY = (float)topTextH;
                                            ds.DrawTextLayout(textLayout,
                                                          drawX,
                                                          drawY,
                                                          color);
                                        }
                                        else
                                        {
                                            topHeight = Constant.YTChartHeight * 2;
                                            lowerHeight = Constant.YTChartHeight * 2;
                                        }
                                    }

                                    decimal lowerValue;
                                    float lowerViewSpace;
                                    if (dataMinPositionY < zeroPositionY)
                                    {
                                        lowerValue = dYlow;
                                        lowerViewSpace = zeroPositionY;
                                    }
                                    else
                                    {
                                        lowerValue = maxValue;
                                        lowerViewSpace = dataMinPositionY;
                                    }
                                    float lowerTop = 0,
                                        lowerBtm = 0;
                                    //下段テキストを描画
                                    using (CanvasTextLayout textLayout = new CanvasTextLayout(resourceCreator,
                               Utility.GetDisplayNumText(lowerValue, Constant.MeasuredValueDisplayFormat),
                               scaleTextFormatY,
                               (float)Constant.YTChartWidth,
                               100))
                                    {
                                        var lowerArea = lowerViewSpace - (float)(textLayout.DrawBounds.Y);

                                        lowerTop = (float)Math.Round(lowerArea + (float)textLayout.DrawBounds.Y, 2);
                                        lowerBtm = (float)Math.Round(lowerArea + (float)(textLayout.DrawBounds.Y + textLayout.DrawBounds.Height), 2);

                                        if (topHeight >= lowerBtm && graphTopMargin <= lowerTop && lowerBtm <= graphTopMargin + graphHeight)
                                        {
                                            float drawX = (float)(Constant.YTChartWidth - textLayout.LayoutBounds.Width + Constant.GraphScaleWidth + 30);
                                            ds.DrawTextLayout(textLayout,
                                                          drawX,
                                                          lowerArea,
                                                          color);
                                        }
                                        else
                                        {
                                            lowerTop = 0;
                                            lowerBtm = 0;
                                        }
                                    }

                                    //中段テキストを描画
                                    using (CanvasTextLayout textLayout = new CanvasTextLayout(resourceCreator,
                               Utility.GetDisplayNumText(dY, Constant.MeasuredValueDisplayFormat),
                               scaleTextFormatY,
                               (float)Constant.YTChartWidth,
                               100))
                                    {
                                        var printRow = channelPosY - (float)(textLayout.DrawBounds.Y + textLayout.DrawBounds.Height / 2);// 表示位置
                                        float middleTop = printRow + (float)textLayout.DrawBounds.Y,
                                            middleolBtm = printRow + (float)(textLayout.DrawBounds.Y + textLayout.DrawBounds.Height);
                                        if ((middleTop) >= graphTopMargin && (middleolBtm) <= (graphTopMargin + graphHeight)
                                            && zeroPositionY <= middleTop && maxPositionY >= middleolBtm
                                            && middleolBtm < topHeight && middleTop > lowerBtm)
                                        {
                                            float drawX = (float)(Constant.YTChartWidth - textLayout.LayoutBounds.Width + Constant.GraphScaleWidth + 30);
                                            ds.DrawTextLayout(textLayout,
                                                          drawX,
                                                          printRow,
                                                          color);
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// グラフウィンドウ 原点固定X軸目盛
        /// </summary>
        /// <param name="ds">描画セッション</param>
        private void DrawFrameXAxisScale(CanvasDrawingSession ds, long viewSamplingCount, SamplingTime samplingTime, Omniace.ViewModels.MainPageViewModel.XAxisNotationEnum xAxisNotation)
        {
            float xScaleMarginLeft = Constant.YTChartLeftMargin + ViewModel.YTRightSideSpace * Convert.ToInt32(ViewModel.GUIDisplayState == Omniace.ViewModels.MainPageViewModel.GUIDisplayStateEnum.Monitor);

            float startPositionY = Constant.YTChartHeight + Constant.YTChartCursorHeight + (float)scaleTextFormat.LineSpacing;

            int divNumber = (Constant.YTChartHztDiv / 5) + 1;

            float displayBlockWidth = Constant.YTChartWidth / Constant.YTChartHztDiv * 5;

            long dispTime = viewSamplingCount - Constant.YTChartHztPoint;

            var unit = samplingTime.DisplayUnit;
            string xScale;

            for (int i = 0; i < divNumber; ++i, dispTime += 500,
                                                xScaleMarginLeft += displayBlockWidth)
            {
                switch (xAxisNotation)
                {
                    case Omniace.ViewModels.MainPageViewModel.XAxisNotationEnum.Time:
                        xScale = Omniace.ViewModels.MainPageViewModel.GetXAxisScaleString(samplingTime, dispTime, 1, 1);
                        ds.DrawText(xScale, xScaleMarginLeft, startPositionY, Colors.White, this.scaleTextFormat);
                        break;
                    case Omniace.ViewModels.MainPageViewModel.XAxisNotationEnum.Date:
                        xScale = Omniace.ViewModels.MainPageViewModel.GetXAxisScaleString(samplingTime, dispTime + this.dateTimeOffsetSamplePoints, 1, true, this.RecordStartDateTime);
                        ds.DrawText(xScale, xScaleMarginLeft, startPositionY - 3, Colors.White, this.scaleTextFormat);
                        break;
                    case Omniace.ViewModels.MainPageViewModel.XAxisNotationEnum.Point:
                        xScale = Omniace.ViewModels.MainPageViewModel.GetXAxisScaleString(dispTime);
                        ds.DrawText(xScale, xScaleMarginLeft, startPositionY, Colors.White, this.scaleTextFormat);
                        break;
                }


            }
            ds.Transform = Matrix3x2.CreateScale(1);
        }

        /// <summary>
        /// グラフウィンドウX軸目盛(左位置が現行表示区画に対して移動する)
        /// </summary>
        /// <param name="ds">描画セッション</param>
        private void DrawFrameXAxisScale2(CanvasDrawingSession ds, long viewSamplingCount, SamplingTime samplingTime, Omniace.ViewModels.MainPageViewModel.XAxisNotationEnum xAxisNotation)
        {
            float startPositionY = Constant.YTChartHeight + Constant.YTChartCursorHeight + (float)scaleTextFormat.LineSpacing;

            int divNumber = (Constant.YTChartHztDiv / 5) + 1;

            Matrix3x2 moveMx = Matrix3x2.CreateTranslation((float)(-viewSamplingCount % 500), 0);

            long valueOffset = 0;

            if (viewSamplingCount - Constant.YTChartHztPoint < 0)
            {
                valueOffset = (long)(Math.Floor((viewSamplingCount - Constant.YTChartHztPoint) / 500d) * 500d);
            }
            else
            {
                valueOffset = ((viewSamplingCount - Constant.YTChartHztPoint) / 500) * 500;
            }

            ds.Transform = Matrix3x2.CreateScale((float)Constant.YTChartHztPoint / (float)Constant.YTChartWidth, 1);

            var unit = samplingTime.DisplayUnit;

            string xScale;

            for (int i = 0; i < divNumber; ++i, valueOffset += 500)
            {
                switch (xAxisNotation)
                {
                    case Omniace.ViewModels.MainPageViewModel.XAxisNotationEnum.Time:
                        xScale = Omniace.ViewModels.MainPageViewModel.GetXAxisScaleString(samplingTime, valueOffset, 1, this.ViewModel.DisplayRateX_Den);
                        ds.DrawText(xScale, (i * 500 + moveMx.M31) * ((float)Constant.YTChartWidth / (float)Constant.YTChartHztPoint), startPositionY, Colors.White, this.scaleTextFormat);
                        break;
                    case Omniace.ViewModels.MainPageViewModel.XAxisNotationEnum.Date:
                        xScale = Omniace.ViewModels.MainPageViewModel.GetXAxisScaleString(samplingTime, valueOffset + this.dateTimeOffsetSamplePoints, 1, true, this.RecordStartDateTime);
                        ds.DrawText(xScale, (i * 500 + moveMx.M31) * ((float)Constant.YTChartWidth / (float)Constant.YTChartHztPoint), startPositionY - 3, Colors.White, this.scaleTextFormat);
                        break;
                    case Omniace.ViewModels.MainPageViewModel.XAxisNotationEnum.Point:
                        xScale = Omniace.ViewModels.MainPageViewModel.GetXAxisScaleString(valueOffset);
                        ds.DrawText(xScale, (i * 500 + moveMx.M31) * ((float)Constant.YTChartWidth / (float)Constant.YTChartHztPoint), startPositionY, Colors.White, this.scaleTextFormat);
                        break;
                }
            }

            ds.Transform = Matrix3x2.CreateScale(1);
        }


        //拡大縮小時X軸目盛を描画
        //ds:グラフ表示
        //mx:拡大縮小の割合表示
        private void DrawManualXAxisScale(CanvasDrawingSession ds, long viewSamplingCount, SamplingTime samplingTime, Matrix3x2 mx, Omniace.ViewModels.MainPageViewModel.XAxisNotationEnum xAxisNotation)
        {
            float currentXPostion = 0;

            float startPositionY = Constant.YTChartHeight + Constant.YTChartCursorHeight + (float)scaleTextFormat.LineSpacing;
            int divNumber = (Constant.YTChartHztDiv / 5) + 1;
            float divSided = 500;

            var unit = samplingTime.DisplayUnit;
            Matrix3x2 transform = Matrix3x2.CreateScale((float)Constant.YTChartWidth / (float)Constant.YTChartHztPoint, 1);
            float gridXScale = this.CalcGridScale((int)(this.moveMx * this.preMx * this.currentMx).M11);
            float gridYScale = this.CalcGridScale((int)(this.moveMx * this.preMx * this.currentMx).M22);

            Matrix3x2 moveMx2 = Matrix3x2.CreateTranslation((float)(-viewSamplingCount % 500), 0);

            Matrix3x2 mx2 = new Matrix3x2(1 / gridXScale, 0, 0, 1 / gridYScale, 0, 0);
            Matrix3x2 mXAxisScale = moveMx2 * this.moveMx * this.preMx * this.currentMx * transform;
            mXAxisScale = mx2 * mXAxisScale;
            mXAxisScale.M11 = float.Parse(mXAxisScale.M11.ToString());
            mXAxisScale.M31 %= 500 * mXAxisScale.M11;
            mXAxisScale.M32 %= (Constant.YTChartHeight / Constant.YTChartVtcDiv) * (this.moveMx * this.preMx * this.currentMx).M22 / gridYScale;


            Matrix3x2 mXAxisScaleTest = this.moveMx * this.preMx * this.currentMx;

            int val = 500 / (int)gridXScale;

            string xScale;
            long valueOffset;
            if (viewSamplingCount - Constant.YTChartHztPoint < 0)
            {
                valueOffset = (long)(Math.Floor(((double)(viewSamplingCount - Constant.YTChartHztPoint) - (double)(mXAxisScaleTest.M31 / mXAxisScaleTest.M11)) / val) * val);
                if (this.ViewModel.ChBtnChecked)
                {
                    var refViewSamplingCount = (viewSamplingCount - (long)((float)mXAxisScaleTest.M31 / mXAxisScaleTest.M11)) / 500 * 500;
                    if (viewSamplingCount / 500 * 500 - refViewSamplingCount > 0)
                    {
                        valueOffset += val;

                    }

                }
            }
            else
            {
                valueOffset = (viewSamplingCount - Constant.YTChartHztPoint - (long)(mXAxisScaleTest.M31 / mXAxisScaleTest.M11)) / val * val;
                if (this.ViewModel.ChBtnChecked)
                {
                    if (viewSamplingCount - (long)((float)mXAxisScaleTest.M31 / mXAxisScaleTest.M11)
                        > Constant.YTChartHztPoint)
                    {
                        var refViewSamplingCount = (viewSamplingCount - (long)(mXAxisScaleTest.M31 / mXAxisScaleTest.M11)) / 500 * 500;
                        if (viewSamplingCount / 500 * 500 - refViewSamplingCount > 0)
                        {
                            valueOffset += val;

                        }

                    }
                }
            }

            for (int i = 0; i < divNumber; valueOffset += 500 / (long)gridXScale,
                                                       currentXPostion += divSided,
                                                       ++i)
            {
                switch (xAxisNotation)
                {
                    case Omniace.ViewModels.MainPageViewModel.XAxisNotationEnum.Time:
                        xScale = Omniace.ViewModels.MainPageViewModel.GetXAxisScaleString(samplingTime, valueOffset, (long)gridXScale, this.ViewModel.DisplayRateX_Den);
                        ds.DrawText(xScale, i * 500 * mXAxisScale.M11 + mXAxisScale.M31, startPositionY, Colors.White, this.scaleTextFormat);
                        break;
                    case Omniace.ViewModels.MainPageViewModel.XAxisNotationEnum.Date:
                        xScale = Omniace.ViewModels.MainPageViewModel.GetXAxisScaleString(samplingTime, valueOffset + this.dateTimeOffsetSamplePoints, (long)gridXScale, true, this.RecordStartDateTime, this.ViewModel.DisplayRateX_Den);
                        ds.DrawText(xScale, i * 500 * mXAxisScale.M11 + mXAxisScale.M31, startPositionY - 3, Colors.White, this.scaleTextFormat);
                        break;
                    case Omniace.ViewModels.MainPageViewModel.XAxisNotationEnum.Point:
                        xScale = Omniace.ViewModels.MainPageViewModel.GetXAxisScaleString(valueOffset);
                        ds.DrawText(xScale, i * 500 * mXAxisScale.M11 + mXAxisScale.M31, startPositionY, Colors.White, this.scaleTextFormat);
                        break;
                }
            }
        }
    }
}
