/*
 * Computes and draws the dimming masks that shade a YT chart outside each channel's visible band.
 * Row-based areas become vertical positions by dividing their row offset and row count by the
 * printable line count, scaling by the chart height, then applying the vertical scale (M22) and
 * translation (M32) of a view matrix. When the TSP/BSP display setting is off, the TSP rows are
 * subtracted from the offset and the TSP and BSP rows from the line count.
 * DrawChannelViewRangeMask asks GetMaskPosition for a channel's visible window and passes it to
 * DrawMask; for an RA30_105 channel in 1bit setting unit it instead merges up to eight sub-channel
 * windows, using the rangeList and viewList fields, and dims the gaps between them. The
 * YTChartDrawScrollNormal overloads only forward to a fuller overload with fixed trailing
 * arguments.
 */
using System;
using System.Numerics;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;
using Omniace.ViewModels;
using Microsoft.Graphics.Canvas;
using Omniace.Models;
using Omniace.Modules;
using Windows.Foundation;
using Windows.Graphics.Imaging;
using Windows.Storage.Pickers;
using Windows.Storage.Streams;
using Microsoft.Graphics.Canvas.Geometry;
using Windows.UI.Xaml.Input;

namespace Omniace.UserControls
{
    public sealed partial class UctlYt : UserControl
    {
        /// <summary>
        /// Returns the canvas rectangle an area's rows occupy under viewMx, always spanning the
        /// full point width. Example with M22 = 1, M32 = 0, offset 10, lineCount 40 and chart
        /// height 400: Y is the cursor height plus 100, and an area of 5 rows gets height 50. With
        /// limiterEnable the rectangle is clipped to the chart band below the cursor strip.
        /// </summary>
        private Rect GetChannelViewRange(Area area, Matrix3x2 viewMx, bool limiterEnable)
        {
            if (area == null || ViewModel.GraphSetting == null)
            {
                // Without an area or graph setting, the whole unscaled chart band below the cursor
                // strip is returned.
                return new Rect(0, Constant.YTChartCursorHeight, Constant.YTTemptHztPoint, Constant.YTChartHeight);
            }
            Matrix3x2 mx = viewMx;
            Rect rect = new Rect
            {
                X = 0,
                Width = Constant.YTTemptHztPoint
            };
            int offset = area.RowRangeOffset;
            int lineCount = Constant.PrintTextLineCount;
            // With TSP/BSP display off, positions are measured against the remaining lines only,
            // counting from the first row after the TSP rows.
            if (!ViewModel.GraphSetting.YTDispTSPBPSEnable)
            {
                offset -= ViewModel.GraphSetting.GetArea(GraphSetting.AreaName.TSP).RowNumber;
                lineCount = Constant.PrintTextLineCount - ViewModel.GraphSetting.GetArea(GraphSetting.AreaName.TSP).RowNumber - ViewModel.GraphSetting.GetArea(GraphSetting.AreaName.BSP).RowNumber;
            }
            double cursorOffset = 0;
            rect.Y = Constant.YTChartCursorHeight + (float)offset / (float)lineCount * Constant.YTChartHeight * mx.M22 + mx.M32;
            if (limiterEnable)
            {
                // cursorOffset is how far the translated area reaches above the chart's top edge;
                // it is taken off the height so the clipped rectangle still ends where the area
                // ends.
                if (rect.Y < Constant.YTChartCursorHeight)
                {
                    cursorOffset = Constant.YTChartCursorHeight - rect.Y;
                }
                rect.Y = Math.Max(Constant.YTChartCursorHeight, Constant.YTChartCursorHeight + (float)offset / (float)lineCount * Constant.YTChartHeight * mx.M22 + mx.M32);
                // Height is also capped at the space between Y and the chart bottom and never goes
                // negative. For example, an area starting 10 px above the chart top with a 50 px
                // height gets Y at the top and height 40.
                rect.Height = Math.Max(0, Math.Min(Constant.YTChartCursorHeight + Constant.YTChartHeight - rect.Y, (float)area.RowNumber / (float)lineCount * Constant.YTChartHeight * mx.M22 - cursorOffset));
            }
            else
            {
                // Unclipped, the rectangle may extend above or below the chart band.
                rect.Y = Constant.YTChartCursorHeight + (float)offset / (float)lineCount * Constant.YTChartHeight * mx.M22 + mx.M32;
                rect.Height = (float)area.RowNumber / (float)lineCount * Constant.YTChartHeight * mx.M22;
            }

            return rect;
        }

        /// <summary>
        /// Draws the mask with no zoom or scroll, using an identity scale matrix.
        /// </summary>
        private void DrawChannelViewRangeMask(CanvasDrawingSession ds, Slot[] slots, int slotIndex, int chIndex)
        {
            DrawChannelViewRangeMask(ds, slots, slotIndex, chIndex, Matrix3x2.CreateScale(1f));
        }
        private void DrawChannelViewRangeMask(CanvasDrawingSession ds, Slot[] slots, int slotIndex, int chIndex, Matrix3x2 mx)
        {
            // Slots that are not inserted get the whole chart dimmed instead of a view range.
            if (!(slots[slotIndex].Status == Slot.SlotStatus.Inserted || slots[slotIndex].Status == Slot.SlotStatus.NewInserted))
            {
                ds.FillRectangle(0, Constant.YTChartCursorHeight + 1, Constant.YTChartWidth, Constant.YTChartHeight, Color.FromArgb((byte)(255 * Constant.YtDownColorBrightness), 0, 0, 0));
                return;
            }
            // The channel is looked up by index in the slot's module; a null entry dims the whole
            // chart, as an absent slot does.
            Channel channel = slots[slotIndex].Module.Channels[chIndex];
            // When the channel tab filter is active and this channel is hidden for YT, the whole
            // chart is dimmed.
            if (channel == null || (ViewModel.ChBtnChecked && ViewModel.VisibilityTabCh == Visibility.Visible && !channel.GetChannelVisibilityForYT()))
            {
                ds.FillRectangle(0, Constant.YTChartCursorHeight + 1, Constant.YTChartWidth, Constant.YTChartHeight, Color.FromArgb((byte)(255 * Constant.YtDownColorBrightness), 0, 0, 0));
                return;
            }
            float top, bottom;
            // An RA30_105 channel in 1bit unit carries eight sub-channels, each with its own
            // assigned area, so their windows are combined. Every other case uses a single window
            // from the channel's own area.
            if (slots[slotIndex].Module.Type == (int)Constant.ModuleType.RA30_105)
            {
                ModuleRA30_105Channel ch = channel as ModuleRA30_105Channel;
                if (ch.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                {
                    // rangeList collects one window per shown sub-channel, and viewList holds the
                    // merged windows. Both are fields that are reused across calls, so they are
                    // cleared here.
                    rangeList.Clear();
                    viewList.Clear();
                    Area area;
                    bool visibilityCheckedFlag = ViewModel.ChBtnChecked && ViewModel.VisibilityTabCh == Visibility.Visible;
                    for (int i = 0; i < 8; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                // The & operator does not short-circuit. A sub-channel is skipped
                                // only when it is hidden and the tab filter is active. All eight
                                // sub-channels share the channel's ViewRange and ViewPosition.
                                if (!ch.ChannelCh1Visibility & visibilityCheckedFlag) continue;
                                area = ch.ChannelCh1AssignedArea;
                                break;
                            case 1:
                                if (!ch.ChannelCh2Visibility & visibilityCheckedFlag) continue;
                                area = ch.ChannelCh2AssignedArea;
                                break;
                            case 2:
                                if (!ch.ChannelCh3Visibility & visibilityCheckedFlag) continue;
                                area = ch.ChannelCh3AssignedArea;
                                break;
                            case 3:
                                if (!ch.ChannelCh4Visibility & visibilityCheckedFlag) continue;
                                area = ch.ChannelCh4AssignedArea;
                                break;
                            case 4:
                                if (!ch.ChannelCh5Visibility & visibilityCheckedFlag) continue;
                                area = ch.ChannelCh5AssignedArea;
                                break;
                            case 5:
                                if (!ch.ChannelCh6Visibility & visibilityCheckedFlag) continue;
                                area = ch.ChannelCh6AssignedArea;
                                break;
                            case 6:
                                if (!ch.ChannelCh7Visibility & visibilityCheckedFlag) continue;
                                area = ch.ChannelCh7AssignedArea;
                                break;
                            case 7:
                                if (!ch.ChannelCh8Visibility & visibilityCheckedFlag) continue;
                                area = ch.ChannelCh8AssignedArea;
                                break;
                            default:
                                if (!ch.ChannelCh1Visibility & visibilityCheckedFlag) continue;
                                area = ch.ChannelCh1AssignedArea;
                                break;
                        }
                        rangeList.Add(GetMaskPosition(area, channel.ViewRange, channel.ViewPosition, mx));
                    }
                    // Each new window is merged into viewList. It is compared with the existing
                    // windows in order, and only the first one that matches is changed.
                    if (rangeList.Count > 0)
                    {
                        viewList.Add(rangeList[0]);
                        for (int i = 1; i < rangeList.Count; i++)
                        {
                            // The count is taken before the scan, so a window appended during this
                            // pass is not compared against itself.
                            int viewListCount = viewList.Count;
                            for (int j = 0; j < viewListCount; j++)
                            {
                                // Here the existing window starts lower than the new one. If it
                                // also ends lower, the new window is inserted before it. If it
                                // ends higher, the new window contains it and replaces it. If the
                                // ends are equal, the result is the new window's start with the
                                // shared end.
                                if (viewList[j].Item1 > rangeList[i].Item1)
                                {
                                    if (viewList[j].Item2 > rangeList[i].Item2)
                                    {
                                        viewList.Insert(j, rangeList[i]);
                                        break;
                                    }
                                    else if (viewList[j].Item2 < rangeList[i].Item2)
                                    {
                                        viewList.RemoveAt(j);
                                        viewList.Insert(j, rangeList[i]);
                                        break;
                                    }
                                    else
                                    {
                                        float keptBottom = viewList[j].Item2;
                                        viewList.RemoveAt(j);
                                        viewList.Insert(j, (rangeList[i].Item1, keptBottom));
                                        break;
                                    }
                                }
                                else
                                {
                                    // In this case the existing window starts at or above the new
                                    // one and reaches past the new start. If it already covers the
                                    // new end, the new window is dropped; otherwise it is
                                    // stretched down to the new end. Example: (10,30) then (20,50)
                                    // becomes (10,50).
                                    if (viewList[j].Item1 <= rangeList[i].Item1 && viewList[j].Item2 > rangeList[i].Item1)
                                    {
                                        if (viewList[j].Item2 > rangeList[i].Item2)
                                        {
                                            break;
                                        }
                                        float keptTop = viewList[j].Item1;
                                        viewList.RemoveAt(j);
                                        viewList.Insert(j, (keptTop, rangeList[i].Item2));
                                        break;
                                    }
                                }
                                // This is reached only when no earlier branch broke out, so a
                                // window that matched nothing is appended. For example, (10,30)
                                // then (40,60) leaves two separate windows.
                                if (j == viewListCount - 1)
                                {
                                    viewList.Add(rangeList[i]);
                                }
                            }
                        }
                    }
                    // Dims each gap from the end of the previous window to the start of the next,
                    // beginning at the chart top, then dims the span below the last window.
                    // Math.Max keeps overlapping or out-of-order windows from producing negative
                    // heights. With no windows, the whole chart is dimmed.
                    top = 0;
                    for (int i = 0; i < viewList.Count; i++)
                    {
                        bottom = viewList[i].Item1;
                        ds.FillRectangle(0, top + 1 + Constant.YTChartCursorHeight, Constant.YTChartWidth, Math.Max(0, bottom - top), Color.FromArgb((byte)(255 * Constant.YtDownColorBrightness), 0, 0, 0));
                        top = viewList[i].Item2;
                    }
                    ds.FillRectangle(0, top + 1 + Constant.YTChartCursorHeight, Constant.YTChartWidth, Math.Max(0, Constant.YTChartHeight - top), Color.FromArgb((byte)(255 * Constant.YtDownColorBrightness), 0, 0, 0));
                    return;
                }
                else
                {
                    (top, bottom) = GetMaskPosition(channel.AssignedArea, channel.ViewRange, channel.ViewPosition, mx);
                    DrawMask(ds, top, bottom);
                }
            }
            else
            {
                (top, bottom) = GetMaskPosition(channel.AssignedArea, channel.ViewRange, channel.ViewPosition, mx);
                DrawMask(ds, top, bottom);
            }
        }
        /// <summary>
        /// Returns the top and bottom Y of the visible window within the area, measured from the
        /// chart top without the cursor strip. The window is centred at fraction 1 - viewPosition
        /// of the area, spans viewRange of its height, and is clamped to the area. Example: an area
        /// covering all lines, chart height 400, an identity matrix, viewPosition 0.5 and viewRange
        /// 0.4 give (120, 280).
        /// </summary>
        private (float, float) GetMaskPosition(Area area, float viewRange, float viewPosition, Matrix3x2 mx)
        {
            // (0, 0) makes DrawMask dim from just below the chart top to the bottom, which is
            // nearly the whole chart.
            if (area == null || ViewModel.GraphSetting == null) return (0, 0);
            (float, float) tuple = default;
            int offset = area.RowRangeOffset, lineCount = Constant.PrintTextLineCount;
            if (!ViewModel.GraphSetting.YTDispTSPBPSEnable)
            {
                offset = area.RowRangeOffset - ViewModel.GraphSetting.GetArea(GraphSetting.AreaName.TSP).RowNumber;
                lineCount = Constant.PrintTextLineCount - ViewModel.GraphSetting.GetArea(GraphSetting.AreaName.TSP).RowNumber - ViewModel.GraphSetting.GetArea(GraphSetting.AreaName.BSP).RowNumber;
            }
            float top = (float)offset / (float)lineCount;
            // Window start fraction: the area top plus its row share times (1 - viewPosition -
            // viewRange/2). The Math.Max on the next line keeps it from rising above the area.
            float bottom = top + (float)area.RowNumber / (float)lineCount * (1 - viewPosition - (viewRange / 2f));
            tuple.Item1 = Math.Max(top, bottom) * Constant.YTChartHeight * mx.M22 + mx.M32;
            // Both variables are reused here: bottom becomes the area's lower edge and top the
            // window's lower edge, so Math.Min clamps the end of the window to the area.
            bottom = (float)(offset + area.RowNumber) / (float)lineCount;
            top = top + (float)area.RowNumber / (float)lineCount * (1 - viewPosition + (viewRange / 2f));
            tuple.Item2 = Math.Min(bottom, top) * Constant.YTChartHeight * mx.M22 + mx.M32;
            return tuple;
        }
        /// <summary>
        /// Dims two bands, from the chart top to tp and from bp to the chart bottom, leaving the
        /// window between them undimmed. Positions are relative to the chart top, so the cursor
        /// strip height and one pixel are added. The 1 and 0.5 offsets keep the mask off the window
        /// edges, and Math.Max prevents negative heights when tp is under 1 or bp lies past the
        /// chart height.
        /// </summary>
        private void DrawMask(CanvasDrawingSession ds, float tp, float bp)
        {
            ds.FillRectangle(0, Constant.YTChartCursorHeight + 1, Constant.YTChartWidth, Math.Max(0, tp - 1), Color.FromArgb((byte)(255 * Constant.YtDownColorBrightness), 0, 0, 0));
            ds.FillRectangle(0, Constant.YTChartCursorHeight + 1 + bp + 0.5f, Constant.YTChartWidth, Math.Max(0, Constant.YTChartHeight - bp - 0.5f), Color.FromArgb((byte)(255 * Constant.YtDownColorBrightness), 0, 0, 0));
        }
        /// <summary>
        /// Forwards to the full overload with the three remaining arguments fixed to false, 0 and
        /// null.
        /// </summary>
        private void YTChartDrawScrollNormal(byte[] sampleData, uint sampleCount, int sampleSize, Sheet sheet, bool monitorMode, bool drawTrg, Slot[] slots)
        {
            YTChartDrawScrollNormal(sampleData, sampleCount, sampleSize, sheet, monitorMode, drawTrg, false, 0, null, slots);
        }
        /// <summary>
        /// Same as the overload above, except that drawTrg is also fixed to false.
        /// </summary>
        private void YTChartDrawScrollNormal(byte[] sampleData, uint sampleCount, int sampleSize, Sheet sheet, bool monitorMode, Slot[] slots)
        {
            YTChartDrawScrollNormal(sampleData, sampleCount, sampleSize, sheet, monitorMode, false, false, 0, null, slots);
        }
    }
}
