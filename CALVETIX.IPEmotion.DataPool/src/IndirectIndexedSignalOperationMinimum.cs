using System;

using CALVETIX.IPEmotion.Model;

namespace CALVETIX.IPEmotion.DataPool
{
  /// <summary>
  /// implementation of a signal with indirect indexed time based minimum values
  /// </summary>
  public sealed class IndirectIndexedSignalOperationMinimum : IndirectIndexedSignal
  {
    internal IndirectIndexedSignalOperationMinimum(NumericVector x, Signal signal, bool round) : base(x, signal, round)
    {
    }

    internal IndirectIndexedSignalOperationMinimum(NumericVector x, Signal signal) : base(x, signal)
    {
    }

    /// <summary>
    /// Minimum over the window from the sample after the previous step up to innerIndex; step 0
    /// falls back to the plain sample.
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
        int crossingIndex;
        return CALVETIX.IPEmotion.DataPool.OperationExtensionMethods.Minimum(InnerSignal.Y, innerCrossingIndex, innerIndex, out crossingIndex);
      }

      // valid index not found
      return base.GetCurrentValueOfInnerSignal(index, innerIndex);
    }

    protected override string GetFormattedValueOfInnerSignal(int index, int innerIndex)
    {
      // handle Exception for first value
      if (index - 1 < 0)
      {
        return base.GetFormattedValueOfInnerSignal(index, innerIndex);
      }

      // find index in inner signal
      int innerCrossingIndex = InnerSignal.X.IndexOf(X[index - 1], SearchType.CrossingNext);

      // valid index not found
      if (innerCrossingIndex < 0 || innerCrossingIndex >= InnerSignal.Count)
      {
        return base.GetFormattedValueOfInnerSignal(index, innerIndex);
      }

      int crossingIndex;
      // Only the index of the minimum is used, so the text is the inner signal's own formatting of
      // that sample.
      CALVETIX.IPEmotion.DataPool.OperationExtensionMethods.Minimum(InnerSignal.Y, innerCrossingIndex, innerIndex, out crossingIndex);

      // valid index found
      if (crossingIndex >= 0 && crossingIndex < InnerSignal.Count)
      {
        return InnerSignal.GetFormattedValue(crossingIndex);
      }

      // valid index not found
      return base.GetFormattedValueOfInnerSignal(index, innerIndex);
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

      // valid index not found
      if (innerCrossingIndex < 0 || innerCrossingIndex >= InnerSignal.Count)
      {
        return base.GetScaledValueOfInnerSignal(index, innerIndex);
      }

      int crossingIndex;
      // The scaled value comes from the same sample whose index the search returned.
      CALVETIX.IPEmotion.DataPool.OperationExtensionMethods.Minimum(InnerSignal.Y, innerCrossingIndex, innerIndex, out crossingIndex);

      // valid index found
      if (crossingIndex >= 0 && crossingIndex < InnerSignal.Count)
      {
        return InnerSignal.GetScaledValue(crossingIndex);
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

      // valid index not found
      if (innerCrossingIndex < 0 || innerCrossingIndex >= InnerSignal.Count)
      {
        return base.GetUnscaledValueOfInnerSignal(index, innerIndex);
      }

      int crossingIndex;
      // The raw value of the minimal sample, which matches the scaled result.
      CALVETIX.IPEmotion.DataPool.OperationExtensionMethods.Minimum(InnerSignal.Y, innerCrossingIndex, innerIndex, out crossingIndex);

      // valid index found
      if (crossingIndex >= 0 && crossingIndex < InnerSignal.Count)
      {
        return InnerSignal.GetUnscaledValue(crossingIndex);
      }

      // valid index not found
      return base.GetUnscaledValueOfInnerSignal(index, innerIndex);
    }

    protected override byte[] GetBinaryElementOfInnerSignal(int index, int innerIndex)
    {
      // handle Exception for first value
      if (index - 1 < 0)
      {
        return base.GetBinaryElementOfInnerSignal(index, innerIndex);
      }

      // find index in inner signal
      int innerCrossingIndex = InnerSignal.X.IndexOf(X[index - 1], SearchType.CrossingNext);

      // valid index found
      if (innerCrossingIndex >= 0 && innerCrossingIndex < InnerSignal.Count)
      {
        // The scaled minimum is converted into the inner binary format.
        double value = CALVETIX.IPEmotion.DataPool.OperationExtensionMethods.Minimum(InnerSignal.Y, innerCrossingIndex, innerIndex);
        if (Double.IsNaN(value))
        {
          return base.GetBinaryElementOfInnerSignal(index, innerIndex);
        }
        // convert scaled value to binary element
        return InnerSignal.Y.ConvertScaledValueToBinaryElement(value);
      }

      // valid index not found
      return base.GetBinaryElementOfInnerSignal(index, innerIndex);
    }
  }
}
