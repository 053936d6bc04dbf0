using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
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
        /// Type of processing/reduction applied to the current channels.
        /// </summary>
        private ProcessingType processingType;

        /// <summary>
        /// Actual storage rate keeps information about the value of the sample rate set.
        /// </summary>
        private double actualStorageRate;

        /// <summary>
        /// Boolean flag which is used to decide whether the type of the time format is relative or absolute.
        /// </summary>
        internal bool isRelativeTime;

        /// <summary>
        /// Absolute time start information
        /// </summary>
        private DateTime? absoluteTimeStart;

        /// <summary>
        /// Absolute time end information
        /// </summary>
        private DateTime? absoluteTimeEnd;

        /// <summary>
        /// Relative time start information
        /// </summary>
        private double? relativeTimeStart;

        /// <summary>
        /// Relative time end information
        /// </summary>
        private double? relativeTimeEnd;

        /// <summary>
        /// Current counter for the selected items in the ItemSelectionTreeView
        /// </summary>
        private int selectedCount;

        /// <summary>
        /// Max used processing mode
        /// </summary>
        private double actualProcessingModeMaximum = 1000;

        /// <summary>
        /// The remaining data pool of this instance.
        /// </summary>
        private DataPool dataPool;

        /// <summary>
        /// The estimated file size in byte.
        /// </summary>
        private double fileSizeInByte;

        /// <summary>
        /// Defines the maximum number of item which can be chosen in the ItemSelectionTreeView.
        /// </summary>
        /// <value>
        /// The maximum count.
        /// </value>
        public int SelectedCount
        {
            get { return selectedCount; }

            set
            {
                if (selectedCount == value)
                {
                    return;
                }

                selectedCount = value;

                if (selectedCount < 0)
                {
                    selectedCount = 0;
                }

                OnChanged();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataProcessing"/> class.
        /// </summary>
        public DataProcessing(DataPool dataPool)
        {
            // Before any channel is created, Initialize must run: it seeds the start with the
            // largest value and the end with the smallest, so CalculateTimeRanges can narrow them
            // to the real data range.
            Initialize(dataPool, new ChannelIdentifierList());

            // With the shared time component view, each group is walked in its shared-time form,
            // so one entry can hold several component vectors that share one time vector.
            foreach (DataGroupBase group in dataPool.AsEnumerable())
            {
                IDataObjectCollection dataObjectCollection = group;
                if (dataPool.SharedTimeComponentView)
                {
                    dataObjectCollection = group.GetSharedTimeComponentView(true);
                }

                foreach (DataObject dataObject in dataObjectCollection)
                {
                    NumericVector timeVector = TimeRangeTool.GetTimeVector(dataObject);

                    int count;
                    // Here all time limits are null, so count covers the whole time vector of the
                    // object. For single values it is 1, for implicit X it is the X count, and in
                    // any other case without a time vector it is -1.
                    GetProcessingProperties(
                        timeVector, 
                        dataObject, 
                        null, 
                        null, 
                        null,
                        null,
                        out count);

                    var sharedTimeSignal = dataObject as SharedTimeComponentObject;
                    if (sharedTimeSignal != null)
                    {
                        // A shared time object becomes one processing channel per component
                        // vector. They all share its time vector and count, and the container
                        // itself gets no channel.
                        foreach (var signalComponent in sharedTimeSignal.Vectors)
                        {
                            CreateProcessingChannel(signalComponent as DataObject, timeVector, count, true);
                        }

                        continue;
                    }

                    // Passing true means channels whose object is visible in the grid are
                    // selected, whatever the identifier list holds.
                    CreateProcessingChannel(dataObject, timeVector, count, true);
                }
            }

            // All limits are null here, so this only copies the collected data range into the
            // minimum and maximum bounds.
            SetTimeRangeInformation(null, null, null, null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataProcessing"/> class.
        /// </summary>
        /// <param name="dataPool">The data pool.</param>
        /// <param name="channelIdentifierList">the channel identifier list.</param>
        /// <param name="startAbsoluteTime">The start absolute time.</param>
        /// <param name="endAbsoluteTime">The end absolute time.</param>
        /// <param name="startRelativeTime">The start relative time.</param>
        /// <param name="endRelativeTime">The end relative time.</param>
        public DataProcessing(
            DataPool dataPool,
            ChannelIdentifierList channelIdentifierList,
            DateTime? startAbsoluteTime,
            DateTime? endAbsoluteTime,
            double? startRelativeTime,
            double? endRelativeTime)
        {
            // In this constructor selection comes only from channelIdentifierList; a null list
            // selects every channel.
            Initialize(dataPool, channelIdentifierList);

            foreach (DataGroupBase group in dataPool.AsEnumerable())
            {
                IDataObjectCollection dataObjectCollection = group;
                if (dataPool.SharedTimeComponentView)
                {
                    dataObjectCollection = group.GetSharedTimeComponentView(true);
                }

                foreach (DataObject dataObject in dataObjectCollection)
                {
                    // Single values have no time vector and so get no processing channel here. The
                    // first constructor does not skip them.
                    if (dataObject is INumericSingleValue || dataObject is ITextSingleValue)
                    {
                        continue;
                    }

                    NumericVector timeVector = TimeRangeTool.GetTimeVector(dataObject);

                    int count;
                    GetProcessingProperties(
                        timeVector, 
                        dataObject, 
                        startAbsoluteTime,
                        endAbsoluteTime,
                        startRelativeTime,
                        endRelativeTime,
                        out count);

                    var sharedTimeSignal = dataObject as SharedTimeComponentObject;
                    if (sharedTimeSignal != null)
                    {
                        foreach (var signalComponent in sharedTimeSignal.Vectors)
                        {
                            CreateProcessingChannel(signalComponent as DataObject, timeVector, count, false);
                        }

                        continue;
                    }

                    CreateProcessingChannel(dataObject, timeVector, count, false);
                }
            }

            // The requested limits are applied only where they fall inside the data range. A start
            // before the minimum or an end past the maximum is ignored, and the full range is kept
            // on that side.
            SetTimeRangeInformation(startAbsoluteTime, endAbsoluteTime, startRelativeTime, endRelativeTime);
        }

        /// <summary>
        /// Selects the channel.
        /// </summary>
        /// <param name="dataObject">The dataObject.</param>
        /// <param name="visibleInGrid">The visible in grid.</param>
        /// <returns>A <see cref="bool"/> value.</returns>
        private bool SelectChannel(DataObject dataObject, Func<bool> visibleInGrid)
        {
            // In case of preferred signals all preferred signals are selected
            if (visibleInGrid != null && visibleInGrid())
            {
                // Once this returns true, the identifier list is not consulted for this channel.
                return true;
            }

            // In case of complete data pool all signals are selected.
            if (this.ChannelIdentifierList == null)
            {
                return true;
            }

            // When not all signals are selected the content of the stored channelIdentifierList is used to check whether the
            // current signal is selected or not.
            return this.ChannelIdentifierList != null && this.ChannelIdentifierList.Contains(dataObject);
        }

        /// <REMARKS>
        /// to be used as parent of a binding expression (like source.Changed += OnChangedHandler;)
        /// </REMARKS>
        public event EventHandler<EventArgs> Changed;

        /// <summary>
        /// Event Handling method called for changed event.
        /// </summary>
        protected virtual void OnChanged()
        {
            // The delegate is copied to a local first, so a handler removed on another thread
            // between the null check and the call cannot cause a null reference.
            var handler = Changed;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Sets the time range information, input for which is used from the experiment view when beginning the load process.
        /// </summary>
        /// <param name="startAbsoluteTime">The start absolute time.</param>
        /// <param name="endAbsoluteTime">The end absolute time.</param>
        /// <param name="startRelativeTime">The start relative time.</param>
        /// <param name="endRelativeTime">The end relative time.</param>
        private void SetTimeRangeInformation(DateTime? startAbsoluteTime, DateTime? endAbsoluteTime, double? startRelativeTime, double? endRelativeTime)
        {
            // These bounds are taken from the start and end that CalculateTimeRanges collected
            // over every channel, so they must be set before any requested limit is applied.
            if (AbsoluteStartTime != null)
            {
                AbsoluteStartTimeMinimum = AbsoluteStartTime;
            }

            if (AbsoluteEndTime != null)
            {
                AbsoluteEndTimeMaximum = AbsoluteEndTime;
            }

            if (RelativeStartTime != null)
            {
                RelativeStartTimeMinimum = RelativeStartTime;
            }

            if (RelativeEndTime != null)
            {
                RelativeEndTimeMaximum = RelativeEndTime;
            }

            // The comparisons are strict. A request equal to the minimum or maximum leaves the
            // value unchanged, and the value already equals that bound anyway.
            if (startAbsoluteTime != null && startAbsoluteTime > AbsoluteStartTimeMinimum)
            {
                AbsoluteStartTime = startAbsoluteTime;
            }

            if (endAbsoluteTime != null && endAbsoluteTime < AbsoluteEndTimeMaximum)
            {
                AbsoluteEndTime = endAbsoluteTime;
            }

            if (startRelativeTime != null && startRelativeTime > RelativeStartTimeMinimum)
            {
                RelativeStartTime = startRelativeTime;
            }

            if (endRelativeTime != null && endRelativeTime < RelativeEndTimeMaximum)
            {
                RelativeEndTime = endRelativeTime;
            }

            // In case that the relative start time was not changed, we set the relative end time back to its value.
            if (RelativeStartTime == double.MaxValue && RelativeEndTime == 0)
            {
                RelativeEndTime = double.MaxValue;
            }
        }

        /// <summary>
        /// Initializes the specified data pool.
        /// </summary>
        /// <param name="dataPool">The data pool.</param>
        /// <param name="channelIdentifierList">the channels down sorted in a dictionary and sorted by group name.</param>
        private void Initialize(DataPool dataPool, ChannelIdentifierList channelIdentifierList)
        {
            this.dataPool = dataPool;

            // The ProcessingType setter raises Changed, so handlers attached at this point already
            // receive events.
            this.ProcessingType = ProcessingType.Mean;

            this.actualStorageRate = DataProcessingExtension.STANDARD_STORAGE_RATE;

            this.ChannelList = new List<DataProcessingChannel>();

            // Setting SelectedCount to 0 raises Changed only when the count was not already 0, and
            // on a new instance it starts at 0.
            SelectedCount = 0;
            this.ChannelIdentifierList = channelIdentifierList;

            // The processing modes are sorted, and a rate that is already present is not added a
            // second time.
            this.ProcessingModes = new SortedSet<ValueWithUnit>();

            isRelativeTime = dataPool.IsTimeDisplayTypeRelative;

            this.RelativeTimeGlobalDigitsAfterDecimalPoint = 1;

            // Only the first group is checked. Its first object that has a time vector decides
            // whether time is relative and sets the source time offset used for Source
            // display.
            if (this.dataPool.GroupCount > 0)
            {
                // use randomly the absolute start time of the first timeVector of the first group
                var firstGroup = dataPool.GetGroup(0);

                foreach (DataObject dataObject in firstGroup)
                {
                    var timeVector = TimeRangeTool.GetTimeVector(dataObject);
                    if (timeVector != null)
                    {
                        if (TestDriveHelper.IsTestDriveMeasurement(firstGroup) && !timeVector.IsTimeFormat)
                        {
                            // for testdrive measurements all timeVectors should be of IsTimeFormat = true, "Source Time", otherwise
                            // we must assume that source and steer channel is of temperature type, so no TestDrive and can use
                            // relative time scaling.
                            this.isRelativeTime = true;
                        }

                        SourceTimeOffset = timeVector.SourceTimeUtcOffset;

                        break;
                    }
                }
            }

            foreach (var validRate in DataProcessingExtension.SampleRatesList)
            {
                ProcessingModes.Add(validRate);
            }

            // These sentinels are inverted on purpose, with the start at the maximum and the end
            // at the minimum. The first real value seen in CalculateTimeRanges then replaces each
            // of them. The getters report not available while they remain.
            if (isRelativeTime)
            {
                RelativeStartTime = double.MaxValue;
                RelativeEndTime = 0;
            }
            else
            {
                AbsoluteStartTime = DateTime.MaxValue;
                AbsoluteEndTime = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Creates the processing channel.
        /// </summary>
        /// <param name="dataObject">The dataObject.</param>
        /// <param name="timeVector">The time vector.</param>
        /// <param name="count">The count.</param>
        /// <param name="analyzeTreeView">Create for TreeView (ignore selection by TreeView selection)</param>
        private void CreateProcessingChannel(DataObject dataObject, NumericVector timeVector, int count, bool analyzeTreeView)
        {
            var dataProcessingChannel = new DataProcessingChannel(this, dataObject, timeVector, count);

            int maxDigitsAfterDecimalPoint = -1;

            var tmpVector = dataProcessingChannel.TimeVector;

            if (tmpVector != null)
            {
                // Every channel that has a time vector widens the overall start and end range.
                CalculateTimeRanges(tmpVector);

                // Automatic digits win whenever they exceed the running maximum. Explicit digits
                // are only looked at when the automatic ones do not. Because the maximum starts at
                // -1 each call, automatic digits of 0 or more always win.
                if (timeVector.AutomaticDigitsAfterDecimalPoint > maxDigitsAfterDecimalPoint)
                {
                    maxDigitsAfterDecimalPoint = timeVector.AutomaticDigitsAfterDecimalPoint;
                }
                else if (timeVector.DigitsAfterDecimalPoint > maxDigitsAfterDecimalPoint)
                {
                    maxDigitsAfterDecimalPoint = timeVector.DigitsAfterDecimalPoint;
                }
            }
            else
            {
                // With no time vector the digit count is 1, which never raises the global value
                // above its initial 1.
                maxDigitsAfterDecimalPoint = 1;
            }

            if (maxDigitsAfterDecimalPoint > RelativeTimeGlobalDigitsAfterDecimalPoint)
            {
                RelativeTimeGlobalDigitsAfterDecimalPoint = maxDigitsAfterDecimalPoint;
            }

            double actSampleRate = dataProcessingChannel.SampleRate;
            // The rate is rounded to 4 digits before the set lookup, so for example 99.99999 Hz
            // and 100.00001 Hz both become 100 Hz and count as one mode.
            var actSampleRateWU = new ValueWithUnit(Math.Round(actSampleRate, 4),  PhysicalDimensionTypes.Frequency);
            if (actSampleRate.IsStorageRateValid() && !ProcessingModes.Contains(actSampleRateWU))
            {
                // The largest channel rate raises the upper limit the ActualStorageRate setter
                // accepts. It starts at 1000, so it can only go up.
                if (actSampleRate > actualProcessingModeMaximum)
                {
                    actualProcessingModeMaximum = actSampleRate;
                }

                ProcessingModes.Add(actSampleRateWU);
            }

            // The channel is already built with the outer object, and only the selection check
            // uses the inner signal.
            if (dataObject is IndirectIndexedSignal)
            {
                // IndirectIndexedSignals cannot be indirect indexed more than once, therefore we take the inner signal.
                // When they are in the group selection tree view this information is not interesting anyway.
                dataObject = ((IndirectIndexedSignal)dataObject).InnerSignal;
            }

            Func<bool> visibleInGrid = null;
            if (analyzeTreeView)
            {
                // The lambda captures dataObject after it has been replaced by the inner signal,
                // so grid visibility is read from the inner signal.
                visibleInGrid = () => dataObject.VisibleInGrid;
            }

            dataProcessingChannel.Selected = SelectChannel(dataObject, visibleInGrid);
            ChannelList.Add(dataProcessingChannel);
        }

        /// <summary>
        /// Calculates the necessary time limits involved in the setting of the absolute and relative time
        /// range for the current process which is about to start.
        /// </summary>
        /// <param name="xVector">The x vector.</param>
        private void CalculateTimeRanges(NumericVector xVector)
        {
            // The search looks forward from index 0 for the first valid value, so leading invalid
            // samples do not become the start. A negative or out-of-range index means nothing was
            // found, and that side is skipped.
            int startIndex = MonotonIndexFinder.GetBorderingValidValue(xVector, 0, SearchType.CrossingNext);
            if (startIndex >= 0 && startIndex < xVector.Count)
            {
                if (isRelativeTime)
                {
                    var relativeTime = xVector[startIndex];
                    // Comparing against the MaxValue sentinel makes the first valid channel win.
                    // After that, the value is only replaced when it is earlier.
                    if (relativeTime < RelativeStartTime)
                    {
                        RelativeStartTime = relativeTime;
                    }
                }
                else
                {
                    var absoluteTime = xVector.GetValueAsDateTime(startIndex);

                    if (absoluteTime < AbsoluteStartTime)
                    {
                        AbsoluteStartTime = absoluteTime;
                    }
                }
            }

            // The search goes backward from the last index. On an empty vector it starts at -1,
            // and the range check below rejects whatever is returned.
            int endIndex = MonotonIndexFinder.GetBorderingValidValue(xVector, xVector.Count - 1, SearchType.CrossingPrevious);
            if (endIndex >= 0 && endIndex < xVector.Count)
            {
                if (isRelativeTime)
                {
                    var relativeTime = xVector[endIndex];
                    if (relativeTime > RelativeEndTime)
                    {
                        RelativeEndTime = relativeTime;
                    }
                }
                else
                {
                    var absoluteTime = xVector.GetValueAsDateTime(endIndex);

                    if (absoluteTime > AbsoluteEndTime)
                    {
                        AbsoluteEndTime = absoluteTime;
                    }
                }
            }
        }

        /// <summary>
        /// Calculates the count value for the specified data object adhering to the time range specified in the input.
        /// </summary>
        /// <param name="timeVector">The vector containing the time information of the data object.</param>
        /// <param name="dataObject">The dataObject.</param>
        /// <param name="startAbsoluteTime">The start absolute time of sub-range in the time vector.</param>
        /// <param name="endAbsoluteTime">The end absolute time of sub-range in the time vector.</param>
        /// <param name="startRelativeTime">The start relative time of sub-range in the time vector.</param>
        /// <param name="endRelativeTime">The end relative time of sub-range in the time vector.</param>
        /// <param name="count">The count.</param>
        private void GetProcessingProperties(
            NumericVector timeVector,
            DataObject dataObject,
            DateTime? startAbsoluteTime,
            DateTime? endAbsoluteTime,
            double? startRelativeTime,
            double? endRelativeTime,
            out int count)
        {
            // in case of timeVector is null, then dataObject should be a singlevalue, 
            // so calculating of relativeTime is not possible as well as calculating of dataProcessingChannel?.SampleRate
            if (timeVector == null || timeVector.Count == 0)
            {
                count = -1;
                if (dataObject is ISingleValue)
                {
                    count = 1;
                    return;
                }

                if (dataObject is ISignal && ((ISignal)dataObject).X.IsImplicit)
                {
                    count = ((ISignal)dataObject).X.Count;
                    return;
                }

                return;
            }

            int startIndex = TimeRangeTool.GetStartIndex(timeVector, startAbsoluteTime, startRelativeTime, null);
            int endIndex = TimeRangeTool.GetEndIndex(timeVector, dataObject, endAbsoluteTime, endRelativeTime, null);
            if (startIndex < 0)
            {
                // When no start index is found, the start is placed one past the end, so the count
                // below becomes 0.
                startIndex = endIndex + 1;
            }

            // The count is clamped at 0, so a start after the end gives no samples rather than a
            // negative count. For example, start 10 and end 19 give 10 samples.
            count = Math.Max(0, endIndex - startIndex + 1);
        }

        /// <summary>
        /// Converts to display time.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        private DateTime ConvertToDisplayTime(DateTime dateTime)
        {
            switch (dataPool.TimeZoneDisplayType)
            {
                case Base.TimeZoneDisplayType.Source:
                    // Stored times are UTC. Source time shows them shifted by minus the offset,
                    // and ConvertToUtcTime applies the inverse.
                    DateTime dt = dateTime - SourceTimeOffset;
                    return new DateTime(dt.Ticks, DateTimeKind.Utc);

                case Base.TimeZoneDisplayType.Utc:
                    return new DateTime(dateTime.Ticks, DateTimeKind.Utc);

                case Base.TimeZoneDisplayType.Local:
                default:
                    // Values are tagged as UTC before ToLocalTime, so their Kind does not affect
                    // the conversion.
                    return new DateTime(dateTime.Ticks, DateTimeKind.Utc).ToLocalTime();
            }
        }

        /// <summary>
        /// Converts to Utc time.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        private DateTime ConvertToUtcTime(DateTime dateTime)
        {
            switch (dataPool.TimeZoneDisplayType)
            {
                case Base.TimeZoneDisplayType.Source:
                    DateTime dt = dateTime + SourceTimeOffset;
                    return new DateTime(dt.Ticks, DateTimeKind.Utc);

                case Base.TimeZoneDisplayType.Utc:
                    return new DateTime(dateTime.Ticks, DateTimeKind.Utc);

                case Base.TimeZoneDisplayType.Local:
                default:
                    // Parsed input is taken as local time and turned into UTC. This mirrors the
                    // default branch of ConvertToDisplayTime.
                    return new DateTime(dateTime.Ticks, DateTimeKind.Local).ToUniversalTime();
            }
        }

        public void CheckExportChannelList()
        {
            // When every channel is selected, the list is set to null, which stands for the
            // complete data pool. If the selection later changes, a new list is created.
            if (this.ExportCompleteDataPool)
            {
                ChannelIdentifierList = null;
                return;
            }

            if (this.ChannelIdentifierList == null)
            {
                this.ChannelIdentifierList = new ChannelIdentifierList();
            }

            this.ChannelIdentifierList.Clear();
            // Each channel is stored by name, group name and id, and SelectChannel later matches
            // against these.
            var selected = ChannelList.Cast<DataProcessingChannel>().Where(channel => channel.Selected);
            foreach (DataProcessingChannel selectedItem in selected)
            {
                this.ChannelIdentifierList.Add(ChannelIdentifier.Create(selectedItem.DataObject.Name, selectedItem.DataObject.DataGroup.Name, selectedItem.DataObject.Id));
            }
        }
    }
}
