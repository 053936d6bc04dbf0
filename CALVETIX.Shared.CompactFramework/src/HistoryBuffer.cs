using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVETIX.Shared.CompactFramework
{
    /// <summary>
    /// generic(online) history buffer
    /// </summary>
    public class HistoryBuffer : IHistoryBuffer, IDisposable, IRealTimeDataInterface
    {
        /// <summary>
        /// One lock shared by every HistoryBuffer instance, so work on any buffer blocks all
        /// others. SyncObject hands out this same object.
        /// </summary>
        public static object syncObject = new object();

        private RingBufferType ringBufferType; //Porting to Castellum (and for this reason as well on the PC)

        private CompressorType compressorType;

        /// <summary>
        /// Range information
        /// </summary>
        private double trackingMinX;

        private int sameSampleTime = 0;

        /// <summary>
        /// Point limit. Once reached, AddPoint first trims off-screen points, then compresses, then
        /// drops the oldest points.
        /// </summary>
        private int maxSize = 1000;

        private List<double> xData = new List<double>();
        private List<double> yData = new List<double>();

        /// <summary>
        /// Range information of the data displayed
        /// </summary>
        private double trackingRangeX = double.MaxValue;

        /// <summary>
        /// To check if the the current sample time already exists in the common ring buffer
        /// </summary>
        private double lastSampleTime = double.NaN;

        /// <summary>
        /// Requester to support multiple access
        /// </summary>
        RequesterSpecificDataHandler requesterDataHandler = new RequesterSpecificDataHandler();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="size"></param>
        /// <param name="ringBufferType"></param>
        /// <param name="compressorType"></param>
        public HistoryBuffer(int size, RingBufferType ringBufferType, CompressorType compressorType)
        {
            this.ringBufferType = ringBufferType;
            this.compressorType = compressorType;

            // Only the list capacity of 1000 is fixed. The limit comes from size until
            // SetResolution or Resize changes it.
            this.maxSize = size;

            this.xData = new List<double>(1000);
            this.yData = new List<double>(1000);
        }
        
        #region IDisposable

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            this.xData.Clear();
            this.yData.Clear();
        }

        #endregion

        #region IHistoryBuffer

        public void SetResolution(int resolution)
        {
            lock (HistoryBuffer.syncObject)
            {
                switch (this.compressorType)
                {
                    //Porting to Castellum compressorType must be set before calling this method because MERGE_MINMAX_X can't be detect in case of touch
                    case CompressorType.MERGE_MINMAX_X:
                        {
                            if (resolution < 1)
                                resolution = 1;
                            // Factor 4 because compression keeps up to four points per x bucket.
                            // Example: resolution 250 gives maxSize 1000. Values below 1 count as
                            // 1, so maxSize is at least 4.
                            maxSize = 4 * resolution;
                            break;
                        }
                }
            }
        }

        public void Resize(int resolution, double trackingRangeX)
        {
            lock (HistoryBuffer.syncObject)
            {
                // Values below 1 count as 1, as in SetResolution; a limit of 0 would make AddPoint
                // remove one point more than the buffer holds.
                if (resolution < 1)
                    resolution = 1;
                // Other compressor types use the resolution itself as the limit. Stored points are
                // not cut here; the new limit applies on the next AddPoint.
                this.maxSize = resolution;
                this.trackingRangeX = trackingRangeX;
                switch (this.compressorType)
                {
                    case CompressorType.MERGE_MINMAX_X:
                        {
                            maxSize = 4 * resolution;
                            break;
                        }					
                }
            }
        }
        public void SetTrackingMinX(double trackingMinX)
        {
            this.trackingMinX = trackingMinX;
        }

        public void SetTrackingRangeX(double trackingRangeX)
        {
            this.trackingRangeX = trackingRangeX;
        }

        public object SyncObject
        {
            get { return syncObject; }
        }

        public void Clear()
        {
            lock (HistoryBuffer.syncObject)
            {
                this.xData.Clear();
                this.yData.Clear();
                // Registered requesters stay; only their indices, segment ranges and the x maximum
                // are reset.
                this.requesterDataHandler.Reset();
                this.trackingMinX = 0; //Porting to Castellum in case of RingBufferType.TRACKING_X_AXIS
                this.lastSampleTime = double.NaN;
            }
        }

        /// <summary>
        /// Samples sharing one sample time and one y are collapsed. The first two are stored, and
        /// every further one overwrites the second, so a flat run keeps its start and its moving
        /// end.
        /// </summary>
        public void AddPoint(double sampleTime, double x, double y)
        {
            lock (HistoryBuffer.syncObject)
            {
                // was the last data point already merged ?
                int index = this.Count - 1;
                // A NaN y never equals the stored y, so NaN samples always reset the counter.
                if (index >= 0 && sampleTime == this.lastSampleTime && y == this.yData[index])
                    sameSampleTime++;
                else
                    sameSampleTime = 0;

                // merge the point into the last point, replacing the last point
                if (sameSampleTime > 1)
                {
                    this.xData[index] = x;
                    this.yData[index] = y;
                    // Passing the overwritten point's index makes a viewer that last fetched
                    // exactly that point start one point earlier next time.
                    this.requesterDataHandler.AddPoint(x, y, this.Count - 1);
                }
                else // add a new point
                {
                    AddPoint(x, y);
                }
                this.lastSampleTime = sampleTime;

                // Remove points with psat value
                if (ringBufferType == RingBufferType.TRACKING_X_AXIS)
                {
                    double rangeMin = trackingMinX;
                    // At least one point exists here: either one was just stored, or the duplicate
                    // check needed an existing one.
                    double firstRange = xData[0]; //Porting to Castellum

                    double maxRange = this.requesterDataHandler.MaxRangeX;
                    if (!double.IsNaN(maxRange) && !double.IsNaN(this.trackingRangeX) && !double.IsNaN(firstRange))
                    {
                        rangeMin = Math.Max(trackingMinX, maxRange - trackingRangeX);
                        // Trimming waits until the data span exceeds twice the visible range, so
                        // it runs in batches. Example: range 10, oldest x 0 and newest x 21 cut
                        // below max(trackingMinX, 11). With the default range of double.MaxValue
                        // the doubled value is infinity, so nothing is trimmed.
                        if ((maxRange - firstRange) > 2 * trackingRangeX)
                            RemovePoints(this.xData, this.yData, rangeMin);
                    }
                }
            }
        }
        /// <summary>
        /// Retrotting to .net CF because of different sample time per loop item
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void AddPoint(double x, double y)
        {
            lock (HistoryBuffer.syncObject)
            {
                // Exact repeats of the last point are dropped. NaN never compares equal, so NaN
                // points are always stored.
                int index = Count - 1;
                if (index >= 0 && x == xData[index] && y == yData[index])
                    return;
                // Remove points with psat x value
                if (this.Count >= this.maxSize)
                {
                    switch (ringBufferType)
                    {
                        case RingBufferType.TRACKING_X_AXIS:
                            {
                                double rangeMin = trackingMinX;
                                // Unlike AddPoint(sampleTime, x, y), this trims whenever the
                                // buffer is full, without waiting for twice the range. MaxRangeX
                                // is NaN until a non-NaN x has been added; until then only
                                // trackingMinX bounds the cut.
                                double maxRange = requesterDataHandler.MaxRangeX;
                                if (!double.IsNaN(maxRange))
                                    rangeMin = Math.Max(trackingMinX, maxRange - trackingRangeX);
                                RemovePoints(xData, yData, rangeMin);
                            }
                            break;
                    }
                }

                // data compression required ?
                if (this.Count >= this.maxSize)
                {
                    switch (this.compressorType)
                    {
                        // for merging use 4 times the point count as there is parts of the curve which
                        // are horizontal (min == max on range x)
                        case CompressorType.MERGE_MINMAX_X:
                            {
                                // get current x ranges
                                Range rangeX = Range.Empty;
                                Range rangeY = Range.Empty;
                                // Uses the full x span, ignoring trackingMinX. The bucket width is
                                // four times the span over maxSize. Example: maxSize 400 and x
                                // from 0 to 100 give width 1, that is 100 buckets of at most four
                                // points, counted from trackingMinX.
                                GetRanges(ref rangeX, ref rangeY, false);

                                // compress the data range by factor 4
                                CompressPoints(ref this.xData, ref this.yData, this.trackingMinX, 4 * (rangeX.Max - rangeX.Min) / this.maxSize);
                                break;
                            }
                    }
                }

                // data compression not performed ?
                if (this.Count >= this.maxSize)
                {
                    // ring buffer -> remove the first element (FIFO)
                    int removeCount = Count - this.maxSize + 1;
                    // Frees exactly one slot for the new point. Example: 1000 points with maxSize
                    // 1000 remove 1; after shrinking maxSize to 400 the same buffer loses 601.
                    this.xData.RemoveRange(0, removeCount);
                    this.yData.RemoveRange(0, removeCount);
                    // Viewer indices move back by the same count so they still name the same
                    // points.
                    this.requesterDataHandler.RemovePoints(removeCount);
                }

                // add new data point
                this.requesterDataHandler.AddPoint(x, y, this.Count - 1);
                // Requesters were told before this append, so their maxIndex was the previous last
                // point. A viewer that had fetched that point restarts one point earlier.
                this.xData.Add(x);
                this.yData.Add(y);
            }
        }

        /// <summary>
        /// Remove points with x value lower than the rangeMin value
        /// </summary>
        /// <param name="rangeMin">The values must be lower than the rangeMin to be removed</param>
        private void RemovePoints(List<double> rangeData, List<double> valueData, double rangeMin)
        {
            // With two points or fewer nothing is removed. The scan never reaches the last point,
            // so at least one point always stays.
            if (rangeData.Count <= 2)
                return;

            // A leading point below rangeMin goes only if its successor is below too, so the last
            // point left of rangeMin stays and the curve still enters the view at its edge.
            // Example: rangeMin 10 and x 7, 8, 9, 12 remove 7 and 8. The scan stops at the first
            // point matching neither rule.
            int i = 0;
            while (i < rangeData.Count - 1 && //there are at least 2 data left
                (double.IsNaN(rangeData[i]) || double.IsNaN(valueData[i]) || //Rule: A NaN removes all values beforehend --> Because of caching of values (line chart repetition)
                (rangeData[i] < rangeMin && rangeData[i + 1] < rangeMin) //Both values must be removed case
                )
                )
                i++;

            if (i > 0)
            {
                rangeData.RemoveRange(0, i);
                valueData.RemoveRange(0, i);
                this.requesterDataHandler.RemovePoints(i);
            }
        }

        /// <summary>
        /// Merges points lying in the same x area, keeping first, min, max and last point
        /// </summary>
        /// <param name="mergeBase">Where to start to merge data (from this value)</param>
        /// <param name="mergeDelta">Area of x to merge in</param>
        private void CompressPoints(ref List<double> rangeData, ref List<double> valueData, double mergeBase, double mergeDelta)
        {
            // Only neighbouring points are grouped, so a group ends at the first point in another
            // bucket of width mergeDelta, counted from mergeBase. Each group keeps at most its
            // first, lowest, highest and last point, in x order.
            List<double> compressedRange = new List<double>(rangeData.Count);
            List<double> compressedValue = new List<double>(valueData.Count);

            // The lists are left untouched when there are two points or fewer.
            if (rangeData.Count <= 2)
                return;

            for (int i = 0; i < rangeData.Count; i++)
            {
                int indexMarker = i;
                //both value must not be NaN to group (value of range can only be NaN because of points deleted at the beginning of the Buffer)
                if (double.IsNaN(rangeData[i]) || double.IsNaN(valueData[i]))
                {
                    // A NaN point is kept only right after a valid point, so runs of NaN shrink to
                    // one gap marker and leading NaN points disappear.
                    if (compressedRange.Count > 0 && !double.IsNaN(compressedRange[compressedRange.Count - 1]) && !double.IsNaN(compressedValue[compressedValue.Count - 1]))
                    {
                        compressedRange.Add(rangeData[i]);
                        compressedValue.Add(valueData[i]);
                    }
                    // With nothing kept yet the new index is -1, which GetNewSegmentData treats as
                    // 0.
                    this.requesterDataHandler.UpdateIndex(indexMarker, i, compressedRange.Count - 1);
                    continue;
                }

                double x0 = rangeData[i];
                double y0 = valueData[i];
                // add new data point
                compressedRange.Add(x0);
                compressedValue.Add(y0);

                // evaluate min max of merged points
                int mergeCount = 1;
                // yMin and yMax hold the group's lowest and highest y; yMinAt and yMaxAt hold the x
                // where they occur. All start at the group's first point.
                double yMin = y0;
                double yMinAt = x0;
                double yMax = y0;
                double yMaxAt = x0;

                // Truncation toward zero puts x just below mergeBase in the same bucket as x just
                // above it. Example: base 0 and width 1 put -0.5 and 0.5 both in bucket 0.
                while (
                    i + 1 < rangeData.Count &&
                    (int)((rangeData[i + 1] - mergeBase) / mergeDelta) == (int)((x0 - mergeBase) / mergeDelta)
                    )
                {
                    i++;
                    mergeCount++;
                    // Points identical to the first point do not count toward min or max.
                    if (valueData[i] != y0 || rangeData[i] != x0)
                    {
                        if (valueData[i] < yMin)
                        {
                            yMin = valueData[i];
                            yMinAt = rangeData[i];
                        }
                        if (valueData[i] > yMax)
                        {
                            yMax = valueData[i];
                            yMaxAt = rangeData[i];
                        }
                    }
                }

                // Viewer indices pointing anywhere in the old group, positions indexMarker to i,
                // move to the group's first point in the new list.
                this.requesterDataHandler.UpdateIndex(indexMarker, i, compressedRange.Count - 1);
                bool addAtEnd = false;

                // add min / max value if 4 or more points were merged
                if (mergeCount >= 4)
                {
                    if (yMinAt != x0 && yMinAt != rangeData[i])		// make sure the new point IS inside the merge range
                    {
                        compressedRange.Add(yMinAt);
                        compressedValue.Add(yMin);
                        addAtEnd = true;
                    }
                    if (yMaxAt != x0 && yMaxAt != rangeData[i])	// make sure the new point IS inside the merge range
                    {
                        // Keeps x order when both extremes are added and the minimum lies right of
                        // the maximum: the maximum goes in before the minimum.
                        if (yMinAt > yMaxAt && addAtEnd)
                        {
                            // values must be sorted !
                            compressedRange.Insert(compressedRange.Count - 1, yMaxAt);
                            compressedValue.Insert(compressedValue.Count - 1, yMax);
                        }
                        else
                        {
                            compressedRange.Add(yMaxAt);
                            compressedValue.Add(yMax);
                        }
                    }
                }
                // add third point, if one of it's min or max values
                if (mergeCount == 3)
                {
                    // In a three-point group the middle point survives only if its y equals the
                    // group's lowest or highest y.
                    if (valueData[i - 1] == yMin || valueData[i - 1] == yMax)
                    {
                        compressedRange.Add(rangeData[i - 1]);
                        compressedValue.Add(valueData[i - 1]);
                    }
                }

                // add last point (if not already merged)
                if (mergeCount >= 2)
                {
                    // A group of two or more always keeps its last point, so every group keeps its
                    // first and last point.
                    compressedRange.Add(rangeData[i]);
                    compressedValue.Add(valueData[i]);
                }
            }


            rangeData.Clear();
            valueData.Clear();
            // The caller's fields now refer to the new lists; the old ones were emptied first.
            rangeData = compressedRange;
            valueData = compressedValue;
        }


        /// <summary>
        /// Evaluates the min and max ranges of x and y
        /// Not used in case of resize thread - to much effort
        /// </summary>
        /// <remarks>
        /// To only be used by application thread
        /// slow implementation
        /// </remarks>
        public void GetRanges(ref Range rangeX, ref Range rangeY, bool useTrackingMin)
        {
            // With useTrackingMin set, a point whose x is below trackingMinX adds to neither
            // range. A NaN x still lets its y count. With no usable values both ranges stay Empty.
            lock (HistoryBuffer.syncObject)
            {
                rangeX = Range.Empty;
                rangeY = Range.Empty;

                for (int i = 0; i < Count; i++)
                {
                    double x = xData[i];
                    double y = yData[i];

                    if (!double.IsNaN(x))
                    {
                        if (useTrackingMin && x < trackingMinX)
                            continue;

                        if (x > rangeX.Max)
                            rangeX.Max = x;

                        if (x < rangeX.Min)
                            rangeX.Min = x;
                    }
                    if (!double.IsNaN(y))		// value
                    {
                        if (y > rangeY.Max)
                            rangeY.Max = y;

                        if (y < rangeY.Min)
                            rangeY.Min = y;
                    }
                }
            }
        }

        /// <summary>
        /// Evaluates the min and max ranges of x and y
        /// - Used in case of resize thread (trackingMinX could change during this operation) avoid of using the member trackingMinX
        /// </summary>
        /// <remarks>
        /// To only be used by application thread
        /// slow implementation
        /// </remarks>
        public void GetRanges(ref Range rangeX, ref Range rangeY, double trackingMinX)
        {
            // Same scan, but the threshold comes from the argument, which hides the field, so a
            // concurrent SetTrackingMinX cannot change it mid-scan.
            lock (HistoryBuffer.syncObject)
            {
                rangeX = Range.Empty;
                rangeY = Range.Empty;

                for (int i = 0; i < Count; i++)
                {
                    double x = xData[i];
                    double y = yData[i];

                    if (!double.IsNaN(x))
                    {
                        if (x < trackingMinX)
                            continue;

                        if (x > rangeX.Max)
                            rangeX.Max = x;

                        if (x < rangeX.Min)
                            rangeX.Min = x;

                    }
                    if (!double.IsNaN(y))		// value
                    {
                        if (y > rangeY.Max)
                            rangeY.Max = y;

                        if (y < rangeY.Min)
                            rangeY.Min = y;
                    }
                }
            }
        }

        /// <summary>
        /// needed by irealtimeinterface
        /// </summary>
        /// <returns></returns>
        public int Count
        {
            get { return xData.Count; }
        }

        public void GetNewSegmentRanges(object requester, ref Range segmentRangeX, ref Range segmentRangeY)
        {
            lock (HistoryBuffer.syncObject)
            {
                // Ranges are handed over and reset, so each call covers only points added since
                // the previous call of this method, independent of GetNewSegmentData.
                requesterDataHandler.GetNewSegmentRanges(requester, ref segmentRangeX, ref segmentRangeY);
            }
        }

        public void GetData(object requester, ref List<double> dataX, ref List<double> dataY)
        {
            lock (HistoryBuffer.syncObject)
            {
                // Returns copies. The viewer's index is set to the last point, or to -1 when the
                // buffer is empty.
                dataX = xData.GetRange(0, Count);
                dataY = yData.GetRange(0, Count);

                requesterDataHandler.SetIndexLastGetData(requester, Count - 1);
            }
        }

        public void GetNewSegmentData(object requester, ref List<double> dataX, ref List<double> dataY)
        {
            lock (HistoryBuffer.syncObject)
            {
                int index = 0;
                // Unregistered requesters get index 0 and so receive the whole buffer on every
                // call.
                index = requesterDataHandler.GetIndexLastGetData(requester);
                if (index < 0)
                    index = 0;
                // The start is the last point of the previous fetch, so consecutive segments share
                // one point. Clamping covers the -1 left by an empty fetch or by compression.
                int count = Count - index;
                if (count < 0)
                    count = 0;

                // get new values
                dataX = xData.GetRange(index, count);
                dataY = yData.GetRange(index, count);

                // set pointer for next time
                requesterDataHandler.SetIndexLastGetData(requester, Count - 1);
            }
        }

        public void RegisterRequester(object requester)
        {
            lock (HistoryBuffer.syncObject)
            {
                requesterDataHandler.Register(requester);
            }
        }
        public void UnregisterRequester(object requester)
        {
            lock (HistoryBuffer.syncObject)
            {
                requesterDataHandler.Unregister(requester);
            }
        }
        #endregion

        #region IRealTimeDataInterface

        /// <summary>
        /// 10E14 equals 1e15. Values beyond ±1e15 and the exact, case-sensitive string "NoValue"
        /// become NaN.
        /// </summary>
        public void AddDataPoint(double x, double y, string strValue)
        {
            // don't add values thats greater or lower than +/-10E14 or "NoValue" values to PlotDisplayData
            // this also eliminates the exception while painting zooming PlotDisplay diagram occuring after trigger
            // while (first) signal data is not still inside the currently displayed area
            if (y > 10E14 || y < -10E14)        // no value (replace with NaNs)
                y = double.NaN;
            else if (strValue == "NoValue")     // no value (replace with NaNs)
                y = double.NaN;

            // A NaN y is still stored with its x and acts as a gap.
            this.AddPoint(x, y);
        }
        #endregion
    }



    /// <summary>
    /// Data handler for all requesters
    /// </summary>
    /// <remarks>
    /// To minimize the calucaltions made by application thread to calculate ranges (especially when historybuffer contains more than 50 000 point)
    /// a handler is created to handle values with multiple application rendering instances
    /// </remarks>
    public class RequesterSpecificDataHandler : Dictionary<object, RequesterSpecificData>
    {
        /// <summary>
        /// Range of x
        /// </summary>
        double maxRangeX = double.MinValue;

        /// <summary>
        /// Registers a specifc object to manage requested values
        /// </summary>
        /// <param name="requester"></param>
        public void Register(object requester)
        {
            // Requesters are keyed by the Dictionary's default equality. Registering twice keeps
            // the existing state.
            if (!ContainsKey(requester))
            {
                Add(requester, new RequesterSpecificData());
            }
        }

        /// <summary>
        /// Unregisters a specifc object to manage requested values
        /// </summary>
        /// <param name="requester"></param>
        public void Unregister(object requester)
        {
            if (ContainsKey(requester))
            {
                Remove(requester);
            }
        }

        /// <summary>
        /// Reset all data
        /// </summary>
        public void Reset()
        {
            // This does not remove requesters; only their indices and segment ranges are cleared.
            maxRangeX = double.MinValue;

            foreach (RequesterSpecificData data in Values)
            {
                data.Reset();
            }
        }

        /// <summary>
        /// Add point to all data range counters
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="maxIndex"></param>
        public void AddPoint(double x, double y, int maxIndex)
        {
            // maxRangeX only grows. Removing or overwriting points never lowers it, and a NaN x
            // never raises it.
            if (x > maxRangeX)
                maxRangeX = x;

            foreach (RequesterSpecificData data in Values)
            {
                data.AddPoint(x, y, maxIndex);
            }
        }

        /// <summary>
        /// Remove points to all data range counters
        /// </summary>
        /// <param name="deltaCount"></param>
        public void RemovePoints(int deltaCount)
        {
            foreach (RequesterSpecificData data in Values)
            {
                data.RemovePoints(deltaCount);
            }
        }

        /// <summary>
        /// Update points to all data range counters
        /// </summary>
        /// <param name="i"></param>
        /// <param name="indexMarker"></param>
        /// <param name="maxIndex"></param>
        public void UpdateIndex(int indexMarker, int i, int maxIndex)
        {
            foreach (RequesterSpecificData data in Values)
            {
                data.UpdateIndex(indexMarker, i, maxIndex);
            }
        }
		
        /// <summary>
        /// Range of x maximum
        /// </summary>
        public double MaxRangeX
        {
            get
            {
                // MinValue marks the unset state and is reported as NaN.
                if (maxRangeX == double.MinValue)
                    return double.NaN;
                return maxRangeX;
            }
        }

        /// <summary>
        /// Returns the x and y range
        /// </summary>
        public void GetNewSegmentRanges(object requester, ref Range segmentRangeX, ref Range segmentRangeY)
        {
            RequesterSpecificData data;
            if (TryGetValue(requester, out data))
            {
                // Reading resets the stored ranges to Empty.
                segmentRangeX = data.segmentRangeX;
                segmentRangeY = data.segmentRangeY;
                data.segmentRangeX = Range.Empty;
                data.segmentRangeY = Range.Empty;
            }
            else
            {
                segmentRangeX = Range.Empty;
                segmentRangeY = Range.Empty;
            }
        }

        /// <summary>
        /// Resets the index to the latest data point
        /// </summary>
        public void SetIndexLastGetData(object requester, int index)
        {
            RequesterSpecificData data;
            if (TryGetValue(requester, out data))
            {
                // Unregistered requesters are ignored.
                data.indexLastGetData = index;
            }
        }


        /// <summary>
        /// Get index from latest get data call
        /// </summary>
        public int GetIndexLastGetData(object requester)
        {
            RequesterSpecificData data;
            if (TryGetValue(requester, out data))
                return data.indexLastGetData;
            return 0;
        }
    }

    /// <summary>
    /// Data relevant per requester
    /// </summary>
    public class RequesterSpecificData
    {
        /// <summary>
        /// Index of last get data
        /// </summary>
        public int indexLastGetData = 0;

        /// <summary>
        /// Range of data in buffer since last getData call
        /// </summary>
        public Range segmentRangeX = Range.Empty;
        public Range segmentRangeY = Range.Empty;

        /// <summary>
        /// Reset all values
        /// </summary>
        public void Reset()
        {
            indexLastGetData = 0;
            segmentRangeX = Range.Empty;
            segmentRangeY = Range.Empty;
        }

        /// <summary>
        /// Add point to counter
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="maxIndex"></param>
        public void AddPoint(double x, double y, int maxIndex)
        {
            // When the viewer's last fetched index equals maxIndex, the next fetch starts one
            // point earlier. Index 0 is never lowered.
            if (indexLastGetData == maxIndex && indexLastGetData > 0)
                indexLastGetData--;

            // for the new segment draw -> calculate x and y ranges
            if (x > segmentRangeX.Max)
                segmentRangeX.Max = x;
            if (x < segmentRangeX.Min)
                segmentRangeX.Min = x;
            // NaN values fail every comparison and never widen the ranges.
            if (y > segmentRangeY.Max)
                segmentRangeY.Max = y;
            if (y < segmentRangeY.Min)
                segmentRangeY.Min = y;
        }

        /// <summary>
        /// Remove points from counter
        /// </summary>
        /// <param name="deltaCount"></param>
        public void RemovePoints(int deltaCount)
        {
            // Removal from the front shifts indices down. The index is clamped at 0 once the
            // fetched point itself is gone.
            indexLastGetData -= deltaCount;
            if (indexLastGetData < 0)
                indexLastGetData = 0;
        }

        /// <summary>
        /// Update points in counter
        /// </summary>
        /// <param name="i"></param>
        /// <param name="indexMarker"></param>
        /// <param name="maxIndex"></param>
        public void UpdateIndex(int indexMarker, int i, int maxIndex)
        {
            // if the zoom stuff is visible, the index must be set to the new merge last index in the history buffer
            if (indexLastGetData >= indexMarker && indexLastGetData <= i)
                indexLastGetData = maxIndex;
        }
    }
}
