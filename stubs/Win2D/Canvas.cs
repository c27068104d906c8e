// Stand-in for Win2D's Microsoft.Graphics.Canvas namespace (Win2D.uwp 1.x), a renderer: plain
// types with the members the app calls. Bitmaps keep their pixels (set, copied, cleared, read,
// loaded and saved through Windows.Graphics.Imaging); the drawing calls draw nothing.
using System;
using System.Numerics;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.ApplicationModel;
using Windows.Foundation;
using Windows.Graphics;
using Windows.Graphics.Imaging;
using Windows.Storage.Streams;
using Windows.UI;
using Microsoft.Graphics.Canvas.Brushes;
using Microsoft.Graphics.Canvas.Geometry;
using Microsoft.Graphics.Canvas.Text;

namespace Microsoft.Graphics.Canvas
{
    /// <summary>What Win2D resources are made with: a device, a control, a bitmap or a drawing session.</summary>
    public interface ICanvasResourceCreator
    {
    }

    /// <summary>What can be drawn as an image or be an effect's source.</summary>
    public interface ICanvasImage
    {
    }

    public enum CanvasAntialiasing { Aliased = 1 }

    public enum CanvasBitmapFileFormat { Png = 2 }

    public enum CanvasEdgeBehavior { Wrap = 1 }

    public enum CanvasImageInterpolation { NearestNeighbor = 0, HighQualityCubic = 5 }

    public sealed class CanvasDevice : ICanvasResourceCreator
    {
        private static readonly CanvasDevice shared = new CanvasDevice();

        public static CanvasDevice GetSharedDevice() => shared;

        /// <summary>The texture size limit of a Direct3D feature level 11 device.</summary>
        public int MaximumBitmapSizeInPixels => 16384;
    }

    public sealed class CanvasCommandList : ICanvasImage
    {
    }

    public class CanvasBitmap : ICanvasImage, ICanvasResourceCreator, IDisposable
    {
        private readonly int widthInPixels, heightInPixels;
        private readonly float dpi;
        private byte[] pixels; // BGRA, made on first write

        internal CanvasBitmap(float width, float height, float dpi)
        {
            this.dpi = dpi;
            widthInPixels = (int)Math.Round(width * dpi / 96);
            heightInPixels = (int)Math.Round(height * dpi / 96);
        }

        internal float Dpi => dpi;

        public Size Size => new Size(widthInPixels * 96.0 / dpi, heightInPixels * 96.0 / dpi);

        public Rect Bounds => new Rect(new Point(0, 0), Size);

        public SizeInt32 SizeInPixels => new SizeInt32 { Width = widthInPixels, Height = heightInPixels };

        private byte[] Pixels => pixels ??= new byte[widthInPixels * heightInPixels * 4];

        public static async Task<CanvasBitmap> LoadAsync(ICanvasResourceCreator resourceCreator, IRandomAccessStream stream)
        {
            var decoder = await BitmapDecoder.CreateAsync(stream);
            var data = await decoder.GetPixelDataAsync(BitmapPixelFormat.Bgra8, BitmapAlphaMode.Premultiplied, new BitmapTransform(),
                ExifOrientationMode.IgnoreExifOrientation, ColorManagementMode.DoNotColorManage);
            var dpi = (float)decoder.DpiX;
            var bitmap = new CanvasBitmap(decoder.PixelWidth * 96f / dpi, decoder.PixelHeight * 96f / dpi, dpi);
            bitmap.SetPixelBytes(data.DetachPixelData());
            return bitmap;
        }

        /// <summary>Loads a file of the app package; the name is relative to the install folder.</summary>
        public static async Task<CanvasBitmap> LoadAsync(ICanvasResourceCreator resourceCreator, string fileName)
        {
            var file = await Package.Current.InstalledLocation.GetFileAsync(fileName);
            using (var stream = await file.OpenReadAsync())
                return await LoadAsync(resourceCreator, stream);
        }

        /// <summary>
        /// The format is ignored and PNG is always written; Win2D encodes the format asked for.
        /// </summary>
        public async Task SaveAsync(IRandomAccessStream stream, CanvasBitmapFileFormat fileFormat)
        {
            var encoder = await BitmapEncoder.CreateAsync(BitmapEncoder.PngEncoderId, stream);
            encoder.SetPixelData(BitmapPixelFormat.Bgra8, BitmapAlphaMode.Premultiplied, (uint)widthInPixels, (uint)heightInPixels, dpi, dpi, Pixels);
            await encoder.FlushAsync();
        }

        /// <summary>
        /// An array of any length is taken, copying only what fits; Win2D throws unless it matches
        /// the bitmap's size.
        /// </summary>
        public void SetPixelBytes(byte[] valueElements) => Array.Copy(valueElements, Pixels, Math.Min(valueElements.Length, Pixels.Length));

        /// <summary>Copies the BGRA bytes of a rectangle into the buffer, row after row.</summary>
        public void GetPixelBytes(IBuffer buffer, int left, int top, int width, int height)
        {
            var rows = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
                if (pixels != null) Array.Copy(pixels, ((top + y) * widthInPixels + left) * 4, rows, y * width * 4, width * 4);
            rows.CopyTo(0, buffer, 0, Math.Min(rows.Length, (int)buffer.Capacity));
            buffer.Length = (uint)Math.Min(rows.Length, (int)buffer.Capacity);
        }

        public Color[] GetPixelColors() => GetPixelColors(0, 0, widthInPixels, heightInPixels);

        public Color[] GetPixelColors(int left, int top, int width, int height)
        {
            var colors = new Color[width * height];
            if (pixels == null) return colors;
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int i = ((top + y) * widthInPixels + left + x) * 4;
                    colors[y * width + x] = Color.FromArgb(pixels[i + 3], pixels[i + 2], pixels[i + 1], pixels[i]);
                }
            return colors;
        }

        /// <summary>
        /// A short or long array is taken as in SetPixelBytes, where Win2D throws.
        /// </summary>
        public void SetPixelColors(Color[] colors)
        {
            var bytes = Pixels;
            for (int i = 0; i < colors.Length && i * 4 < bytes.Length; i++)
            {
                bytes[i * 4] = colors[i].B; bytes[i * 4 + 1] = colors[i].G; bytes[i * 4 + 2] = colors[i].R; bytes[i * 4 + 3] = colors[i].A;
            }
        }

        public void CopyPixelsFromBitmap(CanvasBitmap otherBitmap) =>
            CopyPixelsFromBitmap(otherBitmap, 0, 0, 0, 0, otherBitmap.widthInPixels, otherBitmap.heightInPixels);

        public void CopyPixelsFromBitmap(CanvasBitmap otherBitmap, int destX, int destY, int sourceRectLeft, int sourceRectTop, int sourceRectWidth, int sourceRectHeight)
        {
            var source = otherBitmap.GetPixelColors(sourceRectLeft, sourceRectTop, sourceRectWidth, sourceRectHeight);
            var bytes = Pixels;
            for (int y = 0; y < sourceRectHeight; y++)
                for (int x = 0; x < sourceRectWidth; x++)
                {
                    int i = ((destY + y) * widthInPixels + destX + x) * 4;
                    var c = source[y * sourceRectWidth + x];
                    bytes[i] = c.B; bytes[i + 1] = c.G; bytes[i + 2] = c.R; bytes[i + 3] = c.A;
                }
        }

        internal void Fill(Color color)
        {
            var bytes = Pixels;
            for (int i = 0; i < bytes.Length; i += 4)
            {
                bytes[i] = color.B; bytes[i + 1] = color.G; bytes[i + 2] = color.R; bytes[i + 3] = color.A;
            }
        }

        /// <summary>
        /// Later calls see a new all-zero buffer instead of Win2D's ObjectDisposedException.
        /// </summary>
        public void Dispose() => pixels = null;
    }

    public sealed class CanvasRenderTarget : CanvasBitmap
    {
        public CanvasRenderTarget(ICanvasResourceCreator resourceCreator, float width, float height, float dpi) : base(width, height, dpi)
        {
        }

        /// <summary>
        /// Only a bitmap lends its DPI here, and any other creator gives 96, where Win2D uses the
        /// creator's own DPI.
        /// </summary>
        public CanvasRenderTarget(ICanvasResourceCreator resourceCreator, Size size)
            : base((float)size.Width, (float)size.Height, (resourceCreator as CanvasBitmap)?.Dpi ?? 96)
        {
        }

        public CanvasDrawingSession CreateDrawingSession() => new CanvasDrawingSession(this);
    }

    public sealed class CanvasActiveLayer : IDisposable
    {
        public void Dispose()
        {
        }
    }

    /// <summary>Draws nothing: Clear fills a render target's pixels, the other calls are dropped.</summary>
    public sealed class CanvasDrawingSession : ICanvasResourceCreator, IDisposable
    {
        private readonly CanvasRenderTarget target;

        internal CanvasDrawingSession(CanvasRenderTarget target) => this.target = target;

        public Matrix3x2 Transform { get; set; } = Matrix3x2.Identity;

        public CanvasAntialiasing Antialiasing { get; set; }

        public void Clear(Color color) => target?.Fill(color);

        public void Clear(Vector4 color) => Clear(Color.FromArgb((byte)(color.W * 255), (byte)(color.X * 255), (byte)(color.Y * 255), (byte)(color.Z * 255)));

        public CanvasActiveLayer CreateLayer(float opacity, Rect clipRectangle) => new CanvasActiveLayer();

        public void DrawLine(float x1, float y1, float x2, float y2, Color color) { }
        public void DrawLine(float x1, float y1, float x2, float y2, Color color, float strokeWidth) { }
        public void DrawLine(float x1, float y1, float x2, float y2, ICanvasBrush brush) { }
        public void DrawLine(float x1, float y1, float x2, float y2, ICanvasBrush brush, float strokeWidth) { }

        public void DrawRectangle(Rect rect, Color color) { }
        public void DrawRectangle(float x, float y, float w, float h, Color color) { }
        public void DrawRectangle(float x, float y, float w, float h, Color color, float strokeWidth) { }
        public void DrawRoundedRectangle(float x, float y, float w, float h, float radiusX, float radiusY, Color color) { }
        public void FillRectangle(float x, float y, float w, float h, Color color) { }
        public void FillRectangle(float x, float y, float w, float h, ICanvasBrush brush) { }
        public void DrawCircle(float centerX, float centerY, float radius, Color color, float strokeWidth) { }

        public void DrawGeometry(CanvasGeometry geometry, Color color, float strokeWidth) { }
        public void DrawGeometry(CanvasGeometry geometry, Color color, float strokeWidth, CanvasStrokeStyle strokeStyle) { }
        public void DrawGeometry(CanvasGeometry geometry, ICanvasBrush brush, float strokeWidth, CanvasStrokeStyle strokeStyle) { }
        public void DrawGeometry(CanvasGeometry geometry, float x, float y, Color color) { }
        public void DrawGeometry(CanvasGeometry geometry, float x, float y, Color color, float strokeWidth) { }
        public void FillGeometry(CanvasGeometry geometry, Color color) { }
        public void FillGeometry(CanvasGeometry geometry, ICanvasBrush brush) { }
        public void FillGeometry(CanvasGeometry geometry, float x, float y, Color color) { }
        public void DrawCachedGeometry(CanvasCachedGeometry geometry, float x, float y, Color color) { }

        public void DrawText(string text, float x, float y, Color color, CanvasTextFormat format) { }
        public void DrawTextLayout(CanvasTextLayout textLayout, float x, float y, Color color) { }

        public void DrawImage(ICanvasImage image) { }
        public void DrawImage(ICanvasImage image, float x, float y) { }
        public void DrawImage(ICanvasImage image, float x, float y, Rect sourceRectangle) { }
        public void DrawImage(ICanvasImage image, Rect dest, Rect source, float opacity, CanvasImageInterpolation interpolation) { }

        public void Flush() { }

        public void Dispose() { }
    }
}
