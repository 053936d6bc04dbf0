/*
 * Shared helpers for CSV import: they recognize time columns from unit or name, strip characters
 * from text, locate time columns and spot NOVALUE cells. CsvGroupInfo calls CheckTimeChannelType
 * and IsNoValue while scanning a file.
 */
using System;
using System.Text.RegularExpressions;

namespace CALVETIX.IPEmotion.DataPool
{
    public static class CsvHelper
    {
        /// <summary>
        /// Brackets and parentheses are removed from the unit first, so "[s]", "(sec)" and "S" all
        /// mark a time channel. The name check also marks empty names and names ending in ".X". The
        /// method only ever sets Time and never clears it, and Unit must not be null.
        /// </summary>
        public static void CheckTimeChannelType(CsvChannelInfo channel)
        {
            var regExPatternEqual = Regex.Replace(channel.Unit, "[][()]", string.Empty);
            if (regExPatternEqual.Equals("s", StringComparison.InvariantCultureIgnoreCase) ||
                regExPatternEqual.Equals("sec", StringComparison.InvariantCultureIgnoreCase))
            {
                channel.ConfigType = CsvConfigTypes.Time;
            }

            if (string.IsNullOrEmpty(channel.Name) || channel.Name.EndsWith(".X"))
            {
                channel.ConfigType = CsvConfigTypes.Time;
            }
        }

        public static string RemoveForbiddenCharacters(string value)
        {
            // The character class removes "[", "]", "(" and ")"; quotes, backslashes and spaces
            // follow.
            value = Regex.Replace(value, "[][()]", string.Empty);
            value = value.Replace("\"", string.Empty);
            value = value.Replace("\\", string.Empty);
            value = value.Replace(" ", string.Empty);
            return value;
        }

        /// <summary>
        /// Stores the index of the first time column in timeChannelColumn and returns true as soon
        /// as a second time column is found. With one time column the index is still set but the
        /// result is false. With none, the ref value is left as passed.
        /// </summary>
        public static bool SeekForMultiTimeChannels(CsvGroupInfo group, ref int timeChannelColumn)
        {
            var seekForMultiTimeChannels = true;
            var count = 0;
            var i = 0;
            foreach (CsvChannelInfo channel in group.Channels)
            {
                if (channel.ConfigType == CsvConfigTypes.Time)
                {
                    if (seekForMultiTimeChannels)
                    {
                        timeChannelColumn = i;
                        seekForMultiTimeChannels = false;
                    }
                    count++;
                }
                if (count > 1)
                {
                    return true;
                }
                i++;
            }
            return false;
        }

        /// <summary>
        /// Surrounding whitespace is ignored, so " novalue " matches; a null value throws.
        /// </summary>
        public static bool IsNoValue(string value)
        {
            value = value.Trim();
            return value.Equals("NOVALUE", StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
