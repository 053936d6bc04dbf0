/*
 * Inclusive numeric range with a tolerance check.
 */
namespace CALVETIX.Shared.Base
{
    using System;

    public class DoubleValueRange
    {
        private double minValue;
        private double maxValue;

        public double MinValue
        {
            get { return this.minValue; }
            set { this.minValue = value; }
        }

        public double MaxValue
        {
            get { return this.maxValue; }
            set { this.maxValue = value; }
        }

        public DoubleValueRange()
        {
        }

        public DoubleValueRange(double minMax)
        {
            this.MinValue = minMax;
            this.MaxValue = minMax;
        }

        public DoubleValueRange(double min, double max)
        {
            this.MinValue = min;
            this.MaxValue = max;
        }

        /// <summary>
        /// Widens both bounds by epsilonPrecent percent of the tested value's magnitude, not of the
        /// bounds. Example: for range 10 to 20, value 21 and 5 percent, the tolerance is 1.05, so
        /// 21 is in range. A value of 0 gets no tolerance.
        /// </summary>
        public bool IsValueInRange(double value, double epsilonPrecent)
        {
            double valueWithoutSign = Math.Abs((epsilonPrecent * value) / 100.0);

            if (value >= this.minValue - valueWithoutSign && value <= this.maxValue + valueWithoutSign)
            {
                return true;
            }

            return false;
        }
    }
}
