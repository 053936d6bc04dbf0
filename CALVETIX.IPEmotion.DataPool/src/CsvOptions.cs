/*
 * Holds the settings that steer CSV import: the column and decimal separators, the 1-based line
 * numbers of names, units, descriptions and first values, the time column rules, the text encoding
 * and the date pattern. Unset separators and an unset pattern fall back to system defaults in
 * their getters. The encoding can be set or read as a list index.
 */
using System;
using System.Globalization;
using System.Text;
using CALVETIX.Shared.Base;

namespace CALVETIX.IPEmotion.DataPool
{
    public class CsvOptions
    {
        public static string COLUM_INDEX_RELATIVE_TIME_CHANNEL = "ColumnIndexRelativeTimeChannel";
        public static string SEEK_FOR_MUTLI_TIME_CHANNELS = "SeekForMultiTimeChannels";
        public static string SEPARATOR_CHARACTER_COLUMN = "SeparatorCharacterColumn";
        public static string SEPARATOR_CHARACTER_DECIMAL = "SeparatorCharacterDecimal";
        public static string LINE_OFFSET_CHANNEL_NAMES = "LineOffsetChannelNames";
        public static string LINE_OFFSET_CHANNEL_UNITS = "LineOffsetChannelUnits";
        public static string USE_LINE_OFFSET_CHANNEL_UNITS = "UseLineOffsetChannelUnits";
        public static string LINE_OFFSET_CHANNEL_VALUES = "LineOffsetChannelValues";
        public static string USE_LINE_OFFSET_CHANNEL_DESCRIPTIONS = "UseLineOffsetChannelDescriptions";
        public static string LINE_OFFSET_CHANNEL_DESCRIPTIONS = "LineOffsetChannelDescriptions";
        public static string CHARACTER_ENCODING = "CharacterEncoding";
        public static string TIME_FORMATTING = "TimeFormatting";
        public static string OPTIONS_ADDITIONAL_CHANNEL_TYPES = "ChannelConfigTypes";

        private string timeFormatting;
        private string separatorCharColumn = string.Empty;
        private string separatorCharDecimal = string.Empty;

        public int? ColumnIndexRelativeTimeChannel { get; set; }
        public bool? SeekForMultiTimeChannels { get; set; }

        /// <summary>
        /// An unset or empty separator falls back to the list separator of the installed UI
        /// culture, not the current culture. CsvGroupInfo splits every line with this value.
        /// </summary>
        public string SeparatorCharColumn
        {
            get { return string.IsNullOrEmpty(separatorCharColumn) ? CultureInfo.InstalledUICulture.TextInfo.ListSeparator : separatorCharColumn; }
            set { separatorCharColumn = value; }
        }

        /// <summary>
        /// Falls back to the installed UI culture's decimal separator. ParseDateTime rewrites
        /// commas to dots only when this returns ",".
        /// </summary>
        public string SeparatorCharDecimal
        {
            get { return string.IsNullOrEmpty(separatorCharDecimal) ? CultureInfo.InstalledUICulture.NumberFormat.NumberDecimalSeparator : separatorCharDecimal; }
            set { separatorCharDecimal = value; }
        }

        /// <summary>
        /// Line numbers count from 1, as GetFileData does, and a null number never matches any
        /// line. UseLineOffsetUnits has three states: true makes GetFileData read units, and only
        /// an explicit false lets CreateChannelInfos assign time columns by position.
        /// </summary>
        public int? LineOffsetChannelNames { get; set; }
        public int? LineOffsetUnits { get; set; }
        public bool? UseLineOffsetUnits { get; set; }
        public int? LineOffsetDescription { get; set; }
        public bool? UseLineOffsetDescription { get; set; }
        public int? LineOffsetChannelValues { get; set; }
        public Encoding CharacterEncoding { get; set; }

        /// <summary>
        /// An empty or unset value, or the literal "Default", yields the DateTimeFormatter system
        /// pattern with milliseconds. ParseDateTime tries this pattern first.
        /// </summary>
        public string TimeFormatting
        {
            get { return string.IsNullOrEmpty(timeFormatting) || timeFormatting == "Default" ? DateTimeFormatter.SystemMillisecondDateTimePattern : timeFormatting; }
            set { timeFormatting = value; }
        }

        /// <summary>
        /// Maps a list index to an encoding: 0 is the system default, 1 is UTF-16 little-endian, 2
        /// is UTF-8 and 3 is ASCII. Any other index falls back to the system default.
        /// </summary>
        public void SetCharacterEncoding(int index)
        {
            switch (index)
            {
                case 0:
                    CharacterEncoding = Encoding.Default;
                    break;
                case 1:
                    CharacterEncoding = Encoding.Unicode;
                    break;
                case 2:
                    CharacterEncoding = Encoding.UTF8;
                    break;
                case 3:
                    CharacterEncoding = Encoding.ASCII;
                    break;
                default:
                    CharacterEncoding = Encoding.Default;
                    break;
            }
        }

        /// <summary>
        /// Reverse of SetCharacterEncoding, compared with Encoding.Equals; any encoding outside the
        /// four maps to 0. CharacterEncoding must be set first, or the call throws.
        /// </summary>
        public int GetIndexFromCharacterEncoding()
        {
            if (CharacterEncoding.Equals(Encoding.Default))
            {
                return 0;
            }
            if (CharacterEncoding.Equals(Encoding.Unicode))
            {
                return 1;
            }
            if (CharacterEncoding.Equals(Encoding.UTF8))
            {
                return 2;
            }
            if (CharacterEncoding.Equals(Encoding.ASCII))
            {
                return 3;
            }
            return 0;
        }
    }
}
