/*
 * Builds date-time format strings from a culture's short date pattern plus a 24-hour time with a
 * chosen number of fraction digits. It then formats or parses DateTime values with them. The
 * System variants use the current culture, and the millisecond variants fix three digits.
 */
namespace CALVETIX.Shared.Base
{
    using System;
    using System.Globalization;

    // c# format for DateTime: http://msdn.microsoft.com/en-us/library/8kb3ddd4.aspx
    public static class DateTimeFormatter
    {
        /// <summary>
        /// Example: for a culture with short date "M/d/yyyy" and separator ".", 3 digits give
        /// "M/d/yyyy HH:mm:ss.fff". Zero or fewer digits leave out the separator and the fraction.
        /// </summary>
        public static string CultureExtendedDateTimePattern(CultureInfo culture, int fractionDigits)
        {
            // Capping at 9 keeps the count below the length of the ten-character f string that
            // Remove cuts down.
            if (fractionDigits > 9)
            {
                fractionDigits = 9;
            }

            if (fractionDigits > 0)
            {
                return culture.DateTimeFormat.ShortDatePattern + " HH:mm:ss" + culture.NumberFormat.NumberDecimalSeparator + "ffffffffff".Remove(fractionDigits);
            }
            else
            {
                return culture.DateTimeFormat.ShortDatePattern + " HH:mm:ss";
            }
        }

        public static string SystemExtendedDateTimePattern(int fractionDigits)
        {
            return CultureExtendedDateTimePattern(CultureInfo.CurrentCulture, fractionDigits);
        }

        public static string CultureMillisecondDateTimePattern(CultureInfo culture)
        {
            return CultureExtendedDateTimePattern(culture, 3);
        }

        public static string SystemMillisecondDateTimePattern
        {
            get { return CultureExtendedDateTimePattern(CultureInfo.CurrentCulture, 3); }
        }

        public static string FormatSystemExtendedDateTime(DateTime time, int fractionDigits)
        {
            return time.ToString(SystemExtendedDateTimePattern(fractionDigits));
        }

        public static string FormatCultureExtendedDateTime(DateTime time, CultureInfo culture, int fractionDigits)
        {
            return time.ToString(CultureExtendedDateTimePattern(culture, fractionDigits));
        }

        public static string FormatMillisecondDateTime(DateTime time)
        {
            return time.ToString(SystemMillisecondDateTimePattern);
        }

        public static string FormatCultureMillisecondDateTime(DateTime time, CultureInfo culture)
        {
            return time.ToString(CultureMillisecondDateTimePattern(culture));
        }

        public static bool TryParseDateTime(string text, out DateTime dateTime)
        {
            // Parses first against the current culture's pattern with 7 fraction digits, with f
            // turned into F so that fewer or no fraction digits are accepted. Only if that fails
            // does it fall back to the general DateTime.TryParse.
            if (DateTime.TryParseExact(text, SystemExtendedDateTimePattern(7).Replace('f', 'F'), CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out dateTime))
            {
                return true;
            }
            else
            {
                return DateTime.TryParse(text, out dateTime);
            }
        }
    }
}
