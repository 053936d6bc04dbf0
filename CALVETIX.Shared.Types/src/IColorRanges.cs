using System.Collections.Generic;
using System.Drawing;

namespace CALVETIX.Shared.Types {

    /// <summary>
    /// Ordered list of colour bands mapping a numeric value to a colour.
    /// </summary>
    public interface IColorRanges : IList<IColorRangeDefinition> {

        /// <summary>
        /// Sets or gets the color interpolation mode between the ranges.
        /// </summary>
        ColorRangeInterpolationMode InterpolationMode { get; set; }

        double MaxValue { get; }

        double MinValue { get; }

        void Add(double key, Color value);

        /// <summary>
        /// Orders the bands, presumably by RangeStart, before value lookups.
        /// </summary>
        void Sort();

        Color GetColorForValue(double value);
    }
}
