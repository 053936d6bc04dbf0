namespace CALVETIX.IPEmotion.DataPool
{
    using System.IO;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Collections;

    using PhysicalDimensionTypes = Shared.Types.PhysicalDimensionTypes;
    using DataType = Shared.Types.DataType;
    using DataTypeExtension = Shared.Types.DataTypeExtension;
    using TransformationMode = Shared.Types.TransformationMode;
    using TimeZoneDisplayType = CALVETIX.IPEmotion.Base.TimeZoneDisplayType;

    using Acquisition = Acquisition.Base;
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.IPEmotion.DataPool.Properties;
    using CALVETIX.Shared;
    using CALVETIX.Shared.CompactFramework;

    /// <summary>
    /// Container class for numeric values (<see cref="DataNode.ContainerType.NumericVector"/>)
    /// </summary>
    public class NumericVector : Vector, IList, IValueList, IList<double>, INumericVector
    {
        private static readonly MonotonIndexFinder monotonIndexFinder = new MonotonIndexFinder();

        private static readonly CyclicIndexFinder cyclicIndexFinder = new CyclicIndexFinder();

        private static Dictionary<string, string> commands;

        private static bool commandListInited;

        private bool isTimeFormat = false;
        private TimeDisplayType timeDisplayType;
        /// <summary>
        /// This is the negated local UTC offset at construction time. It is used as the source
        /// offset until a data source provides its own.
        /// </summary>
        private TimeSpan sourceTimeUtcOffset = -(TimeZoneInfo.Local.GetUtcOffset(DateTime.Now));
        private TimeZoneDisplayType timeZoneDisplayType = TimeZoneDisplayType.Local;

        /// <summary>
        /// Ticks offset of the numeric time values.
        /// </summary>
        /// <remarks>numericValueToTicksBase = TimeTool.DateTimeToInternalTime(syncDateTime) - numericValueToTicksFactor * numericSyncValue;</remarks>
        private double numericValueToTicksBase;

        /// <summary>
        /// ticks per phyical unit
        /// </summary>
        private double numericValueToTicksFactor = 1;

        private long relativeTimeZeroPointTicks = 0;

        private int digitsAfterDecimalPoint = -1;

        private string formatString;

        protected INumericValueStore numericValueStore;

        protected bool isReadOnly = false;

        protected CALVETIX.IPEmotion.Acquisition.Base.Transformation transformation = new CALVETIX.IPEmotion.Acquisition.Base.TransformationFactorOffsetNumeric(1.0, 0.0d);

        private double displayMin = double.NaN;

        private double displayMax = double.NaN;

        private int automaticDigitsAfterDecimalPoint = -1;

        private bool callInProgressCanInsertDelete;

        #region Properties

        /// <summary>
        /// Gets the amount of values.
        /// </summary>
        public override int Count
        {
            get
            {
                return this.GetValueCount();
            }
        }

        /// <summary>
        /// Gets or sets the scaled value at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The scaled value.</returns>
        public virtual double this[int index]
        {
            get
            {
                return this.ConvertStoreValueToScaledValue(this.numericValueStore[index]);
            }

            set
            {
                // A locked vector ignores writes silently rather than throwing, so callers cannot
                // tell whether the value was stored.
                if (!this.CanEditValues)
                {
                    return;
                }

                // A fixed-size or read-only store is replaced by a writable copy before writing.
                // If no copy can be made, the write is skipped.
                this.TryMakeValueStoreWritableInsertable();
                if (!this.numericValueStore.IsReadOnly)
                {
                    double storeValue = this.ConvertScaledValueToStoreValue(value);
                    ((IValueStore<double>)this.numericValueStore)[index] = storeValue;
                    this.RegisterChangeForNotification(DataNode.Change.CreateForModification(new DataNode.DataModificationDetails(DataNode.DataModificationCategory.Editing, index, index)));
                    this.RecordSetValue("Item", new KeyValuePair<int, object>(index, value));
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the vector or its data group is read only.
        /// </summary>
        public override bool IsReadOnly
        {
            get
            {
                if (this.DataGroup != null && this.DataGroup.IsReadOnly)
                {
                    return true;
                }

                return this.numericValueStore.IsReadOnly;
            }
        }

        /// <summary>
        /// Gets a value indicating whether a NoValue definition is used.
        /// </summary>
        public override bool IsNoValueUsed
        {
            get
            {
                return this.numericValueStore.IsNoValueUsed;
            }
        }

        /// <summary>
        /// Gets the data format type. Value stores which are not binary consistent are reported as <see cref="DataType.FLOAT64"/>.
        /// </summary>
        public override DataType DataFormatType
        {
            get
            {
                // Stores that are not binary consistent keep values as doubles internally, so
                // their format type is reported as FLOAT64 regardless of the declared type.
                if (this.numericValueStore != null && !this.numericValueStore.IsBinaryConsistent)
                {
                    return DataType.FLOAT64;
                }

                return base.DataFormatType;
            }
        }

        /// <summary>
        /// Gets or sets the kind of time display type.
        /// </summary>
        /// <value>The time display behavior mode.</value>
        public TimeDisplayType TimeDisplayType
        {
            get
            {
                return this.timeDisplayType;
            }

            set
            {
                this.timeDisplayType = value;
            }
        }

        /// <summary>
        /// Gets or sets the behavior mode of <see cref="DataPool"/> when formatting the display strings <see cref="GetValueAsDisplayDateTime(int)"/>
        /// and <see cref="GetFormattedValue(int)"/> of <see cref="IsTimeFormat"/> enabled vectors depending on the source time UTC offset <see cref="SourceTimeUtcOffset"/>.
        /// </summary>
        /// <value>The time zone display type.</value>
        public TimeZoneDisplayType TimeZoneDisplayType
        {
            get
            {
                // When attached to a DataPool, the pool's setting wins and the local field is only
                // used while detached.
                return this.DataPool == null ? this.timeZoneDisplayType : this.DataPool.TimeZoneDisplayType;
            }

            set
            {
                this.timeZoneDisplayType = value;
            }
        }

        /// <summary>
        /// Returns the utc offset time span of the data source.
        /// </summary>
        /// <value>The source UTC offset.</value>
        /// <remarks>If the source has no utc offset information then local utc offset will be returned.</remarks>
        public TimeSpan SourceTimeUtcOffset
        {
            get { return this.sourceTimeUtcOffset; }
            set { this.sourceTimeUtcOffset = value; }
        }

        #endregion

        /// <summary>
        /// Sets the implicit time vector scaling parameters that translate numeric unscaled values to ticks.
        /// </summary>
        /// <param name="numericToTicksFactor">The factor to translate numeric to ticks value.</param>
        /// <param name="numericSyncValue">The numeric value at the synchronisation time.</param>
        /// <param name="syncDateTime">The synchronisation time.</param>
        /// <remarks>This method is mainly used for ASAM-ODS Phyiscal Type implicit time vectors that don't start at 0.0
        /// to inform the DataPool about the exact start time.</remarks>
        public void SetTimeToNumericScaling(double numericToTicksFactor, double numericSyncValue, DateTime syncDateTime)
        {
            // The base is chosen so that numericSyncValue maps exactly to syncDateTime. With a
            // factor of 1e7 ticks per unit and a sync value of 2.0, the base is syncTicks − 2e7,
            // so a value of 2.0 gives syncTicks and 3.0 gives syncTicks + 1e7.
            this.numericValueToTicksBase = TimeTool.DateTimeToInternalTime(syncDateTime) - numericToTicksFactor * numericSyncValue;
            this.numericValueToTicksFactor = numericToTicksFactor;
        }

        /// <summary>
        /// Gets a value indicating whether provided numeric values are in absolute time format like
        /// the result of <see cref="DateTime.Now"/>.Ticks
        /// </summary>
        /// <returns>
        /// A value indicating whether values are in time format
        /// </returns>
        /// <remarks>See <see cref="NumericVector.IsRelativeTime"/> if the <see cref="TimeDisplayType"/> is set to <see cref="TimeDisplayType.Relative"/></remarks>
        public virtual bool IsTimeFormat
        {
            get
            {
                return this.isTimeFormat;
            }

            set
            {
                this.isTimeFormat = value;
                // Switching to time format forces the unit to seconds. Switching it off keeps the
                // current unit.
                if (this.isTimeFormat)
                {
                    this.Unit = "s";
                    this.UpdateFormatString();
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether provided numeric values are in relative time format like
        /// the result or <see cref="TimeSpan.Ticks"/>
        /// </summary>
        /// <value><c>true</c> if time format is relative; otherwise, <c>false</c>.</value>
        /// <remarks>See <see cref="NumericVector.IsTimeFormat"/> for use with absolute timestamps</remarks>
        public virtual bool IsRelativeTime
        {
            get
            {
                // Normal follows the pool's relative flag, and a vector without a pool counts as
                // absolute.
                if (this.TimeDisplayType == TimeDisplayType.GlobalDefault)
                {
                    // Get the currently used time channel mode of the underlying datapool.
                    bool isRelativeTime = false;
                    if (this.DataPool != null)
                    {
                        isRelativeTime = this.DataPool.IsTimeDisplayTypeRelative;
                    }

                    return isRelativeTime;
                }
                else if (this.TimeDisplayType == TimeDisplayType.Relative)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets the relative time zero point. This is a <see cref="System.DateTime"/> for
        /// a relative timestamp with the value 0.
        /// </summary>
        public virtual DateTime RelativeTimeZeroPoint
        {
            get
            {
                return TimeTool.InternalTimeToDateTime(this.RelativeTimeZeroPointTicks);
            }

            set
            {
                // Comparing with the getter can trigger the lazy zero-point scan before the new
                // value is stored.
                if (this.RelativeTimeZeroPoint != value)
                {
                    DateTime previousValue = this.RelativeTimeZeroPoint;
                    // The format string is refreshed because the digit calculation can depend on
                    // relative time mode.
                    this.RelativeTimeZeroPointTicks = TimeTool.DateTimeToInternalTime(value);
                    this.UpdateFormatString();
                    this.RegisterChangeForNotification(DataNode.Change.CreateForModification(new DataNode.PropertyModificationDetails("RelativeTimeZeroPoint", previousValue)));
                    this.FireNodeChange();
                }
            }
        }

        #region Physical range

        /// <summary>
        /// Gets the physical min of scaled value.
        /// </summary>
        /// <value>The physical min.</value>
        public double PhysicalMin
        {
            get
            {
                // Implicit vectors report their first and last element rather than the scaled
                // binary type range.
                if (this.IsImplicit)
                {
                    if (this.Count > 0)
                    {
                        return this[0];
                    }

                    return 0.0;
                }

                // Explicit vectors report the scaled binary type limits, not the actual data
                // range.
                return this.transformation.GetPhysicalValue(this.BinaryMin);
            }
        }

        /// <summary>
        /// Gets the physical max of scaled value.
        /// </summary>
        /// <value>The physical max.</value>
        public double PhysicalMax
        {
            get
            {
                if (this.IsImplicit)
                {
                    if (this.Count > 0)
                    {
                        return this[Count - 1];
                    }

                    return 0.0;
                }

                return this.transformation.GetPhysicalValue(this.BinaryMax);
            }
        }

        #endregion

        /// <summary>
        /// Gets the binary definition of the NoValue value.
        /// </summary>
        /// <returns></returns>
        public override byte[] GetBinaryNoValueValue()
        {
            if (this.numericValueStore.IsBinaryConsistent)
            {
                return this.numericValueStore.GetBinaryNoValueValue();
            }
            else
            {
                // This matches the double reporting above: such stores use a NaN double as their
                // NoValue pattern.
                return BitConverter.GetBytes(Double.NaN);
            }
        }

        /// <summary>
        /// Returns true if the raw discrete value at a given index is equal to the NaN definition e.g. see description.
        /// </summary>
        /// <param name="index">Index of value to check.</param>
        /// <returns>True, if the value at the given index is NaN.</returns>
        /// <remarks>
        /// There are three kinds of "no value" or "NaN" definitions.
        /// 1. There is no NoValue definition for this channel. Calling this method is a programming error as NoValue-checking makes no sense.
        /// 2. The NoValue value is Double.NaN; IPESignal is responsible for importing the correct values (see IL-3526) and IPEmotion is responsible for
        ///     meeting IPEfill and IPEconvert which have (other?) binary values as NoValue values (and don't allow Double.NaN). see IL-3759
        /// 3. Use NoValue value definition provided in s2q like this [NoValue value="xyz" /]. This is problematic as it does not map accurately onto Double.NaN
        /// </remarks>
        public override bool IsNoValue(int index)
        {
            return this.numericValueStore.IsNoValue(index);
        }

        public virtual DateTime GetValueAsDateTime(int index)
        {
            // The value is converted to ticks with the vector's own scaling and is always treated
            // as absolute, independent of the relative display mode.
            return this.GetValueAsDateTime(this.numericValueToTicksFactor * this.GetScaledValue(index) + this.numericValueToTicksBase, false);
        }

        /// <summary>
        /// Gets or sets the relative time zero point tick value which is defined when the first value of the vector is read.
        /// </summary>
        private long RelativeTimeZeroPointTicks
        {
            get
            {
                // Zero marks the zero point as not yet determined. It is computed lazily from the
                // first value that is not NoValue. If every value is NoValue, or the first valid
                // time really is tick 0, it stays 0 and the scan repeats on every read.
                if (this.relativeTimeZeroPointTicks == 0)
                {
                    for (int index = 0; index < Count; index++)
                    {
                        if (!this.numericValueStore.IsNoValue(index))
                        {
                            // This uses the transformation and tick scaling directly rather than
                            // NumericToTime, because NumericToTime reads this property in relative
                            // mode.
                            relativeTimeZeroPointTicks = (long)(this.numericValueToTicksFactor * this.transformation.GetPhysicalValue(this.numericValueStore[index]) + this.numericValueToTicksBase);
                            break;
                        }
                    }
                }

                return relativeTimeZeroPointTicks;
            }

            set
            {
                this.relativeTimeZeroPointTicks = value;
            }
        }

        /// <summary>
        /// Gets whether the timeformat is implicit.
        /// </summary>
        public virtual Boolean IsImplicit
        {
            get { return this.numericValueStore.IsImplicit; }
        }

        /// <summary>
        /// Gets the start value of the corresponding implicit channel.
        /// </summary>
        /// <value>The start of the implicit.</value>
        public virtual Double ImplicitStartValue
        {
            get
            {
                if (!this.isTimeFormat)
                {
                    // Time vectors also pass through tick scaling, so the start value is in the
                    // same units as the indexer returns.
                    return transformation.GetPhysicalValue(this.numericValueStore.ImplicitStartValue);
                }

                return this.NumericToTime(transformation.GetPhysicalValue(this.numericValueStore.ImplicitStartValue));
            }
        }

        /// <summary>
        /// Gets the implicit delta value of the time vector in different units of <see cref="DataObject.Unit"/>.
        /// For instance delta is measured in seconds or in meters.
        /// </summary>
        /// <value>The implicit delta value.</value>
        public virtual double ImplicitDeltaValue
        {
            get
            {
                // Only a transformation with factor and offset gives a constant physical delta.
                // Any other transformation yields NaN.
                var accessTransformation = this.transformation as Acquisition.TransformationFactorOffset;
                if (accessTransformation != null)
                {
                    if (!this.isTimeFormat)
                    {
                        return accessTransformation.PhysicalFactor * this.numericValueStore.ImplicitDeltaValue;
                    }

                    double delta = this.numericValueToTicksFactor * accessTransformation.PhysicalFactor * this.numericValueStore.ImplicitDeltaValue;
                    if (this.IsRelativeTime)
                    {
                        // In relative mode the delta is divided by RELATIVE_FORMAT_DIVIDER, so it
                        // is in the same units as the relative values.
                        delta = delta / DateTimeFormatManager.RELATIVE_FORMAT_DIVIDER;
                    }

                    return delta;
                }

                return Double.NaN;
            }
        }

        /// <summary>
        /// Returns the amount of values.
        /// </summary>
        /// <returns>The amount of values.</returns>
        public override int GetValueCount()
        {
            return numericValueStore.Count;
        }

        /// <summary>
        /// Gets the physical transformation mode.
        /// </summary>
        /// <value>The physical transformation mode.</value>
        public virtual TransformationMode TransformationMode
        {
            get
            {
                return transformation.TransformationMode;
            }
        }

        /// <summary>
        /// Gets or sets the transformation for scaled view access.
        /// </summary>
        /// <value>The transformation.</value>
        public virtual Acquisition.Transformation Transformation
        {
            get
            {
                return this.transformation;
            }

            set
            {
                /* dpdx initialized with some value since transformation is readonly since V4.2 of GarleViaWrapper */
                this.transformation = value != null ? value : new Acquisition.TransformationFactorOffsetNumeric(1, 0);

                this.UpdateFormatString();
            }
        }

        /// <summary>
        /// Gets or sets a display range for the scaled value range. Important to have well defined used when drawn by the IPEmotion ScpoeAnalyzer view.
        /// </summary>
        /// <value>The display range.</value>
        public double DisplayMin
        {
            get
            {
                if (!double.IsNaN(this.displayMin))
                {
                    return this.displayMin;
                }

                // With no explicit range, the physical limits are used, ordered so that a negative
                // factor still gives min ≤ max.
                return Math.Min(this.PhysicalMin, this.PhysicalMax);
            }

            set
            {
                if (this.DisplayMin != value)
                {
                    var oldValue = this.DisplayMin;
                    // The current DisplayMax is passed on, which may be the automatic value.
                    // Setting only one side can therefore fix the other side as well.
                    this.SetDisplayRange(value, this.DisplayMax);

                    this.RegisterChangeForNotification(DataNode.Change.CreateForModification(new DataNode.PropertyModificationDetails("DisplayMin", oldValue)));
                    this.FireNodeChange();
                    this.RecordSetValue("DisplayMin", value);
                }
            }
        }

        public double DisplayMax
        {
            get
            {
                if (!double.IsNaN(this.displayMax))
                {
                    return this.displayMax;
                }

                return Math.Max(this.PhysicalMin, this.PhysicalMax);
            }

            set
            {
                if (this.DisplayMax != value)
                {
                    double oldValue = this.DisplayMax;
                    this.SetDisplayRange(this.DisplayMin, value);

                    this.RegisterChangeForNotification(DataNode.Change.CreateForModification(new DataNode.PropertyModificationDetails("DisplayMax", oldValue)));
                    this.FireNodeChange();
                    this.RecordSetValue("DisplayMax", value);
                }
            }
        }

        public void SetDisplayRange(double displayMin, double displayMax)
        {
            this.SetDisplayRange(displayMin, displayMax, true);
        }

        /// <summary>
        /// Sets the display range for avoiding flat line drawing in IPEmotion ScopeAnalyzer view by diverging both values by 0.01.
        /// </summary>
        /// <param name="displayMin">Display range minimum.</param>
        /// <param name="displayMax">Display range maximum.</param>
        /// <param name="throwExceptionOnFailedValidation">If set to <c>false</c> the PlotFrame will be managed independently of Trigger or plot line settings.</param>
        /// <remarks>
        /// The display range can be cleared by setting both to <c>double.NaN</c> which activates automatic scaling.
        /// Logslider are the only exception they requested that display range manages plotframe independently (IL-2499).
        /// New Plot frame generation from Axis or trigger properties will still be allowed.
        /// </remarks>
        public void SetDisplayRange(double displayMin, double displayMax, bool throwExceptionOnFailedValidation)
        {
            // Equal limits throw only when validation is requested.
            if ((displayMin == displayMax) && throwExceptionOnFailedValidation)
            {
                throw new ParameterValueInvalidException(Resources.MIN_AND_MAX_NOT_EQUAL);
            }

            // Without validation, equal limits are widened by 0.01 on each side: 5 and 5 become
            // 4.99 and 5.01.
            if (displayMin == displayMax)
            {
                displayMin = displayMin - 0.01;
                displayMax = displayMax + 0.01;
            }

            // The field is only written when the value differs from the current effective value. A
            // value equal to the automatic limit leaves the field NaN, so automatic scaling
            // remains.
            if (displayMin != this.DisplayMin)
            {
                this.displayMin = displayMin;
            }

            if (displayMax != this.DisplayMax)
            {
                this.displayMax = displayMax;
            }
        }

        /// <summary>
        /// Gets a value indicating whether structure is fixed and no further vector elements can be added.
        /// </summary>
        /// <returns>
        /// A value indicating whether structure is fixed.
        /// </returns>
        public override Boolean IsFixedSize
        {
            get
            {
                return numericValueStore.IsFixedSize;
            }
        }

        /// <summary>
        /// Gets a value indicating whether underlying value store has multiple access qualification properties set.
        /// </summary>
        public virtual Boolean IsThreadedAccessQualified
        {
            get { return this.numericValueStore.IsThreadedAccessQualified; }
        }

        internal NumericVector()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericVector"/> class.
        /// </summary>
        /// <param name="dataFormatType">The data format type.</param>
        public NumericVector(DataType dataFormatType)
        {
            switch (dataFormatType)
            {
                case DataType.FLOAT64:
                    numericValueStore = new ListDoubleValueStore();
                    break;
                case DataType.FLOAT32:
                    numericValueStore = new ListFloatValueStore();
                    break;
                case DataType.INT64:
                    numericValueStore = new ListInt64ValueStore();
                    break;
                case DataType.U_INT64:
                    numericValueStore = new ListUInt64ValueStore();
                    break;
                case DataType.INT32:
                    numericValueStore = new ListInt32ValueStore();
                    break;
                case DataType.U_INT32:
                    numericValueStore = new ListUInt32ValueStore();
                    break;
                case DataType.INT16:
                    numericValueStore = new ListInt16ValueStore();
                    break;
                case DataType.U_INT16:
                    numericValueStore = new ListUInt16ValueStore();
                    break;
                case DataType.INT8:
                    numericValueStore = new ListSByteValueStore();
                    break;
                case DataType.U_INT8:
                case DataType.BIT:
                    numericValueStore = new ListByteValueStore();
                    break;
                default:
                    throw new ArgumentException();
            }
            // dataFormatType is stored after the store is created, so an unsupported type throws
            // before any field changes.
            this.dataFormatType = dataFormatType;
            this.UpdateFormatString();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericVector"/> class by values.
        /// </summary>
        /// <param name="values">The values.</param>
        public NumericVector(IList values)
        {
            int count = values.Count;
            dataFormatType = DataType.FLOAT64;
            // An array store has a fixed size, and each value is set through the indexer. For time
            // vectors this would apply the time conversion, but here isTimeFormat is still false.
            this.numericValueStore = new ArrayDoubleValueStore(count);
            for (int i = 0; i < count; i++)
            {
                this[i] = Convert.ToDouble(values[i]);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericVector"/> class by count and data format type.
        /// </summary>
        /// <param name="count">The count.</param>
        /// <param name="dataFormatType">The data format type.</param>
        public NumericVector(Int32 count, DataType dataFormatType)
        {

            switch (dataFormatType)
            {
                case DataType.FLOAT64:
                    numericValueStore = new ArrayDoubleValueStore(count);
                    break;
                case DataType.FLOAT32:
                    numericValueStore = new ArrayFloatValueStore(count);
                    break;
                case DataType.INT64:
                    numericValueStore = new ArrayInt64ValueStore(count);
                    break;
                case DataType.U_INT64:
                    numericValueStore = new ArrayUInt64ValueStore(count);
                    break;
                case DataType.INT32:
                    numericValueStore = new ArrayInt32ValueStore(count);
                    break;
                case DataType.U_INT32:
                    numericValueStore = new ArrayUInt32ValueStore(count);
                    break;
                case DataType.INT16:
                    numericValueStore = new ArrayInt16ValueStore(count);
                    break;
                case DataType.U_INT16:
                    numericValueStore = new ArrayUInt16ValueStore(count);
                    break;
                case DataType.INT8:
                    numericValueStore = new ArraySByteValueStore(count);
                    break;
                case DataType.U_INT8:
                case DataType.BIT:
                    numericValueStore = new ArrayByteValueStore(count);
                    break;
                default:
                    throw new ArgumentException();

            }

            this.dataFormatType = dataFormatType;
            this.UpdateFormatString();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericVector"/> class implicitly by count, start- and incrementValue.
        /// </summary>
        /// <param name="count">The values count.</param>
        /// <param name="implicitStartValue">The implicit start value.</param>
        /// <param name="implicitIncrementValue">The implicit increment value.</param>
        public NumericVector(Int32 count, double implicitStartValue, double implicitIncrementValue)
        {
            numericValueStore = new ImplicitDoubleValueStore(count, implicitStartValue, implicitIncrementValue);
            dataFormatType = DataType.FLOAT64;
            this.UpdateFormatString();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericVector"/> class.
        /// </summary>
        /// <param name="count">The count.</param>
        /// <param name="implicitStartTime">The implicit start time.</param>
        /// <param name="implicitIncrementTimeSpan">The implicit increment time span.</param>
        public NumericVector(Int32 count, DateTime implicitStartTime, TimeSpan implicitIncrementTimeSpan)
        {
            // Start and increment are stored as internal ticks in an Int64 implicit store. The
            // IsTimeFormat setter then also sets the unit and the format string.
            numericValueStore = new ImplicitInt64ValueStore(count, TimeTool.DateTimeToInternalTime(implicitStartTime), implicitIncrementTimeSpan.Ticks);
            dataFormatType = DataType.INT64;
            this.IsTimeFormat = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericVector"/> class directly accessing a file stream by parameters.
        /// </summary>
        /// <param name="count">The count.</param>
        /// <param name="dataFormatType">The data format.</param>
        /// <param name="dataStream">Readable and writeable file stream (for now).</param>
        /// <param name="elementSize">Size of the sample.</param>
        /// <param name="offsetFirstElement">The offset of first element.</param>
        /// <param name="offsetDeltaNextElement">The address offset of next element to read from.</param>
        /// <param name="mask">The mask.</param>
        /// <param name="shift">The shift.</param>
        public NumericVector(Int32 count, DataType dataFormatType, Stream dataStream, UInt16 elementSize, long offsetFirstElement, long offsetDeltaNextElement, UInt64 mask, Int32 shift)
            : this(count, dataFormatType, dataStream, elementSize, offsetFirstElement, offsetDeltaNextElement, mask, shift, 0UL, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericVector"/> class directly accessing a file stream by parameters.
        /// </summary>
        /// <param name="count">The count.</param>
        /// <param name="dataFormatType">The data format.</param>
        /// <param name="dataStream">Readable and writeable file stream (for now).</param>
        /// <param name="elementSize">Size of the sample.</param>
        /// <param name="offsetFirstElement">The offset of first element.</param>
        /// <param name="offsetDeltaNextElement">The address offset of next element to read from.</param>
        /// <param name="mask">The mask.</param>
        /// <param name="shift">The shift.</param>
        /// <param name="isReadOnly">The isReadOnly.</param>
        public NumericVector(Int32 count, DataType dataFormatType, Stream dataStream, UInt16 elementSize, long offsetFirstElement, long offsetDeltaNextElement, UInt64 mask, Int32 shift, bool isReadOnly)
            : this(count, dataFormatType, dataStream, elementSize, offsetFirstElement, offsetDeltaNextElement, mask, shift, 0UL, false)
        {
            // The chained constructor has already set isReadOnly to false, and this line then
            // applies the caller's value.
            this.isReadOnly = isReadOnly;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericVector"/> class directly accessing a file stream by parameters.
        /// </summary>
        /// <param name="count">The count.</param>
        /// <param name="dataFormatType">The data format.</param>
        /// <param name="dataStream">Readable and writeable file stream (for now).</param>
        /// <param name="elementSize">Size of the sample.</param>
        /// <param name="offsetFirstElement">The offset of first element.</param>
        /// <param name="offsetDeltaNextElement">The address offset of next element to read from.</param>
        /// <param name="mask">The mask.</param>
        /// <param name="shift">The shift.</param>
        /// <param name="signBitMask">The sign bit mask.</param>
        /// <param name="isReadOnly">The isReadOnly.</param>
        public NumericVector(Int32 count, DataType dataFormatType, Stream dataStream, UInt16 elementSize, long offsetFirstElement, long offsetDeltaNextElement, UInt64 mask, Int32 shift, UInt64 signBitMask, bool isReadOnly = false)
        {
            switch (dataFormatType)
            {

                case DataType.FLOAT64:
                    numericValueStore = new StreamDoubleValueStore(count, offsetFirstElement, offsetDeltaNextElement, dataStream);
                    break;
                case DataType.FLOAT32:
                    numericValueStore = new StreamFloatValueStore(count, offsetFirstElement, offsetDeltaNextElement, dataStream);
                    break;
                case DataType.INT64:
                    numericValueStore = new StreamInt64ValueStore(count, elementSize, offsetFirstElement, offsetDeltaNextElement, mask, shift, signBitMask, dataStream);
                    break;
                case DataType.U_INT64:
                    numericValueStore = new StreamUInt64ValueStore(count, elementSize, offsetFirstElement, offsetDeltaNextElement, mask, shift, signBitMask, dataStream);
                    break;
                case DataType.INT32:
                    numericValueStore = new StreamInt32ValueStore(count, elementSize, offsetFirstElement, offsetDeltaNextElement, mask, shift, signBitMask, dataStream);
                    break;
                case DataType.U_INT32:
                    numericValueStore = new StreamUInt32ValueStore(count, elementSize, offsetFirstElement, offsetDeltaNextElement, mask, shift, signBitMask, dataStream);
                    break;
                case DataType.INT16:
                    numericValueStore = new StreamInt16ValueStore(count, elementSize, offsetFirstElement, offsetDeltaNextElement, mask, shift, signBitMask, dataStream);
                    break;
                case DataType.U_INT16:
                    numericValueStore = new StreamUInt16ValueStore(count, elementSize, offsetFirstElement, offsetDeltaNextElement, mask, shift, signBitMask, dataStream);
                    break;
                case DataType.INT8:
                    numericValueStore = new StreamSByteValueStore(count, elementSize, offsetFirstElement, offsetDeltaNextElement, mask, shift, signBitMask, dataStream);
                    break;
                case DataType.U_INT8:
                case DataType.BIT:
                    numericValueStore = new StreamByteValueStore(count, elementSize, offsetFirstElement, offsetDeltaNextElement, mask, shift, signBitMask, dataStream);
                    break;
                default:
                    throw new ArgumentException();
            }
            this.isReadOnly = isReadOnly;
            this.dataFormatType = dataFormatType;
            this.UpdateFormatString();

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericVector"/> class using a given valueStore.
        /// </summary>
        /// <param name="dataFormatType">Type of the data format.</param>
        /// <param name="valueStore">The value store.</param>
        public NumericVector(DataType dataFormatType, INumericValueStore valueStore)
        {

            this.numericValueStore = valueStore;
            this.dataFormatType = dataFormatType;
            this.UpdateFormatString();
        }

        /// <summary>
        ///Initializes a new instance of the <see cref="NumericVector"/> class using a given vector.
        /// </summary>
        /// <param name="vector">The vector.</param>
        /// <remarks>Lazy loaded value store is fully loaded!</remarks>
        public NumericVector(NumericVector vector)
            : this(vector, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericVector"/> class.
        /// </summary>
        /// <param name="vector">The vector.</param>
        /// <param name="useClonedValueStore">If this flag is false the provided ValueStore is used without cloning. The value store is only copied in the case of write operations.
        /// The reference counter of 'vector' is increased in cese of shared usage.</param>
        /// <remarks>Lazy loaded value store is fully loaded!</remarks>
        public NumericVector(NumericVector vector, bool useClonedValueStore)
        {
            this.dataFormatType = vector.DataFormatType;
            if (useClonedValueStore)
            {
                // A cloned store is independent from the start, so its reference counter is left
                // untouched.
                numericValueStore = vector.numericValueStore.Clone();
            }
            else
            {
                // The store is shared rather than copied. The counter records the extra user, so
                // the first write through TryMakeValueStoreWritableInsertable moves this vector
                // onto its own copy.
                vector.numericValueStore.ReferenceCounter++;
                numericValueStore = vector.numericValueStore;
            }
            this.Name = vector.Name;
            this.Comment = vector.Comment;
            this.Unit = vector.Unit;

            this.CopyScalingAndDisplayProperties(vector);
        }

        /// <summary>
        /// Copies the scaling and display properties.
        /// </summary>
        /// <param name="vector">The vector.</param>
        public void CopyScalingAndDisplayProperties(NumericVector vector)
        {
            this.CopyScalingAndDisplayProperties(vector, true);
        }

        /// <summary>
        /// Copies the scaling and display properties.
        /// </summary>
        /// <param name="vector">The vector.</param>
        /// <param name="useClonedTransformation">If this flag is false the provided Transformation is used without cloning. The transformation is only copied in the case of a write operation which affects the transformation.</param>
        private void CopyScalingAndDisplayProperties(NumericVector vector, bool useClonedTransformation)
        {
            this.formatString = vector.formatString;
            this.digitsAfterDecimalPoint = vector.digitsAfterDecimalPoint;
            this.isTimeFormat = vector.IsTimeFormat;
            this.numericValueToTicksBase = vector.numericValueToTicksBase;
            this.numericValueToTicksFactor = vector.numericValueToTicksFactor;
            this.relativeTimeZeroPointTicks = vector.relativeTimeZeroPointTicks;
            if (useClonedTransformation)
            {
                // The transformation is always cloned here, because the public overload passes
                // true.
                this.transformation = vector.transformation.Clone() as CALVETIX.IPEmotion.Acquisition.Base.Transformation;
            }
            else
            {
                this.transformation = vector.transformation;
            }

            this.timeDisplayType = vector.timeDisplayType;
            this.sourceTimeUtcOffset = vector.sourceTimeUtcOffset;
            // This reads the source's TimeZoneDisplayType property, so a pool-level setting is
            // copied into the local field.
            this.timeZoneDisplayType = vector.TimeZoneDisplayType;

            this.UpdateFormatString();
        }

        /// <summary>
        /// Converts a simple list type in a ring organized buffer.
        /// </summary>
        /// <param name="ringStartIndex">Start index of the ring organized value store.</param>
        public void SetRingOrganized(Int32 ringStartIndex)
        {
            // A ring only makes sense with at least two values and a start strictly inside the
            // store. A start of 0 is already the plain order and is ignored.
            if (this.numericValueStore != null && this.numericValueStore.Count > 1 && ringStartIndex > 0 && ringStartIndex < this.numericValueStore.Count)
            {
                this.numericValueStore = new RingedNumericValueStore(this.numericValueStore, ringStartIndex);
            }
        }
        /// <summary>
        /// Attaches another numeric vector as continuous segment to the numeric value store.
        /// </summary>
        /// <param name="vector">The vector.</param>
        public void AddSegment(NumericVector vector)
        {
            this.AddSegment(vector, 0.0d);
        }

        /// <summary>
        /// Attaches another numeric vector as continuous segment to the numeric value store.
        /// </summary>
        /// <param name="vector">The vector.</param>
        /// <param name="offsetValue">Optional offset for not overlapping the both vector segments.</param>
        public void AddSegment(NumericVector vector, double offsetValue)
        {
            double unscaledOffsetValue = 0.0d;
            if (!offsetValue.Equals(0.0d))
            {
                var accessTransformation = this.transformation as Acquisition.TransformationFactorOffset;
                if (accessTransformation != null)
                {
                    // The physical offset is turned into raw store units. An offset of 10 with a
                    // physical factor of 0.5 gives 20. Transformations without a factor and offset
                    // cannot be inverted this way and throw.
                    unscaledOffsetValue = (offsetValue / accessTransformation.PhysicalFactor);
                }
                else
                {
                    throw new InvalidOperationException();
                }
            }

            SegmentedNumericValueStore valueStore = null;
            // A plain store is wrapped as the first segment, so the vector keeps its existing
            // values before the new segment is appended.
            if (!(this.numericValueStore is SegmentedNumericValueStore))
            {
                valueStore = new SegmentedNumericValueStore();
                valueStore.AddSegment(this.numericValueStore);
            }
            else
            {
                valueStore = (SegmentedNumericValueStore)this.numericValueStore;
            }

            valueStore.AddSegment(vector.numericValueStore, unscaledOffsetValue);
            this.numericValueStore = valueStore;
        }

        /// <summary>
        /// Inserts a numeric vector as continuous segment to the numeric value store.
        /// </summary>
        /// <param name="vector">The vector.</param>
        /// <param name="offsetValue">Optional offset for not overlapping the both vector segments.</param>
        /// <returns>Insert index when operation succeeded</returns>
        public int InsertSegment(NumericVector vector, double offsetValue)
        {
            double unscaledOffsetValue = 0.0d;
            if (!offsetValue.Equals(0.0d))
            {
                var accessTransformation = this.transformation as Acquisition.TransformationFactorOffset;
                if (accessTransformation != null)
                {
                    unscaledOffsetValue = (offsetValue / accessTransformation.PhysicalFactor);
                    // A negative raw offset would put the inserted segment before the origin. The
                    // scaling is rebuilt with this factor and the inserted vector's offset, so raw
                    // offsets stay non-negative.
                    if (unscaledOffsetValue < 0)
                    {
                        //--- negative unscaled offset values needs new scaling parameters to avoid negative unscaled offsets
                        var accessInsertTransformation = vector.transformation as Acquisition.TransformationFactorOffset;
                        if (accessInsertTransformation != null)
                        {
                            this.transformation = new Acquisition.TransformationFactorOffsetNumeric(accessTransformation.PhysicalFactor, accessInsertTransformation.PhysicalOffset);
                        }
                    }
                }
                else
                {
                    throw new InvalidOperationException();
                }
            }

            SegmentedNumericValueStore valueStore = null;
            if (!(this.numericValueStore is SegmentedNumericValueStore))
            {
                valueStore = new SegmentedNumericValueStore();
                valueStore.AddSegment(this.numericValueStore);
            }
            else
            {
                valueStore = (SegmentedNumericValueStore)this.numericValueStore;
            }
            int segmentIndex = valueStore.GetSegementInsertIndex(unscaledOffsetValue);
            // −1 means the segmented store found no insert position for this offset, and nothing
            // is changed.
            if (segmentIndex == -1)
            {
                return -1;
            }

            valueStore.InsertSegment(segmentIndex, vector.numericValueStore);
            // Only the magnitude of the offset is passed on. Its sign has already been handled by
            // the rescaling above.
            valueStore.AdjustOffsetValuesOfSegments(segmentIndex, unscaledOffsetValue > 0.0d ? unscaledOffsetValue : -1.0d * unscaledOffsetValue);
            this.numericValueStore = valueStore;
            return segmentIndex;
        }

        /// <summary>
        /// Inserts a numeric vector as continuous segment to the numeric value store.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="vector">The vector.</param>
        /// <param name="unscaledOffsetValue">Optional offset for not overlapping the both vector segments.</param>
        /// <param name="noValueGap">Enables struct init with NoValue filled gap.</param>
        public void InsertSegment(int index, NumericVector vector, double unscaledOffsetValue = 0.0d, bool noValueGap = true)
        {
            SegmentedNumericValueStore valueStore = null;
            if (!(this.numericValueStore is SegmentedNumericValueStore))
            {
                valueStore = new SegmentedNumericValueStore();
                valueStore.AddSegment(this.numericValueStore);
            }
            else
            {
                valueStore = (SegmentedNumericValueStore)this.numericValueStore;
            }

            valueStore.InsertSegment(index, vector.numericValueStore);
            // The offset is given in ticks and is divided by the tick factor to get store units.
            valueStore.AdjustOffsetValuesOfSegments(index, unscaledOffsetValue / this.numericValueToTicksFactor);
            valueStore.HasNoValueGap = noValueGap;
            this.numericValueStore = valueStore;
        }

        /// <summary>
        /// Tries to create a ContinuousTime vector as shortcut if both vectors have equal delta and agree to smoothTransition parameter.
        /// </summary>
        /// <param name="sourceVector">Source vector of insert action.</param>
        /// <param name="insertVector">Vector which should be insert into the source vector.</param>
        /// <param name="insertIndex">The insert index.</param>
        /// <param name="smoothTransition">Require an smooth transition between both vectors keep the delta equal of source- and insertVector.</param>
        /// <returns>If the operation succeeded the result will be returned, otherwise null.</returns>
        internal static NumericVector TryCreateContinuousTimeVector(NumericVector sourceVector, NumericVector insertVector, int insertIndex, bool smoothTransition)
        {
            // A merged implicit vector is only possible with identical deltas and a requested
            // smooth transition. Otherwise null tells the caller to fall back to segment
            // insertion.
            if (!sourceVector.ImplicitDeltaValue.Equals(insertVector.ImplicitDeltaValue) || !smoothTransition)
            {
                return null;
            }

            if (!(sourceVector.IsImplicit || sourceVector.IsSegmentedImplicit))
            {
                return null;
            }

            if (!(insertVector.IsImplicit || insertVector.IsSegmentedImplicit))
            {
                return null;
            }

            DateTime time;
            int index;

            // When inserting at the front, the merged vector starts at the inserted vector's first
            // valid time. Otherwise it starts at the source's first valid time.
            if (insertIndex == 0)
            {
                index = MonotonIndexFinder.GetBorderingValidValue(insertVector, 0, SearchType.CrossingNext);
                time = insertVector.GetValueAsDateTime(index);
            }
            else
            {
                ////-- get source vector start timestamp
                index = MonotonIndexFinder.GetBorderingValidValue(sourceVector, 0, SearchType.CrossingNext);
                time = sourceVector.GetValueAsDateTime(index);
            }

            ////-- get vector element count
            int elementCount = sourceVector.Count + insertVector.Count - 1;
            if (sourceVector.SegmentCount > 1)
            {
                elementCount = elementCount - sourceVector.SegmentCount;
            }

            String name = sourceVector.Name;
            var dataGroup = sourceVector.DataGroup;

            TimeSpan spanUtcOffset = sourceVector.SourceTimeUtcOffset;
            // The new vector is a fresh implicit tick store. Only data group, source offset and
            // name are carried over, and other display properties come from the constructor
            // defaults.
            sourceVector = new NumericVector(elementCount, time, sourceVector.GetValueAsTimeSpan(sourceVector.ImplicitDeltaValue));
            sourceVector.DataGroup = dataGroup;
            sourceVector.SourceTimeUtcOffset = spanUtcOffset;
            sourceVector.Name = name;

            return sourceVector;
        }

        /// <summary>
        /// Amount of continuous segments inside of a segmented vector.
        /// </summary>
        public int SegmentCount
        {
            get
            {
                if (numericValueStore == null)
                {
                    return 0;
                }

                if (numericValueStore is SegmentedNumericValueStore)
                {
                    return ((SegmentedNumericValueStore)numericValueStore).SegmentCount;
                }
                else
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// Gets the start and end index of a segment defined by the index of the segment.
        /// </summary>
        /// <param name="segmentIndex">The index of segment.</param>
        /// <param name="startIndex">The start index of segment.</param>
        /// <param name="endIndex">The end index of segment.</param>
        public void GetSegmentRange(int segmentIndex, out int startIndex, out int endIndex)
        {
            if (numericValueStore is SegmentedNumericValueStore)
            {
                var store = (SegmentedNumericValueStore)numericValueStore;
                store.GetSegmentRange(segmentIndex, out startIndex, out endIndex);
            }
            else
            {
                startIndex = 0;
                endIndex = this.numericValueStore.Count - 1;
            }
        }

        private double GetSegmentImplicitDelta(int segmentIndex)
        {
            if (numericValueStore is SegmentedNumericValueStore)
            {
                var store = (SegmentedNumericValueStore)numericValueStore;
                var accessTransformation =  this.transformation as Acquisition.TransformationFactorOffset;

                if (accessTransformation == null)
                {
                    return Double.NaN;
                }

                double value = store.GetSegmentImplicitDelta(segmentIndex);

                // Non-time segments return the delta in physical units.
                if (!isTimeFormat)
                { 
                    return accessTransformation.PhysicalFactor * value;
                }

                // Like ImplicitDeltaValue, the segment delta is scaled to ticks without the tick
                // base.
                double result = this.numericValueToTicksFactor * accessTransformation.PhysicalFactor * value;
                if (this.IsRelativeTime)
                {
                    result = result / DateTimeFormatManager.RELATIVE_FORMAT_DIVIDER;
                }

                return result;
            }
            else
            {
                // A non-segmented store has a single delta, the one of the whole vector.
                return ImplicitDeltaValue;
            }
        }

        /// <summary>
        /// Returns a value if the <see cref="numericValueStore"/> is <see cref="SegmentedNumericValueStore"/>
        /// </summary>
        internal bool IsSegmentedImplicit
        {
            get
            {
                if (!(numericValueStore is SegmentedNumericValueStore))
                {
                    return false;
                }

                return ((SegmentedNumericValueStore)numericValueStore).IsSegmentedImplicit;
            }
        }

        /// <summary>
        /// Converts a store value to a scaled view value using the <see cref="Transformation"/>.
        /// </summary>
        /// <param name="value">Numeric store value.</param>
        /// <returns>Scaled view value.</returns>
        public double ConvertStoreValueToScaledValue(double value)
        {
            // Time vectors apply tick scaling and the relative/absolute mode on top of the
            // transformation. Other vectors only apply the transformation.
            if (!this.isTimeFormat)
            {
                return this.transformation.GetPhysicalValue(value);
            }
            return NumericToTime(this.transformation.GetPhysicalValue(value));
        }

        /// <summary>
        /// Converts a scaled view value to a store value using <see cref="TransformationMode"/>.
        /// </summary>
        /// <param name="value">Scaled view value.</param>
        /// <returns>Store value converted from scaled view one.</returns>
        public double ConvertScaledValueToStoreValue(double value)
        {
            // The order is the reverse of the read path: time conversion first, then the raw
            // transformation.
            return this.transformation.GetRawValue(this.isTimeFormat ? this.TimeToNumeric(value) : value);
        }

        /// <summary>
        /// Convert a scaled value to a binary value.
        /// </summary>
        /// <param name="scaledValue">Scaled value.</param>
        /// <returns>Converted binary value.</returns>
        public byte[] ConvertScaledValueToBinaryElement(double scaledValue)
        {
            // Stores that are not binary consistent are exposed as doubles, so the scaled value is
            // returned as 8 bytes without raw conversion.
            if (this.numericValueStore.IsBinaryConsistent)
            {
                double value = ConvertScaledValueToStoreValue(scaledValue);
                return this.numericValueStore.ConvertDoubleValueToBinaryElement(value);
            }
            else
            {
                return System.BitConverter.GetBytes(scaledValue);
            }
        }

        /// <summary>
        /// Gets the index of a given value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>-1 if value does not exist.</returns>
        public virtual int IndexOf(double value)
        {
            return IndexOf(value, SearchType.CrossingPrevious);
        }

        /// <summary>
        /// Gets the index for a given value.
        /// If no direct match over one of the both search types CrossingNext and CrossingPrevious
        /// the best fittting index match regarding to both search directions will be returned.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="roundMode">The round mode.</param>
        /// <returns>-1 if value does not exist.</returns>
        public int IndexOf(double value, SearchType roundMode)
        {
            IIndexFinder finder = monotonIndexFinder;
            if (this.IsImplicit)
            {
                // Implicit vectors use the cyclic finder and all others the monotonic one. The
                // finder assumes the vector order that its name implies.
                finder = cyclicIndexFinder;
            }

            return finder.GetIndex(this, value, roundMode, SearchDirection.Up);
        }

        /// <summary>
        /// Gets the unscaled value at the given index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The value.</returns>
        public virtual double GetUnscaledValue(int index)
        {
            return this.numericValueStore[index];
        }

        /// <summary>
        /// Returns the value converted by <see cref="Transformation"/> at given index.
        /// </summary>
        /// <param name="index">The index.</param>
        public virtual double GetScaledValue(int index)
        {
            return this.transformation.GetPhysicalValue(this.GetUnscaledValue(index));
        }

        /// <summary>
        /// Returns the binary value as byte array at the given index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The value.</returns>
        public override Byte[] GetBinaryElement(int index)
        {
            if (this.numericValueStore.IsBinaryConsistent)
            {
                return this.numericValueStore.GetBinaryElement(index);
            }
            else
            {
                // This matches the FLOAT64 report of DataFormatType for stores that are not
                // binary consistent.
                double value = numericValueStore[index];
                return System.BitConverter.GetBytes(value);
            }
        }

        /// <summary>
        /// Sets the value at the given index in binary byte array format.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="binaryElement">Binary value array.</param>
        public void SetBinaryElement(Int32 index, Byte[] binaryElement)
        {
            if (numericValueStore.IsBinaryConsistent)
            {
                numericValueStore.SetBinaryElement(index, binaryElement);
            }
            else
            {
                double value = System.BitConverter.ToDouble(binaryElement, 0);
                ((IValueStore<double>)numericValueStore)[index] = value;
            }

        }

        /// <summary>
        /// Returns the value at the given index as discrete value.
        /// <remarks>This method is called by dpdx with expectation 'value' &lt; <see cref="MaxValue"/>
        /// and this is NOT same as 'value' &lt; <see cref="Int64.MaxValue"/></remarks>
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The value.</returns>
        public Int64 GetDiscreteValue(int index)
        {
            return this.numericValueStore.GetDiscreteValue(index);
        }

        /// <summary>
        /// Sets the value at the given index as discrete value.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="discreteValue">Discrete value.</param>
        public void SetDiscreteValue(Int32 index, Int64 discreteValue)
        {
            numericValueStore.SetDiscreteValue(index, discreteValue);
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public override void Clear()
        {
            // Clear always replaces the store with an empty double list, but dataFormatType keeps
            // its previous value.
            numericValueStore = new ListDoubleValueStore();
        }

        /// <summary>
        /// Removes the value at the given index if the vector is not locked and then fires <see cref="DataNode.NotifyList"/> notifications containing a <see cref="DataNode.Change"/>
        /// who can be identified by <see cref="DataNode.DataModificationDetails.Category"/> reason <see cref="DataNode.DataModificationCategory.Deletion"/>.
        /// </summary>
        /// <param name="index">The index.</param>
        public override void RemoveAt(Int32 index)
        {
            if (!this.CanInsertDeleteValues)
            {
                return;
            }

            this.TryMakeValueStoreWritableInsertable();
            if (!numericValueStore.IsFixedSize)
            {
                numericValueStore.RemoveAt(index);
                this.RegisterChangeForNotification(DataNode.Change.CreateForModification(new DataNode.DataModificationDetails(DataNode.DataModificationCategory.Deletion, index, index)));
                this.FireNodeChange();

                object[] parameters = new object[] { index };
                this.RecordCommand("RemoveValue", parameters);
            }
        }

        /// <summary>
        /// Removes the specified index.
        /// </summary>
        /// <param name="index">Index of the given value.</param>
        /// <remarks>If <see cref="IsImplicit"/> the value is of. This is bad behavior, but it is called from the kafka adapter which handles this as intended.</remarks>
        internal void InternalRemoveAt(int index)
        {
            // On an implicit store, the last computed element disappears rather than the one at
            // index. The notification and the recorded command still carry the requested index.
            if (Count > 0 && numericValueStore.IsImplicit)
            {
                var implicitValueStore = new ImplicitDoubleValueStore(numericValueStore.Count - 1, numericValueStore.ImplicitStartValue, numericValueStore.ImplicitDeltaValue);

                numericValueStore = implicitValueStore;
                dataFormatType = DataType.FLOAT64;

                this.RegisterChangeForNotification(DataNode.Change.CreateForModification(new DataNode.DataModificationDetails(DataNode.DataModificationCategory.Deletion, index, index)));
                this.FireNodeChange();
                var parameters = new object[] { index };
                this.RecordCommand("RemoveValue", parameters);
            }
            else
            {
                this.RemoveAt(index);
            }
        }

        /// <summary>
        /// Adds the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void Add(double item)
        {
            if (!this.CanInsertDeleteValues)
            {
                return;
            }

            this.TryMakeValueStoreWritableInsertable();
            if (!numericValueStore.IsFixedSize)
            {
                // A placeholder is appended first and then overwritten through the indexer, so the
                // value goes through the normal scaling and conversion path. If the conversion
                // throws, the placeholder is removed again and Count is restored.
                numericValueStore.Add(DataTypeExtension.BinaryMin(this.DataFormatType));
                try
                {
                    this[Count - 1] = item;
                    // Count − 1 is the index of the element just added.
                    this.RegisterChangeForNotification(DataNode.Change.CreateForModification(new DataNode.DataModificationDetails(DataNode.DataModificationCategory.Insertion, Count - 1, Count - 1)));
                    object[] parameters = new object[] { Count - 1, item };
                    this.RecordCommand("InsertValue", parameters);
                }
                catch
                {
                    numericValueStore.RemoveAt(Count - 1);
                }
            }
        }

        /// <summary>
        /// Inserts the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The item.</param>
        public virtual void Insert(int index, double item)
        {
            if (!this.CanInsertDeleteValues)
            {
                return;
            }

            this.TryMakeValueStoreWritableInsertable();
            if (!numericValueStore.IsFixedSize)
            {
                // The slot is created first and then filled. If filling fails, the inserted slot
                // is removed again, so Count is unchanged overall.
                this.InsertAt(index);
                try
                {
                    this[index] = item;
                    object[] parameters = new object[] { index, item };
                    this.RecordCommand("InsertValue", parameters);
                }
                catch (Exception)
                {
                    this.RemoveAt(index);
                }
            }
        }

        private void TryMakeValueStoreWritableInsertable()
        {
            if (this.numericValueStore.IsFixedSize || this.numericValueStore.IsReadOnly)
            {
                // A null copy means the store cannot be made writable. The old store is kept, and
                // callers must re-check IsFixedSize or IsReadOnly afterwards.
                var copy = this.numericValueStore.CreateWritableInsertableCopy();
                if (copy != null)
                {
                    // The old store is disposed only when this vector is its last user (counter
                    // 1, the stores never count below 1). A store shared through the copy
                    // constructor has a counter above 1, so it is only decremented and keeps its
                    // other users.
                    if (this.numericValueStore.ReferenceCounter <= 1)
                    {
                        this.numericValueStore.Dispose();
                    }
                    else
                    {
                        this.numericValueStore.ReferenceCounter--;
                    }

                    this.numericValueStore = copy;
                }
            }
        }

        /// <summary>
        /// Inserts the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="value">The value.</param>
        public override void InsertAt(int index, object value)
        {
            if (!this.CanInsertDeleteValues)
            {
                return;
            }

            this.TryMakeValueStoreWritableInsertable();
            if (!numericValueStore.IsFixedSize)
            {
                this.InsertAt(index);
                // block recorder due to exception handling
                var oldrecord = ScriptRecorder.RecorderActive;
                try
                {
                    ScriptRecorder.RecorderActive = false;
                    this.SetValueObject(index, value);
                    ScriptRecorder.RecorderActive = oldrecord;
                    // If it succeeds record the command
                    var params2 = new object[] { index, value };
                    this.RecordCommand("InsertValue", params2);
                }
                catch (Exception)
                {
                    ScriptRecorder.RecorderActive = false;
                    this.RemoveAt(index);
                    ScriptRecorder.RecorderActive = oldrecord;
                    // The exception is rethrown after rollback, so the caller sees the failure
                    // while Count stays unchanged.
                    throw;
                }
            }
        }

        /// <summary>
        /// Inserts the value at given index with default value (noValueValue).
        /// </summary>
        /// <param name="index">The index.</param>
        internal void InsertAt(int index)
        {
            // Implicit stores cannot hold individual values. The store is rebuilt with one more
            // element and the same start and delta, so existing positions keep their computed
            // values. The format type becomes FLOAT64 to match the new double store.
            if (this.numericValueStore.IsImplicit)
            {
                var implicitValueStore = new ImplicitDoubleValueStore(this.numericValueStore.Count + 1, this.numericValueStore.ImplicitStartValue, this.numericValueStore.ImplicitDeltaValue);
                this.numericValueStore = implicitValueStore;
                this.dataFormatType = DataType.FLOAT64;
            }
            else
            {
                if (!this.CanInsertDeleteValues)
                {
                    return;
                }

                this.TryMakeValueStoreWritableInsertable();
                if (!this.numericValueStore.IsFixedSize)
                {
                    double insertValue = double.NaN;
                    if (Count > 0)
                    {
                        // The new slot copies its left neighbour, or the first element at index 0,
                        // so a following time assignment still passes the monotonic neighbour
                        // check. An empty store gets NaN.
                        insertValue = index == 0 ? this.numericValueStore[0] : this.numericValueStore[index - 1];
                    }

                    this.numericValueStore.Insert(index, insertValue);
                    this.RegisterChangeForNotification(DataNode.Change.CreateForModification(new DataNode.DataModificationDetails(DataNode.DataModificationCategory.Insertion, index, index)));
                }
            }

            this.FireNodeChange();
        }

        /// <summary>
        /// Gets the value at the specified index, as <see cref="DateTime"/> for absolute time vectors, otherwise as scaled value.
        /// </summary>
        /// <param name="index">Index of required value.</param>
        /// <returns>The value.</returns>
        public override object GetValueObject(int index)
        {
            if (this.IsTimeFormat && !this.IsRelativeTime)
            {
                return GetValueAsDateTime(index);
            }
            else
            {
                return this[index];
            }
        }

        /// <summary>
        /// Sets the value as scaled value according <see cref="Transformation"/>.
        /// </summary>
        /// <param name="index">Index of value.</param>
        /// <param name="value">New value.</param>
        public override void SetValueObject(int index, object value)
        {
            if (this.IsTimeFormat && !this.IsRelativeTime)
            {
                DateTime time;
                if (value is DateTime)
                {
                    time = (DateTime)value;
                }
                else
                {
                    bool valid = Shared.Base.DateTimeFormatter.TryParseDateTime(value.ToString(), out time);
                    if (!valid)
                    {
                        throw new ParameterValueInvalidException(Resources.INVALID_FORMAT);
                    }
                }

                // invoke to use the time zone settings of TimeConverter
                time = this.TransformDisplayToUtcDateTime(time);
                long internalTime = TimeTool.DateTimeToInternalTime(time);

                // check for overlapping at Index
                double raw = this.ConvertScaledValueToStoreValue(internalTime);
                // The new raw value may sit at most 2 ticks below its predecessor, because the
                // tolerance 2.0 / numericValueToTicksFactor is two ticks in store units. With a
                // factor of 100 ticks per unit, a predecessor of 50.00 still accepts a raw value
                // of 49.98 but rejects 49.97.
                if (index > 0 && (numericValueStore[index - 1] - raw) > (2.0d / numericValueToTicksFactor))
                {
                    throw new ParameterValueInvalidException(Resources.TIMEVALUE_NOT_MONOTON_INCREASING);
                }

                // This is the same 2-tick tolerance against the successor, so the value may exceed
                // the next one by at most two ticks.
                if (index < (numericValueStore.Count - 1) && (raw - numericValueStore[index + 1]) > (2.0d / numericValueToTicksFactor))
                {
                    throw new ParameterValueInvalidException(Resources.TIMEVALUE_NOT_MONOTON_INCREASING);
                }

                // The indexer converts the internal tick time to a store value and registers the
                // edit notification. The monotonic checks above are done on the same converted
                // value.
                this[index] = TimeTool.DateTimeToInternalTime(time);
            }
            else
            {
                // If the text equals what is already displayed, nothing is written. This keeps a
                // re-entered, rounded display string from replacing the more precise stored value.
                if (value.ToString().Equals(this.GetFormattedValue(index), StringComparison.CurrentCulture))
                {
                    return;
                }

                // Value formatting for enumerated data types
                double raw = this.transformation.GetPhysicalValue(value.ToString());
                // NaN is only accepted as NoValue when the channel defines one and the input is
                // the NoValue text or a double NaN. Any other unparsable input falls through to
                // the exception below.
                if (double.IsNaN(raw) && this.IsNoValueUsed)
                {
                    if (value.ToString().Equals(Resources.NO_VALUE, StringComparison.CurrentCultureIgnoreCase) || (value is double && double.IsNaN((double)value)))
                    {
                        SetNoValue(index);
                        this.FireNodeChange();
                        return;
                    }
                }

                if (double.IsNaN(raw))
                {
                    throw new ParameterValueInvalidException(Resources.INVALID_FORMAT);
                }

                if (this.isTimeFormat)
                {
                    double raw2 = this.ConvertScaledValueToStoreValue(raw);
                    // For numeric time columns the same 2-tick tolerance applies, here checked
                    // against the predecessor.
                    if (index > 0 && raw2 - numericValueStore[index - 1] < -(2.0d / this.numericValueToTicksFactor))
                    {
                        throw new ParameterValueInvalidException(Resources.TIMEVALUE_NOT_MONOTON_INCREASING);
                    }

                    // The same check is made against the successor.
                    if (index < (this.numericValueStore.Count - 1) && numericValueStore[index + 1] - raw2 < -(2.0d / this.numericValueToTicksFactor))
                    {
                        throw new ParameterValueInvalidException(Resources.TIMEVALUE_NOT_MONOTON_INCREASING);
                    }
                }

                this[index] = raw;
            }
            this.FireNodeChange();
        }

        #region TimeFormatTransformation

        /// <summary>
        /// Converts the numeric value to seconds.
        /// </summary>
        /// <param name="numericValue">The numeric value.</param>
        /// <returns></returns>
        private double NumericToTime(double numericValue)
        {
            return NumericToTime(numericValue, this.IsRelativeTime);
        }

        /// <summary>
        /// Converts the numeric value to seconds (calculated from 0 on), or absolute seconds
        /// </summary>
        /// <param name="numericValue">the numeric time value</param>
        /// <param name="isRelativeTime">true, when relative seconds are required</param>
        /// <returns>time value</returns>
        private double NumericToTime(double numericValue, bool isRelativeTime)
        {
            // scale linear from ms to seconds
            double result = this.numericValueToTicksFactor * numericValue + this.numericValueToTicksBase;
            // Relative mode subtracts the zero point and divides by RELATIVE_FORMAT_DIVIDER. The
            // first valid sample therefore shows as 0 and later samples show their distance from
            // it in display units.
            if (isRelativeTime)
            {
                result -= RelativeTimeZeroPointTicks;

                result = result / DateTimeFormatManager.RELATIVE_FORMAT_DIVIDER;
            }

            return result;
        }

        /// <summary>
        /// Converts the time value to its numeric representation
        /// </summary>
        /// <param name="time">a time value</param>
        /// <returns>internal numeric time value</returns>
        private double TimeToNumeric(double time)
        {
            return TimeToNumeric(time, this.IsRelativeTime);
        }

        /// <summary>
        /// Converts the time value to its numeric representation
        /// </summary>
        /// <param name="time">a time value</param>
        /// <param name="isRelativeTime">true, if time is relative (starting from 0)</param>
        /// <returns>internal numeric time value</returns>
        private double TimeToNumeric(double time, bool isRelativeTime)
        {
            // This is the exact inverse of NumericToTime. Any change there must be mirrored here,
            // or values written through the indexer will not read back the same.
            if (isRelativeTime)
            {
                time *= DateTimeFormatManager.RELATIVE_FORMAT_DIVIDER;
                time += RelativeTimeZeroPointTicks;
            }
            // scale linear from ms to seconds
            double result = (time - numericValueToTicksBase) / numericValueToTicksFactor;

            return result;
        }

        /// <summary>
        /// Gets the value as relative seconds.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>double value representing the relative time value</returns>
        public virtual double GetValueAsRelativeSeconds(int index)
        {
            return this.NumericToTime(this.GetScaledValue(index), true);
        }

        /// <summary>
        /// Gets the value as relative seconds.
        /// </summary>
        /// <param name="value">The index.</param>
        /// <returns>double value representing the relative time value</returns>
        internal double GetValueAsRelativeSeconds(double value)
        {
            if (this.IsRelativeTime)
            {
                return value;
            }
            else
            {
                return this.TimeToNumeric(value);
            }
        }

        /// <summary>
        /// Gets the relative seconds position of the provided value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The relative seconds position of the provided value.</returns>
        public double GetRelativeSecondsAsNumeric(double value)
        {
            if (this.IsRelativeTime)
            {
                return value;
            }
            else
            {
                return this.TimeToNumeric(value, true);
            }
        }

        /// <summary>
        /// Gets the value as absolute date. Hint: it also reads if vector is implicit
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Date and time combined for systems exact timestamp.</returns>
        /// <remarks>The vector must be time format for this conversion to make sense.
        /// non non-time vectors this method 
        /// returns 0001-01-01T00:00:00.0000000 (DateTime.MinValue) with ",DateTimeKind.Unspecified".
        /// Because the dotnet class implements lazy conversion, you don't see the conversion result.
        /// The conversion result will be visible just for two additional flags</remarks>
        public DateTime GetValueAsDateTime(double value)
        {
            return this.GetValueAsDateTime(value, this.IsRelativeTime);
        }

        /// <summary>
        /// Gets the value as absolute date. Hint: it also reads if vector is implicit
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="isRelativeTime">Flag which interprets value as relative value</param>
        /// <returns>Date and time combined for systems exact timestamp.</returns>
        /// <remarks>The vector must be time format for this conversion to make sense.
        /// non non-time vectors this method 
        /// returns 0001-01-01T00:00:00.0000000 (DateTime.MinValue) with ",DateTimeKind.Unspecified".
        /// Because the dotnet class implements lazy conversion, you don't see the conversion result.
        /// The conversion result will be visible just for two additional flags</remarks>
        public DateTime GetValueAsDateTime(double value, bool isRelativeTime)
        {
            if (isRelativeTime)
            {
                // Relative input is scaled back to ticks and shifted by the zero point before
                // being converted to a DateTime.
                value *= DateTimeFormatManager.RELATIVE_FORMAT_DIVIDER;
                value += RelativeTimeZeroPointTicks;
            }

            // NaN has no tick value, so MinValue is returned as a marker.
            if (!double.IsNaN(value))
            {
                return TimeTool.InternalTimeToDateTime((Int64)value);
            }

            return DateTime.MinValue;
        }

        /// <summary>
        /// Returns the value at the given index as time format according 
        /// <see cref="DataPool.TimeDisplayFormat"/> <see cref="NumericVector.SourceTimeUtcOffset"/>
        /// and <see cref="NumericVector.TimeZoneDisplayType"/>
        /// </summary>
        /// <param name="index">Index of required time value.</param>
        /// <returns>Time value at given index.</returns>
        public virtual DateTime GetValueAsDisplayDateTime(int index)
        {
            return this.TransformToDisplayDateTime(this.GetValueAsDateTime(index));
        }

        /// <summary>
        /// Returns the value at the given index as time format according 
        /// <see cref="DataPool.TimeDisplayFormat"/>
        /// and <see cref="NumericVector.SourceTimeUtcOffset"/> using <see cref="NumericVector.GetValueAsDateTime(double)"/>.
        /// </summary>
        /// <param name="value">Scaled value.</param>
        /// <returns>Time value at given index.</returns>
        public DateTime GetValueAsDisplayDateTime(double value)
        {
            return this.TransformToDisplayDateTime(this.GetValueAsDateTime(value));
        }

        /// <summary>
        /// Returns the time format representation according 
        /// <see cref="DataPool.TimeDisplayFormat"/> <see cref="NumericVector.SourceTimeUtcOffset"/>
        /// and <see cref="NumericVector.TimeZoneDisplayType"/> of the provided <paramref name="time"/>.
        /// </summary>
        /// <param name="time">Time format value.</param>
        /// <returns>Time value.</returns>
        public DateTime TransformToDisplayDateTime(DateTime time)
        {
            switch (this.TimeZoneDisplayType)
            {
                case TimeZoneDisplayType.Local:
                    return time.ToLocalTime();
                case TimeZoneDisplayType.Source:
                    // Source time is UTC minus SourceTimeUtcOffset. Because the default offset is
                    // the negated local offset, this default gives local time.
                    return time.ToUniversalTime() - this.SourceTimeUtcOffset;
                case TimeZoneDisplayType.Utc:
                    return time.ToUniversalTime();
                default:
                    return time.ToLocalTime();
            }
        }

        /// <summary>
        /// Returns the universal time representation of the provided display <paramref name="time"/>.
        /// </summary>
        /// <param name="time">Display time value.</param>
        /// <returns>Time value.</returns>
        /// <remarks>For non time format see <see cref="VsVector"/> which is explictly handled.</remarks>
        public DateTime TransformDisplayToUtcDateTime(DateTime time)
        {
            if (!this.isTimeFormat)
            {
                return time;
            }

            // A DateTime with a known Kind is converted directly, and the display zone setting
            // only applies to unspecified times.
            if (time.Kind != DateTimeKind.Unspecified)
            {
                return time.ToUniversalTime();
            }

            switch (this.TimeZoneDisplayType)
            {
                case TimeZoneDisplayType.Local:
                    return new DateTime(time.Ticks, DateTimeKind.Local).ToUniversalTime();
                case TimeZoneDisplayType.Source:
                    // This is the inverse of the Source branch in TransformToDisplayDateTime:
                    // adding the offset back gives UTC.
                    DateTime sourceTime = time + this.SourceTimeUtcOffset;
                    return new DateTime(sourceTime.Ticks, DateTimeKind.Utc);
                case TimeZoneDisplayType.Utc:
                    return new DateTime(time.Ticks, DateTimeKind.Utc);
                default:
                    return new DateTime(time.Ticks, DateTimeKind.Local).ToUniversalTime();
            }
        }

        /// <summary>
        /// Sets the value at index as time value
        /// </summary>
        /// <param name="index">Index of value to set</param>
        /// <param name="value">new value</param>
        public void SetValueAsDateTime(int index, DateTime value)
        {
            long internalTime = TimeTool.DateTimeToInternalTime(value);
            if (this.isTimeFormat)
            {
                ((IValueStore<double>)this.numericValueStore)[index] = this.transformation.GetRawValue(this.TimeToNumeric(internalTime, false));
            }
        }

        /// <summary>
        /// Converts a double value to TimeSpan type.
        /// Works for relative time vectors and absolute times
        /// </summary>
        /// <param name="value">the double value to be converted</param>
        /// <returns>the converted value</returns>
        public TimeSpan GetValueAsTimeSpan(double value)
        {
            // Only relative vectors scale by the divider. Absolute values are taken to be ticks
            // already.
            if (this.IsRelativeTime)
            {
                value *= DateTimeFormatManager.RELATIVE_FORMAT_DIVIDER;

            }
            if (!double.IsNaN(value))
            {
                return TimeSpan.FromTicks((long)value);
            }

            return TimeSpan.MinValue;
        }
        #endregion

        /// <summary>
        /// Sets the binary definition of the NoValue value.
        /// </summary>
        /// <param name="BinaryNoValueValue">The value that represents a 'NoValue' entry.</param>
        public override void SetBinaryNoValueValue(Byte[] BinaryNoValueValue)
        {
            numericValueStore.SetBinaryNoValueValue(BinaryNoValueValue);
        }

        /// <summary>
        /// Sets the unscaled no value.
        /// </summary>
        /// <param name="noValueValue">The NoValue value in the unscaled format.</param>
        public void SetUnscaledNoValue(double noValueValue)
        {
            numericValueStore.SetNoValueValue(noValueValue);
        }


        /// <summary>
        /// Get the unscaled no value value
        /// </summary>
        /// <returns>No Value Value</returns>
        public virtual double GetUnscaledNoValueValue()
        {
            return this.numericValueStore.GetNoValueValue();
        }


        /// <summary>
        /// Gets the unscaled no value value
        /// </summary>
        /// <value>No Value Value</value>
        public virtual double UnscaledNoValueValue
        {
            get { return this.GetUnscaledNoValueValue(); }
        }

        /// <summary>
        /// Gets the scaled no value value
        /// </summary>
        /// <value>No Value Value</value>
        public virtual double ScaledNoValueValue
        {
            get { return this.transformation.GetPhysicalValue(this.GetUnscaledNoValueValue()); }
        }

        /// <summary>
        /// Sets the NoValue value at a given index.
        /// </summary>
        /// <param name="index">Index of the value to be set as NoValue.</param>
        public override void SetNoValue(Int32 index)
        {
            if (!this.CanEditValues)
            {
                return;
            }

            this.TryMakeValueStoreWritableInsertable();
            if (!numericValueStore.IsReadOnly)
            {
                numericValueStore.SetNoValue(index);
                this.RegisterChangeForNotification(DataNode.Change.CreateForModification(new DataNode.DataModificationDetails(DataNode.DataModificationCategory.Editing, index, index)));
            }
        }

        /// <summary>
        /// Gets the formatted value (according <see cref="DigitsAfterDecimalPoint"/>) as string at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>Scaled value as formatted string.</returns>
        public override string GetFormattedValue(int index)
        {
            if (IsNoValue(index))
            {
                return Resources.NO_VALUE;
            }

            if (isTimeFormat && !IsRelativeTime)
            {
                DateTime time = GetValueAsDisplayDateTime(index);

                // Root cause: the library is not able to render the ms 100% exactly. It always rounds down, so this is just kosmethics...
                long diff = -((time.Ticks + 500) % 1000 - 500);
                time = time.AddTicks(diff);

                return time.ToString(Shared.Base.DateTimeFormatter.SystemMillisecondDateTimePattern);
            }
            /*
            * A general solution for row view ruling is not possible yet duo
            * to missing conversion interface in aspect to all possible number types.
            * Allow it only for special interfaces might handle it by a side effect.
            */
            else if (!isTimeFormat && DataTypeExtension.IsInteger(this.DataFormatType))
            {
                var transformationScalingOnly = this.transformation as CALVETIX.IPEmotion.Acquisition.Base.TransformationFactorOffset;
                // Integer channels are printed as plain integers only with identity scaling. Any
                // other scaling goes through the transformation's display formatting.
                if (transformationScalingOnly != null && transformationScalingOnly.PhysicalFactor == 1 && transformationScalingOnly.PhysicalOffset == 0)
                {
                    switch (dataFormatType)
                    {
                        case DataType.U_INT64:
                            // UInt64 values above Int64.MaxValue would overflow GetDiscreteValue,
                            // so the raw bytes are read as unsigned instead.
                            return System.BitConverter.ToUInt64(GetBinaryElement(index), 0).ToString();
                        default: return GetDiscreteValue(index).ToString(this.formatString);
                    }
                }
            }
            return this.transformation.GetDisplayValue(this[index]);
        }

        /// <summary>
        /// Formats the value.
        /// </summary>
        /// <param name="value">The physical value.</param>
        /// <returns></returns>
        public string FormatValue(Double value)
        {
            if (Double.IsNaN(value))
            {
                return Resources.NO_VALUE;
            }
            else if (this.isTimeFormat && !this.IsRelativeTime)
            {
                DateTime time = GetValueAsDisplayDateTime(value);

                // Root cause: the library is not able to render the ms 100% exactly. It always rounds down, so this is just kosmethics...
                long diff = -((time.Ticks + 500) % 1000 - 500);
                time = time.AddTicks(diff);

                return time.ToString(Shared.Base.DateTimeFormatter.SystemMillisecondDateTimePattern);
            }
            else
            {
                return this.transformation.GetDisplayValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the amount of digits after decimal point (valid if <see cref="Vector.DataFormatType"/> is kind of float)
        /// </summary>
        /// <value>The digits after decimal point.</value>
        public int DigitsAfterDecimalPoint
        {
            get
            {
                return this.digitsAfterDecimalPoint;
            }
            set
            {
                if (value != this.digitsAfterDecimalPoint)
                {
                    int oldValue = this.digitsAfterDecimalPoint;
                    this.digitsAfterDecimalPoint = value;
                    this.UpdateFormatString();
                    this.RegisterChangeForNotification(DataNode.Change.CreateForModification(new DataNode.PropertyModificationDetails("DigitsAfterDecimalPoint", oldValue)));
                    this.FireNodeChange();
                    this.RecordSetValue("DigitsAfterDecimalPoint", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the data group for this value.
        /// See more at <see cref="DataObject.DataGroup"/>.
        /// </summary>
        /// <value>The data group.</value>
        public override DataGroupBase DataGroup
        {
            set
            {
                base.DataGroup = value;
                this.UpdateFormatString();
            }
        }

        internal void UpdateFormatString()
        {
            try
            {
                // F3 is the fallback if one of the calculations below throws. The finally block
                // still passes the format string to the transformation.
                formatString = "F3";

                // An explicit digit count wins over every automatic rule.
                if (this.DigitsAfterDecimalPoint >= 0)
                {
                    this.automaticDigitsAfterDecimalPoint = this.DigitsAfterDecimalPoint;
                    this.formatString = "F" + this.DigitsAfterDecimalPoint;
                    return;
                }

                // Float and digital channels use the transformation's default formatting, so no
                // fixed digit count is set.
                if (this.IsFloat() || this.DataFormatType == DataType.BIT)
                {
                    this.automaticDigitsAfterDecimalPoint = -1;
                    this.formatString = String.Empty;
                    return;
                }

                // this check when PhysicalMax = PhysicalMin == 0 before ImplicitDeltaValue
                // prevent returning of NumberDecimalDigits=3 everytime if vector is of type implicit time
                if (this.PhysicalMax == this.PhysicalMin)
                {
                    this.automaticDigitsAfterDecimalPoint = -1;
                    this.formatString = String.Empty;
                    return;
                }

                double amountOfDecimalPoints = 3.0;
                if (this.IsImplicit && (!double.IsNaN(this.ImplicitDeltaValue) && this.ImplicitDeltaValue != 0.0d))
                {
                    // The digits follow from the step size: a delta of 0.001 gives log10(1000) =
                    // 3, and 0.02 gives log10(50) ≈ 1.7, which is rounded up to 2.
                    amountOfDecimalPoints = Math.Log10(1.0d / Math.Abs(this.ImplicitDeltaValue));
                }
                else if (this.IsTimeFormat && this.IsRelativeTime && this.SegmentCount > 0)
                {
                    // Across segments the finest step wins. A segment without a constant delta
                    // (NaN) forces 4 digits.
                    amountOfDecimalPoints = -1.0;
                    for (int i = 0; i < this.SegmentCount; i++)
                    {
                        double segmentImplicitDelta = GetSegmentImplicitDelta(i);
                        if (Double.IsNaN(segmentImplicitDelta))
                        {
                            amountOfDecimalPoints = 4.0d;
                            break;
                        }

                        if (segmentImplicitDelta != 0.0)
                        {
                            double segmentPoints = Math.Log10(1.0d / Math.Abs(segmentImplicitDelta));
                            // store amount of digits with max used in segments 
                            if (segmentPoints > amountOfDecimalPoints)
                            {
                                amountOfDecimalPoints = segmentPoints;
                            }
                        }
                    }
                }
                else
                {
                    // The digits follow from the resolution of the binary type over the physical
                    // range. An Int16 range of 65535 counts spread over 655.35 physical units
                    // gives log10(100) = 2 digits.
                    amountOfDecimalPoints = Math.Log10(Math.Abs(this.BinaryMax - this.BinaryMin) / Math.Abs(this.PhysicalMax - this.PhysicalMin));
                }

                // Coarse resolutions would give negative digit counts, which are clamped to 0
                // (format F0).
                if (amountOfDecimalPoints < 0)
                {
                    amountOfDecimalPoints = 0;
                }

                this.automaticDigitsAfterDecimalPoint = (int)Math.Ceiling(amountOfDecimalPoints);
                this.formatString = "F" + Math.Ceiling(amountOfDecimalPoints);
            }
            finally 
            {
                // Time and time-span transformations keep their own format string.
                if (this.transformation != null && !(this.transformation is Acquisition.TransformationTime) && !(this.transformation is Acquisition.TransformationTimeSpan))
                {
                    this.transformation.FormatString = this.formatString;
                }
            }
        }

        /// <summary>
        /// Gets the automatic calculated amount of digits after decimal point.
        ///
        /// -1 does not allow to calculate roundness !
        /// </summary>
        public int AutomaticDigitsAfterDecimalPoint
        {
            get
            {
                return this.automaticDigitsAfterDecimalPoint;
            }
        }

        /// <summary>
        /// Determines whether the data format type is float (FLOAT64 or FLOAT32).
        /// </summary>
        public bool IsFloat()
        {
            return DataTypeExtension.IsFloat(this.DataFormatType);
        }

        /// <summary>
        /// Gets size of the data.
        /// </summary>
        /// <returns>Size in bytes of the defined data format type of this vector.</returns>
        public virtual int GetDataSize()
        {
            return DataTypeExtension.GetDataSize(this.DataFormatType);
        }

        /// <summary>
        /// Gets the element size of the underlying value store in bit unit.
        /// </summary>
        /// <returns>The element size.</returns>
        public int GetElementSize()
        {
            if (this.numericValueStore != null)
            {
                return this.numericValueStore.ElementSize;
            }

            return 0;
        }

        /// <summary>
        /// Gets smallest absolute value that the binary type can hold.
        /// </summary>
        public double BinaryMin
        {
            get
            {
                return DataTypeExtension.BinaryMin(this.DataFormatType);
            }
        }

        /// <summary>
        /// Gets the biggest absolute value that the binary type can hold.
        /// </summary>
        public double BinaryMax
        {
            get
            {
                return DataTypeExtension.BinaryMax(this.DataFormatType);
            }
        }

        /// <summary>
        /// Gets whether the values can be edited or not allow always editing in time format!
        /// </summary>
        /// <value>
        ///   <c>true</c> if this values are editable; otherwise, <c>false</c>.
        /// </value>
        public override bool CanEditValues
        {
            get
            {
                if (this.isReadOnly)
                {
                    return false;
                }
                // A vector counts as editable even when its store is read-only, as long as a
                // writable copy can be created. The constructor flag isReadOnly overrides this.
                return (!this.IsReadOnly && !this.numericValueStore.IsReadOnly) || this.numericValueStore.CanCreateWritableInsertableCopy;
            }
        }

        /// <summary>
        /// Gets whether vector values can be inserted or deleted.
        /// </summary>
        /// <remarks>The results depends on the underlying value store and if multiple threads can access this value store..</remarks>
        /// <value>
        ///   <c>true</c> if this vector values can be inserted or deleted.; otherwise, <c>false</c>.
        /// </value>
        public override bool CanInsertDeleteValues
        {
            get
            {
                bool canInsertDelete = (!this.numericValueStore.IsFixedSize && !this.IsReadOnly && !numericValueStore.IsReadOnly) || this.numericValueStore.CanCreateWritableInsertableCopy;
                // The Tag vector may query this vector back. The flag stops that recursion, and
                // the nested call falls back to the store-based result.
                if (canInsertDelete && this.Tag is IVector && !this.callInProgressCanInsertDelete)
                {
                    try
                    {
                        this.callInProgressCanInsertDelete = true;
                        canInsertDelete = (this.Tag as IVector).CanInsertDeleteValues;
                    }
                    finally
                    {
                        this.callInProgressCanInsertDelete = false;
                    }
                }


                return canInsertDelete;
            }
        }

        /// <summary>
        /// Gets <see cref="Graphic"/> symbol default if <see cref="DataObject.SpecialTask"/> is not set.
        /// </summary>
        protected override Image DefaultSymbol
        {
            get
            {
                // Switch between special picture and bus system;
                if (this.IsTimeFormat)
                {
                    return CachedBitmapResources.TimeChannel16;
                }

                switch (this.SpecialTask)
                {
                    case Shared.Types.SpecialTask.AudioMono:
                        return CachedBitmapResources.Audio16;
                    case Shared.Types.SpecialTask.GpsLatitudeDegrees:
                    case Shared.Types.SpecialTask.GpsLongitudeDegrees:
                    case Shared.Types.SpecialTask.GpsAltitude:
                    case Shared.Types.SpecialTask.GpsLongitudeFormatNmeaRaw:
                    case Shared.Types.SpecialTask.GpsLatitudeFormatNmeaRaw:
                    case Shared.Types.SpecialTask.GpsState:
                        return CachedBitmapResources.GPS16;
                    default:
                        if (DataTypeExtension.IsDio(this.DataFormatType))
                        {
                            return CachedBitmapResources.DigitalChannel16;
                        }
                        else if (TestDriveHelper.IsRelativeTimeChannel(this) || TestDriveHelper.IsAbsoluteTimeChannel(this))
                        {
                            return CachedBitmapResources.TimeChannel16;
                        }
                        else
                        {
                            return CachedBitmapResources.AnalogChannel16;
                        }

                }
            }
        }

        /// <summary>
        /// Corrects the absolute time window.
        /// </summary>
        /// <param name="correctionValue">The correction value.</param>
        public void AbsoluteTimeCorrection(double correctionValue)
        {
            if (!isTimeFormat)
            {
                return;
            }

            // The correction is applied in ticks to the store itself, so every value shifts. The
            // format string is refreshed because implicit deltas and ranges may have changed.
            this.numericValueStore.AbsoluteTimeCorrection(this.GetValueAsTimeSpan(correctionValue).Ticks);
            this.UpdateFormatString();
            this.RegisterChangeForNotification(DataNode.Change.CreateForModification(new DataNode.PropertyModificationDetails("CorrectAbsoluteTimeOffset", double.NaN)));
            this.FireNodeChange();
        }

        /// <summary>
        /// Compares the implicit properties of the current with a reference vector.
        /// </summary>
        /// <param name="referenceVector">The reference vector.</param>
        /// <returns>The current vector if it has the finer implicit delta or a shifted start value; otherwise the reference vector.</returns>
        internal NumericVector CompareVectorImplicitProperties(NumericVector referenceVector)
        {
            if (this.ImplicitDeltaValue < referenceVector.ImplicitDeltaValue)
            {
                return this;
            }
            else
            {
                if (this.ImplicitDeltaValue.Equals(referenceVector.ImplicitDeltaValue))
                {
                    if (!this.ImplicitStartValue.Equals(referenceVector.ImplicitStartValue))
                    {
                        // The shift is measured as a fraction of one delta. The current vector is
                        // chosen when it starts up to 5% of a step later than the reference, or at
                        // least 5% of a step earlier.
                        double occurance = (this.ImplicitStartValue - referenceVector.ImplicitStartValue) / this.ImplicitDeltaValue;
                        if (occurance > 0 && occurance <= 0.05)
                        {
                            return this;
                        }
                        else if (occurance <= -0.05)
                        {
                            return this;
                        }
                    }
                }
                return referenceVector;
            }
        }

        /// <summary>
        /// Disposes this instance and the underlying value store.
        /// </summary>
        public override void DisposeWithStore()
        {
            this.numericValueStore.Dispose();
            this.Dispose();
        }

        /// <summary>
        /// Gets the storage rate information as string e.g. !(<see cref="NumericVector.IsImplicit"/>) ?
        /// Event controlled: Rate
        /// </summary>
        public override String StorageRateInfo
        {
            get
            {
                double implicitDelta = this.ImplicitDeltaValue;
                // Implicit vectors always report a rate. Explicit ones report a rate only if a
                // segmented store gives their first segment a constant delta, and otherwise they
                // count as event controlled.
                if (!this.IsImplicit)
                {
                    var result = this.numericValueStore as SegmentedNumericValueStore;
                    if (result != null && result.Count > 0)
                    {
                        // non-segmented explicit vectors are returning instantly
                        implicitDelta = GetSegmentImplicitDelta(0);
                    }

                    if (Double.IsNaN(implicitDelta))
                    {
                        return Resources.EVENT_CONTROLLED;
                    }
                }

                // The rate is the divider over the delta in ticks. If the divider is one second in
                // ticks, a delta of 0.01 s gives 100 Hz.
                implicitDelta = (DateTimeFormatManager.RELATIVE_FORMAT_DIVIDER / this.GetValueAsTimeSpan(implicitDelta).Ticks);
                return (new Shared.Base.ValueWithUnit(implicitDelta, PhysicalDimensionTypes.Frequency)).ToString();
            }
        }

        #region IList Members

        /// <summary>
        /// List Interface method not implemented yet.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public int Add(object value)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// List Interface method not implemented yet.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public bool Contains(object value)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// List Interface method not implemented yet.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public int IndexOf(object value)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// List Interface method not implemented yet.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public void Insert(int index, object value)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// List Interface method not implemented yet.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public void Remove(object value)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Gets or sets the <see cref="System.Object"/> at the specified index.
        /// </summary>
        /// <value></value>
        object IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                this[index] = Convert.ToDouble(value);
            }
        }
        #endregion

        #region ICollection Members

        /// <summary>
        /// List Interface method not implemented yet.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public void CopyTo(Array array, int index)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Gets a value indicating whether this instance is synchronized.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is synchronized; otherwise, <c>false</c>.
        /// </value>
        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the sync root.
        /// </summary>
        /// <value>The sync root.</value>
        public object SyncRoot
        {
            get
            {
                return null;
            }
        }
        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Returns an enumerator scaled values.
        /// </summary>
        /// <returns>An enumerator.</returns>
        public IEnumerator GetEnumerator()
        {
            return new VectorEnumerator(this);
        }

        /// <summary>
        /// Returns an enumerator unscaled values.
        /// </summary>
        /// <returns>An enumerator.</returns>
        public IEnumerator GetStoreEnumerator()
        {
            return GetStoreEnumerator(0, this.Count - 1, 1);
        }

        public IEnumerator GetStoreEnumerator(int startIndex, int endIndex, int increment)
        {
            if (numericValueStore != null)
            {
                // Store enumeration yields raw, unscaled values, unlike GetEnumerator.
                return numericValueStore.GetEnumerator(startIndex, endIndex, increment);
            }
            else
            {
                return new VectorEnumerator(this, startIndex, endIndex, increment);
            }
        }

        #endregion

        #region IList<double> Members


        /// <summary>
        /// This method is not implemented yet.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public bool Contains(double item)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Copies to.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="arrayIndex">Index of the array.</param>
        public void CopyTo(double[] array, int arrayIndex)
        {
            for (int i = 0, len = this.Count; i < len; i++)
            {
                array[arrayIndex++] = this[i];
            }
        }

        /// <summary>
        /// This method is not implemented yet.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public bool Remove(double item)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        #region IEnumerable<double> Members

        /// <summary>
        /// This method is not implemented yet.
        /// </summary>
        /// <returns></returns>
        IEnumerator<double> IEnumerable<double>.GetEnumerator()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        #region Command List

        /// <summary>
        /// Gets the properties known to the script recorder.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The command table is static, built once and shared by all instances. The later
                // keys use Add, so they must not already exist in the base table.
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commands["Name"] = "";
                    commands["Comment"] = "";
                    commands["Unit"] = "Unit";
                    commands["SpecialTask"] = "SpecialTask";
                    commands["Item"] = "Item";
                    commands.Add("DisplayMin", "DisplayMin");
                    commands.Add("DisplayMax", "DisplayMax");
                    commands.Add("RelativeTimeZeroPoint", "");
                    commands.Add("DigitsAfterDecimalPoint", "DigitsAfterDecimalPoint");
                    commandListInited = true;
                }
                return commands;
            }
        }

        /// <summary>
        /// Scripts the code to find the numeric vector based on hierarchie.
        /// </summary>
        /// <returns>String for code to reference this vector starting from document of data group</returns>
        public override string HierarchieToScriptCode()
        {
            if (ScriptRecorder.Language == ScriptLanguage.VBScript && this.DataGroup != null)
            {
                String docApi = this.DataGroup.HierarchieToScriptCode();
                if (String.IsNullOrEmpty(docApi))
                {
                    return String.Empty;
                }

                int indexSignal = -1;
                int indexFormula = -1;
                int indexNumeric = -1;
                int indexBlock = -1;
                int indexText = -1;

                // Each index counts only vectors of its own kind, which matches the per-kind
                // collections used in the generated script path.
                foreach (object vector in this.DataGroup)
                {
                    var formulaSignal = vector as FormulaSignal;
                    if (formulaSignal != null)
                    {
                        indexFormula++;
                        if (formulaSignal.X == this)
                        {
                            return docApi + ".FormulaSignals.Item(" + indexFormula + ").XVector";
                        }
                        else if (formulaSignal.Y == this)
                        {
                            return docApi + ".FormulaSignals.Item(" + indexFormula + ").YVector";
                        }
                    }
                    else if (vector is Signal)
                    {
                        indexSignal++;
                        if (((Signal)vector).X == this)
                        {
                            return docApi + ".Signals.Item(" + indexSignal + ").XVector";
                        }
                        else if (((Signal)vector).Y == this)
                        {
                            return docApi + ".Signals.Item(" + indexSignal + ").YVector";
                        }
                    }
                    else if (vector is NumericVector)
                    {
                        indexNumeric++;
                        if (vector == this)
                        {
                            return docApi + ".NumericVectors.Item(" + indexNumeric + ")";
                        }
                    }
                    else if (vector is BlockSignal)
                    {
                        var block = (BlockSignal)vector;
                        var textSignal = block.Y as TextVector;
                        if (textSignal != null)
                        {
                            indexText++;
                        }
                        else
                        {
                            indexBlock++;
                        }

                        if (block.X == this)
                        {
                            // Block signals with a text Y vector are addressed through
                            // TextSignals, and all other block signals through BlockSignals.
                            if (textSignal != null)
                            {
                                return docApi + ".TextSignals.Item(" + indexText + ").XVector";
                            }
                            else
                            {
                                return docApi + ".BlockSignals.Item(" + indexBlock + ").XVector";
                            }
                        }
                    }
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Gets a value indicating whether <see cref="SetPropertyValue"/> is supported.
        /// </summary>
        public override bool SupportsSetPropertyValue
        {
            get { return false; }
        }

        #endregion

        #region Sub Types

        /// <summary>
        /// Vector enumerator.
        /// </summary>
        private class VectorEnumerator : IEnumerator<double>
        {
            /// <summary>
            /// The current index.
            /// </summary>
            private int currentIndex;

            /// <summary>
            /// The vector
            /// </summary>
            private NumericVector vector;

            /// <summary>
            /// start index
            /// </summary>
            private int startIndex;

            /// <summary>
            /// end inde
            /// </summary>
            private int endIndex = -1;

            /// <summary>
            /// increment
            /// </summary>
            private int increment = 1;

            /// <summary>
            /// Initializes a new instance of the <see cref="VectorEnumerator"/> class.
            /// </summary>
            /// <param name="vector">The vector.</param>
            public VectorEnumerator(NumericVector vector)
            {
                this.vector = vector;
                this.startIndex = 0;
                this.endIndex = vector.Count - 1;
                this.increment = 1;
                this.Reset();
            }

            public VectorEnumerator(NumericVector vector, int startIndex, int endIndex, int increment)
            {
                this.vector = vector;
                // The range is clamped to valid indices. An empty vector gives an end index of −1,
                // so no element is enumerated.
                this.startIndex = Math.Max(0, startIndex);
                this.endIndex = Math.Min(endIndex, vector.Count - 1);
                this.increment = increment;
                this.Reset();
            }

            /// <summary>
            /// Gets the current.
            /// </summary>
            /// <value></value>
            public double Current
            {
                get
                {
                    // The enumerator reads through the indexer, so it yields scaled values and
                    // sees changes made to the vector while enumerating.
                    return this.vector[this.currentIndex];
                }
            }

            /// <summary>
            /// Moves the next.
            /// </summary>
            /// <returns></returns>
            public bool MoveNext()
            {
                this.currentIndex = this.currentIndex + increment;
                // With increments greater than 1, enumeration stops at the last index not beyond
                // endIndex.
                return currentIndex <= endIndex;
            }

            /// <summary>
            /// Resets this instance.
            /// </summary>
            public void Reset()
            {
                // Reset places the cursor one step before the start, so the first MoveNext lands
                // exactly on startIndex.
                this.currentIndex = startIndex - increment;
            }

            #region IEnumerator Members

            object System.Collections.IEnumerator.Current
            {
                get { return this.Current; }
            }

            #endregion

            /// <summary>
            /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
            /// </summary>
            public void Dispose()
            {
            }
        }
        #endregion
    }
}
