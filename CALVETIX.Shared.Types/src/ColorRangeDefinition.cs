/*
 * Pairs a color with the value at which its range begins, as one breakpoint in a ColorRanges list.
 */
using System;
using System.Drawing;

namespace CALVETIX.Shared.Types
{
    public class ColorRangeDefinition : IColorRangeDefinition
    {
        public ColorRangeDefinition(Double rangeStart, Color color)
        {
            this.RangeStart = rangeStart;
            this.Color = color;
        }

        public Color Color { get; set; }

        public double RangeStart { get; set; }
    }
}
