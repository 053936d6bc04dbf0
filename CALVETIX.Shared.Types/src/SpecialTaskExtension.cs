/*
 * Converts between SpecialTask values and their localized resource texts in both directions.
 * GetTask tries each task's text in enum order and returns the first that compares equal, while
 * GetTaskName picks the text with a switch. Both fall back to Nothing or its text, so a text
 * written by GetTaskName reads back to the same task through GetTask.
 */
using CALVETIX.Shared.Types.Properties;

namespace CALVETIX.Shared.Types
{
    public static class SpecialTaskExtension
    {
        /// <summary>
        /// Plain static method, not an extension, taking the text shown for a task.
        /// </summary>
        public static SpecialTask GetTask(string modeName)
        {
            // string.Compare with two arguments is culture-sensitive and case-sensitive, so the
            // input must match the localized resource text, not an enum name such as "GpsState".
            if (string.Compare(modeName, Resources.TASK_NOTHING) == 0)
                return SpecialTask.Nothing;

            // The checks run in enum order; if two resource texts were equal, the earlier task
            // would always win.
            if (string.Compare(modeName, Resources.TASK_GPS_LONGITUDE_DEGREES) == 0)
                return SpecialTask.GpsLongitudeDegrees;

            if (string.Compare(modeName, Resources.TASK_GPS_LONGITUDE_NMEA_RAW) == 0)
                return SpecialTask.GpsLongitudeFormatNmeaRaw;

            if (string.Compare(modeName, Resources.TASK_GPS_LATITUDE_DEGREES) == 0)
                return SpecialTask.GpsLatitudeDegrees;

            if (string.Compare(modeName, Resources.TASK_GPS_LATITUDE_NMEA_RAW) == 0)
                return SpecialTask.GpsLatitudeFormatNmeaRaw;

            if (string.Compare(modeName, Resources.TASK_GPS_ALTITUDE) == 0)
                return SpecialTask.GpsAltitude;

            if (string.Compare(modeName, Resources.TASK_GPS_STATE) == 0)
                return SpecialTask.GpsState;

            if (string.Compare(modeName, Resources.TASK_UTC_HOUR) == 0)
                return SpecialTask.UtcHour;

            if (string.Compare(modeName, Resources.TASK_UTC_MINUTE) == 0)
                return SpecialTask.UtcMinute;

            if (string.Compare(modeName, Resources.TASK_UTC_SECOND) == 0)
                return SpecialTask.UtcSecond;

            if (string.Compare(modeName, Resources.TASK_UTC_DAY) == 0)
                return SpecialTask.UtcDay;

            if (string.Compare(modeName, Resources.TASK_UTC_MONTH) == 0)
                return SpecialTask.UtcMonth;

            if (string.Compare(modeName, Resources.TASK_UTC_YEAR) == 0)
                return SpecialTask.UtcYear;

            if (string.Compare(modeName, Resources.TASK_AUDIO_MONO) == 0)
                return SpecialTask.AudioMono;

            // Unmatched text maps to Nothing, the same result as the TASK_NOTHING text, so callers
            // cannot tell the two apart by the return value.
            return SpecialTask.Nothing;          
        }

        /// <summary>
        /// Extension method on SpecialTask; e.g. UtcHour returns the TASK_UTC_HOUR text, and
        /// GetTask on that text yields UtcHour again.
        /// </summary>
        public static string GetTaskName(this SpecialTask task)
        {
            switch (task)
            {
                case SpecialTask.Nothing:
                    return Resources.TASK_NOTHING;
                case SpecialTask.GpsLongitudeDegrees:
                    return Resources.TASK_GPS_LONGITUDE_DEGREES;
                case SpecialTask.GpsLongitudeFormatNmeaRaw:
                    return Resources.TASK_GPS_LONGITUDE_NMEA_RAW;
                case SpecialTask.GpsLatitudeDegrees:
                    return Resources.TASK_GPS_LATITUDE_DEGREES;
                case SpecialTask.GpsLatitudeFormatNmeaRaw:
                    return Resources.TASK_GPS_LATITUDE_NMEA_RAW;
                case SpecialTask.GpsAltitude:
                    return Resources.TASK_GPS_ALTITUDE;
                case SpecialTask.GpsState:
                    return Resources.TASK_GPS_STATE;
                case SpecialTask.UtcHour:
                    return Resources.TASK_UTC_HOUR;
                case SpecialTask.UtcMinute:
                    return Resources.TASK_UTC_MINUTE;
                case SpecialTask.UtcSecond:
                    return Resources.TASK_UTC_SECOND;
                case SpecialTask.UtcDay:
                    return Resources.TASK_UTC_DAY;
                case SpecialTask.UtcMonth:
                    return Resources.TASK_UTC_MONTH;
                case SpecialTask.UtcYear:
                    return Resources.TASK_UTC_YEAR;
                case SpecialTask.AudioMono:
                    return Resources.TASK_AUDIO_MONO;
                // Values outside the declared members, such as a cast of 99, get the TASK_NOTHING
                // text, which GetTask turns into Nothing.
                default:
                    return Resources.TASK_NOTHING;
            }
        }
    }
}
