/*
 * Produces a black-and-white copy of a render target by thresholding each pixel. A pixel whose
 * brightest RGB channel is below 210 becomes black, and every other pixel becomes white.
 */
using Microsoft.Graphics.Canvas;
using System;
using System.Linq;
using Windows.UI;

namespace Omniace.Models
{
    class Dithering
    {
        public static CanvasRenderTarget CreateImageWithFloydSteinbergDithering(CanvasRenderTarget target)
        {
            // The output target is created on the source's device with the same size.
            var image = new CanvasRenderTarget(target, target.Size);

            var error = new float[][] { new float[(int)target.Size.Width + 1], new float[(int)target.Size.Width + 1] };

            var sourceColors = new Windows.UI.Color[(int)target.Size.Width * (int)target.Size.Height];
            var outputColors = new Windows.UI.Color[sourceColors.Length];

            var monochrome = new Windows.UI.Color[] { Colors.White };

            // GetPixelColors returns the pixels row by row, so index y * width + x addresses
            // column x of row y.
            sourceColors = target.GetPixelColors();

            for (int y = 0; y < target.Size.Height; y++)
            {
                for (int x = 0; x < target.Size.Width; x++)
                {
                    //2値化閾値
                    if (GetBrightness(sourceColors[y * (int)target.Size.Width + x]) < 210)
                    {
                        outputColors[y * (int)target.Size.Width + x] = Colors.Black;
                    }
                    else
                    {
                        outputColors[y * (int)target.Size.Width + x] = Colors.White;
                    }
                }
            }

            image.SetPixelColors(outputColors);

            return image;
        }

        static float GetBrightness(Windows.UI.Color c) => Math.Max(c.R, Math.Max(c.G, c.B));

    }


}
