/*
 * Converts a color to HSV, with hue in degrees from 0 up to 360 and saturation, value and alpha
 * scaled to 0–1.
 */
using System.Linq;
using Windows.UI;

namespace Omniace.Models
{
    public static class ColorExtension
    {
        public static HSVColor ToHSV(this Color c)
        {
            float r = c.R / 255f;
            float g = c.G / 255f;
            float b = c.B / 255f;
            var cMax = Enumerable.Max(new float[] { r, g, b });
            var cMin = Enumerable.Min(new float[] { r, g, b });

            float h;
            if (cMax == cMin)
                h = 0;
            else if (cMax == r)
                h = (60f * (g - b) / (cMax - cMin) + 360f) % 360f;
            else if (cMax == g)
                h = 60f * (b - r) / (cMax - cMin) + 120f;
            else
                h = 60f * (r - g) / (cMax - cMin) + 240f;

            float s;
            // Black has no defined saturation, so it avoids dividing by zero.
            if (cMax == 0f)
                s = 0f;
            else
                s = (cMax - cMin) / cMax;

            float v = cMax;

            return new HSVColor { H = h, S = s, V = v, A = c.A / 255f };
        }
    }
}
