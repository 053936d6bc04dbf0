/*
 * Lightens or darkens a color by scaling each RGB channel by a signed fraction, clamping to 0–255.
 */
using System;

namespace CALVETIX.Visual.Controls.Instruments
{
    public static class ColorHelper
    {
        public static System.Drawing.Color DeriveColor(this System.Drawing.Color baseColor, double percent)
        {
            // For example, R=200 with percent 0.5 gives 300, clamped to 255; with -0.5 it gives
            // 100.
            var r = (int)Math.Round(Math.Min(Math.Max(0, baseColor.R + (baseColor.R * percent)), 255));
            var g = (int)Math.Round(Math.Min(Math.Max(0, baseColor.G + (baseColor.G * percent)), 255));
            var b = (int)Math.Round(Math.Min(Math.Max(0, baseColor.B + (baseColor.B * percent)), 255));
            // The result is opaque; the base color's alpha is not carried over.
            return System.Drawing.Color.FromArgb(r, g, b);
        }
    }
}
