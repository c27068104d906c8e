// Stand-in for Win2D's Microsoft.Graphics.Canvas.Effects (Win2D.uwp 1.x): effects hold their source;
// the stand-in's drawing session does not render them.
namespace Microsoft.Graphics.Canvas.Effects
{
    public sealed class GrayscaleEffect : ICanvasImage
    {
        public ICanvasImage Source { get; set; }
    }

    public sealed class InvertEffect : ICanvasImage
    {
        public ICanvasImage Source { get; set; }
    }
}
