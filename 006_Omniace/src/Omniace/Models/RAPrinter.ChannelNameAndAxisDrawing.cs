/*
 * Renders the side columns of a printed Y‑T chart as Win2D bitmaps: channel name lists and
 * per‑channel Y‑axis scale bars. Each draw method works out each channel's vertical band from its
 * area's row offset and row count and from its view position and view range. It then draws through
 * a rotated transform, so text advance runs along the target's height and band positions run along
 * its width. DrawChannelNameListForPrint fills a fixed table of text rows and hands the joined
 * text to DrawTextForPrint. DrawChannelNameZeroPositionForPrint places each name near its band's
 * zero line or center and uses AddNewPrintNameInfo to move clashing labels forward past earlier
 * ones. DrawYAxisForOneRow measures in one pass to size its target and draws in a second; every
 * returned render target is left undisposed for the caller.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.UI;
using Windows.Graphics.Imaging;
using Windows.Storage.Streams;


namespace Omniace.Models
{
    public partial class RAPrinter
    {
        /// <summary>
        /// Lays the whole string out unwrapped, sizes a target from the measured width and draws
        /// the text rotated. The returned CanvasRenderTarget is not disposed here, so the caller
        /// owns it.
        /// </summary>
        public static CanvasRenderTarget DrawTextForPrint(float scale, string printText, int maxWidth, bool transparentBackground)
        {
            var currentScale = scale;
            var device = CanvasDevice.GetSharedDevice();

            double textWidth = 0;
            var pixels = new byte[Constant.PrintYTChartWidth * 100 * 4];
            
            using (var layout = new CanvasTextFormat { FontSize = Constant.PrintFontSize, FontFamily = Constant.PrintFontFamily, FontWeight = Constant.PrintFontWeight, LineSpacing = Constant.PrintLineSpacing, LineSpacingMode = CanvasLineSpacingMode.Uniform })
            {
                // A requested width of float.MaxValue together with NoWrap lets LayoutBounds.Width
                // report the natural length of the longest line, which becomes the target's height
                // below.
                using (var textLayout = new CanvasTextLayout(device, printText, layout, float.MaxValue, Constant.PrintYTChartWidth))
                {
                    textLayout.WordWrapping = CanvasWordWrapping.NoWrap;
                    textWidth = textLayout.LayoutBounds.Width;

                    // Height is the text width plus a scale-sized margin, all times scale, capped
                    // at maxWidth times scale. Example: textWidth 300, scale 2 and maxWidth 200
                    // give min(604, 400) = 400.
                    var renderTarget = new CanvasRenderTarget(device, Constant.PrintYTChartWidth, (int)System.Math.Min((textWidth + currentScale) * currentScale, maxWidth * currentScale), Constant.Dpi);
                    using (var ds = renderTarget.CreateDrawingSession())
                    {
                        // Alpha is 0 when transparentBackground is true and 255 otherwise, because
                        // Convert.ToSingle turns the negated flag into 1 or 0.
                        ds.Clear(new Vector4(255f, 255f, 255f, Convert.ToSingle(!transparentBackground) * 255f));
                        Matrix3x2 scaleMatrix = Matrix3x2.CreateScale(1, currentScale);
                        Matrix3x2 rotateMatrix = Matrix3x2.CreateRotation(1.5707964f);
                        Matrix3x2 traMatrix = Matrix3x2.CreateTranslation(new Vector2(1728, 0));
                        // System.Numerics multiplies row vectors, so this product applies the
                        // rotation first, then the translation, then the scaling. A point (x, y)
                        // becomes (−y, x), then (1728 − y, x), then (1728 − y, x·scale). Text
                        // advance therefore runs along the target's height, stretched by scale,
                        // and each later line sits at a smaller x.
                        ds.Transform = rotateMatrix * traMatrix * scaleMatrix;
                        // Offsets the first line by one line spacing plus the top margin, minus
                        // the position adjustment, in the rotated space.
                        ds.DrawTextLayout(textLayout, 0, layout.LineSpacing + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj, Colors.Black);
                        ds.Transform = Matrix3x2.CreateScale(1);
                    }
                    return renderTarget;
                }
            }
        }

        /// <summary>
        /// Builds one text line per chart row and writes each visible channel's name into the first
        /// free row inside its band. It then renders the joined lines through DrawTextForPrint.
        /// Rows with no name stay blank, so every name keeps its row position in the printout.
        /// </summary>
        public static CanvasRenderTarget DrawChannelNameListForPrint(float scale, ViewModels.Sheet sheet, int maxWidth, bool transparentBackground)
        {
            var device = CanvasDevice.GetSharedDevice();
            var pixels = new byte[Constant.PrintYTChartWidth * 100 * 4];

            // The row index equals the printed line index. Rows from 86 upward are never written,
            // because every placement scan stops at nameList.Length.
            string[] nameList = new string[86];

            for (int i = 0; i < nameList.Length; i++)
            {
                // Every slot starts as string.Empty, because the placement scans treat only empty
                // slots as free.
                nameList[i] = string.Empty;

            }

            for (int i = 0; i < sheet.ChannelCount; i++)
            {
                var ch = sheet.DisplayChannels[i];
                if (ch != null)
                {
                    // A RA30_105 channel that is active and in 1-bit mode is named once per
                    // visible bit, each bit in its own assigned area. Other RA30_105 channels get
                    // one name with an A/B symbol, and all other module types use a numeric
                    // channel number.
                    if (ch.Type == (int)Constant.ModuleType.RA30_105)
                    {
                        var module = ch as Modules.ModuleRA30_105Channel;
                        if (module.SettingUnit == Modules.ModuleRA30_105Channel.SettingUnitEnum._1bit && ch.Active)
                        {
                            bool[] vfList = new bool[8];
                            // One flag per bit, and only bits flagged true receive a name. The
                            // freshly allocated array is replaced by the returned one.
                            vfList = module.GetSignalVisibilityForYT();
                            for (int bitNo = 0; bitNo < 8; bitNo++)
                            {
                                if (vfList[bitNo])
                                {
                                    // Picks the area assigned to this bit. The initial value only
                                    // matters for a bitNo outside 0–7, which this loop does not
                                    // produce.
                                    Area area = module.ChannelCh1AssignedArea;
                                    switch (bitNo)
                                    {
                                        case 0: area = module.ChannelCh1AssignedArea; break;
                                        case 1: area = module.ChannelCh2AssignedArea; break;
                                        case 2: area = module.ChannelCh3AssignedArea; break;
                                        case 3: area = module.ChannelCh4AssignedArea; break;
                                        case 4: area = module.ChannelCh5AssignedArea; break;
                                        case 5: area = module.ChannelCh6AssignedArea; break;
                                        case 6: area = module.ChannelCh7AssignedArea; break;
                                        case 7: area = module.ChannelCh8AssignedArea; break;
                                    }
                                    if (area != null)
                                    {
                                        // Worked example: offset 10, rows 8, view range 0.5 and
                                        // view position 0.5 give namePos 13 and endNo floor(10 − 2
                                        // + 4 + 4) − 1 = 15. Rows 13 to 15 are then tried in
                                        // order, and the name goes to the first empty one. If all
                                        // three are taken, the bit gets no name.
                                        var namePos = GetChannelNamePos(area, ch.ViewPosition);
                                        var viewRange = area.RowNumber * ch.ViewRange;
                                        var startNo = (int)System.Math.Floor(area.RowRangeOffset - viewRange / 2d + area.RowNumber * (1 - ch.ViewPosition));
                                        var endNo = (int)System.Math.Floor(area.RowRangeOffset + viewRange / 2d + area.RowNumber * (1 - ch.ViewPosition)) - 1;
                                        // The scan starts no earlier than the area's first row. It
                                        // stops at the area's last row or the band's last row,
                                        // whichever comes first.
                                        for (int y = System.Math.Max(namePos, area.RowRangeOffset); y < nameList.Length; y++)
                                        {
                                            if (y >= area.RowRangeOffset + area.RowNumber || y > endNo) break;
                                            if (nameList[y] == string.Empty)
                                            {
                                                if (ch.Name == null || ch.Name == string.Empty)
                                                {
                                                    var chSymbol = ch.No == 0 ? "A" : "B";
                                                    // Without a user name, the label combines the
                                                    // one-based slot number, A for channel No 0 or B
                                                    // otherwise, and the one-based bit number. A user
                                                    // name just gets the bit number appended.
                                                    nameList[y] = Modules.Channel.MakeChNumberText((ch.SlotNo + 1).ToString(), chSymbol, (bitNo + 1).ToString());
                                                }
                                                else
                                                {
                                                    nameList[y] = string.Copy(ch.Name + (bitNo + 1).ToString());
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // RA30_105 channels that are not split per bit get a single name with
                            // the A/B symbol.
                            SetChannelName(ch, nameList, true);
                        }
                    }
                    else
                    {
                        SetChannelName(ch, nameList);
                    }
                }
            }
            string printText = string.Empty;
            // Every row, empty or not, adds a line break, so exactly 86 lines are produced and
            // each name's line index equals its row.
            for (int y = 0; y < nameList.Length; y++)
            {
                printText += nameList[y] + System.Environment.NewLine;
            }

            return DrawTextForPrint(scale, printText, maxWidth, transparentBackground);
        }

        /// <summary>
        /// Gives each visible channel's name a one-line slot ending near its zero line (analog) or
        /// band center (logic), kept within the band limits and clear of earlier names. It then
        /// draws all placed names into one rotated target sized by the widest name.
        /// </summary>
        public static CanvasRenderTarget DrawChannelNameZeroPositionForPrint(float scale, ViewModels.Sheet sheet, int maxWidth, bool transparentBackground)
        {
            var currentScale = scale;
            var device = CanvasDevice.GetSharedDevice();
            var pixels = new byte[Constant.PrintYTChartWidth * 100 * 4];
            Area area;

            string nameStr = string.Empty;
            var printInfoList = new List<PrintChNameItem>();
            float minLimit;
            float maxLimit;
            float middlePos;
            for (int i = 0; i < sheet.ChannelCount; i++)
            {
                var ch = sheet.DisplayChannels[i];
                // Channels that are null, have no assigned area or are hidden in the Y‑T view get
                // no label at all.
                if (ch != null && ch.AssignedArea != null && ch.GetChannelVisibilityForYT())
                {
                    if (ch.Type == (int)Constant.ModuleType.RA30_105)
                    {
                        var module = ch as Modules.ModuleRA30_105Channel;
                        if (module.SettingUnit == Modules.ModuleRA30_105Channel.SettingUnitEnum._1bit && ch.Active)
                        {
                            bool[] vfList = new bool[8];
                            vfList = module.GetSignalVisibilityForYT();
                            for (int bitNo = 0; bitNo < 8; bitNo++)
                            {
                                if (vfList[bitNo])
                                {
                                    area = module.ChannelCh1AssignedArea;
                                    switch (bitNo)
                                    {
                                        case 0: area = module.ChannelCh1AssignedArea; break;
                                        case 1: area = module.ChannelCh2AssignedArea; break;
                                        case 2: area = module.ChannelCh3AssignedArea; break;
                                        case 3: area = module.ChannelCh4AssignedArea; break;
                                        case 4: area = module.ChannelCh5AssignedArea; break;
                                        case 5: area = module.ChannelCh6AssignedArea; break;
                                        case 6: area = module.ChannelCh7AssignedArea; break;
                                        case 7: area = module.ChannelCh8AssignedArea; break;
                                    }
                                    if (area != null)
                                    {
                                        if (ch.Name == null || ch.Name == string.Empty)
                                        {
                                            var chSymbol = ch.No == 0 ? "A" : "B";
                                            // The same label rule as in the row list: one-based
                                            // slot number, A/B symbol and one-based bit number, or
                                            // the user name with the bit number appended.
                                            nameStr = Modules.Channel.MakeChNumberText((ch.SlotNo + 1).ToString(), chSymbol, (bitNo + 1).ToString());
                                        }
                                        else
                                        {
                                            nameStr = string.Copy(ch.Name + (bitNo + 1).ToString());
                                        }

                                        (minLimit, maxLimit, middlePos) = GetZeroPositionForLogicEach(area, ch.ViewRange, ch.ViewPosition);
                                        // Example: middlePos 500, top margin 20 and line height 24
                                        // give (480 / 24) · 24 = 480, plus PrintChNamePosAdj.
                                        // Because middlePos is a float the division keeps its
                                        // fraction, so the result is the middle position minus the
                                        // top margin plus the adjustment.
                                        var inspectedStart = ((middlePos - Constant.PrintTextTopMargin) / Constant.PrintLineHeight) * Constant.PrintLineHeight + Constant.PrintChNamePosAdj;
                                        // The slot is one line tall and ends at inspectedStart,
                                        // and minLimit and maxLimit keep it inside the band. When
                                        // AddNewPrintNameInfo returns false, this name is not
                                        // printed.
                                        AddNewPrintNameInfo(inspectedStart - Constant.PrintLineHeight, inspectedStart, nameStr, minLimit, maxLimit, printInfoList);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (ch.Name == null || ch.Name == string.Empty)
                            {
                                var chSymbol = ch.No == 0 ? "A" : "B";
                                // A RA30_105 channel in a single-name mode uses the A/B symbol
                                // with no bit number.
                                nameStr = Modules.Channel.MakeChNumberText((ch.SlotNo + 1).ToString(), chSymbol);
                            }
                            else
                            {
                                nameStr = ch.Name;
                            }

                            (minLimit, maxLimit, middlePos) = GetZeroPositionForLogic(ch);
                            // The reference here is the band center from GetZeroPositionForLogic,
                            // which is computed before the band is clipped to its area.
                            var inspectedStart = ((middlePos - Constant.PrintTextTopMargin) / Constant.PrintLineHeight) * Constant.PrintLineHeight + Constant.PrintChNamePosAdj;
                            AddNewPrintNameInfo(inspectedStart - Constant.PrintLineHeight, inspectedStart, nameStr, minLimit, maxLimit, printInfoList);

                        }
                    }
                    else
                    {
                        if (ch.Name == null || ch.Name == string.Empty)
                        {
                            // Non‑RA30_105 channels without a user name use the one-based channel
                            // number as their symbol.
                            nameStr = Modules.Channel.MakeChNumberText((ch.SlotNo + 1).ToString(), (ch.No + 1).ToString());
                        }
                        else
                        {
                            nameStr = ch.Name;
                        }

                        (minLimit, maxLimit, middlePos) = GetZeroPositionForAnalog(ch);
                        // For analog channels the reference is the zero-line position, so the
                        // label sits beside where the value 0 is drawn.
                        var inspectedStart = ((middlePos - Constant.PrintTextTopMargin) / Constant.PrintLineHeight) * Constant.PrintLineHeight + Constant.PrintChNamePosAdj;
                        AddNewPrintNameInfo(inspectedStart - Constant.PrintLineHeight, inspectedStart, nameStr, minLimit, maxLimit, printInfoList);
                    }
                }
            }
            double textWidth = 0;

            using (var layout = new CanvasTextFormat { FontSize = Constant.PrintFontSize, FontFamily = Constant.PrintFontFamily, FontWeight = Constant.PrintFontWeight, LineSpacing = Constant.PrintLineSpacing })
            {

                // The first pass only measures, to find the widest name. That width decides the
                // target's height.
                for (int i = 0; i < printInfoList.Count; i++)
                {
                    using (var textLayout = new CanvasTextLayout(device, printInfoList[i].Name, layout, float.MaxValue, Constant.PrintYTChartWidth))
                    {
                        textLayout.WordWrapping = CanvasWordWrapping.NoWrap;
                        textWidth = System.Math.Max(textWidth, textLayout.LayoutBounds.Width);
                    }
                }
                // Uses the same sizing rule as DrawTextForPrint, but based on the widest single
                // name. With no placed names the width is 0, and the height becomes scale · scale.
                var renderTarget = new CanvasRenderTarget(device, Constant.PrintYTChartWidth, (int)System.Math.Min((textWidth + currentScale) * currentScale, maxWidth * currentScale), Constant.Dpi);

                using (var ds = renderTarget.CreateDrawingSession())
                {
                    ds.Clear(new Vector4(255f, 255f, 255f, Convert.ToSingle(!transparentBackground) * 255f));

                    for (int i = 0; i < printInfoList.Count; i++)
                    {
                        // This layout uses the render target as its resource creator and maxWidth
                        // as the requested width. NoWrap keeps each name on one line.
                        using (var textLayout = new CanvasTextLayout(renderTarget, printInfoList[i].Name, layout, maxWidth, Constant.PrintYTChartWidth))
                        {
                            textLayout.WordWrapping = CanvasWordWrapping.NoWrap;
                            textWidth = System.Math.Max(textWidth, textLayout.LayoutBounds.Width);
                            Matrix3x2 scaleMatrix = Matrix3x2.CreateScale(1, currentScale);
                            Matrix3x2 rotateMatrix = Matrix3x2.CreateRotation(1.5707964f);
                            Matrix3x2 traMatrix = Matrix3x2.CreateTranslation(new Vector2(1728, 0));
                            ds.Transform = rotateMatrix * traMatrix * scaleMatrix;
                            // Each name is drawn with its layout's top at its slot's End in the
                            // rotated space.
                            ds.DrawTextLayout(textLayout, 0, printInfoList[i].End, Colors.Black);
                            ds.Transform = Matrix3x2.CreateScale(1);

                        }

                    }
                    return renderTarget;
                }
            }
        }

        /// <summary>
        /// Clamps a slot of fixed width into [minLimit, maxLimit], then moves it forward past any
        /// existing item it overlaps. If the slot still ends at or below maxLimit, it is added and
        /// true is returned. Otherwise false is returned and items is left unchanged.
        /// </summary>
        public static bool AddNewPrintNameInfo(float newStart, float newEnd, string text, float minLimit, float maxLimit, List<PrintChNameItem> items)
        {
            var width = newEnd - newStart;

            // Clamping order: the start is first raised to minLimit, then the slot is moved back
            // so its end is at most maxLimit. Example with width 24 and limits 100–200: a start of
            // 90 becomes 100–124, and a start of 190 becomes 176–200. If width exceeds maxLimit −
            // minLimit, the end limit wins and the start drops below minLimit.
            newStart = System.Math.Max(newStart, minLimit);
            newEnd = newStart + width;
            newEnd = System.Math.Min(newEnd, maxLimit);
            newStart = newEnd - width;
            float adjustedStartUp = newStart;
            float adjustedStartDown = newStart;
            bool adjustedStartUpSuccessed = true;
            bool adjustedStartDownSuccessed = true;
            do
            {
                // Touching edges do not count as overlap: an item overlaps only if the slot starts
                // before its End and ends after its Start. Among the overlapping items, the one
                // with the smallest Start is taken and the slot jumps to its End. Each jump moves
                // strictly forward, so the loop ends. Example: width 24, start 100 and items
                // 90–114 and 114–138 give jumps to 114, then 138. With maxLimit 150 the end would
                // be 162, so placement fails.
                var info = items.Where(r => !(adjustedStartUp + width <= r.Start || adjustedStartUp >= r.End)).OrderBy(r => r.Start).FirstOrDefault();
                if (info == null) break;
                adjustedStartUp = info.End;
            } while (adjustedStartUp + width <= maxLimit);
            if (adjustedStartUp + width > maxLimit)
            {
                adjustedStartUpSuccessed = false;
            }

            // Only the forward search runs. Marking the downward candidate as failed means
            // placement succeeds exactly when the forward search fits, and the selection below
            // then yields adjustedStartUp.
            adjustedStartDownSuccessed = false;

            if (!adjustedStartUpSuccessed && !adjustedStartDownSuccessed)
                return false;

            var start = (adjustedStartUpSuccessed && adjustedStartDownSuccessed) ? ((System.Math.Abs(adjustedStartUp - newStart) <= System.Math.Abs(adjustedStartDown - newStart)) ? adjustedStartUp : adjustedStartDown) : (adjustedStartUpSuccessed) ? adjustedStartUp : adjustedStartDown;

            items.Add(new PrintChNameItem(start, start + width, text));

            // The sorted copy is assigned only to the local parameter, so the caller's list keeps
            // insertion order. The overlap query orders its own matches, so it does not depend on
            // that order.
            items = items.OrderBy(r => r.Start).ToList();
            return true;
        }

        /// <summary>
        /// Returns the band's start, its end and the zero-line position, in the same units as the
        /// print line height, for one analog channel.
        /// </summary>
        private static (float, float, float) GetZeroPositionForAnalog(Modules.Channel ch)
        {
            float start = 0;
            // Example: offset 10, rows 8, line height 24, view position 0.5, view range 0.5 and
            // top margin 20 give 240 + 96 − 48 + 20 = 308. The height is 96, so the band spans
            // 308–404.
            start = ch.AssignedArea.RowRangeOffset * Constant.PrintLineHeight + (1f - ch.ViewPosition) * ch.AssignedArea.RowNumber * Constant.PrintLineHeight - ch.ViewRange * ch.AssignedArea.RowNumber * Constant.PrintLineHeight / 2 + Constant.PrintTextTopMargin;
            float height = 0;
            height = ch.ViewRange * ch.AssignedArea.RowNumber * Constant.PrintLineHeight;

            // This branch runs when the band reaches above the area's top. It clips the start to
            // the area top and shrinks the height so the end stays put. Example: view position 0.9
            // with the figures above gives a start of 231.2, which is clipped to 260 with height
            // 67.2; the end stays at 327.2.
            if (ch.ViewPosition + ch.ViewRange / 2 > 1)
            {
                float oldStart = ch.AssignedArea.RowRangeOffset * Constant.PrintLineHeight + Constant.PrintTextTopMargin;
                height -= oldStart - start;
                start = oldStart;
            }
            // This branch runs when the band reaches below the area's bottom. It sets the height
            // so the end lands exactly on the area's bottom row boundary.
            if (ch.ViewPosition - ch.ViewRange / 2 < 0)
            {
                height = (ch.AssignedArea.RowRangeOffset + ch.AssignedArea.RowNumber) * Constant.PrintLineHeight + Constant.PrintTextTopMargin - start;
            }

            string top = string.Empty, bottom = string.Empty;
            top = GetYAxisScaleText(ch, 1);
            bottom = GetYAxisScaleText(ch, 0);
            // Equal top and bottom texts would make the division below divide by zero. Replacing
            // them with 1 and −1 puts the zero line at mid-band.
            if (top == bottom)
            {
                top = 1.ToString();
                bottom = (-1).ToString();
            }

            // double.Parse uses the current culture and throws FormatException if a scale text is
            // not a number.
            var intTop = double.Parse(top);
            var intBottom = double.Parse(bottom);
            // The zero line is found by linear interpolation, with the top value at start and the
            // bottom value at end. Example: top 10 and bottom −5 give start + height · 10/15, two
            // thirds of the way down the (possibly clipped) band.
            return (start, start + height, (float)(start + height * intTop / (intTop - intBottom)));
        }

        /// <summary>
        /// The band comes from the same formulas as the analog case, but the middle value is the
        /// center taken before clipping. For a band hanging over an area edge, that center can lie
        /// outside the returned start and end. AddNewPrintNameInfo then clamps the name slot back
        /// inside.
        /// </summary>
        private static (float, float, float) GetZeroPositionForLogic(Modules.Channel ch)
        {
            float start = 0;
            start = ch.AssignedArea.RowRangeOffset * Constant.PrintLineHeight + (1f - ch.ViewPosition) * ch.AssignedArea.RowNumber * Constant.PrintLineHeight - ch.ViewRange * ch.AssignedArea.RowNumber * Constant.PrintLineHeight / 2 + Constant.PrintTextTopMargin;
            float height = 0;
            height = ch.ViewRange * ch.AssignedArea.RowNumber * Constant.PrintLineHeight;
            var center = start + height / 2;
            if (ch.ViewPosition + ch.ViewRange / 2 > 1)
            {
                float oldStart = ch.AssignedArea.RowRangeOffset * Constant.PrintLineHeight + Constant.PrintTextTopMargin;
                height -= oldStart - start;
                start = oldStart;
            }
            if (ch.ViewPosition - ch.ViewRange / 2 < 0)
            {
                height = (ch.AssignedArea.RowRangeOffset + ch.AssignedArea.RowNumber) * Constant.PrintLineHeight + Constant.PrintTextTopMargin - start;
            }

            return (start, start + height, center);
        }

        /// <summary>
        /// Does the same computation as GetZeroPositionForLogic, but takes an explicit area and
        /// view settings. This lets each bit of a 1-bit RA30_105 channel use its own assigned area.
        /// </summary>
        private static (float, float, float) GetZeroPositionForLogicEach(Area area, float viewRange, float viewPosition)
        {
            float start = 0;
            start = area.RowRangeOffset * Constant.PrintLineHeight + (1f - viewPosition) * area.RowNumber * Constant.PrintLineHeight - viewRange * area.RowNumber * Constant.PrintLineHeight / 2 + Constant.PrintTextTopMargin;
            float height = 0;
            height = viewRange * area.RowNumber * Constant.PrintLineHeight;
            var center = start + height / 2;
            if (viewPosition + viewRange / 2 > 1)
            {
                float oldStart = area.RowRangeOffset * Constant.PrintLineHeight + Constant.PrintTextTopMargin;
                height -= oldStart - start;
                start = oldStart;
            }
            if (viewPosition - viewRange / 2 < 0)
            {
                height = (area.RowRangeOffset + area.RowNumber) * Constant.PrintLineHeight + Constant.PrintTextTopMargin - start;
            }

            return (start, start + height, center);
        }



        private static void SetChannelName(Modules.Channel channel, string[] nameList)
        {
            // Uses the numeric one-based channel number as the symbol.
            SetChannelName(channel, nameList, false);
        }
        /// <summary>
        /// Writes one name for the channel into the first free row between its name row and the end
        /// of its band. It returns without writing when the channel has no area or is hidden in the
        /// Y‑T view. RA30_105mode switches the symbol from No + 1 to A/B.
        /// </summary>
        private static void SetChannelName(Modules.Channel channel, string[] nameList, bool RA30_105mode)
        {

            Area area = channel.AssignedArea;
            if (channel == null || area == null)
            {
                return;
            }

            // 非表示のCHは、グラフを描かないため、名称の印刷もしない。
            if (!channel.GetChannelVisibilityForYT()) return;

            var namePos = GetChannelNamePos(area, channel.ViewPosition);
            var viewRange = area.RowNumber * channel.ViewRange;
            var startNo = (int)System.Math.Floor(area.RowRangeOffset - viewRange / 2d + area.RowNumber * (1 - channel.ViewPosition));
            // The band's last row, using the same row arithmetic as the 1-bit branch of
            // DrawChannelNameListForPrint. Example: offset 10, rows 8, range 0.5 and position 0.5
            // give 15.
            var endNo = (int)System.Math.Floor(area.RowRangeOffset + viewRange / 2d + area.RowNumber * (1 - channel.ViewPosition)) - 1;

            for (int i = System.Math.Max(namePos, area.RowRangeOffset); i < nameList.Length; i++)
            {
                if (i >= area.RowRangeOffset + area.RowNumber || i > endNo) break;
                if (nameList[i] == string.Empty)
                {
                    if (channel.Name == null || channel.Name == string.Empty)
                    {
                        string chSymbol;

                        if (RA30_105mode)
                        {
                            chSymbol = channel.No == 0 ? "A" : "B";
                        }
                        else
                        {
                            chSymbol = (channel.No + 1).ToString();
                        }
                        nameList[i] = Modules.Channel.MakeChNumberText((channel.SlotNo + 1).ToString(), chSymbol);
                    }
                    else
                    {
                        nameList[i] = string.Copy(channel.Name);
                    }
                    // Stops after the first empty row, so each channel occupies at most one row.
                    // If no row in range is empty, nothing is written.
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the row holding the view position: offset + floor(rows · (1 − viewPosition) −
        /// 0.0005). The small subtraction moves exact boundaries to the row above. With rows 8,
        /// position 0.5 gives floor(3.9995) = 3, so offset + 3, and position 0 gives offset + 7,
        /// the area's last row.
        /// </summary>
        private static int GetChannelNamePos(Area area, float viewPosition)
        {
            var yScaleSp = (int)System.Math.Floor(area.RowNumber * (1 - viewPosition) - 0.0005);
            var scalePos = area.RowRangeOffset;
            return area.RowRangeOffset + (int)System.Math.Floor(area.RowNumber * (1 - viewPosition) - 0.0005);
        }



        /// <summary>
        /// Draws one column of Y‑axis scale bars for every non-null, non‑RA30_105 channel, each at
        /// its band position. Every bar gets a frame, a zero line and value labels beside it. A
        /// first pass measures labels to size the target, and a second pass repeats the band
        /// arithmetic and draws.
        /// </summary>
        public static CanvasRenderTarget DrawYAxisForOneRow(float scale, List<Modules.Channel> channels, int maxWidth, bool transparentBackground)
        {
            var currentScale = scale;
            var device = CanvasDevice.GetSharedDevice();
            double textWidthName = 0;
            double textWidthMax = 0;
            string printText = string.Empty;

            // The transform maps draw-space x to the target's y axis, which is why this
            // across-column position is named yPos. It starts at the left margin.
            float yPos = Constant.PrintTextLeftMargin;

            using (var layout = new CanvasTextFormat { FontSize = Constant.PrintFontSize, FontFamily = Constant.PrintFontFamily, FontWeight = Constant.PrintFontWeight, LineSpacing = Constant.PrintFontSize, HorizontalAlignment = CanvasHorizontalAlignment.Left })

            {
                String topText = string.Empty, bottomText = string.Empty;
                var height = 0f;
                float maxValueWidth = 0f;
                for (int c = 0; c < channels.Count; c++)
                {
                    var ch = channels[c];
                    if (ch != null && ch.Type != (int)Constant.ModuleType.RA30_105)
                    {
                        float start = 0;
                        // Band start uses the same formula as GetZeroPositionForAnalog, and the
                        // clipping below matches it, so frames line up with the labels placed from
                        // that helper.
                        start = ch.AssignedArea.RowRangeOffset * Constant.PrintLineHeight + (1f - ch.ViewPosition) * ch.AssignedArea.RowNumber * Constant.PrintLineHeight - ch.ViewRange * ch.AssignedArea.RowNumber * Constant.PrintLineHeight / 2 + Constant.PrintTextTopMargin;

                        topText = GetYAxisScaleText(ch, 1);
                        bottomText = GetYAxisScaleText(ch, 0);

                        var startPos = Constant.PrintScaleWidth;

                        height = 0;
                        height = ch.ViewRange * ch.AssignedArea.RowNumber * Constant.PrintLineHeight;

                        if (ch.ViewPosition + ch.ViewRange / 2 > 1)
                        {
                            float oldStart = ch.AssignedArea.RowRangeOffset * Constant.PrintLineHeight + Constant.PrintTextTopMargin;
                            height -= oldStart - start;
                            start = oldStart;
                        }
                        if (ch.ViewPosition - ch.ViewRange / 2 < 0)
                        {
                            height = (ch.AssignedArea.RowRangeOffset + ch.AssignedArea.RowNumber) * Constant.PrintLineHeight + Constant.PrintTextTopMargin - start;
                        }

                        double topTextWidth = 0;
                        double bottomTextWidth = 0;

                        using (var textMaxLayout = new CanvasTextLayout(device, (bottomText + ch.UnitText), layout, 1000f, Constant.PrintYTChartWidth))
                        {
                            textMaxLayout.WordWrapping = CanvasWordWrapping.NoWrap;
                            bottomTextWidth = textMaxLayout.LayoutBounds.Width;
                        }

                        // The channel-number label is measured only for bands at least three lines
                        // tall, and the top value only for bands at least two lines tall. Shorter
                        // bands show just the bottom value.
                        if (height >= Constant.PrintLineHeight * 3)
                        {
                            using (var textMaxLayout = new CanvasTextLayout(device, Modules.Channel.MakeChNumberText((ch.SlotNo + 1).ToString(), (ch.No + 1).ToString()), layout, 1000f, Constant.PrintYTChartWidth))
                            {
                                textMaxLayout.WordWrapping = CanvasWordWrapping.NoWrap;
                                textWidthMax = textMaxLayout.LayoutBounds.Width;
                            }
                        }

                        if (height >= Constant.PrintLineHeight * 2)
                        {
                            using (var textMaxLayout = new CanvasTextLayout(device, topText + ch.UnitText, layout, 1000f, Constant.PrintYTChartWidth))
                            {
                                textMaxLayout.WordWrapping = CanvasWordWrapping.NoWrap;
                                topTextWidth = textMaxLayout.LayoutBounds.Width;
                            }
                        }

                        // Each label's needed width is its text width plus the scale bar width.
                        // The widest of these over all channels sets the column width.
                        textWidthName = System.Math.Max(topTextWidth, bottomTextWidth) + startPos;
                        textWidthMax += startPos;
                        maxValueWidth = System.Math.Max(maxValueWidth, (float)System.Math.Max(textWidthMax, textWidthName));
                    }
                }

                yPos += maxValueWidth;

                // The target height is the left margin plus the widest label column, times scale,
                // to match the scale applied along that axis by the transform.
                var renderTarget = new CanvasRenderTarget(device, Constant.PrintYTChartWidth, yPos * scale, Constant.Dpi);

                // Resets yPos so the drawing pass starts at the left margin again.
                yPos = Constant.PrintTextLeftMargin;

                using (var ds = renderTarget.CreateDrawingSession())
                {
                    ds.Clear(new Vector4(255f, 255f, 255f, Convert.ToSingle(!transparentBackground) * 255f));
                    Matrix3x2 scaleMatrix = Matrix3x2.CreateScale(1, currentScale);
                    Matrix3x2 rotateMatrix = Matrix3x2.CreateRotation(1.5707964f);
                    Matrix3x2 traMatrix = Matrix3x2.CreateTranslation(new Vector2(1728, 0));
                    ds.Transform = rotateMatrix * traMatrix * scaleMatrix;

                    topText = string.Empty;
                    bottomText = string.Empty;
                    maxValueWidth = 0f;

                    for (int c = 0; c < channels.Count; c++)
                    {
                        var ch = channels[c];
                        if (ch != null && ch.Type != (int)Constant.ModuleType.RA30_105)
                        {
                            float start = 0;
                            start = ch.AssignedArea.RowRangeOffset * Constant.PrintLineHeight + (1f - ch.ViewPosition) * ch.AssignedArea.RowNumber * Constant.PrintLineHeight - ch.ViewRange * ch.AssignedArea.RowNumber * Constant.PrintLineHeight / 2 + Constant.PrintTextTopMargin;

                            topText = GetYAxisScaleText(ch, 1);
                            bottomText = GetYAxisScaleText(ch, 0);

                            // Every channel is drawn at the same across-column position, so the
                            // bars differ only in their band start and height.
                            var startPos = yPos + 0.5f;
                            var width = Constant.PrintScaleWidth;

                            height = 0;
                            height = ch.ViewRange * ch.AssignedArea.RowNumber * Constant.PrintLineHeight;

                            if (ch.ViewPosition + ch.ViewRange / 2 > 1)
                            {
                                float oldStart = ch.AssignedArea.RowRangeOffset * Constant.PrintLineHeight + Constant.PrintTextTopMargin;
                                height -= oldStart - start;
                                start = oldStart;
                            }
                            if (ch.ViewPosition - ch.ViewRange / 2 < 0)
                            {
                                height = (ch.AssignedArea.RowRangeOffset + ch.AssignedArea.RowNumber) * Constant.PrintLineHeight + Constant.PrintTextTopMargin - start;
                            }

                            var rect = new Windows.Foundation.Rect(startPos, start, width, height);

                            ds.DrawRectangle(rect, Colors.Black);
                            // The layer clips to the frame, so a zero line that falls outside the
                            // band, such as when both scale values are positive, is not drawn.
                            using (ds.CreateLayer(1, rect))
                            {
                                var top = double.Parse(topText);
                                var bottom = double.Parse(bottomText);
                                var zero = (float)(start + height * top / (top - bottom));
                                ds.DrawLine(startPos, zero, startPos + width, zero, Colors.Black, 3);
                            }

                            double topTextWidth = 0;
                            double bottomTextWidth = 0;

                            using (var textNameLayout = new CanvasTextLayout(renderTarget, bottomText + ch.UnitText, layout, 1000f, Constant.PrintYTChartWidth))
                            {
                                textNameLayout.WordWrapping = CanvasWordWrapping.NoWrap;

                                bottomTextWidth = textNameLayout.LayoutBounds.Width;
                                // The bottom value plus its unit is drawn just past the bar, with
                                // its top at the band's bottom edge.
                                ds.DrawTextLayout(textNameLayout, startPos + width, start + height, Colors.Black);
                            }

                            if (height >= Constant.PrintLineHeight * 3)
                            {
                                using (var textMaxLayout = new CanvasTextLayout(renderTarget, Modules.Channel.MakeChNumberText((ch.SlotNo + 1).ToString(), (ch.No + 1).ToString()), layout, 1000f, Constant.PrintYTChartWidth))
                                {
                                    textMaxLayout.WordWrapping = CanvasWordWrapping.NoWrap;
                                    textWidthMax = textMaxLayout.LayoutBounds.Width;
                                    // The channel number goes two font-size lines into the band,
                                    // less 5 units. The band is at least three lines tall here, so
                                    // it clears the top value.
                                    ds.DrawTextLayout(textMaxLayout, startPos + width, start + layout.LineSpacing * 2 - 5, Colors.Black);
                                }
                            }

                            if (height >= Constant.PrintLineHeight * 2)
                            {
                                using (var textMaxLayout = new CanvasTextLayout(renderTarget, topText + ch.UnitText, layout, 1000f, Constant.PrintYTChartWidth))
                                {
                                    textMaxLayout.WordWrapping = CanvasWordWrapping.NoWrap;
                                    topTextWidth = textMaxLayout.LayoutBounds.Width;
                                    // The top value goes one font-size line into the band, less 5
                                    // units, next to the bar's upper end.
                                    ds.DrawTextLayout(textMaxLayout, startPos + width, start + layout.LineSpacing - 5, Colors.Black);

                                }
                            }

                            textWidthName = System.Math.Max(topTextWidth, bottomTextWidth) + width;
                            textWidthMax += width;
                            maxValueWidth = System.Math.Max(maxValueWidth, (float)System.Math.Max(textWidthMax, textWidthName));


                        }

                    }

                    yPos += maxValueWidth;


                    return renderTarget;
                }
            }
        }




    }
}
