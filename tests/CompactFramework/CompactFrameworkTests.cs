/*
 * Tests the history buffer that holds x/y points for several readers. Each registered object gets
 * the points added since its own last request, and Clear and Resize keep the readers working. The
 * file also checks how relative time labels split into units.
 */
using System.Collections.Generic;
using CALVETIX.Shared.CompactFramework;
using Xunit;

namespace CALVETIX.Tests.CompactFramework
{
    public class CompactFrameworkTests
    {
        [Fact]
        public void HistoryBufferServesEachReaderItsNewPoints()
        {
            var buffer = new HistoryBuffer(100, RingBufferType.NONE, CompressorType.NONE);
            object first = new object(), second = new object();
            buffer.RegisterRequester(first);
            buffer.RegisterRequester(second);
            buffer.AddPoint(0, 1);
            buffer.AddPoint(1, 2);
            // The repeated point (1, 2) is not stored twice, so Count is 2.
            buffer.AddPoint(1, 2);
            Assert.Equal(2, buffer.Count);

            List<double> x = null, y = null;
            buffer.GetData(first, ref x, ref y);
            Assert.Equal(new[] { 0.0, 1.0 }, x);
            // A y of 1e16 comes back as NaN, as the check on y[2] shows.
            buffer.AddDataPoint(2, 1e16, null);
            // After GetData, the first call for new data still yields all three points; the next
            // call yields only the newest.
            buffer.GetNewSegmentData(first, ref x, ref y);
            Assert.Equal(new[] { 0.0, 1.0, 2.0 }, x);
            Assert.True(double.IsNaN(y[2]));
            buffer.GetNewSegmentData(first, ref x, ref y);
            Assert.Equal(new[] { 2.0 }, x);
            buffer.GetNewSegmentData(second, ref x, ref y);
            // The second reader has not asked before, so it gets all three points.
            Assert.Equal(3, x.Count);
        }

        [Fact]
        public void ClearedBufferKeepsItsReaders()
        {
            var buffer = new HistoryBuffer(100, RingBufferType.NONE, CompressorType.NONE);
            object reader = new object();
            buffer.RegisterRequester(reader);
            buffer.AddPoint(0, 1);
            // Clear drops the points but not the reader, so the reader's next request sees the
            // point at x = 5.
            buffer.Clear();
            buffer.AddPoint(5, 2);
            Range x = Range.Empty, y = Range.Empty;
            buffer.GetNewSegmentRanges(reader, ref x, ref y);
            Assert.Equal(5, x.Max);
        }

        [Fact]
        public void BufferResizedToResolutionZeroKeepsTheNewestPoint()
        {
            var buffer = new HistoryBuffer(100, RingBufferType.NONE, CompressorType.NONE);
            // With resolution 0, only the newest point is kept: Count is 1, at x = 1.
            buffer.Resize(0, double.MaxValue);
            buffer.AddPoint(0, 1);
            buffer.AddPoint(1, 2);
            Range x = Range.Empty, y = Range.Empty;
            buffer.GetRanges(ref x, ref y, false);
            Assert.Equal(1, buffer.Count);
            Assert.Equal(1, x.Min);
        }

        [Fact]
        public void RelativeTimeLabelSplitsIntoUnits()
        {
            string unit;
            // -90 s is written as -1:30 in minutes and seconds. 90061 s = 86400 + 3600 + 60 + 1 is
            // written as one day, one hour, one minute and one second: 1:01:01:01.
            Assert.Equal("-1:30", RelativeTimeFormatConverter.GetOptimalFormattedLabel(-90, 0, RelativeTimeFormatConverter.TimeBase.SECOND, out unit));
            Assert.Equal("[min:s]", unit);
            Assert.Equal("1:01:01:01", RelativeTimeFormatConverter.GetOptimalFormattedLabel(90061, 0, RelativeTimeFormatConverter.TimeBase.SECOND, out unit));
            // A span from 0 to 3000 s is labelled in units of 60 s.
            Assert.Equal(60, RelativeTimeFormatConverter.GetOptimalTimeUnitFactor(0, 3000));
        }
    }
}
