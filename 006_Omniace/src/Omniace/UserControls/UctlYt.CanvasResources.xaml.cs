/*
 * Builds every Win2D resource the YT chart needs when its CanvasControl asks for resources:
 * off-screen render targets for screen and print, grid lines and grid geometry, mark and pen
 * shapes, text formats and layouts, and two cursor managers. The handler is async, so it first
 * makes the device-bound targets, then waits until ViewModel is set, because all later steps read
 * or write the view model. Several results, such as cursor managers, print geometry, print text
 * layouts and the fill brush, are stored on the view model for other code. The grid brush is made
 * twice: first from a fixed color, then from the view model's grid color.
 */
#pragma warning disable CS4014				// await しない呼び出しに関する警告は、表示しない
#define GRAPHMOD_CACHE						// この定義がいる場合はキャッシュ描画。すなわち、描画対象ビットマップをキャッシュする。未定義ならバッチ描画

using Omniace.Models;
using Omniace.ViewModels;
using System;
using System.Numerics;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Brushes;
using Microsoft.Graphics.Canvas.Geometry;
using Microsoft.Graphics.Canvas.Text;
using System.Threading;
using Windows.UI.Xaml.Printing;
using Windows.Graphics.Printing;
using Windows.System.Threading;
using System.Text;
using Microsoft.Graphics.Canvas.Effects;
using UwpGBM;
using Windows.UI.Xaml.Data;
using System.Runtime.CompilerServices;
using Windows.Media.Capture;
using Windows.Storage;
using Microsoft.Toolkit.Uwp.UI.Controls;

namespace Omniace.UserControls
{
	public sealed partial class UctlYt : UserControl
	{
		/// <summary>
		/// Calls between the awaits run on the UI thread, so the later steps may still be running
		/// while other UI events fire. Each run replaces every resource field with a new object.
		/// </summary>
		private async void B_CanvasControl_CreateResources(Microsoft.Graphics.Canvas.UI.Xaml.CanvasControl sender, Microsoft.Graphics.Canvas.UI.CanvasCreateResourcesEventArgs args)
		{
			// The chart target is the chart width plus the vertical-axis strip wide. Its height is
			// the chart plus the cursor row and the time row. The surface target adds the
			// information area and the scale strip to that width.
			ytCurrentChart = new CanvasRenderTarget(sender, Constant.YTChartWidth + Constant.GridVarticalAxisWidth, Constant.YTChartHeight + Constant.YTChartCursorHeight + Constant.YTChartTimeAreaHeight, (float)Constant.Dpi);
			ytGridEnableCanvas = new CanvasRenderTarget(sender, Constant.YTChartGridWidth, Constant.YTChartHeight, (float)Constant.Dpi);
			ytTmpChart = new CanvasRenderTarget(sender, Constant.YTTemptHztPoint, Constant.YTTemptVtcPoint + Constant.YTChartCursorHeight + Constant.YTChartTimeAreaHeight, (float)Constant.Dpi);
			ytTmpChartSub = new CanvasRenderTarget(sender, Constant.YTChartHztPoint, Constant.YTChartHeight + Constant.YTChartCursorHeight + Constant.YTChartTimeAreaHeight, (float)Constant.Dpi);
			ytTmpFrameChart = new CanvasRenderTarget(sender, Constant.YTTemptHztPoint, Constant.YTTemptVtcPoint + Constant.YTChartCursorHeight + Constant.YTChartTimeAreaHeight, (float)Constant.Dpi);
			ytCurrentSurface = new CanvasRenderTarget(sender, Constant.YTChartWidth + Constant.GridVarticalAxisWidth + Constant.InfomationAreaWidth + Constant.GraphScaleWidth, Constant.YTChartHeight + Constant.YTChartCursorHeight + Constant.YTChartTimeAreaHeight, (float)Constant.Dpi);
			// The background tile wraps on both axes with nearest-neighbor sampling, so it repeats
			// pixel for pixel with no blur at the seams.
			CanvasBitmap canvasBitmap = await CanvasBitmap.LoadAsync(sender, "Assets\\ChartBackground.png");
			ytBackgroundBrush = new CanvasImageBrush(sender, canvasBitmap)
			{
				ExtendX = CanvasEdgeBehavior.Wrap,
				ExtendY = CanvasEdgeBehavior.Wrap,
				Interpolation = CanvasImageInterpolation.NearestNeighbor
			};
			// The old brush is disposed before it is replaced, in case this handler runs again on
			// the same control.
			gridLineBrush?.Dispose();
			gridLineBrush = new CanvasSolidColorBrush(sender, Constant.GridLineColor1);
			// The control is kept as the resource creator, so the grid brush can be rebuilt from
			// it near the end of this method.
			brushResource = sender;

			// グリッドジオメトリ作成
			using (var gridPath = new CanvasPathBuilder(ytTmpChart))
			{
				// Drawing and building the geometry both happen while the grid target is locked,
				// just as the later DrawGrid call locks it.
				lock (ytGridEnableCanvas)
				{
					using (var session = ytGridEnableCanvas.CreateDrawingSession())
					{
						// A transparent clear leaves only the lines on the grid layer.
						session.Clear(new Vector4(0, 0, 0, 0));

						// 縦グリッドは左右空白分だけ、グリッドを拡張する
						float gridVtcWidth = Constant.YTChartHeight / Constant.YTChartVtcDiv;
						// Screen lines are spaced in pixels, but the geometry is spaced in sample
						// points. For example, 10 divisions over 1000 points gives one line every
						// 100 points, whatever the pixel width.
						float gridHztWidth = Constant.YTChartWidth / Constant.YTChartHztDiv;
						float gridHztPointWidth = Constant.YTChartHztPoint / Constant.YTChartHztDiv;

						// 画面上のグリッド線
						for (int i = -2; i <= Constant.YTChartVtcDiv + 5; i++)
						{
							// 画面上のグリッド描画
							session.DrawLine(0 + 0.5f,
											 (i * gridVtcWidth) + 0.5f,
											 Constant.YTChartGridWidth + 0.5f,
											 (i * gridVtcWidth) + 0.5f,
											 gridLineBrush, 1);
							// グリッドジオメトリ作成
							gridPath.BeginFigure(-gridVtcWidth + 0.5f, (i * gridVtcWidth) + 0.5f);
							// Each row runs from one cell left of zero to 1.5 times the point
							// width. The loop goes from -2 to Div+5, so lines also cover space
							// beyond the visible chart. The +0.5 offsets put 1-pixel lines on
							// pixel centers.
							gridPath.AddLine((Constant.YTChartHztPoint * 1.5f) + 0.5f, (i * gridVtcWidth) + 0.5f);
							gridPath.EndFigure(CanvasFigureLoop.Open);
						}

						// 横グリッド線
						for (int i = -2; i <= Constant.YTChartHztDiv + 5; i++)
						{
							// 画面上のグリッド描画
							session.DrawLine((i * gridHztWidth) + 0.5f,
											 0 - gridVtcWidth + 0.5f,
											 (i * gridHztWidth) + 0.5f,
											 Constant.YTChartHeight + gridVtcWidth + 0.5f,
											 gridLineBrush, 1);
							// グリッドジオメトリ作成
							gridPath.BeginFigure((i * gridHztPointWidth) + 0.5f, -gridHztPointWidth + 0.5f);
							// In this loop x is fixed, so it makes vertical lines. They span from
							// one cell above the top to 1.5 times the chart height.
							gridPath.AddLine((i * gridHztPointWidth) + 0.5f, (Constant.YTChartHeight * 1.5f) + 0.5f);
							gridPath.EndFigure(CanvasFigureLoop.Open);

						}
					}
					// The path is turned into geometry only after the session has closed, but
					// still under the lock.
					gridGeometry = CanvasGeometry.CreatePath(gridPath);
				}
			}
			// ytgridCanvas points to the same object as ytGridEnableCanvas, not to a copy.
			ytgridCanvas = ytGridEnableCanvas;
			while (ViewModel == null)
			{
				// This polls every 100 ms and never times out. If ViewModel is never set, the rest
				// of the method never runs.
				await Task.Delay(100);
			}
			// ペン位置インジケータのジオメトリ作成
			Vector2[] polygonVertices = new Vector2[3];
			polygonVertices[0] = new Vector2(0, 0);
			polygonVertices[1] = new Vector2(10, -5);
			polygonVertices[2] = new Vector2(10, 5);
			var polygonGeometry = CanvasGeometry.CreatePolygon(sender, polygonVertices);
			// The pen indicator is a triangle with its tip at the origin, 10 wide and 10 tall. It
			// is cached as a filled shape.
			penGeometry = CanvasCachedGeometry.CreateFill(polygonGeometry);

			// There are two managers, monitor and replay, built with false and true as their mode
			// flag. Both listen for jog-dial cursor moves.
			CursorManagerMonitor = new YTCursorManager(sender, Dispatcher, false, this);
			CursorManagerMonitor.CursorMovedByJogdialEvent += CursorManagerMonitor_CursorMovedByJogdialEvent;
			CursorManagerReplay = new YTCursorManager(sender, Dispatcher, true, this);
			CursorManagerReplay.CursorMovedByJogdialEvent += CursorManagerReplay_CursorMovedByJogdialEvent;
			// Only the replay manager has ArrayMode turned off here.
			CursorManagerReplay.ArrayMode = false;

			// The selected channel seeds both managers. For the monitor it is replaced below if
			// any active channel is found.
			if (ViewModel.SelectedCursorChannel != null)
			{
				CursorManagerMonitor.TargetChannel = ViewModel.SelectedCursorChannel;
				CursorManagerReplay.TargetChannel = ViewModel.SelectedCursorChannel;
			}
			// For each monitor source (screen, printer, SSD, memory), the sample range is 0 to
			// YTChartHztPoint.
			CursorManagerMonitor.MaxSamplePos = Constant.YTChartHztPoint;
			CursorManagerMonitor.MinSamplePos = 0;
			CursorManagerMonitor.PrinterMaxSamplePos = Constant.YTChartHztPoint;
			CursorManagerMonitor.PrinterMinSamplePos = 0;
			CursorManagerMonitor.SSDMaxSamplePos = Constant.YTChartHztPoint;
			CursorManagerMonitor.SSDMinSamplePos = 0;
			CursorManagerMonitor.MemoryMaxSamplePos = Constant.YTChartHztPoint;
			CursorManagerMonitor.MemoryMinSamplePos = 0;
			ViewModel.YtCursorManagerMonitor = CursorManagerMonitor;
			ViewModel.YtCursorManagerReplay = CursorManagerReplay;
			// The monitor manager is initialized only in Standalone mode. The replay manager is
			// always initialized.
			if (App.UIFMode.Mode == UIFMode.mode.Standalone)
			{
				CursorManagerMonitor.Initialize(ViewModel);
			}
			CursorManagerReplay.Initialize(ViewModel);
			// ターゲットカーソル対象チャンネル初期値

			for (int i = 0; i < Constant.SlotNum; i++)
			{
				// NullReferenceException がまれに 1 ～ 2度発生する為、対策
				if (ViewModel.MainControl.RA3100.Slot[i] != null)
				{
					// Only slots whose status is Inserted or NewInserted are searched. The first
					// active channel in slot order, then channel order, becomes the monitor
					// target.
					if (ViewModel.MainControl.RA3100.Slot[i].Status == Slot.SlotStatus.Inserted ||
						ViewModel.MainControl.RA3100.Slot[i].Status == Slot.SlotStatus.NewInserted)
						for (int ch = 0; ch < ViewModel.MainControl.RA3100.Slot[i].Module.ChannelNum; ch++)
						{
							if (ViewModel.MainControl.RA3100.Slot[i].Module.Channels[ch].Active)
							{
								CursorManagerMonitor.TargetChannelSlotNo = i;
								CursorManagerMonitor.TargetChannel = ViewModel.MainControl.RA3100.Slot[i].Module.Channels[ch];
								// Setting i past SlotNum and breaking ends the inner loop, and the
								// outer loop then stops at its next check.
								i = 999;
								break;
							}
						}
				}
			}
			if (CursorManagerMonitor.TargetChannel != null)
			{
				// The label uses a 1-based slot number, so slot index 2 shows as "3".
				ViewModel.CursorTargetChannelString = Modules.Channel.MakeChNumberText((CursorManagerMonitor.TargetChannelSlotNo + 1).ToString(), CursorManagerMonitor.TargetChannel.ChNoForView);
			}
			else
			{
				// With no target channel, the label shows dashes.
				ViewModel.CursorTargetChannelString = "---";
			}


			CanvasTextFormat style = new CanvasTextFormat()
			{
				FontFamily = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FontFamily1-Normal_"),
				FontWeight = FontWeights.Normal,
				FontSize = 12,
			};
			// The 12-pt "T" and "M" layouts are sized to the cursor head box and are used for the
			// on-screen mark images.
			trgTextLayout = new CanvasTextLayout(sender, "T", style, Constant.FftCursorHeadWidth, Constant.FftCursorHeadHeight);
			markTextLayout = new CanvasTextLayout(sender, "M", style, Constant.FftCursorHeadWidth, Constant.FftCursorHeadHeight);
			CanvasTextLayout searchTextLayout = new CanvasTextLayout(sender, "S", style, Constant.FftCursorHeadWidth, Constant.FftCursorHeadHeight);

			// The format is disposed after its layouts are made. The variable is reused for a new
			// format further down.
			style.Dispose();
			CanvasTextFormat stylePrint = new CanvasTextFormat()
			{
				FontSize = Constant.PrintFontSize,
				FontFamily = Constant.PrintFontFamily,
				FontWeight = Constant.PrintFontWeight,
				LineSpacing = Constant.PrintFontSize,
				HorizontalAlignment = CanvasHorizontalAlignment.Left
			};

			// The print-font "T" and "M" layouts are handed to the view model at the end of this
			// method.
			trgTextLayoutForPrint = new CanvasTextLayout(sender, "T", stylePrint, Constant.FftCursorHeadWidth, Constant.FftCursorHeadHeight);
			markTextLayoutForPrint = new CanvasTextLayout(sender, "M", stylePrint, Constant.FftCursorHeadWidth, Constant.FftCursorHeadHeight);
			stylePrint.Dispose();

			// This is the four-point mark polygon. It is shared by every mark image and by the
			// print mark geometry. The x values of 0.5 keep its left edge on pixel centers.
			Vector2[] polygonVerticesMark = new Vector2[4];
			polygonVerticesMark[0] = new Vector2(0.5f, 0.5f);
			polygonVerticesMark[1] = new Vector2(0.5f, Constant.FftCursorHeadHeight - 2);
			polygonVerticesMark[2] = new Vector2(5, Constant.FftCursorHeadHeight - 9);
			polygonVerticesMark[3] = new Vector2(0.5f, Constant.FftCursorHeadHeight - 9);

			// The wide variants are stretched by the ratio of sample points to chart pixels. For
			// example, with a ratio of 2, a head 20 wide gets a 40-wide bitmap.
			var tempWidth = Constant.FftCursorHeadWidth * (Constant.YTChartHztPoint / Constant.YTChartWidth);
			var tempHeght = Constant.FftCursorHeadHeight;
			trgMarkImageWide = new CanvasRenderTarget(sender, tempWidth, tempHeght, (float)Constant.Dpi);
			markGeometry = CanvasGeometry.CreatePolygon(sender, polygonVerticesMark);
			lock (trgMarkImageWide)
			{

				using (var session = trgMarkImageWide.CreateDrawingSession())
				{
					var geo = CanvasGeometry.CreatePolygon(sender, polygonVerticesMark);
					session.Clear(Colors.Black);
					// The same ratio scales only x, so the polygon and the letter fill the wider
					// bitmap.
					session.Transform = Matrix3x2.CreateScale((float)(Constant.YTChartHztPoint / Constant.YTChartWidth), 1);
					session.DrawGeometry(geo, Constant.TriggerDrawColor, 2);
					session.FillGeometry(geo, Constant.TriggerDrawColor);

					// The letter is centered: half the head width minus half the text width. For
					// example, (20/2) − (8/2) = 6. A y of -2 lifts it slightly.
					session.DrawTextLayout(trgTextLayout, (Constant.FftCursorHeadWidth / 2) - (float)trgTextLayout.DrawBounds.Width / 2, -2, Constant.TriggerDrawColor);


				}
			}
			markImageWide = new CanvasRenderTarget(sender, tempWidth, tempHeght, (float)Constant.Dpi);
			lock (markImageWide)
			{
				using (var session = markImageWide.CreateDrawingSession())
				{
					var geo = CanvasGeometry.CreatePolygon(sender, polygonVerticesMark);
					session.Clear(Colors.Black);
					session.Transform = Matrix3x2.CreateScale((float)(Constant.YTChartHztPoint / Constant.YTChartWidth), 1);
					session.DrawGeometry(geo, Constant.MarkDrawColor, 2);
					session.FillGeometry(geo, Constant.MarkDrawColor);
					session.DrawTextLayout(markTextLayout, (Constant.FftCursorHeadWidth / 2) - (float)trgTextLayout.DrawBounds.Width / 2, -2, Constant.MarkDrawColor);
				}
			}

			// The normal-width marks use the unscaled head width and no transform.
			tempWidth = Constant.FftCursorHeadWidth;
			trgMarkImage = new CanvasRenderTarget(sender, tempWidth, tempHeght, (float)Constant.Dpi);
			lock (trgMarkImage)
			{
				using (var session = trgMarkImage.CreateDrawingSession())
				{
					var geo = CanvasGeometry.CreatePolygon(sender, polygonVerticesMark);
					session.Clear(Colors.Black);
					session.DrawGeometry(geo, Constant.TriggerDrawColor, 2);
					session.FillGeometry(geo, Constant.TriggerDrawColor);
					session.DrawTextLayout(trgTextLayout, (Constant.FftCursorHeadWidth / 2) - (float)trgTextLayout.DrawBounds.Width / 2, -2, Constant.TriggerDrawColor);
				}
			}
			markImage = new CanvasRenderTarget(sender, tempWidth, tempHeght, (float)Constant.Dpi);
			lock (markImage)
			{
				using (var session = markImage.CreateDrawingSession())
				{
					var geo = CanvasGeometry.CreatePolygon(sender, polygonVerticesMark);
					session.Clear(Colors.Black);
					session.DrawGeometry(geo, Constant.MarkDrawColor, 2);
					session.FillGeometry(geo, Constant.MarkDrawColor);
					session.DrawTextLayout(markTextLayout, (Constant.FftCursorHeadWidth / 2) - (float)trgTextLayout.DrawBounds.Width / 2, -2, Constant.MarkDrawColor);
				}
			}
			// The search-result mark uses the same shape with its own color and an "S" label.
			searchMarkImage = new CanvasRenderTarget(sender, tempWidth, tempHeght, (float)Constant.Dpi);
			lock (searchMarkImage)
			{
				using (var session = searchMarkImage.CreateDrawingSession())
				{
					var geo = CanvasGeometry.CreatePolygon(sender, polygonVerticesMark);
					session.Clear(Colors.Black);
					session.DrawGeometry(geo, Constant.SearchResultDrawColor, 2);
					session.FillGeometry(geo, Constant.SearchResultDrawColor);
					session.DrawTextLayout(searchTextLayout, (Constant.FftCursorHeadWidth / 2) - (float)trgTextLayout.DrawBounds.Width / 2, -2, Constant.SearchResultDrawColor);
				}
			}

			// Print targets are made on the shared device, not on the control, and are sized in
			// print-chart units.
			device = CanvasDevice.GetSharedDevice();
			printTmpCanvas = new CanvasRenderTarget(device, Constant.PrintYTChartWidth, Constant.PrintYTChartHeight, (float)Constant.Dpi);
			printGridCanvas = new CanvasRenderTarget(device, Constant.PrintYTChartWidth, Constant.PrintYTChartHeight, (float)Constant.Dpi);
			printCanvas = new CanvasRenderTarget(device, Constant.PrintYTChartWidth, Constant.PrintYTChartHeight, (float)Constant.Dpi);

			// The print grid brush depends on the printer sampling time's print scale, the
			// selected grid pattern and the monitor graph settings. The current imageBrush is
			// passed in too.
			imageBrush = RAPrinter.CreateGridPatternBrush(device, ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.GetPrintScale(), ViewModel.PrintGridPattern, ViewModel.GraphSetting_Monitor, imageBrush);
			waveFillBrush = RAPrinter.CreateFillPatternBrush(device);

			// 描画用フォーマットの作成
			scaleTextFormat = new CanvasTextFormat()
			{
				FontSize = 14,
				FontFamily = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FontFamily1-Normal_"),
				FontWeight = new FontWeight() { Weight = 400 },
				LineSpacing = 15,
			};
			scaleTextFormatY = new CanvasTextFormat()
			{
				FontSize = 12,
				FontFamily = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FontFamily1-Normal_"),
				FontWeight = new FontWeight() { Weight = 400 },
			};
			printScaleFormat = new CanvasTextFormat()
			{
				FontSize = Constant.PrintFontSize,
				FontFamily = Constant.PrintFontFamily,
				FontWeight = Constant.PrintFontWeight,
				LineSpacing = Constant.PrintLineSpacing,
			};

			style = new CanvasTextFormat()
			{
				FontFamily = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FontFamily1-Normal_"),
				FontWeight = new FontWeight() { Weight = 400 },
				FontSize = 16,
			};
			graphScaleNameFormat = new CanvasTextFormat()
			{
				FontSize = 12,
				FontFamily = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("FontFamily1-Normal_"),
				FontWeight = new FontWeight() { Weight = 400 },
				WordWrapping = CanvasWordWrapping.Wrap,
				TrimmingGranularity = CanvasTextTrimmingGranularity.Character
			};
			// The "ReducingSize" message layout is as wide as the chart and as tall as one line of
			// the scale font.
			ytReducingTextLayout = new CanvasTextLayout(sender, Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("ReducingSize"), scaleTextFormat, Constant.YTChartWidth, scaleTextFormat.FontSize);
			CanvasTextFormat trgTextFormat = new CanvasTextFormat()
			{
				FontSize = Constant.PrintFontSize,
				FontFamily = Constant.PrintFontFamily,
				FontWeight = Constant.PrintFontWeight,
				LineSpacing = Constant.PrintFontSize,
				HorizontalAlignment = CanvasHorizontalAlignment.Left
			};

			// Every print mark bitmap is 22.5 × 18.
			var tempWidthPrint = 22.5f;
			var tempHeghtPrint = 18f;
			// The T-mark text format is disposed when this block ends, once the print T image is
			// done.
			using (trgTextFormat)
			{
				trgMarkImagePrint = new CanvasRenderTarget(device, tempWidthPrint, tempHeghtPrint, (float)Constant.Dpi);
				using (var trgTextLayoutPrint = new CanvasTextLayout(sender, "T", trgTextFormat, tempWidthPrint, tempHeghtPrint))
				{
					lock (trgMarkImagePrint)
					{
						using (var session = trgMarkImagePrint.CreateDrawingSession())
						{
							// 背景は、白にする
							session.Clear(Colors.White);

							// The letter is drawn before a transform is set, so its position is in
							// unscaled units.
							session.DrawTextLayout(trgTextLayoutPrint, (float)10, 20, Colors.Black);

							// 印刷用　T マーク追加
							var geo = CanvasGeometry.CreatePolygon(device, polygonVerticesMark);
							// The polygon is scaled so its head area fits the bitmap height, and x
							// gets 1.25 times that. For example, a head area of 36 gives 0.5
							// vertically and 0.625 horizontally.
							float gScaleW = tempHeghtPrint / Constant.FftCursorHeadAreaHeight;
							session.Transform = new Matrix3x2(gScaleW * 1.25f, 0, 0, gScaleW, 0, 0);
							session.DrawGeometry(geo, 0, 0, Colors.Black, 2);
							session.FillGeometry(geo, 0, 0, Colors.Black);
						}
					}
				}
			}
			markImagePrint = new CanvasRenderTarget(device, tempWidthPrint, tempHeghtPrint, (float)Constant.Dpi);
			lock (markImagePrint)
			{
				using (var session = markImagePrint.CreateDrawingSession())
				{
					var geo = CanvasGeometry.CreatePolygon(device, polygonVerticesMark);
					float gScaleW = tempHeghtPrint / Constant.FftCursorHeadAreaHeight;
					session.Clear(Colors.White);
					session.Transform = Matrix3x2.CreateScale(gScaleW * 1.25f, gScaleW);
					session.DrawGeometry(geo, Colors.Black, 2);
					session.FillGeometry(geo, Colors.Black);
					// Here the transform is already set, so unlike the print T mark, the letter is
					// scaled along with the shape. It uses the screen "M" layout.
					session.DrawTextLayout(markTextLayout, (Constant.FftCursorHeadWidth / 2) - (float)trgTextLayout.DrawBounds.Width / 2, -2, Colors.Black);
				}
			}

			// The print mark geometry is made on the shared device and handed to the view model,
			// along with the print text layouts and fill brush.
			printMarkGeometry = CanvasGeometry.CreatePolygon(device, polygonVerticesMark);
			ViewModel.PrintMarkGeometry = printMarkGeometry;
			ViewModel.TrgTextLayoutForPrint = trgTextLayoutForPrint;
			ViewModel.MarkTextLayoutForPrint = markTextLayoutForPrint;

			ViewModel.WaveFillBrush = waveFillBrush;

			// Reads the stopwatch's elapsed milliseconds into yAxisPt.
			yAxisPt = sw.ElapsedMilliseconds;
			PrintPauseCanvas = new CanvasRenderTarget(device, Constant.PrintPauseYTHeight, Constant.PrintPauseYTWidth, (float)Constant.Dpi);

			// uiResource の変更に伴い、描画処理前の初期化処理の一部を EventHandler 外に移す
			gridLineBrush?.Dispose();
			// The fixed grid color is replaced by the view model's grid color. The brush is
			// rebuilt from the stored control.
			gridLineBrush = new CanvasSolidColorBrush(brushResource, ViewModel.YTGridColor);
			lock (ytGridEnableCanvas)
			{
				// DrawGrid covers the full bounds of the grid target using the current graph
				// settings, while the target is locked.
				DrawGrid(ytGridEnableCanvas, 0, 0, (int)ytGridEnableCanvas.Bounds.Width, (int)ytGridEnableCanvas.Bounds.Height, ViewModel.GraphSetting);
			}

			// initializeSeq goes up only after every resource above exists.
			initializeSeq++;
		}
	}
}
