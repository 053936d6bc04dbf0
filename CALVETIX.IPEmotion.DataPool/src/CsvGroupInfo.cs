/*
 * Scans a delimited text file for one data group and turns its columns into channel descriptions.
 * GetFileData reads lines according to the CsvOptions line numbers. The name line builds the
 * CsvChannelInfo list through CreateChannelInfos, the unit and description lines fill those
 * fields, and value lines decide each column's type and detect whether time columns advance by a
 * fixed step. A final pass trims trailing empty cells from the value counts. CreateTextVector and
 * CreateNumericVector then register each channel in the DataGroup, either over the channel's temp
 * file or as an implicit start-plus-step vector.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataPool
{
    public class CsvGroupInfo
    {
        private readonly CsvOptions csvOptions;
        private readonly List<CsvChannelInfo> channels;
        private readonly DataGroup dataGroup;

        public int LineCount { get; private set; }

        public CsvGroupInfo(DataGroup dataGroup, CsvOptions csvOptions)
        {
            LineCount = 0;
            this.dataGroup = dataGroup;
            this.csvOptions = csvOptions;
            // NaN marks the time zone offset as not set. ImportCulture governs only numeric
            // parsing, because ParseDateTime always uses the current culture.
            TimeZoneOffset = double.NaN;
            ImportCulture = CultureInfo.CurrentCulture;
            channels = new List<CsvChannelInfo>();
        }

        public List<CsvChannelInfo> Channels
        {
            get { return channels; }
        }

        public DataGroup DataGroup
        {
            get { return dataGroup; }
        }

        public bool IsRelativeTime { get; set; }
        public DateTimeStyles DateTimeStyle { get; set; }
        public CultureInfo ImportCulture { get; set; }
        public DateTime StartDateTime { get; set; }
        public string StartTime { get; set; }
        public string StartDate { get; set; }
        public double TimeZoneOffset { get; set; }
        public bool IsDaylightSavingTime { get; set; }

        /// <summary>
        /// Empties every channel's kept values and then the channel list itself, so the next name
        /// line builds a fresh set of channels.
        /// </summary>
        public void ClearLists()
        {
            foreach (CsvChannelInfo channelInfo in Channels)
            {
                channelInfo.Values.Clear();
            }
            Channels.Clear();
        }

        /// <summary>
        /// Reading stops at the first empty line at or after the value offset, when valueLimit is
        /// reached, or at end of file. Pass -1 to read every line without keeping cell strings; any
        /// other value keeps them in Values for preview.
        /// </summary>
        public void GetFileData(string sourceInfo, int valueLimit)
        {
            var separator = new[] { csvOptions.SeparatorCharColumn };
            //Reset
            ClearLists();

            var createChannels = false;
            var lineCounter = 0;
            // FileShare.ReadWrite lets the file be read while another process still has it open
            // for writing. The true flag lets a byte order mark in the file override
            // CharacterEncoding.
            using (var sr = new StreamReader(File.Open(sourceInfo, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), csvOptions.CharacterEncoding, true))
            {
                string line;

                while ((line = sr.ReadLine()) != null)
                {
                    // Line numbers are 1-based, matching the offsets in CsvOptions. When an offset
                    // is null, every comparison with it is false, so that line role never occurs.
                    lineCounter++;
                    if (string.IsNullOrEmpty(line))
                    {
                        // An empty line inside the data block ends reading. Empty lines in the
                        // header are skipped but still counted.
                        if (lineCounter >= csvOptions.LineOffsetChannelValues)
                        {
                            break;
                        }
                        continue;
                    }
                    // The name line is consumed here and never parsed as values. createChannels is
                    // true only if channels were built, and it gates the unit-based time check
                    // below.
                    if (lineCounter == csvOptions.LineOffsetChannelNames)
                    {
                        createChannels = CreateChannelInfos(line);
                        continue;
                    }

                    var lineValues = line.Split(separator, StringSplitOptions.None);

                    var valuePosition = 0;
                    foreach (var value in lineValues)
                    {
                        // Cells beyond the last channel are ignored. Until the name line has
                        // produced channels, every line stops here at once.
                        if (Channels.Count >= 0 && valuePosition >= Channels.Count)
                        {
                            break;
                        }
                        var channelInfo = Channels[valuePosition];
                        if (channelInfo == null)
                        {
                            continue;
                        }
                        // A unit such as "[s]" can turn a freshly created column into a time
                        // channel.
                        if (csvOptions.UseLineOffsetUnits != null && csvOptions.UseLineOffsetUnits.Value && lineCounter == csvOptions.LineOffsetUnits)
                        {
                            channelInfo.Unit = value;
                            if (createChannels)
                            {
                                CsvHelper.CheckTimeChannelType(channelInfo);
                            }
                        }
                        if (csvOptions.UseLineOffsetDescription != null)
                        {
                            if (csvOptions.UseLineOffsetDescription.Value && lineCounter == csvOptions.LineOffsetDescription)
                            {
                                channelInfo.Description = value;
                            }
                        }
                        // The first cell that classifies decides a column's type. Unknown becomes
                        // Numeric for a number, Time for a date, or Text for anything else that is
                        // neither empty nor NOVALUE, and later cells never change Numeric or Text.
                        // A Time column that receives numbers is marked as relative time. From a
                        // Time column's second value on, each cell is checked for a constant step
                        // against LastValue.
                        if (csvOptions.LineOffsetChannelValues != null && lineCounter >= csvOptions.LineOffsetChannelValues)
                            {
                                var frac = value;
                                var parseConfigType = channelInfo.ConfigType;
                                double dblValue;
                                DateTime dateTimeValue;
                                if (double.TryParse(frac, NumberStyles.Float, ImportCulture, out dblValue))
                                {
                                    if (parseConfigType == CsvConfigTypes.Unknown)
                                    {
                                        parseConfigType = CsvConfigTypes.Numeric;
                                    }
                                    else if (parseConfigType == CsvConfigTypes.Time)
                                    {
                                        channelInfo.TimeDisplayType = TimeDisplayType.Relative;
                                        if (channelInfo.ValueCount > 0)
                                        {
                                            CheckImplicitRelativeTime(channelInfo, dblValue);
                                        }
                                    }
                                }
                                else if (ParseDateTime(frac, out dateTimeValue))
                                {
                                    if (parseConfigType == CsvConfigTypes.Unknown)
                                    {
                                        parseConfigType = CsvConfigTypes.Time;
                                    }
                                    else if (parseConfigType == CsvConfigTypes.Time && channelInfo.ValueCount > 0)
                                    {
                                        CheckImplicitAbsoluteTime(channelInfo, dateTimeValue);
                                    }
                                }
                                if (!(CsvHelper.IsNoValue(frac) || string.IsNullOrEmpty(frac) || parseConfigType != CsvConfigTypes.Unknown))
                                {
                                    parseConfigType = CsvConfigTypes.Text;
                                }
                                channelInfo.ConfigType = parseConfigType;
                                if (valueLimit != -1)
                                {
                                    channelInfo.Values.Add(frac);
                                }
                                // Trailing empty cells are counted. Example: "1","2","","",""
                                // leaves the counter at 3. The final pass then subtracts 3 from 5
                                // values, giving 2.
                                if (!string.IsNullOrEmpty(frac))
                                {
                                    channelInfo.CountEmptyCellsEof = 0;
                                }
                                else
                                {
                                    channelInfo.CountEmptyCellsEof++;
                                }
                                // LastValue feeds the step checks on the next line. ValueCount
                                // counts every cell, empty ones included, until the final pass
                                // corrects it.
                                channelInfo.LastValue = frac;
                                channelInfo.ValueCount++;
                            }
                        valuePosition++;
                    }
                    if (valueLimit > -1 && (lineCounter - csvOptions.LineOffsetChannelValues) >= valueLimit)
                    {
                        break;
                    }
                }
            }

            // LineCount includes header and blank lines up to the point where reading stopped.
            LineCount = lineCounter;
            var channelsCount = Channels.Count;
            // Channels are visited left to right, so a time column further left already has its
            // trimmed count when a later column copies it.
            for (var i = 0; i < channelsCount; i++)
            {
                var channel = Channels[i];
                CsvChannelInfo timeChannnel = null;
                if (channel.ConfigType != CsvConfigTypes.Time)
                {
                    // Finds the nearest time column at or left of this one. A non-time column
                    // before any time column gets none.
                    for (var j = i; j >= 0; j--)
                    {
                        if (Channels[j].ConfigType == CsvConfigTypes.Time)
                        {
                            timeChannnel = Channels[j];
                            break;
                        }
                    }
                }
                // Example: a time column with cells 1, 2, 3, "" ends with ValueCount 4 and a
                // trailing count of 1, so it becomes 3. A value column to its right with cells 5,
                // 6, "", "" then takes 3 from the time column instead of subtracting its own 2.
                if (channel.CountEmptyCellsEof != 0)
                {
                    if (timeChannnel != null)
                    {
                        channel.ValueCount = timeChannnel.ValueCount;
                    }
                    else
                    {
                        channel.ValueCount -= channel.CountEmptyCellsEof;
                    }
                }
            }
        }

        /// <summary>
        /// Builds one channel per header cell, empty names included, and returns whether channels
        /// were created. It returns false without changes when the number of non-empty names equals
        /// the current channel count. Since GetFileData clears the list first, that happens when
        /// the header has no names at all.
        /// </summary>
        private bool CreateChannelInfos(string line)
        {
            var split = line.Split(new[] { csvOptions.SeparatorCharColumn }, StringSplitOptions.None);
            var countNonEmptyValues = split.Count(s => !string.IsNullOrEmpty(s));
            if (Channels.Count == countNonEmptyValues)
            {
                return false;
            }
            if (countNonEmptyValues > 0)
            {
                for (var i = 0; i < split.Length; i++)
                {
                    var cs = split[i];
                    // CheckTimeChannelType turns empty names, and names ending in ".X", into time
                    // channels.
                    var channelInfo = new CsvChannelInfo(cs);
                    CsvHelper.CheckTimeChannelType(channelInfo);
                    // Column-position rules apply only when units are explicitly disabled and the
                    // name gave no type. With SeekForMultiTimeChannels true, columns 0, 2, 4 and
                    // so on become time, pairing each time column with the value column after it.
                    // Otherwise ColumnIndexRelativeTimeChannel is 1-based, so a setting of 1 marks
                    // column 0.
                    if (csvOptions.UseLineOffsetUnits != null && !(bool) csvOptions.UseLineOffsetUnits && channelInfo.ConfigType == CsvConfigTypes.Unknown)
                    {
                        if (csvOptions.SeekForMultiTimeChannels != null && (bool) csvOptions.SeekForMultiTimeChannels)
                        {
                            if (i%2 == 0)
                            {
                                channelInfo.ConfigType = CsvConfigTypes.Time;
                            }
                        }
                            // singleTimeChannel
                        else if (i == csvOptions.ColumnIndexRelativeTimeChannel - 1)
                        {
                            channelInfo.ConfigType = CsvConfigTypes.Time;
                        }
                    }
                    Channels.Add(channelInfo);
                }
            }
            return true;
        }

        /// <summary>
        /// Learns the step between consecutive absolute times. Example: 10:00:00, 10:00:01 and
        /// 10:00:02 set the start to 10:00:00, the step to 1 s and IsImplicit to true. A following
        /// 10:00:04 sets it false, and it stays false because later equal steps only keep true or
        /// null. Nothing changes if the previous cell does not parse as a date, for example when it
        /// was empty.
        /// </summary>
        private void CheckImplicitAbsoluteTime(CsvChannelInfo channelInfo, DateTime dateTime)
        {
            DateTime lastValue;
            if (ParseDateTime(channelInfo.LastValue, out lastValue))
            {
                // A previous value of DateTime.MaxValue ends implicit detection.
                if (lastValue != DateTime.MaxValue)
                {
                    if (channelInfo.ImplicitIncrementTimeSpan.Equals(TimeSpan.MinValue))
                    {
                        channelInfo.ImplicitIncrementTimeSpan = dateTime - lastValue;
                        channelInfo.ImplicitStartTime = lastValue;
                        channelInfo.IsImplicit = true;
                    }
                    else
                    {
                        var timeSpan = dateTime - lastValue;
                        if (channelInfo.ImplicitIncrementTimeSpan.Equals(timeSpan))
                        {
                            channelInfo.IsImplicit = channelInfo.IsImplicit == true || channelInfo.IsImplicit == null;
                        }
                        else
                        {
                            channelInfo.IsImplicit = false;
                        }
                    }
                }
                else
                {
                    channelInfo.IsImplicit = false;
                }
            }
        }

        /// <summary>
        /// Numeric counterpart for relative time in seconds. The step is rounded to
        /// ceil(log10(1/step) + 5) decimals, clamped to 0..15, so floating-point noise from the
        /// subtraction does not break equality. Example: 0.1 then 0.2 gives a step of 0.1 and 1 + 5
        /// = 6 decimals; a step of 0.001 gives 8, and a step of 1000 gives 2.
        /// </summary>
        private void CheckImplicitRelativeTime(CsvChannelInfo channelInfo, double value)
        {
            double lastValue;
            if (double.TryParse(channelInfo.LastValue, NumberStyles.Float, ImportCulture, out lastValue))
            {
                // A previous cell that parsed as NaN ends implicit detection.
                if (!double.IsNaN(lastValue))
                {
                    if (double.IsNaN(channelInfo.ImplicitIncrementValue))
                    {
                        value = value - lastValue;
                        var decimalStellen = 0;

                        // A zero step on the first pair skips the logarithm and rounds to 0
                        // decimals.
                        if (value != 0)
                        {
                            decimalStellen = (int)Math.Ceiling(Math.Log10(1 / value) + 5);
                        }
                        if (decimalStellen < 0)
                        {
                            decimalStellen = 0;
                        }
                        if (decimalStellen > 15)
                        {
                            decimalStellen = 15;
                        }
                        channelInfo.ImplicitIncrementValue = Math.Round(value, decimalStellen);
                        channelInfo.ImplicitStartValue = lastValue;
                        channelInfo.IsImplicit = true;
                    }
                    else
                    {
                        // Later steps are rounded the same way and must equal the first step
                        // exactly. One mismatch keeps IsImplicit false from then on.
                        value = value - lastValue;
                        var decimalStellen = (int)Math.Ceiling(Math.Log10(1 / value) + 5);
                        if (decimalStellen < 0)
                        {
                            decimalStellen = 0;
                        }
                        if (decimalStellen > 15)
                        {
                            decimalStellen = 15;
                        }
                        value = Math.Round(value, decimalStellen);
                        if (channelInfo.ImplicitIncrementValue.Equals(value))
                        {
                            channelInfo.IsImplicit = channelInfo.IsImplicit == true || channelInfo.IsImplicit == null;
                        }
                        else
                        {
                            channelInfo.IsImplicit = false;
                        }
                    }
                }
                else
                {
                    channelInfo.IsImplicit = false;
                }
            }
        }

        /// <summary>
        /// Tries four parses in order and returns at the first success: the TimeFormatting pattern,
        /// then the same pattern after decimal commas are replaced by dots (only when the decimal
        /// separator is a comma), then a general parse in the current culture, then a general parse
        /// with default styles. The replaced string is also used by the later attempts. The first
        /// three adjust to UTC and the last does not; ImportCulture is never used here.
        /// </summary>
        public bool ParseDateTime(string frac, out DateTime dateTime)
        {
            if (DateTime.TryParseExact(frac, csvOptions.TimeFormatting, CultureInfo.CurrentCulture,
                DateTimeStyles.AdjustToUniversal, out dateTime))
            {
                return true;
            }
            if (csvOptions.SeparatorCharDecimal == "," && frac.Contains(csvOptions.SeparatorCharDecimal))
            {
                frac = frac.Replace(csvOptions.SeparatorCharDecimal, ".");
            }
            if (DateTime.TryParseExact(frac, csvOptions.TimeFormatting, CultureInfo.CurrentCulture,
                DateTimeStyles.AdjustToUniversal, out dateTime))
            {
                return true;
            }
            if (DateTime.TryParse(frac, CultureInfo.CurrentCulture, DateTimeStyles.AdjustToUniversal, out dateTime))
            {
                return true;
            }
            if (DateTime.TryParse(frac, out dateTime))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Drops columns that have neither a name nor any values. It walks backwards so that
        /// RemoveAt does not shift indices still to be visited.
        /// </summary>
        public void RemoveInvalidChannelsFromList()
        {
            var channelCount = Channels.Count;
            if (channelCount <= 0)
            {
                return;
            }
            for (var i = channelCount - 1; i >= 0; i--)
            {
                var cinfo = Channels[i];
                if (string.IsNullOrEmpty(cinfo.Name) && cinfo.ValueCount <= 0)
                {
                    channels.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Only Text channels get a vector; any other type returns null. Close must run first so
        /// BinaryFileLength holds the final size, and the temp file is registered from offset 0 to
        /// that length.
        /// </summary>
        public BlockVector CreateTextVector(CsvChannelInfo channelInfo)
        {
            if (channelInfo.ConfigType == CsvConfigTypes.Text)
            {
                channelInfo.Close();
                return DataGroup.AddVariableSizedBlockVector(channelInfo.Name, DataType.TEXT,
                    channelInfo.BinaryFile, 0, channelInfo.BinaryFileLength, 1);
            }
            return null;
        }

        /// <summary>
        /// When IsImplicit is false, this takes the explicit path over the temp file of 8-byte
        /// doubles written by WriteData, returning null if nothing was ever written. When
        /// IsImplicit is true or null, the implicit forms are checked in order: relative time, then
        /// numeric, then absolute time. The first form whose markers are set is used, and if none
        /// are set the result is null.
        /// </summary>
        public NumericVector CreateNumericVector(CsvChannelInfo channelInfo)
        {
            NumericVector vector;
            if (!(channelInfo.IsImplicit != false))
            {
                channelInfo.Close();
                if (channelInfo.BinaryFile == null)
                {
                    return null;
                }
                vector = DataGroup.AddVector(channelInfo.Name, channelInfo.ValueCount, channelInfo.DataType,
                    channelInfo.BinaryFile, 8, 0, 8, 0UL, 0, true);
                vector.SetUnscaledNoValue(double.NaN);
            }
            else if (!double.IsNaN(channelInfo.ImplicitStartValue) && channelInfo.ConfigType == CsvConfigTypes.Time &&
                     channelInfo.TimeDisplayType == TimeDisplayType.Relative)
            {
                // Example: ImplicitStartValue 1.5 and ImplicitIncrementValue 0.01 place the first
                // sample 1.5 s after StartDateTime, with a 10 ms step.
                vector = DataGroup.AddVector(channelInfo.Name, channelInfo.ValueCount,
                    StartDateTime.AddSeconds(channelInfo.ImplicitStartValue),
                    TimeSpan.FromSeconds(channelInfo.ImplicitIncrementValue));
            }
            else if (!double.IsNaN(channelInfo.ImplicitIncrementValue) &&
                    !double.IsNaN(channelInfo.ImplicitStartValue))
            {
                vector = DataGroup.AddVector(channelInfo.Name, channelInfo.ValueCount, channelInfo.ImplicitStartValue,
                    channelInfo.ImplicitIncrementValue);
            }
            else
            {
                if (!channelInfo.ImplicitIncrementTimeSpan.Equals(TimeSpan.MinValue) &&
                    !channelInfo.ImplicitStartTime.Equals(DateTime.MinValue))
                {
                    vector = DataGroup.AddVector(channelInfo.Name, channelInfo.ValueCount, channelInfo.ImplicitStartTime,
                        channelInfo.ImplicitIncrementTimeSpan);
                }
                else
                {
                    return null;
                }
            }
            // Relative time vectors get StartDateTime as their zero point and are then shown as
            // absolute times, overriding the display type just assigned.
            if (channelInfo.ConfigType == CsvConfigTypes.Time)
            {
                vector.TimeDisplayType = channelInfo.TimeDisplayType;
                if (channelInfo.TimeDisplayType == TimeDisplayType.Relative)
                {
                    vector.RelativeTimeZeroPoint = StartDateTime;
                    vector.TimeDisplayType = TimeDisplayType.Absolute;
                }
                vector.IsTimeFormat = true;
            }
            return vector;
        }
    }
}
