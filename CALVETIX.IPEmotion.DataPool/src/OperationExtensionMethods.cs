using System;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Base;

namespace CALVETIX.IPEmotion.DataPool
{
  /// <summary>
  ///   Extension methods for statistic and search operations on vectors
  /// </summary>
  public static class OperationExtensionMethods
  {
    /// <summary>
    /// Calculates the maximum value at measurement data
    /// </summary>
    /// <param name="vector">Vector operating on</param>
    /// <param name="startSearchIndex">Index of start to search within measurement</param>
    /// <param name="endSearchIndex">Index of end to search within measurement</param>
    /// <returns>Returns maximum</returns>
    public static double Maximum(this INumericVector vector, int startSearchIndex, int endSearchIndex)
    {
      int currentIndex;
      return Maximum(vector, startSearchIndex, endSearchIndex, out currentIndex);
    }

    /// <summary>
    /// Calculates the maximum value at measurement data
    /// </summary>
    /// <param name="vector">Vector operating on</param>
    /// <param name="startSearchIndex">Index of start to search within measurement</param>
    /// <param name="endSearchIndex">Index of end to search within measurement</param>
    /// <param name="currentIndex">Index of current measurement at step</param>
    /// <returns>Returns maximum</returns>
    public static double Maximum(this INumericVector vector, int startSearchIndex, int endSearchIndex, out int currentIndex)
    {
      // If the range holds only NaN values, or is empty after clamping, the index stays at the
      // caller's start value.
      currentIndex = startSearchIndex;
      // The range bounds may be given in either order and are clamped to the valid indices. For
      // example, with Count 10, (12, -3) becomes 0..9.
      int start = Math.Min(startSearchIndex, endSearchIndex);
      int end = Math.Max(startSearchIndex, endSearchIndex);
      start = Math.Max(0, start);
      end = Math.Min(end, vector.Count - 1);

      double max = double.MinValue;

      for (int i = start; i <= end; i++)
      {
        double value = vector[i];
        if (double.IsNaN(value))
        {
          continue;
        }

        if (vector[i] > max)
        {
          max = vector[i];
          currentIndex = i;
        }
      }

      // MinValue serves as the marker for "nothing found", so a range made up only of NaN values
      // yields NaN. A genuine value equal to MinValue also becomes NaN.
      if (max == double.MinValue)
      {
        max = double.NaN;
      }

      return max;
    }

    /// <summary>
    /// Calculates the minimum value at measurement data
    /// </summary>
    /// <param name="vector">Vector operating on</param>
    /// <param name="startSearchIndex">Index of start to search within measurement</param>
    /// <param name="endSearchIndex">Index of end to search within measurement</param>
    /// <returns>Returns minimum</returns>
    public static double Minimum(this INumericVector vector, int startSearchIndex, int endSearchIndex)
    {
      int currentIndex;
      return Minimum(vector, startSearchIndex, endSearchIndex, out currentIndex);
    }

    /// <summary>
    /// Calculates the minimum value at measurement data
    /// </summary>
    /// <param name="vector">Vector operating on</param>
    /// <param name="startSearchIndex">Index of start to search within measurement</param>
    /// <param name="endSearchIndex">Index of end to search within measurement</param>
    /// <param name="currentIndex">Index of current measurement at step</param>
    /// <returns>Returns minimum</returns>
    public static double Minimum(this INumericVector vector, int startSearchIndex, int endSearchIndex, out int currentIndex)
    {
      // If the range holds only NaN values, or is empty after clamping, the index stays at the
      // caller's start value.
      currentIndex = startSearchIndex;
      int start = Math.Min(startSearchIndex, endSearchIndex);
      int end = Math.Max(startSearchIndex, endSearchIndex);
      start = Math.Max(0, start);
      end = Math.Min(end, vector.Count - 1);

      double min = double.MaxValue;

      for (int i = start; i <= end; i++)
      {
        double value = vector[i];
        if (double.IsNaN(value))
        {
          continue;
        }

        if (vector[i] < min)
        {
          min = vector[i];
          currentIndex = i;
        }
      }

      // MaxValue serves as the marker for "nothing found", so a range made up only of NaN values
      // yields NaN. A genuine value equal to MaxValue also becomes NaN.
      if (min == double.MaxValue)
      {
        min = double.NaN;
      }

      return min;
    }

    /// <summary>
    /// Calculates mean of vector
    /// </summary>
    /// <param name="vector">Vector operating at</param>
    /// <param name="startSearchIndex">Index of start to search within measurement</param>
    /// <param name="endSearchIndex">Index of end to search within measurement</param>
    /// <returns>Returns specified mean</returns>
    public static double Mean(this INumericVector vector, int startSearchIndex, int endSearchIndex)
    {
      int start = Math.Min(startSearchIndex, endSearchIndex);
      int end = Math.Max(startSearchIndex, endSearchIndex);
      start = Math.Max(0, start);
      end = Math.Min(end, vector.Count - 1);

      double sum = 0;
      int count = 0;

      for (int i = start; i <= end; i++)
      {
        double value = vector[i];
        if (double.IsNaN(value))
        {
          continue;
        }

        sum += vector[i];
        count++;
      }

      // NaN is returned when the range contains no non-NaN values.
      double mean = double.NaN;

      if (count > 0)
      {
        mean = sum / count;
      }

      return mean;
    }

    /// <summary>
    /// Calculates the statistic values (Min/Max/Mean/RMS/Variance/StandardDeviation) of the given vector
    /// </summary>
    /// <param name="vector">Vector operating on</param>
    /// <param name="startSearchIndex">Index of start to search within measurement</param>
    /// <param name="endSearchIndex">Index of end to search within measurement</param>
    /// <param name="calculateVaricanceStandardDeviation">Flag to calculate Variance and StandardDeviation</param>
    /// <param name="minimum">Minimum value of the vector</param>
    /// <param name="maximum">Maximum value of the vector</param>
    /// <param name="mean"> Mean value of the vector</param>
    /// <param name="rootMeanSquare"> RootMeanSquare value of the vector</param>
    /// <param name="variance">Variance value of the vector</param>
    /// <param name="standardDeviation">StandardDeviation value of the vector</param>
    /// <returns>[TRUE] values are available, otherwise [FALSE]</returns>
    public static bool CalculateStatisticValues(this INumericVector vector, int startSearchIndex, int endSearchIndex, bool calculateVaricanceStandardDeviation, ref double minimum, ref double maximum, ref double mean, ref double rootMeanSquare, ref double variance, ref double standardDeviation)
    {
      // Placeholders for the index outputs, which this overload discards.
      int tmpIndex = -1;
      int tmpIndex2 = -1;
      return CalculateStatisticValues(vector, startSearchIndex, endSearchIndex, calculateVaricanceStandardDeviation, ref minimum, ref tmpIndex, ref maximum, ref tmpIndex2, ref mean, ref rootMeanSquare, ref variance, ref standardDeviation);
    }

    /// <summary>
    /// Calculates the statistic values (Min/Max/Mean/RMS/Variance/StandardDeviation) of the given vector
    /// </summary>
    /// <param name="vector">Vector operating on</param>
    /// <param name="startSearchIndex">Index of start to search within measurement</param>
    /// <param name="endSearchIndex">Index of end to search within measurement</param>
    /// <param name="calculateVaricanceStandardDeviation">Flag to calculate Variance and StandardDeviation</param>
    /// <param name="minimum">Minimum value of the vector</param>
    /// <param name="indexMin">Index of the minimum within the given range</param>
    /// <param name="maximum">Maximum value of the vector</param>
    /// <param name="indexMax">Index of the maximum within the given range</param>
    /// <param name="mean"> Mean value of the vector</param>
    /// <param name="rootMeanSquare"> RootMeanSquare value of the vector</param>
    /// <param name="variance">Variance value of the vector</param>
    /// <param name="standardDeviation">StandardDeviation value of the vector</param>
    /// <returns>[TRUE] values are available, otherwise [FALSE]</returns>
    public static bool CalculateStatisticValues(this INumericVector vector, int startSearchIndex, int endSearchIndex, bool calculateVaricanceStandardDeviation, ref double minimum, ref int indexMin, ref double maximum, ref int indexMax, ref double mean, ref double rootMeanSquare, ref double variance, ref double standardDeviation)
    {
      int start = Math.Min(startSearchIndex, endSearchIndex);
      int end = Math.Max(startSearchIndex, endSearchIndex);
      start = Math.Max(0, start);
      end = Math.Min(end, vector.Count - 1);

      double min = double.MaxValue;
      double max = double.MinValue;
      double sum = 0;
      double powSum = 0;
      int count = 0;

      for (int i = start; i <= end; i++)
      {
        double value = vector[i];
        if (double.IsNaN(value))
        {
          continue;
        }

        if (value < min)
        {
          min = value;
          // The index outputs are only written when a value is found. Otherwise they keep whatever
          // the caller passed in.
          indexMin = i;
        }

        if (value > max)
        {
          max = value;
          indexMax = i;
        }

        sum += value;
        powSum += value * value;
        count++;
      } // count from startIndex to endIndex

      // The outputs are left unchanged when no non-NaN value exists in the range.
      if (count <= 0)
      {
        return false;
      }

      mean = sum / count;
      rootMeanSquare = Math.Sqrt(powSum / count);
      minimum = min;
      maximum = max;

      if (!calculateVaricanceStandardDeviation)
      {
        return count > 0;
      }

      // A second pass over the range uses the finished mean. This two-pass form avoids the
      // cancellation that arises from subtracting sum-of-squares terms.
      double sum1 = 0;
      for (int i = start; i <= end; i++)
      {
        double value = vector[i];
        if (double.IsNaN(value))
        {
          continue;
        }

        sum1 += ((value - mean) * (value - mean));
      }

      // Sample variance with n-1 in the denominator. For values 1, 2, 3 the mean is 2 and the
      // variance is 2/2 = 1. A single value gives 0/0, which is NaN.
      variance = sum1 / (count - 1);
      standardDeviation = Math.Sqrt(variance);
      return count > 0;
    }

    /// <summary>
    /// Find value of given vector within given range in hop mode or sequential mode with given initial index
    /// </summary>
    /// <param name="vector">Vector operating on</param>
    /// <param name="value">Value to find</param>
    /// <param name="startSearchIndex">Index of start to search within measurement</param>
    /// <param name="endSearchIndex">Index of end to search within measurement</param>
    /// <param name="searchType">Type how to search for index</param>
    /// <returns>Index found, -1 if not found</returns>
    public static int FindIndexOfValue(this NumericVector vector, double value, int startSearchIndex, int endSearchIndex, SearchType searchType)
    {
      int result = -1;

      int start = Math.Min(startSearchIndex, endSearchIndex);
      int end = Math.Max(startSearchIndex, endSearchIndex);
      start = Math.Max(0, start);
      end = Math.Min(end, vector.Count - 1);

      IIndexFinder finder;
      // Implicit vectors are searched with the monotonic finder, all others with the general
      // finder.
      if (vector.IsImplicit)
      {
        finder = new MonotonIndexFinder();
      }
      else
      {
        IIndexFinder generalIndexFinder = new GeneralIndexFinder();
        finder = generalIndexFinder;
      }

      // The search always runs upward over the normalized range, whatever order the bounds were
      // given in.
      result = finder.GetIndex(vector, value, searchType, SearchDirection.Up, start, end);

      return result;
    }
  }
}
