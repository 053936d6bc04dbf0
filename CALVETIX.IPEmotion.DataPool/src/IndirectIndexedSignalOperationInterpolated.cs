/*
 * Each output sample is found by linear interpolation between the two inner-signal samples around
 * the outer X value, instead of taking the one sample the base class finds. The base class finds
 * innerIndex and passes it to the overridden hooks. Each hook reads innerIndex and innerIndex + 1
 * and weights their difference by how far X[index] lies past the inner X at innerIndex. The
 * formatted and binary hooks reuse the interpolated value and only convert it through the inner Y
 * vector.
 */
using CALVETIX.IPEmotion.Model;

namespace CALVETIX.IPEmotion.DataPool
{
  /// <summary>
  /// implementation of a signal with indirect indexed time based interpolated values
  /// </summary>
  public sealed class IndirectIndexedSignalOperationInterpolated : IndirectIndexedSignal
  {
    internal IndirectIndexedSignalOperationInterpolated(NumericVector x, Signal signal, bool round) : base(x, signal, round)
    {
    }

    internal IndirectIndexedSignalOperationInterpolated(NumericVector x, Signal signal) : base(x, signal)
    {
    }

    /// <summary>
    /// Example: inner X 0 and 2, inner Y 10 and 20, and X[index] 0.5 give 10 + 10 * 0.25 = 12.5.
    /// </summary>
    protected override double GetCurrentValueOfInnerSignal(int index, int innerIndex)
    {
      int count = InnerSignal.Count;
      // At the last inner sample there is no right neighbour, so the raw sample from the base
      // class is returned.
      if (innerIndex + 1 >= count)
      {
        return base.GetCurrentValueOfInnerSignal(index, innerIndex);
      }

      double valueDiff = InnerSignal.Y[innerIndex + 1] - InnerSignal.Y[innerIndex];

      // calculate lower slice
      double value = InnerSignal.Y[innerIndex];
      // add next slice percentage
      double vectorDiff = X[index] - InnerSignal.X[innerIndex];
      double sliceWidth = InnerSignal.X[innerIndex + 1] - InnerSignal.X[innerIndex];
      // The division only happens for a positive width; otherwise vectorDiff keeps the raw X
      // distance.
      if (sliceWidth > 0)
      {
        vectorDiff /= sliceWidth;
      }
      value += valueDiff * vectorDiff;
      return value;
    }

    protected override string GetFormattedValueOfInnerSignal(int index, int innerIndex)
    {
      // The interpolated value is formatted by the inner Y vector, not read as the stored sample
      // at innerIndex.
      double value = GetCurrentValueOfInnerSignal(index, innerIndex);
      return InnerSignal.Y.FormatValue(value);
    }

    /// <summary>
    /// This uses the same interpolation as GetCurrentValueOfInnerSignal, but on the inner signal's
    /// scaled values.
    /// </summary>
    protected override double GetScaledValueOfInnerSignal(int index, int innerIndex)
    {
      int count = InnerSignal.Count;
      if (innerIndex + 1 >= count)
      {
        return base.GetScaledValueOfInnerSignal(index, innerIndex);
      }

      double valueDiff = InnerSignal.GetScaledValue(innerIndex + 1) - InnerSignal.GetScaledValue(innerIndex);

      // calculate lower slice
      double value = InnerSignal.GetScaledValue(innerIndex);
      // add next slice percentage
      double vectorDiff = X[index] - InnerSignal.X[innerIndex];
      double sliceWidth = InnerSignal.X[innerIndex + 1] - InnerSignal.X[innerIndex];
      if (sliceWidth > 0)
      {
        vectorDiff /= sliceWidth;
      }
      value += valueDiff * vectorDiff;
      return value;
    }

    /// <summary>
    /// This uses the same interpolation on unscaled values, so the result can fall between two
    /// stored raw values.
    /// </summary>
    protected override double GetUnscaledValueOfInnerSignal(int index, int innerIndex)
    {
      int count = InnerSignal.Count;
      if (innerIndex + 1 >= count)
      {
        return base.GetUnscaledValueOfInnerSignal(index, innerIndex);
      }

      double valueDiff = InnerSignal.GetUnscaledValue(innerIndex + 1) - InnerSignal.GetUnscaledValue(innerIndex);

      // calculate lower slice
      double value = InnerSignal.GetUnscaledValue(innerIndex);
      // add next slice percentage
      double vectorDiff = X[index] - InnerSignal.X[innerIndex];
      double sliceWidth = InnerSignal.X[innerIndex + 1] - InnerSignal.X[innerIndex];
      if (sliceWidth > 0)
      {
        vectorDiff /= sliceWidth;
      }
      value += valueDiff * vectorDiff;
      return value;
    }

    protected override byte[] GetBinaryElementOfInnerSignal(int index, int innerIndex)
    {
      // The interpolated scaled value is converted back into the inner signal's binary element
      // layout.
      double value = GetCurrentValueOfInnerSignal(index, innerIndex);
      return InnerSignal.Y.ConvertScaledValueToBinaryElement(value);
    }
  }
}
