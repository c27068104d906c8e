// Stand-in for Win2D's Microsoft.Graphics.Canvas.Text (Win2D.uwp 1.x). There is no font system
// behind it: a layout's bounds are estimated from the font size (half an em a character, 1.2 em a
// line) and no installed font family is known.
using System;
using Windows.Foundation;
using Windows.UI.Text;

namespace Microsoft.Graphics.Canvas.Text
{
    public enum CanvasHorizontalAlignment { Left = 0, Right = 1, Center = 2 }

    public enum CanvasVerticalAlignment { Center = 2 }

    public enum CanvasWordWrapping { Wrap = 0, NoWrap = 1 }

    public enum CanvasLineSpacingMode { Uniform = 1 }

    public enum CanvasTextDirection { TopToBottomThenRightToLeft = 4 }

    public enum CanvasTextTrimmingGranularity { Character = 1 }

    public sealed class CanvasTextFormat : IDisposable
    {
        public string FontFamily { get; set; } = "Segoe UI";
        public float FontSize { get; set; } = 20;
        public FontWeight FontWeight { get; set; } = FontWeights.Normal;
        public float LineSpacing { get; set; }
        public CanvasLineSpacingMode LineSpacingMode { get; set; }
        public CanvasHorizontalAlignment HorizontalAlignment { get; set; }
        public CanvasVerticalAlignment VerticalAlignment { get; set; }
        public CanvasWordWrapping WordWrapping { get; set; }
        public CanvasTextDirection Direction { get; set; }
        public CanvasTextTrimmingGranularity TrimmingGranularity { get; set; }

        public static string[] GetSystemFontFamilies() => Array.Empty<string>();

        public void Dispose() { }
    }

    public sealed class CanvasTextLayout : IDisposable
    {
        private readonly string text;
        private readonly float fontSize, requestedWidth;

        public CanvasTextLayout(ICanvasResourceCreator resourceCreator, string textString, CanvasTextFormat textFormat, float requestedWidth, float requestedHeight)
        {
            text = textString ?? string.Empty;
            fontSize = textFormat.FontSize;
            this.requestedWidth = requestedWidth;
            WordWrapping = textFormat.WordWrapping;
        }

        public CanvasWordWrapping WordWrapping { get; set; }

        public Rect LayoutBounds
        {
            get
            {
                double width = text.Length * fontSize * 0.5;
                int lines = 1;
                if (WordWrapping == CanvasWordWrapping.Wrap && requestedWidth > 0 && width > requestedWidth)
                {
                    lines = (int)Math.Ceiling(width / requestedWidth);
                    width = requestedWidth;
                }
                return new Rect(0, 0, width, lines * fontSize * 1.2);
            }
        }

        /// <summary>
        /// DrawBounds is the same rectangle as LayoutBounds in this stub; in Win2D it is the ink
        /// extent of the drawn glyphs, which can differ from the layout box.
        /// </summary>
        public Rect DrawBounds => LayoutBounds;

        /// <summary>
        /// Dispose does nothing here; Win2D's layout releases native text resources.
        /// </summary>
        public void Dispose() { }
    }
}
