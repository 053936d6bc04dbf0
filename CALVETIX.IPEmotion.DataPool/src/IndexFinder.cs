using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.DataPool.Properties;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Holds the constants shared by the index finders.
    /// </summary>
    public abstract class IndexFinder
    {
        /// <summary>
        /// Invalid index
        /// </summary>
        public const int InvalidIndex = -1;
    }

    /// <summary>
    /// <see cref="IndexFinder"/> for monotone growing vectors(e.g. time vector)
    /// </summary>
    public class MonotonIndexFinder : IIndexFinder
    {
        /// <summary>
        /// <see cref="IIndexFinder.GetIndex(IList{double}, double, SearchType, SearchDirection)"/>
        /// </summary>
        public int GetIndex(IList<double> source, double value, SearchType borderSearch, SearchDirection searchDirection)
        {
            if (source.Count <= 0 || double.IsNaN(value))
            {
                return IndexFinder.InvalidIndex;
            }

            int searchResult = -1;

            // The search is limited to the first and last non-NaN samples; a vector that is all
            // NaN returns InvalidIndex.
            int iRangeMin = GetBorderingValidValue(source,0,SearchType.CrossingNext);
            int iRangeMax = GetBorderingValidValue(source,source.Count - 1,SearchType.CrossingPrevious);
            // The epsilon is taken from the magnitude of the value, or from its DateTime tick
            // count for absolute-time vectors, so the match tolerance grows with the size of the
            // number.
            double value2 = Math.Abs(value);
            // Special conversion for a special time-nps vector
            if ((source as INumericVector) is INumericVector && ( source as INumericVector).IsTimeFormat && !( source as INumericVector).IsRelativeTime && !double.IsNaN(value))
            {
                value2 = TimeTool.InternalTimeToDateTime((long)value).Ticks;
            }
            double epsilon = GetEpsilon(value2);

            if (iRangeMin < 0 || iRangeMax < 0)
            {
                return IndexFinder.InvalidIndex;
            }

            double valueRangeMin = source[iRangeMin];
            double valueRangeMax = source[iRangeMax];

            if (valueRangeMin == value || Math.Abs(value - valueRangeMin) < epsilon)
            {
                return iRangeMin;
            }

            if (valueRangeMax == value || Math.Abs(value - valueRangeMax) < epsilon)
            {
                return iRangeMax;
            }

            // Result is not in this signal
            if (value < valueRangeMin)
            {
                if (borderSearch == SearchType.CrossingPrevious || borderSearch == SearchType.Equals)
                {
                    return IndexFinder.InvalidIndex;
                }
                return iRangeMin;
            }
            
            if (value > source[iRangeMax])
            {
                if (borderSearch == SearchType.CrossingNext || borderSearch == SearchType.Equals)
                {
                    return IndexFinder.InvalidIndex;
                }
                return iRangeMax ;
            }


            // Loop invariant: source[iRangeMin] <= value <= source[iRangeMax], with both ends
            // non-NaN.
            while ((iRangeMax - iRangeMin) > 1)
            {
                int mid = iRangeMin + ((iRangeMax - iRangeMin) / 2);
                double valueMid = source[mid];
                // A NaN midpoint is replaced by the nearest valid neighbour on the side where the
                // value must lie. If the value falls inside the NaN gap itself, the gap's two
                // borders become the final bracket.
                if (double.IsNaN(valueMid))
                {
                    // ok we need to remap this to an actual valid number to check using the
                    // value distance from reference vector
                    int toLeft = GetBorderingValidValue(source, mid, SearchType.CrossingPrevious);
                    int toRight = GetBorderingValidValue(source, mid, SearchType.CrossingNext);
                    double valueToRight = source[toRight];
                    if (value > valueToRight)
                    {
                        mid = toRight;
                    }
                    else
                    {
                        mid = toLeft;
                        double valueLeft = source[toLeft];
                        if (value > valueLeft)
                        {
                            iRangeMin = toLeft;
                            iRangeMax = toRight;
                            break;
                        }
                    }
                    valueMid = source[mid];
                }

                // at this point we definitively know we do not have a NaN value
                if (mid == iRangeMin || mid == iRangeMax)
                {
                    // maximum search precision reached
                    break;
                }

                if (valueMid == value || Math.Abs(value - valueMid) < epsilon)
                {
                    // Direct result found
                    iRangeMax = iRangeMin = mid;
                }
                else if (valueMid > value)
                {
                    iRangeMax = mid;
                }
                else
                {
                    iRangeMin = mid;
                }
            }

            // We now have an epsilon interval which includes the value we are looking for,
            // so we just need to return the border we want
            if (borderSearch == SearchType.PreviousOrFirst  || borderSearch == SearchType.CrossingPrevious)
            {
                searchResult = iRangeMin;
            }
            else if (borderSearch == SearchType.NextOrLast || borderSearch == SearchType.CrossingNext)
            {
                searchResult = iRangeMax;
            }
            else if (borderSearch == SearchType.NearestInRange || borderSearch == SearchType.CrossingNearest)
            {
                // Search minimum DeltaValue
                if (Math.Abs(source[iRangeMin] - value) > Math.Abs(source[iRangeMax] - value))
                {
                    searchResult = iRangeMax;
                }
                else
                {
                    searchResult = iRangeMin;
                }
            }
            else if (borderSearch == SearchType.Equals) 
            {
                if (Math.Abs(value - source[iRangeMin]) < epsilon)
                {
                    searchResult = iRangeMin;
                }
                else if (Math.Abs(value - source[iRangeMax]) < epsilon)
                {
                    searchResult = iRangeMax;
                }
            }
            return searchResult;
        }

        /// <summary>
        /// This helper method searches in a given source vector given searchType for the next valid value
        /// </summary>
        /// <param name="source"><see cref="IList{T}"/> source vector to search</param>
        /// <param name="sourceIndex">index where to start the search at</param>
        /// <param name="borderSearch">search type meaning search to the left or to the right one</param>
        /// <returns>index of the next valid value found in source vector or <see cref="IndexFinder.InvalidIndex"/> if none found</returns>
        public static int GetBorderingValidValue(IList<double> source, int sourceIndex, SearchType borderSearch)
        {
            if (sourceIndex < 0 || sourceIndex >= source.Count)
            {
                return IndexFinder.InvalidIndex;
            }
            int resultIndex = sourceIndex;
            while (double.IsNaN(source[resultIndex]))
            {
                if (borderSearch == SearchType.CrossingNext)
                {
                    resultIndex++;
                    if (resultIndex >= source.Count)
                    {
                        resultIndex = IndexFinder.InvalidIndex;
                        break;
                    }
                }
                else
                {
                    resultIndex--;
                    if (resultIndex < 0)
                    {
                        resultIndex = IndexFinder.InvalidIndex;
                        break;
                    }
                }
            }
            return resultIndex;
        }


        /// <summary>
        /// Returns the epsilon for the base value
        /// </summary>
        /// <param name="baseValue">value to calculate epsilon for</param>
        /// <returns>epsilon of the double at this value</returns>
        public static double GetEpsilon(double baseValue)
        {
            long asInt = BitConverter.DoubleToInt64Bits(baseValue);
            double dd = BitConverter.Int64BitsToDouble(asInt + 1);
            return Math.Abs(dd - baseValue);
        }
        /// <summary>
        /// <see cref="IIndexFinder.GetIndex(IList{double}, double, SearchType, SearchDirection, int, int)"/>
        /// </summary>
        public int GetIndex(IList<double> source, double value, SearchType borderSearch, SearchDirection searchDirection, int startIndex, int endIndex)
        {
            int index = GetIndex(source, value, borderSearch, searchDirection);
            if (index >= startIndex && index <= endIndex)
            {
                return index;
            }

            return IndexFinder.InvalidIndex;
        }

        /// <summary>
        /// Returns a <see cref="Monotony"/> for a given string
        /// </summary>
        /// <param name="monotony">string in form of text from <see cref="Resources"/></param>
        /// <returns><see cref="Monotony"/> enum which represents the <paramref name="monotony"/></returns>
        public static Monotony GetMonotonyFromString(string monotony)
        {
            if (string.Equals(monotony, Resources.MONOTONY_INCREASING))
            {
                return Monotony.Increasing;
            }

            if (string.Equals(monotony, Resources.MONOTONY_DECREASING))
            {
                return Monotony.Decreasing;
            }
            throw new ApplicationException("Not defined");
        }

         /// <summary>
        /// Returns a string equivalent for a given <see cref="Monotony"/>
        /// </summary>
        /// <param name="monotony"><see cref="Monotony"/> to get string representation for</param>
        /// <returns>string representation for <paramref name="monotony"/> from <see cref="Resources"/></returns>
        public static string GetStringByMonotony(Monotony monotony)
        {
            switch (monotony)
            {
                case Monotony.Increasing:
                    {
                        return Resources.MONOTONY_INCREASING;
                    }
                case Monotony.Decreasing:
                    {
                        return Resources.MONOTONY_DECREASING;
                    }
            }
            throw new ApplicationException("Not defined");
        }
    }

    /// <summary>
    /// <see cref="IndexFinder"/> for cyclic signals(e.g. angle)
    /// </summary>
    public class CyclicIndexFinder : IIndexFinder
    {
        /// <summary>
        /// <see cref="IIndexFinder.GetIndex(IList{double}, double, SearchType, SearchDirection)"/>
        /// </summary>
        public int GetIndex(IList<double> source, double value, SearchType borderSearch, SearchDirection searchDirection)
        {
            if (source.Count <= 0 || double.IsNaN(value))
            {
                return IndexFinder.InvalidIndex;
            }

            // A single sample has no spacing, so only the crossing and Equals checks against it
            // apply.
            if (source.Count == 1)
            {
                switch (borderSearch)
                {
                    case SearchType.Equals:
                        {
                            if (source[0] != value)
                            {
                                return IndexFinder.InvalidIndex;
                            }
                            break;
                        }
                    case SearchType.CrossingPrevious:
                        {
                            if (value < source[0])
                            {
                                return IndexFinder.InvalidIndex;
                            }
                            break;
                        }
                    case SearchType.CrossingNext:
                        {
                            if (value > source[0])
                            {
                                return IndexFinder.InvalidIndex;
                            }
                            break;
                        }
                }
                return 0;
            }
            double firstValue = source[0];
            double deltaValue = source[1] - source[0];
            // For example, a start of 0, a step of 0.5 and a value of 2.0 give index 4.
            double index = (value - firstValue) / deltaValue;

            double result = index;
            double epsilon = MonotonIndexFinder.GetEpsilon(index);
            switch (borderSearch)
            {
                case SearchType.Equals:
                    {
                        // Special handling because of rounding issues
                        result = Math.Round(index);

                        // Results within 4 epsilon of a whole index count as exact, which absorbs
                        // the rounding of the division.
                        if (Math.Abs(index - result) > 4 * epsilon)
                        {
                            return IndexFinder.InvalidIndex;
                        }
                        if (result < 0 || result >= source.Count)
                        {
                            return IndexFinder.InvalidIndex;
                        }
                        break;
                    }
                case SearchType.CrossingPrevious:
                    {
                        // Special handling because of rounding issues with border conditions
                        result = Math.Floor(index + 2 * epsilon);
                        if (result < 0)
                        {
                            return IndexFinder.InvalidIndex;
                        }
                        if (result >= source.Count)
                        {
                            return source.Count - 1;
                        }
                        break;
                    }
                case SearchType.PreviousOrFirst:
                    {
                        // Special handling because of rounding issues with border conditions
                        result = Math.Floor(index + 2 * epsilon);
                        if (result < 0 )
                        {
                            return 0;
                        }
                        if (result >= source.Count)
                        {
                            return source.Count - 1;
                        }
                        break;
                    }
                case SearchType.CrossingNext:
                    {
                        // Special handling because of rounding issues with border conditions
                        result = Math.Ceiling(index - 2*epsilon);
                        if (result < 0)
                        {
                            return 0;
                        }
                        if (result >= source.Count )
                        {
                            return IndexFinder.InvalidIndex;
                        }
                        break;
                    }
                case SearchType.NextOrLast:
                    {
                        // Special handling because of rounding issues with border conditions
                        result = Math.Ceiling(index - 2*epsilon);
                        if (result < 0)
                        {
                            return 0;
                        }
                        if (result >= source.Count )
                        {
                            return source.Count - 1;
                        }
                        break;
                    }
                case SearchType.CrossingNearest:
                    {
                        result = Math.Round(index);
                        if (result < 0)
                        {
                            return 0;
                        }
                        if (result >= source.Count)
                        {
                            return source.Count - 1;
                        }
                        break;
                    }
                case SearchType.NearestInRange:
                    {
                        result = Math.Round(index);
                        if (result < 0 || result >= source.Count)
                        {
                            return IndexFinder.InvalidIndex;
                        }
                        break;
                    }
            }
            return (int) result;
        }

        /// <summary>
        /// <see cref="IIndexFinder.GetIndex(IList{double}, double, SearchType, SearchDirection, int, int)"/>
        /// </summary>
        public int GetIndex(IList<double> source, double value, SearchType borderSearch, SearchDirection searchDirection, int startIndex, int endIndex)
        {
            return GetIndex(source, value, borderSearch, searchDirection);
        }
    }

    /// <summary>
    /// <see cref="IndexFinder"/> for representing a general sorted index finder
    /// </summary>
    public class GeneralIndexFinder : IIndexFinder
    {
        /// <summary>
        /// <see cref="IIndexFinder.GetIndex(IList{double}, double, SearchType, SearchDirection)"/>
        /// </summary>
        public int GetIndex(IList<double> source, double value, SearchType borderSearch, SearchDirection searchDirection)
        {
            int iRangeMin = 0;
            int iRangeMax = source.Count - 1;
            return GetIndex(source, value, borderSearch, searchDirection, iRangeMin, iRangeMax);
        }

        /// <summary>
        /// <see cref="IIndexFinder.GetIndex(IList{double}, double, SearchType, SearchDirection, int, int)"/>
        /// </summary>
        public int GetIndex(IList<double> source, double value, SearchType borderSearch, SearchDirection searchDirection, int startSearchIndex, int endSearchIndex)
        {
            if (source.Count <= 0 || double.IsNaN(value))
            {
                return IndexFinder.InvalidIndex;
            }

            double value2 = Math.Abs(value);
            // Special conversion for a special time-nps vector
            if ( ((source as INumericVector) is INumericVector) && ( source as INumericVector).IsTimeFormat && !( source as INumericVector).IsRelativeTime)
            {
                value2 = TimeTool.InternalTimeToDateTime((long)value).Ticks;
            }
            double epsilon = MonotonIndexFinder.GetEpsilon(value2);
            // Border Check
            int iMin = Math.Min(startSearchIndex, endSearchIndex);
            int iMax = Math.Max(startSearchIndex, endSearchIndex);

            iMin = Math.Max(0, iMin);
            iMax = Math.Min(iMax, source.Count - 1);

            int start = iMin;
            int end = iMax;
            int increment = 1;
            if (searchDirection == SearchDirection.Down)
            {
                start = iMax;
                end = iMin;
                increment = -1;
            }

            int index = -1;
            double lastValue = double.NaN;
            double currentValue;

            for (int i = start; increment * i <= increment * end; i += increment)
            {
                currentValue = source[i];
                if (!double.IsNaN(currentValue))
                {
                    if (!double.IsNaN(lastValue))
                    {
                        // Matches are only checked once a previous valid sample exists, so a match
                        // at the very first valid sample is reported when the next pair is tested,
                        // which returns index.
                        if ((currentValue == value) || (Math.Abs(value - currentValue) < epsilon))
                        {
                            return i;
                        }
                        else if ((lastValue == value) || (Math.Abs(value - lastValue) < epsilon))
                        {
                            return index;
                        }

                        // A change of sign means the value lies between the two samples. Equals
                        // never returns from here.
                        if (Math.Sign(currentValue - value) != Math.Sign(lastValue - value))
                        {
                            switch (borderSearch)
                            {
                                case SearchType.PreviousOrFirst:
                                case SearchType.CrossingPrevious:
                                    {
                                        if (searchDirection == SearchDirection.Up)
                                        {
                                            // When scanning upward, index is the earlier sample;
                                            // when scanning downward, the roles swap.
                                            return index;
                                        }
                                        return i;
                                    }

                                case SearchType.NextOrLast:
                                case SearchType.CrossingNext:
                                    {
                                        if (searchDirection == SearchDirection.Up)
                                        {
                                            return i;
                                        }
                                        return index;
                                    }
                                case SearchType.NearestInRange:
                                case SearchType.CrossingNearest:
                                    {
                                        if (Math.Abs(currentValue - value) <= Math.Abs(lastValue - value))
                                        {
                                            return i;
                                        }
                                        return index;
                                    }
                            }
                        }
                    }
                    lastValue = currentValue;
                    index = i;
                }
            }
            return IndexFinder.InvalidIndex;
        }
    }

    /// <summary>
    /// <see cref="IndexFinder"/> for geometric searches.
    /// It holds several methods for finding a desired point in a <see cref="TimeTraceGroupVector"/>.
    /// A point is a tuple (xValue, yValue).
    /// </summary>
    public class GeometricIndexFinder
    {
        /// <summary>
        /// Locates the index of a data point with a particular value
        /// which best matches the desired <see cref="GeometricSearch">search criteria</see>.
        /// </summary>
        /// <param name="xSource">
        /// A <see cref="IList{T}">list</see> of X vector values.
        /// </param>
        /// <param name="ySource">
        /// A <see cref="IList{T}">list</see> of Y vector values.
        /// </param>
        /// <param name="xValue">
        /// The desired X point the search will match.
        /// </param>
        /// <param name="yValue">
        /// The desired Y point the search will match.
        /// </param>
        /// <param name="xScaleFactor">
        /// Used to make the desired X value apples to a range of values (e.g. make an Angle relate to a voltage or speed)
        /// </param>
        /// <param name="firstIndex">
        /// The first index of the search interval.
        /// If <see cref="int.MinValue"/> or -1  is given the first index of the data array is used.
        /// </param>
        /// <param name="lastIndex">
        /// The last index of the search interval.
        /// If <see cref="int.MaxValue"/> or -1 is given the last index of the data array is used.
        /// </param>
        /// <param name="geometricSearch"><see cref="GeometricSearch"/></param>
        /// <param name="searchDirection">
        /// Not used; the search always begins at the first index.
        /// </param>
        /// <returns>
        /// The index of the point which best matched the desired criteria.
        /// If no point was found, 0 is returned.
        /// </returns>
        public int GetIndex(IList<double> xSource, IList<double> ySource
            , double xValue, double yValue, double xScaleFactor
            , int firstIndex, int lastIndex, GeometricSearch geometricSearch
            , SearchDirection searchDirection)
        {
            // Check initial conditions.
            if (xSource == null || ySource == null)
            {
                throw new ParameterValueInvalidException();
            }
            if (xSource.Count != ySource.Count)
            {
                throw new ParameterValueInvalidException();
            }

            // Search initial settings
            int iMin = 0;
            int iMax = xSource.Count - 1;
            // A first index equal to Count passes its check; the last index must lie inside the
            // vector, so the iMax used by the loops is never past the last element.
            if (firstIndex >= 0 && firstIndex <= xSource.Count)
            {
                iMin = firstIndex;
            }
            if (lastIndex >= 0 && lastIndex < xSource.Count)
            {
                iMax = lastIndex;
            }

            int result = iMin <= iMax ? iMin : 0;

            switch (geometricSearch)
            {
                case GeometricSearch.NearestX:
                    {
                        for (int i = iMin; i >= iMin && i <= iMax; i++)
                        {
                            // The difference is signed, so this favours the smallest xSource[i] -
                            // xValue, not the closest value; NearestXAbs compares magnitudes.
                            if (xSource[i] - xValue < xSource[result] - xValue)
                            {
                                if (xSource[i] == xValue)
                                {
                                    return i;
                                }
                                result = i;
                            }
                        }
                        break;
                    }
                case GeometricSearch.NearestXAbs:
                    {
                        for (int i = iMin; i >= iMin && i <= iMax; i++)
                        {
                            // A valid sample always replaces a NaN best result, because
                            // comparisons with NaN are false.
                            if (Math.Abs(xSource[i] - xValue) < Math.Abs(xSource[result] - xValue) || (!double.IsNaN(xSource[i]) && double.IsNaN(xSource[result])))
                            {
                                if (xSource[i] == xValue)
                                {
                                    return i;
                                }
                                result = i;
                            }
                        }
                        break;
                    }
                case GeometricSearch.NearestY:
                    {
                        for (int i = iMin; i >= iMin && i <= iMax; i++)
                        {
                            if (ySource[i] - yValue < ySource[result] - yValue)
                            {
                                if (ySource[i] == yValue)
                                {
                                    return i;
                                }
                                result = i;
                            }
                        }
                        break;
                    }
                case GeometricSearch.NearestPoint:
                    {
                        double nearest = double.MaxValue;
                        for (int i = iMin; i >= iMin && i <= iMax; i++)
                        {
                            // Euclidic metric for calculating distance between two "points"
                            double diffY = ySource[i] - yValue;
                            diffY = diffY * diffY;

                            double diffX = xSource[i] - xValue;
                            // The X distance is scaled before squaring so that X and Y in
                            // different units can be weighed against each other.
                            diffX = diffX * xScaleFactor;
                            diffX = diffX * diffX;

                            double diff = diffX + diffY;
                            if (diff < nearest)
                            {
                                result = i;
                                nearest = diff;
                            }
                        }
                        break;
                    }
            }
            return result;
        }
    }
}
