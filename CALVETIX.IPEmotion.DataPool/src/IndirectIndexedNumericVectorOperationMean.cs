namespace CALVETIX.IPEmotion.DataPool
{
    using System;
    using Shared.Types;
    using Sys = System;
    using TimeVector = System.Collections.Generic.IReadOnlyList<double>;

    /// <summary>
    /// Defines a vector, which fills up another vector via a time vector.
    /// The vector shows for each point the mean value between the current point and the previous point,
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
    public sealed class IndirectIndexedNumericVectorOperationMean : IndirectIndexedNumericVector
    {
        /// <summary>
        /// Internal constructor to create a new instance of the <see cref="IndirectIndexedNumericVectorOperationMean"/> type.
        /// </summary>
        /// <param name="x">The NumericVectorIndirectIterator use as x-axis.</param>
        /// <param name="vector">The NumericVectorIterator used as vector.</param>
        /// <param name="relativeTime">The relative time iterator.</param>
        /// <param name="absoluteTime">The absolute time iterator.</param>
        /// <param name="round">True if round numbers; false otherwise.</param>
        internal IndirectIndexedNumericVectorOperationMean(NumericVector x, NumericVector vector, NumericVector relativeTime, NumericVector absoluteTime, bool round)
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

            double x = this.X.GetValueAsRelativeSeconds(index - 1);
            // The mean covers source samples from the crossing of the previous target time up to
            // innerIndex, inclusive at both ends.
            int endIndex = this.relativeTimeChannel.IndexOf(x, SearchType.CrossingNext);

            // A failed search or an index past the source length falls back to the base value.
            if (endIndex < 0 || endIndex >= this.InnerNumericVector.Count)
            {
                return base.GetCurrentValueOfInnerNumericVector(index, innerIndex);
            }

            // Calculate the mean value.
            return this.InnerNumericVector.Mean(endIndex, innerIndex);
        }

        /// <summary>
        /// Gets the formatted value of the inner NumericVector at the given index.
        /// </summary>
        /// <param name="index">The current index.</param>
        /// <param name="innerIndex">The index of the NumericVector, from which the value is get.</param>
        /// <returns>The calculated value at this index, as a formatted string.</returns>
        protected override string GetFormattedValueOfInnerNumericVector(int index, int innerIndex)
        {
            // Because each point in this vector calculates again an average each of the points,
            // this is an expensive operation. We could improve this with a cache, but this would increase
            // memory consumption. So we do not calculate only the formatted value, but the regular value and
            // convert this one.
            double value = this.GetCurrentValueOfInnerNumericVector(index, innerIndex);
            // The mean is usually not a stored sample, so it is formatted directly instead of
            // looking up a sample.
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

            // Calculate the mean value.
            return this.InnerNumericVector.Mean(endIndex, innerIndex);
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

            // Calculate the mean value.
            return UnscaledMean(this.InnerNumericVector, endIndex, innerIndex);
        }

        /// <summary>
        /// Gets the binary value of the inner NumericVector at the given index.
        /// </summary>
        /// <param name="index">The current index.</param>
        /// <param name="innerIndex">The index of the NumericVector, from which the value is get.</param>
        /// <returns>The calculated value at this index.</returns>
        protected override byte[] GetBinaryElementOfInnerNumericVector(int index, int innerIndex)
        {
            // Because each point in this vector calculates again an average each of the points,
            // this is an expensive operation. We could improve this with a cache, but this would increase
            // memory consumption. So we do not calculate only the binary element, but the regular value and
            // convert this one, to save some memory.
            double value = this.GetCurrentValueOfInnerNumericVector(index, innerIndex);
            // A NaN mean means every sample in the range was NaN; the vector's no-value marker is
            // returned because NaN cannot be converted.
            if (double.IsNaN(value))
            {
                return this.InnerNumericVector.GetBinaryNoValueValue();
            }

            return this.InnerNumericVector.ConvertScaledValueToBinaryElement(value);
        }

        /// <summary>
        /// Calculates the averages of the values of the vector from time index startIndex to endIndex.
        /// NaN values will not be added to the mean.
        /// </summary>
        /// <param name="vector">The vector to get the values from.</param>
        /// <param name="startIndex">Start of the time range.</param>
        /// <param name="endIndex">End of the time range.</param>
        /// <returns><see cref="Sys.Double.NaN"/> or the resulting average.</returns>
        /// <remarks>Equivalent to <see cref="OperationExtensionMethods.Mean(INumericVector, int, int)"/>. However, this
        /// method adds the unscaled values instead of the scaled ones to the mean.
        /// </remarks>
        private static double UnscaledMean(INumericVector vector, int startIndex, int endIndex)
        {
            // Averages raw values; a sample is skipped when its scaled value is NaN, so the set of
            // samples used matches the scaled mean.
            double sum = 0;
            int count = 0;
            // Both ends are inclusive. If startIndex is greater than endIndex no sample is added
            // and the result is NaN.
            for (int i = startIndex; i <= endIndex; i++)
            {
                double value = vector[i];
                if (double.IsNaN(value))
                {
                    continue;
                }

                sum += vector.GetUnscaledValue(i);
                count++;
            }

            double result = double.NaN;
            if (count > 0)
            {
                // Example: raw values 2 and 4, plus one sample whose scaled value is NaN, give 6 /
                // 2 = 3.
                result = sum / count;
            }

            return result;
        }
    }
}
