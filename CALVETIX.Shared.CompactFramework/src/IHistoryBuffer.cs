/*
 * Disposable contract for a buffer of X/Y points that callers fill through AddPoint, size through
 * SetResolution or Resize, empty with Clear, and read back as ranges or data lists through ref
 * parameters. The GetData and new-segment reads take a requester object, which can be registered
 * and unregistered. SyncObject is exposed alongside Count, and tracking along X is set by a
 * minimum and a range.
 */
namespace CALVETIX.Shared.CompactFramework
{
    using System;
    using System.Collections.Generic;

    public interface IHistoryBuffer : IDisposable
    {
        Int32 Count
        {
            get;
        }

        object SyncObject
        {
            get;
        }

        void SetResolution(Int32 resolution);
        
        void Clear();

        void SetTrackingMinX(Double minX);
        void SetTrackingRangeX(Double trackingMaxRangeX);

        void AddPoint(Double x, Double y);
        void AddPoint(Double sampleTime, Double x, Double y);

        void GetRanges(ref Range rangeX, ref Range rangeY, Boolean useTrackingMin);
        void GetRanges(ref Range rangeX, ref Range rangeY, Double trackingMin);

        void GetNewSegmentRanges(object requester, ref Range segmentRangeX, ref Range segmentRangeY);

        void GetData(object requester, ref List<Double> dataX, ref List<Double> dataY);
        void GetNewSegmentData(object requester, ref List<Double> newDataX, ref List<Double> newDataY);

        void Resize(Int32 resolution, Double trackingRangeX);

        void RegisterRequester(object requester);
        void UnregisterRequester(object requester);
    }
}
