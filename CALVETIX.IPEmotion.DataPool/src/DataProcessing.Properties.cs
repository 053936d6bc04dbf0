using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using CALVETIX.IPEmotion.DataPool.Properties;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Container class encapsulating all of the properties required for specifying the time and channel range of the
    /// data which is processed.
    /// </summary>
    public partial class DataProcessing
    {
        /// <summary>
        /// Gets the list of processing channels.
        /// </summary>
        /// <value>
        /// The channel list.
        /// </value>
        public IList ChannelList
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the offset between source time and UTC.
        /// </summary>
        /// <value>
        /// The source time offset.
        /// </value>
        private TimeSpan SourceTimeOffset
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the minimum absolute starting time.
        /// </summary>
        /// <value>
        /// The absolute start time minimum.
        /// </value>
        private DateTime? AbsoluteStartTimeMinimum
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the maximum absolute ending time.
        /// </summary>
        /// <value>
        /// The absolute end time maximum.
        /// </value>
        private DateTime? AbsoluteEndTimeMaximum
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the minimum relative starting time.
        /// </summary>
        /// <value>
        /// The relative start time minimum.
        /// </value>
        private double? RelativeStartTimeMinimum
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the maximum relative ending time.
        /// </summary>
        /// <value>
        /// The relative end time maximum.
        /// </value>
        private double? RelativeEndTimeMaximum
        {
            get; set;
        }

        /// <summary>
        /// Gets the global digits after decimal point for relative time.
        /// </summary>
        /// <value>
        /// The relative time global digits after decimal point.
        /// </value>
        public int RelativeTimeGlobalDigitsAfterDecimalPoint
        {
            get; private set;
        }

        /// <summary>
        /// Gets the processing modes.
        /// </summary>
        /// <value>
        /// The processing modes.
        /// </value>
        public SortedSet<ValueWithUnit> ProcessingModes
        {
            get; private set;
        }


        /// <summary>
        /// Gets the estimated size of the file.
        /// </summary>
        /// <value>
        /// The estimated size of the file.
        /// </value>
        public string EstimatedFileSizeString
        {
            get
            {
                // A size of exactly 0 means nothing was estimated, or no selected channel
                // contributes.
                if (fileSizeInByte.Equals(0))
                {
                    return Resources.NOT_AVAILABLE;
                }

                // The size is rounded to whole MiB first, for example 1,572,864 bytes gives 1.5
                // and rounds to 2. Anything below 1.5 MiB therefore shows as "<= 1 MB".
                var vwu = new ValueWithUnit(PhysicalDimensionTypes.ByteSpace, Math.Round(fileSizeInByte / (1024 * 1024), 0));

                if (vwu.Value <= 1)
                {
                    return "<= 1 MB";
                }

                return Math.Round(vwu.DisplayValue, 3) + " " + vwu.DisplayUnitString;
            }
        }

        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        /// <value>
        /// The start time.
        /// </value>
        public DateTime? AbsoluteStartTime
        {
            get
            {
                return absoluteTimeStart;
            }

            private set
            {
                // Nullable Equals compares HasValue and the value, so setting null twice raises no
                // event.
                if (AbsoluteStartTime.Equals(value))
                {
                    return;
                }

                absoluteTimeStart = value;
                OnChanged();
            }
        }

        /// <summary>
        /// Gets or sets the end time.
        /// </summary>
        /// <value>
        /// The end time.
        /// </value>
        public DateTime? AbsoluteEndTime
        {
            get
            {
                return absoluteTimeEnd;
            }

            private set
            {
                if (AbsoluteEndTime.Equals(value))
                {
                    return;
                }

                absoluteTimeEnd = value;
                OnChanged();
            }
        }

        /// <summary>
        /// Gets or sets the relative start time.
        /// </summary>
        /// <value>
        /// The relative start time.
        /// </value>
        public double? RelativeStartTime
        {
            get
            {
                return relativeTimeStart;
            }

            private set
            {
                // Negative values are dropped silently rather than rejected. The string setter
                // already throws on negative input before calling this.
                if (RelativeStartTime.Equals(value) || (value < 0))
                {
                    return;
                }

                relativeTimeStart = value;
                OnChanged();
            }
        }

        /// <summary>
        /// Gets or sets the relative end time.
        /// </summary>
        /// <value>
        /// The relative end time.
        /// </value>
        public double? RelativeEndTime
        {
            get
            {
                return relativeTimeEnd;
            }

            private set
            {
                if (RelativeEndTime.Equals(value) || (value < 0))
                {
                    return;
                }

                relativeTimeEnd = value;
                OnChanged();
            }
        }

        /// <summary>
        /// Gets or sets the type of the processing.
        /// </summary>
        /// <value>
        /// The type of the processing.
        /// </value>
        public ProcessingType ProcessingType
        {
            get
            {
                return processingType;
            }

            set
            {
                if (processingType == value)
                {
                    return;
                }

                processingType = value;
                OnChanged();
            }
        }

        /// <summary>
        /// Gets or sets the actual storage rate.
        /// </summary>
        /// <value>
        /// The actual storage rate.
        /// </value>
        public double ActualStorageRate
        {
            get
            {
                return actualStorageRate;
            }

            set
            {
                if (value.Equals(ActualStorageRate))
                {
                    return;
                }

                if (value < 0)
                {
                    // Zero passes this check.
                    throw new ParameterValueInvalidException(Resources.INVALID_FORMAT);
                }

                // The upper limit is the highest of 1000 and any valid channel rate. For example,
                // a 2000 Hz channel raises it to 2000.
                if (value > actualProcessingModeMaximum)
                {
                    throw new ParameterValueInvalidException("The entered rate must be smaller than " + new ValueWithUnit(actualProcessingModeMaximum, PhysicalDimensionTypes.Frequency).ToString());
                }

                actualStorageRate = value;

                OnChanged();
            }
        }

        /// <summary>
        /// Gets or sets the channel identifier list.
        /// </summary>
        /// <value>
        /// The channel identifier list.
        /// </value>
        public ChannelIdentifierList ChannelIdentifierList
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the actual processing mode string.
        /// </summary>
        /// <value>
        /// The actual processing mode string.
        /// </value>
        public string ActualProcessingModeString
        {
            get
            {
                // object.Equals boxes both doubles and compares them exactly, so a rate that
                // differs from the standard rate only by rounding is not shown as the standard
                // string.
                if (object.Equals(ActualStorageRate, DataProcessingExtension.STANDARD_STORAGE_RATE))
                {
                    return DataProcessingExtension.PARAMETER_STANDARD_STRING;
                }

                return ActualProcessingModeValueWithUnit.ToString();
            }

            set
            {
                if (value == ActualProcessingModeString)
                {
                    return;
                }

                // The text is parsed as a frequency. A result whose unit is not frequency is
                // ignored by the setter below.
                ActualProcessingModeValueWithUnit = new ValueWithUnit(value, PhysicalDimensionTypes.Frequency);
            }
        }

        /// <summary>
        /// Gets or sets the actual processing mode value with unit.
        /// </summary>
        /// <value>
        /// The actual processing mode value with unit.
        /// </value>
        public ValueWithUnit ActualProcessingModeValueWithUnit
        {
            get
            {
                return new ValueWithUnit(ActualStorageRate, PhysicalDimensionTypes.Frequency);
            }

            set
            {
                if (value == ActualProcessingModeValueWithUnit)
                {
                    return;
                }

                // A value with another unit is dropped without an exception.
                if (value.UnitType != PhysicalDimensionTypes.Frequency)
                {
                    return;
                }

                ActualStorageRate = value.Value;
            }
        }

        /// <summary>
        /// Formats the date time as day, month hours, minutes and seconds
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        private string DateTimeFormattingToString(DateTime? dateTime)
        {
            if (!dateTime.HasValue)
            {
                return string.Empty;
            }

            return DateTimeFormatter.FormatMillisecondDateTime(ConvertToDisplayTime(dateTime.Value));
        }

        /// <summary>
        /// Relatives the time formatting to string.
        /// </summary>
        /// <param name="relativeTime">The relative time.</param>
        private string RelativeTimeFormattingToString(double? relativeTime)
        {
            if (!relativeTime.HasValue)
            {
                return string.Empty;
            }

            // All relative times use the largest digit count found across channels, for example
            // 12.5 with 3 digits gives "12.500 s".
            string relativeTimeString = relativeTime.Value.ToString(string.Format("F{0}", this.RelativeTimeGlobalDigitsAfterDecimalPoint));
            return string.Format("{0} s", relativeTimeString);
        }

        /// <summary>
        /// Gets or sets the start time string.
        /// </summary>
        /// <value>
        /// The start time string.
        /// </value>
        public string StartTimeString
        {
            get
            {
                if (AbsoluteStartTime != null && !isRelativeTime)
                {
                    // DateTime.MaxValue is the sentinel from Initialize, meaning no channel
                    // supplied a start.
                    if (AbsoluteStartTime != null && AbsoluteStartTime.Value == DateTime.MaxValue)
                    {
                        return Resources.NOT_AVAILABLE;
                    }

                    return DateTimeFormattingToString(AbsoluteStartTime);
                }

                if (RelativeStartTime != null && isRelativeTime)
                {
                    if (RelativeStartTime != null && RelativeStartTime.Value == double.MaxValue)
                    {
                        return Resources.NOT_AVAILABLE;
                    }

                    return RelativeTimeFormattingToString(RelativeStartTime);
                }

                return string.Empty;
            }

            set
            {
                if (value.Equals(StartTimeString))
                {
                    return;
                }

                // While no range was collected, every edit is rejected, even a well-formed one.
                if (StartTimeString.Equals(Resources.NOT_AVAILABLE))
                {
                    throw new ParameterValueInvalidException(Resources.NOT_AVAILABLE);
                }

                // The input is parsed as display time and converted to UTC before any comparison,
                // because all stored limits are UTC.
                if (AbsoluteStartTime != null && !isRelativeTime)
                {
                    DateTime dateTime;
                    if (!DateTimeFormatter.TryParseDateTime(value, out dateTime))
                    {
                        throw new ParameterValueInvalidException(Resources.VALUE_NOT_DATE_TIME_FORMAT);
                    }
                    
                    dateTime = ConvertToUtcTime(dateTime);

                    CheckAbsoluteTimeRange(dateTime);

                    // A start at or past the end moves the end so the window length is kept,
                    // capped at the maximum. For example, a 10 s window from 0 to 10, with the
                    // start set to 95 and a maximum of 100, ends at 100.
                    if (dateTime >= AbsoluteEndTime)
                    {
                        TimeSpan? timeSpan = AbsoluteEndTime - AbsoluteStartTime;
                        DateTime? dateTimeEnd = dateTime + timeSpan;
                        if (dateTimeEnd > AbsoluteEndTimeMaximum)
                        {
                            dateTimeEnd = AbsoluteEndTimeMaximum;
                        }

                        AbsoluteEndTime = dateTimeEnd;
                    }

                    // The start is assigned last, so the old start is still used for the window
                    // length above.
                    AbsoluteStartTime = dateTime;
                }

                if (RelativeStartTime != null && isRelativeTime)
                {
                    // A number without a unit is interpreted by ValueWithUnit for the time
                    // dimension.
                    var timeSpan = new ValueWithUnit(value, PhysicalDimensionTypes.Time);
                    double timeValue = timeSpan.Value;

                    if (timeValue < 0)
                    {
                        throw new ParameterValueInvalidException(Resources.NEGATIVE_VALUE_NOT_ALLOWED);
                    }

                    // This check is skipped while either relative bound is null.
                    CheckRelativeTimeRange(timeValue);

                    if (timeValue >= RelativeEndTime)
                    {
                        double? timeSpanRelative = RelativeEndTime - RelativeStartTime;
                        double? timeValueOld = timeValue + timeSpanRelative;
                        if (timeValueOld > RelativeEndTimeMaximum)
                        {
                            timeValueOld = RelativeEndTimeMaximum;
                        }

                        RelativeEndTime = timeValueOld;
                    }

                    RelativeStartTime = timeValue;
                }
            }
        }

        
        /// <summary>
        /// Gets or sets the end time string.
        /// </summary>
        /// <value>
        /// The end time string.
        /// </value>
        public string EndTimeString
        {
            get
            {
                if (AbsoluteEndTime != null && !isRelativeTime)
                {
                    // DateTime.MinValue is the end sentinel from Initialize.
                    if (AbsoluteEndTime != null && AbsoluteEndTime.Value == DateTime.MinValue)
                    {
                        return Resources.NOT_AVAILABLE;
                    }

                    return DateTimeFormattingToString(AbsoluteEndTime);
                }

                if (RelativeEndTime != null && isRelativeTime)
                {
                    // In relative mode the end sentinel is double.MaxValue, not 0, because
                    // SetTimeRangeInformation rewrites it.
                    if (RelativeEndTime != null && RelativeEndTime.Value == double.MaxValue)
                    {
                        return Resources.NOT_AVAILABLE;
                    }

                    return RelativeTimeFormattingToString(RelativeEndTime);
                }

                return string.Empty;
            }

            set
            {
                if (value.Equals(EndTimeString))
                {
                    return;
                }

                if (EndTimeString.Equals(Resources.NOT_AVAILABLE))
                {
                    throw new ParameterValueInvalidException(Resources.NOT_AVAILABLE);
                }

                if (AbsoluteEndTime != null && !isRelativeTime)
                {
                    DateTime dateTime;
                    if (!DateTimeFormatter.TryParseDateTime(value, out dateTime))
                    {
                        throw new ParameterValueInvalidException(Resources.VALUE_NOT_DATE_TIME_FORMAT);
                    }
                    
                    dateTime = ConvertToUtcTime(dateTime);

                    CheckAbsoluteTimeRange(dateTime);

                    // An end at or before the start moves the start back by the current window
                    // length, clamped to the minimum.
                    if (dateTime <= AbsoluteStartTime)
                    {
                        TimeSpan? timeSpan = AbsoluteEndTime - AbsoluteStartTime;
                        DateTime? dateTimeStart = dateTime - timeSpan;
                        if (dateTimeStart < AbsoluteStartTimeMinimum)
                        {
                            dateTimeStart = AbsoluteStartTimeMinimum;
                        }

                        AbsoluteStartTime = dateTimeStart;
                    }

                    AbsoluteEndTime = dateTime;
                }

                if (RelativeEndTime != null && isRelativeTime)
                {
                    var timeSpan = new ValueWithUnit(value, PhysicalDimensionTypes.Time);
                    double timeValue = timeSpan.Value;

                    if (timeValue < 0)
                    {
                        throw new ParameterValueInvalidException(Resources.NEGATIVE_VALUE_NOT_ALLOWED);
                    }

                    CheckRelativeTimeRange(timeValue);

                    // This mirrors the start setter: the window length is kept and the start is
                    // clamped to the minimum.
                    if (timeValue <= RelativeStartTime)
                    {
                        double? timeSpanRelative = RelativeEndTime - RelativeStartTime;
                        double? timeValueOld = timeValue - timeSpanRelative;
                        if (timeValueOld < RelativeStartTimeMinimum)
                        {
                            timeValueOld = RelativeStartTimeMinimum;
                        }

                        RelativeStartTime = timeValueOld;
                    }

                    RelativeEndTime = timeValue;
                }
            }
        }

        /// <summary>
        /// Checks that the specified relative time lies within the valid range.
        /// </summary>
        /// <param name="timeValue">The time value.</param>
        private void CheckRelativeTimeRange(double timeValue)
        {
            if (RelativeStartTimeMinimum == null || RelativeEndTimeMaximum == null)
            {
                return;
            }

            // Do not check against next digit because relative time is double
            double timeDiff = timeValue - this.RelativeStartTimeMinimum.Value;
            if (timeDiff < 0)
            {
                throw new ParameterValueInvalidException(string.Format(Resources.VALUE_GREATER_MIN, RelativeTimeFormattingToString(RelativeStartTimeMinimum)));
            }

            // Do not check against next digit because relative time is double
            timeDiff = RelativeEndTimeMaximum.Value - timeValue;
            if (timeDiff < 0)
            {
                throw new ParameterValueInvalidException(string.Format(Resources.VALUE_SMALLER_MAX, RelativeTimeFormattingToString(RelativeEndTimeMaximum)));
            }
        }

        /// <summary>
        /// Checks that the specified absolute time lies within the valid range.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        private void CheckAbsoluteTimeRange(DateTime dateTime)
        {
            // Input slightly outside the bounds is accepted when it is 1 ms or less away, because
            // the display rounds to milliseconds. For example, a minimum of ...:00.0004 entered as
            // ...:00.000 passes and is stored as entered.
            if (dateTime < AbsoluteStartTimeMinimum)
            {
                // Input time value is of lower digit than actual min value => check time difference
                var tDiff = AbsoluteStartTimeMinimum - dateTime;

                if (tDiff.Value.TotalMilliseconds > 1)
                {
                    throw new ParameterValueInvalidException(string.Format(Resources.VALUE_GREATER_MIN, DateTimeFormattingToString(AbsoluteStartTimeMinimum)));
                }
            }

            if (dateTime > AbsoluteEndTimeMaximum)
            {
                // Input time value is of lower digit than actual max value => check time difference
                var tDiff = dateTime - AbsoluteEndTimeMaximum;

                if (tDiff.Value.TotalMilliseconds > 1)
                {
                    throw new ParameterValueInvalidException(string.Format(Resources.VALUE_SMALLER_MAX, DateTimeFormattingToString(AbsoluteEndTimeMaximum)));
                }
            }
        }

        /// <summary>
        /// Determines whether [is export complete DataPool].
        /// </summary>
        /// <value>
        /// If [is export complete DataPool] [the selected size] <value>true</value> else <value>false</value>
        /// </value>
        public bool ExportCompleteDataPool
        {
            get
            {
                // This relies on SelectedCount matching the number of selected channels.
                // SelectedCount is set by callers and is not derived from ChannelList.
                return ChannelList.Count == SelectedCount;
            }
        }


        /// <summary>
        /// Determines whether [is complete absolute time range set].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is complete time range set]; otherwise, <c>false</c>.
        /// </value>
        public bool IsCompleteAbsoluteTimeRangeSet
        {
            get
            {
                // When a bound is null there is nothing to restrict, so the range counts as
                // complete.
                if (AbsoluteStartTime == null || AbsoluteEndTime == null)
                {
                    return true;
                }

                return AbsoluteStartTime <= AbsoluteStartTimeMinimum && AbsoluteEndTime >= AbsoluteEndTimeMaximum;
            }
        }

        /// <summary>
        /// Determines whether [is complete relative time range set].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is complete time range set]; otherwise, <c>false</c>.
        /// </value>
        public bool IsCompleteRelativeTimeRangeSet
        {
            get
            {
                if (RelativeStartTime == null || RelativeEndTime == null)
                {
                    return true;
                }

                return RelativeStartTime <= RelativeStartTimeMinimum && RelativeEndTime >= RelativeEndTimeMaximum;
            }
        }

        /// <summary>
        /// Updates the processing channel properties.
        /// </summary>
        /// <param name="getFormatSpecificEstimatedFileSize">The get format specific estimated file size.</param>
        /// <param name="getSizeOfChannelInFile">The get size of channel in file.</param>
        public void UpdateProcessingChannelProperties(Func<DataPool, double, double> getFormatSpecificEstimatedFileSize, Func<DataObject, int, double> getSizeOfChannelInFile)
        {
            // The estimate is rebuilt from 0 on every call, so earlier results are not added to
            // it.
            fileSizeInByte = 0;

            foreach (DataProcessingChannel channel in ChannelList)
            {
                int count;
                GetProcessingProperties(
                    channel.TimeVector,
                    channel.DataObject,
                    AbsoluteStartTime,
                    AbsoluteEndTime,
                    RelativeStartTime,
                    RelativeEndTime,
                    out count);

                // A changed count applies only to channels that can be indirectly indexed, and
                // only when a non-standard storage rate is chosen. Otherwise the count of stored
                // samples in the range is used.
                if (channel.CanBeIndirectIndexed && !object.Equals(ActualStorageRate, DataProcessingExtension.STANDARD_STORAGE_RATE))
                {
                    double chSampleRate = channel.SampleRate;

                    if (double.IsNaN(chSampleRate))
                    {
                        // Without a known sample rate, the count comes from the duration times the
                        // rate. For example, 10 s at 100 Hz gives 1000, and 10.001 s gives 1001.
                        if (AbsoluteStartTime != null && AbsoluteEndTime != null)
                        {
                            // +0.5 <=> math.ceil()
                            count = (int)Math.Round((AbsoluteEndTime.Value - AbsoluteStartTime.Value).TotalSeconds * ActualStorageRate + 0.5);
                        }
                        else if (RelativeStartTime != null && RelativeEndTime != null)
                        {
                            // A start left at the MaxValue sentinel makes this span negative,
                            // which gives a negative count.
                            double? timeSpan = RelativeEndTime - RelativeStartTime;
                            count = (int)Math.Round((timeSpan.Value) * ActualStorageRate + 0.5);
                        }
                    }
                    else if (!chSampleRate.Equals(ActualStorageRate))
                    {
                        // +0.5 <=> math.ceil()
                        count = (int)Math.Round(count * ActualStorageRate / chSampleRate + 0.5);
                    }
                }

                // The new count is stored on every channel, but only selected channels add to the
                // file size.
                channel.NewCount = count;
                if (channel.Selected)
                {
                    fileSizeInByte += getSizeOfChannelInFile.Invoke(channel.DataObject, count);
                }
            }

            // A format-specific step turns the summed channel sizes into the final estimate, for
            // example adding overhead.
            fileSizeInByte = getFormatSpecificEstimatedFileSize.Invoke(dataPool, fileSizeInByte);
        }
    }
}
