using System;

using CALVETIX.IPEmotion.Model;

namespace CALVETIX.IPEmotion.DataPool
{
  /// <summary>
  /// implementation of a signal with indirect indexed time based mean values
  /// </summary>
  public sealed class IndirectIndexedSignalOperationMean : IndirectIndexedSignal
  {
    internal IndirectIndexedSignalOperationMean(NumericVector x, Signal signal, bool round) : base(x, signal, round)
    {
    }

    internal IndirectIndexedSignalOperationMean(NumericVector x, Signal signal) : base(x, signal)
    {
    }

    /// <summary>
    /// Mean of the window from the sample after the previous step up to innerIndex. Example:
    /// samples 2, 4, 6 in the window give 4.
    /// </summary>
    protected override double GetCurrentValueOfInnerSignal(int index, int innerIndex)
    {
      // handle Exception for first value
      if (index - 1 < 0)
      {
        return base.GetCurrentValueOfInnerSignal(index, innerIndex);
      }

      // find index in inner signal
      int innerCrossingIndex = InnerSignal.X.IndexOf(X[index - 1], SearchType.CrossingNext);

      // valid index found
      if (innerCrossingIndex >= 0 && innerCrossingIndex < InnerSignal.Count)
      {
        return CALVETIX.IPEmotion.DataPool.OperationExtensionMethods.Mean(InnerSignal.Y, innerCrossingIndex, innerIndex);
      }

      // valid index not found
      return base.GetCurrentValueOfInnerSignal(index, innerIndex);
    }

    protected override double GetScaledValueOfInnerSignal(int index, int innerIndex)
    {
      // handle Exception for first value
      if (index - 1 < 0)
      {
        return base.GetScaledValueOfInnerSignal(index, innerIndex);
      }

      // find index in inner signal
      int innerCrossingIndex = InnerSignal.X.IndexOf(X[index - 1], SearchType.CrossingNext);

      // valid index found
      if (innerCrossingIndex >= 0 && innerCrossingIndex < InnerSignal.Count)
      {
        // Same as GetCurrentValueOfInnerSignal; the scaled and plain values are the same mean
        // here.
        return CALVETIX.IPEmotion.DataPool.OperationExtensionMethods.Mean(InnerSignal.Y, innerCrossingIndex, innerIndex);
      }

      // valid index not found
      return base.GetScaledValueOfInnerSignal(index, innerIndex);
    }

    protected override double GetUnscaledValueOfInnerSignal(int index, int innerIndex)
    {
      // handle Exception for first value
      if (index - 1 < 0)
      {
        return base.GetUnscaledValueOfInnerSignal(index, innerIndex);
      }

      // find index in inner signal
      int innerCrossingIndex = InnerSignal.X.IndexOf(X[index - 1], SearchType.CrossingNext);

      // valid index found
      if (innerCrossingIndex >= 0 && innerCrossingIndex < InnerSignal.Count)
      {
        // The raw mean is computed separately, since the raw mean maps to the scaled mean only
        // under linear scaling.
        return UnscaledMean(InnerSignal.Y, innerCrossingIndex, innerIndex);
      }

      // valid index not found
      return base.GetUnscaledValueOfInnerSignal(index, innerIndex);
    }

    protected override string GetFormattedValueOfInnerSignal(int index, int innerIndex)
    {
      // A mean is usually not any one stored sample, so the number is formatted rather than a
      // sample index.
      return InnerSignal.Y.FormatValue(GetCurrentValueOfInnerSignal(index, innerIndex));
    }

    protected override byte[] GetBinaryElementOfInnerSignal(int index, int innerIndex)
    {
      double value = GetCurrentValueOfInnerSignal(index, innerIndex);
      // A window made only of NaN has no mean, so the no-value bytes are returned.
      if (Double.IsNaN(value))
      {
        return InnerSignal.Y.GetBinaryNoValueValue();
      }
      return InnerSignal.Y.ConvertScaledValueToBinaryElement(value);
    }

    /// <summary>
    /// Averages raw values inclusive of both ends, skipping samples whose scaled value is NaN; if
    /// none remain it returns NaN. Example: raw 100, NaN, 300 gives 200.
    /// </summary>
    static private double UnscaledMean(INumericVector vector, int startIndex, int endIndex)
    {
      double value = 0;
      int count = 0;
      for (int i = startIndex; i <= endIndex; i++)
      {
        double currentValue = vector[i];
        if (!Double.IsNaN(currentValue))
        {
          value += vector.GetUnscaledValue(i);
          count++;
        }
      }
      double scaledValue = Double.NaN;
      // test if count is valid
      if (count > 0)
      {
        scaledValue = value / count;
      }
      return scaledValue;
    }
  }
}
