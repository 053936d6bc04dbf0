using System;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Provides methods for calculating of legal indices within the serial values of numeric vectors using of boundary specifications.
    /// </summary>
    public static class TimeRangeTool
    {
        /// <summary>
        /// Returns the time vector of a <see cref="DataObject"/> if contained within the <see cref="DataGroup"/> else <c>null</c>.
        /// Performs also a regular time conversion used in mixed TestDrive configurations.
        /// </summary>
        public static NumericVector GetTimeVector(DataObject dataObject)
        {
            NumericVector timeVector = null;

            if (dataObject is NumericVector)
            {
                var numeric = (NumericVector) dataObject;
                // Numeric vectors get their time channel through the TestDrive helper, which
                // covers mixed configurations; other types use their own X only when it is time
                // formatted.
                timeVector = TestDriveHelper.GetTimeChannel(dataObject.DataGroup, numeric);
            }
            else if (dataObject is Signal)
            {
                var signal = (Signal) dataObject;
                if (signal.X.IsTimeFormat) timeVector = signal.X;
            }
            else if (dataObject is SharedTimeComponentObject)
            {
                var com = dataObject as SharedTimeComponentObject;
                if (com.X.IsTimeFormat) timeVector = com.X as NumericVector;
            }
            else if (dataObject is BlockSignal)
            {
                var block = (BlockSignal) dataObject;
                if (block.X.IsTimeFormat) timeVector = block.X;
            }

            return timeVector;
        }

        /// <summary>
        /// Returns the index of the serial value nearest to the given time or <c>0</c> otherwise.
        /// </summary>
        /// <param name="timeVector">A time vector or <c>null</c> if not contained within the <see cref="DataGroup"/></param>
        /// <param name="absoluteStartTime">A absolute time/date (DateTime.Kind = UTC) or <c>null</c>; supported by time formatted values only</param>
        /// <param name="relativeStartTime">A relative time/number or <c>null</c></param>
        /// <param name="startIndex">An index of serial values or <c>null</c></param>
        /// <returns>Returns the value index or <c>0</c> if disabled.</returns>
        public static int GetStartIndex(NumericVector timeVector, DateTime? absoluteStartTime, double? relativeStartTime, int? startIndex)
        {
            var result = 0;

            // A negative start index is clamped to 0.
            if (startIndex != null)
                result = Math.Max(result, startIndex.Value);

            // A time bound replaces the start index entirely instead of combining with it; the
            // absolute time wins when both time bounds are given.
            if (absoluteStartTime != null && timeVector != null && timeVector.IsTimeFormat)
            {
                var monotonIndexFinder = new MonotonIndexFinder();
                result = monotonIndexFinder.GetIndex(timeVector, TimeTool.DateTimeToInternalTime(absoluteStartTime.Value), SearchType.CrossingNext, SearchDirection.Up);
            }

            else if (relativeStartTime != null && timeVector != null)
            {
                var monotonIndexFinder = new MonotonIndexFinder();
                result = monotonIndexFinder.GetIndex(timeVector, relativeStartTime.Value, SearchType.CrossingNext, SearchDirection.Up);
            }

            return result;
        }

        /// <summary>
        /// Returns the index of the serial value nearest to the given time or <c>Count -1</c> otherwise.
        /// </summary>
        /// <param name="timeVector">A time vector or <c>null</c> if not contained within the <see cref="DataGroup"/></param>
        /// <param name="dataObject">The <see cref="DataObject"/></param>
        /// <param name="absoluteEndTime">A absolute time/date (DateTime.Kind = UTC) or <c>null</c>; supported by time formatted values only</param>
        /// <param name="relativeEndTime">A relative time/number or <c>null</c></param>
        /// <param name="endIndex">An index of serial values or <c>null</c></param>
        /// <returns>Returns the value index or <c>Count -1</c> if disabled.</returns>
        public static int GetEndIndex(NumericVector timeVector, DataObject dataObject, DateTime? absoluteEndTime, double? relativeEndTime, int? endIndex)
        {
            var result = 0;

            // The default end is the last sample of the time vector, or of the object itself when
            // there is no time vector; an empty vector yields 0, not -1.
            if (timeVector != null)
            {
                result = Math.Max(0, timeVector.Count - 1);
            }
            else if (dataObject is IVector)
            {
                result = Math.Max(0, ((IVector) dataObject).Count - 1);
            }
            else if (dataObject is SharedTimeComponentObject)
            {
                result = Math.Max(0, ((SharedTimeComponentObject)dataObject).Count - 1);
            }

            // An explicit end index can only shorten the range; as with the start, a time bound
            // then overrides it.
            if (endIndex != null)
                result = Math.Min(result, endIndex.Value);

            if (absoluteEndTime != null && timeVector != null && timeVector.IsTimeFormat)
            {
                var monotonIndexFinder = new MonotonIndexFinder();
                result = monotonIndexFinder.GetIndex(timeVector, TimeTool.DateTimeToInternalTime(absoluteEndTime.Value), SearchType.CrossingPrevious, SearchDirection.Up);
            }

            else if (relativeEndTime != null && timeVector != null)
            {
                var monotonIndexFinder = new MonotonIndexFinder();
                result = monotonIndexFinder.GetIndex(timeVector, relativeEndTime.Value, SearchType.CrossingPrevious, SearchDirection.Up);
            }

            return result;
        }

        /// <summary>
        /// Returns insertion index of the given serial value of contained segmentation.
        /// </summary>
        internal static int GetInsertionIndex(this NumericVector sourceVector, NumericVector insertVector, bool autoSplit, out bool strictSmoothTransition)
        {
            var blockStartTransition = false;
            var blockEndTransition = false;

            // The default is to append after the last segment; -1 means the insert range lies
            // fully inside an existing segment.
            var result = sourceVector.SegmentCount;

            // Only time-formatted, non-empty vectors are placed by date; otherwise the append
            // position is returned.
            if (sourceVector.IsTimeFormat && insertVector.IsTimeFormat && sourceVector.Count > 0 && insertVector.Count > 0)
            {
                // The first and last valid samples are used so that no-value entries at the edges
                // do not shift the range.
                var insertStartIndex = MonotonIndexFinder.GetBorderingValidValue(insertVector, 0, SearchType.CrossingNext);
                var insertEndIndex = MonotonIndexFinder.GetBorderingValidValue(insertVector, insertVector.Count - 1, SearchType.CrossingPrevious);

                if (insertStartIndex >= 0 && insertEndIndex >= 0 && insertStartIndex <= insertEndIndex)
                {
                    var insertStartDate = insertVector.GetValueAsDateTime(insertStartIndex);
                    var insertEndDate = insertVector.GetValueAsDateTime(insertEndIndex);

                    for (var segment = 0; segment < sourceVector.SegmentCount; segment++)
                    {
                        int segBegIndex;
                        int segEndIndex;
                        sourceVector.GetSegmentRange(segment, out segBegIndex, out segEndIndex);

                        if (segBegIndex >= 0)
                        {
                            var blockStartIndex = MonotonIndexFinder.GetBorderingValidValue(sourceVector, segBegIndex, SearchType.CrossingNext);
                            var blockEndIndex = MonotonIndexFinder.GetBorderingValidValue(sourceVector, segEndIndex, SearchType.CrossingPrevious);

                            // A segment whose valid bounds fall outside its own range or are
                            // reversed is skipped.
                            if (blockStartIndex >= 0 && blockEndIndex >= 0 && blockStartIndex >= segBegIndex
                                && blockEndIndex <= segEndIndex && blockStartIndex <= segEndIndex && blockStartIndex <= blockEndIndex)
                            {
                                var blockStartDate = sourceVector.GetValueAsDateTime(blockStartIndex);
                                var blockEndDate = sourceVector.GetValueAsDateTime(blockEndIndex);

                                if (autoSplit)
                                {
                                    // 100 ticks is 10 µs; block edges this close to the inserted
                                    // range count as touching.
                                    const int glueEpsilonTicks = 100;
                                    if (Math.Abs(blockEndDate.Ticks - insertStartDate.Ticks) <= glueEpsilonTicks)
                                        blockEndTransition = true;

                                    if (Math.Abs(blockStartDate.Ticks - insertEndDate.Ticks) <= glueEpsilonTicks)
                                        blockStartTransition = true;
                                }

                                // Segments are walked in order, so the first segment starting
                                // after the insert start becomes the insertion point.
                                if (insertStartDate < blockStartDate)
                                {
                                    result = segment;
                                    break;
                                }
                                else if (insertStartDate >= blockStartDate && insertEndDate <= blockEndDate)
                                {
                                    result = -1;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // A transition found in any visited segment counts, not just the chosen one.
            strictSmoothTransition = blockStartTransition || blockEndTransition;

            if (!strictSmoothTransition)
            {
                if (autoSplit) { IpeTrace.Trace(IpeTrace.Severity.Debug, IpeTrace.Filter.Base, "DataPool:TimeRangeTool", "InsertionIndex -> {0}: Autosplit active but chosen epsilon was too small.", result); }
            }

            return result;
        }

        /// <summary>
        /// Return the sample rate of Signal or NumericVector if it's a cyclic or non cyclic time vector.
        /// </summary>
        public static double GetSampleRateOfNumericObject(DataObject dataObject)
        {
            NumericVector nonCyclicTimeVector = null;

            var signal = dataObject as Signal;
            if (signal != null)
            {
                if (signal.X.IsTimeFormat && signal.X.IsImplicit)
                {
                    // For an implicit time axis the rate is 1e7 ticks per second over the step,
                    // e.g. a 1 ms step of 10,000 ticks gives 1000 Hz.
                    return 1e7 / signal.X.GetValueAsTimeSpan(signal.X.ImplicitDeltaValue).Ticks;
                }
                nonCyclicTimeVector = signal.X;
            }

            var vector = dataObject as NumericVector;
            if (vector != null)
            {
                if (vector.IsTimeFormat)
                {
                    if (vector.IsImplicit)
                    {
                        return 1e7 / vector.GetValueAsTimeSpan(vector.ImplicitDeltaValue).Ticks;
                    }
                    nonCyclicTimeVector = vector;
                }
                // A TestDrive measurement replaces any time vector chosen above with its relative
                // time channel.
                if (TestDriveHelper.IsTestDriveMeasurement(vector.DataGroup))
                {
                    nonCyclicTimeVector = TestDriveHelper.GetRelativeTimeChannel(vector.DataGroup, vector); 
                }
            }

            if (nonCyclicTimeVector == null)
                return double.NaN;

            //Calculate sample rate for non cyclic time vector if iterate maximal first 10 values.
            return GetSampleRateOfNonCyclicTimeVector(nonCyclicTimeVector);
        }

        /// <summary>
        /// Gets the sample rate for non cyclic time vector.
        /// </summary>
        public static double GetSampleRateOfNonCyclicTimeVector(INumericVector nonCyclicTimeVector)
        {
            double result = 0;
            var min = double.MaxValue;
            // At most 10 gaps are averaged; vectors with fewer than 3 samples give a negative or
            // zero limit that is never reached, so the result is NaN.
            var iterations = Math.Min(nonCyclicTimeVector.Count - 2, 10);

            for (var i = 0; i < nonCyclicTimeVector.Count - 1; i++)
            {
                // A pair is skipped only when both samples are no-value; a single no-value sample
                // still enters the sum.
                if (nonCyclicTimeVector.IsNoValue(i) && nonCyclicTimeVector.IsNoValue(i + 1))
                    continue;

                double current;

                if (nonCyclicTimeVector.IsTimeFormat && !nonCyclicTimeVector.IsRelativeTime)
                {
                    var dateTime1 = nonCyclicTimeVector.GetValueAsDateTime(i);
                    var time1 = dateTime1.Ticks;
                    var time2 = nonCyclicTimeVector.GetValueAsDateTime(i + 1).Ticks;
                    //Calculate time difference in ticks
                    //Calculate the sample rate for given time difference
                    current = 1e7 / (time2 - time1);
                }
                else
                {
                    var v1 = nonCyclicTimeVector[i];
                    var v2 = nonCyclicTimeVector[i + 1];
                    // Relative or non-time values are taken as seconds, e.g. a 0.01 gap gives 100
                    // Hz.
                    current = 1 / (v2 - v1);
                }

                if (current < min)
                    min = current;

                result += current;

                // Skipped pairs still advance i, so fewer than iterations rates may be summed
                // while the mean still divides by iterations.
                if (i == iterations)
                {
                    min = Math.Min(min, result / iterations);
                    // The smaller of the minimum and the mean is used; rates of 1 Hz and up are
                    // rounded to whole hertz, slower rates keep their fraction.
                    return min < 1 ? min : Math.Round(min);
                }
            }
            return double.NaN;
        }
    }
}
