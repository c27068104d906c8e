/*
 * Builds an on-screen print preview of a chart page and paints it on three canvas controls, with a
 * row-number scale beside them. InitializeAtShowDialog picks the replay or live recorder data,
 * sheet list, sampling time and start time. MakePreview must run after it, because it reads those
 * fields. It renders the header, channel names, grid, annotation, status line, trigger marks, time
 * labels and page number into one offscreen target, and the Y-axis scales and footer text into two
 * more. Each layer is turned by -90 degrees and squeezed to 80 percent across, so the layers stack
 * left to right as columns. Each Draw handler paints its target once and then releases it, while
 * the published widths tell the view how wide each canvas is.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Text;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Omniace.Models;
using Omniace.Modules;
using Prism.Windows.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Numerics;
using System.Text;
using Windows.Foundation;

namespace Omniace.ViewModels
{
    /// <summary>
    /// Holds the per-dialog state: the data source chosen by InitializeAtShowDialog, the offscreen
    /// targets built by MakePreview, and the widths and sheet choices bound to the view.
    /// </summary>
    public class UctlPrintPreviewDialogViewModel : ViewModelBase
    {
        /// <summary>
        /// Size in DIPs of the grid layer. After the -90 degree turn, the 1725 width runs down the
        /// preview and the 1202 height runs across it.
        /// </summary>
        private static int width = 1725;
        /// <summary>
        /// Left offset of the grid image, equal to width, so that after the turn its right edge
        /// sits on the pivot.
        /// </summary>
        private int reductWidth = width;
        private static int height = 1202;
        /// <summary>
        /// Screen width the grid column takes after the 0.8 squeeze: 1202 * 4 / 5 in integer math
        /// is 961. PreviewWidth adds this to the columns drawn before the grid.
        /// </summary>
        private int reductHeight = height * 4 / 5;

        /// <summary>
        /// Top margins: the grid layer is drawn 7.5 units down and text layers 4.5 units down.
        /// DrawRowHeader multiplies topSpaceGraph by the zoom so its ticks line up with the grid.
        /// </summary>
        private float topSpaceGraph = 7.5f;
        private float topSpaceText = 4.5f;

        private MainPageViewModel MainViewModel;

        /// <summary>
        /// All render targets and the grid brush are created on this one shared device.
        /// </summary>
        private CanvasDevice device = CanvasDevice.GetSharedDevice();

        /// <summary>
        /// Built by MakePreview and released by the matching Draw handler after one draw, or at the
        /// end of MakePreview when its width comes out zero.
        /// </summary>
        private CanvasRenderTarget Preview1Render;
        private CanvasRenderTarget Preview2Render;
        private CanvasRenderTarget Preview3Render;
        /// <summary>
        /// -90 degrees as radians (-pi/2). With Matrix3x2 row vectors, a point at (x, y) from the
        /// pivot goes to (y, -x), so an image's height becomes its on-screen width.
        /// </summary>
        private float radian = (float)(-90 * (Math.PI / 180));

        /// <summary>
        /// Set by InitializeAtShowDialog from the replay or live source. MakePreview reads all of
        /// them, so the initializer must run first.
        /// </summary>
        private ObservableCollection<Sheet> sheetSettingArray;
        private RecordDataInfo recordDataInfo;
        private SamplingTime samplingTime;
        private DateTime dateTime;
        /// <summary>
        /// Widths of the three preview canvases, set by MakePreview. SetProperty raises a change
        /// notification when the value differs, so bound views resize.
        /// </summary>
        private double _PreviewWidth;
        public double PreviewWidth
        {
            get { return _PreviewWidth; }
            set { SetProperty(ref _PreviewWidth, value); }
        }
        private double _Preview2Width;
        public double Preview2Width
        {
            get { return _Preview2Width; }
            set { SetProperty(ref _Preview2Width, value); }
        }
        private double _Preview3Width;
        public double Preview3Width
        {
            get { return _Preview3Width; }
            set { SetProperty(ref _Preview3Width, value); }
        }
        /// <summary>
        /// Sheet choices. MakePreview takes Sheet3 before Sheet2 and falls back to the first sheet
        /// when neither is checked, even if Sheet1 is unchecked.
        /// </summary>
        private bool _Sheet1Checked = true;
        public bool Sheet1Checked
        {
            get { return _Sheet1Checked; }
            set { SetProperty(ref _Sheet1Checked, value); }
        }
        private bool _Sheet2Checked = false;
        public bool Sheet2Checked
        {
            get { return _Sheet2Checked; }
            set { SetProperty(ref _Sheet2Checked, value); }
        }
        private bool _Sheet3Checked = false;
        public bool Sheet3Checked
        {
            get { return _Sheet3Checked; }
            set { SetProperty(ref _Sheet3Checked, value); }
        }

        /// <summary>
        /// Zoom and scroll state read by RowScale_Draw. At the starting factor of 0.33, one row of
        /// PrintLineSpacing takes a third of that on screen.
        /// </summary>
        public ZoomInfo zoomInfo = new ZoomInfo() { HorizontalOffset = 0, VerticalOffset = 0, ZoomFactor = 0.33f };

        #region 初期化

        /// <summary>
        /// Only keeps the main view model; the data sources are chosen later in
        /// InitializeAtShowDialog.
        /// </summary>
        public UctlPrintPreviewDialogViewModel(MainPageViewModel mainViewModel)
        {
            MainViewModel = mainViewModel;
        }

        /// <summary>
        /// 行スケールの描画
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void RowScale_Draw(CanvasControl sender, CanvasDrawEventArgs args)
        {
            // Clears to alpha 0 so the control's own background shows behind the ticks.
            args.DrawingSession.Clear(Windows.UI.Color.FromArgb(0, 0, 0, 0));
            // Uses the shared zoomInfo so the ticks follow the same scroll and zoom as the
            // preview.
            DrawRowHeader(args.DrawingSession, (float)sender.Size.Height, 1740f, zoomInfo);
        }

        /// <summary>
        /// 行スケール描画
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="controlHeight"></param>
        /// <param name="sameSizeHeight"></param>
        /// <param name="zoomInfo"></param>
        private void DrawRowHeader(CanvasDrawingSession ds, float controlHeight, float sameSizeHeight, ZoomInfo zoomInfo)
        {
            // The format is disposed by the using block below; labels are right-aligned to x 17.5
            // and centred on their tick.
            CanvasTextFormat format = new CanvasTextFormat()
            {
                FontSize = 14f,
                FontFamily = Constant.PrintFontFamily
            };
            using (CanvasTextFormat pf = format)
            {
                pf.HorizontalAlignment = CanvasHorizontalAlignment.Right;
                pf.VerticalAlignment = CanvasVerticalAlignment.Center;

                // Tick y for row i is floor(-VerticalOffset + i * PrintLineSpacing * zoom + 7.5 *
                // zoom) + 0.5. The half unit puts each 1-wide line on a pixel centre; for example,
                // with zoom 0.33 and no scroll, row 0 lands at floor(2.475) + 0.5 = 2.5.
                double voffset2 = topSpaceGraph * zoomInfo.ZoomFactor;
                double ecc = Constant.PrintLineSpacing * zoomInfo.ZoomFactor;
                double bp = -zoomInfo.VerticalOffset;
                var color = Windows.UI.Colors.White;

                // Runs PrintTextLineCount + 1 times so both the first and the last row boundary
                // get a tick.
                for (int i = 0; i < Constant.PrintTextLineCount + 1; i++)
                {
                    // Every fifth row gets a long tick from x 4.5 to 27.5 plus its number, except
                    // row 0, which has no label. The other rows get a short tick from x 19.5 to
                    // 27.5.
                    if ((i % 5) == 0)
                    {
                        ds.DrawLine(4.5f, (float)Math.Floor(bp + ecc * i + voffset2) + 0.5f, 27.5f, (float)Math.Floor(bp + ecc * i + voffset2) + 0.5f, color, 1f);
                        if (i != 0)
                        {
                            ds.DrawText(i.ToString(), 17.5f, (float)Math.Floor(bp + ecc * i + voffset2) + 0.5f, color, pf);
                        }
                    }
                    else
                    { ds.DrawLine(19.5f, (float)Math.Floor(bp + ecc * i + voffset2) + 0.5f, 27.5f, (float)Math.Floor(bp + ecc * i + voffset2) + 0.5f, color, 1f); }
                }
            }
        }

        /// <summary>
        /// Chooses the data source by display state: the replay recorder and replay sheets in
        /// replay mode, otherwise the live ones.
        /// </summary>
        public void InitializeAtShowDialog()
        {
            RA3100Structure ra3100;
            if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                ra3100 = MainViewModel.MainControl.RA3100ForSaisei;
                sheetSettingArray = MainViewModel.SheetSettingArrayReplay;
            }
            else
            {
                ra3100 = MainViewModel.MainControl.RA3100;
                sheetSettingArray = MainViewModel.SheetSettingArray;
            }
            recordDataInfo = ra3100.RecordDataInfo;
            samplingTime = ra3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime;
            // In replay mode the time labels start at the recording's start time; in live mode
            // they start at the moment the dialog is shown.
            if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            { dateTime = recordDataInfo.GetStartDateTimeClass(); }
            else
            {
                dateTime = DateTime.Now;
            }
        }
        #endregion

        /// <summary>
        /// Renders every preview layer into offscreen targets and sets the three widths. Each
        /// turned layer rotates about (PreviewX / scale, top) and is then squeezed. Dividing by
        /// scale makes the pivot land at PreviewX on screen, so the layer spans PreviewX to
        /// PreviewX + 0.8 * its height.
        /// </summary>
        public void MakePreview()
        {
            // Only x is scaled: layers shrink to 80 percent across the page but keep their length
            // down it.
            float scale = (float)0.8;
            var scaleMatrix = Matrix3x2.CreateScale(new Vector2(scale, 1));

            float PreviewX = 0f;
            float PreviewY = 0f;

            StringBuilder sb = new StringBuilder();

            Sheet sh;
            if (Sheet3Checked)
            {
                sh = sheetSettingArray[2];
            }
            else 
            if(Sheet2Checked)
            {
                sh = sheetSettingArray[1];
            }
            else
            {
                sh = sheetSettingArray[0];
            }
            // A 3600 by 1740 target (width + 1875 wide) for every layer up to the grid and its
            // overlays; 1740 matches the height used in the Draw handlers.
            Preview1Render = new CanvasRenderTarget(device, width + 1875, 1740, Constant.Dpi);
            using (CanvasDrawingSession ds = Preview1Render.CreateDrawingSession())
            {
                //ヘッダー
                if (MainViewModel.PrintHeaderTextEnable)
                {
                    // Header lines are joined with newlines. sb is reused below and cleared before
                    // each new block.
                    foreach (string line in MainViewModel.PrintHeaderViewModel.PrintTextList)
                    {
                        sb.AppendLine(line);
                    }
                    using (CanvasRenderTarget textLayerPrinter = RAPrinter.DrawTextForPrint(1, sb.ToString(), 1200, false))
                    {
                        ds.Transform = Matrix3x2.CreateRotation(radian, new Vector2(0, topSpaceText)) * scaleMatrix;
                        // Drawn at (-image width, topSpaceText), so after the turn the image
                        // covers x 0 to its height and y topSpaceText to topSpaceText + its width,
                        // with its right edge at the top. PreviewX then moves by that height times
                        // 0.8.
                        ds.DrawImage(textLayerPrinter, -(float)textLayerPrinter.Size.Width, topSpaceText);
                        PreviewX += (float)textLayerPrinter.Size.Height * scale;

                    }
                }

                //チャンネル名
                if (MainViewModel.PrintHeaderChannelNameEnable)
                {
                    // The position setting is read for the current mode. Center and ZeroPoint draw
                    // different channel-name layers; any other value draws none and leaves
                    // PreviewX unchanged.
                    MainPageViewModel.ChNamePrintPositionEnum printPosition;
                    if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        printPosition = MainViewModel.PrintChNamePositionSaisei;
                    }
                    else
                    { 
                        printPosition = MainViewModel.PrintChNamePositionMonitor;
                    }

                    switch (printPosition)
                    {
                        case MainPageViewModel.ChNamePrintPositionEnum.Center:
                            using (CanvasRenderTarget chNameLayerPrinter = RAPrinter.DrawChannelNameListForPrint(1f, sh, 1200, false))
                            {
                                ds.Transform = Matrix3x2.CreateRotation(radian, new Vector2(PreviewX / scale, topSpaceText)) * scaleMatrix;
                                ds.DrawImage(chNameLayerPrinter, PreviewX / scale - (float)chNameLayerPrinter.Size.Width, topSpaceText);
                                PreviewX += (float)chNameLayerPrinter.Size.Height * scale;
                            }
                            break;
                        case MainPageViewModel.ChNamePrintPositionEnum.ZeroPoint:
                            using (CanvasRenderTarget chNameLayerPrinter = RAPrinter.DrawChannelNameZeroPositionForPrint(1f, sh, 1200, false))
                            {
                                ds.Transform = Matrix3x2.CreateRotation(radian, new Vector2(PreviewX / scale, topSpaceText)) * scaleMatrix;
                                ds.DrawImage(chNameLayerPrinter, PreviewX / scale - (float)chNameLayerPrinter.Size.Width, topSpaceText);
                                PreviewX += (float)chNameLayerPrinter.Size.Height * scale;
                            }
                            break;
                        default:
                            break;
                    }
                }

                {
                    // A 1725 by 1202 layer is filled with the grid pattern from x 3, turned like
                    // the text layers, and drawn at PreviewX / scale - 1725 so its right edge
                    // meets the pivot. After the squeeze it spans about 961 units from PreviewX.
                    if (device != null)
                    {
                        using (CanvasRenderTarget graphLayerPrinter = new CanvasRenderTarget(device, width, height, Constant.Dpi))
                        {
                            using (CanvasDrawingSession imageLayerPrinter = graphLayerPrinter.CreateDrawingSession())
                            {
                                using (var gridBrush = RAPrinter.CreateGridPatternBrush(
                                    device, 1, MainViewModel.PrintGridPattern, MainViewModel.GraphSetting, null))
                                {
                                    imageLayerPrinter.FillRectangle(3, 0, width, height, gridBrush);
                                    imageLayerPrinter.Flush();
                                }
                            }
                            ds.Transform = Matrix3x2.CreateRotation(radian, new Vector2(PreviewX / scale, topSpaceGraph)) * scaleMatrix;
                            // PreviewX is not advanced here. The annotation, status line, marks,
                            // time labels and page number below are all placed over the grid,
                            // starting at PreviewX.
                            ds.DrawImage(graphLayerPrinter, PreviewX / scale - reductWidth, topSpaceGraph);
                        }
                    }

                }

                //備考
                if (MainViewModel.PrintAnnotationTextEnable)
                {
                    // sb still holds the header lines, so it is cleared first.
                    sb.Clear();
                    foreach (string line in MainViewModel.PrintAnnotationViewModel.PrintTextList)
                    {
                        sb.AppendLine(line);
                    }
                    using (CanvasRenderTarget textLayerPrinter = RAPrinter.DrawTextForPrint(1, sb.ToString(), 1200, true))
                    {
                        ds.Transform = Matrix3x2.CreateRotation(radian, new Vector2(PreviewX / scale, topSpaceText)) * scaleMatrix;
                        ds.DrawImage(textLayerPrinter, PreviewX / scale - (float)textLayerPrinter.Size.Width, topSpaceText);
                    }
                }

                //文字列プリンタ
                PrinterRecordParameter prp;
                // The recorder settings for the status line follow the same replay-or-live choice
                // as InitializeAtShowDialog.
                if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                {
                    prp = MainViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter;
                }
                else
                {
                    prp = MainViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter;
                }
                // Builds the one-line status text from the print options, the stored start date,
                // the record name and the sampling time.
                string line1PrinterText = RAPrinter.GetNotIndepenteceText(
                MainViewModel.PrintDateEnable,
              MainViewModel.PrintRecordNameEnable,
              MainViewModel.PrintDateRecordNamePrintingLocation,
              MainViewModel.PrintDataSpeedPrintingLocation,
              DateTimeToString.GetString(dateTime, DateTimeToString.DisplayUpTo.Seconds),
              recordDataInfo.Name,

              MainViewModel.PrintDataSpeedType,
              samplingTime,
              prp.AnySpeedActive,
              MainViewModel.SamplingDisplayMode,
              MainViewModel.DisplayRateX_Num,
              MainViewModel.DisplayRateX_Den);

                using (CanvasRenderTarget textLayerPrinter = RAPrinter.DrawTextForPrint(1, line1PrinterText, 1200, true))
                {
                    ds.Transform = Matrix3x2.CreateRotation(radian, new Vector2(PreviewX / scale, topSpaceText)) * scaleMatrix;
                    ds.DrawImage(textLayerPrinter, PreviewX / scale - (float)textLayerPrinter.Size.Width, topSpaceText);
                }

                //トリガマーク
                if (MainViewModel.PrintTriggerMarkEnable)
                {
                    // Marks are not turned; only the 0.8 squeeze applies. The x value PreviewX /
                    // scale + 350 lands at PreviewX + 280 on screen, and + 750 lands at PreviewX +
                    // 600. The shape sits 10 units above its label's row.
                    ds.Transform = scaleMatrix;
                    //トリガマーク（①位置）
                    ds.DrawGeometry(MainViewModel.PrintMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), PreviewX / scale + 350f, (MainViewModel.PrintTriggerMarkPrintingLocation) * Constant.PrintLineSpacing - 10 + topSpaceText, Windows.UI.Colors.Black);
                    ds.FillGeometry(MainViewModel.PrintMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), PreviewX / scale + 350f, (MainViewModel.PrintTriggerMarkPrintingLocation) * Constant.PrintLineSpacing - 10 + topSpaceText, Windows.UI.Colors.Black);
                    ds.DrawTextLayout(MainViewModel.TrgTextLayoutForPrint, PreviewX / scale + 7f + 350f, MainViewModel.PrintTriggerMarkPrintingLocation * Constant.PrintLineSpacing + topSpaceText, Windows.UI.Colors.Black);

                    //トリガマーク（②位置）
                    ds.DrawGeometry(MainViewModel.PrintMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), PreviewX / scale + 750f, (MainViewModel.PrintTriggerMarkPrintingLocation) * Constant.PrintLineSpacing - 10 + topSpaceText, Windows.UI.Colors.Black);
                    ds.FillGeometry(MainViewModel.PrintMarkGeometry.Transform(Matrix3x2.CreateScale(1.25f, 0.8f)), PreviewX / scale + 750f, (MainViewModel.PrintTriggerMarkPrintingLocation) * Constant.PrintLineSpacing - 10 + topSpaceText, Windows.UI.Colors.Black);
                    ds.DrawTextLayout(MainViewModel.MarkTextLayoutForPrint, PreviewX / scale + 7f + 750f, MainViewModel.PrintTriggerMarkPrintingLocation * Constant.PrintLineSpacing + topSpaceText, Windows.UI.Colors.Black);
                }

                if (MainViewModel.PrintXAxsisEnable) //時刻印字（横軸の数値）
                {
                    CanvasTextFormat format = new CanvasTextFormat()
                    {
                        FontSize = Constant.PrintFontSize,
                        FontFamily = Constant.PrintFontFamily,
                        FontWeight = Constant.PrintFontWeight,
                        LineSpacing = Constant.PrintLineSpacing
                    };
                    using (CanvasTextFormat pf = format)
                    {
                        String scaleString = string.Empty;

                        ds.Transform = scaleMatrix;
                        // Places a label every 500 sample points while below height: i = 0, 500
                        // and 1000 for height 1202. Each label sits 0.8 * i right of PreviewX on
                        // screen.
                        for (int i = 0; i < height; i += 500)
                        {
                            scaleString = GetXAxisScaleString(MainViewModel.YTXAxisNotation, samplingTime, i, dateTime);
                            ds.DrawText(scaleString, PreviewX / scale + i, MainViewModel.PrintXAxisPrintingLocation * Constant.PrintLineSpacing + topSpaceText, Windows.UI.Colors.Black, pf);
                        }
                    }
                }

                // The page number uses PreviewX, the grid height and the 0.8 factor taken from the
                // scale matrix.
                RAPrinter.DrawPageNo(ds, 1, 0, MainViewModel.PrintPageNumber, MainViewModel.PrintPageNumberPrintingLocation, PreviewX, height, scaleMatrix.M11, true);
            }
            // Canvas 1 width is the columns before the grid, plus the 961-unit grid, plus 3. For
            // example, if the columns before the grid take 120 units, the width is 120 + 961 + 3 =
            // 1084.
            PreviewWidth = PreviewX + reductHeight + 3;


            // The footer targets are as wide as the device's largest bitmap, the same limit
            // DrawYAxisForPrintAll uses as the length of each scale column.
            Preview2Render = new CanvasRenderTarget(device, (float)device.MaximumBitmapSizeInPixels, 1740, Constant.Dpi);
            Preview3Render = new CanvasRenderTarget(device, (float)device.MaximumBitmapSizeInPixels, 1740, Constant.Dpi);

            if (MainViewModel.PrintFooterScaleEnable)
            {
                // Returns two scale layers: the first goes to canvas 2 and the second to canvas 3.
                // Each is disposed right after it is drawn.
                var footerImages = DrawYAxisForPrintAll(device, 1, sh, device.MaximumBitmapSizeInPixels, false);

                using (CanvasDrawingSession ds = Preview2Render.CreateDrawingSession())
                {
                    ds.Transform = Matrix3x2.CreateRotation(radian, new Vector2(0, topSpaceText)) * scaleMatrix;
                    ds.DrawImage(footerImages[0], -(float)footerImages[0].Size.Width, topSpaceText);
                    // PreviewY takes the on-screen width of the layer. On canvas 3 it is reset to
                    // the second layer's width, so the footer text starts after that layer.
                    PreviewY = (float)footerImages[0].Size.Height * scale;
                    footerImages[0].Dispose();
                }
                // Canvas 2 width is the first layer's squeezed height plus 3. With the footer
                // scale off it is 0, and the target is released at the end.
                Preview2Width = PreviewY + 3;


                using (CanvasDrawingSession ds = Preview3Render.CreateDrawingSession())
                {
                    ds.Transform = Matrix3x2.CreateRotation(radian, new Vector2(0, topSpaceText)) * scaleMatrix;
                    ds.DrawImage(footerImages[1], -(float)footerImages[1].Size.Width, topSpaceText);
                    PreviewY = (float)footerImages[1].Size.Height * scale;
                    footerImages[1].Dispose();
                }
            }
            else
            {
                Preview2Width = 0;
            }

            //フッタ
            using (CanvasDrawingSession ds = Preview3Render.CreateDrawingSession())
            {
                if (MainViewModel.PrintFooterTextEnable)
                {
                    sb.Clear();
                    foreach (string line in MainViewModel.PrintFooterViewModel.PrintTextList)
                    {
                        sb.AppendLine(line);
                    }
                    using (CanvasRenderTarget textLayerPrinter = RAPrinter.DrawTextForPrint(1, sb.ToString(), 1200, false))
                    {
                        // The extra 3 units are added before the squeeze, which leaves a gap of
                        // about 2.4 units on screen after the scale.
                        ds.Transform = Matrix3x2.CreateRotation(radian, new Vector2(PreviewY / scale + 3, topSpaceText)) * scaleMatrix;
                        ds.DrawImage(textLayerPrinter, PreviewY / scale - (float)textLayerPrinter.Size.Width + 3, topSpaceText);
                        PreviewY += (float)textLayerPrinter.Size.Height * scale;
                    }
                }
            }

            // Canvas 3 fills out a total width of 2425 unless its own content is wider. For
            // example, PreviewWidth 1084 and Preview2Width 300 give max(1041, PreviewY).
            Preview3Width = Math.Max(2425 - PreviewWidth - Preview2Width, PreviewY);
            // A target whose width is zero is released here, so its Draw handler only clears the
            // canvas.
            if (PreviewWidth == 0)
            { Preview1Render.Dispose(); Preview1Render = null; }
            if (Preview2Width == 0)
            { Preview2Render.Dispose(); Preview2Render = null; }
            if (Preview3Width == 0)
            { Preview3Render.Dispose(); Preview3Render = null; }
        }

        /// <summary>
        /// Draws the target's left part up to PreviewWidth at full height, then releases it. A
        /// later Draw event only clears to white until MakePreview builds a new target.
        /// </summary>
        public void Preview_Draw(CanvasControl sender, CanvasDrawEventArgs args)
        {
            args.DrawingSession.Clear(Windows.UI.Colors.White);
            if (Preview1Render != null)
            {
                args.DrawingSession.DrawImage(Preview1Render, 0, 0, new Rect(0, 0, PreviewWidth, 1740));
                Preview1Render.Dispose(); Preview1Render = null;
            }
        }
        /// <summary>
        /// Same one-shot pattern as Preview_Draw, using the first footer scale target and
        /// Preview2Width.
        /// </summary>
        public void Preview2_Draw(CanvasControl sender, CanvasDrawEventArgs args)
        {

            args.DrawingSession.Clear(Windows.UI.Colors.White);
            if (Preview2Render != null)
            {
                args.DrawingSession.DrawImage(Preview2Render, 0, 0, new Rect(0, 0, Preview2Width, 1740));
                Preview2Render.Dispose(); Preview2Render = null;
            }
        }
        /// <summary>
        /// Same one-shot pattern, using the target that holds the second scale layer and the footer
        /// text, clipped to Preview3Width.
        /// </summary>
        public void Preview3_Draw(CanvasControl sender, CanvasDrawEventArgs args)
        {
            args.DrawingSession.Clear(Windows.UI.Colors.White);
            if (Preview3Render != null)
            {
                args.DrawingSession.DrawImage(Preview3Render, 0, 0, new Rect(0, 0, Preview3Width, 1740));
                Preview3Render.Dispose(); Preview3Render = null;
            }
        }

        /// <summary>
        /// Picks the MainPageViewModel formatter for the chosen notation. Time and Date pass the
        /// sampling time, and Date also passes the start dateTime; Point passes only the sample
        /// number. Any other value returns an empty string.
        /// </summary>
        private string GetXAxisScaleString(MainPageViewModel.XAxisNotationEnum ytXAxisNotation, SamplingTime samplingTime, long samplePoint, DateTime dateTime)
        {
            string scaleString = string.Empty;
            switch (ytXAxisNotation)
            {
                case MainPageViewModel.XAxisNotationEnum.Time:
                    scaleString = MainPageViewModel.GetXAxisScaleString(samplingTime, samplePoint, 1);
                    break;
                case MainPageViewModel.XAxisNotationEnum.Date:
                    scaleString = MainPageViewModel.GetXAxisScaleString(samplingTime, samplePoint, 1, true, dateTime);
                    break;
                case MainPageViewModel.XAxisNotationEnum.Point:
                    scaleString = MainPageViewModel.GetXAxisScaleString(samplePoint);
                    break;
            }
            return scaleString;
        }

        /// <summary>
        /// Lays out Y-axis scale rows for the sheet's graph-area channels into two columns, each at
        /// most maxWidth long. It returns two targets cropped to the used length, which the caller
        /// owns and disposes.
        /// </summary>
        private CanvasRenderTarget[] DrawYAxisForPrintAll(CanvasDevice device, int scale, Sheet sheet, int maxWidth, bool transparentBackground)
        {
            // Each dictionary is one scale row holding at most one channel per area name. The
            // first row is created up front, so the list is never empty.
            var YTChList = new List<Dictionary<GraphSetting.AreaName, Channel>>();
            YTChList.Add(new Dictionary<GraphSetting.AreaName, Channel>());
            // YTチャート印字エリアのチャンネルを担当エリア名で分類
            foreach (var ch in sheet.DisplayChannels)
            {
                // Only visible channels are counted, and types 5 and 12 are left out. Only
                // channels assigned to a graph (G) area are grouped.
                if (ch != null && ch.Type != 5 && ch.Type != 12 && ch.ChannelVisibility)
                {
                    if (ch.AssignedArea != null && ch.AssignedArea.AreaType == GraphSetting.AreaType.G)
                    {
                        bool isRegistered = false;
                        // A channel goes into the first row that has no channel for its area yet;
                        // otherwise a new row is added. For example, A and B in area G1 and C in
                        // G2 give rows {G1: A, G2: C} and {G1: B}.
                        for (int i = 0; i < YTChList.Count; i++)
                        {
                            if (YTChList[i].ContainsKey(ch.AssignedAreaName) == false)
                            {
                                YTChList[i].Add(ch.AssignedAreaName, ch);
                                isRegistered = true;
                                break;
                            }
                        }
                        if (isRegistered == false)
                        {
                            var newCh = new Dictionary<GraphSetting.AreaName, Channel>();
                            newCh.Add(ch.AssignedAreaName, ch);
                            YTChList.Add(newCh);
                        }
                    }
                }
            }

            // The length used so far in each of the two columns, in DIPs.
            var heights = new float[2];

            var layers = new CanvasRenderTarget[]{
                                            new CanvasRenderTarget(device, Constant.PrintYTChartWidth, maxWidth, Constant.Dpi),
                                            new CanvasRenderTarget(device, Constant.PrintYTChartWidth, maxWidth, Constant.Dpi)
                                            };

            // count is shared across both columns, so the second column continues with the first
            // row that did not fit in the first column.
            int count = 0;
            for (int i = 0; i < layers.Length; i++)
            {
                // yチャートY軸の描画
                using (CanvasDrawingSession ds = layers[i].CreateDrawingSession())
                {
                    while (count < YTChList.Count)
                    {
                        // Each row is rendered and measured. If it would push the column past
                        // maxWidth, the loop stops and the same row is rendered again for the next
                        // column. Rows still left after the second column are not drawn.
                        using (CanvasRenderTarget yt = RAPrinter.DrawYAxisForOneRow(scale, YTChList[count].Values.ToList(), 1000, transparentBackground))
                        {
                            if ((heights[i] + yt.Size.Height) > maxWidth)
                                break;
                            ds.DrawImage(yt, 0, heights[i]);
                            heights[i] += (float)yt.Size.Height;
                            count++;
                        }

                    }
                }

            }

            // Only the used part of each column is copied into targets sized to heights, so the
            // caller's widths come from the content rather than from maxWidth.
            var destLayers = new CanvasRenderTarget[]{
                                            new CanvasRenderTarget(device, Constant.PrintYTChartWidth, heights[0], Constant.Dpi),
                                            new CanvasRenderTarget(device, Constant.PrintYTChartWidth, heights[1], Constant.Dpi)
                                            };
            // The copy is skipped for a column with nothing drawn in it.
            if (heights[0] > 0)
                destLayers[0].CopyPixelsFromBitmap(layers[0], 0, 0, 0, 0, Constant.PrintYTChartWidth, (int)heights[0]);
            if (heights[1] > 0)
                destLayers[1].CopyPixelsFromBitmap(layers[1], 0, 0, 0, 0, Constant.PrintYTChartWidth, (int)heights[1]);

            // The full-length work targets are released; only the cropped ones leave the method.
            foreach (var layer in layers)
            {
                layer.Dispose();
            }

            return destLayers;
        }
    }
}
