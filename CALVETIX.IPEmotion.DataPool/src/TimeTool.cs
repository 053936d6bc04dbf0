using System;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Offers functions for time data in DataLogger scope.
    /// </summary>
    public static class TimeTool
    {
        /// <summary>
        /// Internal time counts 100 ns ticks from 2000-01-01 UTC; internal 0 maps to that date, and
        /// one second is 10,000,000.
        /// </summary>
        private static readonly long InternalTimeToDateTimeOffset = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;

        /// <summary>
        /// Converts an internal time of DataPool into an absolute time/date.
        /// </summary>
        public static DateTime InternalTimeToDateTime(long internalTime)
        {
            // Negative internal times give dates before 2000; a value whose sum falls outside the
            // DateTime range makes the constructor throw.
            return new DateTime(internalTime + InternalTimeToDateTimeOffset, DateTimeKind.Utc);
        }

        /// <summary>
        /// Converts an absolute time/date into an internal time of DataPool.
        /// </summary>
        public static long DateTimeToInternalTime(this DateTime dateTime)
        {
            // Local and unspecified kinds are turned into UTC first, so the result does not depend
            // on the caller's time zone.
            return dateTime.ToUniversalTime().Ticks - InternalTimeToDateTimeOffset;
        }
    }
}
