// Stand-in for Win2D's Microsoft.Graphics.Canvas.Brushes (Win2D.uwp 1.x): brushes that hold their
// settings; the stand-in's drawing session paints nothing with them.
using System;
using System.Numerics;
using Windows.UI;

namespace Microsoft.Graphics.Canvas.Brushes
{
    public interface ICanvasBrush
    {
    }

    public sealed class CanvasSolidColorBrush : ICanvasBrush, IDisposable
    {
        /// <summary>
        /// This stub discards the color; Win2D's brush keeps it in its Color property.
        /// </summary>
        public CanvasSolidColorBrush(ICanvasResourceCreator resourceCreator, Color color) { }

        public void Dispose() { }
    }

    public sealed class CanvasImageBrush : ICanvasBrush, IDisposable
    {
        public CanvasImageBrush(ICanvasResourceCreator resourceCreator, ICanvasImage image) => Image = image;

        public ICanvasImage Image { get; set; }

        public CanvasEdgeBehavior ExtendX { get; set; }

        public CanvasEdgeBehavior ExtendY { get; set; }

        public CanvasImageInterpolation Interpolation { get; set; }

        public Matrix3x2 Transform { get; set; } = Matrix3x2.Identity;

        public void Dispose() => Image = null;
    }
}
