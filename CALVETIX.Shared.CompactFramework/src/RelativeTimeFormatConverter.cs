/*
 * Turns a time offset in seconds into axis label text, either a plain number in one unit or a
 * colon-joined compound such as d:hh:mm:ss, and returns the matching bracketed unit names from the
 * resources through an out parameter. GetOptimalTimeUnitFactor picks the unit from the span of the
 * visible range. The range-based GetOptimalFormattedLabel converts all values into that unit,
 * picks the layout from the range's reach so labels against one range share a layout, and may cut
 * surplus decimals with RemoveRedundantDigitsAfterDecimalPoint. The TimeBase overload takes the
 * unit directly and handles only seconds. All members are static and keep no state.
 */
namespace CALVETIX.Shared.CompactFramework
{
    using System;
    using System.Collections.Generic;

    public static class RelativeTimeFormatConverter
    {
        /// <summary>
        /// Each value is the seconds in one unit; the int casts serve as divisors from seconds and
        /// as carry limits when splitting into fields.
        /// </summary>
        public enum TimeBase
        {
            SECOND = 1,
            MINUTE = 60,
            HOUR = 3600,
            DAY = 86400
        }

        /// <summary>
        /// Span limits in seconds for GetOptimalTimeUnitFactor: 1200 s is 20 minutes, 72000 s is 20
        /// hours, 1728000 s is 20 days; a span strictly above a limit moves to the next coarser
        /// unit.
        /// </summary>
        private const long maxSecondRange = 1200;
        private const long maxMinuteRange = 72000;
        private const long maxHourRange = 1728000;

        /// <summary>
        /// Cuts, without rounding, the text after the last '.' or ',' to digitsAfterDecimalPoint
        /// characters; the comma is matched because ToString and String.Format follow the current
        /// culture. A negative count, or no separator after the first character, returns the label
        /// unchanged. Example: "12.3456" with 2 finds the separator at index 2 and keeps 2+2+1=5
        /// characters, "12.34".
        /// </summary>
        private static string RemoveRedundantDigitsAfterDecimalPoint(int digitsAfterDecimalPoint, string numberLabel)
        {
            if (digitsAfterDecimalPoint >= 0)
            {
                var dpPosition = numberLabel.Length - 1;
                // Scans backwards, so in "1:02:03.45" the colons are passed over; with no
                // separator the loop stops at 0 without testing index 0.
                for (; dpPosition > 0; dpPosition--)
                {
                    if (numberLabel[dpPosition] == '.' || numberLabel[dpPosition] == ',')
                    {
                        break;
                    }
                }

                // dpPosition > 0 rejects the no-separator case, and the length test leaves labels
                // that already have few enough digits.
                if ((dpPosition + digitsAfterDecimalPoint + 1 < numberLabel.Length) && (dpPosition > 0))
                {
                    numberLabel = numberLabel.Remove(dpPosition + digitsAfterDecimalPoint + 1);
                }
            }

            return numberLabel;
        }

        /// <summary>
        /// Returns seconds per unit (1, 60, 3600 or 86400) from worldMax - worldMin alone, testing
        /// the coarsest limit first. Example: a 5000 s span exceeds 1200 but not 72000, so 60 is
        /// returned; exactly 1200 still gives 1.
        /// </summary>
        public static int GetOptimalTimeUnitFactor(double worldMin, double worldMax)
        {
            if ((worldMax - worldMin) > maxHourRange)
            {
                return (int)TimeBase.DAY;
            }
            else if ((worldMax - worldMin) > maxMinuteRange)
            {
                return (int)TimeBase.HOUR;
            }
            else if ((worldMax - worldMin) > maxSecondRange)
            {
                return (int)TimeBase.MINUTE;
            }
            else
            {
                return (int)TimeBase.SECOND;
            }
        }

        /// <summary>
        /// The layout here is chosen from the size of the label value itself, not from a range, so
        /// labels on one axis may differ in layout, and no digits are cut afterwards.
        /// </summary>
        public static string GetOptimalFormattedLabel(double labelNumberInSecondes, int maxDigitsAfterDecimalPoint, TimeBase timeBase, out string unitLabel)
        {
            var convValue = (int)timeBase;
            // Math.Round takes no negative digit count.
            int roundDigits = Math.Max(0, maxDigitsAfterDecimalPoint);
            double labelNumberInUnitTimeBase = labelNumberInSecondes / convValue;
            // The sign is kept apart and only the magnitude is split, so -90 s with 1 digit reads
            // "-1:30.0".
            string prefix = (labelNumberInUnitTimeBase < 0 ? "-" : string.Empty);

            labelNumberInUnitTimeBase = Math.Abs(labelNumberInUnitTimeBase);

            string format = null;
            // A positive count gives a zero-padded format, e.g. 2 gives "{0:0.00}".
            if (maxDigitsAfterDecimalPoint > 0)
            {
                format = "{0:0.";
                for (int i = 0; i < maxDigitsAfterDecimalPoint; i++)
                {
                    format += "0";
                }
                format += "}";
            }
            else
            {
                // For a count of zero or below this loop adds nothing, leaving "{0:0.}".
                format = "{0:0.";
                for (int i = 0; i < maxDigitsAfterDecimalPoint; i++)
                {
                    format += "#";
                }
                format += "}";
            }

            if (timeBase == TimeBase.SECOND)
            {
                // Thresholds are strict, so exactly 86400 s falls to the hour layout as 24 hours.
                // Example with 1 digit: 90061.5 s gives days 1, remainder 3661.5, hours 1,
                // remainder 61.5, minutes 1, seconds 1.5, printed "1:01:01:01.5".
                if (labelNumberInUnitTimeBase > (int)TimeBase.DAY)
                {
                    int days = (int)labelNumberInUnitTimeBase / (int)TimeBase.DAY;
                    double dayrem = labelNumberInUnitTimeBase - days * (int)TimeBase.DAY;
                    int hours = (int)dayrem / (int)TimeBase.HOUR;
                    dayrem -= hours * (int)TimeBase.HOUR;
                    int mins = (int)dayrem / (int)TimeBase.MINUTE;
                    double secs = Math.Round((dayrem - mins * (int)TimeBase.MINUTE), roundDigits);

                    string secStr = String.IsNullOrEmpty(format) ? (secs != 0.0 ? secs.ToString() : "0") : String.Format(format, secs);
                    
                    // Every field after the first gets a leading "0" when below 10; the first
                    // field is printed bare.
                    prefix += (days != 0 ? days.ToString() : "0")
                            + ":" + (hours < 10 ? "0" : string.Empty) + (hours != 0 ? hours.ToString() : "0")
                            + ":" + (mins < 10 ? "0" : string.Empty) + (mins != 0 ? mins.ToString() : "0")
                            + ":" + (secs < 10 ? "0" : string.Empty) + secStr;

                    unitLabel = "[" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_DAY
                                + ":" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_HOUR
                                + ":" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_MINUTE
                                + ":" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_SECOND + "]";
                }
                else if (labelNumberInUnitTimeBase > (int)TimeBase.HOUR)
                {
                    int hours = (int)labelNumberInUnitTimeBase / (int)TimeBase.HOUR;
                    double hrem = labelNumberInUnitTimeBase - hours * (int)TimeBase.HOUR;
                    int mins = (int)hrem / (int)TimeBase.MINUTE;
                    double secs = Math.Round((hrem - mins * (int)TimeBase.MINUTE), roundDigits);

                    string secStr = String.IsNullOrEmpty(format) ? (secs != 0.0 ? secs.ToString() : "0") : String.Format(format, secs);

                    prefix += (hours != 0 ? hours.ToString() : "0")
                            + ":" + (mins < 10 ? "0" : string.Empty) + (mins != 0 ? mins.ToString() : "0")
                            + ":" + (secs < 10 ? "0" : string.Empty) + secStr;

                    unitLabel = "[" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_HOUR
                                + ":" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_MINUTE
                                + ":" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_SECOND + "]";
                }
                else if (labelNumberInUnitTimeBase > (int)TimeBase.MINUTE)
                {
                    // Exactly 3600 s lands here as 60 minutes and 0 seconds, "60:00.0" with 1
                    // digit.
                    int mins = (int)labelNumberInUnitTimeBase / (int)TimeBase.MINUTE;
                    double secs = Math.Round((labelNumberInUnitTimeBase - mins * (int)TimeBase.MINUTE), roundDigits);

                    string secStr = String.IsNullOrEmpty(format) ? (secs != 0.0 ? secs.ToString() : "0") : String.Format(format, secs);

                    prefix += (mins != 0 ? mins.ToString() : "0")
                            + ":" + (secs < 10 ? "0" : string.Empty) + secStr;

                    unitLabel = "[" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_MINUTE
                                + ":" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_SECOND + "]";
                }
                else
                {
                    string secStr = String.IsNullOrEmpty(format) ? (labelNumberInUnitTimeBase != 0.0 ? labelNumberInUnitTimeBase.ToString() : "0") : String.Format(format, labelNumberInUnitTimeBase);

                    prefix += secStr;

                    unitLabel = "[" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_SECOND + "]";
                }
            }
            else
            {
                // Every time base other than SECOND throws.
                throw new NotImplementedException();
            }

            return prefix;
        }

        /// <summary>
        /// Range ends and label are all in seconds. Unit and layout come from the range, not from
        /// the label. With fixedDigitsAfterDecimalPoint false, numbers are printed by ToString and
        /// then cut to maxDigitsAfterDecimalPoint decimals.
        /// </summary>
        public static string GetOptimalFormattedLabel(double labelNumberInSecondes, int maxDigitsAfterDecimalPoint, double worldMin, double worldMax, bool fixedDigitsAfterDecimalPoint, out string unitLabel)
        {
            var convValue = GetOptimalTimeUnitFactor(worldMin, worldMax);
            // Math.Round takes no negative digit count.
            int roundDigits = Math.Max(0, maxDigitsAfterDecimalPoint);

            // Everything is converted into the chosen unit first, so the layout thresholds below
            // compare counts of that unit.
            worldMax = worldMax / convValue;
            worldMin = worldMin / convValue;

            double labelNumberInUnitTimeBase = labelNumberInSecondes / convValue;

            unitLabel = "[" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_SECOND + "]";
            string prefix = (labelNumberInUnitTimeBase < 0 ? "-" : string.Empty);

            labelNumberInUnitTimeBase = Math.Abs(labelNumberInUnitTimeBase);

            // A format is built only for fixed digits with a positive count, e.g. 3 gives
            // "{0:0.000}"; otherwise format stays null and each branch uses ToString, writing "0"
            // for an exact zero.
            string format = null;
            if (fixedDigitsAfterDecimalPoint)
            {
                if (maxDigitsAfterDecimalPoint > 0) {
                    format = "{0:0.";
                    for (int i = 0; i < maxDigitsAfterDecimalPoint; i++)
                    {
                        format += "0";
                    }
                    format += "}";
                }
            }
            
            // worldLength is the range's reach in the chosen unit, truncated to int: the max when
            // all non-negative, the negated min when all non-positive, the full span when it
            // crosses zero. Example: 90000 to 90500 s has a 500 s span, so seconds are used, but
            // worldLength 90500 exceeds 86400 and selects the day layout.
            int worldLength;
            if (worldMax >= 0 && worldMin >= 0)
            {
                worldLength = (int)worldMax;
            }
            else if (worldMax <= 0 && worldMin <= 0)
            {
                worldLength = (int)(-worldMin);
            } else 
            {
                worldLength = (int)(worldMax - worldMin);
            }

            // seconds
            if (convValue == (int)TimeBase.SECOND)
            {
                // Because worldLength drives the choice, a small label on a far-reaching range
                // still gets the long layout: 5 s prints "0:00:00:05" once worldLength exceeds
                // 86400.
                if (worldLength > (int)TimeBase.DAY)
                {
                    int days = (int)labelNumberInUnitTimeBase / (int)TimeBase.DAY;
                    double dayrem = labelNumberInUnitTimeBase - days * (int)TimeBase.DAY;
                    int hours = (int)dayrem / (int)TimeBase.HOUR;
                    dayrem -= hours * (int)TimeBase.HOUR;
                    int mins = (int)dayrem / (int)TimeBase.MINUTE;
                    double secs = Math.Round((dayrem - mins * (int)TimeBase.MINUTE), roundDigits);

                    string secStr = String.IsNullOrEmpty(format) ? (secs != 0.0 ? secs.ToString() : "0") : String.Format(format, secs);

                    prefix += (days != 0 ? days.ToString() : "0")
                            + ":" + (hours < 10 ? "0" : string.Empty) + (hours != 0 ? hours.ToString() : "0")
                            + ":" + (mins < 10 ? "0" : string.Empty) + (mins != 0 ? mins.ToString() : "0")
                            + ":" + (secs < 10 ? "0" : string.Empty) + secStr;

                    unitLabel = "[" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_DAY
                                + ":" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_HOUR
                                + ":" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_MINUTE
                                + ":" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_SECOND + "]";
                }
                else if (worldLength > (int)TimeBase.HOUR)
                {
                    int hours = (int)labelNumberInUnitTimeBase / (int)TimeBase.HOUR;
                    double hrem = labelNumberInUnitTimeBase - hours * (int)TimeBase.HOUR;
                    int mins = (int)hrem / (int)TimeBase.MINUTE;
                    double secs = Math.Round((hrem - mins * (int)TimeBase.MINUTE), roundDigits);

                    string secStr = String.IsNullOrEmpty(format) ? (secs != 0.0 ? secs.ToString() : "0") : String.Format(format, secs);

                    prefix += (hours != 0 ? hours.ToString() : "0")
                            + ":" + (mins < 10 ? "0" : string.Empty) + (mins != 0 ? mins.ToString() : "0")
                            + ":" + (secs < 10 ? "0" : string.Empty) + secStr;

                    unitLabel = "[" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_HOUR
                                + ":" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_MINUTE
                                + ":" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_SECOND + "]";
                }
                else if (worldLength > (int)TimeBase.MINUTE)
                {
                    int mins = (int)labelNumberInUnitTimeBase / (int)TimeBase.MINUTE;
                    double secs = Math.Round((labelNumberInUnitTimeBase - mins * (int)TimeBase.MINUTE), roundDigits);

                    string secStr = String.IsNullOrEmpty(format) ? (secs != 0.0 ? secs.ToString() : "0") : String.Format(format, secs);

                    prefix += (mins != 0 ? mins.ToString() : "0")
                            + ":" + (secs < 10 ? "0" : string.Empty) + secStr;

                    unitLabel = "[" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_MINUTE
                                + ":" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_SECOND + "]";
                }
                else
                {
                    string secStr = String.IsNullOrEmpty(format) ? (labelNumberInUnitTimeBase != 0.0 ? labelNumberInUnitTimeBase.ToString() : "0") : String.Format(format, labelNumberInUnitTimeBase);

                    prefix += secStr;

                    unitLabel = "[" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_SECOND + "]";
                }
            }
            else if (convValue == (int)TimeBase.MINUTE)
            {
                // Values are minutes here, and 1440 is minutes per day. Example, range 86400 to
                // 90000 s with 1 fixed digit: worldLength 1500 exceeds 1440, and 88230 s = 1470.5
                // min gives days 1, hours 0, minutes 30.5, "1:00:30.5".
                if (worldLength > 24 * (int)TimeBase.MINUTE)
                {
                    int days = (int)labelNumberInUnitTimeBase / ((int)TimeBase.DAY / (int)TimeBase.MINUTE);
                    double dayrem = labelNumberInUnitTimeBase - days * ((int)TimeBase.DAY / (int)TimeBase.MINUTE);
                    int hours = (int)dayrem / (int)TimeBase.MINUTE;
                    double mins = Math.Round((dayrem - hours * (int)TimeBase.MINUTE), roundDigits);

                    string minStr = String.IsNullOrEmpty(format) ? (mins != 0.0 ? mins.ToString() : "0") : String.Format(format, mins);

                    prefix += (days != 0 ? days.ToString() : "0")
                            + ":" + (hours < 10 ? "0" : string.Empty) + (hours != 0 ? hours.ToString() : "0")
                            + ":" + (mins < 10 ? "0" : string.Empty) + minStr;

                    unitLabel = "[" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_DAY
                                + ":" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_HOUR
                                + ":" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_MINUTE + "]";
                }
                else if (worldLength > (int)TimeBase.MINUTE)
                {
                    // Here mins holds whole hours (minutes divided by 60) and secs the remaining
                    // minutes, matching the hour:minute unit label; 90 minutes prints "1:30".
                    int mins = (int)labelNumberInUnitTimeBase / (int)TimeBase.MINUTE;
                    double secs = Math.Round((labelNumberInUnitTimeBase - mins * (int)TimeBase.MINUTE), roundDigits);

                    string secStr = String.IsNullOrEmpty(format) ? (secs != 0.0 ? secs.ToString() : "0") : String.Format(format, secs);

                    prefix += (mins != 0 ? mins.ToString() : "0")
                            + ":" + (secs < 10 ? "0" : string.Empty) + secStr;

                    unitLabel = "[" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_HOUR
                                + ":" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_MINUTE + "]";
                }
                else
                {
                    string secStr = String.IsNullOrEmpty(format) ? (labelNumberInUnitTimeBase != 0.0 ? labelNumberInUnitTimeBase.ToString() : "0") : String.Format(format, labelNumberInUnitTimeBase);

                    prefix += secStr;

                    unitLabel = "[" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_MINUTE + "]";
                }
            }
            else if (convValue == (int)TimeBase.HOUR)
            {
                // Values are hours, with 24 as the hours-per-day divisor. Example with 1 fixed
                // digit: 30.5 h gives days 1 and 6.5 hours, "1:06.5".
                if (worldLength > 24)
                {
                    int days = (int)labelNumberInUnitTimeBase / (((int)TimeBase.DAY / (int)TimeBase.HOUR));
                    double hrem = Math.Round((labelNumberInUnitTimeBase - days * ((int)TimeBase.DAY / (int)TimeBase.HOUR)), roundDigits);
                    
                    string hourStr = String.IsNullOrEmpty(format) ? (hrem != 0.0 ? hrem.ToString() : "0") : String.Format(format, hrem);

                    prefix += days.ToString()
                            + ":" + (hrem < 10 ? "0" : string.Empty) + hourStr;

                    unitLabel = "[" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_DAY
                                + ":" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_HOUR + "]";
                }
                else
                {
                    string hourStr = String.IsNullOrEmpty(format) ? (labelNumberInUnitTimeBase != 0.0 ? labelNumberInUnitTimeBase.ToString() : "0") : String.Format(format, labelNumberInUnitTimeBase);

                    prefix += hourStr;

                    unitLabel = "[" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_HOUR + "]";
                }
            }
            else if (convValue == (int)TimeBase.DAY)
            {
                // Days are always printed as a plain count.
                string dayStr = String.IsNullOrEmpty(format) ? (labelNumberInUnitTimeBase != 0.0 ? labelNumberInUnitTimeBase.ToString() : "0") : String.Format(format, labelNumberInUnitTimeBase);

                prefix += dayStr;

                unitLabel = "[" + CALVETIX.Shared.CompactFramework.Properties.Resources.UNIT_DAY + "]";
            }

            // Cutting truncates: a plain label 12.3456 with 2 digits becomes "12.34", not "12.35".
            // Compound fields were already rounded with roundDigits, but plain labels never are.
            if (fixedDigitsAfterDecimalPoint == false)
            {
                prefix = RemoveRedundantDigitsAfterDecimalPoint(maxDigitsAfterDecimalPoint, prefix);
            }

            return prefix;
        }
    }
}
