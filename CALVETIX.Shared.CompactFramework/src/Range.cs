/*
 * Holds a mutable pair of double bounds, min and max, for tracking the extent of a set of values.
 */
using System;

namespace CALVETIX.Shared.CompactFramework
{
    public struct Range
    {
        /// <summary>
        /// Min starts at Double.MaxValue and max at Double.MinValue, so the first ordinary value
        /// compared against either bound replaces it; IsEmpty stays true until then.
        /// </summary>
        public static readonly Range Empty = new Range(Double.MaxValue, Double.MinValue);

        private Double min;
        private Double max;

        public Double Min
        {
            get { return min; }
            set { min = value; }
        }

        public Double Max
        {
            get { return max; }
            set { max = value; }
        }

        public Range(Double min, Double max)
        {
            this.min = min;
            this.max = max;
        }

        public Boolean IsEmpty()
        {
            if (this.min > this.max)
                return true;
            else
                return false;
        }
    }
}
