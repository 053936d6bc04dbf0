namespace CALVETIX.IPEmotion.DataPool
{
    using Shared.Types;
    using Sys = System;
    using TimeVector = System.Collections.Generic.IReadOnlyList<double>;


    /// <summary>
    /// Defines a vector, which fills up another vector via a time vector.
    /// </summary>
    /// <remarks>
    ///  It uses 2 different time channels: One as key and one as value for the displayed vector, to represent it in an analog way
    ///  e.g. to measure the data loss between sent and received values.
    /// </remarks>
    ///   <b>
    /// If created via a constructor all these additional functions e.g. <siteref
    /// path="IPEmotionDataPool.NumericVector.MathAdd" /> and <siteref path="IPEmotionDataPool.NumericVector.DeriveSin" />
    /// are not available!
    /// <br />
    /// For using this function please use <siteref path="IPEmotionDataPool.NumericVectorGroup.AddCreateIndirectIndexedNumericVector" />
    /// in order to create the vector
    ///  </b>
    public sealed class IndirectIndexedNumericVectorOperationInterpolated : IndirectIndexedNumericVector
    {
        /// <summary>
        /// Internal constructor to create a new instance of the <see cref="IndirectIndexedNumericVectorOperationInterpolated"/> type.
        /// </summary>
        /// <param name="x">The NumericVectorIndirectIterator use as x-axis.</param>
        /// <param name="vector">The NumericVectorIterator used as vector.</param>
        /// <param name="relativeTime">The relative time iterator.</param>
        /// <param name="absoluteTime">The absolute time iterator.</param>
        /// <param name="round">True if round numbers; false otherwise.</param>
        internal IndirectIndexedNumericVectorOperationInterpolated(NumericVector x, NumericVector vector, NumericVector relativeTime, NumericVector absoluteTime, bool round)
            : base(x, vector, relativeTime, absoluteTime, round)
        {
        }

        /// <summary>
        /// Gets the value of the inner NumericVector at the given index.
        /// </summary>
        /// <param name="index">The current index.</param>
        /// <param name="innerIndex">The index of the NumericVector, from which the value is get.</param>
        /// <returns>The calculated value at this index.</returns>
        protected override double GetCurrentValueOfInnerNumericVector(int index, int innerIndex)
        {
            // When innerIndex is the last sample there is no following sample to interpolate
            // towards, so the base value is used unchanged.
            if (innerIndex + 1 >= this.relativeTimeChannel.Count)
            {
                return base.GetCurrentValueOfInnerNumericVector(index, innerIndex);
            }

            // The slope is the value step between two neighbouring samples divided by their time
            // gap, so it counts as a slope per second for any sample spacing.
            double valueDelta = (this.InnerNumericVector[innerIndex + 1] - this.InnerNumericVector[innerIndex])
                / this.GetTimeGap(innerIndex);
            double valueOrigin = this.InnerNumericVector[innerIndex];
            // Offset in relative seconds from the source sample to the target time point. Example:
            // source samples 10 at 2.0 s and 14 at 3.0 s, target at 2.25 s, gives 4 * 0.25 + 10 =
            // 11.
            double timeDelta = this.X.GetValueAsRelativeSeconds(index) - this.relativeTimeChannel[innerIndex];
            // Nothing clamps the offset, so a target time lying beyond the following sample
            // extrapolates past it.
            return (valueDelta * timeDelta) + valueOrigin;
        }

        /// <summary>
        /// Time gap in relative seconds from the inner sample to the next one. Two samples at the
        /// same time give 1, so the value step is used undivided, as in
        /// IndirectIndexedSignalOperationInterpolated.
        /// </summary>
        private double GetTimeGap(int innerIndex)
        {
            double timeGap = this.relativeTimeChannel[innerIndex + 1] - this.relativeTimeChannel[innerIndex];
            return timeGap > 0 ? timeGap : 1;
        }

        /// <summary>
        /// Gets the formatted value of the inner NumericVector at the given index.
        /// </summary>
        /// <param name="index">The current index.</param>
        /// <param name="innerIndex">The index of the NumericVector, from which the value is get.</param>
        /// <returns>The calculated value at this index, as a formatted string.</returns>
        protected override string GetFormattedValueOfInnerNumericVector(int index, int innerIndex)
        {
            // The formatted value is built from the interpolated value, so the text matches the
            // current value rather than a stored sample.
            double value = this.GetCurrentValueOfInnerNumericVector(index, innerIndex);
            return this.InnerNumericVector.FormatValue(value);
        }

        /// <summary>
        /// Gets the scaled value of the inner NumericVector at the given index.
        /// </summary>
        /// <param name="index">The current index.</param>
        /// <param name="innerIndex">The index of the NumericVector, from which the value is get.</param>
        /// <returns>The calculated value at this index.</returns>
        protected override double GetScaledValueOfInnerNumericVector(int index, int innerIndex)
        {
            // Same last-sample fallback as the current value, so the scaled value and the current
            // value agree at the end of the channel.
            if (innerIndex + 1 >= this.relativeTimeChannel.Count)
            {
                return base.GetScaledValueOfInnerNumericVector(index, innerIndex);
            }

            // Interpolates between scaled neighbours, so scaling happens before interpolation; for
            // a linear scaling this gives the same result as scaling afterwards.
            double valueDelta = (this.InnerNumericVector.GetScaledValue(innerIndex + 1) - this.InnerNumericVector.GetScaledValue(innerIndex))
                / this.GetTimeGap(innerIndex);
            double valueOrigin = this.InnerNumericVector.GetScaledValue(innerIndex);
            double timeDelta = this.X.GetValueAsRelativeSeconds(index) - this.relativeTimeChannel[innerIndex];
            return (valueDelta * timeDelta) + valueOrigin;
        }

        /// <summary>
        /// Gets the unscaled value of the inner NumericVector at the given index.
        /// </summary>
        /// <param name="index">The current index.</param>
        /// <param name="innerIndex">The index of the NumericVector, from which the value is get.</param>
        /// <returns>The calculated value at this index.</returns>
        protected override double GetUnscaledValueOfInnerNumericVector(int index, int innerIndex)
        {
            // Same last-sample fallback, applied here to unscaled values.
            if (innerIndex + 1 >= this.relativeTimeChannel.Count)
            {
                return base.GetUnscaledValueOfInnerNumericVector(index, innerIndex);
            }

            // Interpolates raw neighbours directly, so the result may lie between two values the
            // raw type can represent.
            double valueDelta = (this.InnerNumericVector.GetUnscaledValue(innerIndex + 1) - this.InnerNumericVector.GetUnscaledValue(innerIndex))
                / this.GetTimeGap(innerIndex);
            double valueOrigin = this.InnerNumericVector.GetUnscaledValue(innerIndex);
            double timeDelta = this.X.GetValueAsRelativeSeconds(index) - this.relativeTimeChannel[innerIndex];
            return (valueDelta * timeDelta) + valueOrigin;
        }

        /// <summary>
        /// Gets the binary value of the inner NumericVector at the given index.
        /// </summary>
        /// <param name="index">The current index.</param>
        /// <param name="innerIndex">The index of the NumericVector, from which the value is get.</param>
        /// <returns>The calculated value at this index.</returns>
        protected override byte[] GetBinaryElementOfInnerNumericVector(int index, int innerIndex)
        {
            // Because the desired behavior for operations is to work with scaled values,
            // we scale the binary element here back to a binary element.
            double value = this.GetCurrentValueOfInnerNumericVector(index, innerIndex);
            // The interpolated scaled value is converted back to the raw binary layout of the
            // inner vector.
            return this.InnerNumericVector.ConvertScaledValueToBinaryElement(value);
        }
    }
}
