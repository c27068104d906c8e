using System;
using Windows.UI;

namespace Omniace.Models
{
    /// <summary>
    /// A colour as hue (0-360 degrees), saturation, value and alpha (0-1 each), as made by
    /// ColorExtension.ToHSV; the charts dim a channel colour by scaling V and turn it back with ToRGB.
    /// </summary>
    public struct HSVColor
    {
        public float H;
        public float S;
        public float V;
        public float A;

        public Color ToRGB()
        {
            float v = Math.Clamp(V, 0f, 1f);
            float s = Math.Clamp(S, 0f, 1f);
            float h = ((H % 360f) + 360f) % 360f / 60f;
            int sector = (int)Math.Floor(h) % 6;
            float f = h - (float)Math.Floor(h);
            float p = v * (1f - s);
            float q = v * (1f - s * f);
            float t = v * (1f - s * (1f - f));
            float r, g, b;
            switch (sector)
            {
                case 0: r = v; g = t; b = p; break;
                case 1: r = q; g = v; b = p; break;
                case 2: r = p; g = v; b = t; break;
                case 3: r = p; g = q; b = v; break;
                case 4: r = t; g = p; b = v; break;
                default: r = v; g = p; b = q; break;
            }
            return Color.FromArgb((byte)Math.Round(Math.Clamp(A, 0f, 1f) * 255f), (byte)Math.Round(r * 255f), (byte)Math.Round(g * 255f), (byte)Math.Round(b * 255f));
        }
    }
}
