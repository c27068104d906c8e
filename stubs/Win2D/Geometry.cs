// Stand-in for Win2D's Microsoft.Graphics.Canvas.Geometry (Win2D.uwp 1.x): geometry objects that
// the stand-in's drawing session accepts and does not draw, so they keep no shape.
using System;
using System.Numerics;

namespace Microsoft.Graphics.Canvas.Geometry
{
    public enum CanvasFigureLoop { Open = 0, Closed = 1 }

    public enum CanvasLineJoin { Bevel = 1 }

    public sealed class CanvasPathBuilder : IDisposable
    {
        public CanvasPathBuilder(ICanvasResourceCreator resourceCreator) { }

        public void BeginFigure(float x, float y) { }

        public void AddLine(float x, float y) { }

        public void EndFigure(CanvasFigureLoop figureLoop) { }

        public void Dispose() { }
    }

    public sealed class CanvasGeometry : IDisposable
    {
        private CanvasGeometry() { }

        public static CanvasGeometry CreatePath(CanvasPathBuilder pathBuilder) => new CanvasGeometry();

        public static CanvasGeometry CreatePolygon(ICanvasResourceCreator resourceCreator, Vector2[] points) => new CanvasGeometry();

        /// <summary>
        /// The matrix is ignored and a new empty geometry returned; Win2D gives the geometry
        /// transformed by it.
        /// </summary>
        public CanvasGeometry Transform(Matrix3x2 transformMatrix) => new CanvasGeometry();

        public void Dispose() { }
    }

    public sealed class CanvasCachedGeometry
    {
        private CanvasCachedGeometry() { }

        public static CanvasCachedGeometry CreateFill(CanvasGeometry geometry) => new CanvasCachedGeometry();
    }

    public sealed class CanvasStrokeStyle
    {
        public CanvasLineJoin LineJoin { get; set; }
    }
}
