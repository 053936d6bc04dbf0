using System;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Constants of the time formats: relative times are shown in seconds, internal times count
    /// 100 ns ticks.
    /// </summary>
    public static class DateTimeFormatManager
    {
        public const double RELATIVE_FORMAT_DIVIDER = TimeSpan.TicksPerSecond;
    }
}
