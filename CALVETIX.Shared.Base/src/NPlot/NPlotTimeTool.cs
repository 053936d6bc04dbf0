/*
 * Converts between DateTime and an internal signed tick count (100 ns units) measured from a fixed
 * UTC epoch, so internal time 0 is that epoch.
 */
using System;
namespace CALVETIX.Shared.Base.NPlot
{
	public static class NPlotTimeTool
	{
		public static readonly DateTime InternalTimeToDateTimeOffset = new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		public static readonly Int64 InternalTimeToDateTimeOffsetTicks = InternalTimeToDateTimeOffset.Ticks;
		public static DateTime InternalTimeToDateTime(Int64 internalTime)
		{
			try
			{
				return new DateTime(internalTime + InternalTimeToDateTimeOffsetTicks);
			}
			catch
			{
				// A sum outside DateTime's range makes the constructor throw; the epoch is
				// returned instead of the error.
				return InternalTimeToDateTimeOffset;
			}
		}
		public static Int64 DateTimeToInternalTime(DateTime dateTime)
		{
			return (dateTime.Ticks - InternalTimeToDateTimeOffsetTicks);
		}
	}
}
