/*
 * Renders one batch of peak-to-peak sample records onto the offscreen print canvas as a strip
 * chart where time runs down the canvas Y axis and signal values run across X. Compare channels
 * are drawn as eight per-bit step traces and other visible channels as filled bands between two
 * values per record; trigger and manual marks, time labels, annotation text and page numbers are
 * then overlaid. The partial class shares state with this method: printYtXpos is the canvas row
 * where the batch starts and wraps at Constant.PrintYTChartHeight, printTotalSampleCount counts
 * records already drawn and drives every interval-based decoration, and the chMark fields carry
 * channel-label progress across calls. Drawing runs under printLock, and both counters advance
 * only after a batch with a valid startPos, so batches must arrive in record order.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Geometry;
using Microsoft.Graphics.Canvas.Text;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Omniace.Models;
using Omniace.Modules;
using Omniace.ViewModels;
using Prism.Events;
using System;
using System.Linq;
using Windows.UI;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
	public sealed partial class UctlYt : UserControl
	{
		// プリント用SampleData描画
		private void PrintYTChartDrawScrollPP(byte[] sampleData, uint sampleCount, int sampleSize, Sheet sheet, bool monitorMode, int tscale, SamplingTime samplingTime, int startPos, bool printXAxsis)
		{
			// A missing canvas or brush, or a buffer shorter than sampleCount records of
			// sampleSize bytes, ends the call before anything is drawn or the print position
			// moves.
			if (printTmpCanvas == null)
			{
				return;
			}

			if (sampleData.Length < 0 + sampleCount * sampleSize)
			{
				return;
			}

			if (imageBrush == null)
			{
				return;
			}

			// Integer division groups totals into interval-sized pages, and channel labelling
			// restarts whenever this batch crosses into a new one; with an interval of 1000, a
			// total of 950 and 100 samples give 0 against 1, so StartChMarkPrint runs.
			if (printTotalSampleCount / Constant.PrintAnotaionInterval !=
				(printTotalSampleCount + sampleCount) / Constant.PrintAnotaionInterval)
			{
				StartChMarkPrint(sheet);
			}

			// 描画
			lock (printLock)
			{
				// The session draws into printTmpCanvas while printLock is held; returning early
				// from inside disposes the session and releases the lock.
				using (var ds = printTmpCanvas.CreateDrawingSession())
				{
					if (sampleCount > 0)
					{
						// An out-of-range startPos returns before any channel is drawn, so
						// annotation text, PrintTextByCommand and the position update at the end
						// are skipped for this batch.
						if (startPos < 0 || startPos >= sampleCount)
						{
							return;
						}
						// ch is the running canvas row; in compare traces temp, nowData and
						// zeroPos are the X positions of a bit's low level, high level and current
						// level, and temp1 is the row where the current step starts.
						long ch;
						float temp,temp1;
						float zeroPos = 0f;
						var nowData = 0f;
						// 波形
						var nowX = printYtXpos; // 現在描画中のX座標
						ch = nowX;
						for (int y = 0; y < sheet.ChannelCount; y++)
						{
							// Compare channels carry eight on/off signals in one byte per record,
							// each bit i getting its own trace; a second byte ByteWidth*2 further
							// on holds a per-bit flag that forces a full-width bar at that record.
							if (sheet.DisplayChannels[y].Type == ModuleRA30_105Channel.CompareChType)
							{
                                var drawChMd = (ModuleRA30_105Channel)sheet.DisplayChannels[y];
								var area = drawChMd.AssignedArea;
								var vis = new bool[8];
								vis = drawChMd.GetSignalVisibilityForYT();
								byte packetData = 0;
								byte reverseData = 0;
								byte packetDataOld = 0;
								// moduloSize is the width of one bit's lane in 1-bit mode, where
								// bit i sits in lane 7-i.
								float moduloSize = Constant.PrintYTImageWidth / 8;
								for (int i = 0; i < 8; i++)
								{
									// The startPos record seeds the previous bit state and the
									// reverse byte; monitor mode reads at PacketPosAllOnPP,
									// otherwise at PacketPosPP.
									if (monitorMode)
									{
										packetDataOld = sampleData[(sampleSize * startPos) + sheet.DisplayChannels[y].PacketPosAllOnPP];
									}
									else
									{
										packetDataOld = sampleData[(sampleSize * startPos) + sheet.DisplayChannels[y].PacketPosPP];
									}
									if (monitorMode)
									{
										reverseData = sampleData[(sampleSize * startPos) + sheet.DisplayChannels[y].PacketPosAllOnPP + sheet.DisplayChannels[y].ByteWidth * 2];
									}
									else
									{
										reverseData = sampleData[(sampleSize * startPos) + sheet.DisplayChannels[y].PacketPosPP + sheet.DisplayChannels[y].ByteWidth * 2];
									}
									//LABCOL 非該当レンジ除去
									double currScrY, currScrYM8;
									// currScrY and currScrYM8 bound this bit's trace in view
									// units, and a trace lying wholly above 1 or below 0 is
									// skipped. In 1-bit mode every bit shares the channel's span;
									// otherwise bit i takes slice 7-i of eight, so ViewPosition
									// 0.5, ViewRange 1 and DispAmp 1 give bit 0 the span 0.875 to
									// 1.0.
									if (drawChMd.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
									{
										currScrY = drawChMd.ViewPosition - drawChMd.ViewRange / (float)2;
										currScrYM8 = currScrY+ drawChMd.ViewRange * drawChMd.DispAmp;
									}
									else
									{
										currScrY = drawChMd.ViewPosition - (drawChMd.ViewRange / (float)2) + drawChMd.ViewRange*(7- i) / 8f;
										currScrYM8 = currScrY + drawChMd.ViewRange * drawChMd.DispAmp/8;

                                    }
									if (vis[i]&&!(currScrY>1||currScrYM8<0))
									{
										// Every visible bit restarts at the batch's first row, so
										// all eight traces cover the same rows.
										ch = printYtXpos;
										// In 1-bit mode each bit's printable band comes from its
										// own assigned area; otherwise the channel's area stands
										// for all bits.
										if (drawChMd.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
										{
											switch (i)
											{
												case 0:
													area = drawChMd.ChannelCh1AssignedArea;
													break;
												case 1:
													area = drawChMd.ChannelCh2AssignedArea;
													break;
												case 2:
													area = drawChMd.ChannelCh3AssignedArea;
													break;
												case 3:
													area = drawChMd.ChannelCh4AssignedArea;
													break;
												case 4:
													area = drawChMd.ChannelCh5AssignedArea;
													break;
												case 5:
													area = drawChMd.ChannelCh6AssignedArea;
													break;
												case 6:
													area = drawChMd.ChannelCh7AssignedArea;
													break;
												case 7:
													area = drawChMd.ChannelCh8AssignedArea;
													break;
												default:
													area = drawChMd.ChannelCh1AssignedArea;
													break;
											}
										}
										// Row numbers become the pixel rectangle handed to
										// LimitDrawLogic with each X position; with a line height
										// of 10, RowNumber 2, 20 text lines and RowRangeOffset 5,
										// topPixel is 22 and bottomPixel is 130 plus the bottom
										// margin minus 1.
										int top = area.RowNumber;
										int topPixel = (top * Constant.PrintLineHeight)+2;
										int bottom = Constant.PrintTextLineCount - area.RowRangeOffset - area.RowNumber;
										int bottomPixel = (bottom * Constant.PrintLineHeight) + Constant.PrintYTBottomMargin - 1;
										var _PrintableArea = new Windows.Foundation.Rect(0, bottomPixel, Constant.PrintYTChartHeight, topPixel);
										// When firstYTPrintFlg is set, the startPos record, which
										// the loop below only uses as the previous state, gets its
										// own bar if its reverse bit is on; a line from low to
										// high level, centred on the step and tscale thick, fills
										// one step.
										if (this.firstYTPrintFlg)
										{
											temp1 = ch;
											int tempData = (reverseData & (1 << i)) >> i;
											if (drawChMd.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
											{
												temp = ((7- i) * moduloSize * sheet.DisplayChannels[y].PrintScale) + (sheet.DisplayChannels[y].PrintZeropos * Constant.PrintYTImageWidth) + Constant.PrintYTBottomMargin;
												nowData = (((7 - i) * moduloSize) + (moduloSize * (float)drawChMd.DispAmp)) * sheet.DisplayChannels[y].PrintScale + (sheet.DisplayChannels[y].PrintZeropos * Constant.PrintYTImageWidth) + Constant.PrintYTBottomMargin;
											}
											else
											{
												temp = (float)(drawChMd.ChannelPrintZeropos[i] * Constant.PrintYTImageWidth) + Constant.PrintYTBottomMargin;
												nowData = (drawChMd.ChannelPrintZeropos[i] + (float)drawChMd.DispAmp * drawChMd.ChannelPrintScale[i]) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
											}
											temp = LimitDrawLogic(temp, _PrintableArea);
											nowData = LimitDrawLogic(nowData, _PrintableArea);
											if (tempData == 1)
											{
												ds.DrawLine(temp, temp1 + (tscale / 2), nowData, temp1 + (tscale / 2), waveFillBrush, tscale);
											}
										}
										// Records startPos+1 through sampleCount inclusive are
										// read, each drawing one step of tscale rows, so the
										// record at index sampleCount is read too.
										for (int y2 = startPos + 1; y2 <= sampleCount; y2++)
                                        {
											if (monitorMode)
											{
												packetData = sampleData[(sampleSize * y2) + sheet.DisplayChannels[y].PacketPosAllOnPP];
											}
											else
											{
												packetData = sampleData[(sampleSize * y2) + sheet.DisplayChannels[y].PacketPosPP];
											}
											if (monitorMode)
											{
												reverseData = sampleData[(sampleSize * y2) + sheet.DisplayChannels[y].PacketPosAllOnPP + sheet.DisplayChannels[y].ByteWidth * 2];
											}
											else
											{
												reverseData = sampleData[(sampleSize * y2) + sheet.DisplayChannels[y].PacketPosPP + sheet.DisplayChannels[y].ByteWidth * 2];
											}
											// Bit i of the current byte, the reverse byte and the
											// previous record's byte, each reduced to 0 or 1.
											int packetDataMod = (packetData & (1 << i)) >> i;
											int reverseDataMod = (reverseData & (1 << i)) >> i;
											int packetDataMasked = (packetDataOld & (1 << i)) >> i;
											temp1 = ch;
											nowX = ch + tscale;
											// With lane width M, PrintScale s and offset o =
											// PrintZeropos*PrintYTImageWidth + bottom margin, bit
											// 2 has low level 5*M*s + o and high level (5*M +
											// M*DispAmp)*s + o; zeroPos takes the low level for a
											// 0 bit and the high level for a 1.
											if (drawChMd.SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit)
											{
												temp = ((7- i) * moduloSize * sheet.DisplayChannels[y].PrintScale) + (sheet.DisplayChannels[y].PrintZeropos * Constant.PrintYTImageWidth) + Constant.PrintYTBottomMargin;
												nowData = (((7 - i) * moduloSize) + (moduloSize * (float)drawChMd.DispAmp)) * sheet.DisplayChannels[y].PrintScale + (sheet.DisplayChannels[y].PrintZeropos * Constant.PrintYTImageWidth) + Constant.PrintYTBottomMargin;
												zeroPos = (((7 - i) * moduloSize) + (packetDataMod * moduloSize * (float)drawChMd.DispAmp)) * sheet.DisplayChannels[y].PrintScale + (sheet.DisplayChannels[y].PrintZeropos * Constant.PrintYTImageWidth) + Constant.PrintYTBottomMargin;
											}
											else
											{
												// Outside 1-bit mode each bit has its own zero
												// position and scale: the low level is
												// ChannelPrintZeropos[i] of the image width, and the
												// high level lies DispAmp*ChannelPrintScale[i] of
												// the width beyond it.
												temp = (float)(drawChMd.ChannelPrintZeropos[i] * Constant.PrintYTImageWidth) + Constant.PrintYTBottomMargin;
												nowData = (drawChMd.ChannelPrintZeropos[i] + (float)drawChMd.DispAmp * drawChMd.ChannelPrintScale[i]) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
												zeroPos = (drawChMd.ChannelPrintZeropos[i] + (float)drawChMd.DispAmp * drawChMd.ChannelPrintScale[i] * packetDataMod) * Constant.PrintYTImageWidth + Constant.PrintYTBottomMargin;
											}
											temp = LimitDrawLogic(temp, _PrintableArea);
											nowData = LimitDrawLogic(nowData, _PrintableArea);
											zeroPos = LimitDrawLogic(zeroPos, _PrintableArea);
											// The level line runs down the step at the current
											// level; a bit that changed from the previous record,
											// or a set reverse bit, adds a bar across the full
											// low-to-high span that draws the edge.
											ds.DrawLine(zeroPos, temp1, zeroPos, nowX, waveFillBrush, 2f);
											if (reverseDataMod == 1 || packetDataMod != packetDataMasked)
											{
												ds.DrawLine(temp, temp1 + (tscale / 2), nowData, temp1 + (tscale / 2), waveFillBrush, tscale);
											}
											// Compare traces wrap by resetting to row 0 once the
											// chart height is reached, and packetDataOld carries
											// this record forward as the previous state.
											ch = ch + tscale;
											packetDataOld = packetData;
											// 画面右端まで描画したら、左端から描画を再開する
											if (ch >= Constant.PrintYTChartHeight)
											{
												ch = 0;
											}
										}
									}
								}
							}
							else if (sheet.DisplayChannels[y].GetChannelVisibilityForYT())
							{
								// Other visible channels become one closed figure per batch: the
								// first value of each record going forward, then the value
								// ByteWidth bytes later going back, so filling the figure shades
								// the band between the two values.
								double packetData = 0;
								// 波形
								ch = 0;
								using (var wavepb = new CanvasPathBuilder(printTmpCanvas))
								{
									if (monitorMode)
									{
										// ByteWidth 2 reads an Int16 and 4 an Int32; any other
										// width leaves packetData at its previous value, which is
										// 0 for the first read.
										switch (sheet.DisplayChannels[y].ByteWidth)
										{
											case 2:
												packetData = BitConverter.ToInt16(sampleData, (startPos * sampleSize) + sheet.DisplayChannels[y].PacketPosAllOnPP);
												break;
											case 4:
												packetData = BitConverter.ToInt32(sampleData, (startPos * sampleSize) + sheet.DisplayChannels[y].PacketPosAllOnPP);
												break;
											default:
												break;
										}
									}
									else
									{
										switch (sheet.DisplayChannels[y].ByteWidth)
										{
											case 2:
												packetData = BitConverter.ToInt16(sampleData, (startPos * sampleSize) + sheet.DisplayChannels[y].PacketPosPP);
												break;
											case 4:
												packetData = BitConverter.ToInt32(sampleData, (startPos * sampleSize) + sheet.DisplayChannels[y].PacketPosPP);
												break;
										}
									}
									// Inversion is applied before clamping, so an inverted value
									// is limited by the same bounds; with ViewMinWithGraph -100,
									// an inverted 120 becomes -100.
									packetData = sheet.DisplayChannels[y].WaveInversion ? -packetData : packetData;
									if (packetData > sheet.DisplayChannels[y].ViewMaxWithGraph)
										packetData = sheet.DisplayChannels[y].ViewMaxWithGraph;
									if (packetData < sheet.DisplayChannels[y].ViewMinWithGraph)
										packetData = sheet.DisplayChannels[y].ViewMinWithGraph;
									// Path points are raw value across and step index down; the
									// matrix used when filling converts them to canvas pixels.
									wavepb.BeginFigure((float)packetData, ch);
									for (int y2 = startPos + 1; y2 <= sampleCount; y2++)
									{
										// ch is incremented first, so record startPos+k lands at
										// step k.
										ch++;
										if (monitorMode)
										{
											switch (sheet.DisplayChannels[y].ByteWidth)
											{
												case 2:
													packetData = BitConverter.ToInt16(sampleData, (sampleSize * y2) + sheet.DisplayChannels[y].PacketPosAllOnPP);
													break;
												case 4:
													packetData = BitConverter.ToInt32(sampleData, (sampleSize * y2) + sheet.DisplayChannels[y].PacketPosAllOnPP);
													break;
												default:
													break;
											}
										}
										else
										{
											switch (sheet.DisplayChannels[y].ByteWidth)
											{
												case 2:
													packetData = BitConverter.ToInt16(sampleData, (sampleSize * y2) + sheet.DisplayChannels[y].PacketPosPP);
													break;
												case 4:
													packetData = BitConverter.ToInt32(sampleData, (sampleSize * y2) + sheet.DisplayChannels[y].PacketPosPP);
													break;
											}
										}
										packetData = sheet.DisplayChannels[y].WaveInversion ? -packetData : packetData;
										if (packetData > sheet.DisplayChannels[y].ViewMaxWithGraph)
											packetData = sheet.DisplayChannels[y].ViewMaxWithGraph;
										if (packetData < sheet.DisplayChannels[y].ViewMinWithGraph)
											packetData = sheet.DisplayChannels[y].ViewMinWithGraph;
										wavepb.AddLine((float)packetData, ch);
									}
									// The return pass goes from sampleCount back to startPos at
									// the same steps, from sampleCount-startPos down to 0, which
									// closes the band onto its start.
									for (int y2 = (int)sampleCount; y2 >= startPos; y2--)
									{
										if (monitorMode)
										{
											switch (sheet.DisplayChannels[y].ByteWidth)
											{
												case 2:
													packetData = BitConverter.ToInt16(sampleData, (sampleSize * y2) + sheet.DisplayChannels[y].PacketPosAllOnPP + sheet.DisplayChannels[y].ByteWidth);
													break;
												case 4:
													packetData = BitConverter.ToInt32(sampleData, (sampleSize * y2) + sheet.DisplayChannels[y].PacketPosAllOnPP + sheet.DisplayChannels[y].ByteWidth);
													break;
												default:
													break;
											}
										}
										else
										{
											switch (sheet.DisplayChannels[y].ByteWidth)
											{
												case 2:
													packetData = BitConverter.ToInt16(sampleData, (sampleSize * y2) + sheet.DisplayChannels[y].PacketPosPP + sheet.DisplayChannels[y].ByteWidth);
													break;
												case 4:
													packetData = BitConverter.ToInt32(sampleData, (sampleSize * y2) + sheet.DisplayChannels[y].PacketPosPP + sheet.DisplayChannels[y].ByteWidth);
													break;
											}
										}
										packetData = sheet.DisplayChannels[y].WaveInversion ? -packetData : packetData;
										if (packetData > sheet.DisplayChannels[y].ViewMaxWithGraph)
											packetData = sheet.DisplayChannels[y].ViewMaxWithGraph;
										if (packetData < sheet.DisplayChannels[y].ViewMinWithGraph)
											packetData = sheet.DisplayChannels[y].ViewMinWithGraph;
										wavepb.AddLine((float)packetData, ch);
										// A channel label is due when this is the current label
										// channel and the absolute record index sits
										// chMarkCount*50 records into an interval, so successive
										// channels are staggered by 50 records; chMarkCount 2 puts
										// the next label at offset 100.
										if (chMarkPrinting && y == chMarkIndex &&
											((printTotalSampleCount + y2) % Constant.PrintAnotaionInterval == (chMarkCount * 50)))
										{
											chMarkPosY = (float)packetData;
											// chMarkPosX is counted in steps, with printYtXpos
											// converted from rows by integer division by tscale.
											chMarkPosX = ch + printYtXpos / tscale;
											if (chMarkIndex < sheet.ChannelCount)
											{
												int slotNo = sheet.DisplayChannels[y].SlotNo + 1;
												// The label is the one-based slot number, a hyphen
												// and ChNoForView; slot 0 channel 3 gives "1-3".
												string nowMark = slotNo.ToString() + "-" + sheet.DisplayChannels[y].ChNoForView.ToString();

												// x maps the value to canvas X with the channel's
												// scale, offset and a margin, then rounds up to a
												// multiple of PrintLineSpacing before the bottom
												// margin is added, so labels snap to the line grid;
												// y1 puts the mark 25 steps after the label point,
												// centred on its width, and wraps once past the
												// chart height.
												float x = (float)Math.Ceiling((((chMarkPosY * sheet.DisplayChannels[y].PrintScale) + (sheet.DisplayChannels[y].PrintZeropos * Constant.PrintYTImageWidth) + Constant.PrintChMarkMarginY) / Constant.PrintLineSpacing)) * Constant.PrintLineSpacing + Constant.PrintYTBottomMargin;
												float y1 = (chMarkPosX + 25 - (Constant.PrintChMarkWidth / 2)) * tscale;
												if (y1 >= Constant.PrintYTChartHeight)
												{
													y1 -= Constant.PrintYTChartHeight;
												}
												float markLength = (Constant.PrintChMarkWidth) * tscale;
												// A label whose X falls outside the usable chart
												// width is not drawn, yet the label counters below
												// still advance.
												if (x >= Constant.PrintYTBottomMargin && x < Constant.PrintYTChartWidth - Constant.PrintTextTopMargin)
												{
													ds.DrawRoundedRectangle(x, y1, Constant.PrintLineSpacing, markLength,
															Constant.PrintChMarkRadius, Constant.PrintChMarkRadius * tscale / 0.8f, Colors.Black);

													using (var textLayout = new CanvasTextLayout(printTmpCanvas, nowMark,
														printScaleFormat, 50f, Constant.PrintYTChartWidth))
													{
														// The text uses the same rotated transform as the
														// marks below, and the identity is restored before
														// any more wave geometry is drawn.
														var scale = System.Numerics.Matrix3x2.CreateScale(1f, (float)tscale);
														var rotation = System.Numerics.Matrix3x2.CreateRotation((float)(Math.PI / 2));
														var translation = System.Numerics.Matrix3x2.CreateTranslation(1728, 0);
														ds.Transform = rotation * translation * scale;
														// The first coordinate is divided by tscale because
														// the transform's Y scale multiplies it back, which
														// centres the text along the mark's length; the
														// second maps back to canvas X of x plus
														// PrintTextPosAdj minus 1.
														ds.DrawTextLayout(textLayout, (y1 + (float)(markLength - (textLayout.DrawBounds.Width * tscale)) / 2) / tscale,
																1728 - x - Constant.PrintTextPosAdj+1, Colors.Black);
														ds.Transform = System.Numerics.Matrix3x2.CreateScale(1f, 1f);
													}
												}

												// After both counters advance, chMarkIndex skips
												// channels whose area name does not convert, whose
												// graph index is at or past the monitor division
												// count, that are compare channels or that are
												// hidden, stopping at the first one left.
												chMarkCount++;
												chMarkIndex++;

												while (chMarkIndex < sheet.ChannelCount)
												{
													GraphSetting.GraphName graphName;
													if (GraphSetting.ConvertAreaName2GraphName(sheet.DisplayChannels[chMarkIndex].AssignedAreaName, out graphName) == false)
													{
														chMarkIndex++;
														continue;
													}
													if ((int)graphName >= ViewModel.GraphSetting_Monitor.DivisionNumber)
													{
														chMarkIndex++;
														continue;
													}
													if (sheet.DisplayChannels[chMarkIndex].Type == ModuleRA30_105Channel.CompareChType)
													{
														chMarkIndex++;
														continue;
													}
													if (sheet.DisplayChannels[chMarkIndex].ChannelVisibility)
													{
														break;
													}
													chMarkIndex++;
												}
											}
											else
											{
												chMarkPrinting = false;
											}
										}
										ch--;
									}
									wavepb.EndFigure(CanvasFigureLoop.Closed);

									using (var waveGeometry = CanvasGeometry.CreatePath(wavepb))
									{
										// The matrix maps a path point (v, k) to canvas
										// (v*PrintScale + PrintZeropos*PrintYTImageWidth + bottom
										// margin, k*tscale + printYtXpos); v 10, PrintScale 2,
										// offset 30, k 5, tscale 2 and printYtXpos 100 give (50,
										// 110). The figure is filled, then stroked with the same
										// brush.
										ds.FillGeometry(waveGeometry.Transform(new System.Numerics.Matrix3x2(
											sheet.DisplayChannels[y].PrintScale, 0, 0, tscale,
											(sheet.DisplayChannels[y].PrintZeropos * Constant.PrintYTImageWidth) + Constant.PrintYTBottomMargin, this.printYtXpos)), waveFillBrush);
										ds.DrawGeometry(waveGeometry.Transform(new System.Numerics.Matrix3x2(
											sheet.DisplayChannels[y].PrintScale, 0, 0, tscale,
											(sheet.DisplayChannels[y].PrintZeropos * Constant.PrintYTImageWidth) + Constant.PrintYTBottomMargin, this.printYtXpos)), waveFillBrush, Constant.PrintLineBoldValue, strokeStyle);

										// When the batch runs past the chart height, the whole
										// figure is drawn again one chart height higher, so the
										// part beyond the bottom reappears from row 0 and the rest
										// falls outside the canvas.
										if ((this.printYtXpos + (sampleCount * tscale)) >= Constant.PrintYTChartHeight)
										{
											ds.FillGeometry(waveGeometry.Transform(new System.Numerics.Matrix3x2(
												sheet.DisplayChannels[y].PrintScale, 0, 0, tscale,
												(sheet.DisplayChannels[y].PrintZeropos * Constant.PrintYTImageWidth) + Constant.PrintYTBottomMargin, (this.printYtXpos - Constant.PrintYTChartHeight))), waveFillBrush);
											ds.DrawGeometry(waveGeometry.Transform(new System.Numerics.Matrix3x2(
												sheet.DisplayChannels[y].PrintScale, 0, 0, tscale,
												(sheet.DisplayChannels[y].PrintZeropos * Constant.PrintYTImageWidth) + Constant.PrintYTBottomMargin, (this.printYtXpos - Constant.PrintYTChartHeight))), waveFillBrush, Constant.PrintLineBoldValue, strokeStyle);
										}
									}
								}
							}
						}



						// System.Numerics multiplies row vectors, so rotation applies first: a
						// point (px, py) turns a quarter, shifts 1728 across, then has its Y
						// scaled by tscale, landing at canvas (1728 - py, px*tscale). Marks and
						// time labels therefore pass their row divided by tscale as px.
						var scale2 = System.Numerics.Matrix3x2.CreateScale(1f, (float)tscale);
						var rotation2 = System.Numerics.Matrix3x2.CreateRotation((float)(Math.PI / 2));
						var translation2 = System.Numerics.Matrix3x2.CreateTranslation(1728, 0);
						ds.Transform = rotation2 * translation2 * scale2;

						// 目印データの重なり表示を行うため、全チャンネル描画後にマーク表示
						for (int d = startPos; d < sampleCount; d++)
						{
							// 目印
							short mark = sampleData[((d + 1) * sampleSize) - 2];
							{
								// Mark flags come from the second-to-last byte of each record, for
								// records startPos to sampleCount-1; trigger and manual marks are
								// both gated by PrintTriggerMarkEnableMonitor and placed at
								// PrintTriggerMarkPrintingLocationMonitor lines.
								if (ViewModel.PrintTriggerMarkEnableMonitor)
								{
									if ((mark & 0x0001) != 0) // トリガ目印ON
									{
										// The row is the batch start plus tscale per record and is
										// not wrapped; the second copy one chart height earlier
										// covers rows past the bottom and lands outside the canvas
										// otherwise.
										ch = printYtXpos + ((d - startPos) * tscale);

										// 上と下の据え置き分
										ds.DrawGeometry(printMarkGeometry.Transform(System.Numerics.Matrix3x2.CreateScale(1.25f, 0.8f)),
											(float)(ch / tscale), (float)(Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocationMonitor + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj), Colors.Black);
										// The mark shape, scaled 1.25 by 0.8, is stroked and then
										// filled, with its text 7 units further along the row
										// axis.
										ds.FillGeometry(printMarkGeometry.Transform(System.Numerics.Matrix3x2.CreateScale(1.25f, 0.8f)),
											(float)(ch / tscale), (float)(Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocationMonitor + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj), Colors.Black);
										ds.DrawTextLayout(trgTextLayoutForPrint,
											(float)((ch / tscale)) + 7, (float)(Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocationMonitor + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj), Colors.Black);

										// 上と下の折り返し分
										ds.DrawGeometry(printMarkGeometry.Transform(System.Numerics.Matrix3x2.CreateScale(1.25f, 0.8f)),
											(float)((ch - Constant.PrintYTChartHeight) / tscale), (float)(Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocationMonitor + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj), Colors.Black);
										ds.FillGeometry(printMarkGeometry.Transform(System.Numerics.Matrix3x2.CreateScale(1.25f, 0.8f)),
											(float)((ch - Constant.PrintYTChartHeight) / tscale), (float)(Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocationMonitor + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj), Colors.Black);
										ds.DrawTextLayout(trgTextLayoutForPrint,
											(float)(((ch - Constant.PrintYTChartHeight) / tscale)) + 7, (float)(Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocationMonitor + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj), Colors.Black);
									}
									// Bit 0x0002 draws the same shape at the same place as the
									// trigger mark, with markTextLayoutForPrint as its text.
									if ((mark & 0x0002) != 0) // マニュアル目印ON
									{
										ch = printYtXpos + ((d - startPos) * tscale);

										// 上と下の据え置き分
										ds.DrawGeometry(printMarkGeometry.Transform(System.Numerics.Matrix3x2.CreateScale(1.25f, 0.8f)),
											(float)(ch / tscale), (float)(Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocationMonitor + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj), Colors.Black);
										ds.FillGeometry(printMarkGeometry.Transform(System.Numerics.Matrix3x2.CreateScale(1.25f, 0.8f)),
											(float)(ch / tscale), (float)(Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocationMonitor + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj), Colors.Black);
										ds.DrawTextLayout(markTextLayoutForPrint,
											(float)((ch / tscale)) + 7, (float)(Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocationMonitor + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj), Colors.Black);
										

										// 上と下の折り返し分
										ds.DrawGeometry(printMarkGeometry.Transform(System.Numerics.Matrix3x2.CreateScale(1.25f, 0.8f)),
											(float)((ch - Constant.PrintYTChartHeight) / tscale), (float)(Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocationMonitor + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj), Colors.Black);
										ds.FillGeometry(printMarkGeometry.Transform(System.Numerics.Matrix3x2.CreateScale(1.25f, 0.8f)),
											(float)((ch - Constant.PrintYTChartHeight) / tscale), (float)(Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocationMonitor + Constant.PrintTextTopMargin - Constant.PrintTrgMarkPosAdj), Colors.Black);
										ds.DrawTextLayout(markTextLayoutForPrint,
											(float)(((ch - Constant.PrintYTChartHeight) / tscale)) + 7, (float)(Constant.PrintLineSpacing * ViewModel.PrintTriggerMarkPrintingLocationMonitor + Constant.PrintTextTopMargin - Constant.PrintTextPosAdj), Colors.Black);
										
									}
								}
							}
						}

						// 時間
						if (printXAxsis)
						{
							// A time label comes every 500 records of the running total; a total
							// of 1480 puts one at d = 20.
							for (int d = 0; d < sampleCount - startPos; d++)
							{
								if ((this.printTotalSampleCount + d) % (500) == 0)
								{
									ch = printYtXpos + (d * tscale);
									// 文字列データ
									string ntstr = string.Empty;
									// Every notation counts from printStartSamplePos plus the
									// running total plus d; Date also adds
									// dateTimeOffsetSamplePoints and uses
									// RecStartDateTimeForPrint, and an unmatched notation leaves
									// the label empty.
									switch (ViewModel.YTXAxisNotationMonitor)
									{
										case MainPageViewModel.XAxisNotationEnum.Time:
											ntstr = MainPageViewModel.GetXAxisScaleString(samplingTime, this.printStartSamplePos + this.printTotalSampleCount + d, 1, this.ViewModel.DisplayRateX_Den);
											break;
										case MainPageViewModel.XAxisNotationEnum.Date:
											ntstr = MainPageViewModel.GetXAxisScaleString(samplingTime, this.printStartSamplePos + this.printTotalSampleCount + d + this.dateTimeOffsetSamplePoints, 1, true, this.RecStartDateTimeForPrint, this.ViewModel.DisplayRateX_Den);
											break;
										case MainPageViewModel.XAxisNotationEnum.Point:
											ntstr = MainPageViewModel.GetXAxisScaleString(this.printStartSamplePos + this.printTotalSampleCount + d);
											break;
									}
									// Each label is drawn at its row and again one chart height
									// earlier so that rows past the bottom wrap.
									ds.DrawText(ntstr, (float)(ch / tscale), (float)(Constant.PrintTextTopMargin + Constant.PrintLineSpacing * ViewModel.PrintXAxisPrintingLocationMonitor - Constant.PrintTextPosAdj), Colors.Black, printScaleFormat);
									ds.DrawText(ntstr, (float)((ch - Constant.PrintYTChartHeight) / tscale), (float)(Constant.PrintTextTopMargin + Constant.PrintLineSpacing * ViewModel.PrintXAxisPrintingLocationMonitor - Constant.PrintTextPosAdj), Colors.Black, printScaleFormat);
								}
							}
						}
					}

					// 定型文
					ds.Transform = System.Numerics.Matrix3x2.CreateScale(1f, 1f);
					// Annotation text and page numbers are drawn unrotated at interval boundaries,
					// indexing records 0 to sampleCount-1 against the running total.
					for (int ch2 = 0; ch2 < sampleCount; ch2++)
					{
						if ((printTotalSampleCount + ch2) % (Constant.PrintAnotaionInterval) == 0)
						{
							long ch = printYtXpos + ch2 * tscale;
							// 定型文
							if (ViewModel.PrintAnnotationTextEnableMonitor)
							{
								// A text image is built and disposed for each boundary and drawn
								// at the row and one chart height earlier.
								using (var textImage = Omniace.Models.RAPrinter.DrawTextForPrint(samplingTime.GetPrintScale(), string.Join(Environment.NewLine, ViewModel.PrintAnnotationViewModel.PrintTextMonitorList), Constant.PrintYTChartHeight, true))
								{
									ds.DrawImage(textImage, 0, (float)ch);
									ds.DrawImage(textImage, 0, (float)ch - Constant.PrintYTChartHeight);
								}
							}

							// Left and Center page numbers print at the interval start; the number
							// is the interval index plus one, so record 8000 with an interval of
							// 4000 prints page 3.
							if (ViewModel.PrintPageNumberMonitor == Models.RAPrinter.PrintPageNumberType.Left
							|| ViewModel.PrintPageNumberMonitor == Models.RAPrinter.PrintPageNumberType.Center)
							{
								Omniace.Models.RAPrinter.DrawPageNo(ds,
									(int)((this.printTotalSampleCount + ch2) / (Constant.PrintAnotaionInterval)) + 1, 0,
									ViewModel.PrintPageNumberMonitor, ViewModel.PrintPageNumberPrintingLocationMonitor, (int)ch, Constant.PrintAnotaionInterval, tscale);
								Omniace.Models.RAPrinter.DrawPageNo(ds,
									(int)((this.printTotalSampleCount + ch2) / (Constant.PrintAnotaionInterval)) + 1, 0,
									ViewModel.PrintPageNumberMonitor, ViewModel.PrintPageNumberPrintingLocationMonitor, (int)ch - Constant.PrintYTChartHeight, Constant.PrintAnotaionInterval, tscale);
							}
						}
						// Right page numbers trigger 2000 records into the interval and pass the
						// interval length reduced by that amount.
						if ((printTotalSampleCount + ch2) % (Constant.PrintAnotaionInterval) == 2000)
						{
							long ch = printYtXpos + ch2 * tscale;
							if (ViewModel.PrintPageNumberMonitor == Models.RAPrinter.PrintPageNumberType.Right)
							{
								Omniace.Models.RAPrinter.DrawPageNo(ds,
									(int)((this.printTotalSampleCount + ch2) / (Constant.PrintAnotaionInterval)) + 1, 0,
									ViewModel.PrintPageNumberMonitor, ViewModel.PrintPageNumberPrintingLocationMonitor, (int)ch, Constant.PrintAnotaionInterval - 2000, tscale);
								Omniace.Models.RAPrinter.DrawPageNo(ds,
									(int)((this.printTotalSampleCount + ch2) / (Constant.PrintAnotaionInterval)) + 1, 0,
									ViewModel.PrintPageNumberMonitor, ViewModel.PrintPageNumberPrintingLocationMonitor, (int)ch - Constant.PrintYTChartHeight, Constant.PrintAnotaionInterval - 2000, tscale);
							}
						}
					}

					// Command text is drawn after all per-record drawing, still inside the session
					// and the lock, and also when the batch is empty.
					this.PrintTextByCommand(ds, samplingTime);
				}
			}

			if (sampleCount > 0)
			{
				if (startPos < 0 || startPos >= sampleCount)
				{
					return;
				}

				// Position and total advance by the records drawn, sampleCount - startPos; with a
				// chart height of 4000, printYtXpos 3900, 100 samples from startPos 0 and tscale 2
				// give 4100, wrapped by one subtraction to 100.
				printYtXpos += (sampleCount - startPos) * tscale;
				if (printYtXpos >= Constant.PrintYTChartHeight)
				{
					printYtXpos -= Constant.PrintYTChartHeight;
				}
				printTotalSampleCount += sampleCount - startPos;
			}
		}
	}
}
