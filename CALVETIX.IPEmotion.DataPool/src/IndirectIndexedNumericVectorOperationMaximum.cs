namespace CALVETIX.IPEmotion.DataPool
{
    using Shared.Types;
    using Sys = System;
    using TimeVector = System.Collections.Generic.IReadOnlyList<double>;

    /// <summary>
    /// Defines a vector, which fills up another vector via a time vector.
    /// The vector shows for each point the maximum value between the current point and the previous point,
    /// for which exists a corresponding value in the RelativeTimeChannel vector.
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
    public sealed class IndirectIndexedNumericVectorOperationMaximum : IndirectIndexedNumericVector
    {
        /// <summary>
        /// Internal constructor to create a new instance of the <see cref="IndirectIndexedNumericVectorOperationMaximum"/> type.
        /// </summary>
        /// <param name="x">The NumericVectorIndirectIterator use as x-axis.</param>
        /// <param name="vector">The NumericVectorIterator used as vector.</param>
        /// <param name="relativeTime">The relative time iterator.</param>
        /// <param name="absoluteTime">The absolute time iterator.</param>
        /// <param name="round">True if round numbers; false otherwise.</param>
        internal IndirectIndexedNumericVectorOperationMaximum(NumericVector x, NumericVector vector, NumericVector relativeTime, NumericVector absoluteTime, bool round)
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
            // The first point has no previous point to bound a range, so it takes the base value.
            if (index - 1 < 0)
            {
                return base.GetCurrentValueOfInnerNumericVector(index, innerIndex);
            }

            // The range starts at the source sample that crosses the previous target time and ends
            // at innerIndex, which matches this point.
            double x = this.X.GetValueAsRelativeSeconds(index - 1);
            int endIndex = this.relativeTimeChannel.IndexOf(x, SearchType.CrossingNext);

            // A negative result means the crossing search failed, and an index past Count has no
            // source sample; both fall back to the base value.
            if (endIndex < 0 || endIndex >= this.InnerNumericVector.Count)
            {
                return base.GetCurrentValueOfInnerNumericVector(index, innerIndex);
            }

            // Calculate the max value.
            int maxIndexDummy;
            // Only the maximum is needed here, so the index of that maximum is discarded.
            return InnerNumericVector.Maximum(endIndex, innerIndex, out maxIndexDummy);
        }

        /// <summary>
        /// Gets the formatted value of the inner NumericVector at the given index.
        /// </summary>
        /// <param name="index">The current index.</param>
        /// <param name="innerIndex">The index of the NumericVector, from which the value is get.</param>
        /// <returns>The calculated value at this index, as a formatted string.</returns>
        protected override string GetFormattedValueOfInnerNumericVector(int index, int innerIndex)
        {
            // The first point has no previous range, so the base formatted value is used.
            if (index - 1 < 0)
            {
                return base.GetFormattedValueOfInnerNumericVector(index, innerIndex);
            }

            double x = this.X.GetValueAsRelativeSeconds(index - 1);
            int endIndex = this.relativeTimeChannel.IndexOf(x, SearchType.CrossingNext);

            // Without a usable range start, the base formatted value is used.
            if (endIndex < 0 || endIndex >= this.InnerNumericVector.Count)
            {
                return base.GetFormattedValueOfInnerNumericVector(index, innerIndex);
            }

            // Calculate the max value.
            int maxIndex;
            InnerNumericVector.Maximum(endIndex, innerIndex, out maxIndex);

            // Formats the source sample where the maximum lies, so the text uses that sample's own
            // formatting; an out-of-range index falls back to the base value.
            if (maxIndex >= 0 && maxIndex < this.InnerNumericVector.Count)
            {
                return this.InnerNumericVector.GetFormattedValue(maxIndex);
            }

            return base.GetFormattedValueOfInnerNumericVector(index, innerIndex);
        }

        /// <summary>
        /// Gets the scaled value of the inner NumericVector at the given index.
        /// </summary>
        /// <param name="index">The current index.</param>
        /// <param name="innerIndex">The index of the NumericVector, from which the value is get.</param>
        /// <returns>The calculated value at this index.</returns>
        protected override double GetScaledValueOfInnerNumericVector(int index, int innerIndex)
        {
            // The first point has no previous range, so the base scaled value is used.
            if (index - 1 < 0)
            {
                return base.GetScaledValueOfInnerNumericVector(index, innerIndex);
            }

            double x = this.X.GetValueAsRelativeSeconds(index - 1);
            int endIndex = this.relativeTimeChannel.IndexOf(x, SearchType.CrossingNext);

            // Without a usable range start, the base scaled value is used.
            if (endIndex < 0 || endIndex >= this.InnerNumericVector.Count)
            {
                return base.GetScaledValueOfInnerNumericVector(index, innerIndex);
            }

            // Calculate the max value.
            int maxIndex;
            InnerNumericVector.Maximum(endIndex, innerIndex, out maxIndex);

            // Reads the scaled value of the sample holding the maximum, so the result is an actual
            // source sample.
            if (maxIndex >= 0 && maxIndex < this.InnerNumericVector.Count)
            {
                return this.InnerNumericVector.GetScaledValue(maxIndex);
            }

            return base.GetScaledValueOfInnerNumericVector(index, innerIndex);
        }

        /// <summary>
        /// Gets the unscaled value of the inner NumericVector at the given index.
        /// </summary>
        /// <param name="index">The current index.</param>
        /// <param name="innerIndex">The index of the NumericVector, from which the value is get.</param>
        /// <returns>The calculated value at this index.</returns>
        protected override double GetUnscaledValueOfInnerNumericVector(int index, int innerIndex)
        {
            // The first point has no previous range, so the base unscaled value is used.
            if (index - 1 < 0)
            {
                return base.GetUnscaledValueOfInnerNumericVector(index, innerIndex);
            }

            double x = this.X.GetValueAsRelativeSeconds(index - 1);
            int endIndex = this.relativeTimeChannel.IndexOf(x, SearchType.CrossingNext);

            // Without a usable range start, the base unscaled value is used.
            if (endIndex < 0 || endIndex >= this.InnerNumericVector.Count)
            {
                return base.GetUnscaledValueOfInnerNumericVector(index, innerIndex);
            }

            // Calculate the max value.
            int maxIndex;
            InnerNumericVector.Maximum(endIndex, innerIndex, out maxIndex);

            // Returns the raw value of the sample holding the scaled maximum; the maximum is
            // chosen on scaled values.
            if (maxIndex >= 0 && maxIndex < this.InnerNumericVector.Count)
            {
                return this.InnerNumericVector.GetUnscaledValue(maxIndex);
            }

            return base.GetUnscaledValueOfInnerNumericVector(index, innerIndex);
        }

        /// <summary>
        /// Gets the binary value of the inner NumericVector at the given index.
        /// </summary>
        /// <param name="index">The current index.</param>
        /// <param name="innerIndex">The index of the NumericVector, from which the value is get.</param>
        /// <returns>The calculated value at this index, as a binary array.</returns>
        protected override byte[] GetBinaryElementOfInnerNumericVector(int index, int innerIndex)
        {
            // The first point has no previous range, so the base binary element is used.
            if (index - 1 < 0)
            {
                return base.GetBinaryElementOfInnerNumericVector(index, innerIndex);
            }

            double x = this.X.GetValueAsRelativeSeconds(index - 1);
            int endIndex = this.relativeTimeChannel.IndexOf(x, SearchType.CrossingNext);

            if (endIndex < 0 || endIndex >= this.InnerNumericVector.Count)
            {
                return base.GetBinaryElementOfInnerNumericVector(index, innerIndex);
            }

            // Calculate the max value.
            double value = InnerNumericVector.Maximum(endIndex, innerIndex);
            if (double.IsNaN(value))
            {
                return base.GetBinaryElementOfInnerNumericVector(index, innerIndex);
            }

            // Converts the scaled maximum back to the raw binary layout of the inner vector.
            return this.InnerNumericVector.ConvertScaledValueToBinaryElement(value);
        }
    }
}
