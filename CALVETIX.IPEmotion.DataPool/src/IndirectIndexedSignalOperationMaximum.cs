using CALVETIX.IPEmotion.Model;
using System;

namespace CALVETIX.IPEmotion.DataPool
{
  /// <summary>
  /// implementation of a signal with indirect indexed time based maximum values
  /// </summary>
  public sealed class IndirectIndexedSignalOperationMaximum : IndirectIndexedSignal
  {
    internal IndirectIndexedSignalOperationMaximum(NumericVector x, Signal signal, bool round) : base(x, signal, round)
    {
    }

    internal IndirectIndexedSignalOperationMaximum(NumericVector x, Signal signal) : base(x, signal)
    {
    }

    /// <summary>
    /// Maximum over the inner samples from the first one after the previous own step up to
    /// innerIndex. Step 0 has no previous step, so it uses the plain sample.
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
        return CALVETIX.IPEmotion.DataPool.OperationExtensionMethods.Maximum(InnerSignal.Y, innerCrossingIndex, innerIndex, out crossingIndex);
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
      // The value is discarded; only the index of the maximum is needed so the inner signal
      // formats its own sample.
      CALVETIX.IPEmotion.DataPool.OperationExtensionMethods.Maximum(InnerSignal.Y, innerCrossingIndex, innerIndex, out crossingIndex);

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
      // Returns the scaled value of the sample found, so it matches the formatted text.
      CALVETIX.IPEmotion.DataPool.OperationExtensionMethods.Maximum(InnerSignal.Y, innerCrossingIndex, innerIndex, out crossingIndex);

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
      // Uses the index of the maximum, so the raw value belongs to the same sample as the scaled
      // one.
      CALVETIX.IPEmotion.DataPool.OperationExtensionMethods.Maximum(InnerSignal.Y, innerCrossingIndex, innerIndex, out crossingIndex);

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
        // Uses the overload without an index and converts the scaled maximum back to binary.
        double value = CALVETIX.IPEmotion.DataPool.OperationExtensionMethods.Maximum(InnerSignal.Y, innerCrossingIndex, innerIndex);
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
