/*
 * Maps a number to a color using a list of breakpoints ordered by RangeStart. GetColorForValue
 * finds the two breakpoints around the value and either returns the lower color or blends both in
 * RGB or HSV space, depending on InterpolationMode. The lookup and the Min/Max properties assume
 * ascending order, which IColorRanges.Sort arranges.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CALVETIX.Shared.Types
{
    public class ColorRanges: List<IColorRangeDefinition>,
        IColorRanges
    {
        #region IColorRanges Members

        public ColorRangeInterpolationMode InterpolationMode { get; set; }

        #endregion

        public ColorRanges()
        {
        }

        /// <summary>
        /// The last element holds the largest start only when the list is sorted, and an empty list
        /// reports 100 here and 0 for MinValue.
        /// </summary>
        public double MaxValue
        {
            get
            {
                return this.Count > 0 ?
                    this[this.Count - 1].RangeStart : 100;
            }
        }

        public double MinValue
        {
            get
            {
                return this.Count > 0 ?
                       this[0].RangeStart : 0;
            }
        }

        public void Add(Double rangeStart, Color color)
        {
            this.Add(new ColorRangeDefinition(rangeStart, color));
        }


        /// <summary>
        /// At least one entry is required, since this[0] is read first. Values at or below the
        /// first start get the first color, and values at or beyond the last start get the last
        /// color.
        /// </summary>
        public Color GetColorForValue(Double value)
        {
            double rangeStart = this[0].RangeStart;
            if (value <= rangeStart)
            {
                return this[0].Color;
            }
            for (int i = 1; i < this.Count; ++i)
            {
                if (this[i].RangeStart > value)
                {
                    if (this.InterpolationMode == ColorRangeInterpolationMode.RgbInterpolation ||
                        this.InterpolationMode == ColorRangeInterpolationMode.HslInterpolation)
                    {
                        double x1 = this[i - 1].RangeStart;
                        double x2 = this[i].RangeStart;
                        Color   c1 = this[i - 1].Color;
                        Color   c2 = this[i].Color;

                        // x1 <= value < x2 holds here, so dx lies in [0,1) and x2 - x1 is never
                        // zero. Starts 10 and 20 with value 15 give dx 0.5.
                        double dx = (value - x1) / (x2 - x1);

                        switch (this.InterpolationMode)
                        {
                            case ColorRangeInterpolationMode.RgbInterpolation:
                                int deltaR = c2.R - c1.R;
                                int deltaG = c2.G - c1.G;
                                int deltaB = c2.B - c1.B;

                                // Each channel moves linearly and is rounded, and clamping keeps
                                // it within 0..255. Red going from 0 to 200 at dx 0.5 gives 100.
                                int valueR = Math.Max(0, Math.Min(c1.R + (int)Math.Round(deltaR * dx), 255));
                                int valueG = Math.Max(0, Math.Min(c1.G + (int)Math.Round(deltaG * dx), 255));
                                int valueB = Math.Max(0, Math.Min(c1.B + (int)Math.Round(deltaB * dx), 255));
                                return Color.FromArgb(255, valueR, valueG, valueB);
                            case ColorRangeInterpolationMode.HslInterpolation:
                                // Hue: 0..360
                                double hue1, sat1, val1;
                                ColorConverter.ColorToHSV(c1, out hue1, out sat1, out val1);
                                double hue2, sat2, val2;
                                ColorConverter.ColorToHSV(c2, out hue2, out sat2, out val2);
                                // Hue is blended linearly between the two degree values without
                                // wrapping at 360. Hues 0 and 300 at dx 0.5 give 150.
                                double hue = hue1 + (hue2 - hue1) * dx;
                                double sat = sat1 + (sat2 - sat1) * dx;
                                double val = val1 + (val2 - val1) * dx;

                                return ColorConverter.ColorFromHSV(hue, sat, val);
                        }
                    }
                    // Any other interpolation mode returns the lower breakpoint's color, producing
                    // stepped bands.
                    return this[i - 1].Color;
                }
            }

            return this[this.Count - 1].Color;
        }

        #region ICollection Members

        /// <summary>
        /// This explicit interface implementation is reached only through IColorRanges. It sorts
        /// ascending by RangeStart, the order every lookup above depends on.
        /// </summary>
        void IColorRanges.Sort()
        {
            this.Sort((x, y) => x.RangeStart.CompareTo(y.RangeStart));
        }

        #endregion
    }
}
