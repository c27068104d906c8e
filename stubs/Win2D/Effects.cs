// Stand-in for Win2D's Microsoft.Graphics.Canvas.Effects (Win2D.uwp 1.x): effects hold their source;
// the stand-in's drawing session does not render them.
using System;

namespace Microsoft.Graphics.Canvas.Effects
{
    public sealed class GrayscaleEffect : ICanvasImage, IDisposable
    {
        public ICanvasImage Source { get; set; }

        public void Dispose() => Source = null;
    }

    public sealed class InvertEffect : ICanvasImage, IDisposable
    {
        public ICanvasImage Source { get; set; }

        public void Dispose() => Source = null;
    }
}
