/*
 * Prepares canvas images and text for output. Images can be written to a folder as PNG files, or
 * sent to the built-in printer. A screen capture for printing goes through grayscale and invert
 * effects, a scaled render, Floyd–Steinberg dithering and a rotated render before it is sent.
 * Chart images and annotation text go to the printer directly. Each print path except the screen
 * capture sets PrintStatus back to Waiting when it finishes. AnotationPrintStatus keeps a second
 * annotation print from starting while one is still running.
 */
using System;
using Windows.System.Display;
using Windows.UI.Core;
using Prism.Windows.Mvvm;
using Windows.Devices.Gpio;
using Omniace.Models;
using Windows.UI.Xaml;
using Windows.Foundation;
using Windows.Storage.Streams;
using System.Linq;
using System.Resources;
using Windows.ApplicationModel.Resources;
using Windows.Storage;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using UwpGBM;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using Windows.UI.Xaml.Automation.Peers;
using Windows.UI.Xaml.Controls;
using MathNet.Numerics.LinearAlgebra.Factorization;
using System.Linq.Expressions;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Windows.ApplicationModel.Core;
using Omniace.Views;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Effects;
using Windows.Graphics.Effects;
using Windows.UI;
using Windows.Media.Capture;
using Windows.UI.Xaml.Media.Imaging;
using Windows.Graphics.Imaging;
using System.Numerics;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        /// <summary>
        /// ファイルフォルダにデータを保存する
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="fileName"></param>
        /// <param name="image"></param>
        /// <returns></returns>
        public async Task SaveImageToFolder(string folderPath, string fileName, CanvasRenderTarget image)
        {
            // The folder is resolved from a full path, so folderPath must be absolute and must
            // already exist. The ".png" extension is appended to fileName, and an existing file
            // with the same name is replaced.
            var folder = await StorageFolder.GetFolderFromPathAsync(folderPath);
            var file = await folder.CreateFileAsyncRetry(fileName + ".png", CreationCollisionOption.ReplaceExisting);
            IRandomAccessStream randomAccessStream = await file.OpenAsync(FileAccessMode.ReadWrite, Windows.Storage.StorageOpenOptions.AllowReadersAndWriters);
            // The finally block disposes the stream even when SaveAsync throws, so a failed save
            // does not leave the file open.
            try
            {
                await image.SaveAsync(randomAccessStream, CanvasBitmapFileFormat.Png);
            }
            finally
            {
                // リソース管理
                randomAccessStream.Dispose();
            }
        }

        /// <summary>
        /// 画面イメージを印刷用に変換して印刷する
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        public async Task PrintScreenShot(CanvasRenderTarget image)
        {
            // scaleY makes the image exactly ScreenShotHeight tall. scaleX is scaleY × 10/8, which
            // stretches the width 25% more than the height. For example, if scaleY is 0.5, then
            // scaleX is 0.625.
            float scaleY = Constant.ScreenShotHeight / (float)image.Size.Height;
            float scaleX = scaleY * 10f / 8f;
            var scaled = new CanvasRenderTarget(image, (float)image.Size.Width * scaleX, (float)Constant.ScreenShotHeight, (float)Constant.Dpi);
            var dithered = new CanvasRenderTarget(image, (float)image.Size.Width * scaleX, (float)Constant.ScreenShotHeight, (float)Constant.Dpi);
            // The rotated target's height is the scaled image's width. After the rotation, the
            // screen's horizontal extent runs along the paper feed. The target's width is fixed at
            // PrintYTChartWidth.
            var rotated = new CanvasRenderTarget(image, Constant.PrintYTChartWidth, (float)scaled.Bounds.Width, (float)Constant.Dpi);

            // Grayscale is applied first and then inverted, so dark screen areas come out light
            // and light areas come out dark before dithering.
            var grayscale = new GrayscaleEffect { Source = image };
            var invert = new InvertEffect { Source = grayscale };
            using (var ds = scaled.CreateDrawingSession())
            {
                // The scale transform is set before DrawImage, so the effect chain is drawn
                // already resized into the scaled target.
                ds.Transform = Matrix3x2.CreateScale(scaleX, scaleY);
                ds.DrawImage(invert);
            }

            // The dithering step takes the scaled render and returns a new target, which dithered
            // now refers to.
            dithered = Dithering.CreateImageWithFloydSteinbergDithering(scaled);

            using (var ds = rotated.CreateDrawingSession())
            {
                // The target is cleared to white first, so any area the rotated image does not
                // cover prints blank.
                ds.Clear(Colors.White);
                var rotation = Matrix3x2.CreateRotation(1.5707964f);
                var translation = Matrix3x2.CreateTranslation(1584f, 0f);
                // The rotation is applied first and the translation second. The translation moves
                // the rotated image back into the target's visible area.
                ds.Transform = rotation * translation;
                ds.DrawImage(dithered);
            }

            // The rotated image's height is passed as the print length, so the feed matches the
            // image. The three targets are disposed only after the send completes.
            await this.MainControl.BuiltInPrinter.SendPrintImage(rotated, (int)(rotated.Size.Height), true, 1, Constant.PrinterEndMargin);
            dithered.Dispose();
            rotated.Dispose();
            scaled.Dispose();
        }

        public async void MakePrintImagexy()
        {
            var image = MakeXyPrintImage();
            // PrintStatus is set to Waiting, and the image disposed, only after this await
            // returns.
            await this.MainControl.BuiltInPrinter.SendPrintImage(image, (int)(image.Size.Height), true, 1, Constant.PrinterEndMargin);
            PrintStatus = PrintKeyStatusEnum.Waiting;
            image.Dispose();
        }

        public async void MakePrintImagefft()
        {
            var image = MakeFftPrintImage();
            await this.MainControl.BuiltInPrinter.SendPrintImage(image, (int)(image.Size.Height), true, 1, Constant.PrinterEndMargin);
            PrintStatus = PrintKeyStatusEnum.Waiting;
            image.Dispose();
        }

        /// <summary>
        /// 付帯情報を印刷
        /// </summary>
        /// <returns></returns>
        public async void PrintAnotationPage(PrintAnotationType type)
        {
            // When an annotation print is already running, the call returns at once without
            // printing.
            if (AnotationPrintStatus == true)
            {//すでに付帯情報印刷中
                return;
            }
            try
            {
                AnotationPrintStatus = true;
                string text = string.Empty;
                // PrinterEndMargin is the default length. Only the None case keeps it, together
                // with empty text.
                int length = Constant.PrinterEndMargin;
                switch (type)
                {
                    case PrintAnotationType.Header:
                        // Each list is joined with newlines into a single string. Monitor types
                        // use FeedLengthMonitor, and the Saisei types use FeedLengthSaisei.
                        text = string.Join(Environment.NewLine, PrintHeaderViewModel.PrintTextMonitorList);
                        length = FeedLengthMonitor;
                        break;
                    case PrintAnotationType.Anotation:
                        text = string.Join(Environment.NewLine, PrintAnnotationViewModel.PrintTextMonitorList);
                        length = FeedLengthMonitor;
                        break;
                    case PrintAnotationType.Footer:
                        text = string.Join(Environment.NewLine, PrintFooterViewModel.PrintTextMonitorList);
                        length = FeedLengthMonitor;
                        break;
                    case PrintAnotationType.HeaderSaisei:
                        text = string.Join(Environment.NewLine, PrintHeaderViewModel.PrintTextSaiseiList);
                        length = FeedLengthSaisei;
                        break;
                    case PrintAnotationType.AnotationSaisei:
                        text = string.Join(Environment.NewLine, PrintAnnotationViewModel.PrintTextSaiseiList);
                        length = FeedLengthSaisei;
                        break;
                    case PrintAnotationType.FooterSaisei:
                        text = string.Join(Environment.NewLine, PrintFooterViewModel.PrintTextSaiseiList);
                        length = FeedLengthSaisei;
                        break;
                    case PrintAnotationType.None:
                        break;
                }
                await this.MainControl.BuiltInPrinter.PrintText(text, length);
            }
            finally
            {
                // Both flags are reset in finally, so a PrintText failure does not leave further
                // annotation prints blocked.
                PrintStatus = PrintKeyStatusEnum.Waiting;
                AnotationPrintStatus = false;
            }
        }
    }
}
