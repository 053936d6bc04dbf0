/*
 * Converts between System.Drawing colors and HSV, with hue in degrees and saturation and value as
 * fractions of one. ColorRanges uses the pair to blend two colors in HSV space.
 */
using System;
using System.Drawing;

namespace CALVETIX.Shared.Types
{
    public static class ColorConverter
    {
        public static void ColorToHSV(Color color, out double hue, out double saturation, out double value)
        {
            int max = Math.Max(color.R, Math.Max(color.G, color.B));
            int min = Math.Min(color.R, Math.Min(color.G, color.B));

            hue = color.GetHue();
            // Saturation is 1 - min/max, and black (max 0) gets 0 so nothing is divided by zero.
            // For example, (200,100,50) gives 1 - 50/200 = 0.75 and a value of 200/255, about
            // 0.78.
            saturation = (max == 0)
                ? 0
                : 1d - (1d * min / max);
            value = max / 255d;
        }

        public static Color ColorFromHSV(double hue, double saturation, double value)
        {
            // hi picks the 60-degree sector of the hue wheel and f the position inside it. Hue 90
            // gives hi 1 and f 0.5, while hue 360 wraps to sector 0.
            int hi = Convert.ToInt32(Math.Floor(hue / 60)) % 6;
            double f = hue / 60 - Math.Floor(hue / 60);

            // Value is scaled to 0..255 before p, q and t are derived, so each channel comes out
            // as an integer byte level.
            value = value * 255;
            int v = Convert.ToInt32(value);
            int p = Convert.ToInt32(value * (1 - saturation));
            int q = Convert.ToInt32(value * (1 - f * saturation));
            int t = Convert.ToInt32(value * (1 - (1 - f) * saturation));

            // Each sector places v (largest), p (smallest) and the rising t or falling q into R, G
            // and B, with alpha always 255.
            switch (hi)
            {
                case 0:
                    return Color.FromArgb(255, v, t, p);
                case 1:
                    return Color.FromArgb(255, q, v, p);
                case 2:
                    return Color.FromArgb(255, p, v, t);
                case 3:
                    return Color.FromArgb(255, p, q, v);
                case 4:
                    return Color.FromArgb(255, t, p, v);
                default:
                    return Color.FromArgb(255, v, p, q);
            }
        }
    }
}
